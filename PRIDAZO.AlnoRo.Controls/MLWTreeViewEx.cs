using System;
using System.Windows.Forms;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// MLWTreeViewEx は、バックアップ対象フォルダをチェックボックスで選ぶ TreeView です。
    /// Drives and folders are filled in as nodes expand, so it paints double-buffered.
    /// </summary>
    public class MLWTreeViewEx : TreeView
    {
        public MLWTreeViewEx()
        {
            this.DoubleBuffered = true;
        }
    }
}
