using System.Runtime.InteropServices;

// The journal builders of Module1 (moved here from Module1.cs so that the journals build before
// the rest of Module1).
internal partial class Module1
{
	/// <summary>
	/// Builds the same journal as qv: the same values, the same OBIS and the same source arguments.
	/// </summary>
	internal static Zaltetra.Journal.JJournal pi(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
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
	/// Builds the same journal as qw.
	/// </summary>
	internal static Zaltetra.Journal.JJournal pj(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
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
	/// Builds the same journal as qx. Its seven values are added in the order 10200, 10205, 10206,
	/// 10208, 10209, 10207, 10204.
	/// </summary>
	internal static Zaltetra.Journal.JJournal pk(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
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

	internal static Zaltetra.Journal.JJournal pl(int idItem, int captId, [MarshalAs(UnmanagedType.U1)] bool visible)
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

	internal static Zaltetra.Journal.JJournal pm(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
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

	internal static Zaltetra.Journal.JJournal pn(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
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
		// This source is built from captID, where pm passes 10002 for the same position.
		jJournal.AddJSource(new dlms_vers_v3.JournalCommEvents(captID, 0, "0.0.99.98.6.255", 5, 10, 3900));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal po(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		// Each block adds four list values, and every value offers the same two items.
		for (int i = 0; i < 4; i++)
		{
			Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(i + 23020, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
			jEventValue.AddItem(10744);
			jEventValue.AddItem(10745);
			jJournal.AddJEventValue(jEventValue);
		}
		// The ids are added in the order 23020, 23028, 23024, 23032 rather than in numeric order.
		// The journal's value sequence follows this adding order.
		for (int j = 0; j < 4; j++)
		{
			Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(j + 23028, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
			jEventValue2.AddItem(10744);
			jEventValue2.AddItem(10745);
			jJournal.AddJEventValue(jEventValue2);
		}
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
		// The value 10204 is added last, after all sixteen list values.
		Zaltetra.Journal.JEventValue jEventValue5 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue5);
		jJournal.AddJSource(new dlms_vers_v3.JournalInOutEvents2(10002, 0, "0.0.99.98.10.255", 5, 2, -1));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qo(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10001, 1, "0.0.99.98.1.255", 3, 10150, 39));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qp(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// The source takes captID instead of a fixed value, and its class differs from the plain
		// JournalSpodes.
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 1, "0.0.99.98.17.255", 4, 20951, 4));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qq(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 0, "0.0.99.98.18.255", 3, 20958, 10));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qr(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.2.255", 3, 10250, 50));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qs(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		// This is the same OBIS as qr, but 24 is passed in place of 50. ReleyFilter is attached
		// before the source is added to the journal.
		dlms_vers_v3.JournalSpodesWIthFilter jSource = new dlms_vers_v3.JournalSpodesWIthFilter(10002, 0, "0.0.99.98.2.255", 3, 10250, 24);
		jSource.OnFilter += dlms_vers_v3.JournalSpodesWIthFilter.ReleyFilter;
		jJournal.AddJSource(jSource);
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qt(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.4.255", 3, 10300, 5));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qu(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
		jEventValue.AddItem(23457);
		jEventValue.AddItem(23114);
		jEventValue.AddItem(23115);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// Only captID, a second argument and the OBIS are passed. The first value offers three
		// list items (23457, 23114, 23115).
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventBits(captID, 0, "0.0.99.98.16.255"));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qv(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.7.255", 3, 10350, 19));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qw(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
		jJournal.AddJEventValue(jEventValue);
		jJournal.AddJEventValue(jEventValue2);
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.8.255", 3, 10320, 2));
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qx(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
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

	internal static Zaltetra.Journal.JJournal qy(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// This reads the same OBIS as qo, with 500 and 100 passed where qo passes 3 and 39.
		// DirectionFilter comes from a different class than this source.
		dlms_vers_v3.JournalSpodesWIthFilter jSource = new dlms_vers_v3.JournalSpodesWIthFilter(10001, 1, "0.0.99.98.1.255", 500, 10150, 100);
		jSource.OnFilter += dlms_vers_v3.JournalVoltaDirection.DirectionFilter;
		jJournal.AddJSource(jSource);
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal qz(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// This reads the same OBIS as qx, with 28 passed where qx passes 29. The filter must be
		// attached before AddJSource, as here.
		dlms_vers_v3.JournalVoltaUp jSource = new dlms_vers_v3.JournalVoltaUp(10000, 0, "0.0.99.98.0.255", 3, 10100, 28);
		jSource.OnFilter += dlms_vers_v3.JournalVoltaUp.DirectionUpFilter;
		jJournal.AddJSource(jSource);
		return jJournal;
	}

	internal static Zaltetra.Journal.JJournal ra(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		// This reads the same OBIS as qo, but is built from captID with a different second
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
	internal static Zaltetra.Journal.JJournal nf(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, string.Empty, Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
		jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 0, "0.0.99.98.19.255", 3, captID + 1, 10));
		return jJournal;
	}

	/// <summary>
	/// The three-phase meter's journal 2041: the same journal as nf.
	/// </summary>
	internal static Zaltetra.Journal.JJournal ot(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		return nf(idItem, captID, visible);
	}
}
