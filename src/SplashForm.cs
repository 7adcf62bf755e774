using System.Drawing;
using System.Windows.Forms;

namespace DisplayDemo
{
    /// <summary>Shown while the demonstration starts; its first control gives its size.</summary>
    public class SplashForm : Form
    {
        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Controls.Add(new Label
            {
                Size = new Size(400, 200),
                Text = "Display Demo\n\nLoading...",
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 20),
                BackColor = Color.Black,
                ForeColor = Color.Lime
            });
        }

        // Painted once Main has placed it: the main form is built before the message loop would paint it.
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            BeginInvoke(new MethodInvoker(Controls[0].Refresh));
        }
    }
}
