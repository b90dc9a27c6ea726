/*
 * Each converted RAISE takes the context's counter value as its id, and that id fixes both the
 * exception name and the error code, so conversions sharing a context get distinct names and
 * codes. The message is the right operand of a binary operation found in the first USING argument.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.BQ.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Converts a BigQuery RAISE USING MESSAGE statement into a block that declares an exception
    /// with a generated name and error code, carrying the raise message, and then raises that exception.
    /// A message that is not a literal is replaced by a placeholder and an EWI is added.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQRaiseUsingMessageReplacer : SingleReplaceAstDelegate<SqlRaise, SqlStat, BQToSnowContext>
    {
        /// <summary>
        /// Error codes count down from this base: id 0 gives -20001 and id 1 gives -20002.
        /// </summary>
        private const int ExceptionErrorCodeBase = -20001;
        private const string ExceptionNamePrefix = "_ssc_raise_ex_";
        private const string DynamicMessagePlaceholder = "Dynamic exception message";
        private const string UnknownMessage = "unknown";

        protected override bool IsApplicable(SqlRaise node, BQToSnowContext context)
        {
            return node.Options.Any(n => n is SqlUsing);
        }

        protected override SqlStat NewNode(SqlRaise node, BQToSnowContext ctx)
        {
            SqlExpr message = GetMessageExpression(node.Options.OfType<SqlUsing>().First());

            // The counter is read before it is incremented, so the first RAISE gets id 0; reading
            // after the increment would shift every name and code by one.
            int raiseId = ctx.BqRaiseExceptionCounter;
            ctx.BqRaiseExceptionCounter += 1;
            string exceptionName = $"{ExceptionNamePrefix}{raiseId}";
            int errorCode = ExceptionErrorCodeBase - raiseId;

            // For a literal, only the single quotes at either end are trimmed, so 'boom' gives
            // boom; any other expression produces the placeholder text and, further down, an EWI.
            string exceptionMessage = (message as SqlLiteralExpr)?.Literal.Text.Trim('\'') ?? DynamicMessagePlaceholder;
            bool isStaticMessage = message is SqlLiteralExpr;

            var exceptionDeclaration = Sf.ExceptionDeclaration(
                Sql.SimpleName(exceptionName),
                Sf.ExceptionData(Sql.Literal(errorCode), Sql.Literal(exceptionMessage))
            );

            var exceptionDeclareStatement = Sql.DeclareStatement(true,
                Sql.DeclarationItemList(Sequence.Create(Sql.DeclarationItemWithSemiColon(exceptionDeclaration)))
            );

            var raiseStatement = Sf.Raise(Sql.SimpleName(exceptionName));
            var raiseStatementSf = Sf.Stat(raiseStatement);

            if (!isStaticMessage)
            {
                EwiProcessor.AddEwiDecoration(raiseStatementSf, ctx, IssueName.DynamicExceptionMessage, CommentPos.Above, "RAISE USING MESSAGE");
            }

            // The single compound statement that replaces the RAISE holds the DECLARE first and
            // then the RAISE, so the exception exists before it is raised.
            return Sf.CompoundStat(exceptionDeclareStatement, Sequence.Create<ISqlStatement>(raiseStatementSf));
        }

        private static SqlExpr GetMessageExpression(SqlUsing usingClause)
        {
            // The first USING argument may be wrapped in a using item, in an argument, or in both;
            // each shape is unwrapped to its expression, and any other shape gives null.
            SqlExpr messageExpr = usingClause.Arguments.First switch
            {
                SqlUsingItem { Argument: SqlArgument argument } => argument.Expr,
                SqlUsingItem usingItem => usingItem.Argument,
                SqlArgument argument => argument.Expr,
                SqlExpr expr => expr,
                _ => null
            };

            // A null or non-binary expression falls back to the literal 'unknown'; for a binary
            // operation only the right operand is kept as the message.
            if (messageExpr is not SqlBinaryOperation binaryOp)
            {
                return Sql.LiteralExpr(UnknownMessage);
            }

            return binaryOp.Right;
        }
    }
}
