/*
 * Matchers that test whether an Oracle SQL syntax-tree node fits a structural pattern, one class
 * per node type. Each matcher checks the node's runtime type, then runs one sub-matcher per
 * property in a fixed order. Match stops at the first failing property and otherwise folds every
 * sub-result into one with Combine. MultiMatchCompound passes a binding result through the
 * property matchers with nested loops and yields every binding that gets through all of them.
 * GenerateMatchinePattern writes the same structure as text, listing properties in the same order
 * that Match checks them.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {

public partial class OraCreateSynonymMatcher : BaseTypeMatcher {

/// <summary>
/// Stores one matcher per property. The four optional properties take an OptionMatcher, whose
/// Specified flag says whether the pattern expects the property to be present. SynonymName and
/// ObjectName are always matched, so they take a plain IMatcher.
/// </summary>
public OraCreateSynonymMatcher ( OptionMatcher OrReplacePropMatcher, OptionMatcher NonEditionableKeywordPropMatcher, OptionMatcher PublicPropMatcher, IMatcher SynonymNamePropMatcher, OptionMatcher SharingPropMatcher, IMatcher ObjectNamePropMatcher ) {
this.OrReplacePropMatcher = OrReplacePropMatcher;
this.NonEditionableKeywordPropMatcher = NonEditionableKeywordPropMatcher;
this.PublicPropMatcher = PublicPropMatcher;
this.SynonymNamePropMatcher = SynonymNamePropMatcher;
this.SharingPropMatcher = SharingPropMatcher;
this.ObjectNamePropMatcher = ObjectNamePropMatcher;
}

/// <summary>
/// Checks properties in this order: OrReplace, NonEditionableKeyword, Public, SynonymName, Sharing,
/// ObjectName. The first failure is returned as it is, without being folded into result, so the
/// caller sees which sub-result failed.
/// </summary>
public override IMatchResult Match ( ICompound compound ) {
		if (compound is OraCreateSynonym) {
		var _ = (OraCreateSynonym)compound;
		IMatchResult result = new MatchResult(true);
		IMatchResult subResult;
		// Presence must agree. If the node has OrReplace and the pattern specifies it, the inner
		// matcher decides. If both lack it, the property matches trivially. If exactly one has it,
		// for example the node has OR REPLACE but the pattern leaves it unspecified, the whole
		// match fails.
		if (_.OrReplace.HasValue && OrReplacePropMatcher.Specified) {
			subResult = OrReplacePropMatcher.Matcher.MatchCompound(_.OrReplace.Value);
		} else if (!_.OrReplace.HasValue && !OrReplacePropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		if (_.NonEditionableKeyword.HasValue && NonEditionableKeywordPropMatcher.Specified) {
			// NonEditionableKeyword and Public are matched with MatchAtom instead of
			// MatchCompound, because their values are atoms and not compound nodes.
			subResult = NonEditionableKeywordPropMatcher.Matcher.MatchAtom(_.NonEditionableKeyword.Value);
		} else if (!_.NonEditionableKeyword.HasValue && !NonEditionableKeywordPropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		if (_.Public.HasValue && PublicPropMatcher.Specified) {
			subResult = PublicPropMatcher.Matcher.MatchAtom(_.Public.Value);
		} else if (!_.Public.HasValue && !PublicPropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		// SynonymName has no presence check and is always handed to its matcher.
		subResult = SynonymNamePropMatcher.MatchCompound(_.SynonymName);
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		if (_.Sharing.HasValue && SharingPropMatcher.Specified) {
			subResult = SharingPropMatcher.Matcher.MatchCompound(_.Sharing.Value);
		} else if (!_.Sharing.HasValue && !SharingPropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		subResult = ObjectNamePropMatcher.MatchCompound(_.ObjectName);
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		// Reaching this point means all six properties passed. The returned result carries
		// everything gathered by the Combine calls.
		return result;
		} else {
		// Any node that is not an OraCreateSynonym fails outright, before any property is
		// examined.
		return MatchResult.Fail;
		}
}

/// <summary>
/// Enumerates every way the node can match, starting from the binding currBs. Each property's
/// matcher is called with the binding produced by the property before it, so each yielded result
/// has passed through all six properties in Match's order.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
IMatchResult currB = currBs;
if (compound is OraCreateSynonym) {
var c = (OraCreateSynonym)compound;
IEnumerable<IMatchResult> tmpOrReplace;
if (c.OrReplace.HasValue && OrReplacePropMatcher.Specified) {
 tmpOrReplace = OrReplacePropMatcher.Matcher.MultiMatchCompound(c.OrReplace.Value, currB, ctxt);
} else if (!c.OrReplace.HasValue && !OrReplacePropMatcher.Specified) {
 tmpOrReplace = MatchResult.SingleElementSequence(currB);
} else {
// The presence mismatch depends only on the node and the matcher, never on the binding, so this
// ends the whole sequence before anything is yielded. The same holds for the later yield break
// statements.
yield break;
}
// currB is reassigned from each loop's own element before the next matcher is called. When an
// inner loop finishes, the outer loop's next element overwrites it, so a binding from one branch
// never carries into another.
foreach (var curr_OrReplace in tmpOrReplace) {
currB = curr_OrReplace;
IEnumerable<IMatchResult> tmpNonEditionableKeyword;
if (c.NonEditionableKeyword.HasValue && NonEditionableKeywordPropMatcher.Specified) {
 tmpNonEditionableKeyword = NonEditionableKeywordPropMatcher.Matcher.MultiMatchAtom(c.NonEditionableKeyword.Value, currB, ctxt);
} else if (!c.NonEditionableKeyword.HasValue && !NonEditionableKeywordPropMatcher.Specified) {
 tmpNonEditionableKeyword = MatchResult.SingleElementSequence(currB);
} else {
yield break;
}
foreach (var curr_NonEditionableKeyword in tmpNonEditionableKeyword) {
currB = curr_NonEditionableKeyword;
IEnumerable<IMatchResult> tmpPublic;
if (c.Public.HasValue && PublicPropMatcher.Specified) {
 tmpPublic = PublicPropMatcher.Matcher.MultiMatchAtom(c.Public.Value, currB, ctxt);
} else if (!c.Public.HasValue && !PublicPropMatcher.Specified) {
 tmpPublic = MatchResult.SingleElementSequence(currB);
} else {
yield break;
}
foreach (var curr_Public in tmpPublic) {
currB = curr_Public;
// A required property. If its matcher yields nothing for this binding, this branch adds no
// results.
foreach (var curr_SynonymName in SynonymNamePropMatcher.MultiMatchCompound(c.SynonymName, currB, ctxt)) {
currB = curr_SynonymName;
IEnumerable<IMatchResult> tmpSharing;
if (c.Sharing.HasValue && SharingPropMatcher.Specified) {
 tmpSharing = SharingPropMatcher.Matcher.MultiMatchCompound(c.Sharing.Value, currB, ctxt);
} else if (!c.Sharing.HasValue && !SharingPropMatcher.Specified) {
 tmpSharing = MatchResult.SingleElementSequence(currB);
} else {
yield break;
}
foreach (var curr_Sharing in tmpSharing) {
currB = curr_Sharing;
foreach (var curr_ObjectName in ObjectNamePropMatcher.MultiMatchCompound(c.ObjectName, currB, ctxt)) {
currB = curr_ObjectName;
// Yields the binding after ObjectName, the last property, has been applied.
yield return currB;
}
}
}
}
}
}
}
}

/// <summary>
/// Writes "(OraCreateSynonym _: (" followed by one "(@`_.Prop` :" plus the sub-matcher's own
/// pattern for each property. Each entry ends with ")", entries are joined by "&amp;", and the
/// whole pattern is closed by two ")".
/// </summary>
public override void GenerateMatchinePattern ( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraCreateSynonym _");
 builder.Append(": ("); //internal tometa
builder.Append("(");
builder.Append("@`_.OrReplace` :");
OrReplacePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.NonEditionableKeyword` :");
NonEditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Public` :");
PublicPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.SynonymName` :");
SynonymNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Sharing` :");
SharingPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ObjectName` :");
ObjectNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")"); // end ternary operation
builder.Append(")");
}

}

/// <summary>
/// Matches OraCurrentEdition nodes. The node has no properties to check, so only its type is
/// tested.
/// </summary>
public class OraCurrentEditionMatcher : BaseTypeMatcher {

public OraCurrentEditionMatcher (  ) {
}

public override IMatchResult Match ( ICompound compound ) {
		if (compound is OraCurrentEdition) {
		var _ = (OraCurrentEdition)compound;
		return new MatchResult(true);
		} else {
		return MatchResult.Fail;
		}
}

/// <summary>
/// For a matching node, yields the incoming binding once and unchanged. For any other node, yields
/// nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
IMatchResult currB = currBs;
if (compound is OraCurrentEdition) {
var _ = (OraCurrentEdition)compound;
yield return currB;
} else {
yield break;
}
}

/// <summary>
/// The pattern has only the type and binder, with no property section.
/// </summary>
public override void GenerateMatchinePattern ( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraCurrentEdition _");
builder.Append(")");
}

}

/// <summary>
/// Name is required and is always matched. Dblink is optional and follows the same
/// presence-agreement rule as the other OptionMatcher properties.
/// </summary>
public class OraDataBaseLinkRefMatcher : BaseTypeMatcher {

private IMatcher NamePropMatcher;
private OptionMatcher DblinkPropMatcher;
public OraDataBaseLinkRefMatcher ( IMatcher NamePropMatcher, OptionMatcher DblinkPropMatcher ) {
this.NamePropMatcher = NamePropMatcher;
this.DblinkPropMatcher = DblinkPropMatcher;
}

public override IMatchResult Match ( ICompound compound ) {
		if (compound is OraDataBaseLinkRef) {
		var _ = (OraDataBaseLinkRef)compound;
		IMatchResult result = new MatchResult(true);
		IMatchResult subResult;
		subResult = NamePropMatcher.MatchCompound(_.Name);
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		if (_.Dblink.HasValue && DblinkPropMatcher.Specified) {
			subResult = DblinkPropMatcher.Matcher.MatchCompound(_.Dblink.Value);
		} else if (!_.Dblink.HasValue && !DblinkPropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		return result;
		} else {
		return MatchResult.Fail;
		}
}

public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
IMatchResult currB = currBs;
if (compound is OraDataBaseLinkRef) {
var c = (OraDataBaseLinkRef)compound;
// Name is matched first, and each of its bindings becomes the starting binding for the Dblink
// step.
foreach (var curr_Name in NamePropMatcher.MultiMatchCompound(c.Name, currB, ctxt)) {
currB = curr_Name;
IEnumerable<IMatchResult> tmpDblink;
if (c.Dblink.HasValue && DblinkPropMatcher.Specified) {
 tmpDblink = DblinkPropMatcher.Matcher.MultiMatchCompound(c.Dblink.Value, currB, ctxt);
} else if (!c.Dblink.HasValue && !DblinkPropMatcher.Specified) {
 tmpDblink = MatchResult.SingleElementSequence(currB);
} else {
// Reached when exactly one of the node and the pattern has a Dblink. No result is ever yielded in
// that case.
yield break;
}
foreach (var curr_Dblink in tmpDblink) {
currB = curr_Dblink;
yield return currB;
}
}
}
}

/// <summary>
/// Same pattern layout as the other matchers, with Name and Dblink joined by "&amp;".
/// </summary>
public override void GenerateMatchinePattern ( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraDataBaseLinkRef _");
 builder.Append(": ("); //internal tometa
builder.Append("(");
builder.Append("@`_.Name` :");
NamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Dblink` :");
DblinkPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")"); // end ternary operation
builder.Append(")");
}

}

/// <summary>
/// Both properties are required, so no presence checks are needed. Each one is simply handed to its
/// matcher.
/// </summary>
public class OraDbLinkAuthenticationClauseMatcher : BaseTypeMatcher {

private IMatcher UserNamePropMatcher;
private IMatcher IdentifiedByPasswordPropMatcher;
public OraDbLinkAuthenticationClauseMatcher ( IMatcher UserNamePropMatcher, IMatcher IdentifiedByPasswordPropMatcher ) {
this.UserNamePropMatcher = UserNamePropMatcher;
this.IdentifiedByPasswordPropMatcher = IdentifiedByPasswordPropMatcher;
}

public override IMatchResult Match ( ICompound compound ) {
		if (compound is OraDbLinkAuthenticationClause) {
		var _ = (OraDbLinkAuthenticationClause)compound;
		IMatchResult result = new MatchResult(true);
		IMatchResult subResult;
		subResult = UserNamePropMatcher.MatchCompound(_.UserName);
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		subResult = IdentifiedByPasswordPropMatcher.MatchCompound(_.IdentifiedByPassword);
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		return result;
		} else {
		return MatchResult.Fail;
		}
}

public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
IMatchResult currB = currBs;
if (compound is OraDbLinkAuthenticationClause) {
var c = (OraDbLinkAuthenticationClause)compound;
// The results are the nested product: every IdentifiedByPassword binding reached from every
// UserName binding. If either matcher yields nothing, so does this method.
foreach (var curr_UserName in UserNamePropMatcher.MultiMatchCompound(c.UserName, currB, ctxt)) {
currB = curr_UserName;
foreach (var curr_IdentifiedByPassword in IdentifiedByPasswordPropMatcher.MultiMatchCompound(c.IdentifiedByPassword, currB, ctxt)) {
currB = curr_IdentifiedByPassword;
yield return currB;
}
}
}
}

public override void GenerateMatchinePattern ( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraDbLinkAuthenticationClause _");
 builder.Append(": ("); //internal tometa
builder.Append("(");
builder.Append("@`_.UserName` :");
UserNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.IdentifiedByPassword` :");
IdentifiedByPasswordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")"); // end ternary operation
builder.Append(")");
}

}

/// <summary>
/// Property holds one of two alternatives, selected by Kind. The ChoiceMatcher carries the Kind the
/// pattern expects and the matcher to apply to it.
/// </summary>
public class OraDbLinkPropertyMatcher : BaseTypeMatcher {

private ChoiceMatcher PropertyPropMatcher;
public OraDbLinkPropertyMatcher ( ChoiceMatcher PropertyPropMatcher ) {
this.PropertyPropMatcher = PropertyPropMatcher;
}

public override IMatchResult Match ( ICompound compound ) {
		if (compound is OraDbLinkProperty) {
		var _ = (OraDbLinkProperty)compound;
		IMatchResult result = new MatchResult(true);
		IMatchResult subResult;
		// The kinds must be equal first. For example, node Kind 2 with matcher Kind 2 applies the
		// matcher to Value2, while node Kind 1 with matcher Kind 2 fails.
		if (_.Property.Kind == PropertyPropMatcher.Kind) {
			if (_.Property.Kind == 1) {
				subResult = PropertyPropMatcher.Matcher.MatchCompound(_.Property.Value1);
			} else if (_.Property.Kind == 2) {
				subResult = PropertyPropMatcher.Matcher.MatchCompound(_.Property.Value2);
			} else {
				// Kinds that agree but are neither 1 nor 2 also fail.
				subResult = MatchResult.Fail;
			}
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		return result;
		} else {
		return MatchResult.Fail;
		}
}

public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
IMatchResult currB = currBs;
if (compound is OraDbLinkProperty) {
var c = (OraDbLinkProperty)compound;
// Yields nothing when the kinds differ or the kind is neither 1 nor 2. Otherwise it yields every
// binding the inner matcher produces for the selected value.
if (c.Property.Kind == PropertyPropMatcher.Kind) {
if (c.Property.Kind == 1) {
 foreach (var curr_Property in PropertyPropMatcher.Matcher.MultiMatchCompound(c.Property.Value1, currB, ctxt)) {
currB = curr_Property;
yield return currB;
}
}
else if (c.Property.Kind == 2) {
 foreach (var curr_Property in PropertyPropMatcher.Matcher.MultiMatchCompound(c.Property.Value2, currB, ctxt)) {
currB = curr_Property;
yield return currB;
}
}
}
}
}

public override void GenerateMatchinePattern ( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraDbLinkProperty _");
 builder.Append(": ("); //internal tometa
builder.Append("(");
builder.Append("@`_.Property` :");
PropertyPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")"); // end ternary operation
builder.Append(")");
}

}

/// <summary>
/// Checks the one required property, Collattion, with the name spelled as it is on the node type.
/// </summary>
public class OraDefaultCollationClauseMatcher : BaseTypeMatcher {

private IMatcher CollattionPropMatcher;
public OraDefaultCollationClauseMatcher ( IMatcher CollattionPropMatcher ) {
this.CollattionPropMatcher = CollattionPropMatcher;
}

public override IMatchResult Match ( ICompound compound ) {
		if (compound is OraDefaultCollationClause) {
		var _ = (OraDefaultCollationClause)compound;
		IMatchResult result = new MatchResult(true);
		IMatchResult subResult;
		subResult = CollattionPropMatcher.MatchCompound(_.Collattion);
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		return result;
		} else {
		return MatchResult.Fail;
		}
}

public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
IMatchResult currB = currBs;
if (compound is OraDefaultCollationClause) {
var c = (OraDefaultCollationClause)compound;
foreach (var curr_Collattion in CollattionPropMatcher.MultiMatchCompound(c.Collattion, currB, ctxt)) {
currB = curr_Collattion;
yield return currB;
}
}
}

public override void GenerateMatchinePattern ( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraDefaultCollationClause _");
 builder.Append(": ("); //internal tometa
builder.Append("(");
builder.Append("@`_.Collattion` :");
CollattionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")"); // end ternary operation
builder.Append(")");
}

}

public partial class OraDeleteStatementMatcher : BaseTypeMatcher {

/// <summary>
/// Every property of a delete statement handled here is optional. Each one is matched only when the
/// node's presence and the pattern's Specified flag agree.
/// </summary>
private OptionMatcher FromClausePropMatcher;
private OptionMatcher WherePropMatcher;
private OptionMatcher UsingPropMatcher;
private OptionMatcher ReturningClausePropMatcher;
private OptionMatcher ErrorLoggingPropMatcher;
/// <summary>
/// The arguments are stored in the order Match checks them, which runs from FromClause to
/// ErrorLogging.
/// </summary>
public OraDeleteStatementMatcher ( OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher ReturningClausePropMatcher, OptionMatcher ErrorLoggingPropMatcher ) {
this.FromClausePropMatcher = FromClausePropMatcher;
this.WherePropMatcher = WherePropMatcher;
this.UsingPropMatcher = UsingPropMatcher;
this.ReturningClausePropMatcher = ReturningClausePropMatcher;
this.ErrorLoggingPropMatcher = ErrorLoggingPropMatcher;
}

/// <summary>
/// Works like the other Match methods: the first failing property is returned at once, and a
/// non-delete node fails before any property is read.
/// </summary>
public override IMatchResult Match ( ICompound compound ) {
		if (compound is OraDeleteStatement) {
		var _ = (OraDeleteStatement)compound;
		IMatchResult result = new MatchResult(true);
		IMatchResult subResult;
		if (_.FromClause.HasValue && FromClausePropMatcher.Specified) {
			subResult = FromClausePropMatcher.Matcher.MatchCompound(_.FromClause.Value);
		} else if (!_.FromClause.HasValue && !FromClausePropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		// Where and Using are read through a cast to SqlDelete. Member lookup therefore uses
		// SqlDelete's declarations, even if OraDeleteStatement declares members with the same
		// names.
		if (((SqlDelete)_).Where.HasValue && WherePropMatcher.Specified) {
			subResult = WherePropMatcher.Matcher.MatchCompound(((SqlDelete)_).Where.Value);
		} else if (!((SqlDelete)_).Where.HasValue && !WherePropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		if (((SqlDelete)_).Using.HasValue && UsingPropMatcher.Specified) {
			subResult = UsingPropMatcher.Matcher.MatchCompound(((SqlDelete)_).Using.Value);
		} else if (!((SqlDelete)_).Using.HasValue && !UsingPropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		// ReturningClause and ErrorLogging are read directly from the node, without the cast, and
		// use the same presence rule.
		if (_.ReturningClause.HasValue && ReturningClausePropMatcher.Specified) {
			subResult = ReturningClausePropMatcher.Matcher.MatchCompound(_.ReturningClause.Value);
		} else if (!_.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		if (_.ErrorLogging.HasValue && ErrorLoggingPropMatcher.Specified) {
			subResult = ErrorLoggingPropMatcher.Matcher.MatchCompound(_.ErrorLogging.Value);
		} else if (!_.ErrorLogging.HasValue && !ErrorLoggingPropMatcher.Specified) {
			subResult = new MatchResult(true);
		} else {
			subResult = MatchResult.Fail;
		}
		if (!subResult.Success) { return subResult; }
		result = result.Combine(subResult);
		// Returned only after all five optional properties have either matched or been absent on
		// both sides.
		return result;
		} else {
		return MatchResult.Fail;
		}
}

}

}
