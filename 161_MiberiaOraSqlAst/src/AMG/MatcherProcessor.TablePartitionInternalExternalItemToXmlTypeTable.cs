/*
 * Matchers for Oracle table-partition, OID and XMLType-table syntax nodes. Each one checks the
 * runtime type of a node and then passes each property of that node, in a fixed order, to a child
 * matcher given to its constructor. Match returns a single result: it stops at the first property
 * that fails and otherwise folds each success into the running result with Combine.
 * MultiMatchCompound lists every way the property matchers can succeed, feeding each partial
 * result into the next property's matcher. GenerateMatchinePattern appends a text pattern of the
 * node type and its property sub-patterns to a shared StringBuilder.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG {
#region DIALECT_MATCHERS
#line hidden

	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class OraTablePartitionInmemoryClauseItemMatcher : BaseTypeMatcher {
			/// <summary>
			/// Appends "(OraTablePartitionInmemoryClauseItem _: ((@`_.InmemoryClause` :", then the
			/// child matcher's own pattern, then ")))". The three closing parentheses pair with the
			/// three opened before the property text, so any edit must keep them balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("("); builder.Append("OraTablePartitionInmemoryClauseItem _"); builder.Append(": ("); builder.Append("(");
				builder.Append(@"@`_.InmemoryClause`" + " :");
				InmemoryClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")"); builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraTablePartitionInternalExternalItem by handing its single
		/// InternalOrExternal value to one child matcher.
		/// </summary>
		public class OraTablePartitionInternalExternalItemMatcher : BaseTypeMatcher {
			/// <summary>
			/// Receives the InternalOrExternal value as an atom rather than as a compound node, so
			/// callers must supply a matcher that handles MatchAtom and MultiMatchAtom.
			/// </summary>
			private IMatcher InternalOrExternalPropMatcher;
			public OraTablePartitionInternalExternalItemMatcher(IMatcher InternalOrExternalPropMatcher){
				this.InternalOrExternalPropMatcher = InternalOrExternalPropMatcher;
			}
			public override IMatchResult Match(ICompound compound){
				// Any other node type fails at once and the child matcher is never consulted.
				if (compound is OraTablePartitionInternalExternalItem) {
					OraTablePartitionInternalExternalItem node = (OraTablePartitionInternalExternalItem)compound;
					IMatchResult result = new MatchResult(true);
				    // MatchAtom is used because this property is a plain value, while the other
				    // single-property matchers here call MatchCompound on child nodes.
				    IMatchResult propResult = InternalOrExternalPropMatcher.MatchAtom(node.InternalOrExternal);
					// A failing child result is returned unchanged rather than replaced with
					// MatchResult.Fail, so whatever the child put in it reaches the caller.
					if (!propResult.Success) return propResult;
					result = result.Combine(propResult);
					return result;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Yields one result for each way the child matcher succeeds, each continuing from
			/// currBs. A node of another type yields an empty sequence instead of a failure result,
			/// unlike Match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var current = currBs;
				if (compound is OraTablePartitionInternalExternalItem) {
					OraTablePartitionInternalExternalItem node = (OraTablePartitionInternalExternalItem)compound;
					foreach (var next in InternalOrExternalPropMatcher.MultiMatchAtom(node.InternalOrExternal, current, ctxt)) {
						// current is set to each yielded result. With one property nothing reads
						// it later, but the same threading is what carries results forward where
						// several properties are chained.
						current = next;
						yield return current;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder){
				// For a child pattern X this writes "(OraTablePartitionInternalExternalItem _:
				// ((@`_.InternalOrExternal` :X)))".
				builder.Append("("); builder.Append("OraTablePartitionInternalExternalItem _"); builder.Append(": ("); builder.Append("(");
				builder.Append(@"@`_.InternalOrExternal`" + " :");
				InternalOrExternalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")"); builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraTablePartitionReadOnlyClauseItem by delegating its ReadOnlyClause child
		/// node to one matcher.
		/// </summary>
		public class OraTablePartitionReadOnlyClauseItemMatcher : BaseTypeMatcher {
			private IMatcher ReadOnlyClausePropMatcher;
			public OraTablePartitionReadOnlyClauseItemMatcher(IMatcher ReadOnlyClausePropMatcher){
				this.ReadOnlyClausePropMatcher = ReadOnlyClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound){
				if (compound is OraTablePartitionReadOnlyClauseItem) {
					OraTablePartitionReadOnlyClauseItem node = (OraTablePartitionReadOnlyClauseItem)compound;
					IMatchResult result = new MatchResult(true);
				    // ReadOnlyClause is a child node, so it goes through MatchCompound. The
				    // initial success only survives if this call succeeds.
				    IMatchResult propResult = ReadOnlyClausePropMatcher.MatchCompound(node.ReadOnlyClause);
					if (!propResult.Success) return propResult;
					result = result.Combine(propResult);
					return result;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// A non-matching node type yields nothing. Otherwise every result the child produces
			/// from currBs is passed through in order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var current = currBs;
				if (compound is OraTablePartitionReadOnlyClauseItem) {
					OraTablePartitionReadOnlyClauseItem node = (OraTablePartitionReadOnlyClauseItem)compound;
					foreach (var next in ReadOnlyClausePropMatcher.MultiMatchCompound(node.ReadOnlyClause, current, ctxt)) {
						current = next;
						yield return current;
					}
				}
			}
			/// <summary>
			/// Produces the same three-level parenthesised shape as the other single-property
			/// matchers, with the ReadOnlyClause property path.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("("); builder.Append("OraTablePartitionReadOnlyClauseItem _"); builder.Append(": ("); builder.Append("(");
				builder.Append(@"@`_.ReadOnlyClause`" + " :");
				ReadOnlyClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")"); builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraTablePartitionSegmentAttributesItem by delegating its
		/// SegmentAttributesClause child node to one matcher.
		/// </summary>
		public class OraTablePartitionSegmentAttributesItemMatcher : BaseTypeMatcher {
			private IMatcher SegmentAttributesClausePropMatcher;
			public OraTablePartitionSegmentAttributesItemMatcher(IMatcher SegmentAttributesClausePropMatcher){
				this.SegmentAttributesClausePropMatcher = SegmentAttributesClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound){
				if (compound is OraTablePartitionSegmentAttributesItem) {
					OraTablePartitionSegmentAttributesItem node = (OraTablePartitionSegmentAttributesItem)compound;
					IMatchResult result = new MatchResult(true);
				    // The result of the single child match decides the whole match; a failure is
				    // returned as is.
				    IMatchResult propResult = SegmentAttributesClausePropMatcher.MatchCompound(node.SegmentAttributesClause);
					if (!propResult.Success) return propResult;
					result = result.Combine(propResult);
					return result;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Enumeration is lazy, so the child matcher runs only as the caller pulls results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var current = currBs;
				if (compound is OraTablePartitionSegmentAttributesItem) {
					OraTablePartitionSegmentAttributesItem node = (OraTablePartitionSegmentAttributesItem)compound;
					foreach (var next in SegmentAttributesClausePropMatcher.MultiMatchCompound(node.SegmentAttributesClause, current, ctxt)) {
						current = next;
						yield return current;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("("); builder.Append("OraTablePartitionSegmentAttributesItem _"); builder.Append(": ("); builder.Append("(");
				builder.Append(@"@`_.SegmentAttributesClause`" + " :");
				SegmentAttributesClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")"); builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraOidClause by delegating its UniqueSpecification child node to one matcher.
		/// </summary>
		public class OraOidClauseMatcher : BaseTypeMatcher {
			private IMatcher UniqueSpecificationPropMatcher;
			public OraOidClauseMatcher(IMatcher UniqueSpecificationPropMatcher){
				this.UniqueSpecificationPropMatcher = UniqueSpecificationPropMatcher;
			}
			public override IMatchResult Match(ICompound compound){
				if (compound is OraOidClause) {
					OraOidClause node = (OraOidClause)compound;
					IMatchResult result = new MatchResult(true);
				    // UniqueSpecification is matched as a compound node, and a failure ends the
				    // match without combining.
				    IMatchResult propResult = UniqueSpecificationPropMatcher.MatchCompound(node.UniqueSpecification);
					if (!propResult.Success) return propResult;
					result = result.Combine(propResult);
					return result;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Each child result from currBs is yielded in turn. A node of another type produces an
			/// empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var current = currBs;
				if (compound is OraOidClause) {
					OraOidClause node = (OraOidClause)compound;
					foreach (var next in UniqueSpecificationPropMatcher.MultiMatchCompound(node.UniqueSpecification, current, ctxt)) {
						current = next;
						yield return current;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("("); builder.Append("OraOidClause _"); builder.Append(": ("); builder.Append("(");
				builder.Append(@"@`_.UniqueSpecification`" + " :");
				UniqueSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")"); builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraOidIndexClause, which has an optional IndexName followed by a list of
		/// PhysicalAttributesItems, checking the name first and the list second.
		/// </summary>
		public class OraOidIndexClauseMatcher : BaseTypeMatcher {
			/// <summary>
			/// Pairs a Specified flag with an inner Matcher. The inner Matcher is used only when
			/// both the pattern and the node have an index name.
			/// </summary>
			private OptionMatcher IndexNamePropMatcher;
			/// <summary>
			/// Sequence matcher over the node's PhysicalAttributesItems list.
			/// </summary>
			private ISeqMatcher<SqlClause> PhysicalAttributesItemsPropMatcher;
			public OraOidIndexClauseMatcher(OptionMatcher IndexNamePropMatcher, ISeqMatcher<SqlClause> PhysicalAttributesItemsPropMatcher){
				this.IndexNamePropMatcher = IndexNamePropMatcher;
				this.PhysicalAttributesItemsPropMatcher = PhysicalAttributesItemsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound){
				if (compound is OraOidIndexClause) {
					OraOidIndexClause node = (OraOidIndexClause)compound;
					IMatchResult result = new MatchResult(true);
				IMatchResult propResult;
				// Presence must agree. Node has a name and the pattern specifies one: delegate.
				// Neither has one: succeed without calling a matcher. Node has a name but the
				// pattern is unspecified, or the reverse: Fail.
				if (node.IndexName.HasValue && IndexNamePropMatcher.Specified) {
					propResult = IndexNamePropMatcher.Matcher.MatchCompound(node.IndexName.Value);
				} else if (!node.IndexName.HasValue && !IndexNamePropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				// A failing name check returns before the item list is looked at.
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    // Sequence matching starts at index 0, the first item of the list, and runs
				    // only after the index-name check has succeeded.
				    propResult = PhysicalAttributesItemsPropMatcher.Match(0, node.PhysicalAttributesItems);
					if (!propResult.Success) return propResult;
					result = result.Combine(propResult);
					return result;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Yields every combination of name result and list result. For example, 2 ways to
			/// match the name with 3 list matches each gives 6 yielded results. When the presence
			/// of name and pattern disagrees, neither branch runs and nothing is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var current = currBs;
				if (compound is OraOidIndexClause) {
					OraOidIndexClause node = (OraOidIndexClause)compound;
				if (node.IndexName.HasValue && IndexNamePropMatcher.Specified) {
					// Each name result becomes the starting point for matching the item list, so
					// whatever the name step produced is carried into the list step.
					foreach (var indexNameResult in IndexNamePropMatcher.Matcher.MultiMatchCompound(node.IndexName.Value, current, ctxt)) {
						current = indexNameResult;
						foreach (var itemsResult in PhysicalAttributesItemsPropMatcher.MultiMatch(0, node.PhysicalAttributesItems, current, ctxt)) {
							current = itemsResult;
							yield return current;
						}
					}
				} else if (!node.IndexName.HasValue && !IndexNamePropMatcher.Specified) {
					// With no name on either side, the list is matched straight from currBs.
					foreach (var itemsResult in PhysicalAttributesItemsPropMatcher.MultiMatch(0, node.PhysicalAttributesItems, current, ctxt)) {
						current = itemsResult;
						yield return current;
					}
				}
				}
			}
			/// <summary>
			/// For child patterns A and B this writes "(OraOidIndexClause _: ((@`_.IndexName`
			/// :A)&amp;(@`_.PhysicalAttributesItems` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("("); builder.Append("OraOidIndexClause _"); builder.Append(": ("); builder.Append("(");
				builder.Append(@"@`_.IndexName`" + " :");
				IndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the two property sub-patterns, each wrapped in its own parentheses, so
				// both must hold.
				builder.Append("&");
				builder.Append("(");
				builder.Append(@"@`_.PhysicalAttributesItems`" + " :");
				PhysicalAttributesItemsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")"); builder.Append(")");
			}
		}

		public partial class OraXmlTypeTableMatcher : BaseTypeMatcher {
			/// <summary>
			/// One optional matcher for each of the eight optional properties of OraXmlTypeTable.
			/// Both matching methods visit them in declaration order.
			/// </summary>
			private OptionMatcher ObjectPropertiesPropMatcher;
			private OptionMatcher XmlTypeWithStoragePropMatcher;
			private OptionMatcher XmlSchemaSpecPropMatcher;
			private OptionMatcher VirtualColumnsPropMatcher;
			private OptionMatcher CommitRowsPropMatcher;
			private OptionMatcher OidClausePropMatcher;
			private OptionMatcher OidIndexClausePropMatcher;
			private OptionMatcher PhysicalAndTablePropertyPropMatcher;
			/// <summary>
			/// Parameter order has to line up with the field meanings, because all eight have the
			/// same type and a swapped argument would still compile.
			/// </summary>
			public OraXmlTypeTableMatcher(OptionMatcher ObjectPropertiesPropMatcher, OptionMatcher XmlTypeWithStoragePropMatcher, OptionMatcher XmlSchemaSpecPropMatcher, OptionMatcher VirtualColumnsPropMatcher, OptionMatcher CommitRowsPropMatcher, OptionMatcher OidClausePropMatcher, OptionMatcher OidIndexClausePropMatcher, OptionMatcher PhysicalAndTablePropertyPropMatcher){
				this.ObjectPropertiesPropMatcher = ObjectPropertiesPropMatcher;
				this.XmlTypeWithStoragePropMatcher = XmlTypeWithStoragePropMatcher;
				this.XmlSchemaSpecPropMatcher = XmlSchemaSpecPropMatcher;
				this.VirtualColumnsPropMatcher = VirtualColumnsPropMatcher;
				this.CommitRowsPropMatcher = CommitRowsPropMatcher;
				this.OidClausePropMatcher = OidClausePropMatcher;
				this.OidIndexClausePropMatcher = OidIndexClausePropMatcher;
				this.PhysicalAndTablePropertyPropMatcher = PhysicalAndTablePropertyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound){
				if (compound is OraXmlTypeTable) {
					OraXmlTypeTable node = (OraXmlTypeTable)compound;
					IMatchResult result = new MatchResult(true);
				IMatchResult propResult;
				// Each property follows the same four-case rule as in OraOidIndexClause: delegate
				// when both sides are present, succeed when both are absent, fail when they
				// disagree.
				if (node.ObjectProperties.HasValue && ObjectPropertiesPropMatcher.Specified) {
					propResult = ObjectPropertiesPropMatcher.Matcher.MatchCompound(node.ObjectProperties.Value);
				} else if (!node.ObjectProperties.HasValue && !ObjectPropertiesPropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				// Early returns mean later properties are never examined. If CommitRows disagrees,
				// for example, OidClause, OidIndexClause and PhysicalAndTableProperty are not
				// checked.
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    if (node.XmlTypeWithStorage.HasValue && XmlTypeWithStoragePropMatcher.Specified) {
					propResult = XmlTypeWithStoragePropMatcher.Matcher.MatchCompound(node.XmlTypeWithStorage.Value);
				} else if (!node.XmlTypeWithStorage.HasValue && !XmlTypeWithStoragePropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    // The schema spec is checked only after ObjectProperties and
				    // XmlTypeWithStorage have both passed.
				    if (node.XmlSchemaSpec.HasValue && XmlSchemaSpecPropMatcher.Specified) {
					propResult = XmlSchemaSpecPropMatcher.Matcher.MatchCompound(node.XmlSchemaSpec.Value);
				} else if (!node.XmlSchemaSpec.HasValue && !XmlSchemaSpecPropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    if (node.VirtualColumns.HasValue && VirtualColumnsPropMatcher.Specified) {
					propResult = VirtualColumnsPropMatcher.Matcher.MatchCompound(node.VirtualColumns.Value);
				} else if (!node.VirtualColumns.HasValue && !VirtualColumnsPropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    if (node.CommitRows.HasValue && CommitRowsPropMatcher.Specified) {
					propResult = CommitRowsPropMatcher.Matcher.MatchCompound(node.CommitRows.Value);
				} else if (!node.CommitRows.HasValue && !CommitRowsPropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    // The OID clause and OID index clause are separate properties, each with its
				    // own option, so either can be present without the other.
				    if (node.OidClause.HasValue && OidClausePropMatcher.Specified) {
					propResult = OidClausePropMatcher.Matcher.MatchCompound(node.OidClause.Value);
				} else if (!node.OidClause.HasValue && !OidClausePropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    if (node.OidIndexClause.HasValue && OidIndexClausePropMatcher.Specified) {
					propResult = OidIndexClausePropMatcher.Matcher.MatchCompound(node.OidIndexClause.Value);
				} else if (!node.OidIndexClause.HasValue && !OidIndexClausePropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
				    if (node.PhysicalAndTableProperty.HasValue && PhysicalAndTablePropertyPropMatcher.Specified) {
					propResult = PhysicalAndTablePropertyPropMatcher.Matcher.MatchCompound(node.PhysicalAndTableProperty.Value);
				} else if (!node.PhysicalAndTableProperty.HasValue && !PhysicalAndTablePropertyPropMatcher.Specified) {
					propResult = new MatchResult(true);
				} else {
					propResult = MatchResult.Fail;
				}
				if (!propResult.Success) return propResult;
				result = result.Combine(propResult);
					// Reached only when all eight properties succeeded. The result holds every
					// combined property result.
					return result;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Eight nested loops search depth-first. Each level passes its current result as the
			/// starting point for the next property, and only the innermost level yields.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var current = currBs;
				if (compound is OraXmlTypeTable) {
					OraXmlTypeTable node = (OraXmlTypeTable)compound;
					IEnumerable<IMatchResult> objectPropertiesResults;
					if (node.ObjectProperties.HasValue && ObjectPropertiesPropMatcher.Specified) {
						objectPropertiesResults = ObjectPropertiesPropMatcher.Matcher.MultiMatchCompound(node.ObjectProperties.Value, current, ctxt);
					} else if (!node.ObjectProperties.HasValue && !ObjectPropertiesPropMatcher.Specified) {
						// An absent property on both sides contributes exactly one pass-through of
						// current, so the nesting goes on without adding results.
						objectPropertiesResults = MatchResult.SingleElementSequence(current);
					} else {
						// yield break ends the whole enumeration, not just this level. The
						// presence check depends only on the node and the option, not on current,
						// so at any level it fails on the first outer pass, before anything is
						// yielded, and the sequence is empty.
						yield break;
					}
					foreach (var objectPropertiesResult in objectPropertiesResults) {
						current = objectPropertiesResult;
						IEnumerable<IMatchResult> storageResults;
						if (node.XmlTypeWithStorage.HasValue && XmlTypeWithStoragePropMatcher.Specified) {
							storageResults = XmlTypeWithStoragePropMatcher.Matcher.MultiMatchCompound(node.XmlTypeWithStorage.Value, current, ctxt);
						} else if (!node.XmlTypeWithStorage.HasValue && !XmlTypeWithStoragePropMatcher.Specified) {
							storageResults = MatchResult.SingleElementSequence(current);
						} else {
							yield break;
						}
						// Every storage result restarts the deeper levels, so inner matchers may
						// run once per outer result.
						foreach (var storageResult in storageResults) {
							current = storageResult;
							IEnumerable<IMatchResult> schemaResults;
							if (node.XmlSchemaSpec.HasValue && XmlSchemaSpecPropMatcher.Specified) {
								schemaResults = XmlSchemaSpecPropMatcher.Matcher.MultiMatchCompound(node.XmlSchemaSpec.Value, current, ctxt);
							} else if (!node.XmlSchemaSpec.HasValue && !XmlSchemaSpecPropMatcher.Specified) {
								schemaResults = MatchResult.SingleElementSequence(current);
							} else {
								yield break;
							}
							foreach (var schemaResult in schemaResults) {
								current = schemaResult;
								IEnumerable<IMatchResult> virtualColumnsResults;
								if (node.VirtualColumns.HasValue && VirtualColumnsPropMatcher.Specified) {
									virtualColumnsResults = VirtualColumnsPropMatcher.Matcher.MultiMatchCompound(node.VirtualColumns.Value, current, ctxt);
								} else if (!node.VirtualColumns.HasValue && !VirtualColumnsPropMatcher.Specified) {
									virtualColumnsResults = MatchResult.SingleElementSequence(current);
								} else {
									yield break;
								}
								// Virtual column results are threaded into the commit-rows check
								// in the same way as the levels above.
								foreach (var virtualColumnsResult in virtualColumnsResults) {
									current = virtualColumnsResult;
									IEnumerable<IMatchResult> commitRowsResults;
									if (node.CommitRows.HasValue && CommitRowsPropMatcher.Specified) {
										commitRowsResults = CommitRowsPropMatcher.Matcher.MultiMatchCompound(node.CommitRows.Value, current, ctxt);
									} else if (!node.CommitRows.HasValue && !CommitRowsPropMatcher.Specified) {
										commitRowsResults = MatchResult.SingleElementSequence(current);
									} else {
										yield break;
									}
									foreach (var commitRowsResult in commitRowsResults) {
										current = commitRowsResult;
										IEnumerable<IMatchResult> oidResults;
										if (node.OidClause.HasValue && OidClausePropMatcher.Specified) {
											oidResults = OidClausePropMatcher.Matcher.MultiMatchCompound(node.OidClause.Value, current, ctxt);
										} else if (!node.OidClause.HasValue && !OidClausePropMatcher.Specified) {
											oidResults = MatchResult.SingleElementSequence(current);
										} else {
											yield break;
										}
										// Each OID clause result feeds the OID index clause level.
										foreach (var oidResult in oidResults) {
											current = oidResult;
											IEnumerable<IMatchResult> oidIndexResults;
											if (node.OidIndexClause.HasValue && OidIndexClausePropMatcher.Specified) {
												oidIndexResults = OidIndexClausePropMatcher.Matcher.MultiMatchCompound(node.OidIndexClause.Value, current, ctxt);
											} else if (!node.OidIndexClause.HasValue && !OidIndexClausePropMatcher.Specified) {
												oidIndexResults = MatchResult.SingleElementSequence(current);
											} else {
												yield break;
											}
											foreach (var oidIndexResult in oidIndexResults) {
												current = oidIndexResult;
												IEnumerable<IMatchResult> physicalResults;
												if (node.PhysicalAndTableProperty.HasValue && PhysicalAndTablePropertyPropMatcher.Specified) {
													physicalResults = PhysicalAndTablePropertyPropMatcher.Matcher.MultiMatchCompound(node.PhysicalAndTableProperty.Value, current, ctxt);
												} else if (!node.PhysicalAndTableProperty.HasValue && !PhysicalAndTablePropertyPropMatcher.Specified) {
													physicalResults = MatchResult.SingleElementSequence(current);
												} else {
													yield break;
												}
												// The number of yielded results is the product of
												// the counts at each level. For example, 2
												// ObjectProperties results and 3
												// PhysicalAndTableProperty results, with every other
												// property absent on both sides, give 6.
												foreach (var physicalResult in physicalResults) {
													current = physicalResult;
													yield return current;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

#line default
#endregion DIALECT_MATCHERS
}
