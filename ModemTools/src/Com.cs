/*
 * Prepares and drives a System.IO.Ports serial port from a COM_Settings value. A caller can fill
 * the settings with defaults or check their ranges, then copy them onto a SerialPort with
 * SetPortSettings, open it, write to it and close it. WriteData reads the flow-control setting
 * again so it can wait for CTS before sending.
 */
using System;
using System.IO.Ports;

using DraraRia;

namespace ModemTools
{
    public class Com
    {
        //Bit rates of COM supported      
        public static uint[] BaudRates = { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        //Set Play port default settings
        public static void SetPortDefSettings(ref COM_Settings set)
        {
            set.m_COMNumber = 1;
            set.m_BaudRate = 115200;
            set.m_ByteSize = Convert.ToByte(DATA_BITS.EIGHT);
            set.m_Parity = (byte)PARITY.NOPARITY;
            set.m_StopBits = Convert.ToByte(STOP_BITS.ONESTOPBIT);
            set.m_FlowControl = (byte)HAND_SHAKE.NO_HAND_SHAKE;
        }

        //Check Play serial port settings
        public static bool CheckPortSettings(ref COM_Settings set)
        {
            // Accepts the settings only if every field is in range. The port number must be 1 to
            // 255, the baud rate must be in BaudRates, and parity must be 0 to 2. The byte size
            // must lie between the SEVEN and EIGHT data-bit values, stop bits must be ONESTOPBIT
            // or TWOSTOPBITS, and flow control must be 0 or 1.
            if ((set.m_COMNumber >= 1) && (set.m_COMNumber <= 255) &&
                (CheckBaudRate(set.m_BaudRate) == true) &&
                (CheckParity(set.m_Parity) == true) &&
                (set.m_ByteSize >= Convert.ToByte(DATA_BITS.SEVEN) &&
                 set.m_ByteSize <= Convert.ToByte(DATA_BITS.EIGHT)) &&
                 ((set.m_StopBits == Convert.ToByte(STOP_BITS.ONESTOPBIT)) ||
                  (set.m_StopBits == Convert.ToByte(STOP_BITS.TWOSTOPBITS))) &&
                  ((set.m_FlowControl >= 0) && (set.m_FlowControl <= 1)))
            {
                return true;
            };
            return false;
        }

        //Check baud rate value
        private static bool CheckBaudRate(uint Rate)
        {
            for (byte i = 0; i < BaudRates.Length; i++)
            {
                if (Rate == BaudRates[i])
                {
                    return true; 
                }
            }
            return false;
        }

        //Check parity value
        private static bool CheckParity(byte parity) 
        {
            if ((parity == 0) || (parity == 1) || (parity == 2))
            {
                return true;
            }
            return false;
        }

        //Set Play serial port settings
        public static void SetPortSettings(SerialPort sp, COM_Settings set)
        {
            sp.PortName = "COM"; //если случайно будут сбиты настройки - нас не запутаешь настоящим названием порта
            // Builds the name from the number, so m_COMNumber 3 gives "COM3".
            sp.PortName += set.m_COMNumber.ToString();

            sp.BaudRate = (int)set.m_BaudRate;
            sp.DataBits = (int)set.m_ByteSize;
            // Mono's SerialPort does not implement DiscardNull and throws; false is its default.
            try
            {
                sp.DiscardNull = false;
            }
            catch (NotImplementedException)
            {
            }
            sp.DtrEnable = true;

            // A parity value that no case matches leaves sp.Parity as it was. The stop-bits switch
            // below behaves the same way.
            switch (set.m_Parity)
            {
                case (byte)PARITY.NOPARITY:
                    { sp.Parity = System.IO.Ports.Parity.None; break; }
                case (byte)PARITY.EVENPARITY:
                    { sp.Parity = System.IO.Ports.Parity.Even; break; }
                case (byte)PARITY.ODDPARITY:
                    { sp.Parity = System.IO.Ports.Parity.Odd; break; }
            }

            switch (set.m_StopBits)
            {
                case (byte)STOP_BITS.ONESTOPBIT:
                    { sp.StopBits = StopBits.One; break; }
                case (byte)STOP_BITS.ONE5STOPBITS:
                    { sp.StopBits = StopBits.OnePointFive; break; }
                case (byte)STOP_BITS.TWOSTOPBITS:
                    { sp.StopBits = StopBits.Two; break; }
            }

            switch (set.m_FlowControl)
            {
                // With no handshake, RTS is driven high by hand.
                case (byte)HAND_SHAKE.NO_HAND_SHAKE:
                    {
                        sp.Handshake = Handshake.None;
                        sp.RtsEnable = true;
                        break;
                    }
                // CTS mode stops driving RTS by hand and hands RTS/CTS control to the port.
                case (byte)HAND_SHAKE.CTS_HAND_SHAKE:
                    {
                        sp.Handshake = Handshake.None;
                        sp.RtsEnable = false;
                        sp.Handshake = Handshake.RequestToSend;
                        break;
                    }
                // An unknown flow-control value shows an error and returns before the timeouts and
                // buffer sizes below are set.
                default:
                    {
                        VisLib.ShowErr("Incorrect set.m_FlowControl!");
                        return;
                    }
            }

            // Read and write calls time out after 100 ms, and each buffer is 2048 bytes.
            sp.ReadTimeout = 100;
            sp.WriteTimeout = 100;
            sp.ReadBufferSize = 2048;
            sp.WriteBufferSize = 2048;
        }

        /// <summary>
        /// Does nothing if the port is already open, so calling it again is harmless.
        /// </summary>
        public static void OpenPort(SerialPort sp)
        {
            if (sp.IsOpen == true)
            {
                return;
            }
            sp.Open(); 
        }



        public static void ClosePort(SerialPort sp)
        {
            if (sp.IsOpen == false)
            {
                return;
            }
            sp.Close(); 
        }

        /// <summary>
        /// Like ClosePort, but swallows any exception raised while checking or closing the port.
        /// </summary>
        public static void ClosePortTry(SerialPort sp)
        {
            try
            {
                if (sp.IsOpen == false)
                {
                    return;
                }                
                sp.Close();
            }
            catch
            {
            }
        }

        public static void WriteData(SerialPort sp, string data, COM_Settings set)
        {
            // With flow-control value 1, if CTS is not asserted the method waits 2000 ms once and
            // checks again. If CTS is still low it passes a device-timeout message to
            // Main.ThrowErr.
            if (set.m_FlowControl == 1)
            {
                if (!sp.CtsHolding)
                {
                    System.Threading.Thread.Sleep(2000);
                    if (!sp.CtsHolding) 
                    {
                        Main.ThrowErr(@"Устройство не отвечает. Истёк тайм-аут ожидания ответа устройства");
                    }
                }
           }
            sp.Write(data);
        }
    }
}
