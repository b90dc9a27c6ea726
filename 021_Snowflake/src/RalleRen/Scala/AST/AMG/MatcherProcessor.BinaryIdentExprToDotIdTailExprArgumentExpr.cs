/*
 * Matchers for several Scala syntax-tree node kinds, used to test whether a node fits a pattern
 * built from per-property sub-matchers. A matcher first checks the node's runtime type and then
 * checks its properties in a fixed order. Match returns one result: it starts from success,
 * combines each property's result, and stops at the first failure. MultiMatchCompound enumerates
 * every binding state, nesting one loop per property so that each property's matcher starts from
 * the state the previous one produced. GenerateMatchinePattern writes the same structure as text,
 * one "@`_.Prop` :" clause per property, joined by '&'.
 */
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
	using System.Collections.Generic;
	using System.Text;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SclBinaryIdentExprMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Lazily enumerates every binding state under which Left, Ident, TypeArgs and Right
			/// all match, in that order. Each property's matcher receives the state yielded by the
			/// one before, so a yielded state carries all four properties' bindings. Example: Left
			/// yields 2 states, Ident yields 1 for each, both TypeArgs are absent, and Right yields
			/// 3 for each; that produces 2×1×1×3 = 6 results. Nothing is evaluated until the caller
			/// iterates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				// A compound of any other type yields an empty sequence, which is how a failed
				// match is expressed here.
				if(compound is SclBinaryIdentExpr) {
					var node = ((SclBinaryIdentExpr)compound);
				
						foreach (var bs1 in LeftPropMatcher.MultiMatchCompound(node.Left, bs, ctxt))
						{
							// bs is reassigned at each nesting level. The next inner matcher call
							// therefore starts from the state of the current outer iteration, not
							// from currBs.
							bs = bs1;
							foreach (var bs2 in IdentPropMatcher.MultiMatchAtom(node.Ident, bs, ctxt))
							{
								bs = bs2;
								IEnumerable<IMatchResult> references;
								// Optional property rule: a present value is matched only if the
								// pattern specifies one, and an absent value matches only if the
								// pattern leaves it unspecified.
								if ((node.TypeArgs.HasValue && TypeArgsPropMatcher.Specified)) {
									references = TypeArgsPropMatcher.Matcher.MultiMatchCompound(node.TypeArgs.Value, bs, ctxt); 
								} else if ((!node.TypeArgs.HasValue && !TypeArgsPropMatcher.Specified)) {
									// With both sides absent, the current state passes through
									// unchanged, so this property neither adds bindings nor
									// multiplies the result count.
									references = MatchResult.SingleElementSequence(bs);
								} else {
									// This ends the whole enumeration, not just this branch. The
									// condition depends only on the node and the pattern, never on
									// bs, so every other Left/Ident result would fail here the
									// same way.
									yield break; 
								}
								
								foreach (var bs3 in references)
								{
									bs = bs3;
									foreach (var bs4 in RightPropMatcher.MultiMatchCompound(node.Right, bs, ctxt))
									{
										bs = bs4;
										yield return bs;
									}
								}
							}
						}
				}
			}
			/// <summary>
			/// Writes the pattern as "(SclBinaryIdentExpr _: ((@`_.Left` :L)&amp;(@`_.Ident`
			/// :I)&amp;(@`_.TypeArgs` :T)&amp;(@`_.Right` :R)))", where L, I, T and R are the texts
			/// appended by the sub-matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBinaryIdentExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// '&' goes between clauses only. A new property needs a separator before its
				// clause, and no separator follows the last clause.
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Ident` :");
				IdentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.TypeArgs` :");
				TypeArgsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the group opened by ": (" after the type name; the final append closes
				// the outermost parenthesis.
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclBlockExprBlock node, whose Block property may be absent.
		/// </summary>
		public class SclBlockExprBlockMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Specified tells whether the pattern requires a Block; Matcher is applied to the
			/// Block value when one is present.
			/// </summary>
			private OptionMatcher BlockPropMatcher;
		
			public SclBlockExprBlockMatcher(Zenletia.Common.Tools.Matching.OptionMatcher BlockPropMatcher)
			{
				this.BlockPropMatcher = BlockPropMatcher;
			}
			/// <summary>
			/// Single-result test: any other node type gets MatchResult.Fail, and a type match is
			/// then decided by the Block rule alone.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclBlockExprBlock) {
					var node = ((SclBlockExprBlock)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						// Same presence rule as in MultiMatchCompound: present with specified
						// delegates, absent with unspecified succeeds, and any other mix fails.
						if ((node.Block.HasValue && BlockPropMatcher.Specified)) {
							result2 = BlockPropMatcher.Matcher.MatchCompound(node.Block.Value); 
						} else if ((!node.Block.HasValue && !BlockPropMatcher.Specified)) {
							result2 = new MatchResult(true); 
						} else {
							result2 = MatchResult.Fail;
						}
						
						// The failing result is returned as it is, without being combined into the
						// accumulated success.
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields the states produced by the Block sub-matcher, or the incoming state once if
			/// Block and its pattern are both absent.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclBlockExprBlock) {
					var node = ((SclBlockExprBlock)compound);
				
						IEnumerable<IMatchResult> references;
						if ((node.Block.HasValue && BlockPropMatcher.Specified)) {
							references = BlockPropMatcher.Matcher.MultiMatchCompound(node.Block.Value, bs, ctxt); 
						} else if ((!node.Block.HasValue && !BlockPropMatcher.Specified)) {
							references = MatchResult.SingleElementSequence(bs);
						} else {
							// The mismatch does not depend on bs, so yielding nothing at all is
							// the complete answer.
							yield break; 
						}
						
						foreach (var bs1 in references)
						{
							bs = bs1;
							yield return bs;
						}
				}
			}
			/// <summary>
			/// Produces "(SclBlockExprBlock _: ((@`_.Block` :B)))", where B is the text written by
			/// the Block option matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBlockExprBlock _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Block` :");
				BlockPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclBlockExprBlockForLambda node. Unlike SclBlockExprBlockMatcher, its Block
		/// is handed straight to the sub-matcher with no presence check.
		/// </summary>
		public class SclBlockExprBlockForLambdaMatcher : BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher;
		
			public SclBlockExprBlockForLambdaMatcher(Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher)
			{
				this.BlockPropMatcher = BlockPropMatcher;
			}
			/// <summary>
			/// Succeeds only for this node type and only if the Block sub-matcher succeeds;
			/// otherwise it returns that sub-matcher's failure or MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclBlockExprBlockForLambda) {
					var node = ((SclBlockExprBlockForLambda)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						result2 = BlockPropMatcher.MatchCompound(node.Block); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// One output state for each state the Block matcher yields from currBs; other node
			/// types yield nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclBlockExprBlockForLambda) {
					var node = ((SclBlockExprBlockForLambda)compound);
				
						foreach (var bs1 in BlockPropMatcher.MultiMatchCompound(node.Block, bs, ctxt))
						{
							bs = bs1;
							yield return bs;
						}
				}
			}
			/// <summary>
			/// Produces "(SclBlockExprBlockForLambda _: ((@`_.Block` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBlockExprBlockForLambda _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Block` :");
				BlockPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclBlockExprCaseClause node by handing its CaseClauses property to one
		/// sub-matcher.
		/// </summary>
		public class SclBlockExprCaseClauseMatcher : BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher CaseClausesPropMatcher;
		
			public SclBlockExprCaseClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher CaseClausesPropMatcher)
			{
				this.CaseClausesPropMatcher = CaseClausesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclBlockExprCaseClause) {
					var node = ((SclBlockExprCaseClause)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						// CaseClauses is matched with MatchCompound, as a single compound value,
						// not through a sequence matcher.
						result2 = CaseClausesPropMatcher.MatchCompound(node.CaseClauses); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields exactly the states the CaseClauses matcher produces from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclBlockExprCaseClause) {
					var node = ((SclBlockExprCaseClause)compound);
				
						foreach (var bs1 in CaseClausesPropMatcher.MultiMatchCompound(node.CaseClauses, bs, ctxt))
						{
							bs = bs1;
							yield return bs;
						}
				}
			}
			/// <summary>
			/// Produces "(SclBlockExprCaseClause _: ((@`_.CaseClauses` :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBlockExprCaseClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.CaseClauses` :");
				CaseClausesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclBlockStatDef node in three steps: the annotation list, the optional
		/// ImplicitOrLazy atom, then the Def compound.
		/// </summary>
		public class SclBlockStatDefMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the Annotations list as a sequence, starting at position 0.
			/// </summary>
			private ISeqMatcher<SclAnnotation> AnnotationsPropMatcher;
			/// <summary>
			/// The option matcher for ImplicitOrLazy follows the same presence rule as the other
			/// optional properties.
			/// </summary>
			private OptionMatcher ImplicitOrLazyPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher DefPropMatcher;
		
			public SclBlockStatDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ImplicitOrLazyPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DefPropMatcher)
			{
				this.AnnotationsPropMatcher = AnnotationsPropMatcher;
				this.ImplicitOrLazyPropMatcher = ImplicitOrLazyPropMatcher;
				this.DefPropMatcher = DefPropMatcher;
			}
			/// <summary>
			/// The checks run in the same order as in MultiMatchCompound, and the first failure
			/// stops the method before later properties are examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclBlockStatDef) {
					var node = ((SclBlockStatDef)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						// Position 0 makes the sequence matcher consider the list from its first
						// element.
						result2 = AnnotationsPropMatcher.Match(0, node.Annotations); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					{
						if ((node.ImplicitOrLazy.HasValue && ImplicitOrLazyPropMatcher.Specified)) {
							// ImplicitOrLazy holds an atom rather than a compound, so MatchAtom is
							// used.
							result2 = ImplicitOrLazyPropMatcher.Matcher.MatchAtom(node.ImplicitOrLazy.Value); 
						} else if ((!node.ImplicitOrLazy.HasValue && !ImplicitOrLazyPropMatcher.Specified)) {
							result2 = new MatchResult(true); 
						} else {
							result2 = MatchResult.Fail;
						}
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					{
						// Def is mandatory and is matched only after both earlier checks have
						// succeeded.
						result2 = DefPropMatcher.MatchCompound(node.Def); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// Nests three levels: annotation states, then ImplicitOrLazy states, then Def states.
			/// Example: 2 annotation matchings, 1 option state and 2 Def matchings give 4 results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclBlockStatDef) {
					var node = ((SclBlockStatDef)compound);
				
						foreach (var bs1 in AnnotationsPropMatcher.MultiMatch(0, node.Annotations, bs, ctxt))
						{
							bs = bs1;
							IEnumerable<IMatchResult> references1;
							if ((node.ImplicitOrLazy.HasValue && ImplicitOrLazyPropMatcher.Specified)) {
								references1 = ImplicitOrLazyPropMatcher.Matcher.MultiMatchAtom(node.ImplicitOrLazy.Value, bs, ctxt); 
							} else if ((!node.ImplicitOrLazy.HasValue && !ImplicitOrLazyPropMatcher.Specified)) {
								references1 = MatchResult.SingleElementSequence(bs);
							} else {
								// Ends the enumeration before any result is yielded; the presence
								// mismatch would repeat for every annotation state.
								yield break; 
							}
							
							foreach (var bs2 in references1)
							{
								bs = bs2;
								foreach (var bs3 in DefPropMatcher.MultiMatchCompound(node.Def, bs, ctxt))
								{
									bs = bs3;
									yield return bs;
								}
							}
						}
				}
			}
			/// <summary>
			/// Produces "(SclBlockStatDef _: ((@`_.Annotations` :A)&amp;(@`_.ImplicitOrLazy`
			/// :O)&amp;(@`_.Def` :D)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBlockStatDef _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Annotations` :");
				AnnotationsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.ImplicitOrLazy` :");
				ImplicitOrLazyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Def` :");
				DefPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclBlockStatExpr1 node by handing its Expr compound to one sub-matcher.
		/// </summary>
		public class SclBlockStatExpr1Matcher : BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
		
			public SclBlockStatExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclBlockStatExpr1) {
					var node = ((SclBlockStatExpr1)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						// The sub-matcher's result decides the whole match once the node type has
						// been confirmed.
						result2 = ExprPropMatcher.MatchCompound(node.Expr); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// Passes the Expr matcher's states straight through; other node types yield nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclBlockStatExpr1) {
					var node = ((SclBlockStatExpr1)compound);
				
						foreach (var bs1 in ExprPropMatcher.MultiMatchCompound(node.Expr, bs, ctxt))
						{
							bs = bs1;
							yield return bs;
						}
				}
			}
			/// <summary>
			/// Produces "(SclBlockStatExpr1 _: ((@`_.Expr` :E)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBlockStatExpr1 _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclBlockStatImport node by handing its Import compound to one sub-matcher.
		/// </summary>
		public class SclBlockStatImportMatcher : BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher ImportPropMatcher;
		
			public SclBlockStatImportMatcher(Zenletia.Common.Tools.Matching.IMatcher ImportPropMatcher)
			{
				this.ImportPropMatcher = ImportPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclBlockStatImport) {
					var node = ((SclBlockStatImport)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						result2 = ImportPropMatcher.MatchCompound(node.Import); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields exactly the states the Import matcher produces from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclBlockStatImport) {
					var node = ((SclBlockStatImport)compound);
				
						foreach (var bs1 in ImportPropMatcher.MultiMatchCompound(node.Import, bs, ctxt))
						{
							bs = bs1;
							yield return bs;
						}
				}
			}
			/// <summary>
			/// Produces "(SclBlockStatImport _: ((@`_.Import` :I)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBlockStatImport _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Import` :");
				ImportPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclBlockStatTmplDef node: two lists, Annotations and LocalModifiers, each
		/// with its own sequence matcher, then the TmplDef compound.
		/// </summary>
		public class SclBlockStatTmplDefMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<SclAnnotation> AnnotationsPropMatcher;
			private ISeqMatcher<SclModifierLocal> LocalModifiersPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher TmplDefPropMatcher;
		
			public SclBlockStatTmplDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclModifierLocal> LocalModifiersPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TmplDefPropMatcher)
			{
				this.AnnotationsPropMatcher = AnnotationsPropMatcher;
				this.LocalModifiersPropMatcher = LocalModifiersPropMatcher;
				this.TmplDefPropMatcher = TmplDefPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclBlockStatTmplDef) {
					var node = ((SclBlockStatTmplDef)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						result2 = AnnotationsPropMatcher.Match(0, node.Annotations); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					{
						// LocalModifiers is checked only after the annotations have matched, and
						// also from position 0.
						result2 = LocalModifiersPropMatcher.Match(0, node.LocalModifiers); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					{
						result2 = TmplDefPropMatcher.MatchCompound(node.TmplDef); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// Three nested loops. Each LocalModifiers enumeration starts from the current
			/// annotation state, and each TmplDef enumeration starts from the current modifier
			/// state.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclBlockStatTmplDef) {
					var node = ((SclBlockStatTmplDef)compound);
				
						foreach (var bs1 in AnnotationsPropMatcher.MultiMatch(0, node.Annotations, bs, ctxt))
						{
							bs = bs1;
							foreach (var bs2 in LocalModifiersPropMatcher.MultiMatch(0, node.LocalModifiers, bs, ctxt))
							{
								bs = bs2;
								foreach (var bs3 in TmplDefPropMatcher.MultiMatchCompound(node.TmplDef, bs, ctxt))
								{
									bs = bs3;
									yield return bs;
								}
							}
						}
				}
			}
			/// <summary>
			/// Produces "(SclBlockStatTmplDef _: ((@`_.Annotations` :A)&amp;(@`_.LocalModifiers`
			/// :M)&amp;(@`_.TmplDef` :T)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclBlockStatTmplDef _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Annotations` :");
				AnnotationsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.LocalModifiers` :");
				LocalModifiersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.TmplDef` :");
				TmplDefPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclDotIdTail node: an Id atom followed by a sequence of tail expressions.
		/// </summary>
		public class SclDotIdTailMatcher : BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher;
			/// <summary>
			/// Matches the Tails list element by element, from position 0.
			/// </summary>
			private ISeqMatcher<SclDotIdTailExpr> TailsPropMatcher;
		
			public SclDotIdTailMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclDotIdTailExpr> TailsPropMatcher)
			{
				this.IdPropMatcher = IdPropMatcher;
				this.TailsPropMatcher = TailsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclDotIdTail) {
					var node = ((SclDotIdTail)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						// Id is an atom, so MatchAtom is used; the Tails list is examined only if
						// Id matched.
						result2 = IdPropMatcher.MatchAtom(node.Id); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					{
						result2 = TailsPropMatcher.Match(0, node.Tails); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// For each state from the Id matcher, yields every state the Tails sequence matcher
			/// produces from it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclDotIdTail) {
					var node = ((SclDotIdTail)compound);
				
						foreach (var bs1 in IdPropMatcher.MultiMatchAtom(node.Id, bs, ctxt))
						{
							bs = bs1;
							foreach (var bs2 in TailsPropMatcher.MultiMatch(0, node.Tails, bs, ctxt))
							{
								bs = bs2;
								yield return bs;
							}
						}
				}
			}
			/// <summary>
			/// Produces "(SclDotIdTail _: ((@`_.Id` :I)&amp;(@`_.Tails` :T)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclDotIdTail _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Tails` :");
				TailsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
		
		
		/// <summary>
		/// Matches an SclDotIdTailExprArgumentExpr node by handing its Arguments compound to one
		/// sub-matcher.
		/// </summary>
		public class SclDotIdTailExprArgumentExprMatcher : BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher;
		
			public SclDotIdTailExprArgumentExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher)
			{
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclDotIdTailExprArgumentExpr) {
					var node = ((SclDotIdTailExprArgumentExpr)compound);
				
					IMatchResult result = new MatchResult(true);
					IMatchResult result2; 
					{
						result2 = ArgumentsPropMatcher.MatchCompound(node.Arguments); 
						
						if (!result2.Success)
							return result2;
						result = result.Combine(result2);
					}

					return result;
				}

				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields exactly the states the Arguments matcher produces from currBs; other node
			/// types yield nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
			
				if(compound is SclDotIdTailExprArgumentExpr) {
					var node = ((SclDotIdTailExprArgumentExpr)compound);
				
						foreach (var bs1 in ArgumentsPropMatcher.MultiMatchCompound(node.Arguments, bs, ctxt))
						{
							bs = bs1;
							yield return bs;
						}
				}
			}
			/// <summary>
			/// Produces "(SclDotIdTailExprArgumentExpr _: ((@`_.Arguments` :A)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
			
				builder.Append("SclDotIdTailExprArgumentExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Arguments` :");
				ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
			
				builder.Append(")");
			}
		}
	}
}
