// Stands in for UnityEngine.SystemLanguage: the device languages the game tells apart, and Unknown.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Dutch,
        English,
        French,
        German,
        Italian,
        Portuguese,
        Slovak,
        Spanish,
        Unknown
    }
}
