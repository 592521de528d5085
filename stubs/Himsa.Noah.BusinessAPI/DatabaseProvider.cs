// Stand-in for how Noah 4 loads the database provider it is set up with: the type named in the
// setting NOAH_DATABASE_PROVIDER (environment), e.g. "SelveRen.Noah.Database.GPDP, SelveRen.Noah".
using System;
using Noah.Interfaces;

namespace Himsa.Noah.BusinessLogic
{
    public static class DatabaseProvider
    {
        public const string SETTING = "NOAH_DATABASE_PROVIDER";

        public static INoahDataProvider Create()
        {
            string typeName = Environment.GetEnvironmentVariable(SETTING);
            if (string.IsNullOrEmpty(typeName))
                throw new InvalidOperationException("No database provider is set up (" + SETTING + ")");
            Type type = Type.GetType(typeName, true);
            return (INoahDataProvider)Activator.CreateInstance(type);
        }
    }
}
