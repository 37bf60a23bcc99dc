/*
 * Each test clicks one of the add-in's command buttons by name, usually with a browser node
 * selected, and fills in the dialog the command opens. It then checks what the command stored on
 * the joint or occurrence, the browser nodes it added or removed, and the text in host.Messages.
 * Most tests register a handler with host.Answer before calling host.Click, and that handler reads
 * and fills the dialog's controls. The one exception, the data-property test, finds the open
 * dialog itself after the click. Each test builds its own TestHost inside a using block, so no
 * state carries over between tests.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Inventor;
using Xunit;

namespace INMotion2011Project.Tests
{
    /// <summary>
    /// The joint, marker and About commands, each clicked through its button with a node of the
    /// add-in's browser pane selected, and its dialog answered.
    /// </summary>
    public class CommandTests
    {
        [Fact]
        public void SetRotationStoresTheValuesWithARotationNodeAndShowsThemOnReopening()
        {
            using (TestHost host = new TestHost())
            {
                // The joint at index 0 is taken from the host's session.
                ConstraintClass joint = host.Session.ConstraintClassList[0];
                // The handler must be registered before the click, because the click is what opens
                // the dialog. Unit index 1 is chosen for speed and offset, and the amplitude unit
                // is left at 0, so each stored index can be checked.
                host.Answer(dialog =>
                {
                    TestHost.Find<RadioButton>(dialog, "radioButtonOscillation").Checked = true;
                    TestHost.Find<ComboBox>(dialog, "comboBoxSpeedUnit").SelectedIndex = 1;
                    TestHost.Find<ComboBox>(dialog, "comboBoxOffsetUnit").SelectedIndex = 1;
                    // The speed value 30 would be ignored in oscillation mode, but it is still
                    // stored and checked as ConstantValue.
                    TestHost.Fill(dialog, "buttonOK", "textBoxSpeed", "30", "textBoxFrequency", "2", "textBoxAmplitude", "15", "textBoxOffset", "0.5");
                });

                host.Click("SetRotationButton", joint.BrowserNode);

                RotationClass rotation = joint.RotationClass;
                Assert.NotNull(rotation);
                // Tracing the inputs gives the expected order: oscillation true, speed 30 with
                // unit 1, frequency 2, amplitude 15 with unit 0, and offset 0.5 with unit 1.
                Assert.Equal(new object[] { true, 30.0, 1, 2.0, 15.0, 0, 0.5, 1 }, new object[] { rotation.OscillationBool, rotation.ConstantValue, rotation.ConstantUnitIndex, rotation.Frequency, rotation.AmplitudeValue, rotation.AmplitudeUnitIndex, rotation.OffsetValue, rotation.OffsetUnitIndex });
                // Saving the values also adds a child node labelled "Rotation" under the joint's
                // node, and the rotation keeps a reference to that node.
                BrowserNode rotationNode = TestHost.Child(joint.BrowserNode, "Rotation");
                Assert.Same(rotationNode, rotation.BrowserNode);
                Assert.Equal("Rotation", rotationNode.BrowserNodeDefinition.ToolTipText);

                // Reopening must work from both the new Rotation node and the joint node, and both
                // must show the same stored values.
                foreach (BrowserNode node in new[] { rotationNode, joint.BrowserNode })
                {
                    string[] shown = null;
                    host.Answer(dialog =>
                    {
                        // The combo boxes are read by their Text, so the expected strings are unit
                        // names, not indices.
                        shown = new[]
                        {
                            TestHost.Find<RadioButton>(dialog, "radioButtonOscillation").Checked.ToString(),
                            TestHost.Find<TextBox>(dialog, "textBoxSpeed").Text,
                            TestHost.Find<ComboBox>(dialog, "comboBoxSpeedUnit").Text,
                            TestHost.Find<TextBox>(dialog, "textBoxFrequency").Text,
                            TestHost.Find<TextBox>(dialog, "textBoxAmplitude").Text,
                            TestHost.Find<ComboBox>(dialog, "comboBoxAmplitudeUnit").Text,
                            TestHost.Find<TextBox>(dialog, "textBoxOffset").Text,
                            TestHost.Find<ComboBox>(dialog, "comboBoxOffsetUnit").Text,
                        };
                        // Pressing OK re-saves the same values, which is why the checks after the
                        // loop still hold.
                        TestHost.Find<Button>(dialog, "buttonOK").PerformClick();
                    });

                    host.Click("SetRotationButton", node);

                    // Unit index 1 shows as "rad/s" for speed and "rad" for offset, and amplitude
                    // index 0 shows as "deg".
                    Assert.Equal(new[] { "True", "30", "rad/s", "2", "15", "deg", "0.5", "rad" }, shown);
                }
                // Editing a second and third time updates the same rotation object in place. It
                // neither replaces it nor adds another Rotation node.
                Assert.Same(rotation, joint.RotationClass);
                Assert.Single(joint.BrowserNode.BrowserNodes, node => node.BrowserNodeDefinition.Label == "Rotation");
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void SetRotationRefusesAFieldThatIsNotANumberAndStoresNothing()
        {
            using (TestHost host = new TestHost())
            {
                ConstraintClass joint = host.Session.ConstraintClassList[0];
                bool stayedOpen = false;
                host.Answer(dialog =>
                {
                    // Fill presses OK after entering "ten". The dialog must still be open
                    // afterwards, so Cancel is needed to close it.
                    TestHost.Fill(dialog, "buttonOK", "textBoxAmplitude", "ten");
                    stayedOpen = dialog.Visible;
                    TestHost.Find<Button>(dialog, "buttonCancel").PerformClick();
                });

                host.Click("SetRotationButton", joint.BrowserNode);

                Assert.True(stayedOpen);
                // The message must be exactly this one. A second message would make the test fail.
                Assert.Equal(new[] { "Please enter a valid value for Amplitude." }, host.Messages);
                Assert.Null(joint.RotationClass);
                Assert.Empty(joint.BrowserNode.BrowserNodes);
            }
        }

        [Fact]
        public void DeleteMotionOnTheRotationNodeClearsTheRotationAndItsNode()
        {
            using (TestHost host = new TestHost())
            {
                ConstraintClass joint = host.Session.ConstraintClassList[0];
                // Pressing OK on the dialog's default values is enough to create a rotation and
                // its node.
                host.Answer(dialog => TestHost.Find<Button>(dialog, "buttonOK").PerformClick());
                host.Click("SetRotationButton", joint.BrowserNode);

                // DeleteMotion is clicked on the Rotation node, not the joint node.
                host.Click("DeleteMotionButton", joint.RotationClass.BrowserNode);

                Assert.Null(joint.RotationClass);
                Assert.Empty(joint.BrowserNode.BrowserNodes);
                Assert.Empty(host.Messages);
            }
        }

        [Theory]
        [InlineData("AddJointTorqueButton", typeof(TorquePropertyCmdDlg), "Torque")]
        [InlineData("AddJointRotarySpringButton", typeof(RotarySpringCmdDlg), "Rotary Spring")]
        [InlineData("AddJointLinearDamperButton", typeof(LinearDamperCmdDlg), "Linear Damper")]
        public void AddDataPropertyStoresItWithItsNodeAndEditsTheSameOneFromThatNode(string _button, Type _dialogType, string _identifier)
        {
            using (TestHost host = new TestHost())
            {
                ConstraintClass joint = host.Session.ConstraintClassList[0];
                // The property is read by reflection, so "Rotary Spring" maps to
                // RotarySpringPropertyClass. It is wrapped in a lambda so that each call reads the
                // joint's current value.
                Func<DynamicPropertyClass> property = () => (DynamicPropertyClass)typeof(ConstraintClass).GetProperty(_identifier.Replace(" ", "") + "PropertyClass").GetValue(joint);

                host.Click(_button, joint.BrowserNode);
                // No handler is registered for this dialog, so it is looked up among the open
                // forms after the click. It must be the subclass named for this row.
                DynamicPropertyCmdDlg dialog = TestHost.OpenForm<DynamicPropertyCmdDlg>();
                Assert.IsType(_dialogType, dialog);
                TestHost.Find<ComboBox>(dialog, "comboBoxUnit").SelectedIndex = 1;
                TestHost.Fill(dialog, "buttonOK", "textBoxValue", "2.5");

                DynamicPropertyClass stored = property();
                Assert.Equal(2.5, stored.Value);
                Assert.Equal(1, stored.ValueUnitIndex);
                // The child node's label and tooltip are the same identifier string with its space
                // kept, for example "Linear Damper".
                BrowserNode propertyNode = TestHost.Child(joint.BrowserNode, _identifier);
                Assert.Same(propertyNode, stored.BrowserNode);
                Assert.Equal(_identifier, propertyNode.BrowserNodeDefinition.ToolTipText);

                // Clicking the same button on the property's own node opens the dialog with the
                // stored value and unit already filled in.
                host.Click(_button, propertyNode);
                dialog = TestHost.OpenForm<DynamicPropertyCmdDlg>();
                Assert.Equal("2.5", TestHost.Find<TextBox>(dialog, "textBoxValue").Text);
                Assert.Equal(1, TestHost.Find<ComboBox>(dialog, "comboBoxUnit").SelectedIndex);
                TestHost.Fill(dialog, "buttonOK", "textBoxValue", "4");

                // The edit from 2.5 to 4 changes the stored object in place. The joint still has
                // exactly one child node, so no second property node was added.
                Assert.Same(stored, property());
                Assert.Equal(4.0, stored.Value);
                Assert.Single(joint.BrowserNode.BrowserNodes);
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void TraceSettingsKeepsTheMarkersTraceInItsOccurrenceShowsItAgainAndRemovesIt()
        {
            using (TestHost host = new TestHost())
            {
                // This occurrence is the one at index 1. Its marker is found by its browser label
                // in the occurrence's markers folder.
                OccurrenceClass crank = host.Session.OccurrenceClassList[1];
                BrowserNode markerNode = TestHost.Child(crank.MarkersBrowserNode, "Insert:1:MarkerJ");
                host.Answer(dialog =>
                {
                    TestHost.Find<CheckBox>(dialog, "checkBoxTrace").Checked = true;
                    // The colour is read from the button's BackColor, so setting BackColor
                    // directly stands in for choosing a colour.
                    TestHost.Find<Button>(dialog, "buttonColor").BackColor = Color.Blue;
                    TestHost.Find<Button>(dialog, "buttonOK").PerformClick();
                });

                host.Click("TraceSettingsButton", markerNode);

                // The trace is stored in the occurrence that owns the marker and refers to that
                // marker.
                TraceObjectClass trace = Assert.Single(crank.TraceObjectClassList);
                Assert.Same(crank.MarkerClassList.Single(marker => marker.BrowserNode == markerNode), trace.MarkerClass);
                Assert.Equal(Color.Blue, trace.TraceColor);

                bool shownOn = false;
                Color shownColor = Color.Empty;
                host.Answer(dialog =>
                {
                    CheckBox checkBox = TestHost.Find<CheckBox>(dialog, "checkBoxTrace");
                    shownOn = checkBox.Checked;
                    shownColor = TestHost.Find<Button>(dialog, "buttonColor").BackColor;
                    // Reopening shows the stored check and colour. Unchecking the box and pressing
                    // OK removes the trace entirely.
                    checkBox.Checked = false;
                    TestHost.Find<Button>(dialog, "buttonOK").PerformClick();
                });

                host.Click("TraceSettingsButton", markerNode);

                Assert.True(shownOn);
                Assert.Equal(Color.Blue, shownColor);
                Assert.Empty(crank.TraceObjectClassList);
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void AboutShowsTheNameAndTheVersion()
        {
            using (TestHost host = new TestHost())
            {
                Form about = null;
                string[] shown = null;
                host.Answer(dialog =>
                {
                    about = dialog;
                    shown = new[] { TestHost.Find<Label>(dialog, "labelName").Text, TestHost.Find<Label>(dialog, "labelVersion").Text };
                    TestHost.Find<Button>(dialog, "buttonOK").PerformClick();
                });

                host.Click("ShowAboutINMotionButton");

                Assert.IsType<AboutINMotionCmdDlg>(about);
                // The expected version label is built from the same GetINMotionVersion call, so it
                // stays correct whatever version is returned.
                Assert.Equal(new[] { "IN-Motion", "Version " + InventorButton.GetINMotionVersion() }, shown);
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void DeletePlotRemovesTheSelectedMarkersPlotsAndLeavesAnotherMarkers()
        {
            using (TestHost host = new TestHost())
            {
                OccurrenceClass crank = host.Session.OccurrenceClassList[1];
                MarkerClass origin = crank.MarkerClassList[0];
                MarkerClass jointMarker = crank.MarkerClassList[1];
                // There are three plots: two on the joint marker, with the origin marker's plot
                // between them.
                GraphPlotDetailsClass kept = new GraphPlotDetailsClass(origin);
                crank.AddGraphPlotDetailsClass(new GraphPlotDetailsClass(jointMarker));
                crank.AddGraphPlotDetailsClass(kept);
                crank.AddGraphPlotDetailsClass(new GraphPlotDetailsClass(jointMarker));

                host.Click("DeletePlotButton", jointMarker.BrowserNode);

                // Both joint-marker plots are removed, not only the first one, and the origin
                // marker's plot remains as the only entry.
                Assert.Equal(new[] { kept }, crank.GraphPlotDetailsClassList);
                Assert.Empty(host.Messages);
            }
        }
    }
}
