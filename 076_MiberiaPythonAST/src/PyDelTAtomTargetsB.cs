/*
 * Defines the bracketed del-target atom: Lbracket, an optional PyDelTargets list, and Rbracket, so
 * an empty bracket pair carries no list. Only the two brackets are null-checked, because the list
 * lives in an Option. The filler-int constructor stores members unchecked for the serializer.
 * Children are exposed as three slots, with the middle one filled by the Option itself, and the
 * same bracket–list–bracket order drives Replace and serialization. The Builder edits only the
 * list and prefers a nested list builder over a directly set value.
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
public class PyDelTAtomTargetsB: PyDelTAtomTargets{
	[Compound.First]
	public readonly PyPunctuator Lbracket;
	[Compound.Last]
	public readonly PyPunctuator Rbracket;

	public new const string NodeName = "DelTAtomTargetsB";
	private static NodeFactory factory;

	/// <summary>
	/// The brackets are validated before chaining to the storing constructor; delTargets passes
	/// through unchecked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	
	internal PyDelTAtomTargetsB(
		PyPunctuator lbracket
		, Option<PyDelTargets> delTargets
		, PyPunctuator rbracket
	): this(MemberValidation(lbracket
				, rbracket)?lbracket:default, delTargets, rbracket, default(int))
	{
	}
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(
		PyPunctuator lbracket
		, PyPunctuator rbracket
	){
		// Reports the first null of Lbracket, then Rbracket. DelTargets is never checked here.
		string paramName = lbracket == null?nameof(Lbracket):rbracket == null?nameof(Rbracket):default;
		if(paramName != default(string)) throw new ArgumentNullException(paramName, $"{nameof(PyDelTAtomTargetsB)} must not contain null members.");
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargetsB(
		PyPunctuator lbracket
		, Option<PyDelTargets> delTargets
		, PyPunctuator rbracket
		, int __filler
	): base(delTargets, default(int))
	{
		Lbracket = lbracket;
		Rbracket = rbracket;
	}
	[ExcludeFromCodeCoverage]
	
	internal PyDelTAtomTargetsB(
		PyPunctuator lbracket
		, Option<PyDelTargets> delTargets
		, PyPunctuator rbracket
		, ref LocationInfo locationInfo
	): this(
			ref locationInfo
			, MemberValidation(lbracket
				, rbracket)?lbracket:default
		
			, delTargets, rbracket)
	{}

	/// <summary>
	/// Builds a located non-error node: the base constructor stores DelTargets, and this
	/// constructor stores the brackets.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargetsB(
		ref LocationInfo locationInfo
		
		, PyPunctuator lbracket
		, Option<PyDelTargets> delTargets
		, PyPunctuator rbracket
		): base(ref locationInfo, delTargets)
	{
		Lbracket = lbracket;
		Rbracket = rbracket;
	}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargetsB(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}

	[ExcludeFromCodeCoverage]
	protected internal PyDelTAtomTargetsB(Sequence<PlainAtom> text): base(text){}


	[ExcludeFromCodeCoverage]
	protected internal PyDelTAtomTargetsB(ref LocationInfo locationInfo): base(ref locationInfo, true){}
	[ExcludeFromCodeCoverage]
	protected PyDelTAtomTargetsB(PlainAtom node): base(node){}
	
	[ExcludeFromCodeCoverage]
	protected override int AstType{ get{return PyConstants.DelTAtomTargetsB;}}
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot){
		switch(index){
			case 0:
				return slot.Fill(Lbracket);
			case 1:
				// The Option fills the slot itself, so index 1 is handled whether or not a list is
				// present, and SlotCount stays 3.
				return DelTargets.Fill(ref slot);
			case 2:
				return slot.Fill(Rbracket);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount{ get{ return 3; }}

	[ExcludeFromCodeCoverage]
	public static Factory<PyDelTAtomTargetsB,Builder> Factory{ get{return factory ?? (factory = new NodeFactory());} }
	/// <summary>
	/// Bridges the base Copy to the typed Copy below, so callers holding the base type still get a
	/// PyDelTAtomTargetsB.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override PyDelTAtomTargets CopyDelTAtomTargets(
		Option<PyDelTargets>? delTargets
		, ICopyTrackerTokenSource trackerTokenSource
	) => Copy(delTargets, trackerTokenSource);
	[ExcludeFromCodeCoverage]
	public PyDelTAtomTargetsB Copy(
		Option<PyDelTargets>? delTargets = default
		, ICopyTrackerTokenSource trackerTokenSource = default
	){
		// HasValue tests the nullable: Copy() keeps DelTargets, while Copy(someOption) uses
		// someOption even if it is empty. The brackets are always reused.
		var copy = PyEmit.Instance.CreateDelTAtomTargetsB(Lbracket, delTargets.HasValue?delTargets.Value:DelTargets, Rbracket);
		TrackCopy (copy, trackerTokenSource);
		return copy;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateDelTAtomTargetsB(ctx.Apply(Lbracket), ctx.Apply(DelTargets), ctx.Apply(Rbracket));

	 [ExcludeFromCodeCoverage]
	private class NodeFactory: Factory<PyDelTAtomTargetsB,Builder>{
		protected override PyDelTAtomTargetsB CreateErrorNode(ref LocationInfo location) => new PyDelTAtomTargetsB(ref location);
		protected override PyDelTAtomTargetsB CreateErrorNode(Sequence<PlainAtom> text) => new PyDelTAtomTargetsB(text);
		public override Builder CreateBuilder(PyDelTAtomTargetsB node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<PyDelTAtomTargetsB>{
		public override long Key { get{return uniqueKey;} }

		protected override void WriteChildren(PyDelTAtomTargetsB node, SerializerContext ctx){
			ctx.Write(node.Lbracket);
			// The Option writes itself here, and Option<PyDelTargets>.Read in CreateObject must
			// read it at the same middle position.
			node.DelTargets.Serialize( ctx);
			ctx.Write(node.Rbracket);
		}
		
		protected override PyDelTAtomTargetsB CreateObject(SerializerContext ctx){
			var result = new PyDelTAtomTargetsB(lbracket: (PyPunctuator)ctx.Read(),delTargets: Option<PyDelTargets>.Read(ctx),rbracket: (PyPunctuator)ctx.Read(), default(int));
			return result;
		}
	}
	const long uniqueKey = 637818994579571101L;
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<PyDelTAtomTargetsB>{
		Member<PyDelTargets> delTargets;
		public Builder(PyDelTAtomTargetsB origin=null):base(origin){
			if(origin!=null){
				// An empty DelTargets on the origin leaves the member unset.
				if(origin.DelTargets.HasValue)delTargets.Value = origin.DelTargets.Value;
			}
		}
		public override int TypeId { get{return PyConstants.DelTAtomTargetsB;} }
		
		public PyDelTargets DelTargets { 
			get{return delTargets.Value;} 
			// Unlike the Target setter in PyDelTAtomTarget, this setter accepts null, since the
			// list is optional.
			set{delTargets.SetValue(value, this);}
		}
		public TBuilder GetDelTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDelTargets where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref delTargets);
		/// <summary>
		/// Convenience overload that uses the default PyDelTargets factory.
		/// </summary>
		public PyDelTargets.Builder GetDelTargetsBuilder() => GetDelTargetsBuilder<PyDelTargets, PyDelTargets.Builder>(PyDelTargets.Factory);
		public void SetDelTargetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDelTargets => SetBuilder(builder,ref delTargets);
		public MemberProxy<PyDelTargets> GetDelTargetsSlot() => CreateMemberProxy(this, static b => ref b.delTargets);

		protected override PyDelTAtomTargetsB BuildImpl(){
			// A nested builder takes precedence: its Build() result is used when one exists,
			// otherwise the stored Value. With an Origin, this value is wrapped in Option.New, so
			// the nullable argument always has a value and replaces the origin's list.
			if(Origin!=null) return Origin.Copy(Option.New(delTargets.Builder?.Build()??delTargets.Value), CopyTrackerToken);
			try{
				return PyEmit.Instance.DelTAtomTargetsB(delTargets.Builder?.Build()??delTargets.Value, Comments);
			}catch(ArgumentNullException ex){
				throw GetMissingMemberException(ex);
			}
		}
	}
}
