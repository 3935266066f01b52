/*
 * Builds a config section name by localizing the prefab Character's m_name and trimming the
 * surrounding whitespace.
 */
using System;
using MajesticChickens.Registration;

namespace MajesticChickens.Utils
{
    public static class Functions
    {
        internal static string GetLocalized(CreatureManager.Creature creature)
        {
            string charname = creature.Prefab.GetComponent<Character>().m_name;
            return Localization.instance.Localize(charname).Trim();
        }
    }
}
