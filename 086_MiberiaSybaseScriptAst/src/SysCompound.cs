/*
 * Abstract base for script compounds whose constructors forward to Compound and whose Services
 * property returns SysLanguageServices.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

public abstract class SysCompound : Compound, ISysCompound
{
	public const string NodeName = "Compound";
	static readonly Nil InitToken = SysLanguageServices.InitToken;

	[ExcludeFromCodeCoverage]
	protected SysCompound(int __filler) : base(0) { _ = InitToken; }
	[ExcludeFromCodeCoverage]
	protected SysCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
	[ExcludeFromCodeCoverage]
	protected SysCompound(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
	/// <summary>
	/// This overload always passes isError as true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SysCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
	[ExcludeFromCodeCoverage]
	protected SysCompound(PlainAtom node) : base(node) { _ = InitToken; }
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => SysLanguageServices.Instance;
}
