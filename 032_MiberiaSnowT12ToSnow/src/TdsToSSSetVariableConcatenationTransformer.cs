/*
 * Replaces a concatenated SET variable expression with the expression that the injected
 * local-variable helper builds from its concatenated name. It acts only when that name holds a
 * local-variable placeholder under the script's MultiLoad mode.
 */
namespace Miberia.Snow.T12ToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Common;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSSetVariableConcatenationTransformer :
    TdBaseTransformAstDelegate<TdsMLSetVariableConcatenation, T12ScriptsToSnowTransformerContext>
{
    /// <summary>
    /// The import uses AllowDefault, so composition still succeeds and leaves this null when no
    /// ITdsLocalVariableHelper is exported.
    /// </summary>
    private readonly ITdsLocalVariableHelper LocalVariableHelper;

    [ImportingConstructor]
    public TdsToSSSetVariableConcatenationTransformer([Import(AllowDefault = true)] ITdsLocalVariableHelper localVariableHelper)
    {
        this.LocalVariableHelper = localVariableHelper;
    }

    protected override bool IsApplicable(
        TdsMLSetVariableConcatenation delegator,
        T12ScriptsToSnowTransformerContext context)
    {
        // Placeholder detection depends on context.IsMload, so the same name can match in a
        // MultiLoad script and not elsewhere.
        return LocalVariableHelper.ContainsLocalVariablePlaceholder(delegator.GetConcatenatedVariableName(), context.IsMload);
    }

    protected override void Transform(
        TdsMLSetVariableConcatenation node,
        Zenletia.Common.AST.IBuilderSlot target,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // The name is computed again here instead of being carried over from IsApplicable.
        string variableName = node.GetConcatenatedVariableName();

        var snowExpr = LocalVariableHelper.BuildConcatExpression(variableName);

        TargetUtils.Add(target, snowExpr);
    }
}
