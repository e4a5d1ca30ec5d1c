/*
 * Static helpers read, set, clear and copy single bits and bit ranges in byte and UInt16 values.
 * Every method finds a bit through BitPosMask, which has sixteen single-bit masks, so each bit
 * position passed in must be 0 to 15. The range methods are built on the single-bit ones:
 * SetBitField copies one bit at a time through BitSetVal and BitGet, and GetBitField clears the
 * bits above the range and then shifts the range down.
 */
using System;
using DraraRia;

namespace ModemTools
{
	public class BitOp
	{
		static public byte BitGet(byte field,int bitPosition)
		{
            return ((field & BitPosMask[bitPosition]) > 0) ? (byte)1 : (byte)0;
		}

        static public byte BitSet(byte field, int bitPosition)
        {
            return (byte)(field | BitPosMask[bitPosition]);
        }

        static public byte BitReset(byte field, int bitPosition)
        {
            return (byte)(field & (~BitPosMask[bitPosition]));
        }

        /// <summary>
        /// Any nonzero val sets the bit and zero clears it, so 1 and 255 both set it.
        /// </summary>
        static public void BitSetVal(ref byte field, byte val, int bitPosition)
        {
            if (val>0)
            {
                field = BitSet(field, bitPosition);
                return;
            }
            field = BitReset(field, bitPosition);
        }

        /// <summary>
        /// Clears every bit from highBit+1 up to 15, then shifts right by lowBit. For example, val
        /// 0xB6, highBit 5 and lowBit 2 becomes 0x36 after clearing, and 13 (binary 1101) after the
        /// shift.
        /// </summary>
        static public byte GetBitField(byte val, byte highBit, byte lowBit)
        {

            int mask = val;
            for (int i = highBit+1; i < BitsInByteN; i++)
            {
                mask = BitReset((byte)mask, i);
            }
            mask = mask >> lowBit;
			
            return (byte)mask;
        }

        /// <summary>
        /// Copies val's bits, lowest first, into fieldVal from lowBit up to highBit.
        /// </summary>
        static public void SetBitField(ref byte fieldVal,byte val, byte highBit, byte lowBit)
        {

            // Reads val from bit 0 upward while writing fieldVal from lowBit upward. For example,
            // val 0b101 with lowBit 2 and highBit 4 writes 1, 0 and 1 into bits 2, 3 and 4, and
            // leaves the other bits as they were.
            int bitBalanceCounter = 0;
            for (int i = lowBit; i <= highBit; i++)
            {
                BitSetVal(ref fieldVal,BitGet(val, bitBalanceCounter++), i);
            }
        }

        static public byte BitGet(UInt16 field,int bitPosition)
        {
            return ((field & BitPosMask[bitPosition]) > 0) ? (byte)1 : (byte)0;
        }

        static public UInt16 BitSet(UInt16 field, int bitPosition)
        {
            return (UInt16)(field | BitPosMask[bitPosition]);
        }

        static public UInt16 BitReset(UInt16 field, int bitPosition)
        {
            return (UInt16)(field & (~BitPosMask[bitPosition]));
        }

        static public void BitSetVal(ref UInt16 field, byte val, int bitPosition)
        {
            if (val>0)
            {
                field = BitSet(field, bitPosition);
                return;
            }
            field = BitReset(field, bitPosition);
        }

        /// <summary>
        /// Works the same way as the byte overload. It masks with the complement of each mask in an
        /// int and then shifts right by lowBit.
        /// </summary>
        static public UInt16 GetBitField(UInt16 val, byte highBit, byte lowBit)
        {

            int mask = val;
            for (int i = highBit+1; i < BitsInByteN; i++)
            {
                mask = (int)(mask & ~BitPosMask[i]);
            }
            mask = mask >> lowBit;
			
            return (UInt16)mask;
        }

        static public void SetBitField(ref UInt16 fieldVal, UInt16 val, byte highBit, byte lowBit)
        {

            int bitBalanceCounter = 0;
            for (int i = lowBit; i <= highBit; i++)
            {
                BitSetVal(ref fieldVal, BitGet(val, bitBalanceCounter++), i);
            }
        }

        /// <summary>
        /// This is the loop bound that GetBitField uses to clear the high bits. It equals the
        /// length of BitPosMask.
        /// </summary>
        const byte BitsInByteN = 16;
        /// <summary>
        /// Entry i is 1 shifted left by i, for i from 0 to 15. Any index outside that range throws
        /// IndexOutOfRangeException.
        /// </summary>
        static uint[] BitPosMask = new uint[] {0x00000001,0x00000002,0x00000004,0x00000008,0x00000010,0x00000020,0x00000040,0x00000080,
                                                 0x00000100,0x00000200,0x00000400,0x00000800,0x00001000,0x00002000,0x00004000,0x00008000};
    };
}
