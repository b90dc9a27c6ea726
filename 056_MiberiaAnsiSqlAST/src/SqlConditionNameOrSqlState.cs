// Added: the first commit uses this node class (SqlConditionSqlState derives from it; SqlSignal,
// SqlResignal, SqlEmit and the parser take it) but does not hold it; written from its callers, in
// the form of the other abstract node bases of this part.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// The condition of SIGNAL / RESIGNAL: a condition name (SqlConditionName) or an SQLSTATE value
	/// (SqlConditionSqlState).
	/// </summary>
	public abstract class SqlConditionNameOrSqlState : SqlCompound
	{
		public const string NodeName = "ConditionNameOrSqlState";

		[ExcludeFromCodeCoverage]
		protected SqlConditionNameOrSqlState(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionNameOrSqlState(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionNameOrSqlState(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionNameOrSqlState(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlConditionNameOrSqlState(PlainAtom node) : base(node)
		{
		}
	}
}
