/*
 * Lays out rows from top to bottom. ReloadData asks dataSource for the row count, then for each
 * row's height and cell, and parents each cell here. Layout then places every cell below the sum
 * of the heights above it and sizes this RectTransform to the total. Cells from the previous load
 * are deactivated and kept in mReusable, where the data source can claim them through
 * GetReusableCell while it builds the new rows. Clear destroys the cells that were not claimed.
 * mCells and mHeights are parallel lists with one entry per row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Tools
{
    /// <summary>
    /// A list laid out top-down under this (scrolled) object: one cell per row from its data source, each row as high
    /// as the source says. On reload the old cells are put aside and handed out again by GetReusableCell.
    /// </summary>
    public class TableView : MonoBehaviour
    {
        public ITableViewDataSource dataSource;

        private readonly List<TableViewCell> mCells = new List<TableViewCell>();
        private readonly List<float> mHeights = new List<float>();
        private readonly List<TableViewCell> mReusable = new List<TableViewCell>();

        public TableViewCell GetReusableCell(Type cellType)
        {
            // Takes the first pooled cell of exactly this type (subclasses do not match),
            // reactivates it and removes it from the pool. Returns null when none is left, so the
            // caller must create a cell.
            int i = mReusable.FindIndex(c => c.GetType() == cellType);
            if (i < 0)
            {
                return null;
            }
            TableViewCell cell = mReusable[i];
            mReusable.RemoveAt(i);
            cell.gameObject.SetActive(true);
            return cell;
        }

        public void ReloadData()
        {
            // Recycle must run first, because it moves the old cells into the pool that
            // GetCellForRowInTableView draws on for the new rows.
            Recycle();
            int rows = dataSource.GetNumberOfRowsForTableView(this);
            for (int row = 0; row < rows; row++)
            {
                mHeights.Add(dataSource.GetHeightForRowInTableView(this, row));
                TableViewCell cell = dataSource.GetCellForRowInTableView(this, row);
                cell.Index = row;
                cell.mTableView = this;
                cell.transform.SetParent(transform, false);
                mCells.Add(cell);
            }
            Layout();
        }

        public void SetRowHeight(int row, float height)
        {
            // Rows at or past the end are ignored. An in-range change re-lays out every row, since
            // the positions of all later rows shift.
            if (row < mHeights.Count)
            {
                mHeights[row] = height;
                Layout();
            }
        }

        public void Clear()
        {
            Recycle();
            Layout();
            // After Recycle every cell is in the pool, so this destroys all of them and the view
            // is left empty.
            foreach (TableViewCell cell in mReusable)
            {
                Destroy(cell.gameObject);
            }
            mReusable.Clear();
        }

        private void Recycle()
        {
            foreach (TableViewCell cell in mCells)
            {
                cell.OnDispose();
                cell.gameObject.SetActive(false);
                mReusable.Add(cell);
            }
            mCells.Clear();
            mHeights.Clear();
        }

        private void Layout()
        {
            // Worked example: heights 80, 120 and 80 put the rows at y 0, -80 and -200, and make
            // the content 280 high.
            float top = 0f;
            for (int row = 0; row < mCells.Count; row++)
            {
                RectTransform rt = mCells[row].transform as RectTransform;
                if (rt != null)
                {
                    // Only y is set; each cell keeps its own x.
                    rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -top);
                }
                top += mHeights[row];
            }
            RectTransform content = transform as RectTransform;
            if (content != null)
            {
                content.sizeDelta = new Vector2(content.sizeDelta.x, top);
            }
        }
    }
}
