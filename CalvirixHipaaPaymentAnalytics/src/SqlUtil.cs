namespace Calvirix.Hipaa.App.SqlUtil
{
    static class SqlUtil
    {
        /// <summary>
        /// The value as a T-SQL string literal: O'Neil gives 'O''Neil'.
        /// </summary>
        internal static string Quote(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }
    }
}
