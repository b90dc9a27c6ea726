using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.SyToSnow.Rules
{
    /// <summary>
    /// Ast Delegate to replace the Sy LIST function with its Snowflake LISTAGG equivalent.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyListFunctionReplacer: SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
    {
        /// <summary>
        /// The name of the target function in Snowflake.
        /// </summary>
        private const string Listagg = "LISTAGG";
        /// <summary>
        /// Default separator value string when the argument is not provided.
        /// </summary>
        private const string DefaultSeparator = ",";
        /// <summary>
        /// Gets the selection keys for this replacer.
        /// </summary>
        /// <returns>An array containing the function name selector.</returns>
        protected override object[] GetSelectionKeys()
        {
            return new object[] { "LIST" };
        }

        /// <summary>
        /// Replaces the LIST function with its Snowflake equivalent LISTAGG expression.
        /// </summary>
        /// <param name="node">The original LIST function expression.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>The converted LISTAGG function expression.</returns>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
        {

            // Builder over the original arguments so they can be edited in place; the last entry
            // is the one that may carry ORDER BY as a composite argument.
            var arguments = node.ArgumentList.Arguments.ToBuilder();

            var commpositeArg = arguments.Last() as SqlCompositeArgument;

            // Plain argument list with no ordering clause: only the name changes, and the
            // separator is added when absent.
            if(commpositeArg is null)
            {
                // The count is taken from the original list, so a call with one argument gains a
                // separator and LIST(x) becomes LISTAGG(x, ',').
                if (node.ArgumentList.Arguments.Count == 1)
                {
                    arguments.Add(Sql.Argument(Sql.LiteralExpr(DefaultSeparator)));
                }

                return NullIf ( node.Copy(Sql.SingleNameExpr((SqlIdent)Listagg), Sql.ArgumentList(arguments.Build()), ctx));
            }

            // Only the first ORDER BY among the post-arguments is kept; when none is found,
            // orderingBy is null and is still passed on.
            var orderingBy = commpositeArg.PostArguments
                 .FirstOrDefault(item => item is SqlOrderBy) as SqlOrderBy;
            

            // Replaces the composite argument with its bare value, since the ordering moves out
            // into the WITHIN GROUP clause.
            arguments[arguments.Count - 1] = commpositeArg.Argument.Value;

            if (node.ArgumentList.Arguments.Count == 1)
            {
                arguments.Add(Sql.Argument(Sql.LiteralExpr(DefaultSeparator)));
            }
          
            // The ORDER BY travels in the WITHIN GROUP clause that follows the call, not inside
            // the argument list.
            var withInGroup = Sql.WithinGroup(within: true, group: true, orderBy: orderingBy);

            var ppostFunctions = new List<ISqlPostFunction>(){ withInGroup };

            // Both paths end wrapped in NULLIF(..., ''), so an empty aggregated string becomes
            // NULL.
            return NullIf ( Sql.CompositeFunction(Sql.SingleNameExpr((SqlIdent)Listagg), Sql.ArgumentList(arguments.Build()), ppostFunctions));
        }

        /// <summary>
        /// Wraps the expression in a NULLIF statement to emulate Sybase's LIST behavior (returning NULL for empty values).
        /// </summary>
        /// <param name="expr">The expression to wrap.</param>
        /// <returns>A NULLIF function expression.</returns>
        private static SqlFunctionExpr NullIf(SqlExpr expr) =>
            Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"NULLIF"),
                Sql.ArgumentList(
                    Sequence.Create<SqlArgumentBase, SqlComma>(
                        new List<SqlArgumentBase>() {
                            Sql.Argument(expr),
                            Sql.Argument(Sql.LiteralExpr(string.Empty))
                        },
                        null,
                        false
                    )
                )
            );
    }
}
