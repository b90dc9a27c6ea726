/*
 * Tracks package scope in the shared context during traversal. Before children are visited, it
 * marks the context as inside a package and records the package name. Child visitors read these
 * values, and OraStatefulPackageVisitor may set IsStatefulPackage. After children, it reports the
 * package as stateful if that flag was set, then resets all three fields.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCreatePackageCollector
    : BaseSearchAstDelegate<OraCreatePackage, OraPreConversionAssessmentContext>
{
    private readonly IAssessmentSourceCalculator sourceCalculator;

    [ImportingConstructor]
    public OraCreatePackageCollector([Import(AllowDefault = true)] IAssessmentSourceCalculator sourceCalculator)
    {
        this.sourceCalculator = sourceCalculator;
    }

    private IAssessmentSourceCalculator SourceCalculator => sourceCalculator;

    protected override void BeforeChildren(OraCreatePackage node, OraPreConversionAssessmentContext ctx)
    {
        // These fields are set before the base call so that visitors of nested declarations see
        // the package scope.
        ctx.IsPackage = true;
        // The short default name is stored here, while the stateful report uses the fully
        // qualified name.
        ctx.CurrentPackageName = node.PackageStart.GetPackageName().GetName(NameFormat.Default);
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(OraCreatePackage node, OraPreConversionAssessmentContext ctx)
    {
        // This flag is set only by child visitors during the traversal of this package.
        if (ctx.IsStatefulPackage)
        {
            var packageName = node.PackageStart.GetPackageName().GetName(NameFormat.FullyQualified);
            SourceCalculator.Add("StatefulPackages", packageName);
        }

        // The reset keeps the next package, or code outside any package, from inheriting this
        // package's state.
        ctx.IsPackage = false;
        ctx.IsStatefulPackage = false;
        ctx.CurrentPackageName = string.Empty;
        base.AfterChildren(node, ctx);
    }
}
