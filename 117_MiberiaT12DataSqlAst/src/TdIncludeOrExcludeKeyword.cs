namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Base concept for either Include or Exclude keywords.
/// </summary>
public abstract class TdIncludeOrExcludeKeyword : TdCompound
{
	/// <summary>
	/// Gets the <see cref="Node.NodeName" /> of <see cref="TdIncludeOrExcludeKeyword" />.
	/// </summary>
	public new const string NodeName = "IncludeOrExcludeKeyword";

	/// <summary>
	/// Special constructor meant for adding semantics to an already existing node.
	/// </summary>
	/// <param name="__filler">A dummy parameter to avoid overload clash.</param>
	/// <exception cref="ArgumentNullException">If values are null.</exception>
	[ExcludeFromCodeCoverage]
	protected TdIncludeOrExcludeKeyword(int __filler)
	: base(0)
	{
	}

	/// <summary>
	/// Special constructor for handling error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to add to the error.</param>
	/// <param name="isError">Must be true. Unused.</param>
	[ExcludeFromCodeCoverage]
	protected TdIncludeOrExcludeKeyword(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Special constructor for gluing source text to error nodes.
	/// </summary>
	/// <param name="text">The tokens to wrap for adding context on an error.</param>
	[ExcludeFromCodeCoverage]
	protected TdIncludeOrExcludeKeyword(Sequence<PlainAtom> text)
	: base(text)
	{
	}

	/// <summary>
	/// Special constructor for creating standalone error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to include in the node.</param>
	[ExcludeFromCodeCoverage]
	protected TdIncludeOrExcludeKeyword(ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{
	}

	/// <summary>
	/// Special constructor for wrapping a single stand-alone token.
	/// </summary>
	/// <param name="node">The token to wrap.</param>
	[ExcludeFromCodeCoverage]
	protected TdIncludeOrExcludeKeyword(PlainAtom node)
	: base(node)
	{
	}
}
