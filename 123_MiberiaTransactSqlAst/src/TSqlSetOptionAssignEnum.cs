/*
 * Assignable options DEFAULT_DATABASE, DEFAULT_LANGUAGE, NAME and CREDENTIAL, each carrying its
 * Keyword value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlSetOptionAssignEnum
    {
        Default_database = Keyword.Default_database,
        Default_language = Keyword.Default_Language,
        Name = Keyword.Name,
        Credential = Keyword.Credential
    }
}
