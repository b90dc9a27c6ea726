/*
 * Builds a scale/shard sequence option node from a scale-shard keyword and an extend/noextend
 * keyword. Both methods pass the two arguments through unchanged, with no defaults, wrapping or
 * keyword creation.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraCommonSequenceScaleShardOption CommonSequenceScaleShardOption(OraScaleShardKeyword keyword, OraExtendNoExtendKeyword extendKeyword)
            => CreateCommonSequenceScaleShardOption(keyword, extendKeyword);
        [ExcludeFromCodeCoverage]
        internal OraCommonSequenceScaleShardOption CreateCommonSequenceScaleShardOption(OraScaleShardKeyword keyword, OraExtendNoExtendKeyword extendKeyword)
            => new OraCommonSequenceScaleShardOption(keyword, extendKeyword);
    }
}
