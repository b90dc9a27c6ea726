namespace Miberia.Snow.OraToSnow.PreProcessRules;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

/// <summary>
/// Reconciles references that use an Oracle label as a qualifier, such as
/// <c>loop_label.v</c> for the index of a labeled FOR loop or <c>blk.x</c> for a
/// variable declared inside a labeled block.
///
/// A qualified reference is classified against what the label opens:
/// <list type="bullet">
///   <item>The index of the labeled loop: the qualifier is stripped, and when a
///   nearer loop reuses the index name the labeled loop's index is renamed after
///   the label together with its bare references.</item>
///   <item>A variable declared by the labeled block: the qualifier is stripped, and
///   when the reference would otherwise resolve to another declaration the block's
///   variable is renamed after the label together with its bare references.</item>
///   <item>Anything else: the reference is kept and the label is recorded as
///   referenced as a qualifier.</item>
/// </list>
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraLabelQualifierReferencePreProcess : BaseSearchAstDelegate<SqlMemberAccessExpr, OraPreprocessContext>
{
    /// <summary>
    /// A negative priority orders this rule relative to other preprocess rules sharing the
    /// contract.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)(-10);

    protected override void EnterNodeLogic(SqlMemberAccessExpr node, OraPreprocessContext ctx)
    {
        if (ctx.ShouldMigrateToSnowScript)
        {
            var names = node.Names.ToList();
            // A single name has no qualifier, so there is nothing for a label to qualify.
            if (names.Count >= 2)
            {
                string label = names[0];
                // The nearest enclosing labeled statement with a matching label wins, so an inner
                // label that reuses an outer label's name hides the outer one.
                var matched = ctx.GetParents().FirstOrDefault(ctx, (_, parent) =>
                    parent is OraLabeledStat labeled &&
                    labeled.Labels.Any(l => l.LabelName.GetName().Equals(label, StringComparison.OrdinalIgnoreCase))) as OraLabeledStat;

                if (matched is not null)
                    ClassifyQualifiedReference(node, names, matched, ctx);
            }
        }
        // Always called, so the base search keeps visiting child nodes whether or not this node
        // was classified.
        base.EnterNodeLogic(node, ctx);
    }

    private void ClassifyQualifiedReference(
        SqlMemberAccessExpr node,
        List<string> names,
        OraLabeledStat matched,
        OraPreprocessContext ctx)
    {
        // Unwrap the labeled statement when it is wrapped in an OraStat.
        ISqlStatement? innerStatement;
        if (matched.Statement.First is OraStat wrapped)
            innerStatement = wrapped.Stat;
        else
            innerStatement = matched.Statement.First;
        string referencedName = names[1];
        List<string> remaining = names.Skip(1).ToList();

        string? indexName = GetLoopIndexName(innerStatement);
        if (indexName is null)
        {
            // The label does not open a loop with an index: check the names the
            // labeled block declares.
            ClassifyBlockVariableReference(node, remaining, referencedName, matched, innerStatement, ctx);
            return;
        }

        // A labeled loop's qualifier on some other name (such as an outer variable) cannot be
        // stripped safely, so the label must survive in the output.
        if (!indexName.Equals(referencedName, StringComparison.OrdinalIgnoreCase))
        {
            // Not the loop's index: keep the reference as written and keep the label alive.
            OraDecorations.SetDecorationLabelReferencedAsQualifier(matched, ctx.ItemInstance);
            return;
        }

        // The label's own index. If the nearest enclosing loop with that index name
        // is not the labeled loop, the bare name would read the nearer loop's index,
        // so the labeled loop's index is renamed after the label.
        var shadowingScope = ctx.GetParents().FirstOrDefault(ctx, (_, parent) =>
            indexName.Equals(GetLoopIndexName(parent), StringComparison.OrdinalIgnoreCase));

        // When no enclosing loop uses the index name, or the nearest one is the labeled loop
        // itself, stripping the qualifier alone already resolves to the right index.
        if (shadowingScope is not null && shadowingScope != innerStatement)
        {
            // The new name is label plus index, e.g. label outer and index i give outer_i, so it
            // cannot collide with the nearer loop's i.
            string renamed = $"{matched.Labels.First.LabelName.GetName()}_{indexName}";
            remaining[0] = renamed;

            if (innerStatement is ICompound renameSite)
            {
                OraDecorations.SetLoopIndexRenameTo(renameSite, ctx.ItemInstance, renamed);

                StampBareReferences(renameSite, indexName, renamed,
                    parent => indexName.Equals(GetLoopIndexName(parent), StringComparison.OrdinalIgnoreCase), ctx);
            }
        }

        // The stripped target is the rest of the chain after the label, e.g. outer.i.x becomes
        // i.x, or outer_i.x after a rename.
        OraDecorations.SetLabelQualifierStripTarget(node, ctx.ItemInstance, string.Join(".", remaining));

        // The index of a labeled FOR loop used inside a DML statement is marked as a
        // binding, unless binding is forbidden for this node.
        if (innerStatement is OraPlForLoopStatement && remaining.Count == 1
            && ctx.GetParents().HasOfType<ISqlDml>(ctx)
            && !ctx.BindingManager.MustNotBeBinded(node, ctx.ItemInstance))
        {
            ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
        }
    }

    private void ClassifyBlockVariableReference(
        SqlMemberAccessExpr node,
        List<string> remaining,
        string referencedName,
        OraLabeledStat matched,
        ISqlStatement? innerStatement,
        OraPreprocessContext ctx)
    {
        if (innerStatement is not OraPlSqlBlock block ||
            !OraDeclaredVariableUtils.GetDeclaredNames(block).Contains(referencedName))
        {
            // Not a name the labeled block declares: keep the qualifier and the label.
            OraDecorations.SetDecorationLabelReferencedAsQualifier(matched, ctx.ItemInstance);
            return;
        }

        if (IsShadowedBeforeLabeledBlock(block, referencedName, ctx))
        {
            // A nearer block declares the same name, so the bare name would read that
            // declaration. Rename the labeled block's variable and its own references.
            var declaration = FindPlainScalarDeclaration(block, referencedName);
            // A declaration that lists several names or uses a user-defined type is not renamed,
            // so the qualified form and the label are kept instead.
            if (declaration is null)
            {
                OraDecorations.SetDecorationLabelReferencedAsQualifier(matched, ctx.ItemInstance);
                return;
            }

            // Only the first label names the variable when the block carries several labels; e.g.
            // label blk and variable x give blk_x.
            string renamed = $"{matched.Labels.First.LabelName.GetName()}_{referencedName}";
            OraDecorations.SetLoopIndexRenameTo(declaration, ctx.ItemInstance, renamed);
            remaining[0] = renamed;

            StampBareReferences(block, referencedName, renamed,
                descendant => (descendant is OraPlSqlBlock inner && inner != block &&
                              OraDeclaredVariableUtils.GetDeclaredNames(inner).Contains(referencedName)) ||
                              referencedName.Equals(GetLoopIndexName(descendant), StringComparison.OrdinalIgnoreCase), ctx);
        }

        OraDecorations.SetLabelQualifierStripTarget(node, ctx.ItemInstance, string.Join(".", remaining));
    }

    private static OraPlVariableDeclaration? FindPlainScalarDeclaration(OraPlSqlBlock block, string variableName)
    {
        // Only a single-name declaration whose type is not a user-defined type is renamed.
        return block.Descendants(false).OfType<OraPlVariableDeclaration>()
            .FirstOrDefault(declaration =>
                declaration.VariablesNames.Names.Count == 1 &&
                variableName.Equals(declaration.VariablesNames.Names.First.GetName(), StringComparison.OrdinalIgnoreCase) &&
                declaration.DataType.Value is OraPlDataTypeAttributeRef plainScalar &&
                plainScalar.DataType is not SqlUserDefinedType);
    }

    private static bool IsShadowedBeforeLabeledBlock(OraPlSqlBlock labeledBlock, string variableName, OraPreprocessContext ctx)
    {
        // The nearest enclosing block that declares the name must be the labeled block itself.
        var found = ctx.GetParents().FirstOrDefault(ctx, (_, parent) =>
            (parent is OraPlSqlBlock enclosing &&
            OraDeclaredVariableUtils.GetDeclaredNames(enclosing).Contains(variableName)) ||
            variableName.Equals(GetLoopIndexName(parent), StringComparison.OrdinalIgnoreCase));
        // Also true when no enclosing block declares the name at all, since found is then null and
        // differs from the labeled block.
        return found != labeledBlock;
    }

    private static void StampBareReferences(
        ICompound owner,
        string name,
        string newName,
        Func<object, bool> redeclaresName,
        OraPreprocessContext ctx)
    {
        // References inside a nested scope that redeclares the same name resolve to
        // that nearer declaration and are left untouched.
        var shadowedReferences = new HashSet<SqlSingleNameExpr>(owner.Descendants(false)
            .OfType<ICompound>()
            .Where(descendant => descendant != owner && redeclaresName(descendant))
            .SelectMany(shadowingScope => shadowingScope.Descendants(false).OfType<SqlSingleNameExpr>()));

        foreach (var reference in owner.Descendants(false).OfType<SqlSingleNameExpr>()
            .Where(reference => name.Equals(reference.GetName(), StringComparison.OrdinalIgnoreCase)
                && !shadowedReferences.Contains(reference)))
        {
            OraDecorations.SetLabelQualifierStripTarget(reference, ctx.ItemInstance, newName);
        }
    }

    /// <summary>The index of each loop form that names one; null for every other statement.</summary>
    private static string? GetLoopIndexName(object? statement)
        => statement switch
        {
            OraPlForLoopStatement integerLoop => integerLoop.Iterator.IterandDecl.PlsIdentifier.GetName(),
            OraPlCursorForLoop cursorLoop => cursorLoop.CursorName.GetName(),
            _ => null,
        };
}
