// Stand-in for the HASP licence dongle (a device that can't be had here).
// No key is ever attached: every login answers HaspNotFound, so every licence check stays in force.
namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7,
    }

    public class HaspFeature
    {
        public static HaspFeature FromFeature(int featureId)
        {
            return new HaspFeature();
        }
    }

    public class Hasp
    {
        public Hasp(HaspFeature feature)
        {
        }

        /// <summary>Logs in to the feature on an attached key. No key is attached here.</summary>
        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.HaspNotFound;
        }
    }
}
