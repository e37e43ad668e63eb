/*
 * Carries values from one scene to the next for the running session (not saved): a key gives the
 * value last set, or null when none was.
 */
using System.Collections.Generic;

namespace OBTAVEL_Prototype
{
    public static class BufferManager
    {
        public enum Vars { ThreatType, PersonageType, IntroSkipButtons }

        static readonly Dictionary<Vars, object> vars = new Dictionary<Vars, object>();

        public static void SetVar(Vars key, object value)
        {
            vars[key] = value;
        }

        public static object GetVar(Vars key)
        {
            object value;
            return vars.TryGetValue(key, out value) ? value : null;
        }
    }
}
