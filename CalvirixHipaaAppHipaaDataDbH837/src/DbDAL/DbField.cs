using System.Data;

namespace Calvirix.Hipaa.App.DbDAL
{
    /// <summary>
    /// One column value of a row to insert: the column name, the value and its SQL type.
    /// </summary>
    class DbField
    {
        public DbField(string name, object value, SqlDbType type, bool nullable)
        {
            Name = name;
            Value = value;
            Type = type;
            Nullable = nullable;
        }
        public string Name { get; set; }
        public object Value { get; set; }
        public SqlDbType Type { get; set; }
        public bool Nullable { get; set; }
    }
}
