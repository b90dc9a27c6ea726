/*
 * Creates an HvRowTypeTypeKeyword of the given kind, with emit metadata from
 * HvLanguageServices.Instance and the comments; TypeAttributeAccess takes it as its final part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvRowTypeTypeKeyword RowTypeTypeKeyword
        (
            HvRowTypeTypeKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvRowTypeTypeKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
