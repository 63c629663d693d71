using System;

namespace TelvoNia.ClassFromConfig.Model.Language
{
    /// <summary>
    /// Contains the ToString implementation for ClassFromConfig enums.
    /// I'm not sure the way I'm doing this is the best one.
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// Converts an enum to string separating, all members by one space.
        /// All bits held by the instance must be declared as members of the enum.
        /// Null is not considered as a member, so even if it's value is 0 it won't 
        /// appear in the result.
        /// Should never be called directly.
        /// </summary>
        public static string ToString(Enum modifiers)
        {
            string result = string.Empty;
            Array enums = Enum.GetValues(modifiers.GetType());
            // Each declared value is tested as a whole mask, and only int-backed enums suit this
            // loop and Convert.ToInt32. Zero-valued members are skipped, since x & 0 == 0 would
            // always match. A combined member whose bits are all set is listed alongside its
            // parts. For example, with A=1 and B=2, the value 3 gives "A B". If no bits match, the
            // result is an empty string.
            foreach (int e in enums)
            {
                if (e != 0 && (Convert.ToInt32(modifiers) & e) == e)
                {
                    if (result.Length == 0)
                    {
                        result = Enum.GetName(modifiers.GetType(), e);
                    }
                    else
                    {
                        result = result + " " + Enum.GetName(modifiers.GetType(), e);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a Modifiers instance to a Modifiers declaration string.
        /// </summary>
        /// <param name="modifiers"></param>
        /// <returns></returns>
        public static string ToString(Modifiers modifiers)
        {
            string result = string.Empty;
            Array enums = Enum.GetValues(typeof(Modifiers));
            foreach (int e in enums)
            {
                // This uses the same mask test as above, but each name comes from
                // Modifiers.ToString(). Names appear in Enum.GetValues order, which is ascending
                // by value, not in the order they were set.
                if (e != 0 && ((int)modifiers & e) == e)
                {
                    if (result.Length == 0)
                    {
                        result = ((Modifiers)e).ToString();
                    }
                    else
                    {
                        result = result + " " + ((Modifiers)e).ToString();
                    }
                }
            }
            return result;
        }
    }
}
