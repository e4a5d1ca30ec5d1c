using System;
using System.Runtime.InteropServices;

// The journal builders of Module1 (moved here from Module1.cs so that the journals build before
// the rest of Module1), and the device the host is serving.
internal partial class Module1
{
    /// <summary>
    /// The DeviceID of the host's current request; a section reads it to choose how it asks
    /// the meter.
    /// </summary>
    internal static int CurrentDeviceID;

    /// <summary>
    /// Every journal factory follows the same order: event value columns first, then one data
    /// source. The column order appears to be the order shown to the user.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateSpodesJournal1(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10001, 1, "0.0.99.98.1.255", 3, 10150, 39));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateIndexedJournal17(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        // Indexed journals use captID as the source caption, while most other factories pass a
        // fixed caption.
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 1, "0.0.99.98.17.255", 4, 20951, 4));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateIndexedJournal18(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 0, "0.0.99.98.18.255", 3, 20958, 10));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateSpodesJournal2(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.2.255", 3, 10250, 50));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateRelayJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        // Reads the same object as journal 2 but through a filter that keeps only relay events,
        // with a limit of 24 instead of 50.
        dlms_vers_v3.JournalSpodesWIthFilter journalSpodesWIthFilter = new dlms_vers_v3.JournalSpodesWIthFilter(10002, 0, "0.0.99.98.2.255", 3, 10250, 24);
        journalSpodesWIthFilter.OnFilter += dlms_vers_v3.JournalSpodesWIthFilter.ReleyFilter;
        jJournal.AddJSource(journalSpodesWIthFilter);
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateSpodesJournal4(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.4.255", 3, 10300, 5));
        return jJournal;
    }

    /// <summary>
    /// The event column is a list box with three fixed choices, and the source decodes the
    /// journal's bits itself without extra parameters.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateEventBitsJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
        jEventValue.AddItem(23457);
        jEventValue.AddItem(23114);
        jEventValue.AddItem(23115);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventBits(captID, 0, "0.0.99.98.16.255"));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateSpodesJournal7(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.7.255", 3, 10350, 19));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateSpodesJournal8(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.8.255", 3, 10320, 2));
        return jJournal;
    }

    /// <summary>
    /// This factory adds seven columns, and the source is expected to fill them in this order.
    /// Reordering the columns shifts the values under the wrong captions.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateVoltageJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalVolta(10000, 0, "0.0.99.98.0.255", 3, 10100, 29));
        return jJournal;
    }

    /// <summary>
    /// Reads journal 1 with a limit of 500 instead of 3 and uses the direction filter to pick
    /// events.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateDirectionJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalSpodesWIthFilter journalSpodesWIthFilter = new dlms_vers_v3.JournalSpodesWIthFilter(10001, 1, "0.0.99.98.1.255", 500, 10150, 100);
        journalSpodesWIthFilter.OnFilter += dlms_vers_v3.JournalVoltaDirection.DirectionFilter;
        jJournal.AddJSource(journalSpodesWIthFilter);
        return jJournal;
    }

    /// <summary>
    /// Same columns and object as the voltage journal, but with limit 28 and the upward filter.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateVoltageUpJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalVoltaUp journalVoltaUp = new dlms_vers_v3.JournalVoltaUp(10000, 0, "0.0.99.98.0.255", 3, 10100, 28);
        journalVoltaUp.OnFilter += dlms_vers_v3.JournalVoltaUp.DirectionUpFilter;
        jJournal.AddJSource(journalVoltaUp);
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateRelayCurrentOffJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalOffReayCurre journalOffReayCurre = new dlms_vers_v3.JournalOffReayCurre(captID, 0, "0.0.99.98.1.255", 3, 10150, 100);
        journalOffReayCurre.OnFilter += dlms_vers_v3.JournalOffReayCurre.Filter;
        jJournal.AddJSource(journalOffReayCurre);
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreatePhaseErrorJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalVoltaPhaseErr journalVoltaPhaseErr = new dlms_vers_v3.JournalVoltaPhaseErr(10000, 0, "0.0.99.98.0.255", 3, 10100, 100);
        journalVoltaPhaseErr.OnFilter += dlms_vers_v3.JournalVoltaPhaseErr.DirectionPhaseErr;
        jJournal.AddJSource(journalVoltaPhaseErr);
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateTimeCorrectionJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(20190, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalTimeCorr(20189, 1, "0.0.99.98.13.255", 3));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateTanLimitJournal(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captionID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(20188, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalTanLimOut(20187, 1, "0.0.99.98.12.255", 3, -1, 512));
        return jJournal;
    }

    /// <summary>
    /// Forty-two numeric columns shown with four decimals, followed by the common final text
    /// column. The source reads the start-of-year object.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateBeginYearJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20192, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20193, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20194, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20195, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20196, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20201, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20202, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20203, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20204, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20205, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20206, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20207, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20208, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20213, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20214, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20215, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20216, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20217, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20218, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20219, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20220, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20225, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20226, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20227, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20228, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20229, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20230, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20231, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20232, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20237, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20238, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20239, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20240, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20241, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20242, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20243, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20244, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20249, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20250, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20251, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20252, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20253, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalOnBeginYear207(20191, 1, "0.0.99.98.14.255", 3, -1, 512));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateWriteJournal(int idItem, int captId, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captId, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJEventValue(jEventValue3);
        jJournal.AddJSource(new dlms_vers_v3.JournalWrite(10002, 0, "0.0.99.98.3.255", 4, 133));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateCommEventsJournal5(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10013, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue4 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJEventValue(jEventValue3);
        jJournal.AddJEventValue(jEventValue4);
        jJournal.AddJSource(new dlms_vers_v3.JournalCommEvents(10002, 0, "0.0.99.98.5.255", 5, 10, 10423));
        return jJournal;
    }

    internal static Zaltetra.Journal.JJournal CreateCommEventsJournal6(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10013, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue4 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJEventValue(jEventValue3);
        jJournal.AddJEventValue(jEventValue4);
        jJournal.AddJSource(new dlms_vers_v3.JournalCommEvents(captID, 0, "0.0.99.98.6.255", 5, 10, 3900));
        return jJournal;
    }

    /// <summary>
    /// Builds 16 two-state list columns in four blocks of four: 23020, 23028, 23024 and then 23032.
    /// This block order is kept on purpose, and each block's caption IDs are consecutive.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateInOutEventsJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        int num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23020, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23028, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23024, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23032, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        // The text column is added last so it follows all the input and output columns.
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalInOutEvents2(10002, 0, "0.0.99.98.10.255", 5, 2, -1));
        return jJournal;
    }
}
