/*
 * Two IComparer classes order ListViewItems by the text of chosen subitem columns. Each casts both
 * arguments to ListViewItem and puts items without the needed column before items that have it.
 * Otherwise it compares texts with string.Compare. The second class sorts by up to three columns,
 * using later ones only to break ties.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace PRIDAZO.AlnoRo.Controls
{
    class MLWFileListViewItemComparer : IComparer
    {
        /// <summary>
        /// Index into SubItems; 0 is the item's own text.
        /// </summary>
        private int CompareColumn;
        public MLWFileListViewItemComparer()
        {
            CompareColumn = 0;
        }
        public MLWFileListViewItemComparer(int Column)
        {
            CompareColumn = Column;
        }

        public int Compare(object x, object y)
        {
            ListViewItem compLVI1 = (ListViewItem)x;
            ListViewItem compLVI2 = (ListViewItem)y;
            // If both items lack the column, the one with fewer subitems comes first, e.g. counts
            // 1 and 2 give -1.
            if(compLVI1.SubItems.Count <= CompareColumn)
            {
							if(compLVI2.SubItems.Count <= CompareColumn) return compLVI1.SubItems.Count.CompareTo(compLVI2.SubItems.Count);
							return -1;
            }
            if (compLVI2.SubItems.Count <= CompareColumn) return 1;
            return string.Compare(compLVI1.SubItems[CompareColumn].Text, compLVI2.SubItems[CompareColumn].Text);
        }
    }
    class MLWPridazoDBListViewItemComparer : IComparer
    {
        private int CompareColumnA;
        private int CompareColumnB;
        private int CompareColumnC;

        public MLWPridazoDBListViewItemComparer()
        {
            CompareColumnA = 0;
            CompareColumnB = 0;
            CompareColumnC = 0;
        }
        public MLWPridazoDBListViewItemComparer(int ColumnA, int ColumnB, int ColumnC)
        {
            CompareColumnA = ColumnA;
            CompareColumnB = ColumnB;
            CompareColumnC = ColumnC;
        }

        public int Compare(object x, object y)
        {
            ListViewItem compLVI1 = (ListViewItem)x;
            ListViewItem compLVI2 = (ListViewItem)y;
			int iComp = 0;
			// Only column C's presence is checked, so columns A and B are indexed directly and
			// must also exist here.
			if ( compLVI1.SubItems.Count <= CompareColumnC )
			{
				if ( compLVI2.SubItems.Count <= CompareColumnC ) return compLVI1.SubItems.Count.CompareTo( compLVI2.SubItems.Count );
				return -1;
			}
			if ( compLVI2.SubItems.Count <= CompareColumnC ) return 1;
			// B is compared only when A's texts match, and C only when both A and B match.
			iComp = string.Compare( compLVI1.SubItems[CompareColumnA].Text, compLVI2.SubItems[CompareColumnA].Text );
			if ( iComp == 0 ) iComp = string.Compare( compLVI1.SubItems[CompareColumnB].Text, compLVI2.SubItems[CompareColumnB].Text );
			if ( iComp == 0 ) iComp = string.Compare( compLVI1.SubItems[CompareColumnC].Text, compLVI2.SubItems[CompareColumnC].Text );
			return iComp;
        }
    }
}
