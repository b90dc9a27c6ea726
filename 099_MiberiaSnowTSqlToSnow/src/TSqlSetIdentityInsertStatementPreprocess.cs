using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using AST = Miberia.AnsiSql.AST;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Attaches a single source-anchored issue to every <c>SET IDENTITY_INSERT ...</c>
    /// statement (both <c>ON</c> and <c>OFF</c> forms).
    /// Users need to review this because Snowflake AUTOINCREMENT and SQL Server
    /// IDENTITY have semantic differences.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetIdentityInsertStatementPreprocess : BaseSearchAstDelegate<TSqlSetIdentityInsertStatement, TSqlPreProcessContext>
    {
        private const string OnReason = "SNOWFLAKE ALLOWS EXPLICIT INSERTS INTO IDENTITY/AUTOINCREMENT COLUMNS BY DEFAULT, BUT THE SEQUENCE COUNTER DOES NOT ADJUST TO EXPLICITLY INSERTED VALUES.";
        private const string OffReason = "SNOWFLAKE DOES NOT SUPPORT RESTRICTING EXPLICIT INSERTS INTO IDENTITY/AUTOINCREMENT COLUMNS.";

        protected override void Visit(TSqlSetIdentityInsertStatement node, TSqlPreProcessContext ctx)
        {
            // Anything other than ON, including an argument that yields no name, gets the OFF
            // wording.
            var reason = node.Argument.TryGetName(AST.NameFormat.Default, out var argument)
                && argument.Equals("ON", StringComparison.OrdinalIgnoreCase)
                ? OnReason
                : OffReason;

            // Issue attached to the statement for the comment output; the statement itself is
            // kept.
            node.SetIssueCodeForComment(ctx.ItemInstance, IssueName.TransactRelocationInsertIdentityOptionNotSupported, reason);
        }
    }
}
