using System;

namespace RalvaNex.Interfaces.Pattern.Publisher_Subscriber
{
    /// <summary>
    ///     購読者
    /// </summary>
    public interface ISubscriber
    {
        /// <summary>
        ///     呼ばれた！最新情報を受け取る時
        /// </summary>
        /// <param name="SourceOfEvent">イベントの送信元</param>
        /// <param name="publisherArgs">送られて来た情報</param>
        void OnSubscriberUpdate(object SourceOfEvent, EventArgs publisherArgs);
    }
}
