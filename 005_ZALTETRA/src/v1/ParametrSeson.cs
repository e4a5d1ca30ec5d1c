/*
 * Orders season entries for sorting: null entries go after all others, and the rest compare by
 * Month*1000+Day, so 15 March gives 3015.
 */
using System;
using Zaltetra;

namespace v1
{
	class ParametrSeson
	{
		public static int CompareSesByDate( SesonValue x, SesonValue y )
		{
			if( x.IsNull( ) && y.IsNull( ) )
				return 0;
			else
			{
				if( x.IsNull( ) && !y.IsNull( ) )
					return 1;
				else
				{
					if( !x.IsNull( ) && y.IsNull( ) )
						return -1;
				}
			}
			int xint = (x.Month * 1000 + x.Day);
			int yint = (y.Month * 1000 + y.Day);
			return xint.CompareTo( yint );
		}
	}
}
