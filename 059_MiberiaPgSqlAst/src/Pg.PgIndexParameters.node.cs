using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a IndexParameters production in the SQL syntax based language
/// </summary>
public abstract class PgIndexParameters : PgCompound
{
	/// <summary>
	/// Name of the node IndexParameters
	/// </summary>
	public new const string NodeName = "IndexParameters";

	/// <summary>
	/// Constructor required by the factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIndexParameters(int __filler)
	:base(0)
	{
	}

	/// <summary>
	/// Constructor required by the factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIndexParameters(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create an error node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIndexParameters(Sequence<PlainAtom> text)
	:base(text)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create a missing node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIndexParameters(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	/// <summary>
	/// Constructor required by the factory to create a node replica
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgIndexParameters(PlainAtom node)
	:base(node)
	{
	}
}
