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
        public int FeatureId { get; private set; }

        public static HaspFeature FromFeature(int featureId)
        {
            return new HaspFeature { FeatureId = featureId };
        }
    }

    public class Hasp
    {
        private readonly HaspFeature feature;

        public Hasp(HaspFeature feature)
        {
            this.feature = feature;
        }

        /// <summary>Logs in to the feature on an attached key. No key is attached here.</summary>
        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.HaspNotFound;
        }
    }
}
