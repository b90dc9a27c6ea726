/*
 * Defines an immutable syntax-tree node for a table-alteration action built from a masking
 * keyword, an on/off keyword and a for-datashares clause, together with its factory, serializer
 * and builder. The validating constructors reject null children before any field is set, while the
 * error constructors leave all three children null. Generic traversal reads the children through
 * GetSlot in the fixed order masking, on/off, for-datashares, and the serializer writes and reads
 * them in that same order. The builder keeps the on/off choice as an enum and the for-datashares
 * child as a member, then builds either by copying its origin node or by asking RSEmit for a new
 * node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    using Zenletia.Common.Tools;

    public class RSAlterMaskingForDatashares : SqlAlterTableAction, IRSAst
    {
        public readonly RSKeyword Masking;
        public readonly SqlOnOffKeyword OnOffKeyword;
        public readonly RSForDataShares ForDataShares;

        #region prevent default constructor creation

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null child throws
        /// before any field is assigned; the conditional always yields masking because validation
        /// either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAlterMaskingForDatashares(RSKeyword masking, SqlOnOffKeyword onOffKeyword, RSForDataShares forDataShares) :
            this(MemberValidation(masking, onOffKeyword, forDataShares) ? masking : null, onOffKeyword, forDataShares, __filler: 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword masking, SqlOnOffKeyword onOffKeyword, RSForDataShares forDataShares)
        {
            // Checks run in declaration order and name only the first null found: with both
            // masking and forDataShares null, the exception reports Masking.
            string memberName = masking == null ? "Masking" : onOffKeyword == null ? "OnOffKeyword" : forDataShares == null ? "ForDataShares" : null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "RSAlterMaskingForDatashares must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Both the validating constructor and the deserializer use this constructor, and it does
        /// no null checks itself; the unused __filler argument only separates its signature from
        /// the internal three-argument one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterMaskingForDatashares(RSKeyword masking, SqlOnOffKeyword onOffKeyword, RSForDataShares forDataShares, int __filler) :
        base(0)
        {
            // Reading the static token ties every constructor to the static constructor, which
            // copies RSLanguageServices.InitToken.
            _ = InitToken;
            this.Masking = masking;
            this.OnOffKeyword = onOffKeyword;
            this.ForDataShares = forDataShares;
        }

        #endregion

        #region prevent default constructor creation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSAlterMaskingForDatashares(RSKeyword masking, SqlOnOffKeyword onOffKeyword, RSForDataShares forDataShares, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(masking, onOffKeyword, forDataShares) ? masking : null, onOffKeyword, forDataShares)
        {

        }

        /// <summary>
        /// This is the location-carrying counterpart of the constructor above; it passes false to
        /// the base so the node is not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterMaskingForDatashares(ref LocationInfo locationInfo, RSKeyword masking, SqlOnOffKeyword onOffKeyword, RSForDataShares forDataShares) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Masking = masking;
            this.OnOffKeyword = onOffKeyword;
            this.ForDataShares = forDataShares;
        }

        /// <summary>
        /// From here on the constructors never assign Masking, OnOffKeyword or ForDataShares, so on
        /// these error nodes those fields are null and readers must allow for that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterMaskingForDatashares(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAlterMaskingForDatashares(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        #endregion

        #region prevent default constructor creation

        /// <summary>
        /// NodeFactory calls this to make an error node at a location, with isError fixed to true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSAlterMaskingForDatashares(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSAlterMaskingForDatashares(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        public const string NodeName = "AlterMaskingForDatashares";

        private static readonly Zenletia.Common.Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723832712881L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return RSConstants.AlterMaskingForDatashares;
            }
        }

        /// <summary>
        /// Children are exposed by position for generic traversal; indices 0 to 2 must stay aligned
        /// with SlotCount, and any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Masking);
                case 1:
                    return slot.Fill(OnOffKeyword);
                case 2:
                    return slot.Fill(ForDataShares);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSAlterMaskingForDatashares, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<RSAlterMaskingForDatashares, Builder>
        {
            protected override RSAlterMaskingForDatashares CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterMaskingForDatashares(ref location);
            }
            protected override RSAlterMaskingForDatashares CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new RSAlterMaskingForDatashares(text);
            }
            public override Builder CreateBuilder(RSAlterMaskingForDatashares node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Masking is always carried over, and a null argument keeps the current child, so Copy
        /// cannot clear a member. A supplied onOffKeyword becomes a fresh SqlOnOffKeyword with
        /// default comments, so comments on the old keyword node are not carried into the copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSAlterMaskingForDatashares Copy(OnOffKeyword? onOffKeyword = null, RSForDataShares forDataShares = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = RSEmit.Instance.CreateAlterMaskingForDatashares(
                this.Masking,
                onOffKeyword != null ? SqlEmit.Instance.OnOffKeyword(onOffKeyword.Value, default(Comments)) : this.OnOffKeyword, 
                forDataShares ?? this.ForDataShares
            );
            // The new node is recorded as a copy of this one through the optional tracker token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to each child in slot order, and the node is rebuilt through
            // RSEmit from the results.
            return RSEmit.Instance.CreateAlterMaskingForDatashares(
                ctx.Apply(this.Masking), 
                ctx.Apply(this.OnOffKeyword), 
                ctx.Apply(this.ForDataShares)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return RSLanguageServices.Instance;
            }
        }

        static RSAlterMaskingForDatashares()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// The MEF Export attribute registers this serializer as an ISerializerDelegate, so a
        /// composition container can discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSAlterMaskingForDatashares>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSAlterMaskingForDatashares node, SerializerContext ctx)
            {
                // The write order here must match the Read order in CreateObject, or children are
                // cast to the wrong types when read back.
                ctx.Write(node.Masking);
ctx.Write(node.OnOffKeyword);
ctx.Write(node.ForDataShares);
            }

            protected override RSAlterMaskingForDatashares CreateObject(SerializerContext ctx)
            {
                // Because this goes through the __filler constructor, deserialized children are
                // cast but never null-checked.
                return new RSAlterMaskingForDatashares(
                    (RSKeyword)ctx.Read(),
(SqlOnOffKeyword)ctx.Read(),
(RSForDataShares)ctx.Read(),
                    __filler: 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<RSAlterMaskingForDatashares>
        {
            /// <summary>
            /// The on/off choice is stored as an enum rather than a node; with no origin it starts
            /// at the enum's default value.
            /// </summary>
            private OnOffKeyword onOffKeyword;
            private Zenletia.Common.AST.BaseBuilder.Member<RSForDataShares> forDataShares;

            public Builder(RSAlterMaskingForDatashares origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The enum is recovered by casting the origin's keyword node to SqlKeyword and
                    // converting its Kind.
                    this.onOffKeyword = (Miberia.AnsiSql.AST.OnOffKeyword)((SqlKeyword) origin.OnOffKeyword).Kind;
this.forDataShares.Value = origin.ForDataShares;
                }
            }

            public override int TypeId
            {
                get
                {
                    return RSConstants.AlterMaskingForDatashares;
                }
            }


            public OnOffKeyword OnOffKeyword
            {
                get 
                {
                    return onOffKeyword;
                }
                set 
                {
                    var t = Origin;
                    // The builder is marked modified on every set, even when the value is
                    // unchanged.
                    onOffKeyword = value;
                    SetModified();
                }
            }
public RSForDataShares ForDataShares
            {
                get
                {
                    return forDataShares.Value;
                }
                set
                {
                    // Null is rejected here, so a child that was never set stays unset until
                    // BuildImpl runs.
                    forDataShares.SetValue(value ?? throw new System.ArgumentNullException("value", "ForDataShares value can't be null."), this);
                }
            }

public TBuilder GetForDataSharesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSForDataShares
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // A nested builder for the for-datashares child comes from the shared base helper,
                // which takes the member by reference so it can store the builder it hands out.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<RSForDataShares, TNode, TBuilder>(factory, ref this.forDataShares);
            }

            public void SetForDataSharesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : RSForDataShares
            {
                this.forDataShares.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<RSForDataShares> GetForDataSharesSlot()
            {
                // The static lambda returns the field by reference, which lets the proxy reach
                // this builder's member without capturing any state.
                return CreateMemberProxy(this, static (builder) => ref builder.forDataShares);
            }
            protected override RSAlterMaskingForDatashares BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building means copying. The enum field always converts to a
                    // non-null argument, so Copy always re-emits the on/off keyword, and a nested
                    // for-datashares builder, when one exists, takes precedence over the stored
                    // value.
                    return Origin.Copy(this.onOffKeyword, this.forDataShares.Builder?.Build() ?? this.forDataShares.Value, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter receives only the enum, the for-datashares
                    // child and the builder's comments; the masking keyword is not passed from
                    // here.
                    return RSEmit.Instance.AlterMaskingForDatashares(
                        this.onOffKeyword,
                        this.forDataShares.Builder?.Build() ?? this.forDataShares.Value,
                        Comments
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    // A null-argument failure from the emitter is rethrown as the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
