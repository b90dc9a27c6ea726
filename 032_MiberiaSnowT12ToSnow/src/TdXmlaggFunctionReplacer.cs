/*
 * Turns T12 XMLAGG into NULLIF(LISTAGG(column, separator), ''), so that an empty aggregate becomes
 * NULL. When the argument is a concatenation, its right operand becomes the separator and its left
 * side becomes the aggregated column. A left side that is itself a concatenation is rebuilt as
 * CONCAT_WS('', ...). An ORDER BY post-argument moves into WITHIN GROUP, and RETURNING options get
 * a warning note.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Represents the replacer for the specific scenario of
    /// converting T12 TD_XMLAGG function to SNOW LISTAGG function.
    /// </summary>
    /// <example>
    ///  TD_XMLAGG(columna RETURNING COLUMN), col2
    ///  -->NULLIF(LISTAGG(columna, ' '), '')
    /// </example>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdXmlaggFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string Argument = "RETURNING POST ARGUMENT";

        protected override object SelectionKey => "XMLAGG";

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var argument = node.GetArgumentAt(0);
            var postArguments = (argument as SqlCompositeArgument)?.PostArguments;
            var expression = argument?.GetExpression();

            var listaggExpr = ReplaceXmlaggFunction(postArguments, expression);

            // Compares the LISTAGG result with an empty string literal, so an empty aggregate
            // comes out as NULL.
            var replaceFunctionExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"NULLIF"),
                Sql.ArgumentList(
                    new List<SqlArgumentBase>
                    {
                        Sql.Argument(listaggExpr),
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal((LiteralValue)string.Empty)))
                    }));

            // The RETURNING clause has no counterpart in the output, so a note is added when it
            // appears either as the first post-argument or as the last one.
            if (postArguments != null
                && (postArguments.First is TdReturningSequence
                    || postArguments.Last is SqlReturning))
            {
                this.EwiProcessor.AddEwiDecoration(
                    replaceFunctionExpr,
                    ctx,
                    Issues.IssueName.ReturningArgument,
                    CommentPos.After,
                    Argument);
            }

            return replaceFunctionExpr;
        }

        private SqlListaggFunction ReplaceXmlaggFunction(Sequence<ISqlPostArgument>? postArguments, SqlExpr expression)
        {
            // For a parsed tree ((a || b) || ', '), the separator is ', '. Without a
            // concatenation, a single space is used instead.
            var separatorExpr = expression is SqlConcatenation concat
                ? concat?.Right
                : Sql.LiteralExpr(Sql.Literal((LiteralValue)" "));

            var columnExpr = (expression is SqlConcatenation) ? this.ExtractConcatExpression((SqlConcatenation)expression) : expression;

            // Only an ORDER BY in first post-argument position is carried over. It becomes
            // LISTAGG(...) WITHIN GROUP (ORDER BY ...).
            if (postArguments?.First is SqlOrderBy orderBy)
            {
                var listaggOrderWithinGroup = Sql.WithinGroup(within: true, group: true, orderBy: orderBy);

                return Sql.ListaggFunction(
                    columnExpr,
                    comma: true,
                    listaggSeparator: separatorExpr,
                    withinGroupSpecification: listaggOrderWithinGroup);
            }

            return Sql.ListaggFunction(columnExpr, comma: true, listaggSeparator: separatorExpr);
        }

        private SqlExpr ExtractConcatExpression(SqlConcatenation concat)
        {
            var left = concat.Left as SqlConcatenation;
            if (left != null)
            {
                return this.CreateConcatFunction(left);
            }

            // A left side that is not a concatenation is used as the column unchanged.
            return concat.Left;
        }

        /// <summary>
        /// Walks down the left spine, inserting each right operand at the front so that source
        /// order is kept. For ((a || b) || c), c, then b, then a are inserted, giving [a, b, c]. An
        /// empty separator is then put first, giving CONCAT_WS('', a, b, c).
        /// </summary>
        private SqlExpr CreateConcatFunction(SqlConcatenation concat)
        {
            var more = true;
            SqlExpr current = concat;
            var arguments = new ArrayList<SqlArgumentBase>();

            do
            {
                var concatRight = current as SqlConcatenation;

                if (concatRight != null)
                {
                    arguments.Insert(0, Sql.Argument(concatRight.Right));
                    current = concatRight.Left;
                }
                else
                {
                    arguments.Insert(0, Sql.Argument(current));
                    more = false;
                }
            }
            while (more);

            arguments.Insert(0, Sql.Argument(Sql.LiteralExpr(Sql.Literal((LiteralValue)string.Empty))));

            var argList = Sql.ArgumentList(
                    Sequence.Create<SqlArgumentBase, SqlComma>(arguments, null, false));

            return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("CONCAT_WS")), argList);
        }
    }
}
