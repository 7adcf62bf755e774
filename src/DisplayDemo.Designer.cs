using System;
using System.Drawing;
using System.Windows.Forms;
using CyveDex.Controls;

namespace DisplayDemo
{
    public partial class DisplayDemo
    {
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabStandardDisplay = new TabPage("Standard Display");
            this.tabConnection = new TabPage("Connection");
            this.tabDragDrop = new TabPage("Drag Drop");
            this.tabPanel = new TabPage("Panel");
            this.tabControl.TabPages.AddRange(new[] { this.tabStandardDisplay, this.tabConnection, this.tabDragDrop, this.tabPanel });
            this.tabControl.SelectedIndexChanged += new EventHandler(this.Selecttab);
            //
            // tabStandardDisplay
            //
            this.displayStandard = Add(this.tabStandardDisplay, new Display(), "", 8, 12, 168, 68);
            this.displayStandard.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.displayStandard_PropertyChanged);
            this.groupBox1 = Add(this.tabStandardDisplay, new GroupBox(), "Shape", 184, 4, 164, 80);
            this.optShapeEllipse = Option(this.groupBox1, "Ellipse", 8, 16, this.setShape);
            this.optShapeRectangle = Option(this.groupBox1, "Rectangle", 8, 36, this.setShape);
            this.optShapeRoundedRectangle = Option(this.groupBox1, "Rounded Rectangle", 8, 56, this.setShape);
            this.groupBox2 = Add(this.tabStandardDisplay, new GroupBox(), "Border Style", 8, 88, 168, 204);
            this.optBorderStyleNone = Option(this.groupBox2, "None", 8, 16, this.setBorderStyle);
            this.optBorderStyleFlat = Option(this.groupBox2, "Flat", 8, 36, this.setBorderStyle);
            this.optBorderStyleRaised = Option(this.groupBox2, "Raised", 8, 56, this.setBorderStyle);
            this.optBorderStyleIndented = Option(this.groupBox2, "Indented", 8, 76, this.setBorderStyle);
            this.optBorderStyleEditBox = Option(this.groupBox2, "Edit Box", 8, 96, this.setBorderStyle);
            this.optBorderStyleShaded = Option(this.groupBox2, "Shaded", 8, 116, this.setBorderStyle);
            this.optBorderStyleShadedwithInset = Option(this.groupBox2, "Shaded with Inset", 8, 136, this.setBorderStyle);
            this.optBorderStyleRounded = Option(this.groupBox2, "Rounded", 8, 156, this.setBorderStyle);
            this.optBorderStyleRoundedwithInset = Option(this.groupBox2, "Rounded with Inset", 8, 176, this.setBorderStyle);
            this.groupBox3 = Add(this.tabStandardDisplay, new GroupBox(), "Orientation", 184, 88, 164, 60);
            this.optRightOrientation = Option(this.groupBox3, "Right", 8, 16, this.SetOrientation);
            this.optLeftOrientation = Option(this.groupBox3, "Left", 84, 16, this.SetOrientation);
            this.optUpOrientation = Option(this.groupBox3, "Up", 8, 36, this.SetOrientation);
            this.optDownOrientation = Option(this.groupBox3, "Down", 84, 36, this.SetOrientation);
            this.groupBox4 = Add(this.tabStandardDisplay, new GroupBox(), "Text Alignment", 184, 152, 164, 84);
            this.optTextAlignTopLeft = Option(this.groupBox4, "", 48, 16, this.SetTextAlignment, ContentAlignment.TopLeft);
            this.optTextAlignTopCenter = Option(this.groupBox4, "", 76, 16, this.SetTextAlignment, ContentAlignment.TopCenter);
            this.optTextAlignTopRight = Option(this.groupBox4, "", 104, 16, this.SetTextAlignment, ContentAlignment.TopRight);
            this.optTextAlignMiddleLeft = Option(this.groupBox4, "", 48, 36, this.SetTextAlignment, ContentAlignment.MiddleLeft);
            this.optTextAlignMiddleCenter = Option(this.groupBox4, "", 76, 36, this.SetTextAlignment, ContentAlignment.MiddleCenter);
            this.optTextAlignMiddleRight = Option(this.groupBox4, "", 104, 36, this.SetTextAlignment, ContentAlignment.MiddleRight);
            this.optTextAlignBottomLeft = Option(this.groupBox4, "", 48, 56, this.SetTextAlignment, ContentAlignment.BottomLeft);
            this.optTextAlignBottomCenter = Option(this.groupBox4, "", 76, 56, this.SetTextAlignment, ContentAlignment.BottomCenter);
            this.optTextAlignBottomRight = Option(this.groupBox4, "", 104, 56, this.SetTextAlignment, ContentAlignment.BottomRight);
            this.groupBox6 = Add(this.tabStandardDisplay, new GroupBox(), "Update Speed", 184, 240, 164, 52);
            this.optFastUpdateSpeed = Option(this.groupBox6, "Fast", 8, 20, this.SetUpdateSpeed);
            this.optSlowUpdateSpeed = Option(this.groupBox6, "Slow", 84, 20, this.SetUpdateSpeed);
            this.optShapeRoundedRectangle.Checked = true;
            this.optBorderStyleIndented.Checked = true;
            this.optRightOrientation.Checked = true;
            this.optTextAlignMiddleRight.Checked = true;
            this.optFastUpdateSpeed.Checked = true;
            this.cmdShowProperties = Add(this.tabStandardDisplay, new Button(), "Properties >>", 8, 304, 100, 23);
            this.cmdShowProperties.Click += new EventHandler(this.CmdShowProperties_Click);
            this.cmdShowDisplayInfo = Add(this.tabStandardDisplay, new Button(), "Information >>", 248, 304, 100, 23);
            this.cmdShowDisplayInfo.Click += new EventHandler(this.CmdShowStdDisplayInfo_Click);
            this.groupDisplayInfo = Add(this.tabStandardDisplay, new GroupBox(), "Information", 368, 8, 0, 0);
            this.browseDisplayInfo = Add(this.groupDisplayInfo, new AxSHDocVw.AxWebBrowser(), "", 8, 16, 0, 0);
            this.groupDisplayProperties = Add(this.tabStandardDisplay, new GroupBox(), "Properties", 368, 8, 0, 0);
            this.groupDisplayProperties.Visible = false;
            this.groupDisplayProperties.Tag = "";
            this.propertyDisplay = Add(this.groupDisplayProperties, new PropertyGrid(), "", 8, 16, 0, 0);
            this.propertyDisplay.SelectedObject = this.displayStandard;
            //
            // tabConnection
            //
            this.label11 = Add(this.tabConnection, new Label(), "Type a number into the top display and press Enter: the middle display shows it. "
                + "The bottom display shows the same channel and takes input too.", 8, 8, 340, 44);
            this.displayInput = Add(this.tabConnection, new Display(), "", 8, 60, 200, 32);
            this.displayInput.BorderStyle = BorderStyles.EditBox;
            this.displayInput.TextChanged += new EventHandler(this.displayInput_TextChanged);
            this.displayOutput = Add(this.tabConnection, new Display(), "", 8, 108, 200, 32);
            this.displayInputChannel = Add(this.tabConnection, new Display(), "", 8, 156, 200, 32);
            this.displayInputChannel.BorderStyle = BorderStyles.EditBox;
            this.cmdViewCode = Add(this.tabConnection, new Button(), "View Code", 8, 304, 100, 23);
            this.cmdViewCode.Click += new EventHandler(this.cmdViewCode_Click);
            this.CmdShowConnectionInfo = Add(this.tabConnection, new Button(), "Information >>", 248, 304, 100, 23);
            this.CmdShowConnectionInfo.Click += new EventHandler(this.CmdShowConnectionInfo_Click);
            this.groupConnectionInfo = Add(this.tabConnection, new GroupBox(), "Information", 368, 8, 0, 0);
            this.browseConnectionInfo = Add(this.groupConnectionInfo, new AxSHDocVw.AxWebBrowser(), "", 8, 16, 0, 0);
            //
            // tabDragDrop
            //
            this.listViewChannels = Add(this.tabDragDrop, new ListView { View = View.Details, FullRowSelect = true }, "", 8, 8, 340, 180);
            this.listViewChannels.Columns.AddRange(new[] {
                this.columnHeader1 = new ColumnHeader { Text = "Name", Width = 110 },
                this.columnHeader2 = new ColumnHeader { Text = "Description", Width = 110 },
                this.columnHeader3 = new ColumnHeader { Text = "Units" },
                this.columnHeader4 = new ColumnHeader { Text = "Digits" },
                this.Min = new ColumnHeader { Text = "Min" },
                this.Max = new ColumnHeader { Text = "Max" } });
            this.listViewChannels.MouseDown += new MouseEventHandler(this.listViewChannels_MouseDown);
            this.lblDragDropDesc = Add(this.tabDragDrop, new Label(), "Drag a channel from the list onto the display.", 8, 200, 340, 20);
            this.displayDragDrop = Add(this.tabDragDrop, new Display { AllowDrop = true }, "", 8, 224, 192, 32);
            this.displayDragDrop.DragOver += new DragEventHandler(this.displayDragDrop_DragOver);
            this.displayDragDrop.DragDrop += new DragEventHandler(this.displayDragDrop_DragDrop);
            this.lblDragDropUnits = Add(this.tabDragDrop, new Label { TextAlign = ContentAlignment.MiddleLeft }, "", 148, 224, 0, 32);
            this.CmdShowDragDropInfo = Add(this.tabDragDrop, new Button(), "Information >>", 248, 304, 100, 23);
            this.CmdShowDragDropInfo.Click += new EventHandler(this.CmdShowConnectionInfo_Click);
            this.groupDragDropInfo = Add(this.tabDragDrop, new GroupBox(), "Information", 368, 8, 0, 0);
            this.browseDragDropInfo = Add(this.groupDragDropInfo, new AxSHDocVw.AxWebBrowser(), "", 8, 16, 0, 0);
            //
            // tabPanel
            //
            this.displayEngineSpeed = PanelValue(this.label1 = new Label(), "Engine Speed (rpm)", 16, 16);
            this.displayOilPressure = PanelValue(this.label2 = new Label(), "Oil Pressure (kPa g)", 16, 72);
            this.displayRoomTemperature = PanelValue(this.label3 = new Label(), "Room Temperature (°C)", 16, 128);
            this.displayCurrent = PanelValue(this.label4 = new Label(), "Current (mA)", 16, 184);
            this.displayVolts = PanelValue(this.label5 = new Label(), "Volts (V)", 16, 240);
            this.displayFuelFlowSetpoint = PanelValue(this.label6 = new Label(), "Fuel Flow Setpoint", 376, 16);
            this.displayFuelFlowSetpoint.BorderStyle = BorderStyles.EditBox;
            this.displayFuelFlow = PanelValue(this.label7 = new Label(), "Fuel Flow (Kg / Hr)", 376, 72);
            this.displayTime = PanelValue(this.label9 = new Label(), "Time", 376, 128);
            this.displayUserName = PanelValue(this.label10 = new Label(), "User Name", 376, 184);
            this.timerUserName = new Timer(this.components) { Interval = 2000 };
            this.timerUserName.Tick += new EventHandler(this.timerUserName_Tick);
            //
            // DisplayDemo
            //
            this.MinimumSize = new Size(390, 480);
            this.Text = "Display Demo";
        }

        private static T Add<T>(Control parent, T control, string text, int x, int y, int width, int height) where T : Control
        {
            control.Text = text;
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
            return control;
        }

        private static RadioButton Option(GroupBox group, string text, int x, int y, EventHandler checkedChanged, ContentAlignment textAlign = ContentAlignment.MiddleLeft)
        {
            RadioButton option = Add(group, new RadioButton { AutoSize = text != "", TextAlign = textAlign }, text, x, y, 20, 20);
            option.CheckedChanged += checkedChanged;
            return option;
        }

        private Display PanelValue(Label caption, string text, int x, int y)
        {
            Add(this.tabPanel, caption, text, x, y + 10, 150, 20);
            return Add(this.tabPanel, new Display(), "", x + 156, y, 180, 36);
        }
    }
}
