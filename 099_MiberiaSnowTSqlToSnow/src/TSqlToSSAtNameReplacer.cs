using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Renames an imported T-SQL stored procedure variable reference (<c>@name</c>) to its
    /// Snowflake Scripting counterpart inside a script context.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSAtNameReplacer : TSqlSingleReplaceAstDelegate<TSqlAtName, TSqlAtName, TSqlToSnowContext>
    {
        /// <summary>
        /// Injected once through the importing constructor and used for every rewrite.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

        /// <summary>
        /// Low priority leaves at-names to higher-priority delegates first.
        /// </summary>
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.Low; }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="procedureVariableTransformationProvider">Provider that maps a T-SQL at-name to its Snowflake scripting transformation.</param>
        [ImportingConstructor]
        public TSqlToSSAtNameReplacer(ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        {
            ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
        }

        /// <summary>
        /// Target type predicate. Applies only when migrating to Snowflake Scripting, when the
        /// context corresponds to a script node, and when not inside a SQL function
        /// parameter list.
        /// </summary>
        /// <param name="node">The at-name node under inspection.</param>
        /// <param name="context">The transformation context providing the current script/migration state.</param>
        /// <returns><c>true</c> when the at-name should be rewritten; <c>false</c> to leave it untouched.</returns>
        protected override bool IsApplicable(TSqlAtName node, TSqlToSnowContext context)
        {
            // Parameters of SQL functions keep their original names, so the rename is skipped
            // there.
            return context != null
                && context.ShouldMigrateToSnowScript
                && !context.IsInsideParameterForSqlFunction
                && context.IsInsideScriptNode();
        }

        /// <summary>
        /// Builds the replacement at-name by looking up its Snowflake scripting transformation
        /// and preserving the qualifier suffix when present.
        /// </summary>
        /// <param name="node">The original T-SQL at-name node.</param>
        /// <param name="ctx">The transformation context providing the transformation provider and binding state.</param>
        /// <returns>The new at-name carrying the translated identifier and any right-hand qualifier and table-variable marker.</returns>
        protected override TSqlAtName NewNode(TSqlAtName node, TSqlToSnowContext ctx)
        {
            return GetTransformedName(node, ctx);
        }

        private TSqlAtName GetTransformedName(TSqlAtName node, TSqlToSnowContext ctx)
        {
            // The provider decides the new left-hand identifier; only the qualifier and
            // table-variable marker are copied from the original node.
            var leftName = ProcedureVariableTransformationProvider.TransformAtName(node, ctx);
            var result = TSql.AtName(leftName);

            // A qualified name such as @t.col keeps its right-hand part as a simple name after the
            // renamed left part.
            if (node.RightName.HasValue)
            {
                result = TSql.AtName(leftName, true, Sql.SimpleName(node.RightName.Value.GetName()));
            }

            // The table-variable marker lives on the item instance, so the new node must be marked
            // again or later passes would stop treating it as a table variable.
            if (TSqlDecorations.IsTableVariableReference(node, ctx.ItemInstance))
            {
                TSqlDecorations.MarkAsTableVariableReference(result, ctx.ItemInstance);
            }

            return result;
        }
    }
}
