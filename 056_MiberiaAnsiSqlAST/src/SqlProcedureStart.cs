/*
 * Abstract base for procedure-start syntax nodes: it adds only a node name and passes each
 * constructor form (well-formed, located, error and raw-text) straight to SqlCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	[ExcludeFromCodeCoverage]
	public abstract class SqlProcedureStart : SqlCompound
	{
		public const string NodeName = "ProcedureStart";

		/// <summary>
		/// The int argument only picks this overload and is not read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlProcedureStart(int __filler) : base(0) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlProcedureStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlProcedureStart(Sequence<PlainAtom> text) : base(text) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlProcedureStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlProcedureStart(PlainAtom node) : base(node) 
		{
		}
	}
}
