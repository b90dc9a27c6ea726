/*
 * Holds the sub-matcher for the AlterNicknameName property of a Db2AlterNicknameLocalNameClause
 * matcher, which the constructor stores in a private field.
 */
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public partial class Db2AlterNicknameLocalNameClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			private Zenletia.Common.Tools.Matching.IMatcher AlterNicknameNamePropMatcher;

			public Db2AlterNicknameLocalNameClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher AlterNicknameNamePropMatcher) {
				this.AlterNicknameNamePropMatcher = AlterNicknameNamePropMatcher;
			}
		}
	}
}
