// Stand-in for the maker's key library, which can't be had here. It knows no key: generateKey
// always returns null, so no typed key and no saved license file ever matches, and activation
// always refuses.
namespace Partial_Key_Verification_Lib
{
    public static class iCamKeygen
    {
        public static string generateKey(string serialNo)
        {
            return null;
        }
    }
}
