using UnityEngine;

namespace Common.Tools
{
    /// <summary>One row of a TableView: shows the row's data (Init) and lets go of it (OnDispose) when the row is reused.</summary>
    public class TableViewCell : MonoBehaviour
    {
        public float Height;

        public int Index;

        internal TableView mTableView;

        public virtual void Init(object obj)
        {
        }

        public virtual void OnDispose()
        {
        }

        public void OnHeightChanged(int index, float height)
        {
            mTableView.SetRowHeight(index, height);
        }
    }
}
