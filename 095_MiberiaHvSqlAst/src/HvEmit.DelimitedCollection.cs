/*
 * Builds a delimited COLLECTION ITEMS option from two dialect keywords and a body made by
 * DelimitedOptionBody. Both keywords come from Instance.Keyword with the same comments, and the
 * internal Create method only calls the constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDelimitedCollection DelimitedCollection(HvDelimitedOptionBody body, Comments comments = default)
        {
            return CreateDelimitedCollection
            (
                collection: Instance.Keyword(Ast.Keyword.Collection, comments),
                items: Instance.Keyword(Ast.Keyword.Items, comments),
                body: body
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDelimitedCollection CreateDelimitedCollection(HvKeyword collection, HvKeyword items, HvDelimitedOptionBody body)
        {
            return new HvDelimitedCollection(collection, items, body);
        }
    }
}
