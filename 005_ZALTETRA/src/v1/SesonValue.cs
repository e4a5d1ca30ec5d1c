/*
 * Holds one season entry of month, day and zone, parsed from and written to a six-character MMDDZZ
 * record whose zone is hex, and converted to a three-byte buffer for writing.
 */
using System;
using Zaltetra;

namespace v1
{
	class SesonValue
	{
		public int Day;
		public int Month;
		public int Zone;

		public SesonValue( int dd, int mm, int gr )
		{
			this.Day = dd;
			this.Month = mm;
			this.Zone = gr;
		}
		public SesonValue( string data, int valueI )
		{
			try
			{
				int dataindex = valueI * 6;

				// Record valueI starts at character 6*valueI; "03150A" gives month 3, day 15, zone
				// 10.
				Month = int.Parse( data.Substring( dataindex, 2 ) );
				Day = int.Parse( data.Substring( dataindex + 2, 2 ) );
				string tmp = data.Substring( dataindex + 4, 2 );
				Zone = int.Parse( tmp, System.Globalization.NumberStyles.HexNumber );
			}
			catch( Exception )
			{ 
				Zone = 1; 
			}
			// A month of 0 or above 12, and a day of 0 or above 31, become 1.
			Month = (Month != 0 ? Month : 1);
			Month = (Month <= 12 ? Month : 1);
			Day = (Day != 0 ? Day : 1);
			Day = (Day <= 31 ? Day : 1);
		}
		public SesonValue( )
		{
		}
		public string GetWriteValue( )
		{
			int d = this.Day;
			// The null entry writes "000000" rather than "010100".
			if( d == 1 && this.Month == 1 && this.Zone == 0 )
				return "000000";

			return string.Format( "{0:D2}{1:D2}{2:X2}", this.Month, d, this.Zone );
		}
		public bool IsNull( )
		{
			return (Day == 1 && Month == 1 && Zone == 0);
		}
		public bool IsErr( )
		{
			if( IsNull( ) )
				return false;
			if( Zone == 0 && (Day > 1 || Month > 1) )
				return true;
			else
				return false;
		}
		public static bool operator == ( SesonValue x, SesonValue y )
		{
			bool ret = (x.Day == y.Day && x.Month == y.Month && x.Zone == y.Zone);
			return ret;
		}
		public static bool operator != ( SesonValue x, SesonValue y )
		{
			bool ret = (x == y);
			return !ret;
		}
		public int GetDT( )
		{
			return (Month * 1000 + Day);
		}
		public byte[] GetWriteBuffer( )
		{
			if( this.IsNull( ) )
			{
				byte[ ] ret = new byte[ 3 ];
				ret[ 0 ] = ret[ 1 ] = ret[ 2 ] = 0;
				return ret;
			}
			else
			{
				byte[ ] ret = new byte[ 3 ];
				if( IsNull( ) )
				{
					ret[ 0 ] = ret[ 1 ] = ret[ 2 ] = 0;
				}
				else
				{
					// The layout is zone, then day and month in BCD; the null entry gives three
					// zero bytes.
					ret[ 0 ] = (byte)Zone;
					ret[ 1 ] = (byte)Tools.DecToBCD( Day );
					ret[ 2 ] = (byte)Tools.DecToBCD( Month );
				}
				return ret;
			}

		}
	}
}
