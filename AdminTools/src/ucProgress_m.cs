/*
 * Compact progress display that reports overall and per-device percentages as text only, with no
 * progress bars. It uses the same call order as ucProgress: SetProgress first, then AddToProgress
 * and AddToProgressMaxValue, while the Stop button sets StopFl. Its counters are static fields of
 * this class, so all its instances share them, and they are kept apart from those of ucProgress.
 */
using System;
using System.Windows.Forms;
namespace AdminTools
{
    public partial class ucProgress_m : UserControl
    {
        private static double AllProgressMax;
        private static double AllProgressValue;
        private static double DevProgressMax;
        private static double DevProgressValue;
        /// <summary>
        /// Volatile, so another thread that reads it sees the value set by btnStop_Click.
        /// </summary>
        public volatile bool StopFl=false;
        /// <summary>
        /// Extra device maximum added since the last new device; AddToProgress removes it again
        /// when NewDevice is true.
        /// </summary>
        private static double DevProgressMaxAddValue;
        public ucProgress_m()
        {
            this.InitializeComponent();
        }
        public void SetProgress(double CurrAllProgress,double CurrDevProgress, double MaxAllProgress, double MaxDevProgress)
        {
            this.btnStop.Text = cConst.STOP_CAP;
            ucProgress_m.AllProgressMax = MaxAllProgress;
            ucProgress_m.AllProgressValue = CurrAllProgress;
            ucProgress_m.DevProgressMax = MaxDevProgress;
            ucProgress_m.DevProgressValue = CurrDevProgress;
            this.StopFl = false;
        }
        public void AddToProgress(double Count, bool NewDevice)
        {
            string b = "";
            ucProgress_m.AllProgressValue += Count;
            // The byte cast truncates the percentage, so 45 of 60 gives 75%; the result is not
            // clamped.
            this.lbAllProgress.Text = cConst.PROGRESS_ALL_CAP +
                                      @" " + 
                                      (byte)(ucProgress_m.AllProgressValue / ucProgress_m.AllProgressMax * 100) + "%";
            b = cMain.DeviceDesc.ObjectName + @"\" + cMain.DeviceDesc.DeviceName + ": ";
            if (NewDevice == true)
            {
                // Example: a device max of 50 plus 10 from AddToProgressMaxValue is 60; a new
                // device restores 50 and restarts its count at zero.
                ucProgress_m.DevProgressMax = ucProgress_m.DevProgressMax - ucProgress_m.DevProgressMaxAddValue;
                ucProgress_m.DevProgressMaxAddValue = 0;
                ucProgress_m.DevProgressValue = 0;
            }
            ucProgress_m.DevProgressValue += Count;
            this.lbDevProgress.Text = b +
                                      ((byte)(ucProgress_m.DevProgressValue / 
                                      ucProgress_m.DevProgressMax * 100)).ToString() + "%";
            if (!cMain.TaskExecute)
            {
                // Any positive RequestType selects REQUEST_DESC[RequestType-1], and the label is
                // rewritten on every call.
                if (cMain.RequestType > 0)
                {
                    this.lbAction.Text = cConst.REQUEST_DESC[cMain.RequestType - 1];
                }
                else
                {
                    this.lbAction.Text = cConst.USER_CANCEL_DESC;
                }
            }
            else
            {
                if (cMain.RequestType > 0)
                {
                   this.lbAction.Text = cMain.TaskActionCaption + cConst.REQUEST_DESC[cMain.RequestType - 1];
                }
                else
                {
                    this.lbAction.Text = cConst.USER_CANCEL_DESC;
                }
            }
        }
        public void AddToProgressMaxValue(double Count)
        {
            ucProgress_m.AllProgressMax += Count;
            ucProgress_m.DevProgressMax += Count;
            ucProgress_m.DevProgressMaxAddValue += Count;
            // A count of 0 only redraws the texts against the enlarged maxima.
            this.AddToProgress(0, false);
        }
        /// <summary>
        /// Нажатие кнопки остановить
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only the request type and StopFl change here; with RequestType at 0, the next
            // AddToProgress shows the cancel text.
            cMain.RequestType = 0;
            this.StopFl = true;
        }
    }
}
