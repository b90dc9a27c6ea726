/*
 * Defines an immutable syntax-tree node with two children, a keyword and a targets node, along
 * with its factory, serializer and builder. The validating constructors check the keyword first
 * and the targets second, stopping at the first null. The serializer restores both children in
 * write order through the unchecked filler constructor. Unlike the single-child nodes here, Copy
 * accepts replacement targets. The builder holds an editable Targets member that can be set
 * directly or through a nested builder. Building prefers the nested builder's output over the
 * stored value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST {
	/// <summary>
	/// Node <c>DelStat</c> from a PyGrammar.g file.
	/// </summary>
	public class PyDelStat : PySmallStat  {

		/// <summary>
		/// First child, exposed as slot 0.
		/// </summary>
		public readonly PyKeyword Del;

		/// <summary>
		/// Second child, exposed as slot 1. It also supplies the node's name.
		/// </summary>
		public readonly PyDelTargets Targets;

		public const string NodeName = "DelStat";

		/// <summary>
		/// Lazily created factory, cached after the first read of Factory.
		/// </summary>
		private static Factory505 factory;

		/// <summary>
		/// Node provider class for <c>PyDelStat</c>. Can be used to create new immutable or builder nodes of type <c>PyDelStat</c>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<PyDelStat, Builder> Factory {
			get {
				return factory ?? (factory = new Factory505());
			}
		}


		#region Name Getters 
		public override string GetName() {
			// The name comes from the targets, not from the keyword.
			return Targets.GetName();
		}

		#endregion

		#region Constructors 

		/// <summary>Constructor for the node type <c>PyDelStat</c> composed of the provided elements.</summary>
		[ExcludeFromCodeCoverage]
		internal PyDelStat(PyKeyword del, PyDelTargets targets) : this(MemberValidation(del, targets) ? del : null, targets,0) {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword del, PyDelTargets targets){
			// Ends up holding the name of the first null member in order Del, Targets. For
			// example, if both are null, the exception names "Del".
			string nullArgument = null;
			
			if(del == null){
				nullArgument = "Del";
 			}

			// Targets is checked only when Del passed, so only one missing member is ever
			// reported.
			if(nullArgument == null && targets == null){
				nullArgument = "Targets";
 			}

			if (nullArgument != null){

				throw new System.ArgumentNullException(nullArgument, "PyDelStat must not contain null members.");
			}

			// True lets the calling constructor validate inside a ternary before delegating.
			return true;
		}
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity")]
		protected PyDelStat(PyKeyword del, PyDelTargets targets,int __filler) : base(0) {
				this.Del = del;
				this.Targets = targets;
		}
		[ExcludeFromCodeCoverage]
		internal PyDelStat(PyKeyword del, PyDelTargets targets,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(del, targets) ? del : null, targets) {
		}
		[ExcludeFromCodeCoverage]
		protected PyDelStat(ref LocationInfo locationInfo,PyKeyword del, PyDelTargets targets) : base(ref locationInfo, false) {
			Del = del;
			Targets = targets;
		}
		[ExcludeFromCodeCoverage]
		protected PyDelStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Error node from raw text, with both children left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyDelStat(Sequence<PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Error node at a location, with isError set to true and both children left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyDelStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected PyDelStat(PlainAtom node) : base(node) {
		}

		#endregion

		#region Children Management 

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.DelStat;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot order is Del then Targets, and SlotCount is 2. Index 2 or above throws
			// ArgumentException.
			switch(index) {
				case 0: return slot.Fill(Del);
				case 1: return slot.Fill(Targets);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 2;
			}
		}

		#endregion

		#region Copy 

		/// <summary>
		/// Creates a deep copy of this subtree.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyDelStat Copy(PyDelTargets targets = null, ICopyTrackerTokenSource trackerTokenSource = null){
			// A null targets argument falls back to this node's own Targets. For example, Copy()
			// keeps the targets, while Copy(t) swaps in t. Del is always reused.
			var copy = PyEmit.Instance.CreateDelStat(Del, targets ?? this.Targets);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Copy a node using a ReplacerContext.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Both children pass through the replacer, in slot order, before the emitter builds
			// the result.
			return PyEmit.Instance.CreateDelStat(
				ctx.Apply(Del),
				ctx.Apply(Targets)			);
		}

		#endregion

		#region Serialization 

		[ExcludeFromCodeCoverage]
		private class Factory505 : Factory<PyDelStat, Builder> { 
			protected override PyDelStat CreateErrorNode(ref LocationInfo location) {
				return new PyDelStat(ref location);
			}

			protected override PyDelStat CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyDelStat(text);
			}

			public override Builder CreateBuilder(PyDelStat node) {
				return new Builder(node);
			}

		}
		/// <summary>
		/// Exported via MEF as an ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PyDelStat> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes Del before Targets. CreateObject reads and casts in the same order, so the
			/// two must change together.
			/// </summary>
			protected override void WriteChildren(PyDelStat node, SerializerContext ctx) {
				ctx.Write(node.Del);
				ctx.Write(node.Targets);
			}

			protected override PyDelStat CreateObject(SerializerContext ctx) {
				var Del = (PyKeyword)ctx.Read();
				var Targets = (PyDelTargets)ctx.Read();
				return new PyDelStat(Del,Targets,0);
			}
		}

		/// <summary>
		/// Value that Serializer.Key returns for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253376700L;

		#endregion

		#region Builder class 

		/// <summary>
		/// Builder Class for <c>PyDelStat</c> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyDelStat> {

			/// <summary>
			/// Editable Targets member. It holds either a plain value or a nested builder.
			/// </summary>
			private Member<PyDelTargets> targets;
			public Builder(PyDelStat origin = null) : base(origin) { 
				if (origin != null ) {
					// Seeds the member from the origin, so an unedited builder keeps the origin's
					// targets.
					this.targets.Value = origin.Targets;
				}
			}

			public override int TypeId {
				get {
					return PyConstants.DelStat;
				}
			}

			public PyDelTargets Targets {
				get {
					return targets.Value;
				}
				set {
					// Null is rejected here, so clearing Targets through this setter is not
					// possible.
					targets.SetValue(value ?? throw new ArgumentNullException("value", "Targets value can't be null."), this);
				}
			}

			public TBuilder GetTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDelTargets where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				// Obtains a nested builder for the targets through the generic base helper, which
				// works on the member by reference.
				return ((IBaseBuilder)this).GetBuilder<PyDelTargets, TNode, TBuilder>(factory, ref targets);
			}

			public PyDelTargets.Builder GetTargetsBuilder() {
				return GetTargetsBuilder(PyDelTargets.Factory);
			}

			public void SetTargetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDelTargets {
				// Replaces the member's content with the given builder, cast to the base targets
				// builder type.
				targets.SetBuilder((IAstBuilder<PyDelTargets>)builder, this);
			}

			public MemberProxy<PyDelTargets> GetTargetsSlot() {
				// The proxy reaches the member by reference, so edits through it change this
				// builder's targets.
				return CreateMemberProxy<Builder, PyDelTargets>(this, builder => ref builder.targets);
			}

			protected override PyDelStat BuildImpl() {
				if (Origin != null) {
					// Output from a nested builder wins over the stored value. If both are null,
					// Copy falls back to the origin's targets.
					return Origin.Copy(((IBuilder<PyDelTargets>)targets.Builder)?.Build() ?? targets.Value, CopyTrackerToken);
				} else {
					try {
						// Without an origin, the resolved targets and the comments go to the
						// emitter. A null-argument failure there becomes the builder's
						// missing-member exception.
						return PyEmit.Instance.DelStat(((IBuilder<PyDelTargets>)targets.Builder)?.Build() ?? targets.Value, Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}				}
			}
		}

		#endregion

	}

}
