/*
 * Defines the string keys that name the categories of critical statements flagged for review.
 * Because they are plain strings, only the exact spelling, spacing and casing of each value tells
 * one category from another.
 */
namespace Miberia.Snow.Assessment;
public static class CriticalStatementsForReviewingKeys
{
    public const string MissingObjects = "Missing Objects";
    public const string DynamicSql = "Dynamic SQL";
    public const string Subqueries = "Subqueries";
    public const string CursorsInFunctions = "Cursors In Functions";
    public const string CursorsInProcedure = "Cursors In Procedures";
    public const string LoopsInFunctions = "LOOP In Functions";
    public const string LoopsInProcedures = "LOOP In Procedures";    
    public const string Openquery = "OPENQUERY";

}
