/*
 * Renames HASH_MD5 calls to MD5 and reuses the original argument list unchanged. It builds the
 * nodes through the shared SqlEmit instance instead of the static Sql helpers used elsewhere.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdHashMd5FunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string TdHashMd5 = "HASH_MD5";
        private const string SfMd5 = "MD5";
        private static SqlEmit sqlEmit = SqlEmit.Instance;
        protected override object SelectionKey => TdHashMd5;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var functionName = sqlEmit.SingleNameExpr(sqlEmit.Ident(SfMd5));
            // No argument is inspected or reordered, so the argument count and order of the source
            // call carry over as they are.
            return sqlEmit.FunctionExpr(functionName, node.ArgumentList);
        }
    }
}
