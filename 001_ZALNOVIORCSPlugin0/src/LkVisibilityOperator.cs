/*
 * Declares six relational comparison choices as an enum kept hidden from COM clients.
 */
using System.Runtime.InteropServices;

namespace ZALNOVIO.RCSPlugin0
{
    // Visibility operators.
    [ComVisible(false)]
    public enum LkVisibilityOperator
    {
        /// <summary>
        /// Members take values zero through five in declaration order, so reordering changes their
        /// numbers.
        /// </summary>
        voLess,
        voGreater,
        voLessEqual,
        voGreaterEqual,
        voEqual,
        voNotEqual
    }
}
