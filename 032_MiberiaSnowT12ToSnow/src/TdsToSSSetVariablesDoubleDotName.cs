/*
 * Rewrites SQL names that contain a local-variable placeholder into an identifier-function call on
 * a variable name built by the helper. Name parts are not visited separately. A name whose parent
 * is not a referencing or referenced element stays unchanged and gets an UnhandledPercentEwi after
 * it. For a concatenated name, the transformer also records a declaration in
 * ctx.GeneratedVariableDeclarations. The record is added at most once per name, compared without
 * regard to case.
 */
namespace Miberia.Snow.T12ToSnow;

using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdsToSSSetVariablesDoubleDotName :
    TdSingleReplaceAstDelegate<SqlName, SqlName, T12ToSnowReplacerContext>
{
    public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

    private readonly ITdsLocalVariableHelper LocalVariableHelper;

    [ImportingConstructor]
    public TdsToSSSetVariablesDoubleDotName([Import(AllowDefault = true)] ITdsLocalVariableHelper localVariableHelper)
    {
        this.LocalVariableHelper = localVariableHelper;
    }

    protected override void BeforeChildren(SqlName node, T12ToSnowReplacerContext ctx)
    {
        // SkipChildren is called before the base hook, so the parts inside this name are not
        // matched again by this or other delegates.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override bool IsApplicable(
        SqlName node,
        T12ToSnowReplacerContext context)
    {
        return LocalVariableHelper.ContainsLocalVariablePlaceholder(node.GetName(NameFormat.PartialQualified), context.IsMload);
    }

    protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx)
    {
        // Placement check: the function call is emitted only where the parent element is a
        // reference.
        if (!ShouldApplyIdentifierFunction(ctx.Parent))
        {
            ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnhandledPercentEwi, CommentPos.After, node.GetFriendlyName());
            return node;
        }

        string fullName = node.GetName(NameFormat.PartialQualified);
        // Despite its name, this flag comes from IsNotConcatenated. It is true when the helper
        // reports no concatenation.
        bool hasNoPlaceholder = LocalVariableHelper.IsNotConcatenated(fullName);

        // Non-concatenated names get a normalized local variable name. Concatenated ones get a SET
        // variable identifier, which also becomes the key for the declaration check.
        string variableName = hasNoPlaceholder
            ? LocalVariableHelper.BuildNormalizedLocalVariableName(fullName)
            : LocalVariableHelper.BuildSetVariableIdentifier(fullName);

        // Only concatenated names need a generated declaration.
        if (!hasNoPlaceholder)
        {
            EnsureSetVariableDeclaration(fullName, variableName, ctx);
        }

        return Sql.SimpleName(LocalVariableHelper.BuildIdentifierFunctionCall(variableName));
    }

    private static bool ShouldApplyIdentifierFunction(ICompound node)
    {
        return node is ISqlReferencingElement or ISqlReferencedElement;
    }

    private static bool IsVariableAlreadyDeclared(string normalizedName, T12ToSnowReplacerContext ctx)
    {
        // Only SqlLocalVariableDeclare items are checked, and only their first declared name is
        // compared. Because the comparison ignores case, "MyVar" and "MYVAR" count as the same
        // variable.
        return ctx.GeneratedVariableDeclarations.Any(v =>
            v.Item is SqlLocalVariableDeclare d &&
            d.VariablesNames.Names.First.GetName(NameFormat.PartialQualified).Equals(normalizedName, System.StringComparison.OrdinalIgnoreCase));
    }

    private void EnsureSetVariableDeclaration(string fullName, string normalizedName, T12ToSnowReplacerContext ctx)
    {
        // This check keeps repeated references to one variable from producing duplicate
        // declarations.
        if (IsVariableAlreadyDeclared(normalizedName, ctx))
            return;

        SqlDeclarationItemWithSemiColon declaration = LocalVariableHelper.BuildVariableDeclaration(fullName, normalizedName);

        ctx.GeneratedVariableDeclarations.Add(declaration);
    }
}
