/*
 * Turns HASHBYTES calls whose algorithm matches Sha2_512Algorithm into SHA2_BINARY with a 512-bit
 * length, using the helpers inherited from TSqlHashBytesFunctionReplacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSha512HashBytesFunctionReplacer : TSqlHashBytesFunctionReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The algorithm is only compared after IsSupportedHashBytes succeeds, and the
            // comparison ignores case.
            return IsSupportedHashBytes(node, ctx, out var algorithm)
                   && algorithm.Equals(Sha2_512Algorithm, StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // HASHBYTES('SHA2_512') is a 64-byte SHA-512 digest -> SHA2_BINARY(input, 512).
            return BuildSha2Digest(node, ctx, 512);
        }
    }
}
