/*
 * Rewrites a simple name that matches one of the context's column symbols into its upper-cased
 * form, and appends a '::' cast when the column has a date type. Both the applicability check and
 * the rewrite strip surrounding double quotes first, so the column lookup uses the bare name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSColumnDateReplacer : OraSingleReplaceAstDelegate<SqlSimpleName, SqlSimpleName, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;


        protected override bool IsApplicable(SqlSimpleName node, OraToSnowContext ctx)
        {
            string atomText = node.Name.Text.Trim('"');
            // ColumnSymbols is checked for null first so that IsColumn never enumerates a null
            // collection.
            return ctx.ColumnSymbols != null && IsColumn(atomText, ctx);
        }

        protected override SqlSimpleName NewNode(SqlSimpleName node, OraToSnowContext ctx)
        {
            string atomText = node.Name.Text.Trim('"');

            // Only the out value is used, and when it is null no cast is added. For example,
            // "hire_date" with a found date type becomes HIRE_DATE::, followed by that type name
            // in upper case; without a date type it becomes just HIRE_DATE.
            OraDataTypesConversionUtils.IsColumnDateType(atomText, ctx, out var typeOfDate);

            SqlSimpleName result;
            if (typeOfDate != null)
            {
                result = Sql.SimpleName($"{atomText.ToUpper()}::{typeOfDate.ToString().ToUpper()}");
            }
            else
            {
                result = Sql.SimpleName(atomText.ToUpper());
            }

            return result;
        }


        private bool IsColumn(string columnName, OraToSnowContext ctx)
        {
            return ctx.ColumnSymbols.Any(col => col.Name == columnName);
        }

    }
}
