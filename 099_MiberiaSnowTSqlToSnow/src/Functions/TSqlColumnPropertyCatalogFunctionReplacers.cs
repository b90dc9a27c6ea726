using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces <c>COLUMNPROPERTY(OBJECT_ID(Owner), column, 'ColumnId')</c> with the
/// <c>ORDINAL_POSITION</c> column of the same catalog row.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlColumnPropertyOrdinalFunctionReplacer : TSqlColumnPropertyPositionFunctionReplacerBase
{
    /// <summary>
    /// Stored in upper case; comparison ignores case.
    /// </summary>
    private const string ColumnIdProperty = "COLUMNID";

    /// <inheritdoc cref="TSqlColumnPropertyCatalogFunctionReplacer" />
    [ImportingConstructor]
    public TSqlColumnPropertyOrdinalFunctionReplacer(
        ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    /// <summary>
    /// Recognizes <c>COLUMNPROPERTY(OBJECT_ID(Owner), column, 'ColumnId')</c> in any letter case.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The property name is compared without regard to letter case, so 'ColumnId' and
        // 'COLUMNID' both match.
        return GetProperty(node).Equals(ColumnIdProperty, StringComparison.OrdinalIgnoreCase)
            && DescribesOneColumnRow(node, context);
    }
}

/// <summary>
/// Replaces <c>COLUMNPROPERTY(OBJECT_ID(schema + '.' + name), column, 'IsIdentity')</c>, read from a
/// single <c>INFORMATION_SCHEMA.COLUMNS</c> source, with an <c>IFF</c> over the row's
/// <c>IS_IDENTITY</c> column. Names that contain a dot, a bracket or a double quote yield NULL.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlColumnPropertyIsIdentityInformationSchemaFunctionReplacer
    : TSqlColumnPropertyCatalogFunctionReplacer
{
    private const string NamePartSeparator = ".";
    private const string NullLiteralText = "NULL";

    /// <summary>
    /// LIKE patterns are kept with their enclosing quotes because they are emitted as literal SQL
    /// text.
    /// </summary>
    private static readonly IReadOnlyList<string> UnparseableNamePatterns =
    [
        "'%.%'",
        "'%[%'",
        "'%]%'",
        "'%\"%'"
    ];

    private readonly ISystemCatalogMapper systemCatalogMapper;

    /// <inheritdoc cref="TSqlColumnPropertyCatalogFunctionReplacer" />
    [ImportingConstructor]
    public TSqlColumnPropertyIsIdentityInformationSchemaFunctionReplacer(
        ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <inheritdoc />
    public override PriorityLevel SCPriority => (PriorityLevel)1000;

    /// <summary>
    /// Recognizes <c>COLUMNPROPERTY(OBJECT_ID(Owner), column, 'IsIdentity')</c> in any letter case
    /// when the owner is a two-segment qualified name and its owner, table, and column siblings agree.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        GetProperty(node).Equals(IsIdentityProperty, StringComparison.OrdinalIgnoreCase)
        && DescribesOneInformationSchemaColumnRow(node, context);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Argument 1 is the column-name expression; its qualifier is reused to reach the other
        // columns of the same row.
        SqlExpr nameArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1).Expr;
        // ORs one LIKE test per pattern over schema concatenated with table name, so a dot, either
        // bracket or a double quote anywhere in either part makes the whole condition true.
        SqlExpr nameIsUnparseable = UnparseableNamePatterns
            .Select(pattern => (SqlExpr)Sql.LikeExpression(
                Sql.Concatenation(
                    TSqlCatalogMetadataFunctionReplacer.BuildSiblingColumn(nameArgument, "TABLE_SCHEMA"),
                    TSqlCatalogMetadataFunctionReplacer.BuildSiblingColumn(nameArgument, "TABLE_NAME")),
                Sql.LiteralExpr(Sql.Literal(pattern, LiteralKind.STRING))))
            .Aggregate((left, right) => Sql.Or(left, right));
        // IS_IDENTITY and the other sibling columns are qualified the same way as the column-name
        // argument.
        List<SqlArgumentBase> metadataArguments =
        [
            Sql.Argument(Sql.Eql(
                TSqlCatalogMetadataFunctionReplacer.BuildSiblingColumn(nameArgument, "IS_IDENTITY"),
                Sql.LiteralExpr(Sql.Literal("'YES'", LiteralKind.STRING)))),
            Sql.Argument(Sql.SignedNumericLiteral(1)),
            Sql.Argument(Sql.SignedNumericLiteral(0)),
        ];
        // Maps the catalog's 'YES' text to 1 and anything else to 0, matching the integer flag
        // COLUMNPROPERTY returns.
        SqlExpr metadataExpression = Sql.FunctionExpr(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(metadataArguments));

        // A name that cannot be split back into its parts yields NULL.
        List<SqlArgumentBase> arguments =
        [
            Sql.Argument(nameIsUnparseable),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(NullLiteralText, LiteralKind.NULL))),
            Sql.Argument(metadataExpression),
        ];
        // Copy keeps the original node's context while swapping in the outer IFF, so its first
        // argument decides between NULL and the identity flag.
        SqlFunctionExpr newExpr = node.Copy(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(arguments),
            ctx);
        // The warning is attached to the returned node so it is emitted before the rewritten call.
        EwiProcessor.AddEwiDecoration(
            newExpr, ctx, IssueName.ColumnPropertyIsIdentityFromInformationSchema, CommentPos.Above, IsIdentityProperty);
        return newExpr;
    }

    private static bool IsColumn(SqlExpr? expression, string column)
    {
        return TSqlCatalogMetadataFunctionReplacer.GetSimpleName(expression).Equals(column, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsNamePartSeparator(SqlExpr? expression)
    {
        // Accepts the separator as a plain, Unicode or N-prefixed string literal, compared by its
        // unquoted value against the single dot.
        return expression is SqlLiteralExpr { Literal.Kind: LiteralKind.STRING or LiteralKind.UNICODE_STRING }
                literal
                && literal.GetLiteral(LiteralFormat.Unquoted) == NamePartSeparator
            || expression is SqlNLiteralExpr national
                && national.GetLiteral(LiteralFormat.Unquoted) == NamePartSeparator;
    }

    /// <summary>
    /// Recognizes the owner that the name encloser builds as <c>QUOTENAME(schema) + '.' + QUOTENAME(name)</c>.
    /// </summary>
    private static bool TryReadObjectIdOfQualifiedName(
        SqlExpr? expression,
        [NotNullWhen(true)] out SqlExpr? schema,
        [NotNullWhen(true)] out SqlExpr? table)
    {
        schema = null;
        table = null;

        // Matches only OBJECT_ID(x + '.' + y) parsed left-associatively as (x + '.') + y; any
        // other shape, extra argument or separator text leaves the call unrewritten.
        if (expression is not SqlFunctionExpr objectId
            || !TSqlFunctionIdentity.HasDirectAsciiName(objectId, "OBJECT_ID")
            || objectId.ArgumentList.Arguments.Count != 1
            || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(objectId, 0)?.Expr is not SqlPlus qualifiedName
            || qualifiedName.Left is not SqlPlus concatenation
            || !IsNamePartSeparator(concatenation.Right))
        {
            return false;
        }

        // The left operand of the inner plus is the schema part and the right operand of the outer
        // plus is the table part, for example TABLE_SCHEMA + '.' + TABLE_NAME.
        schema = concatenation.Left;
        table = qualifiedName.Right;
        return true;
    }

    /// <summary>
    /// The schema, table, and column arguments must be the TABLE_SCHEMA, TABLE_NAME, and COLUMN_NAME
    /// columns of one <c>INFORMATION_SCHEMA.COLUMNS</c> source of the enclosing query, and the
    /// expression must be evaluated once per row of that source.
    /// </summary>
    private bool DescribesOneInformationSchemaColumnRow(
        SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // COLUMNPROPERTY takes exactly three arguments; any other count is left untouched.
        if (node.ArgumentList.Arguments.Count != 3
            || !TryReadObjectIdOfQualifiedName(
                FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr, out SqlExpr? schema, out SqlExpr? table))
        {
            return false;
        }

        SqlExpr? column = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr;
        // All three arguments must be columns of the same qualifier, so the rewrite reads
        // IS_IDENTITY from the very row that supplied the schema, table and column names.
        return IsColumn(schema, "TABLE_SCHEMA")
            && IsColumn(table, "TABLE_NAME")
            && IsColumn(column, "COLUMN_NAME")
            && SameQualifier(schema, table)
            && SameQualifier(schema, column)
            && BindsCurrentDatabaseColumnsView(TSqlCatalogMetadataFunctionReplacer.GetQualifier(column), ctx)
            && IsEvaluatedPerSourceRow(ctx);
    }

    private bool BindsCurrentDatabaseColumnsView(string? qualifier, TSqlToSnowContext ctx)
    {
        const int Conflicting = 2;

        // Without an enclosing SELECT that has a FROM clause there is no row to read catalog
        // columns from.
        if (ctx.GetParents().FirstOfType<SqlSelectBody>(ctx) is not { FromClause.Tables: { } tables } selectBody)
        {
            return false;
        }

        IEnumerable<(SqlTableOrQueryFactor Factor, IDdlSymbol Symbol)> sources =
            SystemColumnSourceScope.DirectFromDdlFactors(selectBody, ctx.SymbolResolver);
        // With no qualifier on the column, the bare COLUMN_NAME can only be tied to a source when
        // the FROM clause holds a single factor and that factor is the catalog source itself.
        sources = string.IsNullOrEmpty(qualifier)
            ? sources.Where(source => tables.Count == 1
                && ReferenceEquals(tables[0], source.Factor))
            : sources.Where(source => SystemCatalogSourceAlias.Matches(source.Factor, qualifier));

        // Take(2) is enough to tell one source from several; the rewrite needs exactly one
        // matching FROM factor, so zero or two matches reject the call.
        return sources.Take(Conflicting).ToList() is [var source]
            && IsCurrentDatabaseColumnsView(source.Factor, source.Symbol);
    }

    private bool IsCurrentDatabaseColumnsView(SqlTableOrQueryFactor factor, IDdlSymbol symbol)
    {
        // A two-part dotted name such as INFORMATION_SCHEMA.COLUMNS passes; a three-part name with
        // a database prefix is rejected because its left side is itself dotted.
        var isCurrentDatabaseColumnsView = factor.GetName() is SqlDotName dotted
            && dotted.Left is not SqlDotName
            && systemCatalogMapper.IsBuiltinViewOrTable(symbol)
            && systemCatalogMapper.TryToMapColumn(symbol, "TABLE_SCHEMA", out string? owner, out _)
            && TSqlCatalogMetadataFunctionReplacer.SameCatalogParent(owner, "INFORMATION_SCHEMA.COLUMNS");

        return isCurrentDatabaseColumnsView;
    }
}

/// <summary>
/// Replaces <c>COLUMNPROPERTY(OBJECT_ID(Owner), column, 'ORDINAL')</c> used as a sort key
/// with <c>ORDINAL_POSITION</c>.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlColumnPropertyOrderByOrdinalFunctionReplacer
    : TSqlColumnPropertyPositionFunctionReplacerBase
{
    private const string OrdinalProperty = "ORDINAL";

    /// <inheritdoc cref="TSqlColumnPropertyCatalogFunctionReplacer" />
    [ImportingConstructor]
    public TSqlColumnPropertyOrderByOrdinalFunctionReplacer(
        ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    /// <summary>
    /// Recognizes <c>COLUMNPROPERTY(OBJECT_ID(Owner), column, 'Ordinal')</c> in any letter case
    /// directly under an ORDER BY key.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only a call that is the direct child of an ORDER BY key is rewritten, since
        // ORDINAL_POSITION stands in for the sort key.
        return GetProperty(node).Equals(OrdinalProperty, StringComparison.OrdinalIgnoreCase)
            && context.Parent is SqlOrderDirection
            && DescribesOneColumnRow(node, context);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The base class builds the ORDINAL_POSITION column reference; this override only adds the
        // warning.
        SqlExpr newNode = base.NewNode(node, ctx);
        EwiProcessor.AddEwiDecoration(
            newNode, ctx, IssueName.ColumnPropertyOrdinalFromInformationSchema, CommentPos.Above);
        return newNode;
    }
}

/// <summary>
/// Base for the catalog functions that read a column position from the captured OBJECT_ID argument.
/// INFORMATION_SCHEMA.COLUMNS rows carry ORDINAL_POSITION, so the replacement expression reads
/// that column of the row that supplies the column name.
/// </summary>
public abstract class TSqlColumnPropertyPositionFunctionReplacerBase
    : TSqlColumnPropertyCatalogFunctionReplacer
{
    protected TSqlColumnPropertyPositionFunctionReplacerBase(
        ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Reads ORDINAL_POSITION from the same row and qualifier as the column-name argument.
        return TSqlCatalogMetadataFunctionReplacer.BuildSiblingColumn(
            FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr, "ORDINAL_POSITION");
    }
}
