using System;

namespace Calvirix.Hipaa.Data
{
    /// <summary>
    /// A code with the qualifier that says which code list it comes from.
    /// </summary>
    public class QuoteCode
    {
        public string Qualifier { get; set; }
        public string Code { get; set; }
    }

    /// <summary>
    /// A date or date range with its format qualifier (D8 or RD8).
    /// </summary>
    public class EdiDate
    {
        public string Format { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? EndDate { get; set; }
    }

    public class Person
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string IdQualifier { get; set; }
        public string IdCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public DateTime? BirthDate { get; set; }
        public string Gender { get; set; }
    }

    public class Provider
    {
        public string EntityCode { get; set; }
        public string Name { get; set; }
        public string IdQualifier { get; set; }
        public string IdCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }

    public class Payer
    {
        public string Name { get; set; }
        public string IdQualifier { get; set; }
        public string IdCode { get; set; }
    }
}
