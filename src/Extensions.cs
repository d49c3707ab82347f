/*
 * Adds an int extension that appends an English ordinal suffix: st, nd, rd or th.
 */
using System.Windows;
using System.Windows.Controls;

namespace TurnOver
{
    internal static class Extensions
    {
        public static string ToOrdinal(this int value)
        {
            // A tens digit of 1 always takes th; for 112, 112 % 100 / 10 = 1 gives "112th".
            if (((value % 100) / 10) == 1)
            {
                return value.ToString() + "th";
            }
            switch (value % 10)
            {
                case 1: return value.ToString() + "st";
                case 2: return value.ToString() + "nd";
                case 3: return value.ToString() + "rd";
            }

            return value.ToString() + "th";
        }
    }
}
