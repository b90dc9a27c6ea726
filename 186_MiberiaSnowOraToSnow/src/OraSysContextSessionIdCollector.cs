/*
 * Narrows the table-default function collector to SYS_CONTEXT calls that ask for the session id,
 * and reports them under SysContextSessionIdInTables.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraSysContextSessionIdCollector : OraTableDefaultFunctionExprCollector
    {
        /// <summary>
        /// The quote characters are part of the constant because the literal's text is compared
        /// with its quotes included. So SYS_CONTEXT('userenv', 'sessionid') matches, while other
        /// namespaces or parameters do not.
        /// </summary>
        private const string UserEnv = "'USERENV'";

        private const string SessionId = "'SESSIONID'";

        protected override string FunctionName => "SYS_CONTEXT";

        protected override string Key => "SysContextSessionIdInTables";

        protected override bool IsApplicable(SqlFunctionExpr node, OraPreConversionAssessmentContext ctx)
        {
            // The base check runs first; only calls that pass it have their arguments inspected.
            return base.IsApplicable(node, ctx) && HasSessionIdArgs(node);
        }

        /// <summary>
        /// Expects at least two arguments, both plain literals; any other argument shape is not
        /// counted.
        /// </summary>
        private bool HasSessionIdArgs(SqlFunctionExpr node)
        {
            var args = node.ArgumentList.Arguments;
            if (args.Count() < 2)
                return false;
            var firstLiteral = (args[0] as SqlArgument)?.Expr as SqlLiteralExpr;
            var secondLiteral = (args[1] as SqlArgument)?.Expr as SqlLiteralExpr;
            if (firstLiteral == null || secondLiteral == null)
                return false;
            string firstArg = firstLiteral.Literal.Text;
            string secondArg = secondLiteral.Literal.Text;

            // Only the first two arguments are compared, and any further arguments are ignored.
            return firstArg.Equals(UserEnv, StringComparison.OrdinalIgnoreCase)
                && secondArg.Equals(SessionId, StringComparison.OrdinalIgnoreCase);
        }
    }
}
