/*
 * Models a Python parameter whose annotation is a starred expression, holding a name node and a
 * star-annotation node as its two children. Nodes come from internal constructors that reject null
 * children, from the factory for error nodes, from the serializer, or from the nested Builder. The
 * Builder either edits a copy of an existing node or builds a fresh one through PyEmit. Copy and
 * Replace also route new instances through PyEmit, and GetSlot exposes the children in a fixed
 * order that the serializer repeats.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST {
	public class PyParamStarAnnotation : PyCompound {

		public const string NodeName = "ParamStarAnnotation";

		private static NodeFactory factory;
		/// <summary>
		/// Key this node type registers under with the serializer; it hides the base member of the
		/// same name, so the nested Serializer reports this value.
		/// </summary>
		private new const long uniqueKey = 638367804898387390L;

		public readonly PyName Name;
		public readonly PyStarAnnotation StarAnnotation;

		public override string GetName() {
			return Name.GetName();
		}

		/// <summary>
		/// Returns the name of the starred expression inside the annotation, so both StarAnnotation
		/// and its StarExpr must be set when this is called.
		/// </summary>
		public string GetTypeName() {
			return StarAnnotation.StarExpr.GetName();
		}

		/// <summary>
		/// Validating constructor: the ternary runs MemberValidation before chaining, because a
		/// constructor initializer cannot hold statements. Validation either throws or returns
		/// true, so name passes through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyParamStarAnnotation(PyName name, PyStarAnnotation starAnnotation) :
			this(MemberValidation(name, starAnnotation) ? name : null, starAnnotation, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyName name, PyStarAnnotation starAnnotation) {
			// Name is checked before StarAnnotation, so when both are null the exception names
			// only Name.
			var nullMemberName = (name == null ? nameof(Name) : null) ?? (starAnnotation == null ? nameof(StarAnnotation) : null);
			if (nullMemberName != null) {
				throw new System.ArgumentNullException(nullMemberName,
					"PyParamStarAnnotation must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this unchecked overload from the validating one
		/// with the same two children; the serializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyParamStarAnnotation(PyName name, PyStarAnnotation starAnnotation, int __filler) :
			base(0) {
			this.Name = name;
			this.StarAnnotation = starAnnotation;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyParamStarAnnotation(PyName name, PyStarAnnotation starAnnotation, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(name, starAnnotation) ? name : null, starAnnotation) { }

		/// <summary>
		/// Passes false as the error flag, whereas the single-argument location constructor below
		/// passes true and backs the factory's error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyParamStarAnnotation(ref LocationInfo locationInfo, PyName name, PyStarAnnotation starAnnotation) :
			base(ref locationInfo, false) {
			this.Name = name;
			this.StarAnnotation = starAnnotation;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyParamStarAnnotation(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyParamStarAnnotation(Sequence<PlainAtom> text) : base(text) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyParamStarAnnotation(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.ParamStarAnnotation;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) { return slot.Fill(this.Name); }
			if (index == 1) { return slot.Fill(this.StarAnnotation); }
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyParamStarAnnotation(PlainAtom node): base(node) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PyParamStarAnnotation, Builder> Factory {
			get {
				// Created on first access and reused afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyParamStarAnnotation Copy(PyName name = null, PyStarAnnotation starAnnotation = null,
			ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument keeps the current child, so Copy can replace a child but never clear
			// it; the result is registered with TrackCopy against the optional token source.
			var result = PyEmit.Instance.CreateParamStarAnnotation(name is null ? this.Name : name, starAnnotation ?? this.StarAnnotation);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Rebuilds the node with each child passed through the replacer context, in the same
			// Name-then-StarAnnotation order as the slots.
			return PyEmit.Instance.CreateParamStarAnnotation(ctx.Apply<PyName>(this.Name), ctx.Apply<PyStarAnnotation>(this.StarAnnotation));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyParamStarAnnotation, Builder> {
			protected override PyParamStarAnnotation CreateErrorNode(ref LocationInfo location) {
				return new PyParamStarAnnotation(ref location);
			}

			protected override PyParamStarAnnotation CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyParamStarAnnotation(text);
			}

			public override Builder CreateBuilder(PyParamStarAnnotation node) {
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyParamStarAnnotation> {

			public override long Key => uniqueKey;

			protected override void WriteChildren(PyParamStarAnnotation node, SerializerContext ctx) {
				// Written in the same order that CreateObject reads them back; swapping either
				// side would cast the wrong node on read.
				ctx.Write<PyName>(node.Name);
				ctx.Write<PyStarAnnotation>(node.StarAnnotation);
			}

			protected override PyParamStarAnnotation CreateObject(SerializerContext ctx) {
				// Uses the filler overload, so MemberValidation does not run and a deserialized
				// node is not null-checked here.
				return new PyParamStarAnnotation((PyName)ctx.Read(), (PyStarAnnotation)ctx.Read(), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyParamStarAnnotation> {

			public Builder(PyParamStarAnnotation origin = null) : base(origin) {
				if(origin != null) {
					this.name = origin.Name;
					this.starAnnotation.Value = origin.StarAnnotation;
				}
			}

			public override int TypeId => PyConstants.ParamStarAnnotation;

			PyName name;
			public PyName Name {
				get => this.name;
				set {
					// Null is refused only for a fresh builder. With an origin, a null name makes
					// BuildImpl keep the origin's name, because Copy treats null as unchanged.
					if(Origin == null && value == null) { throw new System.ArgumentNullException(nameof(value), "Name value can't be null."); }
					this.name = value;
					SetModified();
				}
			}

			private BaseBuilder.Member<PyStarAnnotation> starAnnotation;
			public PyStarAnnotation StarAnnotation {
				get => this.starAnnotation.Value;
				// Null is refused here whether or not the builder has an origin.
				set => this.starAnnotation.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StarAnnotation value can't be null."), this);
			}
			public TBuilder GetStarAnnotationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyStarAnnotation {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarAnnotation, TNode, TBuilder>(factory, ref this.starAnnotation);
			}

			public void SetStarAnnotationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarAnnotation {
				this.starAnnotation.SetBuilder(builder, this);
			}

			public MemberProxy<PyStarAnnotation> GetStarAnnotationSlot() {
				return CreateMemberProxy<Builder,PyStarAnnotation>(this, static (@this) => ref @this.starAnnotation);
			}

			protected override PyParamStarAnnotation BuildImpl() {
				if(Origin != null) {
					// Edits of an existing node go through Copy, which fills any null argument
					// from the origin and tracks the copy with this builder's token.
					return Origin.Copy(name, starAnnotation.GetValue(), CopyTrackerToken);
				}
				else {
					try {
						return PyEmit.Instance.ParamStarAnnotation(
						Name,
						starAnnotation.GetValue());
					} catch(System.ArgumentNullException ex) {
						// An ArgumentNullException from PyEmit is rethrown as the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
