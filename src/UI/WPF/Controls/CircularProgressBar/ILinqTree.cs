/*
 * Tree node contract: enumerate the child nodes and reach the parent node.
 */
using System.Collections.Generic;

namespace Lorsalix.App.UI.WPF.Controls.CircularProgressBar
{
    public interface ILinqTree<T>
    {
        IEnumerable<T> Children();

        T Parent
        {
            get;
        }
    }
}
