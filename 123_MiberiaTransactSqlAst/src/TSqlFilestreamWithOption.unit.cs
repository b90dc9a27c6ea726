/*
 * Declares the four token fields of TSqlFilestreamWithOption; the First and After attributes fix
 * their order, which GetSlot and the Serializer follow.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlFilestreamWithOption : TSqlRestoreOption
    {
        [First]
        public readonly TSqlKeyword Filestream;
        [After("Filestream")]
        public readonly SqlPunctuator Lpar;
        [After("Lpar")]
        public readonly TSqlKeywordEqualsExpr DirectoryName;
        [After("DirectoryName")]
        public readonly SqlPunctuator Rpar;
    }
}
