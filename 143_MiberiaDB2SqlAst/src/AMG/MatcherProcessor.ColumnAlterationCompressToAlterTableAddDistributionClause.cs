/*
 * Matches DB2 column-alteration and table-alteration AST nodes against structural patterns. The
 * nested matchers in the abstract MatcherProcessor are built from sub-matchers, one per node
 * property, and they drive those sub-matchers. Match tests the node's runtime type and runs the
 * sub-matchers in property order. It returns the first failing result, or else folds the successes
 * into one result with Combine. MultiMatchCompound lazily yields the binding sets produced by
 * passing the incoming result through the property sub-matchers in turn, and yields nothing for a
 * node of another type. GenerateMatchinePattern writes a text form of the same pattern and nests
 * each sub-matcher's own text inside it.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;

using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationCompress" />.
        /// </summary>
        public  class Db2ColumnAlterationCompressMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the alternative the pattern expects (Kind) together with the matcher for that
            /// alternative's payload. A node matches only when its Value holds the same
            /// alternative.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;
        
        
            /// <summary>
            /// The choice matcher is only stored here. Whether it can be null is not checked, and
            /// it is first dereferenced when one of the matching or pattern methods runs.
            /// </summary>
            public Db2ColumnAlterationCompressMatcher(ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
        
        
            /// <summary>
            /// Single-result match. It returns MatchResult.Fail for a node of another type or for a
            /// differing alternative. It returns the sub-matcher's own failing result when the
            /// chosen payload does not match, and the combined result otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationCompress)
                {
                    var that = ((Db2ColumnAlterationCompress)compound);
                    
                    // A neutral successful starting value. Property results are folded into it, so
                    // with no failure the returned value is this start combined with the
                    // sub-result.
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    // The alternatives must agree before any payload is examined. For example, if
                    // the node holds Value2 and the pattern was built for Value1, the sub-matcher
                    // never runs and the match fails.
                    if (that.Value.Kind == this.ValuePropMatcher.Kind)
                    {
                        // The kinds are equal at this point, so this only chooses which payload,
                        // Value1 or Value2, to hand to the one shared sub-matcher.
                        if (that.Value.Kind == ChoiceKind.Value1) {
                            curr = this.ValuePropMatcher.Matcher.MatchCompound(that.Value.Value1);
                  		} else  if (that.Value.Kind == ChoiceKind.Value2) {
                            curr = this.ValuePropMatcher.Matcher.MatchCompound(that.Value.Value2);
                  		} else {
                      		// The kinds agree but name neither handled alternative, so no payload
                      		// exists to match.
                      		curr = MatchResult.Fail;
                  		}
                    }
                    else
                    {
                        curr = MatchResult.Fail;
                    }

                    // Returning curr instead of MatchResult.Fail gives the caller the failing
                    // sub-result itself.
                    if (!curr.Success)
                    {
                        return curr;
                    }
                    // With a single property, the fold runs once, combining the start value with
                    // the choice result.
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                // The type test failed, for example when a Db2CompressOff node is handed to this
                // matcher.
                return MatchResult.Fail;
            }
            
            
            /// <summary>
            /// Lazily enumerates the binding sets for this node. currBs is the result already built
            /// by enclosing matchers, and ctxt is passed unchanged down to the sub-matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The sub-matcher below receives the original currBs, because the foreach
                // evaluates its call once before the loop body first reassigns curr.
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationCompress)
                {
                    var that = ((Db2ColumnAlterationCompress)compound);
                    // With a differing alternative, or a node of another type, control falls off
                    // the end of the method and nothing is yielded, which the caller sees as no
                    // match.
                    if (that.Value.Kind == this.ValuePropMatcher.Kind)
                    {
                        if (that.Value.Kind == ChoiceKind.Value1) {
                            // Each binding set the sub-matcher yields for the Value1 payload is
                            // passed through unchanged.
                            foreach (var item_Value in this.ValuePropMatcher.Matcher.MultiMatchCompound(that.Value.Value1, curr, ctxt))
                            {
                            	curr = item_Value;
                                yield return curr;
                            }
                  		} else  if (that.Value.Kind == ChoiceKind.Value2) {
                            // The same pass-through as above, applied to the Value2 payload.
                            foreach (var item_Value in this.ValuePropMatcher.Matcher.MultiMatchCompound(that.Value.Value2, curr, ctxt))
                            {
                            	curr = item_Value;
                                yield return curr;
                            }
                  		} else {
                     		yield break;	// No value matches the property.
                  		}
                    }
                }
            }            
            
            
            /// <summary>
            /// Writes the pattern text. If the sub-matcher renders as P, the output is
            /// (Db2ColumnAlterationCompress _: ((@`_.Value` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationCompress");

                // The '_' names the node, so '@`_.Value`' below refers to that node's Value
                // property.
                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                // Closes the property group opened by ': (' and then the bracket opened first,
                // which keeps the text balanced when it is nested inside a parent pattern.
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationDropColumnSecurity" />.
        /// </summary>
        public  class Db2ColumnAlterationDropColumnSecurityMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Db2ColumnAlterationDropColumnSecurity is matched by its type alone, so this matcher
            /// takes no sub-matchers.
            /// </summary>
            public Db2ColumnAlterationDropColumnSecurityMatcher()
            {
            }
            
            
            /// <summary>
            /// Succeeds for any node of this type, because nothing beyond the type is compared.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationDropColumnSecurity)
                {
                    var that = ((Db2ColumnAlterationDropColumnSecurity)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    /* There are no properties to match: we terminate here.*/;

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            /// <summary>
            /// For a node of this type, yields the incoming result exactly once with its bindings
            /// unchanged. For any other node it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationDropColumnSecurity)
                {
                    var that = ((Db2ColumnAlterationDropColumnSecurity)compound);
                    /* There is nothing to match itself, let's just match the properties themselves */
 
                    yield return curr;

                }
            }            
            
            
            /// <summary>
            /// Renders as (Db2ColumnAlterationDropColumnSecurity _), with no ': (' property
            /// section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationDropColumnSecurity");

                builder.Append(" _");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationDropGenerated" />.
        /// </summary>
        public  class Db2ColumnAlterationDropGeneratedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Uses the same type-only scheme as the drop-column-security matcher, so the
            /// constructor has nothing to store.
            /// </summary>
            public Db2ColumnAlterationDropGeneratedMatcher()
            {
            }
            
            
            /// <summary>
            /// A Db2ColumnAlterationDropGenerated node always matches. Any other compound fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationDropGenerated)
                {
                    var that = ((Db2ColumnAlterationDropGenerated)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    /* There are no properties to match: we terminate here.*/;

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            /// <summary>
            /// Passes currBs through once for a matching type, so this node adds no bindings to the
            /// enclosing match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationDropGenerated)
                {
                    var that = ((Db2ColumnAlterationDropGenerated)compound);
                    /* There is nothing to match itself, let's just match the properties themselves */
 
                    yield return curr;

                }
            }            
            
            
            /// <summary>
            /// Output is (Db2ColumnAlterationDropGenerated _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationDropGenerated");

                builder.Append(" _");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationSecured" />.
        /// </summary>
        public  class Db2ColumnAlterationSecuredMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's Value. Unlike the compress matcher, this is a plain IMatcher,
            /// so no alternative is checked before it runs.
            /// </summary>
            private IMatcher ValuePropMatcher;
        
        
            public Db2ColumnAlterationSecuredMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
        
        
            /// <summary>
            /// Runs the single Value sub-matcher. A failure is returned as it is, and a success is
            /// combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationSecured)
                {
                    var that = ((Db2ColumnAlterationSecured)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    // Value is matched as a compound through MatchCompound. The access-control
                    // matcher below matches its properties as atoms instead.
                    curr = this.ValuePropMatcher.MatchCompound(that.Value);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            /// <summary>
            /// Forwards each binding set the Value sub-matcher yields starting from currBs. If that
            /// sub-matcher yields none, this method yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationSecured)
                {
                    var that = ((Db2ColumnAlterationSecured)compound);
                    foreach (var item_Value in this.ValuePropMatcher.MultiMatchCompound(that.Value, curr, ctxt))
                    {
                    	curr = item_Value;
                        yield return curr;
                    }

                    
                }
            }            
            
            
            /// <summary>
            /// For sub-pattern P, the output is (Db2ColumnAlterationSecured _: ((@`_.Value` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationSecured");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationSetDataType" />.
        /// </summary>
        public  class Db2ColumnAlterationSetDataTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matcher for the node's DataType property. It is the only property this node
            /// type contributes to a match.
            /// </summary>
            private IMatcher DataTypePropMatcher;
        
        
            public Db2ColumnAlterationSetDataTypeMatcher(IMatcher DataTypePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }
        
        
            /// <summary>
            /// Outcome of the match: Fail for another type, the DataType sub-result when that
            /// sub-result fails, and otherwise that sub-result combined with a successful start.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationSetDataType)
                {
                    var that = ((Db2ColumnAlterationSetDataType)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    curr = this.DataTypePropMatcher.MatchCompound(that.DataType);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationSetDataType)
                {
                    var that = ((Db2ColumnAlterationSetDataType)compound);
                    // The number of results equals the number the DataType sub-matcher yields. For
                    // example, three alternative bindings for the data type give three results
                    // here.
                    foreach (var item_DataType in this.DataTypePropMatcher.MultiMatchCompound(that.DataType, curr, ctxt))
                    {
                    	curr = item_DataType;
                        yield return curr;
                    }

                    
                }
            }            
            
            
            /// <summary>
            /// Output is (Db2ColumnAlterationSetDataType _: ((@`_.DataType` :D)), where D is the
            /// sub-matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationSetDataType");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationSetExpression" />.
        /// </summary>
        public  class Db2ColumnAlterationSetExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the node's Clause property, which is the only property compared for this
            /// node type.
            /// </summary>
            private IMatcher ClausePropMatcher;
        
        
            public Db2ColumnAlterationSetExpressionMatcher(IMatcher ClausePropMatcher)
            {
                this.ClausePropMatcher = ClausePropMatcher;
            }
        
        
            /// <summary>
            /// Follows the same single-property fail-fast scheme as the other one-property
            /// matchers, applied to Clause.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationSetExpression)
                {
                    var that = ((Db2ColumnAlterationSetExpression)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    curr = this.ClausePropMatcher.MatchCompound(that.Clause);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationSetExpression)
                {
                    var that = ((Db2ColumnAlterationSetExpression)compound);
                    // Forwards each result of matching Clause, starting from the caller's currBs.
                    foreach (var item_Clause in this.ClausePropMatcher.MultiMatchCompound(that.Clause, curr, ctxt))
                    {
                    	curr = item_Clause;
                        yield return curr;
                    }

                    
                }
            }            
            
            
            /// <summary>
            /// Output is (Db2ColumnAlterationSetExpression _: ((@`_.Clause` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationSetExpression");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Clause` :");
                this.ClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationSetGeneratedClause" />.
        /// </summary>
        public  class Db2ColumnAlterationSetGeneratedClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the node's GeneratedClause property.
            /// </summary>
            private IMatcher GeneratedClausePropMatcher;
        
        
            public Db2ColumnAlterationSetGeneratedClauseMatcher(IMatcher GeneratedClausePropMatcher)
            {
                this.GeneratedClausePropMatcher = GeneratedClausePropMatcher;
            }
        
        
            /// <summary>
            /// A failing GeneratedClause result is returned directly, so the caller sees why the
            /// match failed and not just a generic Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationSetGeneratedClause)
                {
                    var that = ((Db2ColumnAlterationSetGeneratedClause)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    curr = this.GeneratedClausePropMatcher.MatchCompound(that.GeneratedClause);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationSetGeneratedClause)
                {
                    var that = ((Db2ColumnAlterationSetGeneratedClause)compound);
                    // Passes through the lazy stream of GeneratedClause results. Nothing is
                    // computed until the caller iterates.
                    foreach (var item_GeneratedClause in this.GeneratedClausePropMatcher.MultiMatchCompound(that.GeneratedClause, curr, ctxt))
                    {
                    	curr = item_GeneratedClause;
                        yield return curr;
                    }

                    
                }
            }            
            
            
            /// <summary>
            /// Output is (Db2ColumnAlterationSetGeneratedClause _: ((@`_.GeneratedClause` :G))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationSetGeneratedClause");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.GeneratedClause` :");
                this.GeneratedClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationSetHidden" />.
        /// </summary>
        public  class Db2ColumnAlterationSetHiddenMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the node's Hidden property.
            /// </summary>
            private IMatcher HiddenPropMatcher;
        
        
            public Db2ColumnAlterationSetHiddenMatcher(IMatcher HiddenPropMatcher)
            {
                this.HiddenPropMatcher = HiddenPropMatcher;
            }
        
        
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationSetHidden)
                {
                    var that = ((Db2ColumnAlterationSetHidden)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    // Hidden is matched through MatchCompound, like the other single properties in
                    // these column-alteration matchers.
                    curr = this.HiddenPropMatcher.MatchCompound(that.Hidden);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationSetHidden)
                {
                    var that = ((Db2ColumnAlterationSetHidden)compound);
                    // Each Hidden result becomes a result for this node, starting from the
                    // caller's currBs.
                    foreach (var item_Hidden in this.HiddenPropMatcher.MultiMatchCompound(that.Hidden, curr, ctxt))
                    {
                    	curr = item_Hidden;
                        yield return curr;
                    }

                    
                }
            }            
            
            
            /// <summary>
            /// Output is (Db2ColumnAlterationSetHidden _: ((@`_.Hidden` :H))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationSetHidden");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Hidden` :");
                this.HiddenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2ColumnAlterationSetInline" />.
        /// </summary>
        public  class Db2ColumnAlterationSetInlineMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the node's InlineLength property.
            /// </summary>
            private IMatcher InlineLengthPropMatcher;
        
        
            public Db2ColumnAlterationSetInlineMatcher(IMatcher InlineLengthPropMatcher)
            {
                this.InlineLengthPropMatcher = InlineLengthPropMatcher;
            }
        
        
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ColumnAlterationSetInline)
                {
                    var that = ((Db2ColumnAlterationSetInline)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    // Only InlineLength decides the outcome once the type test has passed.
                    curr = this.InlineLengthPropMatcher.MatchCompound(that.InlineLength);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2ColumnAlterationSetInline)
                {
                    var that = ((Db2ColumnAlterationSetInline)compound);
                    // Forwards the InlineLength sub-matcher's results from currBs. Yielding none
                    // means this node does not match.
                    foreach (var item_InlineLength in this.InlineLengthPropMatcher.MultiMatchCompound(that.InlineLength, curr, ctxt))
                    {
                    	curr = item_InlineLength;
                        yield return curr;
                    }

                    
                }
            }            
            
            
            /// <summary>
            /// Output is (Db2ColumnAlterationSetInline _: ((@`_.InlineLength` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2ColumnAlterationSetInline");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.InlineLength` :");
                this.InlineLengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2CompressOff" />.
        /// </summary>
        public  class Db2CompressOffMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Db2CompressOff has nothing to compare beyond its type, so this matcher has no
            /// sub-matchers.
            /// </summary>
            public Db2CompressOffMatcher()
            {
            }
            
            
            /// <summary>
            /// Succeeds for any Db2CompressOff node and fails for everything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2CompressOff)
                {
                    var that = ((Db2CompressOff)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    /* There are no properties to match: we terminate here.*/;

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            /// <summary>
            /// Yields currBs once for a Db2CompressOff node, leaving the bindings untouched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2CompressOff)
                {
                    var that = ((Db2CompressOff)compound);
                    /* There is nothing to match itself, let's just match the properties themselves */
 
                    yield return curr;

                }
            }            
            
            
            /// <summary>
            /// Output is (Db2CompressOff _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2CompressOff");

                builder.Append(" _");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2AlterTableAccessControl" />.
        /// </summary>
        public  class Db2AlterTableAccessControlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the Keyword property as an atom, through MatchAtom and MultiMatchAtom.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// Applied to the RowColumn property as an atom.
            /// </summary>
            private IMatcher RowColumnPropMatcher;
        
        
            public Db2AlterTableAccessControlMatcher(IMatcher KeywordPropMatcher, IMatcher RowColumnPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.RowColumnPropMatcher = RowColumnPropMatcher;
            }
        
        
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAccessControl)
                {
                    var that = ((Db2AlterTableAccessControl)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    // Keyword is checked first. If it fails, RowColumn is never examined and
                    // Keyword's failing result is returned.
                    curr = this.KeywordPropMatcher.MatchAtom(that.Keyword);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    // Reached only after Keyword succeeded. Both successes end up folded into
                    // rslt.
                    curr = this.RowColumnPropMatcher.MatchAtom(that.RowColumn);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2AlterTableAccessControl)
                {
                    var that = ((Db2AlterTableAccessControl)compound);
                    // The nested loops give every pairing, and RowColumn is matched starting from
                    // each Keyword result, so bindings made for Keyword are visible to RowColumn.
                    // For example, 2 Keyword results with 3 RowColumn results each yield 6 binding
                    // sets.
                    foreach (var item_Keyword in this.KeywordPropMatcher.MultiMatchAtom(that.Keyword, curr, ctxt))
                    {
                    	// Reassigning curr here gives each Keyword result as the starting point
                    	// for the inner RowColumn enumeration.
                    	curr = item_Keyword;
                        foreach (var item_RowColumn in this.RowColumnPropMatcher.MultiMatchAtom(that.RowColumn, curr, ctxt))
                        {
                        	curr = item_RowColumn;
                            yield return curr;
                        }
                    }
                }
            }            
            
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2AlterTableAccessControl");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' joins the two property clauses, giving (Db2AlterTableAccessControl _:
                // ((@`_.Keyword` :K)&(@`_.RowColumn` :R))).
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RowColumn` :");
                this.RowColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2AlterTableActivateNotLogged" />.
        /// </summary>
        public  class Db2AlterTableActivateNotLoggedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the required NotLogged property as a compound.
            /// </summary>
            private IMatcher NotLoggedPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects WithEmpty to be present, and Matcher
            /// matches its value when it is present.
            /// </summary>
            private OptionMatcher WithEmptyPropMatcher;
        
        
            public Db2AlterTableActivateNotLoggedMatcher(IMatcher NotLoggedPropMatcher, OptionMatcher WithEmptyPropMatcher)
            {
                this.NotLoggedPropMatcher = NotLoggedPropMatcher;
                this.WithEmptyPropMatcher = WithEmptyPropMatcher;
            }
        
        
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableActivateNotLogged)
                {
                    var that = ((Db2AlterTableActivateNotLogged)compound);
                    
                    IMatchResult rslt = new MatchResult(true);
                    IMatchResult curr;
                    // NotLogged is required and checked first. If it fails, the result returns
                    // before WithEmpty is looked at.
                    curr = this.NotLoggedPropMatcher.MatchCompound(that.NotLogged);

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    // Presence must agree. If both node and pattern have a value, the inner
                    // matcher runs. If both lack one, the match succeeds. For example, a node
                    // without WithEmpty against a pattern that specifies it fails.
                    if (that.WithEmpty.HasValue && this.WithEmptyPropMatcher.Specified)
                    {
                        curr = this.WithEmptyPropMatcher.Matcher.MatchCompound(that.WithEmpty.Value);
                    }
                    else if (!that.WithEmpty.HasValue && !this.WithEmptyPropMatcher.Specified)
                    {
                        // Both absent: the optional property adds nothing, so a plain successful
                        // result is folded in.
                        curr = new MatchResult(true);
                    }
                    else
                    {
                        curr = MatchResult.Fail;
                    }

                    if (!curr.Success)
                    {
                        return curr;
                    }
                    rslt = rslt.Combine(curr);

                    return rslt;
                }
                
                return MatchResult.Fail;
            }
            
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                
                if (compound is Db2AlterTableActivateNotLogged)
                {
                    var that = ((Db2AlterTableActivateNotLogged)compound);
                    // Every NotLogged result is taken in turn as the starting point for the
                    // optional WithEmpty step.
                    foreach (var item_NotLogged in this.NotLoggedPropMatcher.MultiMatchCompound(that.NotLogged, curr, ctxt))
                    {
                    	curr = item_NotLogged;
                        // This test does not depend on the NotLogged result, so the same branch is
                        // taken on every iteration.
                        if (that.WithEmpty.HasValue && this.WithEmptyPropMatcher.Specified) {
                            foreach (var item_WithEmpty in this.WithEmptyPropMatcher.Matcher.MultiMatchCompound(that.WithEmpty.Value, curr, ctxt))
                            {
                                curr = item_WithEmpty;
                                yield return curr;
                            }
                  		} else if (!that.WithEmpty.HasValue && !this.WithEmptyPropMatcher.Specified) {
                            // Both absent: the NotLogged result is yielded unchanged.
                            yield return curr;
                  		} else {
                     		// A presence mismatch is found on the first NotLogged result, so the
                     		// enumeration ends without yielding anything.
                     		yield break;	// No value matches the property.
                  		}
                    }
                }
            }            
            
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("Db2AlterTableActivateNotLogged");

                builder.Append(" _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.NotLogged` :");
                this.NotLoggedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' separates the required NotLogged clause from the optional WithEmpty clause.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithEmpty` :");
                // The optional property gets a clause like any other property, and its inner text
                // comes from the OptionMatcher.
                this.WithEmptyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for class <see cref="Db2AlterTableAddDistributionClause" />.
        /// </summary>
        public  partial class Db2AlterTableAddDistributionClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matcher for the node's DistributionClause property, fixed when the matcher
            /// is constructed.
            /// </summary>
            private IMatcher DistributionClausePropMatcher;
        
        
            /// <summary>
            /// Stores the DistributionClause sub-matcher as it is given, without checking it.
            /// </summary>
            public Db2AlterTableAddDistributionClauseMatcher(IMatcher DistributionClausePropMatcher)
            {
                this.DistributionClausePropMatcher = DistributionClausePropMatcher;
            }
        }
	}
}
