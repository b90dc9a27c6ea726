using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Lowers a recognized <c>FOR XML EXPLICIT</c> query into an
/// <c>ARRAY_AGG</c> over a JSON carrier of the mapping table's rows, and builds
/// the canned <c>FOR_XML_EXPLICIT_UDF(...)</c> call that serializes the aggregate
/// to the XML fragment <c>FOR XML EXPLICIT</c> returns.
///
/// The query is arranged as the Universal Table: a <c>Tag</c> and a
/// <c>Parent</c> column plus one column per output value encoding its element,
/// tag, name and directive in its alias. Each column's value is rendered as
/// text the way the engine renders it inside a <c>FOR XML EXPLICIT</c> value.
/// </summary>
public static class TSqlForXmlExplicitLowering
{
    /// <summary>The canned helper's unqualified name, resolved through UdfManager.</summary>
    public const string HelperName = "FOR_XML_EXPLICIT_UDF";

    private const string Xml = "XML";
    private const string Explicit = "EXPLICIT";
    private const string BinaryOption = "BINARY";
    private const string Base64Option = "BASE64";
    private const string TagColumn = "Tag";
    private const string ParentColumn = "Parent";
    private const char DirectiveSeparator = '!';
    private const string ElementDirective = "element";
    private const string HideDirective = "hide";
    private const string CdataDirective = "cdata";

    /// <summary>SQL Server's fractional scale for <c>time</c>, <c>datetimeoffset</c> and <c>datetime2</c>.</summary>
    private const int DefaultFractionalScale = 7;

    /// <summary>Milliseconds are kept for a <c>datetime</c>.</summary>
    private const int DatetimeFractionalScale = 3;

    private const string DatetimeType = "DATETIME";
    private const string Datetime2Type = "DATETIME2";
    private const string SmalldatetimeType = "SMALLDATETIME";
    private const string TimeType = "TIME";
    private const string DateType = "DATE";
    private const string BitType = "BIT";

    private const string IsoDateFormat = "YYYY-MM-DD";
    private const string IsoSecondsFormat = "YYYY-MM-DD\"T\"HH24:MI:SS";
    private const string IsoTimeFormat = "HH24:MI:SS";
    private const string FractionFormat = ".FF";
    private const string NanosecondPart = "nanosecond";
    private const string CdataOpen = "<![CDATA[";
    private const string CdataClose = "]]>";

    private const string TagKey = "tag";
    private const string ParentKey = "parent";
    private const string ElementKey = "element";
    private const string AttrsKey = "attrs";
    private const string ElementsKey = "elements";
    private const string RawElementsKey = "raw_elements";
    private const string PairNameKey = "k";
    private const string PairValueKey = "v";
    private const string One = "1";
    private const string Zero = "0";

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly HashSet<string> IntegerTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "INT",
        "INTEGER",
        "SMALLINT",
        "TINYINT",
        "BIGINT"
    };

    private static readonly HashSet<string> TextTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "CHAR",
        "NCHAR",
        "VARCHAR",
        "NVARCHAR",
        "TEXT",
        "NTEXT"
    };

    private static readonly HashSet<string> BinaryTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "BINARY",
        "VARBINARY",
        "IMAGE"
    };

    private static readonly HashSet<string> Directives = new(StringComparer.Ordinal)
    {
        ElementDirective,
        HideDirective,
        CdataDirective
    };

    /// <summary>
    /// One mapping column: its name, its rendered value and its directive.
    /// </summary>
    private sealed record DirectiveColumn(string Name, SqlExpr Value, string Directive);

    /// <summary>One output column's disassembled alias: the element it belongs
    /// to, its tag number, the attribute name and the encoding directive.</summary>
    private readonly record struct DirectiveAlias(
        string ElementName,
        string TagNumber,
        string Name,
        string Directive);

    /// <summary>How a column's value is rendered as text.</summary>
    private enum Rendering
    {
        Text,
        Integer,
        Binary,
        Bit,
        Date,
        DateTime,
        Time
    }

    /// <summary>Probe the syntactic gate and the whole mapping table.</summary>
    public static bool CanLower(object body, ISymbolResolverContext ctx) =>
        body is SqlSelectBody selectBody &&
        IsForXmlExplicit(selectBody) &&
        TryRecognize(
            selectBody,
            ctx,
            out _,
            out _,
            out _);

    /// <summary>
    /// Build the lowered serialization of a recognized body: the canned
    /// <c>FOR_XML_EXPLICIT_UDF(ARRAY_AGG(OBJECT_CONSTRUCT('tag', ..., ...)) WITHIN GROUP (...))</c>
    /// call that serializes the aggregated rows to the fragment Snowflake must
    /// return, together with the absorbed top-level order.
    /// </summary>
    public static bool TryBuildSerialization(
        SqlSelectBody body,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)] out SqlExpr? serialization,
        out SqlOrderBy? absorbedOrderBy)
    {
        serialization = null;
        absorbedOrderBy = null;
        if (body is null
            || !TryRecognize(body, ctx, out var elementName, out var columns, out var sourceOrderBy))
        {
            return false;
        }

        // The carrier can still come back null here, if the projection is shorter than Tag and
        // Parent.
        var carrier = BuildRowCarrier(body, elementName, columns);
        if (carrier is null)
        {
            return false;
        }

        serialization = BuildSerializationCall(
            carrier,
            BuildAggregateOrdering(sourceOrderBy),
            ctx);
        // The order is reported only on success. On any earlier return both out values stay null.
        absorbedOrderBy = sourceOrderBy;
        return true;
    }

    /// <summary>
    /// Build the canned serialization call over an already assembled JSON-per-row
    /// carrier: <c>FOR_XML_EXPLICIT_UDF(ARRAY_AGG(&lt;carrier&gt;) WITHIN GROUP (&lt;ordering&gt;))</c>.
    /// </summary>
    public static SqlExpr BuildSerializationCall(
        SqlExpr carrier,
        SqlOrderBy ordering,
        TSqlToSnowContext ctx)
    {
        // Rows are collected in a fixed order through WITHIN GROUP, because the helper needs
        // parents ahead of their children.
        var aggregate = Sql.CompositeFunction(
            Sql.SingleNameExpr("ARRAY_AGG"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(carrier)
            }),
            new ISqlPostFunction[]
            {
                Sql.WithinGroup(true, true, ordering)
            });
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(
                UdfHelperCatalog.QualifyOrDefault(ctx.UdfManager, HelperName, false)),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(aggregate)
            }));
    }

    /// <summary>
    /// Build the row carrier of one arm of a <c>FOR XML EXPLICIT</c> union. A
    /// universal-table arm (aliases <c>Tag, Parent, …</c> taken from
    /// <paramref name="aliasColumns"/>) yields its OBJECT_CONSTRUCT(...) row
    /// carrier (same layout as the single-branch carrier); any other arm is
    /// declined.
    /// </summary>
    public static bool TryBuildArmCarrier(
        SqlSelectBody armBody,
        IReadOnlyList<SqlExpr> aliasColumns,
        ISymbolResolverContext ctx,
        [NotNullWhen(true)] out SqlExpr? carrier)
    {
        carrier = null;
        // The same gates as the single-branch path apply. Foreign-tag columns are skipped rather
        // than declined, because each arm owns only its own tag.
        if (armBody.StartOptions is { Count: > 0 }
            || !HasOnlyLowerableClauses(armBody)
            || !TryGetSourceTable(armBody, ctx, out var tableSymbol)
            || !TryReadUniversalTable(
                armBody,
                aliasColumns,
                declineForeignTags: false,
                ctx,
                tableSymbol,
                out var elementName,
                out var columns))
        {
            return false;
        }

        // A null carrier here means the arm's projection lacks Tag and Parent.
        carrier = BuildRowCarrier(armBody, elementName, columns);
        return carrier is not null;
    }

    /// <summary>
    /// Locate the projected alias named <paramref name="written"/> (case-insensitive,
    /// optional <c>[...]</c> / <c>"..."</c> delimiters stripped) in a body's output
    /// columns, which preserve the SELECT list order.
    /// </summary>
    public static bool TryGetAliasIndex(
        IReadOnlyList<SqlExpr> aliasColumns,
        string written,
        out int index)
    {
        // Delimiters are stripped on both sides, so "[Tag]", "\"Tag\"" and "tag" all match the
        // alias Tag.
        var qualified = Undelimit(written);
        for (index = 0; index < aliasColumns.Count; index++)
        {
            if (aliasColumns[index] is SqlExprAlias alias
                && alias.Alias.HasValue
                && string.Equals(
                    Undelimit(alias.Alias.Value.Name.GetName(NameFormat.WithoutQuoting)),
                    qualified,
                    StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        // When no alias matches, the index is left at -1.
        index = -1;
        return false;
    }

    /// <summary>
    /// Syntactic gate and mapping-table reader: a single universal-table source,
    /// no body options, only gate-lowerable clauses, a complete
    /// <c>Tag</c>/<c>Parent</c> contract and an absorbable ORDER BY.
    /// </summary>
    private static bool TryRecognize(
        SqlSelectBody body,
        ISymbolResolverContext ctx,
        [NotNullWhen(true)] out string? elementName,
        [NotNullWhen(true)] out List<DirectiveColumn>? columns,
        out SqlOrderBy? sourceOrderBy)
    {
        elementName = null;
        columns = null;
        sourceOrderBy = null;
        // Leading body options decline the query, because the lowering has nowhere to carry them.
        if (body.StartOptions is { Count: > 0 }
            || !HasOnlyLowerableClauses(body)
            || !TryGetSourceTable(body, ctx, out var tableSymbol)
            || !TryReadUniversalTable(
                body,
                body.Columns.ToList(),
                declineForeignTags: true,
                ctx,
                tableSymbol,
                out elementName,
                out columns))
        {
            return false;
        }

        var orderBy = body.OrderByClause;
        // An ORDER BY is absorbed only when every key is a bare declared column. Expressions,
        // positions and aliases decline the query.
        if (orderBy is not null && !IsAbsorbableOrderBy(orderBy, tableSymbol))
        {
            return false;
        }

        // The ORDER BY is returned so the caller can drop it from the outer query, because the
        // aggregate now applies it.
        sourceOrderBy = orderBy;
        return true;
    }

    /// <summary>The syntactic gate: a top-level <c>FOR XML EXPLICIT</c> switch.</summary>
    public static bool IsForXmlExplicit(SqlSelectBody body)
    {
        var clauses = body.SelectBodyClauses.OfType<TSqlForClause>().ToList();
        // Exactly one FOR clause must be present, and its leading keyword must be XML.
        if (clauses is not [TSqlForClause forClause]
            || !string.Equals(forClause.Arguments.Browse.Text, Xml, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var hasExplicit = false;
        // Only EXPLICIT and BINARY BASE64 are allowed. Any other FOR XML option declines the whole
        // query, and EXPLICIT must appear at least once.
        foreach (var argument in forClause.Arguments.Arguments)
        {
            switch (argument)
            {
                // The Name.HasValue check keeps out a form that carries a name argument.
                case TSqlForArgumentsCallsOptions { Auto.HasValue: true, Name.HasValue: false } callsOptions
                    when string.Equals(
                        callsOptions.Auto.Value.Text,
                        Explicit,
                        StringComparison.OrdinalIgnoreCase):
                    hasExplicit = true;
                    break;
                case TSqlForArgumentsOption { Binary.HasValue: true, Mode.HasValue: true } option
                    when string.Equals(
                             option.Binary.Value.Text,
                             BinaryOption,
                             StringComparison.OrdinalIgnoreCase)
                         && string.Equals(
                             NodePrinter.PrettyPrint(option.Mode.Value).Trim(),
                             Base64Option,
                             StringComparison.OrdinalIgnoreCase):
                    break;
                default:
                    return false;
            }
        }

        return hasExplicit;
    }

    /// <summary>FROM plus nothing but WHERE, ORDER BY and the FOR clause.</summary>
    private static bool HasOnlyLowerableClauses(SqlSelectBody body) =>
        body.SelectBodyClauses.All(static clause =>
            clause is SqlFromClause or
                SqlWhereClause or
                SqlOrderBy or
                TSqlForClause);

    /// <summary>Resolve the single query or table source.</summary>
    private static bool TryGetSourceTable(
        SqlSelectBody body,
        ISymbolResolverContext ctx,
        [NotNullWhen(true)] out ITableSymbol? tableSymbol)
    {
        tableSymbol = null;
        var tables = body.FromClause?.Tables;
        // Only a single table or subquery source is accepted. Joins, comma lists and other factors
        // are declined.
        if (tables is not { Count: 1 } || tables.First is not SqlTableOrQueryFactor factor)
        {
            return false;
        }

        // A source the resolver does not know is declined, because column types are needed to
        // render each value.
        tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(
            factor.TableOrQuery.GetName(NameFormat.FullyQualified));
        return tableSymbol is not null;
    }

    /// <summary>
    /// Read the Universal Table out of the projection list. There must be at
    /// least three output columns, the first two aliased <c>Tag</c> and
    /// <c>Parent</c>, and the <c>Tag</c> value must be an integer literal. Every
    /// other output column's alias names its element, tag, name and directive.
    ///
    /// A column whose alias carries another tag number is declined when
    /// <paramref name="declineForeignTags"/> is set (the single-branch gate);
    /// otherwise it is left out of the mapping.
    /// </summary>
    private static bool TryReadUniversalTable(
        SqlSelectBody body,
        IReadOnlyList<SqlExpr> aliasColumns,
        bool declineForeignTags,
        ISymbolResolverContext ctx,
        ITableSymbol tableSymbol,
        [NotNullWhen(true)] out string? elementName,
        [NotNullWhen(true)] out List<DirectiveColumn>? columns)
    {
        elementName = null;
        columns = null;
        var outputColumns = body.Columns.ToList();

        // The Tag and Parent checks use the alias list and not the body's own columns, so a union
        // arm can borrow the first branch's aliases. The two lists must line up one to one, which
        // is why their counts have to match.
        if (outputColumns.Count < 3
            || outputColumns.Count != aliasColumns.Count
            || !IsAliasedAs(aliasColumns[0], TagColumn)
            || !IsAliasedAs(aliasColumns[1], ParentColumn))
        {
            return false;
        }

        // The Tag value is compared as printed text. A column reference or an expression here
        // fails the digit check and is declined.
        var tagText = NodePrinter.PrettyPrint(ProjectedValue(outputColumns[0])).Trim();
        if (!IsTagNumber(tagText))
        {
            return false;
        }

        // Non-hidden columns whose tag matches the row's Tag literal are collected here in
        // projection order. A hidden column still fixes the element name; it just contributes no
        // value.
        var result = new List<DirectiveColumn>();
        for (var index = 2; index < outputColumns.Count; index++)
        {
            if (aliasColumns[index] is not SqlExprAlias aliased
                || !aliased.Alias.HasValue
                || !TryParseDirectiveAlias(
                    Undelimit(aliased.Alias.Value.Name.GetName(NameFormat.WithoutQuoting)),
                    out var parsed))
            {
                return false;
            }

            // Tag numbers are compared as literal text, so "01" and "1" count as different tags. A
            // column belonging to another tag fails the single-branch gate; in a union arm it is
            // skipped, because another arm supplies that tag's rows.
            if (!string.Equals(parsed.TagNumber, tagText, StringComparison.Ordinal))
            {
                if (declineForeignTags)
                {
                    return false;
                }

                continue;
            }

            // Every column kept for this tag must name the same element. For example, "Cust!1!Id"
            // next to "Order!1!No" is declined.
            if (elementName is not null
                && !string.Equals(parsed.ElementName, elementName, StringComparison.Ordinal))
            {
                return false;
            }

            elementName = parsed.ElementName;
            if (string.Equals(parsed.Directive, HideDirective, StringComparison.Ordinal))
            {
                continue;
            }

            if (!TryBuildValue(
                    ProjectedValue(outputColumns[index]),
                    ctx,
                    tableSymbol,
                    parsed.Directive,
                    out var value))
            {
                return false;
            }

            result.Add(new DirectiveColumn(parsed.Name, value, parsed.Directive));
        }

        // When every non-Tag/Parent column belongs to another tag, no element name is found, and
        // the arm cannot produce a carrier.
        if (elementName is null)
        {
            return false;
        }

        columns = result;
        return true;
    }

    /// <summary>An aliased projection is its expression.</summary>
    private static SqlExpr ProjectedValue(SqlExpr column) =>
        column is SqlExprAlias aliased ? aliased.Expr : column;

    private static bool IsAliasedAs(SqlExpr column, string name) =>
        column is SqlExprAlias alias
        && alias.Alias.HasValue
        && string.Equals(
            Undelimit(alias.Alias.Value.Name.GetName(NameFormat.WithoutQuoting)),
            name,
            StringComparison.OrdinalIgnoreCase);

    private static string Undelimit(string spelling)
    {
        var trimmed = spelling.Trim();
        // Only a matching pair of brackets or quotes is stripped. A lone "[" or "\"" is kept,
        // since the length must be greater than 1.
        return trimmed.Length > 1
            && ((trimmed[0] == '[' && trimmed[^1] == ']')
                || (trimmed[0] == '"' && trimmed[^1] == '"'))
            ? trimmed[1..^1]
            : trimmed;
    }

    /// <summary>The tag is an unsigned integer literal.</summary>
    private static bool IsTagNumber(string text) => text.Length > 0 && text.All(char.IsDigit);

    /// <summary>
    /// Disassemble an output alias per the FOR XML EXPLICIT contract:
    /// <c>element!tag!attribute</c> or <c>element!tag!attribute!directive</c>,
    /// an integer tag, an XML name element, and the closed directive set.
    /// Any other alias is declined.
    /// </summary>
    private static bool TryParseDirectiveAlias(
        string alias,
        out DirectiveAlias parsed)
    {
        parsed = default;
        // Split is applied to the whole alias, so an extra '!' gives more than four parts and is
        // declined.
        var parts = alias.Split(DirectiveSeparator);
        if (parts.Length is < 3 or > 4
            || !IsXmlName(parts[0])
            || !IsTagNumber(parts[1])
            || !IsXmlName(parts[2]))
        {
            return false;
        }

        var directive = string.Empty;
        if (parts.Length == 4)
        {
            // Directive names match case-insensitively, and they are lower-cased before the
            // ordinal comparisons made later.
            directive = parts[3].ToLowerInvariant();
            if (!Directives.Contains(directive))
            {
                return false;
            }
        }

        parsed = new DirectiveAlias(parts[0], parts[1], parts[2], directive);
        return true;
    }

    /// <summary>
    /// The alias parts are checked against XML name rules. The first character must be a letter or
    /// underscore, and later characters may also be digits, '-' or '.'. Colons are not allowed.
    /// </summary>
    private static bool IsXmlName(string name) =>
        name.Length > 0
        && (char.IsLetter(name[0]) || name[0] == '_')
        && name.All(static c =>
            char.IsLetterOrDigit(c) || c is '-' or '.' or '_');

    /// <summary>Non-empty <c>ORDER BY</c> over declared columns only.</summary>
    private static bool IsAbsorbableOrderBy(SqlOrderBy orderBy, ITableSymbol tableSymbol) =>
        orderBy.Columns.Count > 0
        && orderBy.Columns.All(value =>
            value is SqlOrderDirection
                {
                    Expr: ISqlSingleNameExpr key
                } && IsDeclaredColumn(tableSymbol, key.GetName(NameFormat.WithoutQuoting)));

    private static bool IsDeclaredColumn(ITableSymbol tableSymbol, string written) =>
        tableSymbol.TypeElementNameList.Any(declared =>
            string.Equals(declared, written, StringComparison.OrdinalIgnoreCase));

    /// <summary>The source order with T-SQL null ordering; absent the clause, a constant order.</summary>
    private static SqlOrderBy BuildAggregateOrdering(SqlOrderBy? sourceOrderBy) =>
        sourceOrderBy is null
            ? Sql.OrderBy(new List<SqlOrderByValue>
            {
                Sql.OrderDirection(NumberLiteral(One))
            })
            : TSqlRowLimitQualifyBuilder.WithTSqlNullOrdering(
                Sql.OrderBy(sourceOrderBy.Columns.ToList()));

    /// <summary>
    /// Assemble the JSON-per-row carrier:
    /// <c>OBJECT_CONSTRUCT('tag', tag, 'parent', parent, 'element', name,
    /// 'attrs', ARRAY_CONSTRUCT(OBJECT_CONSTRUCT('k', name, 'v', value), …),
    /// 'elements', ARRAY_CONSTRUCT(OBJECT_CONSTRUCT(…), …))</c>,
    /// plus a <c>'raw_elements'</c> array of names whose <c>cdata</c> value is
    /// emitted raw. The mapping columns keep declaration order; each is routed
    /// into the attribute or element sub-array its own directive names.
    /// </summary>
    private static SqlExpr? BuildRowCarrier(
        SqlSelectBody body,
        string elementName,
        List<DirectiveColumn> columns)
    {
        var outputColumns = body.Columns.ToList();
        // The recognizers have already required at least three columns, so this only guards direct
        // callers against a short projection.
        if (outputColumns is not [{ } tagColumn, { } parentColumn, ..])
        {
            return null;
        }

        var attributes = new List<DirectiveColumn>();
        var elements = new List<DirectiveColumn>();
        var rawElements = new List<SqlExpr>();
        foreach (var column in columns)
        {
            // A column with no directive becomes an attribute. "element" and "cdata" columns
            // become child elements, and "hide" columns were dropped earlier.
            if (column.Directive.Length == 0)
            {
                attributes.Add(column);
                continue;
            }

            elements.Add(column);
            // A cdata value already carries its CDATA wrapper, so its name is listed under
            // raw_elements to mark that value for raw output.
            if (string.Equals(column.Directive, CdataDirective, StringComparison.Ordinal))
            {
                rawElements.Add(StringLiteral(column.Name));
            }
        }

        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(StringLiteral(TagKey)),
            Sql.Argument(ProjectedValue(tagColumn)),
            Sql.Argument(StringLiteral(ParentKey)),
            Sql.Argument(ProjectedValue(parentColumn)),
            Sql.Argument(StringLiteral(ElementKey)),
            Sql.Argument(StringLiteral(elementName)),
            Sql.Argument(StringLiteral(AttrsKey)),
            Sql.Argument(PairArray(attributes)),
            Sql.Argument(StringLiteral(ElementsKey)),
            Sql.Argument(PairArray(elements))
        };
        // The raw_elements key is added only when at least one cdata column exists. The row object
        // is unchanged for queries without cdata columns.
        if (rawElements.Count > 0)
        {
            arguments.Add(Sql.Argument(StringLiteral(RawElementsKey)));
            arguments.Add(Sql.Argument(ArrayConstruct(rawElements)));
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
            Sql.ArgumentList(arguments));
    }

    /// <summary><c>ARRAY_CONSTRUCT(OBJECT_CONSTRUCT('k', name, 'v', value), …)</c>.</summary>
    private static SqlExpr PairArray(IEnumerable<DirectiveColumn> columns) =>
        ArrayConstruct(
            columns.Select(column => Sql.FunctionExpr(
                Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(StringLiteral(PairNameKey)),
                    Sql.Argument(StringLiteral(column.Name)),
                    Sql.Argument(StringLiteral(PairValueKey)),
                    Sql.Argument(column.Value)
                }))));

    private static SqlExpr ArrayConstruct(IEnumerable<SqlExpr> items) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
            Sql.ArgumentList(items.Select<SqlExpr, SqlArgumentBase>(item => Sql.Argument(item)).ToList()));

    /// <summary>
    /// The helper receives the element and key names as string literals.
    /// </summary>
    private static SqlExpr StringLiteral(string text) =>
        Sql.LiteralExpr(Sql.Literal((LiteralValue)text));

    private static SqlExpr NumberLiteral(string text) =>
        Sql.LiteralExpr(Sql.Literal(text, LiteralKind.Number));

    /// <summary>
    /// Render one value the way the FOR XML EXPLICIT engine renders it. The
    /// declared type decides the rendering: character columns pass through,
    /// integer columns become text, bit columns become <c>'1'</c> or <c>'0'</c>,
    /// binary columns are base64, date and temporal columns take the ISO text
    /// form. A <c>cdata</c> directive wraps the rendered value. An expression of
    /// no declared type, or of a type with no entry, is declined.
    /// </summary>
    private static bool TryBuildValue(
        SqlExpr expr,
        ISymbolResolverContext ctx,
        ITableSymbol tableSymbol,
        string directive,
        [NotNullWhen(true)] out SqlExpr? value)
    {
        value = null;
        // A column whose type cannot be proven, or whose type has no rendering, makes the whole
        // query decline rather than guess a format.
        if (!TryGetDeclaredType(expr, ctx, tableSymbol, out var typeName, out var declaredScale)
            || GetRendering(typeName) is not { } rendering)
        {
            return false;
        }

        // Each branch yields text, and NULL stays NULL. For example, a bit column becomes
        // NVL2(x, IFF(x, '1', '0'), TO_VARCHAR(x)), and a date becomes TO_VARCHAR(x, 'YYYY-MM-DD'),
        // so 2024-03-05 is rendered as "2024-03-05".
        SqlExpr rendered = rendering switch
        {
            Rendering.Text => expr,
            Rendering.Integer => Call("TO_VARCHAR", expr),
            Rendering.Binary => Call("BASE64_ENCODE", expr),
            Rendering.Bit => Call(
                "NVL2",
                expr,
                Call("IFF", expr, StringLiteral(One), StringLiteral(Zero)),
                Call("TO_VARCHAR", expr)),
            Rendering.Date => Call("TO_VARCHAR", expr, StringLiteral(IsoDateFormat)),
            Rendering.DateTime => TemporalText(
                expr,
                IsoSecondsFormat,
                TemporalScale(typeName, declaredScale)),
            _ => TemporalText(
                expr,
                IsoTimeFormat,
                TemporalScale(typeName, declaredScale)),
        };
        // The CDATA wrapper goes around the already rendered text, so a binary cdata column is
        // wrapped as base64.
        if (string.Equals(directive, CdataDirective, StringComparison.Ordinal))
        {
            value = WrapInCdata(rendered);
            return true;
        }

        value = rendered;
        return true;
    }

    /// <summary>
    /// <c>'&lt;![CDATA[' || rendered || ']]>'</c>.
    /// </summary>
    private static SqlExpr WrapInCdata(SqlExpr rendered) =>
        Sql.Concatenation(
            Sql.Concatenation(StringLiteral(CdataOpen), rendered),
            StringLiteral(CdataClose));

    /// <summary>
    /// The engine's ISO text form: the value in <paramref name="secondsFormat"/>,
    /// with fractional seconds at <paramref name="scale"/> appended unless the
    /// value's nanosecond part is zero or the scale is zero.
    /// </summary>
    private static SqlExpr TemporalText(SqlExpr expr, string secondsFormat, int scale)
    {
        var seconds = Call("TO_VARCHAR", expr, StringLiteral(secondsFormat));
        // A scale of 0, as with smalldatetime, never renders a fraction, so no CASE is built.
        if (scale <= 0)
        {
            return seconds;
        }

        // For example, a scale of 3 builds the format "YYYY-MM-DD\"T\"HH24:MI:SS.FF3".
        var format = secondsFormat + FractionFormat
            + scale.ToString(CultureInfo.InvariantCulture);
        var withFraction = Call("TO_VARCHAR", expr, StringLiteral(format));

        // When the nanosecond part is zero, the fraction is left out entirely. A whole-second
        // value renders as "12:00:00" and not as "12:00:00.000".
        var zeroFraction = Sql.Eql(
            Call("DATE_PART", Sql.SingleNameExpr(NanosecondPart), expr),
            NumberLiteral(Zero));
        return Sql.CaseExpr(
            null,
            new SqlCaseOption[]
            {
                Sql.CaseWhen(zeroFraction, seconds),
                Sql.CaseElse(withFraction)
            });
    }

    /// <summary>The fractional width rendered for a declared type.</summary>
    private static int TemporalScale(string typeName, long? declaredScale) =>
        typeName.Equals(DatetimeType, StringComparison.OrdinalIgnoreCase)
            ? DatetimeFractionalScale
            : typeName.Equals(SmalldatetimeType, StringComparison.OrdinalIgnoreCase)
                ? 0
                : declaredScale is >= 0 and <= 7
                    ? (int)declaredScale.Value
                    : DefaultFractionalScale;

    /// <summary>The engine rendering a declared SQL type name takes, or none.</summary>
    private static Rendering? GetRendering(string typeName) =>
        TextTypes.Contains(typeName)
            ? Rendering.Text
            : IntegerTypes.Contains(typeName)
                ? Rendering.Integer
                : BinaryTypes.Contains(typeName)
                    ? Rendering.Binary
                    : typeName.ToUpperInvariant() switch
                    {
                        BitType => Rendering.Bit,
                        DateType => Rendering.Date,
                        DatetimeType or Datetime2Type or SmalldatetimeType => Rendering.DateTime,
                        TimeType => Rendering.Time,
                        _ => null,
                    };

    /// <summary>
    /// The declared type of a mapping column: a cast target named on the spot,
    /// or the column symbol's recorded type. No declared type, no proof.
    /// </summary>
    private static bool TryGetDeclaredType(
        SqlExpr expr,
        ISymbolResolverContext ctx,
        ITableSymbol tableSymbol,
        [NotNullWhen(true)] out string? typeName,
        out long? declaredScale)
    {
        typeName = null;
        declaredScale = null;
        if (TryGetCastTargetType(expr, out var declared))
        {
            typeName = declared.GetName(NameFormat.WithoutQuoting);
            // The precision slot of a cast target is read as the fractional scale, so CAST(x AS
            // datetime2(3)) gives a scale of 3. A negative value means no size was written.
            if (declared.GetSize() is { Precision: >= 0 } size)
            {
                declaredScale = size.Precision;
            }

            return !string.IsNullOrEmpty(typeName);
        }

        if (expr is not ISqlName name)
        {
            return false;
        }

        var written = name.GetName(NameFormat.WithoutQuoting);
        // The name is matched case-insensitively against the source table's declared members. The
        // symbol is then looked up under the declared spelling, not the written one.
        var memberName = tableSymbol.TypeElementNameList.FirstOrDefault(candidate =>
            string.Equals(candidate, written, StringComparison.OrdinalIgnoreCase));
        if (memberName is null)
        {
            return false;
        }

        var columnSymbol = ctx.SymbolResolver?.GetSymbol<IColumnSymbol>(
            tableSymbol.ObjectName + "." + memberName);
        var columnType = columnSymbol?.Type;
        if (columnType is null || string.IsNullOrEmpty(columnType.Name))
        {
            return false;
        }

        typeName = columnType.Name;
        if (columnType.Size is { HasPrecision: true } columnSize)
        {
            declaredScale = columnSize.Precision;
        }

        return true;
    }

    private static bool TryGetCastTargetType(
        SqlExpr expr,
        [NotNullWhen(true)] out SqlDataType? declared)
    {
        SqlDataType? result = expr switch
        {
            SqlCastSpecification
                {
                    Target: SqlCastTargetType target
                } => target.TypeTarget,
            SqlFunctionExpr function
                when function.ArgumentList.Arguments.FirstOrDefault() is TSqlDataTypeArgument dataTypeArgument
                => dataTypeArgument.DataType,
            _ => null,
        };
        declared = result;
        return declared is not null;
    }

    private static SqlExpr Call(string name, params SqlExpr[] arguments) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(arguments
                .Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument))
                .ToList()));
}
