/*
 * One shared Random, seeded from the current millisecond, serves all picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAXDesktopUI.Helpers
{
    public class RDHelp
    {
        static Random _R = new Random(DateTime.Now.Millisecond);

        public static T GetRDItem<T>(IEnumerable<T> sets) where T : class
        {
            var index = _R.Next(sets.Count());
            return sets.ElementAt(index);
        }

        public static int GetRD(int range)
        {
            return _R.Next(range);
        }

        public static int GetRD(int min, int max)
        {
            // max is exclusive.
            return _R.Next(min, max);
        }
    }
}
