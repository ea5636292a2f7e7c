/*
 * Six badge kinds; Heart, listed first, is the enum's default value.
 */
namespace Objects {
    public enum Badge {
        Heart,
        Spook,
        Poison,
        Sleep,
        Stuck,
        Slow
    }
}
