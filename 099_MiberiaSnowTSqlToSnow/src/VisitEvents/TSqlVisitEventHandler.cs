/*
 * Extends the shared visit handler with T-SQL state kept on the TSqlToSnowContext as the tree is
 * walked. On entering a CREATE PROCEDURE it records the procedure's name and starts name
 * collection. Collection stops at the first routine body, parameter list or routine characteristic
 * node, and while it is on, each dotted name that ends visiting is stored. The handler also tracks
 * whether the current ALTER TABLE carries a check constraint. All T-SQL steps run before the base
 * handler's.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.VisitEvents;
using Miberia.Snow.TSqlToSnow.VisitEvents.AlterTable;
using Miberia.Transact.Sql.Ast;
using System;

namespace Miberia.Snow.TSqlToSnow.VisitEvents
{
    public class TSqlVisitEventHandler : SqlVisitEventHandler
    {
        public override void StartVisitEvent(IAst node, Common.ToSnowContext context)
        {
            // The direct cast throws InvalidCastException for any context that is not a
            // TSqlToSnowContext.
            var toSnowContext = (TSqlToSnowContext) context;
            // Collection is switched on before the limits are checked, so a node that ends
            // collection overrides any earlier start.
            SetCollectingNamesInCreateProcedures(node, toSnowContext);
            SetLimitNodesInCollectingNamesInProcedures(node, toSnowContext);
            SetStartIsUnsupportedAlterTable(node, toSnowContext);
            SetCurrentTopLevelCodeUnitName(node, toSnowContext);

            base.StartVisitEvent(node, context);
        }

        public override void EndVisitEvent(IAst node, Common.ToSnowContext context)
        {
            var toSnowContext = (TSqlToSnowContext) context;
            // Names are taken at the end visit, so a dotted name that ends after collection has
            // stopped is ignored. While collection is on, each dotted name overwrites the previous
            // one, leaving the last.
            SetCreateProcedureName(node, toSnowContext);

            base.EndVisitEvent(node, context);
        }

        /// <summary>
        /// Sets a flag in context to stop collecting the create procedure name in different node kinds
        /// </summary>
        void SetLimitNodesInCollectingNamesInProcedures(IAst node, TSqlToSnowContext context)
        {
            if (context.ShouldCollectProcedureName)
            {
                // ISqlRoutineCharacteristic is matched as an interface, so any node implementing
                // it ends collection.
                if (node is SqlRoutineBody || node is SqlParameterList || node is ISqlRoutineCharacteristic)
                {
                    context.ShouldCollectProcedureName = false;
                }
            }
        }

        /// <summary>
        /// Sets a flag in context to start getting the procedure name
        /// </summary>
        void SetCollectingNamesInCreateProcedures(IAst node, TSqlToSnowContext context)
        {
            if (node is SqlCreateProcedure)
            {
                context.ShouldCollectProcedureName = true;
            }
        }

        /// <summary>
        /// Stores the procedure name in the context as we already have the TSqlName stored in the visitor
        /// </summary>
        void SetCreateProcedureName(IAst node, TSqlToSnowContext context)
        {
            if (context.ShouldCollectProcedureName && node is SqlDotName dotName)
            {
                context.SqlCreateProcedureName = dotName;
            }
        }

        void SetCurrentTopLevelCodeUnitName(IAst node, TSqlToSnowContext context)
        {
            if (node is not SqlCreateProcedure createProcedure)
            {
                return;
            }

            // This runs on every CREATE PROCEDURE entered, so a later procedure replaces the
            // earlier name.
            context.CurrentProcedureName = createProcedure.GetName();
        }

        [Obsolete("This behavior must be removed with the refactor proposed in SCT-10405")]
        void SetStartIsUnsupportedAlterTable(IAst node, TSqlToSnowContext context)
        {
            // Only action, column-constraint and table-constraint nodes are examined. An ADD table
            // element is skipped and leaves both flags unchanged.
            bool ShouldLookForConstraints = node is SqlAlterTableAction or
                                            SqlColumnConstraint or
                                            SqlTableConstraint;
            bool IsAlterTableAdd = node is SqlAddTableElement;
            if (!context.ShouldLookForUnsupportedAlterTableConstraints ||
                !ShouldLookForConstraints ||
                IsAlterTableAdd)
            {
                return;
            }
            // A check constraint marks the ALTER TABLE unsupported, and the search goes on. The
            // first other constraint or action found ends the search and clears the mark, so later
            // nodes cannot change it until ShouldLookForUnsupportedAlterTableConstraints is set
            // again.
            if (TSqlUnsupportedAlterTableEvents.IsUnsupportedAlterTableConstraint(node))
            {
                context.IsUnsupportedAlterTable = true;
                return;
            }
            context.ShouldLookForUnsupportedAlterTableConstraints = false;
            context.IsUnsupportedAlterTable = false;
            return;
        }
    }
}
