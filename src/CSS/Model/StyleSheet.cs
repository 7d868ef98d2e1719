/*
 * Holds a list of selectors and resolves, for one element given by id, class and tag name, a
 * Hashtable from property name to its value list. calcProps builds that table in four layers, each
 * overwriting keys set by the one before: tag-name rules, then class-only rules, then rules
 * matching both class and name, then id rules, so id rules win. The first three layers are
 * memoised under the name, the class and a "class/name" key, and the finished table is memoised
 * under the id. ClearSelectorCache must run before the first lookup, because the constructor
 * creates only the selector list, and again after Selectors change. The Get and Set helpers read
 * or write the first value of one entry in such a table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using RalvaNex.CSS.Model;

namespace RalvaNex.CSS.Model
{
    /// <summary>
    /// CSS2.0準拠のスタイルシート格納クラス
    /// </summary>
    public class StyleSheet
    {
        /// <summary>
        /// Rules in list order; within one layer a later selector overwrites an earlier selector's
        /// value for the same property.
        /// </summary>
        private List<Selector> mSelectors;

        #region snakcache
        /// <summary>
        /// Finished tables are keyed by id alone, so a later calcProps with the same id returns the
        /// stored table whatever class and name are passed. All four caches stay null until
        /// ClearSelectorCache runs.
        /// </summary>
        private Hashtable mICache;
        /// <summary>
        /// Class-and-name layer, keyed by class and tag name joined with "/", e.g. class "note" and
        /// tag "p" give "note/p".
        /// </summary>
        private Hashtable mNCCache;
        /// <summary>
        /// Class-only layer, keyed by class.
        /// </summary>
        private Hashtable mCCache;
        /// <summary>
        /// Tag-name layer, keyed by tag name.
        /// </summary>
        private Hashtable mNCache;
        #endregion

        /// <summary>
        /// ctor
        /// </summary>
        public StyleSheet()
        {
            // Only the selector list is created here; the caches are left null.
            this.Init();
        }

        #region IStyleSheet メンバ
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // Replaces the selector list with an empty one but leaves the caches alone, so tables
            // built from the old rules remain until ClearSelectorCache.
            this.mSelectors = new List<Selector>();
        }

        /// <summary>
        /// タグ情報を登録する。(使わないかな） モデルで使わない情報にはしない。
        /// </summary>
        /// <param name="tag"></param>
        public void RegisterTag(Tag tag)
        {
        }

        /// <summary>
        /// SelectorsのArrayListを取得する
        /// </summary>
        public List<Selector> Selectors
        {
            // An empty list is recreated if the field is null, so this getter never returns null.
            get
            {
                //不慮の事故対策
                if (this.mSelectors == null)
                    this.Init();
                return this.mSelectors;
            }
            // The list made by Init is replaced at once by value; assigning null leaves the field
            // null until the next get recreates an empty list. The caches are not cleared here.
            set
            {
                //不慮の事故対策
                if (this.mSelectors == null)
                    this.Init();
                this.mSelectors = value;
            }
        }

        /// <summary>
        /// キャッシュをクリアする。
        /// </summary>
        public void ClearSelectorCache()
        {
            // Fresh tables drop every memoised layer and id result, so the next calcProps rebuilds
            // from the current Selectors. This must run before calcProps, ClearICache4 or any Get
            // or Set overload that takes an id, or those throw NullReferenceException.
            this.mICache = new Hashtable();
            this.mNCCache = new Hashtable();
            this.mCCache = new Hashtable();
            this.mNCache = new Hashtable();
        }

        /// <summary>
        /// キャッシュから削除する。
        /// </summary>
        /// <param name="id"></param>
        public void ClearICache4(string id)
        {
            // Removing the entry makes the next calcProps for this id rebuild its table, which
            // also drops values the Set overloads wrote into it.
            if (this.mICache.ContainsKey(id))
            {
                this.mICache.Remove(id);
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// プロパティを計算して、Hashで返す
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="clazz">class</param>
        /// <param name="name">tagname</param>
        /// <returns></returns>
        public Hashtable calcProps(String id, String clazz, String name)
        {
            // A hit returns the same table object stored earlier, so changes a caller makes to it
            // show up in later calls. id, clazz and name must be non-null, since Hashtable rejects
            // null keys.
            if (this.mICache.ContainsKey(id))
            {
                return (Hashtable)this.mICache[id];
            }
            Hashtable result = new Hashtable();
            // nで探す
            this.genNCache(name);
            // genNCache always stores an entry for name, even an empty table, so this branch runs
            // on each call and copies the tag-name layer into result.
            if (this.mNCache.ContainsKey(name))
            {
                Hashtable cache = (Hashtable)this.mNCache[name];
                IDictionaryEnumerator ite = cache.GetEnumerator();
                while (ite.MoveNext())
                {
                    // Setting an existing key or adding a new one amounts to result[key] = value,
                    // so this layer's keys overwrite any earlier ones.
                    if (result.Contains(ite.Key))
                    {
                        result[ite.Key] = ite.Value;
                    }
                    else
                    {
                        result.Add(ite.Key, ite.Value);
                    }
                }
            }
            // cで探す
            this.genCCache(clazz);
            // Class-only rules are merged next and overwrite tag-name values for the same
            // property.
            if (this.mCCache.Contains(clazz))
            {
                Hashtable cache = (Hashtable)this.mCCache[clazz];
                IDictionaryEnumerator ite = cache.GetEnumerator();
                while (ite.MoveNext())
                {
                    if (result.Contains(ite.Key))
                    {
                        result[ite.Key] = ite.Value;
                    }
                    else
                    {
                        result.Add(ite.Key, ite.Value);
                    }
                }
            }
            // ncで探す
            string nc = clazz + "/" + name;
            // Rules matching both class and name are merged after the class-only layer.
            this.genNCCache(clazz, name);
            if (this.mNCCache.Contains(nc))
            {
                Hashtable cache = (Hashtable)this.mNCCache[nc];
                IDictionaryEnumerator ite = cache.GetEnumerator();
                while (ite.MoveNext())
                {
                    if (result.Contains(ite.Key))
                    {
                        result[ite.Key] = ite.Value;
                    }
                    else
                    {
                        result.Add(ite.Key, ite.Value);
                    }
                }
            }

            // Id rules are not memoised per layer; every selector is scanned, and each tag whose
            // Id equals id writes all of its selector's properties. Applied last, they replace a
            // value that a tag-name or class rule gave the same property.
            for (int k = 0; k < this.mSelectors.Count; k++)
            {
                Selector selector = this.mSelectors[k];

                // idで探す
                for (int i = 0; i < selector.Tags.Count; i++)
                {
                    Tag tag = (Tag)selector.Tags[i];
                    if (tag.IsIDSelector && tag.Id == id)
                    {
                        for (int j = 0; j < selector.Properties.Count; j++)
                        {
                            Property prop = (Property)selector.Properties[j];
                            result[prop.Attribute] = prop.Values;
                        }
                    }
                }
            }
            // The Contains check lets a repeated id replace its entry, where Add would throw.
            if (this.mICache.Contains(id))
            {
                this.mICache[id] = result;
            }
            else
            {
                this.mICache.Add(id, result);
            }
            // "#id" is added after the table is stored, so the cached table carries it too; its
            // value is the id string, not a value list. Add throws ArgumentException if a property
            // named "#id" is already present.
            result.Add("#id", id);
            return result;
        }

        /// <summary>
        /// Builds and stores the tag-name layer once per name from tags whose Name equals name or
        /// is "*" and that have a name, no class and no id selector. Selectors are scanned in list
        /// order, so a later rule's value replaces an earlier one's.
        /// </summary>
        private void genNCache(String name)
        {
            if (!this.mNCache.Contains(name))
            {
                /*
                 * spec tag selectorのみで検索
                 *                 
                * @param タグ名
                * @return
                */
                Hashtable result = new Hashtable();
                for (int k = 0; k < this.mSelectors.Count; k++)
                {
                    Selector selector = this.mSelectors[k];

                    for (int i = 0; i < selector.Tags.Count; i++)
                    {
                        Tag tag = (Tag)selector.Tags[i];
                        if (tag.Name == name || tag.Name == "*")
                        {
                            if (tag.HasName && !tag.HasClass && !tag.IsIDSelector)
                            {
                                for (int j = 0; j < selector.Properties.Count; j++)
                                {
                                    Property prop = (Property)selector.Properties[j];
                                    result[prop.Attribute] = prop.Values;
                                }
                            }
                        }
                    }
                }
                // The entry is stored even when empty, which marks name as done.
                this.mNCache.Add(name, result);
            }
        }

        /// <summary>
        /// Builds the class-only layer once per class from tags whose Class equals clazz or is "*"
        /// and that have a class, no name and no id selector.
        /// </summary>
        private void genCCache(String clazz)
        {
            if (!this.mCCache.Contains(clazz))
            {
                /*
                 * spic .class selectorのみで検索
                 *                 
                * @param タグ名
                * @return
                */
                Hashtable result = new Hashtable();
                for (int k = 0; k < this.mSelectors.Count; k++)
                {
                    Selector selector = this.mSelectors[k];

                    for (int i = 0; i < selector.Tags.Count; i++)
                    {
                        Tag tag = (Tag)selector.Tags[i];
                        if (tag.Class == clazz || tag.Class == "*")
                        {
                            if (!tag.HasName && tag.HasClass && !tag.IsIDSelector)
                            {
                                for (int j = 0; j < selector.Properties.Count; j++)
                                {
                                    Property prop = (Property)selector.Properties[j];
                                    result[prop.Attribute] = prop.Values;
                                }
                            }
                        }
                    }
                }
                this.mCCache.Add(clazz, result);
            }
        }


        /// <summary>
        /// Builds the class-and-name layer once per key; it tests only the Class match, the Name
        /// match and the id flag, not HasName or HasClass.
        /// </summary>
        private void genNCCache(String clazz, String name)
        {
            String nc = clazz + "/" + name;
            if (!this.mNCCache.Contains(nc))
            {
                /*
                 * spec .class selectorのみで検索
                 *                 
                * @param tag名@param clazz名
                * @return
                */
                Hashtable result = new Hashtable();
                for (int k = 0; k < this.mSelectors.Count; k++)
                {
                    Selector selector = this.mSelectors[k];
                    for (int i = 0; i < selector.Tags.Count; i++)
                    {
                        Tag tag = (Tag)selector.Tags[i];
                        if (tag.Class == clazz || tag.Class == "*")
                        {
                            if (tag.Name == name || tag.Name == "*")
                            {
                                if (!tag.IsIDSelector)
                                {
                                    for (int j = 0; j < selector.Properties.Count; j++)
                                    {
                                        Property prop = (Property)selector.Properties[j];
                                        result[prop.Attribute] = prop.Values;
                                    }
                                }
                            }
                        }
                    }
                }
                this.mNCCache.Add(nc, result);
            }
        }

        /// <summary>
        /// プロパティ単発取得。うーん
        /// GetIntPropの方が正しいので要検証。
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="clazz">class</param>
        /// <param name="name">tagname</param>
        /// <param name="prop">property</param>
        /// <param name="def">def if no prop</param>
        /// <returns></returns>
        public string GetStrProp(String id, String clazz, String name, String prop, String def)
        {
            // Resolves and caches the whole table for the element, then reads one property from
            // it.
            Hashtable css = this.calcProps(id, clazz, name);
            return GetStrProp(css, prop, def);
        }
        /// <summary>
        /// プロパティ単発取得。hashtableタイプ
        /// GetIntPropの方が正しいので要検証。
        /// </summary>
        /// <param name="css">css</param>
        /// <param name="prop">property</param>
        /// <param name="def">def if no prop</param>
        /// <returns></returns>
        public string GetStrProp(Hashtable css, String prop, String def)
        {
            // A property name of a single space returns an empty string with no lookup.
            if (prop == " ")
                return "";
            else if (css.Contains(prop))
            {
                // Only the first value's text is returned; later values in the list are ignored.
                // An empty list throws ArgumentOutOfRangeException, and asking for "#id", whose
                // value is a string, throws InvalidCastException.
                return ((PropertyValue)((ArrayList)css[prop])[0]).Value;
            }
            return def;
        }

        /// <summary>
        /// プロパティ単発取得。
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="clazz">class</param>
        /// <param name="name">tagname</param>
        /// <param name="prop">property</param>
        /// <param name="def">def if no prop</param>
        /// <returns></returns>
        public int GetIntProp(String id, String clazz, String name, String prop, int def)
        {
            Hashtable css = this.calcProps(id, clazz, name);
            return GetIntProp(css, prop, def);
        }

        /// <summary>
        /// プロパティ単発float取得。
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="clazz">class</param>
        /// <param name="name">tagname</param>
        /// <param name="prop">property</param>
        /// <param name="def">def if no prop</param>
        /// <returns></returns>
        public float GetFloatProp(String id, String clazz, String name, String prop, float def)
        {
            Hashtable css = this.calcProps(id, clazz, name);
            return GetFloatProp(css, prop, def);
        }


        /// <summary>
        /// 親が持つ値から割合計算をする
        /// </summary>
        /// <param name="css"></param>
        /// <param name="propName"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public int GetRelIntProp(Hashtable css, String propName, Size s)
        {
            // A missing property or an empty value list gives 0.
            if (css.Contains(propName))
            {
                ArrayList propVals = (ArrayList)css[propName];
                if (propVals.Count > 0)
                {
                    PropertyValue pv = (PropertyValue)propVals[0];
                    if (pv.Type == VType.Percent)
                    {
                        // A percentage is taken of the width for margin-left, margin-right and
                        // width, and of the height for margin-top, margin-bottom and height; any
                        // other property gets a base of 0, so its percentage yields 0.
                        int self =
                            propName == "margin-left" ||
                            propName == "margin-right" ||
                            propName == "width"
                            ? s.Width
                            : propName == "margin-top" ||
                            propName == "margin-bottom" ||
                            propName == "height"
                            ? s.Height
                            : 0;
                        if (CultureInfo.CurrentCulture.NumberFormat.PercentDecimalSeparator == ".")
                            pv.Value = pv.Value.Replace(",", ".");
                        else
                            pv.Value = pv.Value.Replace(".", ",");
                        // Example: "12.5" percent of width 200 gives 25. Math.Round rounds halves
                        // to even, so 12.5 percent of 100 gives 12.
                        return (int)Math.Round(
                            System.Convert.ToDouble(pv.Value) * self / 100);
                    }
                    else
                    {
                        // Non-percent text is parsed as an integer in the current culture, so a
                        // value such as "1.5" throws FormatException.
                        return System.Convert.ToInt32(pv.Value);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 親が持つ値から割合計算をする
        /// </summary>
        /// <param name="css"></param>
        /// <param name="propName"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public float GetRelFloatProp(Hashtable css, String propName, SizeF s)
        {
            // A missing property or an empty value list gives 0.
            if (css.Contains(propName))
            {
                ArrayList propVals = (ArrayList)css[propName];
                if (propVals.Count > 0)
                {
                    PropertyValue pv = (PropertyValue)propVals[0];
                    if (pv.Type == VType.Percent)
                    {
                        // The base is chosen as in GetRelIntProp; other properties use 0.
                        float self =
                            propName == "margin-left" ||
                            propName == "margin-right" ||
                            propName == "width"
                            ? s.Width
                            : propName == "margin-top" ||
                            propName == "margin-bottom" ||
                            propName == "height"
                            ? s.Height
                            : 0;
                        if (CultureInfo.CurrentCulture.NumberFormat.PercentDecimalSeparator == ".")
                            pv.Value = pv.Value.Replace(",", ".");
                        else
                            pv.Value = pv.Value.Replace(".", ",");
                        // The result is rounded to a whole number before the cast, so 33 percent
                        // of 100.5, that is 33.165, gives 33.
                        return (float)Math.Round(
                            System.Convert.ToDouble(pv.Value) * self / 100);
                    }
                    else
                    {
                        // A non-percent value is read with a decimal point, as CSS writes it.
                        return (float)System.Convert.ToDouble(pv.Value, CultureInfo.InvariantCulture);
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// プロパティ単発取得。hashtableタイプ
        /// </summary>
        /// <param name="css">css</param>
        /// <param name="prop">property</param>
        /// <param name="def">def if no prop</param>
        /// <returns></returns>
        public int GetIntProp(Hashtable css, String prop, int def)
        {
            // Only the first value is read; Convert.ToInt32 parses in the current culture and
            // throws FormatException on text such as "1.5". A missing property gives def.
            if (css.Contains(prop))
            {
                return System.Convert.ToInt32(((PropertyValue)((ArrayList)css[prop])[0]).Value);
            }
            return def;
        }

        /// <summary>
        /// プロパティ単発取得。hashtableタイプ
        /// </summary>
        /// <param name="css">css</param>
        /// <param name="prop">property</param>
        /// <param name="def">def if no prop</param>
        /// <returns></returns>
        public float GetFloatProp(Hashtable css, String prop, float def)
        {
            if (css.Contains(prop))
            {
                // Read with a decimal point, as CSS and SetFloatProp write it.
                return (float)System.Convert.ToDouble(((PropertyValue)((ArrayList)css[prop])[0]).Value, CultureInfo.InvariantCulture);
            }
            return def;
        }


        /// <summary>
        /// プロパティ単発設定。
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="clazz">class</param>
        /// <param name="name">tagname</param>
        /// <param name="prop">property</param>
        /// <param name="val">value</param>
        public void SetIntProp(String id, String clazz, String name, String prop, int val)
        {
            // Writes into the table calcProps cached under id, so later lookups for that id see
            // the value until ClearICache4 or ClearSelectorCache drops it; the selector rules stay
            // as they were.
            Hashtable css = this.calcProps(id, clazz, name);
            SetIntProp(css, prop, val);
        }

        /// <summary>
        /// プロパティ単発float設定。
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="clazz">class</param>
        /// <param name="name">tagname</param>
        /// <param name="prop">property</param>
        /// <param name="val">value</param>
        public void SetFloatProp(String id, String clazz, String name, String prop, float val)
        {
            // Writes into the id-cached table, as SetIntProp does.
            Hashtable css = this.calcProps(id, clazz, name);
            SetFloatProp(css, prop, val);
        }


        /// <summary>
        /// プロパティ単発登録。hashtableタイプ
        /// </summary>
        /// <param name="css">css</param>
        /// <param name="prop">property</param>
        /// <param name="val">value</param>
        public void SetIntProp(Hashtable css, String prop, int val)
        {
            // The int becomes text by string concatenation, e.g. 12 becomes "12", and is stored as
            // a String value.
            SetStrProp(css, prop, val + "");
        }

        /// <summary>
        /// プロパティ単発登録。hashtableタイプ
        /// </summary>
        /// <param name="css">css</param>
        /// <param name="prop">property</param>
        /// <param name="val">value</param>
        public void SetFloatProp(Hashtable css, String prop, float val)
        {
            // Float text uses a decimal point, so 1.5 is stored as "1.5" in every culture.
            SetStrProp(css, prop, val.ToString(CultureInfo.InvariantCulture));
        }


        /// <summary>
        /// プロパティ単発設定。
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="clazz">class</param>
        /// <param name="name">tagname</param>
        /// <param name="prop">property</param>
        /// <param name="val">value</param>
        public void SetStrProp(String id, String clazz, String name, String prop, String val)
        {
            // Writes into the id-cached table, as SetIntProp does.
            Hashtable css = this.calcProps(id, clazz, name);
            SetStrProp(css, prop, val);
        }

        /// <summary>
        /// プロパティ単発登録。
        /// </summary>
        /// <param name="css">css</param>
        /// <param name="prop">property</param>
        /// <param name="val">value</param>
        private void SetStrProp(Hashtable css, String prop, String val)
        {
            // An existing entry gets a copy of its list whose first value is replaced by a String
            // with Unit.EX, and later values in its list stay; the selector rule the list came
            // from keeps its own values. A new entry gets a one-item list.
            if (css.Contains(prop))
            {
                css[prop] = new ArrayList((ArrayList)css[prop]);
                ((ArrayList)css[prop])[0] = new PropertyValue();
                ((PropertyValue)((ArrayList)css[prop])[0]).Value = val;
                ((PropertyValue)((ArrayList)css[prop])[0]).Type = VType.String;
                ((PropertyValue)((ArrayList)css[prop])[0]).Unit = Unit.EX;
            }
            else
            {
                PropertyValue pv = new PropertyValue();
                pv.Value = val;
                pv.Unit = Unit.EX;
                pv.Type = VType.String;
                ArrayList v = new ArrayList();
                v.Add(pv);
                css.Add(prop, v);
            }
        }

        #endregion
    }
}
