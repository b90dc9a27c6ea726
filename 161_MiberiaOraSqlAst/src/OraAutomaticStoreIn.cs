/*
 * Represents an immutable syntax-tree node made of a required keyword and an optional store-in
 * child. The constructors check the keyword and then assign both fields. GetSlot and SlotCount
 * expose the two children by index. Copy and Replace rebuild the node through OraEmit.Instance.
 * The nested Serializer writes the keyword and then the option, and reads them back in that same
 * order. The nested Builder holds a store-in value or a sub-builder, and it produces a node either
 * by copying its origin or through OraEmit.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    #region OraAutomaticStoreIn

    public class OraAutomaticStoreIn : OraCompound
    {
        /// <summary>
        /// Required. The validating constructors throw ArgumentNullException when it is null. The
        /// error-node constructors leave it at its default value.
        /// </summary>
        public readonly OraKeyword Automatic;
        /// <summary>
        /// Optional child. It may hold no value, and MemberValidation never checks it.
        /// </summary>
        public readonly Option<OraStoreIn> StoreIn;

		public const string NodeName = @"AutomaticStoreIn";

        /// <summary>
        /// The value returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723778794506L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword throws
        /// before the chained constructor runs. The ternary always yields automatic, because the
        /// check either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAutomaticStoreIn(OraKeyword automatic, Option<OraStoreIn> storeIn)
            : this(MemberValidation(automatic) ? automatic : null, storeIn, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword automatic)
        {
            #pragma warning disable CS0472 // The result of the expression is always the same since a value of this type is never equal to 'null'
            if (null == automatic)
                throw new ArgumentNullException("Automatic", "OraAutomaticStoreIn must not contain null members.");
            #pragma warning restore CS0472 // The result of the expression is always the same since a value of this type is never equal to 'null'
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this non-validating overload from the validating
        /// internal one. Serializer.CreateObject calls it, so a deserialized keyword is never
        /// null-checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAutomaticStoreIn(OraKeyword automatic, Option<OraStoreIn> storeIn, int __filler) : base(0)
        {
            this.Automatic = automatic;
            this.StoreIn = storeIn;
        }

        /// <summary>
        /// Validates the keyword like the plain internal constructor does, but also passes the
        /// location to the base with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAutomaticStoreIn(OraKeyword automatic, Option<OraStoreIn> storeIn, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(automatic) ? automatic : null, storeIn)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAutomaticStoreIn(ref LocationInfo locationInfo, OraKeyword automatic, Option<OraStoreIn> storeIn) : base(ref locationInfo, false)
        {
            this.Automatic = automatic;
            this.StoreIn = storeIn;
        }

		/// <summary>
		/// Builds an error or placeholder node whose keyword and store-in are both left at their
		/// defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAutomaticStoreIn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            this.Automatic = default;
            this.StoreIn = default;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAutomaticStoreIn(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node built from a location alone. It passes isError true, and both members stay at
        /// their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAutomaticStoreIn(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAutomaticStoreIn(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.AutomaticStoreIn;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the option, which fills the slot itself. Any other
        /// index throws, so these cases must stay in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Automatic);
                case 1: return StoreIn.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases that GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory<OraAutomaticStoreIn, Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraAutomaticStoreIn, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAutomaticStoreIn, Builder>
        {
            protected override OraAutomaticStoreIn CreateErrorNode(ref LocationInfo location)
            {
                return new OraAutomaticStoreIn(ref location);
            }

            protected override OraAutomaticStoreIn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAutomaticStoreIn(text);
            }

            public override Builder CreateBuilder(OraAutomaticStoreIn node)
            {
                return new Builder(node);
            }
        }

        #endregion NodeFactory

        #endregion Factory

        #region Copy Methods

        /// <summary>
        /// Omitting storeIn (null) keeps the current StoreIn. Passing any Option, even an empty
        /// one, replaces it. For example, Copy() reproduces both members, while Copy with an empty
        /// Option gives a node without a store-in. The keyword is always carried over, and
        /// TrackCopy records the new node against the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAutomaticStoreIn Copy(Option<OraStoreIn>? storeIn = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newOne = OraEmit.Instance.CreateAutomaticStoreIn(Automatic, storeIn ?? StoreIn);
            TrackCopy(newOne, trackerTokenSource);
            return newOne;
        }

        /// <summary>
        /// Runs the replacer context over each child and builds a fresh node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAutomaticStoreIn(ctx.Apply(Automatic), ctx.Apply(StoreIn));
        }

        #endregion Copy Methods

        #region Serialization

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAutomaticStoreIn>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order, keyword first and then the option, must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(OraAutomaticStoreIn node, SerializerContext ctx)
            {
                ctx.Write(node.Automatic);
                node.StoreIn.Serialize(ctx);
            }

            /// <summary>
            /// Reads the keyword and then the option, in the order WriteChildren wrote them.
            /// </summary>
            protected override OraAutomaticStoreIn CreateObject(SerializerContext ctx)
            {
                return new OraAutomaticStoreIn((OraKeyword)ctx.Read(), Option<OraStoreIn>.Read(ctx), 0);
            }
        }

        #endregion Serializer

        #endregion Serialization

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraAutomaticStoreIn>
        {
            /// <summary>
            /// Only the origin's store-in is copied, and only when it has a value. The builder
            /// never stores the keyword; BuildImpl takes it from the origin through Copy.
            /// </summary>
            public Builder(OraAutomaticStoreIn origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    if (origin.StoreIn.HasValue)
                    {
                        this.storeIn.Value = origin.StoreIn.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.AutomaticStoreIn;
                }
            }

            /// <summary>
            /// Holds either a plain store-in node or a sub-builder for one. BuildImpl prefers the
            /// sub-builder.
            /// </summary>
            private BaseBuilder.Member<OraStoreIn> storeIn;
            public OraStoreIn StoreIn
            {
                get
                {
                    return storeIn.Value;
                }
                set
                {
                    storeIn.SetValue(value, this);
                }
            }

			public TBuilder GetStoreInBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraStoreIn
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref storeIn);
			}
			public OraStoreIn.Builder GetStoreInBuilder()
			{
				return GetStoreInBuilder<OraStoreIn, OraStoreIn.Builder>(OraStoreIn.Factory);
			}
			public void SetStoreInBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : OraStoreIn
			{
				storeIn.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<OraStoreIn> GetStoreInSlot()
			{
				// The static lambda returns the field by reference, so the proxy reads and writes
				// this builder's storeIn member directly.
				return CreateMemberProxy(this, static (builder) => ref builder.storeIn);
			}
			/// <summary>
			/// With an origin, the result of the sub-builder (or else the stored value) is wrapped
			/// in Option.New and passed to Copy, which keeps the origin's keyword. Without an
			/// origin, OraEmit receives only the store-in and the comments. Any
			/// ArgumentNullException it raises is rethrown as the exception from
			/// GetMissingMemberException.
			/// </summary>
			protected override OraAutomaticStoreIn BuildImpl()
            {
                if (null != Origin)
                {
					var oldOrigin = Origin;
                    return oldOrigin.Copy(Option.New<OraStoreIn>(((global::Zenletia.Common.AST.IBuilder<OraStoreIn>)this.storeIn.Builder)?.Build() ?? this.storeIn.Value), CopyTrackerToken);
                }
                try
                {
					return OraEmit.Instance.AutomaticStoreIn(((global::Zenletia.Common.AST.IBuilder<OraStoreIn>)this.storeIn.Builder)?.Build() ?? this.storeIn.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion Builder
    }

    #endregion OraAutomaticStoreIn
}
