/*
 * On Start, sizes a GridLayoutGroup's cells as squares so the column count fills the width of the
 * scroll view's parent panel, after setting 50 units of top and bottom padding.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class ProfileSelectGridResizer : MonoBehaviour
    {
        [SerializeField]
        private RectTransform scrollViewParentPanel;

        [SerializeField]
        private GridLayoutGroup grid;

        [SerializeField]
        private int columnCount;

        private void Start()
        {
            this.grid.padding.top = 50;
            this.grid.padding.bottom = 50;

            // A non-zero constraint count on the grid overrides the serialized column count.
            if (this.grid.constraintCount != 0)
            {
                this.columnCount = this.grid.constraintCount;
            }

            if (this.scrollViewParentPanel && this.grid && this.columnCount > 0)
            {
                // Subtracts one horizontal spacing per column from the width; e.g. width 1000, 4
                // columns and spacing 20 give (1000 - 80) / 4 = 230 units per square cell.
                float totalAffectedSpace = this.columnCount * this.grid.spacing.x;
                float cellW = (this.scrollViewParentPanel.rect.width - totalAffectedSpace) / this.columnCount;
                this.grid.cellSize = new Vector2(cellW, cellW);
            }
        }
    }
}
