/*
 * Holds two case-insensitive lookup tables for replacing identifiers: one maps a source word to a
 * replacement name, the other maps a word to a factory that builds a replacement expression tree.
 * Callers can test a word against both tables with DictionariesContainsKey before choosing which
 * one to read.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public static class T12ReservedWordsMapping
{
    /// <summary>
    /// Several keys share a target, e.g. COLUMNS and COLUMNSV both map to COLUMNS, so the mapping
    /// cannot be reversed.
    /// </summary>
    public static Dictionary<string, string> DbcWordsDictionary { get; } =
        new(StringComparer.OrdinalIgnoreCase)
        {
            { "ALLRIGHTS", "APPLICABLE_ROLES" },
            { "COLUMNNAME", "COLUMN_NAME" },
            { "COLUMNUDTNAME", "UDT_NAME" },
            { "COMMENT_STRING", "COMMENT" },
            { "CREATETIMESTAMP", "CREATED" },
            { "COLUMNS", "COLUMNS" },
            { "COLUMNSV", "COLUMNS" },
            { "COLUMNTYPE", "DATA_TYPE" },
            { "COLUMNLENGTH", "CHARACTER_MAXIMUM_LENGTH" },
            { "CONSTRAINTNAME", "CONSTRAINT_NAME" },
            { "CONSTRAINTTEXT", "CONSTRAINT_TYPE" },
            { "DATABASENAME", "TABLE_SCHEMA" },
            { "DATABASES", "SCHEMATA" },
            { "DATABASESV", "SCHEMATA" },
            { "DBC", "INFORMATION_SCHEMA" },
            { "FINALWDNAME", "SESSION_ID" },
            { "LASTALTERTIMESTAMP", "LAST_ALTERED" },
            { "NULLABLE", "IS_NULLABLE" },
            { "TABLEKIND", "TABLE_TYPE" },
            { "TABLE_LEVELCONSTRAINTS", "TABLE_CONSTRAINTS" },
            { "TABLENAME", "TABLE_NAME" },
            { "TABLES", "TABLES" },
            { "TABLESV", "TABLES" },
            { "USER_NAME", "GRANTEE" },
            { "STARTTIME", "START_TIME" },
        };

    /// <summary>
    /// Values are delegates, so every invocation returns a newly built expression rather than a
    /// shared node. The delegates only run after type initialization finishes, so Sql, declared
    /// below, is set by then.
    /// </summary>
    public static Dictionary<string, Func<SqlExpr>> DbcSpecialMappingsDictionary { get; } =
        new(StringComparer.OrdinalIgnoreCase)
        {
            { "FIRSTSTEPTIME", CreateFirstStepTimeEquivalent },
            { "DBQLOGTBL", CreateDbqLogTblEquivalent },
        };
    
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static SqlFunctionExpr CreateFirstStepTimeEquivalent()
    {
        // Together these build DATEADD(MILLISECOND, TOTAL_ELAPSED_TIME - EXECUTION_TIME,
        // START_TIME), with the subtraction as the middle argument.
        SqlMinus minusExpresion = Sql.Minus(Sql.SingleNameExpr((SqlIdent)"TOTAL_ELAPSED_TIME"), Sql.SingleNameExpr((SqlIdent)"EXECUTION_TIME"));
        List<SqlArgumentBase> argumentList = new List<SqlArgumentBase>(){ Sql.Argument(Sql.SingleNameExpr((SqlIdent)"MILLISECOND")), Sql.Argument(minusExpresion), Sql.Argument(Sql.SingleNameExpr((SqlIdent)"START_TIME")) };

        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"DATEADD"), Sql.ArgumentList(argumentList));
    }

    private static SqlFunctionExpr CreateDbqLogTblEquivalent()
    {
        // The inner call has a null argument list and a single identifier whose text contains the
        // dot; it becomes the only argument of TABLE(...).
        var queryHistoryCall = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"INFORMATION_SCHEMA.QUERY_HISTORY"), null);
        List<SqlArgumentBase> argumentList = new List<SqlArgumentBase>() { Sql.Argument(queryHistoryCall) };

        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"TABLE"), Sql.ArgumentList(argumentList));
    }

    public static bool DictionariesContainsKey(string text)
    {
        return DbcWordsDictionary.ContainsKey(text) || DbcSpecialMappingsDictionary.ContainsKey(text);
    }
}
