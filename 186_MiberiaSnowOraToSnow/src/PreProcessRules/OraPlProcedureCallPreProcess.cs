using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlProcedureCallPreProcess : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
    {
        private readonly IOraDynamicSqlUsagesHelper OraDynamicSqlUsagesHelper;
        private readonly Utilities.Interfaces.IOraBuiltInPackageUtils OraBuiltInPackageUtils;

        [ImportingConstructor]
        public OraPlProcedureCallPreProcess(
            [Import(AllowDefault = true)] IOraDynamicSqlUsagesHelper oraDynamicSqlUsagesHelper,
            [Import(AllowDefault = true)] Utilities.Interfaces.IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            OraDynamicSqlUsagesHelper = oraDynamicSqlUsagesHelper;
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        protected override void Visit(OraPlProcedureCall node, OraPreprocessContext ctx)
        {
            // Mark the procedure as using dynamic sql if necessary
            OraDynamicSqlUsagesHelper.MarkDynamicSqlUsage(node, ctx);

            // A supported UTL_FILE get-line call plans a NO_DATA_FOUND rewrite on the enclosing
            // anonymous block, falling back to the enclosing routine body.
            if (OraUtlFileGetLineUtils.IsSupportedCall(node, OraBuiltInPackageUtils))
            {
                var routineBody = ctx.TopBlock?.Body ??
                                  ctx.GetParents().FirstOfType<OraPlProcedureDeclareSectionBody>(ctx)?.Body;

                if (routineBody != null)
                    OraExceptionInitStatementErrorPreProcess.PlanGetLineNoDataFoundRewrite(routineBody, ctx, true);
            }

            // Guard: Confirm if we are inside of a plsql block body and if it is the top block
            // assuming that the TopBlock is the innested block, to know if we are in the
            // exception or outside of it.
            if (ctx.TopBlock == null || OraDecorations.IsRoutineNestedTopBlock(ctx.TopBlock, ctx.ItemInstance))
                return;

            // The handler check comes first, so a call inside an exception handler never gets a
            // call-result declaration.
            if (IsInsideExceptionHandler(ctx))
            {
                // We must declare the variable at the beginning if the declaration is not already there
                if (!Decorations.IsAnonymousErrorResultDeclaration(ctx.TopBlock, ctx.ItemInstance))
                {
                    Decorations.SetAnonymousErrorResultDeclaration(ctx.TopBlock, ctx.ItemInstance);
                }
            }
            else if (IsValidForCallResults(ctx, node))
            {
                //We must declare the variable if not already exists... Only if is inside the body of an anonymous block
                if (!Decorations.IsAnonymousCallResultDeclaration(ctx.TopBlock, ctx.ItemInstance))
                {
                    Decorations.SetAnonymousCallResultDeclaration(ctx.TopBlock, ctx.ItemInstance);
                }
            }
        }

        /// <summary>
        /// Call results are declared for calls into a known package or to a procedure the symbol
        /// resolver knows; other calls are skipped.
        /// </summary>
        private bool IsValidForCallResults(OraPreprocessContext ctx, OraPlProcedureCall node)
        {
            var name = node.Name.GetName(NameFormat.Upper);
            return IsPackage(node, ctx) || ctx.SymbolResolver.IsProcedure(name);
        }

        private bool IsInsideExceptionHandler(OraPreprocessContext ctx) =>
            ctx.GetParents().HasOfType<SqlExceptionHandlerSection>(ctx);

        private bool IsPackage(OraPlProcedureCall node, OraPreprocessContext ctx)
        {
            var packageName = OraBuiltInPackageUtils.GetPackageName(node.GetName());
            var packageSymbol = ctx.SymbolResolver.GetSymbol<Ora.SymbolTable.IOraPackageSymbol>(packageName);
            return packageSymbol != null;
        }
    }
}
