/*
 * Models a parenthesised implicit parameter clause in the Scala syntax tree: an opening
 * punctuator, a keyword, an optional parameter list and a closing punctuator. Public constructors
 * check the three required members for null before assigning fields. The serializer and error
 * paths use constructors that skip this check. GetSlot and SlotCount expose the four members by
 * position, and Replace and Copy rebuild the node through SclEmit. The nested Builder edits only
 * the parameter list, and it either copies an existing node or asks SclEmit to create a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{

   public class SclImplicitParams : SclCompound
   {
        /// <summary>
        /// Lpar, Implicit and Rpar are required and are checked for null by MemberValidation, while
        /// Params may be absent.
        /// </summary>
        public readonly SclPunctuator Lpar;
        public readonly SclKeyword Implicit;
        public readonly Option<SclParams> Params;
        public readonly SclPunctuator Rpar;
        public const string NodeName = "ImplicitParams";
        static Factory<SclImplicitParams, Builder> factory;
        /// <summary>
        /// Reported by Serializer.Key as this node type's serializer key; SclParam uses a different
        /// value.
        /// </summary>
        const long uniqueKey = 637643010157678704;
        /// <summary>
        /// Returns null rather than an empty array when Params.Value is null.
        /// </summary>
        public string[] GetParamTypes() => Params.Value?.GetParamTypes();
        /// <summary>
        /// An absent parameter list counts as zero, so callers need not check Params first.
        /// </summary>
        public int GetCount()
        {
            if (!Params.HasValue) return 0;
            return Params.Value.GetCount();
        }

/// <summary>
/// Constructs a new instance of the <see cref="SclImplicitParams"/> class.
/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImplicitParams(SclPunctuator lpar, SclKeyword @implicit, Option<SclParams> @params, SclPunctuator rpar) : this(MemberValidation(lpar, @implicit, rpar) ? lpar : null, @implicit, @params, rpar, 0) { }
        /// <summary>
        /// Checks members in declaration order and throws for the first null one, so if both lpar
        /// and rpar are null the exception names only "Lpar". It returns true only so it can run
        /// inside the constructor-chaining expression, before any field is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator lpar, SclKeyword @implicit, SclPunctuator rpar)
        {
            string __pn =
                lpar == null ? "Lpar" :
                @implicit == null ? "Implicit" :
                rpar == null ? "Rpar" :
                null;
            if (__pn != null) throw new System.ArgumentNullException(__pn, $"SclImplicitParams must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter gives this constructor a signature distinct from the validating
        /// internal one. Callers that already hold checked or deserialized members use it to skip
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImplicitParams(SclPunctuator lpar, SclKeyword @implicit, Option<SclParams> @params, SclPunctuator rpar, int __filler) : base(0)
        {
            Lpar = lpar;
            Implicit = @implicit;
            Params = @params;
            Rpar = rpar;
        }

/// <summary>
/// Constructs a new instance of the <see cref="SclImplicitParams"/> class.
/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImplicitParams(SclPunctuator lpar, SclKeyword @implicit, Option<SclParams> @params, SclPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, @implicit, rpar) ? lpar : null, @implicit, @params, rpar) { }
        /// <summary>
        /// Assigns the same fields as the filler constructor, but passes the location to the base
        /// with the error flag set to false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImplicitParams(ref LocationInfo locationInfo, SclPunctuator lpar, SclKeyword @implicit, Option<SclParams> @params, SclPunctuator rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Implicit = @implicit;
            Params = @params;
            Rpar = rpar;
        }
        /// <summary>
        /// These constructors build error nodes from a location or from raw text, and they assign
        /// no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImplicitParams(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclImplicitParams(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclImplicitParams(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

/// <summary>
/// Don't use this constructor. It's for internal use only, to drastically improve serialization performance.
/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImplicitParams(PlainAtom node) : base(node) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.ImplicitParams;
        /// <summary>
        /// Slot order matches the order in which the serializer writes members and Replace rebuilds
        /// them. Index 2 delegates to the Option to fill its slot, and any index outside 0 to 3
        /// throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                default: throw new System.ArgumentException($"Index out of bounds");
                case 0: return slot.Fill(Lpar);
                case 1: return slot.Fill(Implicit);
                case 2: return Params.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SclImplicitParams, Builder> Factory => factory ?? (factory = new Factory239());
        /// <summary>
        /// A null argument keeps the current Params, while passing an Option without a value clears
        /// the list. The punctuators and keyword are always taken from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImplicitParams Copy(Option<SclParams>? @params = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclImplicitParams new_node = SclEmit.Instance.CreateImplicitParams(Lpar, Implicit, @params ?? Params, Rpar);
            // Records the new node as a copy of this one through the token source, which defaults
            // to null.
            TrackCopy(new_node, trackerTokenSource);
            return new_node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member passes through the context, so a replacement anywhere below is carried
            // into a newly created node.
            return SclEmit.Instance.CreateImplicitParams(ctx.Apply<SclPunctuator>(Lpar), ctx.Apply<SclKeyword>(Implicit), ctx.Apply<SclParams>(Params), ctx.Apply<SclPunctuator>(Rpar));
        }
        /// <summary>
        /// Supplies error nodes and builders to the shared factory machinery, using the
        /// constructors above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory239 : Factory<SclImplicitParams, Builder>
        {
            protected override SclImplicitParams CreateErrorNode(ref LocationInfo location)
            {
                return new SclImplicitParams(ref location);
            }
            protected override SclImplicitParams CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclImplicitParams(text);
            }
            public override Builder CreateBuilder(SclImplicitParams node) =>
              new Builder(node);
        }
        /// <summary>
        /// The Export attribute makes this class discoverable as an ISerializerDelegate through MEF
        /// composition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclImplicitParams>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes members in slot order. CreateObject must read them back in exactly this
            /// order, or its casts fail or fields are swapped.
            /// </summary>
            protected override void WriteChildren(SclImplicitParams node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SclPunctuator>(node.Lpar);
                ctx.Write<SclKeyword>(node.Implicit);
                node.Params.Serialize(ctx);
                ctx.Write<SclPunctuator>(node.Rpar);
            }
            /// <summary>
            /// Uses the filler constructor, so deserialized nodes are not checked again for null
            /// members.
            /// </summary>
            protected override SclImplicitParams CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SclImplicitParams((SclPunctuator)ctx.Read(), (SclKeyword)ctx.Read(), Zenletia.Common.AST.Option<SclParams>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclImplicitParams>
        {
            static MemberAccessor<SclParams, SclImplicitParams.Builder> paramsAccessor;
            Member<SclParams> @params;
            public Builder(SclImplicitParams origin = null) : base(origin)
            {
                // Copies the parameter list only when it is present; otherwise the member stays
                // empty.
                if (origin != null)
                {
                    if (origin.Params.HasValue)
                        @params.Value = origin.Params.Value;
                }
            }
            public override int TypeId => SclConstants.ImplicitParams;
            public SclParams Params
            {
                get => @params.Value;
                set => @params.SetValue(value, this);
            }
            public TBuilder GetParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclParams where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder<SclParams, TNode, TBuilder>(factory, ref @params);
            public SclParams.Builder GetParamsBuilder() =>
                GetParamsBuilder<SclParams, SclParams.Builder>(SclParams.Factory);
            public void SetParamsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclParams =>
                @params.SetBuilder(builder, this);
            public MemberProxy<SclParams> GetParamsSlot() =>
                CreateMemberProxy<SclImplicitParams.Builder, SclParams>(this, paramsAccessor ?? (paramsAccessor = static builder => ref builder.@params));
            /// <summary>
            /// A nested parameter builder, if one was set or requested, takes precedence over the
            /// stored value.
            /// </summary>
            protected override SclImplicitParams BuildImpl()
            {
                // With an origin, only Params can change. The punctuators and keyword come from
                // the origin through Copy, and the copy is tracked with this builder's token.
                if (Origin != null) return Origin.Copy(@params.Builder?.Build() ?? @params.Value, CopyTrackerToken);
                // Without an origin, SclEmit creates the node from the parameter list and the
                // collected comments. An ArgumentNullException raised there is rethrown through
                // GetMissingMemberException.
                try { return SclEmit.Instance.ImplicitParams(@params.Builder?.Build() ?? @params.Value, Comments); }
                catch (System.ArgumentNullException __e) { throw GetMissingMemberException(__e); }
            }
        }
   }
}
