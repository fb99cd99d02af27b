/*
 * State byte flags. Each nonzero constant is a distinct bit, so flags combine with OR and are
 * tested with AND.
 */
namespace ElneRix
{
    public class HARD_STATES
    {
        public const byte NONE = 0;
        public const byte BEEPER = 1;
        public const byte GREEN = 2;
        public const byte RED = 4;
        public const byte SHOW = 64;
        public const byte HDBM = 32;
        public const byte LDBM = 16;
        public const byte ENABLE_ALARM = 8;


    }
}
