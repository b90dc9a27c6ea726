/*
 * Wraps a COMMENT node made by Comment as a table comment: TableComment forwards it to
 * CreateTableComment, which calls the constructor. No tokens are created, so the comment keeps the
 * comments it was built with.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvTableComment TableComment
        (
            HvComment tableComment
        )
        {
            return CreateTableComment
            (
                tableComment: tableComment
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvTableComment CreateTableComment(HvComment tableComment)
        {
            return new HvTableComment
            (
                tableComment: tableComment
            );
        }
    }
}
