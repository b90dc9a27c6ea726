/*
 * Holds matchers that test a syntax-tree node against a pattern built from one sub-matcher per
 * property. Each matcher gets its property sub-matchers through its constructor. Match checks the
 * node's runtime type first. It then runs the sub-matchers in property order, merging their
 * results with Combine, and returns the first failing sub-result. MultiMatchCompound is the lazy
 * form: it threads the caller's current result through nested enumerations and yields every
 * combined result. GenerateMatchinePattern writes a text form of the same pattern, "(Type _:
 * ((@`_.Prop` :...)&(...)))", by asking each sub-matcher to append its own pattern in the same
 * order.
 */
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.GP.Sql.Ast.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor {
	public partial class GPExternalTableSegmentRejectMatcher : BaseTypeMatcher {
		/// <summary>
		/// Writes the pattern for a segment-reject node as four property clauses joined by "&amp;",
		/// in the order LogErrors, Persistently, Count, KeywordOptions. Each clause is labelled
		/// "@`_.Name` :" and followed by whatever that property's matcher appends, so the whole
		/// text is "(GPExternalTableSegmentReject _: ((@`_.LogErrors` :…)&amp;(@`_.Persistently`
		/// :…)&amp;(@`_.Count` :…)&amp;(@`_.KeywordOptions` :…)))".
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPExternalTableSegmentReject _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.LogErrors` :");
					this.LogErrorsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.Persistently` :");
					this.PersistentlyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.Count` :");
					this.CountPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.KeywordOptions` :");
					this.KeywordOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			// These two closers balance the ": (" that opens the property group and the "(" that
			// opens the node. Dropping or reordering a clause above must keep that pairing intact,
			// or the pattern text will not nest.
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPLiteralExprList node by running a sequence matcher over its LiteralList
	/// elements.
	/// </summary>
	public class GPLiteralExprListMatcher : BaseTypeMatcher {
		/// <summary>
		/// The sequence matcher works over SqlExpr elements rather than a single compound, so it is
		/// called with a start index instead of through MatchCompound.
		/// </summary>
		Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> LiteralListPropMatcher;
		public GPLiteralExprListMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> LiteralListPropMatcher) {
			this.LiteralListPropMatcher = LiteralListPropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			// The type test comes before any property work. A node of any other type gives
			// MatchResult.Fail, whatever its contents.
			if (compound is GPLiteralExprList) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPLiteralExprList _ = (GPLiteralExprList)compound;
				// Starts from an empty successful result so that Combine has something to merge
				// each property's bindings into.
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// The sequence is matched from index 0. How much of the list must be consumed is
				// decided by the sequence matcher itself.
				submatch = LiteralListPropMatcher.Match(0, _.LiteralList);
				// On failure the sub-result itself is returned instead of MatchResult.Fail, so the
				// caller receives whatever the sub-matcher reported.
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		/// <summary>
		/// Seeds the sequence matcher with the caller's current result and yields each result it
		/// produces, one at a time. For a node of another type the sequence is empty, so the caller
		/// sees no match instead of a failure value.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPLiteralExprList) {
				GPLiteralExprList _ = (GPLiteralExprList)compound;
				foreach (var bs2 in LiteralListPropMatcher.MultiMatch(0, _.LiteralList, bs, ctxt)) {
					bs = bs2;
					yield return bs;
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPLiteralExprList _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.LiteralList` :");
					this.LiteralListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPLogErrorsClause purely by type, because no property sub-matchers are involved.
	/// </summary>
	public class GPLogErrorsClauseMatcher : BaseTypeMatcher {
		public GPLogErrorsClauseMatcher() {
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPLogErrorsClause) {
				GPLogErrorsClause _ = (GPLogErrorsClause)compound;
				// A successful match here adds no bindings, since there are no properties to
				// combine.
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPLogErrorsClause) {
				GPLogErrorsClause _ = (GPLogErrorsClause)compound;
				// For a matching node, yields the incoming result unchanged exactly once. For any
				// other node nothing is yielded before the yield break, so the sequence is empty.
				yield return bs;
			}
			yield break;
		}
		/// <summary>
		/// With no properties, the pattern is just "(GPLogErrorsClause _)", with no ": (" property
		/// group.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPLogErrorsClause _");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPAtValue node by applying one compound matcher to its AtValue property.
	/// </summary>
	public class GPAtValueMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher AtValuePropMatcher;
		public GPAtValueMatcher(Zenletia.Common.Tools.Matching.IMatcher AtValuePropMatcher) {
			this.AtValuePropMatcher = AtValuePropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPAtValue) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPAtValue _ = (GPAtValue)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// The property is matched through MatchCompound because it holds a child node
				// rather than an atom or a list.
				submatch = AtValuePropMatcher.MatchCompound(_.AtValue);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPAtValue) {
				GPAtValue _ = (GPAtValue)compound;
				// Produces one output for each result of the AtValue matcher, each seeded from the
				// caller's current result.
				foreach (var bs2 in AtValuePropMatcher.MultiMatchCompound(_.AtValue, bs, ctxt)) {
					bs = bs2;
					yield return bs;
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPAtValue _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.AtValue` :");
					this.AtValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPColumnReferenceColumnName node on two child properties, ColumnName and Encoding,
	/// checked in that order.
	/// </summary>
	public class GPColumnReferenceColumnNameMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
		Zenletia.Common.Tools.Matching.IMatcher EncodingPropMatcher;
		public GPColumnReferenceColumnNameMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher EncodingPropMatcher) {
			this.ColumnNamePropMatcher = ColumnNamePropMatcher;
			this.EncodingPropMatcher = EncodingPropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPColumnReferenceColumnName) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPColumnReferenceColumnName _ = (GPColumnReferenceColumnName)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// ColumnName is tried first. If it fails, the method returns at once and Encoding
				// is never examined.
				submatch = ColumnNamePropMatcher.MatchCompound(_.ColumnName);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
				// Encoding runs only after ColumnName has succeeded. Its bindings are combined
				// onto the result that already carries ColumnName's.
				submatch = EncodingPropMatcher.MatchCompound(_.Encoding);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPColumnReferenceColumnName) {
				GPColumnReferenceColumnName _ = (GPColumnReferenceColumnName)compound;
				// Nested loops yield the cross product of the two properties' matches, in
				// ColumnName-major order. For example, if ColumnName yields 2 results and Encoding
				// yields 3 for each of them, 6 results come out: all 3 Encoding matches for the
				// first ColumnName match, then all 3 for the second.
				foreach (var bs2 in ColumnNamePropMatcher.MultiMatchCompound(_.ColumnName, bs, ctxt)) {
					bs = bs2;
					foreach (var bs3 in EncodingPropMatcher.MultiMatchCompound(_.Encoding, bs, ctxt)) {
						// The inner enumeration received bs by value when it was created, so
						// overwriting bs here does not alter what it was seeded with. The outer
						// loop resets bs from bs2 on its next pass.
						bs = bs3;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// The clause order in the pattern, ColumnName then Encoding, follows the order in which
		/// the properties are matched.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPColumnReferenceColumnName _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.ColumnName` :");
					this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.Encoding` :");
					this.EncodingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPColumnReferenceDefault node on its Encoding child alone.
	/// </summary>
	public class GPColumnReferenceDefaultMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher EncodingPropMatcher;
		public GPColumnReferenceDefaultMatcher(Zenletia.Common.Tools.Matching.IMatcher EncodingPropMatcher) {
			this.EncodingPropMatcher = EncodingPropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPColumnReferenceDefault) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPColumnReferenceDefault _ = (GPColumnReferenceDefault)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// A failed Encoding match is returned as it is, so the node fails with the
				// sub-matcher's own result.
				submatch = EncodingPropMatcher.MatchCompound(_.Encoding);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPColumnReferenceDefault) {
				GPColumnReferenceDefault _ = (GPColumnReferenceDefault)compound;
				// Yields each Encoding result in turn. A node of another type yields nothing.
				foreach (var bs2 in EncodingPropMatcher.MultiMatchCompound(_.Encoding, bs, ctxt)) {
					bs = bs2;
					yield return bs;
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPColumnReferenceDefault _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Encoding` :");
					this.EncodingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPEncoding node by running a sequence matcher over its StorageParameters elements.
	/// </summary>
	public class GPEncodingMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> StorageParametersPropMatcher;
		public GPEncodingMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> StorageParametersPropMatcher) {
			this.StorageParametersPropMatcher = StorageParametersPropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPEncoding) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPEncoding _ = (GPEncoding)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// Like LiteralList above, the storage parameters are matched as a sequence
				// starting at index 0.
				submatch = StorageParametersPropMatcher.Match(0, _.StorageParameters);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPEncoding) {
				GPEncoding _ = (GPEncoding)compound;
				// Each alternative way the sequence matcher can match the parameter list becomes
				// one yielded result, seeded from the caller's result.
				foreach (var bs2 in StorageParametersPropMatcher.MultiMatch(0, _.StorageParameters, bs, ctxt)) {
					bs = bs2;
					yield return bs;
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPEncoding _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.StorageParameters` :");
					this.StorageParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPIntoPartition node on PartitionName and then PartitionName2, both child
	/// compounds.
	/// </summary>
	public class GPIntoPartitionMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher PartitionNamePropMatcher;
		Zenletia.Common.Tools.Matching.IMatcher PartitionName2PropMatcher;
		public GPIntoPartitionMatcher(Zenletia.Common.Tools.Matching.IMatcher PartitionNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PartitionName2PropMatcher) {
			this.PartitionNamePropMatcher = PartitionNamePropMatcher;
			this.PartitionName2PropMatcher = PartitionName2PropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPIntoPartition) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPIntoPartition _ = (GPIntoPartition)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// The first name is checked before the second. Any failure returns immediately, so
				// a later property is never tried after an earlier one has failed.
				submatch = PartitionNamePropMatcher.MatchCompound(_.PartitionName);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
				submatch = PartitionName2PropMatcher.MatchCompound(_.PartitionName2);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPIntoPartition) {
				GPIntoPartition _ = (GPIntoPartition)compound;
				// As in the column-name matcher, every PartitionName result is extended by every
				// PartitionName2 result seeded from it. A miss on either one yields nothing for
				// that branch.
				foreach (var bs2 in PartitionNamePropMatcher.MultiMatchCompound(_.PartitionName, bs, ctxt)) {
					bs = bs2;
					foreach (var bs3 in PartitionName2PropMatcher.MultiMatchCompound(_.PartitionName2, bs, ctxt)) {
						bs = bs3;
						yield return bs;
					}
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPIntoPartition _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.PartitionName` :");
					this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.PartitionName2` :");
					this.PartitionName2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPAfterPartitionColumnBody node, whose Comma is an optional atom and whose
	/// ColumnReferenceStorageDirective is a child compound.
	/// </summary>
	public class GPAfterPartitionColumnBodyMatcher : BaseTypeMatcher {
		/// <summary>
		/// The OptionMatcher records whether the pattern expects a comma (Specified) and, if so,
		/// which matcher to apply to its value.
		/// </summary>
		Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
		Zenletia.Common.Tools.Matching.IMatcher ColumnReferenceStorageDirectivePropMatcher;
		public GPAfterPartitionColumnBodyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnReferenceStorageDirectivePropMatcher) {
			this.CommaPropMatcher = CommaPropMatcher;
			this.ColumnReferenceStorageDirectivePropMatcher = ColumnReferenceStorageDirectivePropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPAfterPartitionColumnBody) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPAfterPartitionColumnBody _ = (GPAfterPartitionColumnBody)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// Presence must agree between node and pattern. If both have a comma, the atom is
				// matched. If neither has one, the step succeeds with no bindings. Otherwise it
				// fails; for example, a pattern without a comma given a node that has one fails
				// here before the directive is looked at.
				if (_.Comma.HasValue && this.CommaPropMatcher.Specified) {
					submatch = this.CommaPropMatcher.Matcher.MatchAtom(_.Comma.Value);
				} else if (!_.Comma.HasValue && !this.CommaPropMatcher.Specified) {
					submatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
				} else {
					submatch = MatchResult.Fail;
				}
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
				// The directive is matched only after the comma check has passed, and its bindings
				// are combined onto the comma's.
				submatch = ColumnReferenceStorageDirectivePropMatcher.MatchCompound(_.ColumnReferenceStorageDirective);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPAfterPartitionColumnBody) {
				GPAfterPartitionColumnBody _ = (GPAfterPartitionColumnBody)compound;
				IEnumerable<IMatchResult> matcher;
				// This is the same presence rule in lazy form. When both have a comma, the atom's
				// results drive the loop below.
				if (_.Comma.HasValue && this.CommaPropMatcher.Specified) {
					matcher = this.CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, bs, ctxt);
				} else if (_.Comma.HasValue || this.CommaPropMatcher.Specified) {
					yield break;
				} else {
					// When neither side has a comma, a one-element sequence holding the current
					// result lets the loop below run exactly once, unchanged.
					matcher = MatchResult.SingleElementSequence(bs);
				}
				// For each way the comma matched, the directive matcher is seeded with that
				// result, and each of its results is yielded.
				foreach (var bs1 in matcher) {
					bs = bs1;
					foreach (var bs2 in ColumnReferenceStorageDirectivePropMatcher.MultiMatchCompound(_.ColumnReferenceStorageDirective, bs, ctxt)) {
						bs = bs2;
						yield return bs;
					}
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPAfterPartitionColumnBody _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Comma` :");
					// The Comma clause is written by the OptionMatcher itself, so the pattern text
					// depends on whether a comma was specified.
					this.CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.ColumnReferenceStorageDirective` :");
					this.ColumnReferenceStorageDirectivePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPAfterPartitionElementColumn node by running a sequence matcher over its
	/// ColumnBody list.
	/// </summary>
	public class GPAfterPartitionElementColumnMatcher : BaseTypeMatcher {
		/// <summary>
		/// The sequence matcher is typed over GPAfterPartitionColumnBody elements, the node kind
		/// matched by the class above.
		/// </summary>
		Zenletia.Common.Tools.Matching.ISeqMatcher<GPAfterPartitionColumnBody> ColumnBodyPropMatcher;
		public GPAfterPartitionElementColumnMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<GPAfterPartitionColumnBody> ColumnBodyPropMatcher) {
			this.ColumnBodyPropMatcher = ColumnBodyPropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPAfterPartitionElementColumn) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPAfterPartitionElementColumn _ = (GPAfterPartitionElementColumn)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// Matching starts at the first body (index 0). A failure is passed straight back
				// to the caller.
				submatch = ColumnBodyPropMatcher.Match(0, _.ColumnBody);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPAfterPartitionElementColumn) {
				GPAfterPartitionElementColumn _ = (GPAfterPartitionElementColumn)compound;
				// Each alternative produced by the sequence matcher is yielded in turn, seeded
				// from the caller's current result.
				foreach (var bs2 in ColumnBodyPropMatcher.MultiMatch(0, _.ColumnBody, bs, ctxt)) {
					bs = bs2;
					yield return bs;
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPAfterPartitionElementColumn _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.ColumnBody` :");
					this.ColumnBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPAfterPartitionElementTableSpace node on its TableSpace child alone.
	/// </summary>
	public class GPAfterPartitionElementTableSpaceMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher TableSpacePropMatcher;
		public GPAfterPartitionElementTableSpaceMatcher(Zenletia.Common.Tools.Matching.IMatcher TableSpacePropMatcher) {
			this.TableSpacePropMatcher = TableSpacePropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPAfterPartitionElementTableSpace) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPAfterPartitionElementTableSpace _ = (GPAfterPartitionElementTableSpace)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// The node succeeds only if the TableSpace sub-match does. The result then carries
				// only that sub-match's bindings on top of an empty success.
				submatch = TableSpacePropMatcher.MatchCompound(_.TableSpace);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPAfterPartitionElementTableSpace) {
				GPAfterPartitionElementTableSpace _ = (GPAfterPartitionElementTableSpace)compound;
				// Yields each TableSpace result in turn. A node of another type produces an empty
				// sequence.
				foreach (var bs2 in TableSpacePropMatcher.MultiMatchCompound(_.TableSpace, bs, ctxt)) {
					bs = bs2;
					yield return bs;
				}
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPAfterPartitionElementTableSpace _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.TableSpace` :");
					this.TableSpacePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a GPAfterPartitionElementWith node on its WithClause child alone.
	/// </summary>
	public class GPAfterPartitionElementWithMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher WithClausePropMatcher;
		public GPAfterPartitionElementWithMatcher(Zenletia.Common.Tools.Matching.IMatcher WithClausePropMatcher) {
			this.WithClausePropMatcher = WithClausePropMatcher;
		}
		public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
			Zenletia.Common.Tools.Matching.IMatchResult bs;
			if (compound is GPAfterPartitionElementWith) {
				Zenletia.Common.Tools.Matching.IMatchResult submatch;
				GPAfterPartitionElementWith _ = (GPAfterPartitionElementWith)compound;
				bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
				// A failing WithClause result is returned as it is rather than replaced with
				// MatchResult.Fail.
				submatch = WithClausePropMatcher.MatchCompound(_.WithClause);
				if (!submatch.Success) {
					return submatch;
				}
				bs = bs.Combine(submatch);
			} else {
				bs = MatchResult.Fail;
			}
			return bs;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is GPAfterPartitionElementWith) {
				GPAfterPartitionElementWith _ = (GPAfterPartitionElementWith)compound;
				// Each result of the WithClause matcher, seeded from the caller's result, is
				// yielded unchanged.
				foreach (var bs2 in WithClausePropMatcher.MultiMatchCompound(_.WithClause, bs, ctxt)) {
					bs = bs2;
					yield return bs;
				}
			}
		}
		/// <summary>
		/// Writes "(GPAfterPartitionElementWith _: ((@`_.WithClause` :…)))", where the inner text
		/// comes from the WithClause matcher.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("GPAfterPartitionElementWith _");
			builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.WithClause` :");
					this.WithClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
