/*
 * Holds command titles with their indexes and sorts them by title through the non-generic
 * IComparer interface.
 */
using System;
using System.Collections;

namespace AdminTools
{
    public class DeviceCommandItem
    {
        public string Title { get; set; }
        public int Index { get; set; }

        public DeviceCommandItem(string title, int index)
        {
            Title = title;
            Index = index;
        }
    }

	public class cDataSorter : IComparer 
	{
		public int Compare(Object x, Object y) {
			// Ordinal comparison goes by character code and is case-sensitive, so "Zeta" sorts
			// before "alpha".
			return String.CompareOrdinal(((DeviceCommandItem)x).Title, ((DeviceCommandItem)y).Title);
		}

    }
}
