/*
 * Holds nested matchers, one for each BQ alter-schema and alter-table AST node type, that test a
 * node against a pattern built from sub-matchers for its properties. Each matcher first checks the
 * node's runtime type and then checks its properties in declaration order. Match returns one
 * result and stops at the first property that fails. MultiMatchCompound lazily yields every way
 * the properties can match, passing the running match result from one property into the next.
 * Optional properties go through an OptionMatcher whose Specified flag must agree with whether the
 * node has a value, and GenerateMatchinePattern writes the same structure as text.
 */
#pragma warning disable
namespace Miberia.BQ.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region BQ Ast Visitor matchers

        public partial class BQAlterSchemaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing for any other node type. Otherwise it lazily enumerates every
            /// combined result: each IfExists result seeds the SchemaName matcher, and each
            /// SchemaName result seeds the Action matcher. With 2, 3 and 1 results at those levels,
            /// the caller sees 2 × 3 × 1 = 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if(compound is BQAlterSchema)
                {
                    BQAlterSchema _ = (BQAlterSchema)compound;
                    IEnumerable<IMatchResult> results1;
                    // IfExists is optional, so its sub-matcher runs only when the node has a value
                    // and the pattern specifies one. When both are absent, currBs passes through
                    // unchanged as the single result. Any disagreement between node and pattern
                    // ends the sequence with no results.
                    if(_.IfExists.HasValue && IfExistsPropMatcher.Specified) {
                      results1 = IfExistsPropMatcher.Matcher.MultiMatchCompound((ICompound)_.IfExists.Value, matchResult, ctxt);
                    } else if(!_.IfExists.HasValue && !IfExistsPropMatcher.Specified) {
                      results1 = MatchResult.SingleElementSequence(matchResult);
                    } else {
                      yield break;
                    }
                    // matchResult is reassigned at each level so that the next property's matcher
                    // continues from the enclosing result. It is reset from result1 on every pass
                    // of this outer loop, so a value left by an earlier inner branch is never
                    // used.
                    foreach(var result1 in results1)
                    {
                        matchResult = result1;
                        foreach(var result2 in SchemaNamePropMatcher.MultiMatchCompound((ICompound)_.SchemaName, matchResult, ctxt))
                        {
                            matchResult = result2;
                            foreach(var result3 in ActionPropMatcher.MultiMatchCompound((ICompound)_.Action, matchResult, ctxt))
                            {
                                matchResult = result3;
                                yield return matchResult;
                            }
                        }
                    }
                }
            }
    
            /// <summary>
            /// Writes the pattern text in property order. With sub-patterns A, B and C it produces
            /// (BQAlterSchema _: ((@`_.IfExists` :A)&amp;(@`_.SchemaName` :B)&amp;(@`_.Action`
            /// :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQAlterSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a BQSetAlterSchema node by its single Property, a two-way choice whose active
        /// alternative is given by its Kind.
        /// </summary>
        public class BQSetAlterSchemaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Carries the Kind the pattern expects and the sub-matcher that is applied to
            /// whichever alternative that Kind selects.
            /// </summary>
            private ChoiceMatcher PropertyPropMatcher;
    
            public BQSetAlterSchemaMatcher(ChoiceMatcher PropertyPropMatcher)
            {
                this.PropertyPropMatcher = PropertyPropMatcher;
    
            }

            /// <summary>
            /// Succeeds only when three things hold: the node is a BQSetAlterSchema, the pattern's
            /// Kind equals the node's Property.Kind, and the sub-matcher accepts the selected
            /// value. Any other node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _this;
                if(compound is BQSetAlterSchema)
                {
                    BQSetAlterSchema _ = (BQSetAlterSchema)compound;
                    IMatchResult result1 = new MatchResult(true);
                    IMatchResult result2;
                    // The Kinds must agree before any sub-match is tried, so a pattern for Kind 1
                    // never inspects a node whose Property holds Value2.
                    if(_.Property.Kind == PropertyPropMatcher.Kind)
                    {

                        // Kind 1 selects Value1 and Kind 2 selects Value2. Any other Kind fails,
                        // even when node and pattern agree on it.
                        if(_.Property.Kind == 1)
                        {
                            result2 = PropertyPropMatcher.Matcher.MatchCompound((ICompound)_.Property.Value1);
                        }
                        else if(_.Property.Kind == 2)
                        {
                            result2 = PropertyPropMatcher.Matcher.MatchCompound((ICompound)_.Property.Value2);
                        }
                        else
                        {
                            result2 = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        result2 = MatchResult.Fail;
                    }
                    // A failed sub-match is returned unchanged instead of being combined, so the
                    // caller receives that property's failure result.
                    if(!result2.Success) { return result2; }
                    // Combining into the initial MatchResult(true) gives the accumulated result
                    // over all properties; here there is only one.
                    result1 = result1.Combine(result2);
                    _this = result1;
                }
                else
                {
                    _this = MatchResult.Fail;
                }
                return _this;
            }
    
            /// <summary>
            /// The multi-result form of Match. It yields nothing on a type mismatch, on a Kind
            /// mismatch, or for a Kind other than 1 or 2. Otherwise it passes on every result the
            /// sub-matcher produces for the selected value, each one continuing from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if(compound is BQSetAlterSchema)
                {
                    BQSetAlterSchema _ = (BQSetAlterSchema)compound;
                    if(_.Property.Kind == PropertyPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> resultsSwitch;
                        if(_.Property.Kind == 1)
                        {
                            resultsSwitch = PropertyPropMatcher.Matcher.MultiMatchCompound((ICompound)_.Property.Value1, matchResult, ctxt);
                        }
                        else if(_.Property.Kind == 2)
                        {
                            resultsSwitch = PropertyPropMatcher.Matcher.MultiMatchCompound((ICompound)_.Property.Value2, matchResult, ctxt);
                        }
                        else
                        {
                            // An agreed Kind outside 1 and 2 ends the enumeration with no results,
                            // just as Match returns Fail in that case.
                            yield break;
                        }
                        foreach(var resultSwitch in resultsSwitch)
                        {
                            matchResult = resultSwitch;
                            yield return matchResult;
                        }
                    }
                }
            }
    
            /// <summary>
            /// With sub-pattern P for the choice this produces (BQSetAlterSchema _: ((@`_.Property`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQSetAlterSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Property` :");
                PropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a BQAddTableElement node on five properties: the optional atoms Column, Lpar and
        /// Rpar, the optional compound IfNotExists, and the Elements sequence.
        /// </summary>
        public class BQAddTableElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Column, Lpar and Rpar are atoms, so their OptionMatchers use the atom entry points
            /// MatchAtom and MultiMatchAtom.
            /// </summary>
            private OptionMatcher ColumnPropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Matches the node's Elements as a sequence of SqlAddColumnElement, starting from the
            /// first element.
            /// </summary>
            private ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher;
            private OptionMatcher RparPropMatcher;
    
            /// <summary>
            /// Each argument is stored unchanged. The order of the parameters matches the order in
            /// which the properties are checked and written out.
            /// </summary>
            public BQAddTableElementMatcher(
                OptionMatcher ColumnPropMatcher,
                OptionMatcher IfNotExistsPropMatcher,
                OptionMatcher LparPropMatcher,
                ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher,
                OptionMatcher RparPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
    
            }

            /// <summary>
            /// Checks Column, IfNotExists, Lpar, Elements and Rpar in that order and returns the
            /// first failure it meets, so no later property is inspected. On success the result is
            /// MatchResult(true) combined with each property's result in that order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _this;
                if(compound is BQAddTableElement)
                {
                    BQAddTableElement _ = (BQAddTableElement)compound;
                    IMatchResult result1 = new MatchResult(true);
                    IMatchResult result2;
                    // For each optional property, presence on the node must agree with Specified
                    // on the pattern. For example, a node with no Column tested against a pattern
                    // that specifies Column fails here, before IfNotExists is looked at.
                    if(_.Column.HasValue && ColumnPropMatcher.Specified) { result2 = ColumnPropMatcher.Matcher.MatchAtom((Atom)_.Column.Value); }
                    else if(!_.Column.HasValue && !ColumnPropMatcher.Specified) { result2 = new MatchResult(true); }
                    else { result2 = MatchResult.Fail; }
                    if(!result2.Success) { return result2; }
                    result1 = result1.Combine(result2);
                    IMatchResult result3;
                    if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                        // IfNotExists holds a compound rather than an atom, so it goes through
                        // MatchCompound.
                        result3 = IfNotExistsPropMatcher.Matcher.MatchCompound((ICompound)_.IfNotExists.Value);
                    } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                        result3 = new MatchResult(true);
                    } else {
                        result3 = MatchResult.Fail;
                    }
                    if(!result3.Success) { return result3; }
                    result1 = result1.Combine(result3);
                    IMatchResult result4;
                    if(_.Lpar.HasValue && LparPropMatcher.Specified) { result4 = LparPropMatcher.Matcher.MatchAtom((Atom)_.Lpar.Value); }
                    else if(!_.Lpar.HasValue && !LparPropMatcher.Specified) { result4 = new MatchResult(true); }
                    else { result4 = MatchResult.Fail; }
                    if(!result4.Success) { return result4; }
                    result1 = result1.Combine(result4);
                    // The sequence matcher starts at index 0 of the node's Elements. Its result is
                    // combined like any other property's.
                    IMatchResult result5 = ElementsPropMatcher.Match(0, (ISequence<SqlAddColumnElement>)_.Elements);
                    if(!result5.Success) { return result5; }
                    result1 = result1.Combine(result5);
                    IMatchResult result6;
                    if(_.Rpar.HasValue && RparPropMatcher.Specified) { result6 = RparPropMatcher.Matcher.MatchAtom((Atom)_.Rpar.Value); }
                    else if(!_.Rpar.HasValue && !RparPropMatcher.Specified) { result6 = new MatchResult(true); }
                    else { result6 = MatchResult.Fail; }
                    if(!result6.Success) { return result6; }
                    result1 = result1.Combine(result6);
                    _this = result1;
                }
                else
                {
                    _this = MatchResult.Fail;
                }
                return _this;
            }
    
            /// <summary>
            /// Enumerates every combination of property results with one nested loop per property,
            /// in the same order as Match. Each property's matcher therefore starts from the result
            /// built by the properties before it, and nothing runs until the caller begins
            /// enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if(compound is BQAddTableElement)
                {
                    BQAddTableElement _ = (BQAddTableElement)compound;
                    IEnumerable<IMatchResult> results1;
                    if(_.Column.HasValue && ColumnPropMatcher.Specified) {
                      results1 = ColumnPropMatcher.Matcher.MultiMatchAtom((Atom)_.Column.Value, matchResult, ctxt);
                    } else if(!_.Column.HasValue && !ColumnPropMatcher.Specified) {
                      // When the node and the pattern both leave Column out, the incoming result
                      // is passed on as the only candidate.
                      results1 = MatchResult.SingleElementSequence(matchResult);
                    } else {
                      yield break;
                    }
                    foreach(var result1 in results1)
                    {
                        matchResult = result1;
                        IEnumerable<IMatchResult> results2;
                        if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                          results2 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound((ICompound)_.IfNotExists.Value, matchResult, ctxt);
                        } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                          results2 = MatchResult.SingleElementSequence(matchResult);
                        } else {
                          // On a mismatch, break leaves the loop over results1. Because nothing
                          // follows that loop, the enumeration ends with no further results, the
                          // same outcome as yield break elsewhere.
                          break;
                        }
                        foreach(var result2 in results2)
                        {
                            matchResult = result2;
                            IEnumerable<IMatchResult> results3;
                            if(_.Lpar.HasValue && LparPropMatcher.Specified) {
                              results3 = LparPropMatcher.Matcher.MultiMatchAtom((Atom)_.Lpar.Value, matchResult, ctxt);
                            } else if(!_.Lpar.HasValue && !LparPropMatcher.Specified) {
                              results3 = MatchResult.SingleElementSequence(matchResult);
                            } else {
                              yield break;
                            }
                            foreach(var result3 in results3)
                            {
                                matchResult = result3;
                                // The sequence matcher may produce several results for one
                                // Elements list. Each of them is carried separately into the Rpar
                                // step.
                                foreach(var result4 in ElementsPropMatcher.MultiMatch(0, (ISequence<SqlAddColumnElement>)_.Elements, matchResult, ctxt))
                                {
                                    matchResult = result4;
                                    IEnumerable<IMatchResult> results5;
                                    if(_.Rpar.HasValue && RparPropMatcher.Specified) {
                                      results5 = RparPropMatcher.Matcher.MultiMatchAtom((Atom)_.Rpar.Value, matchResult, ctxt);
                                    } else if(!_.Rpar.HasValue && !RparPropMatcher.Specified) {
                                      results5 = MatchResult.SingleElementSequence(matchResult);
                                    } else {
                                      yield break;
                                    }
                                    foreach(var result5 in results5)
                                    {
                                        matchResult = result5;
                                        // Only results that got through all five properties reach
                                        // the caller.
                                        yield return matchResult;
                                    }
                                }
                            }
                        }
                    }
                }
            }
    
            /// <summary>
            /// Emits five clauses joined by &amp;, in the same order as the matching. Each clause
            /// is labelled with its property path, such as @`_.Elements` :, and followed by that
            /// sub-matcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQAddTableElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a BQAlterTableDropColumn node on its optional IfNotExists and its required
        /// ColumnName.
        /// </summary>
        public class BQAlterTableDropColumnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Decides whether IfNotExists must be present or absent on the node and, when present,
            /// what it must match.
            /// </summary>
            private OptionMatcher IfNotExistsPropMatcher;
            /// <summary>
            /// Plain matcher for ColumnName, which is always present, so no presence check applies.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;
    
            public BQAlterTableDropColumnMatcher(
                OptionMatcher IfNotExistsPropMatcher,
                IMatcher ColumnNamePropMatcher)
            {
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
    
            }

            /// <summary>
            /// IfNotExists is checked first, and a failure there returns without trying ColumnName.
            /// ColumnName always goes through its matcher once IfNotExists has passed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _this;
                if(compound is BQAlterTableDropColumn)
                {
                    BQAlterTableDropColumn _ = (BQAlterTableDropColumn)compound;
                    IMatchResult result1 = new MatchResult(true);
                    IMatchResult result2;
                    if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                        result2 = IfNotExistsPropMatcher.Matcher.MatchCompound((ICompound)_.IfNotExists.Value);
                    } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                        result2 = new MatchResult(true);
                    } else {
                        result2 = MatchResult.Fail;
                    }
                    if(!result2.Success) { return result2; }
                    result1 = result1.Combine(result2);
                    // ColumnName is cast to ICompound and matched with no presence test, unlike
                    // IfNotExists before it.
                    IMatchResult result3 = ColumnNamePropMatcher.MatchCompound((ICompound)_.ColumnName);
                    if(!result3.Success) { return result3; }
                    result1 = result1.Combine(result3);
                    _this = result1;
                }
                else
                {
                    _this = MatchResult.Fail;
                }
                return _this;
            }
    
            /// <summary>
            /// For each IfNotExists outcome, yields every ColumnName result that continues from it.
            /// A presence mismatch on IfNotExists yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if(compound is BQAlterTableDropColumn)
                {
                    BQAlterTableDropColumn _ = (BQAlterTableDropColumn)compound;
                    IEnumerable<IMatchResult> results1;
                    if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                      results1 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound((ICompound)_.IfNotExists.Value, matchResult, ctxt);
                    } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                      results1 = MatchResult.SingleElementSequence(matchResult);
                    } else {
                      yield break;
                    }
                    foreach(var result1 in results1)
                    {
                        matchResult = result1;
                        foreach(var result2 in ColumnNamePropMatcher.MultiMatchCompound((ICompound)_.ColumnName, matchResult, ctxt))
                        {
                            matchResult = result2;
                            yield return matchResult;
                        }
                    }
                }
            }
    
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQAlterTableDropColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Has the same structure as the drop-column matcher, with ConstraintName as the required
        /// second property.
        /// </summary>
        public class BQAlterTableDropConstraintMatcher : BaseTypeMatcher
        {
            private OptionMatcher IfNotExistsPropMatcher;
            private IMatcher ConstraintNamePropMatcher;
    
            public BQAlterTableDropConstraintMatcher(
                OptionMatcher IfNotExistsPropMatcher,
                IMatcher ConstraintNamePropMatcher)
            {
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
    
            }

            /// <summary>
            /// Returns the IfNotExists failure when presence or the sub-match fails. Otherwise it
            /// returns the ConstraintName result, or that result combined with the earlier ones on
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _this;
                if(compound is BQAlterTableDropConstraint)
                {
                    BQAlterTableDropConstraint _ = (BQAlterTableDropConstraint)compound;
                    IMatchResult result1 = new MatchResult(true);
                    IMatchResult result2;
                    if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                        result2 = IfNotExistsPropMatcher.Matcher.MatchCompound((ICompound)_.IfNotExists.Value);
                    } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                        result2 = new MatchResult(true);
                    } else {
                        result2 = MatchResult.Fail;
                    }
                    if(!result2.Success) { return result2; }
                    result1 = result1.Combine(result2);
                    // ConstraintName is required, so its matcher is called directly on the value
                    // cast to ICompound.
                    IMatchResult result3 = ConstraintNamePropMatcher.MatchCompound((ICompound)_.ConstraintName);
                    if(!result3.Success) { return result3; }
                    result1 = result1.Combine(result3);
                    _this = result1;
                }
                else
                {
                    _this = MatchResult.Fail;
                }
                return _this;
            }
    
            /// <summary>
            /// Nests ConstraintName inside the IfNotExists results. Two IfNotExists results with
            /// three ConstraintName results each yield six results in all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if(compound is BQAlterTableDropConstraint)
                {
                    BQAlterTableDropConstraint _ = (BQAlterTableDropConstraint)compound;
                    IEnumerable<IMatchResult> results1;
                    if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                      results1 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound((ICompound)_.IfNotExists.Value, matchResult, ctxt);
                    } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                      results1 = MatchResult.SingleElementSequence(matchResult);
                    } else {
                      yield break;
                    }
                    foreach(var result1 in results1)
                    {
                        matchResult = result1;
                        foreach(var result2 in ConstraintNamePropMatcher.MultiMatchCompound((ICompound)_.ConstraintName, matchResult, ctxt))
                        {
                            matchResult = result2;
                            yield return matchResult;
                        }
                    }
                }
            }
    
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQAlterTableDropConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Has a single optional property. A node matches when its IfNotExists presence agrees with
        /// the pattern and, if present, the sub-matcher accepts it.
        /// </summary>
        public class BQAlterTableDropPrimaryKeyMatcher : BaseTypeMatcher
        {
            private OptionMatcher IfNotExistsPropMatcher;
    
            public BQAlterTableDropPrimaryKeyMatcher(
                OptionMatcher IfNotExistsPropMatcher)
            {
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
    
            }

            /// <summary>
            /// When both node and pattern lack IfNotExists, the result is MatchResult(true)
            /// combined with another MatchResult(true); this is the only way to succeed without
            /// running a sub-matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _this;
                if(compound is BQAlterTableDropPrimaryKey)
                {
                    BQAlterTableDropPrimaryKey _ = (BQAlterTableDropPrimaryKey)compound;
                    IMatchResult result1 = new MatchResult(true);
                    IMatchResult result2;
                    if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                        result2 = IfNotExistsPropMatcher.Matcher.MatchCompound((ICompound)_.IfNotExists.Value);
                    } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                        result2 = new MatchResult(true);
                    } else {
                        result2 = MatchResult.Fail;
                    }
                    if(!result2.Success) { return result2; }
                    result1 = result1.Combine(result2);
                    _this = result1;
                }
                else
                {
                    _this = MatchResult.Fail;
                }
                return _this;
            }
    
            /// <summary>
            /// Each IfNotExists result is yielded as soon as it is produced. When both sides lack
            /// the property, the only result is currBs itself.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if(compound is BQAlterTableDropPrimaryKey)
                {
                    BQAlterTableDropPrimaryKey _ = (BQAlterTableDropPrimaryKey)compound;
                    IEnumerable<IMatchResult> results1;
                    if(_.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                      results1 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound((ICompound)_.IfNotExists.Value, matchResult, ctxt);
                    } else if(!_.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                      results1 = MatchResult.SingleElementSequence(matchResult);
                    } else {
                      yield break;
                    }
                    foreach(var result1 in results1)
                    {
                        matchResult = result1;
                        yield return matchResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQAlterTableDropPrimaryKey _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a BQAlterTableSetDefaultCollate node on its one required property,
        /// DefaultCollate.
        /// </summary>
        public class BQAlterTableSetDefaultCollateMatcher : BaseTypeMatcher
        {
            private IMatcher DefaultCollatePropMatcher;
    
            public BQAlterTableSetDefaultCollateMatcher(
                IMatcher DefaultCollatePropMatcher)
            {
                this.DefaultCollatePropMatcher = DefaultCollatePropMatcher;
    
            }

            /// <summary>
            /// Fails for any other node type. Otherwise its outcome is exactly the DefaultCollate
            /// sub-match: the failure returned unchanged, or the success combined into
            /// MatchResult(true).
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _this;
                if(compound is BQAlterTableSetDefaultCollate)
                {
                    BQAlterTableSetDefaultCollate _ = (BQAlterTableSetDefaultCollate)compound;
                    IMatchResult result1 = new MatchResult(true);
                    IMatchResult result2 = DefaultCollatePropMatcher.MatchCompound((ICompound)_.DefaultCollate);
                    if(!result2.Success) { return result2; }
                    result1 = result1.Combine(result2);
                    _this = result1;
                }
                else
                {
                    _this = MatchResult.Fail;
                }
                return _this;
            }
    
            /// <summary>
            /// Passes through every DefaultCollate result, each continuing from currBs. The number
            /// of results equals the number the sub-matcher yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if(compound is BQAlterTableSetDefaultCollate)
                {
                    BQAlterTableSetDefaultCollate _ = (BQAlterTableSetDefaultCollate)compound;
                    foreach(var result1 in DefaultCollatePropMatcher.MultiMatchCompound((ICompound)_.DefaultCollate, matchResult, ctxt))
                    {
                        matchResult = result1;
                        yield return matchResult;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern D this produces (BQAlterTableSetDefaultCollate _:
            /// ((@`_.DefaultCollate` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQAlterTableSetDefaultCollate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DefaultCollate` :");
                DefaultCollatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion
    }

}
