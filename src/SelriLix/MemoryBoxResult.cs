/*
 * Declares five answer values: yes, no, their to-all forms, and cancel.
 */
namespace SelriLix {
    using System.Drawing.Drawing2D;
    using System.Resources;
    using System.Windows.Forms;

    public enum MemoryBoxResult {
        Yes,
        YesToAll,
        No,
        NoToAll,
        Cancel
    }
}
