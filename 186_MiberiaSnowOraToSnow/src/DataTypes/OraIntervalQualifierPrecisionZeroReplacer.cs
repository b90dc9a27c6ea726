/*
 * Removes a zero leading-field precision from interval qualifiers, but only when the migration
 * data service enables the interval data type. For example, DAY(0) TO SECOND becomes DAY TO
 * SECOND.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraIntervalQualifierPrecisionZeroReplacer : SingleReplaceAstDelegate<SqlIntervalQualifier, SqlIntervalQualifier, OraToSnowContext>
    {
        private readonly IMigrationDataService MigrationDataService;

        [ImportingConstructor]
        public OraIntervalQualifierPrecisionZeroReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            this.MigrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(SqlIntervalQualifier node, OraToSnowContext context)
        {
            if (this.MigrationDataService.UseIntervalDatatype)
            {
                // The rewrite applies only when the start field has a precision whose text parses
                // as a whole int equal to 0. A non-integer precision text, or any other value,
                // leaves the qualifier untouched.
                if (node.Start.IntervalPrecision.HasValue && int.TryParse(node.Start.IntervalPrecision.Value.Precision.Value.GetPrecisionValue(), out var precisionValue))
                {
                    return precisionValue == 0;
                }
            }

            return false;
        }

        protected override SqlIntervalQualifier NewNode(SqlIntervalQualifier node, OraToSnowContext ctx)
        {
            // Rebuilding from the start keyword alone drops its precision. The end field,
            // including any precision of its own, is carried over unchanged.
            var keyword = Sql.SingleDateTimeField(node.Start.Keyword.Value);

            if (node.End.HasValue)
            {
                return Sql.IntervalQualifier(keyword, true, node.End.Value);
            }

            return Sql.IntervalQualifier(keyword);
        }
    }
}
