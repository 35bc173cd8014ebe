using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbPerson
    {
        /// <summary>
        /// Returns the new Persons ID, or null when there is no person.
        /// </summary>
        internal static int? Post(Person person, DbCtx ctx)
        {
            if (person == null) return null;
            return DAL.Insert("Persons", ClassReflection.GetProperties<Person>(person), ctx);
        }
    }
}
