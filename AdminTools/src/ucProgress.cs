/*
 * Shows exchange progress as two percentages, one for the whole run and one for the current
 * device, each as a label and a progress bar. Call SetProgress first to set the counters and
 * maxima. AddToProgress then advances both counters and redraws, and AddToProgressMaxValue
 * enlarges the maxima during a run. The Stop button raises flags that other code reads. The
 * counters and maxima are static, so every instance of this control shares one set.
 */
using System;
using System.Windows.Forms;
namespace AdminTools
{
    public partial class ucProgress : UserControl
    {
        private static double AllProgressMax;
        private static double AllProgressValue;
        private static double DevProgressMax;
        private static double DevProgressValue;
        /// <summary>
        /// Volatile, so a read on another thread sees the value written by btnStop_Click;
        /// SetProgress clears it again.
        /// </summary>
        public volatile bool StopFl=false;
        /// <summary>
        /// Sum of the amounts added to the device maximum by AddToProgressMaxValue since the last
        /// new device; AddToProgress subtracts it when NewDevice is true.
        /// </summary>
        private static double DevProgressMaxAddValue;
        /// <summary>
        /// Caption last set by SetActionCaption; outside a task, while it equals lbAction's text,
        /// AddToProgress leaves the label unchanged.
        /// </summary>
        private string ActionCaption="";
        public ucProgress()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Must run before AddToProgress so the maxima are set; it also reloads the caption texts
        /// and clears the stop state.
        /// </summary>
        public void SetProgress(double CurrAllProgress,double CurrDevProgress, double MaxAllProgress, double MaxDevProgress)
        {
            this.lbCaption.Text = cConst.EXCHANGE_PROCESS_CAP;
            this.btnStop.Text = cConst.STOP_CAP;
            ucProgress.AllProgressMax = MaxAllProgress;
            ucProgress.AllProgressValue = CurrAllProgress;
            ucProgress.DevProgressMax = MaxDevProgress;
            ucProgress.DevProgressValue = CurrDevProgress;
            this.StopFl = false;
            ActionCaption = "";
        }
        public void AddToProgress(double Count, bool NewDevice)
        {
            string b = "";
            int e = 0;
            int s = 0;

            ucProgress.AllProgressValue += Count;
            // The byte cast truncates the percentage: a value of 30 against a max of 120 gives 25,
            // and 10 against 30 gives 33.
            e = (byte)(ucProgress.AllProgressValue / ucProgress.AllProgressMax * 100);
            b = cMain.DeviceDesc.ObjectName + @"\" + cMain.DeviceDesc.DeviceName + ": ";
            if (NewDevice == true)
            {
                // Example: a device max of 100 raised by 20 becomes 120; a new device brings it
                // back to 100 and restarts the device count at zero.
                ucProgress.DevProgressMax = ucProgress.DevProgressMax - ucProgress.DevProgressMaxAddValue;
                ucProgress.DevProgressMaxAddValue = 0;
                ucProgress.DevProgressValue = 0;
            }
            ucProgress.DevProgressValue += Count;
            s = (byte)(ucProgress.DevProgressValue / ucProgress.DevProgressMax * 100);
            if (!cMain.TaskExecute)
            {
                if (ActionCaption != this.lbAction.Text)
                {
                    // A RequestType from 1 to 27 selects REQUEST_DESC[RequestType-1]; 0, as set by
                    // Stop, or any other value shows the cancel text.
                    if (cMain.RequestType > 0 && cMain.RequestType < 28)
                    {
                        this.lbAction.Text = cConst.REQUEST_DESC[cMain.RequestType - 1];
                    }
                    else
                    {
                        this.lbAction.Text = cConst.USER_CANCEL_DESC;
                    }
                }
            }
            else
            {
                if (cMain.RequestType > 0 && cMain.RequestType < 28)
                {
                    this.lbAction.Text = cMain.TaskActionCaption + cConst.REQUEST_DESC[cMain.RequestType - 1];
                }
                else
                {
                    this.lbAction.Text = cConst.USER_CANCEL_DESC;
                }
            }
            // Only the upper bound is clamped, so that Value stays within each bar's Maximum.
            if (e > this.pbAll.Maximum)
                e = this.pbAll.Maximum;
            if (s > this.pbDevice.Maximum)
                s = this.pbDevice.Maximum;
            this.lbAllProgress.Text = cConst.PROGRESS_ALL_CAP + @" " + e.ToString() + "%";
            this.lbDevProgress.Text = b + s.ToString() + "%";
            this.pbAll.Value = e;
            this.pbDevice.Value = s;
        }
        public void AddToProgressMaxValue(double Count)
        {
            ucProgress.AllProgressMax += Count;
            ucProgress.DevProgressMax += Count;
            ucProgress.DevProgressMaxAddValue += Count;
            // A count of 0 redraws against the new maxima without advancing, so the shown
            // percentages can drop.
            this.AddToProgress(0, false);
        }
        /// <summary>
        /// Нажатие кнопки остановить
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // RequestType 0 makes the next AddToProgress show the cancel text, and clearing
            // ActionCaption lets that call replace the label.
            cMain.RequestType = 0;
            cMain.ConfigManagerAbort = true;
            ActionCaption = "";
            StopFl = true;
        }
        /// <summary>
        /// Установить текст действия
        /// </summary>
        public void SetActionCaption(string cap="")
        {
            this.ActionCaption = cap;
            this.lbAction.Text = cap;
        }
    }
}
