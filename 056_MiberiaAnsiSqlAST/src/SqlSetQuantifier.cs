/*
 * Abstract base for the ALL and DISTINCT set quantifier nodes, which can start a select body or
 * come before an argument. Callers read the keyword through GetSetQuantifierText without knowing
 * which subclass they hold.
 */
namespace Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Represents <b>SqlSetQuantifier</b>
/// </summary>
public abstract class SqlSetQuantifier : SqlCompound, ISqlPreArgument, ISqlSelectBodyStartOption
{
	public new const string NodeName = "SetQuantifier";

	/// <summary>
	/// Each subclass returns the text of its single keyword child.
	/// </summary>
	public abstract string GetSetQuantifierText();

[ExcludeFromCodeCoverage]  protected SqlSetQuantifier(int __filler) : base(0) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifier(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifier(Sequence<PlainAtom> text) : base(text) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifier(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifier(PlainAtom node) : base(node) {}
}
