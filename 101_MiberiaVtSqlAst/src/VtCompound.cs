/*
 * Abstract base for Vt SQL syntax-tree nodes, built on SqlCompound, and it reports
 * VtLanguageServices as the language services of every derived node. Each constructor forwards to
 * the matching SqlCompound constructor and reads InitToken.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
#pragma warning disable 109

namespace Miberia.Vt.Sql.Ast
{
[ExcludeFromCodeCoverage]
public abstract class VtCompound: SqlCompound, IVtCompound
{
	public const string NodeName = "Compound";
	private static readonly Nil InitToken;
	[ExcludeFromCodeCoverage]
	protected VtCompound (int __filler): base(0)
	{
		var _ = InitToken;
	}
	protected VtCompound(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	{
		var _ = InitToken;
	}
	protected VtCompound(Sequence<PlainAtom> text): base(text)
	{
		var _ = InitToken;
	}
	protected VtCompound(ref LocationInfo locationInfo): base(ref locationInfo, true)
	{
		var _ = InitToken;
	}
	protected VtCompound(PlainAtom node): base(node)
	{
		var _ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return VtLanguageServices.Instance; } }
	/// <summary>
	/// Reading VtLanguageServices.InitToken here makes VtLanguageServices' static initialization
	/// run before the first VtCompound instance is built.
	/// </summary>
	static VtCompound()
	{
		InitToken = VtLanguageServices.InitToken;
	}
}
}
