/*
 * Lists continents that a geolocation result can resolve to.
 */
namespace MobileConfig.Classes.Utils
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
