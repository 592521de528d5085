/*
 * Lists seven continents, numbered from Europe at zero in declared order.
 */
namespace Client.Classes.Utils
{
    public enum Continent
    {
        Europe = 0,
        Asia,
        NorthAmerica,
        Africa,
        Antarctica,
        SouthAmerica,
        AustraliaOceania
    }
}
