using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyveDex.Channels;
using CyveDex.Controls;

namespace CyveDex.Demonstrations
{
    /// <summary>The base of a demonstration: tabs, a Close button and an information area from x 368 on.</summary>
    public class DemoForm : Form
    {
        private static readonly string[] users = { "Alice Brown", "Bob Smith", "Carol Jones", "David Green", "Eve White" };

        protected internal Configuration configuration = new Configuration();
        protected TabControl tabControl;
        protected Button cmdClose;
        protected bool bDisplayInfo;
        protected int iBeforePanelWidth;
        protected int iBeforePanelHeight;

        public DemoForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            tabControl = new TabControl { Location = new Point(8, 8) };
            cmdClose = new Button { Text = "Close" };
            cmdClose.Click += (sender, e) => Close();
            Controls.Add(tabControl);
            Controls.Add(cmdClose);
            // Wired last: the derived form's Demo_Resize reads controls that its own InitializeComponent creates.
            Resize += Demo_Resize;
        }

        protected virtual void Demo_Resize(object sender, EventArgs e)
        {
        }

        protected virtual void UpdateInformationButtonLabels(string label, Button button)
        {
        }

        /// <summary>Sets the display's shape from the checked button's text, spaces removed.</summary>
        protected void setShape(object sender, Display display)
        {
            RadioButton option = (RadioButton)sender;
            if (option.Checked)
            {
                display.Shape = (Shapes)Enum.Parse(typeof(Shapes), option.Text.Replace(" ", ""));
            }
        }

        protected void setBorderStyle(object sender, Display display)
        {
            RadioButton option = (RadioButton)sender;
            if (option.Checked)
            {
                display.BorderStyle = (BorderStyles)Enum.Parse(typeof(BorderStyles), option.Text.Replace(" ", ""));
            }
        }

        /// <summary>Sets the channel's details and lists it; min and max are only listed.</summary>
        protected void ConfigureChannelDetails(NumericChannel channel, string name, double min, double max, string description, string units, int decimalDigits, ListView listView)
        {
            channel.Description = description;
            channel.Units = units;
            channel.DecimalDigits = decimalDigits;
            listView.Items.Add(new ListViewItem(new[] { name, description, units, decimalDigits.ToString(), min.ToString(), max.ToString() }) { Tag = channel });
        }

        protected void ConfigureChannelDetails(InfoChannel channel, string name, string description, ListView listView)
        {
            channel.Description = description;
            listView.Items.Add(new ListViewItem(new[] { name, description }) { Tag = channel });
        }

        protected void HideShowInforArea(bool show)
        {
            HideShowInforArea(show, null);
        }

        protected void HideShowInforArea(bool show, Button button)
        {
            bDisplayInfo = show;
            if (!show)
            {
                Size = MinimumSize;
            }
            else if (Width < 800)
            {
                Width = 800;
            }
            UpdateInformationButtonLabels(show ? "Information <<" : "Information >>", button);
        }

        protected void MatchControlAspect(Control target, Control source)
        {
            target.Bounds = source.Bounds;
        }

        /// <summary>The registered name of the channel in the row under the mouse, or "".</summary>
        protected string getSelectedListViewItem(ListView listView, MouseEventArgs e)
        {
            return (listView.GetItemAt(e.X, e.Y)?.Tag as Channel)?.Name ?? "";
        }

        protected bool isValidChannel(Configuration configuration, DragEventArgs e)
        {
            return e.Data.GetData("System.String", false) is string name && configuration.Children.GetObject(name) is Channel;
        }

        protected void getRandomUser(Random random, Logic.Channels.TextVariable textVariable)
        {
            textVariable.Text = users[random.Next(users.Length)];
        }

        /// <summary>The grid lists only the display's own properties.</summary>
        protected void configurePropertyGrid(PropertyGrid propertyGrid)
        {
            propertyGrid.BrowsableAttributes = new AttributeCollection(new CategoryAttribute("Display"));
            propertyGrid.Refresh();
        }
    }
}
