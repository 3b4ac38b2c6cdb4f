using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AutomationMachine.UI.Entities;
using Telerik.WinControls.UI;
using Environment = AutomationMachine.Data.Environment;

namespace EnvironmentManager
{
    /// <summary>
    /// Orders the siblings of the DTAP tree: chains by name with the unassigned list last, and
    /// environments by type in DTAP order, then by name. A Descending SortOrder of the element
    /// reverses the whole order.
    /// </summary>
    public class DtapTreeViewComparer : IComparer<RadTreeNode>
    {
        private readonly RadTreeViewElement _treeViewElement;

        public DtapTreeViewComparer(RadTreeViewElement treeViewElement)
        {
            _treeViewElement = treeViewElement;
        }

        public int Compare(RadTreeNode x, RadTreeNode y)
        {
            int result = CompareAscending(x, y);
            return _treeViewElement.SortOrder == SortOrder.Descending ? -result : result;
        }

        private static int CompareAscending(RadTreeNode x, RadTreeNode y)
        {
            var chainX = x.DataBoundItem as UIDtapChain;
            var chainY = y.DataBoundItem as UIDtapChain;
            if (chainX != null && chainY != null && chainX.IsUnassigned != chainY.IsUnassigned)
            {
                return chainX.IsUnassigned ? 1 : -1;
            }

            // The enum is declared in DTAP order: Development, Testing, Acceptance, Production.
            var environmentX = x.DataBoundItem as Environment;
            var environmentY = y.DataBoundItem as Environment;
            if (environmentX != null && environmentY != null && environmentX.Type != environmentY.Type)
            {
                return environmentX.Type.CompareTo(environmentY.Type);
            }
            return string.Compare(x.Text, y.Text, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
