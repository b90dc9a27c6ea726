/*
 * Defines, inside the matcher processor, one matcher per Oracle SQL syntax-tree node type: each
 * tests whether a compound is that node type and then hands each of its properties to a property
 * matcher, most of them passed in through the constructor. Match gives a single result: it returns
 * the first failing property result as is, otherwise it folds every property result into one
 * success with Combine. MultiMatchCompound instead lazily enumerates every way the properties can
 * match, feeding the incoming bindings (currBs) to the first property matcher and each of its
 * results on to the next. GenerateMatchinePattern writes a textual pattern: the type name bound to
 * `_`, then each property's pattern joined by `&`. Nullable properties go through an
 * OptionMatcher, which succeeds only when the node's value being present agrees with the matcher
 * being Specified.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
	/// <remarks>
	/// This class must be inherited.
	/// </remarks>
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
#region Custom matchers
public partial class OraTableMemoptimizeMatcher:BaseTypeMatcher
{
	/// <summary>
	/// Fails for any compound that is not an OraTableMemoptimize, including null, because `as` then
	/// yields null; otherwise the result depends only on ReadWritePropMatcher applied to the
	/// ReadWrite atom.
	/// </summary>
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraTableMemoptimize;
		if(!(_comp is null))
		{
			IMatchResult MR;
			// Starts from a plain success so that Combine can accumulate the result of each
			// property matched after it.
			S=new MatchResult(true);
				MR=ReadWritePropMatcher.MatchAtom(_comp.ReadWrite);
				// A failing property result is returned unchanged, so the caller gets that
				// matcher's own failure rather than a new generic one.
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	/// <summary>
	/// Yields one result per way ReadWrite can match, each built on currBs; a compound of the wrong
	/// type yields nothing at all, not a failure result.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraTableMemoptimize;
		if(!(_comp is null))
		{
			foreach(IMatchResult MR in ReadWritePropMatcher.MultiMatchAtom(_comp.ReadWrite,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	/// <summary>
	/// Emits "(OraTableMemoptimize _: ((@`_.ReadWrite` :" then the property matcher's own pattern,
	/// then ")))"; the three closing appends balance the three opening ones around the nested
	/// pattern.
	/// </summary>
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraTableMemoptimize _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.ReadWrite` :");
		ReadWritePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// Matches OraTableOnCommitDefinition nodes by their DropPreserve atom, with the same shape as the
/// other single-property matchers.
/// </summary>
public class OraTableOnCommitDefinitionMatcher:BaseTypeMatcher
{
	/// <summary>
	/// Set once in the constructor and shared by Match, MultiMatchCompound and
	/// GenerateMatchinePattern.
	/// </summary>
	IMatcher DropPreservePropMatcher;
	
	public OraTableOnCommitDefinitionMatcher(
		IMatcher DropPreservePropMatcher)
	{
		this.DropPreservePropMatcher=DropPreservePropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraTableOnCommitDefinition;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				MR=DropPreservePropMatcher.MatchAtom(_comp.DropPreserve);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	/// <summary>
	/// Enumeration stops as soon as the property matcher's sequence ends; if that matcher finds no
	/// match, this method yields nothing.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraTableOnCommitDefinition;
		if(!(_comp is null))
		{
			foreach(IMatchResult MR in DropPreservePropMatcher.MultiMatchAtom(_comp.DropPreserve,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraTableOnCommitDefinition _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.DropPreserve` :");
		DropPreservePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// Matches OraTableOnCommitRows nodes by their DeletePreserve atom.
/// </summary>
public class OraTableOnCommitRowsMatcher:BaseTypeMatcher
{
	IMatcher DeletePreservePropMatcher;
	
	public OraTableOnCommitRowsMatcher(
		IMatcher DeletePreservePropMatcher)
	{
		this.DeletePreservePropMatcher=DeletePreservePropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraTableOnCommitRows;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				MR=DeletePreservePropMatcher.MatchAtom(_comp.DeletePreserve);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraTableOnCommitRows;
		if(!(_comp is null))
		{
			foreach(IMatchResult MR in DeletePreservePropMatcher.MultiMatchAtom(_comp.DeletePreserve,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraTableOnCommitRows _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.DeletePreserve` :");
		DeletePreservePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// ParentName is itself a compound, so this matcher calls MatchCompound and MultiMatchCompound on
/// the property instead of the atom variants used elsewhere.
/// </summary>
public class OraTableParentMatcher:BaseTypeMatcher
{
	IMatcher ParentNamePropMatcher;
	
	public OraTableParentMatcher(
		IMatcher ParentNamePropMatcher)
	{
		this.ParentNamePropMatcher=ParentNamePropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraTableParent;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				MR=ParentNamePropMatcher.MatchCompound(_comp.ParentName);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraTableParent;
		if(!(_comp is null))
		{
			// Each binding found for ParentName is passed on as this matcher's own result, with no
			// further properties to check.
			foreach(IMatchResult MR in ParentNamePropMatcher.MultiMatchCompound(_comp.ParentName,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraTableParent _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.ParentName` :");
		ParentNamePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// Matches OraTableScope nodes by their Scope atom.
/// </summary>
public class OraTableScopeMatcher:BaseTypeMatcher
{
	IMatcher ScopePropMatcher;
	
	public OraTableScopeMatcher(
		IMatcher ScopePropMatcher)
	{
		this.ScopePropMatcher=ScopePropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraTableScope;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				MR=ScopePropMatcher.MatchAtom(_comp.Scope);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraTableScope;
		if(!(_comp is null))
		{
			foreach(IMatchResult MR in ScopePropMatcher.MultiMatchAtom(_comp.Scope,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraTableScope _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Scope` :");
		ScopePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// SharingOption is a compound property, so matching recurses through MatchCompound and
/// MultiMatchCompound.
/// </summary>
public class OraTableSharingMatcher:BaseTypeMatcher
{
	IMatcher SharingOptionPropMatcher;
	
	public OraTableSharingMatcher(
		IMatcher SharingOptionPropMatcher)
	{
		this.SharingOptionPropMatcher=SharingOptionPropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraTableSharing;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				MR=SharingOptionPropMatcher.MatchCompound(_comp.SharingOption);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraTableSharing;
		if(!(_comp is null))
		{
			foreach(IMatchResult MR in SharingOptionPropMatcher.MultiMatchCompound(_comp.SharingOption,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraTableSharing _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.SharingOption` :");
		SharingOptionPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// Index is nullable, so it is held through an OptionMatcher that records whether a sub-pattern was
/// given at all.
/// </summary>
public class OraUniqueIndexMatcher:BaseTypeMatcher
{
	OptionMatcher IndexPropMatcher;
	
	public OraUniqueIndexMatcher(
		OptionMatcher IndexPropMatcher)
	{
		this.IndexPropMatcher=IndexPropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraUniqueIndex;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				// Four cases: a value with a specified matcher is matched on its Value; no value
				// and no specified matcher succeeds with nothing to add; a value without a
				// specified matcher, or a specified matcher with no value, fails. For example,
				// Index being null while the matcher is Specified fails here.
				if(_comp.Index.HasValue && IndexPropMatcher.Specified)
				{
					MR=IndexPropMatcher.Matcher.MatchAtom(_comp.Index.Value);
				}
				else if(!_comp.Index.HasValue && !IndexPropMatcher.Specified)
				{
					MR=new MatchResult(true);
				}
				else
				{
				 	MR=MatchResult.Fail;
				}
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraUniqueIndex;
		if(!(_comp is null))
		{
			// Chosen by the same four-way rule as in Match, then enumerated by the common loop
			// below.
			IEnumerable<IMatchResult> MRS;
			if(_comp.Index.HasValue && IndexPropMatcher.Specified)
			{
				MRS=IndexPropMatcher.Matcher.MultiMatchAtom(_comp.Index.Value,S,ctxt);
			}
			else if(!_comp.Index.HasValue && !IndexPropMatcher.Specified)
			{
				// Both absent: currBs is passed through unchanged as the only result.
				MRS=MatchResult.SingleElementSequence(S);
			}
			else
			{
			 	// Presence mismatch: the enumeration ends with no results.
			 	yield break;
			}
			foreach(IMatchResult MR in MRS)
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraUniqueIndex _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Index` :");
		// The OptionMatcher writes its own pattern, which also covers the case where no
		// sub-pattern is specified.
		IndexPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// Matches OraUsingClob nodes by their Subquery compound.
/// </summary>
public class OraUsingClobMatcher:BaseTypeMatcher
{
	IMatcher SubqueryPropMatcher;
	
	public OraUsingClobMatcher(
		IMatcher SubqueryPropMatcher)
	{
		this.SubqueryPropMatcher=SubqueryPropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraUsingClob;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				MR=SubqueryPropMatcher.MatchCompound(_comp.Subquery);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraUsingClob;
		if(!(_comp is null))
		{
			foreach(IMatchResult MR in SubqueryPropMatcher.MultiMatchCompound(_comp.Subquery,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraUsingClob _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Subquery` :");
		SubqueryPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// Matches OraVariableFixed nodes on two atoms, Keyword and Value, both of which must match.
/// </summary>
public class OraVariableFixedMatcher:BaseTypeMatcher
{
	IMatcher KeywordPropMatcher;
	IMatcher ValuePropMatcher;
	
	public OraVariableFixedMatcher(
		IMatcher KeywordPropMatcher,
		IMatcher ValuePropMatcher)
	{
		this.KeywordPropMatcher=KeywordPropMatcher;
		this.ValuePropMatcher=ValuePropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraVariableFixed;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				// Keyword is checked first; Value's matcher runs only when Keyword matched, and
				// both results are combined into S in that order.
				MR=KeywordPropMatcher.MatchAtom(_comp.Keyword);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
				MR=ValuePropMatcher.MatchAtom(_comp.Value);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraVariableFixed;
		if(!(_comp is null))
		{
			// Nested enumeration: for each Keyword result, every Value result built on it is
			// yielded, so two Keyword results each allowing three Value results give six results,
			// all those for the first Keyword result coming first.
			foreach(IMatchResult MR in KeywordPropMatcher.MultiMatchAtom(_comp.Keyword,S,ctxt))
			{
				S=MR;
			// S holds the current Keyword result when this inner sequence is started, so each
			// Value search extends that binding and not an earlier Value result.
			foreach(IMatchResult MR2 in ValuePropMatcher.MultiMatchAtom(_comp.Value,S,ctxt))
			{
				S=MR2;
				yield return S;
			}
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraVariableFixed _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Keyword` :");
		KeywordPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		// The "&" joins the two property patterns, giving "(OraVariableFixed _: ((@`_.Keyword`
		// :K)&(@`_.Value` :V)))" where K and V are the property matchers' output.
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Value` :");
		ValuePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// OraVirtualColumnOption has no properties to match, so only the type test decides the result.
/// </summary>
public class OraVirtualColumnOptionMatcher:BaseTypeMatcher
{
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraVirtualColumnOption;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraVirtualColumnOption;
		if(!(_comp is null))
		{
			// The type test passed: currBs is yielded exactly once, unchanged.
			yield return S;
		}
		else
		{
			yield break;
		}
	}
	/// <summary>
	/// With no properties there is no ": (...)" part, just "(OraVirtualColumnOption _)".
	/// </summary>
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraVirtualColumnOption _");
		builder.Append(")");
	}
}
/// <summary>
/// Matches OraVisibleOrInvisibleColumnOption nodes by their Keyword atom.
/// </summary>
public class OraVisibleOrInvisibleColumnOptionMatcher:BaseTypeMatcher
{
	IMatcher KeywordPropMatcher;
	
	public OraVisibleOrInvisibleColumnOptionMatcher(
		IMatcher KeywordPropMatcher)
	{
		this.KeywordPropMatcher=KeywordPropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraVisibleOrInvisibleColumnOption;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				MR=KeywordPropMatcher.MatchAtom(_comp.Keyword);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraVisibleOrInvisibleColumnOption;
		if(!(_comp is null))
		{
			foreach(IMatchResult MR in KeywordPropMatcher.MultiMatchAtom(_comp.Keyword,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraVisibleOrInvisibleColumnOption _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Keyword` :");
		KeywordPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
/// <summary>
/// Matches OraXMLTypeVirtualColumns nodes by their whole SequenceOfColumAsExpr collection rather
/// than by one value.
/// </summary>
public class OraXMLTypeVirtualColumnsMatcher:BaseTypeMatcher
{
	/// <summary>
	/// Sequence matcher typed to the element type OraColumnAsExpr; it receives the collection as a
	/// whole.
	/// </summary>
	ISeqMatcher<OraColumnAsExpr> SequenceOfColumAsExprPropMatcher;
	
	public OraXMLTypeVirtualColumnsMatcher(
		ISeqMatcher<OraColumnAsExpr> SequenceOfColumAsExprPropMatcher)
	{
		this.SequenceOfColumAsExprPropMatcher=SequenceOfColumAsExprPropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraXMLTypeVirtualColumns;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				// The sequence matcher is called with 0 and the whole collection, and its single
				// result stands for the entire property.
				MR=SequenceOfColumAsExprPropMatcher.Match(0,_comp.SequenceOfColumAsExpr);
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
	
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult S=currBs;
		var _comp=compound as OraXMLTypeVirtualColumns;
		if(!(_comp is null))
		{
			// Each result of the sequence matcher's MultiMatch, started from currBs with the same
			// 0 argument as in Match, is yielded in turn.
			foreach(IMatchResult MR in SequenceOfColumAsExprPropMatcher.MultiMatch(0,_comp.SequenceOfColumAsExpr,S,ctxt))
			{
				S=MR;
				yield return S;
			}
		}
		else
		{
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("OraXMLTypeVirtualColumns _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.SequenceOfColumAsExpr` :");
		SequenceOfColumAsExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
public partial class OraDeferredSegmentPhysicalPropertyStartMatcher:BaseTypeMatcher
{
	/// <summary>
	/// DeferredSegment is nullable, so it is wrapped in an OptionMatcher like Index in
	/// OraUniqueIndexMatcher.
	/// </summary>
	OptionMatcher DeferredSegmentPropMatcher;
	
	public OraDeferredSegmentPhysicalPropertyStartMatcher(
		OptionMatcher DeferredSegmentPropMatcher)
	{
		this.DeferredSegmentPropMatcher=DeferredSegmentPropMatcher;
	}
	
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult S;
		var _comp=compound as OraDeferredSegmentPhysicalPropertyStart;
		if(!(_comp is null))
		{
			IMatchResult MR;
			S=new MatchResult(true);
				// Same four-way presence rule as for Index, but the value here is a compound, so
				// MatchCompound is used on it.
				if(_comp.DeferredSegment.HasValue && DeferredSegmentPropMatcher.Specified)
				{
					MR=DeferredSegmentPropMatcher.Matcher.MatchCompound(_comp.DeferredSegment.Value);
				}
				else if(!_comp.DeferredSegment.HasValue && !DeferredSegmentPropMatcher.Specified)
				{
					MR=new MatchResult(true);
				}
				else
				{
				 	MR=MatchResult.Fail;
				}
				// A presence mismatch or a failed sub-match is returned at once, so S is combined
				// only with a successful result.
				if(!MR.Success)
					return MR;
				S=S.Combine(MR);
		}
		else
		{
			S=MatchResult.Fail;
		}
		return S;
	}
}
#endregion
	}
}
