/*
 * Lists seven continents as named enum values, Europe first at zero.
 */
namespace Client.Classes.Utils
{
    public enum Continent
    {
        Europe,
        Asia,
        NorthAmerica,
        Africa,
        Antarctica,
        SouthAmerica,
        AustraliaOceania
    }
}
