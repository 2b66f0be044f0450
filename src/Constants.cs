/*
 * Holds one string constant whose value equals its own name.
 */
namespace UnitySampleAssets.Utility
{
	public static class Constants
	{
		public const string Is_Recording_Controls_Enabled = "Is_Recording_Controls_Enabled";
	}
}
