/*
 * Matches Oracle SQL syntax-tree nodes against patterns, with one matcher class per node type, and
 * writes each pattern back out as text. Each matcher first tests the runtime type of the compound
 * it is given. It then hands each property of the node to a sub-matcher supplied through its
 * constructor, in a fixed order. Match gives one combined result and stops at the first property
 * that fails. MultiMatchCompound starts from a result passed in, threads it through the property
 * matchers in the same order, and yields every result that survives. Optional properties use an
 * OptionMatcher and alternative-valued properties use a ChoiceMatcher, each with its own rules
 * about when the sub-matcher is consulted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        public partial class OraNamedEditionMatcher : BaseTypeMatcher {

            /// <summary>
            /// Any compound that is not an OraNamedEdition gives MatchResult.Fail. Otherwise the
            /// method starts from a successful result and folds the Name sub-match into it with
            /// Combine. A failed sub-match is returned as it is, not replaced by Fail, so the
            /// caller sees the sub-matcher's own failure result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraNamedEdition) {
                    IMatchResult curr;
                    OraNamedEdition c = ((OraNamedEdition)(compound));
                    res = new MatchResult(true);
                    curr = NamePropMatcher.MatchCompound(c.Name);
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// The sequence is lazy: nothing runs until the caller enumerates it. A compound of
            /// another type yields an empty sequence rather than a failure result. Each result the
            /// Name matcher yields, starting from currBs, is passed straight through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraNamedEdition) {
                    OraNamedEdition c = ((OraNamedEdition)(compound));
                    foreach (IMatchResult m in NamePropMatcher.MultiMatchCompound(c.Name, curr, ctxt)) {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            
            /// <summary>
            /// Writes the node type, a binding for the node, and the Name property's sub-pattern in
            /// nested parentheses. For example, if the Name matcher writes X, the output is
            /// "(OraNamedEdition _: ((@`_.Name` :X)))". The three closing appends balance the three
            /// opening ones, so the sub-pattern must not leave its own parentheses unbalanced.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraNamedEdition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraNameReturnType nodes by checking their single Name property with the matcher
        /// given at construction, in the same shape as the other one-property matchers here.
        /// </summary>
        public class OraNameReturnTypeMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Sub-matcher for the Name property. Name is matched as a compound, both in Match and
            /// in MultiMatchCompound.
            /// </summary>
            private IMatcher NamePropMatcher;
            
            public OraNameReturnTypeMatcher(IMatcher NamePropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            /// <summary>
            /// Wrong type gives Fail. Otherwise the result is the Name sub-match combined onto a
            /// fresh success, or that sub-match itself if it failed.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraNameReturnType) {
                    IMatchResult curr;
                    OraNameReturnType c = ((OraNameReturnType)(compound));
                    res = new MatchResult(true);
                    curr = NamePropMatcher.MatchCompound(c.Name);
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields one result for each way the Name matcher can match, each continuing from
            /// currBs. Wrong type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraNameReturnType) {
                    OraNameReturnType c = ((OraNameReturnType)(compound));
                    foreach (IMatchResult m in NamePropMatcher.MultiMatchCompound(c.Name, curr, ctxt)) {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            
            /// <summary>
            /// For a Name sub-pattern X, the output is "(OraNameReturnType _: ((@`_.Name` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraNameReturnType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraNoForce nodes, whose No property is nullable, against an OptionMatcher that
        /// records whether a pattern was given for that property.
        /// </summary>
        public class OraNoForceMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Option wrapper for No. Specified says whether the pattern expects a value, and
            /// Matcher checks that value as an atom.
            /// </summary>
            private OptionMatcher NoPropMatcher;
            
            public OraNoForceMatcher(OptionMatcher NoPropMatcher) {
                this.NoPropMatcher = NoPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraNoForce) {
                    IMatchResult curr;
                    OraNoForce c = ((OraNoForce)(compound));
                    res = new MatchResult(true);
                    // The presence of a value and the presence of a pattern must agree. If both
                    // are present, the atom matcher decides. If both are absent, the match
                    // succeeds without any check. If only one is present, the match fails. For
                    // example, if No has a value but Specified is false, the result is Fail and
                    // the sub-matcher is never called.
                    if ((c.No.HasValue && NoPropMatcher.Specified)) {
                        curr = NoPropMatcher.Matcher.MatchAtom(c.No.Value);
                    }
                    else if ((((!c.No.HasValue) && !NoPropMatcher.Specified) 
                                && true)) {
                        curr = new MatchResult(true);
                    }
                    else {
                        curr = MatchResult.Fail;
                    }
                    // An option mismatch ends up here as a failed curr and is returned before
                    // anything is combined.
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Applies the same presence rule as Match, but produces sequences of results instead
            /// of one result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraNoForce) {
                    OraNoForce c = ((OraNoForce)(compound));
                    IEnumerable<IMatchResult> seq;
                    // A mismatch in presence jumps to yield break, so the caller gets an empty
                    // sequence rather than a failure result.
                    if ((c.No.HasValue && NoPropMatcher.Specified)) {
                        seq = NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value, curr, ctxt);
                    }
                    else if ((((!c.No.HasValue) && !NoPropMatcher.Specified) 
                                && true)) {
                        // When both value and pattern are absent, the option adds no constraint,
                        // so currBs is passed on as the only result.
                        seq = MatchResult.SingleElementSequence(curr);
                    }
                    else {
                        yield break;
                    }
                    foreach (IMatchResult m in seq) {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            
            /// <summary>
            /// The OptionMatcher writes its own part of the pattern after "@`_.No` :", so how an
            /// absent option looks in the text is up to it.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraNoForce _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraNowaitOrWaitOrSkipLocked nodes whose Item holds one of two alternatives, told
        /// apart by a numeric Kind.
        /// </summary>
        public class OraNowaitOrWaitOrSkipLockedMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Choice wrapper: Kind is the alternative the pattern expects, and Matcher checks the
            /// value held for that alternative.
            /// </summary>
            private ChoiceMatcher ItemPropMatcher;
            
            public OraNowaitOrWaitOrSkipLockedMatcher(ChoiceMatcher ItemPropMatcher) {
                this.ItemPropMatcher = ItemPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraNowaitOrWaitOrSkipLocked) {
                    IMatchResult curr;
                    OraNowaitOrWaitOrSkipLocked c = ((OraNowaitOrWaitOrSkipLocked)(compound));
                    res = new MatchResult(true);
                    // The node's Kind must equal the pattern's Kind before any value is looked at.
                    // Kind 1 carries an atom in Value1 and is matched with MatchAtom. Kind 2
                    // carries a compound in Value2 and is matched with MatchCompound. Any other
                    // kind fails even when both sides agree. For example, an item of Kind 2
                    // against a pattern of Kind 1 fails at once.
                    if ((c.Item.Kind == ItemPropMatcher.Kind)) {
                        if ((c.Item.Kind == 1)) {
                            curr = ItemPropMatcher.Matcher.MatchAtom(c.Item.Value1);
                        }
                        else if ((c.Item.Kind == 2)) {
                            curr = ItemPropMatcher.Matcher.MatchCompound(c.Item.Value2);
                        }
                        else {
                            // Kinds agree but are neither 1 nor 2, so there is no value accessor
                            // to call, and the match fails.
                            curr = MatchResult.Fail;
                        }
                    }
                    else {
                        curr = MatchResult.Fail;
                    }
                    // A Kind mismatch and a failed value match are handled the same way: the
                    // failed result is returned unchanged.
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Uses the same Kind dispatch as Match. A Kind mismatch falls through the outer if,
            /// and an unknown kind hits yield break. In both cases the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraNowaitOrWaitOrSkipLocked) {
                    OraNowaitOrWaitOrSkipLocked c = ((OraNowaitOrWaitOrSkipLocked)(compound));
                    if ((c.Item.Kind == ItemPropMatcher.Kind)) {
                        IEnumerable<IMatchResult> seq;
                        // Value1 is an atom and Value2 is a compound, so each uses the matching
                        // Multi method. Both continue from currBs.
                        if ((c.Item.Kind == 1)) {
                            seq = ItemPropMatcher.Matcher.MultiMatchAtom(c.Item.Value1, curr, ctxt);
                        }
                        else if ((c.Item.Kind == 2)) {
                            seq = ItemPropMatcher.Matcher.MultiMatchCompound(c.Item.Value2, curr, ctxt);
                        }
                        else {
                            yield break;
                        }
                        foreach (IMatchResult m in seq) {
                            curr = m;
                            yield return curr;
                        }
                    }
                }
            }
            
            /// <summary>
            /// For a choice sub-pattern X, the output is "(OraNowaitOrWaitOrSkipLocked _:
            /// ((@`_.Item` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraNowaitOrWaitOrSkipLocked _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Item` :");
                this.ItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraNullEdition nodes on type alone, since no property is checked.
        /// </summary>
        public class OraNullEditionMatcher : BaseTypeMatcher {
            
            public OraNullEditionMatcher() {
            }
            
            /// <summary>
            /// Success depends only on the type test. No sub-match is combined in, so a success
            /// here carries nothing beyond the fresh MatchResult(true).
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraNullEdition) {
                    // The cast is discarded. The is check above guarantees it succeeds, so it has
                    // no effect on the result.
                    _ = ((OraNullEdition)(compound));
                    res = new MatchResult(true);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields currBs once, unchanged, for a matching type, and nothing for any other type.
            /// A type test alone cannot add bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraNullEdition) {
                    _ = ((OraNullEdition)(compound));
                    yield return curr;
                }
            }
            
            /// <summary>
            /// With no properties, the pattern is just the type and binding, for example
            /// "(OraNullEdition _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraNullEdition _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraODCIParameters nodes by their ODCIParameters property, which is checked as an
        /// atom value rather than as a nested compound.
        /// </summary>
        public class OraODCIParametersMatcher : BaseTypeMatcher {
            
            private IMatcher ODCIParametersPropMatcher;
            
            public OraODCIParametersMatcher(IMatcher ODCIParametersPropMatcher) {
                this.ODCIParametersPropMatcher = ODCIParametersPropMatcher;
            }
            
            /// <summary>
            /// Wrong type gives Fail. Otherwise the atom match on ODCIParameters decides. A failure
            /// is returned as it is, and a success is combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraODCIParameters) {
                    IMatchResult curr;
                    OraODCIParameters c = ((OraODCIParameters)(compound));
                    res = new MatchResult(true);
                    curr = ODCIParametersPropMatcher.MatchAtom(c.ODCIParameters);
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields each atom-match result for ODCIParameters, each continuing from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraODCIParameters) {
                    OraODCIParameters c = ((OraODCIParameters)(compound));
                    foreach (IMatchResult m in ODCIParametersPropMatcher.MultiMatchAtom(c.ODCIParameters, curr, ctxt)) {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            
            /// <summary>
            /// For an atom sub-pattern X, the output is "(OraODCIParameters _:
            /// ((@`_.ODCIParameters` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraODCIParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ODCIParameters` :");
                this.ODCIParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraOnNull nodes by type only, in the same way as the other matchers here that
        /// have no properties.
        /// </summary>
        public class OraOnNullMatcher : BaseTypeMatcher {
            
            public OraOnNullMatcher() {
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraOnNull) {
                    _ = ((OraOnNull)(compound));
                    res = new MatchResult(true);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields currBs once for an OraOnNull and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraOnNull) {
                    _ = ((OraOnNull)(compound));
                    yield return curr;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraOnNull _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraOpaqueType nodes by type only. No property is examined.
        /// </summary>
        public class OraOpaqueTypeMatcher : BaseTypeMatcher {
            
            public OraOpaqueTypeMatcher() {
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraOpaqueType) {
                    _ = ((OraOpaqueType)(compound));
                    res = new MatchResult(true);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields currBs once for an OraOpaqueType and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraOpaqueType) {
                    _ = ((OraOpaqueType)(compound));
                    yield return curr;
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraOpaqueType _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraParenthesizedLiteralList nodes by handing their whole LiteralList to a
        /// sequence matcher of SqlLiteral.
        /// </summary>
        public class OraParenthesizedLiteralListMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Sequence matcher for the literal list. It receives the list as a whole, together
            /// with the 0 passed in both Match and MultiMatch.
            /// </summary>
            private ISeqMatcher<SqlLiteral> LiteralListPropMatcher;
            
            public OraParenthesizedLiteralListMatcher(ISeqMatcher<SqlLiteral> LiteralListPropMatcher) {
                this.LiteralListPropMatcher = LiteralListPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraParenthesizedLiteralList) {
                    IMatchResult curr;
                    OraParenthesizedLiteralList c = ((OraParenthesizedLiteralList)(compound));
                    res = new MatchResult(true);
                    // The whole LiteralList goes to the sequence matcher in one call, so how
                    // elements line up with the pattern is decided there, not here.
                    curr = LiteralListPropMatcher.Match(0, c.LiteralList);
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields each result of the sequence matcher's MultiMatch over LiteralList, called
            /// with 0 and continuing from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraParenthesizedLiteralList) {
                    OraParenthesizedLiteralList c = ((OraParenthesizedLiteralList)(compound));
                    foreach (IMatchResult m in LiteralListPropMatcher.MultiMatch(0, c.LiteralList, curr, ctxt)) {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            
            /// <summary>
            /// The sequence matcher writes its own sub-pattern after "@`_.LiteralList` :", inside
            /// the usual three levels of parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraParenthesizedLiteralList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralList` :");
                this.LiteralListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraParenthesizedName nodes through their Name property, using the same steps as
        /// the other Name matchers in this class.
        /// </summary>
        public class OraParenthesizedNameMatcher : BaseTypeMatcher {
            
            private IMatcher NamePropMatcher;
            
            public OraParenthesizedNameMatcher(IMatcher NamePropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            /// <summary>
            /// Wrong type gives Fail. Otherwise the Name compound match decides. A failed sub-match
            /// is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraParenthesizedName) {
                    IMatchResult curr;
                    OraParenthesizedName c = ((OraParenthesizedName)(compound));
                    res = new MatchResult(true);
                    curr = NamePropMatcher.MatchCompound(c.Name);
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields each result of matching Name from currBs. Wrong type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraParenthesizedName) {
                    OraParenthesizedName c = ((OraParenthesizedName)(compound));
                    foreach (IMatchResult m in NamePropMatcher.MultiMatchCompound(c.Name, curr, ctxt)) {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraParenthesizedName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraParenthesizedPlus nodes by type only.
        /// </summary>
        public class OraParenthesizedPlusMatcher : BaseTypeMatcher {
            
            public OraParenthesizedPlusMatcher() {
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraParenthesizedPlus) {
                    _ = ((OraParenthesizedPlus)(compound));
                    res = new MatchResult(true);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields currBs once for an OraParenthesizedPlus and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraParenthesizedPlus) {
                    _ = ((OraParenthesizedPlus)(compound));
                    yield return curr;
                }
            }
            
            /// <summary>
            /// Writes just "(OraParenthesizedPlus _)", because there is no property pattern to
            /// nest.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraParenthesizedPlus _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraPartialIndexClause nodes by their PartialOrFull property, which is checked as
        /// an atom.
        /// </summary>
        public class OraPartialIndexClauseMatcher : BaseTypeMatcher {
            
            private IMatcher PartialOrFullPropMatcher;
            
            public OraPartialIndexClauseMatcher(IMatcher PartialOrFullPropMatcher) {
                this.PartialOrFullPropMatcher = PartialOrFullPropMatcher;
            }
            
            /// <summary>
            /// Wrong type gives Fail. Otherwise the atom match on PartialOrFull decides. A failure
            /// is returned as it is, and a success is combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraPartialIndexClause) {
                    IMatchResult curr;
                    OraPartialIndexClause c = ((OraPartialIndexClause)(compound));
                    res = new MatchResult(true);
                    curr = PartialOrFullPropMatcher.MatchAtom(c.PartialOrFull);
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// Yields each atom-match result for PartialOrFull, each continuing from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraPartialIndexClause) {
                    OraPartialIndexClause c = ((OraPartialIndexClause)(compound));
                    foreach (IMatchResult m in PartialOrFullPropMatcher.MultiMatchAtom(c.PartialOrFull, curr, ctxt)) {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            
            /// <summary>
            /// For an atom sub-pattern X, the output is "(OraPartialIndexClause _:
            /// ((@`_.PartialOrFull` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraPartialIndexClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartialOrFull` :");
                this.PartialOrFullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches OraPartitionODCIParameters nodes on two properties in order: a required
        /// PartitionName compound, then an optional ODCIParameters compound.
        /// </summary>
        public class OraPartitionODCIParametersMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Sub-matcher for the required PartitionName compound. It is consulted first in both
            /// matching methods.
            /// </summary>
            private IMatcher PartitionNamePropMatcher;
            
            /// <summary>
            /// Option wrapper for ODCIParameters. It follows the same rule as the No option above,
            /// except that the value is matched as a compound.
            /// </summary>
            private OptionMatcher ODCIParametersPropMatcher;
            
            public OraPartitionODCIParametersMatcher(IMatcher PartitionNamePropMatcher, OptionMatcher ODCIParametersPropMatcher) {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.ODCIParametersPropMatcher = ODCIParametersPropMatcher;
            }
            
            /// <summary>
            /// The two properties are checked in order, and each result is combined into res. The
            /// method returns at the first failure, so if the name fails, the option is never
            /// looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is OraPartitionODCIParameters) {
                    IMatchResult curr;
                    OraPartitionODCIParameters c = ((OraPartitionODCIParameters)(compound));
                    res = new MatchResult(true);
                    curr = PartitionNamePropMatcher.MatchCompound(c.PartitionName);
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                    // A present value with a pattern is matched as a compound. Both absent
                    // succeeds. Any mismatch in presence fails. For example, if ODCIParameters is
                    // absent but Specified is true, the result is Fail, even if the name already
                    // matched.
                    if ((c.ODCIParameters.HasValue && ODCIParametersPropMatcher.Specified)) {
                        curr = ODCIParametersPropMatcher.Matcher.MatchCompound(c.ODCIParameters.Value);
                    }
                    else if ((true 
                                && ((!c.ODCIParameters.HasValue) && !ODCIParametersPropMatcher.Specified))) {
                        curr = new MatchResult(true);
                    }
                    else {
                        curr = MatchResult.Fail;
                    }
                    if (!curr.Success) {
                        return curr;
                    }
                    res = res.Combine(curr);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            
            /// <summary>
            /// This is a nested search. For each result of matching the name, the option is matched
            /// starting from that result, and all option results are yielded in turn. For example,
            /// if the name yields 2 results and the option yields 3 from each, the caller sees 6
            /// results, with all results from the first name result coming first.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult curr = currBs;
                if (compound is OraPartitionODCIParameters) {
                    OraPartitionODCIParameters c = ((OraPartitionODCIParameters)(compound));
                    foreach (IMatchResult m in PartitionNamePropMatcher.MultiMatchCompound(c.PartitionName, curr, ctxt)) {
                        curr = m;
                        IEnumerable<IMatchResult> seq;
                        // The presence test uses only the node and the option matcher, not the
                        // current name result, so its outcome is the same on every pass of the
                        // outer loop.
                        if ((c.ODCIParameters.HasValue && ODCIParametersPropMatcher.Specified)) {
                            seq = ODCIParametersPropMatcher.Matcher.MultiMatchCompound(c.ODCIParameters.Value, curr, ctxt);
                        }
                        else if ((true 
                                    && ((!c.ODCIParameters.HasValue) && !ODCIParametersPropMatcher.Specified))) {
                            seq = MatchResult.SingleElementSequence(curr);
                        }
                        else {
                            // Because the mismatch would repeat for every name result, break
                            // leaves the outer loop at once, and the whole sequence comes out
                            // empty.
                            break;
                        }
                        // curr is reassigned to each option result before it is yielded. The next
                        // outer pass takes its start from m, not from this curr.
                        foreach (IMatchResult m0 in seq) {
                            curr = m0;
                            yield return curr;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes both property sub-patterns joined by "&amp;" inside the node's parentheses.
            /// With sub-patterns A and B, the output is "(OraPartitionODCIParameters _:
            /// ((@`_.PartitionName` :A)&amp;(@`_.ODCIParameters` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraPartitionODCIParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ODCIParameters` :");
                this.ODCIParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class OraPartitionODCIParametersSeqMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Sequence matcher for OraPartitionODCIParameters elements. It is set only by the
            /// constructor.
            /// </summary>
            private ISeqMatcher<OraPartitionODCIParameters> PartitionODCIParametersSeqPropMatcher;
            
            /// <summary>
            /// Stores the given sequence matcher as it is, without copying it or checking it for
            /// null.
            /// </summary>
            public OraPartitionODCIParametersSeqMatcher(ISeqMatcher<OraPartitionODCIParameters> PartitionODCIParametersSeqPropMatcher) {
                this.PartitionODCIParametersSeqPropMatcher = PartitionODCIParametersSeqPropMatcher;
            }
        }
    }
}
