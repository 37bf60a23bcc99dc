using Microsoft.VisualBasic;
using System.Windows.Forms;
using INMotion2011Project;

    /// <summary>
    /// Trial and activation gate that runs before the add-in; it returns true only when use is
    /// allowed.
    /// </summary>
    public class dreamKey
    {
        /// <summary>
        /// The DreamKey library is always unloaded before returning, whichever branch runs.
        /// </summary>
        public static bool runDreamKey()
        {
            // Trial runs 30 starts from 1
            short maxRuns = 31;

            // Trial days 30 starts from 1
            short maxDays = 29;

            //Variables to check if the DreamKey dll is loaded, if its activated and to count down trial runs
            short loadDLL = 0;
            short runCount = 0;
            short daysLeft = 0;

            //Dialog result, this result can be one of the following: Yes, No, OK, Cancel, Retry
            DialogResult result = default(DialogResult);

            //Whether the user should be prompted for an activation code
            bool done = true;

            //Url where user can retieve purchase codes
            string purchase_url = "www.veldatix.com";

            //Start value for prompting routine, If >1 then user has been prompted and did not cancel prompt
            short Prompted = -100;

            bool bAllowedToRun = false;

            // Starts as OK so that the retry loop exit test does not see a stale Cancel.
            result = DialogResult.OK;

            //Load the DreamKey dll
            DkBuild DkLib = new DkBuild();
            loadDLL = DkLib.loadDreamKey();

            // A non-positive load result means the library is unavailable, and use is refused.
            if (loadDLL > 0)
            {
                //DK Library loaded!

                //Check if Dreamkey is Activated
                bool check;
                check = DkLib.CheckDreamKey();

                // An activated key skips every trial check and prompt.
                if (check)
                {
                    //Software is activated, allow user to proceed.
                    bAllowedToRun = true;
                }
                else
                {
                    //Check trial runs and days left

                    //For trial runs, use DkLib.CheckTrialsLeft([number of max trial runs passed in function])
                    runCount = DkLib.CheckTrialsLeft(maxRuns);

                    //For trial days, use DkLib.CheckTimeLeft([d = days, h=hours, m=minutes, s=seconds],[number of days to trial passed in function])
                    daysLeft = DkLib.CheckTimeLeft("d", maxDays);


                    //if has trail days left, ask if the user wants to activate the software now(can do this any time), or
                    //conitune using the remaining trial
                    if ((daysLeft > 0) && (runCount > 0))
                    {
                        // While trial runs and days remain, use is allowed whatever the dialog
                        // returns; answering No only skips the activation prompt.
                        bAllowedToRun = true;
                        result = new VeldatixActivationCmdDlg(runCount, daysLeft, false) { ShowInTaskbar = false }.ShowDialog();
                        if (result == DialogResult.No)
                        {
                            done = false;
                        }
                    }
                    //else if user has run out of run count or days left, ask to activate now(prompt) or exit software
                    else if ((maxDays > 0) && (maxRuns > 0))
                    {
                        result = new VeldatixActivationCmdDlg(runCount, daysLeft, true) { ShowInTaskbar = false }.ShowDialog();
                        if (result == DialogResult.Cancel)
                        {
                            bAllowedToRun = false;
                            done = false;
                        }
                    }
                    // else if user has not selected exit software, then prompt user to enter code!


                    if (done)
                    {
                        //store result from DkLib.PromptDreamKey([web address where purchase codes can be retrieved])
                        do
                        {
                            // A positive value means a code was entered, zero means the user
                            // cancelled, and a negative value means an error.
                            Prompted = DkLib.PromptDreamKey(purchase_url);

                            //if not cancelled, recheck dream key usability
                            if (Prompted > 0)
                            {
                                bAllowedToRun = DkLib.CheckDreamKey();

                                // Allowed becomes true only if the key checks as activated after
                                // the code is entered, so a wrong code during the trial also sets
                                // it to false.
                                if (bAllowedToRun)
                                {
                                    //activation successful
                                    MessageBox.Show("Congratulations, the activation was successful, you may now use this software whenever you wish.", "Activation Successful", MessageBoxButtons.OK);
                                }
                                else
                                {
                                    //invalid code entered. ask the user if they would like to retry
                                    result = MessageBox.Show("Sorry, The Activation Code was incorrect, click 'Retry' to try again or 'Cancel' to abort.", "Activation Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                                }
                            }
                            else if (Prompted == 0)
                            {
                                //not activated, user cancelled
                                result = DialogResult.Cancel;
                                // Cancelling sets result to Cancel, which ends the loop.
                                MessageBox.Show("The software has not been activated. Next time you run this software follow the simple steps to activate it.", "Activation Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                //some error has occured..
                                result = MessageBox.Show("Sorry, an error occurred while activating your software. Click 'Retry' to try again, if the problem persists restart your computer. Please notify us of this error, we apologise for any inconvenience.", "Activation Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                            }
                        } while (!((bAllowedToRun == true) || (result == DialogResult.Cancel)));

                    }

                }

            }
            else
            {
                //DK not loaded.
                MessageBox.Show("Sorry, a problem occurred while attempting to activate this software. Please check that the DreamKey slss.dll is provided and is the correct version, we apologise for any inconvenience caused.", "Activation DLL Problem!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            DkLib.unloadDreamKey();

            return bAllowedToRun;
        }
    }
