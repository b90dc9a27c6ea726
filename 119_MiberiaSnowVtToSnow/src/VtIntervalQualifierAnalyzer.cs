/*
 * Vertica qualifier analyzer whose only change from the base is the default qualifier pair;
 * VtIntervalLiteralProcessor and VtToSnowContext each create one.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow
{
    public class VtIntervalQualifierAnalyzer : SqlIntervalQualifierAnalyzer
    {
        /// <summary>
        /// DAY TO SECOND
        /// </summary>
        protected override (IntervalField, IntervalField) DefaultQualifier { get; } = (IntervalField.Day, IntervalField.Second);
    }
}
