/*
 * Handles each CREATE SYNONYM statement by keeping the same node, adding a not-supported issue to
 * it and commenting it out, so the statement is carried through but not run. Before that, it
 * checks whether the synonym's target is a package the symbol resolver knows, or whether any
 * renamed user-defined function sits under that package prefix. If either holds, that name is
 * taken out of the missing-object sets of the synonym node, of the context's original node and of
 * the current code unit. While the statement's children are visited, a flag on the shared context
 * stays true.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreateSynonymReplacer : OraTopLevelObjectReplaceAstDelegate<OraCreateSynonym, OraCreateSynonym>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override void BeforeChildren(OraCreateSynonym node, OraToSnowContext ctx)
    {
        // The flag is set before the base call and cleared in AfterChildren, so it is true only
        // between these two hooks.
        ctx.IsInCreateOrReplaceSynonym = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(OraCreateSynonym node, OraToSnowContext ctx)
    {
        ctx.IsInCreateOrReplaceSynonym = false;
        base.AfterChildren(node, ctx);
    }

    protected override bool ReplaceTopLevel(
        OraCreateSynonym node,
        OraToSnowContext ctx,
        out OraCreateSynonym result
    )
    {
        // Missing-object cleanup runs before the node is commented out, so it still reads the
        // unchanged synonym name.
        RemoveResolvedPackageMissingDependency(node, ctx);

        result = node;
        this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NotSupported);
        PrettyPrinter.CommentOut(ctx.ItemInstance, result);
        return true;
    }

    /// <summary>
    /// Removes the referenced package from the missing objects once it is known,
    /// either as a package symbol or through converted package functions.
    /// </summary>
    private static void RemoveResolvedPackageMissingDependency(
        OraCreateSynonym node,
        OraToSnowContext ctx
    )
    {
        var fullName = node.ObjectName.GetName().GetName(NameFormat.FirstNamePartAsIdentifierWithoutBrakets);

        var package = ctx.SymbolResolver.GetSymbol<Miberia.Ora.SymbolTable.IOraPackageSymbol>(fullName);
        // Because of the short-circuit, the function scan runs only when no package symbol was
        // found.
        var hasConvertedPackage =
            package is null &&
            HasConvertedPackageFunction(fullName, ctx);

        if (package is null && !hasConvertedPackage)
        {
            return;
        }

        // Falls back to the synonym node itself when there is no current code unit or its original
        // node is not an ICompound.
        var codeUnit = ctx.CodeUnitInformationHierarchy?.GetCurrentCodeUnit()?.OriginalNode as ICompound;
        codeUnit ??= node;

        var normalizedName = NameManipulationUtils.RemoveDoubleQuotes(fullName);

        // Any of the three targets may be null; RemoveFromMissingObjects returns early for such
        // nodes.
        RemoveFromMissingObjects(node, normalizedName, ctx);
        RemoveFromMissingObjects(ctx.OriginalNode as ICompound, normalizedName, ctx);
        RemoveFromMissingObjects(codeUnit, normalizedName, ctx);
    }

    private static bool HasConvertedPackageFunction(string packageName, OraToSnowContext ctx)
    {
        // Example: package PKG gives prefix "PKG.", which matches key "PKG.GET_X" with
        // RenameFunction but not "PKG2.X", because the prefix includes the dot; a null dictionary
        // gives false.
        var packagePrefix = NameManipulationUtils.RemoveDoubleQuotes(packageName) + ".";
        var functions = ctx.UserDefinedFunctionTargetTransformation;

        return functions?.Any(entry =>
            NameManipulationUtils.RemoveDoubleQuotes(entry.Key).StartsWith(packagePrefix, StringComparison.OrdinalIgnoreCase) &&
            entry.Value == FunctionTargetTransformation.RenameFunction) ?? false;
    }
 
    private static void RemoveFromMissingObjects(
        ICompound node,
        string normalizedName,
        OraToSnowContext ctx
    )
    {
        if (node is null)
        {
            return;
        }

        // Names are compared case-insensitively after removing double quotes, so "\"Pkg\"" and
        // "PKG" match; a null set is skipped by the null-conditional call.
        node.GetMissingObjects(ctx.ItemInstance)
            ?.RemoveWhere(entry => string.Equals(
                NameManipulationUtils.RemoveDoubleQuotes(entry),
                normalizedName,
                StringComparison.OrdinalIgnoreCase));
    }
}
