/*
 * Sets up owner-drawn list views and paints buttons in three states. ListViewHelper.InitListView
 * clears a ListView, switches it to a details view, builds its columns from three parallel lists
 * and hooks draw handlers so that only the column headers are custom painted. CustomButtonHelper
 * hooks a button's mouse and focus events to toggle IsMouseOver and force a repaint.
 * CustomButtonPaint reads that flag and Enabled to pick a fill color, then draws the text centered
 * in white.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PRIDAZO.AlnoRo.Forms
{
    namespace CommonControl
    {
        public class ListViewHelper
        {
            /// <summary>
            /// Precondition: columnWidth and columnTextAlign need at least as many entries as
            /// columnName, since all three are read with the same index i, and a shorter list
            /// throws from the List indexer. Alignment codes are 0 for center, 1 for left and 2 for
            /// right; any other value means center.
            /// </summary>
            public void InitListView(ListView lv, List<string> columnName, List<int> columnWidth,List<int> columnTextAlign)
            {
                // Clear removes existing columns as well as items, so the columns built below
                // replace earlier ones instead of being added after them.
                lv.Clear();

                lv.FullRowSelect = true;
                lv.GridLines = false;

                lv.Sorting = SortOrder.None;
                lv.View = View.Details;

                // With OwnerDraw on, the control raises the three draw events hooked below. The
                // item and sub-item handlers hand drawing back to the system through DrawDefault,
                // so only the headers get custom painting.
                lv.OwnerDraw = true;
                lv.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(lv_DrawColumnHeader);
                lv.DrawItem += new DrawListViewItemEventHandler(lv_DrawItem);
                lv.DrawSubItem += new DrawListViewSubItemEventHandler(lv_DrawSubItem);


                #region 리스트 뷰 컬럼명 만들기
                List<ColumnHeader> list = new List<ColumnHeader>();
                for (int i = 0; i < columnName.Count; i++)
                {
                    ColumnHeader h = new ColumnHeader();
                    h.Text = columnName[i];
                    h.Width = columnWidth[i];
                    SetTextAlign(h, columnTextAlign[i]);
                    list.Add(h);
                }
                ColumnHeader[] harr = list.ToArray();
                // AddRange keeps list order, so each column's index matches its position in
                // columnName.
                lv.Columns.AddRange(harr);
                #endregion
            }

            private void SetTextAlign(ColumnHeader header, int type)
            {
                switch(type)
                {
                    case 0:
                        header.TextAlign = HorizontalAlignment.Center;
                        break;
                    case 1:
                        header.TextAlign = HorizontalAlignment.Left;
                        break;
                    case 2:
                        header.TextAlign = HorizontalAlignment.Right;
                        break;
                    default:
                        header.TextAlign = HorizontalAlignment.Center;
                        break;
                }
            }

            private void lv_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
            {
                e.DrawDefault = true;
            }

            private void lv_DrawItem(object sender, DrawListViewItemEventArgs e)
            {
                e.DrawDefault = true;
            }

            private void lv_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
            {
                e.DrawBackground();

                // Each header cell is filled with a fixed color over its whole bounds and then
                // outlined with a one-pixel white border.
                SolidBrush bd = new SolidBrush(Color.FromArgb(24, 63, 124));
                e.Graphics.FillRectangle(bd, e.Bounds);

                Pen p = new Pen(Color.White, 1);
                e.Graphics.DrawRectangle(p, e.Bounds);

                // Header text is drawn centered both ways, whatever TextAlign the column holds. A
                // caption too long for its cell stays on one line and is cut with an ellipsis.
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter; // 잘리는 글자에 '...' 표시를 붙임.
                sf.FormatFlags |= StringFormatFlags.NoWrap; // 줄 바꿈을 하지 않음.

                // The header font keeps the list view's font family but is fixed at 9 point bold,
                // so header text size does not follow the control's font size.
                Font font = new Font(e.Font.FontFamily, 9, FontStyle.Bold, GraphicsUnit.Point);
                e.Graphics.DrawString(e.Header.Text, font, Brushes.White, e.Bounds, sf);

            }
        }
        public class CustomButtonHelper
        {
            /// <summary>
            /// Set true on mouse enter or focus gain and false on mouse leave or focus loss, but
            /// only while the button is enabled. CustomButtonPaint uses it to choose the hover
            /// fill.
            /// </summary>
            public bool IsMouseOver;
            public Button TargetButton;
            public CustomButtonHelper(Button bt)
            {
                TargetButton = bt;
                TargetButton.MouseEnter += new EventHandler(MouseOver);
                TargetButton.MouseLeave += new EventHandler(MouseLeave);

                // Focus changes reuse the hover handlers, so a button reached by keyboard is
                // painted like a hovered one.
                TargetButton.Enter += new EventHandler(MouseOver);
                TargetButton.Leave += new EventHandler(MouseLeave);
            }
            /// <summary>
            /// The states are checked in a fixed order: disabled comes before hover, and hover
            /// before normal. With HoykeyPrefix true, an ampersand is shown as an underline on the
            /// next character. With false, the default StringFormat is used, which draws the
            /// ampersand as text.
            /// </summary>
            public void CustomButtonPaint(PaintEventArgs e, bool HoykeyPrefix = true)
            {
                if (!TargetButton.Enabled)
                {
                    StringFormat sf = new StringFormat();

                    int x = 0;
                    int y = 0;
                    Size box = new Size();

                    if (HoykeyPrefix)
                    {
                        // & 붙을 경우 표시
                        sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                        // The text is measured with the same StringFormat that draws it, wrapping
                        // at the button width, so the measured box matches the drawn text.
                        SizeF vbox = e.Graphics.MeasureString(TargetButton.Text, TargetButton.Font, TargetButton.Width, sf);
                        box = vbox.ToSize();
                    }
                    else
                    {
                        // & 붙을 경우 표시 X
                        SizeF vbox = e.Graphics.MeasureString(TargetButton.Text, TargetButton.Font);
                        box = vbox.ToSize();
                    }

                    // Worked example: a 100 by 30 button with text measuring 40 by 14 gives x = 30
                    // and y = 8. Integer division drops odd halves, and text wider than the button
                    // gives a negative x.
                    x = (TargetButton.Width - box.Width) / 2;
                    y = (TargetButton.Height - box.Height) / 2;

                    e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), 0, 0, TargetButton.Width, TargetButton.Height);
                    e.Graphics.DrawString(TargetButton.Text, TargetButton.Font, new SolidBrush(Color.White), x, y, sf);
                    return;
                }
                if (IsMouseOver)
                {
                    StringFormat sf = new StringFormat();

                    int x = 0;
                    int y = 0;
                    Size box = new Size();

                    if (HoykeyPrefix)
                    {
                        // & 붙을 경우 표시
                        sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                        SizeF vbox = e.Graphics.MeasureString(TargetButton.Text, TargetButton.Font, TargetButton.Width, sf);
                        box = vbox.ToSize();
                    }
                    else
                    {
                        // & 붙을 경우 표시 X
                        SizeF vbox = e.Graphics.MeasureString(TargetButton.Text, TargetButton.Font);
                        box = vbox.ToSize();
                    }

                    x = (TargetButton.Width - box.Width) / 2;
                    y = (TargetButton.Height - box.Height) / 2;


                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(4, 135, 183)), 0, 0, TargetButton.Width, TargetButton.Height);
                    e.Graphics.DrawString(TargetButton.Text, TargetButton.Font, new SolidBrush(Color.White), x, y, sf);
                    return;
                }
                else
                {
                    StringFormat sf = new StringFormat();

                    int x = 0;
                    int y = 0;
                    Size box = new Size();

                    if (HoykeyPrefix)
                    {
                        // & 붙을 경우 표시
                        sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                        SizeF vbox = e.Graphics.MeasureString(TargetButton.Text, TargetButton.Font, TargetButton.Width, sf);
                        box = vbox.ToSize();
                    }
                    else
                    {
                        // & 붙을 경우 표시 X

                        SizeF vbox = e.Graphics.MeasureString(TargetButton.Text, TargetButton.Font);
                        box = vbox.ToSize();
                    }

                    x = (TargetButton.Width - box.Width) / 2;
                    y = (TargetButton.Height - box.Height) / 2;

                    // The normal state fills with the button's own BackColor, while the text stays
                    // white in all three states.
                    e.Graphics.FillRectangle(new SolidBrush(TargetButton.BackColor), 0, 0, TargetButton.Width, TargetButton.Height);
                    e.Graphics.DrawString(TargetButton.Text, TargetButton.Font, new SolidBrush(Color.White), x, y, sf);
                }
            }

            /// <summary>
            /// Refresh repaints at once so the new fill shows immediately. While the button is
            /// disabled, the flag is left unchanged.
            /// </summary>
            public void MouseOver(object sender, EventArgs e)
            {
                if (TargetButton.Enabled)
                {
                    IsMouseOver = true;
                    TargetButton.Refresh();
                }
            }
            public void MouseLeave(object sender, EventArgs e)
            {
                if (TargetButton.Enabled)
                {
                    IsMouseOver = false;
                    TargetButton.Refresh();
                }
            }
        }
    }
}
