/*
 * Raises the shared HasBuiltInPackages flag when a call made inside a procedure names a package
 * that the symbol resolver knows as a built-in package symbol. The procedure visitors read that
 * flag and reset it after each procedure's children.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraProcedureWithBuiltInPackageVisitor : BaseAssessmentVisitor<OraPlProcedureCall, OraPreConversionAssessmentContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;

        [ImportingConstructor]
        public OraProcedureWithBuiltInPackageVisitor([Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        /// <summary>
        /// The injected utility derives the package name from the call name. An empty name
        /// short-circuits before any symbol lookup; otherwise the resolved symbol must be a package
        /// symbol marked IsBuiltInElement.
        /// </summary>
        protected override bool IsApplicable(OraPlProcedureCall node, OraPreConversionAssessmentContext ctx)
        {
            var packageName = OraBuiltInPackageUtils.GetPackageName(node.GetName());
            var isBuiltIn = !string.IsNullOrEmpty(packageName)
                && ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(packageName)) is IOraPackageSymbol packageSymbol
                && packageSymbol.IsBuiltInElement;

            return ctx.IsProcedure && isBuiltIn;
        }

        protected override void VisitLogic(OraPlProcedureCall node, OraPreConversionAssessmentContext ctx)
        {
            // Only sets the flag; nothing is recorded until the enclosing procedure finishes.
            ctx.HasBuiltInPackages = true;
        }
    }
}
