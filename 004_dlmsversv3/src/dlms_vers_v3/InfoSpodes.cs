/*
 * Turns a packed model value into readable text: the value in hex, then a caption chosen by its
 * low four bits, then one caption per set flag bit, each looked up by numeric id and joined with
 * "; ".
 */
using System;
using Zaltetra.Information;

namespace dlms_vers_v3
{
	class InfoSpodes: InfoItem
	{
		private string obis;
		private InfoDateType valueType;
		private int icNumber;

		/// <summary>
		/// On an empty string nothing is added, so the text never starts with a separator;
		/// otherwise trailing spaces are trimmed before "; " goes on.
		/// </summary>
		private static void AddSepartor(ref string modelStr)
		{
			if (modelStr.Length > 0)
			{
				modelStr = modelStr.TrimEnd(' ');
				modelStr += "; ";
			}
		}

		private static void AddModelCaption(int captionId, ref string modelStr)
		{
			AddSepartor(ref modelStr);
			modelStr += Zaltetra.Tools.GetCaption(captionId);
		}

		public static string GetModelCaption(UInt32 modelVal)
		{
			string res = null;
			
			// For example 0x23 masks to 3, giving "(23) " plus caption 7984; bit 0x20 is also set
			// there, so caption 7972 follows.
			res = string.Format("({0:X}) {1}", modelVal, Zaltetra.Tools.GetCaption(7981 + (int)(modelVal & 0xF)));

			if ((modelVal & 0x20) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7972);
			}
			if ((modelVal & 0x40) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7958);
			}
			if ((modelVal & 0x1000) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7961);
			}
			if ((modelVal & 0x2000) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7962);
			}
			// When bits 14 and 15 are both set, one combined caption takes the place of their two
			// separate ones.
			UInt32 bi_d = (modelVal >> 14) & 1;
			if ((bi_d != 0) && ((modelVal & 0x8000) != 0))
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7973);
			}
			else
			{
				if (bi_d != 0) 
				{
					AddSepartor(ref res);
					res += Zaltetra.Tools.GetCaption(7963);
				}
				if ((modelVal & 0x8000) != 0)
				{
					AddSepartor(ref res);
					res += Zaltetra.Tools.GetCaption(7964);
				}
			}
			if ((modelVal & 0x100) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7967);
			}
			if ((modelVal & 0x200) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7968);
			}
			if ((modelVal & 0x400) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7969);
			}
			if ((modelVal & 0x800) != 0)
			{
				AddSepartor(ref res);
				res += Zaltetra.Tools.GetCaption(7970);
			}
			return res;
		}
	}
}
