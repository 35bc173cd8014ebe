using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbPayer
    {
        /// <summary>
        /// Returns the new Payers ID, or null when there is no payer.
        /// </summary>
        internal static int? Post(Payer payer, DbCtx ctx)
        {
            if (payer == null) return null;
            return DAL.Insert("Payers", ClassReflection.GetProperties<Payer>(payer), ctx);
        }
    }
}
