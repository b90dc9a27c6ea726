/*
 * Chooses DEFAULT_LANGUAGE or DEFAULT_FULLTEXT_LANGUAGE, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDefaultLanguageEnum
    {
        Default_Language = Keyword.Default_Language,
        Default_FullText_Language = Keyword.Default_Fulltext_Language
    }
}
