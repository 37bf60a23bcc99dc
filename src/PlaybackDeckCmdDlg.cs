using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2011Project
{
    /// <summary>
    /// Modeless playback deck: tells how many simulation frames the session holds and over which
    /// time span.
    /// </summary>
    public class PlaybackDeckCmdDlg : Form
    {
        #region "Fields"
        private Label labelFrames;
        private Button buttonClose;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Builds the form from the frames of the active assembly's session.
        /// </summary>
        public PlaybackDeckCmdDlg()
        {
            InitializeComponent();

            MotionSessionClass session = InventorButton.GetMotionSessionClass();
            int count = session.SimulationFrameClassList.Count;
            double timeStart = 0;
            double timeEnd = 0;
            if (count > 0)
            {
                timeStart = session.SimulationFrameClassList[0].PresentTime;
                timeEnd = session.SimulationFrameClassList[count - 1].PresentTime;
            }
            labelFrames.Text = count + " frames from " + timeStart + " s to " + timeEnd + " s";
        }
        #endregion

        #region "Methods Private"
        /// <summary>
        /// Closes the deck.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region "Form layout"
        /// <summary>
        /// Creates and places the controls.
        /// </summary>
        private void InitializeComponent()
        {
            labelFrames = new Label();
            labelFrames.Name = "labelFrames";
            labelFrames.Location = new Point(12, 15);
            labelFrames.Size = new Size(260, 20);

            buttonClose = new Button();
            buttonClose.Name = "buttonClose";
            buttonClose.Text = "Close";
            buttonClose.Location = new Point(197, 45);
            buttonClose.Size = new Size(75, 23);
            buttonClose.Click += new EventHandler(buttonClose_Click);

            Controls.AddRange(new Control[] { labelFrames, buttonClose });
            CancelButton = buttonClose;
            ClientSize = new Size(284, 80);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Name = "PlaybackDeckCmdDlg";
            Text = "Playback";
        }
        #endregion
    }
}
