namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Member-function names of the T-SQL <c>xml</c> type's methods:
/// <c>query()</c>, <c>value()</c>, <c>exist()</c>, <c>modify()</c> and
/// <c>nodes()</c>; documented at
/// <c>https://learn.microsoft.com/SQL/t-sql/xml/xml-data-type-methods-transact-sql</c>.
/// </summary>
public static class TSqlXmlMethodNames
{
    /// <summary>
    /// Lower case, as the xml methods are written in T-SQL.
    /// </summary>
    public const string Exist = "exist";

    public const string Modify = "modify";

    public const string Nodes = "nodes";

    public const string Query = "query";

    public const string Value = "value";
}
