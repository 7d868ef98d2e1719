namespace RalvaNex.Interfaces
{
    /// <summary>
    /// A unit of work that receives its data as a symbol table.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        ///     タスク名称
        /// </summary>
        string Name { get; }

        /// <summary>
        ///     SymboltableへのJavaっぽいアクセスプロパティ
        /// </summary>
        ISymTab SymTab { get; }

        /// <summary>
        ///     タスクを実工
        ///     Ctrltabは暗黙(このクラスのphilosopyが認識しとけばいい)で渡されてる
        /// </summary>
        /// <param name="data">paramテーブル</param>
        /// <returns></returns>
        object runTask(ISymTab data);
    }
}
