/*
 * Creates an HvDefinedTerminatedKeyword of the given kind, with emit metadata from
 * HvLanguageServices.Instance and the comments; DelimitedOptionBody takes it as its first part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDefinedTerminatedKeyword DefinedTerminatedKeyword
        (
            HvDefinedTerminatedKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvDefinedTerminatedKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
