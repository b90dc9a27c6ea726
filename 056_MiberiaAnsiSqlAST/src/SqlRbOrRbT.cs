namespace Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SnowFlake.Common.Script;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

/// <summary>
/// Abstract base for closing-bracket tokens. Each subclass provides its own copy through
/// CopyRbOrRbT.
/// </summary>
public abstract class SqlRbOrRbT : SqlCompound
{
	/// <summary>
	/// Remains null for nodes built only from a location, an error flag, text or an atom.
	/// </summary>
	public readonly SqlPunctuator Punctuator;

	/// <summary>
	/// Creates a new <see cref="SqlRbOrRbT"/> from the current instance by overriding specific children.
	/// </summary>
	/// <returns>The copied compound.</returns>
	[ExcludeFromCodeCoverage]
	protected abstract SqlRbOrRbT CopyRbOrRbT(ICopyTrackerTokenSource trackerTokenSource);
	/// <summary>
	/// Creates an instance of SqlRbOrRbT.
	/// </summary>
	/// <param name="punctuator">Punctuator member.</param>
	/// <param name="__filler">A field to ensure uniqueness of this constructor. Should be zero.</param>
	[ExcludeFromCodeCoverage]
	protected SqlRbOrRbT(SqlPunctuator punctuator, int __filler)
		: base(0)
	{
		// This path assigns the punctuator without any null check.
		this.Punctuator = punctuator;
	}

	/// <summary>
	/// Keeps the location and is never marked as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlRbOrRbT(ref LocationInfo locationInfo, SqlPunctuator punctuator)
		: base(ref locationInfo, false)
	{
		this.Punctuator = punctuator;
	}

	[ExcludeFromCodeCoverage]
	protected SqlRbOrRbT(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlRbOrRbT(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlRbOrRbT(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlRbOrRbT(PlainAtom node)
		: base(node)
	{
	}
	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	public SqlRbOrRbT Copy(ICopyTrackerTokenSource trackerTokenSource = default) => this.CopyRbOrRbT(trackerTokenSource);

	/// <summary>
	/// Node name.
	/// </summary>
	public const string NodeName = "RbOrRbT";
}
