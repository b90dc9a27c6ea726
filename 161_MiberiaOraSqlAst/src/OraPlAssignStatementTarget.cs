/*
 * Abstract base for nodes that can stand on the left of a PL assignment. Each subclass must report
 * the variable names it assigns. The constructors only forward to OraCompound, and the
 * location-only form always passes isError as true.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract class OraPlAssignStatementTarget: OraCompound
	{
		public const string NodeName = "PlAssignStatementTarget";

		/// <summary>
		/// OraPlAssignmentStatement forwards its own GetAssignedVariableNames to this method on its
		/// target.
		/// </summary>
		public abstract IEnumerable<ISqlName> GetAssignedVariableNames();

		[ExcludeFromCodeCoverage]
		protected OraPlAssignStatementTarget(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlAssignStatementTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlAssignStatementTarget(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlAssignStatementTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlAssignStatementTarget(PlainAtom node) : base(node)
		{
		}
	}
}
