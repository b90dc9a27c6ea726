/*
 * Matches syntax-tree nodes against patterns built from per-property sub-matchers. Each matcher
 * stores the sub-matchers it is given and checks a node's runtime type before looking at any
 * property. Match returns one pass/fail result: it combines property results in a fixed order and
 * stops at the first failure. MultiMatchCompound lazily lists every combination of property
 * matches. It passes the running result and the shared context down through nested loops in the
 * same order. GenerateMatchinePattern, where present, appends a textual form of the pattern that
 * lists the properties in that same order.
 */
using A = Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	/// <summary>
	/// Matches a TdUpdateStatement node by checking six properties in this order: UpdateStart,
	/// WithIsolatedLoading, TargetTable, FromNode, SetClause, UpdateOptions. Match,
	/// MultiMatchCompound and GenerateMatchinePattern all visit the properties in this order.
	/// </summary>
	public class TdUpdateStatementMatcher : A.BaseTypeMatcher
	{
		private A.IMatcher UpdateStartPropMatcher;
		/// <summary>
		/// An OptionMatcher says whether the property is expected (Specified) and holds the Matcher
		/// to use when it is. WithIsolatedLoading and FromNode are the two optional properties of
		/// this node.
		/// </summary>
		private A.OptionMatcher WithIsolatedLoadingPropMatcher;
		/// <summary>
		/// Sequence matchers take a start index and the whole list. Every call site here passes 0,
		/// so the list is matched from its first element.
		/// </summary>
		private A.ISeqMatcher<Miberia.AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher;
		private A.OptionMatcher FromNodePropMatcher;
		private A.IMatcher SetClausePropMatcher;
		private A.ISeqMatcher<Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher;

		/// <summary>
		/// Stores the sub-matchers as given, without checks. A full match dereferences all six, so
		/// none of them may be null.
		/// </summary>
		public TdUpdateStatementMatcher(A.IMatcher UpdateStartPropMatcher, A.OptionMatcher WithIsolatedLoadingPropMatcher, A.ISeqMatcher<Miberia.AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher, A.OptionMatcher FromNodePropMatcher, A.IMatcher SetClausePropMatcher, A.ISeqMatcher<Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher)
		{
			this.UpdateStartPropMatcher = UpdateStartPropMatcher;
			this.WithIsolatedLoadingPropMatcher = WithIsolatedLoadingPropMatcher;
			this.TargetTablePropMatcher = TargetTablePropMatcher;
			this.FromNodePropMatcher = FromNodePropMatcher;
			this.SetClausePropMatcher = SetClausePropMatcher;
			this.UpdateOptionsPropMatcher = UpdateOptionsPropMatcher;
		}

		/// <summary>
		/// Returns Fail for a node of any other type. Otherwise it starts from success and folds
		/// each property result in with Combine. The first failing property's own result is
		/// returned at once, so later properties are not examined and the partial combination is
		/// dropped.
		/// </summary>
		public override A.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			// Holds the combined result of all properties checked so far.
			A.IMatchResult result;
			if(compound is Miberia.T12Data.Sql.Ast.TdUpdateStatement)
			{
				// Holds the latest property's result, which is either merged into the combined
				// result or returned as the failure.
				A.IMatchResult tempBs;
				Miberia.T12Data.Sql.Ast.TdUpdateStatement compoundTyped = (Miberia.T12Data.Sql.Ast.TdUpdateStatement)compound;
				// Seeding with success gives Combine a base before any property has been checked.
				result = new A.MatchResult(true);
				tempBs = UpdateStartPropMatcher.MatchCompound(compoundTyped.UpdateStart);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				// Optional properties follow a presence rule: the node value and the option
				// matcher must agree. A present value with a Specified matcher recurses into the
				// sub-matcher. An absent value with an unspecified matcher succeeds with no check.
				// Any mismatch fails. For example, a statement without WithIsolatedLoading fails
				// against a pattern whose option is Specified.
				if(compoundTyped.WithIsolatedLoading.HasValue && WithIsolatedLoadingPropMatcher.Specified)
				{
					tempBs = WithIsolatedLoadingPropMatcher.Matcher.MatchCompound(compoundTyped.WithIsolatedLoading.Value);
				}
				else if(!compoundTyped.WithIsolatedLoading.HasValue && !WithIsolatedLoadingPropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				// The target list is handed over whole, starting at index 0, and the sequence
				// matcher decides how its elements line up.
				tempBs = TargetTablePropMatcher.Match(0, compoundTyped.TargetTable);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				// Same presence rule as WithIsolatedLoading, applied to FromNode.
				if(compoundTyped.FromNode.HasValue && FromNodePropMatcher.Specified)
				{
					tempBs = FromNodePropMatcher.Matcher.MatchCompound(compoundTyped.FromNode.Value);
				}
				else if(!compoundTyped.FromNode.HasValue && !FromNodePropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				// SetClause is required, so it goes straight to its matcher with no presence
				// check.
				tempBs = SetClausePropMatcher.MatchCompound(compoundTyped.SetClause);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				// UpdateOptions is matched like TargetTable, as a whole list from index 0.
				tempBs = UpdateOptionsPropMatcher.Match(0, compoundTyped.UpdateOptions);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
			}
			else result = A.MatchResult.Fail;
			// Here the result is either the combination of all six property results or Fail for a
			// node of another type.
			return result;
		}

		/// <summary>
		/// Lists every way the node can match, given the bindings already made in currBs and the
		/// shared context. Properties are matched in nested loops, with each level feeding its
		/// current result into the next sub-matcher. A yielded result therefore carries the
		/// bindings of all six properties. A node of another type yields nothing. Results are
		/// produced lazily, with the innermost property varying fastest.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<A.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, A.IMatchResult currBs, A.IMatchContext ctxt)
		{
			// The running result. Each loop body first resets it from its own current element
			// before going deeper, so an inner level never starts from a leftover value of an
			// earlier branch.
			A.IMatchResult baseBs = currBs;
			if(compound is Miberia.T12Data.Sql.Ast.TdUpdateStatement)
			{
				Miberia.T12Data.Sql.Ast.TdUpdateStatement compoundTyped = (Miberia.T12Data.Sql.Ast.TdUpdateStatement)compound;
				// If UpdateStart cannot match, this loop never runs and the sequence is empty.
				foreach(A.IMatchResult UpdateStartPropResult in UpdateStartPropMatcher.MultiMatchCompound(compoundTyped.UpdateStart, baseBs, ctxt))
				{
					baseBs = UpdateStartPropResult;
					System.Collections.Generic.IEnumerable<A.IMatchResult> WithIsolatedLoadingPropResult;
					// The presence check depends only on the node and the matcher, not on the
					// bindings. It is reached before anything has been yielded, so yield break on
					// a mismatch ends the whole sequence with no results, which corresponds to
					// Fail in Match.
					if(compoundTyped.WithIsolatedLoading.HasValue && WithIsolatedLoadingPropMatcher.Specified)
					{
						WithIsolatedLoadingPropResult = WithIsolatedLoadingPropMatcher.Matcher.MultiMatchCompound(compoundTyped.WithIsolatedLoading.Value, baseBs, ctxt);
					}
					else if(!compoundTyped.WithIsolatedLoading.HasValue && !WithIsolatedLoadingPropMatcher.Specified)
					{
						// When the value and the option are both absent, the current result is
						// passed through unchanged as a one-element sequence, so the loop below
						// still runs exactly once.
						WithIsolatedLoadingPropResult = A.MatchResult.SingleElementSequence(baseBs);
					}
					else yield break;
					foreach(A.IMatchResult WithIsolatedLoadingPropResultTyped in WithIsolatedLoadingPropResult)
					{
						System.Collections.Generic.IEnumerable<A.IMatchResult> FromNodePropResult;
						baseBs = WithIsolatedLoadingPropResultTyped;
						// TargetTable is enumerated for each WithIsolatedLoading alternative, from
						// index 0 of the list.
						foreach(A.IMatchResult TargetTablePropResult in TargetTablePropMatcher.MultiMatch(0, compoundTyped.TargetTable, baseBs, ctxt))
						{
							baseBs = TargetTablePropResult;
							// Same presence rule for FromNode. A mismatch is also first reached
							// before any yield, so the sequence ends empty.
							if(compoundTyped.FromNode.HasValue && FromNodePropMatcher.Specified)
							{
								FromNodePropResult = FromNodePropMatcher.Matcher.MultiMatchCompound(compoundTyped.FromNode.Value, baseBs, ctxt);
							}
							else if(!compoundTyped.FromNode.HasValue && !FromNodePropMatcher.Specified)
							{
								FromNodePropResult = A.MatchResult.SingleElementSequence(baseBs);
							}
							else yield break;
							foreach(A.IMatchResult FromNodePropResultTyped in FromNodePropResult)
							{
								baseBs = FromNodePropResultTyped;
								// SetClause alternatives are tried for each FromNode branch.
								foreach(A.IMatchResult SetClausePropResult in SetClausePropMatcher.MultiMatchCompound(compoundTyped.SetClause, baseBs, ctxt))
								{
									baseBs = SetClausePropResult;
									// UpdateOptions is matched from index 0, as in Match.
									foreach(A.IMatchResult UpdateOptionsPropResult in UpdateOptionsPropMatcher.MultiMatch(0, compoundTyped.UpdateOptions, baseBs, ctxt))
									{
										baseBs = UpdateOptionsPropResult;
										// The number of results is the product of the alternatives
										// each level gives for its branch, and a level that gives
										// none prunes that branch. For example, if UpdateStart
										// gives 2 and every other level gives 1, two results come
										// out.
										yield return baseBs;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends the node label followed by an And group with one parenthesised clause per
		/// property. Each sub-matcher writes its own text in place. With sub-pattern texts P1 to P6
		/// the output is (TdUpdateStatement _: ((@`_.UpdateStart`
		/// :P1)&amp;(@`_.WithIsolatedLoading` :P2)&amp;...&amp;(@`_.UpdateOptions` :P6))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("("); // choice
			builder.Append("TdUpdateStatement _"); // node label
			// match filter condition
			builder.Append(": ("); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.UpdateStart` :");
			UpdateStartPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.WithIsolatedLoading` :");
			// Optional properties still get a clause, and the text inside it comes from the option
			// matcher.
			WithIsolatedLoadingPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.TargetTable` :"); // Sequence
			TargetTablePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.FromNode` :");
			FromNodePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.SetClause` :");
			SetClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.UpdateOptions` :"); // Sequence
			UpdateOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			// Closes the group opened by ": ("; the next line closes the parenthesis opened first.
			builder.Append(")"); // match filter condition
			builder.Append(")"); // choice
		}
	}
	/// <summary>
	/// Matches a node whose WhereOrAll property is a two-way choice. Kind 1 carries a compound in
	/// Value1 and Kind 2 an atom in Value2.
	/// </summary>
	public class TdUpdateWhereOrAllOptionMatcher : A.BaseTypeMatcher
	{
		/// <summary>
		/// Carries the Kind it expects and one Matcher, which is applied to whichever value that
		/// Kind selects.
		/// </summary>
		private A.ChoiceMatcher WhereOrAllPropMatcher;

		public TdUpdateWhereOrAllOptionMatcher(A.ChoiceMatcher WhereOrAllPropMatcher)
		{
			this.WhereOrAllPropMatcher = WhereOrAllPropMatcher;
		}

		/// <summary>
		/// The node's Kind must first equal the matcher's Kind. Then Kind 1 uses MatchCompound on
		/// Value1 and Kind 2 uses MatchAtom on Value2. Any other Kind fails. For example, node Kind
		/// 2 against matcher Kind 1 fails without calling the sub-matcher.
		/// </summary>
		public override A.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			A.IMatchResult result;
			if(compound is Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption)
			{
				Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption compoundTyped = (Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption)compound;
				result = new A.MatchResult(true);
				A.IMatchResult tempBs;
				if(compoundTyped.WhereOrAll.Kind == WhereOrAllPropMatcher.Kind)
				{
					if(compoundTyped.WhereOrAll.Kind == 1)
					{
						tempBs = WhereOrAllPropMatcher.Matcher.MatchCompound(compoundTyped.WhereOrAll.Value1);
					}
					else if(compoundTyped.WhereOrAll.Kind == 2)
					{
						tempBs = WhereOrAllPropMatcher.Matcher.MatchAtom(compoundTyped.WhereOrAll.Value2);
					}
					else tempBs = A.MatchResult.Fail;
				}
				else tempBs = A.MatchResult.Fail;
				// With a single property, the failing result is returned as is and a success is
				// combined into the seed.
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
			}
			else result = A.MatchResult.Fail;
			return result;
		}

		/// <summary>
		/// Uses the same Kind dispatch as Match. A Kind mismatch falls through and yields nothing,
		/// and an equal but unsupported Kind stops at yield break, also with nothing yielded. Every
		/// result of the chosen sub-matcher is passed on unchanged.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<A.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, A.IMatchResult currBs, A.IMatchContext ctxt)
		{
			A.IMatchResult baseBs = currBs;
			if(compound is Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption)
			{
				Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption compoundTyped = (Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption)compound;
				if(compoundTyped.WhereOrAll.Kind == WhereOrAllPropMatcher.Kind)
				{
					System.Collections.Generic.IEnumerable<A.IMatchResult> WhereOrAllPropResult;
					if(compoundTyped.WhereOrAll.Kind == 1)
					{
						WhereOrAllPropResult = WhereOrAllPropMatcher.Matcher.MultiMatchCompound(compoundTyped.WhereOrAll.Value1, baseBs, ctxt);
					}
					else if(compoundTyped.WhereOrAll.Kind == 2)
					{
						WhereOrAllPropResult = WhereOrAllPropMatcher.Matcher.MultiMatchAtom(compoundTyped.WhereOrAll.Value2, baseBs, ctxt);
					}
					else yield break;
					foreach(A.IMatchResult WhereOrAllPropResultTyped in WhereOrAllPropResult)
					{
						baseBs = WhereOrAllPropResultTyped;
						yield return baseBs;
					}
				}
			}
		}

		/// <summary>
		/// With sub-pattern text P, the output is (TdUpdateWhereOrAllOption _: ((@`_.WhereOrAll`
		/// :P))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("("); // choice
			builder.Append("TdUpdateWhereOrAllOption _"); // node label
			// match filter condition
			builder.Append(": ("); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.WhereOrAll` :"); // ChoiceMatcher
			WhereOrAllPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append(")"); // match filter condition
			builder.Append(")"); // choice
		}
	}
	/// <summary>
	/// Matches TdUpdKeywordStart by type alone. The node's content is not inspected, so any
	/// instance of that type matches.
	/// </summary>
	public class TdUpdKeywordStartMatcher : A.BaseTypeMatcher
	{
		public TdUpdKeywordStartMatcher()
		{
		}

		public override A.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			A.IMatchResult result;
			if(compound is Miberia.T12Data.Sql.Ast.TdUpdKeywordStart)
			{
				Miberia.T12Data.Sql.Ast.TdUpdKeywordStart compoundTyped = (Miberia.T12Data.Sql.Ast.TdUpdKeywordStart)compound;
				// No properties are checked, so the type test alone decides success.
				result = new A.MatchResult(true);
			}
			else result = A.MatchResult.Fail;
			return result;
		}

		/// <summary>
		/// On a type match, yields the incoming result once and unchanged, adding no bindings. For
		/// any other node it yields nothing.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<A.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, A.IMatchResult currBs, A.IMatchContext ctxt)
		{
			A.IMatchResult baseBs = currBs;
			if(compound is Miberia.T12Data.Sql.Ast.TdUpdKeywordStart)
			{
				Miberia.T12Data.Sql.Ast.TdUpdKeywordStart compoundTyped = (Miberia.T12Data.Sql.Ast.TdUpdKeywordStart)compound;
				yield return baseBs;
			}
			else yield break;
		}

		/// <summary>
		/// Has no filter condition and emits only the label: (TdUpdKeywordStart _).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("("); // choice
			builder.Append("TdUpdKeywordStart _"); // node label
			builder.Append(")"); // choice
		}
	}
	/// <summary>
	/// Matches TdBatchReferencesSpecification through four optional atom properties (With, No,
	/// Check, Option_), then the required ReferencedTableAndColumns and the Options list, in that
	/// order.
	/// </summary>
	public class TdBatchReferencesSpecificationMatcher : A.BaseTypeMatcher
	{
		private A.OptionMatcher WithPropMatcher;
		private A.OptionMatcher NoPropMatcher;
		private A.OptionMatcher CheckPropMatcher;
		private A.OptionMatcher Option_PropMatcher;
		private A.IMatcher ReferencedTableAndColumnsPropMatcher;
		private A.ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> OptionsPropMatcher;

		public TdBatchReferencesSpecificationMatcher(A.OptionMatcher WithPropMatcher, A.OptionMatcher NoPropMatcher, A.OptionMatcher CheckPropMatcher, A.OptionMatcher Option_PropMatcher, A.IMatcher ReferencedTableAndColumnsPropMatcher, A.ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> OptionsPropMatcher)
		{
			this.WithPropMatcher = WithPropMatcher;
			this.NoPropMatcher = NoPropMatcher;
			this.CheckPropMatcher = CheckPropMatcher;
			this.Option_PropMatcher = Option_PropMatcher;
			this.ReferencedTableAndColumnsPropMatcher = ReferencedTableAndColumnsPropMatcher;
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		/// <summary>
		/// The four optional properties hold atoms, so their matchers are called with MatchAtom,
		/// not MatchCompound. The rest mirrors the update-statement Match: the first failure is
		/// returned as is, and successes are combined in order.
		/// </summary>
		public override A.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			A.IMatchResult result;
			if(compound is Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification)
			{
				A.IMatchResult tempBs;
				Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification compoundTyped = (Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification)compound;
				result = new A.MatchResult(true);
				// Presence rule, for example: With present and its matcher Specified means the
				// atom is matched, and both absent means success. With present but not Specified
				// fails, and No, Check and the later properties are then never looked at.
				if(compoundTyped.With.HasValue && WithPropMatcher.Specified)
				{
					tempBs = WithPropMatcher.Matcher.MatchAtom(compoundTyped.With.Value);
				}
				else if(!compoundTyped.With.HasValue && !WithPropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				if(compoundTyped.No.HasValue && NoPropMatcher.Specified)
				{
					tempBs = NoPropMatcher.Matcher.MatchAtom(compoundTyped.No.Value);
				}
				else if(!compoundTyped.No.HasValue && !NoPropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				if(compoundTyped.Check.HasValue && CheckPropMatcher.Specified)
				{
					tempBs = CheckPropMatcher.Matcher.MatchAtom(compoundTyped.Check.Value);
				}
				else if(!compoundTyped.Check.HasValue && !CheckPropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				if(compoundTyped.Option_.HasValue && Option_PropMatcher.Specified)
				{
					tempBs = Option_PropMatcher.Matcher.MatchAtom(compoundTyped.Option_.Value);
				}
				else if(!compoundTyped.Option_.HasValue && !Option_PropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				// ReferencedTableAndColumns is required and goes straight to its matcher.
				tempBs = ReferencedTableAndColumnsPropMatcher.MatchCompound(compoundTyped.ReferencedTableAndColumns);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				// Options is matched as a whole list from index 0.
				tempBs = OptionsPropMatcher.Match(0, compoundTyped.Options);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
			}
			else result = A.MatchResult.Fail;
			return result;
		}

		/// <summary>
		/// Nests six levels in the order With, No, Check, Option_, ReferencedTableAndColumns,
		/// Options, passing the running result down. Each option's presence check is first reached
		/// before any yield, so a mismatch ends the sequence with no results.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<A.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, A.IMatchResult currBs, A.IMatchContext ctxt)
		{
			A.IMatchResult baseBs = currBs;
			if(compound is Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification)
			{
				Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification compoundTyped = (Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification)compound;
				System.Collections.Generic.IEnumerable<A.IMatchResult> WithPropResult;
				if(compoundTyped.With.HasValue && WithPropMatcher.Specified)
				{
					WithPropResult = WithPropMatcher.Matcher.MultiMatchAtom(compoundTyped.With.Value, baseBs, ctxt);
				}
				else if(!compoundTyped.With.HasValue && !WithPropMatcher.Specified)
				{
					// Both absent: the current result is passed through as a single element so
					// that the next level still runs once.
					WithPropResult = A.MatchResult.SingleElementSequence(baseBs);
				}
				else yield break;
				foreach(A.IMatchResult WithPropResultTyped in WithPropResult)
				{
					System.Collections.Generic.IEnumerable<A.IMatchResult> NoPropResult;
					baseBs = WithPropResultTyped;
					if(compoundTyped.No.HasValue && NoPropMatcher.Specified)
					{
						NoPropResult = NoPropMatcher.Matcher.MultiMatchAtom(compoundTyped.No.Value, baseBs, ctxt);
					}
					else if(!compoundTyped.No.HasValue && !NoPropMatcher.Specified)
					{
						NoPropResult = A.MatchResult.SingleElementSequence(baseBs);
					}
					else yield break;
					foreach(A.IMatchResult NoPropResultTyped in NoPropResult)
					{
						// Both variables are reassigned on every pass of the loop level where they
						// are computed, so each branch gets its own enumerable.
						System.Collections.Generic.IEnumerable<A.IMatchResult> CheckPropResult, Option_PropResult;
						baseBs = NoPropResultTyped;
						if(compoundTyped.Check.HasValue && CheckPropMatcher.Specified)
						{
							CheckPropResult = CheckPropMatcher.Matcher.MultiMatchAtom(compoundTyped.Check.Value, baseBs, ctxt);
						}
						else if(!compoundTyped.Check.HasValue && !CheckPropMatcher.Specified)
						{
							CheckPropResult = A.MatchResult.SingleElementSequence(baseBs);
						}
						else yield break;
						foreach(A.IMatchResult CheckPropResultTyped in CheckPropResult)
						{
							baseBs = CheckPropResultTyped;
							if(compoundTyped.Option_.HasValue && Option_PropMatcher.Specified)
							{
								Option_PropResult = Option_PropMatcher.Matcher.MultiMatchAtom(compoundTyped.Option_.Value, baseBs, ctxt);
							}
							else if(!compoundTyped.Option_.HasValue && !Option_PropMatcher.Specified)
							{
								Option_PropResult = A.MatchResult.SingleElementSequence(baseBs);
							}
							else yield break;
							foreach(A.IMatchResult Option_PropResultTyped in Option_PropResult)
							{
								baseBs = Option_PropResultTyped;
								foreach(A.IMatchResult ReferencedTableAndColumnsPropResult in ReferencedTableAndColumnsPropMatcher.MultiMatchCompound(compoundTyped.ReferencedTableAndColumns, baseBs, ctxt))
								{
									baseBs = ReferencedTableAndColumnsPropResult;
									foreach(A.IMatchResult OptionsPropResult in OptionsPropMatcher.MultiMatch(0, compoundTyped.Options, baseBs, ctxt))
									{
										baseBs = OptionsPropResult;
										// One result per full combination of all six levels.
										yield return baseBs;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// With sub-pattern texts P1 to P6 the output is (TdBatchReferencesSpecification _:
		/// ((@`_.With` :P1)&amp;(@`_.No` :P2)&amp;(@`_.Check` :P3)&amp;(@`_.Option_`
		/// :P4)&amp;(@`_.ReferencedTableAndColumns` :P5)&amp;(@`_.Options` :P6))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("("); // choice
			builder.Append("TdBatchReferencesSpecification _"); // node label
			// match filter condition
			builder.Append(": ("); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.With` :"); // OptionMatcher
			WithPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.No` :"); // OptionMatcher
			NoPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.Check` :"); // OptionMatcher
			CheckPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.Option_` :"); // OptionMatcher
			Option_PropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.ReferencedTableAndColumns` :"); // NodeType InterfaceType
			ReferencedTableAndColumnsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append("&"); // [And Condition] match filter condition
			builder.Append("("); // [And Condition] match filter condition
			builder.Append("@`_.Options` :"); // Sequence
			OptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")"); // [And Condition] match filter condition
			builder.Append(")"); // match filter condition
			builder.Append(")"); // choice
		}
	}
	public partial class TdJsonKeysTableOperatorMatcher : A.BaseTypeMatcher
	{
		/// <summary>
		/// TdSysfnlibDot and UsingNameValues are optional compound values, matched with
		/// MatchCompound when present. OnExpression and AsClause are required.
		/// </summary>
		private A.OptionMatcher TdSysfnlibDotPropMatcher;
		private A.IMatcher OnExpressionPropMatcher;
		private A.OptionMatcher UsingNameValuesPropMatcher;
		private A.IMatcher AsClausePropMatcher;

		public TdJsonKeysTableOperatorMatcher(A.OptionMatcher TdSysfnlibDotPropMatcher, A.IMatcher OnExpressionPropMatcher, A.OptionMatcher UsingNameValuesPropMatcher, A.IMatcher AsClausePropMatcher)
		{
			this.TdSysfnlibDotPropMatcher = TdSysfnlibDotPropMatcher;
			this.OnExpressionPropMatcher = OnExpressionPropMatcher;
			this.UsingNameValuesPropMatcher = UsingNameValuesPropMatcher;
			this.AsClausePropMatcher = AsClausePropMatcher;
		}

		/// <summary>
		/// Checks TdSysfnlibDot, OnExpression, UsingNameValues and AsClause in that order. The two
		/// optional ones follow the same presence rule, so for example a node with UsingNameValues
		/// fails against a pattern whose option is not Specified. The first failure is returned
		/// directly.
		/// </summary>
		public override A.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			A.IMatchResult result;
			if(compound is Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator)
			{
				A.IMatchResult tempBs;
				Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator compoundTyped = (Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator)compound;
				result = new A.MatchResult(true);
				if(compoundTyped.TdSysfnlibDot.HasValue && TdSysfnlibDotPropMatcher.Specified)
				{
					tempBs = TdSysfnlibDotPropMatcher.Matcher.MatchCompound(compoundTyped.TdSysfnlibDot.Value);
				}
				else if(!compoundTyped.TdSysfnlibDot.HasValue && !TdSysfnlibDotPropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				tempBs = OnExpressionPropMatcher.MatchCompound(compoundTyped.OnExpression);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				if(compoundTyped.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
				{
					tempBs = UsingNameValuesPropMatcher.Matcher.MatchCompound(compoundTyped.UsingNameValues.Value);
				}
				else if(!compoundTyped.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
				{
					tempBs = new A.MatchResult(true);
				}
				else tempBs = A.MatchResult.Fail;
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
				tempBs = AsClausePropMatcher.MatchCompound(compoundTyped.AsClause);
				if(!tempBs.Success) return tempBs;
				result = result.Combine(tempBs);
			}
			else result = A.MatchResult.Fail;
			return result;
		}

		/// <summary>
		/// Four nested levels in the same order as Match, passing the running result down. A
		/// presence mismatch on either option is reached before any yield and ends the sequence
		/// empty.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<A.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, A.IMatchResult currBs, A.IMatchContext ctxt)
		{
			A.IMatchResult baseBs = currBs;
			if(compound is Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator)
			{
				Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator compoundTyped = (Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator)compound;
				System.Collections.Generic.IEnumerable<A.IMatchResult> TdSysfnlibDotPropResult;
				if(compoundTyped.TdSysfnlibDot.HasValue && TdSysfnlibDotPropMatcher.Specified)
				{
					TdSysfnlibDotPropResult = TdSysfnlibDotPropMatcher.Matcher.MultiMatchCompound(compoundTyped.TdSysfnlibDot.Value, baseBs, ctxt);
				}
				else if(!compoundTyped.TdSysfnlibDot.HasValue && !TdSysfnlibDotPropMatcher.Specified)
				{
					TdSysfnlibDotPropResult = A.MatchResult.SingleElementSequence(baseBs);
				}
				else yield break;
				foreach(A.IMatchResult TdSysfnlibDotPropResultTyped in TdSysfnlibDotPropResult)
				{
					System.Collections.Generic.IEnumerable<A.IMatchResult> UsingNameValuesPropResult;
					baseBs = TdSysfnlibDotPropResultTyped;
					foreach(A.IMatchResult OnExpressionPropResult in OnExpressionPropMatcher.MultiMatchCompound(compoundTyped.OnExpression, baseBs, ctxt))
					{
						baseBs = OnExpressionPropResult;
						if(compoundTyped.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
						{
							UsingNameValuesPropResult = UsingNameValuesPropMatcher.Matcher.MultiMatchCompound(compoundTyped.UsingNameValues.Value, baseBs, ctxt);
						}
						else if(!compoundTyped.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
						{
							UsingNameValuesPropResult = A.MatchResult.SingleElementSequence(baseBs);
						}
						else yield break;
						foreach(A.IMatchResult UsingNameValuesPropResultTyped in UsingNameValuesPropResult)
						{
							baseBs = UsingNameValuesPropResultTyped;
							foreach(A.IMatchResult AsClausePropResult in AsClausePropMatcher.MultiMatchCompound(compoundTyped.AsClause, baseBs, ctxt))
							{
								baseBs = AsClausePropResult;
								// Each result carries the bindings of all four properties for one
								// combination of alternatives.
								yield return baseBs;
							}
						}
					}
				}
			}
		}
	}
}
