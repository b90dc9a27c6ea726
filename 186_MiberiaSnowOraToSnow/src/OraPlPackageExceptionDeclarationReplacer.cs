/*
 * Comments out exception declarations in a package specification and attaches a not-supported EWI.
 * The EWI's arguments are the feature label and the package name, and the base class performs the
 * commenting out.
 */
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
    /// Comments out exception declarations made in a package specification
    /// and marks them with a not-supported EWI naming the package.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageExceptionDeclarationReplacer : BaseEmbeddedCommentOutEwiReplacer<OraPlExceptionDeclaration>
    {
        /// <summary>
        /// The feature label passed as the first EWI argument.
        /// </summary>
        private const string PackageException = "PACKAGE EXCEPTIONS";

        [ImportingConstructor]
        public OraPlPackageExceptionDeclarationReplacer(
                [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
                [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData) : base(embeddedUnitStateHandler, renamingData)
        {
        }

        protected override IssueName IssueToApply(OraPlExceptionDeclaration node, OraToSnowContext ctx) => IssueName.NotSupported;

        /// <summary>
        /// The second argument is the package name from the implicit hierarchy.
        /// </summary>
        protected override string[] EwiArguments(OraPlExceptionDeclaration node, OraToSnowContext ctx) => [PackageException, ctx.GetImplicitHierarchyName()];

        /// <summary>
        /// Only declarations whose enclosing procedural object is a package specification match.
        /// </summary>
        protected override bool IsApplicable(OraPlExceptionDeclaration node,
                                             OraToSnowContext context) =>
            context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.PackageSpecification);
    }
}
