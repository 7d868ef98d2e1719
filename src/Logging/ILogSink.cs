using log4net.Core;

namespace RalvaNex.Logging
{
    public interface ILogSink
    {
        /// <summary>
        ///     イベントの登録
        /// </summary>
        /// <param name="msg">log4netのログイベント</param>
        void add(LoggingEvent msg);
    }
}
