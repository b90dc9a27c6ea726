/*
 * Structural matchers for several syntax-tree node types, each pairing the node's runtime type
 * with one sub-matcher per property. Match gives one combined result: it checks the node type,
 * then each property in declared order, and stops at the first failure. MultiMatchCompound instead
 * enumerates every way the node can match, feeding each context produced by one property's matcher
 * into the next property's matcher. GenerateMatchinePattern writes the same structure as text, one
 * "@`_.Prop` :" clause per property, joined with "&". Optional properties go through an
 * OptionMatcher whose Specified flag must agree with the node's HasValue, and choice properties
 * through a ChoiceMatcher whose Kind must equal the node's Kind.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
  using System.Collections.Generic;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools.Matching;
	

  using SnowFlake.Common.Script.Ast;
	

  public abstract partial class MatcherProcessor: BaseMatcherProcessor{
    public partial class TdsFLQueueMatcher : BaseTypeMatcher{
    	
    	/// <summary>
    	/// Any compound that is not a TdsFLQueue gives an empty sequence. Otherwise the result
    	/// depends on whether the Value property and the pattern agree: if both have it, every
    	/// context that ValuePropMatcher produces from ctxt is yielded; if both lack it, ctxt is
    	/// yielded once unchanged; if only one has it, nothing is yielded.
    	/// </summary>
    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLQueue){
					var cp = ((TdsFLQueue)compound);
					// Presence must agree on both sides: a value with no pattern clause, or a
					// pattern clause with no value, counts as a mismatch rather than a wildcard.
					if(cp.Value.HasValue && ValuePropMatcher.Specified){
						var partialResults = ValuePropMatcher.Matcher.MultiMatchCompound(cp.Value.Value, currCtxt, matchContext);
						foreach (var item in partialResults) {
							currCtxt = item;
							yield return currCtxt;
						}
					} else if (!cp.Value.HasValue && !ValuePropMatcher.Specified){
						foreach (var item in MatchResult.SingleElementSequence(currCtxt)) {
							currCtxt = item;
							yield return currCtxt;
						}
					} else {
						// Ending the iterator here gives the caller an empty sequence, which is
						// how MultiMatchCompound signals failure; it never yields a failed result.
						yield break;
					}
    			}
    		}

    	/// <summary>
    	/// For a value sub-pattern X this writes "(TdsFLQueue _: ((@`_.Value` :X)))", so the
    	/// parentheses stay balanced whatever X contributes.
    	/// </summary>
    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLQueue _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.Value` :");
    		ValuePropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLRecordStatement whose two optional properties, StarRecordNumber and
    /// EndRecord, are both compounds and are checked in that order.
    /// </summary>
    public class TdsFLRecordStatementMatcher : BaseTypeMatcher{
    	/// <summary>
    	/// Specified says whether the pattern constrains StarRecordNumber at all; Matcher is used
    	/// only when both it and the node's value are present.
    	/// </summary>
    	private OptionMatcher StarRecordNumberPropMatcher;
    	private OptionMatcher EndRecordPropMatcher;
    	
    	public TdsFLRecordStatementMatcher(
    		OptionMatcher StarRecordNumberPropMatcher,
    		OptionMatcher EndRecordPropMatcher) {
    		this.StarRecordNumberPropMatcher = StarRecordNumberPropMatcher;
    		this.EndRecordPropMatcher = EndRecordPropMatcher;
    		}
    	
    	/// <summary>
    	/// Begins with a successful result and, for each property in turn, either returns the
    	/// failing partial result as it is or combines the success into res. A compound of any
    	/// other type gives MatchResult.Fail.
    	/// </summary>
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLRecordStatement){
					var cp = ((TdsFLRecordStatement)compound);

					// This seed gives Combine something to build on, so a node whose properties
					// are all absent and unspecified still succeeds.
					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
					// Example cases: value present and specified runs the sub-matcher; absent and
					// unspecified is an automatic success; present but unspecified, or absent but
					// specified, fails.
					if(cp.StarRecordNumber.HasValue && StarRecordNumberPropMatcher.Specified){
						partialRes = StarRecordNumberPropMatcher.Matcher.MatchCompound(cp.StarRecordNumber.Value);
					} else if(!cp.StarRecordNumber.HasValue && !StarRecordNumberPropMatcher.Specified){
						partialRes = new MatchResult(true);
					} else {
						partialRes = MatchResult.Fail;
					}
					// Returning at once means EndRecord is never examined when StarRecordNumber
					// has already failed.
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
					if(cp.EndRecord.HasValue && EndRecordPropMatcher.Specified){
						partialRes = EndRecordPropMatcher.Matcher.MatchCompound(cp.EndRecord.Value);
					} else if(!cp.EndRecord.HasValue && !EndRecordPropMatcher.Specified){
						partialRes = new MatchResult(true);
					} else {
						partialRes = MatchResult.Fail;
					}
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	/// <summary>
    	/// The EndRecord check is nested inside the loop over StarRecordNumber results, so each
    	/// context from the first property feeds the second. If the first yields 2 contexts and the
    	/// second yields 3 for each, the caller sees 6 results in depth-first order.
    	/// </summary>
    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLRecordStatement){
					var cp = ((TdsFLRecordStatement)compound);
					if(cp.StarRecordNumber.HasValue && StarRecordNumberPropMatcher.Specified){
						var partialResults = StarRecordNumberPropMatcher.Matcher.MultiMatchCompound(cp.StarRecordNumber.Value, currCtxt, matchContext);
						foreach (var item in partialResults) {
							currCtxt = item;
							if(cp.EndRecord.HasValue && EndRecordPropMatcher.Specified){
								var partialResults1 = EndRecordPropMatcher.Matcher.MultiMatchCompound(cp.EndRecord.Value, currCtxt, matchContext);
								foreach (var item1 in partialResults1) {
									currCtxt = item1;
									yield return currCtxt;
								}
							} else if (!cp.EndRecord.HasValue && !EndRecordPropMatcher.Specified){
								foreach (var item1 in MatchResult.SingleElementSequence(currCtxt)) {
									currCtxt = item1;
									yield return currCtxt;
								}
							} else {
								// This condition depends only on the node and the matcher, not on
								// the current item, so it fires on the first outer item and ends
								// the whole enumeration with nothing yielded.
								yield break;
							}
						}
					} else if (!cp.StarRecordNumber.HasValue && !StarRecordNumberPropMatcher.Specified){
						// Wrapping currCtxt in a one-element sequence lets the
						// absent-and-unspecified case share the same loop shape as the case that
						// runs a sub-matcher.
						foreach (var item in MatchResult.SingleElementSequence(currCtxt)) {
							currCtxt = item;
							if(cp.EndRecord.HasValue && EndRecordPropMatcher.Specified){
								var partialResults2 = EndRecordPropMatcher.Matcher.MultiMatchCompound(cp.EndRecord.Value, currCtxt, matchContext);
								foreach (var item2 in partialResults2) {
									currCtxt = item2;
									yield return currCtxt;
								}
							} else if (!cp.EndRecord.HasValue && !EndRecordPropMatcher.Specified){
								foreach (var item2 in MatchResult.SingleElementSequence(currCtxt)) {
									currCtxt = item2;
									yield return currCtxt;
								}
							} else {
								yield break;
							}
						}
					} else {
						yield break;
					}
    			}
    		}

    	/// <summary>
    	/// Writes the two property clauses joined by "&amp;", so both constraints apply to the same
    	/// node.
    	/// </summary>
    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLRecordStatement _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.StarRecordNumber` :");
    		StarRecordNumberPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append("&");
    		builder.Append("(");
    		builder.Append("@`_.EndRecord` :");
    		EndRecordPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLRecordThruEndNumber on its single required EndRecordNumber property; there is
    /// no presence test, so the sub-matcher always runs.
    /// </summary>
    public class TdsFLRecordThruEndNumberMatcher : BaseTypeMatcher{
    	private IMatcher EndRecordNumberPropMatcher;
    	
    	public TdsFLRecordThruEndNumberMatcher(
    		IMatcher EndRecordNumberPropMatcher) {
    		this.EndRecordNumberPropMatcher = EndRecordNumberPropMatcher;
    		}
    	
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLRecordThruEndNumber){
					var cp = ((TdsFLRecordThruEndNumber)compound);

					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
					// A failing sub-match is returned directly; a success is combined into the
					// seed result.
					partialRes = EndRecordNumberPropMatcher.MatchCompound(cp.EndRecordNumber);
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLRecordThruEndNumber){
					var cp = ((TdsFLRecordThruEndNumber)compound);
					// Every context the sub-matcher produces is passed on unchanged, so the number
					// of results equals what EndRecordNumberPropMatcher yields.
					var partialResults = EndRecordNumberPropMatcher.MultiMatchCompound(cp.EndRecordNumber, currCtxt, matchContext);
					foreach (var item in partialResults) {
						currCtxt = item;
						yield return currCtxt;
					}
    			}
    		}

    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLRecordThruEndNumber _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.EndRecordNumber` :");
    		EndRecordNumberPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLRun on three properties in order: optional atom Point, optional atom File,
    /// and required compound FileId.
    /// </summary>
    public class TdsFLRunMatcher : BaseTypeMatcher{
    	private OptionMatcher PointPropMatcher;
    	private OptionMatcher FilePropMatcher;
    	private IMatcher FileIdPropMatcher;
    	
    	public TdsFLRunMatcher(
    		OptionMatcher PointPropMatcher,
    		OptionMatcher FilePropMatcher,
    		IMatcher FileIdPropMatcher) {
    		this.PointPropMatcher = PointPropMatcher;
    		this.FilePropMatcher = FilePropMatcher;
    		this.FileIdPropMatcher = FileIdPropMatcher;
    		}
    	
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLRun){
					var cp = ((TdsFLRun)compound);

					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
					if(cp.Point.HasValue && PointPropMatcher.Specified){
						// Point and File are atoms, so MatchAtom and MultiMatchAtom are used for
						// them, while FileId is a compound.
						partialRes = PointPropMatcher.Matcher.MatchAtom(cp.Point.Value);
					} else if(!cp.Point.HasValue && !PointPropMatcher.Specified){
						partialRes = new MatchResult(true);
					} else {
						partialRes = MatchResult.Fail;
					}
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
					if(cp.File.HasValue && FilePropMatcher.Specified){
						partialRes = FilePropMatcher.Matcher.MatchAtom(cp.File.Value);
					} else if(!cp.File.HasValue && !FilePropMatcher.Specified){
						partialRes = new MatchResult(true);
					} else {
						partialRes = MatchResult.Fail;
					}
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
					// FileId is reached only after both optional properties have passed, and it
					// has no presence test.
					partialRes = FileIdPropMatcher.MatchCompound(cp.FileId);
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	/// <summary>
    	/// Three nested levels, one per property, with FileId innermost. For example, 2 Point
    	/// contexts, 1 File context each, and 3 FileId contexts each give 6 results. The four
    	/// branch combinations differ only in whether Point and File run a sub-matcher or pass the
    	/// context through once.
    	/// </summary>
    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLRun){
					var cp = ((TdsFLRun)compound);
					if(cp.Point.HasValue && PointPropMatcher.Specified){
						var partialResults = PointPropMatcher.Matcher.MultiMatchAtom(cp.Point.Value, currCtxt, matchContext);
						foreach (var item in partialResults) {
							currCtxt = item;
							if(cp.File.HasValue && FilePropMatcher.Specified){
								var partialResults1 = FilePropMatcher.Matcher.MultiMatchAtom(cp.File.Value, currCtxt, matchContext);
								foreach (var item1 in partialResults1) {
									currCtxt = item1;
									// FileId is matched against the context from the File step, so
									// bindings made by Point and File are visible to it.
									var partialResults2 = FileIdPropMatcher.MultiMatchCompound(cp.FileId, currCtxt, matchContext);
									foreach (var item2 in partialResults2) {
										currCtxt = item2;
										yield return currCtxt;
									}
								}
							} else if (!cp.File.HasValue && !FilePropMatcher.Specified){
								foreach (var item1 in MatchResult.SingleElementSequence(currCtxt)) {
									currCtxt = item1;
									var partialResults3 = FileIdPropMatcher.MultiMatchCompound(cp.FileId, currCtxt, matchContext);
									foreach (var item3 in partialResults3) {
										currCtxt = item3;
										yield return currCtxt;
									}
								}
							} else {
								// A File presence mismatch ends the enumeration even though Point
								// matched, because the condition is the same for every Point
								// context.
								yield break;
							}
						}
					} else if (!cp.Point.HasValue && !PointPropMatcher.Specified){
						foreach (var item in MatchResult.SingleElementSequence(currCtxt)) {
							currCtxt = item;
							if(cp.File.HasValue && FilePropMatcher.Specified){
								var partialResults4 = FilePropMatcher.Matcher.MultiMatchAtom(cp.File.Value, currCtxt, matchContext);
								foreach (var item4 in partialResults4) {
									currCtxt = item4;
									var partialResults5 = FileIdPropMatcher.MultiMatchCompound(cp.FileId, currCtxt, matchContext);
									foreach (var item5 in partialResults5) {
										currCtxt = item5;
										yield return currCtxt;
									}
								}
							} else if (!cp.File.HasValue && !FilePropMatcher.Specified){
								foreach (var item4 in MatchResult.SingleElementSequence(currCtxt)) {
									currCtxt = item4;
									var partialResults6 = FileIdPropMatcher.MultiMatchCompound(cp.FileId, currCtxt, matchContext);
									foreach (var item6 in partialResults6) {
										currCtxt = item6;
										yield return currCtxt;
									}
								}
							} else {
								yield break;
							}
						}
					} else {
						yield break;
					}
    			}
    		}

    	/// <summary>
    	/// Writes three "&amp;"-joined clauses in the same property order that Match uses.
    	/// </summary>
    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLRun _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.Point` :");
    		PointPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append("&");
    		builder.Append("(");
    		builder.Append("@`_.File` :");
    		FilePropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append("&");
    		builder.Append("(");
    		builder.Append("@`_.FileId` :");
    		FileIdPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLSessions whose Max is a two-way choice, checked first, and whose Min is an
    /// optional compound.
    /// </summary>
    public class TdsFLSessionsMatcher : BaseTypeMatcher{
    	private ChoiceMatcher MaxPropMatcher;
    	private OptionMatcher MinPropMatcher;
    	
    	public TdsFLSessionsMatcher(
    		ChoiceMatcher MaxPropMatcher,
    		OptionMatcher MinPropMatcher) {
    		this.MaxPropMatcher = MaxPropMatcher;
    		this.MinPropMatcher = MinPropMatcher;
    		}
    	
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLSessions){
					var cp = ((TdsFLSessions)compound);

					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
					// The node's Kind must equal the pattern's Kind. Kind 1 holds a compound in
					// Value1 and Kind 2 an atom in Value2; any other kind fails even when both
					// sides agree on it.
					if(cp.Max.Kind == MaxPropMatcher.Kind){
						switch(cp.Max.Kind){
							case 1: {
								partialRes = MaxPropMatcher.Matcher.MatchCompound(cp.Max.Value1);
								break;
							}
							case 2: {
								partialRes = MaxPropMatcher.Matcher.MatchAtom(cp.Max.Value2);
								break;
							}
							default: {
								partialRes = MatchResult.Fail;
								break;
							}
						}
					} else {
						partialRes = MatchResult.Fail;
					}
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
					if(cp.Min.HasValue && MinPropMatcher.Specified){
						partialRes = MinPropMatcher.Matcher.MatchCompound(cp.Min.Value);
					} else if(!cp.Min.HasValue && !MinPropMatcher.Specified){
						partialRes = new MatchResult(true);
					} else {
						partialRes = MatchResult.Fail;
					}
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLSessions){
					var cp = ((TdsFLSessions)compound);
					// There is no else branch here: when the Kind differs the iterator simply
					// finishes with no results, which has the same effect as a failed match.
					if(cp.Max.Kind == MaxPropMatcher.Kind){
						switch(cp.Max.Kind){
							case 1: {
								var partialResults = MaxPropMatcher.Matcher.MultiMatchCompound(cp.Max.Value1, currCtxt, matchContext);
								foreach (var item in partialResults) {
									currCtxt = item;
									if(cp.Min.HasValue && MinPropMatcher.Specified){
										var partialResults1 = MinPropMatcher.Matcher.MultiMatchCompound(cp.Min.Value, currCtxt, matchContext);
										foreach (var item1 in partialResults1) {
											currCtxt = item1;
											yield return currCtxt;
										}
									} else if (!cp.Min.HasValue && !MinPropMatcher.Specified){
										foreach (var item1 in MatchResult.SingleElementSequence(currCtxt)) {
											currCtxt = item1;
											yield return currCtxt;
										}
									} else {
										yield break;
									}
								}
								// Leaving the switch after the loop ends the method, because
								// nothing follows the switch.
								break;
							}
							case 2: {
								var partialResults2 = MaxPropMatcher.Matcher.MultiMatchAtom(cp.Max.Value2, currCtxt, matchContext);
								foreach (var item2 in partialResults2) {
									currCtxt = item2;
									if(cp.Min.HasValue && MinPropMatcher.Specified){
										var partialResults3 = MinPropMatcher.Matcher.MultiMatchCompound(cp.Min.Value, currCtxt, matchContext);
										foreach (var item3 in partialResults3) {
											currCtxt = item3;
											yield return currCtxt;
										}
									} else if (!cp.Min.HasValue && !MinPropMatcher.Specified){
										foreach (var item3 in MatchResult.SingleElementSequence(currCtxt)) {
											currCtxt = item3;
											yield return currCtxt;
										}
									} else {
										yield break;
									}
								}
								break;
							}
							// An unknown Kind gives an empty sequence, matching the Fail that
							// Match returns in the same case.
							default: {
								yield break;
							}
						}
					}
    			}
    		}

    	/// <summary>
    	/// Max and Min clauses are joined with "&amp;"; how each choice or option is written
    	/// depends on the nested matcher.
    	/// </summary>
    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLSessions _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.Max` :");
    		MaxPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append("&");
    		builder.Append("(");
    		builder.Append("@`_.Min` :");
    		MinPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLSessionsMin on its single choice property Min, using the same Kind rules as
    /// the Max property of TdsFLSessions.
    /// </summary>
    public class TdsFLSessionsMinMatcher : BaseTypeMatcher{
    	private ChoiceMatcher MinPropMatcher;
    	
    	public TdsFLSessionsMinMatcher(
    		ChoiceMatcher MinPropMatcher) {
    		this.MinPropMatcher = MinPropMatcher;
    		}
    	
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLSessionsMin){
					var cp = ((TdsFLSessionsMin)compound);

					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
					// Example: a node of Kind 2 against a pattern of Kind 1 fails here without
					// consulting the sub-matcher.
					if(cp.Min.Kind == MinPropMatcher.Kind){
						switch(cp.Min.Kind){
							case 1: {
								partialRes = MinPropMatcher.Matcher.MatchCompound(cp.Min.Value1);
								break;
							}
							case 2: {
								partialRes = MinPropMatcher.Matcher.MatchAtom(cp.Min.Value2);
								break;
							}
							default: {
								partialRes = MatchResult.Fail;
								break;
							}
						}
					} else {
						partialRes = MatchResult.Fail;
					}
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLSessionsMin){
					var cp = ((TdsFLSessionsMin)compound);
					// A Kind mismatch falls through with no yield, so the caller gets an empty
					// sequence.
					if(cp.Min.Kind == MinPropMatcher.Kind){
						switch(cp.Min.Kind){
							case 1: {
								var partialResults = MinPropMatcher.Matcher.MultiMatchCompound(cp.Min.Value1, currCtxt, matchContext);
								foreach (var item in partialResults) {
									currCtxt = item;
									yield return currCtxt;
								}
								break;
							}
							case 2: {
								var partialResults1 = MinPropMatcher.Matcher.MultiMatchAtom(cp.Min.Value2, currCtxt, matchContext);
								foreach (var item1 in partialResults1) {
									currCtxt = item1;
									yield return currCtxt;
								}
								break;
							}
							default: {
								yield break;
							}
						}
					}
    			}
    		}

    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLSessionsMin _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.Min` :");
    		MinPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLSetSessionCharset on its required compound CharacterSet property.
    /// </summary>
    public class TdsFLSetSessionCharsetMatcher : BaseTypeMatcher{
    	private IMatcher CharacterSetPropMatcher;
    	
    	public TdsFLSetSessionCharsetMatcher(
    		IMatcher CharacterSetPropMatcher) {
    		this.CharacterSetPropMatcher = CharacterSetPropMatcher;
    		}
    	
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLSetSessionCharset){
					var cp = ((TdsFLSetSessionCharset)compound);

					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
					// The sub-matcher always runs for this type, because CharacterSet is not
					// wrapped in an option.
					partialRes = CharacterSetPropMatcher.MatchCompound(cp.CharacterSet);
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLSetSessionCharset){
					var cp = ((TdsFLSetSessionCharset)compound);
					var partialResults = CharacterSetPropMatcher.MultiMatchCompound(cp.CharacterSet, currCtxt, matchContext);
					foreach (var item in partialResults) {
						currCtxt = item;
						yield return currCtxt;
					}
    			}
    		}

    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLSetSessionCharset _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.CharacterSet` :");
    		CharacterSetPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLShowStatement on its type alone; the constructor takes no property matchers.
    /// </summary>
    public class TdsFLShowStatementMatcher : BaseTypeMatcher{
    	
    	public TdsFLShowStatementMatcher() {
    		}
    	
    	/// <summary>
    	/// Succeeds for every TdsFLShowStatement and fails for every other compound, since there
    	/// are no properties to check.
    	/// </summary>
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLShowStatement){
					var cp = ((TdsFLShowStatement)compound);

					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLShowStatement){
					var cp = ((TdsFLShowStatement)compound);
					// Yields the incoming context exactly once, unchanged, because a type check
					// adds no bindings.
					yield return currCtxt;
    			}
    		}

    	/// <summary>
    	/// The pattern is just the type and binder, with no property clause.
    	/// </summary>
    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLShowStatement _");
    		builder.Append(")");
    	}
    }
    /// <summary>
    /// Matches a TdsFLShowVersionStatement on its optional atom VersionKeyword.
    /// </summary>
    public class TdsFLShowVersionStatementMatcher : BaseTypeMatcher{
    	private OptionMatcher VersionKeywordPropMatcher;
    	
    	public TdsFLShowVersionStatementMatcher(
    		OptionMatcher VersionKeywordPropMatcher) {
    		this.VersionKeywordPropMatcher = VersionKeywordPropMatcher;
    		}
    	
    	public override IMatchResult Match (ICompound compound) {
    		IMatchResult res;
    		if(compound is TdsFLShowVersionStatement){
					var cp = ((TdsFLShowVersionStatement)compound);

					IMatchResult partialRes = new MatchResult(true);
					res = partialRes;
					
					// The presence rule applies here too: a statement carrying the keyword fails
					// against a pattern that leaves it unspecified.
					if(cp.VersionKeyword.HasValue && VersionKeywordPropMatcher.Specified){
						partialRes = VersionKeywordPropMatcher.Matcher.MatchAtom(cp.VersionKeyword.Value);
					} else if(!cp.VersionKeyword.HasValue && !VersionKeywordPropMatcher.Specified){
						partialRes = new MatchResult(true);
					} else {
						partialRes = MatchResult.Fail;
					}
					if(!partialRes.Success) return partialRes;
					res = res.Combine(partialRes);
    			} else { res = MatchResult.Fail; }
    		return res;
    		}

    	public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult ctxt, IMatchContext matchContext) {
    		 var currCtxt = ctxt;
    		if(compound is TdsFLShowVersionStatement){
					var cp = ((TdsFLShowVersionStatement)compound);
					// When both sides have the keyword, each context from MultiMatchAtom is
					// yielded; when neither has it, ctxt is yielded once.
					if(cp.VersionKeyword.HasValue && VersionKeywordPropMatcher.Specified){
						var partialResults = VersionKeywordPropMatcher.Matcher.MultiMatchAtom(cp.VersionKeyword.Value, currCtxt, matchContext);
						foreach (var item in partialResults) {
							currCtxt = item;
							yield return currCtxt;
						}
					} else if (!cp.VersionKeyword.HasValue && !VersionKeywordPropMatcher.Specified){
						foreach (var item in MatchResult.SingleElementSequence(currCtxt)) {
							currCtxt = item;
							yield return currCtxt;
						}
					} else {
						yield break;
					}
    			}
    		}

    	/// <summary>
    	/// For a keyword sub-pattern K this writes "(TdsFLShowVersionStatement _:
    	/// ((@`_.VersionKeyword` :K)))".
    	/// </summary>
    	public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
    		builder.Append("(");
    		builder.Append("TdsFLShowVersionStatement _");
    		builder.Append(": (");
    		builder.Append("(");
    		builder.Append("@`_.VersionKeyword` :");
    		VersionKeywordPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")");
    		builder.Append(")");
    		builder.Append(")");
    	}
    }
    public partial class TdsFLSleepMatcher : BaseTypeMatcher{
    	/// <summary>
    	/// Holds the matcher for the Sleep property as a plain IMatcher, with no option or choice
    	/// wrapper, and is set only by the constructor.
    	/// </summary>
    	private IMatcher SleepPropMatcher;
    	
    	public TdsFLSleepMatcher(
    		IMatcher SleepPropMatcher) {
    		this.SleepPropMatcher = SleepPropMatcher;
    		}
    	}
	}
}
