/*
 * Matches three kinds of DTSX syntax-tree nodes (external metadata columns, FEFE property nodes
 * and for-each enumerators) against patterns built from one sub-matcher per property, and stores
 * the single option sub-matcher used for for-each enumerator object data. Each matcher offers a
 * single-answer Match, which checks properties in a fixed order and stops at the first failure.
 * Each also offers a MultiMatchCompound iterator that threads the current binding state through
 * nested loops, so every combination of sub-matcher answers is yielded. Optional properties use an
 * OptionMatcher, where the node's value and the matcher's Specified flag must agree: present with
 * present, or absent with absent. GenerateMatchinePattern writes a textual form of the same
 * pattern, listing properties in the order Match checks them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
public partial class DtsxExternalMetadataColumnMatcher : BaseTypeMatcher
{
/// <summary>
/// Checks that the node is a DtsxExternalMetadataColumn, then tests RefId, Name, Description,
/// MappedColumnId, Precision, Scale, Length, DataType, CodePage and Properties in that order,
/// folding each success into result with Combine. The first failing sub-result is returned as is,
/// so later properties are never tested. For example, a column whose Name is absent while the
/// pattern specifies one returns MatchResult.Fail before Description is looked at.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
IMatchResult result;
if (compound is DtsxExternalMetadataColumn)
{
IMatchResult localRes;
var cmp = (DtsxExternalMetadataColumn)compound;
// Seed with a success so Combine has something to fold into; a column whose every property passes
// returns this seed combined with all ten sub-results.
result = new MatchResult(true);
// RefId is required, so its matcher is called directly with no presence check.
localRes = RefIdPropMatcher.MatchCompound(cmp.RefId);
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
// Optional property rule: if the value is present and the matcher is specified, the inner matcher
// decides; if both are absent, the step is a plain success; if only one is present, the step
// fails. The same three-way test repeats for every optional property below.
if (cmp.Name.HasValue && NamePropMatcher.Specified)
{
localRes = NamePropMatcher.Matcher.MatchCompound(cmp.Name.Value);
}
else if ((!cmp.Name.HasValue) && (!NamePropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
// Return the failure itself rather than result, so the caller sees the sub-matcher's failure and
// nothing combined so far.
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.Description.HasValue && DescriptionPropMatcher.Specified)
{
localRes = DescriptionPropMatcher.Matcher.MatchCompound(cmp.Description.Value);
}
else if ((!cmp.Description.HasValue) && (!DescriptionPropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.MappedColumnId.HasValue && MappedColumnIdPropMatcher.Specified)
{
localRes = MappedColumnIdPropMatcher.Matcher.MatchCompound(cmp.MappedColumnId.Value);
}
else if ((!cmp.MappedColumnId.HasValue) && (!MappedColumnIdPropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.Precision.HasValue && PrecisionPropMatcher.Specified)
{
localRes = PrecisionPropMatcher.Matcher.MatchCompound(cmp.Precision.Value);
}
else if ((!cmp.Precision.HasValue) && (!PrecisionPropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.Scale.HasValue && ScalePropMatcher.Specified)
{
localRes = ScalePropMatcher.Matcher.MatchCompound(cmp.Scale.Value);
}
else if ((!cmp.Scale.HasValue) && (!ScalePropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.Length.HasValue && LengthPropMatcher.Specified)
{
localRes = LengthPropMatcher.Matcher.MatchCompound(cmp.Length.Value);
}
else if ((!cmp.Length.HasValue) && (!LengthPropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
// DataType is required like RefId and goes straight to its matcher.
localRes = DataTypePropMatcher.MatchCompound(cmp.DataType);
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.CodePage.HasValue && CodePagePropMatcher.Specified)
{
localRes = CodePagePropMatcher.Matcher.MatchCompound(cmp.CodePage.Value);
}
else if ((!cmp.CodePage.HasValue) && (!CodePagePropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
// Properties is a sequence; the sequence matcher is asked to match starting at position 0 of
// cmp.Properties.
localRes = PropertiesPropMatcher.Match(0, cmp.Properties);
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
}
else
{
// Any other node kind fails outright without touching the sub-matchers.
result = MatchResult.Fail;
}
return result;
}

/// <summary>
/// Lazy iterator that yields every binding state under which all ten properties match. Each
/// property's sub-matcher is enumerated inside the loop of the property before it and receives the
/// state produced there. So if RefId gave two states and Name gave three for each, Description
/// would be tried six times. A non-column node yields an empty sequence rather than a Fail result.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(
ICompound compound, 
IMatchResult currBs, 
IMatchContext ctxt)
{
// cbs carries the state handed to the next sub-matcher. Each loop overwrites it with its current
// element before building the next level's sequence, so deeper levels always start from the outer
// loop's current choice.
IMatchResult cbs = currBs;
if (compound is DtsxExternalMetadataColumn)
{
var cmp = (DtsxExternalMetadataColumn)compound;
foreach (var whr1 in RefIdPropMatcher.MultiMatchCompound(cmp.RefId, cbs, ctxt))
{
IEnumerable<IMatchResult> nameResults;
cbs = whr1;
if (cmp.Name.HasValue && NamePropMatcher.Specified)
{
nameResults = NamePropMatcher.Matcher.MultiMatchCompound(cmp.Name.Value, cbs, ctxt);
}
else if ((!cmp.Name.HasValue) && (!NamePropMatcher.Specified))
{
// Both absent: pass the incoming state through unchanged as a one-element sequence so the nesting
// continues.
nameResults = MatchResult.SingleElementSequence(cbs);
}
else
{
// A presence mismatch yields nothing, and leaving this outer loop ends the iterator because no
// code follows it. The mismatch depends only on cmp and the matcher, never on cbs, so no other
// RefId state could succeed either.
break;
}
foreach (var whr2 in nameResults)
{
IEnumerable<IMatchResult> descriptionResults;
cbs = whr2;
if (cmp.Description.HasValue && DescriptionPropMatcher.Specified)
{
descriptionResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(cmp.Description.Value, cbs, ctxt);
}
else if ((!cmp.Description.HasValue) && (!DescriptionPropMatcher.Specified))
{
descriptionResults = MatchResult.SingleElementSequence(cbs);
}
else
{
// Stopping the whole iterator here loses no answers, because the same presence mismatch would
// occur for every outer state.
yield break;
}
foreach (var whr3 in descriptionResults)
{
IEnumerable<IMatchResult> mappedColumnIdResults;
cbs = whr3;
if (cmp.MappedColumnId.HasValue && MappedColumnIdPropMatcher.Specified)
{
mappedColumnIdResults = MappedColumnIdPropMatcher.Matcher.MultiMatchCompound(cmp.MappedColumnId.Value, cbs, ctxt);
}
else if ((!cmp.MappedColumnId.HasValue) && (!MappedColumnIdPropMatcher.Specified))
{
mappedColumnIdResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr4 in mappedColumnIdResults)
{
IEnumerable<IMatchResult> precisionResults;
cbs = whr4;
if (cmp.Precision.HasValue && PrecisionPropMatcher.Specified)
{
precisionResults = PrecisionPropMatcher.Matcher.MultiMatchCompound(cmp.Precision.Value, cbs, ctxt);
}
else if ((!cmp.Precision.HasValue) && (!PrecisionPropMatcher.Specified))
{
precisionResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr5 in precisionResults)
{
IEnumerable<IMatchResult> scaleResults;
cbs = whr5;
if (cmp.Scale.HasValue && ScalePropMatcher.Specified)
{
scaleResults = ScalePropMatcher.Matcher.MultiMatchCompound(cmp.Scale.Value, cbs, ctxt);
}
else if ((!cmp.Scale.HasValue) && (!ScalePropMatcher.Specified))
{
scaleResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr6 in scaleResults)
{
IEnumerable<IMatchResult> lengthResults;
cbs = whr6;
if (cmp.Length.HasValue && LengthPropMatcher.Specified)
{
lengthResults = LengthPropMatcher.Matcher.MultiMatchCompound(cmp.Length.Value, cbs, ctxt);
}
else if ((!cmp.Length.HasValue) && (!LengthPropMatcher.Specified))
{
lengthResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr7 in lengthResults)
{
cbs = whr7;
// DataType is required, so its alternatives are enumerated directly with no presence test.
foreach (var whr8 in DataTypePropMatcher.MultiMatchCompound(cmp.DataType, cbs, ctxt))
{
IEnumerable<IMatchResult> codePageResults;
cbs = whr8;
if (cmp.CodePage.HasValue && CodePagePropMatcher.Specified)
{
codePageResults = CodePagePropMatcher.Matcher.MultiMatchCompound(cmp.CodePage.Value, cbs, ctxt);
}
else if ((!cmp.CodePage.HasValue) && (!CodePagePropMatcher.Specified))
{
codePageResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr9 in codePageResults)
{
cbs = whr9;
// Each state reached after the Properties sequence match is a full match and is yielded to the
// caller.
foreach (var whr10 in PropertiesPropMatcher.MultiMatch(0, cmp.Properties, cbs, ctxt))
{
cbs = whr10;
yield return cbs;
}
}
}
}
}
}
}
}
}
}
}
}

/// <summary>
/// Writes the pattern as text: the type name with a placeholder binder, then one parenthesised
/// clause per property of the form "@`_.Prop` :", joined by "&amp;", each followed by its
/// sub-matcher's own text. The output begins "(DtsxExternalMetadataColumn _: ((@`_.RefId` :", then
/// RefId's text, then ")&amp;(@`_.Name` :", and so on, ending with two closing parentheses.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("DtsxExternalMetadataColumn _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.RefId` :");
RefIdPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Name` :");
NamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Description` :");
DescriptionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.MappedColumnId` :");
MappedColumnIdPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Precision` :");
PrecisionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Scale` :");
ScalePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Length` :");
LengthPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.DataType` :");
DataTypePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.CodePage` :");
CodePagePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Properties` :");
PropertiesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// These two close the ": (" group and the parenthesis written first; the counts must stay balanced
// if a property clause is added or removed.
builder.Append(")");
builder.Append(")");
}
}
/// <summary>
/// Matcher for DtsxFEFEProperty nodes. All four properties are optional, so every field is an
/// OptionMatcher and every property goes through the presence test.
/// </summary>
public class DtsxFEFEPropertyMatcher : BaseTypeMatcher
{
/// <summary>
/// Each option matcher pairs a Specified flag with an inner Matcher that is consulted only when
/// both the pattern and the node have the property.
/// </summary>
OptionMatcher FolderPropMatcher;
OptionMatcher FileSpecPropMatcher;
OptionMatcher FileNameRetrievalTypePropMatcher;
OptionMatcher RecursePropMatcher;
public DtsxFEFEPropertyMatcher(
OptionMatcher FolderPropMatcher,
OptionMatcher FileSpecPropMatcher,
OptionMatcher FileNameRetrievalTypePropMatcher,
OptionMatcher RecursePropMatcher) 
{
this.FolderPropMatcher = FolderPropMatcher;
this.FileSpecPropMatcher = FileSpecPropMatcher;
this.FileNameRetrievalTypePropMatcher = FileNameRetrievalTypePropMatcher;
this.RecursePropMatcher = RecursePropMatcher;
}
/// <summary>
/// Tests Folder, FileSpec, FileNameRetrievalType and Recurse in order under the optional property
/// rule and returns the first failure. If the node has none of the four properties and none is
/// specified, all four steps succeed and the seed is returned combined with four plain successes.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
IMatchResult result;
if (compound is DtsxFEFEProperty)
{
IMatchResult localRes;
var cmp = (DtsxFEFEProperty)compound;
result = new MatchResult(true);
if (cmp.Folder.HasValue && FolderPropMatcher.Specified)
{
localRes = FolderPropMatcher.Matcher.MatchCompound(cmp.Folder.Value);
}
else if ((!cmp.Folder.HasValue) && (!FolderPropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.FileSpec.HasValue && FileSpecPropMatcher.Specified)
{
localRes = FileSpecPropMatcher.Matcher.MatchCompound(cmp.FileSpec.Value);
}
else if ((!cmp.FileSpec.HasValue) && (!FileSpecPropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.FileNameRetrievalType.HasValue && FileNameRetrievalTypePropMatcher.Specified)
{
localRes = FileNameRetrievalTypePropMatcher.Matcher.MatchCompound(cmp.FileNameRetrievalType.Value);
}
else if ((!cmp.FileNameRetrievalType.HasValue) && (!FileNameRetrievalTypePropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.Recurse.HasValue && RecursePropMatcher.Specified)
{
localRes = RecursePropMatcher.Matcher.MatchCompound(cmp.Recurse.Value);
}
else if ((!cmp.Recurse.HasValue) && (!RecursePropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
}
else
{
// A node of another type fails immediately.
result = MatchResult.Fail;
}
return result;
}

/// <summary>
/// Because Folder is the first property, its presence test runs before any loop, and a mismatch
/// there ends the iterator with no results. Later levels nest as in the column matcher, each
/// enumerated once per state from the level above.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(
ICompound compound, 
IMatchResult currBs, 
IMatchContext ctxt)
{
IMatchResult cbs = currBs;
if (compound is DtsxFEFEProperty)
{
var cmp = (DtsxFEFEProperty)compound;
IEnumerable<IMatchResult> folderResults;
if (cmp.Folder.HasValue && FolderPropMatcher.Specified)
{
folderResults = FolderPropMatcher.Matcher.MultiMatchCompound(cmp.Folder.Value, cbs, ctxt);
}
else if ((!cmp.Folder.HasValue) && (!FolderPropMatcher.Specified))
{
folderResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr1 in folderResults)
{
IEnumerable<IMatchResult> fileSpecResults;
cbs = whr1;
if (cmp.FileSpec.HasValue && FileSpecPropMatcher.Specified)
{
fileSpecResults = FileSpecPropMatcher.Matcher.MultiMatchCompound(cmp.FileSpec.Value, cbs, ctxt);
}
else if ((!cmp.FileSpec.HasValue) && (!FileSpecPropMatcher.Specified))
{
fileSpecResults = MatchResult.SingleElementSequence(cbs);
}
else
{
// Leaving the Folder loop ends the iterator, since no statements follow it; this is the same
// outcome as the yield break used at the other levels.
break;
}
foreach (var whr2 in fileSpecResults)
{
IEnumerable<IMatchResult> retrievalTypeResults;
cbs = whr2;
if (cmp.FileNameRetrievalType.HasValue && FileNameRetrievalTypePropMatcher.Specified)
{
retrievalTypeResults = FileNameRetrievalTypePropMatcher.Matcher.MultiMatchCompound(cmp.FileNameRetrievalType.Value, cbs, ctxt);
}
else if ((!cmp.FileNameRetrievalType.HasValue) && (!FileNameRetrievalTypePropMatcher.Specified))
{
retrievalTypeResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr3 in retrievalTypeResults)
{
IEnumerable<IMatchResult> recurseResults;
cbs = whr3;
if (cmp.Recurse.HasValue && RecursePropMatcher.Specified)
{
recurseResults = RecursePropMatcher.Matcher.MultiMatchCompound(cmp.Recurse.Value, cbs, ctxt);
}
else if ((!cmp.Recurse.HasValue) && (!RecursePropMatcher.Specified))
{
recurseResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr4 in recurseResults)
{
cbs = whr4;
// A state that survives Recurse has matched all four properties.
yield return cbs;
}
}
}
}
}
}

/// <summary>
/// Same layout as the other pattern writers: four clauses joined by "&amp;" for Folder, FileSpec,
/// FileNameRetrievalType and Recurse, inside the type header and its closing parentheses.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("DtsxFEFEProperty _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Folder` :");
FolderPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.FileSpec` :");
FileSpecPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.FileNameRetrievalType` :");
FileNameRetrievalTypePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Recurse` :");
RecursePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
/// <summary>
/// Matcher for DtsxForEachEnumerator nodes. DTSID, CreationName and ObjectData are required and use
/// plain matchers, Description and ObjectName are optional, and PropertyExpressions is a sequence
/// of DtsxPropertyExpression items.
/// </summary>
public class DtsxForEachEnumeratorMatcher : BaseTypeMatcher
{
IMatcher DTSIDPropMatcher;
IMatcher CreationNamePropMatcher;
OptionMatcher DescriptionPropMatcher;
OptionMatcher ObjectNamePropMatcher;
/// <summary>
/// Sequence matcher for the PropertyExpressions list; both match paths start it at index 0.
/// </summary>
ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher;
IMatcher ObjectDataPropMatcher;
/// <summary>
/// Stores the six sub-matchers unchanged. The fields share the parameters' names, which is why each
/// assignment needs "this".
/// </summary>
public DtsxForEachEnumeratorMatcher(
IMatcher DTSIDPropMatcher,
IMatcher CreationNamePropMatcher,
OptionMatcher DescriptionPropMatcher,
OptionMatcher ObjectNamePropMatcher,
ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher,
IMatcher ObjectDataPropMatcher) 
{
this.DTSIDPropMatcher = DTSIDPropMatcher;
this.CreationNamePropMatcher = CreationNamePropMatcher;
this.DescriptionPropMatcher = DescriptionPropMatcher;
this.ObjectNamePropMatcher = ObjectNamePropMatcher;
this.PropertyExpressionsPropMatcher = PropertyExpressionsPropMatcher;
this.ObjectDataPropMatcher = ObjectDataPropMatcher;
}
/// <summary>
/// Checks the required DTSID and CreationName first, then the two optional properties, then the
/// PropertyExpressions sequence and finally ObjectData, returning the first failing sub-result. A
/// success is the seed combined with all six sub-results.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
IMatchResult result;
if (compound is DtsxForEachEnumerator)
{
IMatchResult localRes;
var cmp = (DtsxForEachEnumerator)compound;
result = new MatchResult(true);
localRes = DTSIDPropMatcher.MatchCompound(cmp.DTSID);
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
localRes = CreationNamePropMatcher.MatchCompound(cmp.CreationName);
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.Description.HasValue && DescriptionPropMatcher.Specified)
{
localRes = DescriptionPropMatcher.Matcher.MatchCompound(cmp.Description.Value);
}
else if ((!cmp.Description.HasValue) && (!DescriptionPropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
if (cmp.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
{
localRes = ObjectNamePropMatcher.Matcher.MatchCompound(cmp.ObjectName.Value);
}
else if ((!cmp.ObjectName.HasValue) && (!ObjectNamePropMatcher.Specified))
{
localRes = new MatchResult(true);
}
else
{
localRes = MatchResult.Fail;
}
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
// The sequence matcher matches cmp.PropertyExpressions from position 0.
localRes = PropertyExpressionsPropMatcher.Match(0, cmp.PropertyExpressions);
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
// ObjectData is required, so it is checked with no presence test.
localRes = ObjectDataPropMatcher.MatchCompound(cmp.ObjectData);
if (!localRes.Success)
{
return localRes;
}
result = result.Combine(localRes);
}
else
{
result = MatchResult.Fail;
}
return result;
}

/// <summary>
/// Nests six levels in the same order as Match: each DTSID state feeds CreationName, whose states
/// feed the optional properties, then the PropertyExpressions sequence and ObjectData. A
/// non-enumerator node produces no results.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(
ICompound compound, 
IMatchResult currBs, 
IMatchContext ctxt)
{
IMatchResult cbs = currBs;
if (compound is DtsxForEachEnumerator)
{
var cmp = (DtsxForEachEnumerator)compound;
foreach (var whr1 in DTSIDPropMatcher.MultiMatchCompound(cmp.DTSID, cbs, ctxt))
{
cbs = whr1;
foreach (var whr2 in CreationNamePropMatcher.MultiMatchCompound(cmp.CreationName, cbs, ctxt))
{
IEnumerable<IMatchResult> descriptionResults;
cbs = whr2;
if (cmp.Description.HasValue && DescriptionPropMatcher.Specified)
{
descriptionResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(cmp.Description.Value, cbs, ctxt);
}
else if ((!cmp.Description.HasValue) && (!DescriptionPropMatcher.Specified))
{
descriptionResults = MatchResult.SingleElementSequence(cbs);
}
else
{
// The presence mismatch ignores cbs, so ending the iterator drops no answer that another DTSID or
// CreationName state could give.
yield break;
}
foreach (var whr3 in descriptionResults)
{
IEnumerable<IMatchResult> objectNameResults;
cbs = whr3;
if (cmp.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
{
objectNameResults = ObjectNamePropMatcher.Matcher.MultiMatchCompound(cmp.ObjectName.Value, cbs, ctxt);
}
else if ((!cmp.ObjectName.HasValue) && (!ObjectNamePropMatcher.Specified))
{
objectNameResults = MatchResult.SingleElementSequence(cbs);
}
else
{
yield break;
}
foreach (var whr4 in objectNameResults)
{
cbs = whr4;
foreach (var whr5 in PropertyExpressionsPropMatcher.MultiMatch(0, cmp.PropertyExpressions, cbs, ctxt))
{
cbs = whr5;
foreach (var whr6 in ObjectDataPropMatcher.MultiMatchCompound(cmp.ObjectData, cbs, ctxt))
{
cbs = whr6;
// Only states that pass ObjectData, the last property, are yielded.
yield return cbs;
}
}
}
}
}
}
}
}

/// <summary>
/// Emits the six property clauses in the order Match checks them; the PropertyExpressions clause is
/// written by the sequence matcher.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
builder.Append("(");
builder.Append("DtsxForEachEnumerator _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.DTSID` :");
DTSIDPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.CreationName` :");
CreationNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Description` :");
DescriptionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ObjectName` :");
ObjectNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.PropertyExpressions` :");
PropertyExpressionsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ObjectData` :");
ObjectDataPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}
}
public partial class DtsxForEachEnumeratorObjectDataMatcher : BaseTypeMatcher
{
/// <summary>
/// Option matcher for the ForeachElement property; like the other OptionMatcher fields, it pairs a
/// Specified flag with an inner matcher.
/// </summary>
OptionMatcher ForeachElementPropMatcher;
public DtsxForEachEnumeratorObjectDataMatcher(OptionMatcher ForeachElementPropMatcher) 
{
this.ForeachElementPropMatcher = ForeachElementPropMatcher;
}
}
}
}
