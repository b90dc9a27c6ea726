/*
 * Stores the sequence matcher for a field list's OraFieldListItem items, supplied once through the
 * constructor.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public partial class OraFieldListMatcher: BaseTypeMatcher {
		private ISeqMatcher<OraFieldListItem> ItemsPropMatcher;
		public OraFieldListMatcher(
				ISeqMatcher<OraFieldListItem> ItemsPropMatcher) {
			this.ItemsPropMatcher = ItemsPropMatcher;
		}
	}
}
