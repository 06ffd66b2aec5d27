/*
 * Keeps the grid's vertical scroll bar on screen: the constructor subscribes to its visibility
 * changes, and whenever the grid hides it, the handler places it back and shows it again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public class CustomDataGridView : DataGridView
{
    public CustomDataGridView()
    {
        this.VerticalScrollBar.Visible = true;
        this.VerticalScrollBar.VisibleChanged += new EventHandler(VerticalScrollBar_VisibleChanged);
    }

    private void VerticalScrollBar_VisibleChanged(object sender, EventArgs e)
    {
        if (!this.VerticalScrollBar.Visible)
        {
            int nWidth = this.VerticalScrollBar.Width;
            // Pins the bar to the right edge of the client area, one pixel below the top.
            this.VerticalScrollBar.Location = new Point(this.ClientRectangle.Width - nWidth, 1);
            this.VerticalScrollBar.Size = new Size(nWidth, this.ClientRectangle.Height - 1);
            this.VerticalScrollBar.Show();
        }
    }

    private void InitializeComponent()
    {
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }
}
