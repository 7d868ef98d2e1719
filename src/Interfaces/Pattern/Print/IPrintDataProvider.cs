namespace RalvaNex.Interfaces.Pattern.Print
{
    /// <summary>
    /// Call BeginPrint first, take NextPage while HasMorePages holds, then EndPrint.
    /// </summary>
    public interface IPrintDataProvider
    {
        /// <summary>
        ///     BEGINPRINT コールですでに準備された印刷データあるか？
        /// </summary>
        bool HasMorePages { get; }

        bool BeginPrint(); // 配信データを構築させる

        string NextPage(); // 印刷する部分の配信データを返す

        bool EndPrint(); // 配信データストリームが閉じる
    }
}
