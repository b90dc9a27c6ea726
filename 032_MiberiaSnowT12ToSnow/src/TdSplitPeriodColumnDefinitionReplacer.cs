/*
 * Splits a Teradata PERIOD column into a start column and an end column when the context asks for
 * periods to be split. The start and end names come from the split-period helper. BeforeChildren
 * stores the period's original timestamp state in the per-node ColumnDefinitionContext, and
 * NewNodes derives both column types from it. The column options are divided so that a DEFAULT
 * PERIOD(a, b) gives DEFAULT a to the start column and DEFAULT b to the end column. AS clauses are
 * dropped and reported as issue decorations on the end column.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSplitPeriodColumnDefinitionReplacer : TdMultiReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, T12ToSnowReplacerContext, ColumnDefinitionContext>
    {
        /// <summary>
        /// Supplies the start and end column names. It is imported with AllowDefault, so it may be
        /// null if no export is available.
        /// </summary>
        internal readonly ISplitPeriodDataTypeFieldHelper SplitPeriodFieldHelper;

		public override PriorityLevel SCPriority => PriorityLevel.HIGH;

        [ImportingConstructor]
        public TdSplitPeriodColumnDefinitionReplacer(
            [Import(AllowDefault = true)] ISplitPeriodDataTypeFieldHelper splitPeriodFieldHelper
        ) { this.SplitPeriodFieldHelper = splitPeriodFieldHelper; }

        protected override void BeforeChildren(SqlColumnDefinition node, T12ToSnowReplacerContext ctx, ref ColumnDefinitionContext localCtx)
        {
            // Captures the original timestamp subtype in localCtx before children are visited.
            // NewNodes reads it both to pick the new type and to register the invalid data type.
            TdColumnDefinitionReplacementUtils.SavePeriodTimestampInitialState((TdPeriodType)node.ColumnType, ref localCtx);
        }

        protected override bool IsApplicable(SqlColumnDefinition node, T12ToSnowReplacerContext context, out ColumnDefinitionContext localCtx)
        {
            // localCtx starts from its default value. BeforeChildren fills it later.
            localCtx = default;

			// All four conditions must hold: the period datatype is not being kept, splitting is
			// requested, the column is a named PERIOD column, and it is not inside an XML regular
			// column definition.
			return !context.UsePeriodDatatype
                && context.PeriodDataTypeShouldBeSplitted
                && IsPediodColumnType(node) 
                && HasAllowedParents(context);
        }

        protected override SqlColumnDefinition[] NewNodes(SqlColumnDefinition node, T12ToSnowReplacerContext ctx, ref ColumnDefinitionContext localCtx)
        {
            var (fieldName, periodEndFieldName) = SplitPeriodFieldHelper.SplitPeriodDataFieldName(node.ColumnName);
            // Returns options for the start column, options for the end column, and the names of
            // AS clauses that were left out of both.
            var (fieldStartOption, fieldEndOption, unsupportedOptions) = SplitColumnDefinitionOption(node.ColumnOptions);

            SqlDateTimeType datetimeType = ((TdPeriodType)node.ColumnType.Value).DateTime;
            var sqlType = TdColumnDefinitionReplacementUtils.ChangeTimestampDataType(localCtx, datetimeType);
            // The original subtype and the chosen type are registered only when table conversion
            // resources exist; the ?. skips the call otherwise.
            ctx.CurrentTableConversionResources?.RegisterInvalidDataType(localCtx.OriginalPeriodSubtype, sqlType.Value);

            var fieldStart = Sql.ColumnDefinition(fieldName, sqlType, fieldStartOption);

            // The end column's type is built from the start column's type through
            // CreateNewDateTimeType instead of reusing the same sqlType value.
            sqlType = TdColumnDefinitionReplacementUtils.CreateNewDateTimeType(sqlType);
            var fieldEnd = Sql.ColumnDefinition(periodEndFieldName, sqlType, fieldEndOption);

			// Only the end column carries issue decorations. It gets one decoration for each
			// dropped AS clause, plus the time-dimension AS clause issue.
			CheckForBuildInTimeDimensionsOptionNotSupportedEwi(fieldEnd, unsupportedOptions, ctx);
			EwiProcessor.AddEwiDecoration(fieldEnd, ctx, IssueName.TimeDimensionColumnAsAsClauseNotSupported);

			return new[] { 
                fieldStart,
                fieldEnd
            };
        }

        /// <summary>
        /// Wraps a single expression as a DEFAULT column constraint with no constraint name. This
        /// turns one argument of PERIOD(a, b) into a standalone DEFAULT for a split column.
        /// </summary>
        private static SqlDefaultColumnConstraint EmitSqlColumnDefinitionOption(SqlExpr literal)
        {
			var defaultOption = Sql.DefaultOptionExpression(literal);
            var defaultClause = Sql.DefaultClause(defaultOption, default);

            return Sql.DefaultColumnConstraint(null, defaultClause);
        }

        private static bool HasAllowedParents(T12ToSnowReplacerContext context)
        {
            // Column definitions nested in a TdXmlRegularColumnDefinition are never split.
            return context.Parent is not TdXmlRegularColumnDefinition;
        }

        private static bool IsPediodColumnType(SqlColumnDefinition node)
        {
            // A column without a name is rejected because SplitPeriodDataFieldName needs a name to
            // derive the two new ones.
            return node.ColumnName != null && node.ColumnType.Value is TdPeriodType;
		}

        private void CheckForBuildInTimeDimensionsOptionNotSupportedEwi(
            SqlColumnDefinition columnDefinition, 
            List<string> unsupportedOptions, 
			T12ToSnowReplacerContext ctx
        )
        {
			foreach (var option in unsupportedOptions)
            {
				EwiProcessor.AddEwiDecoration(columnDefinition, ctx, IssueName.AnsiColumnDefinitionOptionNotSupported, default, option);
            }
		}

        private (List<ISqlColumnDefinitionOption>, List<ISqlColumnDefinitionOption>, List<string>) SplitColumnDefinitionOption(Sequence<ISqlColumnDefinitionOption> columnOptions)
        {
            var fieldStartOption = new List<ISqlColumnDefinitionOption>();
            var fieldEndOption = new List<ISqlColumnDefinitionOption>();
            var unsupportedOptions = new List<string>();

            foreach (var item in columnOptions)
            {
                // Each option is copied to both columns unless it is an AS clause. An AS clause
                // only adds its name to unsupportedOptions.
                var isNotUnsupportedOption = true;
                var (itemStartValue, itemEndValue) = (item, item);
				if (item is SqlAsClause asClause)
                {
                    isNotUnsupportedOption = false;
                    unsupportedOptions.Add(asClause.Name.GetName(NameFormat.Default));
                } else if (item is TdDefaultClauseAttribute defaultAttr)
                {
                    (itemStartValue, itemEndValue) = SplitDefaultColumnSpecification(defaultAttr);
				}

				if (isNotUnsupportedOption)
                {
					fieldStartOption.Add(itemStartValue);
                    fieldEndOption.Add(itemEndValue);
				}
			}

            return (fieldStartOption, fieldEndOption, unsupportedOptions);
		}

        private static (ISqlColumnDefinitionOption, ISqlColumnDefinitionOption) SplitDefaultColumnSpecification(TdDefaultClauseAttribute columnDefault)
        {
            // The split happens only for DEFAULT PERIOD(start, end) written as a function with
            // exactly two arguments. For example, PERIOD(x, y) gives start DEFAULT x and end
            // DEFAULT y.
            if (columnDefault.DefaultClause.DefaultOption.Value is TdDefaultOptionPeriod periodOption 
                && periodOption.PeriodExpr is SqlFunctionExpr functionExpression
                && functionExpression.ArgumentList.Arguments.Count == 2
            )
            {
                var fieldStartValue = functionExpression.ArgumentList.Arguments.First;
                var fieldEndValue = functionExpression.ArgumentList.Arguments.Last;

				return (
                    EmitSqlColumnDefinitionOption(fieldStartValue), 
                    EmitSqlColumnDefinitionOption(fieldEndValue));
			}

			// Any other default shape is kept whole and the same attribute object is given to both
			// columns.
			return (columnDefault, columnDefault);
		}
	}
}
