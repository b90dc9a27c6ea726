/*
 * Defines the abstract base for nodes that carry a single keyword as a SqlTrimSpecification. The
 * public Copy forwards to CopyTrimSpecification, so each concrete subclass supplies its own copy
 * logic. The keyword's text, upper-cased, serves as the grammar element name.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

/// <summary>
/// Represents an AST for the grammar element: <code>TrimSpecification</code>
/// </summary>
[CategoryAttribute("Functions & Expressions", true, false)]
public abstract class SqlTrimSpecification : SqlCompound, IDynamicGrammarElement, ISqlPreArgument
{
/// <summary>
/// Set only by the constructors that take a keyword; the error and text constructors leave it at
/// its default.
/// </summary>
public readonly SqlKeyword Keyword;

public const string NodeName = "TrimSpecification";

[ExcludeFromCodeCoverage]
protected abstract SqlTrimSpecification CopyTrimSpecification(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);

public string GetGrammarElement(IElementsContext elementsContext)
{
	// The invariant culture makes the result independent of the current locale; keyword text
	// "trim" yields "TRIM".
	return Keyword.Text.ToUpperInvariant();
}

[ExcludeFromCodeCoverage]
protected SqlTrimSpecification(SqlKeyword keyword, int __filler)
:
    base(0)
{
    this.Keyword = keyword;
}

[ExcludeFromCodeCoverage]
protected SqlTrimSpecification(ref LocationInfo locationInfo, SqlKeyword keyword)
:
    base(ref locationInfo, isError: false)
{
    this.Keyword = keyword;
}

[ExcludeFromCodeCoverage]
protected SqlTrimSpecification(ref LocationInfo locationInfo, bool isError) :
    base(ref locationInfo, isError)
{ }

[ExcludeFromCodeCoverage]
protected SqlTrimSpecification(Sequence<PlainAtom> text)
:
    base(text)
{ }

[ExcludeFromCodeCoverage]
protected SqlTrimSpecification(ref LocationInfo locationInfo)
:
    base(ref locationInfo, isError: true)
{ }

[ExcludeFromCodeCoverage]
protected SqlTrimSpecification(PlainAtom node) : base(node)
{ }

[ExcludeFromCodeCoverage]
public SqlTrimSpecification Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
    // The concrete subclass decides how to copy, and the token source is passed through unchanged.
    return CopyTrimSpecification(trackerTokenSource);
}
}
}
