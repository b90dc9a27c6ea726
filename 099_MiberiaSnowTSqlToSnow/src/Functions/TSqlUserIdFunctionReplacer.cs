/*
 * Folds USER_ID over a string literal into a constant only in narrow tree shapes. Resolve
 * classifies the argument. RenderedLength gives how many characters the constant would print as.
 * IsAdmittedContext walks the context's parents to check the shape. Every other case keeps the
 * call and adds an EWI placed to the right of it.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces <c>USER_ID</c> over a character string literal by the principal's
/// fixed id, or by <c>NULL</c> when the literal names no principal, where the
/// call is tested for <c>NULL</c> or returned alone from a plain select;
/// otherwise the call is marked with an EWI.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlUserIdFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Picks function nodes keyed by USER_ID. Resolve still checks that the name is unqualified.
    /// </summary>
    protected override object SelectionKey => "USER_ID";

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var resolution = Resolve(node, out var principalId);
        // Both the argument and the surrounding shape must pass. For example, a hypothetical fixed
        // id of 12 renders as 2 characters, so it is admitted inside a VARCHAR(2) cast but not a
        // VARCHAR(1) cast.
        if (resolution != Resolution.NotConverterLocal &&
            IsAdmittedContext(ctx, RenderedLength(resolution, principalId)))
        {
            return resolution == Resolution.FixedPrincipal
                ? Sql.SignedNumericLiteral(principalId)
                : Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }

        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UserIdRequiresSnowflakeSideMapping, CommentPos.Right);
        return node;
    }

    /// <summary>
    /// The NULL result counts as length 0, so any sized character cast admits it.
    /// </summary>
    private static int RenderedLength(Resolution resolution, int principalId) =>
        resolution == Resolution.FixedPrincipal
            ? principalId.ToString(CultureInfo.InvariantCulture).Length
            : 0;

    /// <summary>
    /// Moves up the parents and reports whether <c>USER_ID()</c> is tested for
    /// <c>NULL</c>, or is, optionally inside a wide enough character cast and an
    /// alias, an item of a select list without <c>INTO</c> whose select is the
    /// only statement of the batch.
    /// </summary>
    private static bool IsAdmittedContext(TSqlToSnowContext ctx, int renderedLength)
    {
        // The checks below read the parents nearest first. Running out of parents at any step
        // rejects the replacement.
        var parents = ctx.GetParents().GetEnumerator();
        if (!TryMoveToNextParent(ref parents, out var parent))
        {
            return false;
        }

        // A direct IS NULL test is admitted wherever it sits, with no check of the outer
        // statement.
        if (parent is TSqlIs nullCheck)
        {
            return IsTestedForNull(nullCheck);
        }

        // A cast is accepted only as the immediate parent of the call. Otherwise the call falls
        // through to the alias and select-list checks.
        if (parent is SqlCastOperand)
        {
            if (TryMoveToNextParent(ref parents, out parent) &&
                parent is SqlCastSpecification cast &&
                IsWideCharacterCast(cast, renderedLength))
            {
                if (!TryMoveToNextParent(ref parents, out parent))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        // The alias is optional, and at most one alias is skipped.
        if (parent is SqlExprAlias &&
            !TryMoveToNextParent(ref parents, out parent))
        {
            return false;
        }

        if (!IsUnassignedSelectListItem(parent))
        {
            return false;
        }

        // The chain must go exactly from select body to select, statement, batch and unit.
        // MoveNext returning false then confirms that the unit is the root.
        return TryMoveToNextParent(ref parents, out parent) && parent is SqlSelect &&
               TryMoveToNextParent(ref parents, out parent) && parent is TSqlsStat &&
               TryMoveToNextParent(ref parents, out parent) && parent is TSqlsBatch &&
               TryMoveToNextParent(ref parents, out parent) && parent is TSqlsUnit &&
               !parents.MoveNext();
    }

    private static bool IsUnassignedSelectListItem(Compound? parent) =>
        parent is TSqlSelectBody body && body.IntoClause is null;

    private static bool IsTestedForNull(TSqlIs nullCheck)
    {
        // Requires NULL on the right side and a function expression as the checked operand.
        return nullCheck.Right is SqlLiteralExpr { Literal.Kind: LiteralKind.Null } &&
               nullCheck.GetNullCheckOperand() is SqlFunctionExpr;
    }

    /// <summary>
    /// Sets parent to null once the enumerator is exhausted, so callers can chain calls with
    /// &amp;&amp;.
    /// </summary>
    private static bool TryMoveToNextParent(ref System.Collections.Generic.IEnumerator<Compound> parents, out Compound? parent)
    {
        if (parents.MoveNext())
        {
            parent = parents.Current;
            return true;
        }

        parent = null;
        return false;
    }

    /// <summary>
    /// The type must be CHAR, NCHAR, VARCHAR or NVARCHAR with an explicit size carrying a
    /// precision. A bare VARCHAR without a size is rejected.
    /// </summary>
    private static bool IsWideCharacterCast(SqlCastSpecification cast, int renderedLength) =>
        cast.Target is SqlCastTargetType { TypeTarget: SqlSimpleDataType
            {
                Value: SqlType.Char or SqlType.NChar or SqlType.Varchar or SqlType.NVarchar,
                DataTypeSize: { HasValue: true, Value.HasPrecision: true } dataTypeSize
            } }
        && ((ITypeSize)dataTypeSize.Value).Precision >= renderedLength;

    /// <summary>
    /// Order matters here. A NULL literal or an all-space string yields NoSuchPrincipal before any
    /// lookup. An empty string, a non-string value, a second argument or a qualified name keep the
    /// call.
    /// </summary>
    private static Resolution Resolve(SqlFunctionExpr node, out int principalId)
    {
        principalId = 0;
        if (!IsUnqualifiedBuiltInCall(node))
        {
            return Resolution.NotConverterLocal;
        }

        // Any second argument rules out folding.
        if (FunctionArgumentUtils.GetArgumentAt(node, 1) is not null)
        {
            return Resolution.NotConverterLocal;
        }

        var argument = FunctionArgumentUtils.GetArgumentAt(node, 0);
        var argumentExpression = argument is null ? null : FunctionArgumentUtils.GetExpression(argument);
        if (argumentExpression is null)
        {
            return Resolution.NotConverterLocal;
        }

        // A literal NULL maps to no principal.
        if (argumentExpression is SqlLiteralExpr { Literal.Kind: LiteralKind.Null })
        {
            return Resolution.NoSuchPrincipal;
        }

        if (argumentExpression is not ISqlLiteral literal || !IsCharacterStringLiteral(literal))
        {
            return Resolution.NotConverterLocal;
        }

        var name = literal.GetLiteral(LiteralFormat.Unquoted);
        // An empty literal is left unconverted, while a literal of only spaces, checked next,
        // becomes NULL.
        if (name.Length == 0)
        {
            return Resolution.NotConverterLocal;
        }

        // A blank argument maps to no principal.
        if (name.All(character => character == ' '))
        {
            return Resolution.NoSuchPrincipal;
        }

        // A name missing from the fixed table is not treated as absent. It keeps the call and gets
        // the EWI.
        return TSqlDatabasePrincipalIds.TryGetFixedId(name, out principalId)
            ? Resolution.FixedPrincipal
            : Resolution.NotConverterLocal;
    }

    private enum Resolution
    {
        NotConverterLocal,
        FixedPrincipal,
        NoSuchPrincipal,
    }

    /// <summary>
    /// Only a single-part name passes, so any qualified call is rejected.
    /// </summary>
    private static bool IsUnqualifiedBuiltInCall(SqlFunctionExpr node)
    {
        return node.Name is ISqlSingleNameExpr single &&
               single.GetName(NameFormat.Emit).Equals("USER_ID", System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Reports whether the literal's original text is a quoted character
    /// string, optionally with an <c>N</c> prefix.
    /// </summary>
    private static bool IsCharacterStringLiteral(ISqlLiteral literal)
    {
        // The raw text must be at least two characters long and end in a quote. For example, 'abc'
        // and N'abc' pass, while 123 and N' fail.
        var text = literal.GetLiteral(LiteralFormat.Raw);
        if (text.Length < 2 || text[^1] != '\'')
        {
            return false;
        }

        return text[0] == '\'' || (text.Length > 2 && (text[0] is 'N' or 'n') && text[1] == '\'');
    }
}
