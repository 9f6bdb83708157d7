/*
 * Login methods numbered 0 to 2, with Guest as the default.
 */
namespace com.quavovel.bball.util
{
    public enum LoginType
    {
        Guest,
        Quavovel,
        FB
    }
}
