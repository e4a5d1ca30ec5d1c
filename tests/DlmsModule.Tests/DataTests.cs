/*
 * Checks the data readers end to end. Each test loads OBIS objects into the meter by class and
 * attribute, wraps one reader's item in a DataSection and hands it host-style request arrays. It
 * then asserts on the Value, State and DT the section wrote back. Requests start with State -1, so
 * a request the reader did not answer still holds -1. The meter clock set in the constructor is
 * the "now" that the profile and DLMS v1 quality reads compare against.
 */
using System;
using DlmsProt;
using dlms_vers;
using dlms_vers_v3;
using Xunit;
using Zaltetra;
using Zaltetra.Data;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The data readers through the data section as a host calls it (GetDataInfo, GetMCInfo,
	/// GetData over the host's records), against one meter of the protocol library stand-in.
	/// </summary>
	public unsafe class DataTests : StandInMeterTest
	{
		/// <summary>
		/// State every request starts with; an assertion that a request still holds it shows the
		/// reader left that request alone.
		/// </summary>
		const int WRITING = -1;

		public DataTests()
		{
			// Meter clock (class 8, attribute 2) fixed at 14 Dec 2026 12:00. The profile test's
			// request for 1 Jan 2027 lies after it, and the DLMS v1 quality test gets day 14 back
			// in DDT.
			meter.Set("0.0.1.0.0.255", 8, 2, "dt 2026-12-14T12:00:00");
		}

		public override void Dispose()
		{
			// The session opened for the meter is closed here, before the base class's own cleanup
			// runs.
			Prot.dll.dlms_CloseSession(session);
			base.Dispose();
		}

		static DATA Req(int dataID, int mc, int tariff, DateTime dt)
		{
			// Value is left unset; DataID, MCID, TariffID and the date buffer DT select what the
			// reader answers.
			DATA d = new DATA { DataID = dataID, MCID = mc, TariffID = tariff, State = WRITING };
			Tools.SetDateToBuffer(&d.DT, dt);
			return d;
		}

		void Read(DataItem item, DATA[] reqs)
		{
			// A fresh section per call, so items from earlier reads are not in it; the open flag
			// starts false for each read.
			DataSection section = new DataSection();
			section.AddItem(item);
			bool open = false;
			fixed (DATA* p = reqs)
			{
				// The array is pinned only for this call; the section writes Value, State and
				// sometimes DT straight into these structs, which the caller then asserts on.
				section.GetData(session, p, (uint)reqs.Length, null, &open);
			}
		}

		static void Register(Meter m, string obis, int ic, string value, int scaler, int unit)
		{
			// Attribute 2 is the raw value and attribute 3 the scaler_unit pair. The assertions
			// show the raw value times 10^scaler, then divided by 1000 for units 27 and 30 but not
			// for unit 35.
			m.Set(obis, ic, 2, value);
			m.Set(obis, ic, 3, string.Format("struct(i8 {0}, enum {1})", scaler, unit));
		}

		[Fact]
		public void CurrentEnergyByTariffAndPhase()
		{
			// Worked: 1234567 × 10^0 / 1000 = 1234.567 for MCID 0 tariff 0. 4000 × 10^2 / 1000 =
			// 400 for the register read as tariff 6. 77 / 1000 = 0.077 for MCID 1.
			Register(meter, "1.0.1.8.0.255", 3, "u32 1234567", 0, 30);
			Register(meter, "1.0.1.8.1.255", 3, "u32 1000000", 0, 30);
			Register(meter, "1.0.21.8.0.255", 3, "u32 4000", 2, 30);
			Register(meter, "1.0.2.8.0.255", 3, "u32 77", 0, 30);
			DateTime now = new DateTime(2026, 12, 14, 12, 0, 0);
			// Tariff 2 has no register set, so the fifth request is expected to stay at WRITING.
			DATA[] reqs = { Req(5, 0, 0, now), Req(5, 0, 1, now), Req(5, 0, 6, now), Req(5, 1, 0, now), Req(5, 0, 2, now) };

			Read(new ReadDataCurrent1_9().CreateItem(5, 8709, true), reqs);

			Assert.Equal(1234.567, reqs[0].Value, 6);
			Assert.Equal(1000.0, reqs[1].Value, 6);
			Assert.Equal(400.0, reqs[2].Value, 6);
			Assert.Equal(0.077, reqs[3].Value, 6);
			Assert.Equal(WRITING, reqs[4].State);
		}

		[Fact]
		public void QualityValuesComeFromRegistersWithScalerAndMissingOnesStayUnread()
		{
			Register(meter, "1.0.9.7.0.255", 3, "u32 12345", 0, 27);
			Register(meter, "1.0.12.7.0.255", 3, "u16 2301", -1, 35);
			DateTime now = new DateTime(2026, 12, 14, 12, 0, 0);
			DATA[] reqs = { Req(20, 0, 0, now), Req(20, 5, 0, now), Req(20, 6, 0, now) };

			// MCID 0 reads 1.0.9.7.0 (12345 / 1000 = 12.345). MCID 5 reads 1.0.12.7.0 with scaler
			// -1 and no division (2301 × 0.1 = 230.1). MCID 6 has no register and stays unread.
			Read(new SpodesDataQual1_9().CreateItem208(20, 8708, true), reqs);

			Assert.Equal(12.345, reqs[0].Value, 6);
			Assert.Equal(0, reqs[0].State);
			Assert.Equal(230.1, reqs[1].Value, 6);
			Assert.Equal(WRITING, reqs[2].State);
		}

		void MonthProfile(string obis, DateTime first, DateTime second)
		{
			// Capture objects are the clock first, then three class-3 registers by attribute 2, in
			// the order 1.0.1.8.0, 1.0.1.8.1, 1.0.2.8.0; each column's scaler is taken from the
			// register object the test sets.
			meter.Set(obis, 7, 3, "array(struct(u16 8, hex 0000010000FF, i8 2, u16 0), struct(u16 3, hex 0100010800FF, i8 2, u16 0), struct(u16 3, hex 0100010801FF, i8 2, u16 0), struct(u16 3, hex 0100020800FF, i8 2, u16 0))");
			// Two rows, each a capture time followed by one value per register column; the first
			// row holds the earlier period.
			meter.Set(obis, 7, 2, string.Format("array(struct(dt {0:s}, u32 1000000, u32 400000, u32 5000), struct(dt {1:s}, u32 1500000, u32 600000, u32 7000))", first, second));
		}

		[Fact]
		public void MonthAndDayArchivesGiveEachTariffOfTheirMonthOrDay()
		{
			// Register values are zero and only their scalers matter, because the archive values
			// asserted below come from the profiles.
			Register(meter, "1.0.1.8.0.255", 3, "u32 0", 0, 30);
			Register(meter, "1.0.1.8.1.255", 3, "u32 0", 0, 30);
			Register(meter, "1.0.2.8.0.255", 3, "u32 0", 1, 30);
			MonthProfile("1.0.98.1.0.255", new DateTime(2026, 11, 1), new DateTime(2026, 12, 1));
			MonthProfile("1.0.98.2.0.255", new DateTime(2026, 12, 12), new DateTime(2026, 12, 13));
			SpodesDataArchiv1_9 archiv = new SpodesDataArchiv1_9();

			// Month rows match by date. 1 Dec gives 1500000 / 1000 = 1500, and tariff 1 gives
			// 600000 / 1000 = 600. MCID 1 on 1 Nov gives 5000 × 10^1 / 1000 = 50. MCID 2 has no
			// column and 1 Oct has no row, so both stay WRITING.
			DATA[] month = { Req(13, 0, 0, new DateTime(2026, 12, 1)), Req(13, 0, 1, new DateTime(2026, 12, 1)), Req(13, 1, 0, new DateTime(2026, 11, 1)), Req(13, 2, 0, new DateTime(2026, 12, 1)), Req(13, 0, 0, new DateTime(2026, 10, 1)) };
			Read(archiv.CreateItemMonthByTarifs(13, 8720, true), month);
			Assert.Equal(1500.0, month[0].Value, 6);
			Assert.Equal(600.0, month[1].Value, 6);
			Assert.Equal(50.0, month[2].Value, 6);
			Assert.Equal(0, month[2].State);
			Assert.Equal(WRITING, month[3].State);
			Assert.Equal(WRITING, month[4].State);

			// The day archive reads the second profile: 12 Dec tariff 1 is 400000 / 1000 = 400,
			// and 13 Dec tariff 0 is 1500000 / 1000 = 1500.
			DATA[] day = { Req(11, 0, 1, new DateTime(2026, 12, 12)), Req(11, 0, 0, new DateTime(2026, 12, 13)) };
			Read(archiv.CreateItemDayByTarifs(11, 8722, true), day);
			Assert.Equal(400.0, day[0].Value, 6);
			Assert.Equal(1500.0, day[1].Value, 6);
		}

		[Fact]
		public void MaximumPowerIsDatedWithItsTime()
		{
			Register(meter, "1.0.1.6.0.255", 4, "u32 5400", 0, 27);
			// Attribute 5 of the class-4 register is its capture time; the reader writes it into
			// the request's DT in place of the asked date.
			meter.Set("1.0.1.6.0.255", 4, 5, "dt 2026-12-03T18:30:00");
			DATA[] reqs = { Req(28, 0, 0, new DateTime(2026, 12, 14)) };

			Read(new SpodesDataArchiv1_9().CreateItemMaxPowep(28, 10684, true), reqs);

			Assert.Equal(5.4, reqs[0].Value, 6);
			Assert.Equal(new DateTime(2026, 12, 3, 18, 30, 0), Tools.ToDateTime(reqs[0].DT));
		}

		[Fact]
		public void LoadProfileGivesIntervalChannelsAndStatesAndAnEmptyIntervalGivesNone()
		{
			// Capture period of 1800 s; GetDataInfo reports it as 30, i.e. in minutes.
			meter.Set("1.0.0.8.4.255", 1, 2, "u16 1800");
			Register(meter, "1.0.1.29.0.255", 3, "u32 0", 0, 30);
			meter.Set("1.0.99.1.0.255", 7, 3, "array(struct(u16 8, hex 0000010000FF, i8 2, u16 0), struct(u16 3, hex 0100011D00FF, i8 2, u16 0))");
			meter.Set("1.0.99.1.0.255", 7, 2, "array(struct(dt 2026-12-14T00:30:00, u32 250), struct(dt 2026-12-14T01:00:00, u32 300))");
			DataItem item = new SpodesDataArchiv1_9().CreateItemPrf(25, 7910, true);
			DataSection section = new DataSection();
			section.AddItem(item);
			bool open = false;

			// Only DataID is set; GetDataInfo fills the rest of the struct for the item with that
			// id.
			DATA_INFO info = new DATA_INFO { DataID = 25 };
			section.GetDataInfo(session, &info, 1, &open);
			Assert.Equal(30, info.Interval);
			Assert.Equal(5, info.Type);

			MC_INFO[] mcs = { new MC_INFO { DataID = 25, MCID = 0 }, new MC_INFO { DataID = 25, MCID = 1 } };
			fixed (MC_INFO* p = mcs)
			{
				// Both MCIDs are described in one call, and the asserted PQType differs between
				// channel 0 and channel 1.
				section.GetMCInfo(session, p, 2, null, &open);
			}
			Assert.Equal(1, mcs[0].PQType);
			Assert.Equal(0, mcs[1].PQType);

			// 00:30 and 01:00 match rows (250 / 1000, 300 / 1000). 01:30 has no row and gets State
			// 1. 1 Jan 2027 lies after the meter clock and gets State 3.
			DATA[] reqs = { Req(25, 0, 0, new DateTime(2026, 12, 14, 0, 30, 0)), Req(25, 0, 0, new DateTime(2026, 12, 14, 1, 0, 0)), Req(25, 0, 0, new DateTime(2026, 12, 14, 1, 30, 0)), Req(25, 0, 0, new DateTime(2027, 1, 1)) };
			Read(item, reqs);
			Assert.Equal(0.25, reqs[0].Value, 6);
			Assert.Equal(0, reqs[0].State);
			Assert.Equal(0.3, reqs[1].Value, 6);
			Assert.Equal(1, reqs[2].State);
			Assert.Equal(3, reqs[3].State);

			// Dates before the profile's rows match nothing, so each gets State 1 and a Value of 0
			// rather than staying at WRITING.
			DATA[] empty = { Req(25, 0, 0, new DateTime(2026, 12, 10, 0, 30, 0)), Req(25, 0, 0, new DateTime(2026, 12, 10, 1, 0, 0)) };
			Read(item, empty);
			Assert.All(empty, d => Assert.Equal(1, d.State));
			Assert.All(empty, d => Assert.Equal(0.0, d.Value));
		}

		[Fact]
		public void LoadProfileOfThe1_9MetersDescribesItsColumnsAndReadsThem()
		{
			// Same 1800 s period, reported here through IntervalTime rather than Interval.
			meter.Set("1.0.0.8.4.255", 1, 2, "u16 1800");
			Register(meter, "0.0.16.7.0.255", 3, "u32 0", 0, 30);
			Register(meter, "1.0.32.4.3.255", 3, "u16 0", -1, 35);
			// Columns are the clock, then 0.0.16.7.0 (scaler 0) and 1.0.32.4.3 (scaler -1); MCID 0
			// reads the first register column and MCID 1 the second.
			meter.Set("1.0.99.1.0.255", 7, 3, "array(struct(u16 8, hex 0000010000FF, i8 2, u16 0), struct(u16 3, hex 0000100700FF, i8 2, u16 0), struct(u16 3, hex 0100200403FF, i8 2, u16 0))");
			meter.Set("1.0.99.1.0.255", 7, 2, "array(struct(dt 2026-12-14T00:30:00, u32 250, u16 2301), struct(dt 2026-12-14T01:00:00, u32 300, u16 2299))");
			DataSection section = new DataSection();
			section.AddItem(new DataPrfSpds2().CreateItemPrf(421, 7910, true));
			bool open = false;

			DATA_INFO info = new DATA_INFO { DataID = 421 };
			section.GetDataInfo(session, &info, 1, &open);
			Assert.Equal(30, info.IntervalTime);
			Assert.Equal(1, info.ResFlags);

			MC_INFO[] mcs = { new MC_INFO { DataID = 421, MCID = 0 }, new MC_INFO { DataID = 421, MCID = 1 }, new MC_INFO { DataID = 421, MCID = 2 } };
			fixed (MC_INFO* p = mcs)
			{
				section.GetMCInfo(session, p, 3, null, &open);
			}
			// MCID 2 has no column in the profile, yet its description is still filled, with
			// zeros.
			Assert.Equal(new[] { 1, 34, 0 }, Array.ConvertAll(mcs, m => m.PQType));
			Assert.Equal(new[] { 10, 0, 0 }, Array.ConvertAll(mcs, m => m.PQMSU));

			// Requests need not be in time order. 01:00 MCID 0 gives 300 / 1000 = 0.3, 00:30 MCID
			// 1 gives 2301 × 0.1 = 230.1, and 01:30 has no row, so it gets State 1.
			DATA[] reqs = { Req(421, 0, 0, new DateTime(2026, 12, 14, 1, 0, 0)), Req(421, 1, 0, new DateTime(2026, 12, 14, 0, 30, 0)), Req(421, 0, 0, new DateTime(2026, 12, 14, 1, 30, 0)) };
			fixed (DATA* p = reqs)
			{
				section.GetData(session, p, 3, null, &open);
			}
			Assert.Equal(0.3, reqs[0].Value, 6);
			Assert.Equal(230.1, reqs[1].Value, 6);
			Assert.Equal(1, reqs[2].State);
		}

		[Fact]
		public void QualityOfTheDlmsV1MeterReadsTheSecondSensorOnlyWhenItHasOne()
		{
			Register(meter, "1.0.21.7.0.255", 3, "i32 1500", 0, 27);
			Register(meter, "1.0.41.7.0.255", 3, "i32 700", 0, 27);
			// With 32768 in this object the reader also answers MCID 1; later the test writes 5
			// here, and MCID 1 then stays unread.
			meter.Set("0.0.96.1.3.255", 1, 2, "u16 32768");
			DataSection section = new DataSection();
			section.AddItem(new dlms_vers_v1.ReadDataQual().CreateItem208(20));
			bool open = false;
			DATETIME_EX asked = new DATETIME_EX { Year = 2026, Month = 12, Day = 1 };
			// The DATA_EX form carries two dates, CDT and DDT, both set to 1 Dec; after GetData40,
			// DDT holds day 14, the meter clock's day.
			DATA_EX[] reqs = { new DATA_EX { DataID = 20, MCID = 0, CDT = asked, DDT = asked, State = WRITING }, new DATA_EX { DataID = 20, MCID = 1, CDT = asked, DDT = asked, State = WRITING } };
			fixed (DATA_EX* p = reqs)
			{
				section.GetData40(session, p, 2, null, &open);
			}
			// 1500 and 700 with scaler 0 and unit 27 give 1.5 and 0.7.
			Assert.Equal(1.5, reqs[0].Value, 6);
			Assert.Equal(0.7, reqs[1].Value, 6);
			Assert.Equal(14, reqs[1].DDT.Day);

			meter.Set("0.0.96.1.3.255", 1, 2, "u16 5");
			DATA[] one = { Req(20, 0, 0, DateTime.Now), Req(20, 1, 0, DateTime.Now) };
			// Read again through the DATA form after the object changed to 5: MCID 0 still reads
			// 1.5, while MCID 1 is left at WRITING.
			Read(new dlms_vers_v1.ReadDataQual().CreateItem208(20), one);
			Assert.Equal(1.5, one[0].Value, 6);
			Assert.Equal(WRITING, one[1].State);
		}
	}
}
