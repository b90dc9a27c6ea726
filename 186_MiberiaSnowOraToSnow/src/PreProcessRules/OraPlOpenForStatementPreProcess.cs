/*
 * Handles each OPEN cursor-variable FOR statement during preprocessing. It first marks the
 * enclosing routine as using dynamic SQL. It then looks up the opened cursor variable's
 * declaration in the top-level declaration list of the current procedural body. The first OPEN FOR
 * on a declaration marks it as used and, when targeting SnowScript inside a routine
 * declare-section body, asks OraReusedRefCursorPlanner to plan a reuse. A later OPEN FOR on the
 * same declaration is flagged for renaming unless a reuse was planned for that statement. The used
 * marks live on ctx.ItemInstance, so the outcome depends on the order in which OPEN FOR statements
 * are visited.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlOpenForStatementPreProcess : BaseSearchAstDelegate<OraPlOpenForStatement, OraPreprocessContext>
    {
        private readonly IOraOpenForStatementUtils OraOpenForStatementUtils;
        private readonly IOraDynamicSqlUsagesHelper OraDynamicSqlUsagesHelper;

        /// <summary>
        /// Both dependencies are resolved by MEF; with AllowDefault the constructor still runs when
        /// no export exists, and the field is then null.
        /// </summary>
        [ImportingConstructor]
        public OraPlOpenForStatementPreProcess(
            [Import(AllowDefault = true)] IOraOpenForStatementUtils oraOpenForStatementUtils,
            [Import(AllowDefault = true)] IOraDynamicSqlUsagesHelper oraDynamicSqlUsagesHelper)
        {
            OraOpenForStatementUtils = oraOpenForStatementUtils;
            OraDynamicSqlUsagesHelper = oraDynamicSqlUsagesHelper;
        }

        protected override void Visit(OraPlOpenForStatement node, OraPreprocessContext ctx)
        {
            // Mark the procedure as using dynamic sql
            OraDynamicSqlUsagesHelper.MarkDynamicSqlUsage(node, ctx);

            // This is null when the current body is not a routine declare-section body or has no
            // declaration list. In that case only the dynamic SQL mark is recorded.
            var declareSection = GetDeclarationItemList(ctx.CurrentProceduralSourceBodyNode);
            if (declareSection == null)
                return;

            var name = OraOpenForStatementUtils.GetCursorVariableName(node);
            // Only direct children of the list are searched, so a variable declared anywhere other
            // than this section's top-level list is not found.
            var decl = declareSection.Children(false)
                .FirstOrDefault(child => DeclarationItemHasCursorVariableName(child, name));

            // With no matching declaration, no cursor decoration is set for this statement.
            if (decl == null) return;

            // This branch is a second or later OPEN FOR on the same declaration, because the first
            // one already marked it as used below.
            if (OraDecorations.HasCursorVariableBeenUsed(decl, ctx.ItemInstance))
            {
                // A reuse planned for this very statement keeps the original name; otherwise the
                // statement is decorated so that its declaration is renamed.
                if (!OraDecorations.IsReusedRefCursorOpenPlanned(node, ctx.ItemInstance))
                    OraDecorations.SetShouldCursorDeclarationBeRenamed(node, ctx.ItemInstance);
            }
            else
            {
                // The first OPEN FOR claims the declaration, so every later OPEN FOR on it takes
                // the branch above.
                OraDecorations.MarkCursorVariableAsUsed(decl, ctx.ItemInstance);

                if (ctx.ShouldMigrateToSnowScript &&
                    ctx.CurrentProceduralSourceBodyNode is OraPlProcedureDeclareSectionBody routineBody)
                {
                    // Planning is attempted only on the first open and is given the routine body,
                    // its enclosing routine (which may be null) and the cursor name. Whether the
                    // plan succeeds is not checked here.
                    OraReusedRefCursorPlanner.TryPlan(
                        routineBody,
                        GetRoutine(routineBody, ctx),
                        name,
                        ctx.ItemInstance);
                }
            }
        }

        /// <summary>
        /// Prefers the nearest OraPlRoutineBody ancestor. When that ancestor wraps a different
        /// source body, it scans the parents for the routine whose SourceBody is this exact body,
        /// passing routineBody as state to the predicate. It returns null when there is no routine
        /// body ancestor.
        /// </summary>
        private static ICompound GetRoutine(OraPlProcedureDeclareSectionBody routineBody, OraPreprocessContext ctx)
        {
            var routineBodyWrapper = ctx.GetParents().FirstOfType<OraPlRoutineBody>(ctx);
            if (routineBodyWrapper == null || routineBodyWrapper.SourceBody == routineBody)
                return routineBodyWrapper;

            return ctx.GetParents().FirstOrDefault(
                routineBody,
                (OraPlProcedureDeclareSectionBody body, Compound parent) =>
                    parent is OraPlRoutineBody routine && routine.SourceBody == body);
        }

        /// <summary>
        /// Walks from the body to its declare section, then the SqlDeclareStatement, then the
        /// SqlDeclarationItemList. It returns null at the first step whose node has a different
        /// shape or is absent.
        /// </summary>
        private static SqlDeclarationItemList GetDeclarationItemList(ICompound procedureBodyNode)
        {
            // Now we navigate through the tree in search of the declaration item
            if (procedureBodyNode is OraPlProcedureDeclareSectionBody procedureDeclarationNode)
                if (procedureDeclarationNode.DeclareSection is { HasValue: true } resultADeclare)
                    if (resultADeclare.Value is SqlDeclareStatement sqlDeclareStatement)
                        if (sqlDeclareStatement.Value.Value is SqlDeclarationItemList declarationListItem)
                            return declarationListItem;
            return null;
        }

        /// <summary>
        /// Returns whether the node is a cursor declaration with same name as the given
        /// openForCursorVariableName
        /// </summary>
        /// <param name="child"></param>
        /// <param name="openForCursorVariableName"></param>
        /// <returns></returns>
        private static bool DeclarationItemHasCursorVariableName(ICompound child, string openForCursorVariableName)
        {
            // Only a semicolon-terminated item holding an OraPlVariableDeclaration can match. Only
            // its first declared name is compared, uppercased and case-insensitively, so OPEN c
            // FOR matches a declaration of C.
            if (child is SqlDeclarationItemWithSemiColon decl)
                if (decl.Item is OraPlVariableDeclaration oraPlVariableDeclaration)
                    return string.Equals(openForCursorVariableName,
                        oraPlVariableDeclaration.VariablesNames.Names.First.GetName(NameFormat.Upper),
                        System.StringComparison.OrdinalIgnoreCase);
            return false;
        }
    }
}
