using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// The reading side of the transform that rewrites the schema-metadata
/// rendering of OBJECT_ID, shared between the recognition of its emitted
/// subquery and the symbol resolver that types the shape after the hoist.
/// </summary>
public static class TSqlInlineUdfObjectIdExistence
{
    private const string ParameterPrefix = "@";

    /// <summary>
    /// Reports whether the context is an embedded function context that
    /// inlines a scalar UDF as a subquery and emits its returned expression alone.
    /// </summary>
    /// <param name="ctx">The context under which the expression is read.</param>
    /// <param name="embedded">Receives the embedded context when it qualifies.</param>
    public static bool IsInlineUdfBody(
        TSqlToSnowContext ctx,
        out TSqlEmbeddedInFunctionContext? embedded)
    {
        embedded = null;
        // All three conditions must hold: the inline-as-subquery pattern, an inline scalar
        // function, and a body emitting only its returned expression.
        if (ctx is TSqlEmbeddedInFunctionContext
            {
                FunctionPattern:
                {
                    Pattern: FunctionTargetTransformation.ToSqlInlineFunction,
                    IsInlineScalarFunction: true,
                },
            } inline && inline.EmitsReturnedExpressionAlone)
        {
            embedded = inline;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Reports an existence query the body holds for an object's schema.
    /// </summary>
    /// <param name="exists">The existence query.</param>
    /// <param name="ctx">The context holding it.</param>
    public static bool HoldsSchemaOf(SqlExistsPredicate exists, TSqlToSnowContext ctx)
    {
        return IsInlineUdfBody(ctx, out _) && HoldsObjectIdQuery(exists);
    }

    /// <summary>
    /// Reports an expression that reads an existence query the body holds for
    /// an object's schema, at any position the expression sits in.
    /// </summary>
    /// <param name="returned">The expression being returned.</param>
    public static bool ReadsSessionSchema(SqlExpr returned)
    {
        // Every nested compound is searched, so an existence query buried deep in the returned
        // expression still counts.
        return returned.DescendentCompounds(false).OfType<SqlExistsPredicate>()
            .Any(HoldsObjectIdQuery);
    }

    /// <summary>
    /// Finds the schema-metadata existence query the OBJECT_ID call being
    /// compared on the given side emits, for the resolver to type as the
    /// search's object-schema relation before the hoist exists.
    /// </summary>
    /// <param name="comparison">The equality whose side is being read.</param>
    /// <param name="ctx">The context under which to read it.</param>
    /// <param name="embedded">Receives the embedded context when the shape qualifies.</param>
    /// <param name="exists">Receives the existence query when one is found.</param>
    public static bool TryFindHoistingExists(
        SqlEql comparison,
        TSqlToSnowContext ctx,
        out TSqlEmbeddedInFunctionContext? embedded,
        out SqlExistsPredicate? exists)
    {
        exists = null;
        if (!IsInlineUdfBody(ctx, out embedded) || embedded is null)
        {
            return false;
        }

        // The comparison itself is skipped while it leads the parent chain, leaving only the
        // compounds above it.
        var scoped = new List<object>();
        foreach (Compound parent in ctx.GetParents())
        {
            // Once one parent is kept, all later ones are kept too, even one equal to the
            // comparison.
            if (scoped.Count > 0 || parent != comparison)
            {
                scoped.Add(parent);
            }
        }

        // The comparison must sit directly in the WHERE condition, reached only through ANDs and
        // parentheses.
        if (!TryFindEnclosingWhere(scoped, comparison, out SqlWhereClause? where, out int whereIndex))
        {
            return false;
        }

        // The first existence query above that WHERE is the one that holds it.
        exists = scoped.Skip(whereIndex + 1).OfType<SqlExistsPredicate>().FirstOrDefault();
        if (exists?.TableSubQuery?.QueryExpression is SqlSelect
            {
                // The WHERE found must be that query's own WHERE, compared by reference, not
                // merely some WHERE beneath it.
                SelectBody.WhereClause: { } recipientWhere,
            }
            && ReferenceEquals(recipientWhere, where))
        {
            // A null entry means the replacer registered this query at descent and no hoist has
            // been recorded yet; an entry already holding a hoist does not match.
            return embedded.ObjectIdSchemaHoists.TryGetValue(exists, out TSqlObjectIdSchemaHoist? hoist)
                && hoist is null;
        }

        return false;
    }

    /// <summary>
    /// Finds, walking up to the recipient, the WHERE clause whose condition
    /// spine is exactly the compounds from the comparison to it.
    /// </summary>
    /// <param name="parents">The compounds above the comparison.</param>
    /// <param name="comparison">The comparison the spine reaches.</param>
    /// <param name="where">Receives the WHERE clause.</param>
    /// <param name="whereIndex">Receives its index within <paramref name="parents"/>.</param>
    private static bool TryFindEnclosingWhere(
        IReadOnlyList<object> parents,
        SqlEql comparison,
        out SqlWhereClause? where,
        out int whereIndex)
    {
        where = null;
        whereIndex = -1;
        object node = comparison;
        // The walk climbs one level at a time; every level between the comparison and the WHERE
        // must be a conjunction or grouping.
        for (int level = 0; level < parents.Count; level++)
        {
            object parent = parents[level];
            if (parent is SqlWhereClause directWhere)
            {
                where = directWhere;
                whereIndex = level;

                // The WHERE's condition must be the node just climbed from, so an equality in a
                // nested subquery's WHERE does not match here.
                return ReferenceEquals(directWhere.Condition, node);
            }

            // Any other compound, such as OR or a function call, ends the search with no match.
            if (parent is not SqlAnd and not SqlParenthesizedExpr and not SqlParenthesizedBooleanValueExpression)
            {
                return false;
            }

            node = parent;
        }

        return false;
    }

    /// <summary>
    /// Reports whether the written name is a bare, convertible single-part
    /// name that is not a parameter.
    /// </summary>
    /// <param name="name">The written name expression.</param>
    /// <param name="nameText">The rendering of the whole name expression.</param>
    public static bool IsBareParameterName(SqlExpr name, string nameText)
    {
        // Besides the node type, the text must not start with "@" and must have no dot, so
        // parameters and qualified names are rejected.
        return
            (name is TSqlAtNameExpr or SqlSingleNameExpr or TSqlSingleNameExpr)
            && TSqlObjectIdRuntimeName.IsConvertibleNameExpression(nameText)
            && !nameText.StartsWith(ParameterPrefix, StringComparison.Ordinal)
            && !nameText.Contains('.');
    }

    /// <summary>
    /// Reports whether the existence query arises from the OBJECT_ID rewrite,
    /// an OBJECT_ID call the WHERE condition compares.
    /// </summary>
    /// <param name="exists">The existence query.</param>
    private static bool HoldsObjectIdQuery(SqlExistsPredicate exists)
    {
        return exists.TableSubQuery.QueryExpression is SqlSelect
            {
                SelectBody.WhereClause: { } where,
            }
            && HoldsObjectIdComparison(where.Condition);
    }

    /// <summary>
    /// Reports a condition that compares an OBJECT_ID call,
    /// written through any conjunction or grouping parentheses.
    /// </summary>
    /// <param name="condition">The condition to read.</param>
    private static bool HoldsObjectIdComparison(SqlExpr condition)
    {
        return condition switch
        {
            SqlAnd conjunction
                => HoldsObjectIdComparison(conjunction.Left)
                    || HoldsObjectIdComparison(conjunction.Right),
            SqlParenthesizedExpr { Expr.Count: 1 } grouped
                => HoldsObjectIdComparison(grouped.Expr.First),
            SqlParenthesizedBooleanValueExpression grouped
                => HoldsObjectIdComparison(grouped.BooleanValueExpression),
            SqlEql comparison
                => IsObjectIdCall(comparison.Left) || IsObjectIdCall(comparison.Right),
            _ => false,
        };
    }

    /// <summary>
    /// Reports an OBJECT_ID call regardless of name casing.
    /// </summary>
    /// <param name="operand">The operand being compared.</param>
    private static bool IsObjectIdCall(SqlExpr operand)
    {
        // The name is compared ignoring case, so object_id and Object_Id both match.
        return operand is SqlFunctionExpr function
            && FunctionArgumentUtils.GetFunctionName(function).Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase);
    }
}
