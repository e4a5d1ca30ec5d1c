/*
 * Builds the time configuration page. It creates a group 3621 holding value 6002 and four index
 * editors with fixed id-to-number mappings. It then adds the time-switch group made by
 * CItem_x07_TimeSwitch, passing it the four editor ids. If any step throws, the item is disposed
 * before the exception leaves the constructor.
 */
using System;

using Zaltetra.Config;

namespace dlms_vers_v3 {
	partial class CTimeItem : ConfigItem {
		public CTimeItem(int idItem) {
			
			Boolean constSuccess = false;
			try {
				Init(idItem, 3621, true);
				ConfigGroup configGroupA = new ConfigGroup(3621);
				configGroupA.AddValue(6002);

				ConfigIndex configTMIN = new ConfigIndex();
				// попадать в программные объекты не будет, поэтому идентификаторы будут начинаться с 1
				// и не будет Off
				for (int i = 1640; i < 1640 + 12; i++)
				{
					// Pairs ids 1640 to 1651 with the numbers 1 to 12.
					configTMIN.AddItem(i, i - 1639);
				}
				int idAddToconfTMIN = AddEditor(configTMIN);



				ConfigIndex configTHOUR = new ConfigIndex();
				// Pairs ids 2050 to 2081 with the numbers 0 to 31.
				for (int i = 0; i < 32; i++)
					configTHOUR.AddItem(i + 2050, i);
				int idAddToconfTHOUR = AddEditor(configTHOUR);


				ConfigIndex configTSUTKI = new ConfigIndex();
				// Starts at 1, pairing ids 2101 to 2123 with the numbers 1 to 23.
				for (int i = 1; i < 24; i++)
					configTSUTKI.AddItem(i + 2100, i);
				int idAddToconfTSUTKI = AddEditor(configTSUTKI);


				ConfigIndex configTD = new ConfigIndex();
				// Pairs 1652 and 1653 with 0 and 1.
				for (int i = 0; i < 2; i++)
					configTD.AddItem(i + 1652, i);
				int idAddToconfTD = AddEditor(configTD);

				// The editor ids must be passed in the order TD, TSUTKI, THOUR, TMIN to match the
				// parameters of CreateTRSUMGroup.
				AddGroup(CreateTRSUMGroup(idAddToconfTD, idAddToconfTSUTKI, idAddToconfTHOUR, idAddToconfTMIN));
				constSuccess = true;
			}
			finally {
				// constSuccess is set only after the last step, so a failure anywhere above
				// reaches Dispose(true).
				if(!constSuccess) {
					Dispose(true);
				}
			}
		}

		/// <summary>
		/// The same time-switch page as CItem_x07_TimeSwitch: its group and handlers.
		/// </summary>
		static ConfigGroup CreateTRSUMGroup(int eTD, int eTSUTKI, int eTHOUR, int eTMIN) {
			return CItem_x07_TimeSwitch.CreateTRSUMGroup(eTD, eTSUTKI, eTHOUR, eTMIN);
		}
	}

	class CDTParametr
	{

	}
}
