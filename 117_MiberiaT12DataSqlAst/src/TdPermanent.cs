/*
 * Defines an immutable syntax-tree node that pairs a keyword with a storage option, along with the
 * supporting types the tree framework uses for it. The internal constructors reject null children
 * first and then hand off to protected constructors that only assign the fields. The error-node
 * constructors leave both fields unset. GetSlot and SlotCount expose the two children by index,
 * and Copy and Replace rebuild the node through TdEmit. The nested Serializer writes and reads the
 * children in a fixed order, and the nested Builder collects a storage option to build either a
 * fresh node or a copy of an origin node.
 */
#nullable enable
using System;

using Sql = Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdPermanent : TdOption
    {
        /// <summary>
        /// Keyword child at slot 0; Copy always carries it over unchanged, and the Builder offers
        /// no way to set it.
        /// </summary>
        public readonly TdKeyword Permanent;
        public readonly TdStorageOption StorageOption;

        /// <summary>
        /// Factory instance cached after the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "Permanent";
        /// <summary>
        /// Returned as the Serializer's Key, so serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723624198184L;
        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// permanent through; evaluating it inside the this(...) argument list makes the null check
        /// run before any base constructor does.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPermanent(TdKeyword permanent, TdStorageOption storageOption)
        : this((MemberValidation(permanent, storageOption)) ? permanent : default(TdKeyword), storageOption, 0)
        {
        }

        /// <summary>
        /// Checks the children in order, so if both are null only the keyword is reported; a null
        /// keyword is reported under the NodeName constant, and a null storage option under
        /// "StorageOption".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword permanent, TdStorageOption storageOption)
        {
            var nullParameterName =
                (permanent is null) ? NodeName :
                (storageOption is null) ? "StorageOption" : null;
            if (!(nullParameterName is null))
                throw new global::System.ArgumentNullException(nullParameterName, "TdPermanent must not contain null members.");
            return true;
        }
        /// <summary>
        /// Plain assignment constructor; the unused __filler argument only separates this overload
        /// from the validating one with the same two node parameters. Serializer.CreateObject calls
        /// it directly, so deserialized children skip MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPermanent(TdKeyword permanent, TdStorageOption storageOption, int __filler)
        : base(0)
        {
            Permanent = permanent;
            StorageOption = storageOption;
        }

        /// <summary>
        /// Applies the same null check as the two-argument constructor and then attaches the given
        /// source location through the located constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPermanent(TdKeyword permanent, TdStorageOption storageOption, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(permanent, storageOption)) ? permanent : default(TdKeyword), storageOption)
        {
        }

        /// <summary>
        /// Passing false to the base marks this as a regular node rather than an error node while
        /// still recording its location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPermanent(ref LocationInfo locationInfo, TdKeyword permanent, TdStorageOption storageOption)
        : base(ref locationInfo, false)
        {
            Permanent = permanent;
            StorageOption = storageOption;
        }

        /// <summary>
        /// Leaves both children null; whether the node counts as an error is decided by the caller
        /// through isError.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPermanent(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdPermanent" /> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                protected internal TdPermanent(Sequence<PlainAtom> text)
        : base(text)
        {
        }
            /// <summary>
        /// Initializes a new instance of the <see cref="TdPermanent" /> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                protected internal TdPermanent(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdPermanent"/> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPermanent(PlainAtom node)
        : base(node)
        {
        }
        /// <summary>
        /// Builder.TypeId returns the same TdConstants value, which keeps node and builder
        /// identified alike.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.Permanent; } }

        /// <summary>
        /// Maps child index to child, 0 to Permanent and 1 to StorageOption; any other index
        /// throws, so callers must stay below SlotCount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Permanent);
                case 1: return slot.Fill(StorageOption);
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on first access and reused afterwards; it produces error nodes and builders for
        /// this type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdPermanent, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Rebuilds through TdEmit with the same keyword; a null storageOption keeps the current
        /// one, so Copy() reproduces the same children while Copy(other) swaps only the storage
        /// option. TrackCopy then links the copy to this node using the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdPermanent Copy(
            TdStorageOption? storageOption = default(TdStorageOption),
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreatePermanent(Permanent, storageOption??StorageOption);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply in slot order, and the results form a new node instead
        /// of modifying this one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePermanent(
                ctx.Apply(Permanent),
                ctx.Apply(StorageOption));
        }

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdPermanent, Builder>
        {
            protected override TdPermanent CreateErrorNode(ref LocationInfo location)
            {
                return new TdPermanent(ref location);
            }

            protected override TdPermanent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPermanent(text);
            }

            public override Builder CreateBuilder(TdPermanent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition as a serializer delegate; its Key ties serialized data to this
        /// type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdPermanent>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the keyword and then the storage option; CreateObject reads them back in that
            /// order, relying on left-to-right argument evaluation, so changing the order on either
            /// side breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(TdPermanent node, SerializerContext ctx)
            {
                ctx.Write(node.Permanent);
                ctx.Write(node.StorageOption);
            }
            protected override TdPermanent CreateObject(SerializerContext ctx)
            {
                return new TdPermanent((TdKeyword)ctx.Read(), (TdStorageOption)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node that holds only the storage option; BuildImpl either
        /// copies an origin node or asks TdEmit for a fresh one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPermanent>
        {
            Member<TdStorageOption> storageOption;

            /// <summary>
            /// When seeded from a node, it starts with that node's storage option, so an unchanged
            /// builder rebuilds the same content.
            /// </summary>
            public Builder(TdPermanent? origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.storageOption.Value = origin.StorageOption;
                }
            }

            public override int TypeId { get { return TdConstants.Permanent; } }

            public TdStorageOption StorageOption
            {
                get { return storageOption.Value; }
                // Rejects null when the property is assigned, rather than later at build time.
                set { storageOption.SetValue(value??throw new ArgumentNullException("value", "StorageOption value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the storage option, made by the given factory and kept
            /// in the storageOption member.
            /// </summary>
            public TBuilder GetStorageOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdStorageOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref storageOption);
            }

            /// <summary>
            /// Attaches an outside builder as the source of the storage option.
            /// </summary>
            public void SetStorageOptionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdStorageOption
            {
                storageOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda gives the proxy the builder's own storageOption field
            /// rather than a copy of it.
            /// </summary>
            public MemberProxy<TdStorageOption> GetStorageOptionSlot()
            {
                return CreateMemberProxy<Builder, TdStorageOption>(this, (builder) => ref builder.storageOption);
            }

            /// <summary>
            /// With an origin, builds through Copy so the keyword and copy tracking carry over;
            /// otherwise TdEmit.Instance.Permanent receives only the storage option and the
            /// builder's Comments.
            /// </summary>
            protected override TdPermanent BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(storageOption.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.Permanent(
                            storageOption.GetValue(),
                            Comments
                            );
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        // Rethrows an ArgumentNullException from node creation as the builder's
                        // own missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
