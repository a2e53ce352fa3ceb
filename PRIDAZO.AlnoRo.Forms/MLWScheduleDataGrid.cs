/*
 * Extends the Windows Forms DataGrid so that a left click on a row header selects that one row.
 * OnMouseDown records the row in lastRowSelected and sets rowSelecting. While that flag is set,
 * OnMouseMove keeps left-button drags from the base grid, and ProcessCmdKey swallows keys that
 * would move past either end or extend the selection. The grid also reports a fixed preferred size
 * and removes every added child control except scroll bars.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;


namespace PRIDAZO.AlnoRo.Forms
{
    [ToolboxBitmap(typeof(DataGrid))]
    [DefaultProperty("")]
    [DefaultEvent("")]
    public class MLWScheduleDataGrid : DataGrid
    {
        private System.ComponentModel.IContainer components = null;
        private bool rowSelecting = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Name = "MLWScheduleDataGrid";
            this.Size = new System.Drawing.Size(400, 300);
        }
        #endregion
        /// <summary>
        /// -1 means no row was selected through a row header. Otherwise it holds that row, which is
        /// unselected on the next left click on a cell or row header.
        /// </summary>
        private int lastRowSelected = -1;
        public MLWScheduleDataGrid()
        {
            // This call is required by the Win Form Designer.
            InitializeComponent();
            
            this.Name = "MLWScheduleDataGrid";
            this.Size = new Size(400, 300);
            this.CurrentCellChanged += new EventHandler(Grid_CurrCellChanged);
            
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        
        /// <summary>
        /// Ignores the proposed size and always returns 400 by 300.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            proposedSize.Width = 400;
            proposedSize.Height = 300;
            return proposedSize;
        }
        
        protected void Grid_CurrCellChanged(Object sender, EventArgs e)
        {
        }

        #region l_datagrid에 code 추가. 이곳으로 옮김. code 시작.
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While a row-header selection is active, left-button moves never reach the base grid.
            // All other moves pass through.
            if (!this.rowSelecting || e.Button != MouseButtons.Left)
            {
                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The flag is cleared on every press and set again only by a left click on a row
            // header below.
            rowSelecting = false;
            HitTestInfo hitTest = HitTest(e.X, e.Y);
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (hitTest.Type == HitTestType.Cell || hitTest.Type == HitTestType.RowHeader)
                    {
                        if (lastRowSelected != -1)
                        {
                            CurrencyManager cm = (CurrencyManager)this.BindingContext[this.DataSource, this.DataMember];
                            // If the bound list has shrunk below the remembered row, the whole
                            // selection is reset instead of unselecting that row. Example:
                            // lastRowSelected 7 with cm.Count 5 resets.
                            if (lastRowSelected < cm.Count)
                            {
                                UnSelect(lastRowSelected);
                            }
                            else
                            {
                                // datagrid is reloaded...
                                ResetSelection();
                            }
                        }
            
                        if (hitTest.Type == HitTestType.Cell)
                        {
                            lastRowSelected = -1;
                            base.OnMouseDown(e);
                        }
                        else if (hitTest.Type == HitTestType.RowHeader)
                        {
                            // Without Shift, the base grid handles the click. With Shift, only the
                            // current cell is moved and the base handler is skipped.
                            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != Keys.Shift)
                            {
                                base.OnMouseDown(e);
                            }
                            else
                            {
                                this.CurrentCell = new DataGridCell(hitTest.Row, hitTest.Column);
                            }
                            this.Select(hitTest.Row);
                            lastRowSelected = hitTest.Row;
                            rowSelecting = true;
                        }
                    }
                    else
                    {
                        base.OnMouseDown(e);
                    }
                }
                else
                {
                    base.OnMouseDown(e);
                }
                // After any press, including right clicks, the current cell's row is selected
                // again. Any exception thrown during this handling is caught and discarded.
                DataGridCell cell = this.CurrentCell;
                this.Select(cell.RowNumber);
            }
            catch (Exception)
            {
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // When no row-header selection is active, command keys go straight to the base grid.
            if (!this.rowSelecting)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // For the two checked message codes, the current row is reselected first, and then the
            // listed keys are swallowed by returning true.
            if (msg.Msg == 0x100 || msg.Msg == 0x101)
            {
                DataGridCell cell = this.CurrentCell;
                this.Select(cell.RowNumber);

                // This compares the whole keyData, so a modified key such as Shift+Up skips this
                // test and is handled further down.
                if (keyData == Keys.Up || keyData == Keys.Left)
                {
                    if (cell.RowNumber == 0)
                    {
                        return (true);
                    }
                }

                if (keyData == Keys.Down || keyData == Keys.Right)
                {
                    // Example: with 5 rows bound and CurrentRowIndex 4, Count - 1 is 4, so Down or
                    // Right is swallowed on the last row.
                    if (this.CurrentRowIndex == this.BindingContext[this.DataSource, this.DataMember].Count - 1)
                    {
                        return (true);
                    }
                }

                // Masking with KeyCode strips the modifiers, so the tests below compare the key
                // alone while checking the Shift and Control flags separately.
                Keys key = keyData & Keys.KeyCode;
                if ((keyData & Keys.Shift) == Keys.Shift && (key == Keys.Up || key == Keys.Down))
                {
                    return (true);
                }

                if ((keyData & Keys.Shift) == Keys.Shift && (keyData & Keys.Control) == Keys.Control
                    && (key == Keys.Home || key == Keys.End))
                {
                    return (true);
                }

                if ((keyData & Keys.Control) == Keys.Control && key == Keys.A) 
                {
                    return (true);
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #region l_datagrid에 code 추가. 이곳으로 옮김. code 끝.

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            // Every added child that is not a scroll bar is removed right after the base has
            // processed the addition.
            if (!(e.Control is VScrollBar) && !(e.Control is HScrollBar))
            {
                this.Controls.Remove(e.Control);
            }

            return;
        }
    }
    #endregion
}
