/*
 * Pattern matchers for several statement and clause node types, nested in MatcherProcessor; each
 * one first tests the node's runtime type and then matches the node's properties, in a fixed
 * order, against sub-matchers supplied from outside. Match, where defined, gives one combined
 * result and returns at the first failing property. MultiMatchCompound lazily yields every
 * combination of sub-matcher results and hands each property's result to the next property's
 * matcher as its starting result. Optional properties follow one rule throughout: a present value
 * needs a specified OptionMatcher, an absent value needs an unspecified one, and any mismatch
 * fails. GenerateMatchinePattern writes the same structure out as pattern text.
 */
namespace Miberia.Hv.Sql.Ast.AMG {
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.AST.AMG;
    using Miberia.Hv.Sql.Ast;
    
    
    ///  
    ///           -- Name: _
    ///           _:#typeName
    ///               | "(" "@`_.VariablesNames`" ":" VariablesNames ")" 
    /// ("&" "(" "@`_.Constant`" ":" Constant ")" )?
    /// ("&" "(" "@`_.DataType`" ":" DataType ")" )?
    /// ("&" "(" "@`_.NotNull`" ":" NotNull ")" )?
    /// ("&" "(" "@`_.AssignExpression`" ":" AssignExpression ")" )?
    ///  
    ///      
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        
        public partial class HvLocalVariableDeclareMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Runs lazily: nothing is matched until the caller iterates, and each yielded result
            /// is one complete way of matching all five properties. Nesting makes later properties
            /// vary fastest; for example, if VariablesNames yields a and b and AssignExpression
            /// yields x and y for each, the order is a-x, a-y, b-x, b-y. A node of another type
            /// yields an empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // matchFail holds the running result, not a failure: it starts as currBs and is
                // replaced by each found value, so every sub-matcher starts from everything bound
                // so far.
                IMatchResult matchFail = currBs;
                if (compound is HvLocalVariableDeclare) {
                    HvLocalVariableDeclare _ = ((HvLocalVariableDeclare)(compound));
                    // VariablesNames is required, so it is matched with no presence check; each of
                    // its results starts one branch of the nested search.
                    foreach (IMatchResult found0 in VariablesNamesPropMatcher.MultiMatchCompound(_.VariablesNames, matchFail, ctxt)) {
                        matchFail = found0;
                        IEnumerable<IMatchResult> multiMatch0;
                        // Constant is compared as an atom. A present value with a specified
                        // pattern goes to the inner matcher; an absent value with an unspecified
                        // pattern passes the current result through unchanged as a one-element
                        // sequence.
                        if (_.Constant.HasValue && ConstantPropMatcher.Specified) {
                            multiMatch0 = ConstantPropMatcher.Matcher.MultiMatchAtom(_.Constant.Value, matchFail, ctxt);
                        }
                        else {
                            // The two remaining cases, a value with no pattern or a pattern with
                            // no value, are mismatches. They depend only on the node and this
                            // matcher, never on found0, so the mismatch already shows on the first
                            // VariablesNames result.
                            if (!_.Constant.HasValue && (ConstantPropMatcher.Specified == false)) {
                                multiMatch0 = MatchResult.SingleElementSequence(matchFail);
                            }
                            else {
                                // Leaving the outer loop ends the iterator, since nothing follows
                                // that loop, so this has the same effect as the yield break used
                                // for the later properties: no results at all.
                                break;
                            }
                        }
                        // Each Constant outcome, or the single pass-through, carries the search on
                        // into DataType.
                        foreach (IMatchResult found1 in multiMatch0) {
                            matchFail = found1;
                            IEnumerable<IMatchResult> multiMatch1;
                            if (_.DataType.HasValue && DataTypePropMatcher.Specified) {
                                multiMatch1 = DataTypePropMatcher.Matcher.MultiMatchCompound(_.DataType.Value, matchFail, ctxt);
                            }
                            else {
                                if (!_.DataType.HasValue && (DataTypePropMatcher.Specified == false)) {
                                    multiMatch1 = MatchResult.SingleElementSequence(matchFail);
                                }
                                else {
                                    // yield break also abandons every outer alternative; the
                                    // mismatch depends only on the node and DataTypePropMatcher,
                                    // so it would recur on each of them and no match is lost.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult found2 in multiMatch1) {
                                matchFail = found2;
                                IEnumerable<IMatchResult> multiMatch2;
                                if (_.NotNull.HasValue && NotNullPropMatcher.Specified) {
                                    multiMatch2 = NotNullPropMatcher.Matcher.MultiMatchCompound(_.NotNull.Value, matchFail, ctxt);
                                }
                                else {
                                    if (!_.NotNull.HasValue && (NotNullPropMatcher.Specified == false)) {
                                        multiMatch2 = MatchResult.SingleElementSequence(matchFail);
                                    }
                                    else {
                                        yield break;
                                    }
                                }
                                foreach (IMatchResult found3 in multiMatch2) {
                                    matchFail = found3;
                                    IEnumerable<IMatchResult> multiMatch3;
                                    if (_.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified) {
                                        multiMatch3 = AssignExpressionPropMatcher.Matcher.MultiMatchCompound(_.AssignExpression.Value, matchFail, ctxt);
                                    }
                                    else {
                                        if (!_.AssignExpression.HasValue && (AssignExpressionPropMatcher.Specified == false)) {
                                            multiMatch3 = MatchResult.SingleElementSequence(matchFail);
                                        }
                                        else {
                                            yield break;
                                        }
                                    }
                                    // A result is yielded only after all five properties have
                                    // matched; a sub-matcher that yields nothing prunes that
                                    // branch without any failure value.
                                    foreach (IMatchResult found4 in multiMatch3) {
                                        matchFail = found4;
                                        yield return matchFail;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(HvLocalVariableDeclare _: ((@`_.VariablesNames` :A)&amp;(@`_.Constant`
            /// :B)&amp;(@`_.DataType` :C)&amp;(@`_.NotNull` :D)&amp;(@`_.AssignExpression` :E)))",
            /// where each letter stands for what that property's sub-matcher appends. All five
            /// segments are emitted, optional ones included; what an unspecified OptionMatcher
            /// writes is left to that matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("HvLocalVariableDeclare _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariablesNames` :");
                VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constant` :");
                ConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotNull` :");
                NotNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignExpression` :");
                AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the group opened by ": (" and the one appended
                // first; dropping either leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///  
        ///           -- Name: _
        ///           _:#typeName
        ///               | "(" "@`_.VariablesNames`" ":" VariablesNames ")" 
        /// ("&" "(" "@`_.Aas`" ":" Aas ")" )?
        /// ("&" "(" "@`_.DataType`" ":" DataType ")" )?
        /// ("&" "(" "@`_.AssignExpression`" ":" AssignExpression ")" )?
        ///  
        ///      
        public class HvLocalVariableDeclareSingleLineMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for the required VariablesNames property; the other three are
            /// OptionMatchers, which pair a Specified flag with the Matcher used when a value is
            /// present.
            /// </summary>
            private IMatcher VariablesNamesPropMatcher;
            
            /// <summary>
            /// Aas is matched as an atom (MatchAtom, MultiMatchAtom); DataType and AssignExpression
            /// are matched as compounds.
            /// </summary>
            private OptionMatcher AasPropMatcher;
            
            private OptionMatcher DataTypePropMatcher;
            
            private OptionMatcher AssignExpressionPropMatcher;
            
            /// <summary>
            /// Stores the sub-matchers without checks; a null one surfaces only when Match,
            /// MultiMatchCompound or GenerateMatchinePattern calls into it.
            /// </summary>
            public HvLocalVariableDeclareSingleLineMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher AssignExpressionPropMatcher) {
                this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
            }
            
            /// <summary>
            /// Checks the properties in declaration order and stops at the first failure, returning
            /// that failing result itself rather than MatchResult.Fail, so the caller sees whatever
            /// the sub-matcher reported. Passing results are folded together with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is HvLocalVariableDeclareSingleLine) {
                    IMatchResult result;
                    HvLocalVariableDeclareSingleLine _ = ((HvLocalVariableDeclareSingleLine)(compound));
                    // Fresh success that each passing property's result is combined into; despite
                    // its name, matchFail holds the running successful result here.
                    IMatchResult matchFail = new MatchResult(true);
                    result = VariablesNamesPropMatcher.MatchCompound(_.VariablesNames);
                    // Returning early skips every later property, so a failure in VariablesNames
                    // means Aas, DataType and AssignExpression are never examined.
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    // Same truth table as in the multi-match: value and pattern both present
                    // delegates, both absent is a plain success, exactly one present is
                    // MatchResult.Fail. For example, a node whose Aas has no value fails against a
                    // matcher whose AasPropMatcher is specified.
                    if (_.Aas.HasValue && AasPropMatcher.Specified) {
                        result = AasPropMatcher.Matcher.MatchAtom(_.Aas.Value);
                    }
                    else {
                        if (!_.Aas.HasValue && (AasPropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            // A presence mismatch becomes a failure that the check just below
                            // returns.
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    if (_.DataType.HasValue && DataTypePropMatcher.Specified) {
                        result = DataTypePropMatcher.Matcher.MatchCompound(_.DataType.Value);
                    }
                    else {
                        if (!_.DataType.HasValue && (DataTypePropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    if (_.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified) {
                        result = AssignExpressionPropMatcher.Matcher.MatchCompound(_.AssignExpression.Value);
                    }
                    else {
                        if (!_.AssignExpression.HasValue && (AssignExpressionPropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    return matchFail;
                }
                // A node of any other type fails outright, unlike MultiMatchCompound, which yields
                // nothing for it.
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Same lazy, depth-first scheme as the five-property declaration matcher, with Aas in
            /// the atom position; each yielded element is one consistent combination of
            /// VariablesNames, Aas, DataType and AssignExpression results, each built on the
            /// previous one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchFail = currBs;
                if (compound is HvLocalVariableDeclareSingleLine) {
                    HvLocalVariableDeclareSingleLine _ = ((HvLocalVariableDeclareSingleLine)(compound));
                    // VariablesNames is matched first, and every later property is tried once for
                    // each result it yields.
                    foreach (IMatchResult found0 in VariablesNamesPropMatcher.MultiMatchCompound(_.VariablesNames, matchFail, ctxt)) {
                        matchFail = found0;
                        IEnumerable<IMatchResult> multiMatch0;
                        if (_.Aas.HasValue && AasPropMatcher.Specified) {
                            multiMatch0 = AasPropMatcher.Matcher.MultiMatchAtom(_.Aas.Value, matchFail, ctxt);
                        }
                        else {
                            if (!_.Aas.HasValue && (AasPropMatcher.Specified == false)) {
                                multiMatch0 = MatchResult.SingleElementSequence(matchFail);
                            }
                            else {
                                // Exiting the outer loop ends the iterator with no results, the
                                // same outcome as the yield break statements below, because the
                                // mismatch depends only on the node and AasPropMatcher.
                                break;
                            }
                        }
                        foreach (IMatchResult found1 in multiMatch0) {
                            matchFail = found1;
                            IEnumerable<IMatchResult> multiMatch1;
                            if (_.DataType.HasValue && DataTypePropMatcher.Specified) {
                                multiMatch1 = DataTypePropMatcher.Matcher.MultiMatchCompound(_.DataType.Value, matchFail, ctxt);
                            }
                            else {
                                if (!_.DataType.HasValue && (DataTypePropMatcher.Specified == false)) {
                                    multiMatch1 = MatchResult.SingleElementSequence(matchFail);
                                }
                                else {
                                    yield break;
                                }
                            }
                            foreach (IMatchResult found2 in multiMatch1) {
                                matchFail = found2;
                                IEnumerable<IMatchResult> multiMatch2;
                                if (_.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified) {
                                    multiMatch2 = AssignExpressionPropMatcher.Matcher.MultiMatchCompound(_.AssignExpression.Value, matchFail, ctxt);
                                }
                                else {
                                    if (!_.AssignExpression.HasValue && (AssignExpressionPropMatcher.Specified == false)) {
                                        multiMatch2 = MatchResult.SingleElementSequence(matchFail);
                                    }
                                    else {
                                        yield break;
                                    }
                                }
                                foreach (IMatchResult found3 in multiMatch2) {
                                    matchFail = found3;
                                    yield return matchFail;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(HvLocalVariableDeclareSingleLine _: ((@`_.VariablesNames` :A)&amp;(@`_.Aas`
            /// :B)&amp;(@`_.DataType` :C)&amp;(@`_.AssignExpression` :D)))", with each letter being
            /// the sub-matcher's own output, optional segments included.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("HvLocalVariableDeclareSingleLine _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariablesNames` :");
                VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignExpression` :");
                AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///  
        ///           -- Name: _
        ///           _:#typeName
        ///               | "(" "@`_.VariableName`" ":" VariableName ")" 
        /// "&" "(" "@`_.Expression`" ":" Expression ")" 
        ///  
        ///      
        public class HvLocalVariableSetMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Both properties are required, so plain IMatchers are enough and no Specified check
            /// appears anywhere in this matcher.
            /// </summary>
            private IMatcher VariableNamePropMatcher;
            
            private IMatcher ExpressionPropMatcher;
            
            /// <summary>
            /// Stores both sub-matchers without checks; a null one fails only once a match or
            /// pattern call reaches it.
            /// </summary>
            public HvLocalVariableSetMatcher(IMatcher VariableNamePropMatcher, IMatcher ExpressionPropMatcher) {
                this.VariableNamePropMatcher = VariableNamePropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            
            /// <summary>
            /// Two steps, VariableName then Expression; the first failing result is returned
            /// unchanged, otherwise both results are combined into a fresh success. Any other node
            /// type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is HvLocalVariableSet) {
                    IMatchResult result;
                    HvLocalVariableSet _ = ((HvLocalVariableSet)(compound));
                    IMatchResult matchFail = new MatchResult(true);
                    result = VariableNamePropMatcher.MatchCompound(_.VariableName);
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    result = ExpressionPropMatcher.MatchCompound(_.Expression);
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    return matchFail;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Every Expression alternative is tried for each VariableName alternative, with the
            /// Expression matcher starting from that VariableName result; if VariableName yields
            /// two results and Expression one for each, two results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchFail = currBs;
                if (compound is HvLocalVariableSet) {
                    HvLocalVariableSet _ = ((HvLocalVariableSet)(compound));
                    foreach (IMatchResult found0 in VariableNamePropMatcher.MultiMatchCompound(_.VariableName, matchFail, ctxt)) {
                        matchFail = found0;
                        // matchFail is reassigned at the top of each loop body, so when the outer
                        // loop advances, the value left by the inner loop is overwritten before
                        // the next sub-match uses it.
                        foreach (IMatchResult found1 in ExpressionPropMatcher.MultiMatchCompound(_.Expression, matchFail, ctxt)) {
                            matchFail = found1;
                            yield return matchFail;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces "(HvLocalVariableSet _: ((@`_.VariableName` :A)&amp;(@`_.Expression`
            /// :B)))", where A and B are what the two sub-matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("HvLocalVariableSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariableName` :");
                VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///  
        ///           -- Name: _
        ///           _:#typeName
        ///               | "(" "@`_.Lpar`" ":" Lpar ")" 
        /// "&" "(" "@`_.VariablesNames`" ":" VariablesNames ")" 
        /// "&" "(" "@`_.Rpar`" ":" Rpar ")" 
        /// "&" "(" "@`_.Lpar2`" ":" Lpar2 ")" 
        /// "&" "(" "@`_.VariablesExpre`" ":" VariablesExpre ")" 
        /// "&" "(" "@`_.Rpar2`" ":" Rpar2 ")" 
        ///  
        ///      
        public class HvLocalVariableSetParenMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Four of the six properties are optional and matched as atoms; only VariablesNames
            /// and VariablesExpre are required.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            
            private IMatcher VariablesNamesPropMatcher;
            
            private OptionMatcher RparPropMatcher;
            
            private OptionMatcher Lpar2PropMatcher;
            
            /// <summary>
            /// Sequence matcher for VariablesExpre, called with 0 as its first argument in both
            /// Match and MultiMatch.
            /// </summary>
            private ISeqMatcher<SqlExpr> VariablesExprePropMatcher;
            
            private OptionMatcher Rpar2PropMatcher;
            
            /// <summary>
            /// Parameter order mirrors the property order used for matching and for the generated
            /// pattern; no argument is checked.
            /// </summary>
            public HvLocalVariableSetParenMatcher(OptionMatcher LparPropMatcher, IMatcher VariablesNamesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher Lpar2PropMatcher, ISeqMatcher<SqlExpr> VariablesExprePropMatcher, OptionMatcher Rpar2PropMatcher) {
                this.LparPropMatcher = LparPropMatcher;
                this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.Lpar2PropMatcher = Lpar2PropMatcher;
                this.VariablesExprePropMatcher = VariablesExprePropMatcher;
                this.Rpar2PropMatcher = Rpar2PropMatcher;
            }
            
            /// <summary>
            /// Checks Lpar, VariablesNames, Rpar, Lpar2, VariablesExpre and Rpar2 in that order and
            /// returns the first failing result as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is HvLocalVariableSetParen) {
                    IMatchResult result;
                    HvLocalVariableSetParen _ = ((HvLocalVariableSetParen)(compound));
                    IMatchResult matchFail = new MatchResult(true);
                    if (_.Lpar.HasValue && LparPropMatcher.Specified) {
                        result = LparPropMatcher.Matcher.MatchAtom(_.Lpar.Value);
                    }
                    else {
                        if (!_.Lpar.HasValue && (LparPropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    result = VariablesNamesPropMatcher.MatchCompound(_.VariablesNames);
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    if (_.Rpar.HasValue && RparPropMatcher.Specified) {
                        result = RparPropMatcher.Matcher.MatchAtom(_.Rpar.Value);
                    }
                    else {
                        if (!_.Rpar.HasValue && (RparPropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    if (_.Lpar2.HasValue && Lpar2PropMatcher.Specified) {
                        result = Lpar2PropMatcher.Matcher.MatchAtom(_.Lpar2.Value);
                    }
                    else {
                        if (!_.Lpar2.HasValue && (Lpar2PropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    // VariablesExpre has no HasValue test; it is always handed to the sequence
                    // matcher, and its result joins the others through Combine.
                    result = VariablesExprePropMatcher.Match(0, _.VariablesExpre);
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    if (_.Rpar2.HasValue && Rpar2PropMatcher.Specified) {
                        result = Rpar2PropMatcher.Matcher.MatchAtom(_.Rpar2.Value);
                    }
                    else {
                        if (!_.Rpar2.HasValue && (Rpar2PropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    return matchFail;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Nests six levels deep, one per property; the chain of starting results runs Lpar,
            /// VariablesNames, Rpar, Lpar2, VariablesExpre, Rpar2, and only a result that gets
            /// through all six is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchFail = currBs;
                if (compound is HvLocalVariableSetParen) {
                    HvLocalVariableSetParen _ = ((HvLocalVariableSetParen)(compound));
                    IEnumerable<IMatchResult> multiMatch0;
                    if (_.Lpar.HasValue && LparPropMatcher.Specified) {
                        multiMatch0 = LparPropMatcher.Matcher.MultiMatchAtom(_.Lpar.Value, matchFail, ctxt);
                    }
                    else {
                        // Written as an OR but the same rule as for the other properties: the
                        // both-true case was taken above, so reaching here with either flag true
                        // means exactly one is true. For example, Lpar present with
                        // LparPropMatcher unspecified stops before anything is yielded.
                        if ((_.Lpar.HasValue || LparPropMatcher.Specified)) {
                            yield break;
                        }
                        else {
                            multiMatch0 = MatchResult.SingleElementSequence(matchFail);
                        }
                    }
                    foreach (IMatchResult found0 in multiMatch0) {
                        matchFail = found0;
                        foreach (IMatchResult found1 in VariablesNamesPropMatcher.MultiMatchCompound(_.VariablesNames, matchFail, ctxt)) {
                            matchFail = found1;
                            IEnumerable<IMatchResult> multiMatch1;
                            if (_.Rpar.HasValue && RparPropMatcher.Specified) {
                                multiMatch1 = RparPropMatcher.Matcher.MultiMatchAtom(_.Rpar.Value, matchFail, ctxt);
                            }
                            else {
                                if (!_.Rpar.HasValue && (RparPropMatcher.Specified == false)) {
                                    multiMatch1 = MatchResult.SingleElementSequence(matchFail);
                                }
                                else {
                                    yield break;
                                }
                            }
                            foreach (IMatchResult found2 in multiMatch1) {
                                matchFail = found2;
                                IEnumerable<IMatchResult> multiMatch2;
                                if (_.Lpar2.HasValue && Lpar2PropMatcher.Specified) {
                                    multiMatch2 = Lpar2PropMatcher.Matcher.MultiMatchAtom(_.Lpar2.Value, matchFail, ctxt);
                                }
                                else {
                                    if (!_.Lpar2.HasValue && (Lpar2PropMatcher.Specified == false)) {
                                        multiMatch2 = MatchResult.SingleElementSequence(matchFail);
                                    }
                                    else {
                                        yield break;
                                    }
                                }
                                foreach (IMatchResult found3 in multiMatch2) {
                                    matchFail = found3;
                                    // Every result the sequence matcher yields for VariablesExpre,
                                    // starting from the current result, is explored, and each one
                                    // is followed by the Rpar2 check.
                                    foreach (IMatchResult found4 in VariablesExprePropMatcher.MultiMatch(0, _.VariablesExpre, matchFail, ctxt)) {
                                        matchFail = found4;
                                        IEnumerable<IMatchResult> multiMatch3;
                                        if (_.Rpar2.HasValue && Rpar2PropMatcher.Specified) {
                                            multiMatch3 = Rpar2PropMatcher.Matcher.MultiMatchAtom(_.Rpar2.Value, matchFail, ctxt);
                                        }
                                        else {
                                            if (!_.Rpar2.HasValue && (Rpar2PropMatcher.Specified == false)) {
                                                multiMatch3 = MatchResult.SingleElementSequence(matchFail);
                                            }
                                            else {
                                                // The mismatch depends only on the node and
                                                // Rpar2PropMatcher, so stopping the whole iterator
                                                // loses no alternative that could have succeeded.
                                                yield break;
                                            }
                                        }
                                        foreach (IMatchResult found5 in multiMatch3) {
                                            matchFail = found5;
                                            yield return matchFail;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(HvLocalVariableSetParen _: ((@`_.Lpar` :A)&amp;(@`_.VariablesNames`
            /// :B)&amp;(@`_.Rpar` :C)&amp;(@`_.Lpar2` :D)&amp;(@`_.VariablesExpre`
            /// :E)&amp;(@`_.Rpar2` :F)))", each letter being that sub-matcher's output.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("HvLocalVariableSetParen _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VariablesNames` :");
                VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar2` :");
                Lpar2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VariablesExpre` :");
                VariablesExprePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar2` :");
                Rpar2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        ///  
        ///           -- Name: _
        ///           _:#typeName
        ///               | "(" "@`_.Expr`" ":" Expr ")" 
        /// ("&" "(" "@`_.IfNotExists`" ":" IfNotExists ")" )?
        ///  
        ///      
        public partial class HvPartitionClauseMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Sequence matcher for the required Expr property, invoked with 0 as its first
            /// argument.
            /// </summary>
            private ISeqMatcher<SqlExpr> ExprPropMatcher;
            
            /// <summary>
            /// Optional; when both the node's value and this matcher's pattern are present, the
            /// value is matched with MatchCompound.
            /// </summary>
            private OptionMatcher IfNotExistsPropMatcher;
            
            /// <summary>
            /// Stores both sub-matchers without checks.
            /// </summary>
            public HvPartitionClauseMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher, OptionMatcher IfNotExistsPropMatcher) {
                this.ExprPropMatcher = ExprPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }
            
            /// <summary>
            /// Expr first, then IfNotExists; the first failing result is returned unchanged,
            /// otherwise both are combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is HvPartitionClause) {
                    IMatchResult result;
                    HvPartitionClause _ = ((HvPartitionClause)(compound));
                    IMatchResult matchFail = new MatchResult(true);
                    result = ExprPropMatcher.Match(0, _.Expr);
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    // Value and pattern must agree: a clause without IfNotExists matches only an
                    // unspecified IfNotExistsPropMatcher, and a clause with it matches only a
                    // specified one whose inner matcher accepts the value.
                    if (_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                        result = IfNotExistsPropMatcher.Matcher.MatchCompound(_.IfNotExists.Value);
                    }
                    else {
                        if (!_.IfNotExists.HasValue && (IfNotExistsPropMatcher.Specified == false)) {
                            result = new MatchResult(true);
                        }
                        else {
                            result = MatchResult.Fail;
                        }
                    }
                    if ((result.Success == false)) {
                        return result;
                    }
                    matchFail = matchFail.Combine(result);
                    return matchFail;
                }
                // A node that is not an HvPartitionClause fails.
                return MatchResult.Fail;
            }
        }
    }
}
