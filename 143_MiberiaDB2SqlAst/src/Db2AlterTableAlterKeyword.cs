/*
 * Abstract base for DB2 ALTER TABLE ALTER keyword nodes that has no members of its own and only
 * passes each constructor form through to Db2Compound.
 */
#pragma warning disable
namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;

	public abstract class Db2AlterTableAlterKeyword : Db2Compound
	{
		public const string NodeName = "AlterTableAlterKeyword";
		/// <summary>
		/// The int parameter is ignored and 0 is always passed to the base, which keeps the
		/// overload shape that subclasses chain to.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterKeyword(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterKeyword(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterKeyword(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterKeyword(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterKeyword(PlainAtom node)
			: base(node)
		{
		}
	}
}
#pragma warning restore
