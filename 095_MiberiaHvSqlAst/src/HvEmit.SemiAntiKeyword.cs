/*
 * Creates an HvSemiAntiKeyword of the given HvSemiAnti kind, with emit metadata from
 * HvLanguageServices.Instance and the comments; LeftSemiOrAntiJoin takes it as its second part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSemiAntiKeyword SemiAntiKeyword
        (
            HvSemiAnti kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvSemiAntiKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
