/*
 * Prepares and finishes cursor bookkeeping for each routine body with a declare section. On entry
 * it resets the per-body cursor usage and fetch-profile maps and pushes this scope's set of
 * ambiguous record variable names, which ExitNode pops. After the children are visited, each
 * declared non-error cursor found in the usage map gets its usage decoration. A cursor whose fetch
 * profile has another shape target also gets fetch field names and flags. The body's top-level
 * OPEN and CLOSE statements receive the same usage decoration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlProcedureDeclareSectionBodyPreProcess : BaseSearchAstDelegate<OraPlProcedureDeclareSectionBody, OraPreprocessContext>
    {
        // The lower the number, the highest the priority
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override void EnterNodeLogic(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
        {
            // Fresh maps are created per body, so tallies from a previous routine do not carry
            // over. The case-insensitive comparer treats C and c as one cursor.
            ctx.CursorsUsage = new(StringComparer.OrdinalIgnoreCase);
            ctx.CursorFetchRecordProfiles = new(StringComparer.OrdinalIgnoreCase);

            // An empty set is pushed even outside functions, so every pop in ExitNode has a
            // matching push.
            var ambiguousRecordVariableNames = new HashSet<string>(System.StringComparer.Ordinal);

            if (ctx.IsInsideFunction) // Here we assert that we are in a function
            {
                SqlDeclarationItemList declarationList = null;
                if (node.DeclareSection is { HasValue: true } sqlDeclarationSection)
                    if (sqlDeclarationSection.Value is SqlDeclareStatement sqlDeclareStatement)
                        declarationList = sqlDeclareStatement.Value.Value as SqlDeclarationItemList;

                // Without a declaration list, the set stays empty.
                if (declarationList != null)
                    ambiguousRecordVariableNames = OraFunctionScalarRecordTypeClassifier.Classify(declarationList, ctx);
            }
            ctx.ActiveAmbiguousRecordVariableNames.Push(ambiguousRecordVariableNames);
            base.EnterNodeLogic(node, ctx);
        }

        protected override void ExitNode(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
        {
            // The pop is guarded, so an empty stack is left unchanged instead of throwing.
            if (ctx.ActiveAmbiguousRecordVariableNames.Count > 0)
            {
                ctx.ActiveAmbiguousRecordVariableNames.Pop();
            }
        }

        //
        // We are looking for unused cursors in the procedure declare section body
        //
        protected override void AfterChildren(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
        {
            // To do this we must check in the node's declare section
            if (!node.DeclareSection.HasValue ||
                node.DeclareSection.Value is not SqlDeclareStatement sqlDeclaration || !sqlDeclaration.Value.HasValue ||
                sqlDeclaration.Value.Value is not SqlDeclarationItemList sqlDeclarationList)
            {
                // Without a declaration list there are no declared cursors, and the top-level
                // OPEN/CLOSE check below is skipped as well.
                return;
            }

            foreach (var child in sqlDeclarationList.List)
            {
                if (child.Item is OraPlCursorDefinition cursorDef && !cursorDef.IsError)
                {
                    var cursorName = cursorDef.CursorNameParameters.CursorName.GetName(NameFormat.Upper);
                    // A cursor with no usage entry gets no columns-to-object-construct decoration.
                    if (ctx.CursorsUsage.TryGetValue(cursorName, out var usage))
                    {
                        OraDecorations.SetDecorationCursorColumnsToObjectConstruct(cursorDef, ctx.ItemInstance, usage);
                    }

                    if (ctx.CursorFetchRecordProfiles.TryGetValue(cursorName, out var fetchRecordProfile) &&
                        fetchRecordProfile.HasOtherShapeTarget)
                    {
                        OraDecorations.SetCursorFetchRecordFieldNames(cursorDef, ctx.ItemInstance, fetchRecordProfile.GetFieldNames());
                        OraDecorations.SetCursorFetchRecordFlags(
                            cursorDef,
                            ctx.ItemInstance,
                            fetchRecordProfile.GetFlags((usage & CursorUsages.Loop) != 0));
                    }
                }
            }

            // Now we are going to check for the default cursors
            var body = node.Body;
            // Only the body's direct statements are scanned; statements inside nested blocks are
            // not visited here.
            ValidateOpenCursor(body.Stats, ctx);
        }

        private void ValidateOpenCursor(IEnumerable<ISqlStatement> statements, OraPreprocessContext ctx)
        {
            // Filter only OraStat
            var oraStats = statements.OfType<OraStat>();

            foreach (var oraStat in oraStats)
            {
                string cursorName;

                // Only OPEN and CLOSE statements wrapped in OraStat are decorated; any other
                // statement falls through the switch.
                switch (oraStat.Stat)
                {
                    case OraPlOpenStatement:
                    case SqlCloseStatement:
                        cursorName = GetCursorName(oraStat.Stat);

                        if (ctx.CursorsUsage.TryGetValue(cursorName, out var usage))
                        {
                            OraDecorations.SetDecorationCursorColumnsToObjectConstruct(oraStat.Stat, ctx.ItemInstance, usage);
                        }
                        break;
                }
            }
        }

        private string GetCursorName(ISqlStatement query)
        {
            // Names are uppercased; a CLOSE whose value is not a SqlCloseStatementName, or any
            // other statement, yields an empty name.
            return query switch
            {
                OraPlOpenStatement openStatement => openStatement.CursorName.GetName(NameFormat.Upper),
                SqlCloseStatement closeStatement => (closeStatement.Value as SqlCloseStatementName)?.Name.GetName(NameFormat.Upper) ?? string.Empty,
                _ => string.Empty
            };
        }
    }
}
