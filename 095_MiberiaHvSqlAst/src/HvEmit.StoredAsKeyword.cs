/*
 * Creates an HvStoredAsKeyword of the given HvStoredByKeywords kind, with emit metadata from
 * HvLanguageServices.Instance and the comments; StoredAsFileType wraps the token it returns.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvStoredAsKeyword StoredAsKeyword
        (
            HvStoredByKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvStoredAsKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
