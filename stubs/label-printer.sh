#!/bin/bash
# Printer stand-in: a label printer is a device and is not rebuilt. This script sets up a local
# CUPS PostScript queue "Label" whose device is a file, so every job MelvoVan prints lands in
# /tmp/melvovan/Label.ps (each job overwrites it). Run it as root.
set -e
QUEUE=Label
OUT_DIR=/tmp/melvovan

if ! command -v cupsd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y cups
fi

# CUPS only takes file: devices when FileDevice is allowed.
if ! grep -q '^FileDevice Yes' /etc/cups/cups-files.conf; then
    echo 'FileDevice Yes' >> /etc/cups/cups-files.conf
    pkill -x cupsd || true
    sleep 1
fi

if ! pgrep -x cupsd >/dev/null; then
    cupsd
fi
for i in $(seq 1 30); do
    lpstat -r 2>/dev/null | grep -q 'is running' && break
    sleep 1
done

mkdir -p "$OUT_DIR"
chmod 1777 "$OUT_DIR"
lpadmin -p "$QUEUE" -E -v "file://$OUT_DIR/$QUEUE.ps" -m drv:///sample.drv/generic.ppd
cupsenable "$QUEUE"
cupsaccept "$QUEUE"
lpstat -p "$QUEUE"
