using System.Drawing;
using System.Windows.Forms;

namespace CyveDex.Demonstration
{
    /// <summary>A dialog that shows a page.</summary>
    public class InfoForm : Form
    {
        private readonly AxSHDocVw.AxWebBrowser browser = new AxSHDocVw.AxWebBrowser { Dock = DockStyle.Fill };

        public InfoForm()
        {
            Size = new Size(600, 450);
            Controls.Add(browser);
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public void LoadHTMLDoc(string path)
        {
            object none = null;
            browser.Navigate(path, ref none, ref none, ref none, ref none);
        }
    }
}
