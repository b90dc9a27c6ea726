/*
 * Abstract base for string-valued function expression nodes that adds no members of its own. Each
 * protected constructor forwards its arguments unchanged to SqlExpr. This lets subclasses choose a
 * plain node, a located node flagged as error or not, or an error node built from raw text or a
 * single atom.
 */
using System.Collections.Immutable;
#pragma warning restore 109


namespace Miberia.AnsiSql.AST
{
	/// <summary>Represents an Sql SQL Expression</summary>
	public abstract class SqlStringValueFunctionExpr : SqlExpr
	{
		/// <summary>This node class name</summary>
		public const string NodeName = "StringValueFunctionExpr";

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>For internal use only.</summary>
		protected SqlStringValueFunctionExpr(int __filler)
		 : base (0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected SqlStringValueFunctionExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		 : base (ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected SqlStringValueFunctionExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		 : base (text)
		{
		}

		/// <summary>
		/// Always passes true as the error flag, so this constructor yields a located error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>Internal use only.</summary>
		protected SqlStringValueFunctionExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
		 : base (ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected SqlStringValueFunctionExpr(Zenletia.Common.AST.PlainAtom node)
		 : base (node)
		{
		}
	}
}
