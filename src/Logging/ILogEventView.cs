namespace RalvaNex.Logging
{
    public interface ILogEventView
    {
        /// <summary>
        /// ログイベントを表示言語列にする
        /// </summary>
        /// <param name="timestamp"></param>
        /// <param name="level"></param>
        /// <param name="CompThread"></param>
        /// <param name="logger"></param>
        /// <param name="msg"></param>
        void add(string timestamp, string level, string CompThread, string logger, string msg);
    }
}
