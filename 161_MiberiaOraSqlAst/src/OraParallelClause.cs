using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
	/// <summary>Represent an OraParallelClause instance.</summary>
	public abstract partial class OraParallelClause : OraClause, IOraOpaqueFormat
	{
		/// <summary>
		/// Abstract base for the parallel-clause variants. It only forwards constructor forms, and
		/// its opaque-format interface is inherited by every subclass.
		/// </summary>
		public const string NodeName = "ParallelClause";
		/// <summary>Create an instance of OraParallelClause.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelClause(int __filler)
		:base(0)
		{
		}
		
		/// <summary>Create an instance of OraParallelClause representing a ast error.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		:base(ref locationInfo, isError) 
		{
		}
		
		/// <summary>Create an instance of OraParallelClause representing a parse error.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		:base(text)
		{
		}
		
		/// <summary>Create an instance of OraParallelClause representing a error end of file, adopting the last context from the parser as its own.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
		:base(ref locationInfo, true) 
		{
		}
		
		/// <summary>Create an instance of OraParallelClause representing an ast test error.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelClause(Zenletia.Common.AST.PlainAtom node)
		:base(node) 
		{
		}
	}
}
