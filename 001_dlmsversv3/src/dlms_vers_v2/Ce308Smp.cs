/*
 * Describes one meter model by filling a shared meter object section by section: info items read
 * from OBIS codes, a relay state, a relay command, a data tree, the clock and an event journal.
 * Each Create*Section method works through the Meter property, so every item goes to the object
 * set there, or to the one created by default. The three data reader fields are set only once
 * CreateDataSection runs.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace dlms_vers_v2
{
	using dlms_vers_v1;
	using Zaltetra;
	using Zaltetra.Command;
	using Zaltetra.Config;
	using Zaltetra.Journal;
	/// <summary>
	/// Meter description filled in section by section through the Create*Section methods; every
	/// item lands in the one ZALTETRA_Meter held in the field below.
	/// </summary>
	class Ce308Smp : IMeter
	{
		public virtual ZALTETRA_Meter Meter
		{
			set
			{
				_meter_ = value;
			}

			get
			{
				return _meter_;
			}
		}

		public virtual void CreateInfoSection()
		{

			string name = "";
			String pattern = "";
			// Both serial-number items use OBIS 0,0,96,1,0,255; they differ in ID (2501 and 2502)
			// and in the final flag.
			Meter.Info.AddInfoItem(new InfoSnumb(2501, name, "0,0,96,1,0,255", pattern, false));
			name = "";
			Meter.Info.AddInfoItem(new InfoItemSimple(8101, name, "0,0,96,1,2,255", name));
			Meter.Info.AddInfoItem(new InfoItemDlmsModel(8102, "0,0,96,1,3,255"));
			Meter.Info.AddInfoItem(new InfoSnumb(2502, "", "0,0,96,1,0,255", true));
		}

		public virtual void CreateStateSection()
		{
			Meter.AddItem(StateItemSMPRele.GetItem(0x4B), -1);
		}

		public virtual void CreateConfigSection()
		{

		}

		public virtual void CreateCommandSection()
		{

			CommandItem command = new CommandItem(9, 0xC20, true);

			ListEditor editor = new ListEditor();
			editor.AddItem(8106, (long)0);
			editor.AddItem(8105, (long)1);

			// AddEditor on the command returns the list editor's ID, which links the 0/1 choice
			// (captions 8106 and 8105) to the command value.
			RelayLoadSMPCommandValue value = new RelayLoadSMPCommandValue(0xC3E, command.AddEditor(editor));
			command.AddValue(value);
			Meter.AddItem(command, -1);
		}

		ReadDataSMPQual readDataQual;
		ReadDataSMPCurrent readCurrData;
		ReadDataSMPArchiv readArchivData;

		public virtual void CreateDataSection()
		{
			// The three tree entries are added first; the items after them pass 0, 1 or 2 as the
			// last argument of AddItem, while the other sections pass -1.
			Meter.AddTreeItem(0x51E, true, -1, SectionType.DATA);
			Meter.AddTreeItem(0x51F, true, -1, SectionType.DATA);
			Meter.AddTreeItem(0x520, true, -1, SectionType.DATA);
			readDataQual = new ReadDataSMPQual();
			readCurrData = new ReadDataSMPCurrent();
			readArchivData = new ReadDataSMPArchiv();
			Meter.AddItem(readCurrData.CreateItemSummChanel308Smp(5, 0x2205), 0);
			Meter.AddItem(readCurrData.CreateItemAplusSmp(0x32, 0x2206), 0);
			Meter.AddItem(readArchivData.CreateItemMonth308Smp(12, 0x220F), 0);
			Meter.AddItem(readArchivData.CreateItemAplusMonth308Smp(13, 0x2210), 0);
			
			Meter.AddItem(readArchivData.CreateItemDay308Smp(10, 0x2211), 0);
			Meter.AddItem(readArchivData.CreateItemAplusDay308Smp(11, 0x2212), 0);
			
			Meter.AddItem(readArchivData.CreateItemPrfce308Smp(0x19, 0x1EE6), 1);
			Meter.AddItem(readDataQual.CreateItem308smp(20), 2);
		}

		public virtual void CreateFuncSection()
		{

		}

		public virtual void CreateTimeSection()
		{
			Meter.Time = new TimeIecDlms();
		}

		public virtual void CreateJournalSection()
		{
			Meter.AddItem(JJournals308SMP.CreateJournalSmp(0), -1);
		}
		private ZALTETRA_Meter _meter_ = new ZALTETRA_Meter();

	}
}
