/*
 * Creates an HvExtendedFormattedKeyword of the given kind, with its emit metadata built from
 * HvLanguageServices.Instance and the comments; DescribeTable takes it as its optional specified
 * part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvExtendedFormattedKeyword ExtendedFormattedKeyword
        (
            HvExtendedFormattedKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvExtendedFormattedKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
