/*
 * Puts the tabs down the left edge at a fixed size and paints each one itself: the selected tab
 * gets the window background, the others the control background, and the page title is centred
 * both ways in the tab rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A TabControl with its tabs on the left, whose owner-drawn tab text reads horizontally.
    /// </summary>
    public class VerticalTabControl : TabControl
    {
        public VerticalTabControl()
        {
            this.Alignment = TabAlignment.Left;
            this.SizeMode = TabSizeMode.Fixed;
            // OnDrawItem is only called because of owner drawing; without it the system draws the
            // tab text itself.
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle bounds = this.GetTabRect(e.Index);
            bool selected = e.Index == this.SelectedIndex;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, bounds);
            TextRenderer.DrawText(e.Graphics, this.TabPages[e.Index].Text, this.Font, bounds, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }
}
