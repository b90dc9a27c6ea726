/*
 * Creates an HvSetUnsetKeyword of the given kind, with emit metadata from
 * HvLanguageServices.Instance and the comments; SetTableProperties, SetUnsetLocation and
 * SetUnsetSerdeProperties each take it as their first part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSetUnsetKeyword SetUnsetKeyword
        (
            HvSetUnsetKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvSetUnsetKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
