/*
 * Matchers for AST node types, nested in the partial MatcherProcessor, each test whether a
 * compound is one node type and, where that node has properties, hand each property to a
 * sub-matcher. Most sub-matchers are passed to the constructor and kept in a private field.
 * TdAfterJournalMatcher instead reads an optional-keyword matcher that carries a Specified flag.
 * Match gives one pass/fail result, built by combining the property results onto an initial
 * success. MultiMatchCompound lazily yields every binding state that extends the caller's currBs,
 * and yields nothing when the type or a property does not match. GenerateMatchinePattern writes
 * the same structure as text into a shared StringBuilder, recursing into sub-matchers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdAfterJournalMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Treats AfterJournalKeyword as optional on both sides: the node's keyword and the
			/// matcher's Specified flag must agree, so a present keyword is only matched when a
			/// sub-matcher was specified, and an absent keyword only succeeds when none was.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdAfterJournal)
				{
					var castedcompound = (TdAfterJournal)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult partialMatchResult;
					// Example: a node that has a keyword, checked against a matcher whose
					// AfterJournalKeywordPropMatcher is not Specified, falls through to the else
					// branch and fails. The reverse case, no keyword but a specified matcher,
					// fails the same way.
					if (castedcompound.AfterJournalKeyword.HasValue && AfterJournalKeywordPropMatcher.Specified)
					{
						// The keyword value is cast to ICompound so it goes through MatchCompound.
						// A failed cast would throw here rather than return a failed match.
						partialMatchResult = AfterJournalKeywordPropMatcher.Matcher.MatchCompound((ICompound)castedcompound.AfterJournalKeyword.Value);
					}
					else if (!castedcompound.AfterJournalKeyword.HasValue && !AfterJournalKeywordPropMatcher.Specified)
					{
						// Nothing on either side to compare, so the property contributes a plain
						// success that Combine below folds in without changing the outcome.
						partialMatchResult = new MatchResult(true);
					}
					else
					{
						partialMatchResult = MatchResult.Fail;
					}
					// A failing property result is returned as it is, not combined, so the caller
					// sees the sub-matcher's own failure object instead of the initial success.
					if(!partialMatchResult.Success)
					{
						return partialMatchResult;
					}
					matchResult = matchResult.Combine(partialMatchResult);
								
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Lazy iterator: no check runs until the caller enumerates it. A wrong node type ends
			/// the sequence at once with no items. Otherwise each binding state the keyword branch
			/// produces is yielded in order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdAfterJournal)
				{
					var castedcompound = (TdAfterJournal)compound;
					IEnumerable<IMatchResult> partialResult;
					if (castedcompound.AfterJournalKeyword.HasValue && AfterJournalKeywordPropMatcher.Specified)
					{	
						partialResult = AfterJournalKeywordPropMatcher.Matcher.MultiMatchCompound(castedcompound.AfterJournalKeyword.Value, bs, ctxt);
					}
					else if (!castedcompound.AfterJournalKeyword.HasValue && !AfterJournalKeywordPropMatcher.Specified)
					{
						// With no keyword and no keyword matcher, the caller's current binding
						// state is passed through once unchanged, so a match here adds no
						// bindings.
						partialResult = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// Presence mismatch: the sequence is empty, which the caller reads as no
						// way to match, not as an error.
						yield break;
					}
					// bs is overwritten on each pass, but each yielded state comes straight from
					// the sub-matcher. Alternatives are not chained into one another.
					foreach (var bsres in partialResult)
					{
						bs = bsres;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Emits "(TdAfterJournal _: ((@`_.AfterJournalKeyword` :" then the sub-pattern, then
			/// ")))". The three closing parentheses balance the opening "(", ": (" and "(". Unlike
			/// Match, this always calls the keyword matcher's pattern, whether or not it is
			/// Specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdAfterJournal _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.AfterJournalKeyword` :");
				this.AfterJournalKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdBlockCompressionAlgorithmOption node by delegating its single compound
		/// property, Expression, to the matcher given at construction.
		/// </summary>
		public class TdBlockCompressionAlgorithmOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Set only by the constructor and read by all three methods, so a null argument would
			/// only fail when one of them runs.
			/// </summary>
			private IMatcher ExpressionPropMatcher;
			public TdBlockCompressionAlgorithmOptionMatcher(IMatcher ExpressionPropMatcher)
			{
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}
					
			/// <summary>
			/// Succeeds only if the node has the right type and Expression matches. The result is
			/// the initial success combined with the Expression result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdBlockCompressionAlgorithmOption)
				{
					var castedcompound = (TdBlockCompressionAlgorithmOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult partialMatchResult;
					// Expression is passed as it is. What happens if it is null is up to the
					// sub-matcher.
					partialMatchResult = ExpressionPropMatcher.MatchCompound(castedcompound.Expression);
					if(!partialMatchResult.Success)
					{
						return partialMatchResult;
					}
					matchResult = matchResult.Combine(partialMatchResult);
								
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields exactly the binding states the Expression matcher yields from currBs. An
			/// empty sub-sequence or a wrong node type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdBlockCompressionAlgorithmOption)
				{
					var castedcompound = (TdBlockCompressionAlgorithmOption)compound;
					IEnumerable<IMatchResult> partialResult;
					partialResult = ExpressionPropMatcher.MultiMatchCompound(castedcompound.Expression, bs, ctxt);
					foreach (var bsres in partialResult)
					{
						bs = bsres;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Produces "(TdBlockCompressionAlgorithmOption _: ((@`_.Expression` :", the Expression
			/// pattern, then ")))", keeping the parentheses balanced around the nested pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdBlockCompressionAlgorithmOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.Expression` :");
				this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same shape as the algorithm-option matcher, but tests for TdBlockCompressionLevelOption
		/// before delegating Expression.
		/// </summary>
		public class TdBlockCompressionLevelOptionMatcher : BaseTypeMatcher
		{
			private IMatcher ExpressionPropMatcher;
			public TdBlockCompressionLevelOptionMatcher(IMatcher ExpressionPropMatcher)
			{
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}
					
			/// <summary>
			/// Only a TdBlockCompressionLevelOption can succeed. Any other compound returns
			/// MatchResult.Fail before the sub-matcher is consulted.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdBlockCompressionLevelOption)
				{
					var castedcompound = (TdBlockCompressionLevelOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult partialMatchResult;
					partialMatchResult = ExpressionPropMatcher.MatchCompound(castedcompound.Expression);
					if(!partialMatchResult.Success)
					{
						return partialMatchResult;
					}
					matchResult = matchResult.Combine(partialMatchResult);
								
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Each binding state from the Expression matcher is yielded in turn, so a sub-matcher
			/// with two alternatives gives two results here.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdBlockCompressionLevelOption)
				{
					var castedcompound = (TdBlockCompressionLevelOption)compound;
					IEnumerable<IMatchResult> partialResult;
					partialResult = ExpressionPropMatcher.MultiMatchCompound(castedcompound.Expression, bs, ctxt);
					foreach (var bsres in partialResult)
					{
						bs = bsres;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// The type name in the pattern is what tells this matcher's output apart from the
			/// algorithm-option pattern, since the property part is the same.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdBlockCompressionLevelOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.Expression` :");
				this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// BlockCompressionOption is an atom, not a compound, so this matcher calls the atom entry
		/// points (MatchAtom, MultiMatchAtom) of its sub-matcher.
		/// </summary>
		public class TdBlockCompressionOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Receives the node's atom value. It must handle atoms, because it is never called
			/// through the compound methods.
			/// </summary>
			private IMatcher BlockCompressionOptionPropMatcher;
			public TdBlockCompressionOptionMatcher(IMatcher BlockCompressionOptionPropMatcher)
			{
				this.BlockCompressionOptionPropMatcher = BlockCompressionOptionPropMatcher;
			}
					
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdBlockCompressionOption)
				{
					var castedcompound = (TdBlockCompressionOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult partialMatchResult;
					// Atom comparison replaces the compound recursion the other property matchers
					// use. A failure is returned at once, as elsewhere.
					partialMatchResult = BlockCompressionOptionPropMatcher.MatchAtom(castedcompound.BlockCompressionOption);
					if(!partialMatchResult.Success)
					{
						return partialMatchResult;
					}
					matchResult = matchResult.Combine(partialMatchResult);
								
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdBlockCompressionOption)
				{
					var castedcompound = (TdBlockCompressionOption)compound;
					IEnumerable<IMatchResult> partialResult;
					// The multi-match path stays on atoms too, so Match and MultiMatchCompound
					// agree on how the property is compared.
					partialResult = BlockCompressionOptionPropMatcher.MultiMatchAtom(castedcompound.BlockCompressionOption, bs, ctxt);
					foreach (var bsres in partialResult)
					{
						bs = bsres;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// The atom matcher writes its own text in place of the property pattern, inside the
			/// same balanced parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdBlockCompressionOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.BlockCompressionOption` :");
				this.BlockCompressionOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node with no properties: the type test alone decides, and the cast result is
		/// not used further.
		/// </summary>
		public class TdChecksumOnIntegrityCheckingOptionMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdChecksumOnIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumOnIntegrityCheckingOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// On a type match the caller's binding state is yielded exactly once, with no change.
			/// Otherwise the sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdChecksumOnIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumOnIntegrityCheckingOption)compound;
					yield return bs;
				}
			}

			/// <summary>
			/// With no properties the pattern is just "(TdChecksumOnIntegrityCheckingOption _)",
			/// without the ": (...)" section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdChecksumOnIntegrityCheckingOption _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdChecksumOffIntegrityCheckingOption. It succeeds for that type
		/// alone and adds no bindings.
		/// </summary>
		public class TdChecksumOffIntegrityCheckingOptionMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdChecksumOffIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumOffIntegrityCheckingOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// One item (the unchanged currBs) for a matching node, none for any other type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdChecksumOffIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumOffIntegrityCheckingOption)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdChecksumOffIntegrityCheckingOption _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdChecksumDefaultIntegrityCheckingOption, built the same way as
		/// its On and Off siblings.
		/// </summary>
		public class TdChecksumDefaultIntegrityCheckingOptionMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdChecksumDefaultIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumDefaultIntegrityCheckingOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields currBs once on a type match, so it never widens or narrows the caller's
			/// bindings.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdChecksumDefaultIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumDefaultIntegrityCheckingOption)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdChecksumDefaultIntegrityCheckingOption _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdChecksumNoneIntegrityCheckingOption. A subclass of that type
		/// would also pass, because the `is` test accepts derived types.
		/// </summary>
		public class TdChecksumNoneIntegrityCheckingOptionMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdChecksumNoneIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumNoneIntegrityCheckingOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdChecksumNoneIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumNoneIntegrityCheckingOption)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdChecksumNoneIntegrityCheckingOption _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdChecksumAllIntegrityCheckingOption. It needs no constructor
		/// arguments.
		/// </summary>
		public class TdChecksumAllIntegrityCheckingOptionMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdChecksumAllIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumAllIntegrityCheckingOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdChecksumAllIntegrityCheckingOption)
				{
					var castedcompound = (TdChecksumAllIntegrityCheckingOption)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdChecksumAllIntegrityCheckingOption _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdChecksumOption by delegating its IntegrityChecking compound to any IMatcher,
		/// such as one of the type-only checksum matchers above.
		/// </summary>
		public class TdChecksumOptionMatcher : BaseTypeMatcher
		{
			private IMatcher IntegrityCheckingPropMatcher;
			public TdChecksumOptionMatcher(IMatcher IntegrityCheckingPropMatcher)
			{
				this.IntegrityCheckingPropMatcher = IntegrityCheckingPropMatcher;
			}
					
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdChecksumOption)
				{
					var castedcompound = (TdChecksumOption)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult partialMatchResult;
					// The IntegrityChecking node goes through the compound path. If it fails the
					// type test of a type-only sub-matcher, the whole TdChecksumOption match
					// fails.
					partialMatchResult = IntegrityCheckingPropMatcher.MatchCompound(castedcompound.IntegrityChecking);
					if(!partialMatchResult.Success)
					{
						return partialMatchResult;
					}
					matchResult = matchResult.Combine(partialMatchResult);
								
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// The sub-matcher's states are passed through in order. With a type-only sub-matcher
			/// that yields at most one state, this yields at most one too.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdChecksumOption)
				{
					var castedcompound = (TdChecksumOption)compound;
					IEnumerable<IMatchResult> partialResult;
					partialResult = IntegrityCheckingPropMatcher.MultiMatchCompound(castedcompound.IntegrityChecking, bs, ctxt);
					foreach (var bsres in partialResult)
					{
						bs = bsres;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// For example, with a TdChecksumOnIntegrityCheckingOptionMatcher as sub-matcher the
			/// output is "(TdChecksumOption _: ((@`_.IntegrityChecking`
			/// :(TdChecksumOnIntegrityCheckingOption _))))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdChecksumOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.IntegrityChecking` :");
				this.IntegrityCheckingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdDatabaseTemporary, whose one checked property is the StorageOption compound,
		/// handed to the constructor's matcher.
		/// </summary>
		public class TdDatabaseTemporaryMatcher : BaseTypeMatcher
		{
			private IMatcher StorageOptionPropMatcher;
			public TdDatabaseTemporaryMatcher(IMatcher StorageOptionPropMatcher)
			{
				this.StorageOptionPropMatcher = StorageOptionPropMatcher;
			}
					
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdDatabaseTemporary)
				{
					var castedcompound = (TdDatabaseTemporary)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult partialMatchResult;
					// Only StorageOption decides the result beyond the type test. No other
					// property of the node is examined.
					partialMatchResult = StorageOptionPropMatcher.MatchCompound(castedcompound.StorageOption);
					if(!partialMatchResult.Success)
					{
						return partialMatchResult;
					}
					matchResult = matchResult.Combine(partialMatchResult);
								
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// A wrong node type yields nothing. Otherwise the yielded states are exactly those the
			/// StorageOption matcher derives from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdDatabaseTemporary)
				{
					var castedcompound = (TdDatabaseTemporary)compound;
					IEnumerable<IMatchResult> partialResult;
					partialResult = StorageOptionPropMatcher.MultiMatchCompound(castedcompound.StorageOption, bs, ctxt);
					foreach (var bsres in partialResult)
					{
						bs = bsres;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Writes the TdDatabaseTemporary header and wraps the StorageOption sub-pattern in the
			/// same three balanced parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdDatabaseTemporary _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.StorageOption` :");
				this.StorageOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for the TdDataBlockSizeBytes node. It checks no value, only the node
		/// type.
		/// </summary>
		public class TdDataBlockSizeBytesMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdDataBlockSizeBytes)
				{
					var castedcompound = (TdDataBlockSizeBytes)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// A match passes currBs through once. The unit carries no property to bind.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdDataBlockSizeBytes)
				{
					var castedcompound = (TdDataBlockSizeBytes)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdDataBlockSizeBytes _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdDataBlockSizeKBytes. It is kept apart from the Kilobytes matcher
		/// below because each tests its own node type.
		/// </summary>
		public class TdDataBlockSizeKBytesMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdDataBlockSizeKBytes)
				{
					var castedcompound = (TdDataBlockSizeKBytes)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdDataBlockSizeKBytes)
				{
					var castedcompound = (TdDataBlockSizeKBytes)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdDataBlockSizeKBytes _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdDataBlockSizeKilobytes. A TdDataBlockSizeKBytes node fails here
		/// unless it derives from this type.
		/// </summary>
		public class TdDataBlockSizeKilobytesMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdDataBlockSizeKilobytes)
				{
					var castedcompound = (TdDataBlockSizeKilobytes)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdDataBlockSizeKilobytes)
				{
					var castedcompound = (TdDataBlockSizeKilobytes)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdDataBlockSizeKilobytes _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdDataBlockSizeLimitMaximum. It succeeds for that node type and
		/// for nothing else.
		/// </summary>
		public class TdDataBlockSizeLimitMaximumMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdDataBlockSizeLimitMaximum)
				{
					var castedcompound = (TdDataBlockSizeLimitMaximum)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdDataBlockSizeLimitMaximum)
				{
					var castedcompound = (TdDataBlockSizeLimitMaximum)compound;
					yield return bs;
				}
			}

			/// <summary>
			/// Produces "(TdDataBlockSizeLimitMaximum _)", the same short property-less form as the
			/// other type-only matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdDataBlockSizeLimitMaximum _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdDataBlockSizeLimitMinimum, the counterpart of the Maximum
		/// matcher above.
		/// </summary>
		public class TdDataBlockSizeLimitMinimumMatcher : BaseTypeMatcher
		{
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdDataBlockSizeLimitMinimum)
				{
					var castedcompound = (TdDataBlockSizeLimitMinimum)compound;
					IMatchResult matchResult = new MatchResult(true);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is TdDataBlockSizeLimitMinimum)
				{
					var castedcompound = (TdDataBlockSizeLimitMinimum)compound;
					yield return bs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"TdDataBlockSizeLimitMinimum _");
				builder.Append(")");
			}
		}
		public partial class TdDataBlockSizeLimitDefaultMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Takes no sub-matchers, and the constructor sets no state.
			/// </summary>
			public TdDataBlockSizeLimitDefaultMatcher()
			{
			}
		}
	}
}
