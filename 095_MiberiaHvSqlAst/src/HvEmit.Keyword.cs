/*
 * Creates a dialect keyword token of the given kind, with its emit metadata built from
 * HvLanguageServices.Instance and the comments; many factories in HvEmit call it through
 * Instance.Keyword.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvKeyword Keyword
        (
            Ast.Keyword kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
