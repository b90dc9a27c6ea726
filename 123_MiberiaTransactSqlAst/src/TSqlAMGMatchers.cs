/*
 * Matchers here test whether a T-SQL syntax tree node has a given node type and whether its
 * properties satisfy sub-matchers supplied to the constructor. Match gives one result: it checks
 * the type, then each property in declaration order, and returns the first failing result or all
 * partial results merged with Combine. MultiMatchCompound threads the incoming result through
 * nested loops over the sub-matchers' alternatives and yields one result per full combination. An
 * OptionMatcher governs an optional property: it succeeds only when the value's presence agrees
 * with Specified. GenerateMatchinePattern writes the same structure as text, with property clauses
 * joined by "&".
 */
using Zenletia.Common.Tools.Matching;using Zenletia.Common.AST;using System;using System.Collections.Generic;using System.Text;namespace Miberia.Transact.Sql.Ast.AMG{
public abstract partial class MatcherProcessor:BaseMatcherProcessor{
public partial class TSqlWithAppendMatcher:BaseTypeMatcher
{
/// <summary>
/// This node has no properties, so the type test alone decides. currBs is passed through unchanged,
/// giving exactly one result for a TSqlWithAppend and an empty sequence for anything else.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result=currBs;if((compound as TSqlWithAppend)!=null)
{var _=(TSqlWithAppend)compound;yield return result;}
else{yield break;}
}
/// <summary>
/// The whole pattern is the fixed text "(TSqlWithAppend _)": the type name bound to "_", with no
/// property clauses.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlWithAppend _");builder.Append(")");}
}
/// <summary>
/// Matches a TSqlAsDataTypePostArgument whose required Type child, a compound node, satisfies
/// TypePropMatcher.
/// </summary>
public class TSqlAsDataTypePostArgumentMatcher:BaseTypeMatcher
{
IMatcher TypePropMatcher;
public TSqlAsDataTypePostArgumentMatcher(IMatcher TypePropMatcher)
{this.TypePropMatcher = TypePropMatcher;}
/// <summary>
/// Starts from a fresh successful result rather than from any caller state. A wrong node type
/// yields MatchResult.Fail.
/// </summary>
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlAsDataTypePostArgument)!=null)
{IMatchResult partial;TSqlAsDataTypePostArgument specAST = (TSqlAsDataTypePostArgument)compound;result = new MatchResult(true);
partial = this.TypePropMatcher.MatchCompound(specAST.Type);
// The sub-matcher's own failing result is returned instead of MatchResult.Fail, so whatever that
// failure carries reaches the caller.
if(!partial.Success){return partial;}result = result.Combine(partial);}else{
result = MatchResult.Fail;}
return result;}
/// <summary>
/// Yields one result for each alternative produced by the Type matcher, each extending currBs. A
/// node of another type yields nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result = currBs;
if((compound as TSqlAsDataTypePostArgument)!=null)
{TSqlAsDataTypePostArgument specAST = (TSqlAsDataTypePostArgument)compound;
// The argument result is evaluated once, when the inner enumerator is created. Reassigning result
// inside the loop therefore does not change what later alternatives start from.
foreach(IMatchResult partial_X_0 in this.TypePropMatcher.MultiMatchCompound(specAST.Type, result, ctxt))
{result = partial_X_0;yield return result;}}
}

/// <summary>
/// For a Type sub-pattern P the output is "(TSqlAsDataTypePostArgument _: ((@`_.Type` :P)))". Each
/// "(" appended here is closed by one of the three appends that follow.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlAsDataTypePostArgument _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Type` :"); this.TypePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}

}
/// <summary>
/// Same shape as the data-type matcher, but Assign is an atom, so it is tested with MatchAtom and
/// MultiMatchAtom instead of the compound variants.
/// </summary>
public class TSqlAssignmentMatcher:BaseTypeMatcher
{
IMatcher AssignPropMatcher;
public TSqlAssignmentMatcher(IMatcher AssignPropMatcher)
{this.AssignPropMatcher = AssignPropMatcher;}
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlAssignment)!=null)
{IMatchResult partial;TSqlAssignment specAST = (TSqlAssignment)compound;result = new MatchResult(true);
partial = this.AssignPropMatcher.MatchAtom(specAST.Assign);
if(!partial.Success){return partial;}result = result.Combine(partial);}else{
result = MatchResult.Fail;}
return result;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result = currBs;
if((compound as TSqlAssignment)!=null)
{TSqlAssignment specAST = (TSqlAssignment)compound;
foreach(IMatchResult partial_X_0 in this.AssignPropMatcher.MultiMatchAtom(specAST.Assign, result, ctxt))
{result = partial_X_0;yield return result;}}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlAssignment _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Assign` :"); this.AssignPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}

}
/// <summary>
/// Matches a TSqlAtomicBlock whose two optional properties, Atomic (an atom) and Settings (a
/// compound), are each governed by an OptionMatcher.
/// </summary>
public class TSqlAtomicBlockMatcher:BaseTypeMatcher
{
OptionMatcher AtomicPropMatcher;
OptionMatcher SettingsPropMatcher;
public TSqlAtomicBlockMatcher(OptionMatcher AtomicPropMatcher, OptionMatcher SettingsPropMatcher)
{this.AtomicPropMatcher = AtomicPropMatcher;this.SettingsPropMatcher = SettingsPropMatcher;}
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlAtomicBlock)!=null)
{IMatchResult partial;TSqlAtomicBlock specAST = (TSqlAtomicBlock)compound;result = new MatchResult(true);
// Option rule, checked case by case: value present and matcher Specified runs the inner Matcher;
// both absent succeeds with an empty result; any other pairing fails. Example: Atomic absent while
// AtomicPropMatcher is Specified gives Fail.
if(specAST.Atomic.HasValue && this.AtomicPropMatcher.Specified)
{partial = this.AtomicPropMatcher.Matcher.MatchAtom(specAST.Atomic.Value);}
else if(!specAST.Atomic.HasValue && !this.AtomicPropMatcher.Specified)
{partial = new MatchResult(true);}
else
{partial = MatchResult.Fail;}
// Atomic is checked before Settings. A failure here returns before Settings is examined.
if(!partial.Success){return partial;}result = result.Combine(partial);
if(specAST.Settings.HasValue && this.SettingsPropMatcher.Specified)
{partial = this.SettingsPropMatcher.Matcher.MatchCompound(specAST.Settings.Value);}
else if(!specAST.Settings.HasValue && !this.SettingsPropMatcher.Specified)
{partial = new MatchResult(true);}
else
{partial = MatchResult.Fail;}
if(!partial.Success){return partial;}result = result.Combine(partial);}else{
result = MatchResult.Fail;}
return result;}
/// <summary>
/// Enumerates every Atomic alternative and, inside each, every Settings alternative, yielding one
/// merged result per pair.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result = currBs;
if((compound as TSqlAtomicBlock)!=null)
{TSqlAtomicBlock specAST = (TSqlAtomicBlock)compound;
IEnumerable<IMatchResult> partial_X_0;
if(specAST.Atomic.HasValue && this.AtomicPropMatcher.Specified)
{partial_X_0 = this.AtomicPropMatcher.Matcher.MultiMatchAtom(specAST.Atomic.Value, result, ctxt);}
else
{
// A presence mismatch ends the sequence with no results. When both sides are absent, a one-element
// sequence holding the current result lets the loop below run exactly once.
if(specAST.Atomic.HasValue || this.AtomicPropMatcher.Specified){yield break;}else
{partial_X_0 = MatchResult.SingleElementSequence(result);}}
foreach(var partial_X_0_res in partial_X_0)
{IEnumerable<IMatchResult> partial;
result = partial_X_0_res;
// Presence of Settings and Specified do not change between iterations. A mismatch therefore
// reaches yield break on the first pass, before anything has been yielded.
if(specAST.Settings.HasValue && this.SettingsPropMatcher.Specified)
{partial = this.SettingsPropMatcher.Matcher.MultiMatchCompound(specAST.Settings.Value, result, ctxt);}
else if(!specAST.Settings.HasValue && !this.SettingsPropMatcher.Specified)
{partial = MatchResult.SingleElementSequence(result);}
else
{yield break;}
// Each value yielded here already contains the bindings of the chosen Atomic alternative, because
// result was passed into the Settings matcher.
foreach(var partial_X_1 in partial)
{result = partial_X_1;yield return result;}}}
}

/// <summary>
/// Property clauses are joined with "&amp;", so this pattern reads "(TSqlAtomicBlock _:
/// ((@`_.Atomic` :A)&amp;(@`_.Settings` :S)))".
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlAtomicBlock _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Atomic` :"); this.AtomicPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");builder.Append("(");builder.Append("@`_.Settings` :"); this.SettingsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}

}
/// <summary>
/// Matches a TSqlAtomicBlockWith by running ArgumentListPropMatcher on its required ArgumentList
/// compound.
/// </summary>
public class TSqlAtomicBlockWithMatcher:BaseTypeMatcher
{
IMatcher ArgumentListPropMatcher;
public TSqlAtomicBlockWithMatcher(IMatcher ArgumentListPropMatcher)
{this.ArgumentListPropMatcher = ArgumentListPropMatcher;}
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlAtomicBlockWith)!=null)
{IMatchResult partial;TSqlAtomicBlockWith specAST = (TSqlAtomicBlockWith)compound;result = new MatchResult(true);
partial = this.ArgumentListPropMatcher.MatchCompound(specAST.ArgumentList);
if(!partial.Success){return partial;}result = result.Combine(partial);}else{
result = MatchResult.Fail;}
return result;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result = currBs;
if((compound as TSqlAtomicBlockWith)!=null)
{TSqlAtomicBlockWith specAST = (TSqlAtomicBlockWith)compound;
foreach(IMatchResult partial_X_0 in this.ArgumentListPropMatcher.MultiMatchCompound(specAST.ArgumentList, result, ctxt))
{result = partial_X_0;yield return result;}}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlAtomicBlockWith _");builder.Append(": (");builder.Append("(");builder.Append("@`_.ArgumentList` :"); this.ArgumentListPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}

}
/// <summary>
/// TSqlAtomicLanguageSetting has no properties matched here, so the constructor takes no
/// sub-matchers.
/// </summary>
public class TSqlAtomicLanguageSettingMatcher:BaseTypeMatcher
{
public TSqlAtomicLanguageSettingMatcher()
{}
/// <summary>
/// Success depends only on the node type. The cast result is discarded.
/// </summary>
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlAtomicLanguageSetting)!=null)
{var _=(TSqlAtomicLanguageSetting)compound;
result = new MatchResult(true);}else{
result = MatchResult.Fail;}
return result;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result = currBs;
if((compound as TSqlAtomicLanguageSetting)!=null)
{var _=(TSqlAtomicLanguageSetting)compound;
yield return result;}
else{yield break;}}

public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlAtomicLanguageSetting _");builder.Append(")");}

}
/// <summary>
/// Matches a TSqlAuthorizationName through its required RoleName compound.
/// </summary>
public class TSqlAuthorizationNameMatcher:BaseTypeMatcher
{
IMatcher RoleNamePropMatcher;
public TSqlAuthorizationNameMatcher(IMatcher RoleNamePropMatcher)
{this.RoleNamePropMatcher = RoleNamePropMatcher;}
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlAuthorizationName)!=null)
{IMatchResult partial;TSqlAuthorizationName specAST = (TSqlAuthorizationName)compound;result = new MatchResult(true);
partial = this.RoleNamePropMatcher.MatchCompound(specAST.RoleName);
if(!partial.Success){return partial;}result = result.Combine(partial);}else{
result = MatchResult.Fail;}
return result;}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result = currBs;
if((compound as TSqlAuthorizationName)!=null)
{TSqlAuthorizationName specAST = (TSqlAuthorizationName)compound;
foreach(IMatchResult partial_X_0 in this.RoleNamePropMatcher.MultiMatchCompound(specAST.RoleName, result, ctxt))
{result = partial_X_0;yield return result;}}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlAuthorizationName _");builder.Append(": (");builder.Append("(");builder.Append("@`_.RoleName` :"); this.RoleNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}

}
/// <summary>
/// Matches a TSqlBeginDialogStatement on six properties. Conversation, OnContract and
/// BeginDialogWith are optional and use OptionMatcher; DialogHandle, ServiceName and ToService are
/// required.
/// </summary>
public class TSqlBeginDialogStatementMatcher:BaseTypeMatcher
{
OptionMatcher ConversationPropMatcher;
IMatcher DialogHandlePropMatcher;
IMatcher ServiceNamePropMatcher;
IMatcher ToServicePropMatcher;
OptionMatcher OnContractPropMatcher;
OptionMatcher BeginDialogWithPropMatcher;
public TSqlBeginDialogStatementMatcher(OptionMatcher ConversationPropMatcher, IMatcher DialogHandlePropMatcher, IMatcher ServiceNamePropMatcher, IMatcher ToServicePropMatcher, OptionMatcher OnContractPropMatcher, OptionMatcher BeginDialogWithPropMatcher)
{this.ConversationPropMatcher = ConversationPropMatcher;this.DialogHandlePropMatcher = DialogHandlePropMatcher;this.ServiceNamePropMatcher = ServiceNamePropMatcher;this.ToServicePropMatcher = ToServicePropMatcher;this.OnContractPropMatcher = OnContractPropMatcher;this.BeginDialogWithPropMatcher = BeginDialogWithPropMatcher;}
/// <summary>
/// Properties are tested in the order Conversation, DialogHandle, ServiceName, ToService,
/// OnContract, BeginDialogWith. The first failing partial ends the method and is returned as is.
/// </summary>
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlBeginDialogStatement)!=null)
{IMatchResult partial;TSqlBeginDialogStatement specAST = (TSqlBeginDialogStatement)compound;result = new MatchResult(true);
// Conversation is an atom, so its inner Matcher uses MatchAtom. The other two optionals are
// compounds.
if(specAST.Conversation.HasValue && this.ConversationPropMatcher.Specified)
{partial = this.ConversationPropMatcher.Matcher.MatchAtom(specAST.Conversation.Value);}
else if(!specAST.Conversation.HasValue && !this.ConversationPropMatcher.Specified)
{partial = new MatchResult(true);}
else
{partial = MatchResult.Fail;}
if(!partial.Success){return partial;}result = result.Combine(partial);
// Required properties are matched without any presence check.
partial = this.DialogHandlePropMatcher.MatchCompound(specAST.DialogHandle);
if(!partial.Success){return partial;}result = result.Combine(partial);
partial = this.ServiceNamePropMatcher.MatchCompound(specAST.ServiceName);
if(!partial.Success){return partial;}result = result.Combine(partial);
partial = this.ToServicePropMatcher.MatchCompound(specAST.ToService);
if(!partial.Success){return partial;}result = result.Combine(partial);
if(specAST.OnContract.HasValue && this.OnContractPropMatcher.Specified)
{partial = this.OnContractPropMatcher.Matcher.MatchCompound(specAST.OnContract.Value);}
else if(!specAST.OnContract.HasValue && !this.OnContractPropMatcher.Specified)
{partial = new MatchResult(true);}
else
{partial = MatchResult.Fail;}
if(!partial.Success){return partial;}result = result.Combine(partial);
if(specAST.BeginDialogWith.HasValue && this.BeginDialogWithPropMatcher.Specified)
{partial = this.BeginDialogWithPropMatcher.Matcher.MatchCompound(specAST.BeginDialogWith.Value);}
else if(!specAST.BeginDialogWith.HasValue && !this.BeginDialogWithPropMatcher.Specified)
{partial = new MatchResult(true);}
else
{partial = MatchResult.Fail;}
if(!partial.Success){return partial;}result = result.Combine(partial);}else{
result = MatchResult.Fail;}
return result;}
/// <summary>
/// Walks the alternatives depth-first in the same property order as Match. Each yield is one
/// complete combination across all six properties, carrying the bindings gathered along that path.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{IMatchResult result = currBs;
if((compound as TSqlBeginDialogStatement)!=null)
{TSqlBeginDialogStatement specAST = (TSqlBeginDialogStatement)compound;
IEnumerable<IMatchResult> partial_X_0;
if(specAST.Conversation.HasValue && this.ConversationPropMatcher.Specified)
{partial_X_0 = this.ConversationPropMatcher.Matcher.MultiMatchAtom(specAST.Conversation.Value, result, ctxt);}
else
{
// Conversation presence is fixed for the node, so a mismatch here means no combination can
// succeed.
if(specAST.Conversation.HasValue || this.ConversationPropMatcher.Specified){yield break;}else
{partial_X_0 = MatchResult.SingleElementSequence(result);}}
foreach(var partial_X_0_res in partial_X_0)
{IEnumerable<IMatchResult> partial;
result = partial_X_0_res;
foreach(IMatchResult partial_X_1 in this.DialogHandlePropMatcher.MultiMatchCompound(specAST.DialogHandle, result, ctxt))
{result = partial_X_1;
foreach(IMatchResult partial_X_2 in this.ServiceNamePropMatcher.MultiMatchCompound(specAST.ServiceName, result, ctxt))
{result = partial_X_2;
// A second sequence variable is needed because partial still holds the OnContract sequence being
// enumerated when the BeginDialogWith sequence is chosen.
IEnumerable<IMatchResult> partial_1;
foreach(IMatchResult partial_X_3 in this.ToServicePropMatcher.MultiMatchCompound(specAST.ToService, result, ctxt))
{result = partial_X_3;
// Reached only once the required properties have produced an alternative. An OnContract mismatch
// then stops the whole enumeration, but with nothing yielded before it, since presence is the same
// on every path.
if(specAST.OnContract.HasValue && this.OnContractPropMatcher.Specified)
{partial = this.OnContractPropMatcher.Matcher.MultiMatchCompound(specAST.OnContract.Value, result, ctxt);}
else if(!specAST.OnContract.HasValue && !this.OnContractPropMatcher.Specified)
{partial = MatchResult.SingleElementSequence(result);}
else
{yield break;}
foreach(var partial_X_4 in partial)
{result = partial_X_4;
// Same presence rule for BeginDialogWith. It is evaluated inside each OnContract alternative so
// that result carries that alternative's bindings.
if(specAST.BeginDialogWith.HasValue && this.BeginDialogWithPropMatcher.Specified)
{partial_1 = this.BeginDialogWithPropMatcher.Matcher.MultiMatchCompound(specAST.BeginDialogWith.Value, result, ctxt);}
else if(!specAST.BeginDialogWith.HasValue && !this.BeginDialogWithPropMatcher.Specified)
{partial_1 = MatchResult.SingleElementSequence(result);}
else
{yield break;}
foreach(var partial_X_5 in partial_1)
{result = partial_X_5;yield return result;}}}}}}}
}

/// <summary>
/// Writes six "@`_.Prop` :" clauses joined by "&amp;", in the same order the matching methods visit
/// the properties.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{builder.Append("(");builder.Append("TSqlBeginDialogStatement _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Conversation` :"); this.ConversationPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");builder.Append("(");builder.Append("@`_.DialogHandle` :"); this.DialogHandlePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");builder.Append("(");builder.Append("@`_.ServiceName` :"); this.ServiceNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");builder.Append("(");builder.Append("@`_.ToService` :"); this.ToServicePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");builder.Append("(");builder.Append("@`_.OnContract` :"); this.OnContractPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");builder.Append("(");builder.Append("@`_.BeginDialogWith` :"); this.BeginDialogWithPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
}

}
public partial class TSqlBeginDialogToServiceMatcher:BaseTypeMatcher
{
/// <summary>
/// FirstLiteral is required. Comma (an atom) and SecondLiteral (a compound) are optional and judged
/// independently of each other.
/// </summary>
IMatcher FirstLiteralPropMatcher;
OptionMatcher CommaPropMatcher;
OptionMatcher SecondLiteralPropMatcher;
public TSqlBeginDialogToServiceMatcher(IMatcher FirstLiteralPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher SecondLiteralPropMatcher)
{this.FirstLiteralPropMatcher = FirstLiteralPropMatcher;this.CommaPropMatcher = CommaPropMatcher;this.SecondLiteralPropMatcher = SecondLiteralPropMatcher;}
/// <summary>
/// Each optional is matched on its own. For example, a node with Comma present and SecondLiteral
/// absent succeeds only if CommaPropMatcher is Specified, its Matcher accepts the comma, and
/// SecondLiteralPropMatcher is not Specified.
/// </summary>
public override IMatchResult Match(ICompound compound)
{IMatchResult result;
if((compound as TSqlBeginDialogToService)!=null)
{IMatchResult partial;TSqlBeginDialogToService specAST = (TSqlBeginDialogToService)compound;result = new MatchResult(true);
partial = this.FirstLiteralPropMatcher.MatchCompound(specAST.FirstLiteral);
if(!partial.Success){return partial;}result = result.Combine(partial);
// Only the presence of the value is compared with Specified. A present Comma is passed to
// MatchAtom as its underlying value.
if(specAST.Comma.HasValue && this.CommaPropMatcher.Specified)
{partial = this.CommaPropMatcher.Matcher.MatchAtom(specAST.Comma.Value);}
else if(!specAST.Comma.HasValue && !this.CommaPropMatcher.Specified)
{partial = new MatchResult(true);}
else
{partial = MatchResult.Fail;}
if(!partial.Success){return partial;}result = result.Combine(partial);
if(specAST.SecondLiteral.HasValue && this.SecondLiteralPropMatcher.Specified)
{partial = this.SecondLiteralPropMatcher.Matcher.MatchCompound(specAST.SecondLiteral.Value);}
else if(!specAST.SecondLiteral.HasValue && !this.SecondLiteralPropMatcher.Specified)
{partial = new MatchResult(true);}
else
{partial = MatchResult.Fail;}
// The last optional's result is merged before the method's single return, so a full success
// carries the bindings of all three properties.
if(!partial.Success){return partial;}result = result.Combine(partial);}else{
result = MatchResult.Fail;}
return result;}
}}}
