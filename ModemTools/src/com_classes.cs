/*
 * Describes a serial port setup: a struct with sequential layout holds the port number, baud rate
 * and line format bytes, and enums give the values for parity, data bits, stop bits and flow
 * control.
 */
using System;
using System.Runtime.InteropServices;

namespace ModemTools
{
    [StructLayout(LayoutKind.Sequential)]
    public struct COM_Settings
    {
        public UInt16 m_COMNumber;
        public UInt32 m_BaudRate;
        public Byte m_Parity;
        public Byte m_ByteSize;
        public Byte m_StopBits;
        public Byte m_FlowControl;
    };
    public enum PARITY
    {
        NOPARITY = 0,
        ODDPARITY,
        EVENPARITY
    };

    public enum DATA_BITS
    {
        SEVEN = 7,
        /// <summary>
        /// EIGHT takes the value 8, one past SEVEN.
        /// </summary>
        EIGHT
    };

    public enum STOP_BITS
    {
        ONESTOPBIT = 0,
        ONE5STOPBITS,
        TWOSTOPBITS
    };
    public enum FLOW_CONTROL
    {
        FLOW_NOT = 0,
        FLOW_HARDWARE,
        /// <summary>
        /// FLOW_CONTROLS_N equals 2, the number of entries before it.
        /// </summary>
        FLOW_CONTROLS_N
    };
}
