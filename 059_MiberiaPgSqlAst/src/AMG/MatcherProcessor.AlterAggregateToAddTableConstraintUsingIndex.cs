/*
 * Provides typed pattern matchers for PostgreSQL ALTER-statement and table-constraint syntax-tree
 * nodes, each nested in MatcherProcessor and built from one sub-matcher per node property. Match
 * first checks the runtime type of the compound, then runs the property matchers in a fixed order
 * and returns either one combined set of bindings or the first failure. MultiMatchCompound lists
 * every combination of alternatives by nesting one loop per property, passing the bindings found
 * so far into the next level. Optional properties go through an OptionMatcher whose Specified flag
 * must agree with whether the node's nullable value is present. List-valued properties go through
 * a sequence matcher, and GenerateMatchinePattern writes the same properties, in the same order,
 * as a textual pattern.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor:Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>Specific matcher for <see cref="Miberia.Pg.Sql.Ast.PgAlterAggregate"/> instances.</summary>
        public class PgAlterAggregateMatcher:Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the three node properties, used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern in the order Name, AggregateSignature, AlterStatementAction.
            /// The constructor stores them without checks, so each must be non-null or the first
            /// call that reaches it throws.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher AggregateSignaturePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher AlterStatementActionPropMatcher;
            public PgAlterAggregateMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher,Zenletia.Common.Tools.Matching.IMatcher AggregateSignaturePropMatcher,Zenletia.Common.Tools.Matching.IMatcher AlterStatementActionPropMatcher)
            {
                // The parameters share the field names, so the this. qualifier is what makes these
                // lines assign the fields; without it each parameter would be assigned to itself
                // and the field would stay null.
                this.NamePropMatcher = NamePropMatcher;
                this.AggregateSignaturePropMatcher = AggregateSignaturePropMatcher;
                this.AlterStatementActionPropMatcher = AlterStatementActionPropMatcher;
            }
            /// <summary>Finds a match between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterAggregate"/> instance.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <remarks> If there is a match, the new bindings are returned. If there is no match, then Failed() is returned.</remarks>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // A compound of any other type, null included, goes to the else branch and fails
                // without running any property matcher, because the is test is false for null.
                if(compound is Miberia.Pg.Sql.Ast.PgAlterAggregate)
                {
                    Miberia.Pg.Sql.Ast.PgAlterAggregate instance=(Miberia.Pg.Sql.Ast.PgAlterAggregate)compound;
                    // Starts from an empty successful result so each property's bindings can be
                    // folded in with Combine; if no property binds anything, this success is what
                    // comes back.
                    Zenletia.Common.Tools.Matching.IMatchResult retVal=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    // Properties are tried one after another and the first failing result is
                    // returned unchanged, so later matchers never run after a failure; for
                    // example, if Name fails, AggregateSignature and AlterStatementAction are not
                    // evaluated at all.
                    r2=NamePropMatcher.MatchCompound(instance.Name);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    // The merged result is assigned back to retVal so that bindings build up
                    // across all properties before the final return.
                    retVal=retVal.Combine(r2);
                    
                    r2=AggregateSignaturePropMatcher.MatchCompound(instance.AggregateSignature);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    r2=AlterStatementActionPropMatcher.MatchCompound(instance.AlterStatementAction);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    // Reached only when all three property matches succeeded; retVal then holds
                    // their bindings folded together by Combine in property order.
                    return retVal;
                }
                else
                {
                    // A node of the wrong type gets the shared Fail value, the same kind of result
                    // a failing property returns above.
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>Generates all possible matches between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterAggregate"/> value.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <param name="currBs"> The variable bindings created so far.</param>
            /// <param name="ctxt"> The matching context used in the current match.</param>
            /// <remarks> Every new match found should yield a new match, by building a new object with the combined variable bindings.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // partialR carries the bindings built up so far into each deeper property matcher.
                // It is overwritten at each level just before the next level's enumeration is
                // created, so every inner matcher starts from the bindings of the current outer
                // alternative.
                Zenletia.Common.Tools.Matching.IMatchResult partialR=currBs;
                // For a compound of another type the iterator ends without yielding anything,
                // which callers see as zero matches rather than as an explicit failure result.
                if(compound is Miberia.Pg.Sql.Ast.PgAlterAggregate)
                {
                    Miberia.Pg.Sql.Ast.PgAlterAggregate instance=(Miberia.Pg.Sql.Ast.PgAlterAggregate)compound;
                    // One nested loop per property gives a depth-first search: every Name
                    // alternative, then every AggregateSignature alternative under those bindings,
                    // then every AlterStatementAction alternative under those. If the matchers
                    // give 2, 1 and 3 alternatives, up to 2×1×3 = 6 results are yielded, grouped
                    // by the Name alternative.
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in NamePropMatcher.MultiMatchCompound(instance.Name,partialR,ctxt))
                    {
                        partialR=r2;
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r3 in AggregateSignaturePropMatcher.MultiMatchCompound(instance.AggregateSignature,partialR,ctxt))
                        {
                            partialR=r3;
                            foreach(Zenletia.Common.Tools.Matching.IMatchResult r4 in AlterStatementActionPropMatcher.MultiMatchCompound(instance.AlterStatementAction,partialR,ctxt))
                            {
                                partialR=r4;
                                // Each yielded value is the full set of bindings for one
                                // combination. Because this is an iterator, later alternatives are
                                // computed only while the caller keeps enumerating, so stopping
                                // early skips the remaining search.
                                yield return partialR;
                            }
                        }
                    }
                    
                }
            }
            /// <summary>Generates a match pattern of a <see cref="Miberia.Pg.Sql.Ast.PgAlterAggregate"/> matcher instance.</summary>
            /// <param name="builder"> The pattern buffer to update.</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (PgAlterAggregate _: ((@`_.Name` :N)&(@`_.AggregateSignature`
                // :S)&(@`_.AlterStatementAction` :A))), where N, S and A are whatever text each
                // sub-matcher appends. The clause order is the same as the order Match uses.
                builder.Append("(");
                    builder.Append("PgAlterAggregate _");
                    builder.Append(": (");
                    
                // Each property clause gets its own pair of brackets, and the clauses are joined
                // by & with none after the last. This keeps the brackets balanced, so adding a
                // property means adding one & and one bracketed clause.
                builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.AggregateSignature` :");
                    AggregateSignaturePropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.AlterStatementAction` :");
                    AlterStatementActionPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    
                    // These two closing brackets pair with the ': (' and with the very first '('
                    // written at the top of the method.
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>Specific matcher for <see cref="Miberia.Pg.Sql.Ast.PgAlterMaterializedView"/> instances.</summary>
        public class PgAlterMaterializedViewMatcher:Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// IfExists is nullable on the node, so its matcher is an OptionMatcher whose Specified
            /// flag says whether the pattern expects a value. Name is a single compound, and
            /// AlterStatementAction is a list handled by a sequence matcher instead of a plain
            /// IMatcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlAlterStatementAction> AlterStatementActionPropMatcher;
            public PgAlterMaterializedViewMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher,Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher,ISeqMatcher<Miberia.AnsiSql.AST.ISqlAlterStatementAction> AlterStatementActionPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.AlterStatementActionPropMatcher = AlterStatementActionPropMatcher;
            }
            /// <summary>Finds a match between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterMaterializedView"/> instance.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <remarks> If there is a match, the new bindings are returned. If there is no match, then Failed() is returned.</remarks>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is Miberia.Pg.Sql.Ast.PgAlterMaterializedView)
                {
                    Miberia.Pg.Sql.Ast.PgAlterMaterializedView instance=(Miberia.Pg.Sql.Ast.PgAlterMaterializedView)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult retVal=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    // Three-way presence rule. Value present and pattern specified runs the inner
                    // matcher on the unwrapped value. Value absent and pattern unspecified
                    // succeeds with no bindings. Any disagreement fails, for example a node with
                    // IfExists set checked against a pattern that leaves it unspecified.
                    if(instance.IfExists.HasValue&&IfExistsPropMatcher.Specified)
                    {
                        r2=IfExistsPropMatcher.Matcher.MatchCompound(instance.IfExists.Value);
                    }
                    else if(!instance.IfExists.HasValue&&!IfExistsPropMatcher.Specified)
                    {
                        // A value missing on both sides counts as a match that adds no bindings,
                        // so the later properties still decide the outcome.
                        r2=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // A presence disagreement is a failure in its own right, not a call to the
                        // inner matcher, so Matcher is never touched when Specified is false.
                        r2=Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    r2=NamePropMatcher.MatchCompound(instance.Name);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    // The whole action list goes to the sequence matcher together with 0 as the
                    // starting position. Its result is checked and combined the same way as a
                    // single-property result.
                    r2=AlterStatementActionPropMatcher.Match(0,instance.AlterStatementAction);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    return retVal;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>Generates all possible matches between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterMaterializedView"/> value.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <param name="currBs"> The variable bindings created so far.</param>
            /// <param name="ctxt"> The matching context used in the current match.</param>
            /// <remarks> Every new match found should yield a new match, by building a new object with the combined variable bindings.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult partialR=currBs;
                if(compound is Miberia.Pg.Sql.Ast.PgAlterMaterializedView)
                {
                    Miberia.Pg.Sql.Ast.PgAlterMaterializedView instance=(Miberia.Pg.Sql.Ast.PgAlterMaterializedView)compound;
                    // L0 holds the IfExists alternatives, chosen by the same three-way presence
                    // rule as Match, so that the nested loops below can treat every case the same
                    // way.
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> L0;
                    if(instance.IfExists.HasValue&&IfExistsPropMatcher.Specified)
                    {
                        L0=IfExistsPropMatcher.Matcher.MultiMatchCompound(instance.IfExists.Value,partialR,ctxt);
                    }
                    else if(!instance.IfExists.HasValue&&!IfExistsPropMatcher.Specified)
                    {
                        // When both sides lack a value, a one-element sequence holding the
                        // unchanged bindings makes the next loop run exactly once for this
                        // property.
                        L0=Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(partialR);
                    }
                    else
                    {
                        // A presence disagreement ends the iterator with no results, and no later
                        // property is examined.
                        yield break;
                    }
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in L0)
                    {
                        partialR=r2;
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r3 in NamePropMatcher.MultiMatchCompound(instance.Name,partialR,ctxt))
                        {
                            partialR=r3;
                            // Sequence alternatives are listed from position 0 using the current
                            // bindings, so each distinct way the action list matches gives a
                            // separate result.
                            foreach(Zenletia.Common.Tools.Matching.IMatchResult r4 in AlterStatementActionPropMatcher.MultiMatch(0,instance.AlterStatementAction,partialR,ctxt))
                            {
                                partialR=r4;
                                // Every yielded value combines one IfExists alternative, one Name
                                // alternative and one action-list alternative.
                                yield return partialR;
                            }
                        }
                    }
                    
                }
            }
            /// <summary>Generates a match pattern of a <see cref="Miberia.Pg.Sql.Ast.PgAlterMaterializedView"/> matcher instance.</summary>
            /// <param name="builder"> The pattern buffer to update.</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (PgAlterMaterializedView _: ((@`_.IfExists` :I)&(@`_.Name`
                // :N)&(@`_.AlterStatementAction` :A))). The OptionMatcher writes its own text for
                // I, whether or not it is specified.
                builder.Append("(");
                    builder.Append("PgAlterMaterializedView _");
                    builder.Append(": (");
                    
                builder.Append("(");
                    builder.Append("@`_.IfExists` :");
                    IfExistsPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.AlterStatementAction` :");
                    AlterStatementActionPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>Specific matcher for <see cref="Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement"/> instances.</summary>
        public class PgAlterViewTablespaceStatementMatcher:Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// This node has two nullable flags, IfExists and Owned, so it needs two
            /// OptionMatchers. Name is a single compound and AlterStatementAction a list, giving
            /// four properties that are checked in declaration order.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher OwnedPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlAlterStatementAction> AlterStatementActionPropMatcher;
            public PgAlterViewTablespaceStatementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher,Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher OwnedPropMatcher,ISeqMatcher<Miberia.AnsiSql.AST.ISqlAlterStatementAction> AlterStatementActionPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.OwnedPropMatcher = OwnedPropMatcher;
                this.AlterStatementActionPropMatcher = AlterStatementActionPropMatcher;
            }
            /// <summary>Finds a match between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement"/> instance.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <remarks> If there is a match, the new bindings are returned. If there is no match, then Failed() is returned.</remarks>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement)
                {
                    Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement instance=(Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult retVal=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    // Same three-way presence rule as in PgAlterMaterializedViewMatcher.Match:
                    // both present runs the inner matcher, both absent succeeds without bindings,
                    // and a mismatch fails.
                    if(instance.IfExists.HasValue&&IfExistsPropMatcher.Specified)
                    {
                        r2=IfExistsPropMatcher.Matcher.MatchCompound(instance.IfExists.Value);
                    }
                    else if(!instance.IfExists.HasValue&&!IfExistsPropMatcher.Specified)
                    {
                        r2=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r2=Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    // Name is matched only after IfExists passed, so a presence mismatch on
                    // IfExists is returned before Name is looked at.
                    r2=NamePropMatcher.MatchCompound(instance.Name);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    // Owned is checked after Name, so a failing Name result is returned before
                    // Owned's presence is considered. A node with Owned unset matches only a
                    // pattern whose Owned matcher is unspecified.
                    if(instance.Owned.HasValue&&OwnedPropMatcher.Specified)
                    {
                        r2=OwnedPropMatcher.Matcher.MatchCompound(instance.Owned.Value);
                    }
                    else if(!instance.Owned.HasValue&&!OwnedPropMatcher.Specified)
                    {
                        r2=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r2=Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    // The action list is matched last from position 0; its failure is returned
                    // only once the three earlier properties have all succeeded.
                    r2=AlterStatementActionPropMatcher.Match(0,instance.AlterStatementAction);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    return retVal;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>Generates all possible matches between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement"/> value.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <param name="currBs"> The variable bindings created so far.</param>
            /// <param name="ctxt"> The matching context used in the current match.</param>
            /// <remarks> Every new match found should yield a new match, by building a new object with the combined variable bindings.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult partialR=currBs;
                if(compound is Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement)
                {
                    Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement instance=(Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement)compound;
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> L0;
                    // IfExists alternatives are chosen by the presence rule before any loop
                    // starts, because they depend only on the incoming bindings.
                    if(instance.IfExists.HasValue&&IfExistsPropMatcher.Specified)
                    {
                        L0=IfExistsPropMatcher.Matcher.MultiMatchCompound(instance.IfExists.Value,partialR,ctxt);
                    }
                    else if(!instance.IfExists.HasValue&&!IfExistsPropMatcher.Specified)
                    {
                        L0=Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(partialR);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in L0)
                    {
                        partialR=r2;
                        // L1 is declared outside the Name loop but reassigned for each Name
                        // alternative, since the Owned matcher has to start from that
                        // alternative's bindings.
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> L1;
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r3 in NamePropMatcher.MultiMatchCompound(instance.Name,partialR,ctxt))
                        {
                            partialR=r3;
                            if(instance.Owned.HasValue&&OwnedPropMatcher.Specified)
                            {
                                L1=OwnedPropMatcher.Matcher.MultiMatchCompound(instance.Owned.Value,partialR,ctxt);
                            }
                            else if(!instance.Owned.HasValue&&!OwnedPropMatcher.Specified)
                            {
                                L1=Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(partialR);
                            }
                            else
                            {
                                // This yield break stops the whole iterator, not just the current
                                // Name alternative. The presence test does not depend on bindings,
                                // so a mismatch is hit on the first Name alternative and nothing
                                // is yielded.
                                yield break;
                            }
                            foreach(Zenletia.Common.Tools.Matching.IMatchResult r4 in L1)
                            {
                                partialR=r4;
                                // The innermost level lists the action-list alternatives from
                                // position 0 under the bindings built by the three outer levels.
                                foreach(Zenletia.Common.Tools.Matching.IMatchResult r5 in AlterStatementActionPropMatcher.MultiMatch(0,instance.AlterStatementAction,partialR,ctxt))
                                {
                                    partialR=r5;
                                    // Four levels deep: each result combines one IfExists, one
                                    // Name, one Owned and one action-list alternative.
                                    yield return partialR;
                                }
                            }
                        }
                    }
                    
                }
            }
            /// <summary>Generates a match pattern of a <see cref="Miberia.Pg.Sql.Ast.PgAlterViewTablespaceStatement"/> matcher instance.</summary>
            /// <param name="builder"> The pattern buffer to update.</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (PgAlterViewTablespaceStatement _: ((@`_.IfExists` :I)&(@`_.Name`
                // :N)&(@`_.Owned` :O)&(@`_.AlterStatementAction` :A))): four clauses joined by
                // three & signs.
                builder.Append("(");
                    builder.Append("PgAlterViewTablespaceStatement _");
                    builder.Append(": (");
                    
                builder.Append("(");
                    builder.Append("@`_.IfExists` :");
                    IfExistsPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Owned` :");
                    OwnedPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.AlterStatementAction` :");
                    AlterStatementActionPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>Specific matcher for <see cref="Miberia.Pg.Sql.Ast.PgAlterRoutineStatement"/> instances.</summary>
        public class PgAlterRoutineStatementMatcher:Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher RoutineDesignatorPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ParameterListPropMatcher;
            /// <summary>
            /// RoutineDesignator and ParameterList are single compounds with plain matchers.
            /// Options is a list of routine characteristics, so it uses a sequence matcher and is
            /// called with a starting position.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> OptionsPropMatcher;
            public PgAlterRoutineStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher RoutineDesignatorPropMatcher,Zenletia.Common.Tools.Matching.IMatcher ParameterListPropMatcher,ISeqMatcher<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> OptionsPropMatcher)
            {
                this.RoutineDesignatorPropMatcher = RoutineDesignatorPropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>Finds a match between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterRoutineStatement"/> instance.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <remarks> If there is a match, the new bindings are returned. If there is no match, then Failed() is returned.</remarks>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is Miberia.Pg.Sql.Ast.PgAlterRoutineStatement)
                {
                    Miberia.Pg.Sql.Ast.PgAlterRoutineStatement instance=(Miberia.Pg.Sql.Ast.PgAlterRoutineStatement)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult retVal=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    // Order is RoutineDesignator, ParameterList, Options, and the first failing
                    // result is returned as it is, before any later matcher runs.
                    r2=RoutineDesignatorPropMatcher.MatchCompound(instance.RoutineDesignator);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    r2=ParameterListPropMatcher.MatchCompound(instance.ParameterList);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    // The option list is matched from position 0 as a whole; any bindings it makes
                    // are combined after those of the two single properties.
                    r2=OptionsPropMatcher.Match(0,instance.Options);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    return retVal;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>Generates all possible matches between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterRoutineStatement"/> value.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <param name="currBs"> The variable bindings created so far.</param>
            /// <param name="ctxt"> The matching context used in the current match.</param>
            /// <remarks> Every new match found should yield a new match, by building a new object with the combined variable bindings.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult partialR=currBs;
                if(compound is Miberia.Pg.Sql.Ast.PgAlterRoutineStatement)
                {
                    Miberia.Pg.Sql.Ast.PgAlterRoutineStatement instance=(Miberia.Pg.Sql.Ast.PgAlterRoutineStatement)compound;
                    // Three nested levels in the same order as Match, with each level starting
                    // from the bindings produced by the level outside it.
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in RoutineDesignatorPropMatcher.MultiMatchCompound(instance.RoutineDesignator,partialR,ctxt))
                    {
                        partialR=r2;
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r3 in ParameterListPropMatcher.MultiMatchCompound(instance.ParameterList,partialR,ctxt))
                        {
                            partialR=r3;
                            // Each way the option list matches under the current bindings gives
                            // its own result.
                            foreach(Zenletia.Common.Tools.Matching.IMatchResult r4 in OptionsPropMatcher.MultiMatch(0,instance.Options,partialR,ctxt))
                            {
                                partialR=r4;
                                yield return partialR;
                            }
                        }
                    }
                    
                }
            }
            /// <summary>Generates a match pattern of a <see cref="Miberia.Pg.Sql.Ast.PgAlterRoutineStatement"/> matcher instance.</summary>
            /// <param name="builder"> The pattern buffer to update.</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (PgAlterRoutineStatement _: ((@`_.RoutineDesignator`
                // :R)&(@`_.ParameterList` :P)&(@`_.Options` :O))), where O is the sequence
                // matcher's own text.
                builder.Append("(");
                    builder.Append("PgAlterRoutineStatement _");
                    builder.Append(": (");
                    
                builder.Append("(");
                    builder.Append("@`_.RoutineDesignator` :");
                    RoutineDesignatorPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ParameterList` :");
                    ParameterListPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Options` :");
                    OptionsPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>Specific matcher for <see cref="Miberia.Pg.Sql.Ast.PgAlterSchemaStatement"/> instances.</summary>
        public class PgAlterSchemaStatementMatcher:Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Both properties are single compounds, so this matcher has no presence rule or
            /// sequence handling, only two plain sub-matchers.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher SchemaNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher;
            public PgAlterSchemaStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher SchemaNamePropMatcher,Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher)
            {
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }
            /// <summary>Finds a match between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterSchemaStatement"/> instance.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <remarks> If there is a match, the new bindings are returned. If there is no match, then Failed() is returned.</remarks>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is Miberia.Pg.Sql.Ast.PgAlterSchemaStatement)
                {
                    Miberia.Pg.Sql.Ast.PgAlterSchemaStatement instance=(Miberia.Pg.Sql.Ast.PgAlterSchemaStatement)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult retVal=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    // SchemaName is tried first; if it fails, that result is returned and Action
                    // is never matched.
                    r2=SchemaNamePropMatcher.MatchCompound(instance.SchemaName);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    r2=ActionPropMatcher.MatchCompound(instance.Action);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    return retVal;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>Generates all possible matches between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAlterSchemaStatement"/> value.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <param name="currBs"> The variable bindings created so far.</param>
            /// <param name="ctxt"> The matching context used in the current match.</param>
            /// <remarks> Every new match found should yield a new match, by building a new object with the combined variable bindings.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult partialR=currBs;
                if(compound is Miberia.Pg.Sql.Ast.PgAlterSchemaStatement)
                {
                    Miberia.Pg.Sql.Ast.PgAlterSchemaStatement instance=(Miberia.Pg.Sql.Ast.PgAlterSchemaStatement)compound;
                    // Two-level search: for each SchemaName alternative, every Action alternative
                    // under its bindings. For example, 3 SchemaName alternatives with 2 Action
                    // alternatives each give 6 results.
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in SchemaNamePropMatcher.MultiMatchCompound(instance.SchemaName,partialR,ctxt))
                    {
                        partialR=r2;
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r3 in ActionPropMatcher.MultiMatchCompound(instance.Action,partialR,ctxt))
                        {
                            partialR=r3;
                            yield return partialR;
                        }
                    }
                    
                }
            }
            /// <summary>Generates a match pattern of a <see cref="Miberia.Pg.Sql.Ast.PgAlterSchemaStatement"/> matcher instance.</summary>
            /// <param name="builder"> The pattern buffer to update.</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (PgAlterSchemaStatement _: ((@`_.SchemaName` :S)&(@`_.Action` :A))), with
                // one & between the two clauses.
                builder.Append("(");
                    builder.Append("PgAlterSchemaStatement _");
                    builder.Append(": (");
                    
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
        /// <summary>Specific matcher for <see cref="Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint"/> instances.</summary>
        public class PgAddColumnTableConstraintMatcher:Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher TableConstraintPropMatcher;
            /// <summary>
            /// NotValid is nullable on the node, so its matcher is an OptionMatcher, while
            /// TableConstraint is a required single compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher NotValidPropMatcher;
            public PgAddColumnTableConstraintMatcher(Zenletia.Common.Tools.Matching.IMatcher TableConstraintPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher NotValidPropMatcher)
            {
                this.TableConstraintPropMatcher = TableConstraintPropMatcher;
                this.NotValidPropMatcher = NotValidPropMatcher;
            }
            /// <summary>Finds a match between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint"/> instance.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <remarks> If there is a match, the new bindings are returned. If there is no match, then Failed() is returned.</remarks>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint)
                {
                    Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint instance=(Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult retVal=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    r2=TableConstraintPropMatcher.MatchCompound(instance.TableConstraint);
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    // The optional flag is checked after the required TableConstraint, so a
                    // failing constraint result is returned before NotValid's presence matters.
                    if(instance.NotValid.HasValue&&NotValidPropMatcher.Specified)
                    {
                        r2=NotValidPropMatcher.Matcher.MatchCompound(instance.NotValid.Value);
                    }
                    else if(!instance.NotValid.HasValue&&!NotValidPropMatcher.Specified)
                    {
                        // Both sides without a value succeed with no bindings, so the combined
                        // result is just the TableConstraint bindings.
                        r2=new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        r2=Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if(!r2.Success)
                    {
                        return r2;
                    }
                    retVal=retVal.Combine(r2);
                    
                    return retVal;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>Generates all possible matches between a matcher and a <see cref="Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint"/> value.</summary>
            /// <param name="compound"> The value to match with.</param>
            /// <param name="currBs"> The variable bindings created so far.</param>
            /// <param name="ctxt"> The matching context used in the current match.</param>
            /// <remarks> Every new match found should yield a new match, by building a new object with the combined variable bindings.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult partialR=currBs;
                if(compound is Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint)
                {
                    Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint instance=(Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint)compound;
                    foreach(Zenletia.Common.Tools.Matching.IMatchResult r2 in TableConstraintPropMatcher.MultiMatchCompound(instance.TableConstraint,partialR,ctxt))
                    {
                        partialR=r2;
                        // L0 is built inside the TableConstraint loop because the NotValid matcher
                        // has to start from each constraint alternative's bindings.
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> L0;
                        if(instance.NotValid.HasValue&&NotValidPropMatcher.Specified)
                        {
                            L0=NotValidPropMatcher.Matcher.MultiMatchCompound(instance.NotValid.Value,partialR,ctxt);
                        }
                        else if(!instance.NotValid.HasValue&&!NotValidPropMatcher.Specified)
                        {
                            L0=Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(partialR);
                        }
                        else
                        {
                            // This break leaves the outer TableConstraint loop, and since nothing
                            // follows it the iterator ends. The presence test is the same for
                            // every alternative, so a mismatch is met on the first TableConstraint
                            // result and nothing is yielded.
                            break;
                        }
                        foreach(Zenletia.Common.Tools.Matching.IMatchResult r3 in L0)
                        {
                            partialR=r3;
                            // Each result pairs one TableConstraint alternative with one NotValid
                            // alternative, or with the unchanged bindings when both sides lack
                            // NotValid.
                            yield return partialR;
                        }
                    }
                    
                }
            }
            /// <summary>Generates a match pattern of a <see cref="Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint"/> matcher instance.</summary>
            /// <param name="builder"> The pattern buffer to update.</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (PgAddColumnTableConstraint _: ((@`_.TableConstraint` :T)&(@`_.NotValid`
                // :V))), in the same order the properties are matched.
                builder.Append("(");
                    builder.Append("PgAddColumnTableConstraint _");
                    builder.Append(": (");
                    
                builder.Append("(");
                    builder.Append("@`_.TableConstraint` :");
                    TableConstraintPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.NotValid` :");
                    NotValidPropMatcher.GenerateMatchinePattern(builder);
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>Specific matcher for <see cref="Miberia.Pg.Sql.Ast.PgAddTableConstraintUsingIndex"/> instances.</summary>
        public partial class PgAddTableConstraintUsingIndexMatcher:Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// ConstraintName is optional and goes through an OptionMatcher. ConstraintValue and
            /// UsingIndex are single compounds, and Characteristics is a list of constraint
            /// characteristics with a sequence matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ConstraintNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ConstraintValuePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher UsingIndexPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> CharacteristicsPropMatcher;
            public PgAddTableConstraintUsingIndexMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ConstraintNamePropMatcher,Zenletia.Common.Tools.Matching.IMatcher ConstraintValuePropMatcher,Zenletia.Common.Tools.Matching.IMatcher UsingIndexPropMatcher,ISeqMatcher<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> CharacteristicsPropMatcher)
            {
                // As in the other constructors, the this. qualifiers are needed because the
                // parameters shadow the fields. Nothing is validated, so null arguments are stored
                // as given.
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.ConstraintValuePropMatcher = ConstraintValuePropMatcher;
                this.UsingIndexPropMatcher = UsingIndexPropMatcher;
                this.CharacteristicsPropMatcher = CharacteristicsPropMatcher;
            }
        }
   }
}
