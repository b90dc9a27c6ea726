/*
 * Picks Content or Document, each pinned to an explicit integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum XmlSerializeDocumentContent
	{
		Content = 112,
		Document = 762
	}
}
