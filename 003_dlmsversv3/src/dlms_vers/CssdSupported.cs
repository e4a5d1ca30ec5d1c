/*
 * Feature checks on a CSSD record, each comparing its V2 and V4 fields. IsV4 through IsV9 share
 * one pattern. When V2 equals 23081 the check passes at once. When V2 divided by 10 is 208, 308 or
 * 1208, the result is whether V4 is at least n. Every other V2 passes, including the 207 and 307
 * cases. IsV10AndUpper differs from the rest and tests V4 alone.
 */
using dlms_vers;
namespace dlms_vers
{
internal class CssdSupported
{
	public static bool IsV4WithQualAndUpper(CSSD skop)
	{
		if (skop.V2 == 23081)
		{
			return true;
		}
		// Integer division drops the last digit. V2 3085 gives 308, so the result is V4 >= 4. V2
		// 2071 gives 207 and returns true whatever V4 holds.
		switch (skop.V2 / 10)
		{
		case 208:
		case 308:
		case 1208:
			return skop.V4 >= 4;
		case 207:
		case 307:
			return true;
		default:
			return true;
		}
	}
	public static bool IsV5With104AndUpper(CSSD skop)
	{
		if (skop.V2 == 23081)
		{
			return true;
		}
		switch (skop.V2 / 10)
		{
		case 208:
		case 308:
		case 1208:
			return skop.V4 >= 5;
		case 207:
		case 307:
			return true;
		default:
			return true;
		}
	}
	public static bool IsV6WithQualPPAndUpper(CSSD skop)
	{
		if (skop.V2 == 23081)
		{
			return true;
		}
		switch (skop.V2 / 10)
		{
		case 208:
		case 308:
		case 1208:
			return skop.V4 >= 6;
		case 207:
		case 307:
			return true;
		default:
			return true;
		}
	}
	public static bool IsV7Spodes2AndUpper(CSSD skop)
	{
		if (skop.V2 == 23081)
		{
			return true;
		}
		switch (skop.V2 / 10)
		{
		case 208:
		case 308:
		case 1208:
			return skop.V4 >= 7;
		case 207:
		case 307:
			return true;
		default:
			return true;
		}
	}
    public static bool IsV8Spodes2AndUpper(CSSD skop)
    {
        if (skop.V2 == 23081)
        {
            return true;
        }
        switch (skop.V2 / 10)
        {
            case 208:
            case 308:
            case 1208:
                return skop.V4 >= 8;
            case 207:
            case 307:
                return true;
            default:
                return true;
        }
    }
    public static bool IsV9Spodes2AndUpper(CSSD skop)
    {
        if (skop.V2 == 23081)
        {
            return true;
        }
        switch (skop.V2 / 10)
        {
            case 208:
            case 308:
            case 1208:
                return skop.V4 >= 9;
            case 207:
            case 307:
                return true;
            default:
                return true;
        }
    }
    public static bool IsV10AndUpper(CSSD skop)
    {
        // There is no V2 test here, so even V2 23081 returns false when V4 is below 10.
        return skop.V4 >= 10;
    }
}
}
