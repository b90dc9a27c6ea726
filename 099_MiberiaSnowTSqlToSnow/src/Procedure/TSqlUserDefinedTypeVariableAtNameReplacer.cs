/*
 * Renames T-SQL `@name` variables that are decorated as user-defined-type variable references, or
 * whose table-type lowering was refused. The refusal is checked against the original node when it
 * is a name. A copy of the node carries the provider-transformed identifier. The copy is then
 * reported through TSqlTableTypeReferenceReporting together with the original node and its display
 * name, and is returned in place of the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlUserDefinedTypeVariableAtNameReplacer : TSqlSingleReplaceAstDelegate<TSqlAtName, TSqlAtName, TSqlToSnowContext>
    {
        readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;
        readonly ITSqlTableTypeVariableLowering tableTypeVariableLowering;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public TSqlUserDefinedTypeVariableAtNameReplacer(
            ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
            ITSqlTableTypeVariableLowering tableTypeVariableLowering)
            : base()
        {
            this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
            this.tableTypeVariableLowering = tableTypeVariableLowering;
        }

        protected override bool IsApplicable(TSqlAtName node, TSqlToSnowContext context) =>
            TSqlDecorations.IsUserDefinedTypeVariableReference(node, context.ItemInstance) ||
            tableTypeVariableLowering.IsRefused(context.OriginalNode as ISqlName ?? node, context);

        protected override TSqlAtName NewNode(TSqlAtName node, TSqlToSnowContext ctx)
        {
            var originalNode = (TSqlAtName)ctx.OriginalNode;
            // The display name is taken from the original node before renaming, so reporting shows
            // the source spelling.
            var originalName = originalNode.GetName(NameFormat.ToDisplay);

            string transformedName = procedureVariableTransformationProvider.TransformAtName(node, ctx);
            // Only the identifier is replaced; the two null arguments are passed to Copy as they
            // stand.
            var target = node.Copy(
                Sql.Ident(transformedName), null, null, ctx);

            TSqlTableTypeReferenceReporting.ReportUserDefinedTypeVariable(
                target, originalNode, originalName, EwiProcessor, ctx, default);

            return target;
        }
    }
}
