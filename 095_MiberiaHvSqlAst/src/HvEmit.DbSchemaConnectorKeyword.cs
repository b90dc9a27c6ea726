/*
 * Creates an HvDbSchemaConnectorKeyword of the given kind, with emit metadata built from
 * HvLanguageServices.Instance and the comments; DescribeDatabase takes this token as its object
 * part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDbSchemaConnectorKeyword DbSchemaConnectorKeyword
        (
            HvDbSchemaConnectorKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvDbSchemaConnectorKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
