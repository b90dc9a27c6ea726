using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces a T-SQL try-cast or try-convert of digest bytes to a fixed-width
/// character type with a plain cast of the digest expression. The result is
/// marked with an issue that names the original function.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTryCastDigestToCharacterReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlCastSpecification, TSqlToSnowContext>
{
    /// <summary>
    /// The direct TRY_CONVERT spelling needs a data-type argument and an operand, so fewer than two
    /// arguments cannot match that form.
    /// </summary>
    private const int ConvertSpellingArgumentCount = 2;

    public override PriorityLevel SCPriority { get; } = PriorityLevel.Normal;

    protected override object[] GetSelectionKeys()
    {
        return new object[] { "TRY_CAST", "TRY_CONVERT" };
    }

    /// <summary>
    /// Both wrap forms are covered here: the cast form parses its sole
    /// argument as a composite whose post-argument carries the target, and
    /// the direct spelling carries a leading data-type argument followed by the
    /// operand.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The same reader runs again in NewNode, so both methods agree on which calls are
        // rewritten.
        return TryReadWrapper(node, out _, out _);
    }

    protected override SqlCastSpecification NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // This is only reached after IsApplicable succeeded, so the null return is a guard and not
        // an expected path.
        if (!TryReadWrapper(node, out var dataType, out var digestExpression))
        {
            return null;
        }

        var replaced = Sql.CastSpecification(
            Sql.CastOperand(digestExpression),
            Sql.CastTargetType(dataType));

        // The plain cast raises an error where the try form returned NULL, so the issue records
        // which try function was dropped.
        EwiProcessor.AddEwiDecoration(
            replaced,
            ctx,
            IssueName.TryRebindingPreserved,
            CommentPos.AfterTransform,
            GetMarkedNodeName(node));

        return replaced;
    }

    private static bool TryReadWrapper(SqlFunctionExpr node, out SqlDataType target, out SqlExpr digest)
    {
        target = null;
        digest = null;
        var nodeArguments = node.ArgumentList.Arguments;

        // The cast form is checked first; a composite first argument without an AS data type falls
        // through to the direct spelling check.
        if (nodeArguments.Count >= 1 &&
            nodeArguments[0] is SqlCompositeArgument composite &&
            composite.Argument.HasValue &&
            ReadAsDataType(composite) is {} castDataType)
        {
            target = castDataType;
            digest = FunctionArgumentUtils.GetExpression(composite.Argument.Value);
        }
        else if (nodeArguments.Count >= ConvertSpellingArgumentCount &&
                 nodeArguments[0] is TSqlDataTypeArgument convertDataType)
        {
            target = convertDataType.DataType;
            digest = FunctionArgumentUtils.GetExpression(nodeArguments[1]);
        }

        // Both checks also run when neither form matched, so they receive null target and digest
        // and must reject them.
        if (!TSqlHashBytesCharacterCast.IsCharacterTarget(target) ||
            !TSqlHashBytesCharacterCast.WrapsDigestBytes(digest))
        {
            // The out values are reset so a caller that ignores the result never sees a partial
            // match.
            target = null;
            digest = null;
            return false;
        }

        return true;
    }

    private static SqlDataType ReadAsDataType(SqlCompositeArgument composite)
    {
        // Only the first AS data-type post-argument counts; null when none is present.
        return composite.PostArguments.OfType<TSqlAsDataTypePostArgument>().Select(t => t.Type).FirstOrDefault();
    }

    private static string GetMarkedNodeName(SqlFunctionExpr node)
    {
        // Anything not spelled directly as TRY_CONVERT is reported as TRY_CAST.
        if (TSqlFunctionIdentity.HasDirectAsciiName(node, "TRY_CONVERT"))
        {
            return "TRY_CONVERT";
        }

        return "TRY_CAST";
    }
}
