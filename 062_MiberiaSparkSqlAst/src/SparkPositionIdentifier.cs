/*
 * Abstract base for position-identifier nodes, whose Services property returns
 * SparkLanguageServices.Instance. Every constructor reads InitToken. InitToken is set in a static
 * constructor from SparkLanguageServices.InitToken, so that type's static initialization has run
 * before any node of this family is built.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Spark.Sql.Ast;

public abstract class SparkPositionIdentifier : SqlAlterColumnAction, ISqlColumnDefinitionOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption
{
	public const string NodeName = "PositionIdentifier";

	private static readonly Nil InitToken;

	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifier(int __filler)
		: base(0)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifier(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifier(Sequence<PlainAtom> text)
		: base(text)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifier(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifier(PlainAtom node)
		: base(node)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => SparkLanguageServices.Instance;

	/// <summary>
	/// An explicit static constructor runs once, before the first instance is created or any static
	/// member of this type is accessed.
	/// </summary>
	static SparkPositionIdentifier()
	{
		InitToken = SparkLanguageServices.InitToken;
	}
}
