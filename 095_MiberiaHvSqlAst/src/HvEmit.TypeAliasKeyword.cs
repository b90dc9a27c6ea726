/*
 * Creates an HvTypeAliasKeyword of the given HvTypeAlias kind. Its emit metadata is built into a
 * local from HvLanguageServices.Instance and the comments, then passed by reference to the
 * constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvTypeAliasKeyword TypeAliasKeyword
        (
            HvTypeAlias kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvTypeAliasKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
