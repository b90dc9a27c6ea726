/*
 * Eight uppercase statement keywords: four DML verbs plus DROP, CREATE, ALTER and TRUNCATE.
 * Compare them against uppercased text or with case folding.
 */
namespace Miberia.Snow.TSqlToSnow;

public static class TSqlStatementKeywords
{
    public const string Insert = "INSERT";
    public const string Update = "UPDATE";
    public const string Delete = "DELETE";
    public const string Merge = "MERGE";
    public const string Drop = "DROP";
    public const string Create = "CREATE";
    public const string Alter = "ALTER";
    public const string Truncate = "TRUNCATE";
}
