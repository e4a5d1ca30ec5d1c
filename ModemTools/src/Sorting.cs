/*
 * Sorts a string array in place by selection sort: shorter strings come first, and strings of
 * equal length are ordered by CompareTo.
 */
using System;

namespace ModemTools
{
    class Sorting
    {
        public void VialStrArray(string[] Str)
        {
            int i, j;
            string Temp;
            // An empty or one-element array skips the loop entirely.
            for (i = 0; i < Str.Length - 1; i++)
            {
                int min = i;
                for (j = i + 1; j < Str.Length; j++)
                {
                    // Length decides first, so { "10", "9", "2" } becomes { "2", "9", "10" }.
                    if (Str[j].Length == Str[min].Length)
                    {
                        if (Str[j].CompareTo(Str[min]) < 0)
                        {
                            min = j;
                        }
                    }
                    else if (Str[j].Length < Str[min].Length)
                    {
                        min = j;
                    }
                }
                Temp = Str[i];
                Str[i] = Str[min];
                Str[min] = Temp;
            }
        }
    }
}
