using System;

using Zaltetra.Config;

namespace dlms_vers_v3 {
	partial class CTimeItem : ConfigItem {
		/// <summary>
		/// Builds the session-time settings. If any step throws, the item is disposed before the
		/// exception leaves.
		/// </summary>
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
					// Values run from 1 to 12 for ids 1640..1651.
					configTMIN.AddItem(i, i - 1639);
				}
				int idAddToconfTMIN = AddEditor(configTMIN);



				ConfigIndex configTHOUR = new ConfigIndex();
				// Hour values 0..31.
				for (int i = 0; i < 32; i++)
					configTHOUR.AddItem(i + 2050, i);
				int idAddToconfTHOUR = AddEditor(configTHOUR);


				ConfigIndex configTSUTKI = new ConfigIndex();
				// Day values start at 1, so 0 cannot be chosen.
				for (int i = 1; i < 24; i++)
					configTSUTKI.AddItem(i + 2100, i);
				int idAddToconfTSUTKI = AddEditor(configTSUTKI);


				ConfigIndex configTD = new ConfigIndex();
				for (int i = 0; i < 2; i++)
					configTD.AddItem(i + 1652, i);
				int idAddToconfTD = AddEditor(configTD);

				// Editor ids are passed in the order they were added.
				AddGroup(CreateTRSUMGroup(idAddToconfTD, idAddToconfTSUTKI, idAddToconfTHOUR, idAddToconfTMIN));
				constSuccess = true;
			}
			finally {
				if(!constSuccess) {
					Dispose(true);
				}
			}
		}
	}

	/// <summary>
	/// Holiday date record; gr is 0 for an error and 1 for a date.
	/// </summary>
	class ExDateFixed
	{
		public int dd = 0;
		public int mm = 0;
		public int yy = 0;
		public int gr = 0; // 0-Ошibкa, 1-Дaтa

		/// <summary>
		/// The week argument is not stored.
		/// </summary>
		public ExDateFixed(int week, int dd, int mm, int yy, int gr)
		{
			this.dd = dd;
			this.yy = yy;
			this.mm = mm;
			this.gr = gr;
		}

		public ExDateFixed()
		{
		}

		public void SetNull()
		{
			dd = 0;
			mm = 0;
			// Year 2000 marks the cleared state; IsNull also accepts 0 and 0xFFFF.
			yy = 2000;
			gr = 0;
		}

		public bool IsNull()
		{
			return (dd == 0) && (mm == 0) && ((yy == 0) || (yy == 0xFFFF) || (yy == 2000)) && (gr == 0);
		}

		/// <summary>
		/// A cleared record is never an error, even though its gr is 0.
		/// </summary>
		public bool isError()
		{
			if (IsNull())
				return false;
			return gr == 0;
		}

		public bool isDateError()
		{
			if (IsNull())
				return false;
			// Year 2000 counts as a bad date because it is the empty marker.
			return ((dd == 0) || (mm == 0) || (yy == 0) || (yy == 2000));
		}
	}
	//! @ingroup Parametrization
	//! @brief Для хранения типов параметров сбоя
	class CExdayFixedParameter
	{
		public static int firstIndex=1;
	}
	class CDTParametr
	{

	}
}
