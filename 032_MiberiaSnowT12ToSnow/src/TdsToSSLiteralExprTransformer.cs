/*
 * Converts a script literal into a SQL expression, trying three rewrites before falling back to a
 * plain literal. Transform reads the literal's raw text and hands it to TransformLiteral, which
 * returns the first rewrite that matches. Bash-variable replacement is checked first, then a lone
 * MLOAD local variable, then placeholder concatenation.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSLiteralExprTransformer : TdBaseTransformAstDelegate<TdsLiteralExpr, T12ScriptsToSnowTransformerContext>
{
    /// <summary>
    /// Comes from an import with AllowDefault set, so composition may leave it null.
    /// </summary>
    private readonly ITdsLocalVariableHelper LocalVariableHelper;

    [ImportingConstructor]
    public TdsToSSLiteralExprTransformer(
        [Import(AllowDefault = true)] ITdsLocalVariableHelper localVariableHelper)
    {
        LocalVariableHelper = localVariableHelper;
    }

    protected override void Transform(TdsLiteralExpr node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        var literal = node.Literal.Text;
        var result = TransformLiteral(literal, node, ctx);
        TargetUtils.Add(target, result);
    }

    private SqlExpr TransformLiteral(string literal, TdsLiteralExpr node, T12ScriptsToSnowTransformerContext ctx)
    {
        // Bash-variable replacement wins over all local-variable handling.
        if (TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(literal, ctx.T12ToSnowReplacerContext))
        {
            return TdsToSnowBashVariableReplacingUtils.TransformLiteral(literal, ctx.T12ToSnowReplacerContext);
        }

        //Candidate to be local variable (:<name>) in context of MLOAD (refer to input or load in case of :EmployeeFile.SEQUENCE... it is not a local variable)
        if (LocalVariableHelper.IsNotConcatenated(literal) && ctx.IsMload)
        {
            // A single, unconcatenated name in MLOAD becomes a host parameter instead of a quoted
            // string.
            var localvar = LocalVariableHelper.BuildNormalizedLocalVariableName(literal);
            return Sql.HostParameterName(Sql.SingleNameExpr(localvar));
        }

        // Check for local variable placeholders that need concatenation
        if (LocalVariableHelper.ContainsLocalVariablePlaceholder(literal, ctx.IsMload))
        {
            // Text that mixes literal parts with placeholders becomes one concatenation
            // expression.
            return LocalVariableHelper.BuildConcatExpression(literal);
        }
        // Fallback when no rewrite matched: the literal token itself is converted.
        return Sql.LiteralExpr(TdsToSnowLiteralUtils.TransformLiteral(node.Literal));
    }
}
