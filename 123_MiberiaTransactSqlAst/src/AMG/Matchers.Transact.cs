/*
 * Tests whether a syntax-tree node is one particular T-SQL alter action, an ALTER INDEX node, or
 * an ALTER PARTITION FUNCTION or SCHEME node, and whether its properties satisfy sub-matchers
 * handed to each constructor. Each matcher checks the node's runtime type first. It then checks
 * properties in a fixed order. Match returns one combined result and stops at the first failing
 * property, while MultiMatchCompound passes the running result through nested enumerations and
 * yields every combination its sub-matchers produce. Optional properties go through an
 * OptionMatcher, whose Specified flag must agree with whether the property holds a value, and
 * GenerateMatchinePattern writes each matcher and its sub-matchers out as pattern text.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlAbortAlterAction
        /// </summary>
        public class TSqlAbortAlterActionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Takes no sub-matchers because only the node's type is tested; the node has no
            /// property constraints here.
            /// </summary>
            public TSqlAbortAlterActionMatcher()
            {

            }

            public override IMatchResult Match(ICompound compound)
            {
                // Any node of this type succeeds whatever it contains; every other node, including
                // null, since a type test on null is false, gets MatchResult.Fail.
                if(compound is TSqlAbortAlterAction)
                {
                    var cpAs = (TSqlAbortAlterAction)compound;

                    // A fresh successful result with nothing combined into it, because no property
                    // is checked.
                    var bs = new MatchResult(true);
                    
                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlAbortAlterAction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                // On a type match the incoming result is yielded once and unchanged, so an
                // enclosing enumeration continues with the same bindings; any other node yields
                // nothing.
                if(compound is TSqlAbortAlterAction)
                {
                    var cpAs = (TSqlAbortAlterAction)compound;


                    yield return bs;

                }
                else
                    yield break ;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces "(TSqlAbortAlterAction _)", a bare type pattern with no property
                // clauses.
                builder.Append("(");
                builder.Append("TSqlAbortAlterAction _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlDisableAlterAction
        /// </summary>
        public class TSqlDisableAlterActionMatcher : BaseTypeMatcher
        {
            
            public TSqlDisableAlterActionMatcher()
            {

            }

            public override IMatchResult Match(ICompound compound)
            {
                // Succeeds for every node of this type and fails with MatchResult.Fail for
                // anything else.
                if(compound is TSqlDisableAlterAction)
                {
                    var cpAs = (TSqlDisableAlterAction)compound;

                    var bs = new MatchResult(true);
                    
                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlDisableAlterAction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                // Passes currBs through untouched exactly once when the type matches, adding no
                // bindings of its own.
                if(compound is TSqlDisableAlterAction)
                {
                    var cpAs = (TSqlDisableAlterAction)compound;


                    yield return bs;

                }
                else
                    yield break ;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(TSqlDisableAlterAction _)" with no property clauses, matching the shape
                // of the other leaf matchers.
                builder.Append("(");
                builder.Append("TSqlDisableAlterAction _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlPauseAlterAction
        /// </summary>
        public class TSqlPauseAlterActionMatcher : BaseTypeMatcher
        {
            
            public TSqlPauseAlterActionMatcher()
            {

            }

            public override IMatchResult Match(ICompound compound)
            {
                // Only the runtime type decides the outcome; the node's contents are not
                // inspected.
                if(compound is TSqlPauseAlterAction)
                {
                    var cpAs = (TSqlPauseAlterAction)compound;

                    var bs = new MatchResult(true);
                    
                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlPauseAlterAction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                // Yields one result, the one it was given, for a node of this type; otherwise the
                // enumeration is empty.
                if(compound is TSqlPauseAlterAction)
                {
                    var cpAs = (TSqlPauseAlterAction)compound;


                    yield return bs;

                }
                else
                    yield break ;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(TSqlPauseAlterAction _)".
                builder.Append("(");
                builder.Append("TSqlPauseAlterAction _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlRebuildAlterIndexAction
        /// </summary>
        public class TSqlRebuildAlterIndexActionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the required RebuildAlterAction child; both matching methods call it for
            /// every node of this type.
            /// </summary>
            private IMatcher RebuildAlterActionPropMatcher;

            public TSqlRebuildAlterIndexActionMatcher(IMatcher RebuildAlterActionPropMatcher)
            {
                this.RebuildAlterActionPropMatcher = RebuildAlterActionPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlRebuildAlterIndexAction)
                {
                    var cpAs = (TSqlRebuildAlterIndexAction)compound;

                    IMatchResult bs = new MatchResult(true);
                    
                    IMatchResult mRes;


					// The child is required, so its matcher is always consulted. A failing child
					// result is handed back as it is rather than being replaced by
					// MatchResult.Fail.
					mRes = RebuildAlterActionPropMatcher.MatchCompound(cpAs.RebuildAlterAction);
					if(!mRes.Success)
					{
						return mRes;
					}
					// Combine merges the child's result into the running one, which here starts as
					// an empty success.
					bs = bs.Combine(mRes);

                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlRebuildAlterIndexAction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                // There is no else branch: a node of another type runs off the end of the iterator
                // and so yields nothing, the same as yield break.
                if(compound is TSqlRebuildAlterIndexAction)
                {
                    var cpAs = (TSqlRebuildAlterIndexAction)compound;

                	
					// Each result the child yields is already built on bs and is passed straight
					// up, so this matcher yields exactly as many results as the child does.
					foreach(var mRes in RebuildAlterActionPropMatcher.MultiMatchCompound(cpAs.RebuildAlterAction, bs, ctxt))
					{
						bs = mRes;
						yield return bs;
					}


                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With child pattern P the output is "(TSqlRebuildAlterIndexAction _:
                // ((@`_.RebuildAlterAction` :P)))": the outer parentheses wrap the type pattern,
                // ": (" opens the property list, and each property clause gets its own
                // parentheses.
                builder.Append("(");
                
	            builder.Append("TSqlRebuildAlterIndexAction _");

	            builder.Append(": (");
				
				builder.Append("(");
				
                builder.Append("@`_.RebuildAlterAction` :");

                RebuildAlterActionPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            
                builder.Append(")");
            
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlReorganizeAlterAction
        /// </summary>
        public class TSqlReorganizeAlterActionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Partition is optional; the OptionMatcher holds a Specified flag plus the Matcher
            /// used when the property has a value.
            /// </summary>
            private OptionMatcher PartitionPropMatcher;

            private OptionMatcher WithPropMatcher;

            public TSqlReorganizeAlterActionMatcher(OptionMatcher PartitionPropMatcher, OptionMatcher WithPropMatcher)
            {
                this.PartitionPropMatcher = PartitionPropMatcher;

                this.WithPropMatcher = WithPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlReorganizeAlterAction)
                {
                    var cpAs = (TSqlReorganizeAlterAction)compound;

                    IMatchResult bs = new MatchResult(true);
                    
                    IMatchResult mRes;


					// There are three cases. If the value is present and a matcher is specified,
					// the value is matched. If both are absent, the check succeeds trivially. If
					// only one side is present, it fails. For example, a node without Partition
					// checked against a specified matcher gets MatchResult.Fail and the inner
					// matcher is never called.
					if(cpAs.Partition.HasValue && PartitionPropMatcher.Specified)
					{
						mRes = PartitionPropMatcher.Matcher.MatchCompound(cpAs.Partition.Value);
					}
					else if(!cpAs.Partition.HasValue && !PartitionPropMatcher.Specified)
					{
						mRes = new MatchResult(true);
					}
					else
					{
						mRes = MatchResult.Fail;
					}
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    

					// With is reached only after Partition succeeded, so its matcher never runs
					// for a node already rejected; it follows the same three-way presence rule.
					if(cpAs.With.HasValue && WithPropMatcher.Specified)
					{
						mRes = WithPropMatcher.Matcher.MatchCompound(cpAs.With.Value);
					}
					else if(!cpAs.With.HasValue && !WithPropMatcher.Specified)
					{
						mRes = new MatchResult(true);
					}
					else
					{
						mRes = MatchResult.Fail;
					}
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlReorganizeAlterAction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if(compound is TSqlReorganizeAlterAction)
                {
                    var cpAs = (TSqlReorganizeAlterAction)compound;




					IEnumerable<IMatchResult> mRess;

					// This is the same presence rule as in Match. In the trivial case a
					// one-element array holding the current result makes the loop below run once.
					// A mismatch ends the enumeration before anything is yielded.
					if(cpAs.Partition.HasValue && PartitionPropMatcher.Specified)
					{
						mRess = PartitionPropMatcher.Matcher.MultiMatchCompound(cpAs.Partition.Value, bs, ctxt);
					}
			        else if(!cpAs.Partition.HasValue && !PartitionPropMatcher.Specified)
					{
                        mRess = new IMatchResult[]{bs};
					}
					else
					{
						yield break;
					}
					// Each Partition result becomes the starting result for matching With, giving
					// a depth-first product. Two Partition results and three With results yield
					// six, in Partition-major order.
					foreach(var mRes in mRess)
					{
						bs = mRes;

                    	IEnumerable<IMatchResult> mRes0s;

                    	// The With presence test does not depend on the Partition result. So when
                    	// it fails, it fails on the first pass, and break leaves the outer loop
                    	// with nothing yielded.
                    	if(cpAs.With.HasValue && WithPropMatcher.Specified)
                    	{
                    		mRes0s = WithPropMatcher.Matcher.MultiMatchCompound(cpAs.With.Value, bs, ctxt);
                    	}
                        else if(!cpAs.With.HasValue && !WithPropMatcher.Specified)
                    	{
                            mRes0s = new IMatchResult[]{bs};
                    	}
                    	else
                    	{
                    		break;
                    	}
                    	foreach(var mRes0 in mRes0s)
                    	{
                    		bs = mRes0;
                    		yield return bs;
                    	}

					}


                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For sub-patterns P and W this produces "(TSqlReorganizeAlterAction _:
                // ((@`_.Partition` :P)&(@`_.With` :W)))". Whatever the OptionMatcher writes fills
                // each slot, whether it is specified or not.
                builder.Append("(");
                
	            builder.Append("TSqlReorganizeAlterAction _");

	            builder.Append(": (");
				
				builder.Append("(");
				
                builder.Append("@`_.Partition` :");

                PartitionPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            // "&" joins property clauses, so every clause must hold for the pattern to hold.
	            builder.Append("&"); 
				builder.Append("(");
				
                builder.Append("@`_.With` :");

                WithPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            
                builder.Append(")");
            
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlResumeAlterAction
        /// </summary>
        public class TSqlResumeAlterActionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// With is the only property checked, and it is optional.
            /// </summary>
            private OptionMatcher WithPropMatcher;

            public TSqlResumeAlterActionMatcher(OptionMatcher WithPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlResumeAlterAction)
                {
                    var cpAs = (TSqlResumeAlterAction)compound;

                    IMatchResult bs = new MatchResult(true);
                    
                    IMatchResult mRes;


					// A node lacking With matches only when WithPropMatcher is unspecified, and a
					// node carrying With needs a specified matcher that accepts the value. This
					// single check decides the whole result.
					if(cpAs.With.HasValue && WithPropMatcher.Specified)
					{
						mRes = WithPropMatcher.Matcher.MatchCompound(cpAs.With.Value);
					}
					else if(!cpAs.With.HasValue && !WithPropMatcher.Specified)
					{
						mRes = new MatchResult(true);
					}
					else
					{
						mRes = MatchResult.Fail;
					}
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlResumeAlterAction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if(compound is TSqlResumeAlterAction)
                {
                    var cpAs = (TSqlResumeAlterAction)compound;

                	
                	IEnumerable<IMatchResult> mRess;

                	// A presence mismatch ends the iterator at once. When both sides are absent,
                	// the current result is yielded once, unchanged.
                	if(cpAs.With.HasValue && WithPropMatcher.Specified)
                	{
                		mRess = WithPropMatcher.Matcher.MultiMatchCompound(cpAs.With.Value, bs, ctxt);
                	}
                    else if(!cpAs.With.HasValue && !WithPropMatcher.Specified)
                	{
                        mRess = new IMatchResult[]{bs};
                	}
                	else
                	{
                		yield break;
                	}
                	foreach(var mRes in mRess)
                	{
                		bs = mRes;
                		yield return bs;
                	}


                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces "(TSqlResumeAlterAction _: ((@`_.With` :W)))" for the option matcher's
                // text W.
                builder.Append("(");
                
	            builder.Append("TSqlResumeAlterAction _");

	            builder.Append(": (");
				
				builder.Append("(");
				
                builder.Append("@`_.With` :");

                WithPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            
                builder.Append(")");
            
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlSetAlterAction
        /// </summary>
        public class TSqlSetAlterActionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// IndexOption is matched through a sequence matcher rather than a single-node
            /// IMatcher.
            /// </summary>
            private ISeqMatcher<TSqlIndexOption> IndexOptionPropMatcher;

            public TSqlSetAlterActionMatcher(ISeqMatcher<TSqlIndexOption> IndexOptionPropMatcher)
            {
                this.IndexOptionPropMatcher = IndexOptionPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlSetAlterAction)
                {
                    var cpAs = (TSqlSetAlterAction)compound;

                    IMatchResult bs = new MatchResult(true);
                    
                    IMatchResult mRes;


					// Calls the sequence matcher with 0 as its first argument and the IndexOption
					// value. A failure comes back unchanged and stops the match.
					mRes = IndexOptionPropMatcher.Match(0, cpAs.IndexOption);
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlSetAlterAction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if(compound is TSqlSetAlterAction)
                {
                    var cpAs = (TSqlSetAlterAction)compound;

                	
					// MultiMatch gets the same 0 argument plus the running result, and each of its
					// results is yielded in turn.
					foreach(var mRes in IndexOptionPropMatcher.MultiMatch(0, cpAs.IndexOption, bs, ctxt))
					{
						bs = mRes;
						yield return bs;
					}


                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                
	            builder.Append("TSqlSetAlterAction _");

	            builder.Append(": (");
				
				builder.Append("(");
				
                builder.Append("@`_.IndexOption` :");

                // The sequence matcher writes its own pattern text into the IndexOption clause.
                IndexOptionPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            
                builder.Append(")");
            
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlAlterIndex
        /// </summary>
        public class TSqlAlterIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// IndexName and All are optional and go through OptionMatcher. ObjectName and Action
            /// are required and are always matched.
            /// </summary>
            private OptionMatcher IndexNamePropMatcher;

            private OptionMatcher AllPropMatcher;

            private IMatcher ObjectNamePropMatcher;

            private IMatcher ActionPropMatcher;

            public TSqlAlterIndexMatcher(OptionMatcher IndexNamePropMatcher, OptionMatcher AllPropMatcher, IMatcher ObjectNamePropMatcher, IMatcher ActionPropMatcher)
            {
                this.IndexNamePropMatcher = IndexNamePropMatcher;

                this.AllPropMatcher = AllPropMatcher;

                this.ObjectNamePropMatcher = ObjectNamePropMatcher;

                this.ActionPropMatcher = ActionPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlAlterIndex)
                {
                    var cpAs = (TSqlAlterIndex)compound;

                    IMatchResult bs = new MatchResult(true);
                    
                    IMatchResult mRes;


					// Properties are checked in the order IndexName, All, ObjectName, Action. The
					// first failure is returned and the later matchers are not called.
					if(cpAs.IndexName.HasValue && IndexNamePropMatcher.Specified)
					{
						mRes = IndexNamePropMatcher.Matcher.MatchCompound(cpAs.IndexName.Value);
					}
					else if(!cpAs.IndexName.HasValue && !IndexNamePropMatcher.Specified)
					{
						mRes = new MatchResult(true);
					}
					else
					{
						mRes = MatchResult.Fail;
					}
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    

					if(cpAs.All.HasValue && AllPropMatcher.Specified)
					{
						// All's value goes to MatchAtom instead of MatchCompound, so it is tested
						// as an atom rather than a subtree. The presence rule is otherwise the
						// same as for IndexName.
						mRes = AllPropMatcher.Matcher.MatchAtom(cpAs.All.Value);
					}
					else if(!cpAs.All.HasValue && !AllPropMatcher.Specified)
					{
						mRes = new MatchResult(true);
					}
					else
					{
						mRes = MatchResult.Fail;
					}
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    

					// Required property: there is no presence test, and its matcher's failure is
					// returned as it is.
					mRes = ObjectNamePropMatcher.MatchCompound(cpAs.ObjectName);
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    

					mRes = ActionPropMatcher.MatchCompound(cpAs.Action);
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlAlterIndex
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if(compound is TSqlAlterIndex)
                {
                    var cpAs = (TSqlAlterIndex)compound;




					IEnumerable<IMatchResult> mRess;

					// Each stage seeds the next, in the order IndexName, All, ObjectName, Action.
					// Every yielded result has been extended by all four property matches along
					// one path.
					if(cpAs.IndexName.HasValue && IndexNamePropMatcher.Specified)
					{
						mRess = IndexNamePropMatcher.Matcher.MultiMatchCompound(cpAs.IndexName.Value, bs, ctxt);
					}
			        else if(!cpAs.IndexName.HasValue && !IndexNamePropMatcher.Specified)
					{
                        mRess = new IMatchResult[]{bs};
					}
					else
					{
						yield break;
					}
					foreach(var mRes in mRess)
					{
						bs = mRes;

                    	IEnumerable<IMatchResult> mRes0s;

                    	if(cpAs.All.HasValue && AllPropMatcher.Specified)
                    	{
                    		// MultiMatchAtom mirrors the MatchAtom call in Match, threading the
                    		// current result into the atom match.
                    		mRes0s = AllPropMatcher.Matcher.MultiMatchAtom(cpAs.All.Value, bs, ctxt);
                    	}
                        else if(!cpAs.All.HasValue && !AllPropMatcher.Specified)
                    	{
                            mRes0s = new IMatchResult[]{bs};
                    	}
                    	else
                    	{
                    		// All's presence does not depend on earlier results, so a mismatch
                    		// here breaks out on the first IndexName result and the enumeration
                    		// yields nothing.
                    		break;
                    	}
                    	foreach(var mRes0 in mRes0s)
                    	{
                    		bs = mRes0;
                    		

        					// ObjectName and Action are nested inside the option loops, so each
        					// ObjectName result is tried against every Action result before the
        					// next ObjectName result is taken.
        					foreach(var mRes1 in ObjectNamePropMatcher.MultiMatchCompound(cpAs.ObjectName, bs, ctxt))
        					{
        						bs = mRes1;
        						

        					foreach(var mRes2 in ActionPropMatcher.MultiMatchCompound(cpAs.Action, bs, ctxt))
        					{
        						bs = mRes2;
        						yield return bs;
        					}


        					}

                    	}

					}


                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With four clauses the shape is "(TSqlAlterIndex _: ((@`_.IndexName`
                // :I)&(@`_.All` :A)&(@`_.ObjectName` :O)&(@`_.Action` :X)))".
                builder.Append("(");
                
	            builder.Append("TSqlAlterIndex _");

	            builder.Append(": (");
				
				builder.Append("(");
				
                builder.Append("@`_.IndexName` :");

                IndexNamePropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            builder.Append("&"); 
				builder.Append("(");
				
                builder.Append("@`_.All` :");

                AllPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            builder.Append("&"); 
				builder.Append("(");
				
                builder.Append("@`_.ObjectName` :");

                ObjectNamePropMatcher.GenerateMatchinePattern(builder);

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
        /// Processor class of ICompound for the matching machine to match a TSqlAlterPartitionFunction
        /// </summary>
        public class TSqlAlterPartitionFunctionMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Matcher for the AgumentList property, with that name used as the node spells it.
            /// </summary>
            private IMatcher AgumentListPropMatcher;

            private IMatcher RangeOptionPropMatcher;

            public TSqlAlterPartitionFunctionMatcher(IMatcher NamePropMatcher, IMatcher AgumentListPropMatcher, IMatcher RangeOptionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;

                this.AgumentListPropMatcher = AgumentListPropMatcher;

                this.RangeOptionPropMatcher = RangeOptionPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlAlterPartitionFunction)
                {
                    var cpAs = (TSqlAlterPartitionFunction)compound;

                    IMatchResult bs = new MatchResult(true);
                    
                    IMatchResult mRes;


					// All three properties are required and are matched in the order Name,
					// AgumentList, RangeOption, stopping at the first failure.
					mRes = NamePropMatcher.MatchCompound(cpAs.Name);
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    

					mRes = AgumentListPropMatcher.MatchCompound(cpAs.AgumentList);
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    

					mRes = RangeOptionPropMatcher.MatchCompound(cpAs.RangeOption);
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    return bs;
                    
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Implementation of the matching iteration over a TSqlAlterPartitionFunction
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if(compound is TSqlAlterPartitionFunction)
                {
                    var cpAs = (TSqlAlterPartitionFunction)compound;




					// Three nested enumerations: every Name result seeds AgumentList matching, and
					// every AgumentList result seeds RangeOption matching. Only the innermost
					// results are yielded, so one Name result with two AgumentList results and two
					// RangeOption results each yields four.
					foreach(var mRes in NamePropMatcher.MultiMatchCompound(cpAs.Name, bs, ctxt))
					{
						bs = mRes;
						

					foreach(var mRes0 in AgumentListPropMatcher.MultiMatchCompound(cpAs.AgumentList, bs, ctxt))
					{
						bs = mRes0;
						

					foreach(var mRes1 in RangeOptionPropMatcher.MultiMatchCompound(cpAs.RangeOption, bs, ctxt))
					{
						bs = mRes1;
						yield return bs;
					}


					}


					}


                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes three "&"-joined clauses, for Name, AgumentList and RangeOption, in the
                // same order they are matched.
                builder.Append("(");
                
	            builder.Append("TSqlAlterPartitionFunction _");

	            builder.Append(": (");
				
				builder.Append("(");
				
                builder.Append("@`_.Name` :");

                NamePropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            builder.Append("&"); 
				builder.Append("(");
				
                builder.Append("@`_.AgumentList` :");

                AgumentListPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            builder.Append("&"); 
				builder.Append("(");
				
                builder.Append("@`_.RangeOption` :");

                RangeOptionPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            
                builder.Append(")");
            
                builder.Append(")");
            }
        }
        /// <summary>
        /// Processor class of ICompound for the matching machine to match a TSqlAlterPartitionScheme
        /// </summary>
        public partial class TSqlAlterPartitionSchemeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// SchemeName is required; FileGroupName is optional and uses the Specified presence
            /// rule.
            /// </summary>
            private IMatcher SchemeNamePropMatcher;

            private OptionMatcher FileGroupNamePropMatcher;

            public TSqlAlterPartitionSchemeMatcher(IMatcher SchemeNamePropMatcher, OptionMatcher FileGroupNamePropMatcher)
            {
                this.SchemeNamePropMatcher = SchemeNamePropMatcher;

                this.FileGroupNamePropMatcher = FileGroupNamePropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlAlterPartitionScheme)
                {
                    var cpAs = (TSqlAlterPartitionScheme)compound;

                    IMatchResult bs = new MatchResult(true);
                    
                    IMatchResult mRes;


					// SchemeName is matched first, so a failure there returns its own failed
					// result and skips the FileGroupName check entirely.
					mRes = SchemeNamePropMatcher.MatchCompound(cpAs.SchemeName);
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    

					// The FileGroupName value is matched only when it is present and the matcher
					// is specified. Absence on both sides succeeds, and any other combination
					// fails.
					if(cpAs.FileGroupName.HasValue && FileGroupNamePropMatcher.Specified)
					{
						mRes = FileGroupNamePropMatcher.Matcher.MatchCompound(cpAs.FileGroupName.Value);
					}
					else if(!cpAs.FileGroupName.HasValue && !FileGroupNamePropMatcher.Specified)
					{
						mRes = new MatchResult(true);
					}
					else
					{
						mRes = MatchResult.Fail;
					}
					if(!mRes.Success)
					{
						return mRes;
					}
					bs = bs.Combine(mRes);

                    // The result combines the SchemeName and FileGroupName results, in that order.
                    return bs;
                    
                }
                return MatchResult.Fail;
            }

        }
    }
}
