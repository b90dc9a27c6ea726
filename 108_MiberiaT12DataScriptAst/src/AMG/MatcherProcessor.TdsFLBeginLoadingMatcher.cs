/*
 * Matches a TdsFLBeginLoading node against per-property matchers by backtracking.
 * MultiMatchCompound threads a running match result through nested loops over TableName,
 * ErrorTableName01 and ErrorTableName02, then over the optional NoDrop, CheckPointOrIndicadors and
 * DataEncryption, and yields one result per surviving combination. GenerateMatchinePattern writes
 * the same properties, in the same order, as pattern text.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public partial class TdsFLBeginLoadingMatcher: BaseTypeMatcher {
			/// <summary>
			/// Yields nothing when the node is of another type. Each child matcher receives the
			/// result produced by the level above it, so a later property sees bindings made by
			/// earlier ones. For example, two TableName results with one result for every other
			/// property give two yielded results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLBeginLoading) {
					TdsFLBeginLoading c = (TdsFLBeginLoading)compound;
					foreach (IMatchResult mr0 in TableNamePropMatcher.MultiMatchCompound(c.TableName, nextBs, ctxt)) {
						nextBs = mr0;
						foreach (IMatchResult mr1 in ErrorTableName01PropMatcher.MultiMatchCompound(c.ErrorTableName01, nextBs, ctxt)) {
							nextBs = mr1;
							foreach (IMatchResult mr2 in ErrorTableName02PropMatcher.MultiMatchCompound(c.ErrorTableName02, nextBs, ctxt)) {
								nextBs = mr2;
								IEnumerable<IMatchResult> mr3s;
								// An optional property matches only when the node and the matcher
								// agree on presence. If both are present, the inner matcher is
								// used: an atom match here, a compound match for the two below. If
								// both are absent, the current result passes through unchanged. A
								// mismatch ends the whole enumeration via yield break. That test
								// depends only on the node and the matcher, so it trips on the
								// first pass, before anything has been yielded.
								if (c.NoDrop.HasValue && NoDropPropMatcher.Specified) { 
									mr3s = NoDropPropMatcher.Matcher.MultiMatchAtom(c.NoDrop.Value, nextBs, ctxt);	
								} else if (!c.NoDrop.HasValue && !NoDropPropMatcher.Specified) { 
									mr3s = MatchResult.SingleElementSequence(nextBs);
								} else { yield break; }
								foreach (IMatchResult mr3 in mr3s) {
									nextBs = mr3;
									IEnumerable<IMatchResult> mr4s;
									if (c.CheckPointOrIndicadors.HasValue && CheckPointOrIndicadorsPropMatcher.Specified) { 
										mr4s = CheckPointOrIndicadorsPropMatcher.Matcher.MultiMatchCompound(c.CheckPointOrIndicadors.Value, nextBs, ctxt);	
									} else if (!c.CheckPointOrIndicadors.HasValue && !CheckPointOrIndicadorsPropMatcher.Specified) { 
										mr4s = MatchResult.SingleElementSequence(nextBs);
									} else { yield break; }
									foreach (IMatchResult mr4 in mr4s) {
										nextBs = mr4;
										IEnumerable<IMatchResult> mr5s;
										if (c.DataEncryption.HasValue && DataEncryptionPropMatcher.Specified) { 
											mr5s = DataEncryptionPropMatcher.Matcher.MultiMatchCompound(c.DataEncryption.Value, nextBs, ctxt);	
										} else if (!c.DataEncryption.HasValue && !DataEncryptionPropMatcher.Specified) { 
											mr5s = MatchResult.SingleElementSequence(nextBs);
										} else { yield break; }
										foreach (IMatchResult mr5 in mr5s) {
											nextBs = mr5;
											yield return nextBs;
										}
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Appends the property sub-patterns, joined by &amp; and each tagged @`_.Name`, inside
			/// "(TdsFLBeginLoading _: (...))", in the order MultiMatchCompound visits them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLBeginLoading _");
				builder.Append(": (");
				builder.Append("("); 
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.ErrorTableName01` :");
				ErrorTableName01PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.ErrorTableName02` :");
				ErrorTableName02PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.NoDrop` :");
				NoDropPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.CheckPointOrIndicadors` :");
				CheckPointOrIndicadorsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.DataEncryption` :");
				DataEncryptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

			
		}

	}

}
