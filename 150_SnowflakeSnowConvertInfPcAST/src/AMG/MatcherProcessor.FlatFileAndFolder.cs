/*
 * Matches InfPcFlatFile AST nodes against a set of per-property matchers and renders that same set
 * back into a textual pattern. MultiMatchCompound threads one running match result through the
 * node's properties in a fixed order, starting with FileName and ending with CodePage. At each
 * property it either delegates to that property's matcher or passes the result through unchanged,
 * and branches whenever a matcher yields several results. GenerateMatchinePattern writes the
 * properties in the same order, joined by "&". InfPcFolderMatcher holds one matcher field per
 * property of a folder node: a plain matcher for the name, option matchers for the scalar
 * properties and sequence matchers for the child collections.
 */
#pragma warning disable
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Impl;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
namespace Snowflake.SnowConvert.InfPc.AST.AMG 
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class InfPcFlatFileMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates every match result that this flat-file pattern can produce for the given
			/// node, starting from currBs. Results are produced lazily by an iterator. Each
			/// property stage nests inside the one before, so the output is the depth-first product
			/// of every stage's candidates. If the FileName matcher yields 2 results and the
			/// Delimiters matcher yields 3 for each, with every other stage passing through, the
			/// caller receives 6 results: both FileName candidates, each followed by its three
			/// Delimiters extensions.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound
				, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				// Holds one candidate sequence per matched property, in matching order from
				// FileName (fb) to CodePage (de8). Each is assigned just before its foreach
				// enumerates it.
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> fb;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> nz;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> sz;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> s_;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ta;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> b;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tl;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bd;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> cp;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tt;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> dq;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tx;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de1;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> dh;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de2;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de3;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> dm;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de4;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> df;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de6;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de7;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> dr;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> de8;
				// A compound of any other type yields an empty sequence rather than an exception,
				// so callers can offer any node to this matcher.
				if (!(compound is InfPcFlatFile))
				{
					yield break;
				}
				InfPcFlatFile c = (InfPcFlatFile)compound;
				// rt carries the binding state built up so far. Each stage passes rt to its
				// property matcher, then overwrites it with each candidate that matcher returns.
				Zenletia.Common.Tools.Matching.IMatchResult rt = currBs;
				// Presence rule, repeated at every stage: the node's property and the matcher's
				// Specified flag must agree. A value with a specified matcher is matched, and an
				// absent value with an unspecified matcher passes. Any other combination stops the
				// enumeration. Here, a mismatch on FileName skips the whole block, so nothing is
				// yielded.
				if ((c.FileName.HasValue && FileNamePropMatcher.Specified) ||
					(!c.FileName.HasValue && !FileNamePropMatcher.Specified))
				{
					// Of the two agreeing cases, only the one where both are present does real
					// matching. In the both-absent case the stage becomes the identity step in the
					// else branch.
					if ((c.FileName.HasValue && FileNamePropMatcher.Specified))
					{
						// Delegates to FileName's own matcher, which may return zero, one or many
						// extensions of rt. Zero means this node cannot match, and the loop below
						// then runs no iterations.
						fb = FileNamePropMatcher
							.Matcher.MultiMatchCompound(c.FileName.Value, rt, ctxt);
					}
					else
					{
						// Wraps the unchanged rt as a one-element sequence so the following
						// foreach runs exactly once. An absent, unmatched property therefore
						// neither multiplies nor removes candidates.
						fb = Zenletia.Common.Tools.Matching.MatchResult
							.SingleElementSequence(rt);
					}
					// Backtracking loop: each FileName candidate is carried through all later
					// stages before the next FileName candidate is tried.
					foreach (var nf in fb)
					{
						// Resetting rt from the loop variable matters because deeper stages
						// overwrite rt. Without this line, the second FileName candidate would
						// start from whatever binding the last inner stage left behind.
						rt = nf;
						// Same presence rule for FileType. The presence checks read only the node
						// and the matchers, never rt, so a mismatch fails identically on every
						// branch. Because the first failure comes before any yield, the whole call
						// produces no results.
						if ((c.FileType.HasValue && FileTypePropMatcher.Specified) ||
							(!c.FileType.HasValue && !FileTypePropMatcher.Specified))
						{
							if ((c.FileType.HasValue && FileTypePropMatcher.Specified))
							{
								// The FileType matcher receives the binding that includes the
								// FileName candidate. Bindings made at an earlier stage are
								// therefore visible to later stages through rt.
								nz = FileTypePropMatcher
									.Matcher.MultiMatchCompound(c.FileType.Value, rt, ctxt);
							}
							else
							{
								nz = Zenletia.Common.Tools.Matching.MatchResult
									.SingleElementSequence(rt);
							}
							// Each FileType candidate n starts a fresh pass through the stages
							// from Delimited onward.
							foreach (var n in nz)
							{
								rt = n;
								// Delimited stage. A node with Delimited set but a pattern that
								// leaves DelimitedPropMatcher unspecified ends the enumeration at
								// the yield break on this if's else branch.
								if ((c.Delimited.HasValue && DelimitedPropMatcher.Specified) ||
									(!c.Delimited.HasValue && !DelimitedPropMatcher.Specified))
								{
									if ((c.Delimited.HasValue && DelimitedPropMatcher.Specified))
									{
										sz = DelimitedPropMatcher
											.Matcher.MultiMatchCompound(c.Delimited.Value, rt, ctxt);
									}
									else
									{
										// Identity step for an absent Delimited when no constraint
										// is specified. sz then holds exactly rt, so rt is
										// unchanged inside the loop.
										sz = Zenletia.Common.Tools.Matching.MatchResult
											.SingleElementSequence(rt);
									}
									foreach (var sz_ in sz)
									{
										rt = sz_;
										// Delimiters stage. From here on, a presence mismatch
										// takes the inner if's else branch, which ends the whole
										// iterator with yield break.
										if ((c.Delimiters.HasValue && DelimitersPropMatcher.Specified) ||
											(!c.Delimiters.HasValue && !DelimitersPropMatcher.Specified))
										{
											if ((c.Delimiters.HasValue && DelimitersPropMatcher.Specified))
											{
												s_ = DelimitersPropMatcher
													.Matcher.MultiMatchCompound(c.Delimiters.Value, rt, ctxt);
											}
											else
											{
												s_ = Zenletia.Common.Tools.Matching.MatchResult
													.SingleElementSequence(rt);
											}
											// t is one Delimiters candidate extending the binding
											// built from FileName, FileType and Delimited.
											foreach (var t in s_)
											{
												rt = t;
												// RowDelimiter stage, fifth in the fixed order. That
												// order matches the order in which
												// GenerateMatchinePattern writes the properties.
												if ((c.RowDelimiter.HasValue && RowDelimiterPropMatcher.Specified) ||
													(!c.RowDelimiter.HasValue && !RowDelimiterPropMatcher.Specified))
												{
													if ((c.RowDelimiter.HasValue && RowDelimiterPropMatcher.Specified))
													{
														// If this matcher yields nothing for the current rt,
														// only the current branch dies. Control returns to
														// the enclosing loop, which tries its next
														// candidate.
														ta = RowDelimiterPropMatcher
															.Matcher.MultiMatchCompound(c.RowDelimiter.Value, rt, ctxt);
													}
													else
													{
														ta = Zenletia.Common.Tools.Matching.MatchResult
															.SingleElementSequence(rt);
													}
													foreach (var t_ in ta)
													{
														rt = t_;
														// DelimitersInBinary stage, same agree-or-stop rule
														// on presence and Specified.
														if ((c.DelimitersInBinary.HasValue && DelimitersInBinaryPropMatcher.Specified) ||
															(!c.DelimitersInBinary.HasValue && !DelimitersInBinaryPropMatcher.Specified))
														{
															if ((c.DelimitersInBinary.HasValue && DelimitersInBinaryPropMatcher.Specified))
															{
																b = DelimitersInBinaryPropMatcher
																	.Matcher.MultiMatchCompound(c.DelimitersInBinary.Value, rt, ctxt);
															}
															else
															{
																b = Zenletia.Common.Tools.Matching.MatchResult
																	.SingleElementSequence(rt);
															}
															// The variable d and those in the loops below keep
															// rt moving one stage deeper. No stage reads another
															// stage's variable directly.
															foreach (var d in b)
															{
																rt = d;
																// QuoteCharacter stage.
																if ((c.QuoteCharacter.HasValue && QuoteCharacterPropMatcher.Specified) ||
																	(!c.QuoteCharacter.HasValue && !QuoteCharacterPropMatcher.Specified))
																{
																	if ((c.QuoteCharacter.HasValue && QuoteCharacterPropMatcher.Specified))
																	{
																		tl = QuoteCharacterPropMatcher
																			.Matcher.MultiMatchCompound(c.QuoteCharacter.Value, rt, ctxt);
																	}
																	else
																	{
																		tl = Zenletia.Common.Tools.Matching.MatchResult
																			.SingleElementSequence(rt);
																	}
																	foreach (var t1 in tl)
																	{
																		rt = t1;
																		// NullCharacter stage. Two stages in a row that each
																		// yield two candidates produce four combined
																		// bindings at this depth for every incoming rt.
																		if ((c.NullCharacter.HasValue && NullCharacterPropMatcher.Specified) ||
																			(!c.NullCharacter.HasValue && !NullCharacterPropMatcher.Specified))
																		{
																			if ((c.NullCharacter.HasValue && NullCharacterPropMatcher.Specified))
																			{
																				bd = NullCharacterPropMatcher
																					.Matcher.MultiMatchCompound(c.NullCharacter.Value, rt, ctxt);
																			}
																			else
																			{
																				bd = Zenletia.Common.Tools.Matching.MatchResult
																					.SingleElementSequence(rt);
																			}
																			foreach (var b_ in bd)
																			{
																				rt = b_;
																				// NullCharType stage. It is checked after
																				// NullCharacter, so its matcher sees any bindings
																				// that NullCharacter added.
																				if ((c.NullCharType.HasValue && NullCharTypePropMatcher.Specified) ||
																					(!c.NullCharType.HasValue && !NullCharTypePropMatcher.Specified))
																				{
																					if ((c.NullCharType.HasValue && NullCharTypePropMatcher.Specified))
																					{
																						cp = NullCharTypePropMatcher
																							.Matcher.MultiMatchCompound(c.NullCharType.Value, rt, ctxt);
																					}
																					else
																					{
																						cp = Zenletia.Common.Tools.Matching.MatchResult
																							.SingleElementSequence(rt);
																					}
																					foreach (var c_ in cp)
																					{
																						rt = c_;
																						// StageFileReinit stage.
																						if ((c.StageFileReinit.HasValue && StageFileReinitPropMatcher.Specified) ||
																							(!c.StageFileReinit.HasValue && !StageFileReinitPropMatcher.Specified))
																						{
																							if ((c.StageFileReinit.HasValue && StageFileReinitPropMatcher.Specified))
																							{
																								de = StageFileReinitPropMatcher
																									.Matcher.MultiMatchCompound(c.StageFileReinit.Value, rt, ctxt);
																							}
																							else
																							{
																								de = Zenletia.Common.Tools.Matching.MatchResult
																									.SingleElementSequence(rt);
																							}
																							foreach (var d_ in de)
																							{
																								rt = d_;
																								// StageFilePersist stage.
																								if ((c.StageFilePersist.HasValue && StageFilePersistPropMatcher.Specified) ||
																									(!c.StageFilePersist.HasValue && !StageFilePersistPropMatcher.Specified))
																								{
																									if ((c.StageFilePersist.HasValue && StageFilePersistPropMatcher.Specified))
																									{
																										tt = StageFilePersistPropMatcher
																											.Matcher.MultiMatchCompound(c.StageFilePersist.Value, rt, ctxt);
																									}
																									else
																									{
																										tt = Zenletia.Common.Tools.Matching.MatchResult
																											.SingleElementSequence(rt);
																									}
																									foreach (var t2 in tt)
																									{
																										rt = t2;
																										// Repeatable stage, twelfth of the twenty-four
																										// property stages.
																										if ((c.Repeatable.HasValue && RepeatablePropMatcher.Specified) ||
																											(!c.Repeatable.HasValue && !RepeatablePropMatcher.Specified))
																										{
																											if ((c.Repeatable.HasValue && RepeatablePropMatcher.Specified))
																											{
																												dq = RepeatablePropMatcher
																													.Matcher.MultiMatchCompound(c.Repeatable.Value, rt, ctxt);
																											}
																											else
																											{
																												dq = Zenletia.Common.Tools.Matching.MatchResult
																													.SingleElementSequence(rt);
																											}
																											foreach (var d1 in dq)
																											{
																												rt = d1;
																												// ConsecDelimitersAsOne stage.
																												if ((c.ConsecDelimitersAsOne.HasValue && ConsecDelimitersAsOnePropMatcher.Specified) ||
																													(!c.ConsecDelimitersAsOne.HasValue && !ConsecDelimitersAsOnePropMatcher.Specified))
																												{
																													if ((c.ConsecDelimitersAsOne.HasValue && ConsecDelimitersAsOnePropMatcher.Specified))
																													{
																														tx = ConsecDelimitersAsOnePropMatcher
																															.Matcher.MultiMatchCompound(c.ConsecDelimitersAsOne.Value, rt, ctxt);
																													}
																													else
																													{
																														tx = Zenletia.Common.Tools.Matching.MatchResult
																															.SingleElementSequence(rt);
																													}
																													foreach (var t3 in tx)
																													{
																														rt = t3;
																														// MultiDelimitersAsAnd stage.
																														if ((c.MultiDelimitersAsAnd.HasValue && MultiDelimitersAsAndPropMatcher.Specified) ||
																															(!c.MultiDelimitersAsAnd.HasValue && !MultiDelimitersAsAndPropMatcher.Specified))
																														{
																															if ((c.MultiDelimitersAsAnd.HasValue && MultiDelimitersAsAndPropMatcher.Specified))
																															{
																																de1 = MultiDelimitersAsAndPropMatcher
																																	.Matcher.MultiMatchCompound(c.MultiDelimitersAsAnd.Value, rt, ctxt);
																															}
																															else
																															{
																																de1 = Zenletia.Common.Tools.Matching.MatchResult
																																	.SingleElementSequence(rt);
																															}
																															foreach (var d2 in de1)
																															{
																																rt = d2;
																																// StripTrailingBlanks stage.
																																if ((c.StripTrailingBlanks.HasValue && StripTrailingBlanksPropMatcher.Specified) ||
																																	(!c.StripTrailingBlanks.HasValue && !StripTrailingBlanksPropMatcher.Specified))
																																{
																																	if ((c.StripTrailingBlanks.HasValue && StripTrailingBlanksPropMatcher.Specified))
																																	{
																																		dh = StripTrailingBlanksPropMatcher
																																			.Matcher.MultiMatchCompound(c.StripTrailingBlanks.Value, rt, ctxt);
																																	}
																																	else
																																	{
																																		dh = Zenletia.Common.Tools.Matching.MatchResult
																																			.SingleElementSequence(rt);
																																	}
																																	foreach (var d_1 in dh)
																																	{
																																		rt = d_1;
																																		// PadBytes stage.
																																		if ((c.PadBytes.HasValue && PadBytesPropMatcher.Specified) ||
																																			(!c.PadBytes.HasValue && !PadBytesPropMatcher.Specified))
																																		{
																																			if ((c.PadBytes.HasValue && PadBytesPropMatcher.Specified))
																																			{
																																				de2 = PadBytesPropMatcher
																																					.Matcher.MultiMatchCompound(c.PadBytes.Value, rt, ctxt);
																																			}
																																			else
																																			{
																																				de2 = Zenletia.Common.Tools.Matching.MatchResult
																																					.SingleElementSequence(rt);
																																			}
																																			foreach (var d3 in de2)
																																			{
																																				rt = d3;
																																				// SkipLeadingBytes stage.
																																				if ((c.SkipLeadingBytes.HasValue && SkipLeadingBytesPropMatcher.Specified) ||
																																					(!c.SkipLeadingBytes.HasValue && !SkipLeadingBytesPropMatcher.Specified))
																																				{
																																					if ((c.SkipLeadingBytes.HasValue && SkipLeadingBytesPropMatcher.Specified))
																																					{
																																						de3 = SkipLeadingBytesPropMatcher
																																							.Matcher.MultiMatchCompound(c.SkipLeadingBytes.Value, rt, ctxt);
																																					}
																																					else
																																					{
																																						de3 = Zenletia.Common.Tools.Matching.MatchResult
																																							.SingleElementSequence(rt);
																																					}
																																					foreach (var d4 in de3)
																																					{
																																						rt = d4;
																																						// SkipTrailingBytes stage.
																																						if ((c.SkipTrailingBytes.HasValue && SkipTrailingBytesPropMatcher.Specified) ||
																																							(!c.SkipTrailingBytes.HasValue && !SkipTrailingBytesPropMatcher.Specified))
																																						{
																																							if ((c.SkipTrailingBytes.HasValue && SkipTrailingBytesPropMatcher.Specified))
																																							{
																																								dm = SkipTrailingBytesPropMatcher
																																									.Matcher.MultiMatchCompound(c.SkipTrailingBytes.Value, rt, ctxt);
																																							}
																																							else
																																							{
																																								dm = Zenletia.Common.Tools.Matching.MatchResult
																																									.SingleElementSequence(rt);
																																							}
																																							foreach (var d_2 in dm)
																																							{
																																								rt = d_2;
																																								// LineSequential stage.
																																								if ((c.LineSequential.HasValue && LineSequentialPropMatcher.Specified) ||
																																									(!c.LineSequential.HasValue && !LineSequentialPropMatcher.Specified))
																																								{
																																									if ((c.LineSequential.HasValue && LineSequentialPropMatcher.Specified))
																																									{
																																										de4 = LineSequentialPropMatcher
																																											.Matcher.MultiMatchCompound(c.LineSequential.Value, rt, ctxt);
																																									}
																																									else
																																									{
																																										de4 = Zenletia.Common.Tools.Matching.MatchResult
																																											.SingleElementSequence(rt);
																																									}
																																									foreach (var d5 in de4)
																																									{
																																										rt = d5;
																																										// KeepEscapeChar stage.
																																										if ((c.KeepEscapeChar.HasValue && KeepEscapeCharPropMatcher.Specified) ||
																																											(!c.KeepEscapeChar.HasValue && !KeepEscapeCharPropMatcher.Specified))
																																										{
																																											if ((c.KeepEscapeChar.HasValue && KeepEscapeCharPropMatcher.Specified))
																																											{
																																												df = KeepEscapeCharPropMatcher
																																													.Matcher.MultiMatchCompound(c.KeepEscapeChar.Value, rt, ctxt);
																																											}
																																											else
																																											{
																																												df = Zenletia.Common.Tools.Matching.MatchResult
																																													.SingleElementSequence(rt);
																																											}
																																											foreach (var d_3 in df)
																																											{
																																												rt = d_3;
																																												// ShiftSensitiveData stage.
																																												if ((c.ShiftSensitiveData.HasValue && ShiftSensitiveDataPropMatcher.Specified) ||
																																													(!c.ShiftSensitiveData.HasValue && !ShiftSensitiveDataPropMatcher.Specified))
																																												{
																																													if ((c.ShiftSensitiveData.HasValue && ShiftSensitiveDataPropMatcher.Specified))
																																													{
																																														de6 = ShiftSensitiveDataPropMatcher
																																															.Matcher.MultiMatchCompound(c.ShiftSensitiveData.Value, rt, ctxt);
																																													}
																																													else
																																													{
																																														de6 = Zenletia.Common.Tools.Matching.MatchResult
																																															.SingleElementSequence(rt);
																																													}
																																													foreach (var d6 in de6)
																																													{
																																														rt = d6;
																																														// EscapeCharacter stage. It runs after
																																														// KeepEscapeChar and ShiftSensitiveData, so their
																																														// bindings are already in rt.
																																														if ((c.EscapeCharacter.HasValue && EscapeCharacterPropMatcher.Specified) ||
																																															(!c.EscapeCharacter.HasValue && !EscapeCharacterPropMatcher.Specified))
																																														{
																																															if ((c.EscapeCharacter.HasValue && EscapeCharacterPropMatcher.Specified))
																																															{
																																																dr = EscapeCharacterPropMatcher
																																																	.Matcher.MultiMatchCompound(c.EscapeCharacter.Value, rt, ctxt);
																																															}
																																															else
																																															{
																																																dr = Zenletia.Common.Tools.Matching.MatchResult
																																																	.SingleElementSequence(rt);
																																															}
																																															foreach (var d_4 in dr)
																																															{
																																																rt = d_4;
																																																// SkipRows stage, second to last.
																																																if ((c.SkipRows.HasValue && SkipRowsPropMatcher.Specified) ||
																																																	(!c.SkipRows.HasValue && !SkipRowsPropMatcher.Specified))
																																																{
																																																	if ((c.SkipRows.HasValue && SkipRowsPropMatcher.Specified))
																																																	{
																																																		de7 = SkipRowsPropMatcher
																																																			.Matcher.MultiMatchCompound(c.SkipRows.Value, rt, ctxt);
																																																	}
																																																	else
																																																	{
																																																		de7 = Zenletia.Common.Tools.Matching.MatchResult
																																																			.SingleElementSequence(rt);
																																																	}
																																																	foreach (var d7 in de7)
																																																	{
																																																		rt = d7;
																																																		// CodePage stage, the last property checked. Only a
																																																		// binding that has passed all earlier stages reaches
																																																		// here.
																																																		if ((c.CodePage.HasValue && CodePagePropMatcher.Specified) ||
																																																			(!c.CodePage.HasValue && !CodePagePropMatcher.Specified))
																																																		{
																																																			if ((c.CodePage.HasValue && CodePagePropMatcher.Specified))
																																																			{
																																																				de8 = CodePagePropMatcher
																																																					.Matcher.MultiMatchCompound(c.CodePage.Value, rt, ctxt);
																																																			}
																																																			else
																																																			{
																																																				de8 = Zenletia.Common.Tools.Matching.MatchResult
																																																					.SingleElementSequence(rt);
																																																			}
																																																			// Each CodePage candidate is a complete binding for
																																																			// the node. The total number of results is the sum,
																																																			// over all surviving branches, of the product of the
																																																			// candidate counts at each stage.
																																																			foreach (var d8 in de8)
																																																			{
																																																				rt = d8;
																																																				// This is where results are emitted. Since nothing
																																																				// is yielded at any shallower depth, the caller sees
																																																				// only bindings that satisfied every one of the
																																																				// node's properties.
																																																				yield return rt;
																																																			}
																																																		}
																																																		else { yield break; }
																																																	}
																																																}
																																																else { yield break; }
																																															}
																																														}
																																														else { yield break; }
																																													}
																																												}
																																												else { yield break; }
																																											}
																																										}
																																										else { yield break; }
																																									}
																																								}
																																								else { yield break; }
																																							}
																																						}
																																						else { yield break; }
																																					}
																																				}
																																				else { yield break; }
																																			}
																																		}
																																		else { yield break; }
																																	}
																																}
																																else { yield break; }
																															}
																														}
																														else { yield break; }
																													}
																												}
																												else { yield break; }
																											}
																										}
																										else { yield break; }
																									}
																								}
																								else { yield break; }
																							}
																						}
																						else { yield break; }
																					}
																				}
																				else { yield break; }
																			}
																		}
																		else { yield break; }
																	}
																}
																else { yield break; }
															}
														}
														else { yield break; }
													}
												}
												else { yield break; }
											}
										}
										else { yield break; }
									}
								}
								else { yield break; }
							}
						}
						else { break; }
					}
				}
			}

			/// <summary>
			/// Writes this matcher as text of the form (InfPcFlatFile _: ((@`_.FileName`
			/// :P1)&amp;(@`_.FileType` :P2)&amp;...&amp;(@`_.CodePage` :P24))). Each Pn is the text
			/// appended by that property's own matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Outer parenthesis. It is balanced by the final Append at the end of the method.
				builder.Append("(");
				// Names the node type and binds the node to "_", which every property path below
				// refers to as @`_.Name`.
				builder.Append("InfPcFlatFile _");
				// Opens the conjunction of property constraints. The second-to-last Append closes
				// it.
				builder.Append(": (");
				builder.Append("(");
				// Each property contributes a parenthesised group: the path, a colon, then the
				// sub-pattern written by that property's matcher into the same builder.
				builder.Append("@`_.FileName` :");
				FileNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins consecutive property groups. It is written between groups only, so the
				// last group, CodePage, has no trailing "&".
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FileType` :");
				FileTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Delimited` :");
				DelimitedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Delimiters` :");
				DelimitersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RowDelimiter` :");
				RowDelimiterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DelimitersInBinary` :");
				DelimitersInBinaryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.QuoteCharacter` :");
				QuoteCharacterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NullCharacter` :");
				NullCharacterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NullCharType` :");
				NullCharTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StageFileReinit` :");
				StageFileReinitPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StageFilePersist` :");
				StageFilePersistPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Repeatable` :");
				RepeatablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ConsecDelimitersAsOne` :");
				ConsecDelimitersAsOnePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MultiDelimitersAsAnd` :");
				MultiDelimitersAsAndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StripTrailingBlanks` :");
				StripTrailingBlanksPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PadBytes` :");
				PadBytesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SkipLeadingBytes` :");
				SkipLeadingBytesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SkipTrailingBytes` :");
				SkipTrailingBytesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LineSequential` :");
				LineSequentialPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.KeepEscapeChar` :");
				KeepEscapeCharPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ShiftSensitiveData` :");
				ShiftSensitiveDataPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EscapeCharacter` :");
				EscapeCharacterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SkipRows` :");
				SkipRowsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CodePage` :");
				// The CodePage group is last, matching its place as the final stage of
				// MultiMatchCompound.
				CodePagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property conjunction opened after "InfPcFlatFile _: ".
				builder.Append(")");
				// Closes the outermost parenthesis opened at the start. This keeps the text nested
				// correctly when a parent matcher appends it inside a larger pattern.
				builder.Append(")");
			}
		}

		public partial class InfPcFolderMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the folder's Name. It is typed as a plain IMatcher, unlike the
			/// OptionMatcher fields that follow.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
			/// <summary>
			/// The option matchers, from Description through Uuid, each cover one scalar property
			/// of the folder.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher SharedPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher OwnerPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher PermissionsPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher UuidPropMatcher;
			/// <summary>
			/// The sequence matchers, from Sources onward, are each typed by the element type of
			/// the child collection they match.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSourceElement> SourcesPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTarget> TargetsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformation> TransformationsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMapping> MappingsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMapplet> MappletsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcShortcut> ShortcutsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSession> SessionsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorklet> WorkletsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflow> WorkflowsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConfig> ConfigsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcScheduler> SchedulersPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTask> TasksPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcExprMacro> ExprMacrosPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher;
			/// <summary>
			/// Matches the folder's instance elements as a sequence of InfPcInstanceElement.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConnectionReference> ConnectionReferencesPropMatcher;
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
			/// <summary>
			/// Matcher for the folder's metadata extensions, the last of the sequence matcher
			/// fields.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;
		}
	}
}
