using System;

namespace RalvaNex.Interfaces.Pattern.Publisher_Subscriber
{
    /// <summary>
    ///     出版社
    /// </summary>
    public interface IPublisher
    {
        /// <summary>
        ///     購読者を登録
        /// </summary>
        /// <param name="sub">ISubscriber sbu</param>
        void RegisterSubscriber(ref ISubscriber sub);

        /// <summary>
        ///     サブスクライバの登録を解除する
        /// </summary>
        /// <param name="sub">ISubscriber sbu</param>
        void UnRegisterSubscriber(ref ISubscriber sub);

        /// <summary>
        ///     送信者側が情報（引数）を伝える
        /// </summary>
        /// <param name="SourceOfEvent">送信者</param>
        /// <param name="subscriberArgs">伝える情報</param>
        /// <returns>なんか返す</returns>
        object OnSubscriberCall(object SourceOfEvent, EventArgs subscriberArgs);
    }
}
