/*
 * Drives the motion add-in through its ribbon commands and deck dialogs on the example assembly,
 * then checks the session state those commands leave behind. Each test builds a TestHost, whose
 * timer closes message boxes and records their text, so the tests read host.Messages rather than
 * watching dialogs. Simulate runs the simulation deck with given settings. MoveCrank and CrankZ
 * write and read the Z translation of occurrence 1, which the first test shows is Crank:1, so that
 * each run starts from an input state that can be recognised later by Z alone.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Inventor;
using INMotion2011;
using Xunit;

namespace INMotion2011Project.Tests
{
    /// <summary>
    /// The simulation deck and its run, the playback deck, and the previous input state, each
    /// through its button on the example's crank and slider.
    /// </summary>
    public class SimulationTests
    {
        /// <summary>
        /// Start is 0 and the frame interval is 0.1, so the end time alone sets the frame count.
        /// The deck is closed before it is returned.
        /// </summary>
        private static Form Simulate(TestHost _host, string _timeEnd)
        {
            _host.Click("ShowSimulationDeckButton");
            ShowSimulationAndPlaybackDeckCmdDlg deck = TestHost.OpenForm<ShowSimulationAndPlaybackDeckCmdDlg>();
            TestHost.Fill(deck, "buttonSimulate", "textBoxTimeStart", "0", "textBoxTimeEnd", _timeEnd, "textBoxFrameInterval", "0.1");
            deck.Close();
            return deck;
        }

        /// <summary>
        /// Replaces the crank's whole transformation with a translation along Z, so its position is
        /// fully set by _z.
        /// </summary>
        private static void MoveCrank(TestHost _host, double _z)
        {
            Matrix position = _host.Geometry.CreateMatrix();
            position.SetTranslation(_host.Geometry.CreateVector(0, 0, _z), false);
            _host.Session.OccurrenceClassList[1].Occurrence.Transformation = position;
        }

        private static double CrankZ(TestHost _host)
        {
            return _host.Session.OccurrenceClassList[1].Occurrence.Transformation.Translation.Z;
        }

        [Fact]
        public void TheDeckRunsTheModelOfEveryOccurrenceAndJointWithItsMotionsAndPropertiesAndOpensAgainOnceClosed()
        {
            using (TestHost host = new TestHost())
            {
                MotionSessionClass session = host.Session;
                ConstraintClass insert = session.ConstraintClassList[0];
                // The constant value 2 must come out as the rotation expression "2*time +0", and
                // the torque 3 as TorquezOnI "3", both checked below.
                insert.RotationClass = new RotationClass(insert) { ConstantValue = 2, ConstantUnitIndex = 1 };
                insert.TorquePropertyClass = new TorquePropertyClass(insert) { Value = 3 };

                // Clicking twice checks that a second click opens no second deck, because Single
                // on the next line fails if two decks are open.
                host.Click("ShowSimulationAndPlaybackDeckButton");
                host.Click("ShowSimulationAndPlaybackDeckButton");
                Form deck = System.Windows.Forms.Application.OpenForms.OfType<ShowSimulationAndPlaybackDeckCmdDlg>().Single();
                TestHost.Fill(deck, "buttonSimulate", "textBoxTimeStart", "0", "textBoxTimeEnd", "0.5", "textBoxFrameInterval", "0.1");

                // Start 0, end 0.5 and step 0.1 give the six frames 0, 0.1, 0.2, 0.3, 0.4 and 0.5.
                Assert.Equal("6 frames", TestHost.Find<Label>(deck, "labelStatus").Text);
                Assert.Equal(0.5, session.SimulationSettingsClass.TimeEnd);
                // Times are rounded to nine places because frame times computed in floating point
                // can differ from these decimals in the last bits.
                Assert.Equal(new[] { 0, 0.1, 0.2, 0.3, 0.4, 0.5 }, session.SimulationFrameClassList.Select(frame => System.Math.Round(frame.PresentTime, 9)));
                Assert.All(session.SimulationFrameClassList, frame => Assert.Equal(new[] { 0, 1, 2 }, frame.SimulationOccurrenceClassList.Select(occurrence => occurrence.OccurrenceIndex)));
                Assert.Equal(new[] { "Base:1", "Crank:1", "Slider:1" }, session.OccurrenceClassList.Select(occurrence => occurrence.CADSMPart.Name));
                CSMRevoluteJoint revolute = (CSMRevoluteJoint)insert.CADSMJointObject;
                Assert.Equal("Assembly/Insert:1:MarkerI", revolute.MarkerI);
                Assert.Equal("Assembly/Crank:1/Insert:1:MarkerJ", revolute.MarkerJ);
                Assert.Equal("2*time +0", insert.CSMRotationalMotion.Rotation);
                Assert.Equal("3", insert.TorquePropertyClass.ForceTorqueGeneral.TorquezOnI);
                Assert.IsType<CSMPlanarJoint>(session.ConstraintClassList[1].CADSMJointObject);

                // Closing the deck must clear SimulatorDeckIsShown, and the next click must open
                // exactly one new deck.
                deck.Close();
                Assert.False(session.SimulatorDeckIsShown);
                host.Click("ShowSimulationAndPlaybackDeckButton");
                Assert.True(session.SimulatorDeckIsShown);
                Assert.Single(System.Windows.Forms.Application.OpenForms.OfType<ShowSimulationAndPlaybackDeckCmdDlg>());
            }
        }

        /// <summary>
        /// Each row breaks one setting: a start that is not a number, a zero interval, a negative
        /// tolerance, and an end before the start. The deck must show the row's message, build no
        /// frames and no engine, and keep TimeEnd at 1.0.
        /// </summary>
        [Theory]
        [InlineData("x", "1", "0.1", "1e-6", "Please enter a valid number for Time Start.")]
        [InlineData("0", "1", "0", "1e-6", "Frame Interval must be a positive number.")]
        [InlineData("0", "1", "0.1", "-1", "Error Tolerance must be a positive number.")]
        [InlineData("1", "0.5", "0.1", "1e-6", "Time End must be greater than Time Start.")]
        public void TheDeckRefusesBadSettingsAndRunsNothing(string _timeStart, string _timeEnd, string _frameInterval, string _errorTolerance, string _message)
        {
            using (TestHost host = new TestHost())
            {
                host.Click("ShowSimulationDeckButton");
                Form deck = TestHost.OpenForm<ShowSimulationAndPlaybackDeckCmdDlg>();
                TestHost.Fill(deck, "buttonSimulate", "textBoxTimeStart", _timeStart, "textBoxTimeEnd", _timeEnd, "textBoxFrameInterval", _frameInterval, "textBoxErrorTolerance", _errorTolerance);

                // Single also shows that validation stops at the first bad field, because only one
                // message box appears.
                Assert.Equal(_message, host.Messages.Single());
                Assert.Empty(host.Session.SimulationFrameClassList);
                Assert.Null(host.Session.CADSMClass);
                Assert.Equal(1.0, host.Session.SimulationSettingsClass.TimeEnd);
            }
        }

        [Fact]
        public void PlaybackWarnsWithoutFramesAndWithFramesStepsThemOntoTheAssembly()
        {
            using (TestHost host = new TestHost())
            {
                // With no frames, the playback command only shows the warning and opens no deck.
                host.Click("ShowPlaybackDeckButton");
                Assert.Equal("No Simulation Data. Please Use Simulator", host.Messages.Single());
                Assert.Null(TestHost.OpenForm<PlaybackDeckCmdDlg>());

                MoveCrank(host, 3);
                Simulate(host, "0.5");
                MoveCrank(host, 7);
                // The update count is taken before playback so that the last assertion can show
                // that playback redrew the view.
                int updates = host.Application.ActiveView.UpdateCount;
                host.Click("ShowPlaybackDeckButton");

                Assert.NotNull(TestHost.OpenForm<PlaybackDeckCmdDlg>());
                Stopwatch stopwatch = Stopwatch.StartNew();
                // Playback moves the crank over time rather than at once. The loop polls every 50
                // ms for up to ten seconds, and the assertion after it reports the actual Z if the
                // crank never arrives at 3.
                while (CrankZ(host) != 3 && stopwatch.ElapsedMilliseconds < 10000)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(3, CrankZ(host), 9);
                Assert.True(host.Application.ActiveView.UpdateCount > updates);
            }
        }

        /// <summary>
        /// Two runs from crank Z 2 and Z 5 leave two input states, with index 1 current. The first
        /// Previous click restores state 0, with the crank back at 2 and no message. The second
        /// click stays at 0 and shows a message box.
        /// </summary>
        [Fact]
        public void PreviousConfigurationGoesBackToTheFirstInputStateAndThenSaysSo()
        {
            using (TestHost host = new TestHost())
            {
                MoveCrank(host, 2);
                Simulate(host, "0.2");
                MoveCrank(host, 5);
                Simulate(host, "0.2");
                Assert.Equal(1, host.Session.InputAssemblyConfigurationIndex);

                host.Click("PreviousConfigurationButton");
                Assert.Equal(0, host.Session.InputAssemblyConfigurationIndex);
                Assert.Equal(2, CrankZ(host), 9);
                Assert.Empty(host.Messages);

                host.Click("PreviousConfigurationButton");
                // The expected text keeps its two trailing spaces because the message is compared
                // exactly.
                Assert.Equal("You are at the First Motion Input State  ", host.Messages.Single());
                Assert.Equal(0, host.Session.InputAssemblyConfigurationIndex);
            }
        }
    }
}
