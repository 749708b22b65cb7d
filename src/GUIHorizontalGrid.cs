/*
 * Horizontal row of grid cells whose count is fixed at construction and whose visible width is
 * controlled by ActiveCells. Each cell has its own CellMatcher carrying its index and the active
 * count, so setting ActiveCells rewrites every matcher. The setter also hides the cells past the
 * count and the separator of the last visible cell. FillData writes captions and values into the
 * leading cells in order and hides the labels of the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace AssemblyCSharp
{
    public class GUIHorizontalGrid : GUILayoutPanel
    {
        private GUIGridItem[] mItems;

        private CellMatcher[] mMatchers;

        public GUIHorizontalGrid(PrivotiaApplicationBase app, String name)
            : this(app, name, true)
        {
        }

        /// <summary>
        /// Defaults to four cells named Unity_Item_1 to Unity_Item_4, in the standard row and item
        /// layouts.
        /// </summary>
        public GUIHorizontalGrid(PrivotiaApplicationBase app, String name, bool wordWrap)
            : this(app, name, wordWrap, AppLayoutNames.Unity_Layout_GridRow, AppLayoutNames.Unity_Layout_Grid_Item, "Unity_Item_", 4)
        {
        }

        /// <summary>
        /// Both fields start at 4. The main constructor replaces mCount with itemcount, but
        /// mActiveCells stays 4 until ActiveCells is set.
        /// </summary>
        private int mCount = 4;
        private int mActiveCells = 4;

        public GUIHorizontalGrid(PrivotiaApplicationBase app, String name, bool wordWrap, string gridLayout, string itemLayout, string itemPrefix, int itemcount)
            : base(app, name, gridLayout)
        {
            mCount = itemcount;
            mItems = new GUIGridItem[mCount];
            mMatchers = new CellMatcher[mCount];
            for (int i = 0; i < mCount; i++)
            {
                // Names are one-based, so with prefix "Unity_Item_" cell 0 is named
                // "Unity_Item_1".
                String itemName = itemPrefix + (i + 1);
                AddChild(mItems[i] = new GUIGridItem(app, itemName,itemLayout));
                mItems[i].Data.WordWrap = wordWrap;
                mMatchers[i] = new CellMatcher();
                mMatchers[i].TotalCells = mCount;
                mMatchers[i].ActiveCells = mActiveCells;
                mMatchers[i].Index = i;
                mItems[i].OverrideMatcher = mMatchers[i];

            }
            // Runs the setter to apply visibility and separators. If itemcount is below 4, every
            // cell stays visible and the last one keeps its separator, because no index equals
            // mActiveCells - 1.
            ActiveCells = mActiveCells;
        }

        public GUIGridItem GetItemAt(int index)
        {
            return mItems[index];
        }

        public int Count
        {
            get
            {
                return mItems.Length;
            }
        }

        /// <summary>
        /// Setting the value also makes each matcher's TotalCells equal to it. For example, with 4
        /// cells, ActiveCells = 2 shows cells 0 and 1, hides cells 2 and 3, and hides cell 1's
        /// separator.
        /// </summary>
        public int ActiveCells 
        {
            get
            {
                return mActiveCells;
            }
            set
            {
                mActiveCells = value;
                for (int i = 0; i < mItems.Length; i++)
                {
                    mMatchers[i].ActiveCells = mActiveCells;
                    mMatchers[i].TotalCells = mActiveCells;
                    if (i < mActiveCells)
                    {
                        if (i == mActiveCells - 1)
                        {
                            mItems[i].Seperator.Visible = false;
                        }
                        else
                        {
                            mItems[i].Seperator.Visible = true;
                        }
                        mItems[i].Visible = true;
                    }
                    else
                    {
                        mItems[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the labels only; cell visibility and separators set by ActiveCells are left as
        /// they are.
        /// </summary>
        public void ClearData()
        {
            for (int i = 0; i < mItems.Length; i++)
            {
                mItems[i].Caption.Visible = false;
                mItems[i].Data.Visible = false;
            }
        }

        /// <summary>
        /// Entries beyond the cell count are dropped, and cells after the last entry have their
        /// labels hidden. Caption text is resolved as a resource term, while data text is shown as
        /// given. This does not change ActiveCells, so a filled cell past the active count stays
        /// hidden.
        /// </summary>
        public void FillData(IEnumerable<AppPresentableData> data)
        {
            int index = 0;
            foreach (AppPresentableData d in data)
            {
                if (index >= mItems.Length)
                {
                    break;
                }
                mItems[index].Caption.Visible = true;
                mItems[index].Data.Visible = true;
                mItems[index].Caption.SetResourceText(d.Term);
                mItems[index].Data.Text = d.Data;
                index++;
            }

            for (; index < mItems.Length; index++)
            {
                mItems[index].Caption.Visible = false;
                mItems[index].Data.Visible = false;
            }
        }

       
    }
}
