/*
 * Builds a delimited FIELDS option from the FIELDS keyword, a body made by DelimitedOptionBody and
 * an escaped part that Escaped builds and Option.New wraps. Only the FIELDS keyword is created
 * here, through Instance.Keyword with the caller's comments.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDelimitedFields DelimitedFields(HvDelimitedOptionBody body, HvEscaped? escaped = null, Comments comments = default)
        {
            return CreateDelimitedFields
            (
                fields: Instance.Keyword(Ast.Keyword.Fields, comments),
                body: body,
                escaped: Option.New(escaped)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDelimitedFields CreateDelimitedFields(HvKeyword fields, HvDelimitedOptionBody body, Option<HvEscaped> escaped)
        {
            return new HvDelimitedFields
            (
                fields: fields,
                body: body,
                escaped: escaped
            );
        }
    }
}
