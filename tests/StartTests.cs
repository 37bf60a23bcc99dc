/*
 * Checks the add-in's start-up on both sides of the licence gate. Built with TestHost(false),
 * Activate shows the activation dialog, and an answer queued on the host clicks a button in it.
 * Setup then stops at the gate, with only the application reference stored. Built behind the gate,
 * the host checks the ribbon panel, the commands, the per-document session with its browser nodes
 * and joints, and that Deactivate drops the sessions and quits the engine.
 */
using System.Linq;
using System.Windows.Forms;
using Inventor;
using Xunit;

namespace INMotion2011Project.Tests
{
    /// <summary>
    /// The load through the licence gate, the set-up behind it, and Deactivate.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Neither button gets past the gate. Exit leaves no message, Activate leaves one message
        /// box, and in both cases no command definitions are made.
        /// </summary>
        [Theory]
        [InlineData("buttonExit", 0)]
        [InlineData("buttonActivate", 1)]
        public void ActivateWithTheRefusingLicenceLibraryGoesNoFurtherThanTheGate(string _answer, int _messageCount)
        {
            using (TestHost host = new TestHost(false))
            {
                Form activationDialog = null;
                // The answer is queued before Activate because Activate waits on the modal dialog.
                // The host's timer then passes it the dialog, and it clicks the chosen button.
                host.Answer(dialog =>
                {
                    activationDialog = dialog;
                    TestHost.Find<Button>(dialog, _answer).PerformClick();
                });

                host.Server.Activate(new ApplicationAddInSite(host.Application), true);

                Assert.IsType<VeldatixActivationCmdDlg>(activationDialog);
                Assert.Contains("ended", TestHost.Find<Label>(activationDialog, "labelMessage").Text);
                Assert.Empty(activationDialog.Controls.Find("buttonContinue", true));
                // The application reference is stored even though setup stops, so it is set before
                // the gate is passed.
                Assert.Same(host.Application, InventorButton.InventorApplication);
                Assert.Equal(0, host.Application.CommandManager.ControlDefinitions.Count);
                Assert.Equal(_messageCount, host.Messages.Count);
            }
        }

        [Fact]
        public void BehindTheGateTheCommandsAndTheSessionAreSetUpAndDeactivateRemovesTheSession()
        {
            using (TestHost host = new TestHost())
            {
                RibbonPanel panel = host.Application.UserInterfaceManager.Ribbons["Assembly"].RibbonTabs["id_AddInsTab"].RibbonPanels["INMotion:RibbonPanel"];
                Assert.Equal("IN-Motion", panel.DisplayName);
                Assert.Equal(12, panel.CommandControls.Count);
                Assert.Equal(12, host.Application.CommandManager.ControlDefinitions.Count);

                MotionSessionClass session = host.Session;
                Assert.Equal("Example.iam", session.DocumentName);
                // Sessions follow the active document: another assembly has none, and switching
                // back restores the original document for the checks that follow.
                host.Application.ActiveDocument = new AssemblyDocument("Other.iam");
                Assert.Null(InventorButton.GetMotionSessionClass());
                host.Application.ActiveDocument = host.Document;
                Assert.Equal(new[] { "Base:1", "Crank:1", "Slider:1" }, session.OccurrenceClassList.Select(occurrence => occurrence.BrowserNode.BrowserNodeDefinition.Label));
                BrowserNode crankMarkers = TestHost.Child(session.OccurrenceClassList[1].BrowserNode, "Markers");
                Assert.Equal(new[] { "Origin Marker", "Insert:1:MarkerJ" }, crankMarkers.BrowserNodes.Select(node => node.BrowserNodeDefinition.Label));
                Assert.Equal(new[] { "Revolute", "Planar" }, session.ConstraintClassList.Select(joint => joint.JointType));
                Assert.Equal("Insert:1", session.ConstraintClassList[0].BrowserNode.BrowserNodeDefinition.Label);

                // Simulating first creates an engine, so the test can show that Deactivate quits
                // it as well as clearing the session list.
                session.Simulate();
                INMotion2011.CSMApplication engine = session.CADSMClass;
                host.Server.Deactivate();
                Assert.Empty(InventorButton.MotionSessionClassList);
                Assert.True(engine.IsQuit);
            }
        }
    }
}
