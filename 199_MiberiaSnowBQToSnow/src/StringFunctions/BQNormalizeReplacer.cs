/*
 * Rewrites a BigQuery NORMALIZE call into a call to a helper UDF that always receives an explicit
 * mode. The class is exported under "BQ->Snow" and selected by the key "NORMALIZE".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.StringFunctions
{
    /// <summary>
    /// Replaces BigQuery NORMALIZE(text [, mode]) with a call to NORMALIZE_UDF(text, mode).
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQNormalizeReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        private const string HelperUdfName = "NORMALIZE_UDF";
        /// <summary>
        /// The unqualified name is the one registered with the UdfManager, while the
        /// schema-qualified name is written into the emitted call.
        /// </summary>
        private const string HelperUdfQualifiedName = "PUBLIC.NORMALIZE_UDF";
        private const string DefaultMode = "NFC";

        /// <summary>
        /// This can be null because the import allows a default. In that case no UDF is registered,
        /// but the call is still rewritten.
        /// </summary>
        private readonly UdfManager udfManager;

        [ImportingConstructor]
        public BQNormalizeReplacer([Import(AllowDefault = true)] UdfManager udfManager)
        {
            this.udfManager = udfManager;
        }

        protected override object SelectionKey => "NORMALIZE";

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var input = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();
            if (input == null)
            {
                return null;
            }

            // The mode comes only from a bare name in the second argument, so NORMALIZE(s, NFKD)
            // yields 'NFKD'. Any other form, or no second argument, yields NFC.
            var mode = FunctionArgumentUtils.GetArgumentAt(node, 1)?.GetExpression<SqlSingleNameExpr>()?.Name.Text
                ?? DefaultMode;

            udfManager?.AddUDF(HelperUdfName, ctx);

            var arguments = Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(input),
                    Sql.Argument(Sql.LiteralExpr(mode)),
                });

            return node.Copy(Sql.SingleNameExpr(HelperUdfQualifiedName), arguments, ctx);
        }
    }
}
