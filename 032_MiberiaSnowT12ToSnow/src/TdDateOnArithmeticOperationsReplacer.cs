/*
 * Turns a date-typed name that is a direct operand of a division or multiplication into a call to
 * a date-to-integer UDF, so the arithmetic runs on a number. IsApplicable resolves the operand's
 * type through the context's symbol resolver. NewNode registers the UDF with the context, emits
 * the PUBLIC-qualified call, and turns a bare DATE into CURRENT_DATE.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
    public class TdDateOnArithmeticOperationsReplacer: TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string Date = "DATE";
        private const string CurrentDate = "CURRENT_DATE";
        private const string DateToTntUdf = "DATE_TO_INT_UDF";
        private const string PublicDateToTntUdf = "PUBLIC.DATE_TO_INT_UDF";

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            // Only the immediate parent is checked, so a date whose direct parent is any other
            // node is not matched here.
            var isDateReference = context.Parent is SqlDiv or SqlMult 
                                  && TdTypeSolver.Instance.GetType(node, key => context.SymbolResolver.GetSymbol(key)) == SqlType.Date;
            return isDateReference;
        }

        protected override SqlFunctionExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
        {
            ctx.UdfManager?.AddUDF(DateToTntUdf, ctx);
            var emit = SqlEmit.Instance;
            var udfName = CommonUtils.EmitSqlExprName(PublicDateToTntUdf);
            var fromName = node.GetName();
            // The comparison ignores case. For example, date becomes
            // PUBLIC.DATE_TO_INT_UDF(CURRENT_DATE), while hire_dt becomes
            // PUBLIC.DATE_TO_INT_UDF(hire_dt).
            fromName = fromName.Equals(Date, StringComparison.OrdinalIgnoreCase) ? CurrentDate : fromName;
            return emit.FunctionExpr(udfName, emit.ArgumentList([emit.Argument(CommonUtils.EmitSqlExprName(fromName))]));
        }
    }
}
