/*
 * Turns an error-table description into Snowflake SELECT statements. BuildProjections makes one
 * SELECT per base table name. Each SELECT lists every column, aliased to its rendered name, and
 * reads FROM the ERROR_TABLE function call built for that table. UnionAll then chains the selects
 * with UNION ALL. Each column is resolved in a fixed order: a top-level field, then a metadata
 * field, then a NULL with an OR0258 EWI, then a read from ERROR_DATA by key.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;


namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Builds the <c>SELECT</c> projections that lift
/// <c>ERROR_DATA</c> / <c>ERROR_METADATA</c> out of a per-table
/// <c>ERROR_TABLE(...)</c> result set, one projection per base table,
/// and chains them with <c>UNION ALL</c>.
/// </summary>
[Export(typeof(IOraErrorTableProjectionBuilder))]
public class OraErrorTableProjectionBuilder : IOraErrorTableProjectionBuilder
{
    private readonly OraIdentifierConverter identifierConverter;
    private readonly IEwiProcessor           ewiProcessor;
    private static SqlEmit  Sql => SqlEmit.Instance;
    private static SfEmit   Sf  => SfEmit.Instance;

    [ImportingConstructor]
    public OraErrorTableProjectionBuilder(
        OraIdentifierConverter identifierConverter,
        IEwiProcessor ewiProcessor)
    {
        this.identifierConverter = identifierConverter;
        this.ewiProcessor        = ewiProcessor;
    }

    public List<SqlSelect> BuildProjections(
        IReadOnlyList<OraErrorTableColumn> columns,
        IReadOnlyList<string>              baseTableNames,
        ToSnowContext                      ctx,
        Zenletia.Common.AST.IAst          locationNode)
    {
        // Projections follow the order of baseTableNames, and an empty name list gives an empty
        // list.
        return baseTableNames.Select(baseTableName => BuildProjection(columns, baseTableName, ctx, locationNode)).ToList();
    }

    public static ISqlQuery UnionAll(SqlSelect first, IReadOnlyList<SqlSelect> rest)
    {
        // With no further selects, the first select is returned as is, so a single base table
        // yields a plain SELECT rather than a set operation.
        if (rest.Count == 0)
        {
            return first;
        }

        // One UNION ALL operator node is built and reused for every appended part; for example,
        // three selects become first UNION ALL second UNION ALL third.
        SqlUnion unionAll = Sql.Union(Sql.SetQuantifierAll());
        ISqlQuery[] alternatives = rest
            .Select(select => (ISqlQuery)Sql.SetOperationPart(unionAll, select))
            .ToArray();

        return Sql.SetOperation(first, alternatives);
    }

    public SqlIdent RenderColumnName(OraErrorTableColumn column)
    {
        // Quoted columns are wrapped in double quotes before conversion, so RenderIdentifier
        // receives the quoted form; for example, a quoted name Err Col is passed as "Err Col".
        string nameForIdentifier = column.Name;
        if (column.IsQuoted)
        {
            nameForIdentifier = "\"" + column.Name + "\"";
        }

        return Sql.Ident(RenderIdentifier(nameForIdentifier, identifierConverter));
    }

    public static string RenderIdentifier(string written, IdentifierConverter identifierConverter)
    {
        // A name is returned untouched if it is purely alphanumeric once the surrounding quotes
        // are trimmed, or if it contains characters CommonUtils flags as invalid; only other names
        // go through the identifier converter.
        if (CommonUtils.ContainsOnlyAlphaNumericCharacters(written.Trim('"'))
            || CommonUtils.ContainsInvalidCharacters(written))
        {
            return written;
        }

        return identifierConverter.TransformIdentifierName(written, out _);
    }

    /// <summary>
    /// Renders the safe JSON navigation that pulls one column value out of
    /// the <c>ERROR_DATA</c> envelope, cast to <c>TEXT</c>.  When a
    /// <paramref name="qualifier"/> is given, <c>ERROR_DATA</c> is read
    /// through it.
    /// </summary>
    public static SqlExplicitCast BuildPayload(
        OraErrorTableColumn column,
        SqlExpr qualifier = null)
    {
        // Without a qualifier the path starts at the bare ERROR_DATA column; with one it becomes
        // qualifier.ERROR_DATA.
        SqlExpr payloadExpr = Sql.SingleNameExpr(Sql.Ident("ERROR_DATA"));
        if (qualifier != null)
        {
            payloadExpr =
                Sql.MemberAccessExpr(qualifier, Sql.SimpleName(Sql.Ident("ERROR_DATA")));
        }

        // The key from BuildErrorDataKey is read from the payload with a semi-structured access,
        // passed through the ErrorTableSelectUtils safe-access helper, and cast to text.
        return AsText(ErrorTableSelectUtils.BuildSafeErrorDataAccess(
            Sf.SemiStructuredAccessExpression(
                payloadExpr,
                Sql.SimpleName(Sql.Ident(BuildErrorDataKey(column)))
            )
        ));
    }

    // ------------------------------------------------------------------
    // Internals

    /// <summary>
    /// Matches payload keys that are simple uppercase identifiers and can be
    /// emitted as a bare path; any other key is emitted double-quoted.
    /// </summary>
    private static readonly Regex BarePathKey =
        new Regex("^[A-Z_][A-Z0-9_]*$", RegexOptions.Compiled);

    /// <summary>
    /// Builds one <c>SELECT … FROM TABLE(ERROR_TABLE('TABLE_NAME'))</c>
    /// projection block for a single base table.
    /// </summary>
    private SqlSelect BuildProjection(
        IReadOnlyList<OraErrorTableColumn> columns,
        string baseTableName,
        ToSnowContext ctx,
        Zenletia.Common.AST.IAst locationNode)
    {
        // Columns keep their input order, so the blocks joined by UNION ALL line up column by
        // column.
        List<SqlExpr> select = columns.Select(column => (SqlExpr)BuildColumn(column, ctx, locationNode)).ToList();
        SqlFromClause fromClause = Sql.FromClause(
            true,
            new SqlFromElement[] { ErrorTableSelectUtils.BuildErrorTableFunction(baseTableName, null) });
        SqlSelectBody selectBody = Sql.SelectBody(null, select, new SqlSelectBodyClause[] { fromClause });
        SqlSelect selectwithERRORTABLE = Sql.Select(selectBody);

        return selectwithERRORTABLE;
    }



    private SqlExprAlias BuildColumn(
        OraErrorTableColumn column,
        ToSnowContext ctx,
        Zenletia.Common.AST.IAst locationNode)
    {
        // The alias is always the rendered column name, so every branch below produces a column
        // with the same name.
        SqlAsClause alias = Sql.AsClause(Sql.SimpleName(RenderColumnName(column)), true);
        bool isQuoted = column.IsQuoted;
        
        // All three map checks require an unquoted name, so a quoted column always falls through
        // to the ERROR_DATA read, even when its text matches a known error column.
        if (!isQuoted && OraErrorTableDetector.OraErrColumnToTopLevelField.TryGetValue(column.Name, out string topLevelField))
        {
            return Sql.ExprAlias(Sql.SingleNameExpr(Sql.Ident(topLevelField)), alias);
        }


        // An unquoted name found in the metadata map becomes a read of the mapped field from
        // ERROR_METADATA, cast to text.
        if (!isQuoted && OraErrorTableDetector.OraErrColumnToMetadataField.TryGetValue(column.Name, out string metadataField))
        {
            SfSemiStructuredAccessExpression read =
                Sf.SemiStructuredAccessExpression(Sql.SingleNameExpr(Sql.Ident("ERROR_METADATA")), Sql.SimpleName(Sql.Ident(metadataField)));
            return Sql.ExprAlias(AsText(read), alias);
        }

        // Known error columns with no mapped field become a text-cast NULL. The OR0258 EWI text,
        // built with the upper-cased column name, is attached as a block comment to the right of
        // that NULL.
        if (!(isQuoted) && OraErrorTableDetector.OraErrColumns.Contains(column.Name))
        {
            SqlExprAlias defaultNull = Sql.ExprAlias(AsText(Sql.LiteralExpr(SqlLiteral.Null)), alias);
            string comment = ewiProcessor.ProcessEWI(
                locationNode,
                ctx,
                IssueName.OR0258_VIEW_REWRITE_ERROR_TYPES,
                new object[] { column.Name.ToUpperInvariant() });
            return defaultNull.ApplyBlockCommentToSqlNodeRight(comment, null);
        }

        // Any remaining column is read from ERROR_DATA under its own key.
        return Sql.ExprAlias(
            expr: BuildPayload(column),
            alias: alias);
    }
    
    private static string BuildErrorDataKey(OraErrorTableColumn column)
    {
        // Unquoted names are upper-cased, so err_code gives ERR_CODE, which matches BarePathKey
        // and is emitted bare. Quoted names keep their case and are always quoted, with inner
        // double quotes doubled; for example, a"b becomes "a""b".
        string actualname = column.Name;
        if (!(column.IsQuoted))
        {
            actualname = column.Name.ToUpperInvariant();
        }
        if (!column.IsQuoted && BarePathKey.IsMatch(actualname))
        {
            return actualname;
        }

        return "\"" + actualname.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>Wraps an expression in <c>CAST(… AS TEXT)</c>.</summary>
    private static SqlExplicitCast AsText(SqlExpr expr)
        => Sql.ExplicitCast(
            expr,
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))
        );
}
