/*
 * Pairs a caption identifier with a numeric value as two public fields.
 */
namespace Zaltetra.Config
{
	internal class CaptionValue
	{
		public CaptionValue(int captionID, double value)
		{
			this.captionID = captionID;
			this.value = value;
		}

		public int captionID;

		public double value;
	}
}
