using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces a T-SQL @-name expression (local variable, output parameter, or system-name
    /// reference) with the corresponding Snowflake Scripting construct when the reference
    /// resolves to a converted script variable in context.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSAtNameExprReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Both dependencies arrive through MEF injection and are never reassigned after
        /// construction.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;
        private readonly ITSqlTableTypeVariableLowering tableTypeVariableLowering;

        /// <summary>
        /// High priority lets this replacer run ahead of lower-priority delegates that also act on
        /// at-name references.
        /// </summary>
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.High; }
        }

        /// <summary>
        /// Injection constructor. Imports the procedure variable transformation provider that
        /// resolves @-name references into their converted scripting equivalents.
        /// </summary>
        /// <param name="procedureVariableTransformationProvider">Provider used to translate T-SQL at-name references into Snowflake Scripting variable references.</param>
        /// <param name="tableTypeVariableLowering">Lowering service that reports refused table-type variable references.</param>
        [ImportingConstructor]
        public TSqlToSSAtNameExprReplacer(ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider, ITSqlTableTypeVariableLowering tableTypeVariableLowering)
        {
            ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
            this.tableTypeVariableLowering = tableTypeVariableLowering;
        }

        /// <summary>
        /// Target type predicate. Accepts at-name references that resolved as converted script
        /// variables in context or that name an output variable registered for a native dynamic
        /// SQL expression (via sp_executesql's OUTPUT parameter list).
        /// </summary>
        /// <param name="node">The @-name node under inspection.</param>
        /// <param name="context">The transformation context providing converted-variable and native dynamic SQL output information.</param>
        /// <returns><c>true</c> when the name should be rewritten; <c>false</c> to leave it untouched.</returns>
        protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
        {
            // Case 1: reference to a converted variable → apply transformation (NewNode handles it)
            if (TSqlAtNameReferenceBuilder.IsConverted(node, context))
                return true;

            // Case 2: reference to an output variable of an sp_executesql dynamic SQL expression
            // that was transformed to native Snowflake EXECUTE IMMEDIATE...INTO.
            if (context.NativeDynamicSqlOutputVariables.Contains(node.GetName().TrimStart('@')))
                return true;

            // Names neither converted nor registered as native dynamic SQL outputs are left as
            // written.
            return false;
        }

        /// <summary>
        /// Builds the replacement for an applicable @-name node, carrying over the reference
        /// diagnostics and recording refusal metadata for table-type variable references.
        /// </summary>
        /// <param name="node">The original T-SQL @-name node.</param>
        /// <param name="ctx">The transformation context that supplies the converted variable and binding decision.</param>
        /// <returns>The new <see cref="SqlExpr"/> in Snowflake Scripting form.</returns>
        protected override SqlExpr NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            // Steps run in order: build the scripting reference, then copy the original node's
            // diagnostics onto it, then let the table-type lowering report a refusal against the
            // rebuilt node.
            var node2 = TSqlAtNameReferenceBuilder.Build(node, ctx, ProcedureVariableTransformationProvider);
            node2 = TSqlTableTypeReferenceReporting.CarryOverReferenceDiagnostic(node2, node, EwiProcessor, ctx);
            // The refusal is reported against the context's original node when it is an ISqlName,
            // falling back to the node passed in.
            return tableTypeVariableLowering.ReportRefusedReference(node2, ctx.OriginalNode as ISqlName ?? node, EwiProcessor, ctx);
        }
    }
}
