/*
 * Acts as the data source of tableView. Each item of Data gets one row, CellPrefab.Height high,
 * filled by calling Init on a reused or newly made copy of CellPrefab. Setting Data moves the
 * Changed subscription from the old list to the new one and reloads at once. OnDispose drops the
 * subscription and destroys all cells.
 */
using Common.Base;
using UnityEngine;

namespace Common.Tools
{
    /// <summary>Feeds a TableView: a row per item of Data, each shown by a copy of CellPrefab (reused across reloads); redraws when Data changes.</summary>
    public class TableViewController : MonoBehaviour, ITableViewDataSource
    {
        public TableView tableView;

        public TableViewCell CellPrefab;

        private ListData mData;

        public ListData Data
        {
            get { return mData; }
            set
            {
                // Unsubscribing from the old list stops its later changes from reloading this
                // table.
                if (mData != null)
                {
                    mData.Changed -= Reload;
                }
                mData = value;
                if (mData != null)
                {
                    mData.Changed += Reload;
                }
                Reload();
            }
        }

        private void Reload()
        {
            // Registers itself as the source on every reload, so the view always calls back into
            // this controller.
            tableView.dataSource = this;
            tableView.ReloadData();
        }

        public int GetNumberOfRowsForTableView(TableView view)
        {
            return mData == null ? 0 : mData.Count;
        }

        public float GetHeightForRowInTableView(TableView view, int row)
        {
            return CellPrefab.Height;
        }

        public TableViewCell GetCellForRowInTableView(TableView view, int row)
        {
            // Pooled cells are matched by the prefab's component type, so only cells of that same
            // type are reused.
            TableViewCell cell = view.GetReusableCell(CellPrefab.GetType());
            if (cell == null)
            {
                cell = Instantiate(CellPrefab);
            }
            cell.Index = row;
            cell.mTableView = view;
            // Init receives the item at this row; mData is not null here because the row count was
            // 0 when it was null.
            cell.Init(mData[row]);
            return cell;
        }

        public void OnDispose()
        {
            if (mData != null)
            {
                mData.Changed -= Reload;
                mData = null;
            }
            tableView.Clear();
        }
    }
}
