/*
 * Routes single-argument CRC32 calls to RSCrc32Udf.Invoke, which casts an untyped NULL argument to
 * VARCHAR and returns a call to the deployment-local CRC32_UDF helper.
 */
#pragma warning disable RS2008

using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCrc32FunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        protected override object SelectionKey => "CRC32";

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The null-conditional operators turn a missing argument list into false, and calls
            // with any other arity stay as written.
            return node.ArgumentList?.Arguments?.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            return RSCrc32Udf.Invoke(node, ctx);
        }
    }
}
