/*
 * Abstract base for statement nodes with no members of its own; its constructors only forward to
 * SqlCompound, with the filler one building a plain node and the location-only one an error node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
public abstract class SqlStat : SqlCompound, ISqlStatement {
	public const string NodeName = "Stat";
	[ExcludeFromCodeCoverage]
	protected SqlStat([NotUsed] int __filler) : base(0)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected SqlStat(Sequence<PlainAtom> text) : base(text) { }

	[ExcludeFromCodeCoverage]
	protected SqlStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }


	[ExcludeFromCodeCoverage]
	protected SqlStat(PlainAtom node) : base(node) { }

	}
}
