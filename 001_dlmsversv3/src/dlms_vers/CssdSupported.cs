/*
 * Version gates on a CSSD value: each IsVn method says whether a meter supports a feature set,
 * judged from the V2 and V4 fields. A V2 of 23081 passes at once. Otherwise V2 divided by 10 picks
 * the family, and only families 308, 208 and 1208 are checked against a minimum V4; every other
 * family passes. IsV10AndUpper differs because it tests V4 alone.
 */
namespace dlms_vers
{
    class CssdSupported
    {
        public CssdSupported()
        {
        }
        public static bool IsV4WithQualAndUpper(CSSD skop)
        {
            if (skop.V2 == 23081)
                return true;

            // Integer division drops V2's last digit. 2085 gives 208 and 12081 gives 1208, so V4
            // is then tested. 3071 gives 307 and passes with any V4.
            switch (skop.V2 / 10)
            {
                case 308:
                case 208:
                case 1208:
                    // For family 208, V4 = 3 returns false and V4 = 4 or more returns true. The
                    // sibling methods below differ only in this threshold, from 5 up to 9.
                    return skop.V4 >= 4;
                case 307:
                case 207:
                    return true;
            }
            return true;
        }
        public static bool IsV5With104AndUpper(CSSD skop)
        {
            if (skop.V2 == 23081)
                return true;

            switch (skop.V2 / 10)
            {
                case 308:
                case 208:
                case 1208:
                    return skop.V4 >= 5;
                case 307:
                case 207:
                    return true;
            }
            return true;
        }
        public static bool IsV6WithQualPPAndUpper(CSSD skop)
        {
            if (skop.V2 == 23081)
                return true;

            switch (skop.V2 / 10)
            {
                case 308:
                case 208:
                case 1208:
                    return skop.V4 >= 6;
                case 307:
                case 207:
                    return true;
            }
            return true;
        }
        public static bool IsV7Spodes2AndUpper(CSSD skop)
        {
            if (skop.V2 == 23081)
                return true;

            switch (skop.V2 / 10)
            {
                case 308:
                case 208:
                case 1208:
                    return skop.V4 >= 7;
                case 307:
                case 207:
                    return true;
            }
            return true;

        }
        public static bool IsV8Spodes2AndUpper(CSSD skop)
        {
            if (skop.V2 == 23081)
                return true;

            switch (skop.V2 / 10)
            {
                case 308:
                case 208:
                case 1208:
                    return skop.V4 >= 8;
                case 307:
                case 207:
                    return true;
            }
            return true;
        }
        public static bool IsV9Spodes2AndUpper(CSSD skop)
        {
            if (skop.V2 == 23081)
                return true;

            switch (skop.V2 / 10)
            {
                case 308:
                case 208:
                case 1208:
                    return skop.V4 >= 9;
                case 307:
                case 207:
                    return true;
            }
            return true;
        }
        public static bool IsV10AndUpper(CSSD skop)
        {
            // There is no family check here, so a 307 family value with V4 below 10 returns false,
            // unlike the methods above.
            return skop.V4 >= 10;
        }
    }
}
