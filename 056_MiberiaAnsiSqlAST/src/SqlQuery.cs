namespace Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

/// <summary>
/// Abstract base for query nodes. It only forwards constructors, so concrete queries supply their
/// own members.
/// </summary>
public abstract class SqlQuery : SqlDataManipulationLanguage, ISqlQuery
{
	/// <summary>
	/// Node name.
	/// </summary>
	public const string NodeName = "Query";

	/// <summary>
	/// Creates an empty <see cref="SqlQuery"/>.
	/// </summary>
	/// <param name="__filler">A field to ensure uniqueness of this constructor. Should be zero.</param>
	[ExcludeFromCodeCoverage]
	protected SqlQuery(int __filler)
		: base(0)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlQuery(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlQuery(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// A node made from a location alone is always flagged as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlQuery(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlQuery(PlainAtom node)
		: base(node)
	{
	}
}
