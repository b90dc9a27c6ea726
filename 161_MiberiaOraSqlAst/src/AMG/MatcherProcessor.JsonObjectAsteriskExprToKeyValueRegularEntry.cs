/*
 * Matchers that test Oracle JSON-object syntax-tree nodes against patterns built from one
 * sub-matcher per node property. Each matcher first checks the node's runtime type and then checks
 * the node's properties in a fixed order. Match returns a single combined result and stops at the
 * first property that fails. MultiMatchCompound threads a binding state through nested loops and
 * yields every combination that the property matchers produce. GenerateMatchinePattern writes a
 * textual pattern that joins each property's sub-pattern with "&". An optional property passes
 * when both its value and its OptionMatcher are present, or when both are absent.
 */
using System.CodeDom.Compiler;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections;
namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
			public partial class OraExprColonExprRegularEntryMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Any node that is not an OraExprColonExprRegularEntry gives MatchResult.Fail.
				/// Otherwise KeyName, Colon and ValueExpr are checked in that order, and the first
				/// failing sub-result is returned unchanged rather than replaced by Fail.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraExprColonExprRegularEntry c)
					{
						var result = new MatchResult(true);

						// KeyName is not optional here, so it goes straight to its matcher with no
						// presence check.
						var tempResult = KeyNamePropMatcher.MatchCompound(c.KeyName);
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						// Presence must agree: a Colon present with an unspecified matcher, or a
						// specified matcher with no Colon, falls to the final branch and fails.
						// The Colon value is an atom, so MatchAtom is used rather than
						// MatchCompound.
						if (c.Colon.HasValue && ColonPropMatcher.Specified)
						{
							tempResult = ColonPropMatcher.Matcher.MatchAtom(c.Colon.Value);
						}
						else if (!c.Colon.HasValue && !ColonPropMatcher.Specified)
						{
							// When the node has no Colon and the pattern asks for none, a plain
							// success result stands in, so Combine still has something to merge.
							tempResult = new MatchResult(true);
						}
						else tempResult = MatchResult.Fail;
						if (!tempResult.Success)
							return tempResult;
						// Combine merges each property's result into the running result, so the
						// value returned holds what every checked property contributed.
						result = result.Combine(tempResult);


						// ValueExpr follows the same presence rule as Colon, but it holds a
						// compound node, so MatchCompound is used.
						if (c.ValueExpr.HasValue && ValueExprPropMatcher.Specified)
						{
							tempResult = ValueExprPropMatcher.Matcher.MatchCompound(c.ValueExpr.Value);
						}
						else if (!c.ValueExpr.HasValue && !ValueExprPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else tempResult = MatchResult.Fail;
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						// This point is reached only when all three properties have matched.
						return result;
					}
					return MatchResult.Fail;
				}
				/// <summary>
				/// Enumerates every way the node can match, starting from the binding state currBs.
				/// A node of another type yields nothing. Each stage feeds its result into the next
				/// stage's matcher, so a later property sees the bindings made by earlier ones.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraExprColonExprRegularEntry c)
					{
						foreach (IMatchResult t1 in KeyNamePropMatcher.MultiMatchCompound(c.KeyName, bs, ctxt))
						{
							// The outer state is replaced with each candidate from the KeyName
							// matcher before the later properties are tried against it.
							bs = t1;
							IEnumerable<IMatchResult> c1;
							if (c.Colon.HasValue && ColonPropMatcher.Specified)
							{
								c1 = ColonPropMatcher.Matcher.MultiMatchAtom(c.Colon.Value, bs, ctxt);
							}
							else if (!c.Colon.HasValue && !ColonPropMatcher.Specified)
							{
								// With no Colon on either side, the current state passes through
								// unchanged as a one-element sequence, so the inner loops still
								// run once for it.
								c1 = MatchResult.SingleElementSequence(bs);
							}
							else yield break;
							foreach (IMatchResult t2 in c1)
							{
								bs = t2;
								IEnumerable<IMatchResult> c2;
								if (c.ValueExpr.HasValue && ValueExprPropMatcher.Specified)
								{
									c2 = ValueExprPropMatcher.Matcher.MultiMatchCompound(c.ValueExpr.Value, bs, ctxt);
								}
								else if (!c.ValueExpr.HasValue && !ValueExprPropMatcher.Specified)
								{
									c2 = MatchResult.SingleElementSequence(bs);
								}
								else yield break;
								// Results multiply across stages. For example, two KeyName states,
								// one Colon state each and three ValueExpr states each give six
								// yielded results.
								foreach (IMatchResult t3 in c2)
								{
									bs = t3;
									yield return bs;
								}
							}
						}
					}
				}

				/// <summary>
				/// Writes the type name, then one parenthesised "@`_.Prop` :" section per property
				/// joined by "&amp;", all inside outer parentheses. The property sub-patterns are
				/// produced by the property matchers themselves, in the same order that Match
				/// checks them.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraExprColonExprRegularEntry _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.KeyName` :");
					this.KeyNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Colon` :");
					this.ColonPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ValueExpr` :");
					this.ValueExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// The asterisk form has no properties to constrain, so this matcher accepts a node by
			/// its type alone.
			/// </summary>
			public class OraJsonObjectAsteriskExprMatcher : BaseTypeMatcher
			{
				public OraJsonObjectAsteriskExprMatcher()
				{
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraJsonObjectAsteriskExpr c)
					{
						// No properties are checked, so a fresh success result is returned as is.
						var result = new MatchResult(true);

						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraJsonObjectAsteriskExpr c)
					{

						// A node of the right type yields the incoming state exactly once, with no
						// new bindings. Any other type yields nothing.
						yield return bs;
					}
				}

				/// <summary>
				/// The pattern text is just the type name in parentheses, with no property
				/// sections.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraJsonObjectAsteriskExpr _");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Checks an OraJsonObjectContent node with five properties. JsonObjectExpr is always
			/// matched; the other four are optional and follow the presence rule.
			/// </summary>
			public class OraJsonObjectContentMatcher : BaseTypeMatcher
			{
				private IMatcher JsonObjectExprPropMatcher;
				private OptionMatcher JsonOnNullClausePropMatcher;
				private OptionMatcher JsonReturningClausePropMatcher;
				private OptionMatcher StrictPropMatcher;
				private OptionMatcher WithUniqueKeysClausePropMatcher;
				/// <summary>
				/// Each argument is stored in the field of the same name. A null OptionMatcher
				/// would fail when its Specified is read, so every optional slot needs an instance
				/// even when it is unspecified.
				/// </summary>
				public OraJsonObjectContentMatcher(IMatcher JsonObjectExprPropMatcher, OptionMatcher JsonOnNullClausePropMatcher, OptionMatcher JsonReturningClausePropMatcher, OptionMatcher StrictPropMatcher, OptionMatcher WithUniqueKeysClausePropMatcher)
				{
					this.JsonObjectExprPropMatcher = JsonObjectExprPropMatcher;
					this.JsonOnNullClausePropMatcher = JsonOnNullClausePropMatcher;
					this.JsonReturningClausePropMatcher = JsonReturningClausePropMatcher;
					this.StrictPropMatcher = StrictPropMatcher;
					this.WithUniqueKeysClausePropMatcher = WithUniqueKeysClausePropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraJsonObjectContent c)
					{
						var result = new MatchResult(true);

						// JsonObjectExpr is required, so it is matched directly and a failure here
						// ends the check before any optional clause is looked at.
						var tempResult = JsonObjectExprPropMatcher.MatchCompound(c.JsonObjectExpr);
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						// Example: a node with an ON NULL clause checked against an unspecified
						// JsonOnNullClausePropMatcher fails, even though the remaining properties
						// might match.
						if (c.JsonOnNullClause.HasValue && JsonOnNullClausePropMatcher.Specified)
						{
							tempResult = JsonOnNullClausePropMatcher.Matcher.MatchCompound(c.JsonOnNullClause.Value);
						}
						else if (!c.JsonOnNullClause.HasValue && !JsonOnNullClausePropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else tempResult = MatchResult.Fail;
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						if (c.JsonReturningClause.HasValue && JsonReturningClausePropMatcher.Specified)
						{
							tempResult = JsonReturningClausePropMatcher.Matcher.MatchCompound(c.JsonReturningClause.Value);
						}
						else if (!c.JsonReturningClause.HasValue && !JsonReturningClausePropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else tempResult = MatchResult.Fail;
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						// Strict is an atom, unlike the clause properties around it, so it goes
						// through MatchAtom.
						if (c.Strict.HasValue && StrictPropMatcher.Specified)
						{
							tempResult = StrictPropMatcher.Matcher.MatchAtom(c.Strict.Value);
						}
						else if (!c.Strict.HasValue && !StrictPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else tempResult = MatchResult.Fail;
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						// WithUniqueKeysClause is the last property checked, so its success
						// completes the match.
						if (c.WithUniqueKeysClause.HasValue && WithUniqueKeysClausePropMatcher.Specified)
						{
							tempResult = WithUniqueKeysClausePropMatcher.Matcher.MatchCompound(c.WithUniqueKeysClause.Value);
						}
						else if (!c.WithUniqueKeysClause.HasValue && !WithUniqueKeysClausePropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else tempResult = MatchResult.Fail;
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						// The returned result is the combination of all five property results.
						return result;
					}
					return MatchResult.Fail;
				}
				/// <summary>
				/// Five stages are nested in the same order Match uses. Each stage runs once for
				/// every state yielded by the stage before it.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraJsonObjectContent c)
					{
						foreach (IMatchResult t1 in JsonObjectExprPropMatcher.MultiMatchCompound(c.JsonObjectExpr, bs, ctxt))
						{
							bs = t1;
							IEnumerable<IMatchResult> c1;
							if (c.JsonOnNullClause.HasValue && JsonOnNullClausePropMatcher.Specified)
							{
								c1 = JsonOnNullClausePropMatcher.Matcher.MultiMatchCompound(c.JsonOnNullClause.Value, bs, ctxt);
							}
							else if (!c.JsonOnNullClause.HasValue && !JsonOnNullClausePropMatcher.Specified)
							{
								c1 = MatchResult.SingleElementSequence(bs);
							}
							else yield break;
							foreach (IMatchResult t2 in c1)
							{
								bs = t2;
								IEnumerable<IMatchResult> c2;
								if (c.JsonReturningClause.HasValue && JsonReturningClausePropMatcher.Specified)
								{
									c2 = JsonReturningClausePropMatcher.Matcher.MultiMatchCompound(c.JsonReturningClause.Value, bs, ctxt);
								}
								else if (!c.JsonReturningClause.HasValue && !JsonReturningClausePropMatcher.Specified)
								{
									c2 = MatchResult.SingleElementSequence(bs);
								}
								else yield break;
								foreach (IMatchResult t3 in c2)
								{
									bs = t3;
									IEnumerable<IMatchResult> c3;
									if (c.Strict.HasValue && StrictPropMatcher.Specified)
									{
										c3 = StrictPropMatcher.Matcher.MultiMatchAtom(c.Strict.Value, bs, ctxt);
									}
									else if (!c.Strict.HasValue && !StrictPropMatcher.Specified)
									{
										c3 = MatchResult.SingleElementSequence(bs);
									}
									else yield break;
									foreach (IMatchResult t4 in c3)
									{
										bs = t4;
										IEnumerable<IMatchResult> c4;
										if (c.WithUniqueKeysClause.HasValue && WithUniqueKeysClausePropMatcher.Specified)
										{
											c4 = WithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.WithUniqueKeysClause.Value, bs, ctxt);
										}
										else if (!c.WithUniqueKeysClause.HasValue && !WithUniqueKeysClausePropMatcher.Specified)
										{
											c4 = MatchResult.SingleElementSequence(bs);
										}
										else yield break;
										foreach (IMatchResult t5 in c4)
										{
											bs = t5;
											// Each full path through all five stages yields one
											// final state.
											yield return bs;
										}
									}
								}
							}
						}
					}
				}

				/// <summary>
				/// Five property sections are written in check order, each introduced by its
				/// property name and joined by "&amp;".
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraJsonObjectContent _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.JsonObjectExpr` :");
					this.JsonObjectExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.JsonOnNullClause` :");
					this.JsonOnNullClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.JsonReturningClause` :");
					this.JsonReturningClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Strict` :");
					this.StrictPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.WithUniqueKeysClause` :");
					this.WithUniqueKeysClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches an OraJsonObjectEntrySequence through its Entry list, using a sequence
			/// matcher typed to ISqlJsonObjectEntry.
			/// </summary>
			public class OraJsonObjectEntrySequenceMatcher : BaseTypeMatcher
			{
				private ISeqMatcher<ISqlJsonObjectEntry> EntryPropMatcher;
				public OraJsonObjectEntrySequenceMatcher(ISeqMatcher<ISqlJsonObjectEntry> EntryPropMatcher)
				{
					this.EntryPropMatcher = EntryPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraJsonObjectEntrySequence c)
					{
						var result = new MatchResult(true);

						// The sequence matcher is asked to match c.Entry starting at position 0.
						// What counts as a full or partial match is left to that matcher.
						var tempResult = EntryPropMatcher.Match(0, c.Entry);
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraJsonObjectEntrySequence c)
					{
						// Every state the sequence matcher yields from position 0 is passed on
						// unchanged.
						foreach (IMatchResult t1 in EntryPropMatcher.MultiMatch(0, c.Entry, bs, ctxt))
						{
							bs = t1;
							yield return bs;
						}
					}
				}

				/// <summary>
				/// The Entry section holds whatever pattern the sequence matcher writes for itself.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraJsonObjectEntrySequence _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Entry` :");
					this.EntryPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches an OraJsonObjectFunction whose only property, JsonObjectContent, is
			/// optional.
			/// </summary>
			public class OraJsonObjectFunctionMatcher : BaseTypeMatcher
			{
				private OptionMatcher JsonObjectContentPropMatcher;
				public OraJsonObjectFunctionMatcher(OptionMatcher JsonObjectContentPropMatcher)
				{
					this.JsonObjectContentPropMatcher = JsonObjectContentPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraJsonObjectFunction c)
					{
						var result = new MatchResult(true);

						IMatchResult tempResult;
						// Example: a function node with no content, checked against an unspecified
						// option matcher, takes the middle branch and succeeds.
						if (c.JsonObjectContent.HasValue && JsonObjectContentPropMatcher.Specified)
						{
							tempResult = JsonObjectContentPropMatcher.Matcher.MatchCompound(c.JsonObjectContent.Value);
						}
						else if (!c.JsonObjectContent.HasValue && !JsonObjectContentPropMatcher.Specified)
						{
							tempResult = new MatchResult(true);
						}
						else tempResult = MatchResult.Fail;
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraJsonObjectFunction c)
					{
						// The single optional stage either delegates, passes the state through
						// once, or ends with no results.
						IEnumerable<IMatchResult> c1;
						if (c.JsonObjectContent.HasValue && JsonObjectContentPropMatcher.Specified)
						{
							c1 = JsonObjectContentPropMatcher.Matcher.MultiMatchCompound(c.JsonObjectContent.Value, bs, ctxt);
						}
						else if (!c.JsonObjectContent.HasValue && !JsonObjectContentPropMatcher.Specified)
						{
							c1 = MatchResult.SingleElementSequence(bs);
						}
						else yield break;
						foreach (IMatchResult t1 in c1)
						{
							bs = t1;
							yield return bs;
						}
					}
				}

				/// <summary>
				/// Even an unspecified option matcher is asked to write its pattern, so the section
				/// always appears.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraJsonObjectFunction _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.JsonObjectContent` :");
					this.JsonObjectContentPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches the typed-return form through its single required DataType property.
			/// </summary>
			public class OraJsonObjectReturnVarcharWithTypenameMatcher : BaseTypeMatcher
			{
				private IMatcher DataTypePropMatcher;
				public OraJsonObjectReturnVarcharWithTypenameMatcher(IMatcher DataTypePropMatcher)
				{
					this.DataTypePropMatcher = DataTypePropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraJsonObjectReturnVarcharWithTypename c)
					{
						var result = new MatchResult(true);

						// DataType is a compound node, so MatchCompound is used.
						var tempResult = DataTypePropMatcher.MatchCompound(c.DataType);
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraJsonObjectReturnVarcharWithTypename c)
					{
						// Each DataType match state is yielded as a result of this node.
						foreach (IMatchResult t1 in DataTypePropMatcher.MultiMatchCompound(c.DataType, bs, ctxt))
						{
							bs = t1;
							yield return bs;
						}
					}
				}

				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraJsonObjectReturnVarcharWithTypename _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.DataType` :");
					this.DataTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches the unique-keys clause through its single required With property.
			/// </summary>
			public class OraJsonObjectWithUniqueKeysClauseMatcher : BaseTypeMatcher
			{
				private IMatcher WithPropMatcher;
				public OraJsonObjectWithUniqueKeysClauseMatcher(IMatcher WithPropMatcher)
				{
					this.WithPropMatcher = WithPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraJsonObjectWithUniqueKeysClause c)
					{
						var result = new MatchResult(true);

						// With is an atom, so MatchAtom is used, and a failure is returned as is.
						var tempResult = WithPropMatcher.MatchAtom(c.With);
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraJsonObjectWithUniqueKeysClause c)
					{
						// Each state from the atom matcher becomes one result for the clause.
						foreach (IMatchResult t1 in WithPropMatcher.MultiMatchAtom(c.With, bs, ctxt))
						{
							bs = t1;
							yield return bs;
						}
					}
				}

				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraJsonObjectWithUniqueKeysClause _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.With` :");
					this.WithPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches the ON NULL clause through its required AbsentOrNullKeyword atom.
			/// </summary>
			public class OraJsonOnNullClauseMatcher : BaseTypeMatcher
			{
				private IMatcher AbsentOrNullKeywordPropMatcher;
				public OraJsonOnNullClauseMatcher(IMatcher AbsentOrNullKeywordPropMatcher)
				{
					this.AbsentOrNullKeywordPropMatcher = AbsentOrNullKeywordPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is OraJsonOnNullClause c)
					{
						var result = new MatchResult(true);

						// The keyword is an atom, so MatchAtom is used; any other node type was
						// already rejected by the type test.
						var tempResult = AbsentOrNullKeywordPropMatcher.MatchAtom(c.AbsentOrNullKeyword);
						if (!tempResult.Success)
							return tempResult;
						result = result.Combine(tempResult);


						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult bs = currBs;
					if (compound is OraJsonOnNullClause c)
					{
						// Each binding state from the keyword matcher is yielded in turn.
						foreach (IMatchResult t1 in AbsentOrNullKeywordPropMatcher.MultiMatchAtom(c.AbsentOrNullKeyword, bs, ctxt))
						{
							bs = t1;
							yield return bs;
						}
					}
				}

				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraJsonOnNullClause _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.AbsentOrNullKeyword` :");
					this.AbsentOrNullKeywordPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			public partial class OraKeyValueRegularEntryMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// KeyPropMatcher is an OptionMatcher and so allows an absent value, while the
				/// other three property matchers are plain IMatcher fields.
				/// </summary>
				private OptionMatcher KeyPropMatcher;
				private IMatcher KeyExprPropMatcher;
				private IMatcher ValuePropMatcher;
				private IMatcher ValueExprPropMatcher;
			}
	}
}
