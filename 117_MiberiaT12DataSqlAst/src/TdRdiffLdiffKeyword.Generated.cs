/*
 * Abstract base for nodes that carry a single TdKeyword, with constructors for normal, located,
 * error and raw-text nodes; error and text nodes leave Keyword null.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
public abstract class TdRdiffLdiffKeyword:TdCompound
{
/// <summary>Node for "Keyword"</summary>
public readonly TdKeyword Keyword;

public const string NodeName = "RdiffLdiffKeyword";

[ExcludeFromCodeCoverage]
protected abstract TdRdiffLdiffKeyword CopyRdiffLdiffKeyword(ICopyTrackerTokenSource trackerTokenSource);

[ExcludeFromCodeCoverage]
protected TdRdiffLdiffKeyword(TdKeyword keyword, int __filler)
:base(0)
{
this.Keyword = keyword;
}

[ExcludeFromCodeCoverage]
protected TdRdiffLdiffKeyword(ref LocationInfo locationInfo, TdKeyword keyword)
:base(ref locationInfo, false)
{
this.Keyword = keyword;
}

[ExcludeFromCodeCoverage]
protected TdRdiffLdiffKeyword(ref LocationInfo locationInfo, bool isError)
:base(ref locationInfo, isError)
{}

[ExcludeFromCodeCoverage]
protected TdRdiffLdiffKeyword(Sequence<PlainAtom> text)
:base(text)
{}

[ExcludeFromCodeCoverage]
protected TdRdiffLdiffKeyword(ref LocationInfo locationInfo)
:base(ref locationInfo, isError: true)
{}

[ExcludeFromCodeCoverage]
protected TdRdiffLdiffKeyword(PlainAtom node)
:base(node)
{}

/// <summary>
/// The public Copy hands the work to the abstract CopyRdiffLdiffKeyword, so each subclass decides
/// how its own copy is built and tracked.
/// </summary>
[ExcludeFromCodeCoverage]
public TdRdiffLdiffKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
{
return CopyRdiffLdiffKeyword(trackerTokenSource);
}
}
}
