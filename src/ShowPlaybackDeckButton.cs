/*
 * Replays stored simulation frames on the assembly. Execute opens the playback dialog and starts a
 * repeating timer. Each tick calls DisplayCurrentFrame for the next frame index, which writes
 * every displayed occurrence's stored transform into its component and then refreshes the view.
 * The frame counter, the timer and the geometry object are shared between execute and the ticks,
 * so execute must set all of them before the timer starts.
 */
using System;
using System.Windows.Forms;
using Inventor;
using System.Drawing;
using System.Timers;

namespace INMotion2011Project
{
    public class ShowPlaybackDeckButton : InventorButton
    {
        private PlaybackDeckCmdDlg m_cmdDlg;
        /// <summary>
        /// Repeating timer (AutoReset defaults to true); since no SynchronizingObject is set, its
        /// Elapsed events are raised on thread-pool threads.
        /// </summary>
        private System.Timers.Timer m_playbackTimer;
        /// <summary>
        /// Index of the next frame to display; it runs from 0 up to the frame count, and the tick
        /// that finds it equal to the count stops the timer.
        /// </summary>
        private int m_currentFrameNo;
        /// <summary>
        /// TransientGeometry object used to create the matrix that carries each frame's transform.
        /// </summary>
        private TransientGeometry m_OTG;

        #region Constructors

        public ShowPlaybackDeckButton(string displayName,
                                string internalName,
                                CommandTypesEnum commandType,
                                string clientId,
                                string description,
                                string tooltip,
                                Icon standardIcon,
                                Icon largeIcon,
                                ButtonDisplayEnum buttonDisplayType)

            : base(  displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType) 

        {
        } // public ShowPlaybackDeckButton(...)



        /// <summary>
        /// Same as the icon overload but takes bitmaps; all three constructors only forward to
        /// InventorButton.
        /// </summary>
        public ShowPlaybackDeckButton(string displayName,                
                              string internalName,
                              CommandTypesEnum commandType,
                              string clientId,
                              string description,
                              string tooltip,
                              Bitmap standardIcon,
                              Bitmap largeIcon,
                              ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        } // public ShowPlaybackDeckButton(...)




        public ShowPlaybackDeckButton(string displayName,
                                      string internalName,
                                      CommandTypesEnum commandType,
                                      string clientId,
                                      string description,
                                      string tooltip,
                                      ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
                
        {
        } // public ShowPlaybackDeckButton(...)

      #endregion

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {

                m_motionSessionClass = GetMotionSessionClass();

                // With no frames, only a warning appears; no dialog or timer is started.
                if (m_motionSessionClass.SimulationFrameClassList.Count > 0 )
                {
                    m_cmdDlg = new PlaybackDeckCmdDlg();
                    ShowCommandDialog(m_cmdDlg);

                    // The timer steps the frames onto the assembly at the frame interval, from the
                    // first frame.
                    m_OTG = m_inventorApplication.TransientGeometry;
                    m_currentFrameNo = 0;
                    // A timer left from an earlier execute is disposed, which stops it, before the
                    // counter is reset for the new run.
                    if (m_playbackTimer != null)
                    {
                        m_playbackTimer.Dispose();
                    }
                    // FrameInterval is multiplied by 1000 because the Timer interval is in
                    // milliseconds, so 0.04 gives a 40 ms tick; an interval of zero or less makes
                    // the constructor throw, and the catch below reports it.
                    m_playbackTimer = new System.Timers.Timer(m_motionSessionClass.SimulationSettingsClass.FrameInterval * 1000);
                    m_playbackTimer.Elapsed += PlaybackTimer_Elapsed;
                    m_playbackTimer.Start();
                }
                else
                {
                    MessageBox.Show("No Simulation Data. Please Use Simulator", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                
            }
            catch (Exception ef)
            {
                System.Windows.Forms.MessageBox.Show(ef.ToString());
            }

        }

        void PlaybackTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Ticks display frames 0 to Count-1, one per interval, and the tick after the last
            // frame only stops the timer; for example, 3 frames take 4 ticks.
            if (m_currentFrameNo < m_motionSessionClass.SimulationFrameClassList.Count)
            {
                DisplayCurrentFrame(m_currentFrameNo);
                m_currentFrameNo++;
            }
            else
            {
                m_playbackTimer.Stop();                
            }
        }

        /// <summary>
        /// Creates one matrix and reuses it for every occurrence of the frame; the view is updated
        /// once, after all occurrences have been moved.
        /// </summary>
        private void DisplayCurrentFrame(int currentFrameNo)
        {
            int n = m_motionSessionClass.OccurrenceClassList.Count;
            OccurrenceClass occurrenceClass;
            SimulationFrameClass simulationFrameClass = m_motionSessionClass.SimulationFrameClassList[currentFrameNo];
            double[] occPositionArray;
            ComponentOccurrence componentOccurrence;
            Matrix matrix = m_OTG.CreateMatrix();

            //iterate through all the occurrences and set their positions for this frame
            for (short i = 0; i < n; i++)
            {
                // An occurrence that is both grounded and at level 0 keeps its position. Any other
                // occurrence, grounded or not, is moved only if it has no parent occurrence, using
                // entry i of the frame for occurrence i.
                occurrenceClass = m_motionSessionClass.OccurrenceClassList[i];
                //do not display the grounded components
                if (!((occurrenceClass.Grounded) && (occurrenceClass.Level == 0)))
                {
                    componentOccurrence = occurrenceClass.Occurrence;
                    //get the occurrence position array from the SimulationFrameClass, SimulationOccurrenceClassList
                    //use the occurrence index to get the position array of the occurrence. 
                    //the occ index and the Simulation occurrence class list should be identical.
                    //when the simulation frame was created, this was the way it was done
                    //so it should be reliable. 
                    occPositionArray = simulationFrameClass.SimulationOccurrenceClassList[i].PositionTransformArray;

                    //only go ahead with the display if the occurrence is the master occurrence, 
                    //ie; no parent occurrence
                    if (componentOccurrence.ParentOccurrence == null)
                    {
                        // PutMatrixData loads the stored transform array. Only the translation
                        // column (cells 1,4 to 3,4) is then scaled by 100, so a stored x of 0.25
                        // becomes 25; the rotation part is kept as stored.
                        matrix.PutMatrixData(ref occPositionArray);

                        double x = matrix.Translation.X, y = matrix.Translation.Y, z = matrix.Translation.Z;

                        x = x * 100;
                        y = y * 100;
                        z = z * 100;

                        matrix.set_Cell(1, 4, x);
                        matrix.set_Cell(2, 4, y);
                        matrix.set_Cell(3, 4, z);

                        componentOccurrence.Transformation = matrix;
                    }
                }
            }   


            m_inventorApplication.ActiveView.Update();
        }
    } // class ShowPlaybackDeckButton
} // namespace INMotion2011Project
