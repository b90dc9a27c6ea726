/*
 * Matchers that test whether an AST node of one Ora type has the expected shape, one class per
 * node type. Each matcher hands every property of the node to a sub-matcher supplied at
 * construction. Match checks the properties in a fixed order, stops at the first failure, and
 * otherwise combines all sub-results into one. MultiMatchCompound walks the same properties as
 * nested lazy loops, passing each property's result on as the current state for the next, so every
 * combination of alternatives reaches the caller. GenerateMatchinePattern writes a textual pattern
 * with one parenthesized `@` clause per property, in the same order.
 */
using System.Collections;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.ComponentModel.Composition;

using System.Text;

using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Sql.Ast.AMG {
public abstract partial class MatcherProcessor : BaseMatcherProcessor {
public partial class OraFieldListMatcher : BaseTypeMatcher {

/// <summary>
/// Any compound that is not an OraFieldList yields MatchResult.Fail. Otherwise the Items list is
/// matched from position 0, and a failing items result is returned as it is rather than replaced by
/// Fail.
/// </summary>
public override IMatchResult Match( ICompound compound ) {
IMatchResult result;
if(compound is OraFieldList) {
OraFieldList node = (OraFieldList)compound;
result = new MatchResult(true);
IMatchResult vResult = ItemsPropMatcher.Match(0, node.Items);
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
} else {
result = MatchResult.Fail;
}
return result;

}

/// <summary>
/// A compound of another type produces an empty sequence, not a failure result. Each yielded result
/// is one way the Items list matched, starting from the bindings in currBs.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
IMatchResult curr = currBs;
if(compound is OraFieldList) {
OraFieldList node = (OraFieldList)compound;
foreach(IMatchResult item in this.ItemsPropMatcher.MultiMatch(0, node.Items, curr, ctxt )) {
curr = item; yield return curr;}
}
}
/// <summary>
/// The output has the form "(OraFieldList _: ((@`_.Items` :X)))", where X is whatever the items
/// matcher appends.
/// </summary>
public override void GenerateMatchinePattern( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraFieldList _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Items` :");
this.ItemsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

/// <summary>
/// Matches OraFieldListItem nodes. FieldName is a two-kind choice, and the other five properties
/// are optional, each paired with an OptionMatcher whose Specified flag says whether the pattern
/// expects that property to be present.
/// </summary>
public class OraFieldListItemMatcher : BaseTypeMatcher {
/// <summary>
/// The Kind of this choice must equal the node's FieldName.Kind, or the item fails without calling
/// the inner matcher.
/// </summary>
private ChoiceMatcher FieldNamePropMatcher;
private OptionMatcher PosSpecPropMatcher;
private OptionMatcher DataTypeSpecPropMatcher;
private OptionMatcher InitSpecPropMatcher;
private OptionMatcher LLSClausePropMatcher;
private OptionMatcher CommaPropMatcher;

public OraFieldListItemMatcher(ChoiceMatcher FieldNamePropMatcher, OptionMatcher PosSpecPropMatcher, OptionMatcher DataTypeSpecPropMatcher, OptionMatcher InitSpecPropMatcher, OptionMatcher LLSClausePropMatcher, OptionMatcher CommaPropMatcher) {
this.FieldNamePropMatcher = FieldNamePropMatcher;
this.PosSpecPropMatcher = PosSpecPropMatcher;
this.DataTypeSpecPropMatcher = DataTypeSpecPropMatcher;
this.InitSpecPropMatcher = InitSpecPropMatcher;
this.LLSClausePropMatcher = LLSClausePropMatcher;
this.CommaPropMatcher = CommaPropMatcher;
}
public override IMatchResult Match( ICompound compound ) {
IMatchResult result;
if(compound is OraFieldListItem) {
OraFieldListItem node = (OraFieldListItem)compound;
result = new MatchResult(true);
IMatchResult vResult;
// The kinds must agree first. Kind 1 carries a compound (Value1) and goes to MatchCompound; kind 2
// carries an atom (Value2) and goes to MatchAtom. Any other kind fails even when both sides agree
// on it.
if(node.FieldName.Kind == this.FieldNamePropMatcher.Kind) {
if(node.FieldName.Kind == 1) {
vResult = this.FieldNamePropMatcher.Matcher.MatchCompound( node.FieldName.Value1 );
} else if(node.FieldName.Kind == 2) {
vResult = this.FieldNamePropMatcher.Matcher.MatchAtom( node.FieldName.Value2 );
} else {
vResult = MatchResult.Fail;
}
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
// Rule for each optional property: present on both sides means delegate to the inner matcher;
// absent on both sides means success with nothing added; present on only one side means Fail. For
// example, a node with a PosSpec against an unspecified PosSpec matcher fails here.
if(node.PosSpec.HasValue && this.PosSpecPropMatcher.Specified) {
vResult = this.PosSpecPropMatcher.Matcher.MatchCompound( node.PosSpec.Value );
} else if(!node.PosSpec.HasValue && !this.PosSpecPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
if(node.DataTypeSpec.HasValue && this.DataTypeSpecPropMatcher.Specified) {
vResult = this.DataTypeSpecPropMatcher.Matcher.MatchCompound( node.DataTypeSpec.Value );
} else if(!node.DataTypeSpec.HasValue && !this.DataTypeSpecPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
// InitSpec follows the same three-way presence rule as PosSpec and DataTypeSpec. It is only
// reached if every earlier property succeeded, because each failure returns immediately.
if(node.InitSpec.HasValue && this.InitSpecPropMatcher.Specified) {
vResult = this.InitSpecPropMatcher.Matcher.MatchCompound( node.InitSpec.Value );
} else if(!node.InitSpec.HasValue && !this.InitSpecPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
if(node.LLSClause.HasValue && this.LLSClausePropMatcher.Specified) {
vResult = this.LLSClausePropMatcher.Matcher.MatchCompound( node.LLSClause.Value );
} else if(!node.LLSClause.HasValue && !this.LLSClausePropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
// Comma is the only optional property of the item held as an atom, so it goes through MatchAtom
// instead of MatchCompound.
if(node.Comma.HasValue && this.CommaPropMatcher.Specified) {
vResult = this.CommaPropMatcher.Matcher.MatchAtom( node.Comma.Value );
} else if(!node.Comma.HasValue && !this.CommaPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
} else {
result = MatchResult.Fail;
}
return result;

}

/// <summary>
/// Properties nest in the same order as in Match: FieldName, PosSpec, DataTypeSpec, InitSpec,
/// LLSClause, Comma. Each loop stores its result in curr, so the next property's matcher extends
/// those bindings rather than starting again from currBs.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
IMatchResult curr = currBs;
if(compound is OraFieldListItem) {
OraFieldListItem node = (OraFieldListItem)compound;
if(node.FieldName.Kind == this.FieldNamePropMatcher.Kind) {
IEnumerable<IMatchResult> FieldNameResults;
if(node.FieldName.Kind == 1) {
FieldNameResults = this.FieldNamePropMatcher.Matcher.MultiMatchCompound( node.FieldName.Value1, curr, ctxt);
} else if(node.FieldName.Kind == 2) {
FieldNameResults = this.FieldNamePropMatcher.Matcher.MultiMatchAtom( node.FieldName.Value2, curr, ctxt);
} else {
// An unknown kind ends the enumeration before anything is yielded.
yield break;
}
foreach(IMatchResult FieldNameResult in FieldNameResults) {
IEnumerable<IMatchResult> PosSpecResults;
curr = FieldNameResult;
if(node.PosSpec.HasValue && this.PosSpecPropMatcher.Specified) {
PosSpecResults = this.PosSpecPropMatcher.Matcher.MultiMatchCompound( node.PosSpec.Value, curr, ctxt );
} else if(!node.PosSpec.HasValue && !this.PosSpecPropMatcher.Specified) {
// When the property is absent on both sides, the current state passes through as a single result,
// so the inner loop still runs exactly once.
PosSpecResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
// The presence checks depend only on the node and the matchers, not on curr. A yield break reached
// on one pass would therefore be reached on every pass, and ending the whole enumeration drops no
// valid result.
yield break;
}
foreach(IMatchResult PosSpecResult in PosSpecResults) {
IEnumerable<IMatchResult> DataTypeSpecResults;
curr = PosSpecResult;
if(node.DataTypeSpec.HasValue && this.DataTypeSpecPropMatcher.Specified) {
DataTypeSpecResults = this.DataTypeSpecPropMatcher.Matcher.MultiMatchCompound( node.DataTypeSpec.Value, curr, ctxt );
} else if(!node.DataTypeSpec.HasValue && !this.DataTypeSpecPropMatcher.Specified) {
DataTypeSpecResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
foreach(IMatchResult DataTypeSpecResult in DataTypeSpecResults) {
IEnumerable<IMatchResult> InitSpecResults;
curr = DataTypeSpecResult;
if(node.InitSpec.HasValue && this.InitSpecPropMatcher.Specified) {
InitSpecResults = this.InitSpecPropMatcher.Matcher.MultiMatchCompound( node.InitSpec.Value, curr, ctxt );
} else if(!node.InitSpec.HasValue && !this.InitSpecPropMatcher.Specified) {
InitSpecResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
foreach(IMatchResult InitSpecResult in InitSpecResults) {
IEnumerable<IMatchResult> LLSClauseResults;
curr = InitSpecResult;
if(node.LLSClause.HasValue && this.LLSClausePropMatcher.Specified) {
LLSClauseResults = this.LLSClausePropMatcher.Matcher.MultiMatchCompound( node.LLSClause.Value, curr, ctxt );
} else if(!node.LLSClause.HasValue && !this.LLSClausePropMatcher.Specified) {
LLSClauseResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
// If any inner sequence is empty, nothing below it runs and no result is produced for that branch.
foreach(IMatchResult LLSClauseResult in LLSClauseResults) {
IEnumerable<IMatchResult> CommaResults;
curr = LLSClauseResult;
if(node.Comma.HasValue && this.CommaPropMatcher.Specified) {
CommaResults = this.CommaPropMatcher.Matcher.MultiMatchAtom( node.Comma.Value, curr, ctxt );
} else if(!node.Comma.HasValue && !this.CommaPropMatcher.Specified) {
CommaResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
foreach(IMatchResult CommaResult in CommaResults) {
// Only states that passed all six properties are yielded. For instance, 2 FieldName alternatives
// with 1 result for each later property give 2 yielded results.
curr = CommaResult; yield return curr;}
}
}
}
}
}
}
}
}
/// <summary>
/// The output has the form "(OraFieldListItem _: ((@`_.FieldName` :A)&amp;(@`_.PosSpec`
/// :B)&amp;…&amp;(@`_.Comma` :F)))". The clauses follow the matching order.
/// </summary>
public override void GenerateMatchinePattern( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraFieldListItem _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.FieldName` :");
this.FieldNamePropMatcher.GenerateMatchinePattern( builder );
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.PosSpec` :");
this.PosSpecPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.DataTypeSpec` :");
this.DataTypeSpecPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.InitSpec` :");
this.InitSpecPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.LLSClause` :");
this.LLSClausePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Comma` :");
this.CommaPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

/// <summary>
/// Matches OraFieldListPosSpec nodes. Value is the required two-kind choice. Position, Colon, Plus
/// and EndOrLength are optional atoms under the same presence rule as the item properties.
/// </summary>
public class OraFieldListPosSpecMatcher : BaseTypeMatcher {
private OptionMatcher PositionPropMatcher;
private ChoiceMatcher ValuePropMatcher;
private OptionMatcher ColonPropMatcher;
private OptionMatcher PlusPropMatcher;
private OptionMatcher EndOrLengthPropMatcher;

public OraFieldListPosSpecMatcher(OptionMatcher PositionPropMatcher, ChoiceMatcher ValuePropMatcher, OptionMatcher ColonPropMatcher, OptionMatcher PlusPropMatcher, OptionMatcher EndOrLengthPropMatcher) {
this.PositionPropMatcher = PositionPropMatcher;
this.ValuePropMatcher = ValuePropMatcher;
this.ColonPropMatcher = ColonPropMatcher;
this.PlusPropMatcher = PlusPropMatcher;
this.EndOrLengthPropMatcher = EndOrLengthPropMatcher;
}
public override IMatchResult Match( ICompound compound ) {
IMatchResult result;
if(compound is OraFieldListPosSpec) {
OraFieldListPosSpec node = (OraFieldListPosSpec)compound;
result = new MatchResult(true);
IMatchResult vResult;
// Position is checked before Value, the same order used by MultiMatchCompound and by the generated
// pattern.
if(node.Position.HasValue && this.PositionPropMatcher.Specified) {
vResult = this.PositionPropMatcher.Matcher.MatchAtom( node.Position.Value );
} else if(!node.Position.HasValue && !this.PositionPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
// Kinds are reversed relative to FieldName: here kind 1 is an atom (Value1) and kind 2 is a
// compound (Value2). A kind mismatch, or a kind outside 1 and 2, fails.
if(node.Value.Kind == this.ValuePropMatcher.Kind) {
if(node.Value.Kind == 1) {
vResult = this.ValuePropMatcher.Matcher.MatchAtom( node.Value.Value1 );
} else if(node.Value.Kind == 2) {
vResult = this.ValuePropMatcher.Matcher.MatchCompound( node.Value.Value2 );
} else {
vResult = MatchResult.Fail;
}
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
if(node.Colon.HasValue && this.ColonPropMatcher.Specified) {
vResult = this.ColonPropMatcher.Matcher.MatchAtom( node.Colon.Value );
} else if(!node.Colon.HasValue && !this.ColonPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
if(node.Plus.HasValue && this.PlusPropMatcher.Specified) {
vResult = this.PlusPropMatcher.Matcher.MatchAtom( node.Plus.Value );
} else if(!node.Plus.HasValue && !this.PlusPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
// EndOrLength is the last check, so a node whose optional properties all agree in presence with
// the matchers fails only when an inner matcher rejects a value.
if(node.EndOrLength.HasValue && this.EndOrLengthPropMatcher.Specified) {
vResult = this.EndOrLengthPropMatcher.Matcher.MatchAtom( node.EndOrLength.Value );
} else if(!node.EndOrLength.HasValue && !this.EndOrLengthPropMatcher.Specified) {
vResult = new MatchResult(true);
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
} else {
result = MatchResult.Fail;
}
return result;

}

/// <summary>
/// This nests the loops in the order Position, Value, Colon, Plus, EndOrLength, each extending
/// curr. A Position presence mismatch ends the sequence before any loop starts.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
IMatchResult curr = currBs;
if(compound is OraFieldListPosSpec) {
OraFieldListPosSpec node = (OraFieldListPosSpec)compound;
IEnumerable<IMatchResult> PositionResults;
if(node.Position.HasValue && this.PositionPropMatcher.Specified) {
PositionResults = this.PositionPropMatcher.Matcher.MultiMatchAtom( node.Position.Value, curr, ctxt );
} else if(!node.Position.HasValue && !this.PositionPropMatcher.Specified) {
PositionResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
foreach(IMatchResult PositionResult in PositionResults) {
IEnumerable<IMatchResult> ValueResults;
curr = PositionResult;
// The Value kind test sits inside the Position loop. If Position produced no results, a kind
// mismatch is never reached, and the sequence is empty either way.
if(node.Value.Kind == this.ValuePropMatcher.Kind) {
if(node.Value.Kind == 1) {
ValueResults = this.ValuePropMatcher.Matcher.MultiMatchAtom( node.Value.Value1, curr, ctxt);
} else if(node.Value.Kind == 2) {
ValueResults = this.ValuePropMatcher.Matcher.MultiMatchCompound( node.Value.Value2, curr, ctxt);
} else {
yield break;
}
} else {
yield break;
}
foreach(IMatchResult ValueResult in ValueResults) {
IEnumerable<IMatchResult> ColonResults;
curr = ValueResult;
if(node.Colon.HasValue && this.ColonPropMatcher.Specified) {
ColonResults = this.ColonPropMatcher.Matcher.MultiMatchAtom( node.Colon.Value, curr, ctxt );
} else if(!node.Colon.HasValue && !this.ColonPropMatcher.Specified) {
ColonResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
foreach(IMatchResult ColonResult in ColonResults) {
IEnumerable<IMatchResult> PlusResults;
curr = ColonResult;
if(node.Plus.HasValue && this.PlusPropMatcher.Specified) {
PlusResults = this.PlusPropMatcher.Matcher.MultiMatchAtom( node.Plus.Value, curr, ctxt );
} else if(!node.Plus.HasValue && !this.PlusPropMatcher.Specified) {
PlusResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
foreach(IMatchResult PlusResult in PlusResults) {
IEnumerable<IMatchResult> EndOrLengthResults;
curr = PlusResult;
if(node.EndOrLength.HasValue && this.EndOrLengthPropMatcher.Specified) {
EndOrLengthResults = this.EndOrLengthPropMatcher.Matcher.MultiMatchAtom( node.EndOrLength.Value, curr, ctxt );
} else if(!node.EndOrLength.HasValue && !this.EndOrLengthPropMatcher.Specified) {
EndOrLengthResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
} else {
yield break;
}
foreach(IMatchResult EndOrLengthResult in EndOrLengthResults) {
// Every yielded state carries bindings from all five properties, built on top of currBs.
curr = EndOrLengthResult; yield return curr;}
}
}
}
}
}
}
/// <summary>
/// The output has the form "(OraFieldListPosSpec _: ((@`_.Position` :A)&amp;(@`_.Value`
/// :B)&amp;(@`_.Colon` :C)&amp;(@`_.Plus` :D)&amp;(@`_.EndOrLength` :E)))".
/// </summary>
public override void GenerateMatchinePattern( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraFieldListPosSpec _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Position` :");
this.PositionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Value` :");
this.ValuePropMatcher.GenerateMatchinePattern( builder );
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Colon` :");
this.ColonPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Plus` :");
this.PlusPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.EndOrLength` :");
this.EndOrLengthPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

/// <summary>
/// Matches OraFieldOrConstantDefinition nodes through one choice property. Both kinds hold
/// compounds, so the two branches differ only in which value, Value1 or Value2, is read.
/// </summary>
public class OraFieldOrConstantDefinitionMatcher : BaseTypeMatcher {
private ChoiceMatcher FieldNameOrConstantPropMatcher;

public OraFieldOrConstantDefinitionMatcher(ChoiceMatcher FieldNameOrConstantPropMatcher) {
this.FieldNameOrConstantPropMatcher = FieldNameOrConstantPropMatcher;
}
public override IMatchResult Match( ICompound compound ) {
IMatchResult result;
if(compound is OraFieldOrConstantDefinition) {
OraFieldOrConstantDefinition node = (OraFieldOrConstantDefinition)compound;
result = new MatchResult(true);
IMatchResult vResult;
// A kind mismatch, or a kind other than 1 or 2, yields Fail without calling the inner matcher.
if(node.FieldNameOrConstant.Kind == this.FieldNameOrConstantPropMatcher.Kind) {
if(node.FieldNameOrConstant.Kind == 1) {
vResult = this.FieldNameOrConstantPropMatcher.Matcher.MatchCompound( node.FieldNameOrConstant.Value1 );
} else if(node.FieldNameOrConstant.Kind == 2) {
vResult = this.FieldNameOrConstantPropMatcher.Matcher.MatchCompound( node.FieldNameOrConstant.Value2 );
} else {
vResult = MatchResult.Fail;
}
} else {
vResult = MatchResult.Fail;
}
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
} else {
result = MatchResult.Fail;
}
return result;

}

public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
IMatchResult curr = currBs;
if(compound is OraFieldOrConstantDefinition) {
OraFieldOrConstantDefinition node = (OraFieldOrConstantDefinition)compound;
// On a kind mismatch the if body is skipped and the method ends with no results. An unknown kind
// ends the sequence through yield break.
if(node.FieldNameOrConstant.Kind == this.FieldNameOrConstantPropMatcher.Kind) {
IEnumerable<IMatchResult> FieldNameOrConstantResults;
if(node.FieldNameOrConstant.Kind == 1) {
FieldNameOrConstantResults = this.FieldNameOrConstantPropMatcher.Matcher.MultiMatchCompound( node.FieldNameOrConstant.Value1, curr, ctxt);
} else if(node.FieldNameOrConstant.Kind == 2) {
FieldNameOrConstantResults = this.FieldNameOrConstantPropMatcher.Matcher.MultiMatchCompound( node.FieldNameOrConstant.Value2, curr, ctxt);
} else {
yield break;
}
foreach(IMatchResult FieldNameOrConstantResult in FieldNameOrConstantResults) {
curr = FieldNameOrConstantResult; yield return curr;}
}
}
}
/// <summary>
/// The output has the form "(OraFieldOrConstantDefinition _: ((@`_.FieldNameOrConstant` :X)))".
/// </summary>
public override void GenerateMatchinePattern( StringBuilder builder ) {
builder.Append("(");
builder.Append("OraFieldOrConstantDefinition _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.FieldNameOrConstant` :");
this.FieldNameOrConstantPropMatcher.GenerateMatchinePattern( builder );
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}

public partial class OraFieldRangeConditionMatcher : BaseTypeMatcher {
/// <summary>
/// These are plain matchers rather than option or choice wrappers. Both bounds are therefore always
/// required and always matched as atoms.
/// </summary>
private IMatcher LowerRangePropMatcher;
private IMatcher UpperRangePropMatcher;

public OraFieldRangeConditionMatcher(IMatcher LowerRangePropMatcher, IMatcher UpperRangePropMatcher) {
this.LowerRangePropMatcher = LowerRangePropMatcher;
this.UpperRangePropMatcher = UpperRangePropMatcher;
}
/// <summary>
/// The lower bound is matched first. The upper bound is tried only if the lower one succeeded, and
/// the first failing result is returned unchanged.
/// </summary>
public override IMatchResult Match( ICompound compound ) {
IMatchResult result;
if(compound is OraFieldRangeCondition) {
OraFieldRangeCondition node = (OraFieldRangeCondition)compound;
result = new MatchResult(true);
IMatchResult vResult;
vResult = this.LowerRangePropMatcher.MatchAtom( node.LowerRange );
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
vResult = this.UpperRangePropMatcher.MatchAtom( node.UpperRange );
if(!vResult.Success) {
return vResult;
}
result = result.Combine(vResult);
} else {
result = MatchResult.Fail;
}
return result;

}

/// <summary>
/// Each lower-bound result becomes the starting state for matching the upper bound. For example, 2
/// lower alternatives with 3 upper alternatives each yield up to 6 results, each carrying bindings
/// from both bounds. Another compound type gives an empty sequence.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
IMatchResult curr = currBs;
if(compound is OraFieldRangeCondition) {
OraFieldRangeCondition node = (OraFieldRangeCondition)compound;
foreach(IMatchResult LowerRangeResult in this.LowerRangePropMatcher.MultiMatchAtom( node.LowerRange, curr, ctxt )) {
curr = LowerRangeResult;
foreach(IMatchResult UpperRangeResult in this.UpperRangePropMatcher.MultiMatchAtom( node.UpperRange, curr, ctxt )) {
curr = UpperRangeResult; yield return curr;}
}
}
}
}
}
}
