/*
 * Converts a single-name script reference into a Snowflake expression by taking the first matching
 * rule. Built-in variable names gain a "VAR" suffix. Names containing bash variables are rewritten
 * through the replacer context. Non-concatenated names in MultiLoad become a ":" bind reference to
 * the normalized name. Placeholder names inside a SET variable become a concatenation expression.
 * Any other name is kept as it is.
 */
namespace Miberia.Snow.T12ToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSSingleAccessTransformer :
    TdBaseTransformAstDelegate<TdsSingleAccess, T12ScriptsToSnowTransformerContext>
{
    private readonly ITdsLocalVariableHelper LocalVariableHelper;

    public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Medium;

    [ImportingConstructor]
    public TdsToSSSingleAccessTransformer([Import(AllowDefault = true)] ITdsLocalVariableHelper localVariableHelper)
    {
        this.LocalVariableHelper = localVariableHelper;
    }
    protected override void Transform(
        TdsSingleAccess node,
        Zenletia.Common.AST.IBuilderSlot target,
        T12ScriptsToSnowTransformerContext ctx)
    {
        string ident = node.Name.Text;

        // The checks run in order, so the earliest match wins. For example, a built-in name is
        // renamed even if it also contains a bash variable.
        if (ShouldRenameIdent(ident))
        {
            ident = SSBuildInVariableNameUtils.GetVariableNameWithSuffix(ident, "VAR");
        }
        else if (TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(ident, ctx.T12ToSnowReplacerContext))
        {
            ident = TdsToSnowBashVariableReplacingUtils.TransformIdentifier(ident, ctx.T12ToSnowReplacerContext);
        }
        else if (LocalVariableHelper.IsNotConcatenated(ident) && ctx.IsMload)
        {
            // The ":" prefix is applied only in MultiLoad. Outside MultiLoad, a non-concatenated
            // name falls through to the later checks.
            ident = ":" + LocalVariableHelper.BuildNormalizedLocalVariableName(ident);
        }
        else if (ShouldGenerateConcatExpr(ident, ctx))
        {
            // Returns early so that no plain name expression is added alongside the concatenation.
            TargetUtils.Add(target, LocalVariableHelper.BuildConcatExpression(ident));
            return;
        }
        SqlSingleNameExpr snowSqlExpr = Sql.SingleNameExpr(Sql.Ident(ident));
        TargetUtils.Add(target, snowSqlExpr);
    }

    private bool ShouldRenameIdent(string ident)
    {
        return SSBuildInVariableNameUtils.IsBuildInVariableName(ident);
    }

    private bool ShouldGenerateConcatExpr(string ident, T12ScriptsToSnowTransformerContext ctx)
    {
        // Both conditions must hold. A placeholder name outside a SET variable stays a plain name
        // expression.
        return LocalVariableHelper.ContainsLocalVariablePlaceholder(ident, ctx.IsMload)
               && ctx.Parent is TdsSetVariable;
    }
}
