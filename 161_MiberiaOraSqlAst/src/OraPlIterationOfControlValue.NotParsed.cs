/*
 * Abstract base for the expression and parenthesized iteration-control nodes; it adds no members,
 * and each constructor forwards to the matching OraCompound constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

	public abstract class OraPlIterationOfControlValue: OraCompound
	{
		public new const string NodeName = "PlIterationOfControlValue";
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlValue(int __filler): base(0){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlValue(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlValue(Sequence<PlainAtom> text): base(text){}
		/// <summary>
		/// The location-only overload always passes isError as true, making an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlValue(ref LocationInfo locationInfo): base(ref locationInfo, true){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlValue(PlainAtom node): base(node){}
	}
}
