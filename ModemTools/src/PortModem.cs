/*
 * Static wrappers that route serial-port actions for the modem through Com helpers, each passing
 * the same fMain.rfMain.SerialPortModem port.
 */
using System.IO.Ports;

namespace ModemTools
{
    public class PortModem
    {        
        //-----------------------------------------------        
        //внешние функции модема
        public static void SetPortSettings()
        {
            // Port settings come from fMain.Settings.ComSettings, which WriteData also passes, so
            // settings and writes share one configuration.
            Com.SetPortSettings(fMain.rfMain.SerialPortModem, fMain.Settings.ComSettings);
        }
        public static void OpenPort()
        {
            Com.OpenPort(fMain.rfMain.SerialPortModem);
        }
        public static void ClosePort()
        {
            Com.ClosePort(fMain.rfMain.SerialPortModem);
        }
        public static void ClosePortTry()
        {
            Com.ClosePortTry(fMain.rfMain.SerialPortModem);
        }        
        /// <summary>
        /// The data string goes to Com.WriteData with the same ComSettings used to configure the
        /// port.
        /// </summary>
        public static void WriteData(string data)
        {
            Com.WriteData(fMain.rfMain.SerialPortModem, data, fMain.Settings.ComSettings);
        }
    }
}
