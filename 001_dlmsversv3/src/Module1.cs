/*
 * Static helpers for meter data: most of them are factories that build Zaltetra.Journal.JJournal
 * objects, and the rest convert channel and tariff pairs to register indexes, update profile state
 * bit flags, scan CData lists for date bounds and locate capture objects. Every journal factory
 * creates a JJournal from idItem, captID and visible, adds its event values in a fixed order, then
 * makes exactly one AddJSource call, directly or through CreateIndexedJournal19. Where a source
 * has a filter, the handler is attached with += before AddJSource. The Ce308 factories repeat the
 * Ce207 bodies instead of calling them, except CreateCe308IndexedJournal19, so an edit to one copy
 * does not reach the other. No method keeps state between calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Builds the same journal as CreateCe207SpodesJournal7: the same values, the same OBIS and the same source arguments.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308SpodesJournal7(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		// Like the other Spodes sources here, the first argument is the fixed 10002 and not
		// captID. Only the OBIS and the last two numbers tell this journal apart from the other
		// JournalSpodes journals.
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.7.255", 3, 10350, 19));
		return jJournal;
	}

	/// <summary>
	/// Builds the same journal as CreateCe207SpodesJournal8.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308SpodesJournal8(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.8.255", 3, 10320, 2));
		return jJournal;
	}

	/// <summary>
	/// Builds the same journal as CreateCe207VoltageJournal. Its seven values are added in the order 10200, 10205, 10206,
	/// 10208, 10209, 10207, 10204.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308VoltageJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// This is the only Ce308 source built with 10000 as its first argument. The others pass
		// 10002 or captID.
		jJournal.AddJSource(new dlms_vers_v3.JournalVolta(10000, 0, "0.0.99.98.0.255", 3, 10100, 29));
		return jJournal;
	}

	/// <summary>
	/// Builds three string values, 10200, 10012 and 10204, in that order. The JournalWrite source
	/// takes five arguments, with 4 and 133 after the OBIS, where the JournalSpodes sources take
	/// six.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308WriteJournal(int idItem, int captId, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captId, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJEventValue(jEventValue3);
		jJournal.AddJSource(new dlms_vers_v3.JournalWrite(10002, 0, "0.0.99.98.3.255", 4, 133));
		return jJournal;
	}

	/// <summary>
	/// Builds four string values, 10200, 10012, 10013 and 10204, in that order, over a six-argument
	/// JournalCommEvents source. The fixed 10002 comes first and 10423 comes last.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308CommEventsJournal5(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10013, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue4 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJEventValue(jEventValue3);
		jJournal.AddJEventValue(jEventValue4);
		jJournal.AddJSource(new dlms_vers_v3.JournalCommEvents(10002, 0, "0.0.99.98.5.255", 5, 10, 10423));
		return jJournal;
	}

	/// <summary>
	/// Builds the same four values in the same order as CreateCe308CommEventsJournal5. The source
	/// differs in its OBIS, in taking captID first, and in passing 3900 last.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308CommEventsJournal6(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10013, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue4 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJEventValue(jEventValue3);
		jJournal.AddJEventValue(jEventValue4);
		// This source is built from captID, where CreateCe308CommEventsJournal5 passes 10002 for the same position.
		jJournal.AddJSource(new dlms_vers_v3.JournalCommEvents(captID, 0, "0.0.99.98.6.255", 5, 10, 3900));
		return jJournal;
	}

	/// <summary>
	/// Builds 17 values: four groups of four list-box values, each offering items 10744 and 10745,
	/// followed by one string value 10204. The groups are added as 23020 to 23023, 23028 to 23031,
	/// 23024 to 23027 and 23032 to 23035, so the ids are not in ascending order.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308InOutEventsJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		// The loop index is added to a base id. For example, i = 2 gives 23022.
		for (int i = 0; i < 4; i++)
		{
			Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(i + 23020, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
			jEventValue.AddItem(10744);
			jEventValue.AddItem(10745);
			jJournal.AddJEventValue(jEventValue);
		}
		// This second group starts at 23028 and so skips 23024 to 23027. Those are added by the
		// third loop, which puts them later in the journal.
		for (int j = 0; j < 4; j++)
		{
			Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(j + 23028, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
			jEventValue2.AddItem(10744);
			jEventValue2.AddItem(10745);
			jJournal.AddJEventValue(jEventValue2);
		}
		// This group fills the 23024 to 23027 gap, after the 23028 group.
		for (int k = 0; k < 4; k++)
		{
			Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(k + 23024, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
			jEventValue3.AddItem(10744);
			jEventValue3.AddItem(10745);
			jJournal.AddJEventValue(jEventValue3);
		}
		for (int l = 0; l < 4; l++)
		{
			Zaltetra.Journal.JEventValue jEventValue4 = new Zaltetra.Journal.JEventValue(l + 23032, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
			jEventValue4.AddItem(10744);
			jEventValue4.AddItem(10745);
			jJournal.AddJEventValue(jEventValue4);
		}
		// The string value 10204 comes after all 16 list-box values, which makes it the last value
		// in this journal.
		Zaltetra.Journal.JEventValue jEventValue5 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue5);
		// The source takes six arguments. The last one is -1.
		jJournal.AddJSource(new dlms_vers_v3.JournalInOutEvents2(10002, 0, "0.0.99.98.10.255", 5, 2, -1));
		return jJournal;
	}

	internal unsafe static void delete(void* A_0, void* A_1)
	{
	}

	internal unsafe static void pt(std._Vb_iter* a, LCD_OUT_PARAM* _First, LCD_OUT_PARAM* _Last)
	{
	}

	internal unsafe static LCD_OUT_PARAM* RotateRange(LCD_OUT_PARAM* _First, LCD_OUT_PARAM* _Mid, LCD_OUT_PARAM* _Last)
	{
		// The return value is computed whether or not Rotate runs. It is _First moved forward by as
		// many 16-byte elements as lie between _Mid and _Last. For example, if _Last - _Mid is 48
		// bytes, that is 3 elements, so the result is _First + 48. An empty half gives _First or
		// _Last unchanged.
		if ((IntPtr)(void*)_First != (IntPtr)(void*)_Mid && (IntPtr)(void*)_Mid != (IntPtr)(void*)_Last)
		{
			// Rotate is skipped when either half of the range is empty, since there is nothing to
			// exchange then.
			Rotate(_First, _Mid, _Last, 0, 0);
		}
		// Shifting the byte distance right by 4 and multiplying by 16 rounds it down to a whole
		// number of 16-byte elements before adding it to _First.
		return (LCD_OUT_PARAM*)(((long)_Last - (long)_Mid >> 4) * 16L + (long)_First);
	}

	/// <summary>
	/// Forwards to MoveRange with a default-constructed _Nonscalar_ptr_iterator_tag and an extra 0
	/// argument. MoveRange's pointer is returned unchanged.
	/// </summary>
	internal unsafe static LCD_OUT_PARAM* UninitializedMove(LCD_OUT_PARAM* _First, LCD_OUT_PARAM* _Last, LCD_OUT_PARAM* _Dest, std._Container_base0* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return MoveRange(_First, _Last, _Dest, _Al, 0, nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Forwards to CopyRange with a default-constructed tag. Unlike UninitializedMove, no extra 0
	/// argument is passed.
	/// </summary>
	internal unsafe static LCD_OUT_PARAM* UninitializedCopy(LCD_OUT_PARAM* _First, LCD_OUT_PARAM* _Last, LCD_OUT_PARAM* _Dest, std._Container_base0* _Al)
	{
		std._Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = default(std._Nonscalar_ptr_iterator_tag);
		return CopyRange(_First, _Last, _Dest, _Al, nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Scans the whole list once, starting from DateTime.MaxValue. An empty list therefore returns
	/// MaxValue, and a null list throws on datas.Count. For example, DTs of 10:00, 09:00 and 11:00
	/// give 09:00.
	/// </summary>
	internal static DateTime EarliestDT(System.Collections.Generic.List<Zaltetra.Data.CData> datas)
	{
		int i = 0;
		DateTime result;
		for (result = DateTime.MaxValue; i < datas.Count; i++)
		{
			// The strict less-than test means an entry equal to the current minimum does not
			// change the result. Because the result is a DateTime value, this makes no difference
			// to what is returned.
			if (datas[i].DT < result)
			{
				result = datas[i].DT;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the latest DT in the list. An empty list returns DateTime.MinValue, so a range built
	/// from EarliestDT and LatestDT on an empty list runs from MaxValue to MinValue.
	/// </summary>
	internal static DateTime LatestDT(System.Collections.Generic.List<Zaltetra.Data.CData> datas)
	{
		int i = 0;
		DateTime result;
		// An entry whose DT is exactly MinValue leaves the result at MinValue, so such a list
		// returns the same value as an empty one.
		for (result = DateTime.MinValue; i < datas.Count; i++)
		{
			if (datas[i].DT > result)
			{
				result = datas[i].DT;
			}
		}
		return result;
	}

	/// <summary>
	/// Maps a channel and tariff pair to a register number, with -1 for any pair not listed. For
	/// channel 0, tariffs 0 to 3 give 1 to 4, tariffs 4 to 8 give 9 to 13, and tariff 9 gives 5.
	/// Channels 1, 2 and 3 accept only tariff 0, giving 8, 6 and 7. For example, (0, 6) gives 11
	/// and (1, 1) gives -1.
	/// </summary>
	internal static int GetRegisterNumber(int mcid, int tarif)
	{
		// -1 is the result for every unlisted pair, including any mcid outside 0 to 3 and any
		// tarif outside 0 to 9.
		int result = -1;
		switch (mcid)
		{
		case 0:
			switch (tarif)
			{
			case 0:
				result = 1;
				break;
			case 1:
				result = 2;
				break;
			case 2:
				result = 3;
				break;
			case 3:
				result = 4;
				break;
			case 4:
				result = 9;
				break;
			case 5:
				result = 10;
				break;
			case 6:
				result = 11;
				break;
			case 7:
				result = 12;
				break;
			case 8:
				result = 13;
				break;
			// Tariff 9 breaks the sequence: it maps to 5, which sits between the numbers for
			// tariffs 3 and 4.
			case 9:
				result = 5;
				break;
			}
			break;
		// For channels 1 to 3 any tarif other than 0 falls through and keeps the -1 default.
		case 1:
			if (tarif == 0)
			{
				result = 8;
			}
			break;
		case 2:
			if (tarif == 0)
			{
				result = 6;
			}
			break;
		case 3:
			if (tarif == 0)
			{
				result = 7;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Only the exact value 0x80000000 is the reset case. A value with bit 31 set and other bits
	/// set goes through the bit steps and keeps bit 31. Otherwise bit 4 is set when bit 0 is clear,
	/// then bit 2 is set when bit 6 is clear. For example, 0 becomes 0x10 and then 0x14, and 0x01
	/// becomes 0x05.
	/// </summary>
	internal unsafe static void SetPrfStateNotData(uint* currState)
	{
		// The state is read through an int pointer and cast back to uint, which keeps all 32 bits,
		// so the 0x80000000 comparison sees the raw bit pattern.
		uint num = (uint)(*(int*)currState);
		if (num == 2147483648u)
		{
			*(int*)currState = 1;
		}
		else
		{
			if ((num & 1u) == 0)
			{
				*(int*)currState = (int)((uint)(*(int*)currState) | 0x10u);
			}
			// The state is reread so that the second test sees the first step's write. Setting bit
			// 4 cannot change bit 6, so the outcome of the 0x40 test is the same either way.
			num = (uint)(*(int*)currState);
			if ((num & 0x40u) == 0)
			{
				*(int*)currState = (int)((uint)(*(int*)currState) | 4u);
			}
		}
	}

	/// <summary>
	/// Outside the reset case, bits 2 and 3 are set when bit 6 is set, then a set bit 0 is cleared
	/// and moved to bit 4. For example, 0x41 becomes 0x4D and then 0x5C, while 0x02 is left
	/// unchanged.
	/// </summary>
	internal unsafe static void SetPrfStateOkData(uint* currState)
	{
		uint num = (uint)(*(int*)currState);
		// The exact value 0x80000000 resets the state to 0. Here that becomes 0, whereas SetPrfStateNotData gives
		// 1 and SetPrfStateNotFullData gives 16.
		if (num == 2147483648u)
		{
			*(int*)currState = 0;
		}
		else
		{
			// The test compares against 64 after masking, so only bit 6 matters and every other
			// bit is ignored.
			if ((num & 0x40u) == 64)
			{
				*(int*)currState = (int)((uint)(*(int*)currState) | 0xCu);
			}
			// The value is reread after the possible 0xC write. That write does not touch bit 0,
			// so the bit 0 test gives the same result either way.
			num = (uint)(*(int*)currState);
			if ((num & 1u) == 1)
			{
				*(int*)currState = (int)((uint)(*(int*)currState) & 0xFFFFFFFEu | 0x10u);
			}
		}
	}

	/// <summary>
	/// The reset case gives 16, which equals bit 4 alone, the same bit the later step sets.
	/// </summary>
	internal unsafe static void SetPrfStateNotFullData(uint* currState)
	{
		uint num = (uint)(*(int*)currState);
		if (num == 2147483648u)
		{
			*(int*)currState = 16;
		}
		else
		{
			// This is the same order as SetPrfStateNotData but reversed: bit 0 moves to bit 4 first, then bit 2 is
			// set if bit 6 is clear. For example, 0x01 becomes 0x10 and then 0x14.
			if ((num & 1u) == 1)
			{
				*(int*)currState = (int)((uint)(*(int*)currState) & 0xFFFFFFFEu | 0x10u);
			}
			// The value is reread after bit 0 was moved, so a state that started at 0x01 reaches
			// the 0x40 test as 0x10.
			num = (uint)(*(int*)currState);
			if ((num & 0x40u) == 0)
			{
				*(int*)currState = (int)((uint)(*(int*)currState) | 4u);
			}
		}
	}

	/// <summary>
	/// Unlike GetRegisterNumber, an unlisted tariff for channels 0 to 3 returns 0 rather than -1. No range check
	/// is made on either argument.
	/// </summary>
	internal static int GetTariffIndexUpToTariff8(int MCID, int TariffID)
	{
		// 0 is returned for any tariff outside 0 to 8 on channels 0 to 3, including tariff 9,
		// which GetRegisterNumber does map.
		int num = 0;
		switch (MCID)
		{
		case 0:
			// For channel 0, tariffs 0 to 3 give 2 to 5 and tariffs 4 to 8 give 10 to 14.
			switch (TariffID)
			{
			case 0:
				num = 2;
				break;
			case 1:
				num = 3;
				break;
			case 2:
				num = 4;
				break;
			case 3:
				num = 5;
				break;
			case 4:
				num = 10;
				break;
			case 5:
				num = 11;
				break;
			case 6:
				num = 12;
				break;
			case 7:
				num = 13;
				break;
			case 8:
				num = 14;
				break;
			}
			break;
		case 1:
			// For channels 1 to 3, tariff 0 gives 9, 7 and 8. Tariffs 1 to 8 give MCID * 8 +
			// TariffID + 6: for example, channel 2 tariff 1 gives 16 + 1 + 6 = 23, and channel 3
			// tariff 8 gives 38.
			switch (TariffID)
			{
			case 0:
				num = 9;
				break;
			case 1:
				num = 15;
				break;
			case 2:
				num = 16;
				break;
			case 3:
				num = 17;
				break;
			case 4:
				num = 18;
				break;
			case 5:
				num = 19;
				break;
			case 6:
				num = 20;
				break;
			case 7:
				num = 21;
				break;
			case 8:
				num = 22;
				break;
			}
			break;
		case 2:
			switch (TariffID)
			{
			case 0:
				num = 7;
				break;
			case 1:
				num = 23;
				break;
			case 2:
				num = 24;
				break;
			case 3:
				num = 25;
				break;
			case 4:
				num = 26;
				break;
			case 5:
				num = 27;
				break;
			case 6:
				num = 28;
				break;
			case 7:
				num = 29;
				break;
			case 8:
				num = 30;
				break;
			}
			break;
		case 3:
			switch (TariffID)
			{
			case 0:
				num = 8;
				break;
			case 1:
				num = 31;
				break;
			case 2:
				num = 32;
				break;
			case 3:
				num = 33;
				break;
			case 4:
				num = 34;
				break;
			case 5:
				num = 35;
				break;
			case 6:
				num = 36;
				break;
			case 7:
				num = 37;
				break;
			case 8:
				num = 38;
				break;
			}
			break;
		default:
			// Every other MCID, negative ones included, uses the formula with +8 rather than the
			// +6 pattern of channels 1 to 3. For example, MCID 4 with tariff 2 gives 32 + 2 + 8 =
			// 42, and MCID 4 with tariff 0 gives 40, so 39 is never produced.
			num = MCID * 8 + TariffID + 8;
			break;
		}
		return num;
	}

	/// <summary>
	/// Builds the 13 capture objects of a single-phase meter in a fixed order. The array index is
	/// the position a search such as FindCaptureObjectIndex reports, provided the list keeps this
	/// order, so reordering shifts every index after the change.
	/// </summary>
	internal static CosemConst.CaptureObject[] CreateSinglePhaseCaptureObjects()
	{
		CosemConst.CaptureObject[] array = new CosemConst.CaptureObject[13];
		// Every entry passes 2 as its second argument. The third argument is 1 for the first six
		// entries and 1000 for the seven starting at CURRENT_POWER_FULL.
		array[0] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_I_L, 2, 1);
		array[1] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_I_NEUTRAL, 2, 1);
		array[2] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_I_DIFF, 2, 1);
		array[3] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_U_L, 2, 1);
		array[4] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_COS_F, 2, 1);
		array[5] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_F, 2, 1);
		array[6] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_FULL, 2, 1000);
		array[7] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_A_PLUS, 2, 1000);
		array[8] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS, 2, 1000);
		array[9] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_PLUS_SUMM, 2, 1000);
		array[10] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_MINUS_SUMM, 2, 1000);
		array[11] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_PLUS_SUMM, 2, 1000);
		array[12] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_MINUS_SUMM, 2, 1000);
		return array;
	}

	/// <summary>
	/// Returns the index of the first entry whose OBIS matches by IsEqual and whose AttrIndex is
	/// equal; other fields are not compared. With duplicates, the lowest index wins. A null
	/// itemobis or no match returns -1, while a null captureList throws on Count.
	/// </summary>
	internal static int FindCaptureObjectIndex(System.Collections.Generic.List<CosemConst.CaptureObject> captureList, CosemConst.CaptureObject itemobis)
	{
		if (itemobis == null)
		{
			return -1;
		}
		for (int i = 0; i < captureList.Count; i++)
		{
			CosemConst.CaptureObject captureObject = captureList[i];
			if (captureObject.CosemObject.Obis.IsEqual(itemobis.CosemObject.Obis) && captureObject.AttrIndex == itemobis.AttrIndex)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// visible defaults to true on the Ce207 factories, whereas the Ce308 factories require it.
	/// This source passes 10001 and 1 as its first two arguments, where most Spodes sources pass
	/// 10002 and 0.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207SpodesJournal1(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10001, 1, "0.0.99.98.1.255", 3, 10150, 39));
		return jJournal;
	}

	/// <summary>
	/// The source is built from captID, followed by 1, the OBIS, then 4, 20951 and 4.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207IndexedJournal17(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 1, "0.0.99.98.17.255", 4, 20951, 4));
		return jJournal;
	}

	/// <summary>
	/// Same layout as CreateCe207IndexedJournal17, but with 0, 3, 20958 and 10 and its own OBIS.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207IndexedJournal18(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 0, "0.0.99.98.18.255", 3, 20958, 10));
		return jJournal;
	}

	/// <summary>
	/// Two string values, 10200 then 10204, over a JournalSpodes source whose last two arguments
	/// are 10250 and 50.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207SpodesJournal2(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.2.255", 3, 10250, 50));
		return jJournal;
	}

	/// <summary>
	/// Same two values as CreateCe207SpodesJournal2, but the source is a JournalSpodesWIthFilter.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207RelayJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		// This is the same OBIS as CreateCe207SpodesJournal2, but 24 is passed in place of 50. ReleyFilter is attached
		// before the source is added to the journal.
		dlms_vers_v3.JournalSpodesWIthFilter jSource = new dlms_vers_v3.JournalSpodesWIthFilter(10002, 0, "0.0.99.98.2.255", 3, 10250, 24);
		jSource.OnFilter += dlms_vers_v3.JournalSpodesWIthFilter.ReleyFilter;
		jJournal.AddJSource(jSource);
		return jJournal;
	}

	/// <summary>
	/// Two string values over a JournalSpodes source with 10300 and 5 as its last two arguments.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207SpodesJournal4(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.4.255", 3, 10300, 5));
		return jJournal;
	}

	/// <summary>
	/// 10200 is a list box offering items 23457, 23114 and 23115, while 10204 stays a string box.
	/// The JournalSpodesEventBits source takes only captID, 0 and the OBIS.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207EventBitsJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
		jEventValue.AddItem(23457);
		jEventValue.AddItem(23114);
		jEventValue.AddItem(23115);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventBits(captID, 0, "0.0.99.98.16.255"));
		return jJournal;
	}

	/// <summary>
	/// CreateCe308SpodesJournal7 repeats this body, so a change here must be copied there to keep
	/// the two the same.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207SpodesJournal7(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.7.255", 3, 10350, 19));
		return jJournal;
	}

	/// <summary>
	/// CreateCe308SpodesJournal8 repeats this body with the same 10320 and 2.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207SpodesJournal8(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.8.255", 3, 10320, 2));
		return jJournal;
	}

	/// <summary>
	/// The values are added with 10207 after 10209, and CreateCe308VoltageJournal and
	/// CreateCe207VoltageUpJournal repeat this exact order.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207VoltageJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalVolta(10000, 0, "0.0.99.98.0.255", 3, 10100, 29));
		return jJournal;
	}

	/// <summary>
	/// Two string values over a filtered source built with fixed identifiers, not captID.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207DirectionJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// This reads the same OBIS as CreateCe207SpodesJournal1, with 500 and 100 passed where CreateCe207SpodesJournal1 passes 3 and 39.
		// DirectionFilter comes from a different class than this source.
		dlms_vers_v3.JournalSpodesWIthFilter jSource = new dlms_vers_v3.JournalSpodesWIthFilter(10001, 1, "0.0.99.98.1.255", 500, 10150, 100);
		jSource.OnFilter += dlms_vers_v3.JournalVoltaDirection.DirectionFilter;
		jJournal.AddJSource(jSource);
		return jJournal;
	}

	/// <summary>
	/// Uses the same seven values in the same order as CreateCe207VoltageJournal.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207VoltageUpJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// This reads the same OBIS as CreateCe207VoltageJournal, with 28 passed where CreateCe207VoltageJournal passes 29. The filter must be
		// attached before AddJSource, as here.
		dlms_vers_v3.JournalVoltaUp jSource = new dlms_vers_v3.JournalVoltaUp(10000, 0, "0.0.99.98.0.255", 3, 10100, 28);
		jSource.OnFilter += dlms_vers_v3.JournalVoltaUp.DirectionUpFilter;
		jJournal.AddJSource(jSource);
		return jJournal;
	}

	/// <summary>
	/// The only source type here that uses a handler named Filter from its own class.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe207RelayCurrentOffJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// This reads the same OBIS as CreateCe207SpodesJournal1, but is built from captID with a different second
		// argument and source type.
		dlms_vers_v3.JournalOffReayCurre jSource = new dlms_vers_v3.JournalOffReayCurre(captID, 0, "0.0.99.98.1.255", 3, 10150, 100);
		jSource.OnFilter += dlms_vers_v3.JournalOffReayCurre.Filter;
		jJournal.AddJSource(jSource);
		return jJournal;
	}

	/// <summary>
	/// Journal 2041 of the 1_9 meters: the event profile after journal 18 (2040), 0.0.99.98.19.255,
	/// its events numbered from 0 with their captions after the journal's own.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateIndexedJournal19(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// captID supplies both the first and the fifth argument. For example, captID 500 passes
		// 500 and 501.
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 0, "0.0.99.98.19.255", 3, captID + 1, 10));
		return jJournal;
	}

	/// <summary>
	/// The three-phase meter's journal 2041: the same journal as CreateIndexedJournal19.
	/// </summary>
	internal static Zaltetra.Journal.JJournal CreateCe308IndexedJournal19(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		// Forwards directly to CreateIndexedJournal19, so any change there applies to this journal
		// too.
		return CreateIndexedJournal19(idItem, captID, visible);
	}
}
