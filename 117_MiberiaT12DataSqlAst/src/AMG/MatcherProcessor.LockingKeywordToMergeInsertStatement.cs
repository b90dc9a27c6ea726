/*
 * Pattern matchers for syntax-tree node types, one nested class per type. Each checks a compound's
 * runtime type, then matches the node's properties in a fixed order against sub-matchers passed to
 * its constructor. Match gives one result and stops at the first failing property.
 * MultiMatchCompound is a lazy generator that passes a running result bs through nested loops and
 * yields one result per combination of sub-matcher alternatives. Optional properties use an
 * OptionMatcher and choice properties compare a Kind, while GenerateMatchinePattern writes the
 * same pattern as text.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdLockingKeywordMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Emits a pattern that constrains only the node type and binds it to _ with no
			/// property sub-patterns, giving exactly "(TdLockingKeyword _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdLockingKeyword _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdLoggingErrors nodes through two optional properties, All and WithNode.
		/// </summary>
		public class TdLoggingErrorsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Option form: Specified says whether the pattern expects a value, and Matcher is
			/// consulted only when both the node and the pattern have one.
			/// </summary>
			OptionMatcher AllPropMatcher;
			OptionMatcher WithNodePropMatcher;

			/// <summary>
			/// Sub-matchers are stored as given, and the methods below dereference them without
			/// null checks, so each must be non-null.
			/// </summary>
			public TdLoggingErrorsMatcher(OptionMatcher AllPropMatcher, OptionMatcher WithNodePropMatcher)
			{
				this.AllPropMatcher = AllPropMatcher;
				this.WithNodePropMatcher = WithNodePropMatcher;
			}

		    /// <summary>
		    /// Returns Fail for any other node type. Otherwise it checks All, then WithNode, and
		    /// returns the first failing result unchanged, so later properties are not examined.
		    /// Successful results are folded into _r through Combine, starting from a plain
		    /// success.
		    /// </summary>
		    public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound) 
		    {
		    	if (!(compound is TdLoggingErrors))
		    	{
		    		return MatchResult.Fail;
		    	}
		    	var node = (TdLoggingErrors)compound;
		    	IMatchResult _r = new MatchResult(true);
		    	// -----
				// Match node 'All'
				IMatchResult _a0;
				// Three-way option rule. If the value is present and the pattern is specified, the
				// sub-matcher decides. If both are absent, the match succeeds trivially. A
				// mismatch, such as All set while the pattern leaves it unspecified, fails
				// outright.
				if (node.All.HasValue && AllPropMatcher.Specified)
				{
					// All is matched as an atom, while WithNode below is matched as a compound.
					_a0 = AllPropMatcher.Matcher.MatchAtom(node.All.Value);
				}
				else if (!node.All.HasValue && !AllPropMatcher.Specified)
				{
					_a0 = new MatchResult(true);
				}
				else
				{
					_a0 = MatchResult.Fail;
				}
	
				if (!_a0.Success)
				{
					return _a0;
				}
				else
				{
					_r = _r.Combine(_a0);
				}
	
				// -----
				// Match node 'WithNode'
				IMatchResult _a1;
				if (node.WithNode.HasValue && WithNodePropMatcher.Specified)
				{
					_a1 = WithNodePropMatcher.Matcher.MatchCompound(node.WithNode.Value);
				}
				else if (!node.WithNode.HasValue && !WithNodePropMatcher.Specified)
				{
					_a1 = new MatchResult(true);
				}
				else
				{
					_a1 = MatchResult.Fail;
				}
	
				if (!_a1.Success)
				{
					return _a1;
				}
				else
				{
					_r = _r.Combine(_a1);
				}
	
	
				return _r;
		    }

		    /// <summary>
		    /// Each property's sub-matcher receives the result reached so far and may yield several
		    /// continuations. The nested loops yield one result per combination, so 2 All results
		    /// each followed by 3 WithNode results give 6 yields. A wrong node type yields nothing.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
		        IMatchContext ctxt)
		    {
		    	IMatchResult bs = currBs;
		    	if (!(compound is TdLoggingErrors))
		    	{
		    		yield break;
		    	}

		    	var node = (TdLoggingErrors)compound;

		    	// -----
				// Match node 'All'
				IEnumerable<IMatchResult> _a0;
				if (node.All.HasValue && AllPropMatcher.Specified)
				{
					_a0 = AllPropMatcher.Matcher.MultiMatchAtom(node.All.Value, bs, ctxt);
				}
				else if (!node.All.HasValue && !AllPropMatcher.Specified)
				{
					// When both sides are absent, the incoming result passes through unchanged as
					// a one-element sequence, so the nested loop still runs once.
					_a0 = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					// The option check does not depend on bs, so a mismatch ends the whole
					// enumeration with no results.
					yield break;
				}
		    	foreach (var q_a0 in _a0)
		    	{
		    		// bs is overwritten before the inner call, so WithNode is matched against the
		    		// result produced by All rather than the caller's original.
		    		bs = q_a0;
					// -----
					// Match node 'WithNode'
					IEnumerable<IMatchResult> _a1;
					if (node.WithNode.HasValue && WithNodePropMatcher.Specified)
					{
						_a1 = WithNodePropMatcher.Matcher.MultiMatchCompound(node.WithNode.Value, bs, ctxt);
					}
					else if (!node.WithNode.HasValue && !WithNodePropMatcher.Specified)
					{
						_a1 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// This fires on the first outer iteration if at all, because the condition
						// is fixed for the node; nothing has been yielded yet, so the sequence is
						// empty.
						yield break;
					}
					foreach (var q_a1 in _a1)
					{
						bs = q_a1;
					
						yield return bs;
					}
		    	}
		    }

			/// <summary>
			/// Output shape is "(TdLoggingErrors _: ((@`_.All` :X)&amp;(@`_.WithNode` :Y)))", where
			/// X and Y are written by the two option matchers; the &amp; joins property constraints
			/// in the order Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdLoggingErrors _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.All` :");
							AllPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.WithNode` :");
							WithNodePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdLoggingWith nodes by which alternative their Limit property holds.
		/// </summary>
		public class TdLoggingWithMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Choice form whose Kind selects which alternative of Limit the pattern expects.
			/// </summary>
			ChoiceMatcher LimitPropMatcher;

			public TdLoggingWithMatcher(ChoiceMatcher LimitPropMatcher)
			{
				this.LimitPropMatcher = LimitPropMatcher;
			}

		    public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound) 
		    {
		    	if (!(compound is TdLoggingWith))
		    	{
		    		return MatchResult.Fail;
		    	}
		    	var node = (TdLoggingWith)compound;
		    	IMatchResult _r = new MatchResult(true);
		    	// -----
				// Match node 'Limit'
				IMatchResult _a0;
				// Kind must be equal on both sides, and only kinds 1 and 2 are handled. With both
				// at 2, Value2 goes to the sub-matcher. With both at 3, or with the node at 1 and
				// the pattern at 2, the result is Fail.
				if (node.Limit.Kind == LimitPropMatcher.Kind)
				{
					if (node.Limit.Kind == 1)
					{
						_a0 = LimitPropMatcher.Matcher.MatchCompound(node.Limit.Value1);
					}
					else if (node.Limit.Kind == 2)
					{
						_a0 = LimitPropMatcher.Matcher.MatchCompound(node.Limit.Value2);
					}
					else
					{
						_a0 = MatchResult.Fail;
					}
				}
				else
				{
					_a0 = MatchResult.Fail;
				}
	
				if (!_a0.Success)
				{
					return _a0;
				}
				else
				{
					_r = _r.Combine(_a0);
				}
	
	
				return _r;
		    }

		    public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
		        IMatchContext ctxt)
		    {
		    	IMatchResult bs = currBs;
		    	if (!(compound is TdLoggingWith))
		    	{
		    		yield break;
		    	}

		    	var node = (TdLoggingWith)compound;

		    	// -----
				// Match node 'Limit'
				IEnumerable<IMatchResult> _a0;
				// Same Kind rule as Match; any other outcome ends the sequence before anything is
				// yielded.
				if (node.Limit.Kind == LimitPropMatcher.Kind)
				{
					if (node.Limit.Kind == 1)
					{
						_a0 = LimitPropMatcher.Matcher.MultiMatchCompound(node.Limit.Value1, bs, ctxt);
					}
					else if (node.Limit.Kind == 2)
					{
						_a0 = LimitPropMatcher.Matcher.MultiMatchCompound(node.Limit.Value2, bs, ctxt);
					}
					else
					{
						yield break;
					}
				}
				else
				{
					yield break;
				}
		    	foreach (var q_a0 in _a0)
		    	{
		    		// Each continuation from the chosen alternative is passed straight through,
		    		// since Limit is the only property.
		    		bs = q_a0;
		    		yield return bs;
		    	}
		    }

			/// <summary>
			/// Single-property form "(TdLoggingWith _: ((@`_.Limit` :P)))", with P written by the
			/// choice matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdLoggingWith _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Limit` :");
							LimitPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdMacroArgument nodes through five properties: two required, two optional, and
		/// one list.
		/// </summary>
		public class TdMacroArgumentMatcher : BaseTypeMatcher
		{
			IMatcher ColumnNamePropMatcher;
			OptionMatcher LparPropMatcher;
			IMatcher ColumnTypePropMatcher;
			/// <summary>
			/// The attribute list is matched as a whole by a sequence matcher, not one element at a
			/// time.
			/// </summary>
			ISeqMatcher<TdMacroArgumentAttributes> ArgumentAttributesPropMatcher;
			OptionMatcher RparPropMatcher;

			/// <summary>
			/// Parameter order follows the property order ColumnName, Lpar, ColumnType,
			/// ArgumentAttributes, Rpar, which is also the order of matching and of pattern output.
			/// </summary>
			public TdMacroArgumentMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher LparPropMatcher, IMatcher ColumnTypePropMatcher, ISeqMatcher<TdMacroArgumentAttributes> ArgumentAttributesPropMatcher, OptionMatcher RparPropMatcher)
			{
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
				this.LparPropMatcher = LparPropMatcher;
				this.ColumnTypePropMatcher = ColumnTypePropMatcher;
				this.ArgumentAttributesPropMatcher = ArgumentAttributesPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
			}

		    public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound) 
		    {
		    	if (!(compound is TdMacroArgument))
		    	{
		    		return MatchResult.Fail;
		    	}
		    	var node = (TdMacroArgument)compound;
		    	IMatchResult _r = new MatchResult(true);
		    	// -----
				// Match node 'ColumnName'
				IMatchResult _a0;
				// Required properties skip the presence check and go straight to the sub-matcher.
				_a0 = ColumnNamePropMatcher.MatchCompound(node.ColumnName);
				if (!_a0.Success)
				{
					return _a0;
				}
				else
				{
					_r = _r.Combine(_a0);
				}
	
				// -----
				// Match node 'Lpar'
				IMatchResult _a1;
				if (node.Lpar.HasValue && LparPropMatcher.Specified)
				{
					_a1 = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
				}
				else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
				{
					_a1 = new MatchResult(true);
				}
				else
				{
					_a1 = MatchResult.Fail;
				}
	
				if (!_a1.Success)
				{
					return _a1;
				}
				else
				{
					_r = _r.Combine(_a1);
				}
	
				// -----
				// Match node 'ColumnType'
				IMatchResult _a2;
				_a2 = ColumnTypePropMatcher.MatchCompound(node.ColumnType);
				if (!_a2.Success)
				{
					return _a2;
				}
				else
				{
					_r = _r.Combine(_a2);
				}
	
				// -----
				// Match node 'ArgumentAttributes'
				IMatchResult _a3;
				// The sequence matcher is called with 0 and the node's full attribute list, and
				// its result is combined like any single property.
				_a3 = ArgumentAttributesPropMatcher.Match(0, node.ArgumentAttributes);
				if (!_a3.Success)
				{
					return _a3;
				}
				else
				{
					_r = _r.Combine(_a3);
				}
	
				// -----
				// Match node 'Rpar'
				IMatchResult _a4;
				// Rpar follows the same present/absent rule as Lpar, so a pattern that specifies
				// only one of the two fails on a node carrying both.
				if (node.Rpar.HasValue && RparPropMatcher.Specified)
				{
					_a4 = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
				}
				else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
				{
					_a4 = new MatchResult(true);
				}
				else
				{
					_a4 = MatchResult.Fail;
				}
	
				if (!_a4.Success)
				{
					return _a4;
				}
				else
				{
					_r = _r.Combine(_a4);
				}
	
	
				return _r;
		    }

		    /// <summary>
		    /// Five nested levels, one per property in order. The number of yields is the product
		    /// of the alternatives at each level: ColumnName 2, Lpar 1, ColumnType 3, attributes 1
		    /// and Rpar 1 give 6 results.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
		        IMatchContext ctxt)
		    {
		    	IMatchResult bs = currBs;
		    	if (!(compound is TdMacroArgument))
		    	{
		    		yield break;
		    	}

		    	var node = (TdMacroArgument)compound;

		    	// -----
				// Match node 'ColumnName'
				foreach (var q_a0 in ColumnNamePropMatcher.MultiMatchCompound(node.ColumnName, bs, ctxt))
				{
					// bs now holds this ColumnName continuation, and every deeper level starts
					// from it.
					bs = q_a0;
					// -----
					// Match node 'Lpar'
					IEnumerable<IMatchResult> _a1;
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
					{
						_a1 = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, bs, ctxt);
					}
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						_a1 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// This fires on the first ColumnName continuation if at all, ending the
						// whole generator, including any ColumnName alternatives not yet tried.
						yield break;
					}
					foreach (var q_a1 in _a1)
					{
						bs = q_a1;
			    		// -----
						// Match node 'ColumnType'
						foreach (var q_a2 in ColumnTypePropMatcher.MultiMatchCompound(node.ColumnType, bs, ctxt))
						{
							// ColumnType is tried afresh for each Lpar continuation.
							bs = q_a2;
				    		// -----
							// Match node 'ArgumentAttributes'
							foreach (var q_a3 in ArgumentAttributesPropMatcher.MultiMatch(0, node.ArgumentAttributes, bs, ctxt))
							{
								// The sequence matcher may offer several ways to match the same
								// list, and each one continues into Rpar.
								bs = q_a3;
					    		// -----
								// Match node 'Rpar'
								IEnumerable<IMatchResult> _a4;
								if (node.Rpar.HasValue && RparPropMatcher.Specified)
								{
									_a4 = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, bs, ctxt);
								}
								else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
								{
									_a4 = MatchResult.SingleElementSequence(bs);
								}
								else
								{
									// Yields happen only inside the Rpar loop, so no earlier level
									// has yielded yet; a mismatch here leaves the sequence empty.
									yield break;
								}
								foreach (var q_a4 in _a4)
								{
									bs = q_a4;
								
									yield return bs;
								}
							}
						}
					}
		    	}
		    }

			/// <summary>
			/// Writes five &amp;-joined constraints, each as "(@`_.Name` :subpattern)", inside
			/// "(TdMacroArgument _: (...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdMacroArgument _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.ColumnName` :");
							ColumnNamePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.Lpar` :");
							LparPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.ColumnType` :");
							ColumnTypePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.ArgumentAttributes` :");
							ArgumentAttributesPropMatcher.GenerateMatchinePattern(builder);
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
		/// Matches TdMacroArgumentAttributes nodes through an optional Comma and a required
		/// Attribute.
		/// </summary>
		public class TdMacroArgumentAttributesMatcher : BaseTypeMatcher
		{
			OptionMatcher CommaPropMatcher;
			IMatcher AttributePropMatcher;

			public TdMacroArgumentAttributesMatcher(OptionMatcher CommaPropMatcher, IMatcher AttributePropMatcher)
			{
				this.CommaPropMatcher = CommaPropMatcher;
				this.AttributePropMatcher = AttributePropMatcher;
			}

		    public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound) 
		    {
		    	if (!(compound is TdMacroArgumentAttributes))
		    	{
		    		return MatchResult.Fail;
		    	}
		    	var node = (TdMacroArgumentAttributes)compound;
		    	IMatchResult _r = new MatchResult(true);
		    	// -----
				// Match node 'Comma'
				IMatchResult _a0;
				// Comma uses the option rule, so an unspecified Comma in the pattern matches only
				// attributes whose Comma is absent.
				if (node.Comma.HasValue && CommaPropMatcher.Specified)
				{
					_a0 = CommaPropMatcher.Matcher.MatchAtom(node.Comma.Value);
				}
				else if (!node.Comma.HasValue && !CommaPropMatcher.Specified)
				{
					_a0 = new MatchResult(true);
				}
				else
				{
					_a0 = MatchResult.Fail;
				}
	
				if (!_a0.Success)
				{
					return _a0;
				}
				else
				{
					_r = _r.Combine(_a0);
				}
	
				// -----
				// Match node 'Attribute'
				IMatchResult _a1;
				// Attribute is required and is matched as a compound after Comma has passed.
				_a1 = AttributePropMatcher.MatchCompound(node.Attribute);
				if (!_a1.Success)
				{
					return _a1;
				}
				else
				{
					_r = _r.Combine(_a1);
				}
	
	
				return _r;
		    }

		    public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
		        IMatchContext ctxt)
		    {
		    	IMatchResult bs = currBs;
		    	if (!(compound is TdMacroArgumentAttributes))
		    	{
		    		yield break;
		    	}

		    	var node = (TdMacroArgumentAttributes)compound;

		    	// -----
				// Match node 'Comma'
				IEnumerable<IMatchResult> _a0;
				if (node.Comma.HasValue && CommaPropMatcher.Specified)
				{
					_a0 = CommaPropMatcher.Matcher.MultiMatchAtom(node.Comma.Value, bs, ctxt);
				}
				else if (!node.Comma.HasValue && !CommaPropMatcher.Specified)
				{
					_a0 = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}
		    	foreach (var q_a0 in _a0)
		    	{
		    		bs = q_a0;
					// -----
					// Match node 'Attribute'
					foreach (var q_a1 in AttributePropMatcher.MultiMatchCompound(node.Attribute, bs, ctxt))
					{
						// Attribute alternatives are tried for each Comma continuation, with bs
						// already advanced past Comma.
						bs = q_a1;
					
						yield return bs;
					}
		    	}
		    }

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdMacroArgumentAttributes _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Comma` :");
							CommaPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.Attribute` :");
							AttributePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdMacroColumns nodes by their column list alone.
		/// </summary>
		public class TdMacroColumnsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sole property; the whole column list is handled by this sequence matcher.
			/// </summary>
			ISeqMatcher<TdMacroArgument> ColumnSequencePropMatcher;

			public TdMacroColumnsMatcher(ISeqMatcher<TdMacroArgument> ColumnSequencePropMatcher)
			{
				this.ColumnSequencePropMatcher = ColumnSequencePropMatcher;
			}

		    public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound) 
		    {
		    	if (!(compound is TdMacroColumns))
		    	{
		    		return MatchResult.Fail;
		    	}
		    	var node = (TdMacroColumns)compound;
		    	IMatchResult _r = new MatchResult(true);
		    	// -----
				// Match node 'ColumnSequence'
				IMatchResult _a0;
				// The outcome is entirely the sequence matcher's, called with 0 as in the other
				// sequence calls; combining it with the initial success adds no further check.
				_a0 = ColumnSequencePropMatcher.Match(0, node.ColumnSequence);
				if (!_a0.Success)
				{
					return _a0;
				}
				else
				{
					_r = _r.Combine(_a0);
				}
	
	
				return _r;
		    }

		    public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
		        IMatchContext ctxt)
		    {
		    	IMatchResult bs = currBs;
		    	if (!(compound is TdMacroColumns))
		    	{
		    		yield break;
		    	}

		    	var node = (TdMacroColumns)compound;

		    	// -----
				// Match node 'ColumnSequence'
				foreach (var q_a0 in ColumnSequencePropMatcher.MultiMatch(0, node.ColumnSequence, bs, ctxt))
				{
					// Every continuation of the sequence match is forwarded as is.
					bs = q_a0;
				
					yield return bs;
		    	}
		    }

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdMacroColumns _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.ColumnSequence` :");
							ColumnSequencePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdMeetsExpression nodes through Left, an optional Not, and Right.
		/// </summary>
		public class TdMeetsExpressionMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			/// <summary>
			/// Not is optional, but unlike the atom-valued options above, its value is matched as a
			/// compound.
			/// </summary>
			OptionMatcher NotPropMatcher;
			IMatcher RightPropMatcher;

			public TdMeetsExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.NotPropMatcher = NotPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

		    public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound) 
		    {
		    	if (!(compound is TdMeetsExpression))
		    	{
		    		return MatchResult.Fail;
		    	}
		    	var node = (TdMeetsExpression)compound;
		    	IMatchResult _r = new MatchResult(true);
		    	// -----
				// Match node 'Left'
				IMatchResult _a0;
				_a0 = LeftPropMatcher.MatchCompound(node.Left);
				if (!_a0.Success)
				{
					return _a0;
				}
				else
				{
					_r = _r.Combine(_a0);
				}
	
				// -----
				// Match node 'Not'
				IMatchResult _a1;
				// If both sides are present, the sub-matcher decides, and if both are absent, the
				// match succeeds. A mismatch fails, so a pattern with no Not rejects a node that
				// has one, and the reverse.
				if (node.Not.HasValue && NotPropMatcher.Specified)
				{
					_a1 = NotPropMatcher.Matcher.MatchCompound(node.Not.Value);
				}
				else if (!node.Not.HasValue && !NotPropMatcher.Specified)
				{
					_a1 = new MatchResult(true);
				}
				else
				{
					_a1 = MatchResult.Fail;
				}
	
				if (!_a1.Success)
				{
					return _a1;
				}
				else
				{
					_r = _r.Combine(_a1);
				}
	
				// -----
				// Match node 'Right'
				IMatchResult _a2;
				_a2 = RightPropMatcher.MatchCompound(node.Right);
				if (!_a2.Success)
				{
					return _a2;
				}
				else
				{
					_r = _r.Combine(_a2);
				}
	
	
				return _r;
		    }

		    public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
		        IMatchContext ctxt)
		    {
		    	IMatchResult bs = currBs;
		    	if (!(compound is TdMeetsExpression))
		    	{
		    		yield break;
		    	}

		    	var node = (TdMeetsExpression)compound;

		    	// -----
				// Match node 'Left'
				foreach (var q_a0 in LeftPropMatcher.MultiMatchCompound(node.Left, bs, ctxt))
				{
					// Left continuations drive the outer loop, and Not and Right are matched
					// afresh against each.
					bs = q_a0;
					// -----
					// Match node 'Not'
					IEnumerable<IMatchResult> _a1;
					if (node.Not.HasValue && NotPropMatcher.Specified)
					{
						_a1 = NotPropMatcher.Matcher.MultiMatchCompound(node.Not.Value, bs, ctxt);
					}
					else if (!node.Not.HasValue && !NotPropMatcher.Specified)
					{
						_a1 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// A Not mismatch does not depend on bs, so it ends the sequence on the
						// first Left result with nothing yielded.
						yield break;
					}
					foreach (var q_a1 in _a1)
					{
						bs = q_a1;
			    		// -----
						// Match node 'Right'
						foreach (var q_a2 in RightPropMatcher.MultiMatchCompound(node.Right, bs, ctxt))
						{
							bs = q_a2;
						
							yield return bs;
						}
					}
		    	}
		    }

			/// <summary>
			/// Shape "(TdMeetsExpression _: ((@`_.Left` :L)&amp;(@`_.Not` :N)&amp;(@`_.Right`
			/// :R)))", in match order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdMeetsExpression _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Left` :");
							LeftPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.Not` :");
							NotPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.Right` :");
							RightPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TdMergeInsertStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Columns is held as an OptionMatcher, the optional-property form used elsewhere here,
			/// while Keyword and Body are plain matchers.
			/// </summary>
			IMatcher KeywordPropMatcher;
			OptionMatcher ColumnsPropMatcher;
			IMatcher BodyPropMatcher;

			/// <summary>
			/// Stores the three sub-matchers as given, in the property order Keyword, Columns,
			/// Body.
			/// </summary>
			public TdMergeInsertStatementMatcher(IMatcher KeywordPropMatcher, OptionMatcher ColumnsPropMatcher, IMatcher BodyPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ColumnsPropMatcher = ColumnsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
		}
	}
}
