/*
 * Structural pattern matchers for T-SQL drop statements and the index-on-object clause. Each
 * nested matcher keeps one sub-matcher per node property, tests a candidate node's runtime type,
 * then checks the properties in a fixed order. Match returns a single result, stopping at the
 * first failing property and folding successes together with Combine. MultiMatchCompound threads
 * the incoming result through nested enumerations, so every combination of property bindings is
 * yielded lazily. Optional properties pass only when their presence on the node agrees with
 * whether the option matcher is Specified, and GenerateMatchinePattern writes the same property
 * order as text.
 */
using Zenletia.Common.Tools;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TSqlDropIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks IfExists and then IndexNames. A node of another type gives MatchResult.Fail,
            /// but a failing property returns that property's own result rather than the generic
            /// failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlDropIndex)
                {
                    // Starts from an empty success so the first Combine has something to fold the
                    // property bindings into.
                    var currentMatch = new MatchResult(true);
                    TSqlDropIndex casted = (TSqlDropIndex)compound;
                    IMatchResult PartialResult;
// Presence rule for an optional property. If the value is present and the option is Specified, the
// inner matcher decides. If the value is absent and the option is not Specified, it succeeds with
// no bindings. Any other mix fails: for example, a node with IfExists set fails against a pattern
// whose option is not Specified.
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
            PartialResult = IfExistsPropMatcher.Matcher.MatchCompound(casted.IfExists.Value);
        else
        if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
            PartialResult = new MatchResult(true);
        else
            PartialResult = MatchResult.Fail;
// Stops at the first failing property, so IndexNames is never examined when IfExists has already
// failed.
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
// IndexNames is a list, so it goes to the sequence matcher, which starts at position 0 of the
// list.
PartialResult = IndexNamesPropMatcher.Match(0, casted.IndexNames);
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
                    return currentMatch;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates every way the node can match, extending the bindings already held in
            /// currBs. A node of another type yields nothing rather than a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentMatch = currBs;
                if (compound is TSqlDropIndex)
                {
                    TSqlDropIndex casted = (TSqlDropIndex)compound;
IEnumerable<IMatchResult> OptionMatcher;
// Uses the same presence rule as Match. In the absent-and-unspecified case, the incoming result is
// wrapped as a one-element sequence so the loop below still runs once; on a presence mismatch the
// enumeration ends with no results.
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
    OptionMatcher = IfExistsPropMatcher.Matcher.MultiMatchCompound(casted.IfExists.Value, currentMatch, ctxt);
else
if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
    OptionMatcher = MatchResult.SingleElementSequence(currentMatch);
else
    yield break;
// Each IfExists binding becomes the starting result for the IndexNames matcher, so results
// multiply: two IfExists bindings, each allowing three name-list bindings, yield six results.
foreach (IMatchResult One in OptionMatcher)
{
    // currentMatch is reset from One on every outer pass, so a binding left by the previous inner
    // loop never reaches the next IndexNames call.
    currentMatch = One;
    foreach (IMatchResult Two in IndexNamesPropMatcher.MultiMatch(0, casted.IndexNames, currentMatch, ctxt))
    {
        currentMatch = Two;
        yield return currentMatch;
    }
}
                }
            }
            /// <summary>
            /// Writes the pattern text in the same property order Match uses, joining property
            /// clauses with &amp;. With sub-patterns A and B the output is (TSqlDropIndex _:
            /// ((@`_.IfExists` :A)&amp;(@`_.IndexNames` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
builder.Append("TSqlDropIndex _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.IfExists` :");
IfExistsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.IndexNames` :");
IndexNamesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// There are two closers. The first ends the property group opened by ": (" and the second ends the
// group opened at the start, so dropping either leaves the text unbalanced.
builder.Append(")");
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node with one property, ProcedureOrProc, which is an atom, so it calls
        /// MatchAtom and MultiMatchAtom rather than the compound variants.
        /// </summary>
        public class TSqlDropProcedureStartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the ProcedureOrProc atom, assigned once in the constructor.
            /// </summary>
            private IMatcher ProcedureOrProcPropMatcher;

            public TSqlDropProcedureStartMatcher(IMatcher ProcedureOrProcPropMatcher)
            {
this.ProcedureOrProcPropMatcher = ProcedureOrProcPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlDropProcedureStart)
                {
                    var currentMatch = new MatchResult(true);
                    TSqlDropProcedureStart casted = (TSqlDropProcedureStart)compound;
                    IMatchResult PartialResult;
// With only one property, the atom's result alone decides the outcome; a failure is returned
// unchanged.
PartialResult = ProcedureOrProcPropMatcher.MatchAtom(casted.ProcedureOrProc);
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
                    return currentMatch;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentMatch = currBs;
                if (compound is TSqlDropProcedureStart)
                {
                    TSqlDropProcedureStart casted = (TSqlDropProcedureStart)compound;
// Yields one result per binding the atom matcher derives from currBs. If it yields none, the node
// simply produces no matches.
foreach (IMatchResult One in ProcedureOrProcPropMatcher.MultiMatchAtom(casted.ProcedureOrProc, currentMatch, ctxt))
{
    currentMatch = One;
    yield return currentMatch;
}
                }
            }
            /// <summary>
            /// This node has a single property, so there is no &amp; separator. With sub-pattern P
            /// the text is (TSqlDropProcedureStart _: ((@`_.ProcedureOrProc` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
builder.Append("TSqlDropProcedureStart _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.ProcedureOrProc` :");
ProcedureOrProcPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose only property is the compound RouteName. After the type test, both
        /// match methods delegate to that property's matcher.
        /// </summary>
        public class TSqlDropRouteMatcher : BaseTypeMatcher
        {
            private IMatcher RouteNamePropMatcher;

            public TSqlDropRouteMatcher(IMatcher RouteNamePropMatcher)
            {
this.RouteNamePropMatcher = RouteNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlDropRoute)
                {
                    var currentMatch = new MatchResult(true);
                    TSqlDropRoute casted = (TSqlDropRoute)compound;
                    IMatchResult PartialResult;
// RouteName is a compound, so MatchCompound is used; its failure is passed back unchanged.
PartialResult = RouteNamePropMatcher.MatchCompound(casted.RouteName);
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
                    return currentMatch;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentMatch = currBs;
                if (compound is TSqlDropRoute)
                {
                    TSqlDropRoute casted = (TSqlDropRoute)compound;
// Each binding from the RouteName matcher, built on currBs, is yielded as a complete match.
foreach (IMatchResult One in RouteNamePropMatcher.MultiMatchCompound(casted.RouteName, currentMatch, ctxt))
{
    currentMatch = One;
    yield return currentMatch;
}
                }
            }
            /// <summary>
            /// With sub-pattern R the text is (TSqlDropRoute _: ((@`_.RouteName` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
builder.Append("TSqlDropRoute _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.RouteName` :");
RouteNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
            }
        }

        /// <summary>
        /// Same shape as the drop-index matcher, except that the name is a single compound
        /// SynonymName instead of a list, so it is matched with MatchCompound rather than a
        /// sequence matcher.
        /// </summary>
        public class TSqlDropSynonymMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the Specified flag that drives the presence rule, together with the inner
            /// matcher used when IfExists is present.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;

            private IMatcher SynonymNamePropMatcher;

            public TSqlDropSynonymMatcher(OptionMatcher IfExistsPropMatcher, IMatcher SynonymNamePropMatcher)
            {
this.IfExistsPropMatcher = IfExistsPropMatcher;
this.SynonymNamePropMatcher = SynonymNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlDropSynonym)
                {
                    var currentMatch = new MatchResult(true);
                    TSqlDropSynonym casted = (TSqlDropSynonym)compound;
                    IMatchResult PartialResult;
// Presence rule for IfExists. If it fails, SynonymName is never checked.
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
            PartialResult = IfExistsPropMatcher.Matcher.MatchCompound(casted.IfExists.Value);
        else
        if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
            PartialResult = new MatchResult(true);
        else
            PartialResult = MatchResult.Fail;
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
// Reached only after IfExists has passed, so the combined result carries the IfExists bindings
// first.
PartialResult = SynonymNamePropMatcher.MatchCompound(casted.SynonymName);
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
                    return currentMatch;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentMatch = currBs;
                if (compound is TSqlDropSynonym)
                {
                    TSqlDropSynonym casted = (TSqlDropSynonym)compound;
IEnumerable<IMatchResult> OptionMatcher;
// A presence mismatch ends the enumeration before any SynonymName matching is tried.
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
    OptionMatcher = IfExistsPropMatcher.Matcher.MultiMatchCompound(casted.IfExists.Value, currentMatch, ctxt);
else
if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
    OptionMatcher = MatchResult.SingleElementSequence(currentMatch);
else
    yield break;
// Every IfExists binding is extended by every SynonymName binding, and each pair is yielded as it
// is found.
foreach (IMatchResult One in OptionMatcher)
{
    currentMatch = One;
    foreach (IMatchResult Two in SynonymNamePropMatcher.MultiMatchCompound(casted.SynonymName, currentMatch, ctxt))
    {
        currentMatch = Two;
        yield return currentMatch;
    }
}
                }
            }
            /// <summary>
            /// With sub-patterns A and S the text is (TSqlDropSynonym _: ((@`_.IfExists`
            /// :A)&amp;(@`_.SynonymName` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
builder.Append("TSqlDropSynonym _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.IfExists` :");
IfExistsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.SynonymName` :");
SynonymNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a drop-trigger node: the optional IfExists and then a list of trigger names.
        /// </summary>
        public class TSqlDropTriggerMatcher : BaseTypeMatcher
        {
            private OptionMatcher IfExistsPropMatcher;

            /// <summary>
            /// Sequence matcher over the SqlName items in TriggerNames, rather than a single-node
            /// matcher.
            /// </summary>
            private ISeqMatcher<SqlName> TriggerNamesPropMatcher;

            public TSqlDropTriggerMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> TriggerNamesPropMatcher)
            {
this.IfExistsPropMatcher = IfExistsPropMatcher;
this.TriggerNamesPropMatcher = TriggerNamesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlDropTrigger)
                {
                    var currentMatch = new MatchResult(true);
                    TSqlDropTrigger casted = (TSqlDropTrigger)compound;
                    IMatchResult PartialResult;
// For example, a node without IfExists checked against a Specified option takes the last branch
// and fails.
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
            PartialResult = IfExistsPropMatcher.Matcher.MatchCompound(casted.IfExists.Value);
        else
        if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
            PartialResult = new MatchResult(true);
        else
            PartialResult = MatchResult.Fail;
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
// The whole TriggerNames list is handed to the sequence matcher, starting at position 0.
PartialResult = TriggerNamesPropMatcher.Match(0, casted.TriggerNames);
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
                    return currentMatch;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentMatch = currBs;
                if (compound is TSqlDropTrigger)
                {
                    TSqlDropTrigger casted = (TSqlDropTrigger)compound;
IEnumerable<IMatchResult> OptionMatcher;
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
    OptionMatcher = IfExistsPropMatcher.Matcher.MultiMatchCompound(casted.IfExists.Value, currentMatch, ctxt);
else
if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
    OptionMatcher = MatchResult.SingleElementSequence(currentMatch);
else
    yield break;
foreach (IMatchResult One in OptionMatcher)
{
    currentMatch = One;
    // Each IfExists binding is the base for every way the name list can match, so one node can
    // yield many results.
    foreach (IMatchResult Two in TriggerNamesPropMatcher.MultiMatch(0, casted.TriggerNames, currentMatch, ctxt))
    {
        currentMatch = Two;
        yield return currentMatch;
    }
}
                }
            }
            /// <summary>
            /// With sub-patterns A and T the text is (TSqlDropTrigger _: ((@`_.IfExists`
            /// :A)&amp;(@`_.TriggerNames` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
builder.Append("TSqlDropTrigger _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.IfExists` :");
IfExistsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.TriggerNames` :");
TriggerNamesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a drop-type node: the optional IfExists and then a single compound TypeName.
        /// </summary>
        public class TSqlDropTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Supplies both the Specified flag and the inner matcher for the optional IfExists.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;
            private IMatcher TypeNamePropMatcher;

            public TSqlDropTypeMatcher(OptionMatcher IfExistsPropMatcher, IMatcher TypeNamePropMatcher)
            {
this.IfExistsPropMatcher = IfExistsPropMatcher;
this.TypeNamePropMatcher = TypeNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlDropType)
                {
                    var currentMatch = new MatchResult(true);
                    TSqlDropType casted = (TSqlDropType)compound;
                    IMatchResult PartialResult;
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
            PartialResult = IfExistsPropMatcher.Matcher.MatchCompound(casted.IfExists.Value);
        else
        if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
            PartialResult = new MatchResult(true);
        else
            PartialResult = MatchResult.Fail;
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
// TypeName is checked only once IfExists has passed, and its bindings are combined after those of
// IfExists.
PartialResult = TypeNamePropMatcher.MatchCompound(casted.TypeName);
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
                    return currentMatch;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentMatch = currBs;
                if (compound is TSqlDropType)
                {
                    TSqlDropType casted = (TSqlDropType)compound;
IEnumerable<IMatchResult> OptionMatcher;
if (casted.IfExists.HasValue && IfExistsPropMatcher.Specified)
    OptionMatcher = IfExistsPropMatcher.Matcher.MultiMatchCompound(casted.IfExists.Value, currentMatch, ctxt);
else
if (!casted.IfExists.HasValue && !IfExistsPropMatcher.Specified)
    OptionMatcher = MatchResult.SingleElementSequence(currentMatch);
else
    yield break;
foreach (IMatchResult One in OptionMatcher)
{
    currentMatch = One;
    // Each TypeName binding is built on the current IfExists binding and yielded at once.
    foreach (IMatchResult Two in TypeNamePropMatcher.MultiMatchCompound(casted.TypeName, currentMatch, ctxt))
    {
        currentMatch = Two;
        yield return currentMatch;
    }
}
                }
            }
            /// <summary>
            /// With sub-patterns A and N the text is (TSqlDropType _: ((@`_.IfExists`
            /// :A)&amp;(@`_.TypeName` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
builder.Append("TSqlDropType _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.IfExists` :");
IfExistsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.TypeName` :");
TypeNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
            }
        }

        /// <summary>
        /// Four properties are checked in order: the required IndexName, then three optional ones.
        /// On is an atom, while ObjectName and WithIndexOption are compounds.
        /// </summary>
        public class TSqlIndexOnObjectMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// These fields have no access modifier, so C# makes them private, like the explicitly
            /// private fields of the other matchers.
            /// </summary>
            IMatcher IndexNamePropMatcher;
            OptionMatcher OnPropMatcher;
            OptionMatcher ObjectNamePropMatcher;
            OptionMatcher WithIndexOptionPropMatcher;

            public TSqlIndexOnObjectMatcher(IMatcher IndexNamePropMatcher, OptionMatcher OnPropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher WithIndexOptionPropMatcher)
            {
this.IndexNamePropMatcher = IndexNamePropMatcher;
this.OnPropMatcher = OnPropMatcher;
this.ObjectNamePropMatcher = ObjectNamePropMatcher;
this.WithIndexOptionPropMatcher = WithIndexOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlIndexOnObject)
                {
                    var currentMatch = new MatchResult(true);
                    TSqlIndexOnObject casted = (TSqlIndexOnObject)compound;
                    IMatchResult PartialResult;
// The required IndexName is checked first; if it fails, none of the optional properties are
// examined.
PartialResult = IndexNamePropMatcher.MatchCompound(casted.IndexName);
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
// On is an atom, so the inner matcher's MatchAtom is used. Each optional property applies the
// presence rule on its own: On present with ObjectName absent needs OnPropMatcher Specified and
// ObjectNamePropMatcher not Specified.
if (casted.On.HasValue && OnPropMatcher.Specified)
            PartialResult = OnPropMatcher.Matcher.MatchAtom(casted.On.Value);
        else
        if (!casted.On.HasValue && !OnPropMatcher.Specified)
            PartialResult = new MatchResult(true);
        else
            PartialResult = MatchResult.Fail;
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
// ObjectName follows the same presence rule, checked only after IndexName and On have both passed.
if (casted.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
            PartialResult = ObjectNamePropMatcher.Matcher.MatchCompound(casted.ObjectName.Value);
        else
        if (!casted.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
            PartialResult = new MatchResult(true);
        else
            PartialResult = MatchResult.Fail;
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
// WithIndexOption is the last check; reaching the return means all four checks succeeded and were
// combined in order.
if (casted.WithIndexOption.HasValue && WithIndexOptionPropMatcher.Specified)
            PartialResult = WithIndexOptionPropMatcher.Matcher.MatchCompound(casted.WithIndexOption.Value);
        else
        if (!casted.WithIndexOption.HasValue && !WithIndexOptionPropMatcher.Specified)
            PartialResult = new MatchResult(true);
        else
            PartialResult = MatchResult.Fail;
if (!PartialResult.Success)
        return PartialResult;
currentMatch = currentMatch.Combine(PartialResult);
                    return currentMatch;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Nests four enumerations in property order. Each level starts from the binding
            /// produced by the level above, and only bindings that pass all four levels are
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentMatch = currBs;
                if (compound is TSqlIndexOnObject)
                {
                    TSqlIndexOnObject casted = (TSqlIndexOnObject)compound;
foreach (IMatchResult One in IndexNamePropMatcher.MultiMatchCompound(casted.IndexName, currentMatch, ctxt))
{
    currentMatch = One;
    IEnumerable<IMatchResult> OptionMatcher;
// On a presence mismatch for On, break leaves the outer IndexName loop. Nothing follows that loop,
// so this ends the enumeration just as yield break does at the deeper levels.
if (casted.On.HasValue && OnPropMatcher.Specified)
    OptionMatcher = OnPropMatcher.Matcher.MultiMatchAtom(casted.On.Value, currentMatch, ctxt);
else
if (!casted.On.HasValue && !OnPropMatcher.Specified)
    OptionMatcher = MatchResult.SingleElementSequence(currentMatch);
else
    break;
    // For each IndexName binding, every On binding is tried in turn, with currentMatch carrying
    // the most recent one downward.
    foreach (IMatchResult Two in OptionMatcher)
    {
        currentMatch = Two;
        IEnumerable<IMatchResult> OptionMatcher1;
if (casted.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
    OptionMatcher1 = ObjectNamePropMatcher.Matcher.MultiMatchCompound(casted.ObjectName.Value, currentMatch, ctxt);
else
if (!casted.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
    OptionMatcher1 = MatchResult.SingleElementSequence(currentMatch);
else
    yield break;
        // A presence mismatch for ObjectName ends the whole enumeration, not just this branch,
        // because it uses yield break.
        foreach (IMatchResult Three in OptionMatcher1)
        {
            currentMatch = Three;
            IEnumerable<IMatchResult> OptionMatcher2;
if (casted.WithIndexOption.HasValue && WithIndexOptionPropMatcher.Specified)
    OptionMatcher2 = WithIndexOptionPropMatcher.Matcher.MultiMatchCompound(casted.WithIndexOption.Value, currentMatch, ctxt);
else
if (!casted.WithIndexOption.HasValue && !WithIndexOptionPropMatcher.Specified)
    OptionMatcher2 = MatchResult.SingleElementSequence(currentMatch);
else
    yield break;
            // Reaching this level means IndexName, On, ObjectName and WithIndexOption have all
            // bound, so each binding here is a complete match.
            foreach (IMatchResult Four in OptionMatcher2)
            {
                currentMatch = Four;
                yield return currentMatch;
            }
        }
    }
}
                }
            }
            /// <summary>
            /// Writes four property clauses joined by &amp;, in the same order the match methods
            /// check them. With sub-patterns I, O, N and W the text is (TSqlIndexOnObject _:
            /// ((@`_.IndexName` :I)&amp;(@`_.On` :O)&amp;(@`_.ObjectName`
            /// :N)&amp;(@`_.WithIndexOption` :W))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
builder.Append("TSqlIndexOnObject _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.IndexName` :");
IndexNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.On` :");
OnPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ObjectName` :");
ObjectNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.WithIndexOption` :");
WithIndexOptionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
            }
        }

        public partial class TSqlContextSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the EqualsExpr property, given to the constructor.
            /// </summary>
            private IMatcher EqualsExprPropMatcher;
            /// <summary>
            /// Option matcher for the with-clause, carrying the Specified flag and the inner
            /// matcher that the presence rule relies on.
            /// </summary>
            private OptionMatcher ContextSpecificationWithClausePropMatcher;

            /// <summary>
            /// Takes one matcher per property and stores them as they are, without checking them.
            /// </summary>
            public TSqlContextSpecificationMatcher(IMatcher EqualsExprPropMatcher, OptionMatcher ContextSpecificationWithClausePropMatcher)
            {
this.EqualsExprPropMatcher = EqualsExprPropMatcher;
this.ContextSpecificationWithClausePropMatcher = ContextSpecificationWithClausePropMatcher;
            }
        }
    }
}
