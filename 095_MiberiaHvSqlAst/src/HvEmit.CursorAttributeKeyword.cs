/*
 * Creates an HvCursorAttributeKeyword of the given kind, with its emit metadata built from
 * HvLanguageServices.Instance and the comments; CursorNameAttribute takes the token it returns.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvCursorAttributeKeyword CursorAttributeKeyword
        (
            HvCursorAttributeKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvCursorAttributeKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
