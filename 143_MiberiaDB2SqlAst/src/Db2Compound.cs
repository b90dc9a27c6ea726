/*
 * Abstract base for DB2 compound syntax-tree nodes that forwards each constructor shape to
 * SqlCompound and reports Db2LanguageServices.Instance as its language services. Every constructor
 * reads InitToken, so the static constructor, which copies Db2LanguageServices.InitToken, runs
 * before any node is built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast;

[ExcludeFromCodeCoverage]
public abstract class Db2Compound : SqlCompound, IDb2Ast, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, IDb2Compound, ISqlCompound, ICompound, ISql
{
	public const string NodeName = "Compound";
	private static readonly Nil InitToken;

	/// <summary>
	/// The int parameter only selects this overload, and the base always receives 0.
	/// </summary>
	protected Db2Compound( int __filler ) : base(0)
	{
		_ = InitToken;
	}

	protected Db2Compound( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

protected Db2Compound( Sequence<PlainAtom> text ) : base(text)
	{
		_ = InitToken;
	}

	protected Db2Compound( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	protected Db2Compound( PlainAtom node ) : base(node)
	{
		_ = InitToken;
	}

	public override LanguageServices Services
	{
		get {
			return Db2LanguageServices.Instance;
		}
	}

	static Db2Compound()
	{
		InitToken = Db2LanguageServices.InitToken;
	}
}
