using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;
namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replaces the T-SQL server-role probe <c>IS_SRVROLEMEMBER('sysadmin')</c> with a
    /// Snowflake session-role check against the <c>ACCOUNTADMIN</c> role. Snowflake has
    /// no direct sysadmin equivalent, so the closest analog is whether the caller has
    /// <c>ACCOUNTADMIN</c> active in the current session.
    ///
    /// <para>Resulting Snowflake form:</para>
    /// <code>IFF(IS_ROLE_IN_SESSION('ACCOUNTADMIN'), 1, 0)</code>
    ///
    /// <para>
    /// The match is constrained to bare unqualified calls of
    /// <c>IS_SRVROLEMEMBER('sysadmin')</c>. Excluded from the rewrite (left unchanged for
    /// manual review):
    /// </para>
    /// <list type="bullet">
    /// <item><description>Procedures carrying an <c>EXECUTE AS OWNER</c> clause.</description></item>
    /// <item><description>Procedures carrying an <c>EXECUTE AS</c> clause with an arbitrary user context that is not the caller.</description></item>
    /// <item><description>Schema-qualified callers such as <c>master..IS_SRVROLEMEMBER('sysadmin')</c>, <c>dbo.IS_SRVROLEMEMBER(...)</c>, or <c>foo.bar.IS_SRVROLEMEMBER(...)</c>.</description></item>
    /// </list>
    ///
    /// <para>
    /// Non-<c>sysadmin</c> arguments are also out of scope; those would require mapping
    /// the T-SQL fixed server role name to a Snowflake role we cannot infer here.
    /// </para>
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlIsSrvRoleMemberSysadminReplacer : TSqlSingleReplaceAstDelegate<
        SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const string SysadminServerRole = "sysadmin";
        /// <summary>
        /// Passed to IS_ROLE_IN_SESSION exactly in this case as the role name.
        /// </summary>
        private const string AccountAdminRole = "ACCOUNTADMIN";
        /// <summary>
        /// Candidate nodes are chosen by this function name, and IsApplicable then narrows them
        /// further.
        /// </summary>
        protected override object SelectionKey => "IS_SRVROLEMEMBER";

        /// <summary>
        /// All conditions must hold: unqualified name, caller rights, exactly one argument, and
        /// that argument a string literal equal to "sysadmin" ignoring case. For example,
        /// 'SysAdmin' matches, while a variable, a second argument or another role name does not.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
            => IsUnqualifiedBuiltin(node)
            && RunsWithCallerRights(context)
            && node.ArgumentList.Arguments.Count == 1
            && TSqlPropertyLiteralDispatch.IsStringLiteral(node, 0)
            && TSqlPropertyLiteralDispatch.GetLiteral(node, 0).Equals(SysadminServerRole, System.StringComparison.OrdinalIgnoreCase);

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Decorate the original node (pre-rewrite) so the assessment report still attributes
            // this construct to IS_SRVROLEMEMBER and shows the call as FullSupport.
            if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
            {
                // The status is set only when the context exposes the original node as a function
                // expression. Otherwise the rewrite still happens, but nothing is decorated.
                AssessmentDecorations.SetMigrationStatus(originalFunction, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }

            // Build the scalar IFF predicate:
            //
            // IFF(IS_ROLE_IN_SESSION('ACCOUNTADMIN'), 1, 0)
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"IFF"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.FunctionExpr(
                        Sql.SingleNameExpr((SqlIdent)"IS_ROLE_IN_SESSION"),
                        Sql.ArgumentList(Sql.Argument(Sql.LiteralExpr(Sql.Literal(AccountAdminRole)))))),
                    Sql.Argument(Sql.SignedNumericLiteral(1)),
                    Sql.Argument(Sql.SignedNumericLiteral(0))));
        }

        /// <summary>
        /// True only without EXECUTE AS OWNER, and then either with no EXECUTE AS clause at all or
        /// with one that names the caller. Under any other identity the session role would describe
        /// a different principal, so the call is not rewritten.
        /// </summary>
        private static bool RunsWithCallerRights(TSqlToSnowContext context)
            => !context.ProcedureExecutedAsOwner && (!context.ProcedureHasExecuteAsClause || context.ProcedureExecutedAsCaller);

        /// <summary>
        /// Only a single-name node whose text has no dot counts as the builtin. A dotted single
        /// name or any other name shape is skipped and left unchanged.
        /// </summary>
        private static bool IsUnqualifiedBuiltin(SqlFunctionExpr node)
            // T-SQL server-role probes may surface as a single-name expression or as a
            // multi-part expression (the parser flattens schema-qualified calls to a
            // dotted name). Guard against schema-qualified callers such as
            // `master..IS_SRVROLEMEMBER('sysadmin')` — those must NOT be rewritten because
            // the user may have shadowed the builtin with a user-defined function.
            => node.Name is ISqlSingleNameExpr singleName
                && !singleName.GetName(NameFormat.Default).Contains('.');
    }
}
