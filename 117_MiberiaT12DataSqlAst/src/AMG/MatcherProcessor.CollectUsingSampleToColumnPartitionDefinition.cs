/*
 * Pattern matchers for several syntax-tree node types: TdCollectUsingSampleOption,
 * TdCollectUsingThresholdOption, the TdDaysKeyword, TdPercentKeyword and TdColumnKeyword nodes,
 * TdColumnDefinitionDefault, TdColumnPartition and TdColumnPartitionDefinition. Each matcher first
 * tests the node's runtime type and then checks the node's properties in a fixed order, handing
 * each one to the sub-matcher held for that property. Match returns one combined result and stops
 * at the first property that fails. MultiMatchCompound lists every way the properties can match,
 * passing the match state produced by one property on to the next. GenerateMatchinePattern writes
 * the same pattern as text, with the properties in the same order.
 */
using System.CodeDom;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor 
	{
		public partial class  TdCollectUsingSampleOptionMatcher : BaseTypeMatcher 
		{
			/// <summary>
			/// Checks System, No, Number, Percent and ForCurrent in that order, one nested loop per
			/// property. Each loop takes every alternative state from the level above and feeds it
			/// to the next property's sub-matcher. If System gives 2 results, No gives 3 for each
			/// of them and the others give 1, six results come out. Results are produced lazily, so
			/// no property is matched until the caller enumerates.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bt = currBs;
				// Any other node type reaches the end of the iterator without yielding, which
				// means no match.
				if (compound is Miberia.T12Data.Sql.Ast.TdCollectUsingSampleOption)
				{
					TdCollectUsingSampleOption c = (TdCollectUsingSampleOption)compound;
					IEnumerable<IMatchResult> by;
					// Optional property rule: if both the value and the sub-matcher's Specified
					// flag are present, the sub-matcher runs. If both are absent, the current
					// state passes through unchanged as a single alternative. If only one is
					// present, the node cannot match.
					if(c.System.HasValue && SystemPropMatcher.Specified)
					{
						by = SystemPropMatcher.Matcher.MultiMatchAtom(c.System.Value,bt,ctxt);
					}
					else if(!c.System.HasValue && !SystemPropMatcher.Specified)
					{
						by = MatchResult.SingleElementSequence(bt);
					}
					else
					{
						// The test above depends only on the node and the matchers, never on bt.
						// It therefore gives the same outcome on every pass and stops the iterator
						// before this level has yielded anything.
						yield break;
					}
					foreach(IMatchResult kw in by)
					{
						IEnumerable<IMatchResult> cm;
						// bt is reassigned so that each later property starts from the state
						// carried by this alternative, not from the caller's original state.
						bt = kw;
						if(c.No.HasValue && NoPropMatcher.Specified)
						{
							cm = NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value,bt,ctxt);
						}
						else if(!c.No.HasValue && !NoPropMatcher.Specified)
						{
							cm = MatchResult.SingleElementSequence(bt);
						}
						else
						{
							yield break;
						}
						foreach(IMatchResult @is in cm)
						{
							IEnumerable<IMatchResult> cs;
							bt = @is;
							// Number is matched as an atom, in the same way as System, No and
							// Percent.
							if(c.Number.HasValue && NumberPropMatcher.Specified)
							{
								cs = NumberPropMatcher.Matcher.MultiMatchAtom(c.Number.Value,bt,ctxt);
							}
							else if(!c.Number.HasValue && !NumberPropMatcher.Specified)
							{
								cs = MatchResult.SingleElementSequence(bt);
							}
							else
							{
								yield break;
							}
							foreach(IMatchResult @in in cs)
							{
								IEnumerable<IMatchResult> cv;
								bt = @in;
								if(c.Percent.HasValue && PercentPropMatcher.Specified)
								{
									cv = PercentPropMatcher.Matcher.MultiMatchAtom(c.Percent.Value,bt,ctxt);
								}
								else if(!c.Percent.HasValue && !PercentPropMatcher.Specified)
								{
									cv = MatchResult.SingleElementSequence(bt);
								}
								else
								{
									yield break;
								}
								foreach(IMatchResult @if in cv)
								{
									IEnumerable<IMatchResult> @do;
									bt = @if;
									if(c.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)
									{
										// ForCurrent holds a compound node, so it goes through
										// MultiMatchCompound instead of MultiMatchAtom.
										@do = ForCurrentPropMatcher.Matcher.MultiMatchCompound(c.ForCurrent.Value,bt,ctxt);
									}
									else if(!c.ForCurrent.HasValue && !ForCurrentPropMatcher.Specified)
									{
										@do = MatchResult.SingleElementSequence(bt);
									}
									else
									{
										yield break;
									}
									foreach(IMatchResult id in @do)
									{
										bt = id;
										// One result is yielded for each complete combination of
										// property alternatives. Each result is the state left by
										// the last property, ForCurrent.
										yield return bt;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces text of the form "(TdCollectUsingSampleOption _: ((@`_.System`
			/// :…)&amp;(@`_.No` :…)&amp;…&amp;(@`_.ForCurrent` :…)))". Every property is written
			/// whatever its Specified flag, and each sub-matcher writes its own part inside the
			/// parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdCollectUsingSampleOption" + " " + "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.System` :");
				SystemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.No` :");
				NoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Number` :");
				NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Percent` :");
				PercentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForCurrent` :");
				ForCurrentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Follows the same scheme as the sample-option matcher. The fourth property here is
		/// DaysOrPercent, which is a compound node and not an atom.
		/// </summary>
		public class  TdCollectUsingThresholdOptionMatcher : BaseTypeMatcher 
		{
			/// <summary>
			/// For each OptionMatcher, Specified states whether the node's property must be
			/// present, and Matcher is called only when it is.
			/// </summary>
			OptionMatcher SystemPropMatcher;
			OptionMatcher NoPropMatcher;
			OptionMatcher NumberPropMatcher;
			OptionMatcher DaysOrPercentPropMatcher;
			OptionMatcher ForCurrentPropMatcher;
			public TdCollectUsingThresholdOptionMatcher(OptionMatcher SystemPropMatcher,OptionMatcher NoPropMatcher,OptionMatcher NumberPropMatcher,OptionMatcher DaysOrPercentPropMatcher,OptionMatcher ForCurrentPropMatcher) 
			{
				this.SystemPropMatcher = SystemPropMatcher;
				this.NoPropMatcher = NoPropMatcher;
				this.NumberPropMatcher = NumberPropMatcher;
				this.DaysOrPercentPropMatcher = DaysOrPercentPropMatcher;
				this.ForCurrentPropMatcher = ForCurrentPropMatcher;
			}
			/// <summary>
			/// Builds a single result by combining one result per property. The first failing
			/// property's own result is returned, not the partly combined one, and the properties
			/// after it are never checked.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult c;
				if(compound is TdCollectUsingThresholdOption)
				{
					IMatchResult q;
					TdCollectUsingThresholdOption p = (TdCollectUsingThresholdOption)compound;
					// The result starts as a success so that each Combine has a base to build on.
					// A node whose optional properties are all absent, matched against matchers
					// with nothing Specified, therefore succeeds.
					c = new MatchResult(true);
					// A mismatch between the property's presence and the Specified flag gives
					// MatchResult.Fail for this property.
					if(p.System.HasValue && SystemPropMatcher.Specified)
					{
						q = SystemPropMatcher.Matcher.MatchAtom(p.System.Value);
					}
					else if(!p.System.HasValue && !SystemPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					// Combine is reached only after a success check, so c holds nothing but
					// successful parts.
					c = c.Combine(q);
					if(p.No.HasValue && NoPropMatcher.Specified)
					{
						q = NoPropMatcher.Matcher.MatchAtom(p.No.Value);
					}
					else if(!p.No.HasValue && !NoPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					c = c.Combine(q);
					if(p.Number.HasValue && NumberPropMatcher.Specified)
					{
						q = NumberPropMatcher.Matcher.MatchAtom(p.Number.Value);
					}
					else if(!p.Number.HasValue && !NumberPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					c = c.Combine(q);
					if(p.DaysOrPercent.HasValue && DaysOrPercentPropMatcher.Specified)
					{
						// DaysOrPercent and ForCurrent are compound nodes, so they use
						// MatchCompound. The three properties before them use MatchAtom.
						q = DaysOrPercentPropMatcher.Matcher.MatchCompound(p.DaysOrPercent.Value);
					}
					else if(!p.DaysOrPercent.HasValue && !DaysOrPercentPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					c = c.Combine(q);
					if(p.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)
					{
						q = ForCurrentPropMatcher.Matcher.MatchCompound(p.ForCurrent.Value);
					}
					else if(!p.ForCurrent.HasValue && !ForCurrentPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					c = c.Combine(q);
				}
				else
				{
					// The node has the wrong type, so the match fails without looking at any
					// property.
					c = MatchResult.Fail;
				}
				return c;
			}
			/// <summary>
			/// Works like the sample-option enumeration, with DaysOrPercent in the fourth position.
			/// The order is System, No, Number, DaysOrPercent, ForCurrent, and the number of
			/// results is the product of the alternatives at each level.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bt = currBs;
				if (compound is TdCollectUsingThresholdOption)
				{
					TdCollectUsingThresholdOption c = (TdCollectUsingThresholdOption)compound;
					IEnumerable<IMatchResult> by;
					if(c.System.HasValue && SystemPropMatcher.Specified)
					{
						by = SystemPropMatcher.Matcher.MultiMatchAtom(c.System.Value,bt,ctxt);
					}
					else if(!c.System.HasValue && !SystemPropMatcher.Specified)
					{
						by = MatchResult.SingleElementSequence(bt);
					}
					else
					{
						yield break;
					}
					foreach(IMatchResult ccg in by)
					{
						IEnumerable<IMatchResult> cm;
						bt = ccg;
						if(c.No.HasValue && NoPropMatcher.Specified)
						{
							cm = NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value,bt,ctxt);
						}
						else if(!c.No.HasValue && !NoPropMatcher.Specified)
						{
							cm = MatchResult.SingleElementSequence(bt);
						}
						else
						{
							yield break;
						}
						foreach(IMatchResult @is in cm)
						{
							IEnumerable<IMatchResult> cs;
							bt = @is;
							if(c.Number.HasValue && NumberPropMatcher.Specified)
							{
								cs = NumberPropMatcher.Matcher.MultiMatchAtom(c.Number.Value,bt,ctxt);
							}
							else if(!c.Number.HasValue && !NumberPropMatcher.Specified)
							{
								cs = MatchResult.SingleElementSequence(bt);
							}
							else
							{
								yield break;
							}
							foreach(IMatchResult @in in cs)
							{
								IEnumerable<IMatchResult> cv;
								// cw is declared outside the inner loop but is assigned again on
								// every DaysOrPercent alternative before it is used.
								IEnumerable<IMatchResult> cw;
								bt = @in;
								if(c.DaysOrPercent.HasValue && DaysOrPercentPropMatcher.Specified)
								{
									cv = DaysOrPercentPropMatcher.Matcher.MultiMatchCompound(c.DaysOrPercent.Value,bt,ctxt);
								}
								else if(!c.DaysOrPercent.HasValue && !DaysOrPercentPropMatcher.Specified)
								{
									cv = MatchResult.SingleElementSequence(bt);
								}
								else
								{
									// The condition does not depend on bt, so leaving here ends
									// the whole enumeration with nothing yielded.
									yield break;
								}
								foreach(IMatchResult @io in cv)
								{
									bt = @io;
									if(c.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)
									{
										cw = ForCurrentPropMatcher.Matcher.MultiMatchCompound(c.ForCurrent.Value,bt,ctxt);
									}
									else if(!c.ForCurrent.HasValue && !ForCurrentPropMatcher.Specified)
									{
										cw = MatchResult.SingleElementSequence(bt);
									}
									else
									{
										yield break;
									}
									foreach(IMatchResult ip in cw)
									{
										bt = ip;
										// The state left after ForCurrent is the result for this
										// combination of alternatives.
										yield return bt;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the threshold-option pattern in the same shape as the sample option, with
			/// DaysOrPercent in place of Percent.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdCollectUsingThresholdOption" + " " + "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.System` :");
				SystemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.No` :");
				NoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Number` :");
				NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DaysOrPercent` :");
				DaysOrPercentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForCurrent` :");
				ForCurrentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node that has no properties, so the type test alone decides the result.
		/// </summary>
		public class  TdDaysKeywordMatcher : BaseTypeMatcher 
		{
			public TdDaysKeywordMatcher() 
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult d;
				if(compound is TdDaysKeyword)
				{
					var caa = (TdDaysKeyword)compound;
					d = new MatchResult(true);
				}
				else
				{
					d = MatchResult.Fail;
				}
				return d;
			}
			/// <summary>
			/// For the right type, yields the incoming state exactly once and unchanged, so this
			/// node adds no bindings. For any other type it yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bt = currBs;
				if (compound is TdDaysKeyword)
				{
					var caa = (TdDaysKeyword)compound;
					yield return bt;
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// The whole pattern is "(TdDaysKeyword _)", with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdDaysKeyword" + " " + "_");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches only on type, in the same way as the days keyword.
		/// </summary>
		public class  TdPercentKeywordMatcher : BaseTypeMatcher 
		{
			public TdPercentKeywordMatcher() 
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult d;
				if(compound is TdPercentKeyword)
				{
					var caa = (TdPercentKeyword)compound;
					d = new MatchResult(true);
				}
				else
				{
					d = MatchResult.Fail;
				}
				return d;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bt = currBs;
				if (compound is TdPercentKeyword)
				{
					var caa = (TdPercentKeyword)compound;
					yield return bt;
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// The whole pattern is "(TdPercentKeyword _)".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdPercentKeyword" + " " + "_");
				builder.Append(")");
			}
		}
		/// <summary>
		/// DefaultClause is a required property. It uses a plain IMatcher, not an OptionMatcher, so
		/// there is no check of presence against Specified.
		/// </summary>
		public class  TdColumnDefinitionDefaultMatcher : BaseTypeMatcher 
		{
			IMatcher DefaultClausePropMatcher;
			public TdColumnDefinitionDefaultMatcher(IMatcher DefaultClausePropMatcher) 
			{
				this.DefaultClausePropMatcher = DefaultClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult d;
				if(compound is TdColumnDefinitionDefault)
				{
					IMatchResult q;
					TdColumnDefinitionDefault p = (TdColumnDefinitionDefault)compound;
					d = new MatchResult(true);
					// The sub-matcher's result decides the match. A failure is returned as it is,
					// and a success is combined onto the initial success.
					q = DefaultClausePropMatcher.MatchCompound(p.DefaultClause);
					if(!q.Success)
					{
						return q;
					}
					d = d.Combine(q);
				}
				else
				{
					d = MatchResult.Fail;
				}
				return d;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bt = currBs;
				if (compound is TdColumnDefinitionDefault)
				{
					TdColumnDefinitionDefault c = (TdColumnDefinitionDefault)compound;
					// Each result from the DefaultClause sub-matcher is passed on as a result of
					// this node. If that sub-matcher yields nothing, this node yields nothing.
					foreach(IMatchResult @as in DefaultClausePropMatcher.MultiMatchCompound(c.DefaultClause,bt,ctxt))
					{
						bt = @as;
						yield return bt;
					}
				}
			}
			/// <summary>
			/// Writes "(TdColumnDefinitionDefault _: ((@`_.DefaultClause` :…)))", where the
			/// DefaultClause matcher fills in the inner part.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdColumnDefinitionDefault" + " " + "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DefaultClause` :");
				DefaultClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches only on type and carries no properties.
		/// </summary>
		public class  TdColumnKeywordMatcher : BaseTypeMatcher 
		{
			public TdColumnKeywordMatcher() 
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult d;
				if(compound is TdColumnKeyword)
				{
					var caa = (TdColumnKeyword)compound;
					d = new MatchResult(true);
				}
				else
				{
					d = MatchResult.Fail;
				}
				return d;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bt = currBs;
				if (compound is TdColumnKeyword)
				{
					var caa = (TdColumnKeyword)compound;
					yield return bt;
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// The whole pattern is "(TdColumnKeyword _)".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdColumnKeyword" + " " + "_");
				builder.Append(")");
			}
		}
		/// <summary>
		/// AllBut is optional and follows the presence-against-Specified rule.
		/// TColumnPartitionDefinitions is a sequence handled by a sequence matcher.
		/// </summary>
		public class  TdColumnPartitionMatcher : BaseTypeMatcher 
		{
			OptionMatcher AllButPropMatcher;
			ISeqMatcher<Miberia.T12Data.Sql.Ast.TdColumnPartitionDefinition> TColumnPartitionDefinitionsPropMatcher;
			public TdColumnPartitionMatcher(OptionMatcher AllButPropMatcher,ISeqMatcher<Miberia.T12Data.Sql.Ast.TdColumnPartitionDefinition> TColumnPartitionDefinitionsPropMatcher) 
			{
				this.AllButPropMatcher = AllButPropMatcher;
				this.TColumnPartitionDefinitionsPropMatcher = TColumnPartitionDefinitionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult d;
				if(compound is TdColumnPartition)
				{
					IMatchResult q;
					TdColumnPartition p = (TdColumnPartition)compound;
					d = new MatchResult(true);
					if(p.AllBut.HasValue && AllButPropMatcher.Specified)
					{
						q = AllButPropMatcher.Matcher.MatchCompound(p.AllBut.Value);
					}
					else if(!p.AllBut.HasValue && !AllButPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					d = d.Combine(q);
					// The definitions list is matched starting at position 0. How many elements
					// have to match is decided by the sequence matcher.
					q = TColumnPartitionDefinitionsPropMatcher.Match(0,p.TColumnPartitionDefinitions);
					if(!q.Success)
					{
						return q;
					}
					d = d.Combine(q);
				}
				else
				{
					d = MatchResult.Fail;
				}
				return d;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bt = currBs;
				if (compound is TdColumnPartition)
				{
					TdColumnPartition c = (TdColumnPartition)compound;
					IEnumerable<IMatchResult> @as;
					if(c.AllBut.HasValue && AllButPropMatcher.Specified)
					{
						@as = AllButPropMatcher.Matcher.MultiMatchCompound(c.AllBut.Value,bt,ctxt);
					}
					else if(!c.AllBut.HasValue && !AllButPropMatcher.Specified)
					{
						@as = MatchResult.SingleElementSequence(bt);
					}
					else
					{
						yield break;
					}
					foreach(IMatchResult by in @as)
					{
						bt = by;
						// For each AllBut alternative, every sequence match that starts at
						// position 0 is enumerated from that alternative's state. The total number
						// of results is the sum over the AllBut alternatives.
						foreach(IMatchResult cch in TColumnPartitionDefinitionsPropMatcher.MultiMatch(0,c.TColumnPartitionDefinitions,bt,ctxt))
						{
							bt = cch;
							yield return bt;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TdColumnPartition _: ((@`_.AllBut`
			/// :…)&amp;(@`_.TColumnPartitionDefinitions` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdColumnPartition" + " " + "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AllBut` :");
				AllButPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TColumnPartitionDefinitions` :");
				TColumnPartitionDefinitionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class  TdColumnPartitionDefinitionMatcher : BaseTypeMatcher 
		{
			/// <summary>
			/// ColumnOrRow and AutoCompress are optional, while MultipleColumns is required and has
			/// a plain IMatcher.
			/// </summary>
			OptionMatcher ColumnOrRowPropMatcher;
			IMatcher MultipleColumnsPropMatcher;
			OptionMatcher AutoCompressPropMatcher;
			public TdColumnPartitionDefinitionMatcher(OptionMatcher ColumnOrRowPropMatcher,IMatcher MultipleColumnsPropMatcher,OptionMatcher AutoCompressPropMatcher) 
			{
				this.ColumnOrRowPropMatcher = ColumnOrRowPropMatcher;
				this.MultipleColumnsPropMatcher = MultipleColumnsPropMatcher;
				this.AutoCompressPropMatcher = AutoCompressPropMatcher;
			}
			/// <summary>
			/// Checks ColumnOrRow, then MultipleColumns, then AutoCompress, and returns the first
			/// failure it meets.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult d;
				if(compound is TdColumnPartitionDefinition)
				{
					IMatchResult q;
					TdColumnPartitionDefinition p = (TdColumnPartitionDefinition)compound;
					d = new MatchResult(true);
					if(p.ColumnOrRow.HasValue && ColumnOrRowPropMatcher.Specified)
					{
						q = ColumnOrRowPropMatcher.Matcher.MatchCompound(p.ColumnOrRow.Value);
					}
					else if(!p.ColumnOrRow.HasValue && !ColumnOrRowPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					d = d.Combine(q);
					// MultipleColumns is always matched, with no presence test, because it is not
					// an optional property.
					q = MultipleColumnsPropMatcher.MatchCompound(p.MultipleColumns);
					if(!q.Success)
					{
						return q;
					}
					d = d.Combine(q);
					if(p.AutoCompress.HasValue && AutoCompressPropMatcher.Specified)
					{
						q = AutoCompressPropMatcher.Matcher.MatchCompound(p.AutoCompress.Value);
					}
					else if(!p.AutoCompress.HasValue && !AutoCompressPropMatcher.Specified)
					{
						q = new MatchResult(true);
					}
					else
					{
						q = MatchResult.Fail;
					}
					if(!q.Success)
					{
						return q;
					}
					d = d.Combine(q);
				}
				else
				{
					d = MatchResult.Fail;
				}
				return d;
			}
		}
	}
}
