/*
 * Takes Oracle statements whose assignment expression calls a built-in package function and
 * replaces each with the statement array returned by the transformation utils. Several cases are
 * left to other handling: statements already decorated with a DBMS_SQL rewrite, DBMS_LOB SUBSTR,
 * GETLENGTH and INSTR, argument-less DBMS_UTILITY.GET_TIME, and UTL_FILE.IS_OPEN. BeforeChildren
 * sets the context flag IsBuiltInPackageAsAssignment while the statement's children are visited.
 * AfterChildren clears that flag and asks the visitor to skip statements that already became
 * Snowflake assignments or wrapped DML, DDL, DCL or TCL.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;


namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The following is a replacer of the Ora Assignments whose expression is a call to a function of a built-in package.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSBuiltInPackageAsAssignmentReplacer : OraToSSMultiReplaceAstDelegate<OraStat, SqlStat, OraToSnowContext>
    {
        /// <summary>
        /// Both are imported with AllowDefault set to true, so composition can supply null when no
        /// export exists.
        /// </summary>
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils = null;
        private readonly IOraBuiltInPackageTransformationUtils OraBuiltInPackageTransformationUtils = null;

        /// <summary>
        /// Entries are matched, ignoring case, against the member-access name of the called
        /// function.
        /// </summary>
        private static readonly HashSet<string> DbmsLobFunctionsWithDedicatedReplacer = new(StringComparer.OrdinalIgnoreCase)
        {
            "DBMS_LOB.SUBSTR",
            "DBMS_LOB.GETLENGTH",
            "DBMS_LOB.INSTR"
        };

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        [ImportingConstructor]
        public OraToSSBuiltInPackageAsAssignmentReplacer(
            [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            [Import(AllowDefault = true)] IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils)
        {
            this.OraBuiltInPackageUtils = oraBuiltInPackageUtils;
            this.OraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
        }

        protected override bool CustomIsApplicable(OraStat node, OraToSnowContext context)
        {
            // Statements that already carry a DBMS_SQL rewrite decoration are left to that
            // rewrite.
            if (OraDecorations.GetDbmsSqlRewrite(node, context.ItemInstance) != null)
            {
                return false;
            }

            if (node.Stat is OraPlAssignmentStatement assignmentStatement &&
                assignmentStatement.Expression is SqlFunctionExpr functionExpression)
            {
                if (!OraBuiltInPackageUtils.IsFunctionFromBuiltInPkg(functionExpression, context))
                {
                    return false;
                }

                // If any of the three excluded functions is called, the statement is not
                // applicable.
                var isDbmsLobFunction = IsDbmsLobFunctionWithDedicatedReplacer(functionExpression);
                var isGetTimeFunction = CheckIfIsDbmsUtilityGetTimeFunction(functionExpression);
                var isUtlFileIsOpen = IsUtlFileIsOpenFunction(functionExpression);
                return !isDbmsLobFunction && !isGetTimeFunction && !isUtlFileIsOpen;
            }

            return false;
        }

        protected override void BeforeChildren(OraStat node, OraToSnowContext ctx)
        {
            // The flag stays set for the whole child visit and is reset in AfterChildren.
            ctx.IsBuiltInPackageAsAssignment = true;
        }

        protected override SqlStat[] NewNodes(OraStat node, OraToSnowContext ctx)
        {
            // If the statement no longer has the assignment-with-function shape, it is returned
            // unchanged as a one-element array.
            if (node.Stat is not OraPlAssignmentStatement original_ora_plassignment_stmt ||
                original_ora_plassignment_stmt.Expression is not SqlFunctionExpr functionExpression)
            {
                return [node];
            }

            // The name is read from ctx.OriginalNode instead of from node; it is empty when the
            // original is not an assignment of a named function call.
            var functionName = GetOriginalNodeFunctionName(ctx);
            return OraBuiltInPackageTransformationUtils.TransformBuiltInPackageAssignment(original_ora_plassignment_stmt, functionName, functionExpression, ctx);
        }

        protected override void AfterChildren(OraStat node, OraToSnowContext ctx)
        {
            var stat = node.Stat;
            // Statements already turned into a Snowflake assignment, or wrapping a DML, DDL, DCL
            // or TCL statement, make the visitor skip the current node.
            if (stat is SfAssignStat ||
                (stat is SfStat sfStat && (sfStat.Stat is ISqlDml ||
                                        sfStat.Stat is ISqlDdl ||
                                        sfStat.Stat is ISqlDcl ||
                                        sfStat.Stat is ISqlTcl)))
            {
                ctx.Visitor.SkipCurrent();
            }

            // The flag is cleared on every path before the base class runs.
            ctx.IsBuiltInPackageAsAssignment = false;

            base.AfterChildren(node, ctx);
        }

        private static string GetOriginalNodeFunctionName(OraToSnowContext ctx)
        {
            if (ctx.OriginalNode is OraStat original_ora_stmt &&
                original_ora_stmt.Stat is OraPlAssignmentStatement original_ora_plassignment_stmt &&
                original_ora_plassignment_stmt.Expression is SqlFunctionExpr original_ora_function_expr &&
                original_ora_function_expr.Name is ISqlName original_ora_function_name)
            {
                return original_ora_function_name.GetName();
            }
            return string.Empty;
        }

        private static bool IsDbmsLobFunctionWithDedicatedReplacer(SqlFunctionExpr functionExpression)
        {
            return functionExpression.Name is SqlMemberAccessExpr memberAccess &&
                DbmsLobFunctionsWithDedicatedReplacer.Contains(memberAccess.GetName().GetName());
        }

        private static bool CheckIfIsDbmsUtilityGetTimeFunction(SqlFunctionExpr functionExpression)
        {
            // Only the zero-argument form counts, so a GET_TIME call with arguments is still
            // handled by this replacer.
            if (functionExpression.ArgumentList.Arguments.Count == 0 && functionExpression.Name is SqlMemberAccessExpr memberAccess)
            {
                return string.Equals(memberAccess.GetName().GetName(), "DBMS_UTILITY.GET_TIME", StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given function expression is a UTL_FILE.IS_OPEN call.
        /// </summary>
        /// <param name="functionExpression">The function expression to check.</param>
        /// <returns>true if the function is UTL_FILE.IS_OPEN and should be skipped; false otherwise.</returns>
        private bool IsUtlFileIsOpenFunction(SqlFunctionExpr functionExpression)
        {
            if (functionExpression.Name is not ISqlName sqlName)
            {
                return false;
            }

            var fullName = sqlName.GetName();
            // Names with neither '.' nor ':' return false without calling the formatter.
            if (fullName.IndexOf('.') < 0 && fullName.IndexOf(':') < 0)
            {
                return false;
            }

            // The name is normalized by the package utils before being compared, ignoring case, to
            // "UTL_FILE.IS_OPEN".
            var formattedName = this.OraBuiltInPackageUtils.FormatBuiltInPackageName(fullName);
            return string.Equals(formattedName, "UTL_FILE.IS_OPEN", StringComparison.OrdinalIgnoreCase);
        }
    }
}
