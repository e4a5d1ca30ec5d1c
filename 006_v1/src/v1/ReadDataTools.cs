using System.Collections.Generic;
using Zaltetra.Data;

namespace v1
{
    /// <summary>
    /// The period an archive record is kept for: a month (mmyy) or a day (ddmmyy).
    /// </summary>
    enum DateInArhiv
    {
        mmyy,
        ddmmyy
    }

    /// <summary>
    /// What an archive record holds: the energy of the period (DPS) or the reading at its end
    /// (com).
    /// </summary>
    enum EnergyInArhiv
    {
        DPS,
        com
    }

    /// <summary>
    /// A group reading of the IEC meters: the requests with the length of answer each expects.
    /// </summary>
    class GroupIecOld
    {
        public struct OldGroupReading
        {
            public List<string> Requests;
            public int Length;

            public void AddToList(string request, int length)
            {
                if (Requests == null)
                    Requests = new List<string>();
                Requests.Add(request);
                Length += length;
            }
        }
    }

    /// <summary>
    /// The MCID bounds a search sets before it calls List.FindAll with FindMCIDbyInterval.
    /// </summary>
    static class ReadDataTools
    {
        public static int minMC = 0;
        public static int maxMC = 0;

        public static bool FindMCIDbyInterval(CData entity)
        {
            return entity.MCID >= minMC && entity.MCID <= maxMC;
        }
    }
}
