/*
 * Each matcher class checks one Oracle SQL AST node type against a pattern built from per-property
 * sub-matchers passed to its constructor. Match returns a single result: it tests the node's
 * runtime type, then runs the sub-matchers over the node's properties in a fixed order. It returns
 * the first failing result as is, and otherwise folds each property result into an accumulated
 * result that starts as a success. MultiMatchCompound instead enumerates every way the pattern can
 * match, feeding the result of one property's matcher into the next through nested loops.
 * GenerateMatchinePattern writes the same pattern as text: the node type, then each property
 * clause with its sub-matcher's own text, separated by "&".
 */
#nullable disable
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        //OraFieldRangeCondition postMatch
        public partial class OraFieldRangeConditionMatcher: BaseTypeMatcher {

			/// <summary>
			/// Writes "(OraFieldRangeCondition _: ((@`_.LowerRange`
			/// :&lt;lower&gt;)&amp;(@`_.UpperRange` :&lt;upper&gt;)))", where each placeholder is
			/// whatever the property's sub-matcher appends; the sub-matchers write straight into
			/// the same builder, so the order of these calls is the order of the output text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// This opening parenthesis is closed by the last append; when a property clause is
				// added or removed, the opening and closing parentheses must stay balanced.
				builder.Append("(");
				builder.Append("OraFieldRangeCondition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LowerRange` :");
				LowerRangePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" goes only between property clauses, never after the last one.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UpperRange` :");
				UpperRangePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

        //OraFromDirectoryClause postMatch
        public class OraFromDirectoryClauseMatcher: BaseTypeMatcher {

            /// <summary>
            /// The DirectoryName property is a list, so it gets a sequence matcher rather than a
            /// plain IMatcher and is matched with Match(0, ...) instead of MatchCompound.
            /// </summary>
            private ISeqMatcher<SqlName> DirectoryNamePropMatcher;

			public OraFromDirectoryClauseMatcher(ISeqMatcher<SqlName> DirectoryNamePropMatcher)
			{
				this.DirectoryNamePropMatcher = DirectoryNamePropMatcher;
			}

			/// <summary>
			/// Any node that is not an OraFromDirectoryClause yields MatchResult.Fail; otherwise
			/// the result is the DirectoryName sequence result combined into a fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraFromDirectoryClause)
				{
					IMatchResult res1;
					OraFromDirectoryClause ast = (OraFromDirectoryClause)compound;
					res = new MatchResult(true);
					// 0 is the start position in ast.DirectoryName that the sequence matcher
					// begins from.
					res1 = DirectoryNamePropMatcher.Match(0, ast.DirectoryName);
					// A failed property result is returned unchanged rather than combined, so the
					// caller receives the sub-matcher's own failure.
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// Unlike Match, a node of the wrong type produces an empty sequence rather than a
			/// failure result; for a matching node, each result of the sequence matcher, seeded
			/// with currBs, is passed straight to the caller.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partial = currBs;
				if (compound is OraFromDirectoryClause){
					OraFromDirectoryClause ast = (OraFromDirectoryClause)compound;
					foreach(var res1 in DirectoryNamePropMatcher.MultiMatch(0, ast.DirectoryName, partial,
						ctxt)){
						partial = res1;
						yield return partial;
					}
				}
			}

			/// <summary>
			/// Writes "(OraFromDirectoryClause _: ((@`_.DirectoryName` :&lt;seq&gt;)))", with
			/// &lt;seq&gt; being the text the sequence matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraFromDirectoryClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DirectoryName` :");
				DirectoryNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		//OraInitSpec postMatch
        public class OraInitSpecMatcher: BaseTypeMatcher {

            /// <summary>
            /// Keyword is matched as an atom and Condition as a compound, which is why Match and
            /// MultiMatchCompound call MatchAtom or MultiMatchAtom for the one and MatchCompound or
            /// MultiMatchCompound for the other.
            /// </summary>
            private IMatcher KeywordPropMatcher;

			private IMatcher ConditionPropMatcher;

			public OraInitSpecMatcher(IMatcher KeywordPropMatcher, IMatcher ConditionPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ConditionPropMatcher = ConditionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraInitSpec)
				{
					IMatchResult res1;
					OraInitSpec ast = (OraInitSpec)compound;
					res = new MatchResult(true);
					// Keyword is checked first; if it fails, Condition is never examined.
					res1 = KeywordPropMatcher.MatchAtom(ast.Keyword);
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
					res1 = ConditionPropMatcher.MatchCompound(ast.Condition);
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partial = currBs;
				if (compound is OraInitSpec){
					OraInitSpec ast = (OraInitSpec)compound;
					// The loops nest so that each keyword result seeds the condition matching. For
					// example, if the keyword matcher yields 2 results and the condition matcher
					// yields 3 for each, 6 results come out, with all results for the first
					// keyword result before any for the second.
					foreach(var res1 in KeywordPropMatcher.MultiMatchAtom(ast.Keyword, partial,
						ctxt)){
						partial = res1;
						// If the condition matcher yields nothing for some keyword result, that
						// keyword result contributes nothing to the output.
						foreach(var res2 in ConditionPropMatcher.MultiMatchCompound(ast.Condition, partial,
							ctxt)){
							// Reassigning partial does not affect the inner iterator already
							// running, because its argument was evaluated when the call was made;
							// the outer loop resets partial from res1 before each new inner call.
							partial = res2;
							yield return partial;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraInitSpec _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		//OraLLSClause postMatch
        public class OraLLSClauseMatcher: BaseTypeMatcher {

            /// <summary>
            /// The OptionMatcher pairs a Specified flag with an inner Matcher for the optional Name
            /// property.
            /// </summary>
            private OptionMatcher NamePropMatcher;

			public OraLLSClauseMatcher(OptionMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraLLSClause)
				{
					IMatchResult local;
					OraLLSClause ast = (OraLLSClause)compound;
					res = new MatchResult(true);
					// Three cases: if Name is present and the pattern specifies it, the inner
					// matcher compares the value; if both are absent, the result is a plain
					// success; if only one side has it, the result is Fail. For example, a clause
					// with no Name checked against a pattern that specifies one fails here.
					if (ast.Name.HasValue && NamePropMatcher.Specified) {
						local = NamePropMatcher.Matcher.MatchCompound(ast.Name.Value);
					} else if (!ast.Name.HasValue && !NamePropMatcher.Specified) {
						local = new MatchResult(true);
					} else {
						local = MatchResult.Fail;
					}
					if (!local.Success) {
						return local;
					}
					res = res.Combine(local);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partial = currBs;
				if (compound is OraLLSClause){
					OraLLSClause ast = (OraLLSClause)compound;
					IEnumerable<IMatchResult> currRes;
					// The enumerating form uses the same three cases: a presence mismatch ends the
					// iterator with no results, and when both are absent the incoming partial is
					// yielded once, unchanged.
					if (ast.Name.HasValue && NamePropMatcher.Specified) {
						currRes = NamePropMatcher.Matcher.MultiMatchCompound(ast.Name.Value, partial,ctxt);
					} else if (!ast.Name.HasValue && !NamePropMatcher.Specified) {
						currRes = MatchResult.SingleElementSequence(partial);
					} else {
						yield break;
					}
					foreach (var res1 in currRes)
					{
						partial = res1;
						yield return partial;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraLLSClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				// The option matcher writes the text for the Name clause itself, so this method
				// does not check Specified.
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		//OraLoaderTransform postMatch
        public class OraLoaderTransformMatcher: BaseTypeMatcher {

            /// <summary>
            /// ColumnName and TransformOption are both matched as compounds, ColumnName first.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;

			private IMatcher TransformOptionPropMatcher;

			public OraLoaderTransformMatcher(IMatcher ColumnNamePropMatcher, IMatcher TransformOptionPropMatcher)
			{
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
				this.TransformOptionPropMatcher = TransformOptionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraLoaderTransform)
				{
					IMatchResult res1;
					OraLoaderTransform ast = (OraLoaderTransform)compound;
					res = new MatchResult(true);
					// If ColumnName fails, the method returns before TransformOption is looked at.
					res1 = ColumnNamePropMatcher.MatchCompound(ast.ColumnName);
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
					res1 = TransformOptionPropMatcher.MatchCompound(ast.TransformOption);
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partial = currBs;
				if (compound is OraLoaderTransform){
					OraLoaderTransform ast = (OraLoaderTransform)compound;
					// Each ColumnName result becomes the starting point for matching
					// TransformOption; only the pairs that get through both levels are yielded.
					foreach(var res1 in ColumnNamePropMatcher.MultiMatchCompound(ast.ColumnName, partial,
						ctxt)){
						partial = res1;
						foreach(var res2 in TransformOptionPropMatcher.MultiMatchCompound(ast.TransformOption, partial,
							ctxt)){
							partial = res2;
							yield return partial;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraLoaderTransform _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnName` :");
				ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TransformOption` :");
				TransformOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		//OraLoaderTransformNull postMatch
        public class OraLoaderTransformNullMatcher: BaseTypeMatcher {

            /// <summary>
            /// Takes no sub-matchers because the pattern has no property clauses, so matching
            /// reduces to a type test.
            /// </summary>
            public OraLoaderTransformNullMatcher()
			{
			}

			/// <summary>
			/// Returns a plain success for an OraLoaderTransformNull and Fail for any other node;
			/// nothing is combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraLoaderTransformNull)
				{
					OraLoaderTransformNull ast = (OraLoaderTransformNull)compound;
					res = new MatchResult(true);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// For a matching node, currBs is yielded once, unchanged; for any other node the
			/// sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is OraLoaderTransformNull)
				{
					OraLoaderTransformNull ast = (OraLoaderTransformNull)compound;
					yield return res;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The pattern is just "(OraLoaderTransformNull _)", with no ": (...)" block
				// because there are no properties.
				builder.Append("(");
				builder.Append("OraLoaderTransformNull _");
				builder.Append(")");
			}
		}

		//OraLobfileDefinition postMatch
        public class OraLobfileDefinitionMatcher: BaseTypeMatcher {

            /// <summary>
            /// Both properties are lists, so each gets a sequence matcher run from position 0.
            /// </summary>
            private ISeqMatcher<OraFieldOrConstantDefinition> FieldOrConstantSequencePropMatcher;

			private ISeqMatcher<IOraLobfileAttr> LobfileAttrListPropMatcher;

			public OraLobfileDefinitionMatcher(ISeqMatcher<OraFieldOrConstantDefinition> FieldOrConstantSequencePropMatcher, ISeqMatcher<IOraLobfileAttr> LobfileAttrListPropMatcher)
			{
				this.FieldOrConstantSequencePropMatcher = FieldOrConstantSequencePropMatcher;
				this.LobfileAttrListPropMatcher = LobfileAttrListPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraLobfileDefinition)
				{
					IMatchResult res1;
					OraLobfileDefinition ast = (OraLobfileDefinition)compound;
					res = new MatchResult(true);
					// FieldOrConstantSequence is matched before LobfileAttrList; a failure there
					// returns before the attribute list is checked.
					res1 = FieldOrConstantSequencePropMatcher.Match(0, ast.FieldOrConstantSequence);
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
					res1 = LobfileAttrListPropMatcher.Match(0, ast.LobfileAttrList);
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partial = currBs;
				if (compound is OraLobfileDefinition){
					OraLobfileDefinition ast = (OraLobfileDefinition)compound;
					// Each result from the field-or-constant sequence seeds the attribute list
					// matching, so the output is the product of the two levels, ordered by the
					// first.
					foreach(var res1 in FieldOrConstantSequencePropMatcher.MultiMatch(0, ast.FieldOrConstantSequence, partial,
						ctxt)){
						partial = res1;
						foreach(var res2 in LobfileAttrListPropMatcher.MultiMatch(0, ast.LobfileAttrList, partial,
							ctxt)){
							partial = res2;
							yield return partial;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraLobfileDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FieldOrConstantSequence` :");
				FieldOrConstantSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LobfileAttrList` :");
				LobfileAttrListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		//OraPosSpecIncrement postMatch
        public class OraPosSpecIncrementMatcher: BaseTypeMatcher {

            /// <summary>
            /// Five optional properties, each with its own OptionMatcher; a node matches only if,
            /// for all five, presence on the node agrees with Specified on the pattern and any
            /// present value matches.
            /// </summary>
            private OptionMatcher PointerPropMatcher;

			private OptionMatcher PlusPropMatcher;

			private OptionMatcher MinusPropMatcher;

			private OptionMatcher IncrementPropMatcher;

			private OptionMatcher IncrementValuePropMatcher;

			public OraPosSpecIncrementMatcher(OptionMatcher PointerPropMatcher, OptionMatcher PlusPropMatcher, OptionMatcher MinusPropMatcher, OptionMatcher IncrementPropMatcher, OptionMatcher IncrementValuePropMatcher)
			{
				this.PointerPropMatcher = PointerPropMatcher;
				this.PlusPropMatcher = PlusPropMatcher;
				this.MinusPropMatcher = MinusPropMatcher;
				this.IncrementPropMatcher = IncrementPropMatcher;
				this.IncrementValuePropMatcher = IncrementValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraPosSpecIncrement)
				{
					IMatchResult local;
					OraPosSpecIncrement ast = (OraPosSpecIncrement)compound;
					res = new MatchResult(true);
					// The same three-way check repeats for Pointer, Plus, Minus, Increment and
					// IncrementValue, in that order, each value matched as an atom. For example,
					// if Pointer and Plus are present and specified but Minus is present while its
					// pattern is not specified, Match returns Fail after Pointer and Plus have
					// been matched.
					if (ast.Pointer.HasValue && PointerPropMatcher.Specified) {
						local = PointerPropMatcher.Matcher.MatchAtom(ast.Pointer.Value);
					} else if (!ast.Pointer.HasValue && !PointerPropMatcher.Specified) {
						local = new MatchResult(true);
					} else {
						local = MatchResult.Fail;
					}
					if (!local.Success) {
						return local;
					}
					res = res.Combine(local);
					if (ast.Plus.HasValue && PlusPropMatcher.Specified) {
						local = PlusPropMatcher.Matcher.MatchAtom(ast.Plus.Value);
					} else if (!ast.Plus.HasValue && !PlusPropMatcher.Specified) {
						local = new MatchResult(true);
					} else {
						local = MatchResult.Fail;
					}
					if (!local.Success) {
						return local;
					}
					res = res.Combine(local);
					if (ast.Minus.HasValue && MinusPropMatcher.Specified) {
						local = MinusPropMatcher.Matcher.MatchAtom(ast.Minus.Value);
					} else if (!ast.Minus.HasValue && !MinusPropMatcher.Specified) {
						local = new MatchResult(true);
					} else {
						local = MatchResult.Fail;
					}
					if (!local.Success) {
						return local;
					}
					res = res.Combine(local);
					if (ast.Increment.HasValue && IncrementPropMatcher.Specified) {
						local = IncrementPropMatcher.Matcher.MatchAtom(ast.Increment.Value);
					} else if (!ast.Increment.HasValue && !IncrementPropMatcher.Specified) {
						local = new MatchResult(true);
					} else {
						local = MatchResult.Fail;
					}
					if (!local.Success) {
						return local;
					}
					res = res.Combine(local);
					if (ast.IncrementValue.HasValue && IncrementValuePropMatcher.Specified) {
						local = IncrementValuePropMatcher.Matcher.MatchAtom(ast.IncrementValue.Value);
					} else if (!ast.IncrementValue.HasValue && !IncrementValuePropMatcher.Specified) {
						local = new MatchResult(true);
					} else {
						local = MatchResult.Fail;
					}
					if (!local.Success) {
						return local;
					}
					res = res.Combine(local);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partial = currBs;
				if (compound is OraPosSpecIncrement){
					OraPosSpecIncrement ast = (OraPosSpecIncrement)compound;
					// Five nested levels, one per optional property, each seeded by the level
					// above. Presence and Specified do not change during enumeration, so a
					// mismatch at any level is detected the first time that level is reached,
					// before anything has been yielded, and the node then produces no results at
					// all.
					IEnumerable<IMatchResult> currentMatchesIterator;
					if (ast.Pointer.HasValue && PointerPropMatcher.Specified) {
						currentMatchesIterator = PointerPropMatcher.Matcher.MultiMatchAtom(ast.Pointer.Value, partial,
							ctxt);
					} else if (!ast.Pointer.HasValue && !PointerPropMatcher.Specified) {
						// Both absent: the incoming partial passes to the next level unchanged, as
						// a one-element sequence.
						currentMatchesIterator = MatchResult.SingleElementSequence(partial);
					} else {
						yield break;
					}
					foreach(var res1 in currentMatchesIterator) {
						partial = res1;
						IEnumerable<IMatchResult> currentMatchesIterator1;
						if (ast.Plus.HasValue && PlusPropMatcher.Specified) {
							currentMatchesIterator1 = PlusPropMatcher.Matcher.MultiMatchAtom(ast.Plus.Value, partial,
								ctxt);
						} else if (!ast.Plus.HasValue && !PlusPropMatcher.Specified) {
							currentMatchesIterator1 = MatchResult.SingleElementSequence(partial);
						} else {
							// break leaves the Pointer loop, and since no code follows that loop,
							// the iterator ends, just as yield break does at the other levels.
							break;
						}
						foreach(var res2 in currentMatchesIterator1) {
							partial = res2;
							IEnumerable<IMatchResult> currentMatchesIterator2;
							if (ast.Minus.HasValue && MinusPropMatcher.Specified) {
								currentMatchesIterator2 = MinusPropMatcher.Matcher.MultiMatchAtom(ast.Minus.Value,
									partial, ctxt);
							} else if (!ast.Minus.HasValue && !MinusPropMatcher.Specified) {
								currentMatchesIterator2 = MatchResult.SingleElementSequence(partial);
							} else {
								yield break;
							}
							foreach(var res3 in currentMatchesIterator2) {
								partial = res3;
								IEnumerable<IMatchResult> currentMatchesIterator3;
								if (ast.Increment.HasValue && IncrementPropMatcher.Specified) {
									currentMatchesIterator3 = IncrementPropMatcher.Matcher.MultiMatchAtom(
										ast.Increment.Value, partial, ctxt);
								} else if (!ast.Increment.HasValue && !IncrementPropMatcher.Specified) {
									currentMatchesIterator3 = MatchResult.SingleElementSequence(partial);
								} else {
									yield break;
								}
								foreach(var res4 in currentMatchesIterator3) {
									partial = res4;
									IEnumerable<IMatchResult> currentMatchesIterator4;
									if (ast.IncrementValue.HasValue && IncrementValuePropMatcher.Specified) {
										currentMatchesIterator4 = IncrementValuePropMatcher.Matcher.MultiMatchAtom(
											ast.IncrementValue.Value, partial, ctxt);
									} else if (!ast.IncrementValue.HasValue && !IncrementValuePropMatcher.Specified) {
										currentMatchesIterator4 = MatchResult.SingleElementSequence(partial);
									} else {
										yield break;
									}
									// Only the innermost level yields, so each output has passed
									// all five properties.
									foreach(var res5 in currentMatchesIterator4) {
										partial = res5;
										yield return partial;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the five property clauses in the same order Match checks them, separated by
			/// "&amp;", inside "(OraPosSpecIncrement _: (...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPosSpecIncrement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Pointer` :");
				PointerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Plus` :");
				PlusPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Minus` :");
				MinusPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Increment` :");
				IncrementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IncrementValue` :");
				IncrementValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		//OraRejectLimitValueAsFieldListIem postMatch
        public class OraRejectLimitValueAsFieldListIemMatcher: BaseTypeMatcher {

            /// <summary>
            /// The Reject property is matched as a single compound.
            /// </summary>
            private IMatcher RejectPropMatcher;

			public OraRejectLimitValueAsFieldListIemMatcher(IMatcher RejectPropMatcher)
			{
				this.RejectPropMatcher = RejectPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if (compound is OraRejectLimitValueAsFieldListIem)
				{
					IMatchResult res1;
					OraRejectLimitValueAsFieldListIem ast = (OraRejectLimitValueAsFieldListIem)compound;
					res = new MatchResult(true);
					// A failure from the Reject matcher is returned as is; on success it is
					// combined into the initial success.
					res1 = RejectPropMatcher.MatchCompound(ast.Reject);
					if (!res1.Success) {
						return res1;
					}
					res = res.Combine(res1);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partial = currBs;
				// For a node of the wrong type the sequence is empty; otherwise each Reject
				// result, seeded with currBs, is yielded.
				if (compound is OraRejectLimitValueAsFieldListIem){
					OraRejectLimitValueAsFieldListIem ast = (OraRejectLimitValueAsFieldListIem)compound;
					foreach(var res1 in RejectPropMatcher.MultiMatchCompound(ast.Reject, partial,
						ctxt)){
						partial = res1;
						yield return partial;
					}
				}
			}

			/// <summary>
			/// Writes "(OraRejectLimitValueAsFieldListIem _: ((@`_.Reject` :&lt;reject&gt;)))",
			/// keeping the type name exactly as the node class spells it.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraRejectLimitValueAsFieldListIem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Reject` :");
				RejectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		//OraStartofDefinition postMatch
        public partial class OraStartofDefinitionMatcher: BaseTypeMatcher {

            /// <summary>
            /// Sub-matchers for the SourceField and Length properties; the constructor stores them
            /// as given.
            /// </summary>
            private IMatcher SourceFieldPropMatcher;

			private IMatcher LengthPropMatcher;

			/// <summary>
			/// The parameter order, SourceField then Length, matches the field order that the other
			/// matchers here follow when matching properties.
			/// </summary>
			public OraStartofDefinitionMatcher(IMatcher SourceFieldPropMatcher, IMatcher LengthPropMatcher)
			{
				this.SourceFieldPropMatcher = SourceFieldPropMatcher;
				this.LengthPropMatcher = LengthPropMatcher;
			}
        }
    }
}
