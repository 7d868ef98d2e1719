/*
 * Builds an element tree and lays it out from a stylesheet. Each Create method makes an element,
 * registers it by its ID, gives it its properties and adds it to the top element of the parent
 * stack that PushParent and PopParent maintain, if there is one. The first page created becomes
 * the base element unless one is already set. Layout styles the base element and descends through
 * innerLayout, which derives margins with SizeAndMargin, shares size among children with calcSize,
 * places them with calcPos and recurses. Sizes and positions are written into the property tables
 * calcProps returns, and doProp hands each property to an ElementSetProp renderer.
 */
namespace RalvaNex.Layout
{
    using System.Collections;
    using System.Drawing;

    using RalvaNex.CSS.Model;
    using RalvaNex.Elements;
    using RalvaNex.Interfaces;
    using RalvaNex.Interfaces.XPG;
    using RalvaNex.Logging;
    using RalvaNex.XPG;

    public class PageLayoutEngine : IPageLayoutEngine
    {
        private IElement mBaseElement;

        private ISymTab mSymTab;

        /// <summary>
        /// Parent stack: Parent peeks its top, and every element created while it is non-empty is
        /// added to that top element.
        /// </summary>
        private System.Collections.Generic.Stack<IElement> mStack;

        /// <summary>
        /// Elements by ID; a second element with the same ID replaces the first.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, IElement> mElements;

        /// <summary>
        /// Maps a property name to the renderer that doProp calls; it is built with this engine.
        /// </summary>
        private ElementSetProp mESet;

        // Loaded Styles
        private StyleSheet mCSS;

        public PageLayoutEngine(ISymTab s, StyleSheet css)
        {
            mSymTab = s;
            mCSS = css;
            mStack = new System.Collections.Generic.Stack<IElement>();
            mElements = new System.Collections.Generic.Dictionary<string, IElement>();
            mESet = new ElementSetProp(mSymTab, this);
        }

        public IElement BaseElement
        {
            get
            {
                return mBaseElement;
            }

            set
            {
                mBaseElement = value;
            }
        }

        public ISymTab PageSymTab
        {
            get
            {
                return mSymTab;
            }
        }

        public void Clear()
        {
        }

        public IElement Parent
        {
            get
            {
                // An empty stack gives null, and Add2IdList then leaves the new element without a
                // parent.
                if (mStack.Count > 0)
                {
                    return mStack.Peek();
                }
                else
                {
                    return null;
                }
            }
        }

        public void PushParent(IElement c)
        {
            mStack.Push(c);
        }

        public IElement PopParent()
        {
            // Popping an empty stack returns null rather than throwing.
            if (mStack.Count > 0)
            {
                return mStack.Pop();
            }
            else
            {
                return null;
            }
        }

        public void ClearSelectorCache()
        {
        }

        public IElement GetElementById(string id)
        {
            return null;
        }

        ///<summary>
        /// Recursive layout calculation
        ///</summary>
        public void Layout()
        {
            // BaseElement must be set, by CreatePage or the setter, before this runs. Its style is
            // applied, and orientation defaults to horizontal when the stylesheet has none.
            Hashtable stdStyle;
            IProps props = mBaseElement.Props;
            stdStyle = mCSS.calcProps(props.ID, props.Class, props.Name);
            doProp(mBaseElement, stdStyle);

            string orient = mCSS.GetStrProp(stdStyle, "orientation", "horizontal");
            innerLayout(mBaseElement, orient, mBaseElement.Size, mBaseElement.SubElements);
        }

        ///<summary>
        /// Recursive layout calculation
        ///</summary>
        public void innerLayout(IElement e, string orient, SizeF size, System.Collections.Generic.List<IElement> eleList)
        {
            float dx = 0;
            float dy = 0;

            // The element's own margins shrink the size passed in; size keeps only the inner size,
            // with dx the left margin and dy the top margin.
            var sm = new SizeAndMargin(mCSS.calcProps(e.Props.ID, e.Props.Class, e.Props.Name), size);
            dx = sm.DX;
            dy = sm.DY;
            size = sm.Size;

            // Bottom and right take the top and left values because SizeAndMargin exposes only DX
            // and DY.
            e.MarginTop = dy;
            e.MarginLeft = dx;
            e.MarginBottom = dy;
            e.MarginRight = dx;

            // Sizes are set before positions because calcPos reads the widths or heights that
            // calcSize may have just written.
            calcSize(orient, size, eleList);

            // Any orientation other than horizontal, including an empty one, is laid out along
            // height and top.
            if (orient == "horizontal")
            {
                calcPos(e, "width", "left", eleList, dx, dy);
            }
            else
            {
                // Vertically, the top margin is the starting offset and the left margin the cross
                // offset.
                calcPos(e, "height", "top", eleList, dy, dx);
            }

            foreach (IElement iEle in eleList)
            {
                Hashtable stdStyle = mCSS.calcProps(iEle.Props.ID, iEle.Props.Class, iEle.Props.Name);

                // The child's size is read from its style relative to the size of its Parent
                // element, not the size passed to this call.
                var childSize = new SizeF(
                            mCSS.GetRelFloatProp(stdStyle, "width", iEle.Parent.Size),
                            mCSS.GetRelFloatProp(stdStyle, "height", iEle.Parent.Size));

                doProp(iEle, stdStyle);

                // This branch runs whenever the orientation property is not empty; a class
                // containing "v" wins over one containing "h".
                string childOrient = mCSS.GetStrProp(stdStyle, "orientation", "horizontal");

                if (childOrient != string.Empty)
                {
                    if (iEle.Props.Class.Contains("v"))
                    {
                        childOrient = "vertical";
                    }
                    else if (iEle.Props.Class.Contains("h"))
                    {
                        childOrient = "horizontal";
                    }

                    iEle.Orientation = childOrient; // change orientation
                }
                else
                {
                    iEle.Orientation = string.Empty;
                }

                // Recursion runs depth-first with the child's own orientation; an empty one takes
                // the vertical path in calcSize and calcPos.
                innerLayout(iEle, childOrient, childSize, iEle.SubElements);
            }
        }

        ///<summary>
        /// apply the read properties to the element
        ///</summary>
        private void doProp(IElement ele, Hashtable css)
        {
            // Each entry except #id is passed, with the whole table and the element, to the
            // renderer registered for its name, and the value must be an ArrayList. Any exception,
            // such as a failed cast of the value, is logged as a warning and the remaining entries
            // still run, in hashtable order.
            IDictionaryEnumerator _enum = css.GetEnumerator();

            while (_enum.MoveNext())
            {
                try
                {
                    if (_enum.Key.ToString() != "#id")
                    {
                        mESet.GetRenderer(_enum.Key.ToString())(css, ele, (ArrayList)_enum.Value);
                    }
                }
                catch (System.Exception ex)
                {
                    LoggingService.WarnFormatted("doProp:\n{0}", ex.Message);
                }
            }
        }

        ///<summary>
        /// calculate element positions
        ///</summary>
        private void calcPos(IElement pe, string dim, string pos, System.Collections.Generic.List<IElement> eleList, float dn, float dm)
        {
            // Children are placed one after another along the main axis, starting from the leading
            // margin dn and offset by the parent's Left or Top. The cross coordinate adds dm and
            // the parent's offset to any top or left already in the style. Example: horizontal, dn
            // 10, parent Left 100 and widths 50 and 30 give lefts 110 and 160.
            float place = dn;

            foreach (IElement iEle in eleList)
            {
                IProps props = iEle.Props;
                Hashtable stdStyle = mCSS.calcProps(props.ID, props.Class, props.Name);

                // size of element along main direction
                float size = mCSS.GetRelFloatProp(stdStyle, dim, iEle.Parent.Size);

                if (dim == "width")
                {
                    mCSS.SetFloatProp(stdStyle, pos, (place + pe.Left));
                    float t = mCSS.GetFloatProp(stdStyle, "top", 0);
                    t = t + dm + pe.Top;
                    mCSS.SetFloatProp(stdStyle, "top", t);
                }
                else
                {
                    mCSS.SetFloatProp(stdStyle, pos, (place + pe.Top));
                    float t = mCSS.GetFloatProp(stdStyle, "left", 0);
                    t = t + dm + pe.Left;
                    mCSS.SetFloatProp(stdStyle, "left", t);
                }

                // No gap or child margin is added between neighbours; place moves by the extent
                // alone.
                place = place + size;
            }
        }

        ///<summary>
        /// calculate element sizes
        ///</summary>
        private void calcSize(string orient, SizeF size, System.Collections.Generic.List<IElement> eleList)
        {
            // Children with an explicit main-axis size subtract it from the available space and
            // are marked fixed; the rest share what remains equally, truncated to a whole number.
            // Example: width 301 and three children, one at width 100, leave 201 for two auto
            // children, so each gets 100.
            var eleAutoSize = new System.Collections.Generic.List<IElement>();

            float dx = size.Width;
            float dy = size.Height;
            int cAuto = eleList.Count;

            foreach (IElement iEle in eleList)
            {
                Hashtable stdStyle = mCSS.calcProps(
                        iEle.Props.ID, iEle.Props.Class, iEle.Props.Name);

                if (orient == "horizontal")
                {
                    if (stdStyle.Contains("width"))
                    {
                        float width = mCSS.GetRelFloatProp(stdStyle, "width", size);
                        dx = dx - width;
                        cAuto--;
                        iEle.FixedWidth = true;
                    }
                    else
                    {
                        eleAutoSize.Add(iEle);
                    }

                    // A child with no cross-axis size gets the whole available height, or the
                    // whole width when vertical.
                    if (!stdStyle.Contains("height"))
                    {
                        mCSS.SetFloatProp(stdStyle, "height", dy);
                    }
                }
                else
                {
                    if (stdStyle.Contains("height"))
                    {
                        float height = mCSS.GetRelFloatProp(stdStyle, "height", size);
                        dy = dy - height;
                        cAuto--;
                        iEle.FixedHeight = true;
                    }
                    else
                    {
                        eleAutoSize.Add(iEle);
                    }

                    if (!stdStyle.Contains("width"))
                    {
                        mCSS.SetFloatProp(stdStyle, "width", dx);
                    }
                }

                // innerLayout on this child later overwrites these margins with the values
                // SizeAndMargin derives from the same style.
                if (stdStyle.Contains("margin-top"))
                {
                    // These margin values must be plain numbers; a unit or percent string makes
                    // GetFloatProp throw.
                    iEle.MarginTop =
                        mCSS.GetFloatProp(stdStyle, "margin-top", 0);
                }

                if (stdStyle.Contains("margin-bottom"))
                {
                    iEle.MarginBottom =
                        mCSS.GetFloatProp(stdStyle, "margin-bottom", 0);
                }

                if (stdStyle.Contains("margin-left"))
                {
                    iEle.MarginLeft =
                        mCSS.GetFloatProp(stdStyle, "margin-left", 0);
                }

                if (stdStyle.Contains("margin-right"))
                {
                    iEle.MarginRight =
                        mCSS.GetFloatProp(stdStyle, "margin-right", 0);
                }
            }

            // With every child fixed, cAuto is 0 and nothing is shared out, which also avoids
            // dividing by zero.
            if (cAuto > 0)
            {
                if (orient == "horizontal")
                {
                    // The int cast makes this integer division, so any remainder is left unused.
                    dx = (int)dx / cAuto;
                }
                else
                {
                    dy = (int)dy / cAuto;
                }

                foreach (IElement iEle in eleAutoSize)
                {
                    Hashtable stdStyle = mCSS.calcProps(
                            iEle.Props.ID, iEle.Props.Class, iEle.Props.Name);
                    if (orient == "horizontal")
                    {
                        mCSS.SetFloatProp(stdStyle, "width", dx);

                        if (!stdStyle.Contains("height"))
                        {
                            mCSS.SetFloatProp(stdStyle, "height", dy);
                        }
                    }
                    else
                    {
                        mCSS.SetFloatProp(stdStyle, "height", dy);

                        if (!stdStyle.Contains("width"))
                        {
                            mCSS.SetFloatProp(stdStyle, "width", dx);
                        }
                    }
                }
            }
        }

        // ================================= new Elements =======================
        // Create a new child element with default properties
        public IElement CreatePage(IProps p)
        {
            var ele = new PageElement();

            // Only the first page becomes the base element; later pages are added like any other
            // element.
            if (mBaseElement == null)
            {
                mBaseElement = ele;
            }

            return Add2IdList(p, ele);
        }

        public IElement CreateBox(IProps p)
        {
            var ele = new BoxElement();
            return Add2IdList(p, ele);
        }

        public IElement CreateBarcode(IProps p)
        {
            var ele = new BarcodeElement();
            return Add2IdList(p, ele);
        }

        public IElement CreateQRcode(IProps p)
        {
            var ele = new QRcodeElement();
            return Add2IdList(p, ele);
        }

        public IElement CreateHR(IProps p)
        {
            var ele = new HorizRow();
            return Add2IdList(p, ele);
        }

        public IElement CreateVR(IProps p)
        {
            var ele = new VerticRow();
            return Add2IdList(p, ele);
        }

        public IElement CreateLabel(IProps p)
        {
            var ele = new LabelElement();
            return Add2IdList(p, ele);
        }

        public IElement CreateTextbox(IProps p)
        {
            var ele = new TextboxElement();
            return Add2IdList(p, ele);
        }

        public IElement CreateImage(IProps p)
        {
            var ele = new ImageElement();
            return Add2IdList(p, ele);
        }

        public IElement Add2IdList(IProps p, IElement e)
        {
            // The ID is the dictionary key, so a null ID throws before the element is registered
            // or attached.
            mElements[p.ID] = e;
            e.Props = p;

            if (Parent != null)
            {
                Parent.Add(e);
            }

            return e;
        }

        // =============================== end =========================
    }
}
