/*
 * Represents a compute option node made of a sequence of function options, an OF option and an ON
 * option, and all three are required. The internal constructors reject null members, while the
 * serializer and error paths bypass that check. A nested builder holds pending members, each
 * either a plain value or a nested builder, and at build time it prefers a nested builder's output
 * over the stored value. It then either copies an origin node with the changed members or creates
 * a new node through OrasEmit. Slots, serialization and Copy arguments all follow the same
 * Function, Of, On order.
 */
using System;
namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.AST;
    using Miberia.Ora.Sql.Ast;

    /// <summary>
    /// Repr: ([List{ComputeFunctionOption}],[ComputeOfOption],[ComputeOnOption])
    /// </summary>
    [Zenletia.Common.Tools.Modifiable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OrasComputeOption: OrasCompound
    {
		/// <summary>Holds the field value for member Function</summary>
        public readonly Sequence<OrasComputeFunctionOption> Function;
		/// <summary>Holds the field value for member Of</summary>
        public readonly OrasComputeOfOption Of;
		/// <summary>Holds the field value for member On</summary>
        public readonly OrasComputeOnOption On;

		/// <summary>The name of this node, which can be used to look for it in the SDK metadata.</summary>
		public const string NodeName = "ComputeOption";
        /// <summary>
        /// Filled lazily by the Factory property.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        const long uniqueKey = 639276724017990526L;

		/// <summary>
		/// Validation runs before the base constructor. The 0 selects the protected non-validating
		/// overload.
		/// </summary>
		internal OrasComputeOption(Sequence<OrasComputeFunctionOption> function, OrasComputeOfOption of, OrasComputeOnOption on)
            : this(MemberValidation(function, of, on) ? function : null, of, on, 0)
		{
		}

		/// <summary>
		/// Checks Function, then Of, then On, and throws for the first null found. For example,
		/// with Of and On both null the exception names Of.
		/// </summary>
		static bool MemberValidation(Sequence<OrasComputeFunctionOption> function, OrasComputeOfOption of, OrasComputeOnOption on)
		{
            string memberName = function == null ? "Function" : of == null ? "Of" : on == null ? "On" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OrasComputeOption must not contain null members.");
            }
			return true;
		}
		/// <summary>
		/// Assigns members without checks, which the serializer relies on when rebuilding a node
		/// from a stream.
		/// </summary>
		protected OrasComputeOption(Sequence<OrasComputeFunctionOption> function, OrasComputeOfOption of, OrasComputeOnOption on, int __filler)
            : base(0)
		{
			this.Function = function;
			this.Of = of;
			this.On = on;
        }
        internal OrasComputeOption(Sequence<OrasComputeFunctionOption> function, OrasComputeOfOption of, OrasComputeOnOption on, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(function, of, on) ? function : null, of, on)
        {
        }
		/// <summary>
		/// The false argument marks a normal, non-error node that carries a source location.
		/// </summary>
		protected OrasComputeOption(ref LocationInfo locationInfo, Sequence<OrasComputeFunctionOption> function, OrasComputeOfOption of, OrasComputeOnOption on)
            : base(ref locationInfo, false)
        {
            this.Function = function;
            this.Of = of;
            this.On = on;
        }
        protected OrasComputeOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; all three members stay null.
        /// </summary>
        protected internal OrasComputeOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with a location only; true marks it as an error and all members stay null.
        /// </summary>
        protected internal OrasComputeOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		protected OrasComputeOption(PlainAtom node)
            : base(node)
		{
		}

        protected override int AstType {
			get {
				return OrasConstants.ComputeOption;
			}
		}

        /// <summary>
        /// Slot 0 is the Function sequence, 1 is Of and 2 is On, and other indexes throw. SlotCount
        /// must match this numbering.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
			case 0:
				return this.Function.Fill(ref slot);
			case 1:
				return slot.Fill(this.Of);
			case 2:
				return slot.Fill(this.On);
			default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount {
            get {
                return 3;
            }
        }
        public static Factory<OrasComputeOption, Builder> Factory {
            get {
                return OrasComputeOption.factory ?? (OrasComputeOption.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each null argument keeps the corresponding current member, so Copy(of: x) changes only
        /// Of. TrackCopy records the new node as a copy of this one.
        /// </summary>
        public OrasComputeOption Copy(Sequence<OrasComputeFunctionOption> function = null, OrasComputeOfOption of = null, OrasComputeOnOption on = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OrasEmit.Instance.CreateComputeOption(function ?? Function, of ?? Of, on ?? On);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the context's replacements to each of the three members before building the
            // new node.
            return OrasEmit.Instance.CreateComputeOption(ctx.Apply(this.Function), ctx.Apply(this.Of), ctx.Apply(this.On));
        }
        /// <summary>The factory class for the corresponding node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasComputeOption, Builder>
        {
            protected override OrasComputeOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasComputeOption(ref location);
            }

            protected override OrasComputeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasComputeOption(text);
            }

            public override Builder CreateBuilder(OrasComputeOption node) {
                return new Builder(node);
            }
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OrasComputeOption>
        {
            public override long Key
            {
                get { return OrasComputeOption.uniqueKey; }
            }

            /// <summary>
            /// The write order Function, Of, On must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OrasComputeOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Function.Serialize(ctx);
                ctx.Write(node.Of);
                ctx.Write(node.On);
            }

            protected override OrasComputeOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads members in the order they were written and uses the filler constructor, so
                // null members from the stream are not rejected here.
                return new OrasComputeOption(Sequence<OrasComputeFunctionOption>.Read(ctx), (OrasComputeOfOption)ctx.Read(), (OrasComputeOnOption)ctx.Read(), 0);
}
        }

        [Zenletia.Common.Tools.Modifiable]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OrasComputeOption>
        {
            /// <summary>
            /// Pending Function value; functionBuilder, once created, takes precedence at build
            /// time.
            /// </summary>
            Sequence<OrasComputeFunctionOption> function;
            SequenceBuilder<OrasComputeFunctionOption> functionBuilder;
            /// <summary>
            /// Of and On are held in Member wrappers that can carry either a value or a nested
            /// builder.
            /// </summary>
            Member<OrasComputeOfOption> of;
            Member<OrasComputeOnOption> on;

            /// <summary>
            /// Copies the origin's members so that unchanged values carry through to BuildImpl.
            /// </summary>
            public Builder(OrasComputeOption origin = null)
                : base(origin) {
                if (origin != null)
                {
                    this.function = origin.Function;
                    this.of.Value = origin.Of;
                    this.on.Value = origin.On;
                }
            }

            public override int TypeId
            {
                get {
					return OrasConstants.ComputeOption;
				}
			}

			/// <summary>
			/// Seeded from the current function sequence on first access.
			/// </summary>
			public SequenceBuilder<OrasComputeFunctionOption> FunctionBuilder { get { return functionBuilder ?? (functionBuilder = CreateSequenceBuilder(function)); } }
			public Sequence<OrasComputeFunctionOption> Function {
                get { return this.function; }
                // Resetting functionBuilder discards edits made through an earlier
                // FunctionBuilder, so the assigned sequence is the one used.
                set {
                    function = value;
					SetModified();
					functionBuilder = null;
				}
			}
			public OrasComputeOfOption Of {
                get { return this.of.Value; }
                set {
					// Null is refused, so this setter cannot clear Of; it stays unset only if it
					// was never given a value or builder.
					if (value == null) { throw new ArgumentNullException("value", "Of value can't be null."); }
					of.SetValue(value, this);
				}
			}
			/// <summary>
			/// Uses OrasComputeOfOption's own factory to create or fetch the nested builder held in
			/// the of member.
			/// </summary>
			public OrasComputeOfOption.Builder GetOfBuilder() { return GetOfBuilder<OrasComputeOfOption, OrasComputeOfOption.Builder>(OrasComputeOfOption.Factory); }
			public TBuilder GetOfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OrasComputeOfOption where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder<OrasComputeOfOption, TNode, TBuilder>(factory, ref of); }
			public void SetOfBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasComputeOfOption { of.SetBuilder(builder, this); }
			/// <summary>
			/// The proxy reaches the of field through a ref-returning lambda, so writes through it
			/// update this builder's member in place.
			/// </summary>
			public MemberProxy<OrasComputeOfOption> GetOfSlot() { return CreateMemberProxy<OrasComputeOption.Builder, OrasComputeOfOption>(this, (builder) => ref builder.of); }
			public OrasComputeOnOption On {
                get { return this.on.Value; }
                set {
					// Same null rule as Of: the setter cannot clear On.
					if (value == null) { throw new ArgumentNullException("value", "On value can't be null."); }
					on.SetValue(value, this);
				}
			}
			/// <summary>
			/// Same pattern as GetOfBuilder, using OrasComputeOnOption's factory and the on member.
			/// </summary>
			public OrasComputeOnOption.Builder GetOnBuilder() { return GetOnBuilder<OrasComputeOnOption, OrasComputeOnOption.Builder>(OrasComputeOnOption.Factory); }
			public TBuilder GetOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OrasComputeOnOption where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder<OrasComputeOnOption, TNode, TBuilder>(factory, ref on); }
			public void SetOnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasComputeOnOption { on.SetBuilder(builder, this); }
			public MemberProxy<OrasComputeOnOption> GetOnSlot() { return CreateMemberProxy<OrasComputeOption.Builder, OrasComputeOnOption>(this, (builder) => ref builder.on); }

			/// <summary>
			/// Each member resolves to its nested builder's output when one exists, and otherwise
			/// to its stored value. With an origin the result is a copy, where any null still falls
			/// back to the origin's member. Without an origin, OrasEmit creates the node, and an
			/// ArgumentNullException for an unset member is rewrapped by GetMissingMemberException.
			/// </summary>
			protected override OrasComputeOption BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy((this.functionBuilder?.Build()) ?? this.function, this.of.Builder?.Build() ?? this.of.Value, this.on.Builder?.Build() ?? this.on.Value, CopyTrackerToken);
				}
				else {
				try {
                        return OrasEmit.Instance.ComputeOption(this.functionBuilder?.Build() ?? this.function, this.of.Builder?.Build() ?? this.of.Value, this.on.Builder?.Build() ?? this.on.Value);
				}
				catch (ArgumentNullException exc)
				{
						throw GetMissingMemberException(exc);
				}
            }
			}
        }

    }}
