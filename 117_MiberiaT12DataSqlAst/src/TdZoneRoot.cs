/*
 * Represents a ZoneRoot syntax node made of a keyword atom, Root, and a SqlName. The internal
 * constructors reject null members before chaining to protected constructors that assign the
 * fields, and error constructors leave both members unset. GetSlot exposes Root then Name, and the
 * Serializer writes and reads them in that same order. Builder edits only Name; BuildImpl copies
 * its origin node, keeping its Root, or emits a new node through TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdZoneRoot : TdCompound
    {
        public const string NodeName = "ZoneRoot";

        public readonly TdKeyword Root;
        public readonly SqlName Name;
        private static TdZoneRoot.NodeFactory factory;
        private const long uniqueKey = 639276723624359340;

        /// <summary>
        /// Validation runs in the initializer and either throws or returns true, so `root` passes
        /// through unchanged.
        /// </summary>
        internal TdZoneRoot(TdKeyword root, SqlName name)
          : this(TdZoneRoot.MemberValidation(root, name) ? root : null, name, 0)
        {
        }

        private static bool MemberValidation(TdKeyword root, SqlName name)
        {
            // Root is checked first: when both are null, the exception names "Root".
            string str = root == null ? "Root" : (name == null ? "Name" : null);
            if (str != null)
                throw new ArgumentNullException(str, "TdZoneRoot must not contain null members.");
            return true;
        }

        /// <summary>
        /// The `__filler` argument separates this unvalidated constructor from the internal one;
        /// deserialization uses it.
        /// </summary>
        protected TdZoneRoot(TdKeyword root, SqlName name, int __filler)
          : base(0)
        {
            this.Root = root;
            this.Name = name;
        }

        internal TdZoneRoot(TdKeyword root, SqlName name, ref LocationInfo locationInfo)
          : this(ref locationInfo, TdZoneRoot.MemberValidation(root, name) ? root : null, name)
        {
        }

        protected TdZoneRoot(ref LocationInfo locationInfo, TdKeyword root, SqlName name)
          : base(ref locationInfo, false)
        {
            this.Root = root;
            this.Name = name;
        }

        protected TdZoneRoot(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        protected internal TdZoneRoot(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        protected internal TdZoneRoot(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        protected TdZoneRoot(PlainAtom node)
          : base(node)
        {
        }

        protected override int AstType => TdConstants.ZoneRoot;

        /// <summary>
        /// Index 0 is Root as an Atom and index 1 is Name as an ICompound; any other index throws,
        /// matching SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)this.Root);
            if (index == 1)
                return slot.Fill((ICompound)this.Name);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 2;

        public static Factory<TdZoneRoot, TdZoneRoot.Builder> Factory =>
          (TdZoneRoot.factory ?? (TdZoneRoot.factory = new TdZoneRoot.NodeFactory()));

        /// <summary>
        /// Root is always kept from this node, and a null name keeps the current Name. TrackCopy
        /// then records the copy against the optional tracker source.
        /// </summary>
        public TdZoneRoot Copy(
          SqlName name = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdZoneRoot tdZoneRoot = TdEmit.Instance.CreateZoneRoot(this.Root, name ?? this.Name);
            TrackCopy(tdZoneRoot, trackerTokenSource);
            return tdZoneRoot;
        }

        /// <summary>
        /// Both children go through the replacer context before CreateZoneRoot rebuilds the node.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
          TdEmit.Instance.CreateZoneRoot(ctx.Apply<TdKeyword>(this.Root), ctx.Apply<SqlName>(this.Name));

        private class NodeFactory : Factory<TdZoneRoot, TdZoneRoot.Builder>
        {
            protected override TdZoneRoot CreateErrorNode(ref LocationInfo location) => new TdZoneRoot(ref location);

            protected override TdZoneRoot CreateErrorNode(Sequence<PlainAtom> text) => new TdZoneRoot(text);

            public override TdZoneRoot.Builder CreateBuilder(TdZoneRoot node) => new TdZoneRoot.Builder(node);
        }

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdZoneRoot>
        {
            public override long Key => TdZoneRoot.uniqueKey;

            protected override void WriteChildren(TdZoneRoot node, SerializerContext ctx)
            {
                ctx.Write<TdKeyword>(node.Root);
                ctx.Write<SqlName>(node.Name);
            }

            /// <summary>
            /// Arguments evaluate left to right, so Root is read before Name, mirroring
            /// WriteChildren.
            /// </summary>
            protected override TdZoneRoot CreateObject(SerializerContext ctx) =>
              new TdZoneRoot((TdKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }

        /// <summary>
        /// Root is not exposed for editing; it comes from the origin node or from TdEmit.ZoneRoot.
        /// </summary>
        public class Builder : CompoundBuilder<TdZoneRoot>
        {
            private BaseBuilder.Member<SqlName> name;

            public Builder(TdZoneRoot origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.name.Value = origin.Name;
            }

            public override int TypeId => TdConstants.ZoneRoot;

            public SqlName Name
            {
                get => this.name.Value;
                set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.name.SetBuilder((IAstBuilder<SqlName>)builder, this);

            public MemberProxy<SqlName> GetNameSlot() => BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);

            /// <summary>
            /// With an origin, Copy reuses its Root and takes the builder's name. Otherwise TdEmit
            /// builds the node from the name and comments, and a null name's ArgumentNullException
            /// is rethrown as the builder's missing-member error.
            /// </summary>
            protected override TdZoneRoot BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.ZoneRoot(this.name.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
