using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2011Project
{
    /// <summary>
    /// Modeless simulation deck: edits the session's simulation settings and runs the simulation.
    /// Closing it lets the deck be opened again.
    /// </summary>
    public class ShowSimulationAndPlaybackDeckCmdDlg : Form
    {
        #region "Fields"
        private Label labelTimeStart;
        private TextBox textBoxTimeStart;
        private Label labelTimeEnd;
        private TextBox textBoxTimeEnd;
        private Label labelFrameInterval;
        private TextBox textBoxFrameInterval;
        private Label labelErrorTolerance;
        private TextBox textBoxErrorTolerance;
        private Button buttonSimulate;
        private Label labelStatus;

        /// <summary>
        /// The session of the active assembly when the deck was opened.
        /// </summary>
        private MotionSessionClass m_motionSessionClass;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Builds the form and shows the session's simulation settings.
        /// </summary>
        public ShowSimulationAndPlaybackDeckCmdDlg()
        {
            m_motionSessionClass = InventorButton.GetMotionSessionClass();
            InitializeComponent();

            SimulationSettingsClass settings = m_motionSessionClass.SimulationSettingsClass;
            textBoxTimeStart.Text = InventorButton.GetValidString(settings.TimeStart);
            textBoxTimeEnd.Text = InventorButton.GetValidString(settings.TimeEnd);
            textBoxFrameInterval.Text = InventorButton.GetValidString(settings.FrameInterval);
            textBoxErrorTolerance.Text = InventorButton.GetValidString(settings.ErrorTolerance);
        }
        #endregion

        #region "Methods Private"
        /// <summary>
        /// Returns what is wrong with the entered settings, or null when they are fine.
        /// </summary>
        private string GetSettingsFault()
        {
            if (!InventorButton.ValidateFloatInput(textBoxTimeStart.Text))
            {
                return "Please enter a valid number for Time Start.";
            }
            if (!InventorButton.ValidateFloatInput(textBoxTimeEnd.Text))
            {
                return "Please enter a valid number for Time End.";
            }
            if (!InventorButton.ValidatePositiveFloatInput(textBoxFrameInterval.Text))
            {
                return "Frame Interval must be a positive number.";
            }
            if (!InventorButton.ValidatePositiveFloatInput(textBoxErrorTolerance.Text))
            {
                return "Error Tolerance must be a positive number.";
            }
            if (double.Parse(textBoxTimeEnd.Text) <= double.Parse(textBoxTimeStart.Text))
            {
                return "Time End must be greater than Time Start.";
            }
            return null;
        }

        /// <summary>
        /// Stores the settings in the session and runs the simulation; a fault is reported and
        /// nothing runs.
        /// </summary>
        private void buttonSimulate_Click(object sender, EventArgs e)
        {
            string fault = GetSettingsFault();
            if (fault != null)
            {
                MessageBox.Show(fault, "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SimulationSettingsClass settings = m_motionSessionClass.SimulationSettingsClass;
            settings.TimeStart = double.Parse(textBoxTimeStart.Text);
            settings.TimeEnd = double.Parse(textBoxTimeEnd.Text);
            settings.FrameInterval = double.Parse(textBoxFrameInterval.Text);
            settings.ErrorTolerance = double.Parse(textBoxErrorTolerance.Text);

            m_motionSessionClass.Simulate();
            labelStatus.Text = m_motionSessionClass.SimulationFrameClassList.Count + " frames";
        }

        /// <summary>
        /// Lets the deck be opened again.
        /// </summary>
        private void ShowSimulationAndPlaybackDeckCmdDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_motionSessionClass.SimulatorDeckIsShown = false;
        }
        #endregion

        #region "Form layout"
        /// <summary>
        /// Creates and places the controls.
        /// </summary>
        private void InitializeComponent()
        {
            labelTimeStart = new Label();
            labelTimeStart.Name = "labelTimeStart";
            labelTimeStart.Text = "Time Start (s)";
            labelTimeStart.Location = new Point(12, 15);
            labelTimeStart.Size = new Size(110, 20);

            textBoxTimeStart = new TextBox();
            textBoxTimeStart.Name = "textBoxTimeStart";
            textBoxTimeStart.Location = new Point(130, 12);
            textBoxTimeStart.Size = new Size(100, 20);

            labelTimeEnd = new Label();
            labelTimeEnd.Name = "labelTimeEnd";
            labelTimeEnd.Text = "Time End (s)";
            labelTimeEnd.Location = new Point(12, 45);
            labelTimeEnd.Size = new Size(110, 20);

            textBoxTimeEnd = new TextBox();
            textBoxTimeEnd.Name = "textBoxTimeEnd";
            textBoxTimeEnd.Location = new Point(130, 42);
            textBoxTimeEnd.Size = new Size(100, 20);

            labelFrameInterval = new Label();
            labelFrameInterval.Name = "labelFrameInterval";
            labelFrameInterval.Text = "Frame Interval (s)";
            labelFrameInterval.Location = new Point(12, 75);
            labelFrameInterval.Size = new Size(110, 20);

            textBoxFrameInterval = new TextBox();
            textBoxFrameInterval.Name = "textBoxFrameInterval";
            textBoxFrameInterval.Location = new Point(130, 72);
            textBoxFrameInterval.Size = new Size(100, 20);

            labelErrorTolerance = new Label();
            labelErrorTolerance.Name = "labelErrorTolerance";
            labelErrorTolerance.Text = "Error Tolerance";
            labelErrorTolerance.Location = new Point(12, 105);
            labelErrorTolerance.Size = new Size(110, 20);

            textBoxErrorTolerance = new TextBox();
            textBoxErrorTolerance.Name = "textBoxErrorTolerance";
            textBoxErrorTolerance.Location = new Point(130, 102);
            textBoxErrorTolerance.Size = new Size(100, 20);

            buttonSimulate = new Button();
            buttonSimulate.Name = "buttonSimulate";
            buttonSimulate.Text = "Simulate";
            buttonSimulate.Location = new Point(12, 140);
            buttonSimulate.Size = new Size(75, 23);
            buttonSimulate.Click += new EventHandler(buttonSimulate_Click);

            labelStatus = new Label();
            labelStatus.Name = "labelStatus";
            labelStatus.Text = "";
            labelStatus.Location = new Point(100, 145);
            labelStatus.Size = new Size(130, 20);

            Controls.AddRange(new Control[] { labelTimeStart, textBoxTimeStart, labelTimeEnd, textBoxTimeEnd, labelFrameInterval, textBoxFrameInterval, labelErrorTolerance, textBoxErrorTolerance, buttonSimulate, labelStatus });
            ClientSize = new Size(244, 178);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Name = "ShowSimulationAndPlaybackDeckCmdDlg";
            Text = "Simulation";
            FormClosed += new FormClosedEventHandler(ShowSimulationAndPlaybackDeckCmdDlg_FormClosed);
        }
        #endregion
    }
}
