/*
 * Derives the two column names a period field is split into, appending "_begin" and "_end" to its
 * simple name, so valid_period yields (valid_period_begin, valid_period_end) in that order.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ISplitPeriodDataTypeFieldHelper))]
    public class SplitPeriodDataTypeFieldHelper : ISplitPeriodDataTypeFieldHelper
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        public (SqlName, SqlName) SplitPeriodDataFieldName(SqlName name)
        {
            string originalColumnName = name.GetName(NameFormat.Simple);
            const string endSulfix = "_end";
            const string beginSulfix = "_begin";
            return (Sql.SimpleName(originalColumnName + beginSulfix), Sql.SimpleName(originalColumnName + endSulfix));
        }
    }
}
