/*
 * Defines an immutable syntax-tree node that joins a keyword with a storage option, along with its
 * serializer, factory and builder. The internal constructors validate both children before the
 * protected constructors assign them, and the error-node constructors leave them unset. Children
 * are exposed by index through GetSlot, new instances come from TdEmit in Copy and Replace, the
 * Serializer round-trips the two children in a fixed order, and the Builder produces nodes from a
 * storage option alone or from an origin node.
 */
#nullable enable
using System;

using Sql = Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSpool : TdOption
    {
        /// <summary>
        /// Keyword child at slot 0; Copy reuses it unchanged, and the Builder cannot replace it.
        /// </summary>
        public readonly TdKeyword Spool;
        public readonly TdStorageOption StorageOption;

        /// <summary>
        /// Factory cached after the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "Spool";
        /// <summary>
        /// Reported as the Serializer's Key to link stored data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723624199198L;
        /// <summary>
        /// Because MemberValidation returns true or throws, spool always passes through the
        /// conditional, and the check runs before the base constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSpool(TdKeyword spool, TdStorageOption storageOption)
        : this((MemberValidation(spool, storageOption)) ? spool : default(TdKeyword), storageOption, 0)
        {
        }

        /// <summary>
        /// The first null child found is the one named: a null keyword under NodeName, otherwise a
        /// null storage option under "StorageOption".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword spool, TdStorageOption storageOption)
        {
            var nullParameterName =
                (spool is null) ? NodeName :
                (storageOption is null) ? "StorageOption" : null;
            if (!(nullParameterName is null))
                throw new global::System.ArgumentNullException(nullParameterName, "TdSpool must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns without checks; the __filler argument exists only to tell this overload apart
        /// from the validating one. The Serializer builds nodes through it, so read-back children
        /// are not null-checked.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSpool(TdKeyword spool, TdStorageOption storageOption, int __filler)
        : base(0)
        {
            Spool = spool;
            StorageOption = storageOption;
        }

        /// <summary>
        /// Validates as the two-argument constructor does, then records the given location through
        /// the located constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSpool(TdKeyword spool, TdStorageOption storageOption, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(spool, storageOption)) ? spool : default(TdKeyword), storageOption)
        {
        }

        /// <summary>
        /// The false argument tells the base that this is a normal node, not an error node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSpool(ref LocationInfo locationInfo, TdKeyword spool, TdStorageOption storageOption)
        : base(ref locationInfo, false)
        {
            Spool = spool;
            StorageOption = storageOption;
        }

        /// <summary>
        /// Fields stay null, and the error flag is passed straight to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSpool(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdSpool" /> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                protected internal TdSpool(Sequence<PlainAtom> text)
        : base(text)
        {
        }
            /// <summary>
        /// Initializes a new instance of the <see cref="TdSpool" /> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                protected internal TdSpool(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdSpool"/> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSpool(PlainAtom node)
        : base(node)
        {
        }
        /// <summary>
        /// Matches Builder.TypeId, so both sides use the same TdConstants identifier.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.Spool; } }

        /// <summary>
        /// Index 0 yields Spool and index 1 yields StorageOption; anything else throws an
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Spool);
                case 1: return slot.Fill(StorageOption);
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Kept equal to the number of indexes GetSlot accepts.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created when first needed and then reused for every error-node and builder request.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdSpool, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Keeps the Spool keyword and takes a new storage option only when one is given, e.g.
        /// Copy() repeats both children and Copy(x) swaps only the storage option; TrackCopy then
        /// records the relation from this node to the copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSpool Copy(
            TdStorageOption? storageOption = default(TdStorageOption),
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateSpool(Spool, storageOption??StorageOption);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Produces a new node from the results of ctx.Apply on each child, in slot order, leaving
        /// this node untouched.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateSpool(
                ctx.Apply(Spool),
                ctx.Apply(StorageOption));
        }

        /// <summary>
        /// Creates error nodes from a location or raw text, and builders seeded from a given node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdSpool, Builder>
        {
            protected override TdSpool CreateErrorNode(ref LocationInfo location)
            {
                return new TdSpool(ref location);
            }

            protected override TdSpool CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSpool(text);
            }

            public override Builder CreateBuilder(TdSpool node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported under ISerializerDelegate so the serialization framework can find it; its Key
        /// marks data belonging to this type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSpool>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write order is keyword then storage option, and CreateObject's left-to-right
            /// argument evaluation reads them back in that order.
            /// </summary>
            protected override void WriteChildren(TdSpool node, SerializerContext ctx)
            {
                ctx.Write(node.Spool);
                ctx.Write(node.StorageOption);
            }
            protected override TdSpool CreateObject(SerializerContext ctx)
            {
                return new TdSpool((TdKeyword)ctx.Read(), (TdStorageOption)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the storage option; the keyword comes from the origin node when one is
        /// present.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSpool>
        {
            Member<TdStorageOption> storageOption;

            /// <summary>
            /// Starts from the origin's storage option, so building without changes keeps that
            /// value.
            /// </summary>
            public Builder(TdSpool? origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.storageOption.Value = origin.StorageOption;
                }
            }

            public override int TypeId { get { return TdConstants.Spool; } }

            public TdStorageOption StorageOption
            {
                get { return storageOption.Value; }
                // Null is rejected at assignment time.
                set { storageOption.SetValue(value??throw new ArgumentNullException("value", "StorageOption value can't be null."), this); }
            }

            /// <summary>
            /// Gets a nested builder for the storage option from the supplied factory and keeps it
            /// in the storageOption member.
            /// </summary>
            public TBuilder GetStorageOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdStorageOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref storageOption);
            }

            /// <summary>
            /// Makes the given builder the source of the storage option.
            /// </summary>
            public void SetStorageOptionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdStorageOption
            {
                storageOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on this builder's own
            /// member.
            /// </summary>
            public MemberProxy<TdStorageOption> GetStorageOptionSlot()
            {
                return CreateMemberProxy<Builder, TdStorageOption>(this, (builder) => ref builder.storageOption);
            }

            /// <summary>
            /// An origin is copied, keeping its keyword and copy tracking; without one,
            /// TdEmit.Instance.Spool creates the node from the storage option and Comments.
            /// </summary>
            protected override TdSpool BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(storageOption.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.Spool(
                            storageOption.GetValue(),
                            Comments
                            );
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        // An ArgumentNullException raised during creation is rethrown as the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
