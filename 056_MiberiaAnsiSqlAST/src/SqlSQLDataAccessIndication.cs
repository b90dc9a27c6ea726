/*
 * Abstract base for routine characteristics that carry an Sql keyword; concrete subclasses supply
 * the copy logic. The filler constructor sets the keyword with no location, the location
 * constructor marks a non-error node with the keyword, and the remaining constructors leave Sql
 * null.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
public abstract class SqlSQLDataAccessIndication : SqlCompound, ISqlRoutineCharacteristic {
	public readonly SqlKeyword Sql;

	public const string NodeName = "SQLDataAccessIndication";
	[ExcludeFromCodeCoverage]
	protected abstract SqlSQLDataAccessIndication CopySQLDataAccessIndication(ICopyTrackerTokenSource trackerTokenSource);
	[ExcludeFromCodeCoverage]
	public SqlSQLDataAccessIndication Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		return CopySQLDataAccessIndication(trackerTokenSource);
	}

	[ExcludeFromCodeCoverage]
	protected SqlSQLDataAccessIndication(SqlKeyword sql, [NotUsed] int __filler) : base(0)
	{
		Sql = sql;
	}

	[ExcludeFromCodeCoverage]
	protected SqlSQLDataAccessIndication(ref LocationInfo locationInfo, SqlKeyword sql)
			: base(ref locationInfo, false)
	{
		Sql = sql;
	}

	[ExcludeFromCodeCoverage]
	protected SqlSQLDataAccessIndication(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected SqlSQLDataAccessIndication(Sequence<PlainAtom> text) : base(text) { }

	[ExcludeFromCodeCoverage]
	protected SqlSQLDataAccessIndication(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }


	[ExcludeFromCodeCoverage]
	protected SqlSQLDataAccessIndication(PlainAtom node) : base(node) { }

	}
}
