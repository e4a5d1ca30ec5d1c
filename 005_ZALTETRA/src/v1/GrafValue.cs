/*
 * Holds one tariff schedule entry of hour, minute and tariff, parsed from and written back to a
 * six-digit HHMMTT text record, and orders entries by time with tariff-less entries last.
 */
using System;


namespace v1
{
	class GrafValue : IComparable
	{
		public int Tariff;
		public int Hour;
		public int Minute;

		public GrafValue( int hh, int mm, int tt )
		{
			this.Tariff = tt;
			this.Hour = hh;
			this.Minute = mm;
		}
		/// <summary>
		/// Record valueI starts at character 6*valueI; with data "073002" and valueI 0 this gives
		/// 07:30, tariff 2. A short string or non-digits throws.
		/// </summary>
		public GrafValue( string data, int valueI )
		{
			int dataindex = valueI * 6;

			Hour = int.Parse( data.Substring( dataindex, 2 ) );
			Minute = int.Parse( data.Substring( dataindex + 2, 2 ) );
			Tariff = int.Parse( data.Substring( dataindex + 4, 2 ) );
		}
		public GrafValue( )
		{
		}
		public string GetWriteValue( )
		{
			return string.Format( "{0:D2}{1:D2}{2:D2}", this.Hour, this.Minute, this.Tariff );
		}
		public bool IsNull( )
		{
			return (Hour == 0 && Minute == 0 && Tariff == 0);
		}
		public bool IsErrTarif( )
		{
			if( IsNull( ) ) return false;
			return this.Tariff == 0;
		}
		public static bool operator == ( GrafValue x, GrafValue y )
		{
			bool ret = (x.Hour == y.Hour && x.Minute == y.Minute && x.Tariff == y.Tariff);
			return ret;
		}
		public static bool operator != ( GrafValue x, GrafValue y )
		{
			bool ret = (x == y);
			return !ret;
		}
		public int TimeInMinutes( )
		{
			// A tariff of 0 maps to 9999999 minutes, above any real time of day, so sorting puts
			// such entries after all others.
			if( Tariff == 0 )
				return 9999999;
			else
				return Hour * 60 + Minute;
		}
		public virtual int CompareTo( object obj )
		{
			if( obj == null )
				return 1;
			if( obj.GetType( ) == typeof( GrafValue ) )
			{
				GrafValue v = (GrafValue)obj;
				int thisint = this.TimeInMinutes( );
				int thatint = v.TimeInMinutes( );
				return thisint.CompareTo( thatint );
			}
			throw new ArgumentException( "object is not a GrafValue" );
		}
	}
}
