/*
 * Replaces DBMS_UTILITY.GET_TIME written without parentheses, as a member access, with the same
 * Snowflake expression used for the call form. It ignores member accesses whose parent is a
 * function expression, such as the callee of DBMS_UTILITY.GET_TIME(), which
 * OraDbmsUtilityGetTimeFunctionCallReplacer handles instead. Otherwise it checks the member name
 * and owner package the same way and aliases the result inside a select body.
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
    /// Replaces DBMS_UTILITY.GET_TIME member references outside function calls with
    /// FLOOR(DATE_PART(EPOCH_MILLISECOND, CURRENT_TIMESTAMP) / 10), aliased AS GET_TIME in a select list.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsUtilityGetTimeReplacer
        : OraSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        [ImportingConstructor]
        public OraDbmsUtilityGetTimeReplacer(
            [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        protected override bool IsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
        {
            // The parent check comes first, so the name of a call node is never rewritten on its
            // own.
            if (context.Parent is SqlFunctionExpr
                || !node.Member.GetName(NameFormat.FullNameWithoutQuotes)
                    .Equals(OraDbmsUtilityGetTimeSnowflakeExpression.Member, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Only an owner that resolves to the built-in DBMS_UTILITY package in this context
            // qualifies, compared without regard to case.
            var builtInPackageName = OraBuiltInPackageUtils.GetBuiltInPackageName(
                node.GetOwnerName(NameFormat.FullNameWithoutQuotes));
            return builtInPackageName.Equals(OraDbmsUtilityGetTimeSnowflakeExpression.Package,
                       System.StringComparison.OrdinalIgnoreCase)
                   && OraBuiltInPackageUtils.IsBuiltInPkg(builtInPackageName, context);
        }

        protected override SqlExpr NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            // Directly under a select body the replacement becomes "... AS GET_TIME", keeping the
            // column name.
            var aliasAsGetTime = ctx.Parent is OraSelectBody;
            return OraDbmsUtilityGetTimeSnowflakeExpression.Build(aliasAsGetTime);
        }
    }
}
