using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.OraToSnow.Utilities;

using CustomTypeCategory = OraCustomTypeUsageTransformationUtils.CustomTypeCategory;

/// <summary>
/// Rewrites the Oracle collection size and traversal methods <c>count</c>, <c>first</c> and
/// <c>last</c> into Snowflake expressions over the <c>ARRAY</c> value.
///
/// <list type="bullet">
/// <item><c>count</c> — <c>ARRAY_SIZE(c)</c>.</item>
/// <item><c>first</c> — <c>1</c>. When guarding is requested over a bare variable, this becomes
///       <c>IFF(ARRAY_SIZE(c) = 0, NULL, 1)</c>. Otherwise it is marked with an EWI.</item>
/// <item><c>last</c> — <c>ARRAY_SIZE(c)</c>, guarded or marked in the same way.</item>
/// </list>
///
/// <para>
/// VARRAY and nested-table owners are handled by <see cref="TryTranslate"/>. For associative
/// arrays, <c>count</c> counts the <c>OBJECT_KEYS</c> of the value. For an INTEGER-indexed
/// associative array, <c>first</c> and <c>last</c> are the minimum and maximum numeric key.
/// </para>
/// </summary>
public static class OraCollectionSizeMethodUtils
{
    /// <summary>
    /// Single shared emitter used to build every generated node in this class.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Member names are upper-cased before comparison, so these constants must stay upper-case.
    /// </summary>
    private const string Count = "COUNT";
    private const string First = "FIRST";
    private const string Last = "LAST";

    /// <summary>
    /// True when <paramref name="node"/> is a <c>count</c>, <c>first</c> or <c>last</c> access
    /// over a VARRAY or nested-table instance.
    /// </summary>
    public static bool IsSizeMethod(SqlExpr node, OraToSnowContext ctx)
    {
        if (node is not SqlMemberAccessExpr memberAccess)
        {
            return false;
        }

        CustomTypeCategory? owner = (CustomTypeCategory?)OraDecorations.GetDecorationCustomTypeKindWithinExpression(memberAccess, ctx.ItemInstance);

        if (owner is not (CustomTypeCategory.VARRAY or CustomTypeCategory.NESTEDTABLE))
        {
            return false;
        }

        // Upper-casing here makes the match case-insensitive, so "Count" and "count" both qualify.
        string memberName = memberAccess.Member.GetName(NameFormat.RequiresQuotes).ToUpperInvariant();
        return memberName is Count or First or Last;
    }

    /// <summary>
    /// Recognizes a size/traversal method name, whatever the type of its owner.
    /// </summary>
    public static bool IsCollectionSizeMethodName(string? memberName)
    {
        // A null name flows through as null and fails the pattern, so the method returns false
        // rather than throwing.
        string methodName = memberName?.ToUpperInvariant();
        return methodName is Count or First or Last;
    }

    /// <summary>
    /// Returns false, with a null result, when the owner is not a VARRAY or nested table, so
    /// associative arrays fall through to their own translators.
    /// </summary>
    public static bool TryTranslate(
        SqlExpr node,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        bool guardEmpty,
        [NotNullWhen(true)] out SqlExpr result)
    {
        result = null;

        if (node is not SqlMemberAccessExpr memberAccess)
        {
            return false;
        }

        CustomTypeCategory? owner =
            (CustomTypeCategory?)OraDecorations.GetDecorationCustomTypeKindWithinExpression(memberAccess, ctx.ItemInstance);

        if (owner is not (CustomTypeCategory.VARRAY or CustomTypeCategory.NESTEDTABLE))
        {
            return false;
        }

        return TranslateMemberAccess(memberAccess, ctx, ewiProcessor, guardEmpty, out result);
    }

    /// <summary>
    /// Translates a method access that the caller has already found to be over a dense
    /// collection. The owner's type is not checked again.
    /// </summary>
    public static bool TryTranslateDenseCollectionMethod(
        SqlMemberAccessExpr node,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        bool guardEmpty,
        [NotNullWhen(true)] out SqlExpr result)
    {
        return TranslateMemberAccess(node, ctx, ewiProcessor, guardEmpty, out result);
    }

    /// <summary>
    /// Translates <c>count</c> over an associative array as
    /// <c>ARRAY_SIZE(OBJECT_KEYS(c))</c>.
    /// </summary>
    public static bool TryTranslateAssociativeCount(
        SqlExpr node,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out SqlExpr result)
    {
        result = null;

        if (node is not SqlMemberAccessExpr memberAccess)
        {
            return false;
        }

        CustomTypeCategory? owner =
            (CustomTypeCategory?)OraDecorations.GetDecorationCustomTypeKindWithinExpression(memberAccess, ctx.ItemInstance);

        if (owner != CustomTypeCategory.ASSOCIATIVEARRAY)
        {
            return false;
        }

        // Only count is handled here; first and last over associative arrays go through
        // TryTranslateAssociativeKeyBound.
        if (!string.Equals(memberAccess.Member.GetName(NameFormat.RequiresQuotes), Count, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        SqlExpr collection = OraCollectionHelper.BindCollectionOperand(memberAccess.Owner);

        // Associative values are objects keyed by index, so the element count is the number of
        // keys, not the array size.
        result = ArraySize(Call("OBJECT_KEYS", collection));
        return true;
    }

    /// <summary>
    /// Translates <c>first</c> or <c>last</c> over an INTEGER-indexed associative array into a
    /// scalar subquery. The subquery takes <c>MIN</c> or <c>MAX</c> of
    /// <c>TO_NUMBER(VALUE)</c> over <c>FLATTEN(INPUT =&gt; OBJECT_KEYS(TO_OBJECT(TO_VARIANT(c))))</c>.
    /// Returns false for any other shape, so the caller can fall back.
    /// </summary>
    public static bool TryTranslateAssociativeKeyBound(
        SqlExpr node,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out SqlExpr result)
    {
        result = null;

        if (node is not SqlMemberAccessExpr memberAccess)
        {
            return false;
        }

        CustomTypeCategory? owner =
            (CustomTypeCategory?)OraDecorations.GetDecorationCustomTypeKindWithinExpression(memberAccess, ctx.ItemInstance);

        if (owner != CustomTypeCategory.ASSOCIATIVEARRAY)
        {
            return false;
        }

        string aggregateName = memberAccess.Member.GetName(NameFormat.RequiresQuotes).ToUpperInvariant() switch
        {
            First => "MIN",
            Last => "MAX",
            _ => null
        };

        // Only a bare variable owner can be looked up for its index type, so any compound owner is
        // refused.
        if (aggregateName == null || memberAccess.Owner is not SqlSingleNameExpr collectionName)
        {
            return false;
        }

        // String-keyed arrays are refused because TO_NUMBER over their keys would not give a
        // numeric bound.
        if (!OraCollectionHelper.IsIntegerIndexedAssociativeCollection(
            ctx.SymbolResolver,
            collectionName.GetName(NameFormat.Unquoted)))
        {
            return false;
        }

        result = BuildAssociativeKeyBound(aggregateName, OraCollectionHelper.BindCollectionOperand(collectionName));
        return true;
    }

    private static SqlExpr BuildAssociativeKeyBound(string aggregateName, SqlExpr collection)
    {
        // The TO_VARIANT and TO_OBJECT wrapping lets OBJECT_KEYS accept the collection value
        // whatever its bound form.
        SqlExpr keys =
            Call("OBJECT_KEYS",
                Call("TO_OBJECT",
                    Call("TO_VARIANT", collection)));

        SqlExpr flatten = Sql.FunctionExpr(
            name: Sql.SingleNameExpr((SqlIdent)"FLATTEN"),
            argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.NamedArgument(Sql.SimpleName((SqlIdent)"INPUT"), keys)
            }));

        SqlTableValuedFunctionCall source = Sql.TableValuedFunctionCall(
            Sql.SimpleName((SqlIdent)"TABLE"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(flatten) }),
            null);

        // Keys come back as strings, so they are converted before MIN or MAX; otherwise "10" would
        // sort before "9".
        SqlExpr projection = Call(aggregateName, Call("TO_NUMBER", Sql.SingleNameExpr((SqlIdent)"VALUE")));

        SqlFromClause fromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(source));

        return Sql.SubQuery(
            Sql.Select(
                Sql.SelectBody(
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(projection),
                    Sequence.Create<SqlSelectBodyClause>(fromClause)),
                null,
                null,
                null),
            true,
            true);
    }

    private static SqlExpr Call(string functionName, SqlExpr argument)
    {
        return Sql.FunctionExpr(
            name: Sql.SingleNameExpr((SqlIdent)functionName),
            argumentList: Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(argument) }));
    }

    /// <summary>
    /// Shared by both dense entry points. The owner's category must already be VARRAY or nested
    /// table.
    /// </summary>
    private static bool TranslateMemberAccess(
        SqlMemberAccessExpr memberAccess,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        bool guardEmpty,
        [NotNullWhen(true)] out SqlExpr result)
    {
        result = null;

        string memberName = memberAccess.Member.GetName(NameFormat.RequiresQuotes).ToUpperInvariant();

        // Non-null only when the owner is a single name; it decides both the emitted operand and
        // whether guarding is possible.
        string bareVariableName = (memberAccess.Owner as SqlSingleNameExpr)?.GetName(NameFormat.RequiresQuotes);

        // A factory rather than one value, so each use of the collection gets its own node when
        // the expression appears twice, as in a guarded last.
        Func<SqlExpr> collection = bareVariableName == null
            ? () => memberAccess.Owner
            : () => Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)bareVariableName));

        // Guarding repeats the collection inside IFF, so it is limited to bare variables, where
        // repeating the reference is a plain name.
        bool isGuarded = guardEmpty && bareVariableName != null;

        switch (memberName)
        {
            case Count:
                result = ArraySize(collection());
                return true;

            case First:
                // Dense collections start at 1, so first is the constant 1. That differs from
                // Oracle only for an empty collection, where Oracle yields NULL.
                result = isGuarded
                    ? GuardEmpty(collection, Sql.LiteralExpr(1))
                    : WithEmptyNuanceNorvevex(Sql.LiteralExpr(1), ctx, ewiProcessor, First);
                return true;

            case Last:
                // For a dense array of 5 elements, last is ARRAY_SIZE = 5; when empty it would be
                // 0 instead of NULL unless guarded.
                result = isGuarded
                    ? GuardEmpty(collection, ArraySize(collection()))
                    : WithEmptyNuanceNorvevex(ArraySize(collection()), ctx, ewiProcessor, Last);
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Unguarded first and last keep the plain value and attach a warning, because the
    /// empty-collection result differs.
    /// </summary>
    private static SqlExpr WithEmptyNuanceNorvevex(
        SqlExpr value,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        string member)
    {
        // The decoration is attached to the returned value itself, so the caller must emit that
        // same node for the warning to appear.
        ewiProcessor.AddEwiDecoration(value, ctx, IssueName.Q270D_SnowflakeLacksDirectEquivalentError, CommentPos.After, member);
        return value;
    }

    /// <summary>
    /// <c>IFF(ARRAY_SIZE(c) = 0, NULL, nonEmptyValue)</c>.
    /// </summary>
    private static SqlExpr GuardEmpty(Func<SqlExpr> collection, SqlExpr nonEmptyValue)
    {
        SqlExpr empty = Sql.Eql(ArraySize(collection()), Sql.LiteralExpr(0));

        return Sql.FunctionExpr(
            name: Sql.SingleNameExpr((SqlIdent)"IFF"),
            argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(empty),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
                Sql.Argument(nonEmptyValue)
            }));
    }

    private static SqlExpr ArraySize(SqlExpr collection)
    {
        return Sql.FunctionExpr(
            name: Sql.SingleNameExpr((SqlIdent)"ARRAY_SIZE"),
            argumentList: Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(collection) }));
    }
}
