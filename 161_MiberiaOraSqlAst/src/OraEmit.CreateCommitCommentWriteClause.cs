/*
 * Builds a commit clause node that holds an optional comment clause and an optional write clause.
 * The public method wraps its possibly-null arguments in Option, and the internal method chooses
 * which constructor to call.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraCommitCommentWriteClause CommitCommentWriteClause(OraCommentClause comment = null, OraWriteClause write = null)
            => CreateCommitCommentWriteClause(Option.New(comment), Option.New(write));
        [ExcludeFromCodeCoverage]
        internal OraCommitCommentWriteClause CreateCommitCommentWriteClause(Option<OraCommentClause> comment, Option<OraWriteClause> write)
        {
            // When both parts are absent, a default LocationInfo is passed by reference to the
            // other constructor overload. Otherwise the two-argument overload is used.
            if (!comment.HasValue && !write.HasValue)
            {
                var location = default(LocationInfo);
                return new OraCommitCommentWriteClause(comment, write, ref location);
            }
            return new OraCommitCommentWriteClause(comment, write);
        }
    }
}
