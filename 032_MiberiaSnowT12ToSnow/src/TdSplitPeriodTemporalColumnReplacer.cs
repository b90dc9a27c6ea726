/*
 * Converts a Teradata temporal column (TdTemporalColumn) into two SQL column definitions, one for
 * the period start and one for the period end, when period splitting is on. BeforeChildren records
 * the period's original timestamp state in localCtx, and NewNodes derives both column types from
 * it. The end column carries the issue decorations for the temporal keyword.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSplitPeriodTemporalColumnReplacer : TdMultiReplaceAstDelegate<
		TdTemporalColumn,
		SqlColumnDefinition,
		T12ToSnowReplacerContext,
        ColumnDefinitionContext
    >
    {
        internal readonly ISplitPeriodDataTypeFieldHelper SplitPeriodFieldHelper;
        [ImportingConstructor]
        public TdSplitPeriodTemporalColumnReplacer(
            [Import(AllowDefault = true)] ISplitPeriodDataTypeFieldHelper splitPeriodFieldHelper
        ) { this.SplitPeriodFieldHelper = splitPeriodFieldHelper; }

        protected override void BeforeChildren(TdTemporalColumn node, T12ToSnowReplacerContext ctx, ref ColumnDefinitionContext localCtx)
        {
            // The timestamp state is taken from the temporal column's PeriodType and saved before
            // the base step and child visits.
            TdColumnDefinitionReplacementUtils.SavePeriodTimestampInitialState(node.PeriodType, ref localCtx);
			base.BeforeChildren(node, ctx, ref localCtx);
        }

		protected override bool IsApplicable(TdTemporalColumn node, T12ToSnowReplacerContext context, out ColumnDefinitionContext localCtx)
        {
            localCtx = default;
            // No property of the node is checked; only the context flags decide whether this
            // replacer applies.
            return !context.UsePeriodDatatype && context.PeriodDataTypeShouldBeSplitted;
        }

        protected override SqlColumnDefinition[] NewNodes(TdTemporalColumn node, T12ToSnowReplacerContext ctx, ref ColumnDefinitionContext localCtx)
		{
            // The start column's type comes from the saved localCtx state and the period's
            // DateTime type.
            var dataType = TdColumnDefinitionReplacementUtils.ChangeTimestampDataType(localCtx, node.PeriodType.DateTime);
            
            var (fieldStartName, fieldEndName) = SplitPeriodFieldHelper.SplitPeriodDataFieldName(node.ColumnIdent);
            // Both columns receive the same options list. It holds at most one NOT NULL
            // constraint.
            var columnDefinitionOptions = GetSqlColumnDefinitionOptionSequence(node);
			

			var fieldStart = Sql.ColumnDefinition(fieldStartName, dataType, columnDefinitionOptions);
            // The end column's type is built from the start column's type through
            // CreateNewDateTimeType instead of reusing the same instance.
            dataType = TdColumnDefinitionReplacementUtils.CreateNewDateTimeType(dataType);
			var fieldEnd = Sql.ColumnDefinition(fieldEndName, dataType, columnDefinitionOptions);

			// The temporal keyword text is passed as the issue argument, so the unsupported-option
			// issue names the dropped time dimension.
			EwiProcessor.AddEwiDecoration(fieldEnd, ctx, IssueName.AnsiColumnDefinitionOptionNotSupported, args: node.Time.Keyword.Text);
			EwiProcessor.AddEwiDecoration(fieldEnd, ctx, IssueName.TimeDimensionColumnAsAsClauseNotSupported);

			return new[] { 
                fieldStart,
                fieldEnd
            };
        }

        private static List<ISqlColumnDefinitionOption> GetSqlColumnDefinitionOptionSequence(TdTemporalColumn node)
        {
            var seq = new List<ISqlColumnDefinitionOption>();

			if (node.NotNull.HasValue)
            {
                // A NOT NULL constraint is emitted only when the source column had NOT NULL. The
                // list is empty otherwise.
                var columnNullConst = SqlEmit.Instance.NullColumnConstraint(null, SqlEmit.Instance.NotKeyword(), default);
                seq.Add(columnNullConst);
			}

			return seq;
        }
	}
}
