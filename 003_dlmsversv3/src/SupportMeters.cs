/*
 * Fills an IMeter by calling its eight section builders in a fixed order, from commands through to
 * the function links last.
 */
using Zaltetra;
using dlms_vers_v3;

class SupportMeters
{
	private static Ce307_2 MeterCe307;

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
}
