/*
 * Abstract base for Oracle column-property clause nodes; it holds no members and only forwards its
 * constructors to OraClause, so concrete column properties inherit the normal, error and
 * text-based construction paths.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast {
[ExcludeFromCodeCoverage()]
public abstract class OraColumnProperty : OraClause
{
	public const string NodeName = "ColumnProperty";
	
	protected OraColumnProperty(int __filler)
		: base(0)
	{
		
	}
	
	protected OraColumnProperty (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
	protected OraColumnProperty(Sequence<PlainAtom> text) : base(text) { }
	/// <summary>
	/// Location-only construction always yields an error node, because it passes true as the
	/// isError flag.
	/// </summary>
	protected OraColumnProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
	protected OraColumnProperty(PlainAtom node) : base(node) { }
}
}
