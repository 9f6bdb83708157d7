/*
 * String keys that name the soft and hard currency values.
 */
namespace com.quavovel.bball.util
{
    public class Gamekeys
    {
        public const string softCurrency = "softCurrency";

        public const string hardCurrency = "hardCurrency";
    }
}
