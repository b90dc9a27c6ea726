using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Comments out pragmas declared in a package specification and marks
    /// them with a not-supported EWI naming the package.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackagePragmaReplacer : BaseEmbeddedCommentOutEwiReplacer<OraPlPragma>
    {
        /// <summary>
        /// The feature label passed as the first EWI argument.
        /// </summary>
        private const string PackagePragma = "PACKAGE PRAGMA DECLARATIONS";

        [ImportingConstructor]
        public OraPlPackagePragmaReplacer(
                [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
                [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData) : base(embeddedUnitStateHandler, renamingData)
        {
        }

        protected override IssueName IssueToApply(OraPlPragma node, OraToSnowContext ctx) => IssueName.NotSupported;

        /// <summary>
        /// The second argument is the package name from the implicit hierarchy.
        /// </summary>
        protected override string[] EwiArguments(OraPlPragma node, OraToSnowContext ctx) => [PackagePragma, ctx.GetImplicitHierarchyName()];

        protected override bool IsApplicable(OraPlPragma node,
                                             OraToSnowContext context) =>
            context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.PackageSpecification);
    }
}
