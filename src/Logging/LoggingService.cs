using System;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace RalvaNex.Logging
{
    /// <summary>
    /// Static front of log4net. Every line goes to the console; the numbered Debug calls log only
    /// when their number is at most DebugLogLevel.
    /// </summary>
    public static class LoggingService
    {
        private static readonly ILog mLog;
        private static int mDebugLogLevel;

        static LoggingService()
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LoggingService).Assembly);
            // The console setup is used only if nothing configured the repository before. The root
            // at Info drops every Debug call until SetLogLevel lowers it.
            if (!hierarchy.Configured)
            {
                var layout = new PatternLayout("%date{HH:mm:ss,fff} %-5level %message%newline");
                layout.ActivateOptions();
                var appender = new ConsoleAppender { Layout = layout };
                appender.ActivateOptions();
                hierarchy.Root.AddAppender(appender);
                hierarchy.Root.Level = Level.Info;
                hierarchy.Configured = true;
            }
            mLog = LogManager.GetLogger(typeof(LoggingService));
        }

        public static void SetLogLevel(Level level)
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LoggingService).Assembly);
            hierarchy.Root.Level = level;
            // This tells listeners of the repository that its configuration changed.
            hierarchy.RaiseConfigurationChanged(EventArgs.Empty);
        }

        public static int DebugLogLevel
        {
            get { return mDebugLogLevel; }
            set { mDebugLogLevel = value; }
        }

        public static bool IsInfoEnabled
        {
            get { return mLog.IsInfoEnabled; }
        }

        public static void Info(object message)
        {
            mLog.Info(message);
        }

        public static void InfoFormatted(string format, params object[] args)
        {
            mLog.InfoFormat(format, args);
        }

        public static void WarnFormatted(string format, params object[] args)
        {
            mLog.WarnFormat(format, args);
        }

        public static void Error(object message)
        {
            mLog.Error(message);
        }

        public static void ErrorFormatted(string format, params object[] args)
        {
            mLog.ErrorFormat(format, args);
        }

        public static void Debug(object message)
        {
            mLog.Debug(message);
        }

        public static void DebugFormatted(string format, params object[] args)
        {
            mLog.DebugFormat(format, args);
        }

        public static void Debug6(object message)
        {
            // A numbered call logs only when DebugLogLevel reaches its number and the root level
            // lets Debug through. DebugLogLevel starts at 0, so all numbered calls start off.
            if (mDebugLogLevel >= 6)
            {
                mLog.Debug(message);
            }
        }

        public static void DebugFormatted4(string format, params object[] args)
        {
            if (mDebugLogLevel >= 4)
            {
                mLog.DebugFormat(format, args);
            }
        }

        public static void DebugFormatted6(string format, params object[] args)
        {
            if (mDebugLogLevel >= 6)
            {
                mLog.DebugFormat(format, args);
            }
        }

        public static void DebugFormatted7(string format, params object[] args)
        {
            if (mDebugLogLevel >= 7)
            {
                mLog.DebugFormat(format, args);
            }
        }
    }
}
