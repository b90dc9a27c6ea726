/*
 * Matches syntax-tree nodes of several T-SQL statement types against patterns built from
 * per-property sub-matchers, and writes those patterns out as text. Each type matcher first checks
 * the node's runtime type, then visits the node's properties in a fixed order and hands each one
 * to the sub-matcher supplied for it. Match walks the properties once, merges their bindings into
 * one result and stops at the first failure. MultiMatchCompound instead enumerates every way the
 * properties can match, passing the bindings built so far from one property to the next through
 * nested loops. GenerateMatchinePattern writes the type name, then one labelled, parenthesised
 * clause per property, joined by ampersands.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
namespace Miberia.Transact.Sql.Ast.AMG
{
       public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {       public partial class TSqlBeginDialogToServiceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every binding set under which FirstLiteral, Comma and SecondLiteral all
            /// match, in that order, starting from currBs; a node of another type yields nothing.
            /// Result counts multiply across properties: two FirstLiteral results, each followed by
            /// three SecondLiteral results, give up to six yielded binding sets.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {   IMatchResult afterBinding = currBs;
                if (compound is TSqlBeginDialogToService)
                {   TSqlBeginDialogToService specialized = (TSqlBeginDialogToService)compound;
                    // At the start of each pass, afterBinding is reset to this loop's current
                    // candidate, so bindings from an abandoned inner branch never leak into the
                    // next outer candidate.
                    foreach(var propertyFirstLiteral_Result1 in 
                       FirstLiteralPropMatcher.MultiMatchCompound(specialized.FirstLiteral, afterBinding, ctxt))
                    {   afterBinding = propertyFirstLiteral_Result1;
                        // The presence test below depends only on the node and the matcher, never
                        // on the bindings, so a mismatch breaks out on the first outer candidate,
                        // before anything has been yielded, and the node simply does not match.
                        IEnumerable<IMatchResult> propertyComma_Results2;
// An optional property matches only when presence agrees: a present value with a specified
// sub-pattern goes to the atom matcher, both absent passes the current bindings through unchanged,
// and either mismatch ends the whole enumeration.
if (specialized.Comma.HasValue && CommaPropMatcher.Specified)
{
    propertyComma_Results2 = CommaPropMatcher.Matcher.MultiMatchAtom(specialized.Comma.Value, afterBinding, ctxt);
}
else if (!specialized.Comma.HasValue && !CommaPropMatcher.Specified)
{
    // Wrapping afterBinding in a one-element sequence lets the loop below run exactly once without
    // changing the bindings.
    propertyComma_Results2 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                        foreach (var propertyComma_Result2 in propertyComma_Results2)
                        {   afterBinding = propertyComma_Result2;
                            IEnumerable<IMatchResult> propertySecondLiteral_Results3;
// SecondLiteral is a compound, so unlike Comma it goes through MultiMatchCompound; the presence
// rule is the same.
if (specialized.SecondLiteral.HasValue && SecondLiteralPropMatcher.Specified)
{
    propertySecondLiteral_Results3 = SecondLiteralPropMatcher.Matcher.MultiMatchCompound(specialized.SecondLiteral.Value, afterBinding, ctxt);
}
else if (!specialized.SecondLiteral.HasValue && !SecondLiteralPropMatcher.Specified)
{
    propertySecondLiteral_Results3 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                            foreach (var propertySecondLiteral_Result3 in propertySecondLiteral_Results3)
                            {   afterBinding = propertySecondLiteral_Result3;
                                
   // Only the innermost loop yields, so each result carries bindings from all three properties.
   yield return afterBinding;
 } } } }  }
            /// <summary>
            /// With sub-patterns A, B and C this writes (TSqlBeginDialogToService _:
            /// ((@`_.FirstLiteral` :A)&amp;(@`_.Comma` :B)&amp;(@`_.SecondLiteral` :C))), listing
            /// the properties in the same order the match method visits them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {   builder.Append("(");
                builder.Append("TSqlBeginDialogToService");
                {
                    // Each clause below labels its sub-pattern with a path of the form `_.Name`,
                    // built on the _ written here after the type name.
                    builder.Append(" _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.FirstLiteral` :");
                    FirstLiteralPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The ampersand separates property clauses; one is written between each pair,
                    // none before the first or after the last.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Comma` :");
                    CommaPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.SecondLiteral` :");
                    SecondLiteralPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node through a single property, its Elements sequence, which is delegated
        /// entirely to a sequence matcher.
        /// </summary>
        public class TSqlBeginDialogWithMatcher : BaseTypeMatcher
        {
            public TSqlBeginDialogWithMatcher(
                ISeqMatcher<TSqlBeginDialogWithElement> ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }
            /// <summary>
            /// Single-shot match: runs the sequence matcher from index 0 of Elements, returns its
            /// failure unchanged, or else merges its bindings into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlBeginDialogWith)
                {   TSqlBeginDialogWith specialized = (TSqlBeginDialogWith)compound;
                    // Starts from an empty successful result so each property's bindings can be
                    // folded in with Combine.
                    var localBindings = new MatchResult(true);
                    var propertyElements_Result = ElementsPropMatcher.Match(0, specialized.Elements);
                    // The failing result is returned as it is, not replaced by MatchResult.Fail.
                    if (!propertyElements_Result.Success) { return propertyElements_Result; }
                    // The value Combine returns replaces localBindings, so the merged bindings are
                    // the ones handed back.
                    localBindings = localBindings.Combine(propertyElements_Result);
                    return localBindings;}
                else
                {    return MatchResult.Fail;  }
            }
            /// <summary>
            /// Yields one binding set for each way the sequence matcher can match Elements from
            /// index 0 on top of currBs; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {   IMatchResult afterBinding = currBs;
                if (compound is TSqlBeginDialogWith)
                {   TSqlBeginDialogWith specialized = (TSqlBeginDialogWith)compound;
                    foreach(var propertyElements_Result1 in
                        ElementsPropMatcher.MultiMatch(0, specialized.Elements, afterBinding, ctxt))
                    {   afterBinding = propertyElements_Result1;
                        
   yield return afterBinding;
 } } }
            /// <summary>
            /// With sequence sub-pattern S this writes (TSqlBeginDialogWith _: ((@`_.Elements`
            /// :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {   builder.Append("(");
                builder.Append("TSqlBeginDialogWith");
                {
                    builder.Append(" _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Elements` :");
                    ElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
            /// <summary>
            /// The only state this matcher keeps; it is set once in the constructor.
            /// </summary>
            ISeqMatcher<TSqlBeginDialogWithElement> ElementsPropMatcher;
        }

        /// <summary>
        /// Matches Comma, Keyword and LeftValue in that order, where Comma is optional and
        /// LeftValue holds one of two alternatives.
        /// </summary>
        public class TSqlBeginDialogWithElementMatcher : BaseTypeMatcher
        {
            public TSqlBeginDialogWithElementMatcher(
                OptionMatcher CommaPropMatcher,
                IMatcher KeywordPropMatcher,
                ChoiceMatcher LeftValuePropMatcher)
            {
                this.CommaPropMatcher = CommaPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LeftValuePropMatcher = LeftValuePropMatcher;
            }
            /// <summary>
            /// Walks the three properties in order and returns at the first failure, so later
            /// sub-matchers are not called once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlBeginDialogWithElement)
                {   TSqlBeginDialogWithElement specialized = (TSqlBeginDialogWithElement)compound;
                    var localBindings = new MatchResult(true);
                    IMatchResult propertyComma_Result;
// Optional Comma: present and specified matches the atom, both absent succeeds with an empty
// result, and a value without a sub-pattern, or a sub-pattern without a value, fails.
if (specialized.Comma.HasValue && CommaPropMatcher.Specified)
{
    propertyComma_Result = CommaPropMatcher.Matcher.MatchAtom(specialized.Comma.Value);
}
else if (!specialized.Comma.HasValue && !CommaPropMatcher.Specified)
{
    propertyComma_Result = new MatchResult(true);
}else{propertyComma_Result = MatchResult.Fail;}
                    if (!propertyComma_Result.Success) { return propertyComma_Result; }
                    localBindings = localBindings.Combine(propertyComma_Result);
                    // Keyword is required, so it is matched directly with no presence check.
                    var propertyKeyword_Result = KeywordPropMatcher.MatchCompound(specialized.Keyword);
                    if (!propertyKeyword_Result.Success) { return propertyKeyword_Result; }
                    localBindings = localBindings.Combine(propertyKeyword_Result);
                    IMatchResult propertyLeftValue_Result;
// LeftValue must hold the alternative the choice matcher expects; for example, a node holding
// alternative 2 against a matcher of kind 1 fails without calling any sub-matcher.
if (specialized.LeftValue.Kind == LeftValuePropMatcher.Kind)
{
// Alternative 1 holds a compound and alternative 2 an atom, so each is sent to the matching entry
// point; any other kind fails even when the kinds agree.
if (specialized.LeftValue.Kind == 1)
    propertyLeftValue_Result = LeftValuePropMatcher.Matcher.MatchCompound(specialized.LeftValue.Value1);
else if (specialized.LeftValue.Kind == 2)
    propertyLeftValue_Result = LeftValuePropMatcher.Matcher.MatchAtom(specialized.LeftValue.Value2);
else
    propertyLeftValue_Result = MatchResult.Fail;
}
else
{
    propertyLeftValue_Result = MatchResult.Fail;
}
                    if (!propertyLeftValue_Result.Success) { return propertyLeftValue_Result; }
                    localBindings = localBindings.Combine(propertyLeftValue_Result);
                    return localBindings;}
                else
                {    return MatchResult.Fail;  }
            }
            /// <summary>
            /// Enumerates Comma, then Keyword, then LeftValue, each loop feeding its bindings into
            /// the next, and yields only once all three have matched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {   IMatchResult afterBinding = currBs;
                if (compound is TSqlBeginDialogWithElement)
                {   TSqlBeginDialogWithElement specialized = (TSqlBeginDialogWithElement)compound;
                    IEnumerable<IMatchResult> propertyComma_Results1;
// A Comma presence mismatch ends the enumeration before any loop starts, so nothing is yielded.
if (specialized.Comma.HasValue && CommaPropMatcher.Specified)
{
    propertyComma_Results1 = CommaPropMatcher.Matcher.MultiMatchAtom(specialized.Comma.Value, afterBinding, ctxt);
}
else if (!specialized.Comma.HasValue && !CommaPropMatcher.Specified)
{
    propertyComma_Results1 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                    foreach (var propertyComma_Result1 in propertyComma_Results1)
                    {   afterBinding = propertyComma_Result1;
                        foreach(var propertyKeyword_Result2 in 
                           KeywordPropMatcher.MultiMatchCompound(specialized.Keyword, afterBinding, ctxt))
                        {   afterBinding = propertyKeyword_Result2;
                            IEnumerable<IMatchResult> propertyLeftValue_Results3;
// The kind test sits inside the Keyword loop but depends only on the node and the matcher, so a
// mismatch stops on the first Keyword candidate, before anything is yielded.
if (specialized.LeftValue.Kind == LeftValuePropMatcher.Kind)
{
if (specialized.LeftValue.Kind == 1)
   propertyLeftValue_Results3 = LeftValuePropMatcher.Matcher.MultiMatchCompound(specialized.LeftValue.Value1, afterBinding, ctxt);
else if (specialized.LeftValue.Kind == 2)
   propertyLeftValue_Results3 = LeftValuePropMatcher.Matcher.MultiMatchAtom(specialized.LeftValue.Value2, afterBinding, ctxt);
else
   {yield break;}
}
else
{
    {yield break;}
}
                            foreach (var propertyLeftValue_Result3 in propertyLeftValue_Results3)
                            {   afterBinding = propertyLeftValue_Result3;
                                
   yield return afterBinding;
 } } } }  }
            /// <summary>
            /// With sub-patterns C, K and L this writes (TSqlBeginDialogWithElement _: ((@`_.Comma`
            /// :C)&amp;(@`_.Keyword` :K)&amp;(@`_.LeftValue` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {   builder.Append("(");
                builder.Append("TSqlBeginDialogWithElement");
                {
                    builder.Append(" _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Comma` :");
                    CommaPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.LeftValue` :");
                    LeftValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
            /// <summary>
            /// Sub-matchers for the three properties: an option matcher for Comma, a plain matcher
            /// for Keyword, and a choice matcher keyed by alternative kind for LeftValue.
            /// </summary>
            OptionMatcher CommaPropMatcher;
            IMatcher KeywordPropMatcher;
            ChoiceMatcher LeftValuePropMatcher;
        }

        /// <summary>
        /// Matches six optional properties, Distributed, Transaction, TransactionName, With, Mark
        /// and Description, all by the same presence rule and in that order.
        /// </summary>
        public class TSqlBeginTransactionMatcher : BaseTypeMatcher
        {
            public TSqlBeginTransactionMatcher(
                OptionMatcher DistributedPropMatcher,
                OptionMatcher TransactionPropMatcher,
                OptionMatcher TransactionNamePropMatcher,
                OptionMatcher WithPropMatcher,
                OptionMatcher MarkPropMatcher,
                OptionMatcher DescriptionPropMatcher)
            {
                this.DistributedPropMatcher = DistributedPropMatcher;
                this.TransactionPropMatcher = TransactionPropMatcher;
                this.TransactionNamePropMatcher = TransactionNamePropMatcher;
                this.WithPropMatcher = WithPropMatcher;
                this.MarkPropMatcher = MarkPropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
            }
            /// <summary>
            /// Each optional property adds an empty successful result when both node and pattern
            /// leave it out. For example, a node with Transaction set, matched against a pattern
            /// whose Transaction option is unspecified, fails at the second step, and the last four
            /// properties are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlBeginTransaction)
                {   TSqlBeginTransaction specialized = (TSqlBeginTransaction)compound;
                    var localBindings = new MatchResult(true);
                    IMatchResult propertyDistributed_Result;
if (specialized.Distributed.HasValue && DistributedPropMatcher.Specified)
{
    // Distributed, Transaction, With and Mark are atoms, matched through MatchAtom.
    propertyDistributed_Result = DistributedPropMatcher.Matcher.MatchAtom(specialized.Distributed.Value);
}
else if (!specialized.Distributed.HasValue && !DistributedPropMatcher.Specified)
{
    propertyDistributed_Result = new MatchResult(true);
}else{propertyDistributed_Result = MatchResult.Fail;}
                    if (!propertyDistributed_Result.Success) { return propertyDistributed_Result; }
                    localBindings = localBindings.Combine(propertyDistributed_Result);
                    IMatchResult propertyTransaction_Result;
if (specialized.Transaction.HasValue && TransactionPropMatcher.Specified)
{
    propertyTransaction_Result = TransactionPropMatcher.Matcher.MatchAtom(specialized.Transaction.Value);
}
else if (!specialized.Transaction.HasValue && !TransactionPropMatcher.Specified)
{
    propertyTransaction_Result = new MatchResult(true);
}else{propertyTransaction_Result = MatchResult.Fail;}
                    if (!propertyTransaction_Result.Success) { return propertyTransaction_Result; }
                    localBindings = localBindings.Combine(propertyTransaction_Result);
                    IMatchResult propertyTransactionName_Result;
if (specialized.TransactionName.HasValue && TransactionNamePropMatcher.Specified)
{
    // TransactionName is a compound, so it uses MatchCompound instead of MatchAtom; Description
    // below is handled the same way.
    propertyTransactionName_Result = TransactionNamePropMatcher.Matcher.MatchCompound(specialized.TransactionName.Value);
}
else if (!specialized.TransactionName.HasValue && !TransactionNamePropMatcher.Specified)
{
    propertyTransactionName_Result = new MatchResult(true);
}else{propertyTransactionName_Result = MatchResult.Fail;}
                    if (!propertyTransactionName_Result.Success) { return propertyTransactionName_Result; }
                    localBindings = localBindings.Combine(propertyTransactionName_Result);
                    IMatchResult propertyWith_Result;
if (specialized.With.HasValue && WithPropMatcher.Specified)
{
    propertyWith_Result = WithPropMatcher.Matcher.MatchAtom(specialized.With.Value);
}
else if (!specialized.With.HasValue && !WithPropMatcher.Specified)
{
    propertyWith_Result = new MatchResult(true);
}else{propertyWith_Result = MatchResult.Fail;}
                    if (!propertyWith_Result.Success) { return propertyWith_Result; }
                    localBindings = localBindings.Combine(propertyWith_Result);
                    IMatchResult propertyMark_Result;
if (specialized.Mark.HasValue && MarkPropMatcher.Specified)
{
    propertyMark_Result = MarkPropMatcher.Matcher.MatchAtom(specialized.Mark.Value);
}
else if (!specialized.Mark.HasValue && !MarkPropMatcher.Specified)
{
    propertyMark_Result = new MatchResult(true);
}else{propertyMark_Result = MatchResult.Fail;}
                    if (!propertyMark_Result.Success) { return propertyMark_Result; }
                    localBindings = localBindings.Combine(propertyMark_Result);
                    IMatchResult propertyDescription_Result;
if (specialized.Description.HasValue && DescriptionPropMatcher.Specified)
{
    propertyDescription_Result = DescriptionPropMatcher.Matcher.MatchCompound(specialized.Description.Value);
}
else if (!specialized.Description.HasValue && !DescriptionPropMatcher.Specified)
{
    propertyDescription_Result = new MatchResult(true);
}else{propertyDescription_Result = MatchResult.Fail;}
                    if (!propertyDescription_Result.Success) { return propertyDescription_Result; }
                    localBindings = localBindings.Combine(propertyDescription_Result);
                    // Reached only when all six properties succeeded, so the result holds the
                    // bindings of every property that was present.
                    return localBindings;}
                else
                {    return MatchResult.Fail;  }
            }
            /// <summary>
            /// Six nested loops, one per property in declaration order. The number of yielded
            /// results is the product of what each level produces for its incoming bindings, so any
            /// level producing nothing yields nothing overall.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {   IMatchResult afterBinding = currBs;
                if (compound is TSqlBeginTransaction)
                {   TSqlBeginTransaction specialized = (TSqlBeginTransaction)compound;
                    IEnumerable<IMatchResult> propertyDistributed_Results1;
// Every presence test here and below is decided by the node and the matchers alone, so any yield
// break fires on the first pass through the enclosing loops, before a result is produced.
if (specialized.Distributed.HasValue && DistributedPropMatcher.Specified)
{
    propertyDistributed_Results1 = DistributedPropMatcher.Matcher.MultiMatchAtom(specialized.Distributed.Value, afterBinding, ctxt);
}
else if (!specialized.Distributed.HasValue && !DistributedPropMatcher.Specified)
{
    propertyDistributed_Results1 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                    foreach (var propertyDistributed_Result1 in propertyDistributed_Results1)
                    {   afterBinding = propertyDistributed_Result1;
                        IEnumerable<IMatchResult> propertyTransaction_Results2;
if (specialized.Transaction.HasValue && TransactionPropMatcher.Specified)
{
    propertyTransaction_Results2 = TransactionPropMatcher.Matcher.MultiMatchAtom(specialized.Transaction.Value, afterBinding, ctxt);
}
else if (!specialized.Transaction.HasValue && !TransactionPropMatcher.Specified)
{
    propertyTransaction_Results2 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                        foreach (var propertyTransaction_Result2 in propertyTransaction_Results2)
                        {   afterBinding = propertyTransaction_Result2;
                            IEnumerable<IMatchResult> propertyTransactionName_Results3;
if (specialized.TransactionName.HasValue && TransactionNamePropMatcher.Specified)
{
    // TransactionName is enumerated as a compound and may produce several candidates, each carried
    // into the With loop.
    propertyTransactionName_Results3 = TransactionNamePropMatcher.Matcher.MultiMatchCompound(specialized.TransactionName.Value, afterBinding, ctxt);
}
else if (!specialized.TransactionName.HasValue && !TransactionNamePropMatcher.Specified)
{
    propertyTransactionName_Results3 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                            foreach (var propertyTransactionName_Result3 in propertyTransactionName_Results3)
                            {   afterBinding = propertyTransactionName_Result3;
                                IEnumerable<IMatchResult> propertyWith_Results4;
if (specialized.With.HasValue && WithPropMatcher.Specified)
{
    propertyWith_Results4 = WithPropMatcher.Matcher.MultiMatchAtom(specialized.With.Value, afterBinding, ctxt);
}
else if (!specialized.With.HasValue && !WithPropMatcher.Specified)
{
    propertyWith_Results4 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                                foreach (var propertyWith_Result4 in propertyWith_Results4)
                                {   afterBinding = propertyWith_Result4;
                                    IEnumerable<IMatchResult> propertyMark_Results5;
if (specialized.Mark.HasValue && MarkPropMatcher.Specified)
{
    propertyMark_Results5 = MarkPropMatcher.Matcher.MultiMatchAtom(specialized.Mark.Value, afterBinding, ctxt);
}
else if (!specialized.Mark.HasValue && !MarkPropMatcher.Specified)
{
    propertyMark_Results5 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                                    foreach (var propertyMark_Result5 in propertyMark_Results5)
                                    {   afterBinding = propertyMark_Result5;
                                        IEnumerable<IMatchResult> propertyDescription_Results6;
if (specialized.Description.HasValue && DescriptionPropMatcher.Specified)
{
    propertyDescription_Results6 = DescriptionPropMatcher.Matcher.MultiMatchCompound(specialized.Description.Value, afterBinding, ctxt);
}
else if (!specialized.Description.HasValue && !DescriptionPropMatcher.Specified)
{
    propertyDescription_Results6 = MatchResult.SingleElementSequence(afterBinding);
}else{yield break;}
                                        foreach (var propertyDescription_Result6 in propertyDescription_Results6)
                                        {   afterBinding = propertyDescription_Result6;
                                            
   // Yields only after the Description loop, so every result reflects all six properties.
   yield return afterBinding;
 } } } } } } }  }
            /// <summary>
            /// Writes six clauses, Distributed through Description, separated by ampersands, inside
            /// (TSqlBeginTransaction _: ( ... )).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {   builder.Append("(");
                builder.Append("TSqlBeginTransaction");
                {
                    builder.Append(" _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Distributed` :");
                    DistributedPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Transaction` :");
                    TransactionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.TransactionName` :");
                    TransactionNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.With` :");
                    WithPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Mark` :");
                    MarkPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Description` :");
                    DescriptionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
            /// <summary>
            /// One option matcher per property; each carries both a Specified flag and the
            /// sub-matcher used when the property is present.
            /// </summary>
            OptionMatcher DistributedPropMatcher;
            OptionMatcher TransactionPropMatcher;
            OptionMatcher TransactionNamePropMatcher;
            OptionMatcher WithPropMatcher;
            OptionMatcher MarkPropMatcher;
            OptionMatcher DescriptionPropMatcher;
        }

        /// <summary>
        /// Matches two required compound properties, TableName and LastSyncVersion, with no
        /// optional or choice handling.
        /// </summary>
        public class TSqlChangeTableChangesArgumentsMatcher : BaseTypeMatcher
        {
            public TSqlChangeTableChangesArgumentsMatcher(
                IMatcher TableNamePropMatcher,
                IMatcher LastSyncVersionPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.LastSyncVersionPropMatcher = LastSyncVersionPropMatcher;
            }
            /// <summary>
            /// Matches TableName first and returns its failure unchanged; LastSyncVersion is tried
            /// only after TableName succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlChangeTableChangesArguments)
                {   TSqlChangeTableChangesArguments specialized = (TSqlChangeTableChangesArguments)compound;
                    var localBindings = new MatchResult(true);
                    var propertyTableName_Result = TableNamePropMatcher.MatchCompound(specialized.TableName);
                    if (!propertyTableName_Result.Success) { return propertyTableName_Result; }
                    localBindings = localBindings.Combine(propertyTableName_Result);
                    var propertyLastSyncVersion_Result = LastSyncVersionPropMatcher.MatchCompound(specialized.LastSyncVersion);
                    if (!propertyLastSyncVersion_Result.Success) { return propertyLastSyncVersion_Result; }
                    localBindings = localBindings.Combine(propertyLastSyncVersion_Result);
                    return localBindings;}
                else
                {    return MatchResult.Fail;  }
            }
            /// <summary>
            /// Each TableName result becomes the starting bindings for LastSyncVersion; two
            /// TableName results with one LastSyncVersion result each yield two binding sets.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {   IMatchResult afterBinding = currBs;
                if (compound is TSqlChangeTableChangesArguments)
                {   TSqlChangeTableChangesArguments specialized = (TSqlChangeTableChangesArguments)compound;
                    foreach(var propertyTableName_Result1 in 
                       TableNamePropMatcher.MultiMatchCompound(specialized.TableName, afterBinding, ctxt))
                    {   afterBinding = propertyTableName_Result1;
                        foreach(var propertyLastSyncVersion_Result2 in 
                           LastSyncVersionPropMatcher.MultiMatchCompound(specialized.LastSyncVersion, afterBinding, ctxt))
                        {   afterBinding = propertyLastSyncVersion_Result2;
                            
   yield return afterBinding;
 } } }  }
            /// <summary>
            /// With sub-patterns T and V this writes (TSqlChangeTableChangesArguments _:
            /// ((@`_.TableName` :T)&amp;(@`_.LastSyncVersion` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {   builder.Append("(");
                builder.Append("TSqlChangeTableChangesArguments");
                {
                    builder.Append(" _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.TableName` :");
                    TableNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.LastSyncVersion` :");
                    LastSyncVersionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
            /// <summary>
            /// Both property matchers are plain matchers, because both properties are always
            /// present.
            /// </summary>
            IMatcher TableNamePropMatcher;
            IMatcher LastSyncVersionPropMatcher;
        }

        public partial class TSqlChangeTableFunctionCallMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Arguments holds one of two alternatives, matched through a choice matcher, and
            /// Options is a sequence of table-factor options matched through a sequence matcher.
            /// </summary>
            public TSqlChangeTableFunctionCallMatcher(
                ChoiceMatcher ArgumentsPropMatcher,
                ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Both Arguments alternatives are compounds, so kind 1 and kind 2 both go through
            /// MatchCompound; a node alternative that differs from the choice matcher's kind fails
            /// at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TSqlChangeTableFunctionCall)
                {   TSqlChangeTableFunctionCall specialized = (TSqlChangeTableFunctionCall)compound;
                    var localBindings = new MatchResult(true);
                    IMatchResult propertyArguments_Result;
if (specialized.Arguments.Kind == ArgumentsPropMatcher.Kind)
{
if (specialized.Arguments.Kind == 1)
    propertyArguments_Result = ArgumentsPropMatcher.Matcher.MatchCompound(specialized.Arguments.Value1);
else if (specialized.Arguments.Kind == 2)
    propertyArguments_Result = ArgumentsPropMatcher.Matcher.MatchCompound(specialized.Arguments.Value2);
else
    propertyArguments_Result = MatchResult.Fail;
}
else
{
    propertyArguments_Result = MatchResult.Fail;
}
                    if (!propertyArguments_Result.Success) { return propertyArguments_Result; }
                    localBindings = localBindings.Combine(propertyArguments_Result);
                    // Options is matched from its first element, and only after Arguments has
                    // succeeded.
                    var propertyOptions_Result = OptionsPropMatcher.Match(0, specialized.Options);
                    if (!propertyOptions_Result.Success) { return propertyOptions_Result; }
                    localBindings = localBindings.Combine(propertyOptions_Result);
                    return localBindings;}
                else
                {    return MatchResult.Fail;  }
            }
            /// <summary>
            /// The kind check runs once, outside any loop, so a mismatch yields nothing; otherwise
            /// every Arguments result is extended by every way the Options sequence can match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {   IMatchResult afterBinding = currBs;
                if (compound is TSqlChangeTableFunctionCall)
                {   TSqlChangeTableFunctionCall specialized = (TSqlChangeTableFunctionCall)compound;
                    if (specialized.Arguments.Kind == ArgumentsPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> propertyArguments_Results1;
if (specialized.Arguments.Kind == 1)
   propertyArguments_Results1 = ArgumentsPropMatcher.Matcher.MultiMatchCompound(specialized.Arguments.Value1, afterBinding, ctxt);
else if (specialized.Arguments.Kind == 2)
   propertyArguments_Results1 = ArgumentsPropMatcher.Matcher.MultiMatchCompound(specialized.Arguments.Value2, afterBinding, ctxt);
else
   {yield break;}
                        foreach (var propertyArguments_Result1 in propertyArguments_Results1)
                        {   afterBinding = propertyArguments_Result1;
                            foreach(var propertyOptions_Result2 in 
                               OptionsPropMatcher.MultiMatch(0, specialized.Options, afterBinding, ctxt))
                            {   afterBinding = propertyOptions_Result2;
                                
   // Each yielded set holds the bindings from one Arguments candidate combined with one Options
   // sequence match.
   yield return afterBinding;
 } } }  } }
            /// <summary>
            /// The choice matcher's Kind must equal the node's Arguments kind for either match
            /// method to go on.
            /// </summary>
            ChoiceMatcher ArgumentsPropMatcher;
            ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
        }
    }
}
