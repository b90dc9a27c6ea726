using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a WithTableOption production in the SQL syntax based language
/// </summary>
public abstract class PgWithTableOption : SqlCompound
, ISqlCreateTableOption
, ISqlCreateTableProperty
, ISqlDdlOption
, IPgAst
{
	/// <summary>
	/// Name of the node WithTableOption
	/// </summary>
	public new const string NodeName = "WithTableOption";

	/// <summary>
	/// Holds the language-services init token so touching this type first runs the static
	/// constructor of PgLanguageServices before any node is built.
	/// </summary>
	private static readonly Nil InitToken;
	/// <summary>
	/// Constructor required by the factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgWithTableOption(int __filler)
	:base(0)
	{
		// Reading the field forces the static initializer to have run; the discard keeps the read
		// from being removed as unused.
		_ = InitToken;
	}

	/// <summary>
	/// Constructor required by the factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgWithTableOption(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Constructor required by the factory to create an error node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgWithTableOption(Sequence<PlainAtom> text)
	:base(text)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Constructor required by the factory to create a missing node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgWithTableOption(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Constructor required by the factory to create a node replica
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgWithTableOption(PlainAtom node)
	:base(node)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Accessor required by <see cref="INode"/> interface.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
	/// <summary>
	/// Copies the token once per type load; every constructor above reads it so no instance exists
	/// before PgLanguageServices is initialized.
	/// </summary>
	static PgWithTableOption()
	{
		InitToken = PgLanguageServices.InitToken;
	}
}
