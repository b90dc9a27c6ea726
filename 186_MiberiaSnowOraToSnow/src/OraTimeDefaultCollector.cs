/*
 * Narrows the table-default collector to DEFAULT clauses whose column is declared as TIME or
 * TIMESTAMP, reporting them under TimeDefaultInTables.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraTimeDefaultCollector : OraTableDefaultCollector
    {
        protected override string Key
        {
            get
            {
                return "TimeDefaultInTables";
            }
        }

        protected override bool ValidateDataType(SqlDataType dataType)
        {
            // Accepts any date-time type; the narrower TIME or TIMESTAMP check is done in
            // IsApplicable.
            return dataType is SqlDateTimeType;
        }

        protected override bool IsApplicable(OraDefaultClause node, OraPreConversionAssessmentContext ctx)
        {
            // The column is taken from the first SqlColumnDefinition among the node's parents.
            SqlColumnDefinition columnDefinition = ctx.GetParents().FirstOfType<SqlColumnDefinition>(ctx);
            bool isApplicable = base.IsApplicable(node, ctx);

            return isApplicable && IsTimeType(columnDefinition.ColumnType.Value as SqlDateTimeType);
        }

        private bool IsTimeType(SqlDateTimeType dateTimeType)
        {
            // TIME and TIMESTAMP kinds pass; every other date-time kind gives false.
            var sqlType = dateTimeType.DateTime;

            return sqlType is SqlTime || sqlType is SqlTimestamp;
        }
    }
}
