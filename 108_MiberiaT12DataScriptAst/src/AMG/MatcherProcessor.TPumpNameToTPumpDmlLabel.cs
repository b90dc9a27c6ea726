/*
 * Checks whether a parsed script node has a given shape, one matcher class per node type. Each
 * matcher first tests the node's runtime type. It then matches the node's properties in a fixed
 * order with the sub-matchers it was built with, and folds their results together with Combine.
 * Match returns one result and stops at the first property that fails. MultiMatchCompound lazily
 * enumerates every way the properties can match, passing each property's result on as the starting
 * result for the next. GenerateMatchinePattern writes the same structure out as pattern text, with
 * each property as a "(@`_.Prop` : ...)" clause and the clauses joined by "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsTPumpNameMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Single-result match for a TdsTPumpName node: the optional Point is tested first, then
        /// JobName. A node of any other type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpName)
            {
                IMatchResult subResult;

                TdsTPumpName item = (TdsTPumpName)compound;
                // Starts from an empty successful result, so Combine can add each property's
                // result in turn.
                result = new MatchResult(true);
                { // match option with sequence
						// An optional property matches only when its presence agrees with the
						// option matcher. If Point is present and the matcher is Specified, the
						// value is matched as an atom. If both are absent, that counts as success
						// and adds nothing. For example, a present Point against an unspecified
						// matcher, or an absent Point against a specified one, fails.
						if (item.Point.HasValue && PointPropMatcher.Specified)
						{
						subResult = PointPropMatcher.Matcher.MatchAtom(item.Point.Value);
						}else if (!item.Point.HasValue && !PointPropMatcher.Specified)
						{
						    subResult = new MatchResult(true);
						}else 
						{
						    subResult = MatchResult.Fail;
						}
						// The failing sub-result itself is returned, not the combined result, so
						// bindings from earlier properties are dropped on failure.
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
					}
                // JobName is reached only after Point has succeeded, and its result is combined
                // after Point's.
                subResult = JobNamePropMatcher.MatchCompound(item.JobName);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Lazy enumeration of all matches, starting from currBs. Unlike Match, a node of the wrong
        /// type gives an empty sequence, not a Fail result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpName)
            {
            TdsTPumpName item = (TdsTPumpName)compound;
               IEnumerable<IMatchResult> matchs;
					// Same presence rule as in Match. A mismatch ends the iterator before anything
					// is yielded.
					if (item.Point.HasValue && PointPropMatcher.Specified)
					{
					matchs = PointPropMatcher.Matcher.MultiMatchAtom(item.Point.Value, itemResult, ctxt);
					}else if (!item.Point.HasValue && !PointPropMatcher.Specified)
					{
					    // An absent, unspecified Point contributes exactly one result, the
					    // incoming one unchanged, so the JobName loop below still runs once.
					    matchs = MatchResult.SingleElementSequence(itemResult);
					}else 
					{
					    yield break; // no results
					}
					// Nested loops form a cross product: each Point result is the starting result
					// for JobName matching. For example, 2 Point results with 3 JobName results
					// each yield up to 6 combined results.
					foreach (var res_2 in matchs)
                    {
                        itemResult = res_2;
                        	foreach (var res_1 in JobNamePropMatcher.MultiMatchCompound(item.JobName, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
                        
                    }
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPumpName _: ((@`_.Point` :&lt;point&gt;)&amp;(@`_.JobName`
        /// :&lt;jobName&gt;)))". Each sub-matcher writes its own text where its placeholder is
        /// shown.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpName _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.Point` :");
			PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
						builder.Append("&");
						builder.Append("(");
			builder.Append("@`_.JobName` :");
			JobNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPumpNotify, whose single property Mode is a choice between two
        /// alternatives.
        /// </summary>
        public class TdsTPumpNotifyMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Kind tells which alternative the pattern expects, and Matcher is used to match that
    		/// alternative's value.
    		/// </summary>
    		private ChoiceMatcher ModePropMatcher;
		
		
		public TdsTPumpNotifyMatcher(ChoiceMatcher ModePropMatcher)
		{
		    this.ModePropMatcher = ModePropMatcher;
		}

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpNotify)
            {
                IMatchResult subResult;

                TdsTPumpNotify item = (TdsTPumpNotify)compound;
                result = new MatchResult(true);
                // The node's kind must equal the pattern's kind. Kind 1 holds an atom in Value1
                // and kind 2 holds a compound in Value2. A kind other than 1 or 2 fails even when
                // both sides agree.
                if (item.Mode.Kind == ModePropMatcher.Kind)
                {
                    if (item.Mode.Kind == 1)
                    {
                        subResult = ModePropMatcher.Matcher.MatchAtom(item.Mode.Value1);
                    }
                    else if (item.Mode.Kind == 2)
                    {
                        subResult = ModePropMatcher.Matcher.MatchCompound(item.Mode.Value2);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                }
                else
                {
                    // The node holds a different alternative from the one the pattern asks for.
                    subResult = MatchResult.Fail;
                }
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Enumerates Mode matches from currBs, using the same kind rules as Match. A wrong node
        /// type or a kind mismatch yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpNotify)
            {
            TdsTPumpNotify item = (TdsTPumpNotify)compound;
               if (item.Mode.Kind == ModePropMatcher.Kind)
               {
                    IEnumerable<IMatchResult> matchs;
                    // Kind 1 is matched as an atom and kind 2 as a compound, mirroring Match.
                    if (item.Mode.Kind == 1)
                    {
                        matchs = ModePropMatcher.Matcher.MultiMatchAtom(item.Mode.Value1, itemResult, ctxt);
                    }
                    else if (item.Mode.Kind == 2)
                    {
                        matchs = ModePropMatcher.Matcher.MultiMatchCompound(item.Mode.Value2, itemResult, ctxt);
                    }
                    else
                    {
                        // Equal kinds outside 1 and 2 produce no results.
                        yield break; // no results
                    }
               	// Each result from the chosen alternative is passed straight through.
               	foreach (var res_1 in matchs)
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
               }
                        
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPumpNotify _: ((@`_.Mode` :&lt;mode&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpNotify _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.Mode` :");
			ModePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPumpNotifyMode: a required keyword atom followed by a choice between two
        /// compound alternatives.
        /// </summary>
        public class TdsTPumpNotifyModeMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Matches NotifyKeyword as an atom.
    		/// </summary>
    		private IMatcher NotifyKeywordPropMatcher;
		/// <summary>
		/// Choice matcher for ExitOrMsg. Both of its alternatives are matched as compounds.
		/// </summary>
		private ChoiceMatcher ExitOrMsgPropMatcher;
		
		/// <summary>
		/// Stores the two property matchers used by the match and pattern methods below.
		/// </summary>
		public TdsTPumpNotifyModeMatcher(IMatcher NotifyKeywordPropMatcher, ChoiceMatcher ExitOrMsgPropMatcher)
		{
		    this.NotifyKeywordPropMatcher = NotifyKeywordPropMatcher;
		    this.ExitOrMsgPropMatcher = ExitOrMsgPropMatcher;
		}

        /// <summary>
        /// The keyword is tested first. The ExitOrMsg choice is tested only if the keyword
        /// succeeded.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpNotifyMode)
            {
                IMatchResult subResult;

                TdsTPumpNotifyMode item = (TdsTPumpNotifyMode)compound;
                result = new MatchResult(true);
                // A failing keyword returns its own failure result at once.
                subResult = NotifyKeywordPropMatcher.MatchAtom(item.NotifyKeyword);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						// Kinds must agree. Kind 1 reads Value1 and kind 2 reads Value2, and both
						// go through MatchCompound. Any other kind fails.
						if (item.ExitOrMsg.Kind == ExitOrMsgPropMatcher.Kind)
						{
						    if (item.ExitOrMsg.Kind == 1)
						    {
						        subResult = ExitOrMsgPropMatcher.Matcher.MatchCompound(item.ExitOrMsg.Value1);
						    }
						    else if (item.ExitOrMsg.Kind == 2)
						    {
						        subResult = ExitOrMsgPropMatcher.Matcher.MatchCompound(item.ExitOrMsg.Value2);
						    }
						    else
						    {
						        subResult = MatchResult.Fail;
						    }
						}
						else
						{
						    subResult = MatchResult.Fail;
						}
						
						// The choice failure is returned as is. Otherwise it is combined after the
						// keyword result.
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Enumerates keyword matches and, for each one, every ExitOrMsg match that continues from
        /// it.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpNotifyMode)
            {
            TdsTPumpNotifyMode item = (TdsTPumpNotifyMode)compound;
               	// Each keyword result becomes the starting result for the choice match.
               	foreach (var res_1 in NotifyKeywordPropMatcher.MultiMatchAtom(item.NotifyKeyword, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            IEnumerable<IMatchResult> matchs;
                            // The kind test is repeated for each keyword result, but it depends
                            // only on the node and the matcher. So a mismatch takes the yield
                            // break on the first keyword result, before anything has been yielded.
                            if (item.ExitOrMsg.Kind == ExitOrMsgPropMatcher.Kind && item.ExitOrMsg.Kind == 1)
                            {
                                matchs = ExitOrMsgPropMatcher.Matcher.MultiMatchCompound(item.ExitOrMsg.Value1, itemResult, ctxt);
                            }
                            else if (item.ExitOrMsg.Kind == ExitOrMsgPropMatcher.Kind && item.ExitOrMsg.Kind == 2)
                            {
                                matchs = ExitOrMsgPropMatcher.Matcher.MultiMatchCompound(item.ExitOrMsg.Value2, itemResult, ctxt);
                            }
                            else
                            {
                                // Ends the whole iterator, not just this keyword result.
                                yield break; // no results
                            }
                        		// Every choice result is yielded as a complete match of the node.
                        		foreach (var res_2 in matchs)
                        {
                            itemResult = res_2;
                            yield return itemResult;
                        }
                        
                        }
                        
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPumpNotifyMode _: ((@`_.NotifyKeyword` :&lt;kw&gt;)&amp;(@`_.ExitOrMsg`
        /// :&lt;choice&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpNotifyMode _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.NotifyKeyword` :");
			NotifyKeywordPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
						builder.Append("&");
						builder.Append("(");
			builder.Append("@`_.ExitOrMsg` :");
			ExitOrMsgPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPumpText, which has a single compound property, Value.
        /// </summary>
        public class TdsTPumpTextMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Matches Value as a compound, not as an atom.
    		/// </summary>
    		private IMatcher ValuePropMatcher;
		
		public TdsTPumpTextMatcher(IMatcher ValuePropMatcher)
		{
		    this.ValuePropMatcher = ValuePropMatcher;
		}

        /// <summary>
        /// Succeeds only for a TdsTPumpText node whose Value matches. The result is the empty
        /// success combined with Value's result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpText)
            {
                IMatchResult subResult;

                TdsTPumpText item = (TdsTPumpText)compound;
                result = new MatchResult(true);
                subResult = ValuePropMatcher.MatchCompound(item.Value);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Yields each Value match, starting from currBs. A node of another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpText)
            {
            TdsTPumpText item = (TdsTPumpText)compound;
               	foreach (var res_1 in ValuePropMatcher.MultiMatchCompound(item.Value, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
                        
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPumpText _: ((@`_.Value` :&lt;value&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpText _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPImport, which has one compound property, CommonImport.
        /// </summary>
        public class TdsTPImportMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Matches the CommonImport node as a compound.
    		/// </summary>
    		private IMatcher CommonImportPropMatcher;
		
		public TdsTPImportMatcher(IMatcher CommonImportPropMatcher)
		{
		    this.CommonImportPropMatcher = CommonImportPropMatcher;
		}

        /// <summary>
        /// A type test followed by a single compound match. The failure result from CommonImport is
        /// returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPImport)
            {
                IMatchResult subResult;

                TdsTPImport item = (TdsTPImport)compound;
                result = new MatchResult(true);
                subResult = CommonImportPropMatcher.MatchCompound(item.CommonImport);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Passes through every CommonImport match that continues from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPImport)
            {
            TdsTPImport item = (TdsTPImport)compound;
               	foreach (var res_1 in CommonImportPropMatcher.MultiMatchCompound(item.CommonImport, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
                        
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPImport _: ((@`_.CommonImport` :&lt;import&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPImport _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.CommonImport` :");
			CommonImportPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPumpArraySupport, whose single property OnOff is matched as an atom.
        /// </summary>
        public class TdsTPumpArraySupportMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Atom matcher for the OnOff value.
    		/// </summary>
    		private IMatcher OnOffPropMatcher;
		
		public TdsTPumpArraySupportMatcher(IMatcher OnOffPropMatcher)
		{
		    this.OnOffPropMatcher = OnOffPropMatcher;
		}

        /// <summary>
        /// Succeeds when the node is a TdsTPumpArraySupport and its OnOff atom matches.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpArraySupport)
            {
                IMatchResult subResult;

                TdsTPumpArraySupport item = (TdsTPumpArraySupport)compound;
                result = new MatchResult(true);
                subResult = OnOffPropMatcher.MatchAtom(item.OnOff);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Yields each OnOff atom match, starting from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpArraySupport)
            {
            TdsTPumpArraySupport item = (TdsTPumpArraySupport)compound;
               	foreach (var res_1 in OnOffPropMatcher.MultiMatchAtom(item.OnOff, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
                        
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPumpArraySupport _: ((@`_.OnOff` :&lt;onOff&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpArraySupport _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.OnOff` :");
			OnOffPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPumpBeginLoad, with four properties in this order: optional Point,
        /// required Number, optional Threshold and the BeginLoadOption sequence.
        /// </summary>
        public class TdsTPumpBeginLoadMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Option matcher for Point, following the same presence rule as TdsTPumpNameMatcher.
    		/// </summary>
    		private OptionMatcher PointPropMatcher;
		private IMatcher NumberPropMatcher;
		/// <summary>
		/// Option matcher for Threshold. The node's Threshold must be present exactly when this
		/// matcher is Specified.
		/// </summary>
		private OptionMatcher ThresholdPropMatcher;
		/// <summary>
		/// Sequence matcher, applied to the BeginLoadOption list starting at index 0.
		/// </summary>
		private ISeqMatcher<TdsCompound> BeginLoadOptionPropMatcher;
		
		public TdsTPumpBeginLoadMatcher(
				OptionMatcher PointPropMatcher, 
				IMatcher NumberPropMatcher, 
				OptionMatcher ThresholdPropMatcher, 
				ISeqMatcher<TdsCompound> BeginLoadOptionPropMatcher
			  )
		{ 
			this.PointPropMatcher = PointPropMatcher;
			this.NumberPropMatcher = NumberPropMatcher;
			this.ThresholdPropMatcher = ThresholdPropMatcher;
			this.BeginLoadOptionPropMatcher = BeginLoadOptionPropMatcher;
		}
	

        /// <summary>
        /// Checks the four properties in order and returns the first failing sub-result. Otherwise
        /// it returns all four results combined in order.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpBeginLoad)
            {
                IMatchResult subResult;

                TdsTPumpBeginLoad item = (TdsTPumpBeginLoad)compound;
                result = new MatchResult(true);
                { // match option with sequence
						// A present Point needs a Specified matcher and an absent Point needs an
						// unspecified one. Any other combination fails.
						if (item.Point.HasValue && PointPropMatcher.Specified)
						{
						subResult = PointPropMatcher.Matcher.MatchAtom(item.Point.Value);
						}else if (!item.Point.HasValue && !PointPropMatcher.Specified)
						{
						    subResult = new MatchResult(true);
						}else 
						{
						    subResult = MatchResult.Fail;
						}
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
					}
                // Number is required and is always matched as an atom once Point has passed.
                subResult = NumberPropMatcher.MatchAtom(item.Number);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						{ // match option with sequence
						// Same presence rule as Point. For example, an absent Threshold with an
						// unspecified matcher adds an empty success.
						if (item.Threshold.HasValue && ThresholdPropMatcher.Specified)
						{
						subResult = ThresholdPropMatcher.Matcher.MatchAtom(item.Threshold.Value);
						}else if (!item.Threshold.HasValue && !ThresholdPropMatcher.Specified)
						{
						    subResult = new MatchResult(true);
						}else 
						{
						    subResult = MatchResult.Fail;
						}
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
					}
                // The option list is handed to the sequence matcher from position 0, and its
                // combined result decides the match.
                subResult = BeginLoadOptionPropMatcher.Match(0, item.BeginLoadOption);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Four nested enumerations, each seeded by the result of the one outside it. The number of
        /// yields is the product of the matches found at each level.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpBeginLoad)
            {
            TdsTPumpBeginLoad item = (TdsTPumpBeginLoad)compound;
               IEnumerable<IMatchResult> matchs;
					// The Point decision is made once, before any loop. A presence mismatch yields
					// nothing.
					if (item.Point.HasValue && PointPropMatcher.Specified)
					{
					matchs = PointPropMatcher.Matcher.MultiMatchAtom(item.Point.Value, itemResult, ctxt);
					}else if (!item.Point.HasValue && !PointPropMatcher.Specified)
					{
					    // An absent, unspecified Point passes the current result through once.
					    matchs = MatchResult.SingleElementSequence(itemResult);
					}else 
					{
					    yield break; // no results
					}
					foreach (var res_3 in matchs)
                    {
                        itemResult = res_3;
                        	// Every Number match is tried for each Point result.
                        	foreach (var res_2 in NumberPropMatcher.MultiMatchAtom(item.Number, itemResult, ctxt))
                        {
                            itemResult = res_2;
                            // The Threshold decision depends only on the node and the matcher. So
                            // the yield break below, if taken, fires on the first Number result,
                            // before any result has been yielded.
                            IEnumerable<IMatchResult> thresholdMatchs;
					if (item.Threshold.HasValue && ThresholdPropMatcher.Specified)
					{
					thresholdMatchs = ThresholdPropMatcher.Matcher.MultiMatchAtom(item.Threshold.Value, itemResult, ctxt);
					}else if (!item.Threshold.HasValue && !ThresholdPropMatcher.Specified)
					{
					    thresholdMatchs = MatchResult.SingleElementSequence(itemResult);
					}else 
					{
					    // Ends the entire enumeration, including the outer loops.
					    yield break; // no results
					}
					foreach (var res_4 in thresholdMatchs)
                    {
                        itemResult = res_4;
                        	// The sequence matcher enumerates option-list matches from index 0.
                        	// Each one is a full match of the node.
                        	foreach (var res_1 in BeginLoadOptionPropMatcher.MultiMatch(0, item.BeginLoadOption, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
                        
                    }
                
                        }
                        
                    }
                
            }
        }

        /// <summary>
        /// Appends the four property clauses joined by "&amp;" inside "(TdsTPumpBeginLoad _: ( ...
        /// ))", in the same order Match checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpBeginLoad _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.Point` :");
			PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
						builder.Append("&");
						builder.Append("(");
			builder.Append("@`_.Number` :");
			NumberPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
						builder.Append("&");
						builder.Append("(");
			builder.Append("@`_.Threshold` :");
			ThresholdPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
						builder.Append("&");
						builder.Append("(");
			builder.Append("@`_.BeginLoadOption` :");
			BeginLoadOptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPumpCheckpoint, whose one property Frequency is matched as an atom.
        /// </summary>
        public class TdsTPumpCheckpointMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Atom matcher for the Frequency value.
    		/// </summary>
    		private IMatcher FrequencyPropMatcher;
		
		public TdsTPumpCheckpointMatcher(IMatcher FrequencyPropMatcher)
		{
		    this.FrequencyPropMatcher = FrequencyPropMatcher;
		}

        /// <summary>
        /// A type test plus one atom match. A failing Frequency result is returned as is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpCheckpoint)
            {
                IMatchResult subResult;

                TdsTPumpCheckpoint item = (TdsTPumpCheckpoint)compound;
                result = new MatchResult(true);
                subResult = FrequencyPropMatcher.MatchAtom(item.Frequency);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Yields every Frequency match that continues from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpCheckpoint)
            {
            TdsTPumpCheckpoint item = (TdsTPumpCheckpoint)compound;
               	foreach (var res_1 in FrequencyPropMatcher.MultiMatchAtom(item.Frequency, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
                        
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPumpCheckpoint _: ((@`_.Frequency` :&lt;freq&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpCheckpoint _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.Frequency` :");
			FrequencyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        /// <summary>
        /// Matcher for TdsTPumpDataEncryption, whose single property DataEncryption is a compound.
        /// </summary>
        public class TdsTPumpDataEncryptionMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Compound matcher for the DataEncryption node.
    		/// </summary>
    		private IMatcher DataEncryptionPropMatcher;
		
		public TdsTPumpDataEncryptionMatcher(IMatcher DataEncryptionPropMatcher)
		{
		    this.DataEncryptionPropMatcher = DataEncryptionPropMatcher;
		}

        /// <summary>
        /// Succeeds when the node has the right type and its DataEncryption compound matches.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is TdsTPumpDataEncryption)
            {
                IMatchResult subResult;

                TdsTPumpDataEncryption item = (TdsTPumpDataEncryption)compound;
                result = new MatchResult(true);
                subResult = DataEncryptionPropMatcher.MatchCompound(item.DataEncryption);
						
						if (!subResult.Success)
						{
						    // do not match
						    return subResult;
						}
						result = result.Combine(subResult);
						
			}
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }
        /// <summary>
        /// Yields each DataEncryption match, starting from currBs. A node of another type yields
        /// nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult itemResult = currBs;

            if (compound is TdsTPumpDataEncryption)
            {
            TdsTPumpDataEncryption item = (TdsTPumpDataEncryption)compound;
               	foreach (var res_1 in DataEncryptionPropMatcher.MultiMatchCompound(item.DataEncryption, itemResult, ctxt))
                        {
                            itemResult = res_1;
                            yield return itemResult;
                        }
                        
                
            }
        }

        /// <summary>
        /// Appends "(TdsTPumpDataEncryption _: ((@`_.DataEncryption` :&lt;enc&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("("); // start compound
            builder.Append("TdsTPumpDataEncryption _"); // compound type name and variable
            builder.Append(": ("); // start sequence of matchers

					builder.Append("(");
			builder.Append("@`_.DataEncryption` :");
			DataEncryptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

            builder.Append(")"); // end sequence of matchers
            builder.Append(")"); // end compound
        }
    }
    
        public partial class TdsTPumpDmlLabelMatcher : BaseTypeMatcher
    {
    		/// <summary>
    		/// Point is held as an option matcher, so whether it is Specified is part of the
    		/// pattern.
    		/// </summary>
    		private OptionMatcher PointPropMatcher;
		/// <summary>
		/// LabelName is held as a plain matcher, with no option wrapper.
		/// </summary>
		private IMatcher LabelNamePropMatcher;
		/// <summary>
		/// Action is held as an option matcher, like Point.
		/// </summary>
		private OptionMatcher ActionPropMatcher;
		
		/// <summary>
		/// Stores the three property matchers for a TdsTPumpDmlLabel pattern in the order Point,
		/// LabelName, Action.
		/// </summary>
		public TdsTPumpDmlLabelMatcher(
				OptionMatcher PointPropMatcher, 
				IMatcher LabelNamePropMatcher, 
				OptionMatcher ActionPropMatcher
			  )
		{ 
			this.PointPropMatcher = PointPropMatcher;
			this.LabelNamePropMatcher = LabelNamePropMatcher;
			this.ActionPropMatcher = ActionPropMatcher;
		}
		}
    }
}
