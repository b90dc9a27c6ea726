/*
 * Matchers that test T-SQL syntax-tree nodes, such as online index options, partition clauses and
 * unique column constraints, against one sub-matcher per node property. Each Match checks the
 * node's runtime type, then matches the properties in declaration order, stops at the first
 * failure and folds each success into an accumulated result. MultiMatchCompound nests one foreach
 * per property, so it lazily yields every combination of bindings and passes the current binding
 * into each deeper sub-matcher. Optional properties go through an OptionMatcher: a present value
 * needs a specified matcher, and an absent value needs an unspecified one. GenerateMatchinePattern
 * writes the same structure as pattern text.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Text;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;


namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		public partial class TSqlOnlineIndexOptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Returns a single result: Fail if the node is not a TSqlOnlineIndexOption, the first
			/// failing property's result if any property fails, and otherwise the combination of
			/// all four property results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlOnlineIndexOption)
				{
					TSqlOnlineIndexOption typeCompound = (TSqlOnlineIndexOption)compound;
					
					// Seeds the accumulator with a success so each passing property can be folded
					// in with Combine, whatever its position in the sequence.
					var myBs = new MatchResult(true);
					//Match property :OnOff use AtomMatcher
					var valueEvalResult = OnOffPropMatcher.MatchAtom(typeCompound.OnOff);
					//Fails dut to OnOff do not mach
					if (!valueEvalResult.Success)
					{
						// Returns the sub-matcher's own failing result rather than
						// MatchResult.Fail, so the caller sees the result OnOffPropMatcher
						// produced.
						return valueEvalResult;
					}

					// Combine returns a new value that must be reassigned to myBs, otherwise this
					// property's contribution would be lost from the final result.
					myBs = myBs.Combine(valueEvalResult);

					//Match property :Lpar use CompoundMatcher or fail and atom specified
					if (typeCompound.Lpar.HasValue && LparPropMatcher.Specified)
					{
						// The node has a Lpar value and the pattern expects one, so the paren
						// token is matched as an atom through the wrapped matcher.
						valueEvalResult = LparPropMatcher.Matcher.MatchAtom(typeCompound.Lpar.Value);
					}
					//Match property :Lpar use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						// A Lpar that is absent on both sides counts as a match, for example a
						// pattern without a left paren against a node without one.
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						// Presence disagrees, for example the node has a Lpar but the option
						// matcher is unspecified, so matching fails without calling any
						// sub-matcher.
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to OptionMatcher for :Lpar do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :WaitAtLowPriority use CompoundMatcher or fail and atom specified
					if (typeCompound.WaitAtLowPriority.HasValue && WaitAtLowPriorityPropMatcher.Specified)
					{
						// WaitAtLowPriority holds a node rather than a token, so it is matched
						// with MatchCompound, unlike the paren properties, which use MatchAtom.
						valueEvalResult = WaitAtLowPriorityPropMatcher.Matcher.MatchCompound(typeCompound.WaitAtLowPriority.Value);
					}
					//Match property :WaitAtLowPriority use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.WaitAtLowPriority.HasValue && !WaitAtLowPriorityPropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :WaitAtLowPriority do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :Rpar use CompoundMatcher or fail and atom specified
					if (typeCompound.Rpar.HasValue && RparPropMatcher.Specified)
					{
						valueEvalResult = RparPropMatcher.Matcher.MatchAtom(typeCompound.Rpar.Value);
					}
					//Match property :Rpar use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.Rpar.HasValue && !RparPropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to OptionMatcher for :Rpar do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					// Only reached when all four properties passed, so myBs is the combination of
					// every property result.
					return myBs;
				}
				// A node of another type never matches this matcher.
				return MatchResult.Fail;
			}

			/// <summary>
			/// Lazily yields every complete binding for the four properties, starting from currBs.
			/// If OnOff yields 2 bindings, Lpar 1, WaitAtLowPriority is absent on both sides and
			/// Rpar yields 1, the sequence has 2 results. A node of another type yields an empty
			/// sequence rather than a failure.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// myBs is reassigned at each nesting level. Each loop resets it from its own
				// enumerator before going deeper, so sibling iterations do not leak bindings into
				// each other.
				IMatchResult myBs = currBs;
				if (compound is TSqlOnlineIndexOption)
				{
					TSqlOnlineIndexOption typeCompound = (TSqlOnlineIndexOption)compound;
					
					// The outermost loop drives backtracking: every alternative OnOff binding is
					// extended by all later properties before the next alternative is tried.
					foreach(var valueEvalResult in OnOffPropMatcher.MultiMatchAtom(typeCompound.OnOff, myBs, ctxt))
					{
						myBs = valueEvalResult;
						
						// This presence check depends only on the node and the matcher, not on
						// myBs. It therefore takes the same branch on every OnOff iteration.
						if(typeCompound.Lpar.HasValue && LparPropMatcher.Specified)
						{
							foreach(var valueEval in LparPropMatcher.Matcher.MultiMatchAtom(typeCompound.Lpar.Value, myBs, ctxt))
							{
								myBs = valueEval;
								
								if(typeCompound.WaitAtLowPriority.HasValue && WaitAtLowPriorityPropMatcher.Specified)
								{
									foreach(var valueEval0 in WaitAtLowPriorityPropMatcher.Matcher.MultiMatchCompound(typeCompound.WaitAtLowPriority.Value, myBs, ctxt))
									{
										myBs = valueEval0;
										
										if(typeCompound.Rpar.HasValue && RparPropMatcher.Specified)
										{
											foreach(var valueEval1 in RparPropMatcher.Matcher.MultiMatchAtom(typeCompound.Rpar.Value, myBs, ctxt))
											{
												myBs = valueEval1;
												
												yield return myBs;
											}
										}
										else if(!typeCompound.Rpar.HasValue && !RparPropMatcher.Specified)
										{
											yield return myBs;
										}
										else
										{
											// Ends the whole sequence, not just this branch.
											// Results are only yielded after the Rpar check, so
											// nothing has been produced yet and the sequence is
											// empty.
											yield break;
										}
									}
								}
								else if(!typeCompound.WaitAtLowPriority.HasValue && !WaitAtLowPriorityPropMatcher.Specified)
								{
									// The single-element sequence wraps the unchanged binding so
									// the absent-on-both-sides case can reuse the same nested loop
									// shape as the present case.
									foreach(var valueEval0 in MatchResult.SingleElementSequence(myBs))
									{
										myBs = valueEval0;
										
										if(typeCompound.Rpar.HasValue && RparPropMatcher.Specified)
										{
											foreach(var valueEval1 in RparPropMatcher.Matcher.MultiMatchAtom(typeCompound.Rpar.Value, myBs, ctxt))
											{
												myBs = valueEval1;
												
												yield return myBs;
											}
										}
										else if(!typeCompound.Rpar.HasValue && !RparPropMatcher.Specified)
										{
											yield return myBs;
										}
										else
										{
											yield break;
										}
									}
								}
								else
								{
									// A WaitAtLowPriority presence mismatch ends enumeration
									// before any result is yielded, so this path behaves like a
									// failed match.
									yield break;
								}
							}
						}
						else if(!typeCompound.Lpar.HasValue && !LparPropMatcher.Specified)
						{
							// Lpar is absent on both sides, so the binding passes through
							// unchanged and matching continues with WaitAtLowPriority.
							foreach(var valueEval in MatchResult.SingleElementSequence(myBs))
							{
								myBs = valueEval;
								
								if(typeCompound.WaitAtLowPriority.HasValue && WaitAtLowPriorityPropMatcher.Specified)
								{
									foreach(var valueEval0 in WaitAtLowPriorityPropMatcher.Matcher.MultiMatchCompound(typeCompound.WaitAtLowPriority.Value, myBs, ctxt))
									{
										myBs = valueEval0;
										
										if(typeCompound.Rpar.HasValue && RparPropMatcher.Specified)
										{
											foreach(var valueEval1 in RparPropMatcher.Matcher.MultiMatchAtom(typeCompound.Rpar.Value, myBs, ctxt))
											{
												myBs = valueEval1;
												
												yield return myBs;
											}
										}
										else if(!typeCompound.Rpar.HasValue && !RparPropMatcher.Specified)
										{
											yield return myBs;
										}
										else
										{
											yield break;
										}
									}
								}
								else if(!typeCompound.WaitAtLowPriority.HasValue && !WaitAtLowPriorityPropMatcher.Specified)
								{
									foreach(var valueEval0 in MatchResult.SingleElementSequence(myBs))
									{
										myBs = valueEval0;
										
										if(typeCompound.Rpar.HasValue && RparPropMatcher.Specified)
										{
											foreach(var valueEval1 in RparPropMatcher.Matcher.MultiMatchAtom(typeCompound.Rpar.Value, myBs, ctxt))
											{
												myBs = valueEval1;
												
												yield return myBs;
											}
										}
										else if(!typeCompound.Rpar.HasValue && !RparPropMatcher.Specified)
										{
											yield return myBs;
										}
										else
										{
											yield break;
										}
									}
								}
								else
								{
									yield break;
								}
							}
						}
						else
						{
							// A Lpar presence mismatch makes the whole multi-match produce
							// nothing.
							yield break;
						}
					}
				}
			}
			/// <summary>
			/// Appends text of the form "(TSqlOnlineIndexOption _: ((@`_.OnOff` :X)&amp;(@`_.Lpar`
			/// :Y)&amp;(@`_.WaitAtLowPriority` :Z)&amp;(@`_.Rpar` :W)))", where each letter is the
			/// text the property's sub-matcher writes.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				// The underscore names the matched node, and each property clause refers to a
				// property through it, as in _.OnOff.
				builder.Append("TSqlOnlineIndexOption _");
				builder.Append(": (");
				builder.Append("(");
				// Property :OnOff use AtomMatcher
				builder.Append("@`_.OnOff` :");
				OnOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The ampersand joins property clauses, mirroring the rule in Match that every
				// property must match.
				builder.Append("&");
				builder.Append("(");
				// Property :Lpar use OptionMatcher
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// Property :WaitAtLowPriority use OptionMatcher
				builder.Append("@`_.WaitAtLowPriority` :");
				WaitAtLowPriorityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// Property :Rpar use OptionMatcher
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These closing parens balance the three opened before the first property clause,
				// one for the clause group, one after the colon and one for the outer node.
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		/// <summary>
		/// Matches a TSqlOnPartitions node by running a sequence matcher over its PartitionsValue
		/// items.
		/// </summary>
		public class TSqlOnPartitionsMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher applied to the node's list of TSqlPartitionsItem values.
			/// </summary>
			ISeqMatcher<TSqlPartitionsItem> PartitionsValuePropMatcher;
			
		
		
			/// <summary>
			/// Stores the sequence matcher that Match, MultiMatchCompound and
			/// GenerateMatchinePattern all use.
			/// </summary>
			public TSqlOnPartitionsMatcher(ISeqMatcher<TSqlPartitionsItem> PartitionsValuePropMatcher): base()
			{
				this.PartitionsValuePropMatcher = PartitionsValuePropMatcher;
			}
			
			/// <summary>
			/// The result is the sequence match combined into a fresh success, or the sequence
			/// matcher's own failing result, or Fail for a node of another type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlOnPartitions)
				{
					TSqlOnPartitions typeCompound = (TSqlOnPartitions)compound;
					
					var myBs = new MatchResult(true);
					//Match property :PartitionsValue use SeqMatcher
					var valueEvalResult = PartitionsValuePropMatcher.Match(0, typeCompound.PartitionsValue);
					//Fails dut to Seq do not mach
					if (!valueEvalResult.Success)
					{
						// Returns the sequence matcher's failing result unchanged.
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					return myBs;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each binding the sequence matcher produces over the partition items, starting
			/// at position 0. The sequence is empty if the node has another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult myBs = currBs;
				if (compound is TSqlOnPartitions)
				{
					TSqlOnPartitions typeCompound = (TSqlOnPartitions)compound;
					
					// The 0 passed here is the starting position, the same one Match uses, so both
					// methods scan the list from its first item.
					foreach(var valueEval in PartitionsValuePropMatcher.MultiMatch(0, typeCompound.PartitionsValue, myBs, ctxt))
					{
						myBs = valueEval;
						
						yield return myBs;
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlOnPartitions _: ((@`_.PartitionsValue` :S)))", where S is the text the
			/// sequence matcher writes.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlOnPartitions _");
				builder.Append(": (");
				builder.Append("(");
				// Property :PartitionsValue use SeqMatcher
				builder.Append("@`_.PartitionsValue` :");
				PartitionsValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		/// <summary>
		/// Matches a TSqlOnPartitionSchema node by its two required properties: the partition
		/// schema name and then the partition column name.
		/// </summary>
		public class TSqlOnPartitionSchemaMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Required matcher for PartitionSchemaName; it has no OptionMatcher wrapper, so no
			/// presence check applies.
			/// </summary>
			IMatcher PartitionSchemaNamePropMatcher;
			
			
			/// <summary>
			/// Required matcher for PartitionColumnName, consulted only after PartitionSchemaName
			/// has matched.
			/// </summary>
			IMatcher PartitionColumnNamePropMatcher;
			
		
		
			public TSqlOnPartitionSchemaMatcher(IMatcher PartitionSchemaNamePropMatcher, IMatcher PartitionColumnNamePropMatcher): base()
			{
				this.PartitionSchemaNamePropMatcher = PartitionSchemaNamePropMatcher;
				
				this.PartitionColumnNamePropMatcher = PartitionColumnNamePropMatcher;
			}
			
			/// <summary>
			/// Matches the schema name first. If it fails, the column name matcher is never called
			/// and the schema name's failing result is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlOnPartitionSchema)
				{
					TSqlOnPartitionSchema typeCompound = (TSqlOnPartitionSchema)compound;
					
					var myBs = new MatchResult(true);
					//Match property :PartitionSchemaName use CompoundMatcher
					var valueEvalResult = PartitionSchemaNamePropMatcher.MatchCompound(typeCompound.PartitionSchemaName);
					//Fails dut to Matcher for :PartitionSchemaName do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :PartitionColumnName use CompoundMatcher
					valueEvalResult = PartitionColumnNamePropMatcher.MatchCompound(typeCompound.PartitionColumnName);
					//Fails dut to Matcher for :PartitionColumnName do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					// Both names passed, so the result combines the two property results.
					myBs = myBs.Combine(valueEvalResult);

					return myBs;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields the cross product of bindings. For each schema-name binding, every
			/// column-name binding matched under it is yielded; for example, 2 and 3 alternatives
			/// give 6 results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult myBs = currBs;
				if (compound is TSqlOnPartitionSchema)
				{
					TSqlOnPartitionSchema typeCompound = (TSqlOnPartitionSchema)compound;
					
					foreach(var valueEval in PartitionSchemaNamePropMatcher.MultiMatchCompound(typeCompound.PartitionSchemaName, myBs, ctxt))
					{
						myBs = valueEval;
						
						// Receives the binding from the schema-name match, so the column-name
						// matcher can be constrained by anything bound there.
						foreach(var valueEval0 in PartitionColumnNamePropMatcher.MultiMatchCompound(typeCompound.PartitionColumnName, myBs, ctxt))
						{
							myBs = valueEval0;
							
							yield return myBs;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlOnPartitionSchema _: ((@`_.PartitionSchemaName`
			/// :A)&amp;(@`_.PartitionColumnName` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlOnPartitionSchema _");
				builder.Append(": (");
				builder.Append("(");
				// Property :PartitionSchemaName use CompoundMatcher
				builder.Append("@`_.PartitionSchemaName` :");
				PartitionSchemaNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// Property :PartitionColumnName use CompoundMatcher
				builder.Append("@`_.PartitionColumnName` :");
				PartitionColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		/// <summary>
		/// Matches a TSqlPartitionsItem node: one required expression, then an optional To token
		/// and an optional second expression.
		/// </summary>
		public class TSqlPartitionsItemMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Required matcher for the first partition expression.
			/// </summary>
			IMatcher PartitionExprPropMatcher;
			
			
			/// <summary>
			/// Option matcher for the To token. Its Specified flag must agree with whether the node
			/// has a To value.
			/// </summary>
			OptionMatcher ToPropMatcher;
			
			
			/// <summary>
			/// Option matcher for the second expression, checked the same way as ToPropMatcher.
			/// </summary>
			OptionMatcher PartitionExpr2PropMatcher;
			
		
		
			public TSqlPartitionsItemMatcher(IMatcher PartitionExprPropMatcher, OptionMatcher ToPropMatcher, OptionMatcher PartitionExpr2PropMatcher): base()
			{
				this.PartitionExprPropMatcher = PartitionExprPropMatcher;
				
				this.ToPropMatcher = ToPropMatcher;
				
				this.PartitionExpr2PropMatcher = PartitionExpr2PropMatcher;
			}
			
			/// <summary>
			/// Matches PartitionExpr, then To, then PartitionExpr2, and stops at the first failure.
			/// For example, a node with only PartitionExpr matches a pattern whose two option
			/// matchers are both unspecified.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlPartitionsItem)
				{
					TSqlPartitionsItem typeCompound = (TSqlPartitionsItem)compound;
					
					var myBs = new MatchResult(true);
					//Match property :PartitionExpr use CompoundMatcher
					var valueEvalResult = PartitionExprPropMatcher.MatchCompound(typeCompound.PartitionExpr);
					//Fails dut to Matcher for :PartitionExpr do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :To use CompoundMatcher or fail and atom specified
					if (typeCompound.To.HasValue && ToPropMatcher.Specified)
					{
						// To is a token, so it is matched with MatchAtom, while the two
						// expressions use MatchCompound.
						valueEvalResult = ToPropMatcher.Matcher.MatchAtom(typeCompound.To.Value);
					}
					//Match property :To use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.To.HasValue && !ToPropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						// A node with To against an unspecified To matcher, or the reverse, fails
						// here before PartitionExpr2 is examined.
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to OptionMatcher for :To do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :PartitionExpr2 use CompoundMatcher or fail and atom specified
					if (typeCompound.PartitionExpr2.HasValue && PartitionExpr2PropMatcher.Specified)
					{
						// The second expression is checked only when the node has one and the
						// pattern expects one.
						valueEvalResult = PartitionExpr2PropMatcher.Matcher.MatchCompound(typeCompound.PartitionExpr2.Value);
					}
					//Match property :PartitionExpr2 use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.PartitionExpr2.HasValue && !PartitionExpr2PropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :PartitionExpr2 do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					// All three properties passed, so the returned result is the combination of
					// the three property results.
					myBs = myBs.Combine(valueEvalResult);

					return myBs;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Nests loops for PartitionExpr, To and PartitionExpr2 and yields each full binding. A
			/// presence mismatch on To or PartitionExpr2 leaves the sequence empty, because yields
			/// only happen in the innermost branch.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult myBs = currBs;
				if (compound is TSqlPartitionsItem)
				{
					TSqlPartitionsItem typeCompound = (TSqlPartitionsItem)compound;
					
					foreach(var valueEval in PartitionExprPropMatcher.MultiMatchCompound(typeCompound.PartitionExpr, myBs, ctxt))
					{
						myBs = valueEval;
						
						// The same presence rule as in Match decides whether To contributes
						// bindings, passes the binding through, or stops enumeration.
						if(typeCompound.To.HasValue && ToPropMatcher.Specified)
						{
							foreach(var valueEval0 in ToPropMatcher.Matcher.MultiMatchAtom(typeCompound.To.Value, myBs, ctxt))
							{
								myBs = valueEval0;
								
								if(typeCompound.PartitionExpr2.HasValue && PartitionExpr2PropMatcher.Specified)
								{
									foreach(var valueEval1 in PartitionExpr2PropMatcher.Matcher.MultiMatchCompound(typeCompound.PartitionExpr2.Value, myBs, ctxt))
									{
										myBs = valueEval1;
										
										yield return myBs;
									}
								}
								else if(!typeCompound.PartitionExpr2.HasValue && !PartitionExpr2PropMatcher.Specified)
								{
									yield return myBs;
								}
								else
								{
									// Stops the whole sequence on a PartitionExpr2 presence
									// mismatch. The condition does not change between iterations,
									// so later bindings could not succeed either.
									yield break;
								}
							}
						}
						else if(!typeCompound.To.HasValue && !ToPropMatcher.Specified)
						{
							// To is absent on both sides, so the current binding passes through
							// unchanged to the PartitionExpr2 stage.
							foreach(var valueEval0 in MatchResult.SingleElementSequence(myBs))
							{
								myBs = valueEval0;
								
								if(typeCompound.PartitionExpr2.HasValue && PartitionExpr2PropMatcher.Specified)
								{
									foreach(var valueEval1 in PartitionExpr2PropMatcher.Matcher.MultiMatchCompound(typeCompound.PartitionExpr2.Value, myBs, ctxt))
									{
										myBs = valueEval1;
										
										yield return myBs;
									}
								}
								else if(!typeCompound.PartitionExpr2.HasValue && !PartitionExpr2PropMatcher.Specified)
								{
									yield return myBs;
								}
								else
								{
									yield break;
								}
							}
						}
						else
						{
							yield break;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlPartitionsItem _: ((@`_.PartitionExpr` :A)&amp;(@`_.To`
			/// :B)&amp;(@`_.PartitionExpr2` :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlPartitionsItem _");
				builder.Append(": (");
				builder.Append("(");
				// Property :PartitionExpr use CompoundMatcher
				builder.Append("@`_.PartitionExpr` :");
				PartitionExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// Property :To use OptionMatcher
				builder.Append("@`_.To` :");
				ToPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// Property :PartitionExpr2 use OptionMatcher
				builder.Append("@`_.PartitionExpr2` :");
				PartitionExpr2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		/// <summary>
		/// Matches a TSqlPersistedColumnOption node by its single optional NotNullClause property.
		/// </summary>
		public class TSqlPersistedColumnOptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Option matcher whose Specified flag must agree with whether the node has a
			/// NotNullClause.
			/// </summary>
			OptionMatcher NotNullClausePropMatcher;
			
		
		
			public TSqlPersistedColumnOptionMatcher(OptionMatcher NotNullClausePropMatcher): base()
			{
				this.NotNullClausePropMatcher = NotNullClausePropMatcher;
			}
			
			/// <summary>
			/// With one property, the result is a success combined with the NotNullClause outcome,
			/// or that outcome's failure. A node with no clause against an unspecified matcher
			/// succeeds without calling any sub-matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlPersistedColumnOption)
				{
					TSqlPersistedColumnOption typeCompound = (TSqlPersistedColumnOption)compound;
					
					var myBs = new MatchResult(true);
					// Declared without a value because each of the three branches below assigns
					// it.
					IMatchResult valueEvalResult;
					//Match property :NotNullClause use CompoundMatcher or fail and atom specified
					if (typeCompound.NotNullClause.HasValue && NotNullClausePropMatcher.Specified)
					{
						valueEvalResult = NotNullClausePropMatcher.Matcher.MatchCompound(typeCompound.NotNullClause.Value);
					}
					//Match property :NotNullClause use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.NotNullClause.HasValue && !NotNullClausePropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :NotNullClause do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					return myBs;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields the clause matcher's bindings, or the unchanged currBs once when the clause
			/// is absent on both sides, or nothing on a presence mismatch or a node of another
			/// type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult myBs = currBs;
				if (compound is TSqlPersistedColumnOption)
				{
					TSqlPersistedColumnOption typeCompound = (TSqlPersistedColumnOption)compound;
					
					if(typeCompound.NotNullClause.HasValue && NotNullClausePropMatcher.Specified)
					{
						foreach(var valueEval in NotNullClausePropMatcher.Matcher.MultiMatchCompound(typeCompound.NotNullClause.Value, myBs, ctxt))
						{
							myBs = valueEval;
							
							yield return myBs;
						}
					}
					else if(!typeCompound.NotNullClause.HasValue && !NotNullClausePropMatcher.Specified)
					{
						// The single-element sequence yields currBs exactly once, so an absent
						// clause still produces one result.
						foreach(var valueEval in MatchResult.SingleElementSequence(myBs))
						{
							myBs = valueEval;
							
							yield return myBs;
						}
					}
					else
					{
						// With a presence mismatch, nothing has been yielded, so the result is an
						// empty sequence.
						yield break;
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlPersistedColumnOption _: ((@`_.NotNullClause` :A)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlPersistedColumnOption _");
				builder.Append(": (");
				builder.Append("(");
				// Property :NotNullClause use OptionMatcher
				builder.Append("@`_.NotNullClause` :");
				NotNullClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		public partial class TSqlUniqueColumnConstraintMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Option matcher for the constraint's optional name definition, which is checked
			/// first.
			/// </summary>
			OptionMatcher NameDefinitionPropMatcher;
			
			
			/// <summary>
			/// The only required property matcher of this constraint; the node's Unique value is
			/// always matched.
			/// </summary>
			IMatcher UniquePropMatcher;
			
			
			/// <summary>
			/// Option matcher for the optional Keyword property.
			/// </summary>
			OptionMatcher KeywordPropMatcher;
			
			
			/// <summary>
			/// Option matcher for the optional WithNode property.
			/// </summary>
			OptionMatcher WithNodePropMatcher;
			
			
			/// <summary>
			/// Option matcher for the optional Value property.
			/// </summary>
			OptionMatcher ValuePropMatcher;
			
			
			/// <summary>
			/// Option matcher for the optional ColumnNameList property, checked last.
			/// </summary>
			OptionMatcher ColumnNameListPropMatcher;
			
		
		
			/// <summary>
			/// Stores the six property matchers. Match then uses them in the order NameDefinition,
			/// Unique, Keyword, WithNode, Value, ColumnNameList.
			/// </summary>
			public TSqlUniqueColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher UniquePropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher WithNodePropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher ColumnNameListPropMatcher): base()
			{
				this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
				
				this.UniquePropMatcher = UniquePropMatcher;
				
				this.KeywordPropMatcher = KeywordPropMatcher;
				
				this.WithNodePropMatcher = WithNodePropMatcher;
				
				this.ValuePropMatcher = ValuePropMatcher;
				
				this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
			}
			
			/// <summary>
			/// Checks the six properties in order and returns at the first failure, so later
			/// matchers are never called. A presence mismatch on NameDefinition, for example, fails
			/// before Unique is examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlUniqueColumnConstraint)
				{
					TSqlUniqueColumnConstraint typeCompound = (TSqlUniqueColumnConstraint)compound;
					
					// Seeds the accumulator that each of the six passing properties is combined
					// into.
					var myBs = new MatchResult(true);
					IMatchResult valueEvalResult;
					//Match property :NameDefinition use CompoundMatcher or fail and atom specified
					if (typeCompound.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified)
					{
						valueEvalResult = NameDefinitionPropMatcher.Matcher.MatchCompound(typeCompound.NameDefinition.Value);
					}
					//Match property :NameDefinition use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :NameDefinition do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :Unique use CompoundMatcher
					valueEvalResult = UniquePropMatcher.MatchCompound(typeCompound.Unique);
					//Fails dut to Matcher for :Unique do not mach
					if (!valueEvalResult.Success)
					{
						// Unique has no presence check, so its sub-matcher's result alone decides
						// this step, and a failing result is returned as is.
						return valueEvalResult;
					}

					// Keeps the accumulated result current before the optional properties that
					// follow.
					myBs = myBs.Combine(valueEvalResult);

					//Match property :Keyword use CompoundMatcher or fail and atom specified
					if (typeCompound.Keyword.HasValue && KeywordPropMatcher.Specified)
					{
						valueEvalResult = KeywordPropMatcher.Matcher.MatchCompound(typeCompound.Keyword.Value);
					}
					//Match property :Keyword use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.Keyword.HasValue && !KeywordPropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :Keyword do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :WithNode use CompoundMatcher or fail and atom specified
					if (typeCompound.WithNode.HasValue && WithNodePropMatcher.Specified)
					{
						// WithNode goes through the same three-way presence rule as the other
						// optional properties: match, pass on absence on both sides, or fail.
						valueEvalResult = WithNodePropMatcher.Matcher.MatchCompound(typeCompound.WithNode.Value);
					}
					//Match property :WithNode use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.WithNode.HasValue && !WithNodePropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :WithNode do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :Value use CompoundMatcher or fail and atom specified
					if (typeCompound.Value.HasValue && ValuePropMatcher.Specified)
					{
						valueEvalResult = ValuePropMatcher.Matcher.MatchCompound(typeCompound.Value.Value);
					}
					//Match property :Value use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.Value.HasValue && !ValuePropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :Value do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					//Match property :ColumnNameList use CompoundMatcher or fail and atom specified
					if (typeCompound.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
					{
						// ColumnNameList is matched as a compound like the other optional
						// properties of this constraint; none of them use MatchAtom.
						valueEvalResult = ColumnNameListPropMatcher.Matcher.MatchCompound(typeCompound.ColumnNameList.Value);
					}
					//Match property :ColumnNameList use CompoundMatcher or fail and atom not specified
					else if (!typeCompound.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
					{
						valueEvalResult = new MatchResult(true);
					}
					else
					{
						valueEvalResult = MatchResult.Fail;
					}
					//Fails dut to Matcher for :ColumnNameList do not mach
					if (!valueEvalResult.Success)
					{
						return valueEvalResult;
					}

					myBs = myBs.Combine(valueEvalResult);

					// Reached only when all six properties passed, so myBs combines six successful
					// results.
					return myBs;
				}
				// A node that is not a TSqlUniqueColumnConstraint fails without consulting any
				// property matcher.
				return MatchResult.Fail;
			}
		}
	}
}
