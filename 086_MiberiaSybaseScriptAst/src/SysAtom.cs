/*
 * Abstract base for script atoms, joining Atom with ISysAtom; every constructor forwards its text,
 * integer kind and emit or atom metadata unchanged to Atom.
 */
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Base class of the atoms of the script language.</summary>
public abstract class SysAtom : Atom, ISysAtom
{
	/// <summary>
	/// Its initializer reads SysLanguageServices.InitToken, which ties this type's static setup to
	/// that of SysLanguageServices.
	/// </summary>
	static readonly Nil InitToken = SysLanguageServices.InitToken;
	protected SysAtom() { }
	protected SysAtom(string text, ref EmitMetadata md) : base(text, ref md) { }

	protected SysAtom(string text, ref AtomMetadata md) : base(text, ref md) { }
	protected SysAtom(int kind, ref EmitMetadata md) : base(kind, ref md) { }
	protected SysAtom(int kind, ref AtomMetadata md) : base(kind, ref md) { }
	protected SysAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
	protected SysAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }
}
