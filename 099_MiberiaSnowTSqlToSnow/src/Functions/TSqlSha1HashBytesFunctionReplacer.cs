/*
 * Turns HASHBYTES calls whose algorithm is SHA or SHA1 into a one-argument SHA1_BINARY digest,
 * using the checks and builders inherited from TSqlHashBytesFunctionReplacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSha1HashBytesFunctionReplacer : TSqlHashBytesFunctionReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The algorithm is only read after IsSupportedHashBytes returns true, and both names
            // are matched regardless of case, so 'sha' and 'Sha1' both land here.
            return IsSupportedHashBytes(node, ctx, out var algorithm)
                   && (algorithm.Equals(ShaAlgorithm, StringComparison.OrdinalIgnoreCase)
                       || algorithm.Equals(Sha1Algorithm, StringComparison.OrdinalIgnoreCase));
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Snowflake's SHA1_BINARY returns VARBINARY, matching HASHBYTES('SHA1'/'SHA').
            return BuildSingleArgumentDigest(node, ctx, "SHA1_BINARY");
        }
    }
}
