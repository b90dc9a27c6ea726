/*
 * Recognizes a single-table SELECT over DBC.Tables or DBC.TablesV that reads RequestText and
 * filters on TableKind = 'V', and prepares it to read Snowflake view definitions instead. During
 * preprocessing, OpenScope creates a scope for one select body. NoteColumnReference and
 * NoteKindComparison then record what the query touches, or decline the rewrite. Save stores the
 * qualifier and the matched literal as decorations, but only when every condition held. During
 * replacement, Collect copies the stored qualifier into the query context,
 * IsViewDefinitionReference checks a RequestText name against the query context, and the two Build
 * methods produce the replacement literal and the derived table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Maps reads of DBC.Tables / DBC.TablesV RequestText to the view definition found in
/// INFORMATION_SCHEMA.VIEWS. A TableKind = 'V' comparison in the WHERE clause is rewritten
/// to the Snowflake 'VIEW' table type, and the view definition is exposed under the
/// RequestText alias.
/// </summary>
public static class TdTablesCatalogViewDefinition
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public const string RequestTextField = "RequestText";
    private const string InformationSchema = "INFORMATION_SCHEMA";
    private const string TableKindField = "TableKind";
    private const string ViewTableKind = "V";
    /// <summary>
    /// Includes the quotes because it becomes the full text of the replacement literal.
    /// </summary>
    private const string SnowflakeViewTableType = "'VIEW'";
    private const string TablesAlias = "T";
    private const string ViewsAlias = "V";
    /// <summary>
    /// Serves both as the INFORMATION_SCHEMA table name and as the qualifier used when the catalog
    /// table has no alias.
    /// </summary>
    private const string UnaliasedQualifier = "TABLES";

    public static TdTablesCatalogViewDefinitionScope OpenScope(SqlSelectBody node)
    {
        // A non-candidate scope still gets an empty, case-insensitive map, so later lookups never
        // see null.
        return TryGetTablesCatalogQualifier(node, out var qualifier, out var qualifierToObject)
            ? new TdTablesCatalogViewDefinitionScope(node, true, qualifier, qualifierToObject)
            : new TdTablesCatalogViewDefinitionScope(node, false, string.Empty,
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
    }

    public static void NoteColumnReference(TdTablesCatalogViewDefinitionScope scope, SqlExprName name)
    {
        if (!scope.IsCandidate || scope.Declined) return;
        var nameParts = name.GetName(NameFormat.FULL_UPPER).Split('.');
        if (nameParts.Length == 0) return;
        var fieldName = nameParts[^1];
        // Any name of the form DBC.Tables.X, whatever the field, declines the rewrite. The derived
        // table only answers to the qualifier, so such a name would no longer resolve.
        if (IsQualifiedByCatalogObjectName(nameParts)) { scope.Declined = true; return; }
        if (!fieldName.Equals(RequestTextField, StringComparison.OrdinalIgnoreCase)) return;
        // A RequestText name with an unknown qualifier or more than two parts declines. For
        // example, X.RequestText when the only alias is T.
        if (!IsCatalogField(nameParts, scope.QualifierToObject)) { scope.Declined = true; return; }
        scope.ReadsRequestText = true;
    }

    public static void NoteKindComparison(TdTablesCatalogViewDefinitionScope scope, SqlEql equality, T12PreProcessContext context)
    {
        // Only the first qualifying TableKind comparison is kept. Later ones are ignored.
        if (!scope.IsCandidate || scope.Declined || scope.ViewKindLiteral != null) return;
        if (!IsWhereAndConjunct(scope, context)) return;
        // Both operand orders are tried, so 'V' = TableKind matches as well as TableKind = 'V'.
        if (TryGetViewKindLiteral(equality.Left, equality.Right, scope, out var literal) ||
            TryGetViewKindLiteral(equality.Right, equality.Left, scope, out literal))
        {
            scope.ViewKindLiteral = literal;
        }
    }

    public static void Save(TdTablesCatalogViewDefinitionScope scope, IDecorable instance)
    {
        // All four conditions must hold. A query that reads RequestText without a TableKind = 'V'
        // filter, or filters without reading RequestText, is left unchanged.
        if (!scope.IsCandidate || scope.Declined || !scope.ReadsRequestText || scope.ViewKindLiteral == null) return;
        TdDecorations.SetTablesCatalogViewDefinitionQualifier(scope.SelectBody, instance, scope.Qualifier);
        TdDecorations.SetTablesCatalogViewKindLiteral(scope.ViewKindLiteral, instance);
    }

    public static void Collect(SqlSelectBody node, T12ToSnowReplacerContext context)
    {
        var qualifier = TdDecorations.GetTablesCatalogViewDefinitionQualifier(node, context.ItemInstance);
        // An empty qualifier means Save stored nothing for this select body.
        if (qualifier.Length == 0) return;
        context.GetQueryContext().TablesCatalogQualifier = qualifier;
    }

    public static bool IsViewDefinitionReference(string name, T12ToSnowReplacerContext context)
    {
        return name.Equals(RequestTextField, StringComparison.OrdinalIgnoreCase) &&
            context.IsWithinQueryWithContext() && context.GetQueryContext().ReadsViewDefinitionFromTablesCatalog;
    }

    /// <summary>
    /// Copy keeps the source literal's kind, so a Unicode string literal stays Unicode while its
    /// text becomes 'VIEW'.
    /// </summary>
    public static SqlLiteralExpr BuildViewTableTypeLiteral(SqlLiteralExpr source, T12ToSnowReplacerContext context) =>
        source.Copy(Sql.Literal(SnowflakeViewTableType, source.Literal.Kind), context);

    /// <summary>
    /// Builds a derived table that selects every column of INFORMATION_SCHEMA.TABLES aliased T,
    /// plus V.VIEW_DEFINITION renamed RequestText. It left-outer-joins INFORMATION_SCHEMA.VIEWS
    /// aliased V on matching TABLE_SCHEMA and TABLE_NAME. The whole subquery is aliased with the
    /// given qualifier, so existing qualified references keep resolving.
    /// </summary>
    public static SqlDerivedTableFactor BuildViewDefinitionSource(string qualifier)
    {
        var tablesSource = Sql.TableOrQueryFactor(Sql.DotName(Sql.SimpleName(InformationSchema),
            Sql.SimpleName(UnaliasedQualifier)), TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false,
                Sql.SimpleName(TablesAlias))));
        var viewsSource = Sql.TableOrQueryFactor(Sql.DotName(Sql.SimpleName(InformationSchema),
            Sql.SimpleName("VIEWS")), TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false,
                Sql.SimpleName(ViewsAlias))));
        var clause = Sql.And(SameColumn("TABLE_SCHEMA"), SameColumn("TABLE_NAME"));
        // A left outer join keeps table rows that have no VIEWS entry; for those rows, RequestText
        // is null.
        var join = Sql.JoinedTable(tablesSource, Sql.NaturalQualifiedJoin(null, null,
            Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false), viewsSource, null,
            Sql.OnCondition(clause)));
        List<SqlExpr> columns =
        [
            Sql.QualifiedAsterisk(Sql.AllFieldsReference(Sql.SingleNameExpr(TablesAlias))),
            Sql.ExprAlias(Column(ViewsAlias, "VIEW_DEFINITION"), Sql.AsClause(Sql.SimpleName(RequestTextField),
                aas: true))
        ];
        List<SqlFromElement> tables = [join];
        List<SqlSelectBodyClause> clauses = [Sql.FromClause(true, tables)];
        var select = Sql.Select(Sql.SelectBody(null, columns, clauses));
        return Sql.DerivedTableFactor(Sql.SubQuery(select, true, true),
            TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false, Sql.SimpleName(qualifier))));
    }

    private static SqlExpr SameColumn(string column) =>
        Sql.Eql(Column(ViewsAlias, column), Column(TablesAlias, column));

    private static SqlExprName Column(string alias, string column) =>
        Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr(column));

    private static bool TryGetTablesCatalogQualifier(SqlSelectBody node, out string qualifier,
        out Dictionary<string, string> qualifierToObject)
    {
        qualifier = string.Empty;
        qualifierToObject = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Exactly one FROM element is required, so joins and comma lists are never candidates.
        if (node.FromClause?.Tables is not { Count: 1 } ||
            node.FromClause.Tables.FirstOrDefault() is not SqlTableOrQueryFactor table ||
            table.TableOrQuery == null)
        {
            return false;
        }
        var nameParts = table.TableOrQuery.GetName(NameFormat.FULL_UPPER).Split('.');
        // Only a two-part DBC.<object> name qualifies. For example, DBC.TablesV passes, while a
        // bare Tables fails.
        if (nameParts.Length != 2 || !nameParts[0].Equals("DBC", StringComparison.OrdinalIgnoreCase) ||
            !IsTablesCatalogObject(nameParts[1]))
        {
            return false;
        }
        var objectName = nameParts[1];
        string alias;
        if (table.HasOptionType<SqlAsCorrelationName>())
        {
            alias = table.GetOption<SqlAsCorrelationName>().CorrelationName!.Value!.GetName(NameFormat.FULL);
            qualifier = alias;
        }
        else
        {
            alias = table.TableOrQuery.GetName(NameFormat.FULL);
            // Without an alias, the derived table is named TABLES even when the source was
            // TablesV.
            qualifier = UnaliasedQualifier;
        }
        // The map holds both the alias and the object name, so RequestText qualified by either one
        // counts as a catalog field.
        qualifierToObject[alias] = objectName;
        qualifierToObject[objectName] = objectName;
        return true;
    }

    private static bool IsTablesCatalogObject(string objectName)
    {
        return objectName.Equals(UnaliasedQualifier, StringComparison.OrdinalIgnoreCase) ||
            objectName.Equals("TABLESV", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsWhereAndConjunct(TdTablesCatalogViewDefinitionScope scope, T12PreProcessContext context)
    {
        // Accepts the comparison only if a WHERE clause is reached through AND or parenthesis
        // nodes alone. An OR, a NOT, or reaching this scope's own select body first rejects it, as
        // does a comparison in the select list or an ON clause.
        foreach (var parent in context.GetParents())
        {
            if (ReferenceEquals(parent, scope.SelectBody)) return false;
            if (parent is SqlWhereClause) return true;
            if (parent is SqlAnd or SqlParenthesizedExpr) continue;
            return false;
        }
        return false;
    }

    private static bool TryGetViewKindLiteral(SqlExpr column, SqlExpr value,
        TdTablesCatalogViewDefinitionScope scope, out SqlLiteralExpr? literal)
    {
        literal = null;
        if (column is not SqlExprName name) return false;
        var nameParts = name.GetName(NameFormat.FULL_UPPER).Split('.');
        if (nameParts.Length == 0 || !IsCatalogField(nameParts, scope.QualifierToObject, TableKindField)) return false;
        // Only plain or Unicode string literals qualify, so a numeric or parameter value never
        // matches.
        if (value is not SqlLiteralExpr {
            Literal.Kind: LiteralKind.STRING or LiteralKind.UNICODE_STRING
        } candidate) return false;
        // The comparison ignores case, so 'v' matches as well as 'V'.
        if (!LiteralEmitterUtils.RemoveQuotes(candidate.Literal.Text)
            .Equals(ViewTableKind, StringComparison.OrdinalIgnoreCase)) return false;
        literal = candidate;
        return true;
    }

    private static bool IsQualifiedByCatalogObjectName(string[] nameParts)
    {
        // Looks at the last three parts, so a longer name ending in DBC.TablesV.Col also counts.
        return nameParts.Length >= 3 && nameParts[^3].Equals("DBC", StringComparison.OrdinalIgnoreCase) &&
            IsTablesCatalogObject(nameParts[^2]);
    }

    private static bool IsCatalogField(string[] nameParts, IReadOnlyDictionary<string, string> qualifierToObject)
    {
        return IsCatalogField(nameParts, qualifierToObject, RequestTextField);
    }

    private static bool IsCatalogField(string[] nameParts, IReadOnlyDictionary<string, string> qualifierToObject,
        string field)
    {
        if (!nameParts[^1].Equals(field, StringComparison.OrdinalIgnoreCase)) return false;
        // An unqualified name always counts, because the scope has a single FROM table.
        if (nameParts.Length == 1) return true;
        // A two-part name counts only when its qualifier maps to Tables or TablesV. Names of three
        // or more parts never count here.
        return nameParts.Length == 2 && qualifierToObject.TryGetValue(nameParts[0], out var objectName) &&
            IsTablesCatalogObject(objectName);
    }
}
