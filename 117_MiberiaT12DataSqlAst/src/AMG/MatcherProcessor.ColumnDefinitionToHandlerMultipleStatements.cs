/*
 * Structural matchers for several SQL syntax-tree node types. Each one checks a node's runtime
 * type, then tests the node's properties with the sub-matchers given to its constructor. Match
 * returns a single pass-or-fail result: it folds in each property's result in declaration order
 * and returns the first failure unchanged. MultiMatchCompound instead lazily yields every way the
 * node can match, threading the running result through nested loops, one per property, so each
 * property is matched on top of the bindings from the properties before it.
 * GenerateMatchinePattern writes a textual pattern of the same shape, joining the property clauses
 * with &.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
{public partial class TdColumnDefinitionMatcher : BaseTypeMatcher
{
	/// <summary>
	/// Yields every combination of matches for ColumnName, PosColumnOptions, ColumnType and
	/// ColumnOptions, tried in that order. A node of any other type yields nothing. Sub-matchers
	/// run only as the caller pulls results.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdColumnDefinition) {
			var node = (TdColumnDefinition)compound;
			// Each result for an earlier property seeds the search over the next property, so the
			// output is the depth-first product of all the property matches.
			foreach(var t in this.ColumnNamePropMatcher.MultiMatchCompound(node.ColumnName, res, ctxt)) {
				res = t;
				// The sequence matcher is asked to match the option list starting from position 0.
				foreach(var t0 in this.PosColumnOptionsPropMatcher.MultiMatch(0, node.PosColumnOptions, res, ctxt)) {
					res = t0;
					IEnumerable<IMatchResult> rt;
					// A present column type with a specified matcher is handed to that matcher.
					// For example, a node without a column type against an unspecified matcher
					// takes the last branch and passes the current result through once.
					if (node.ColumnType.HasValue && this.ColumnTypePropMatcher.Specified) {
						rt = this.ColumnTypePropMatcher.Matcher.MultiMatchCompound(node.ColumnType.Value, res, ctxt);
					} else if (node.ColumnType.HasValue || this.ColumnTypePropMatcher.Specified) {
						// Here presence and specification disagree. This depends only on the node
						// and the matcher, not on the loop variables, and it is reached before
						// anything has been yielded, so ending the whole sequence loses no result
						// a later iteration could give.
						yield break;
					} else {
						// Wraps the unchanged result so the loop below can consume it like any
						// matcher's output.
						rt = MatchResult.SingleElementSequence(res);
					}
					foreach(var t1 in rt) {
						res = t1;
						foreach(var t2 in this.ColumnOptionsPropMatcher.MultiMatch(0, node.ColumnOptions, res, ctxt)) {
							res = t2;
							// Only a result that has passed all four property stages reaches the
							// caller.
							yield return res;
						}
					}
				}
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		// Each clause binds a property through the `_` variable and appends the sub-matcher's own
		// text inline. The & separators keep the four clauses in the same order that
		// MultiMatchCompound tries them.
		builder.Append("(");
builder.Append("TdColumnDefinition _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.ColumnName` :");
this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.PosColumnOptions` :");
this.PosColumnOptionsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ColumnType` :");
this.ColumnTypePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ColumnOptions` :");
this.ColumnOptionsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node by its single compound ObjectName property.
/// </summary>
public class TdCommentOnObjectNameOnlyMatcher : BaseTypeMatcher
{
	private IMatcher ObjectNamePropMatcher;

public TdCommentOnObjectNameOnlyMatcher(IMatcher ObjectNamePropMatcher)	{
	
		this.ObjectNamePropMatcher = ObjectNamePropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdCommentOnObjectNameOnly) {
			IMatchResult res;
			var node = (TdCommentOnObjectNameOnly)compound;
			// Match starts from a successful result and folds in each property's result. A failing
			// property result is returned itself rather than MatchResult.Fail, so the caller
			// receives the sub-matcher's own failure result.
			res = new MatchResult(true);
			var omr = this.ObjectNamePropMatcher.MatchCompound(node.ObjectName);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdCommentOnObjectNameOnly) {
			var node = (TdCommentOnObjectNameOnly)compound;
			// Yields one result for each way ObjectName matches, each built on currBs. A node of
			// another type yields none.
			foreach(var t in this.ObjectNamePropMatcher.MultiMatchCompound(node.ObjectName, res, ctxt)) {
				res = t;
				yield return res;
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdCommentOnObjectNameOnly _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.ObjectName` :");
this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node by its atom Keyword and its compound ObjectName, tested in that order.
/// </summary>
public class TdObjectNameMatcher : BaseTypeMatcher
{
	private IMatcher KeywordPropMatcher;
private IMatcher ObjectNamePropMatcher;

public TdObjectNameMatcher(IMatcher KeywordPropMatcher,IMatcher ObjectNamePropMatcher)	{
	
		this.KeywordPropMatcher = KeywordPropMatcher;
this.ObjectNamePropMatcher = ObjectNamePropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdObjectName) {
			IMatchResult res;
			var node = (TdObjectName)compound;
			res = new MatchResult(true);
			// Keyword is an atom, so it goes through MatchAtom, while ObjectName below is a
			// compound and goes through MatchCompound.
			var omr = this.KeywordPropMatcher.MatchAtom(node.Keyword);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			// Reached only when Keyword passed; the keyword result is already folded into res.
			omr = this.ObjectNamePropMatcher.MatchCompound(node.ObjectName);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdObjectName) {
			var node = (TdObjectName)compound;
			// For each keyword match, the object name is matched from that keyword's bindings, so
			// a keyword result with no matching name contributes nothing.
			foreach(var t in this.KeywordPropMatcher.MultiMatchAtom(node.Keyword, res, ctxt)) {
				res = t;
				foreach(var t0 in this.ObjectNamePropMatcher.MultiMatchCompound(node.ObjectName, res, ctxt)) {
					res = t0;
					yield return res;
				}
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdObjectName _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Keyword` :");
this.KeywordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ObjectName` :");
this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node whose Constant is a two-way choice: Kind 1 holds a compound in Value1, and Kind 2
/// holds an atom in Value2.
/// </summary>
public class TdCompressConstantMatcher : BaseTypeMatcher
{
	private ChoiceMatcher ConstantPropMatcher;

public TdCompressConstantMatcher(ChoiceMatcher ConstantPropMatcher)	{
	
		this.ConstantPropMatcher = ConstantPropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdCompressConstant) {
			IMatchResult res;
			var node = (TdCompressConstant)compound;
			res = new MatchResult(true);
			IMatchResult omr;
			// The node's kind must equal the choice matcher's kind. For example, a node of kind 2
			// against a matcher of kind 1 fails without consulting the inner matcher.
			if (node.Constant.Kind == this.ConstantPropMatcher.Kind) {
				if (node.Constant.Kind == 1) {
					omr = this.ConstantPropMatcher.Matcher.MatchCompound(node.Constant.Value1);
				} else if (node.Constant.Kind == 2) {
					omr = this.ConstantPropMatcher.Matcher.MatchAtom(node.Constant.Value2);
				} else {
					// The kinds agree but are neither 1 nor 2, so there is no value to test.
					omr = MatchResult.Fail;
				}
			} else {
				omr = MatchResult.Fail;
			}

			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdCompressConstant) {
			var node = (TdCompressConstant)compound;
			// A kind mismatch yields nothing, the same outcome as Fail in Match.
			if (node.Constant.Kind == this.ConstantPropMatcher.Kind) {
				IEnumerable<IMatchResult> rt;
				if (node.Constant.Kind == 1) {
					rt = this.ConstantPropMatcher.Matcher.MultiMatchCompound(node.Constant.Value1, res, ctxt);
				} else if (node.Constant.Kind == 2) {
					rt = this.ConstantPropMatcher.Matcher.MultiMatchAtom(node.Constant.Value2, res, ctxt);
				} else {
					// An unknown kind ends the sequence with no results.
					yield break;
				}
				foreach(var t in rt) {
					res = t;
					yield return res;
				}
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdCompressConstant _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Constant` :");
this.ConstantPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node by its Values list, delegating the whole list to a sequence matcher from position
/// 0.
/// </summary>
public class TdCompressConstantSequenceMatcher : BaseTypeMatcher
{
	private ISeqMatcher<TdCompressConstant> ValuesPropMatcher;

public TdCompressConstantSequenceMatcher(ISeqMatcher<TdCompressConstant> ValuesPropMatcher)	{
	
		this.ValuesPropMatcher = ValuesPropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdCompressConstantSequence) {
			IMatchResult res;
			var node = (TdCompressConstantSequence)compound;
			res = new MatchResult(true);
			var omr = this.ValuesPropMatcher.Match(0, node.Values);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdCompressConstantSequence) {
			var node = (TdCompressConstantSequence)compound;
			// Each way the sequence matcher covers the list is yielded unchanged.
			foreach(var t in this.ValuesPropMatcher.MultiMatch(0, node.Values, res, ctxt)) {
				res = t;
				yield return res;
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdCompressConstantSequence _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Values` :");
this.ValuesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node with an optional Body; the OptionMatcher's Specified flag says whether a body is
/// expected.
/// </summary>
public class TdCompressPhraseMatcher : BaseTypeMatcher
{
	private OptionMatcher BodyPropMatcher;

public TdCompressPhraseMatcher(OptionMatcher BodyPropMatcher)	{
	
		this.BodyPropMatcher = BodyPropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdCompressPhrase) {
			IMatchResult res;
			var node = (TdCompressPhrase)compound;
			res = new MatchResult(true);
			IMatchResult omr;
			// There are four cases. If the body is present and expected, the inner matcher
			// decides. If it is absent and not expected, the match succeeds with no bindings.
			// Present but unexpected, or expected but absent, fails.
			if (node.Body.HasValue && this.BodyPropMatcher.Specified) {
				omr = this.BodyPropMatcher.Matcher.MatchCompound(node.Body.Value);
			} else if (!node.Body.HasValue && !this.BodyPropMatcher.Specified) {
				omr = new MatchResult(true);
			} else {
				omr = MatchResult.Fail;
			}

			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdCompressPhrase) {
			var node = (TdCompressPhrase)compound;
			IEnumerable<IMatchResult> rt;
			if (node.Body.HasValue && this.BodyPropMatcher.Specified) {
				rt = this.BodyPropMatcher.Matcher.MultiMatchCompound(node.Body.Value, res, ctxt);
			} else if (node.Body.HasValue || this.BodyPropMatcher.Specified) {
				yield break;
			} else {
				rt = MatchResult.SingleElementSequence(res);
			}
			foreach(var t in rt) {
				res = t;
				yield return res;
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdCompressPhrase _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.Body` :");
this.BodyPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node by its CompressUdf compound alone; the next matcher has the same shape for
/// DecompressUdf.
/// </summary>
public class TdCompressUsingMatcher : BaseTypeMatcher
{
	private IMatcher CompressUdfPropMatcher;

public TdCompressUsingMatcher(IMatcher CompressUdfPropMatcher)	{
	
		this.CompressUdfPropMatcher = CompressUdfPropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdCompressUsing) {
			IMatchResult res;
			var node = (TdCompressUsing)compound;
			res = new MatchResult(true);
			var omr = this.CompressUdfPropMatcher.MatchCompound(node.CompressUdf);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdCompressUsing) {
			var node = (TdCompressUsing)compound;
			foreach(var t in this.CompressUdfPropMatcher.MultiMatchCompound(node.CompressUdf, res, ctxt)) {
				res = t;
				yield return res;
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdCompressUsing _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.CompressUdf` :");
this.CompressUdfPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node by its DecompressUdf compound alone.
/// </summary>
public class TdDecompressUsingMatcher : BaseTypeMatcher
{
	private IMatcher DecompressUdfPropMatcher;

public TdDecompressUsingMatcher(IMatcher DecompressUdfPropMatcher)	{
	
		this.DecompressUdfPropMatcher = DecompressUdfPropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdDecompressUsing) {
			IMatchResult res;
			var node = (TdDecompressUsing)compound;
			res = new MatchResult(true);
			var omr = this.DecompressUdfPropMatcher.MatchCompound(node.DecompressUdf);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdDecompressUsing) {
			var node = (TdDecompressUsing)compound;
			foreach(var t in this.DecompressUdfPropMatcher.MultiMatchCompound(node.DecompressUdf, res, ctxt)) {
				res = t;
				yield return res;
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdDecompressUsing _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.DecompressUdf` :");
this.DecompressUdfPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

/// <summary>
/// Matches a node by its ConditionName compound alone.
/// </summary>
public class TdConditionHandlerMatcher : BaseTypeMatcher
{
	private IMatcher ConditionNamePropMatcher;

public TdConditionHandlerMatcher(IMatcher ConditionNamePropMatcher)	{
	
		this.ConditionNamePropMatcher = ConditionNamePropMatcher;
	}

	public override IMatchResult Match(ICompound compound) {
		if (compound is TdConditionHandler) {
			IMatchResult res;
			var node = (TdConditionHandler)compound;
			res = new MatchResult(true);
			var omr = this.ConditionNamePropMatcher.MatchCompound(node.ConditionName);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdConditionHandler) {
			var node = (TdConditionHandler)compound;
			foreach(var t in this.ConditionNamePropMatcher.MultiMatchCompound(node.ConditionName, res, ctxt)) {
				res = t;
				yield return res;
			}
		}
	}public override void GenerateMatchinePattern(StringBuilder builder) {
		builder.Append("(");
builder.Append("TdConditionHandler _");
builder.Append(": (");
builder.Append("(");
builder.Append("@`_.ConditionName` :");
this.ConditionNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
builder.Append(")");
	}

}

public partial class TdHandlerMultipleStatementsMatcher : BaseTypeMatcher
{
	/// <summary>
	/// Begin and End_ are optional atoms, checked with the presence-versus-Specified rule;
	/// HandlerStatements sits between them.
	/// </summary>
	private OptionMatcher BeginPropMatcher;
private ISeqMatcher<ISqlStatement> HandlerStatementsPropMatcher;
private OptionMatcher End_PropMatcher;

public TdHandlerMultipleStatementsMatcher(OptionMatcher BeginPropMatcher,ISeqMatcher<ISqlStatement> HandlerStatementsPropMatcher,OptionMatcher End_PropMatcher)	{
	
		this.BeginPropMatcher = BeginPropMatcher;
this.HandlerStatementsPropMatcher = HandlerStatementsPropMatcher;
this.End_PropMatcher = End_PropMatcher;
	}

	/// <summary>
	/// Checks Begin, then HandlerStatements from position 0, then End_, and stops at the first step
	/// that fails.
	/// </summary>
	public override IMatchResult Match(ICompound compound) {
		if (compound is TdHandlerMultipleStatements) {
			IMatchResult res;
			var node = (TdHandlerMultipleStatements)compound;
			res = new MatchResult(true);
			IMatchResult omr;
			if (node.Begin.HasValue && this.BeginPropMatcher.Specified) {
				omr = this.BeginPropMatcher.Matcher.MatchAtom(node.Begin.Value);
			} else if (!node.Begin.HasValue && !this.BeginPropMatcher.Specified) {
				omr = new MatchResult(true);
			} else {
				omr = MatchResult.Fail;
			}

			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			// Runs only after Begin has agreed, with the Begin result already folded in.
			omr = this.HandlerStatementsPropMatcher.Match(0, node.HandlerStatements);
			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			if (node.End_.HasValue && this.End_PropMatcher.Specified) {
				omr = this.End_PropMatcher.Matcher.MatchAtom(node.End_.Value);
			} else if (!node.End_.HasValue && !this.End_PropMatcher.Specified) {
				omr = new MatchResult(true);
			} else {
				omr = MatchResult.Fail;
			}

			if (!omr.Success) {
				return omr;
			}

			res = res.Combine(omr);
			return res;
		} else {
			return MatchResult.Fail;
		}
	}public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
		IMatchResult res = currBs;
		if (compound is TdHandlerMultipleStatements) {
			var node = (TdHandlerMultipleStatements)compound;
			IEnumerable<IMatchResult> rt;
			// Begin is decided before any statement is matched, so a Begin mismatch ends with no
			// results.
			if (node.Begin.HasValue && this.BeginPropMatcher.Specified) {
				rt = this.BeginPropMatcher.Matcher.MultiMatchAtom(node.Begin.Value, res, ctxt);
			} else if (node.Begin.HasValue || this.BeginPropMatcher.Specified) {
				yield break;
			} else {
				rt = MatchResult.SingleElementSequence(res);
			}
			foreach(var t in rt) {
				res = t;
				// Every Begin result seeds the statement-list search, and every statement match
				// seeds the End_ check.
				foreach(var t0 in this.HandlerStatementsPropMatcher.MultiMatch(0, node.HandlerStatements, res, ctxt)) {
					res = t0;
					IEnumerable<IMatchResult> rt0;
					if (node.End_.HasValue && this.End_PropMatcher.Specified) {
						rt0 = this.End_PropMatcher.Matcher.MultiMatchAtom(node.End_.Value, res, ctxt);
					} else if (node.End_.HasValue || this.End_PropMatcher.Specified) {
						// This is reached before the first yield and does not depend on the loop
						// variables, so stopping the whole enumeration drops no valid result.
						yield break;
					} else {
						rt0 = MatchResult.SingleElementSequence(res);
					}
					foreach(var t1 in rt0) {
						res = t1;
						// Each yielded result carries the bindings from Begin, the statements and
						// End_.
						yield return res;
					}
				}
			}
		}
	}
}
	}
}
