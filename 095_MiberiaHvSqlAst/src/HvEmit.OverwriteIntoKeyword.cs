/*
 * Creates an HvOverwriteIntoKeyword of the given OverwriteInto kind, with emit metadata built from
 * HvLanguageServices.Instance and the comments; InsertIntoBody takes it as its first part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvOverwriteIntoKeyword OverwriteIntoKeyword
        (
            OverwriteInto kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvOverwriteIntoKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
