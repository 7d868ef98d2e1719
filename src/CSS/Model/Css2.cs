using System;
using System.Collections;
using System.Drawing;
using System.Text;
using RalvaNex.CSS.Model;

namespace RalvaNex.CSS.Model
{
    /// <summary>
    /// PropertyValue
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// One parsed value of a style property. Unit only means something when Type is VType.Unit,
        /// and ToString prints it only then.
        /// </summary>
        private VType type;
        private Unit unit;
        private string value;

        /// <summary>
        /// 入力された値のタイプ カラー名／16進数／値と単位で与えられたもの
        /// </summary>
        public VType Type
        {
            set
            {
                this.type = value;
            }
            get
            {
                return this.type;
            }
        }


        /// <summary>
        /// 単位 px,in,...
        /// </summary>
        public Unit Unit
        {
            set
            {
                this.unit = value;
            }
            get
            {
                return this.unit;
            }
        }


        /// <summary>
        /// 値
        /// </summary>
        public string Value
        {
            set
            {
                this.value = value;
            }
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// [val]の表記
        /// </summary>
        /// <returns>[val]の表記String</returns>
        public override string ToString()
        {
            // For example, Value "12" with Type Unit and Unit PX gives "12PX [Unit]". Other types
            // leave the unit out.
            StringBuilder buf = new StringBuilder(this.value);
            if (this.type == VType.Unit)
                buf.Append(this.unit.ToString());
            buf.Append(" [");
            buf.Append(this.type.ToString());
            buf.Append("]");
            return buf.ToString();
        }

        /// <summary>
        /// カラーとみなせるか
        /// </summary>
        /// <returns>カラーかどうか</returns>
        public bool IsColor
        {
            get
            {
                // A Hex value counts as a colour only with six characters, or with seven starting
                // with "#". Any character that is neither a digit, "#" nor a letter A to F
                // rejects it.
                if (this.type == VType.Hex)
                    if (this.value.Length == 6 || this.value.Length == 7 && this.value.StartsWith("#"))
                    {
                        for (int index = 0; index < this.value.Length; ++index)
                        {
                            char ch = this.value[index];
                            if (!char.IsDigit(ch) && ch != '#' && (ch != 'a' && ch != 'A') && (ch != 'b' && ch != 'B') && (ch != 'c' && ch != 'C') && (ch != 'd' && ch != 'D') && (ch != 'e' && ch != 'E') && (ch != 'f' && ch != 'F'))
                                return false;
                        }
                        return true;
                    }
                // A plain string made only of digits is never a colour. Otherwise the name lookup
                // decides, and an exception from it counts as not a colour.
                if (this.type == VType.String)
                {
                    bool allDigits = true;
                    for (int index = 0; index < this.value.Length; ++index)
                    {
                        if (!char.IsDigit(this.value[index]))
                            allDigits = false;
                    }

                    if (allDigits)
                        return false;
                    try
                    {
                        return KnownColors.Instance.IsKnownColor(this.value);
                    }
                    catch (Exception)
                    {
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// カラーに変換する
        /// </summary>
        /// <returns>Colorオブジェクト</returns>
        public Color ToColor()
        {
            // Falls back to black when a Hex value has neither six characters nor seven starting
            // with "#".
            string s = "000000";
            if (this.type == VType.Hex)
            {
                if (this.value.Length == 7 && this.value.StartsWith("#"))
                {
                    s = this.value.Substring(1);
                }
                else if (this.value.Length == 6)
                {
                    s = this.value;
                }
            }
            else
            {
                // Any other type is looked up as a colour name. If the lookup throws, the black
                // fallback is used.
                try
                {
                    return KnownColors.Instance.getFromName(this.value);
                }
                catch (Exception)
                {
                }
            }
            // For example, "#1A2B3C" gives s "1A2B3C", so r = 26, g = 43 and b = 60.
            int r = this.DeHex(s.Substring(0, 2));
            int g = this.DeHex(s.Substring(2, 2));
            int b = this.DeHex(s.Substring(4));
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Reads two hex digits. The first is multiplied by 16 and every later digit is added
        /// unscaled, so longer input gives no larger range. Letters may be either case, and any
        /// other non-digit makes int.Parse throw FormatException.
        /// </summary>
        private int DeHex(string input)
        {
            int result = 0;
            for (int index = 0; index < input.Length; ++index)
            {
                int digit;
                switch (input.Substring(index, 1).ToUpper())
                {
                    case "A":
                        digit = 10;
                        break;
                    case "B":
                        digit = 11;
                        break;
                    case "C":
                        digit = 12;
                        break;
                    case "D":
                        digit = 13;
                        break;
                    case "E":
                        digit = 14;
                        break;
                    case "F":
                        digit = 15;
                        break;
                    default:
                        digit = int.Parse(input.Substring(index, 1));
                        break;
                }
                if (index == 0)
                    result += digit * 16;
                else
                    result += digit;
            }
            return result;
        }
    }


    /// <summary>
    /// Selector
    /// </summary>
    public class Selector
    {
        /// <summary>
        /// Tags holds Tag objects and Properties holds Property objects. StyleSheet casts the
        /// entries to those types.
        /// </summary>
        private ArrayList tags = new ArrayList();
        private ArrayList properties = new ArrayList();

        /// <summary>
        /// Tags
        /// </summary>
        public ArrayList Tags
        {
            get
            {
                return this.tags;
            }
            set
            {
                this.tags = value;
            }
        }

        /// <summary>
        /// Properties
        /// </summary>
        public ArrayList Properties
        {
            get
            {
                return this.properties;
            }
            set
            {
                this.properties = value;
            }
        }
    }



    /// <summary>
    /// 入力単位
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// em, ex = フォントの大きさ/2
        /// </summary>
        EX,
        /// <summary>
        /// em, ex = フォントの大きさ/2
        /// </summary>
        EM,
        /// <summary>
        /// pixel
        /// </summary>
        PX,
        /// <summary>
        /// 厘
        /// </summary>
        CM,
        /// <summary>
        /// 粍
        /// </summary>
        MM,
        /// <summary>
        /// 1/12インチ
        /// </summary>
        PC,
        /// <summary>
        /// インチ
        /// </summary>
        IN,
        /// <summary>
        /// 1/72インチ
        /// </summary>
        PT
    }

    /// <summary>
    /// 入力された値のタイプ
    /// </summary>
    public enum VType
    {
        /// <summary>
        /// ふつうの文字列
        /// </summary>
        String,
        /// <summary>
        /// 16進数
        /// </summary>
        Hex,
        /// <summary>
        /// 相対数値(px, in, mm, etc.)
        /// </summary>
        Unit,
        /// <summary>
        /// %
        /// </summary>
        Percent,
        /// <summary>
        /// url("")
        /// </summary>
        Url
    }

    /// <summary>
    /// メディアタイプ
    /// </summary>
    [Flags]
    public enum Media
    {
        /// <summary>
        /// 未定義
        /// </summary>
        None = 0,
        /// <summary>
        /// すべて
        /// </summary>
        all = 1,
        /// <summary>
        /// 音
        /// </summary>
        aural = 2,
        /// <summary>
        /// 点字
        /// </summary>
        braille = 4,
        /// <summary>
        /// 点図・触図
        /// </summary>
        embossed = 8,
        /// <summary>
        /// 表示領域が限られた機器（携帯端末等）
        /// </summary>
        handheld = 16,
        /// <summary>
        /// 印刷物
        /// </summary>
        print = 32,
        /// <summary>
        /// 映写機
        /// </summary>
        projection = 64,
        /// <summary>
        /// モニター
        /// </summary>
        screen = 128,
        /// <summary>
        /// 端末
        /// </summary>
        tty = 256,
        /// <summary>
        /// テレビ
        /// </summary>
        tv = 512
    }

    /// <summary>
    /// タグのタイプ
    /// </summary>
    [Flags]
    public enum TagType
    {
        /// <summary>
        /// 名前付きタグ
        /// </summary>
        Named = 1,
        /// <summary>
        /// classed
        /// </summary>
        Classed = 2,
        /// <summary>
        /// id付きタグ
        /// </summary>
        IDed = 4,
        /// <summary>
        /// 疑似クラス付き：このバージョンでは未サポート
        /// </summary>
        Pseudoed = 8,
        /// <summary>
        /// @ディレクティブ：このバージョンでは未サポート
        /// </summary>
        Directive = 16,
    }
}
