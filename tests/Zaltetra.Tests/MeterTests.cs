/*
 * Builds a meter with exactly one page in each of the config, state, data, journal and command
 * sections, plus one info item. It then reads these back through the host-facing section calls.
 * The page ids run from 1 to 5, and their caption ids from 100 to 104, in section order, which the
 * first test relies on. The later tests attach handlers to the kept parameter and group, or add
 * more items. They then check the call order of ExecuteValue, GetStateValue, ExecuteCommand and
 * GetInformation.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Data;
using Zaltetra.Journal;
using Zaltetra.State;
using Zaltetra.Command;
using Zaltetra.Information;

namespace Zaltetra.Tests
{
	/// <summary>
	/// A meter described with one item in each section, read back as the host reads it.
	/// </summary>
	public unsafe class MeterTests
	{
		ZALTETRA_Meter meter = new ZALTETRA_Meter();
		/// <summary>
		/// Kept as a field so tests can attach read and write handlers after the constructor adds
		/// it to the page.
		/// </summary>
		ConfigParametr parametr = new ConfigParametr(400, ParameterAccessType.ReadWrite, 0);
		ConfigGroup group = new ConfigGroup(200);

		public MeterTests()
		{
			// Pages are added in the same order as the sections array of the first test. That
			// keeps desc.ID equal to i + 1.
			ConfigItem config = new ConfigItem(1, 100, true);
			ConfigEditorLookupTable list = new ConfigEditorLookupTable();
			list.AddItem(500, 7);
			// The lookup table's editor id, returned by config.AddEditor, is tied to the
			// parameter.
			parametr.AddEditor(config.AddEditor(list));
			group.AddValue(300);
			group.AddParametr(parametr);
			config.AddGroup(group);
			meter.AddItem(config);

			StateItem state = new StateItem(2, 101, true);
			StateGroup stateGroup = new StateGroup(201);
			stateGroup.AddValue(301);
			StateParametr stateParametr = new StateParametr(401, -1);
			stateParametr.AddViewer(state.AddViewer(new DateTimeEditor("HH:mm")));
			stateGroup.AddParametr(stateParametr);
			state.AddGroup(stateGroup);
			meter.AddItem(state);

			DataItem data = new DataItem(3, 102, true);
			data.InitDataItem(true, true, 1, 5, 30);
			data.AddMC(new DataMC(600, 3, 1, 10));
			data.AddTarif(700);
			meter.AddItem(data);

			JJournal journal = new JJournal(4, 103);
			journal.AddJSource(new JSource(800, 5));
			JEventValue eventValue = new JEventValue(900, "", JEventValue.ViewerTypes.ListBox);
			eventValue.AddItem(901);
			journal.AddJEventValue(eventValue);
			meter.AddItem(journal);

			CommandItem command = new CommandItem(5, 104, false);
			// The command page is the only one built hidden. The first test expects Visible to be
			// false for COMMAND alone.
			command.AddValue(new CommandValue(1000, command.AddEditor(new IntegerEditor(1, 9, "F0"))));
			meter.AddItem(command);

			meter.Info.AddInfoItem(new InfoItem(1100));
		}

		[Fact]
		public void EachSectionGivesBackItsItem()
		{
			SectionType[] sections = { SectionType.CONFIG, SectionType.STATE, SectionType.DATA, SectionType.JOURNAL, SectionType.COMMAND };
			for (int i = 0; i < sections.Length; i++)
			{
				int count = 0;
				ITEM_DESC40 desc = new ITEM_DESC40();
				meter.GetItemsCount((byte)sections[i], &count);
				meter.GetItemDescription40((byte)sections[i], 0, &desc);
				Assert.Equal(1, count);
				Assert.Equal(i + 1, desc.ID);
				Assert.Equal(100 + i, desc.CaptionID);
				// Each page is a top-level PAGE item, so its ParentID is -1.
				Assert.Equal(sections[i] != SectionType.COMMAND, desc.Visible);
				Assert.Equal(-1, desc.ParentID);
				Assert.Equal((byte)ItemType.PAGE, desc.type);
				Assert.Equal((byte)sections[i], desc.section);
			}
		}

		[Fact]
		public void ConfigPageGivesBackGroupsParametersValuesAndEditors()
		{
			CONFIG_DESC config;
			GROUP_DESC groupDesc;
			PARAMETER_DESC parametrDesc;
			EDITOR_DESC editorDesc;
			EDITOR_ITEM_DESC itemDesc;
			int caption, editorID, editors;
			// GetEditorItemDesc writes the item's value text into this buffer. Lookup item 7 reads
			// back as "7".
			char* value = stackalloc char[16];
			itemDesc.ValueBuffer = value;
			meter.Config.GetConfigDesc(1, &config);
			meter.Config.GetGroupDesc(1, 0, &groupDesc);
			meter.Config.GetParameterDesc(1, 0, 0, &parametrDesc);
			meter.Config.GetValueDesc(1, 0, 0, &caption);
			meter.Config.GetValueEditor(1, 0, 0, 0, &editorID);
			meter.Config.GetEditorCount(1, &editors);
			meter.Config.GetEditorDesc(1, editorID, &editorDesc);
			meter.Config.GetEditorItemDesc(1, editorID, 0, &itemDesc);

			Assert.Equal(1, config.GroupCount);
			Assert.Equal(new[] { 200, 1, 1 }, new[] { groupDesc.CaptionID, groupDesc.ParameterCount, groupDesc.ValueCount });
			Assert.Equal(400, parametrDesc.CaptionID);
			// A parameter created with ParameterAccessType.ReadWrite reports ParamType 2.
			Assert.Equal(2, parametrDesc.ParamType);
			Assert.Equal(300, caption);
			Assert.Equal(new[] { 0, 1 }, new[] { editorID, editors });
			Assert.Equal(1, editorDesc.EditorType);
			Assert.Equal(1, editorDesc.ItemCount);
			Assert.Equal(500, itemDesc.CaptionID);
			Assert.Equal("7", new string(value));
		}

		[Fact]
		public void StateDataJournalCommandAndInfoGiveBackTheirDescriptors()
		{
			STATE_GROUP_DESC stateGroup;
			VIEWER_DESC viewer;
			DATA_DESC data;
			MC_DESC mc;
			TARIFF_DESC tariff;
			JOURNAL_SOURCE_DESC source;
			EVENT_VALUE_DESC eventValue;
			COMMAND_VALUE_DESC commandValue;
			EDITOR_DESC editor;
			int parametr, value, viewerID, viewers, eventItem, infoCount, info, commandValues;
			char* format = stackalloc char[16];
			char* minimum = stackalloc char[16];
			char* maximum = stackalloc char[16];
			// viewer, eventValue and editor share one format buffer. Each later call overwrites
			// it, so each format is checked right after its own read.
			viewer.Format = format;
			eventValue.Format = format;
			editor.Format = format;
			editor.MinLimit = minimum;
			editor.MaxLimit = maximum;

			meter.State.GetStateGroupDesc(2, 0, &stateGroup);
			meter.State.GetStateParameterDesc(2, 0, 0, &parametr);
			meter.State.GetStateValueDesc(2, 0, 0, &value);
			meter.State.GetStateValueViewer(2, 0, 0, 0, &viewerID);
			meter.State.GetViewerCount(2, &viewers);
			meter.State.GetViewerDesc(2, viewerID, &viewer);
			Assert.Equal(new[] { 201, 1, 1, 401, 301, 0, 1 }, new[] { stateGroup.CaptionID, stateGroup.ParameterCount, stateGroup.ValueCount, parametr, value, viewerID, viewers });
			// The DateTimeEditor viewer reports type 3, and the "HH:mm" format is checked before
			// the command editor overwrites it.
			Assert.Equal(3, viewer.ViewerType);
			Assert.Equal("HH:mm", new string(format));

			meter.Data.GetDataDesc(3, &data);
			meter.Data.GetMCDesc(3, 0, &mc);
			meter.Data.GetTariffDesc(3, 0, &tariff);
			// InitDataItem's last two arguments come back as PeriodType 5 and PeriodCount 30. MCID
			// comes back as 0.
			Assert.Equal(new[] { 1, 1, 5, 30, 600, 0, 700, 0 }, new[] { data.MCCount, data.TariffCount, data.PeriodType, data.PeriodCount, mc.CaptionID, mc.MCID, tariff.CaptionID, tariff.TariffID });

			meter.Journal.GetJournalSourceDesc(4, 0, &source);
			meter.Journal.GetEventValueDesc(4, 0, &eventValue);
			meter.Journal.GetEventValueItemDesc(4, 0, 0, &eventItem);
			Assert.Equal(new[] { 800, 5, 900, 4, 1, 901 }, new[] { source.CaptionID, source.SourceID, eventValue.CaptionID, eventValue.ViewerType, eventValue.ItemCount, eventItem });

			meter.Command.GetCommandValueCount(5, &commandValues);
			meter.Command.GetCommandValueDesc(5, 0, &commandValue);
			meter.Command.GetCommandEditorDesc(5, commandValue.EditorID, &editor);
			Assert.Equal(new[] { 1, 1000, 0, 5 }, new[] { commandValues, commandValue.CaptionID, commandValue.EditorID, editor.EditorType });
			// The IntegerEditor's format and limits come back as text: "F0", "1" and "9".
			Assert.Equal(new[] { "F0", "1", "9" }, new[] { new string(format), new string(minimum), new string(maximum) });

			meter.Info.GetInfoCount(&infoCount);
			meter.Info.GetInfoDesc(0, &info);
			Assert.Equal(new[] { 1, 1100 }, new[] { infoCount, info });
		}

		[Fact]
		public void ExecuteValueReadsAndWritesThroughTheParameterHandlers()
		{
			List<string> calls = new List<string>();
			ModuleSession.Open = s => calls.Add("open " + s.dAddress);
			ModuleSession.Close = s => calls.Add("close " + s.dAddress);
			parametr.OnRead += (sender, session, request, cb) => calls.Add(Describe("read", sender, request));
			parametr.OnWrite += (sender, session, request, cb) => calls.Add(Describe("write", sender, request));
			int buffer = 42;
			VALUE* values = stackalloc VALUE[2];
			// Both values point at the same parameter, and both buffers hold 42. Their ValueIDs
			// differ.
			values[0] = new VALUE { ConfigID = 1, GroupID = 0, ParameterID = 0, ValueID = 0, VBuffer = &buffer };
			values[1] = new VALUE { ConfigID = 1, GroupID = 0, ParameterID = 0, ValueID = 1, VBuffer = &buffer };
			SESSION session = new SESSION { dAddress = 7 };

			// Action 0 reads and action 1 writes. Each call opens a session to dAddress 7 and
			// closes it after the handler.
			meter.Config.ExecuteValue(session, 0, values, 2, null);
			meter.Config.ExecuteValue(session, 1, values, 1, null);

			// The read gets both values, so GetValue(1) is 42. The write is given a count of 1, so
			// GetValue(1) is null and prints "-".
			Assert.Equal(new[] { "open 7", "read 1,0,0 42 last 42", "close 7", "open 7", "write 1,0,0 42 last -", "close 7" }, calls);
		}

		[Fact]
		public void GroupStoppedBeforeExecutionSkipsItsParameters()
		{
			bool read = false;
			ModuleSession.Open = s => { };
			ModuleSession.Close = s => { };
			parametr.OnRead += (sender, session, request, cb) => read = true;
			// Setting isStopByGroup before the group executes makes ExecuteValue skip the group's
			// parameters, so OnRead never runs.
			group.OnBeforeExecuteGroup += (sender, session, action, configID, groupID, values, cb) => sender.isStopByGroup = true;
			VALUE* value = stackalloc VALUE[1];
			value[0] = new VALUE { ConfigID = 1 };

			meter.Config.ExecuteValue(new SESSION(), 0, value, 1, null);

			Assert.False(read);
		}

		[Fact]
		public void StateValuesReachTheirGroupAndTheSessionIsClosed()
		{
			List<string> calls = new List<string>();
			ModuleSession.Close = s => calls.Add("close");
			StateItem state = new StateItem(6, 105, true);
			StateGroup stateGroup = new StateGroup(202);
			// The handler gets the requested values as pointers. Setting *isOpenSes asks
			// GetStateValue to close the session once the group is done.
			stateGroup.OnGetGroupValue += (sender, session, values, cb, isOpenSes) =>
			{
				*isOpenSes = true;
				foreach (IntPtr value in values)
					calls.Add("value " + StateSection.GetValue(value)->ValueID);
			};
			state.AddGroup(new StateGroup(203));
			state.AddGroup(stateGroup);
			meter.AddItem(state);
			VALUE* values = stackalloc VALUE[2];
			// GroupID 1 is the second group added, so both values go to stateGroup and not to
			// group 203.
			values[0] = new VALUE { ConfigID = 6, GroupID = 1, ValueID = 0 };
			values[1] = new VALUE { ConfigID = 6, GroupID = 1, ValueID = 1 };

			meter.State.GetStateValue(new SESSION(), values, 2, null);

			// Values arrive in request order, and the close comes only after the group handler.
			Assert.Equal(new[] { "value 0", "value 1", "close" }, calls);
		}

		class CountingValue : CommandValue
		{
			public int Count;
			public CountingValue() : base(1001, 0) { }
			public override int Execute(SESSION Session, COMMAND_VALUE* pValue)
			{
				// Adds the int in the value's buffer to the total. Once the total passes 5 it
				// returns 3, which counts as a failure.
				Count += *(int*)pValue->VBuffer;
				return Count > 5 ? 3 : 0;
			}
		}

		[Fact]
		public void CommandRunsItsValuesAndStopsAtTheFirstFailure()
		{
			CommandItem command = new CommandItem(7, 106, true);
			CountingValue value = new CountingValue();
			command.AddValue(value);
			meter.AddItem(command);
			int buffer = 4;
			COMMAND_VALUE* values = stackalloc COMMAND_VALUE[3];
			for (int i = 0; i < 3; i++)
				values[i] = new COMMAND_VALUE { ValueID = 0, VBuffer = &buffer };

			// The buffer holds 4. The first value makes the count 4 and returns 0. The second
			// makes it 8 and returns 3, so ExecuteCommand stops and the third value never runs.
			int result = meter.Command.ExecuteCommand(new SESSION(), 7, values, 3);

			Assert.Equal(3, result);
			Assert.Equal(8, value.Count);
		}

		[Fact]
		public void InformationGivesEachItemTheTextOfTheMetersAnswer()
		{
			InfoItem snumb = new InfoItem(1101, "SNUMB()");
			// The handler replaces the shown text with the part Tools.GetSnumbPart picks from the
			// answer.
			snumb.OnSetReadValue += (string readValue, ref string showValue) => showValue = Tools.GetSnumbPart(readValue);
			meter.Info.AddInfoItem(snumb);
			// Only the SNUMB() request gets an answer, and any other name reads "ERR".
			meter.Info.ReadValue = name => name == "SNUMB()" ? "3HE22123=F*0410-B" : "ERR";
			char* text = stackalloc char[32];
			INFO_DESC* info = stackalloc INFO_DESC[1];
			// InfoID 1 is the second info item, snumb, because item 1100 was added first in the
			// constructor.
			info[0] = new INFO_DESC { InfoID = 1, Desc = text };

			meter.Info.GetInformation(new SESSION(), info, 1, null);

			Assert.Equal("3HE22123", new string(text));
			// The assertion expects State 1 once the item has its text.
			Assert.Equal(1, info[0].State);
		}

		static string Describe(string action, ConfigParametr sender, ConfigRequest request)
		{
			// GetValue(1) is null when the request holds only one value, so the last value prints
			// as "-".
			VALUE* last = request.GetValue(1);
			return string.Format("{0} {1},{2},{3} {4} last {5}", action, request.ConfigID, request.GroupID, request.ParameterID,
				request.GetValue(0)->VALInt, last == null ? "-" : last->VALInt.ToString());
		}
	}
}
