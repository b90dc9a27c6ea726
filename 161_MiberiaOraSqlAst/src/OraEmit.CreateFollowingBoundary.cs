/*
 * Builds window-frame boundary nodes: boundaries at the current member, at a preceding or
 * following expression, at an unbounded following end, and the two-ended preceding and following
 * boundaries joined by AND. Each public method supplies keywords or defaults and forwards to an
 * internal Create method that only calls the constructor. BoundaryCurrentMember uses CurrentMember
 * as its default. FollowingBoundary and PrecedingBoundary take already built ends, given as
 * choices between node types.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// A null currentMember is replaced by a new CURRENT MEMBER node built with default
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBoundaryCurrentMember BoundaryCurrentMember(OraCurrentMember currentMember = default)
            => CreateBoundaryCurrentMember(currentMember ?? Instance.CurrentMember());
        [ExcludeFromCodeCoverage]
        internal OraBoundaryCurrentMember CreateBoundaryCurrentMember(OraCurrentMember currentMember)
            => new OraBoundaryCurrentMember(currentMember);
        /// <summary>
        /// Takes a following frame node and passes it unchanged to the constructor through the
        /// internal method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBoundaryExprFollowing BoundaryExprFollowing(SqlWindowFrameFollowing exprPreceding)
            => CreateBoundaryExprFollowing(exprPreceding);
        [ExcludeFromCodeCoverage]
        internal OraBoundaryExprFollowing CreateBoundaryExprFollowing(SqlWindowFrameFollowing exprPreceding)
            => new OraBoundaryExprFollowing(exprPreceding);
        /// <summary>
        /// Takes a preceding frame node and passes it unchanged to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBoundaryExprPreceding BoundaryExprPreceding(SqlWindowFramePreceding exprPreceding)
            => CreateBoundaryExprPreceding(exprPreceding);
        [ExcludeFromCodeCoverage]
        internal OraBoundaryExprPreceding CreateBoundaryExprPreceding(SqlWindowFramePreceding exprPreceding)
            => new OraBoundaryExprPreceding(exprPreceding);
        /// <summary>
        /// The second part is always the PRECEDING keyword, built with the caller's comments.
        /// precedingValue supplies either a keyword or an expression, placed before that keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBoundaryPrecedingFollowing BoundaryPrecedingFollowing(Choice<SqlKeyword, SqlExpr> precedingValue, Comments comments = default)
            => CreateBoundaryPrecedingFollowing(precedingValue, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Preceding, comments));
        [ExcludeFromCodeCoverage]
        internal OraBoundaryPrecedingFollowing CreateBoundaryPrecedingFollowing(Choice<SqlKeyword, SqlExpr> precedingValue, SqlKeyword preceding)
            => new OraBoundaryPrecedingFollowing(precedingValue, preceding);
        /// <summary>
        /// A null argument is replaced by SqlEmit.Instance.UnboundedFollowing(), which is called
        /// here with no arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBoundaryUnboundedFollowing BoundaryUnboundedFollowing(SqlUnboundedFollowing unboundedFollowing = default)
            => CreateBoundaryUnboundedFollowing(unboundedFollowing ?? SqlEmit.Instance.UnboundedFollowing());
        [ExcludeFromCodeCoverage]
        internal OraBoundaryUnboundedFollowing CreateBoundaryUnboundedFollowing(SqlUnboundedFollowing unboundedFollowing)
            => new OraBoundaryUnboundedFollowing(unboundedFollowing);
        /// <summary>
        /// Both CURRENT and MEMBER come from SqlEmit's keyword set and share the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCurrentMember CurrentMember(Comments comments = default)
            => CreateCurrentMember(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Current, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Member, comments));
        [ExcludeFromCodeCoverage]
        internal OraCurrentMember CreateCurrentMember(SqlKeyword current, SqlKeyword member)
            => new OraCurrentMember(current, member);
        /// <summary>
        /// The AND keyword sits between followingValue, which is a current member or a following
        /// frame, and precedingEnd, which is a following frame or an unbounded following node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFollowingBoundary FollowingBoundary(Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue, Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd, Comments comments = default)
            => CreateFollowingBoundary(followingValue, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.And, comments), precedingEnd);
        [ExcludeFromCodeCoverage]
        internal OraFollowingBoundary CreateFollowingBoundary(Choice<OraCurrentMember, SqlWindowFrameFollowing> followingValue, SqlKeyword @and, Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing> precedingEnd)
            => new OraFollowingBoundary(followingValue, @and, precedingEnd);
        /// <summary>
        /// Mirrors FollowingBoundary. precedingValue is an unbounded or frame preceding node, AND
        /// is built with the caller's comments, and boundaryEnd is taken as already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPrecedingBoundary PrecedingBoundary(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue, OraPrecedingBoundaryEnd boundaryEnd, Comments comments = default)
            => CreatePrecedingBoundary(precedingValue, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.And, comments), boundaryEnd);
        [ExcludeFromCodeCoverage]
        internal OraPrecedingBoundary CreatePrecedingBoundary(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue, SqlKeyword @and, OraPrecedingBoundaryEnd boundaryEnd)
            => new OraPrecedingBoundary(precedingValue, @and, boundaryEnd);
    }
}
