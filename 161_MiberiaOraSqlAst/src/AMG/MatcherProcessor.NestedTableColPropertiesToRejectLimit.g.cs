using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class OraNestedTableColPropertiesMatcher : BaseTypeMatcher {
			public OraNestedTableColPropertiesMatcher(ChoiceMatcher NestedItemOrKeywordPropMatcher,OptionMatcher SubstitutablePropMatcher,OptionMatcher GlobalOrLocalPropMatcher,IMatcher StorageTablePropMatcher,OptionMatcher PropertiesPropMatcher,OptionMatcher ReturnAsPropMatcher) {
				this.NestedItemOrKeywordPropMatcher = NestedItemOrKeywordPropMatcher;
				this.SubstitutablePropMatcher = SubstitutablePropMatcher;
				this.GlobalOrLocalPropMatcher = GlobalOrLocalPropMatcher;
				this.StorageTablePropMatcher = StorageTablePropMatcher;
				this.PropertiesPropMatcher = PropertiesPropMatcher;
				this.ReturnAsPropMatcher = ReturnAsPropMatcher;
			}
			/// <summary>
			/// The node passes only if every property matcher succeeds, checked in the order
			/// NestedItemOrKeyword, Substitutable, GlobalOrLocal, StorageTable, Properties,
			/// ReturnAs. The first failing result is returned as it is, so bindings combined from
			/// earlier properties are dropped.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is OraNestedTableColProperties) {
					var c = (OraNestedTableColProperties)compound;
					// Matching starts from an empty successful result, and each property's result
					// is combined into it, so the returned result holds the bindings of all six
					// properties.
					IMatchResult res = new MatchResult(success:true);
					IMatchResult result;
					// The node's choice must be the same alternative the matcher expects. Kind 1
					// holds a compound in Value1 and Kind 2 holds an atom in Value2. Any other
					// kind fails even when both kinds are equal.
					if(c.NestedItemOrKeyword.Kind == NestedItemOrKeywordPropMatcher.Kind) {
						if(c.NestedItemOrKeyword.Kind == 1) {
							result = NestedItemOrKeywordPropMatcher.Matcher.MatchCompound((ICompound)c.NestedItemOrKeyword.Value1);
						} else if(c.NestedItemOrKeyword.Kind == 2) {
							result = NestedItemOrKeywordPropMatcher.Matcher.MatchAtom((Atom)c.NestedItemOrKeyword.Value2);
						} else {
							result = MatchResult.Fail;
						}
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					// An optional property matches only when the node and the pattern agree on
					// presence. If both have it, the inner matcher decides. If neither has it, the
					// result is a success that adds no bindings. If only one has it, the match
					// fails.
					if(c.Substitutable.HasValue && SubstitutablePropMatcher.Specified) {
						result = SubstitutablePropMatcher.Matcher.MatchCompound((ICompound)c.Substitutable.Value);
					} else if(!c.Substitutable.HasValue && !SubstitutablePropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					if(c.GlobalOrLocal.HasValue && GlobalOrLocalPropMatcher.Specified) {
						result = GlobalOrLocalPropMatcher.Matcher.MatchAtom((Atom)c.GlobalOrLocal.Value);
					} else if(!c.GlobalOrLocal.HasValue && !GlobalOrLocalPropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					// StorageTable is required, so its matcher is applied directly with no
					// presence check.
					result = StorageTablePropMatcher.MatchCompound((ICompound)c.StorageTable);
					if(!result.Success)
						return result;
					res = res.Combine(result);
					if(c.Properties.HasValue && PropertiesPropMatcher.Specified) {
						result = PropertiesPropMatcher.Matcher.MatchCompound((ICompound)c.Properties.Value);
					} else if(!c.Properties.HasValue && !PropertiesPropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					if(c.ReturnAs.HasValue && ReturnAsPropMatcher.Specified) {
						result = ReturnAsPropMatcher.Matcher.MatchCompound((ICompound)c.ReturnAs.Value);
					} else if(!c.ReturnAs.HasValue && !ReturnAsPropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					return res;
				}
				// A node of any other type never matches this pattern.
				return MatchResult.Fail;
			}
			/// <summary>
			/// This is a lazy backtracking search. Each nested loop takes one alternative for its
			/// property, with "current" carrying the bindings built so far, and each full
			/// combination of the six properties is yielded. For example, two ways to match
			/// StorageTable and three ways to match Properties give up to six results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult current = currBs;
				if(compound is OraNestedTableColProperties) {
					var c = (OraNestedTableColProperties)compound;
					// If the choice kinds differ, nothing is yielded.
					if(c.NestedItemOrKeyword.Kind == NestedItemOrKeywordPropMatcher.Kind) {
						IEnumerable<IMatchResult> results1;
						if(c.NestedItemOrKeyword.Kind == 1) {
							results1 = NestedItemOrKeywordPropMatcher.Matcher.MultiMatchCompound((ICompound)c.NestedItemOrKeyword.Value1,current, ctxt);
						} else if(c.NestedItemOrKeyword.Kind == 2) {
							results1 = NestedItemOrKeywordPropMatcher.Matcher.MultiMatchAtom((Atom)c.NestedItemOrKeyword.Value2,current, ctxt);
						} else {
							yield break;
						}
						foreach(var m1 in results1) {
							current = m1;
							IEnumerable<IMatchResult> results2;
							if(c.Substitutable.HasValue && SubstitutablePropMatcher.Specified) {
								results2 = SubstitutablePropMatcher.Matcher.MultiMatchCompound((ICompound)c.Substitutable.Value,current, ctxt);
							} else if(!c.Substitutable.HasValue && !SubstitutablePropMatcher.Specified) {
								// When an optional property is absent on both sides, a one-element
								// sequence passes the current bindings through unchanged, so the
								// inner loops still run once.
								results2 = MatchResult.SingleElementSequence(current);
							} else {
								break;
							}
							foreach(var m2 in results2) {
								current = m2;
								IEnumerable<IMatchResult> results3;
								if(c.GlobalOrLocal.HasValue && GlobalOrLocalPropMatcher.Specified) {
									results3 = GlobalOrLocalPropMatcher.Matcher.MultiMatchAtom((Atom)c.GlobalOrLocal.Value,current, ctxt);
								} else if(!c.GlobalOrLocal.HasValue && !GlobalOrLocalPropMatcher.Specified) {
									results3 = MatchResult.SingleElementSequence(current);
								} else {
									// A presence mismatch ends the whole enumeration, and no
									// further alternatives of the outer properties are tried.
									yield break;
								}
								foreach(var m3 in results3) {
									current = m3;
									// Each alternative for StorageTable starts from the bindings
									// chosen for the three properties before it.
									foreach(var m4 in StorageTablePropMatcher.MultiMatchCompound((ICompound)c.StorageTable,current, ctxt)) {
										current = m4;
										IEnumerable<IMatchResult> results5;
										if(c.Properties.HasValue && PropertiesPropMatcher.Specified) {
											results5 = PropertiesPropMatcher.Matcher.MultiMatchCompound((ICompound)c.Properties.Value,current, ctxt);
										} else if(!c.Properties.HasValue && !PropertiesPropMatcher.Specified) {
											results5 = MatchResult.SingleElementSequence(current);
										} else {
											yield break;
										}
										foreach(var m5 in results5) {
											current = m5;
											IEnumerable<IMatchResult> results6;
											if(c.ReturnAs.HasValue && ReturnAsPropMatcher.Specified) {
												results6 = ReturnAsPropMatcher.Matcher.MultiMatchCompound((ICompound)c.ReturnAs.Value,current, ctxt);
											} else if(!c.ReturnAs.HasValue && !ReturnAsPropMatcher.Specified) {
												results6 = MatchResult.SingleElementSequence(current);
											} else {
												yield break;
											}
											foreach(var m6 in results6) {
												current = m6;
												// Only complete combinations are yielded. Partial
												// bindings from an inner loop that produces no
												// results are never seen by the caller.
												yield return current;
											}
										}
									}
								}
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// This writes the pattern as "(OraNestedTableColProperties _: ((@`_.Prop`
			/// :sub)&amp;...))". Each property's sub-pattern appears in the same order that Match
			/// checks them, joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraNestedTableColProperties _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NestedItemOrKeyword` :");
				NestedItemOrKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Substitutable` :");
				SubstitutablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.GlobalOrLocal` :");
				GlobalOrLocalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StorageTable` :");
				StorageTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReturnAs` :");
				ReturnAsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraNestedTableProperties node by its Items sequence only.
		/// </summary>
		public class OraNestedTablePropertiesMatcher : BaseTypeMatcher {
			ISeqMatcher<SqlClause> ItemsPropMatcher;
			public OraNestedTablePropertiesMatcher(ISeqMatcher<SqlClause> ItemsPropMatcher) {
				this.ItemsPropMatcher = ItemsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if(compound is OraNestedTableProperties) {
					var c = (OraNestedTableProperties)compound;
					IMatchResult res = new MatchResult(success:true);
					IMatchResult result;
					// The sequence matcher is applied to the whole Items list, starting at index
					// 0.
					result = ItemsPropMatcher.Match(0, c.Items);
					if(!result.Success)
						return result;
					res = res.Combine(result);
					return res;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult current = currBs;
				if(compound is OraNestedTableProperties) {
					var c = (OraNestedTableProperties)compound;
					// Every way the sequence matcher can match Items is yielded in turn, each one
					// extending the incoming bindings.
					foreach(var m in ItemsPropMatcher.MultiMatch(0,c.Items,current,ctxt)) {
						current = m;
						yield return current;
					}
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraNestedTableProperties _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Items` :");
				ItemsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraObjectRelational has no properties to check, so the type test alone decides the
		/// match.
		/// </summary>
		public class OraObjectRelationalMatcher : BaseTypeMatcher {
			public OraObjectRelationalMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				if(compound is OraObjectRelational) {
					var c = (OraObjectRelational)compound;
					IMatchResult res = new MatchResult(success:true);
					// A successful match here carries no bindings.
					return res;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult current = currBs;
				if(compound is OraObjectRelational) {
					var c = (OraObjectRelational)compound;
					// The incoming bindings are yielded unchanged, exactly once.
					yield return current;
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraObjectRelational _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraObjectTable node. ObjectType is required, and the other five properties
		/// are optional.
		/// </summary>
		public class OraObjectTableMatcher : BaseTypeMatcher {
			IMatcher ObjectTypePropMatcher;
			OptionMatcher ObjectPropertiesPropMatcher;
			OptionMatcher CommitRowsPropMatcher;
			OptionMatcher OidClausePropMatcher;
			OptionMatcher OidIndexClausePropMatcher;
			OptionMatcher PhysicalAndTablePropertyPropMatcher;
			public OraObjectTableMatcher(IMatcher ObjectTypePropMatcher,OptionMatcher ObjectPropertiesPropMatcher,OptionMatcher CommitRowsPropMatcher,OptionMatcher OidClausePropMatcher,OptionMatcher OidIndexClausePropMatcher,OptionMatcher PhysicalAndTablePropertyPropMatcher) {
				this.ObjectTypePropMatcher = ObjectTypePropMatcher;
				this.ObjectPropertiesPropMatcher = ObjectPropertiesPropMatcher;
				this.CommitRowsPropMatcher = CommitRowsPropMatcher;
				this.OidClausePropMatcher = OidClausePropMatcher;
				this.OidIndexClausePropMatcher = OidIndexClausePropMatcher;
				this.PhysicalAndTablePropertyPropMatcher = PhysicalAndTablePropertyPropMatcher;
			}
			/// <summary>
			/// The properties are checked in declaration order, starting with ObjectType. The first
			/// failure is returned and stops the check.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is OraObjectTable) {
					var c = (OraObjectTable)compound;
					IMatchResult res = new MatchResult(success:true);
					IMatchResult result;
					result = ObjectTypePropMatcher.MatchCompound((ICompound)c.ObjectType);
					if(!result.Success)
						return result;
					res = res.Combine(result);
					// An optional property must be present on both the node and the pattern, or
					// absent on both. A mismatch fails the match.
					if(c.ObjectProperties.HasValue && ObjectPropertiesPropMatcher.Specified) {
						result = ObjectPropertiesPropMatcher.Matcher.MatchCompound((ICompound)c.ObjectProperties.Value);
					} else if(!c.ObjectProperties.HasValue && !ObjectPropertiesPropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					if(c.CommitRows.HasValue && CommitRowsPropMatcher.Specified) {
						result = CommitRowsPropMatcher.Matcher.MatchCompound((ICompound)c.CommitRows.Value);
					} else if(!c.CommitRows.HasValue && !CommitRowsPropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					if(c.OidClause.HasValue && OidClausePropMatcher.Specified) {
						result = OidClausePropMatcher.Matcher.MatchCompound((ICompound)c.OidClause.Value);
					} else if(!c.OidClause.HasValue && !OidClausePropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					if(c.OidIndexClause.HasValue && OidIndexClausePropMatcher.Specified) {
						result = OidIndexClausePropMatcher.Matcher.MatchCompound((ICompound)c.OidIndexClause.Value);
					} else if(!c.OidIndexClause.HasValue && !OidIndexClausePropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					if(c.PhysicalAndTableProperty.HasValue && PhysicalAndTablePropertyPropMatcher.Specified) {
						result = PhysicalAndTablePropertyPropMatcher.Matcher.MatchCompound((ICompound)c.PhysicalAndTableProperty.Value);
					} else if(!c.PhysicalAndTableProperty.HasValue && !PhysicalAndTablePropertyPropMatcher.Specified) {
						result = new MatchResult(success:true);
					} else {
						result = MatchResult.Fail;
					}
					if(!result.Success)
						return result;
					res = res.Combine(result);
					return res;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// The nested loops enumerate every combination of alternatives across the six
			/// properties, threading the bindings through "current".
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult current = currBs;
				if(compound is OraObjectTable) {
					var c = (OraObjectTable)compound;
					foreach(var m1 in ObjectTypePropMatcher.MultiMatchCompound((ICompound)c.ObjectType,current, ctxt)) {
						current = m1;
						IEnumerable<IMatchResult> results2;
						if(c.ObjectProperties.HasValue && ObjectPropertiesPropMatcher.Specified) {
							results2 = ObjectPropertiesPropMatcher.Matcher.MultiMatchCompound((ICompound)c.ObjectProperties.Value,current, ctxt);
						} else if(!c.ObjectProperties.HasValue && !ObjectPropertiesPropMatcher.Specified) {
							// When a property is absent on both sides, the current bindings pass
							// through once, so the next property is still tried.
							results2 = MatchResult.SingleElementSequence(current);
						} else {
							break;
						}
						foreach(var m2 in results2) {
							current = m2;
							IEnumerable<IMatchResult> results3;
							if(c.CommitRows.HasValue && CommitRowsPropMatcher.Specified) {
								results3 = CommitRowsPropMatcher.Matcher.MultiMatchCompound((ICompound)c.CommitRows.Value,current, ctxt);
							} else if(!c.CommitRows.HasValue && !CommitRowsPropMatcher.Specified) {
								results3 = MatchResult.SingleElementSequence(current);
							} else {
								// From this property on, a presence mismatch stops the whole
								// enumeration.
								yield break;
							}
							foreach(var m3 in results3) {
								current = m3;
								IEnumerable<IMatchResult> results4;
								if(c.OidClause.HasValue && OidClausePropMatcher.Specified) {
									results4 = OidClausePropMatcher.Matcher.MultiMatchCompound((ICompound)c.OidClause.Value,current, ctxt);
								} else if(!c.OidClause.HasValue && !OidClausePropMatcher.Specified) {
									results4 = MatchResult.SingleElementSequence(current);
								} else {
									yield break;
								}
								foreach(var m4 in results4) {
									current = m4;
									IEnumerable<IMatchResult> results5;
									if(c.OidIndexClause.HasValue && OidIndexClausePropMatcher.Specified) {
										results5 = OidIndexClausePropMatcher.Matcher.MultiMatchCompound((ICompound)c.OidIndexClause.Value,current, ctxt);
									} else if(!c.OidIndexClause.HasValue && !OidIndexClausePropMatcher.Specified) {
										results5 = MatchResult.SingleElementSequence(current);
									} else {
										yield break;
									}
									foreach(var m5 in results5) {
										current = m5;
										IEnumerable<IMatchResult> results6;
										if(c.PhysicalAndTableProperty.HasValue && PhysicalAndTablePropertyPropMatcher.Specified) {
											results6 = PhysicalAndTablePropertyPropMatcher.Matcher.MultiMatchCompound((ICompound)c.PhysicalAndTableProperty.Value,current, ctxt);
										} else if(!c.PhysicalAndTableProperty.HasValue && !PhysicalAndTablePropertyPropMatcher.Specified) {
											results6 = MatchResult.SingleElementSequence(current);
										} else {
											yield break;
										}
										foreach(var m6 in results6) {
											current = m6;
											yield return current;
										}
									}
								}
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// This prints the six property sub-patterns in the same order that Match uses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraObjectTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ObjectType` :");
				ObjectTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectProperties` :");
				ObjectPropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CommitRows` :");
				CommitRowsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OidClause` :");
				OidClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OidIndexClause` :");
				OidIndexClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PhysicalAndTableProperty` :");
				PhysicalAndTablePropertyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraOutOfLineConstraintProperty node by its single required Item.
		/// </summary>
		public class OraOutOfLineConstraintPropertyMatcher : BaseTypeMatcher {
			IMatcher ItemPropMatcher;
			public OraOutOfLineConstraintPropertyMatcher(IMatcher ItemPropMatcher) {
				this.ItemPropMatcher = ItemPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if(compound is OraOutOfLineConstraintProperty) {
					var c = (OraOutOfLineConstraintProperty)compound;
					IMatchResult res = new MatchResult(success:true);
					IMatchResult result;
					result = ItemPropMatcher.MatchCompound((ICompound)c.Item);
					if(!result.Success)
						return result;
					res = res.Combine(result);
					return res;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult current = currBs;
				if(compound is OraOutOfLineConstraintProperty) {
					var c = (OraOutOfLineConstraintProperty)compound;
					// Every match of Item is yielded in turn, each one extending the incoming
					// bindings.
					foreach(var m in ItemPropMatcher.MultiMatchCompound((ICompound)c.Item,current, ctxt)) {
						current = m;
						yield return current;
					}
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraOutOfLineConstraintProperty _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Item` :");
				ItemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraPrivateTableScope has no properties to check, so the type test alone decides the
		/// match.
		/// </summary>
		public class OraPrivateTableScopeMatcher : BaseTypeMatcher {
			public OraPrivateTableScopeMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				if(compound is OraPrivateTableScope) {
					var c = (OraPrivateTableScope)compound;
					IMatchResult res = new MatchResult(success:true);
					return res;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult current = currBs;
				if(compound is OraPrivateTableScope) {
					var c = (OraPrivateTableScope)compound;
					// The incoming bindings are yielded unchanged, exactly once.
					yield return current;
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraPrivateTableScope _");
				builder.Append(")");
			}
		}
		public partial class OraRejectLimitMatcher : BaseTypeMatcher {
			public OraRejectLimitMatcher() {
			}
			/// <summary>
			/// OraRejectLimit is matched by its type alone, and a match adds no bindings.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is OraRejectLimit) {
					var c = (OraRejectLimit)compound;
					IMatchResult res = new MatchResult(success:true);
					return res;
				}
				return MatchResult.Fail;
			}
		}
	}
}
