using System;
using System.IO;

namespace audit
{
	/// <summary>
	/// One audit entry: who ran which request on which device, and with what result.
	/// </summary>
	public struct AUDIT_EVENT
	{
		public int SectionID;
		public int PageID;
		public uint ObjectAddress;
		public uint DeviceAddress;
		public string DeviceIdentifier;
		public DateTime DT;
		public byte EventType;
		public byte UserType;
		public string UserName;
		public string ActionDesc;
		public string ResultDesc;
	}

	/// <summary>
	/// Keeps the audit journal: each event is appended as one tab-separated line to the audit
	/// file of its day in the audit folder.
	/// </summary>
	public class cAudit
	{
		public string Folder = "";

		public bool SaveEvents(AUDIT_EVENT Event)
		{
			string folder = Folder != "" ? Folder : AdminTools.cMain.PROG_FOLDER + @"\AUDIT\";

			try
			{
				Directory.CreateDirectory(folder);
				File.AppendAllText(folder + Event.DT.ToString("yyyyMMdd") + ".log",
					String.Join("\t", new string[]
					{
						Event.DT.ToString("dd.MM.yyyy HH:mm:ss"), Event.EventType.ToString(), Event.UserType.ToString(), Event.UserName,
						Event.SectionID.ToString(), Event.PageID.ToString(), Event.ObjectAddress.ToString(), Event.DeviceAddress.ToString(),
						Event.DeviceIdentifier, Event.ActionDesc, Event.ResultDesc
					}) + Environment.NewLine);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
	}
}
