/*
 * Drives the main DisplayDemo form through reflection, as a user would. xUnit builds a new
 * instance for each test, so each test gets its own shown form and disposes it afterwards. Private
 * fields are read with Ui.Get, event handlers are called with Ui.Click and Ui.Call, and Ui.Pump
 * runs the message loop so that the displays' timers can update them. The start-up test instead
 * runs Main itself and watches it from an Application.Idle handler.
 */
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

    /// <summary>
    /// Fetches a private field of the form by name and casts it; a wrong type fails with a cast
    /// error.
    /// </summary>
    T Field<T>(string field) => Ui.Get<T>(form, field);

    Display DisplayField(string field) => Field<Display>(field);

    [Fact]
    public void StartShowsTheSplashThenFourTabsAndCloseEnds()
    {
        // Reads the private static fields splashForm and context, which Main sets while it runs.
        Func<string, object> field = name => typeof(DisplayDemo.DisplayDemo).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        bool splashShown = false;
        string[] tabs = null;
        Stopwatch watch = Stopwatch.StartNew();
        // Runs each time Main's message loop goes idle. It notes whether the splash was seen, and
        // once a main form exists and the splash is gone, it records the tab captions and clicks
        // Close, which must end Main. After 60 seconds it ends the loop itself, so a Close that
        // fails cannot hang the run.
        EventHandler idle = (sender, e) =>
        {
            Form splash = (Form)field("splashForm");
            // The splash counts only while it is visible and sized to its first control.
            splashShown |= splash != null && splash.Visible && splash.Size == splash.Controls[0].Size;
            Form main = ((ApplicationContext)field("context")).MainForm;
            // Testing tabs for null makes sure Close is clicked only once.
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
            // Main blocks here until its message loop ends.
            typeof(DisplayDemo.DisplayDemo).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            // The handler is removed even if Main throws, so it cannot fire during later tests'
            // message loops.
            Application.Idle -= idle;
        }
        // A time under 60 seconds shows that Close ended Main, not the fallback in the idle
        // handler.
        Assert.InRange(watch.Elapsed.TotalSeconds, 0, 60);
        Assert.True(splashShown);
        Assert.Equal(new[] { "Standard Display", "Connection", "Drag Drop", "Panel" }, tabs);
    }

    [Fact]
    public void TheStandardDisplayShowsTheLiveNoiseChannel()
    {
        string first = DisplayField("displayStandard").Text;
        Ui.Pump(300);
        string text = DisplayField("displayStandard").Text;
        Assert.NotEqual(first, text);
        Assert.InRange(double.Parse(text), 0, 3);
        // The text must be in N4 form, such as 1.2345, and lie within the noise range of 0 to 3.
        Assert.Equal(double.Parse(text).ToString("N4"), text);
    }

    [Fact]
    public void EachOptionSetsItsValueAndLooksDifferent()
    {
        Display display = DisplayField("displayStandard");
        // With the display disconnected, its live channel cannot change the picture, so any change
        // in look comes from the option alone.
        display.Disconnect();
        display.Text = "1.2345";
        // Maps each option group to the Display property that its buttons set.
        var groups = new Dictionary<string, string> { ["groupBox1"] = "Shape", ["groupBox2"] = "BorderStyle", ["groupBox4"] = "TextAlign", ["groupBox6"] = "UpdateSpeed", ["groupBox3"] = "Orientation" };
        foreach (var group in groups)
        {
            RadioButton[] options = Field<GroupBox>(group.Key).Controls.Cast<RadioButton>().ToArray();
            var looks = new HashSet<string>();
            foreach (RadioButton option in options)
            {
                option.Checked = true;
                // The expected value is the button's text with its spaces removed, or, for a
                // button with no text, its own TextAlign. So a caption must spell the enum name,
                // spaces aside.
                Assert.Equal(option.Text == "" ? option.TextAlign.ToString() : option.Text.Replace(" ", ""), typeof(Display).GetProperty(group.Value).GetValue(display).ToString());
                // UpdateSpeed is added to the look because a speed may not change the picture; two
                // options count as different if either part differs.
                looks.Add(Look(display) + display.UpdateSpeed);
            }
            // No two options in a group may give the same look and speed.
            Assert.Equal(options.Length, looks.Count);
        }
    }

    /// <summary>
    /// Paints the display into a bitmap by calling OnPaint directly, then joins every pixel's ARGB
    /// hex row by row. Two looks are equal only for identical images. Pixel index i maps to x = i %
    /// width and y = i / width, so with a width of 100, i = 250 is pixel (50, 2).
    /// </summary>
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
        Display display = DisplayField("displayStandard");
        Ui.Click(form, "CmdShowProperties_Click");
        Assert.True(Field<GroupBox>("groupDisplayProperties").Visible);
        Assert.Same(display, Field<PropertyGrid>("propertyDisplay").SelectedObject);
        // Setting the values through TypeDescriptor goes the same way a PropertyGrid edit would.
        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(display);
        properties["Orientation"].SetValue(display, TextOrientations.Down);
        properties["UpdateSpeed"].SetValue(display, UpdateSpeeds.Slow);
        properties["Source"].SetValue(display, "Volts");
        // The radio buttons must follow property changes made outside them.
        Assert.True(Field<RadioButton>("optDownOrientation").Checked);
        Assert.True(Field<RadioButton>("optSlowUpdateSpeed").Checked);
        Assert.Equal("Volts", display.SourceChannel.Name);
        // A source name that matches no channel leaves the display empty.
        properties["Source"].SetValue(display, "Nothing");
        Assert.Equal("", display.Text);
    }

    [Fact]
    public void InformationShowsAndHidesTheHelpPagesAndTheCaptionsFollow()
    {
        string[] buttons = { "cmdShowDisplayInfo", "CmdShowConnectionInfo", "CmdShowDragDropInfo" };
        // One click shows the information area on every tab: all three pages load and every
        // information button switches to <<.
        Ui.Click(form, "CmdShowStdDisplayInfo_Click");
        Assert.True(Field<GroupBox>("groupDisplayInfo").Visible);
        // The width must be at least 300 and leave 368 pixels of the tab control for the rest of
        // the page.
        Assert.InRange(Field<GroupBox>("groupDisplayInfo").Width, 300, Field<TabControl>("tabControl").Width - 368);
        ShowsPage("browseDisplayInfo", "StandardDisplayInfo.htm");
        ShowsPage("browseConnectionInfo", "InputDisplayInfo.htm");
        ShowsPage("browseDragDropInfo", "DragDropInfo.htm");
        Assert.All(buttons, button => Assert.Equal("Information <<", Field<Button>(button).Text));

        Ui.Click(form, "CmdShowConnectionInfo_Click");
        // Hiding the information shrinks the form back to its minimum size.
        Assert.Equal(form.MinimumSize, form.Size);
        Assert.All(buttons, button => Assert.Equal("Information >>", Field<Button>(button).Text));

        // The properties area and the information area replace each other, and each button caption
        // follows its own area.
        Ui.Click(form, "CmdShowProperties_Click");
        Assert.Equal("Properties <<", Field<Button>("cmdShowProperties").Text);
        Assert.Equal("Information >>", Field<Button>("cmdShowDisplayInfo").Text);
        Ui.Click(form, "CmdShowConnectionInfo_Click");
        Assert.Equal("Properties >>", Field<Button>("cmdShowProperties").Text);
    }

    // The test host's startup folder holds no pages, so the browser names the page it was sent to; the pages ship beside the program.
    void ShowsPage(string browser, string page)
    {
        Assert.EndsWith(page, Field<Control>(browser).Text);
        // Also checks that the page was copied beside the test binaries.
        Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, page)), page);
    }

    [Fact]
    public void ANumberTypedIntoEitherInputShowsOnAllThree()
    {
        Display input = DisplayField("displayInput"), output = DisplayField("displayOutput"), channel = DisplayField("displayInputChannel");
        // The carriage return commits the typed number, and the pump gives the displays' timers
        // time to show it.
        Ui.Type(input, "12.5\r");
        Ui.Pump(300);
        Assert.Equal(12.5.ToString("N2"), output.Text);
        Assert.Equal(output.Text, channel.Text);
        Ui.Type(channel, "7\r");
        Ui.Pump(300);
        Assert.All(new[] { input, output, channel }, display => Assert.Equal(7.ToString("N2"), display.Text));
        Ui.Type(input, "x");
        // The test expects a character that is not a number to make the input show 0.
        Assert.Equal("0", input.Text);
    }

    [Fact]
    public void ViewCodeShowsTheConnectionCode()
    {
        string title = null, page = null;
        EventHandler idle = null;
        // The handler removes itself before it does anything else, so it runs only once. The
        // assertions right after the click need it to have run already, so the click must run a
        // message loop of its own before it returns.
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
        ListView list = Field<ListView>("listViewChannels");
        // Selects the Drag Drop tab and pumps messages so the list is laid out before its row
        // bounds are read.
        Field<TabControl>("tabControl").SelectedIndex = 2;
        Ui.Pump(100);
        Assert.Equal(8, list.Items.Count);
        Rectangle time = list.Items[7].Bounds;
        // Calls the form's hit test at a point 5 pixels into the row. Inside the Time row it gives
        // the row's text, and 5 pixels below the last row it gives an empty string.
        Func<int, object> dragged = y => Ui.Call(form, "getSelectedListViewItem", list, new MouseEventArgs(MouseButtons.Left, 1, time.X + 5, y, 0));
        Assert.Equal("Time", dragged(time.Y + 2));
        Assert.Equal("", dragged(time.Bottom + 5));

        Assert.Equal(DragDropEffects.Move, Drop("Volts"));
        Assert.Equal("Volts", DisplayField("displayDragDrop").SourceChannel.Name);
        Assert.Equal("V", Field<Label>("lblDragDropUnits").Text);
        Assert.Equal(DragDropEffects.Move, Drop("Time"));
        Assert.Equal("Current Time", Field<Label>("lblDragDropDesc").Text);
        Assert.Equal("", Field<Label>("lblDragDropUnits").Text);
        // An empty string is refused with None, and the display keeps the last accepted channel,
        // Time.
        Assert.Equal(DragDropEffects.None, Drop(""));
        Assert.Equal("Time", DisplayField("displayDragDrop").SourceChannel.Name);
    }

    /// <summary>
    /// Follows a real drag: DragOver decides the effect, and DragDrop runs only if the drop was
    /// accepted.
    /// </summary>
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
        TabControl tabs = Field<TabControl>("tabControl");
        Size before = form.Size;
        tabs.SelectedTab = Field<TabPage>("tabPanel");
        // Calls the user-name timer's handler directly, so the user name shows without waiting for
        // the timer.
        Ui.Click(form, "timerUserName_Tick");
        Ui.Type(DisplayField("displayFuelFlowSetpoint"), "50\r");
        Ui.Pump(300);
        Assert.InRange(form.Width, 755, 760);
        Assert.InRange(form.Height, 475, 480);
        Assert.Equal(FormBorderStyle.FixedSingle, form.FormBorderStyle);
        Assert.All(panel, display => Assert.NotEqual("", DisplayField(display).Text));
        // The fuel flow is the setpoint of 50 plus noise from 0 to 3.
        Assert.InRange(double.Parse(DisplayField("displayFuelFlow").Text), 50, 53);

        tabs.SelectedIndex = 0;
        // Leaving the panel restores the earlier size and a sizable border, and after that the
        // panel's values no longer change.
        Assert.Equal(before, form.Size);
        Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
        string engineSpeed = DisplayField("displayEngineSpeed").Text;
        Ui.Pump(300);
        Assert.Equal(engineSpeed, DisplayField("displayEngineSpeed").Text);
    }

    [Fact]
    public void TheTabsCloseButtonAndInformationAreaFollowTheFormsSize()
    {
        TabControl tabs = Field<TabControl>("tabControl");
        Button close = Field<Button>("cmdClose");
        form.Height = 700;
        // Asking for 700 leaves the form at its minimum height.
        Assert.Equal(form.MinimumSize.Height, form.Height);
        Ui.Click(form, "CmdShowStdDisplayInfo_Click");
        form.Size = new Size(900, 600);
        // The tab control keeps a 25-pixel margin in width, 900 to 875, and leaves 55 pixels plus
        // the close button's height below it.
        Assert.Equal(new Size(875, 600 - 55 - close.Height), tabs.Size);
        Assert.Equal(new Point(tabs.Right - close.Width, tabs.Bottom + 10), close.Location);
        // The information area fills the tab width less 368 and a 15-pixel margin: 875 - 368 - 15
        // = 492.
        Assert.Equal(875 - 368 - 15, Field<GroupBox>("groupDisplayInfo").Width);
        Assert.Equal(Field<GroupBox>("groupDisplayInfo").Bounds, Field<GroupBox>("groupDragDropInfo").Bounds);
    }
}
