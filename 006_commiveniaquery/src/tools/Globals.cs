/*
 * Switches a control and all controls nested in it on or off; picture boxes and grids are also
 * hidden or shown with it.
 */
namespace com.mivenia.query.tools
{
    public static class Globals
    {
        public static void EnableControltree(System.Windows.Forms.Control c, bool b)
        {
            c.Enabled = b;
            if (c is System.Windows.Forms.PictureBox) { c.Visible = b; }
            if (c is System.Windows.Forms.DataGridView) { var dgv = ((System.Windows.Forms.DataGridView)c); dgv.Visible = b; }
            foreach (System.Windows.Forms.Control Child in c.Controls)
            {
                EnableControltree(Child, b);
            }
        }
    }
}
