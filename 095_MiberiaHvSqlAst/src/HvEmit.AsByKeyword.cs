/*
 * Creates an HvAsByKeyword token of the given kind. Its emit metadata is built into a local from
 * HvLanguageServices.Instance and the comments, then passed by reference.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvAsByKeyword AsByKeyword
        (
            HvAsByKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvAsByKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
