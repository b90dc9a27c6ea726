/*
 * Unicode string types; Nvarchar uses the literal 381, and the others use Keyword values.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlUnicodeCharacterString
    {
        Nchar = Keyword.Nchar,
        Ntext = Keyword.Ntext,
        Nvarchar = 381
    }
}
