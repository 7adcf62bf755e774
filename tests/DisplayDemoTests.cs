using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyveDex.Controls;
using Xunit;

/// <summary>What the program does, one test each, through DisplayDemo as it is built.</summary>
public class DisplayDemoTests : IDisposable
{
    readonly DisplayDemo.DisplayDemo form = new DisplayDemo.DisplayDemo();

    public DisplayDemoTests() => form.Show();

    public void Dispose() => form.Dispose();

    T F<T>(string field) => Ui.Get<T>(form, field);

    Display D(string field) => F<Display>(field);

    [Fact]
    public void StartShowsTheSplashThenFourTabsAndCloseEnds()
    {
        Func<string, object> field = name => typeof(DisplayDemo.DisplayDemo).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        bool splashShown = false;
        string[] tabs = null;
        Stopwatch watch = Stopwatch.StartNew();
        EventHandler idle = (sender, e) =>
        {
            Form splash = (Form)field("splashForm");
            splashShown |= splash != null && splash.Visible && splash.Size == splash.Controls[0].Size;
            Form main = ((ApplicationContext)field("context")).MainForm;
            if (main != null && splash == null && tabs == null)
            {
                tabs = Ui.Get<TabControl>(main, "tabControl").TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
                Ui.Get<Button>(main, "cmdClose").PerformClick();
            }
            else if (watch.Elapsed.TotalSeconds > 60)
            {
                Application.ExitThread();
            }
        };
        Application.Idle += idle;
        try
        {
            typeof(DisplayDemo.DisplayDemo).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Application.Idle -= idle;
        }
        Assert.InRange(watch.Elapsed.TotalSeconds, 0, 60);
        Assert.True(splashShown);
        Assert.Equal(new[] { "Standard Display", "Connection", "Drag Drop", "Panel" }, tabs);
    }

    [Fact]
    public void TheStandardDisplayShowsTheLiveNoiseChannel()
    {
        string first = D("displayStandard").Text;
        Ui.Pump(300);
        string text = D("displayStandard").Text;
        Assert.NotEqual(first, text);
        Assert.InRange(double.Parse(text), 0, 3);
        Assert.Equal(double.Parse(text).ToString("N4"), text);
    }

    [Fact]
    public void EachOptionSetsItsValueAndLooksDifferent()
    {
        Display display = D("displayStandard");
        display.Disconnect();
        display.Text = "1.2345";
        var groups = new Dictionary<string, string> { ["groupBox1"] = "Shape", ["groupBox2"] = "BorderStyle", ["groupBox4"] = "TextAlign", ["groupBox6"] = "UpdateSpeed", ["groupBox3"] = "Orientation" };
        foreach (var group in groups)
        {
            RadioButton[] options = F<GroupBox>(group.Key).Controls.Cast<RadioButton>().ToArray();
            var looks = new HashSet<string>();
            foreach (RadioButton option in options)
            {
                option.Checked = true;
                Assert.Equal(option.Text == "" ? option.TextAlign.ToString() : option.Text.Replace(" ", ""), typeof(Display).GetProperty(group.Value).GetValue(display).ToString());
                looks.Add(Look(display) + display.UpdateSpeed);
            }
            Assert.Equal(options.Length, looks.Count);
        }
    }

    static string Look(Display display)
    {
        using (Bitmap bitmap = new Bitmap(display.Width, display.Height))
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Ui.Call(display, "OnPaint", new PaintEventArgs(graphics, display.ClientRectangle));
            }
            return string.Concat(Enumerable.Range(0, bitmap.Width * bitmap.Height).Select(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb().ToString("x")));
        }
    }

    [Fact]
    public void PropertyChangesMoveTheOptionsAndANewSourceReconnects()
    {
        Display display = D("displayStandard");
        Ui.Click(form, "CmdShowProperties_Click");
        Assert.True(F<GroupBox>("groupDisplayProperties").Visible);
        Assert.Same(display, F<PropertyGrid>("propertyDisplay").SelectedObject);
        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(display);
        properties["Orientation"].SetValue(display, TextOrientations.Down);
        properties["UpdateSpeed"].SetValue(display, UpdateSpeeds.Slow);
        properties["Source"].SetValue(display, "Volts");
        Assert.True(F<RadioButton>("optDownOrientation").Checked);
        Assert.True(F<RadioButton>("optSlowUpdateSpeed").Checked);
        Assert.Equal("Volts", display.SourceChannel.Name);
        properties["Source"].SetValue(display, "Nothing");
        Assert.Equal("", display.Text);
    }

    [Fact]
    public void InformationShowsAndHidesTheHelpPagesAndTheCaptionsFollow()
    {
        string[] buttons = { "cmdShowDisplayInfo", "CmdShowConnectionInfo", "CmdShowDragDropInfo" };
        Ui.Click(form, "CmdShowStdDisplayInfo_Click");
        Assert.True(F<GroupBox>("groupDisplayInfo").Visible);
        Assert.InRange(F<GroupBox>("groupDisplayInfo").Width, 300, F<TabControl>("tabControl").Width - 368);
        ShowsPage("browseDisplayInfo", "StandardDisplayInfo.htm");
        ShowsPage("browseConnectionInfo", "InputDisplayInfo.htm");
        ShowsPage("browseDragDropInfo", "DragDropInfo.htm");
        Assert.All(buttons, button => Assert.Equal("Information <<", F<Button>(button).Text));

        Ui.Click(form, "CmdShowConnectionInfo_Click");
        Assert.Equal(form.MinimumSize, form.Size);
        Assert.All(buttons, button => Assert.Equal("Information >>", F<Button>(button).Text));

        Ui.Click(form, "CmdShowProperties_Click");
        Assert.Equal("Properties <<", F<Button>("cmdShowProperties").Text);
        Assert.Equal("Information >>", F<Button>("cmdShowDisplayInfo").Text);
        Ui.Click(form, "CmdShowConnectionInfo_Click");
        Assert.Equal("Properties >>", F<Button>("cmdShowProperties").Text);
    }

    // The test host's startup folder holds no pages, so the browser names the page it was sent to; the pages ship beside the program.
    void ShowsPage(string browser, string page)
    {
        Assert.EndsWith(page, F<Control>(browser).Text);
        Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, page)), page);
    }

    [Fact]
    public void ANumberTypedIntoEitherInputShowsOnAllThree()
    {
        Display input = D("displayInput"), output = D("displayOutput"), channel = D("displayInputChannel");
        Ui.Type(input, "12.5\r");
        Ui.Pump(300);
        Assert.Equal(12.5.ToString("N2"), output.Text);
        Assert.Equal(output.Text, channel.Text);
        Ui.Type(channel, "7\r");
        Ui.Pump(300);
        Assert.All(new[] { input, output, channel }, display => Assert.Equal(7.ToString("N2"), display.Text));
        Ui.Type(input, "x");
        Assert.Equal("0", input.Text);
    }

    [Fact]
    public void ViewCodeShowsTheConnectionCode()
    {
        string title = null, page = null;
        EventHandler idle = null;
        idle = (sender, e) =>
        {
            Form info = Application.OpenForms.OfType<CyveDex.Demonstration.InfoForm>().FirstOrDefault();
            if (info != null)
            {
                Application.Idle -= idle;
                title = info.Text;
                page = info.Controls[0].Text;
                info.Close();
            }
        };
        Application.Idle += idle;
        Ui.Click(form, "cmdViewCode_Click");
        Assert.Equal("View Code", title);
        Assert.EndsWith("InputDisplayCode.htm", page);
    }

    [Fact]
    public void ARowDraggedOntoTheDisplayShowsItsChannel()
    {
        ListView list = F<ListView>("listViewChannels");
        F<TabControl>("tabControl").SelectedIndex = 2;
        Ui.Pump(100);
        Assert.Equal(8, list.Items.Count);
        Rectangle time = list.Items[7].Bounds;
        Func<int, object> dragged = y => Ui.Call(form, "getSelectedListViewItem", list, new MouseEventArgs(MouseButtons.Left, 1, time.X + 5, y, 0));
        Assert.Equal("Time", dragged(time.Y + 2));
        Assert.Equal("", dragged(time.Bottom + 5));

        Assert.Equal(DragDropEffects.Move, Drop("Volts"));
        Assert.Equal("Volts", D("displayDragDrop").SourceChannel.Name);
        Assert.Equal("V", F<Label>("lblDragDropUnits").Text);
        Assert.Equal(DragDropEffects.Move, Drop("Time"));
        Assert.Equal("Current Time", F<Label>("lblDragDropDesc").Text);
        Assert.Equal("", F<Label>("lblDragDropUnits").Text);
        Assert.Equal(DragDropEffects.None, Drop(""));
        Assert.Equal("Time", D("displayDragDrop").SourceChannel.Name);
    }

    DragDropEffects Drop(string data)
    {
        DragEventArgs e = new DragEventArgs(new DataObject(data), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        Ui.Call(form, "displayDragDrop_DragOver", form, e);
        if (e.Effect != DragDropEffects.None)
        {
            Ui.Call(form, "displayDragDrop_DragDrop", form, e);
        }
        return e.Effect;
    }

    [Fact]
    public void ThePanelShowsLiveChannelsAtAFixedSizeAndStopsWhenLeft()
    {
        string[] panel = { "displayEngineSpeed", "displayOilPressure", "displayRoomTemperature", "displayCurrent", "displayVolts", "displayFuelFlow", "displayTime", "displayUserName" };
        TabControl tabs = F<TabControl>("tabControl");
        Size before = form.Size;
        tabs.SelectedTab = F<TabPage>("tabPanel");
        Ui.Click(form, "timerUserName_Tick");
        Ui.Type(D("displayFuelFlowSetpoint"), "50\r");
        Ui.Pump(300);
        Assert.InRange(form.Width, 755, 760);
        Assert.InRange(form.Height, 475, 480);
        Assert.Equal(FormBorderStyle.FixedSingle, form.FormBorderStyle);
        Assert.All(panel, display => Assert.NotEqual("", D(display).Text));
        Assert.InRange(double.Parse(D("displayFuelFlow").Text), 50, 53);

        tabs.SelectedIndex = 0;
        Assert.Equal(before, form.Size);
        Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
        string engineSpeed = D("displayEngineSpeed").Text;
        Ui.Pump(300);
        Assert.Equal(engineSpeed, D("displayEngineSpeed").Text);
    }

    [Fact]
    public void TheTabsCloseButtonAndInformationAreaFollowTheFormsSize()
    {
        TabControl tabs = F<TabControl>("tabControl");
        Button close = F<Button>("cmdClose");
        form.Height = 700;
        Assert.Equal(form.MinimumSize.Height, form.Height);
        Ui.Click(form, "CmdShowStdDisplayInfo_Click");
        form.Size = new Size(900, 600);
        Assert.Equal(new Size(875, 600 - 55 - close.Height), tabs.Size);
        Assert.Equal(new Point(tabs.Right - close.Width, tabs.Bottom + 10), close.Location);
        Assert.Equal(875 - 368 - 15, F<GroupBox>("groupDisplayInfo").Width);
        Assert.Equal(F<GroupBox>("groupDisplayInfo").Bounds, F<GroupBox>("groupDragDropInfo").Bounds);
    }
}
