/*
 * Abstract base for del-target atoms that hold an optional PyDelTargets list, stored as an Option
 * so that an absent list needs no null. Copy is a public non-virtual entry point that forwards to
 * the abstract CopyDelTAtomTargets. This lets each subclass return a copy of its own concrete type
 * while callers use this base signature.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;

/// <remarks> Generated code, do not change by hand! </remarks>
public abstract class PyDelTAtomTargets: PyDelTAtom{
	public readonly Option<PyDelTargets> DelTargets;

	public new const string NodeName = "DelTAtomTargets";

	[ExcludeFromCodeCoverage]
	protected abstract PyDelTAtomTargets CopyDelTAtomTargets(
		Option<PyDelTargets>? delTargets
		, ICopyTrackerTokenSource trackerTokenSource
	);

	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargets(Option<PyDelTargets> delTargets, int __filler): base(default(int))
	{
		DelTargets = delTargets;
	}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargets(
		ref LocationInfo locationInfo
		
		, Option<PyDelTargets> delTargets
		): base(ref locationInfo, false)
	{
		DelTargets = delTargets;
	}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargets(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}

	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargets(Sequence<PlainAtom> text): base(text){}


	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargets(ref LocationInfo locationInfo): base(ref locationInfo, true){}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargets(PlainAtom node): base(node){}
	/// <summary>
	/// The nullable wrapper tells "no argument" (null) apart from an explicitly supplied Option,
	/// which may itself be empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PyDelTAtomTargets Copy(
		Option<PyDelTargets>? delTargets = default
		, ICopyTrackerTokenSource trackerTokenSource = default
	)
	=> CopyDelTAtomTargets(delTargets, trackerTokenSource);
	
}
