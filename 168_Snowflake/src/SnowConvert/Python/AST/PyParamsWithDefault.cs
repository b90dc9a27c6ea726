/*
 * Models a run of Python parameters that carry default values, followed by an optional starred
 * tail, held as a sequence child and an Option child. Only the sequence is null-checked on
 * construction, so the tail may be absent. The nested Builder keeps either a plain sequence or a
 * lazily made sequence builder, plus a member slot for the tail. At build time it prefers the
 * builders' output over stored values, then hands the result to Copy for an existing node or to
 * PyEmit for a new one. The serializer and GetSlot both keep the sequence-then-tail order.
 */
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST {

	public class PyParamsWithDefault : PyParams {

		public const string NodeName = "ParamsWithDefault";

		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; it hides the base member so the nested Serializer
		/// reports this value.
		/// </summary>
		private new const long uniqueKey = 638309936253332090L;

		public readonly Sequence<PyParamWithDefault> ParamsWithDefault;
		public readonly Option<PyStarEtc> StarEtc;

		public override string GetName() {
			// Yields the name of the first parameter, or null when the sequence is empty.
			return ParamsWithDefault.FirstOrDefault()?.GetName();
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) :
			this(MemberValidation(paramsWithDefault) ? paramsWithDefault : null, starEtc, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<PyParamWithDefault> paramsWithDefault) {
			// Only the sequence is checked, and the exception carries NodeName as its parameter
			// name rather than a member name.
			var nullMemberName = (paramsWithDefault == null ? NodeName : null);
			if (nullMemberName != null) {
				throw new System.ArgumentNullException(nullMemberName,
					"PyParamsWithDefault must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int filler separates this unchecked overload from the validating one; the serializer
		/// reaches it, and so can subclasses and other code in the assembly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, int __filler) :
			base(0) {
			this.ParamsWithDefault = paramsWithDefault;
			this.StarEtc = starEtc;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(paramsWithDefault) ? paramsWithDefault : null, starEtc) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyParamsWithDefault(ref LocationInfo locationInfo, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) :
			base(ref locationInfo, false) {
			this.ParamsWithDefault = paramsWithDefault;
			this.StarEtc = starEtc;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyParamsWithDefault(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyParamsWithDefault(Sequence<PlainAtom> text) : base(text) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyParamsWithDefault(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.ParamsWithDefault;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot 0 is handed to the sequence's own Fill and slot 1 to the Option's Fill; any
			// other index throws, matching SlotCount of 2.
			if (index == 0) { return ParamsWithDefault.Fill(ref slot) ; }
			if (index == 1) { return StarEtc.Fill(ref slot) ; }
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyParamsWithDefault(PlainAtom node): base(node) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PyParamsWithDefault, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyParamsWithDefault Copy(Sequence<PyParamWithDefault> paramsWithDefault = null, Option<PyStarEtc>? starEtc = null,
			ICopyTrackerTokenSource trackerTokenSource = null) {
			// starEtc is a nullable Option, so omitting it keeps the current tail while passing an
			// empty Option replaces the tail with that empty Option; a null sequence likewise
			// keeps the current parameters. For example, Copy() returns a node with the same
			// children, while Copy(starEtc: an empty Option) drops the tail.
			var result = PyEmit.Instance.CreateParamsWithDefault(paramsWithDefault ?? this.ParamsWithDefault, starEtc.HasValue ? starEtc.Value : this.StarEtc);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Applies the replacer context to the parameter sequence and to the optional tail,
			// rebuilding through PyEmit.
			return PyEmit.Instance.CreateParamsWithDefault(ctx.Apply<PyParamWithDefault>(this.ParamsWithDefault), ctx.Apply<PyStarEtc>(this.StarEtc));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyParamsWithDefault, Builder> {
			protected override PyParamsWithDefault CreateErrorNode(ref LocationInfo location) {
				return new PyParamsWithDefault(ref location);
			}

			protected override PyParamsWithDefault CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyParamsWithDefault(text);
			}

			public override Builder CreateBuilder(PyParamsWithDefault node) {
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyParamsWithDefault> {

			public override long Key => uniqueKey;

			protected override void WriteChildren(PyParamsWithDefault node, SerializerContext ctx) {
				// Sequence first, then the Option, matching the read order in CreateObject.
				node.ParamsWithDefault.Serialize(ctx);
				node.StarEtc.Serialize(ctx);
			}

			protected override PyParamsWithDefault CreateObject(SerializerContext ctx) {
				// Goes through the filler constructor, so the sequence is not null-checked on
				// read.
				return new PyParamsWithDefault(Sequence<PyParamWithDefault>.Read(ctx), Option<PyStarEtc>.Read(ctx), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyParamsWithDefault> {

			public Builder(PyParamsWithDefault origin = null) : base(origin) {
				if(origin != null) {
					this.paramsWithDefault = origin.ParamsWithDefault;
					// The tail slot is filled only when the origin has one; otherwise it stays
					// unset.
					if(origin.StarEtc.HasValue) { this.starEtc.Value = origin.StarEtc.Value; }
				}
			}

			public override int TypeId => PyConstants.ParamsWithDefault;

			private Sequence<PyParamWithDefault> paramsWithDefault;
			private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
			/// <summary>
			/// Created on first use and seeded from the stored sequence, so element edits start
			/// from the current parameters.
			/// </summary>
			public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder => paramsWithDefaultBuilder ?? (paramsWithDefaultBuilder = CreateSequenceBuilder(paramsWithDefault));

			public Sequence<PyParamWithDefault> ParamsWithDefault { 
				get => this.paramsWithDefault;
				set {
					this.paramsWithDefault = value;
					SetModified();
					// Discarding the sequence builder makes the newly assigned sequence win at
					// build time; otherwise BuildImpl would still take the older builder's output.
					this.paramsWithDefaultBuilder = null;
				}
			}

			private BaseBuilder.Member<PyStarEtc> starEtc;
			public PyStarEtc StarEtc {
				get => this.starEtc.Value;
				// No null check here, unlike the required members elsewhere, because the tail is
				// optional.
				set => this.starEtc.SetValue(value, this);
			}
			public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyStarEtc {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarEtc, TNode, TBuilder>(factory, ref this.starEtc);
			}

			public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarEtc {
				this.starEtc.SetBuilder(builder, this);
			}

			public MemberProxy<PyStarEtc> GetStarEtcSlot() {
				return CreateMemberProxy<Builder,PyStarEtc>(this, static (@this) => ref @this.starEtc);
			}

			protected override PyParamsWithDefault BuildImpl() {
				if(Origin != null) {
					// For each child, the output of a live builder takes precedence over the
					// stored value; a sequence that is still null falls back to the origin's
					// inside Copy.
					return Origin.Copy(paramsWithDefaultBuilder?.Build() ?? paramsWithDefault,
						starEtc.Builder?.Build() ?? starEtc.Value,
						CopyTrackerToken);
				}
				else {
					try {
						return PyEmit.Instance.ParamsWithDefault(
						paramsWithDefaultBuilder?.Build() ?? paramsWithDefault,
						starEtc.Builder?.Build() ?? starEtc.Value);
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
