/*
 * Replaces a zero-argument function call whose callee is DBMS_UTILITY.FORMAT_ERROR_STACK,
 * FORMAT_ERROR_BACKTRACE or FORMAT_CALL_STACK with SQLERRM. Selection keys narrow candidates to
 * the three member names. IsApplicable rejects calls with arguments and passes the callee to
 * OraDbmsUtilityFormatErrorBuilder for owner and member checks. NewNode runs the same recognition
 * again only to recover the member name for the marker.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Replaces DBMS_UTILITY.FORMAT_ERROR_STACK, FORMAT_ERROR_BACKTRACE and
    /// FORMAT_CALL_STACK function calls without arguments with SQLERRM.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsUtilityFormatErrorFunctionExprReplacer
        : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;

        [ImportingConstructor]
        public OraDbmsUtilityFormatErrorFunctionExprReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override object[] GetSelectionKeys()
        {
            return
            [
                OraDbmsUtilityFormatErrorBuilder.ErrorStackMember,
                OraDbmsUtilityFormatErrorBuilder.BacktraceMember,
                OraDbmsUtilityFormatErrorBuilder.CallStackMember
            ];
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // A call with arguments, such as FORMAT_CALL_STACK(x), is left unchanged.
            if (node.ArgumentList.Arguments.Count != 0)
            {
                return false;
            }

            return OraDbmsUtilityFormatErrorBuilder.IsFormatErrorCall(
                node.Name,
                oraBuiltInPackageUtils,
                ctx,
                out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The boolean result is ignored because IsApplicable already returned true for this
            // node, so memberName is filled.
            OraDbmsUtilityFormatErrorBuilder.IsFormatErrorCall(
                node.Name,
                oraBuiltInPackageUtils,
                ctx,
                out var memberName);

            return OraDbmsUtilityFormatErrorBuilder.Build(memberName, EwiProcessor, ctx);
        }
    }
}
