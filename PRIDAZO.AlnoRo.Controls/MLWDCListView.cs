using System;
using System.Windows.Forms;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// MLWDCListView は、データセンター情報の一覧 (バックアップ履歴、ファイル、データベース) を表す ListView です。
    /// The lists are refilled while background work reports progress, so it paints double-buffered.
    /// </summary>
    public class MLWDCListView : ListView
    {
        public MLWDCListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
