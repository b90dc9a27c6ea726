/*
 * Matches DB2 SQL syntax tree nodes against structural patterns, with one matcher class per node
 * type, each built from sub-matchers for that node's properties. Match gives a single result: it
 * tests the node's runtime type, then matches the properties in a fixed order, stops at the first
 * failure and folds each success into a running result. MultiMatchCompound lazily lists every way
 * the node can match, feeding each result from one property matcher into the next as its starting
 * bindings. GenerateMatchinePattern writes the matcher tree back out as pattern text in the same
 * property order.
 */
#pragma warning disable CS1591, CS0612, CS3021

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Text;

namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public partial class Db2UsingSpecificationMatcher : BaseTypeMatcher
		{
            /// <summary>
            /// Lists every way the Value property matches, starting from the bindings in currBs. If
            /// the node is not a Db2UsingSpecification, the sequence is empty rather than holding a
            /// failure result, so callers that loop over it simply get no match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2UsingSpecification)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2UsingSpecification)compound;
                    // Each result from the property matcher is yielded as is. If the value matcher
                    // gives no results, this node gives none either.
                    foreach (var Valuebs in this.ValuePropMatcher.MultiMatchCompound(node.Value, currResult, ctxt))
                    {
                        currResult = Valuebs;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2UsingSpecification _: ((@`_.Value` :P)))", where P is whatever the value
            /// matcher appends. The three closing appends balance the three opening parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2UsingSpecification _");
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
		/// Matches a Db2UsingStogroup node by its StogroupName child and its Elements sequence.
		/// Both must match for the node to match.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2UsingStogroupMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher applied to the single StogroupName child node.
			/// </summary>
			IMatcher StogroupNamePropMatcher;

			/// <summary>
			/// Sequence matcher applied to the Elements list as a whole, not one element at a time.
			/// </summary>
			ISeqMatcher<Miberia.DB2.Sql.Ast.Db2UsingStogroupElement> ElementsPropMatcher;

			public Db2UsingStogroupMatcher(IMatcher StogroupNamePropMatcher, ISeqMatcher<Miberia.DB2.Sql.Ast.Db2UsingStogroupElement> ElementsPropMatcher)
			{
				this.StogroupNamePropMatcher = StogroupNamePropMatcher;
				this.ElementsPropMatcher = ElementsPropMatcher;
			}

			/// <summary>
			/// Deterministic match: the type test comes first, then StogroupName, then Elements. A
			/// failing property returns that property's own failure result, not MatchResult.Fail,
			/// so the caller sees the inner cause.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2UsingStogroup)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2UsingStogroup)compound;
					// The running result starts as a plain success with nothing bound, and each
					// property result is combined into it.
					currResult = new MatchResult(true);
					var StogroupNamebs = StogroupNamePropMatcher.MatchCompound(node.StogroupName);
					if (!StogroupNamebs.Success)
						return StogroupNamebs;
					currResult = currResult.Combine(StogroupNamebs);
					// The sequence matcher starts at index 0, so the pattern is matched against
					// the whole Elements list from its first item.
					var Elementsbs = ElementsPropMatcher.Match(0, node.Elements);
					if (!Elementsbs.Success)
						return Elementsbs;
					currResult = currResult.Combine(Elementsbs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// Backtracking form of Match: for each way StogroupName can match, every way Elements
            /// can match from those bindings is tried. For example, 2 name results and 3 element
            /// results give up to 6 yielded results, one per pair.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2UsingStogroup)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2UsingStogroup)compound;
                    foreach (var StogroupNamebs in this.StogroupNamePropMatcher.MultiMatchCompound(node.StogroupName, currResult, ctxt))
                    {
                        currResult = StogroupNamebs;
                        // The call's currResult argument is read once, when the inner enumeration
                        // starts. Setting currResult inside the inner loop does not change that
                        // argument, and the next outer pass overwrites it with the next name
                        // result before the inner call runs again.
                        foreach (var Elementsbs in this.ElementsPropMatcher.MultiMatch(0, node.Elements, currResult, ctxt))
                        {
                            currResult = Elementsbs;
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2UsingStogroup _: ((@`_.StogroupName` :A)&amp;(@`_.Elements` :B)))". The
            /// property clauses follow the same order that Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2UsingStogroup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StogroupName` :");
                this.StogroupNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property clauses, so the pattern requires both of them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                this.ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2VcatCatalogName node by its one CatalogName child.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2VcatCatalogNameMatcher : BaseTypeMatcher
		{
			IMatcher CatalogNamePropMatcher;

			public Db2VcatCatalogNameMatcher(IMatcher CatalogNamePropMatcher)
			{
				this.CatalogNamePropMatcher = CatalogNamePropMatcher;
			}

			/// <summary>
			/// Any other node type gives MatchResult.Fail. A CatalogName failure returns the
			/// child's result unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2VcatCatalogName)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2VcatCatalogName)compound;
					currResult = new MatchResult(true);
					var CatalogNamebs = CatalogNamePropMatcher.MatchCompound(node.CatalogName);
					if (!CatalogNamebs.Success)
						return CatalogNamebs;
					currResult = currResult.Combine(CatalogNamebs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// Yields one result for each way CatalogName matches from currBs, and nothing for any
            /// other node type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2VcatCatalogName)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2VcatCatalogName)compound;
                    foreach (var CatalogNamebs in this.CatalogNamePropMatcher.MultiMatchCompound(node.CatalogName, currResult, ctxt))
                    {
                        currResult = CatalogNamebs;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2VcatCatalogName _: ((@`_.CatalogName` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2VcatCatalogName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CatalogName` :");
                this.CatalogNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2AsGeneratedExpressionClause node by its Expr child.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2AsGeneratedExpressionClauseMatcher : BaseTypeMatcher
		{
			IMatcher ExprPropMatcher;

			public Db2AsGeneratedExpressionClauseMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}

			/// <summary>
			/// The type test comes first, then the Expr sub-match. Its failure is passed back as is
			/// and its success is combined into a fresh success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2AsGeneratedExpressionClause)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2AsGeneratedExpressionClause)compound;
					currResult = new MatchResult(true);
					var Exprbs = ExprPropMatcher.MatchCompound(node.Expr);
					if (!Exprbs.Success)
						return Exprbs;
					currResult = currResult.Combine(Exprbs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// Every match of Expr from the incoming bindings becomes one result for this node.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2AsGeneratedExpressionClause)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2AsGeneratedExpressionClause)compound;
                    foreach (var Exprbs in this.ExprPropMatcher.MultiMatchCompound(node.Expr, currResult, ctxt))
                    {
                        currResult = Exprbs;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2AsGeneratedExpressionClause _: ((@`_.Expr` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AsGeneratedExpressionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2AsRowChangeTimestampClause node by its type alone, since it has no property
		/// matchers.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2AsRowChangeTimestampClauseMatcher : BaseTypeMatcher
		{
			public Db2AsRowChangeTimestampClauseMatcher()
			{
			}

			/// <summary>
			/// Success depends only on the type test. The cast result is not used further.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause)compound;
					currResult = new MatchResult(true);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// For the right type, yields currBs once, unchanged, so the bindings pass through. For
            /// any other type it yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2AsRowChangeTimestampClause)compound;
                    yield return currResult;
                }
                yield break;
            }

            /// <summary>
            /// With no properties, the pattern is just "(Db2AsRowChangeTimestampClause _)" and has
            /// no ": (...)" clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AsRowChangeTimestampClause _");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2AsRowTransactionStartIdClause node by its type alone, like the row change
		/// timestamp matcher.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2AsRowTransactionStartIdClauseMatcher : BaseTypeMatcher
		{
			public Db2AsRowTransactionStartIdClauseMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause)compound;
					currResult = new MatchResult(true);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// Yields the incoming bindings once for the right type and nothing otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2AsRowTransactionStartIdClause)compound;
                    yield return currResult;
                }
                yield break;
            }

            /// <summary>
            /// Writes "(Db2AsRowTransactionStartIdClause _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AsRowTransactionStartIdClause _");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2ColumnOptionCompressSystem node by its type alone.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2ColumnOptionCompressSystemMatcher : BaseTypeMatcher
		{
			public Db2ColumnOptionCompressSystemMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem)compound;
					currResult = new MatchResult(true);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// Passes currBs through once on a type match and yields nothing on a type mismatch.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionCompressSystem)compound;
                    yield return currResult;
                }
                yield break;
            }

            /// <summary>
            /// Writes "(Db2ColumnOptionCompressSystem _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ColumnOptionCompressSystem _");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2ColumnOptionHidden node through its Keyword, which is matched as an atom
		/// and not as a child node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2ColumnOptionHiddenMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;

			public Db2ColumnOptionHiddenMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden)compound;
					currResult = new MatchResult(true);
					// MatchAtom is used because Keyword is an atom value. The compound properties
					// in this file go through MatchCompound.
					var Keywordbs = KeywordPropMatcher.MatchAtom(node.Keyword);
					if (!Keywordbs.Success)
						return Keywordbs;
					currResult = currResult.Combine(Keywordbs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden)compound;
                    // The atom form of the multi-match. Each way the keyword matches from currBs
                    // yields one result.
                    foreach (var Keywordbs in this.KeywordPropMatcher.MultiMatchAtom(node.Keyword, currResult, ctxt))
                    {
                        currResult = Keywordbs;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2ColumnOptionHidden _: ((@`_.Keyword` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ColumnOptionHidden _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2ColumnOptionInlineLength node by its Integer child, which is matched as a
		/// compound.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2ColumnOptionInlineLengthMatcher : BaseTypeMatcher
		{
			IMatcher IntegerPropMatcher;

			public Db2ColumnOptionInlineLengthMatcher(IMatcher IntegerPropMatcher)
			{
				this.IntegerPropMatcher = IntegerPropMatcher;
			}

			/// <summary>
			/// The type test comes first, then the Integer sub-match. Any failure is returned at
			/// once.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength)compound;
					currResult = new MatchResult(true);
					var Integerbs = IntegerPropMatcher.MatchCompound(node.Integer);
					if (!Integerbs.Success)
						return Integerbs;
					currResult = currResult.Combine(Integerbs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// Yields each match of Integer from currBs, and nothing for other node types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength)compound;
                    foreach (var Integerbs in this.IntegerPropMatcher.MultiMatchCompound(node.Integer, currResult, ctxt))
                    {
                        currResult = Integerbs;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2ColumnOptionInlineLength _: ((@`_.Integer` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ColumnOptionInlineLength _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                this.IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2ColumnOptionScope node by its Name child.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2ColumnOptionScopeMatcher : BaseTypeMatcher
		{
			IMatcher NamePropMatcher;

			public Db2ColumnOptionScopeMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}

			/// <summary>
			/// The Name sub-match decides the result once the type test passes.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionScope)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionScope)compound;
					currResult = new MatchResult(true);
					var Namebs = NamePropMatcher.MatchCompound(node.Name);
					if (!Namebs.Success)
						return Namebs;
					currResult = currResult.Combine(Namebs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            /// <summary>
            /// Each way Name matches from the incoming bindings gives one yielded result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionScope)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionScope)compound;
                    foreach (var Namebs in this.NamePropMatcher.MultiMatchCompound(node.Name, currResult, ctxt))
                    {
                        currResult = Namebs;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2ColumnOptionScope _: ((@`_.Name` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ColumnOptionScope _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2ColumnOptionSecuredWith node by an optional atom Column and a required
		/// compound Secured.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2ColumnOptionSecuredWithMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Wraps the Column matcher with a Specified flag. The flag says whether the pattern
			/// expects a Column value at all, and Matcher is used only when it is set.
			/// </summary>
			OptionMatcher ColumnPropMatcher;

			IMatcher SecuredPropMatcher;

			public Db2ColumnOptionSecuredWithMatcher(OptionMatcher ColumnPropMatcher, IMatcher SecuredPropMatcher)
			{
				this.ColumnPropMatcher = ColumnPropMatcher;
				this.SecuredPropMatcher = SecuredPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith)compound;
					currResult = new MatchResult(true);
					IMatchResult Columnbs;
					// Four cases: value present and matcher specified runs the atom match; both
					// absent counts as success with nothing bound; a value present with no matcher
					// specified, or the reverse, fails. For example, a node with no Column fails
					// against a pattern that names a Column.
					if (node.Column.HasValue && ColumnPropMatcher.Specified)
						Columnbs = ColumnPropMatcher.Matcher.MatchAtom(node.Column.Value);
					else if (!node.Column.HasValue && !ColumnPropMatcher.Specified)
						Columnbs = new MatchResult(true);
					else
						Columnbs = MatchResult.Fail;
					if (!Columnbs.Success)
						return Columnbs;
					currResult = currResult.Combine(Columnbs);
					// Secured is checked only after Column has succeeded, so a Column mismatch
					// never reaches the Secured matcher.
					var Securedbs = SecuredPropMatcher.MatchCompound(node.Secured);
					if (!Securedbs.Success)
						return Securedbs;
					currResult = currResult.Combine(Securedbs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2ColumnOptionSecuredWith)compound;
					IEnumerable<IMatchResult> Columnbss;
					// Builds the candidate Column results. When both the value and the matcher are
					// absent, the incoming bindings pass through as a one-item sequence so the
					// loop below still runs once.
					if (node.Column.HasValue && ColumnPropMatcher.Specified)
						Columnbss = ColumnPropMatcher.Matcher.MultiMatchAtom(node.Column.Value, currResult, ctxt);
					else if (!node.Column.HasValue && !ColumnPropMatcher.Specified)
						Columnbss = MatchResult.SingleElementSequence(currResult);
					else
						yield break;
					foreach (var Columnbs1 in Columnbss)
                    {
                        currResult = Columnbs1;
                        // Secured is matched once for each Column result, starting from that
                        // result's bindings.
                        foreach (var Securedbs in this.SecuredPropMatcher.MultiMatchCompound(node.Secured, currResult, ctxt))
                        {
                            currResult = Securedbs;
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2ColumnOptionSecuredWith _: ((@`_.Column` :A)&amp;(@`_.Secured` :B)))".
            /// The option matcher writes its own text for A, whatever Specified is set to.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ColumnOptionSecuredWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                this.ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Secured` :");
                this.SecuredPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
		/// <summary>
		/// Matches a Db2DefaultOption node whose two properties are both optional: With is an atom
		/// and DefaultOption is a compound.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Db2DefaultOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Option wrapper for the With atom. It fails whenever its presence does not agree with
			/// the node's.
			/// </summary>
			OptionMatcher WithPropMatcher;

			/// <summary>
			/// Option wrapper for the DefaultOption child node, with the same presence rule.
			/// </summary>
			OptionMatcher DefaultOptionPropMatcher;

			public Db2DefaultOptionMatcher(OptionMatcher WithPropMatcher, OptionMatcher DefaultOptionPropMatcher)
			{
				this.WithPropMatcher = WithPropMatcher;
				this.DefaultOptionPropMatcher = DefaultOptionPropMatcher;
			}

			/// <summary>
			/// Both optional properties follow the same four-case test as in the secured-with
			/// matcher. With is checked first, so its failure is returned before DefaultOption is
			/// looked at.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult currResult;
				if (compound is Miberia.DB2.Sql.Ast.Db2DefaultOption)
				{
					var node = (Miberia.DB2.Sql.Ast.Db2DefaultOption)compound;
					currResult = new MatchResult(true);
					IMatchResult Withbs;
					// With is matched as an atom only when the node has it and the pattern
					// specifies it.
					if (node.With.HasValue && WithPropMatcher.Specified)
						Withbs = WithPropMatcher.Matcher.MatchAtom(node.With.Value);
					else if (!node.With.HasValue && !WithPropMatcher.Specified)
						Withbs = new MatchResult(true);
					else
						Withbs = MatchResult.Fail;
					if (!Withbs.Success)
						return Withbs;
					currResult = currResult.Combine(Withbs);
					IMatchResult DefaultOptionbs;
					// The same presence test, but the value is matched with MatchCompound because
					// DefaultOption is a child node.
					if (node.DefaultOption.HasValue && DefaultOptionPropMatcher.Specified)
						DefaultOptionbs = DefaultOptionPropMatcher.Matcher.MatchCompound(node.DefaultOption.Value);
					else if (!node.DefaultOption.HasValue && !DefaultOptionPropMatcher.Specified)
						DefaultOptionbs = new MatchResult(true);
					else
						DefaultOptionbs = MatchResult.Fail;
					if (!DefaultOptionbs.Success)
						return DefaultOptionbs;
					currResult = currResult.Combine(DefaultOptionbs);
				}
				else
				{
					currResult = MatchResult.Fail;
				}
				return currResult;
			}

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is Miberia.DB2.Sql.Ast.Db2DefaultOption)
                {
                    var node = (Miberia.DB2.Sql.Ast.Db2DefaultOption)compound;
					IEnumerable<IMatchResult> Withbss;
					// A With presence mismatch ends the sequence before any result is yielded.
					if (node.With.HasValue && WithPropMatcher.Specified)
						Withbss = WithPropMatcher.Matcher.MultiMatchAtom(node.With.Value, currResult, ctxt);
					else if (!node.With.HasValue && !WithPropMatcher.Specified)
						Withbss = MatchResult.SingleElementSequence(currResult);
					else
						yield break;
					foreach (var Withbs1 in Withbss)
                    {
                        currResult = Withbs1;
                        IEnumerable<IMatchResult> DefaultOptionbss;
						// The DefaultOption presence test depends only on the node and the
						// matcher, not on the With bindings. So a mismatch gives the same outcome
						// on every pass, and yield break ends the whole sequence on the first one.
						if (node.DefaultOption.HasValue && DefaultOptionPropMatcher.Specified)
							DefaultOptionbss = DefaultOptionPropMatcher.Matcher.MultiMatchCompound(node.DefaultOption.Value, currResult, ctxt);
						else if (!node.DefaultOption.HasValue && !DefaultOptionPropMatcher.Specified)
							DefaultOptionbss = MatchResult.SingleElementSequence(currResult);
						else
							yield break;
						// Each DefaultOption result, built on one With result, is yielded as a
						// complete match of the node.
						foreach (var DefaultOptionbs1 in DefaultOptionbss)
                        {
                            currResult = DefaultOptionbs1;
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(Db2DefaultOption _: ((@`_.With` :A)&amp;(@`_.DefaultOption` :B)))". Both A
            /// and B come from the option matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2DefaultOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultOption` :");
                this.DefaultOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
