using System.Drawing;
using System.Windows.Forms;

namespace INMotion2011Project
{
    /// <summary>
    /// Borderless splash screen shown while the add-in sets up.
    /// </summary>
    public class SplashScreenCmdDlg : Form
    {
        #region "Fields"
        private Label labelName;
        private Label labelVersion;
        #endregion

        #region "Constructor"
        public SplashScreenCmdDlg()
        {
            InitializeComponent();
        }
        #endregion

        #region "Form layout"
        /// <summary>
        /// Creates and places the controls.
        /// </summary>
        private void InitializeComponent()
        {
            labelName = new Label();
            labelName.Name = "labelName";
            labelName.Text = "IN-Motion";
            labelName.Font = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold);
            labelName.Location = new Point(20, 30);
            labelName.Size = new Size(260, 35);

            labelVersion = new Label();
            labelVersion.Name = "labelVersion";
            labelVersion.Text = "Version " + InventorButton.GetINMotionVersion();
            labelVersion.Location = new Point(20, 75);
            labelVersion.Size = new Size(260, 20);

            Controls.AddRange(new Control[] { labelName, labelVersion });
            ClientSize = new Size(300, 130);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "SplashScreenCmdDlg";
            Text = "IN-Motion";
        }
        #endregion
    }
}
