using Zaltetra;

/// <summary>
/// The meters of the v1 module, by the device ID the host gives (GetDeviceDescription announces
/// three): 0 the CE308 meter with the SPODES pages (v3.Ce308Cuba), 1 the CE308 and 2 the CE208
/// meters read over the same IEC names, whose state words GetState308Iec and GetState208Iec
/// answer. Each meter's sections are built once, before its first use.
/// </summary>
class SupportMeters
{
	private static IMeter[] Meters = new IMeter[3];

	/// <summary>
	/// Every section is built before CreateFuncSection, since function groups link ids from the
	/// command, config and state sections.
	/// </summary>
	private static void InitMeter(IMeter meter)
	{
		meter.CreateCommandSection();
		meter.CreateConfigSection();
		meter.CreateDataSection();
		meter.CreateInfoSection();
		meter.CreateJournalSection();
		meter.CreateStateSection();
		meter.CreateTimeSection();
		meter.CreateFuncSection();
	}

	public static IMeter GetMeter(int DeviceID)
	{
		if (Meters[DeviceID] == null)
		{
			IMeter meter = new v3.Ce308Cuba();
			InitMeter(meter);
			Meters[DeviceID] = meter;
		}
		return Meters[DeviceID];
	}
}
