using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Inventor;
using Xunit;

// The buttons share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace INMotion2011Project.Tests
{
    /// <summary>
    /// Plays the host and the user: a main window, the stand-in application with the example's
    /// assembly (or one given), the add-in set up behind the licence gate as Activate does when
    /// the gate allows, and a timer that answers modal dialogs while they wait. Message boxes are
    /// recorded in Messages and closed; other modal dialogs get the queued answers in turn.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        internal readonly Form MainWindow = new Form();
        internal readonly Inventor.Application Application = new Inventor.Application();
        internal readonly AssemblyDocument Document;
        internal readonly StandardAddInServer Server = new StandardAddInServer();
        internal readonly List<string> Messages = new List<string>();
        private readonly Queue<Action<Form>> m_answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> m_answered = new HashSet<Form>();
        private readonly Timer m_timer = new Timer();

        internal TestHost(bool _behindGate = true, AssemblyDocument _document = null)
        {
            Application.MainFrameHWND = (int)MainWindow.Handle;
            Document = _document ?? ExampleHost.Program.CreateAssembly(Application.TransientGeometry);
            Application.ActiveDocument = Document;
            m_timer.Interval = 50;
            m_timer.Tick += AnswerModalDialog;
            m_timer.Start();
            if (_behindGate)
            {
                InventorButton.InventorApplication = Application;
                InventorButton.ClientId = "{5C8B7E1A-3D42-4F6B-9A0E-2B7D61C4F3A9}";
                InventorButton.WindowsWrapperForForm = new WindowsWrapperForForm(MainWindow.Handle);
                Server.InitializeINMotion();
            }
        }

        internal MotionSessionClass Session
        {
            get { return InventorButton.GetMotionSessionClass(); }
        }

        internal TransientGeometry Geometry
        {
            get { return Application.TransientGeometry; }
        }

        /// <summary>
        /// Queues the answer to the next modal dialog that is not a message box.
        /// </summary>
        internal void Answer(Action<Form> _answer)
        {
            m_answers.Enqueue(_answer);
        }

        /// <summary>
        /// Selects the node in the browser and clicks the command, as the user does.
        /// </summary>
        internal void Click(string _buttonClass, BrowserNode _selectedNode = null)
        {
            if (_selectedNode != null)
            {
                _selectedNode.DoSelect();
            }
            Application.CommandManager.ControlDefinitions["INMotion:" + _buttonClass].Execute();
        }

        internal static T OpenForm<T>() where T : Form
        {
            return System.Windows.Forms.Application.OpenForms.OfType<T>().LastOrDefault();
        }

        internal static T Find<T>(Form _form, string _name) where T : System.Windows.Forms.Control
        {
            return (T)_form.Controls.Find(_name, true).Single();
        }

        /// <summary>
        /// Types into the text boxes by name, then clicks the button.
        /// </summary>
        internal static void Fill(Form _form, string _button, params string[] _nameValuePairs)
        {
            for (int i = 0; i < _nameValuePairs.Length; i += 2)
            {
                Find<TextBox>(_form, _nameValuePairs[i]).Text = _nameValuePairs[i + 1];
            }
            Find<Button>(_form, _button).PerformClick();
        }

        internal static BrowserNode Child(BrowserNode _node, string _label)
        {
            return _node.BrowserNodes.Cast<BrowserNode>().Single(node => node.BrowserNodeDefinition.Label == _label);
        }

        private void AnswerModalDialog(object _sender, EventArgs _e)
        {
            Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && !(form is SplashScreenCmdDlg) && !m_answered.Contains(form));
            if (dialog == null)
            {
                return;
            }
            m_answered.Add(dialog);
            FieldInfo messageText = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (messageText != null)
            {
                Messages.Add((string)messageText.GetValue(dialog));
                dialog.DialogResult = DialogResult.OK;
            }
            else if (m_answers.Count > 0)
            {
                // Answered after this tick returns, so that a message box the answer opens is
                // answered by a later tick.
                Action<Form> answer = m_answers.Dequeue();
                dialog.BeginInvoke(new Action(() => answer(dialog)));
            }
            else
            {
                Messages.Add("unanswered " + dialog.GetType().Name);
                dialog.DialogResult = DialogResult.Cancel;
            }
        }

        public void Dispose()
        {
            m_timer.Dispose();
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Dispose();
            }
            MainWindow.Dispose();
        }
    }
}
