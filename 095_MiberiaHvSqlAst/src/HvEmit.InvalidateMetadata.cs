/*
 * Builds INVALIDATE METADATA with an optional name. Both keywords are dialect keywords from
 * Instance.Keyword with the same comments, so CreateInvalidateMetadata takes two HvKeyword values.
 * The name goes through Option.New, and the internal method only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvInvalidateMetadata InvalidateMetadata(SqlName? name = null, Comments comments = default)
        {
            return CreateInvalidateMetadata
            (
                invalidate: Instance.Keyword(Ast.Keyword.Invalidate, comments),
                metadata: Instance.Keyword(Ast.Keyword.Metadata, comments),
                name: Option.New(name)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvInvalidateMetadata CreateInvalidateMetadata(HvKeyword invalidate, HvKeyword metadata, Option<SqlName> name)
        {
            return new HvInvalidateMetadata
            (
                invalidate: invalidate,
                metadata: metadata,
                name: name
            );
        }
    }
}
