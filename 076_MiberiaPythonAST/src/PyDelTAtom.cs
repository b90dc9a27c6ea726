/*
 * Abstract base for the atom forms of a del target, placed between PyDelTarget and the concrete
 * atom nodes. It adds only its node name and forwards each constructor shape unchanged to
 * PyDelTarget.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;



/// <remarks> Generated code, do not change by hand! </remarks>
public abstract class PyDelTAtom: PyDelTarget{

	public new const string NodeName = "DelTAtom";
	[ExcludeFromCodeCoverage]
	protected PyDelTAtom(int __filler): base(default(int)){
		
	}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtom(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}

	[ExcludeFromCodeCoverage]
	protected PyDelTAtom(Sequence<PlainAtom> text): base(text){}


	[ExcludeFromCodeCoverage]
	protected PyDelTAtom(ref LocationInfo locationInfo): base(ref locationInfo, true){}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtom(PlainAtom node): base(node){}
	


	
	

	
}
