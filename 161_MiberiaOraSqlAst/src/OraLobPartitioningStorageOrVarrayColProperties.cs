/*
 * Represents a syntax node that holds one of two alternatives in a single Choice: a varray column
 * properties node or a LOB partitioning storage node. Nodes are made through OraEmit, the nested
 * Builder, Copy, Replace or the exported Serializer, and the NodeFactory supplies error nodes and
 * builders. The internal constructors reject a Choice whose Value is null. The serializer path
 * goes straight to the unchecked constructor. Generic tree walkers see the single child as slot 0.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Custom AST support for the Oracle SQL language.
    /// Estos son los Ast propios del lenguaje Sql 
    /// </summary>
    public class OraLobPartitioningStorageOrVarrayColProperties : OraCompound
    {
        /// <summary>
        /// The only child. The internal constructors ensure its Value is not null, but the filler
        /// and serializer paths do not check it, and error-node constructors leave it default.
        /// </summary>
        public readonly Choice<OraVarrayColProperties, OraLobPartitioningStorage> Item;
        public const string NodeName = "LobPartitioningStorageOrVarrayColProperties";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778605315L;

        /// <summary>
        /// Written as an expression so it can run inside a constructor initializer. It either
        /// throws ArgumentNullException naming "Item" or returns true, so the calling ternary
        /// always passes item through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraVarrayColProperties, OraLobPartitioningStorage> item)
        {
            string missingMember = item.Value is null ? "Item" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraLobPartitioningStorageOrVarrayColProperties must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validates first, then chains to the unchecked overload. The literal 0 only selects that
        /// overload, which otherwise has the same Choice parameter as this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobPartitioningStorageOrVarrayColProperties(Choice<OraVarrayColProperties, OraLobPartitioningStorage> item) : this(MemberValidation(item) ? item : default, 0) { }

        /// <summary>
        /// Same check, then chains to the located constructor, which passes false for the error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobPartitioningStorageOrVarrayColProperties(Choice<OraVarrayColProperties, OraLobPartitioningStorage> item, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item) ? item : default) { }

        /// <summary>
        /// The int parameter exists only to tell this overload apart from the internal one. No null
        /// check runs here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorageOrVarrayColProperties(Choice<OraVarrayColProperties, OraLobPartitioningStorage> item, int __filler) : base(0)
        {
            Item = item;
        }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorageOrVarrayColProperties(ref LocationInfo locationInfo, Choice<OraVarrayColProperties, OraLobPartitioningStorage> item) : base(ref locationInfo, false)
        {
            Item = item;
        }

        /// <summary>
        /// Lets derived types choose the error flag, and Item stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorageOrVarrayColProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Called by NodeFactory.CreateErrorNode for raw text, and Item stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitioningStorageOrVarrayColProperties(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always flags the node as an error. NodeFactory.CreateErrorNode calls it with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitioningStorageOrVarrayColProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorageOrVarrayColProperties(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.LobPartitioningStorageOrVarrayColProperties;

        /// <summary>
        /// Only index 0 is valid, which agrees with SlotCount of 1. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Item.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<OraLobPartitioningStorageOrVarrayColProperties, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A Choice argument whose Kind is 0 keeps this node's Item, and any other Kind replaces
        /// it. The new node comes from OraEmit and is then passed to TrackCopy together with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobPartitioningStorageOrVarrayColProperties Copy(Choice<OraVarrayColProperties, OraLobPartitioningStorage> item = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateLobPartitioningStorageOrVarrayColProperties(item.Kind == 0 ? Item : item);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a fresh node with the replacer context applied to the single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLobPartitioningStorageOrVarrayColProperties(ctx.Apply<OraVarrayColProperties, OraLobPartitioningStorage>(Item));
        }

        /// <summary>
        /// Backs the static Factory property, turning both error-node forms into error-flagged
        /// instances of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobPartitioningStorageOrVarrayColProperties, Builder>
        {
            protected override OraLobPartitioningStorageOrVarrayColProperties CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobPartitioningStorageOrVarrayColProperties(ref location);
            }

            protected override OraLobPartitioningStorageOrVarrayColProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobPartitioningStorageOrVarrayColProperties(text);
            }

            public override Builder CreateBuilder(OraLobPartitioningStorageOrVarrayColProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraLobPartitioningStorageOrVarrayColProperties>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraLobPartitioningStorageOrVarrayColProperties node, SerializerContext ctx)
            {
                node.Item.Serialize(ctx);
            }

            /// <summary>
            /// Reads the child with Choice.Read and uses the filler constructor, so a deserialized
            /// choice with a null Value is not rejected here.
            /// </summary>
            protected override OraLobPartitioningStorageOrVarrayColProperties CreateObject(SerializerContext ctx)
            {
                return new OraLobPartitioningStorageOrVarrayColProperties(Choice<OraVarrayColProperties, OraLobPartitioningStorage>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLobPartitioningStorageOrVarrayColProperties>
        {
            /// <summary>
            /// Plain value of the child. If itemBuilder exists at build time, its result overwrites
            /// this value.
            /// </summary>
            private Choice<OraVarrayColProperties, OraLobPartitioningStorage> item;
            private ChoiceBuilder<OraVarrayColProperties, OraLobPartitioningStorage> itemBuilder;

            public Builder(OraLobPartitioningStorageOrVarrayColProperties origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    item = origin.Item;
                }
            }

            public override int TypeId => OraConstants.LobPartitioningStorageOrVarrayColProperties;

            /// <summary>
            /// Created lazily from the current item. The same builder is returned until Item is set
            /// again.
            /// </summary>
            public ChoiceBuilder<OraVarrayColProperties, OraLobPartitioningStorage> ItemBuilder => itemBuilder ??= CreateChoiceBuilder<OraVarrayColProperties, OraLobPartitioningStorage>(item);

            public Choice<OraVarrayColProperties, OraLobPartitioningStorage> Item
            {
                get => item;
                // A null Value is refused only when building from scratch, because with an origin
                // it passes. Clearing itemBuilder matters: otherwise BuildImpl would overwrite the
                // new value with the old builder's result.
                set
                {
                    if (Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Item value can't be null.");
                    }
                    item = value;
                    SetModified();
                    itemBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result is a copy of it carrying the current item, and a Kind-0
            /// item keeps the origin's child. Without one, the node comes from OraEmit. A
            /// null-member ArgumentNullException from OraEmit is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraLobPartitioningStorageOrVarrayColProperties BuildImpl()
            {
                if (Origin is not null)
                {
                    if (itemBuilder is not null)
                    {
                        item = itemBuilder.Build();
                    }
                    return Origin.Copy(item, CopyTrackerToken);
                }
                try
                {
                    if (itemBuilder is not null)
                    {
                        item = itemBuilder.Build();
                    }
                    return OraEmit.Instance.LobPartitioningStorageOrVarrayColProperties(item);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
