/*
 * Handles CREATE PACKAGE as a top-level object, for both specifications and bodies. On entry it
 * records the package's fully qualified name, sets the implicit schema from that name, and
 * switches the procedural context to a specification or body kind. After the children are
 * processed it clears the package name. On exit it clears the implicit schema and the procedural
 * context. The node itself is kept unchanged apart from an object versioning warning.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Constants;
using ProceduralObjectKind = Miberia.Snow.Common.ProceduralScope.ProceduralObjectKind;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreatePackageReplacer : OraTopLevelObjectReplaceAstDelegate<OraCreatePackage, OraCreatePackage>
{
    protected override void InitTopLevelDependencies(OraCreatePackage node, OraToSnowContext ctx)
    {
        var currentPackageName = node.PackageStart.GetPackageName();
        ctx.CurrentPackageName = currentPackageName.GetName(NameFormat.FullQualifiedName);
        OraExtensions.SetCurrentImplicitSchemaName(ctx, currentPackageName);
        // The spec's own replacers (variables, types, exceptions, pragmas) apply only in its procedural context,
        // the body's (its cursors, its own variables) in the body's.
        ctx.ProceduralContext.Update(
            node.PackageStart is OraCreatePackageBodyStart ? ProceduralObjectKind.PackageBody : ProceduralObjectKind.PackageSpecification,
            ProceduralObjectKind.None,
            TargetLanguages.SnowScript);
    }

    protected override void AfterChildren(OraCreatePackage node, OraToSnowContext ctx)
    {
        ctx.CurrentPackageName = String.Empty;
        base.AfterChildren(node, ctx);
    }

    protected override void ExitNode(OraCreatePackage node, OraToSnowContext ctx)
    {
        // The package name is already cleared in AfterChildren; the schema and procedural context
        // are reset only here, on exit.
        ctx.CurrentImplicitSchema = String.Empty;
        ctx.ProceduralContext.Clean();
        base.ExitNode(node, ctx);
    }

    protected override bool ReplaceTopLevel(OraCreatePackage node, OraToSnowContext ctx, out OraCreatePackage result)
    {
        // The package node is returned as its own replacement, and true is always reported.
        result = node;

        OraToSnowTransformationUtils.AddObjectVersioningWarning(node, result, ctx);

        return true;
    }
}
