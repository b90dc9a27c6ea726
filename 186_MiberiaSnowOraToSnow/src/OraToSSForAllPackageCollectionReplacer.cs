/*
 * Within a package, splits each package variable declaration so that names registered as FORALL
 * collections become their own transformed declarations. Other names stay together in one rebuilt
 * declaration. IsApplicable selects only declarations with at least one such name, looked up under
 * the key "package.variable". EnterNode marks the procedural context as a package variable
 * targeting SnowScript, and AfterChildren clears it again. NewNodes returns the replacement
 * declarations.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces package variable declarations that hold collections used by FORALL patterns
/// with their transformed package variable declarations.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllPackageCollectionReplacer : OraMultiReplaceAstDelegate<SqlDeclarationItemWithSemiColon, SqlDeclarationItemWithSemiColon, OraToSnowContext>
{
    private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;
    private readonly OraPackageVariableTransformationHelper TransformationHelper;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    [ImportingConstructor]
    internal OraToSSForAllPackageCollectionReplacer(
        [Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences,
        [Import(AllowDefault = true)] OraPackageVariableTransformationHelper transformationHelper)
    {
        PackageForAllCollectionReferences = packageForAllCollectionReferences;
        TransformationHelper = transformationHelper;
    }

    protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
    {
        // Only variable declarations found directly in a package scope qualify; other declaration
        // items and non-package contexts are left to other delegates.
        if (!context.ProceduralContext.Is(ProceduralObjectKind.Package)
            || node.Item is not OraPlVariableDeclaration variableDeclaration)
            return false;

        var packageName = context.GetImplicitHierarchyName();
        // One matching name is enough; for package PKG and variable g_x the lookup key is
        // "PKG.g_x".
        return variableDeclaration.VariablesNames.Names.Any(name =>
        {
            var variableName = name.GetName(NameFormat.Default);
            return PackageForAllCollectionReferences.IsCollection(string.Concat(packageName, ".", variableName));
        });
    }

    protected override void EnterNode(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        // This Update is paired with the Clean in AfterChildren, so the package-variable mode
        // lasts only while this node's children are visited.
        ctx.ProceduralContext.Update(ProceduralObjectKind.PackageVariable, ProceduralObjectKind.None, TargetLanguages.SnowScript);
        base.EnterNode(node, ctx);
    }

    protected override void AfterChildren(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        ctx.ProceduralContext.Clean();
        base.AfterChildren(node, ctx);
    }

    protected override SqlDeclarationItemWithSemiColon[] NewNodes(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        var packageName = ctx.GetImplicitHierarchyName();
        var newNodes = new List<SqlDeclarationItemWithSemiColon>();
        var variableDeclaration = (OraPlVariableDeclaration)node.Item;
        var remainingNames = new SequenceBuilder<SqlName, SqlComma>();

        // Output order puts each collection declaration first, in source order, and the leftovers
        // last; for "a, b, c" with only b a collection, the result is [b transformed, "a, c"
        // declaration].
        foreach (var name in variableDeclaration.VariablesNames.Names)
        {
            var variableName = name.GetName(NameFormat.Default);
            var collection = PackageForAllCollectionReferences?.GetCollection(string.Concat(packageName, ".", variableName));
            if (collection.HasValue)
            {
                var transformedCollection = TransformationHelper.Transform(collection.GetValueOrDefault());
                newNodes.Add(Sql.DeclarationItemWithSemiColon(transformedCollection));
            }
            else
            {
                remainingNames.Add(name);
            }
        }

        // When every name is a collection, no leftover declaration is emitted.
        if (remainingNames.Count > 0)
        {
            // The builder copies the original declaration, so its type and initializer are kept
            // while only the name list is replaced.
            var remainingDeclaration = new OraPlVariableDeclaration.Builder(variableDeclaration)
            {
                VariablesNames = Sql.NameList(remainingNames.Build())
            }.Build();

            var transformedDeclaration = TransformationHelper.Transform(remainingDeclaration, remainingDeclaration, ctx, EwiProcessor);
            newNodes.Add(Sql.DeclarationItemWithSemiColon(transformedDeclaration));
        }

        return newNodes.ToArray();
    }
}
