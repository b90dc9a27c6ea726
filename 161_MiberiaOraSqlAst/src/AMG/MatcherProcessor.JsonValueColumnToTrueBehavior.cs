/*
 * Matches Oracle SQL syntax-tree nodes against patterns built from one sub-matcher per node
 * property. Each matcher first checks the node's runtime type, then visits the properties in a
 * fixed order. Match stops at the first failing property; otherwise it folds the per-property
 * results together with Combine. MultiMatchCompound nests one foreach per property, so every
 * combination of sub-results is produced lazily, and each level starts from the result the level
 * above produced. GenerateMatchinePattern writes the same properties, in the same order, as
 * pattern text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraJsonTableNestedColumnsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one result for each way the Path, PathSpecification, ArrayStep,
			/// NestedPathName and ColumnsClause sub-matchers can jointly succeed, visited in that
			/// order and starting from currBs; a node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var resBs = currBs;
				if (compound is OraJsonTableNestedColumns)
				{
					var n = (OraJsonTableNestedColumns)compound;
					IEnumerable<IMatchResult> matchRe;

					// An optional property is matched only when the node has a value and the
					// pattern specifies a matcher for it; if both are absent, it passes without
					// change.
					if (n.Path.HasValue && this.PathPropMatcher.Specified)
					{
						matchRe = this.PathPropMatcher.Matcher.MultiMatchAtom(n.Path.Value, resBs,ctxt);
					}
					else if (!n.Path.HasValue && !this.PathPropMatcher.Specified)
					{
						// A single-element sequence keeps the nesting uniform: the next level runs
						// exactly once, with the current result unchanged.
						matchRe = MatchResult.SingleElementSequence(resBs);
					}
					else
					{
						// Presence disagrees, for example a node with a Path against a pattern
						// whose Path is unspecified. This test depends only on the node and the
						// matchers, so it is reached before anything is yielded and the whole
						// enumeration is empty.
						yield break;
					}
					// resBs is overwritten at each level. Every nested call receives the value
					// resBs holds at that moment, so each level extends the result of the
					// alternative currently chosen above it.
					foreach (var _1 in matchRe)
					{
						resBs = _1;
						// PathSpecification is a required property and is matched on every path
						// through the loops; a sub-matcher that yields nothing cuts off all deeper
						// levels for this alternative.
						foreach (var _2 in this.PathSpecificationPropMatcher.MultiMatchCompound(n.PathSpecification, resBs,ctxt))
						{
							resBs = _2;
							IEnumerable<IMatchResult> matchRe1;

							if (n.ArrayStep.HasValue && this.ArrayStepPropMatcher.Specified)
							{
								matchRe1 = this.ArrayStepPropMatcher.Matcher.MultiMatchCompound(n.ArrayStep.Value, resBs,ctxt);
							}
							else if (!n.ArrayStep.HasValue && !this.ArrayStepPropMatcher.Specified)
							{
								matchRe1 = MatchResult.SingleElementSequence(resBs);
							}
							else
							{
								yield break;
							}
							// If ArrayStep has two alternatives and every later level yields one,
							// this loop runs twice and the method yields two results.
							foreach (var _3 in matchRe1)
							{
								resBs = _3;
								IEnumerable<IMatchResult> matchRe2;

								if (n.NestedPathName.HasValue && this.NestedPathNamePropMatcher.Specified)
								{
									matchRe2 = this.NestedPathNamePropMatcher.Matcher.MultiMatchCompound(n.NestedPathName.Value, resBs,ctxt);
								}
								else if (!n.NestedPathName.HasValue && !this.NestedPathNamePropMatcher.Specified)
								{
									matchRe2 = MatchResult.SingleElementSequence(resBs);
								}
								else
								{
									yield break;
								}
								foreach (var _4 in matchRe2)
								{
									resBs = _4;
									// ColumnsClause is the last level, so each result it yields
									// has passed all five properties and is handed straight to the
									// caller.
									foreach (var _5 in this.ColumnsClausePropMatcher.MultiMatchCompound(n.ColumnsClause, resBs,ctxt))
									{
										resBs = _5;
										// Lazy yield lets a caller stop after the first complete
										// match without enumerating the remaining combinations.
										yield return resBs;
									}
								}
							}
						}
					}
				}
			} // end of MultiMatchCompound

			/// <summary>
			/// Appends text of the shape "(OraJsonTableNestedColumns _: ((@`_.Path`
			/// :P)&amp;(@`_.PathSpecification` :S)&amp;...))", with each sub-matcher writing its
			/// own fragment in place of P, S and so on.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(OraJsonTableNestedColumns _: ((@`_.Path` :");
				this.PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.PathSpecification` :");
				this.PathSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.ArrayStep` :");
				this.ArrayStepPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.NestedPathName` :");
				this.NestedPathNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.ColumnsClause` :");
				this.ColumnsClausePropMatcher.GenerateMatchinePattern(builder);
				// Closes the last property group, the conjunction and the outer type group opened
				// by the first Append.
				builder.Append(")))");
			} // end of GenerateMatchinePattern
		} // end of OraJsonTableNestedColumnsMatcher



		/// <summary>
		/// Matches OraJsonValueColumn nodes on ColumnName, DataType, Truncate, Path,
		/// ColumnPathSpecification and the OnEmptyError sequence, in that order.
		/// </summary>
		public class OraJsonValueColumnMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Required sub-matcher: ColumnName must always match.
			/// </summary>
			IMatcher ColumnNamePropMatcher;

			/// <summary>
			/// The OptionMatcher fields pair a Specified flag with a Matcher, and the node's
			/// property must be present exactly when Specified is true.
			/// </summary>
			OptionMatcher DataTypePropMatcher;

			OptionMatcher TruncatePropMatcher;

			OptionMatcher PathPropMatcher;

			OptionMatcher ColumnPathSpecificationPropMatcher;

			/// <summary>
			/// Sequence matcher applied to the node's whole OnEmptyError list rather than to a
			/// single element.
			/// </summary>
			ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher;

			/// <summary>
			/// Stores the sub-matchers as given; the constructor neither checks them nor copies
			/// them.
			/// </summary>
			public OraJsonValueColumnMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher TruncatePropMatcher, OptionMatcher PathPropMatcher, OptionMatcher ColumnPathSpecificationPropMatcher, ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher)
			{
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.TruncatePropMatcher = TruncatePropMatcher;
				this.PathPropMatcher = PathPropMatcher;
				this.ColumnPathSpecificationPropMatcher = ColumnPathSpecificationPropMatcher;
				this.OnEmptyErrorPropMatcher = OnEmptyErrorPropMatcher;
			}


			/// <summary>
			/// Single-result match. On the first failing property, that property's failed result is
			/// returned as is and anything combined so far is dropped. If every property passes,
			/// the returned result is the Combine of all per-property results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retMatch;
				if (compound is OraJsonValueColumn)
				{
					IMatchResult tempMatch;

					var n = (OraJsonValueColumn)compound;

					// Starting from a successful empty result lets each property be folded in the
					// same way with Combine.
					retMatch = new MatchResult(true);

					//matching property var: ColumnName
					tempMatch = ColumnNamePropMatcher.MatchCompound(n.ColumnName);

					// Returns before later properties are examined, so a ColumnName mismatch never
					// calls the DataType or any later sub-matcher.
					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: SqlDataType DataType
					if (n.DataType.HasValue && this.DataTypePropMatcher.Specified)
					{
						// DataType and ColumnPathSpecification go through MatchCompound, while
						// Truncate and Path go through MatchAtom, following the form each property
						// takes on the node.
						tempMatch = this.DataTypePropMatcher.Matcher.MatchCompound(n.DataType.Value);
					}
					else if (!n.DataType.HasValue && !this.DataTypePropMatcher.Specified)
					{
						// Both absent counts as a match, but adds nothing to the combined result
						// beyond success.
						tempMatch = new MatchResult(true);
					}
					else
					{
						// A node value with no pattern matcher, or a pattern matcher with no node
						// value, fails the match.
						tempMatch = MatchResult.Fail;
					}

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: Truncate
					if (n.Truncate.HasValue && this.TruncatePropMatcher.Specified)
					{
						tempMatch = this.TruncatePropMatcher.Matcher.MatchAtom(n.Truncate.Value);
					}
					else if (!n.Truncate.HasValue && !this.TruncatePropMatcher.Specified)
					{
						tempMatch = new MatchResult(true);
					}
					else
					{
						tempMatch = MatchResult.Fail;
					}

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: SqlKeyword{0,1} Path
					if (n.Path.HasValue && this.PathPropMatcher.Specified)
					{
						tempMatch = this.PathPropMatcher.Matcher.MatchAtom(n.Path.Value);
					}
					else if (!n.Path.HasValue && !this.PathPropMatcher.Specified)
					{
						tempMatch = new MatchResult(true);
					}
					else
					{
						tempMatch = MatchResult.Fail;
					}

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: SqlLiteralExpr{0,1} ColumnPathSpecification
					if (n.ColumnPathSpecification.HasValue && this.ColumnPathSpecificationPropMatcher.Specified)
					{
						tempMatch = this.ColumnPathSpecificationPropMatcher.Matcher.MatchCompound(n.ColumnPathSpecification.Value);
					}
					else if (!n.ColumnPathSpecification.HasValue && !this.ColumnPathSpecificationPropMatcher.Specified)
					{
						tempMatch = new MatchResult(true);
					}
					else
					{
						tempMatch = MatchResult.Fail;
					}

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property seq prop var: OnEmptyError
					tempMatch = this.OnEmptyErrorPropMatcher.Match(0,n.OnEmptyError);
					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);
				} // end if compound is OraJsonValueColumn
				else
				{
					// A node of any other type fails immediately, without running any sub-matcher.
					retMatch = MatchResult.Fail;
				}
				return retMatch;
			} // end of Match


			/// <summary>
			/// Backtracking version of Match over the same six properties in the same order. It
			/// yields every combined result reachable from currBs, and yields nothing for a node of
			/// another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var resBs = currBs;
				if (compound is OraJsonValueColumn)
				{
					var n = (OraJsonValueColumn)compound;
					// ColumnName may itself produce several results; each one seeds a separate run
					// of the deeper levels.
					foreach (var _1 in this.ColumnNamePropMatcher.MultiMatchCompound(n.ColumnName, resBs,ctxt))
					{
						resBs = _1;
						IEnumerable<IMatchResult> matchRe;

						if (n.DataType.HasValue && this.DataTypePropMatcher.Specified)
						{
							matchRe = this.DataTypePropMatcher.Matcher.MultiMatchCompound(n.DataType.Value, resBs,ctxt);
						}
						else if (!n.DataType.HasValue && !this.DataTypePropMatcher.Specified)
						{
							matchRe = MatchResult.SingleElementSequence(resBs);
						}
						else
						{
							// As in the other optional checks, a presence mismatch ends the
							// enumeration before anything is yielded.
							yield break;
						}
						foreach (var _2 in matchRe)
						{
							resBs = _2;
							IEnumerable<IMatchResult> matchRe1;

							if (n.Truncate.HasValue && this.TruncatePropMatcher.Specified)
							{
								matchRe1 = this.TruncatePropMatcher.Matcher.MultiMatchAtom(n.Truncate.Value, resBs,ctxt);
							}
							else if (!n.Truncate.HasValue && !this.TruncatePropMatcher.Specified)
							{
								matchRe1 = MatchResult.SingleElementSequence(resBs);
							}
							else
							{
								yield break;
							}
							foreach (var _3 in matchRe1)
							{
								resBs = _3;
								IEnumerable<IMatchResult> matchRe2;

								if (n.Path.HasValue && this.PathPropMatcher.Specified)
								{
									matchRe2 = this.PathPropMatcher.Matcher.MultiMatchAtom(n.Path.Value, resBs,ctxt);
								}
								else if (!n.Path.HasValue && !this.PathPropMatcher.Specified)
								{
									matchRe2 = MatchResult.SingleElementSequence(resBs);
								}
								else
								{
									yield break;
								}
								foreach (var _4 in matchRe2)
								{
									resBs = _4;
									IEnumerable<IMatchResult> matchRe3;

									if (n.ColumnPathSpecification.HasValue && this.ColumnPathSpecificationPropMatcher.Specified)
									{
										matchRe3 = this.ColumnPathSpecificationPropMatcher.Matcher.MultiMatchCompound(n.ColumnPathSpecification.Value, resBs,ctxt);
									}
									else if (!n.ColumnPathSpecification.HasValue && !this.ColumnPathSpecificationPropMatcher.Specified)
									{
										matchRe3 = MatchResult.SingleElementSequence(resBs);
									}
									else
									{
										yield break;
									}
									foreach (var _5 in matchRe3)
									{
										resBs = _5;
										// The sequence matcher on OnEmptyError is the innermost
										// level; every result it yields is a complete match for
										// the column.
										foreach (var _6 in this.OnEmptyErrorPropMatcher.MultiMatch(0, n.OnEmptyError, resBs,ctxt))
										{
											resBs = _6;
											yield return resBs;
										}
									}
								}
							}
						}
					}
				}
			} // end of MultiMatchCompound

			/// <summary>
			/// Produces "(OraJsonValueColumn _: ((@`_.ColumnName`
			/// :...)&amp;...&amp;(@`_.OnEmptyError` :...)))". The property order must stay the same
			/// as in Match and MultiMatchCompound so the text describes the same pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(OraJsonValueColumn _: ((@`_.ColumnName` :");
				this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.Truncate` :");
				this.TruncatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.Path` :");
				this.PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.ColumnPathSpecification` :");
				this.ColumnPathSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.OnEmptyError` :");
				this.OnEmptyErrorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")))");
			} // end of GenerateMatchinePattern
		} // end of OraJsonValueColumnMatcher



		/// <summary>
		/// Matches OraNestedClause nodes on TableRefence, Path, Identifier, Ext, EmptyErrorClause,
		/// ColumnsClause and CorrelationName, in that order. TableRefence, Identifier,
		/// ColumnsClause and EmptyErrorClause are required; the other three are optional.
		/// </summary>
		public class OraNestedClauseMatcher : BaseTypeMatcher
		{
			IMatcher TableRefencePropMatcher;

			OptionMatcher PathPropMatcher;

			IMatcher IdentifierPropMatcher;

			OptionMatcher ExtPropMatcher;

			/// <summary>
			/// Applied to the whole EmptyErrorClause list of the node.
			/// </summary>
			ISeqMatcher<SqlJsonTableBehavior> EmptyErrorClausePropMatcher;

			IMatcher ColumnsClausePropMatcher;

			OptionMatcher CorrelationNamePropMatcher;

			public OraNestedClauseMatcher(IMatcher TableRefencePropMatcher, OptionMatcher PathPropMatcher, IMatcher IdentifierPropMatcher, OptionMatcher ExtPropMatcher, ISeqMatcher<SqlJsonTableBehavior> EmptyErrorClausePropMatcher, IMatcher ColumnsClausePropMatcher, OptionMatcher CorrelationNamePropMatcher)
			{
				this.TableRefencePropMatcher = TableRefencePropMatcher;
				this.PathPropMatcher = PathPropMatcher;
				this.IdentifierPropMatcher = IdentifierPropMatcher;
				this.ExtPropMatcher = ExtPropMatcher;
				this.EmptyErrorClausePropMatcher = EmptyErrorClausePropMatcher;
				this.ColumnsClausePropMatcher = ColumnsClausePropMatcher;
				this.CorrelationNamePropMatcher = CorrelationNamePropMatcher;
			}


			/// <summary>
			/// Checks the seven properties in order and returns the first failure unchanged. If all
			/// pass, it returns the successful Combine of their results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retMatch;
				if (compound is OraNestedClause)
				{
					IMatchResult tempMatch;

					var n = (OraNestedClause)compound;

					retMatch = new MatchResult(true);

					//matching property var: TableRefence
					tempMatch = TableRefencePropMatcher.MatchCompound(n.TableRefence);

					// A TableRefence mismatch ends the match before the Path option is inspected.
					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: Path
					if (n.Path.HasValue && this.PathPropMatcher.Specified)
					{
						tempMatch = this.PathPropMatcher.Matcher.MatchAtom(n.Path.Value);
					}
					else if (!n.Path.HasValue && !this.PathPropMatcher.Specified)
					{
						tempMatch = new MatchResult(true);
					}
					else
					{
						tempMatch = MatchResult.Fail;
					}

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: Identifier
					tempMatch = this.IdentifierPropMatcher.MatchAtom(n.Identifier);

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: Ext
					if (n.Ext.HasValue && this.ExtPropMatcher.Specified)
					{
						tempMatch = this.ExtPropMatcher.Matcher.MatchCompound(n.Ext.Value);
					}
					else if (!n.Ext.HasValue && !this.ExtPropMatcher.Specified)
					{
						tempMatch = new MatchResult(true);
					}
					else
					{
						tempMatch = MatchResult.Fail;
					}

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property seq prop var: EmptyErrorClause
					tempMatch = this.EmptyErrorClausePropMatcher.Match(0,n.EmptyErrorClause);
					// EmptyErrorClause is matched as a whole list, between Ext and ColumnsClause,
					// following the property order.
					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: ColumnsClause
					tempMatch = ColumnsClausePropMatcher.MatchCompound(n.ColumnsClause);

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);

					//matching property var: CorrelationName
					if (n.CorrelationName.HasValue && this.CorrelationNamePropMatcher.Specified)
					{
						tempMatch = this.CorrelationNamePropMatcher.Matcher.MatchCompound(n.CorrelationName.Value);
					}
					else if (!n.CorrelationName.HasValue && !this.CorrelationNamePropMatcher.Specified)
					{
						tempMatch = new MatchResult(true);
					}
					else
					{
						tempMatch = MatchResult.Fail;
					}

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);
				} // end if compound is OraNestedClause
				else
				{
					// Type mismatch: the result is the shared Fail value, with no property
					// matched.
					retMatch = MatchResult.Fail;
				}
				return retMatch;
			} // end of Match


			/// <summary>
			/// Enumerates all consistent combinations of the seven property matches. Results flow
			/// from TableRefence down to CorrelationName, and only a result that completes all
			/// seven levels is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var resBs = currBs;
				if (compound is OraNestedClause)
				{
					var n = (OraNestedClause)compound;
					foreach (var _1 in this.TableRefencePropMatcher.MultiMatchCompound(n.TableRefence, resBs,ctxt))
					{
						resBs = _1;
						IEnumerable<IMatchResult> matchRe;

						if (n.Path.HasValue && this.PathPropMatcher.Specified)
						{
							matchRe = this.PathPropMatcher.Matcher.MultiMatchAtom(n.Path.Value, resBs,ctxt);
						}
						else if (!n.Path.HasValue && !this.PathPropMatcher.Specified)
						{
							matchRe = MatchResult.SingleElementSequence(resBs);
						}
						else
						{
							yield break;
						}
						foreach (var _2 in matchRe)
						{
							resBs = _2;
							foreach (var _3 in this.IdentifierPropMatcher.MultiMatchAtom(n.Identifier, resBs,ctxt))
							{
								resBs = _3;
								IEnumerable<IMatchResult> matchRe1;

								if (n.Ext.HasValue && this.ExtPropMatcher.Specified)
								{
									matchRe1 = this.ExtPropMatcher.Matcher.MultiMatchCompound(n.Ext.Value, resBs,ctxt);
								}
								else if (!n.Ext.HasValue && !this.ExtPropMatcher.Specified)
								{
									matchRe1 = MatchResult.SingleElementSequence(resBs);
								}
								else
								{
									yield break;
								}
								foreach (var _4 in matchRe1)
								{
									resBs = _4;
									// EmptyErrorClause sits between Ext and ColumnsClause, so its
									// matcher receives the result that already includes the
									// TableRefence, Path, Identifier and Ext matches.
									foreach (var _5 in this.EmptyErrorClausePropMatcher.MultiMatch(0, n.EmptyErrorClause, resBs,ctxt))
									{
										resBs = _5;
										foreach (var _6 in this.ColumnsClausePropMatcher.MultiMatchCompound(n.ColumnsClause, resBs,ctxt))
										{
											resBs = _6;
											IEnumerable<IMatchResult> matchRe2;

											if (n.CorrelationName.HasValue && this.CorrelationNamePropMatcher.Specified)
											{
												matchRe2 = this.CorrelationNamePropMatcher.Matcher.MultiMatchCompound(n.CorrelationName.Value, resBs,ctxt);
											}
											else if (!n.CorrelationName.HasValue && !this.CorrelationNamePropMatcher.Specified)
											{
												matchRe2 = MatchResult.SingleElementSequence(resBs);
											}
											else
											{
												// A CorrelationName presence mismatch is caught on
												// the first pass through the outer loops, so nothing
												// has been yielded when the enumeration ends.
												yield break;
											}
											foreach (var _7 in matchRe2)
											{
												resBs = _7;
												yield return resBs;
											}
										}
									}
								}
							}
						}
					}
				}
			} // end of MultiMatchCompound

			/// <summary>
			/// Writes the seven property groups joined by "&amp;", in the same order as Match,
			/// inside "(OraNestedClause _: (...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(OraNestedClause _: ((@`_.TableRefence` :");
				this.TableRefencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.Path` :");
				this.PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.Identifier` :");
				this.IdentifierPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.Ext` :");
				this.ExtPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.EmptyErrorClause` :");
				this.EmptyErrorClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.ColumnsClause` :");
				this.ColumnsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")&(@`_.CorrelationName` :");
				this.CorrelationNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")))");
			} // end of GenerateMatchinePattern
		} // end of OraNestedClauseMatcher



		/// <summary>
		/// Matches OraNestedIdentifierPath nodes on their single PathExpression property.
		/// </summary>
		public class OraNestedIdentifierPathMatcher : BaseTypeMatcher
		{
			IMatcher PathExpressionPropMatcher;

			public OraNestedIdentifierPathMatcher(IMatcher PathExpressionPropMatcher)
			{
				this.PathExpressionPropMatcher = PathExpressionPropMatcher;
			}


			/// <summary>
			/// The result is the PathExpression match combined with an initial success, or Fail for
			/// a node of another type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retMatch;
				if (compound is OraNestedIdentifierPath)
				{
					IMatchResult tempMatch;

					var n = (OraNestedIdentifierPath)compound;

					retMatch = new MatchResult(true);

					//matching property var: PathExpression
					tempMatch = this.PathExpressionPropMatcher.MatchCompound(n.PathExpression);

					if (!tempMatch.Success) { return tempMatch; }
					retMatch = retMatch.Combine(tempMatch);
				} // end if compound is OraNestedIdentifierPath
				else
				{
					retMatch = MatchResult.Fail;
				}
				return retMatch;
			} // end of Match


			/// <summary>
			/// Passes through every result the PathExpression matcher yields for the node, each of
			/// which extends currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var resBs = currBs;
				if (compound is OraNestedIdentifierPath)
				{
					var n = (OraNestedIdentifierPath)compound;
					foreach (var _1 in this.PathExpressionPropMatcher.MultiMatchCompound(n.PathExpression, resBs,ctxt))
					{
						resBs = _1;
						yield return resBs;
					}
				}
			} // end of MultiMatchCompound

			/// <summary>
			/// Built from separate Append calls, but the text has the same shape as the other
			/// matchers: "(OraNestedIdentifierPath _: ((@`_.PathExpression` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraNestedIdentifierPath _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PathExpression` :");
				this.PathExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("))");
			} // end of GenerateMatchinePattern
		} // end of OraNestedIdentifierPathMatcher



		public partial class OraTrueBehaviorMatcher
		{
			/// <summary>
			/// Takes no sub-matchers, because OraTrueBehavior is matched on its type alone.
			/// </summary>
			public OraTrueBehaviorMatcher()
			{
			}


			/// <summary>
			/// Succeeds for any OraTrueBehavior node and fails for anything else; there are no
			/// properties to examine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult retMatch;
				if (compound is OraTrueBehavior)
				{
					var n = (OraTrueBehavior)compound;

					// The success carries nothing to combine, since no property matchers run.
					retMatch = new MatchResult(true);
				} // end if compound is OraTrueBehavior
				else
				{
					retMatch = MatchResult.Fail;
				}
				return retMatch;
			} // end of Match


			/// <summary>
			/// Yields currBs unchanged exactly once for an OraTrueBehavior node, so this matcher
			/// adds no alternatives of its own when nested inside a larger match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var resBs = currBs;
				if (compound is OraTrueBehavior)
				{
					var n = (OraTrueBehavior)compound;
					yield return resBs;
				}
				else
				{
					// Any other node type ends the sequence with no results.
					yield break;
				}
			} // end of MultiMatchCompound
		} // end of OraTrueBehaviorMatcher
	} // end of class MatcherProcessor
} // end of namespace Miberia.Ora.Sql.Ast.AMG
