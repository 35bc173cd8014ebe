using System;
using System.Text.RegularExpressions;

using Calvirix.Hipaa.Data;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    static class DbValidate
    {
        /// <summary>
        /// A person needs a last name; a state, when given, is two letters and a ZIP 5 or 9 digits.
        /// </summary>
        internal static void USPerson(Person person)
        {
            if (person == null) throw new Exception("Missing person");
            if (string.IsNullOrEmpty(person.LastName)) throw new Exception("Missing person last name");
            if (person.State != null && !Regex.IsMatch(person.State, "^[A-Za-z]{2}$")) throw new Exception("Invalid state:" + person.State);
            if (person.Zip != null && !Regex.IsMatch(person.Zip, "^([0-9]{5}|[0-9]{9})$")) throw new Exception("Invalid ZIP:" + person.Zip);
        }
    }
}
