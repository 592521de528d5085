/*
 * Defines seven continents as enum values.
 */
namespace MobileConfig.Classes.Utils
{
    public enum Continent
    {
        /// <summary>
        /// Members get implicit values 0 to 6 in this order, so reordering changes their numbers.
        /// </summary>
        Europe,
        Asia,
        NorthAmerica,
        Africa,
        Antarctica,
        SouthAmerica,
        AustraliaOceania,
    }
}
