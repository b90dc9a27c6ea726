/*
 * Builds and runs structural matchers for three node kinds: empty statements, statements with an
 * optional terminating semicolon, and units holding a sequence of batches. The MatcherProcessor
 * constructor fills a dispatch table, indexed by node-kind constants, with Prepare methods. Each
 * Prepare method casts a sample node, prepares matchers for its properties, and asks the
 * replaceable Factory to wrap them in a nested matcher class. Each matcher checks a node in three
 * ways: Match returns one combined result, MultiMatchCompound lazily yields every binding state
 * reached by threading the incoming state through its property matchers in order, and
 * GenerateMatchinePattern writes the pattern as text.
 */
#pragma warning disable 108
#pragma warning disable 0164
#pragma warning disable 0219
#pragma warning disable 162
#pragma warning disable 114
#pragma warning disable 1591
#pragma warning disable 0472
namespace Miberia.Sybase.Script.Ast.AMG
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Zenletia.Common.AST;
	using Zenletia.Common;
	using Zenletia.Common.Text;
	using Zenletia.Common.Tools.Matching;
	using M2Miberia = Miberia.Sybase.Script.Ast;
	using System.Diagnostics.CodeAnalysis;
	
	/// <summary>
	/// Each Create method is virtual, so a subclass can return its own matcher types while the
	/// Prepare methods stay unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ASTMatcherFactory
	{
		
		/// <summary>Generated Matcher -Direct one to support the grammar needs</summary>
		public virtual IMatcher CreateSysEmptyStatMatcher(OptionMatcher SemicolonPropMatcher)
		{
			return new MatcherProcessor.SysEmptyStatMatcher(SemicolonPropMatcher);
		}
		
		/// <summary>Generated Matcher -Direct one to support the grammar needs</summary>
		public virtual IMatcher CreateSysStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
		{
			return new MatcherProcessor.SysStatWithTerminationMatcher(StatPropMatcher, SemicolonPropMatcher);
		}
		
		/// <summary>Generated Matcher -Direct one to support the grammar needs</summary>
		public virtual IMatcher CreateSysUnitMatcher(ISeqMatcher<Miberia.Transact.Script.Ast.TSqlsBatch> BatchesPropMatcher)
		{
			return new MatcherProcessor.SysUnitMatcher(BatchesPropMatcher);
		}
	}
	
	[ExcludeFromCodeCoverage]
	public abstract class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Public and assignable, so a derived factory can be plugged in before any Prepare method
		/// runs; every Prepare method creates its matcher through this field.
		/// </summary>
		public ASTMatcherFactory Factory = new ASTMatcherFactory();
		
		public MatcherProcessor() : base()
		{
			// The table has room for ten node-kind constants, but only the three slots assigned
			// below are filled; the rest stay null in this class.
			functions = new Func<ICompound, IPrepareContext, IMatcher>[10];
			functions[SysConstants.EmptyStat] = PrepareEmptyStatMatcher;
			functions[SysConstants.StatWithTermination] = PrepareStatWithTerminationMatcher;
			functions[SysConstants.Unit] = PrepareUnitMatcher;
		}
		
		/// <summary>Generated Matching function for 'SysEmptyStat' compound</summary>
		public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var type = (M2Miberia.SysEmptyStat)xP;
			// When the sample node has no semicolon, null is passed instead of an atom matcher, so
			// no matcher is built for the missing value.
			return Factory.CreateSysEmptyStatMatcher(PrepareOptionTypeMatcher(false, type.Semicolon.HasValue ? PrepareAtomValueMatcher((Atom)type.Semicolon.Value, ctxt) : null));
		}
		
		/// <summary>Generated Matching function for 'SysStatWithTermination' compound</summary>
		public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var type = (M2Miberia.SysStatWithTermination)xP;
			// Stat is prepared as a full compound pattern, while Semicolon goes through the same
			// option handling as in an empty statement.
			return Factory.CreateSysStatWithTerminationMatcher(PrepareTypeMatcher((ICompound)type.Stat, ctxt), PrepareOptionTypeMatcher(false, type.Semicolon.HasValue ? PrepareAtomValueMatcher((Atom)type.Semicolon.Value, ctxt) : null));
		}
		
		/// <summary>Generated Matching function for 'SysUnit' compound</summary>
		public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var type = (M2Miberia.SysUnit)xP;
			// Batches is a sequence, so a sequence matcher is prepared over the whole list instead
			// of a single compound matcher.
			return Factory.CreateSysUnitMatcher(PrepareCompoundSequenceTypeMatcher(type.Batches, ctxt));
		}
		
		public class SysEmptyStatMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the semicolon pattern together with a Specified flag that tells whether the
			/// pattern expects a semicolon at all.
			/// </summary>
			private OptionMatcher SemicolonPropMatcher;
			
			public SysEmptyStatMatcher(OptionMatcher SemicolonPropMatcher) : base()
			{
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			
			/// <summary>Generated Matching function for 'SysEmptyStat' compound</summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is M2Miberia.SysEmptyStat)
				{
					var type = (M2Miberia.SysEmptyStat)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult response = MatchResult.Fail;
					// The node and the pattern must agree on presence. A semicolon in the node
					// needs a specified pattern and is then matched as an atom. An absent
					// semicolon needs an unspecified pattern and matches trivially. For example, a
					// node ending in a semicolon fails against a pattern without one.
					if(type.Semicolon.HasValue && SemicolonPropMatcher.Specified)
						response = SemicolonPropMatcher.Matcher.MatchAtom(type.Semicolon.Value);
					else if(!type.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
						response = new MatchResult(true);
					else
						response = MatchResult.Fail;
					if(!response.Success)
						return response;
					// Combining folds the property's bindings into the overall result, which
					// starts as a bare success.
					result = result.Combine(response);
					return result;
				}
				// Any other node kind yields a failed result rather than throwing.
				return MatchResult.Fail;
			}
			
			/// <summary>Generated Matching function for 'SysEmptyStat' compound</summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// bs carries the bindings accumulated so far; each property enumerator extends it,
				// and each extended state is yielded.
				IMatchResult bs = currBs;
				if(compound is M2Miberia.SysEmptyStat)
				{
					var type = (M2Miberia.SysEmptyStat)compound;
					IEnumerable<IMatchResult> SemicolonPropEnumerator;
					// The presence rule is the same as in Match. On a mismatch the iterator ends
					// with no results. When neither side has a semicolon, the incoming state
					// passes through unchanged as the single result.
					if(type.Semicolon.HasValue && SemicolonPropMatcher.Specified)
						SemicolonPropEnumerator = SemicolonPropMatcher.Matcher.MultiMatchAtom(type.Semicolon.Value, bs, ctxt);
					else if(!type.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
						SemicolonPropEnumerator = MatchResult.SingleElementSequence(bs);
					else
						yield break;
					foreach(IMatchResult SemicolonPropResult in SemicolonPropEnumerator)
					{
						bs = SemicolonPropResult;
						yield return bs;
					}
				}
				yield break;
			}
			
			/// <summary>Generated Matching function for 'SysEmptyStat' compound</summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Produces text such as (SysEmptyStat _: ((@`_.Semicolon` :X))), where X is
				// whatever the option matcher writes.
				builder.Append("(");
				builder.Append("SysEmptyStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Semicolon` :");
				SemicolonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public class SysStatWithTerminationMatcher : BaseTypeMatcher
		{
			private IMatcher StatPropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			
			public SysStatWithTerminationMatcher(IMatcher  StatPropMatcher, OptionMatcher SemicolonPropMatcher) : base()
			{
				this.StatPropMatcher = StatPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			
			/// <summary>Generated Matching function for 'SysStatWithTermination' compound</summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is M2Miberia.SysStatWithTermination)
				{
					var type = (M2Miberia.SysStatWithTermination)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult response = MatchResult.Fail;
					// Stat is checked first, and a failure returns at once, so the semicolon is
					// never examined for a statement that does not match.
					response = StatPropMatcher.MatchCompound(type.Stat);
					if(!response.Success)
						return response;
					result = result.Combine(response);
					if(type.Semicolon.HasValue && SemicolonPropMatcher.Specified)
						response = SemicolonPropMatcher.Matcher.MatchAtom(type.Semicolon.Value);
					else if(!type.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
						response = new MatchResult(true);
					else
						response = MatchResult.Fail;
					if(!response.Success)
						return response;
					result = result.Combine(response);
					return result;
				}
				return MatchResult.Fail;
			}
			
			/// <summary>Generated Matching function for 'SysStatWithTermination' compound</summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if(compound is M2Miberia.SysStatWithTermination)
				{
					var type = (M2Miberia.SysStatWithTermination)compound;
					// This backtracks: for every way Stat can match, every way the semicolon can
					// then match is tried, each starting from the state that the Stat match
					// produced.
					var StatPropEnumerator = StatPropMatcher.MultiMatchCompound(type.Stat, bs, ctxt);
					foreach(IMatchResult StatPropResult in StatPropEnumerator)
					{
						bs = StatPropResult;
						IEnumerable<IMatchResult> SemicolonPropEnumerator;
						// The break leaves the outer loop at the first presence mismatch. Presence
						// and Specified do not vary with the Stat result, so later Stat results
						// could not succeed either.
						if(type.Semicolon.HasValue && SemicolonPropMatcher.Specified)
							SemicolonPropEnumerator = SemicolonPropMatcher.Matcher.MultiMatchAtom(type.Semicolon.Value, bs, ctxt);
						else if(!type.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
							SemicolonPropEnumerator = MatchResult.SingleElementSequence(bs);
						else
							break;
						foreach(IMatchResult SemicolonPropResult in SemicolonPropEnumerator)
						{
							bs = SemicolonPropResult;
							yield return bs;
						}
					}
				}
				yield break;
			}
			
			/// <summary>Generated Matching function for 'SysStatWithTermination' compound</summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Properties are joined with &, giving for example (SysStatWithTermination _:
				// ((@`_.Stat` :S)&(@`_.Semicolon` :T))).
				builder.Append("(");
				builder.Append("SysStatWithTermination _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Stat` :");
				StatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Semicolon` :");
				SemicolonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public class SysUnitMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the node's batch list as one whole sequence rather than batch by batch.
			/// </summary>
			private ISeqMatcher<Miberia.Transact.Script.Ast.TSqlsBatch> BatchesPropMatcher;
			
			public SysUnitMatcher(ISeqMatcher<Miberia.Transact.Script.Ast.TSqlsBatch> BatchesPropMatcher) : base()
			{
				this.BatchesPropMatcher = BatchesPropMatcher;
			}
			
			/// <summary>Generated Matching function for 'SysUnit' compound</summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is M2Miberia.SysUnit)
				{
					var type = (M2Miberia.SysUnit)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult response = MatchResult.Fail;
					// Sequence matching starts at index 0 of the batch list.
					response = BatchesPropMatcher.Match(0, type.Batches);
					if(!response.Success)
						return response;
					result = result.Combine(response);
					return result;
				}
				return MatchResult.Fail;
			}
			
			/// <summary>Generated Matching function for 'SysUnit' compound</summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if(compound is M2Miberia.SysUnit)
				{
					var type = (M2Miberia.SysUnit)compound;
					// Each alignment that the sequence matcher finds is yielded as a separate
					// binding state.
					var BatchesPropEnumerator = BatchesPropMatcher.MultiMatch(0, type.Batches, bs, ctxt);
					foreach(IMatchResult BatchesPropResult in BatchesPropEnumerator)
					{
						bs = BatchesPropResult;
						yield return bs;
					}
				}
				yield break;
			}
			
			/// <summary>Generated Matching function for 'SysUnit' compound</summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SysUnit _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Batches` :");
				BatchesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
