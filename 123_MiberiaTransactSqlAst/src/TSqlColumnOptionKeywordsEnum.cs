/*
 * Column options FILESTREAM, SPARSE and ROWGUIDCOL, each valued by its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlColumnOptionKeywordsEnum
    {
        Filestream = Keyword.Filestream,
        Sparse = Keyword.Sparse,
        Rowguidcol = Keyword.Rowguidcol
    }
}
