// Stand-in for he.npcomplete's WaitForm, an outside control library that cannot be had here:
// a small modal form that shows a message while the program waits for a data source.
using System.Drawing;
using System.Windows.Forms;

namespace he.npcomplete
{
    public class WaitForm : Form
    {
        public WaitForm(string message, bool closable, Control owner)
        {
            Label label = new Label();
            label.Text = message;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(label);
            this.ClientSize = new Size(300, 80);
            this.ControlBox = closable;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.Text = owner != null && owner.FindForm() != null ? owner.FindForm().Text : message;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Closes the form from any thread.
        /// </summary>
        public void CloseForm()
        {
            if (this.InvokeRequired)
                this.Invoke((MethodInvoker)this.Close);
            else
                this.Close();
        }
    }
}
