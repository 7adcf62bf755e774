/*
 * Builds a demonstration form for the Display control. The constructor registers simulated,
 * variable, expression and clock channels in the configuration object, binds displays to them
 * either by channel name or by channel object, presets the option groups and loads HTML help
 * pages. Main shows a splash window and creates this form on the first idle pass of the message
 * loop. Option radio buttons write settings into displayStandard, and its PropertyChanged handler
 * writes changes back to the buttons so both stay in step. The panel tab's displays are connected
 * only while that tab is selected, and a channel dragged from the list view is bound to
 * displayDragDrop by its name.
 */
using System;
using CyveDex;
using CyveDex.Controls;
using CyveDex.Channels;
using CyveDex.Logic.Channels;

namespace DisplayDemo
{
    /// <summary>
    /// Summary description for DisplayDemo.
    /// </summary>
    public partial class DisplayDemo
        : CyveDex.Demonstrations.DemoForm
    {
        #region Designer

        /// <summary>
        /// Container for designer-created components; Dispose releases it only when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Declarations

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button cmdShowProperties;
        private System.Windows.Forms.GroupBox groupConnectionInfo;
        /// <summary>
        /// Web browser control that shows the connection help page; the constructor navigates it to
        /// InputDisplayInfo.htm.
        /// </summary>
        private AxSHDocVw.AxWebBrowser browseConnectionInfo;
        private System.Windows.Forms.Button CmdShowConnectionInfo;
        private System.Windows.Forms.ColumnHeader Min;
        private System.Windows.Forms.ColumnHeader Max;
        private System.Windows.Forms.RadioButton optShapeRoundedRectangle;
        private System.Windows.Forms.RadioButton optShapeRectangle;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox6;
        /// <summary>
        /// Drop target for channels dragged from listViewChannels; its alignment, width and
        /// neighbouring labels are reset each time a channel is dropped on it.
        /// </summary>
        private CyveDex.Controls.Display displayDragDrop;
        private System.Windows.Forms.RadioButton optDownOrientation;
        private System.Windows.Forms.RadioButton optUpOrientation;
        private System.Windows.Forms.RadioButton optLeftOrientation;
        private System.Windows.Forms.RadioButton optRightOrientation;
        private CyveDex.Controls.Display display1;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton optSlowUpdateSpeed;
        private System.Windows.Forms.RadioButton optFastUpdateSpeed;
        private System.Windows.Forms.Button cmdShowDisplayInfo;
        private System.Windows.Forms.GroupBox groupDisplayInfo;
        private System.Windows.Forms.GroupBox groupDisplayProperties;
        private System.Windows.Forms.PropertyGrid propertyDisplay;
        private System.Windows.Forms.RadioButton optTextAlignTopLeft;
        private System.Windows.Forms.RadioButton optTextAlignTopCenter;
        private System.Windows.Forms.RadioButton optTextAlignMiddleRight;
        private System.Windows.Forms.RadioButton optTextAlignMiddleLeft;
        private System.Windows.Forms.RadioButton optTextAlignMiddleCenter;
        private System.Windows.Forms.RadioButton optTextAlignTopRight;
        private System.Windows.Forms.RadioButton optTextAlignBottomCenter;
        private System.Windows.Forms.RadioButton optTextAlignBottomLeft;
        private System.Windows.Forms.RadioButton optTextAlignBottomRight;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton optBorderStyleRaised;
        private System.Windows.Forms.RadioButton optBorderStyleRoundedwithInset;
        private System.Windows.Forms.RadioButton optBorderStyleRounded;
        private System.Windows.Forms.RadioButton optBorderStyleShadedwithInset;
        private System.Windows.Forms.RadioButton optBorderStyleShaded;
        private System.Windows.Forms.RadioButton optBorderStyleFlat;
        private System.Windows.Forms.RadioButton optBorderStyleEditBox;
        private System.Windows.Forms.RadioButton optBorderStyleIndented;
        private System.Windows.Forms.RadioButton optBorderStyleNone;
        private System.Windows.Forms.RadioButton optShapeEllipse;
        /// <summary>
        /// Drives the User Name text channel; it is enabled at the end of channel setup in the
        /// constructor, and each tick writes a value through getRandomUser.
        /// </summary>
        private System.Windows.Forms.Timer timerUserName;
        private System.Windows.Forms.Label lblDragDropUnits;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button cmdViewCode;
        /// <summary>
        /// Lists the channels passed to ConfigureChannelDetails and acts as the drag source for the
        /// drag-and-drop tab.
        /// </summary>
        private System.Windows.Forms.ListView listViewChannels;
        private System.Windows.Forms.GroupBox groupDragDropInfo;
        private AxSHDocVw.AxWebBrowser browseDragDropInfo;
        private System.Windows.Forms.Button CmdShowDragDropInfo;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// While this tab is selected the eight panel displays are connected and the form is held
        /// at 760 by 480; Selecttab disconnects them and restores the size when another tab is
        /// chosen.
        /// </summary>
        private System.Windows.Forms.TabPage tabPanel;
        private CyveDex.Controls.Display displayEngineSpeed;
        private CyveDex.Controls.Display displayRoomTemperature;
        private CyveDex.Controls.Display displayCurrent;
        private CyveDex.Controls.Display displayVolts;
        private CyveDex.Controls.Display displayFuelFlow;
        private CyveDex.Controls.Display displayFuelFlowSetpoint;
        private CyveDex.Controls.Display displayOilPressure;
        private AxSHDocVw.AxWebBrowser browseDisplayInfo;
        private CyveDex.Controls.Display displayTime;
        private CyveDex.Controls.Display display5;
        private CyveDex.Controls.Display displayUserName;
        private CyveDex.Controls.Display display11;
        private CyveDex.Controls.Display displayStandard;
        private CyveDex.Controls.Display display12;
        private CyveDex.Controls.Display display13;
        private CyveDex.Controls.Display display15;
        private CyveDex.Controls.Display display16;
        private CyveDex.Controls.Display display18;
        private CyveDex.Controls.Display display7;
        private CyveDex.Controls.Display display9;
        private CyveDex.Controls.Display display10;
        private CyveDex.Controls.Display display6;
        private CyveDex.Controls.Display display3;
        private CyveDex.Controls.Display display4;
        private CyveDex.Controls.Display display21;
        private CyveDex.Controls.Display display19;
        private CyveDex.Controls.Display displayInputChannel;
        private CyveDex.Controls.Display displayInput;
        private CyveDex.Controls.Display displayOutput;
        private System.Windows.Forms.TabPage tabStandardDisplay;
        private System.Windows.Forms.TabPage tabConnection;
        private System.Windows.Forms.TabPage tabDragDrop;
        private System.Windows.Forms.Label lblDragDropDesc;

        #endregion

        #endregion  //Designer

        /// <summary>
        /// Shared by every timerUserName tick; it is created in the constructor before the first
        /// tick can be raised.
        /// </summary>
        private System.Random random;

        /// <summary>
        /// Channel names used below are also the lookup keys for GetObject, Source and the
        /// expression text, so each name must match exactly where it is reused.
        /// </summary>
        public DisplayDemo()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            #region Configuration code

			// The Noise channel feeds displayStandard by name; its range of 0 to 100 with four
			// decimal digits is set right after registration through the object GetObject returns.
			configuration.Children.Add("Noise", new CyveDex.Servers.Simulate.Noise());

            CyveDex.Logic.Channels.NumericVariable variable;
            CyveDex.Logic.Channels.TextVariable textVariable;
            CyveDex.Logic.Channels.Now now;
			CyveDex.Servers.Simulate.Noise noise = (CyveDex.Servers.Simulate.Noise) configuration.Children.GetObject("Noise");
			noise.Minimum = 0.0;
			noise.Maximum = 100.0;
			noise.DecimalDigits = 4;
			noise.Format = "N";

            //'standard
            displayStandard.Source = "Noise";

            //'connections
			configuration.Children.Add("Input", new CyveDex.Logic.Channels.NumericVariable());

			// One NumericVariable links three displays: displayInput writes to it, displayOutput
			// reads from it, and displayInputChannel both reads and writes it, so a value typed
			// into either writer shows up in the other displays.
			variable = (CyveDex.Logic.Channels.NumericVariable) (configuration.Children.GetObject("Input"));
			displayInput.DestinationChannel = variable;
            displayOutput.SourceChannel = variable;
			// Gives displayInput a starting value of 0 so displayInput_TextChanged has a numeric
			// value to parse.
			displayInput.Value = new CyveDex.Values.Double(0);
			displayInputChannel.SourceChannel = variable;
			displayInputChannel.DestinationChannel = variable;

            #region Set options on display demo

            // Each option is passed through the same handler its radio button uses, so
            // displayStandard ends up with whichever option in each group the designer left
            // checked; SetOrientation, SetTextAlignment and SetUpdateSpeed act only on a checked
            // button, so unchecked ones in the list do nothing.
            setShape(optShapeEllipse, displayStandard);
            setShape(optShapeRectangle, displayStandard);
            setShape(optShapeRoundedRectangle, displayStandard);
            setBorderStyle(optBorderStyleNone, displayStandard);
            setBorderStyle(optBorderStyleFlat, displayStandard);
            setBorderStyle(optBorderStyleRaised, displayStandard);
            setBorderStyle(optBorderStyleIndented, displayStandard);
            setBorderStyle(optBorderStyleEditBox, displayStandard);
            setBorderStyle(optBorderStyleRaised, displayStandard);
            setBorderStyle(optBorderStyleShaded, displayStandard);
            setBorderStyle(optBorderStyleShadedwithInset, displayStandard);
            setBorderStyle(optBorderStyleRounded, displayStandard);
            setBorderStyle(optBorderStyleRoundedwithInset, displayStandard);
            // Null event arguments are fine here because these handlers read only the sender.
            SetOrientation(optRightOrientation, null);
            SetOrientation(optLeftOrientation, null);
            SetOrientation(optUpOrientation, null);
            SetOrientation(optDownOrientation, null);
            SetTextAlignment(optTextAlignTopLeft, null);
            SetTextAlignment(optTextAlignTopCenter, null);
            SetTextAlignment(optTextAlignTopRight, null);
            SetTextAlignment(optTextAlignMiddleLeft, null);
            SetTextAlignment(optTextAlignMiddleCenter, null);
            SetTextAlignment(optTextAlignMiddleRight, null);
            SetTextAlignment(optTextAlignBottomLeft, null);
            SetTextAlignment(optTextAlignBottomCenter, null);
            SetTextAlignment(optTextAlignBottomRight, null);
            SetUpdateSpeed(optFastUpdateSpeed, null);
            SetUpdateSpeed(optSlowUpdateSpeed, null);

            #endregion

            ////'inforview

			configuration.Children.Add("Engine Speed", new CyveDex.Servers.Simulate.SineWave());
			// The engine speed wave peaks at 800 with a period of 10 and phase 5, and the same 0
			// to 800 range and the rpm units are passed to ConfigureChannelDetails along with the
			// list view.
			CyveDex.Servers.Simulate.SineWave sineWave = (CyveDex.Servers.Simulate.SineWave) (configuration.Children.GetObject("Engine Speed"));
			sineWave.Maximum = 800;
			sineWave.Period = 10;
            sineWave.Phase = 5;
            ConfigureChannelDetails(sineWave, "Engine Speed", 0, 800, "Engine Speed", "rpm", 8, listViewChannels);

			configuration.Children.Add("Oil Pressure", new CyveDex.Servers.Simulate.SawToothWave());
			// Oil pressure uses a sawtooth wave up to 100 with period 15 and phase 10.
			CyveDex.Servers.Simulate.SawToothWave sawToothWave = (CyveDex.Servers.Simulate.SawToothWave) (configuration.Children.GetObject("Oil Pressure"));
            sawToothWave.Maximum = 100;
            sawToothWave.Period = 15;
            sawToothWave.Phase = 10;
            ConfigureChannelDetails(sawToothWave, "Oil Pressure", 0, 100, "Oil Pressure", "kPa g", 2, listViewChannels);

			configuration.Children.Add("Room Temperature", new CyveDex.Servers.Simulate.SineWave());
			// The sineWave variable is reused for each new sine channel, so every property set
			// after this cast applies to Room Temperature, which swings between 19.5 and 35.5 on a
			// 30 period.
			sineWave = (CyveDex.Servers.Simulate.SineWave) (configuration.Children.GetObject("Room Temperature"));
			sineWave.Maximum = 35.5;
            sineWave.Minimum = 19.5;
            sineWave.Period = 30;
			sineWave.Phase = 7;
            ConfigureChannelDetails(sineWave, "Room Temperature", 0, 100, "Room Temperature", "°C", 4, listViewChannels);

			configuration.Children.Add("Current", new CyveDex.Servers.Simulate.TriangleWave());
			// Current rises and falls as a triangle wave up to 100 over a period of 30, with no
			// phase set.
			CyveDex.Servers.Simulate.TriangleWave triangleWave = (CyveDex.Servers.Simulate.TriangleWave) (configuration.Children.GetObject("Current"));
            triangleWave.Maximum = 100;
			triangleWave.Period = 30;
            ConfigureChannelDetails(triangleWave, "Current", 0, 100, "Current", "mA", 3, listViewChannels);

			configuration.Children.Add("Volts", new CyveDex.Servers.Simulate.SineWave());
			// Volts is a sine wave up to 100 with period 15, leaving Minimum and Phase at their
			// defaults.
			sineWave = (CyveDex.Servers.Simulate.SineWave) (configuration.Children.GetObject("Volts"));
			sineWave.Period = 15;
			sineWave.Maximum = 100;
            ConfigureChannelDetails(sineWave, "Volts", 0, 100, "Volts", "V", 5, listViewChannels);

			configuration.Children.Add("FuelFlowSetpoint", new NumericVariable());
			// FuelFlowSetpoint is the writable part of Fuel Flow; displayFuelFlowSetpoint writes
			// into it further down.
			variable = (CyveDex.Logic.Channels.NumericVariable) (configuration.Children.GetObject("FuelFlowSetpoint"));
			configuration.Children.Add("Noise", new CyveDex.Servers.Simulate.Noise());
			noise = (CyveDex.Servers.Simulate.Noise) (configuration.Children.GetObject("Noise"));
			variable.DecimalDigits = 2;
            // Maximum 3 is applied to the object GetObject returns for the Noise name.
            noise.Maximum = 3;
			configuration.Children.Add("Fuel Flow", new CyveDex.Logic.Channels.NumericExpression());
			CyveDex.Logic.Channels.NumericExpression numericExpression = (CyveDex.Logic.Channels.NumericExpression) (configuration.Children.GetObject("Fuel Flow"));
            ConfigureChannelDetails(numericExpression, "Fuel Flow", 0, 100, "Fuel Flow", "Kg / Hr", 3, listViewChannels);
            // The expression refers to other channels by their registered names, so
            // FuelFlowSetpoint and Noise must be registered under exactly those names for Fuel
            // Flow to evaluate.
            numericExpression.Text = "FuelFlowSetpoint + Noise";

			// The setpoint starts at zero and its display text is set to the matching "0" before
			// displayFuelFlowSetpoint is made to write into the variable.
			variable.Value = CyveDex.Values.Values.Zero;
            displayFuelFlowSetpoint.Text = "0";
			displayFuelFlowSetpoint.DestinationChannel = variable;

			// Unlike the wave channels this one is created first and added by reference, so no
			// GetObject lookup is needed.
			textVariable = new TextVariable();
			configuration.Children.Add("User Name", textVariable);
			ConfigureChannelDetails(textVariable, "User Name", "User Name", listViewChannels);
            // A Windows Forms timer raises Tick through the message loop, so no tick can run
            // before the constructor finishes and random is assigned on the next line.
            timerUserName.Enabled = true;
            random = new Random();

			// Now supplies the current time and is shown by displayTime through the Time name.
			now = new CyveDex.Logic.Channels.Now();
			configuration.Children.Add("Time", now);
			ConfigureChannelDetails(now, "Current Time", "Current Time", listViewChannels);

			// These displays are bound by name only; they are connected later in Selecttab when
			// the panel tab is selected, not here.
			displayEngineSpeed.Source = "Engine Speed";
			displayOilPressure.Source = "Oil Pressure";
			displayRoomTemperature.Source = "Room Temperature";
			displayCurrent.Source = "Current";
			displayVolts.Source = "Volts";
			displayFuelFlow.Source = "Fuel Flow";
            displayTime.Source = "Time";
            displayUserName.Source = "User Name";

			// Sources are all assigned before connecting; displayStandard is connected on its own
			// because it is not on the panel tab and so is never connected by Selecttab.
			configuration.Connect();
			displayStandard.Connect();

            // The web browser's Navigate takes its flags, target frame, post data and headers as
            // ref object arguments, so zero flags and an empty string are boxed into locals to be
            // passed by reference.
            object flags = 0;
            object empty = "";

            // Help pages are read from the application's startup folder, so each .htm file must
            // sit beside the executable.
            browseDisplayInfo.Navigate(System.Windows.Forms.Application.StartupPath + "\\StandardDisplayInfo.htm"
                , ref flags, ref empty, ref empty, ref empty);

            browseConnectionInfo.Navigate(System.Windows.Forms.Application.StartupPath + "\\InputDisplayInfo.htm"
                , ref flags, ref empty, ref empty, ref empty);

            browseDragDropInfo.Navigate(System.Windows.Forms.Application.StartupPath + "\\DragDropInfo.htm"
                , ref flags, ref empty, ref empty, ref empty);

            // Hands the property grid to configurePropertyGrid once displayStandard and the
            // channels are set up.
            configurePropertyGrid(this.propertyDisplay);
            #endregion
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose; base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Main

		/// <summary>
		/// Windows Forms and the hosted web browser control need a single-threaded apartment on the
		/// UI thread.
		/// </summary>
		[System.STAThreadAttribute()] 
        static void Main(string[] cmd)
        {
            // The context starts with no main form, so the message loop runs with only the splash
            // window until AppIdle creates DisplayDemo.
            context = new System.Windows.Forms.ApplicationContext();
            System.Windows.Forms.Application.Idle += new EventHandler(AppIdle);

            // The splash is shown at 1 by 1 so its window exists before it is resized to the size
            // of its first child control, which must be present at Controls[0].
            splashForm = new SplashForm();
            splashForm.Size = new System.Drawing.Size(1, 1);
            splashForm.Show();
            splashForm.Size = splashForm.Controls[0].Size;

            // Centres the splash in the working area of the screen it appears on; for example a
            // 1280-wide area and a 400-wide splash give Left = 640 - 200 = 440.
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromControl(splashForm);
            splashForm.Left = (screen.WorkingArea.Width / 2) - (splashForm.Width / 2);
            splashForm.Top = (screen.WorkingArea.Height / 2) - (splashForm.Height / 2);

            System.Windows.Forms.Application.Run(context);
        }

        /// <summary>
        /// splashForm and context are shared between Main and AppIdle, which is why they are
        /// static.
        /// </summary>
        private static SplashForm splashForm;
        private static System.Windows.Forms.ApplicationContext context;

        /// <summary>
        /// Runs on the first idle pass after the splash is painted, so the slow form construction
        /// happens while the splash is already visible.
        /// </summary>
        private static void AppIdle(object sender, EventArgs e)
        {
            if (context.MainForm == null)
            {
                // Unhooks itself before doing the work so the form is built only once; removing a
                // new delegate works because delegates for the same static method compare equal.
                System.Windows.Forms.Application.Idle -= new EventHandler(AppIdle);

                // Construction time is measured in milliseconds so the splash wait can be
                // shortened by it.
                int start = System.Environment.TickCount;
                context.MainForm = new DisplayDemo();
                context.MainForm.Show();

                // Keep the splash visible for at least 2 seconds
                int delay = 2000 - (System.Environment.TickCount - start);
                if (delay > 0)
                {
                    System.Threading.Thread.Sleep(delay);
                }

                // Closing the splash after the main form is shown keeps a window on screen
                // throughout; once MainForm is set, closing that form ends the message loop
                // started in Main.
                splashForm.Close();
                splashForm = null;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Forwards radio button clicks to the base shape logic with displayStandard as the target.
        /// </summary>
        private void setShape(object sender, System.EventArgs e)
        {
            base.setShape(sender, displayStandard);
        }

		/// <summary>
		/// Exactly one of the two blocks runs, since their conditions are opposites; leaving the
		/// panel disconnects its displays and entering it reconnects them.
		/// </summary>
		private void Selecttab(object sender, System.EventArgs e)
		{
			if (tabControl.SelectedTab != tabPanel)
			{
				displayEngineSpeed.Disconnect();
				displayOilPressure.Disconnect();
				displayRoomTemperature.Disconnect();
				displayCurrent.Disconnect();
				displayVolts.Disconnect();
				displayFuelFlow.Disconnect();
				displayTime.Disconnect();
				displayUserName.Disconnect();

                this.MaximizeBox = true;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

                // When the information area is open and a size was saved on entering the panel,
                // that size is restored and the saved width cleared to 0, so a second tab change
                // does not restore it again until the panel is re-entered.
                if (bDisplayInfo)
                {
                    if (iBeforePanelWidth > 1)
                    {
                        this.Width = iBeforePanelWidth;
                        this.Height = iBeforePanelHeight;
                        iBeforePanelWidth = 0;
                    }
                }
                else
                {
                    // With the information area closed the form collapses to its minimum size.
                    this.Width = this.MinimumSize.Width;
                    this.Height = this.MinimumSize.Height;
                }
			}

			if (tabControl.SelectedTab == tabPanel)
			{
				displayEngineSpeed.Connect();
				displayOilPressure.Connect();
				displayRoomTemperature.Connect();
				displayCurrent.Connect();
				displayVolts.Connect();
				displayFuelFlow.Connect();
				displayTime.Connect();
				displayUserName.Connect();
				
                // Leaves maximized state first, since the fixed size below would not apply to a
                // maximized window.
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                // Saves the current size only when it differs from 760 by 480, e.g. a 900 by 600
                // form is recorded and then reduced; a form already at 760 by 480 keeps the
                // earlier saved size.
                if ((this.Height != 480) || (this.Width != 760))
                {
                    iBeforePanelHeight = this.Height;
                    iBeforePanelWidth = this.Width;
                    this.Height = 480;
                    this.Width = 760;
                }

                // The panel layout is fixed, so resizing and maximizing are switched off until
                // another tab is selected.
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                this.MaximizeBox = false;
			}

		}


		/// <summary>
		/// Forwards border style clicks to the base logic with displayStandard as the target.
		/// </summary>
		private void setBorderStyle(object sender, System.EventArgs e)
		{
			base.setBorderStyle(sender, displayStandard);
		}

		/// <summary>
		/// Lays the tab control and Close button out from the form size, and sizes the information
		/// groups only when the tab control reaches past the display info group.
		/// </summary>
		protected override void Demo_Resize(object sender, System.EventArgs e)
		{
            // While the information area is hidden the height stays pinned at the minimum, so only
            // the width can change.
            if (!bDisplayInfo)
            {
                this.Height = this.MinimumSize.Height;
            }
			// For example, a 900 by 600 form with a 23-high Close button gives a tab control 875
			// wide and 600 - 55 - 23 = 522 high, with the button right-aligned 10 pixels below it.
			tabControl.Width = this.Width - 25;
			tabControl.Height = this.Height - 55 - cmdClose.Height;
			cmdClose.Left = tabControl.Left + tabControl.Width - cmdClose.Width;
			cmdClose.Top = tabControl.Top + tabControl.Height + 10;

            // The test uses the group's current Left before it is reset to 368; with a 875-wide
            // tab control the group becomes 875 - 368 - 15 = 492 wide and 522 - 8 - 35 = 479 high,
            // and its browser 477 by 454.
            if (tabControl.Width > groupDisplayInfo.Left)
            {
                groupDisplayInfo.Top = 8;
                groupDisplayInfo.Left = 368;
                groupDisplayInfo.Width = tabControl.Width - groupDisplayInfo.Left - 15;
                groupDisplayInfo.Height = tabControl.Height - groupDisplayInfo.Top - 35;
                browseDisplayInfo.Width = groupDisplayInfo.Width - 15;
                browseDisplayInfo.Height = groupDisplayInfo.Height - 25;

                // The properties, connection and drag-drop groups and their inner controls are
                // each passed to MatchControlAspect with the display info group or its browser,
                // which were just sized.
                MatchControlAspect(groupDisplayProperties, groupDisplayInfo);
                MatchControlAspect(propertyDisplay, browseDisplayInfo);
                MatchControlAspect(groupConnectionInfo, groupDisplayInfo);
                MatchControlAspect(browseConnectionInfo, browseDisplayInfo);
                MatchControlAspect(groupDragDropInfo, groupDisplayInfo);
                MatchControlAspect(browseDragDropInfo, browseDisplayInfo);
            }
		}

        #region Information area event handlers

        /// <summary>
        /// The button's own text serves as the open or closed state: "&gt;&gt;" means the
        /// properties view is closed.
        /// </summary>
        private void CmdShowProperties_Click(object sender, System.EventArgs e)
        {
            if (cmdShowProperties.Text == "Properties >>")
            {
                groupDisplayInfo.Visible = false;
                groupDisplayProperties.Visible = true;
                // The Tag marks that the properties view, not the information page, is open;
                // UpdateInformationButtonLabels reads it back.
                groupDisplayProperties.Tag = "Visible";
                cmdShowProperties.Text = "Properties <<";
                cmdShowDisplayInfo.Text = "Information >>";
                HideShowInforArea(true, cmdShowProperties);
            }
            else
            {
                HideShowInforArea(false, cmdShowProperties);
            }
        }
        /// <summary>
        /// Opening the information page hides the properties group and clears the Tag so later
        /// label updates treat the information view as the active one.
        /// </summary>
        private void CmdShowStdDisplayInfo_Click(object sender, System.EventArgs e)
        {
            if (cmdShowDisplayInfo.Text == "Information >>")
            {
                groupDisplayInfo.Visible = true;
                groupDisplayProperties.Visible = false;
                groupDisplayProperties.Tag = "";
                cmdShowProperties.Text = "Properties >>";
                cmdShowDisplayInfo.Text = "Information <<";
                HideShowInforArea(true);
            }
            else
            {
                HideShowInforArea(false);
            }
        }
        /// <summary>
        /// Toggles the information area from its current state and passes the connection button so
        /// the shared label logic knows which button was used.
        /// </summary>
        private void CmdShowConnectionInfo_Click(object sender, System.EventArgs e)
        {
            HideShowInforArea(!bDisplayInfo, CmdShowConnectionInfo);
        }


        /// <summary>
        /// Keeps all the information buttons labelled consistently after the area opens (label
        /// "Information &lt;&lt;") or closes.
        /// </summary>
        protected override void UpdateInformationButtonLabels(string label, System.Windows.Forms.Button button)
        {
            if (label == "Information <<")
            {
                if (button != null)
                {
                    // When the properties button opened the area, the information button must
                    // still read ">>", since only the properties view is showing.
                    if (button.Text.StartsWith("Properties") && label == "Information <<")
                    {
                        if (button.Text == "Properties <<" && button == this.cmdShowProperties)
                        {
                            this.cmdShowDisplayInfo.Text = "Information >>";
                        }
                    }
                }
                // Tag.ToString() is called here, so the Tag needs a value whenever this branch
                // runs; the two click handlers above set it to "Visible" or "".
                if (groupDisplayProperties.Tag.ToString() == "Visible")
                {
                    this.cmdShowProperties.Text = "Properties <<";
                }
                else
                {
                    this.cmdShowDisplayInfo.Text = label;
                }
            }
            else
            {
                // On close, both standard-display buttons return to their ">>" form.
                this.cmdShowProperties.Text = "Properties >>";
                this.cmdShowDisplayInfo.Text = label;
            }
            // The connection and drag-drop buttons always take the label, whichever view is open.
            this.CmdShowConnectionInfo.Text = label;
            this.CmdShowDragDropInfo.Text = label;

        }

        #endregion

        private void listViewChannels_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Starts a drag with the item under the mouse; DoDragDrop returns only when the drop
            // finishes or is cancelled, and the Move effect allowed here matches the one set in
            // displayDragDrop_DragOver.
            listViewChannels.DoDragDrop( base.getSelectedListViewItem (listViewChannels, e),
                (System.Windows.Forms.DragDropEffects.Move |
                System.Windows.Forms.DragDropEffects.Scroll |
                System.Windows.Forms.DragDropEffects.Copy));
        }

        /// <summary>
        /// CheckedChanged is raised for the button being cleared as well as the one being set, so
        /// only the checked sender is acted on; the cast throws if the sender is not a RadioButton.
        /// </summary>
        private void SetOrientation(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton rb;
            rb = (System.Windows.Forms.RadioButton)sender;
            if (rb.Checked)
            {
                if (sender == optRightOrientation)
                {
                    displayStandard.Orientation = CyveDex.Controls.TextOrientations.Right;
                }
                else if (sender == optLeftOrientation)
                {
                    displayStandard.Orientation = CyveDex.Controls.TextOrientations.Left;
                }
                else if (sender == optUpOrientation)
                {
                    displayStandard.Orientation = CyveDex.Controls.TextOrientations.Up;
                }
                else
                {
                    // Any checked sender other than the first three, normally optDownOrientation,
                    // falls into Down.
                    displayStandard.Orientation = CyveDex.Controls.TextOrientations.Down;
                }
            }
        }

        /// <summary>
        /// The alignment is taken from the radio button's own TextAlign, so each alignment option
        /// must be laid out with the alignment it stands for.
        /// </summary>
        private void SetTextAlignment(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton rb;
            rb = (System.Windows.Forms.RadioButton)sender;
            if (rb.Checked)
            {
                displayStandard.TextAlign = rb.TextAlign;
            }
        }

        /// <summary>
        /// Any checked button other than optFastUpdateSpeed selects Slow.
        /// </summary>
        private void SetUpdateSpeed(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton rb;
            rb = (System.Windows.Forms.RadioButton)sender;
            if (rb.Checked)
            {
                if (rb == optFastUpdateSpeed)
                {
                    displayStandard.UpdateSpeed = CyveDex.Controls.UpdateSpeeds.Fast;
                }
                else
                {
                    displayStandard.UpdateSpeed = CyveDex.Controls.UpdateSpeeds.Slow;
                }
            }
        }

        /// <summary>
        /// Mirrors displayStandard back into the radio buttons when a property changes elsewhere,
        /// such as through the property grid; checking a button raises its handler, which assigns
        /// the value the display already holds.
        /// </summary>
        private void displayStandard_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "BorderStyle":
#pragma warning disable 612
                    // Values with no matching case leave the radio buttons unchanged.
                    switch (displayStandard.BorderStyle)
                    {
                        case CyveDex.Controls.BorderStyles.EditBox:
                            optBorderStyleEditBox.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.Flat:
                            optBorderStyleFlat.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.Indented:
                            optBorderStyleIndented.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.None:
                            optBorderStyleNone.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.Raised:
                            optBorderStyleRaised.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.Rounded:
                            optBorderStyleRounded.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.RoundedwithInset:
                            optBorderStyleRoundedwithInset.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.Shaded:
                            optBorderStyleShaded.Checked = true;
                            break;
                        case CyveDex.Controls.BorderStyles.ShadedwithInset:
                            optBorderStyleShadedwithInset.Checked = true;
                            break;
                    }
#pragma warning restore 612
                    break;
                case "Orientation":
                    switch (displayStandard.Orientation)
                    {
                        case CyveDex.Controls.TextOrientations.Down:
                            optDownOrientation.Checked = true;
                            break;
                        case CyveDex.Controls.TextOrientations.Left:
                            optLeftOrientation.Checked = true;
                            break;
                        case CyveDex.Controls.TextOrientations.Right:
                            optRightOrientation.Checked = true;
                            break;
                        case CyveDex.Controls.TextOrientations.Up:
                            optUpOrientation.Checked = true;
                            break;
                    }
                    break;
                case "Shape":
                    switch (displayStandard.Shape)
                    {
#pragma warning disable 612
                        case CyveDex.Controls.Shapes.Ellipse:
                            optShapeEllipse.Checked = true;
                            break;
                        case CyveDex.Controls.Shapes.Rectangle:
                            optShapeRectangle.Checked = true;
                            break;
                        case CyveDex.Controls.Shapes.RoundedRectangle:
                            optShapeRoundedRectangle.Checked = true;
                            break;
#pragma warning restore 612
                    }
                    break;
                case "TextAlign":
                    switch (displayStandard.TextAlign)
                    {
                        case System.Drawing.ContentAlignment.BottomCenter:
                            optTextAlignBottomCenter.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.BottomLeft:
                            optTextAlignBottomLeft.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.BottomRight:
                            optTextAlignBottomRight.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.MiddleCenter:
                            optTextAlignMiddleCenter.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.MiddleLeft:
                            optTextAlignMiddleLeft.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.MiddleRight:
                            optTextAlignMiddleRight.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.TopCenter:
                            optTextAlignTopCenter.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.TopLeft:
                            optTextAlignTopLeft.Checked = true;
                            break;
                        case System.Drawing.ContentAlignment.TopRight:
                            optTextAlignTopRight.Checked = true;
                            break;
                    }
                    break;
                case "UpdateSpeed":
                    switch (displayStandard.UpdateSpeed)
                    {
#pragma warning disable 612
                        case CyveDex.Controls.UpdateSpeeds.Slow:
                            optSlowUpdateSpeed.Checked = true;
                            break;
                        case CyveDex.Controls.UpdateSpeeds.Fast:
                            optFastUpdateSpeed.Checked = true;
                            break;
#pragma warning restore 612
                    }
                    break;
                // A new source name has no live data until the display is connected again.
                case "Source":
                    displayStandard.Connect();
                    break;
            }
        }

		/// <summary>
		/// Guards against ticks that arrive when configuration is null; the lookup assumes User
		/// Name is registered as a TextVariable.
		/// </summary>
		private void timerUserName_Tick(object sender, System.EventArgs e)
		{
            if (configuration != null)
            {
                base.getRandomUser(random, (CyveDex.Logic.Channels.TextVariable) (configuration.Children.GetObject("User Name")));
            }
		}

		/// <summary>
		/// Parses the display's value as text; only a result of NaN is replaced, resetting the
		/// value to 0.
		/// </summary>
		private void displayInput_TextChanged(object sender, System.EventArgs e)
		{
			if (double.IsNaN(double.Parse(displayInput.Value.ToString())))
			{
				displayInput.Value = new CyveDex.Values.Double(0);
			}
        }

        #region Drag Drop

        /// <summary>
        /// Only data that passes isValidChannel is used; its string form is read as the channel
        /// name without format conversion.
        /// </summary>
        private void displayDragDrop_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (isValidChannel(configuration, e))
            {
                connectDroppedChannel(e.Data.GetData("System.String", false).ToString());
            }
        }

        /// <summary>
        /// The layout is chosen from the channel's immediate base type name, so a class derived
        /// further from NumericChannel or InfoChannel matches neither branch and keeps the previous
        /// layout.
        /// </summary>
        private void connectDroppedChannel(string channelName)
        {
            CyveDex.Channels.Channel channel;
            channel = ((CyveDex.Channels.Channel)configuration.Children.GetObject(channelName));
            // Numeric channels are right-aligned beside a 64-wide units label with the display at
            // 136 wide.
            if (channel.GetType().BaseType.FullName == "CyveDex.Channels.NumericChannel")
            {
                displayDragDrop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                CyveDex.Channels.NumericChannel channelNum;
                channelNum = (CyveDex.Channels.NumericChannel)channel;
                lblDragDropDesc.Text = channelNum.Description;
                lblDragDropUnits.Text = channelNum.Units;
                lblDragDropUnits.Width = 64;
                displayDragDrop.Width = 136;
            }
            else if (channel.GetType().BaseType.FullName == "CyveDex.TextChannel" || channel.GetType().BaseType.FullName == "CyveDex.Channels.InfoChannel")
            {
                // Text and info channels have no units, so the units label is collapsed to zero
                // width and the display widened to 192.
                displayDragDrop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                CyveDex.Channels.InfoChannel channelInfo = (CyveDex.Channels.InfoChannel)channel;
                lblDragDropDesc.Text = channelInfo.Description;
                lblDragDropUnits.Text = "";
                lblDragDropUnits.Width = 0;
                displayDragDrop.Width = 192;
            }
            // Binding by name and connecting happens for every dropped channel, whichever layout
            // branch ran.
            displayDragDrop.Source = channelName;
            displayDragDrop.Connect();
        }

        #endregion  //Drag Drop

        /// <summary>
        /// Shows the Move cursor only for data isValidChannel accepts, so other drags show no drop
        /// effect.
        /// </summary>
        private void displayDragDrop_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (isValidChannel(configuration, e))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        /// <summary>
        /// A form shown with ShowDialog is not disposed when it closes, so it is disposed
        /// explicitly after the dialog returns.
        /// </summary>
        private void cmdViewCode_Click(object sender, System.EventArgs e)
        {
            CyveDex.Demonstration.InfoForm infoFrm = new CyveDex.Demonstration.InfoForm();
            infoFrm.Title = "View Code";
            infoFrm.LoadHTMLDoc(System.Windows.Forms.Application.StartupPath + "\\InputDisplayCode.htm");
            infoFrm.ShowDialog(this);
            infoFrm.Dispose();
        }

        #endregion  //Event handlers
    }
}
