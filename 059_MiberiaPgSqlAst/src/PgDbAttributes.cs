/*
 * Two immutable AST node types for PostgreSQL CREATE DATABASE options, ENCODING and OWNER, built
 * on one shared pattern. Each node holds a keyword, an optional '=' operator and a value, and
 * exposes them to traversal as three ordered slots. Internal constructors check that the required
 * members are not null, then hand off to protected constructors that only assign fields. Copy,
 * Replace and the Builder's fresh-build path all create nodes through PgEmit.Instance. A
 * serializer registered through MEF writes the three children in slot order and reads them back in
 * that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.BaseBuilder;
namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents a PostgreSQL database-level option ENCODING.
    /// It is a DATABASE attribute that specifies the physical encoding to use when
    /// creating a physical database.
    /// encoding_attribute ::= '<c>ENCODING</c>' [ '=' ] encoding
    /// </summary>
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    public class PgEncodingAttribute : PgCompound, IPgDatabaseAttribute
    {
        public readonly PgKeyword Encoding;
        /// <summary>
        /// Empty when the source text had no '=' after the keyword; Copy and the Builder treat the
        /// presence of the operator as a bool.
        /// </summary>
        public readonly Option<PgOperator> Equal;
        public readonly SqlLiteral Encode;
        public const string NodeName = "EncodingAttribute";
        /// <summary>
        /// Returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723731675185L;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer so a null member throws before
        /// any field is set. It either returns true or throws, so the ternary always passes
        /// encoding through. The trailing 0 selects the protected overload that assigns fields
        /// without checking.
        /// </summary>
        internal PgEncodingAttribute(PgKeyword encoding, Option<PgOperator> equal, SqlLiteral encode) :
        this(MemberValidation(encoding, encode) ? encoding : default, equal, encode, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword encoding, SqlLiteral encode)
        {
            // Encoding is checked before Encode, so if both are null the exception names
            // "Encoding". Equal is an Option and is never checked.
            var nullname = encoding == null ? "Encoding" : encode == null ? "Encode" : null;
            if (nullname != null)
            {
                throw new System.ArgumentNullException(nullname, "PgEncodingAttribute must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgEncodingAttribute(PgKeyword encoding, Option<PgOperator> equal, SqlLiteral encode, int __filler) : base(0)
        {
            Encoding = encoding;
            Equal = equal;
            Encode = encode;
        }
        [ExcludeFromCodeCoverage]
        internal PgEncodingAttribute(PgKeyword encoding, Option<PgOperator> equal, SqlLiteral encode, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(encoding, encode) ? encoding : default, equal, encode) { }
        [ExcludeFromCodeCoverage]
        protected PgEncodingAttribute(ref LocationInfo locationInfo, PgKeyword encoding, Option<PgOperator> equal, SqlLiteral encode) : base(ref locationInfo, false)
        {
            Encoding = encoding;
            Equal = equal;
            Encode = encode;
        }
        [ExcludeFromCodeCoverage]
        protected PgEncodingAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgEncodingAttribute(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgEncodingAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgEncodingAttribute(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.EncodingAttribute; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows the grammar: keyword, optional '=', literal. It must stay in step
            // with SlotCount and with the serializer's write order.
            switch (index)
            {
                case 0:
                    return slot.Fill(Encoding);
                case 1:
                    // Equal.Fill lets the Option decide how to fill the slot, including when no
                    // '=' is present.
                    return Equal.Fill(ref slot);
                case 2:
                    return slot.Fill(Encode);
                default:
                    // Any index outside 0 to 2 is rejected.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgEncodingAttribute, PgEncodingAttribute.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        public PgEncodingAttribute Copy(bool? equal = default(bool?), SqlLiteral encode = default(SqlLiteral),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // If equal is null the current Equal is kept, true inserts Operator.Equal, and false
            // drops it; a null encode keeps the current literal. The Encoding keyword is always
            // carried over. For example, Copy(true) on a node parsed from "ENCODING 'UTF8'" yields
            // a node with '='.
            var result = PgEmit.Instance.CreateEncodingAttribute(Encoding, equal == null ? Equal : (equal.Value ? (Option<PgOperator>)(PgOperator)Operator.Equal : Option.Empty), encode ?? Encode);
            // Links the new node to this one through the given tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the replacer context has been applied to it,
            // keeping the same three-part shape.
            return PgEmit.Instance.CreateEncodingAttribute(ctx.Apply(Encoding), ctx.Apply(Equal), ctx.Apply(Encode));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgEncodingAttribute, PgEncodingAttribute.Builder>
        {
            protected override PgEncodingAttribute CreateErrorNode(ref LocationInfo location) { return new PgEncodingAttribute(ref location); }
            protected override PgEncodingAttribute CreateErrorNode(Sequence<PlainAtom> text) { return new PgEncodingAttribute(text); }
            /// <summary>
            /// Starts a builder seeded from an existing node, so edits go through Copy.
            /// </summary>
            public override Builder CreateBuilder(PgEncodingAttribute node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgEncodingAttribute>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject: keyword, Option,
            /// literal.
            /// </summary>
            protected override void WriteChildren(PgEncodingAttribute node, SerializerContext ctx)
            {
                ctx.Write(node.Encoding);
                node.Equal.Serialize(ctx);
                ctx.Write(node.Encode);
            }
            protected override PgEncodingAttribute CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a deserialized node is not checked for
                // null members.
                return new PgEncodingAttribute((PgKeyword)ctx.Read(), Option<PgOperator>.Read(ctx), (SqlLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A mutable builder for <see cref="PgEncodingAttribute"/> AST nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgEncodingAttribute>
        {
            public Builder(PgEncodingAttribute origin = null) : base(origin)
            {
                // Only the '=' flag and the literal are captured. The keyword is never stored,
                // because BuildImpl reuses the origin's keyword through Copy.
                if (origin != null)
                {
                    // equal stays null when the origin has no '='. Copy reads null as "keep the
                    // origin's Equal", which is already empty.
                    if (origin.Equal.HasValue)
                    {
                        equal = origin.Equal.HasValue;
                    }
                    encode = origin.Encode;
                }

            }
            public override int TypeId { get { return PgConstants.EncodingAttribute; } }
            private bool? equal;
            public bool? Equal { get { return equal; } set { equal = value; SetModified(); } }
            private SqlLiteral encode;
            public SqlLiteral Encode
            {
                get { return encode; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null means
                    // "keep the origin's literal" through the ?? in Copy.
                    if (Origin == null && value == null) { throw new ArgumentNullException("value", "Encode value can't be null."); }
                    encode = value; SetModified();
                }
            }
            protected override PgEncodingAttribute BuildImpl()
            {
                // With an origin, the node is rebuilt by Copy, which keeps the origin's keyword.
                // Without one, a fresh node is emitted from the builder's values and collected
                // comments.
                if (Origin != null)
                {
                    return Origin.Copy(equal, encode, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PgEmit.Instance.EncodingAttribute(encode, equal, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null member reported by the emitter is turned into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Represents a PostgreSQL database-level option OWNER.
    /// It is a DATABASE attribute that specifies the owner to use when creating a
    /// physical database.
    /// Equal is optional ('=' not required).
    /// owner_attribute ::= '<c>OWNER</c>' [ '<c>=</c>' ] owner_name
    /// </summary>
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    public class PgOwnerAttribute : PgCompound, IPgDatabaseAttribute
    {
        public readonly SqlKeyword Owner;
        public readonly Option<PgOperator> Equal;
        public readonly SqlName Name;
        public const string NodeName = "OwnerAttribute";
        private const long uniqueKey = 639276723731677576L;
        /// <summary>
        /// Validates Owner and Name the same way as the ENCODING node, then assigns fields through
        /// the filler overload.
        /// </summary>
        internal PgOwnerAttribute(SqlKeyword owner, Option<PgOperator> equal, SqlName name) :
        this(MemberValidation(owner, name) ? owner : default, equal, name, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword owner, SqlName name)
        {
            // Owner is checked before Name, so if both are null the exception names "Owner".
            var nullname = owner == null ? "Owner" : name == null ? "Name" : null;
            if (nullname != null)
            {
                throw new System.ArgumentNullException(nullname, "PgOwnerAttribute must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgOwnerAttribute(SqlKeyword owner, Option<PgOperator> equal, SqlName name, int __filler) : base(0)
        {
            Owner = owner;
            Equal = equal;
            Name = name;
        }
        [ExcludeFromCodeCoverage]
        internal PgOwnerAttribute(SqlKeyword owner, Option<PgOperator> equal, SqlName name, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(owner, name) ? owner : default, equal, name) { }
        [ExcludeFromCodeCoverage]
        protected PgOwnerAttribute(ref LocationInfo locationInfo, SqlKeyword owner, Option<PgOperator> equal, SqlName name) : base(ref locationInfo, false)
        {
            Owner = owner;
            Equal = equal;
            Name = name;
        }
        [ExcludeFromCodeCoverage]
        protected PgOwnerAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgOwnerAttribute(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgOwnerAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgOwnerAttribute(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.OwnerAttribute; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow the grammar order: OWNER keyword, optional '=', owner name.
            switch (index)
            {
                case 0:
                    return slot.Fill(Owner);
                case 1:
                    return Equal.Fill(ref slot);
                case 2:
                    return slot.Fill(Name);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgOwnerAttribute, PgOwnerAttribute.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        public PgOwnerAttribute Copy(bool? equal = default(bool?), SqlName name = default(SqlName),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Same null/true/false handling of equal as the ENCODING node's Copy. A null name
            // keeps the current Name, and the Owner keyword is always kept.
            var result = PgEmit.Instance.CreateOwnerAttribute(Owner, equal == null ? Equal : (equal.Value ? (Option<PgOperator>)(PgOperator)Operator.Equal : Option.Empty), name ?? Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child and emits a new OWNER node.
            return PgEmit.Instance.CreateOwnerAttribute(ctx.Apply(Owner), ctx.Apply(Equal), ctx.Apply(Name));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgOwnerAttribute, PgOwnerAttribute.Builder>
        {
            protected override PgOwnerAttribute CreateErrorNode(ref LocationInfo location) { return new PgOwnerAttribute(ref location); }
            protected override PgOwnerAttribute CreateErrorNode(Sequence<PlainAtom> text) { return new PgOwnerAttribute(text); }
            public override Builder CreateBuilder(PgOwnerAttribute node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgOwnerAttribute>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgOwnerAttribute node, SerializerContext ctx)
            {
                // Written in slot order; CreateObject below must read in the same sequence.
                ctx.Write(node.Owner);
                node.Equal.Serialize(ctx);
                ctx.Write(node.Name);
            }
            protected override PgOwnerAttribute CreateObject(SerializerContext ctx)
            {
                // Deserialized nodes skip MemberValidation because this goes through the filler
                // constructor.
                return new PgOwnerAttribute((SqlKeyword)ctx.Read(), Option<PgOperator>.Read(ctx), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A mutable builder for <see cref="PgOwnerAttribute"/> AST nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgOwnerAttribute>
        {
            public Builder(PgOwnerAttribute origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // As with ENCODING, equal is left null when the origin has no '='.
                    if (origin.Equal.HasValue)
                    {
                        equal = origin.Equal.HasValue;
                    }
                    // Unlike Encode in the ENCODING builder, the name is held in a Member wrapper,
                    // which can carry either a value or a child builder.
                    name.Value = origin.Name;
                }

            }
            public override int TypeId { get { return PgConstants.OwnerAttribute; } }
            private bool? equal;
            public bool? Equal { get { return equal; } set { equal = value; SetModified(); } }
            private Member<SqlName> name;
            public SqlName Name
            {
                get { return name.Value; }
                set
                {
                    // Null is rejected even when an origin exists, so clearing the name through
                    // this setter is not possible.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a child builder for the name from the given factory, going through the
            /// Member field by reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { name.SetBuilder(builder, this); }
            /// <summary>
            /// Exposes the name member as a proxy through a static ref-returning accessor on the
            /// builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() { return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.name); }
            protected override PgOwnerAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    // name.GetValue() is passed where the ENCODING builder passes its plain field,
                    // and Copy keeps the origin's Name if the result is null.
                    return Origin.Copy(equal, name.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Fresh build with no origin; a missing name surfaces from the emitter as
                        // ArgumentNullException and is rethrown below.
                        return PgEmit.Instance.OwnerAttribute(name.GetValue(), equal, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
