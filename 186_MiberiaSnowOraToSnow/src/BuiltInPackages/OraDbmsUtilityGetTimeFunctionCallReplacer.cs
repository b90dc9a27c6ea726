/*
 * Replaces a qualified zero-argument DBMS_UTILITY.GET_TIME() call with a Snowflake expression that
 * counts the current epoch time in hundredths of a second. The selection key limits candidates to
 * calls named GET_TIME. IsApplicable then requires the callee to be a member access whose owner
 * resolves to the built-in DBMS_UTILITY package. The expression comes from
 * OraDbmsUtilityGetTimeSnowflakeExpression and is aliased only when it sits directly in a select
 * body.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Replaces qualified DBMS_UTILITY.GET_TIME() function calls with
    /// FLOOR(DATE_PART(EPOCH_MILLISECOND, CURRENT_TIMESTAMP) / 10).
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsUtilityGetTimeFunctionCallReplacer
        : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override object SelectionKey => OraDbmsUtilityGetTimeSnowflakeExpression.Member;

        [ImportingConstructor]
        public OraDbmsUtilityGetTimeFunctionCallReplacer(
            [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // An unqualified GET_TIME(), a call with arguments or another member name fails this
            // test and is left unchanged.
            if (node.ArgumentList.Arguments.Count != 0
                || node.Name is not SqlMemberAccessExpr memberAccess
                || !memberAccess.Member.GetName(NameFormat.FullNameWithoutQuotes)
                    .Equals(OraDbmsUtilityGetTimeSnowflakeExpression.Member, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var builtInPackageName = OraBuiltInPackageUtils.GetBuiltInPackageName(
                memberAccess.GetOwnerName(NameFormat.FullNameWithoutQuotes));
            return builtInPackageName.Equals(OraDbmsUtilityGetTimeSnowflakeExpression.Package,
                       System.StringComparison.OrdinalIgnoreCase)
                   && OraBuiltInPackageUtils.IsBuiltInPkg(builtInPackageName, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // A bare projection would lose its column name, so directly under a select body the
            // result is aliased AS GET_TIME.
            var aliasAsGetTime = ctx.Parent is OraSelectBody;
            return OraDbmsUtilityGetTimeSnowflakeExpression.Build(aliasAsGetTime);
        }
    }
}
