/*
 * Adds to VtForCursorBodyMatcher two fields: a plain matcher for CursorName and an OptionMatcher
 * for Arguments, which may be unspecified.
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public partial class VtForCursorBodyMatcher
	: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		private global::Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher;

		private global::Zenletia.Common.Tools.Matching.OptionMatcher ArgumentsPropMatcher;
	}
}
