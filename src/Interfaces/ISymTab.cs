using System.Collections.Generic;

namespace RalvaNex.Interfaces
{
    /// <summary>
    /// Tables form a chain through Prev. Contains with direct set to false also looks at the
    /// parents, and ChangeValue picks a table in the chain by level.
    /// </summary>
    public interface ISymTab
    {
        /// <summary>
        ///     Symboltableの名称
        /// </summary>
        string Name { get; }

        /// <summary>
        ///     親symtab
        /// </summary>
        ISymTab Prev { get; }

        /// <summary>
        ///     Syboltableの値
        /// </summary>
        object this[string sym] { get; set; }

        /// <summary>
        ///     level の階層位置にある symtab のシンボルの値を変更する
        /// </summary>
        /// <param name="level"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        void ChangeValue(int level, string key, object val);

        /// <summary>
        /// sym を削除する
        /// </summary>
        /// <param name="sym"></param>
        void Remove(string sym);

        /// <summary>
        /// 登録されているか（directだとそのsymtabを、direct=falseだと親をたどって）
        /// </summary>
        /// <param name="sym"></param>
        /// <param name="direct"></param>
        /// <returns></returns>
        bool Contains(string sym, bool direct);

        /// <summary>
        /// 登録してあるシンボルの位置は？（根から順にどんどん検索してくる・・・・どうしてこんなものを・・・）
        /// </summary>
        /// <param name="sym"></param>
        /// <returns></returns>
        bool ContainsKey(string sym);

        /// <summary>
        /// シンボルを全消去
        /// </summary>
        void Clear();

        /// <summary>
        /// しんぼるが持つ値を返す
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        object WriteLine(string s);

        /// <summary>
        /// 登録されているシンボルのカウント
        /// </summary>
        int Count { get; }

        /// <summary>
        /// シンボルが設定されているか
        /// </summary>
        /// <param name="sym"></param>
        /// <returns></returns>
        bool IsSet(string sym);

        /// <summary>
        /// symtab dictionary
        /// </summary>
        Dictionary<string, object> Symbols { get; }


        /// <summary>
        /// ↓コイツはなんじゃー ISymTab の中にしまいこむべきではなろう！
        /// </summary>
        /// <param name="newPrev"></param>
        void MoveSymtab(ISymTab newPrev);
    }
}
