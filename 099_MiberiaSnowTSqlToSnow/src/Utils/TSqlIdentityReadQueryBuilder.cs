/*
 * Builds Snowflake SQL syntax-tree expressions that stand in for reading the last identity value
 * of a T-SQL insert. Each result is either the numeric host parameter _scope_identity_value or a
 * parenthesized SELECT MAX over the converted target table, optionally pinned with an AT
 * time-travel option keyed by the _scope_identity_query_id host parameter. When the identity
 * column is not known, BuildIdentityColumnLookup produces an INFORMATION_SCHEMA.COLUMNS query that
 * yields the quoted column name. BuildLookedUpIdentityMaxQuery then reads that name back through
 * the _scope_identity_column host parameter with IDENTIFIER. Table names given as strings go
 * through the injected table-name converter; the lookup methods take names that are already
 * converted.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Registered for MEF composition under the interface, so the importing constructor below receives
/// both dependencies from the container.
/// </summary>
[Export(typeof(ITSqlIdentityReadQueryBuilder))]
public class TSqlIdentityReadQueryBuilder : ITSqlIdentityReadQueryBuilder
{
    /// <summary>
    /// Shared emitter singletons for ANSI, Snowflake and T-SQL nodes; the builder keeps no per-call
    /// state, so one instance can serve every request.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;
    private const string InformationSchema = "INFORMATION_SCHEMA";
    private const string ColumnsView = "COLUMNS";
    private const string ColumnNameColumn = "COLUMN_NAME";
    private const string TableSchemaColumn = "TABLE_SCHEMA";
    private const string TableNameColumn = "TABLE_NAME";
    private const string IsIdentityColumn = "IS_IDENTITY";
    private const string IsIdentityYes = "YES";
    /// <summary>
    /// Used both to wrap a column name in double quotes and, doubled, to escape quotes inside it.
    /// </summary>
    private const string DoubleQuote = "\"";

    private readonly TSqlToSnowNameTransformer nameTransformer;
    private readonly ITSqlTableNameConverter tableNameConverter;

    [ImportingConstructor]
    public TSqlIdentityReadQueryBuilder(
        TSqlToSnowNameTransformer nameTransformer,
        ITSqlTableNameConverter tableNameConverter)
    {
        this.nameTransformer = nameTransformer;
        this.tableNameConverter = tableNameConverter;
    }

    /// <summary>
    /// Time-travel variant: returns the captured value when the insert ran inside a transaction or
    /// no identity column is known; otherwise returns MAX of the column read AT the captured query
    /// id.
    /// </summary>
    public SqlExpr BuildAtStatementQuery(TSqlIdentityRetrievalHelper.IdentityInsertInfo info, TSqlToSnowContext ctx)
    {
        if (info.GeneratedInsideTransaction || info.IdentityColumn is null)
        {
            return CapturedIdentityValue(ctx);
        }

        return BuildMaxSubquery(IdentityColumnRef(info.IdentityColumn), info.TableName, ctx, timeTravel: true);
    }

    /// <summary>
    /// Unlike the AT variant, GeneratedInsideTransaction is ignored here, and the MAX reads the
    /// table's current rows; only a missing column forces the captured value.
    /// </summary>
    public SqlExpr BuildLiveIdentityMaxQuery(TSqlIdentityRetrievalHelper.IdentityInsertInfo info, TSqlToSnowContext ctx)
    {
        if (info.IdentityColumn is null)
        {
            return CapturedIdentityValue(ctx);
        }

        return BuildMaxSubquery(IdentityColumnRef(info.IdentityColumn), info.TableName, ctx, timeTravel: false);
    }

    /// <summary>
    /// Constructs a query for identity column lookup:
    ///
    /// SELECT MAX(CONCAT('"', REPLACE(COLUMN_NAME, '"', '""'), '"'))
    ///     FROM [database.]INFORMATION_SCHEMA.COLUMNS
    ///     WHERE TABLE_SCHEMA = ... AND TABLE_NAME = '...' AND IS_IDENTITY = 'YES'
    /// </summary>
    /// <param name="convertedTarget">The already-converted table name. Quoted parts are matched as written,
    /// unquoted parts upper-cased; without a schema part the current schema is used.</param>
    public SqlExpr BuildIdentityColumnLookup(SqlName convertedTarget)
    {
        // Parts are raw name strings, possibly still quoted. For DB.SCH.T: T is the table, SCH is
        // compared to TABLE_SCHEMA, and DB prefixes the INFORMATION_SCHEMA view.
        var parts = convertedTarget.Names.ToList();
        var tableName = parts[^1];
        // With a single part, TABLE_SCHEMA is compared to CURRENT_SCHEMA() instead of a literal.
        var catalog = (SqlExpr)Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"CURRENT_SCHEMA"), Sql.ArgumentList(new List<SqlArgumentBase>()));

        if (parts.Count >= 2)
        {
            catalog = CatalogLiteral(parts[^2]);
        }

        SqlName informationSchemaColumns = Sql.DotName(Sql.SimpleName((SqlIdent)InformationSchema), Sql.SimpleName((SqlIdent)ColumnsView));
        if (parts.Count >= 3)
        {
            // The database part is used exactly as written, quotes included, giving
            // DB.INFORMATION_SCHEMA.COLUMNS nested as DB.(INFORMATION_SCHEMA.COLUMNS).
            informationSchemaColumns = Sql.DotName(Sql.SimpleName((SqlIdent)parts[^3]), informationSchemaColumns);
        }

        var whereCondition = Sql.And(Sql.And(
                Sql.Eql(Sql.SingleNameExpr((SqlIdent)TableSchemaColumn), catalog),
                Sql.Eql(Sql.SingleNameExpr((SqlIdent)TableNameColumn), CatalogLiteral(tableName))),
            Sql.Eql(Sql.SingleNameExpr((SqlIdent)IsIdentityColumn), StringLiteral(IsIdentityYes)));

        // REPLACE doubles embedded quotes and CONCAT wraps the result, so a column named a"b
        // becomes "a""b", a quoted identifier IDENTIFIER can resolve. MAX gives exactly one row,
        // NULL when no identity column matches.
        List<SqlArgumentBase> replaceArguments =
        [
            Sql.Argument(Sql.SingleNameExpr((SqlIdent)ColumnNameColumn)),
            Sql.Argument(StringLiteral(DoubleQuote)),
            Sql.Argument(StringLiteral(DoubleQuote + DoubleQuote)),
        ];
        var resultSet = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"REPLACE"), Sql.ArgumentList(replaceArguments));
        List<SqlArgumentBase> concatArguments =
        [
            Sql.Argument(StringLiteral(DoubleQuote)),
            Sql.Argument(resultSet),
            Sql.Argument(StringLiteral(DoubleQuote)),
        ];
        var concat = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"CONCAT"), Sql.ArgumentList(concatArguments));
        List<SqlArgumentBase> maxArguments = [Sql.Argument(concat)];
        var maxValue = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"MAX"), Sql.ArgumentList(maxArguments));

        List<SqlFromElement> fromElements = [Sql.TableOrQueryFactor(informationSchemaColumns)];
        List<SqlExpr> selectList = [maxValue];
        List<SqlSelectBodyClause> clauses = [Sql.FromClause(true, fromElements), Sql.WhereClause(whereCondition)];
        var selectBody = Sql.SelectBody(null, selectList, clauses);

        return Sql.SubQuery(Sql.Select(selectBody), true, true);
    }

    /// <summary>
    /// Builds a <c>SELECT MAX(IDENTIFIER(_scope_identity_column)) FROM table ...</c> subquery against the already-converted name.
    /// The identity column name comes from the host parameter filled by the lookup.
    /// </summary>
    public SqlExpr BuildLookedUpIdentityMaxQuery(SqlName convertedTarget, bool timeTravel, TSqlToSnowContext ctx)
    {
        var scopeIdentityColumn = Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)"_scope_identity_column"));
        List<SqlArgumentBase> identifierArguments = [Sql.Argument(scopeIdentityColumn)];
        var identifierCall = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"IDENTIFIER"),
            Sql.ArgumentList(identifierArguments));
        // The parts are rebuilt left-nested, so A.B.C becomes (A.B).C. Parts keep their original
        // quoting, and at least one part is needed, because nameParts[0] is read unconditionally.
        var nameParts = convertedTarget.Names.ToList();
        SqlName tableSqlName = Sql.SimpleName((SqlIdent)nameParts[0]);
        foreach (var part in nameParts.Skip(1))
        {
            tableSqlName = Sql.DotName(tableSqlName, Sql.SimpleName((SqlIdent)part));
        }

        // Passes the SqlName directly, so it skips the string overload's table-name conversion.
        return BuildMaxSubquery(identifierCall, tableSqlName, ctx, timeTravel);
    }

    /// <summary>
    /// Turns a name part into the string that INFORMATION_SCHEMA stores. A quoted part is unwrapped
    /// and un-doubled with its case kept, so "My""Tab" becomes My"Tab. Any other part is
    /// upper-cased, so dbo becomes DBO. A lone " has length 1, so it takes the upper-case path.
    /// </summary>
    private static SqlExpr CatalogLiteral(string rawName)
    {
        if (rawName.Length >= 2 && rawName[0] == '"' && rawName[^1] == '"')
        {
            var inner = rawName[1..^1].Replace("\"\"", "\"");
            return StringLiteral(inner);
        }

        return StringLiteral(rawName.ToUpperInvariant());
    }

    /// <summary>
    /// Doubles single quotes before wrapping, so O'Neil is emitted as 'O''Neil'.
    /// </summary>
    private static SqlExpr StringLiteral(string value) =>
        Sql.LiteralExpr(Sql.Literal("'" + value.Replace("'", "''") + "'", LiteralKind.StringLiteral));

    /// <summary>
    /// Returns a typed host parameter for _scope_identity_value, used when the IDENTITY was
    /// generated inside a transaction, or as a fallback when the identity column cannot be resolved.
    ///
    /// The computed column type is attached directly to the host parameter node, so that later
    /// conversion steps know the parameter holds a numeric value.
    /// </summary>
    private SqlExpr CapturedIdentityValue(TSqlToSnowContext ctx)
    {
        var hostParam = Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)"_scope_identity_value"));
        var intType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Numeric), null);
        // The type is recorded against ctx.ItemInstance, so the decoration belongs to the current
        // conversion item.
        TSqlDecorations.SetComputedColumnType(hostParam, intType, ctx.ItemInstance);
        return hostParam;
    }

    private SqlExpr IdentityColumnRef(string identityColumn)
    {
        // The raw column name is wrapped as a T-SQL identifier and run through the same name
        // transformer as other converted names.
        return nameTransformer.Transform(TSql.SingleNameExpr(TSql.Ident(identityColumn)));
    }

    private SqlName ConvertTableName(string tableName, TSqlToSnowContext ctx)
    {
        // When CreateNewTableName yields null, the whole string is used as one simple name before
        // conversion.
        var tempTableName = TSqlDotNameUtilities.CreateNewTableName(tableName);
        var originalTableName = tempTableName ?? Sql.SimpleName((SqlIdent)tableName);

        return tableNameConverter.Convert(originalTableName, ctx, false);
    }

    /// <summary>
    /// String overload: converts the table name, then delegates to the SqlName overload.
    /// </summary>
    private SqlExpr BuildMaxSubquery(SqlExpr maxArgument, string tableName, TSqlToSnowContext ctx, bool timeTravel)
        => BuildMaxSubquery(maxArgument, ConvertTableName(tableName, ctx), ctx, timeTravel);

    /// <summary>
    /// SELECT MAX(maxArgument) FROM convertedTableName [ AT(...) ]
    /// </summary>
    private SqlExpr BuildMaxSubquery(SqlExpr maxArgument, SqlName convertedTableName, TSqlToSnowContext ctx, bool timeTravel)
    {
        List<SqlArgumentBase> args = [Sql.Argument(maxArgument)];
        var maxExpr = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"MAX"), Sql.ArgumentList(args));

        var tableFactor = IdentityTableRef(convertedTableName, timeTravel);
        List<SqlFromElement> fromElements = [tableFactor];
        var from = Sql.FromClause(true, fromElements);
        List<SqlExpr> selectList = [maxExpr];
        List<SqlSelectBodyClause> clauses = [from];
        var body = Sql.SelectBody(null, selectList, clauses);
        var select = Sql.Select(body);
        var subQuery = Sql.SubQuery(select, true, true);

        // Tagged NUMERIC, the same type as the captured host parameter, so either fallback branch
        // yields a numeric expression.
        TSqlDecorations.SetComputedColumnType(subQuery, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Numeric), null), ctx.ItemInstance);

        return subQuery;
    }

    private SqlTableOrQueryFactor IdentityTableRef(SqlName tableSqlName, bool timeTravel)
    {
        // Without time travel, the table is referenced with no options.
        if (!timeTravel)
        {
            return Sql.TableOrQueryFactor(tableSqlName, null);
        }

        // Builds an AT option of the STATEMENT kind whose value is the _scope_identity_query_id
        // host parameter, so MAX sees the table as time travel presents it at that query.
        var queryIdIndentifier = Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)"_scope_identity_query_id"));
        var timestampOffsetType = Sf.TimestampOffsetStatementKeyword(TimestampOffsetStatement.Statement);
        var timeOption = Sf.TimeTravelOption(timestampOffsetType, queryIdIndentifier);
        var atBeforeClause = Sf.AtBeforeTimeTravel(Sf.AtBeforeKeyword(AtBefore.At), timeOption);

        List<ISqlTableFactorOption> options = [atBeforeClause];
        return Sql.TableOrQueryFactor(tableSqlName, options);
    }
}
