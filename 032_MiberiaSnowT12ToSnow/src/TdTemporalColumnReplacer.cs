/*
 * Rewrites a Teradata temporal column into a plain column definition, unless the context requests
 * that periods be split. The period type either stays or becomes a sized VARCHAR, and NOT NULL is
 * carried over. EWIs are then attached to the resulting column definition.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SnowFlakeAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTemporalColumnReplacer : TdSingleReplaceAstDelegate<TdTemporalColumn, SqlColumnDefinition, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdTemporalColumn node, T12ToSnowReplacerContext context)
            => !context.PeriodDataTypeShouldBeSplitted && base.IsApplicable(node, context);

        protected override SqlColumnDefinition NewNode(TdTemporalColumn node, T12ToSnowReplacerContext ctx)
        {
            // The variable holds the original period type when UsePeriodDatatype is set, despite
            // its name.
            SqlDataType varcharType = ctx.UsePeriodDatatype
                ? node.PeriodType
                : ReplaceType(node.PeriodType, ctx);

            var options = new List<ISqlColumnDefinitionOption>();
            // NOT NULL is added whenever NotNull has a value, whatever that value is.
            if (node.NotNull.HasValue)
            {
                var nullConstraint = Sql.NullColumnConstraint(null, Sql.NotKeyword());
                options.Add(nullConstraint);
            }

            var result = Sql.ColumnDefinition(node.ColumnIdent, varcharType, options);

            // This warning is added on every replacement, and it names the column's time keyword.
            ProcessBuildInTimeDimensionsOptionNotSupportedEwi(node, ctx, ref result);

            // The varchar warning is added only when the period was actually turned into VARCHAR.
            if (!ctx.UsePeriodDatatype)
                this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.WarningPeriodsHandledAsVarchar);

            return result;
        }

        private void ProcessBuildInTimeDimensionsOptionNotSupportedEwi(TdTemporalColumn node, T12ToSnowReplacerContext ctx, ref SqlColumnDefinition result)
        {
            var messageParameters = new[] { node.Time.Keyword.Text };
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.WarningTeradataBuildInTimeDimensionsOptionNotSupported, args: messageParameters);
        }

        private static SqlSimpleDataType ReplaceType(TdPeriodType periodType, T12ToSnowReplacerContext ctx)
        {
            // Uses the same length calculation as TdPeriodTypeReplacer, so columns and other
            // period types size alike.
            var vLen = TdToSnowTransformationUtilities.CalculateVarcharSize(periodType, (ctx as ReplaceState)?.OriginalNode as TdPeriodType);
            var size = Sql.DataTypeSize(Sql.LiteralPrecision(vLen));
            var vcharT = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), size);
            return vcharT;
        }
    }
}
