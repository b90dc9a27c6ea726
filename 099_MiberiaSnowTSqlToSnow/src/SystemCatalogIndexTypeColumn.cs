using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

public static class SystemCatalogIndexTypeColumn
{
    // Snowflake has no indexes: type_desc is derived from the table's PRIMARY KEY constraint.
    private const string TypeDescColumn = "type_desc";
    private const string ClusteredText = "CLUSTERED";
    private const string NonClusteredText = "NONCLUSTERED";
    private const string ConstraintAlias = "tc";
    private const string OtherConstraintAlias = "pk";
    // A catalog reference with more name parts than schema and object is not converted.
    private const int CurrentDatabaseNameParts = 2;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    // sys.indexes, and not the column name alone: type_desc is a word of ordinary
    // user SQL that has nothing to do with object metadata.
    public static bool TryBuild(
            string sourceObjectName,
            string sourceColumnName,
            string qualifier,
            SqlSelectBody owningBlock,
            SqlExpr reference,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            TSqlToSnowNameTransformer nameTransformer,
            out SqlExpr typeDescription)
    {
        typeDescription = null;

        if (string.IsNullOrEmpty(sourceObjectName)
            || !"sys.indexes".Equals(sourceObjectName, StringComparison.OrdinalIgnoreCase)
            || !TypeDescColumn.Equals(CommonUtils.StripIdentifierDelimiters(sourceColumnName), StringComparison.OrdinalIgnoreCase)
            || !mapper.TryToMapTable(sourceObjectName, out var mappedName)
            || !TryGetRowQualifier(qualifier, owningBlock, sourceObjectName, ctx, out var predicatePrefix)
            // Only where the qualifier names the source that is emitted.
            || !SystemColumnSourceScope.QualifierNamesEmittedSource(ctx, mapper, nameTransformer, predicatePrefix, mappedName)
            || IsInCorrelatedSubquery(qualifier, owningBlock, ctx)
            || IsWhereTheSubqueryDoesNotCompile(ctx)
            || !IsComparedWithValueSpellingsOnly(reference, ctx)
            || SystemCatalogFeatureAbsentColumn.MayNameAnotherSelectItem(reference, sourceColumnName, ctx))
        {
            return false;
        }

        typeDescription = SystemColumnProjectedName.KeepWhenProjected(
                Build(predicatePrefix),
                sourceColumnName,
                ctx);
        return true;
    }

    // Which block the predicate is attached to, with the qualifier the reference
    // is compared by. An unqualified reference may bind to the one catalog factor only.
    private static bool TryGetRowQualifier(
            string qualifier,
            SqlSelectBody owningBlock,
            string sourceObjectName,
            TSqlToSnowContext ctx,
            out string rowQualifier)
    {
        rowQualifier = string.Empty;

        var matching = SystemColumnSourceScope.DirectFromDdlFactors(QualifierBlock(qualifier, owningBlock, ctx), ctx.SymbolResolver)
            .Where(source => MayBindReference(source.Reference, source.Object, qualifier, sourceObjectName))
            .ToList();
        // Zero matches means nothing binds the reference here, and two or more means it is
        // ambiguous; either way, and also when the one match is not the catalog, no predicate is
        // built.
        if (matching.Count != 1 || !IsCatalog(matching[0].Object, sourceObjectName))
        {
            return false;
        }

        var nameParts = CommonUtils.SplitQualifiedName(matching[0].Reference.GetName()?.GetName(NameFormat.SqlServer) ?? string.Empty);
        // A one- or two-part name passes, such as sys.indexes or indexes; a three-part name like
        // db.sys.indexes is rejected.
        if (nameParts.Count > CurrentDatabaseNameParts)
        {
            return false;
        }

        rowQualifier = qualifier;
        if (string.IsNullOrEmpty(rowQualifier))
        {
            // An unqualified reference takes the factor's alias, or else the last part of its
            // written name.
            rowQualifier = ExposedName(matching[0].Reference);
        }

        // A qualifier that still starts with a bracket cannot be written into the generated
        // predicate as it stands, so the reference is left unconverted.
        return !string.IsNullOrEmpty(rowQualifier) && !rowQualifier.StartsWith('[');
    }

    private static SqlSelectBody QualifierBlock(string qualifier, SqlSelectBody owningBlock, TSqlToSnowContext ctx)
    {
        if (string.IsNullOrEmpty(qualifier))
        {
            return owningBlock;
        }

        // The nearest block by its name, which may be an enclosing one: the predicate
        // must be built against the block that binds it.
        foreach (var block in ctx.GetParents().OfType<SqlSelectBody>())
        {
            if (SystemColumnSourceScope.DirectFromNamedFactors(block).Any(factor => ExposesName(factor, qualifier)))
            {
                return block;
            }
        }

        // Null when no enclosing block exposes the qualifier, so no factor can match and the
        // reference is not converted.
        return null;
    }

    private static bool MayBindReference(SqlTableOrQueryFactor factor, IDdlSymbol symbol, string qualifier, string sourceObjectName)
    {
        if (string.IsNullOrEmpty(qualifier))
        {
            return IsCatalog(symbol, sourceObjectName);
        }

        return ExposesName(factor, qualifier);
    }

    // The resolved symbol, and not the written object name alone: a real object only
    // shadows sys.indexes when the server resolves the name to it, and a part count
    // says nothing about that.
    private static bool IsCatalog(IDdlSymbol symbol, string sourceObjectName)
        => symbol.IsBuiltInElement
            && SystemObjectsCatalogUnion.SourceObjectNameOf(symbol).Equals(sourceObjectName, StringComparison.OrdinalIgnoreCase);

    private static bool ExposesName(SqlTableOrQueryFactor factor, string qualifier)
        => ExposedName(factor).Equals(CommonUtils.StripIdentifierDelimiters(qualifier), StringComparison.OrdinalIgnoreCase);

    private static string ExposedName(SqlTableOrQueryFactor factor)
    {
        var alias = factor.GetTableAlias()?.GetName(NameFormat.Normal);
        if (!string.IsNullOrEmpty(alias))
        {
            return alias;
        }

        var nameParts = CommonUtils.SplitQualifiedName(factor.GetName()?.GetName(NameFormat.SqlServer) ?? string.Empty);
        return nameParts.Count == 0
            ? string.Empty
            : CommonUtils.StripIdentifierDelimiters(nameParts[^1]);
    }

    // A reference bound outside its nearest block, or a nearest block that names a
    // block further out: the predicate is attached to one block only.
    private static bool IsInCorrelatedSubquery(string qualifier, SqlSelectBody owningBlock, TSqlToSnowContext ctx)
    {
        var blocks = ctx.GetParents().OfType<SqlSelectBody>().ToList();
        if (blocks.Count == 0)
        {
            return false;
        }

        var nearest = blocks[0];
        // A qualifier resolved to an outer block means the reference is correlated.
        if (QualifierBlock(qualifier, owningBlock, ctx) != nearest)
        {
            return true;
        }

        var outerNames = blocks.Skip(1)
            .SelectMany(ExposedNames)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // With no outer names, nothing in the nearest block can refer outward.
        if (outerNames.Count == 0)
        {
            return false;
        }

        // Every qualified reference in the nearest block, not only the one being
        // converted.
        var ownNames = nearest.Descendants(false)
            .OfType<SqlSelectBody>()
            .Prepend(nearest)
            .SelectMany(ExposedNames)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        return nearest.DescendentCompounds(false)
            .OfType<SqlQualifiedNameExprBase>()
            .Select(qualified => CommonUtils.StripIdentifierDelimiters(qualified.GetLeftPart()?.GetName(NameFormat.Normal) ?? string.Empty))
            .Any(name => name.Length > 0 && !ownNames.Contains(name) && outerNames.Contains(name));
    }

    private static IEnumerable<string> ExposedNames(SqlSelectBody block)
        => SystemColumnSourceScope.DirectFromNamedFactors(block)
            .Select(ExposedName)
            .Where(name => name.Length > 0);

    // A window function anywhere above the reference, or a HAVING clause or an
    // ORDER BY that decides which rows are returned, in the block that owns it.
    private static bool IsWhereTheSubqueryDoesNotCompile(TSqlToSnowContext ctx)
    {
        SearchState state = ctx;
        Compound enteredWith = null;
        foreach (var ancestor in state.GetParents())
        {
            switch (ancestor)
            {
                case SqlOverExpression:
                    return true;
                case SqlOrderBy:
                case SqlHavingClause:
                    enteredWith ??= ancestor;
                    break;
                // Only the first HAVING or ORDER BY met on the way up counts; it is judged at its
                // owning block and then cleared, so a clause in an inner block is not charged to
                // an outer one.
                case SqlSelectBody body when enteredWith != null:
                    // The clause ends with the block that owns it.
                    if (body.HavingClause == enteredWith
                        || (body.OrderByClause == enteredWith && !ReturnsEveryRowItReads(body)))
                    {
                        return true;
                    }

                    enteredWith = null;
                    break;
            }
        }

        return false;
    }

    // A block whose ORDER BY only ranks rows the block reads back can be dropped without
    // changing which rows it returns. TOP and OFFSET..FETCH decide what is returned, so
    // nothing follows from ordering without them.
    private static bool ReturnsEveryRowItReads(SqlSelectBody body)
        => !body.StartOptions.Any()
            && body.GroupByClause == null
            && body.HavingClause == null
            && body.FecthFirstClause == null
            && body.LimitClause == null
            && body.ResultOffsetClause == null;

    // Where the reference is compared, or tested by IN or a simple CASE, every other
    // operand must be a value spelling.
    private static bool IsComparedWithValueSpellingsOnly(SqlExpr reference, TSqlToSnowContext ctx)
    {
        Compound parenthesized = reference;
        foreach (var ancestor in ctx.GetParents())
        {
            switch (ancestor)
            {
                // Wrappers the search passes through on its way to the operation
                // that uses the reference.
                case SqlParenthesizedExpr { Expr.Count: 1 }:
                case SqlArgument:
                case SqlArgumentList:
                case SqlFunctionExpr:
                case SqlCastOperand:
                case SqlCastSpecification:
                    parenthesized = ancestor;
                    continue;
                case SqlComparisonOperation comparison:
                    return IsValueSpelling(SystemColumnPredicateOperands.OtherOf(comparison.Left, comparison.Right, parenthesized));
                case SqlLikeExpression like:
                    return IsValueSpelling(SystemColumnPredicateOperands.OtherOf(like.Left, like.Right, parenthesized));
                // The guard matters: the reference must be the tested value, not one of the IN
                // list items.
                case SqlInPredicate inPredicate when inPredicate.RowValuePredicand == parenthesized:
                    return SystemColumnPredicateOperands.InListValues(inPredicate).All(IsValueSpelling);
                // Only a simple CASE over the reference is checked; a searched CASE falls through
                // to the default.
                case SqlCaseExpr { Expr.HasValue: true } caseExpression when caseExpression.Expr.Value == parenthesized:
                    return caseExpression.CaseOption.OfType<SqlCaseWhen>().All(option => IsValueSpelling(option.Condition));
            }

            // The first ancestor that is neither a wrapper nor a matched operation ends the search
            // and allows conversion.
            return true;
        }

        return true;
    }

    private static bool IsValueSpelling(SqlExpr operand)
    {
        var literal = TSqlObjectNameStaticName.TryGetQuotedLiteral(operand, out var value);
        if (!literal)
        {
            // Anything other than a quoted literal is accepted; only literals are held to the
            // spelling rule.
            return true;
        }

        // A quoted literal counts only as written in capitals and without trailing spaces.
        return value.Equals(value.ToUpperInvariant(), StringComparison.Ordinal)
            && value.Equals(value.TrimEnd(' '), StringComparison.Ordinal);
    }

    private static SqlExpr Build(string rowQualifier)
    {
        // The constraint alias must not collide with the row qualifier.
        var constraintAlias = ConstraintAlias;
        // The alias is compared without delimiters and ignoring case, so a row qualifier of [TC]
        // also switches to the other alias.
        if (ConstraintAlias.Equals(CommonUtils.StripIdentifierDelimiters(rowQualifier), StringComparison.OrdinalIgnoreCase))
        {
            constraintAlias = OtherConstraintAlias;
        }

        // A row is clustered when a PRIMARY KEY constraint of its table carries its name.
        SqlExpr[] rowMatch =
        [
            Sql.Eql(Qualified(constraintAlias, "CONSTRAINT_TYPE"), Sql.LiteralExpr(Sql.Literal("PRIMARY KEY"))),
            RowMatch(constraintAlias, rowQualifier, "CONSTRAINT_NAME"),
            RowMatch(constraintAlias, rowQualifier, "TABLE_SCHEMA"),
            RowMatch(constraintAlias, rowQualifier, "TABLE_NAME"),
        ];

        var constraintsFactor = Sql.TableOrQueryFactor(
                Sql.SimpleName("INFORMATION_SCHEMA.TABLE_CONSTRAINTS"),
                TableFactorOptionEmitter.CreateSequence(
                    Sql.AsCorrelationName(false, Sql.SimpleName(constraintAlias))));
        // Any row without a matching PRIMARY KEY constraint, including every row of a table that
        // has none, becomes NONCLUSTERED.
        return Sql.CaseExpr(
            null,
            Sequence.Create<SqlCaseOption>(new List<SqlCaseOption>
            {
                Sql.CaseWhen(
                    Sql.ExistsPredicate(Sql.SubQuery(
                        Sql.Select(Sql.SelectBody(
                            null,
                            new List<SqlExpr> { Sql.LiteralExpr(Sql.Literal("1", LiteralKind.Number)) },
                            new List<SqlSelectBodyClause>
                            {
                                Sql.FromClause(true, new List<SqlFromElement> { constraintsFactor }),
                                Sql.WhereClause(rowMatch.Aggregate((left, right) => Sql.And(left, right))),
                            })),
                        true,
                        true)),
                    Sql.LiteralExpr(Sql.Literal(ClusteredText))),
                Sql.CaseElse(Sql.LiteralExpr(Sql.Literal(NonClusteredText))),
            }));
    }

    private static SqlExpr RowMatch(string constraintAlias, string rowQualifier, string column)
        => Sql.Eql(
            Qualified(constraintAlias, column),
            Qualified(rowQualifier, column));

    private static SqlExpr Qualified(string alias, string column)
        => Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr(column));
}
