/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace SelveRen.Noah.GPDP.Classes.Utils
{
    public class NhaxImportUtils
    {
        public NhaxImportUtils()
        {
        }
    }
}
