/*
 * Abstract base for the type of OraPlIterationOfControlParenthesize.Value; it adds no members, and
 * its constructors forward to OraCompound.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

	public abstract class OraPlIterationValue: OraCompound
	{
		public new const string NodeName = "PlIterationValue";
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValue(int __filler): base(0){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValue(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValue(Sequence<PlainAtom> text): base(text){}
		/// <summary>
		/// A location alone yields an error node, since isError is passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValue(ref LocationInfo locationInfo): base(ref locationInfo, true){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValue(PlainAtom node): base(node){}
	}
}
