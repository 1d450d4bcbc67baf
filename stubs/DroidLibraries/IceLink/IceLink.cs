// Stand-in for FM.IceLink (real-time media SDK): compile shapes only, no behaviour.
namespace FM.IceLink
{
    public static class License { public static void SetKey(string key) { } }
    public class Randomizer
    {
        public int Next(int maxValue) => 0;
        public int Next(int minValue, int maxValue) => minValue;
    }
}
namespace FM.IceLink.Android { internal static class Placeholder { } }
namespace FM.IceLink.WebSync { internal static class Placeholder { } }
