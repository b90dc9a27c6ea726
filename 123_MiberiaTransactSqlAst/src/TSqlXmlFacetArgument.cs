/*
 * DOCUMENT or CONTENT facet, each equal to its Keyword member's value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlXmlFacetArgument
    {
        Document = Keyword.Document,
        Content = Keyword.Content
    }
}
