/*
 * Returns the version string held by the SwVersion constant.
 */
namespace Utility.SolidWorks
{
    public class SolidWorksVersion
    {
        public static string GetSolidworksVersion()
        {
            return SwVersion.SolidWorksVersion;
        }
    }
}
