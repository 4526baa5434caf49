/*
 * Declares the data source a TableView asks for its row count, each row's height, and each row's
 * cell.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

namespace Common.Tools
{
    public interface ITableViewDataSource
    {
        int GetNumberOfRowsForTableView(TableView tableView);
        float GetHeightForRowInTableView(TableView tableView, int row);
        TableViewCell GetCellForRowInTableView(TableView tableView, int row);
    }
}
