/*
 * Replaces references to the partitioning-constraints catalog views with a derived table that
 * returns no rows but has the same columns. IsApplicable leaves the decision to
 * TdPartitioningConstraintsCatalogView. NewNode then turns each Projection entry into a NULL cast
 * to that entry's type, puts these in a SELECT filtered by WHERE FALSE, and wraps the query as a
 * derived table factor named by ResolveCorrelationName. The factor gets an issue decoration before
 * it is returned.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Translates the <c>DBC.PartitioningConstraintsV</c> /
/// <c>DBC.PartitioningConstraintsVX</c> view references to an inline
/// <c>(SELECT NULL::... AS DatabaseName, ... FROM ... WHERE FALSE) AS &lt;Correlation&gt;</c> factor
/// whose projection matches the TD view's column list.
/// </summary>
/// <remarks>
/// No catalog data is available, so this replacer emits an empty derived table projecting the same
/// columns, for both the <c>V</c> and <c>VX</c> variants.
/// </remarks>
[System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdPartitioningConstraintsViewReplacer
    : TdSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, T12ToSnowReplacerContext>
{
    /// <summary>
    /// VARCHAR length shared by the name columns in Projection, such as DatabaseName and
    /// CreatorName.
    /// </summary>
    private const int NameLength = 128;
    /// <summary>
    /// VARCHAR length used only by the ConstraintText column.
    /// </summary>
    private const int ConstraintTextLength = 16000;

    /// <summary>
    /// Pairs of column name and type factory, 18 in all, in the order the columns appear in the
    /// generated select list. Each call to Type() runs the Sql builders again, so every replacement
    /// gets type nodes built just for it instead of sharing one instance.
    /// </summary>
    private static readonly ImmutableArray<(string Name, Func<SqlDataType> Type)> Projection =
        ImmutableCollectionsMarshal.AsImmutableArray(
        [
            ("DatabaseName",                  Varchar(NameLength)),
            ("TableName",                     Varchar(NameLength)),
            ("IndexName",                     Varchar(NameLength)),
            ("IndexNumber",                   Simple(SqlTypeAlias.Int)),
            ("ConstraintType",                Char()),
            ("ConstraintText",                Varchar(ConstraintTextLength)),
            ("ConstraintCollation",           Char()),
            ("CollationName",                 Varchar(NameLength)),
            ("CreatorName",                   Varchar(NameLength)),
            ("CreateTimeStamp",               TimestampNtz(0)),
            ("CharSetID",                     Simple(SqlTypeAlias.Integer)),
            ("SessionMode",                   Char()),
            ("ResolvedCurrent_Date",          Date()),
            ("ResolvedCurrent_TimeStamp",     TimestampTz(6)),
            ("DefinedCombinedPartitions",     Simple(SqlTypeAlias.Varchar)),
            ("MaxCombinedPartitions",         Simple(SqlTypeAlias.Varchar)),
            ("PartitioningLevels",            Simple(SqlTypeAlias.Int)),
            ("ColumnPartitioningLevel",       Simple(SqlTypeAlias.Int))
        ]);

    public override PriorityLevel SCPriority => PriorityLevel.SchemaSwap;

    protected override bool IsApplicable(SqlTableOrQueryFactor node, T12ToSnowReplacerContext context)
    {
        // Whether the factor is a supported view reference is decided entirely by
        // TdPartitioningConstraintsCatalogView, using the current item instance.
        return TdPartitioningConstraintsCatalogView.IsAdmittedViewReference(node, context.ItemInstance);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        var columns = Projection
            .Select(p => BuildNullColumn(p))
            .ToList();
        // The literal FALSE in the WHERE clause makes the query return no rows, while the select
        // list still supplies the column names and types.
        var selectBody = Sql.SelectBody(
            null,
            columns,
            Sql.SelectBodySequence(
                Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)))));
        var subQuery   = Sql.SubQuery(Sql.Select(selectBody), true, true);
        // The correlation name lets column references qualified by the original alias or view name
        // keep matching a name in scope.
        var derived    = Sql.DerivedTableFactor(
            subQuery,
            TableFactorOptionEmitter.CreateSequence(
                ResolveCorrelationName(node)));

        // The TD view shape depends on version-specific TD columns that cannot be enumerated,
        // so the replacement is flagged.
        EwiProcessor.AddEwiDecoration(
            derived,
            ctx,
            IssueName.TechSpecificSysFunctionUndocumented,
            Zenletia.Common.AST.CommentPos.Above);

        return derived;
    }

    /// <summary>
    /// Uses the caller's correlation name when present; otherwise falls back to the simple name
    /// of the view.
    /// </summary>
    private static SqlAsCorrelationName ResolveCorrelationName(SqlTableOrQueryFactor node)
    {
        var alias = node.GetOption<SqlAsCorrelationName>();
        if (alias is not null) return alias;
        // With no alias, the last part of the dotted name is used with its delimiters stripped, so
        // DBC.PartitioningConstraintsVX becomes PartitioningConstraintsVX.
        var simpleName = CommonUtils.StripIdentifierDelimiters(node.TableOrQuery.Names.Last());
        return Sql.AsCorrelationName(false, Sql.SimpleName(Sql.Ident(simpleName)));
    }

    /// <summary>
    /// Builds one select-list item by casting NULL to the entry's type and aliasing it with the
    /// entry's name; for example, ("IndexNumber", Int) gives NULL cast to INT with the alias
    /// IndexNumber.
    /// </summary>
    private static SqlExpr BuildNullColumn((string Name, Func<SqlDataType> Type) projection)
    {
        var cast = Sql.CastSpecification(
            Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
            Sql.CastTargetType(projection.Type()));
        return Sql.ExprAlias(
            cast,
            Sql.AsClause(Sql.SimpleName(Sql.Ident(projection.Name)), true));
    }

    /// <summary>
    /// VARCHAR with an explicit size; Varchar(NameLength) carries a size of 128.
    /// </summary>
    private static Func<SqlDataType> Varchar(int length) =>
        () => Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
            dataTypeSize: Sql.DataTypeSize(Sql.LiteralPrecision(Sql.Literal(length))));

    /// <summary>
    /// CHAR with size 1, used for ConstraintType, ConstraintCollation and SessionMode.
    /// </summary>
    private static Func<SqlDataType> Char() =>
        () => Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Char),
            dataTypeSize: Sql.DataTypeSize(Sql.LiteralPrecision(Sql.Literal(1))));

    private static Func<SqlDataType> Date() => () => Sql.DateTimeType(Sql.Date());

    /// <summary>
    /// Timestamp without time zone; CreateTimeStamp passes precision 0.
    /// </summary>
    private static Func<SqlDataType> TimestampNtz(int precision) =>
        () => Sql.DateTimeType(Sql.TimestampNTZ(Sql.DataTypeSize(Sql.LiteralPrecision(Sql.Literal(precision)))));

    /// <summary>
    /// Timestamp with time zone; ResolvedCurrent_TimeStamp passes precision 6.
    /// </summary>
    private static Func<SqlDataType> TimestampTz(int precision) =>
        () => Sql.DateTimeType(Sf.TimestampTZ(Sql.DataTypeSize(Sql.LiteralPrecision(Sql.Literal(precision)))));

    /// <summary>
    /// No size is attached, so Simple(SqlTypeAlias.Varchar) gives a VARCHAR without length.
    /// </summary>
    private static Func<SqlDataType> Simple(SqlTypeAlias typeAlias) =>
        () => Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias));
}
