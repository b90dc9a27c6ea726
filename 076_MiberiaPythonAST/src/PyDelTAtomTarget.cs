/*
 * Defines the parenthesized del-target node: an opening punctuator, an inner PyDelTarget and a
 * closing punctuator. The internal constructors null-check all three members before storing them.
 * The filler-int constructor stores them unchecked and is the one the serializer uses. The node
 * exposes its children as three indexed slots and can be copied with a new inner target, rebuilt
 * through a ReplacerContext, and serialized in Lpar, Target, Rpar order. Its Builder edits only
 * Target and creates nodes through PyEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;

/// <remarks> Generated code, do not change by hand! </remarks>
public class PyDelTAtomTarget: PyDelTAtom{
	public readonly PyPunctuator Lpar;
	public readonly PyDelTarget Target;
	public readonly PyPunctuator Rpar;

	public new const string NodeName = "DelTAtomTarget";
	private static NodeFactory factory;

	/// <summary>
	/// Validation runs inside the this(...) argument list, so a null member throws before any field
	/// is set. The ternary always yields lpar, because MemberValidation either returns true or
	/// throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	
	internal PyDelTAtomTarget(
		PyPunctuator lpar
		, PyDelTarget target
		, PyPunctuator rpar
	): this(MemberValidation(lpar
				, target
				, rpar)?lpar:default, target, rpar, default(int))
	{
	}
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(
		PyPunctuator lpar
		, PyDelTarget target
		, PyPunctuator rpar
	){
		// Checks Lpar, then Target, then Rpar, and reports only the first null. For example, a
		// non-null lpar with a null target gives paramName "Target".
		string paramName = lpar == null?nameof(Lpar):target == null?nameof(Target):rpar == null?nameof(Rpar):default;
		if(paramName != default(string)) throw new ArgumentNullException(paramName, $"{nameof(PyDelTAtomTarget)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// The unused int parameter only gives this overload a distinct signature. This constructor
	/// stores the members without any null check.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTarget(
		PyPunctuator lpar
		, PyDelTarget target
		, PyPunctuator rpar
		, int __filler
	): base(default(int))
	{
		Lpar = lpar;
		Target = target;
		Rpar = rpar;
	}
	[ExcludeFromCodeCoverage]
	
	internal PyDelTAtomTarget(
		PyPunctuator lpar
		, PyDelTarget target
		, PyPunctuator rpar
		, ref LocationInfo locationInfo
	): this(
			ref locationInfo
			, MemberValidation(lpar
				, target
				, rpar)?lpar:default
		
			, target, rpar)
	{}

	/// <summary>
	/// Passes false to the base, so this is a located non-error node. Callers reach it through the
	/// validating internal overload above.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTarget(
		ref LocationInfo locationInfo
		
		, PyPunctuator lpar
		, PyDelTarget target
		, PyPunctuator rpar		): base(ref locationInfo, false)
	{
		Lpar = lpar;
		Target = target;
		Rpar = rpar;
	}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTarget(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}

	[ExcludeFromCodeCoverage]
	protected internal PyDelTAtomTarget(Sequence<PlainAtom> text): base(text){}


	[ExcludeFromCodeCoverage]
	protected internal PyDelTAtomTarget(ref LocationInfo locationInfo): base(ref locationInfo, true){}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTarget(PlainAtom node): base(node){}
	
	[ExcludeFromCodeCoverage]
	protected override int AstType{ get{return PyConstants.DelTAtomTarget;}}
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot){
		// Slot indices follow source order (0 = Lpar, 1 = Target, 2 = Rpar) and must agree with
		// SlotCount. Any other index throws.
		switch(index){
			case 0:
				return slot.Fill(Lpar);
			case 1:
				return slot.Fill(Target);
			case 2:
				return slot.Fill(Rpar);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount{ get{ return 3; }}

	[ExcludeFromCodeCoverage]
	public static Factory<PyDelTAtomTarget,Builder> Factory{ get{return factory ?? (factory = new NodeFactory());} }
	[ExcludeFromCodeCoverage]
	public PyDelTAtomTarget Copy(
		PyDelTarget target = default
		, ICopyTrackerTokenSource trackerTokenSource = default
	){
		// Only the inner target can be swapped, and both parentheses are reused. A null target
		// argument keeps the current Target.
		var copy = PyEmit.Instance.CreateDelTAtomTarget(Lpar, target ?? Target, Rpar);
		TrackCopy (copy, trackerTokenSource);
		return copy;
	}
	/// <summary>
	/// Rebuilds the node from ctx.Apply of each of the three children, in slot order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateDelTAtomTarget(ctx.Apply(Lpar), ctx.Apply(Target), ctx.Apply(Rpar));

	 [ExcludeFromCodeCoverage]
	private class NodeFactory: Factory<PyDelTAtomTarget,Builder>{
		protected override PyDelTAtomTarget CreateErrorNode(ref LocationInfo location) => new PyDelTAtomTarget(ref location);
		protected override PyDelTAtomTarget CreateErrorNode(Sequence<PlainAtom> text) => new PyDelTAtomTarget(text);
		public override Builder CreateBuilder(PyDelTAtomTarget node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<PyDelTAtomTarget>{
		public override long Key { get{return uniqueKey;} }

		/// <summary>
		/// The write order must match the read order in CreateObject: Lpar, Target, Rpar.
		/// </summary>
		protected override void WriteChildren(PyDelTAtomTarget node, SerializerContext ctx){
			ctx.Write(node.Lpar);
			ctx.Write(node.Target);
			ctx.Write(node.Rpar);
		}
		
		protected override PyDelTAtomTarget CreateObject(SerializerContext ctx){
			// Uses the unchecked filler constructor, so deserialized members get no null check and
			// no location is attached.
			var result = new PyDelTAtomTarget(lpar: (PyPunctuator)ctx.Read(),target: (PyDelTarget)ctx.Read(),rpar: (PyPunctuator)ctx.Read(), default(int));
			return result;
		}
	}
	const long uniqueKey = 637818994579561113L;
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<PyDelTAtomTarget>{
		/// <summary>
		/// The builder holds only Target; Lpar and Rpar have no builder member.
		/// </summary>
		Member<PyDelTarget> target;
		public Builder(PyDelTAtomTarget origin=null):base(origin){
			if(origin!=null){
				target.Value = origin.Target;
			}
		}
		public override int TypeId { get{return PyConstants.DelTAtomTarget;} }
		
		public PyDelTarget Target { 
			get{return target.Value;} 
			// A null value is rejected when it is assigned, not when the node is built.
			set{target.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Target value can't be null."), this);}
		}
		public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDelTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref target);
		public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDelTarget => SetBuilder(builder,ref target);
		public MemberProxy<PyDelTarget> GetTargetSlot() => CreateMemberProxy(this, static b => ref b.target);

		protected override PyDelTAtomTarget BuildImpl(){
			// With an Origin, the result is a copy that keeps the origin's parentheses and takes
			// the builder's target.
			if(Origin!=null) return Origin.Copy(target.GetValue(), CopyTrackerToken);
			try{
				return PyEmit.Instance.DelTAtomTarget(target.GetValue(), Comments);
			}catch(ArgumentNullException ex){
				throw GetMissingMemberException(ex);
			}
		}
	}
}
