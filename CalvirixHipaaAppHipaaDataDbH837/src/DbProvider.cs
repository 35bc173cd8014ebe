using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbProvider
    {
        /// <summary>
        /// Returns the new Providers ID, or null when there is no provider.
        /// </summary>
        internal static int? Post(Provider provider, DbCtx ctx)
        {
            if (provider == null) return null;
            return DAL.Insert("Providers", ClassReflection.GetProperties<Provider>(provider), ctx);
        }
    }
}
