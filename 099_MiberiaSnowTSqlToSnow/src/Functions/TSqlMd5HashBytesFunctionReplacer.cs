/*
 * Translates HASHBYTES calls using the MD5 algorithm into a single-argument MD5_BINARY call,
 * registered for both the Sy->Snow and TSql->Snow pipelines.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlMd5HashBytesFunctionReplacer : TSqlHashBytesFunctionReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Short-circuiting means the algorithm is compared against Md5Algorithm,
            // case-insensitively, only after the base check accepted the call.
            return IsSupportedHashBytes(
                       node,
                       ctx,
                       out string algorithm) &&
                   algorithm.Equals(Md5Algorithm, StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            return BuildSingleArgumentDigest(node, ctx, "MD5_BINARY");
        }
    }
}
