/*
 * Abstract base for Oracle partitioned-table nodes; it declares no children and only passes each
 * constructor form on to OraCompound.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public abstract class OraPartitionedTable : OraCompound
	{
		/// <summary>
		/// The int only gives this overload its own signature and is passed on as 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPartitionedTable(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPartitionedTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPartitionedTable(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// This location-only form always passes isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPartitionedTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraPartitionedTable(PlainAtom node) : base(node) { }
		public const string NodeName = "PartitionedTable";
	}
}
