/*
 * These are value types, so a default instance has every reference field null; a replacer must
 * check any field that its IsApplicable may not have set.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

// The local contexts the system-catalog replacers fill in IsApplicable and read in NewNode
// (BaseReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>).

public struct TSqlSystemObjectKindContext
{
    public SqlExpr? RetainedKindPredicate;
}

public struct TSqlInlineUdfObjectIdExistsContext
{
    /// <summary>
    /// Both references are nullable and start null in a default context.
    /// </summary>
    public SqlExistsPredicate? Scope;
    public TSqlObjectIdSchemaHoist? Hoist;
}

public struct TSqlSystemProceduresObjectIdContext
{
    public string Alias;
    public string SchemaName;
    public string ObjectPart;
}

public struct TSqlSystemObjectKindObjectIdContext
{
    public string CatalogKey;
    public string SourceObjectName;
}

/// <summary>
/// The same three strings that ITSqlSysindexesObjectIdPredicate.TryRead hands out.
/// </summary>
public struct TSqlSysindexesObjectIdContext
{
    public string SchemaName;
    public string TableName;
    public string Qualifier;
}

public struct TSqlSysindexesIndexNameFilterContext
{
    public string IndexName;
    public string Qualifier;
}
