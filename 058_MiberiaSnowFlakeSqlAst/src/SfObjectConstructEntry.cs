/*
 * Defines the Snowflake syntax node for one entry inside an object construct: a key expression, a
 * separating punctuator held in Comma, and a value expression. Validating constructors reject null
 * members, while the int-filler overload used by the Serializer sets the fields directly. GetSlot,
 * SlotCount, Replace and the Serializer all visit members in the order Key, Comma, Value. The
 * Builder keeps the key and value in Member slots that can hold either a node or a nested builder.
 * On build it either copies an origin node, with null meaning keep, or asks SfEmit for a new
 * entry.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class SfObjectConstructEntry : SfCompound, ISqlJsonObjectEntry
    {
        /// <summary>
        /// Key and Value accept any SqlExpr; nothing here limits them to literals.
        /// </summary>
        public readonly SqlExpr Key;
        public readonly SqlPunctuator Comma;
        public readonly SqlExpr Value;

        public const string NodeName = "ObjectConstructEntry";

        private static SfObjectConstructEntry.NodeFactory factory;

        private const long uniqueKey = 639276724023055854L;

        /// <summary>
        /// MemberValidation runs in the chained-call arguments, so a null member throws before the
        /// protected constructor runs. The ternary never actually yields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfObjectConstructEntry(
            SqlExpr key, 
            SqlPunctuator comma, 
            SqlExpr value)
            : this(
                MemberValidation(key, comma, value) ? key : null, 
                comma, 
                value, 
                0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlExpr key, 
            SqlPunctuator comma, 
            SqlExpr value)
        {
            // Records the first null member in slot order. For example, with key and value both
            // null, "Key" is reported.
            String __nodeInvariant = null;
            if (key == null)
                __nodeInvariant = "Key";
            else if (comma == null)
                __nodeInvariant = "Comma";
            else if (value == null)
                __nodeInvariant = "Value";

            if (__nodeInvariant != null)
                throw new ArgumentNullException(__nodeInvariant, "SfObjectConstructEntry must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only separates this unvalidated overload from the validating one. The
        /// Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfObjectConstructEntry(
            SqlExpr key, 
            SqlPunctuator comma, 
            SqlExpr value, 
            int __filler)
            : base(0)
        {
            this.Key = key;
            this.Comma = comma;
            this.Value = value;

        }

        [ExcludeFromCodeCoverage]
        internal SfObjectConstructEntry(
            SqlExpr key, 
            SqlPunctuator comma, 
            SqlExpr value, 
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(key, comma, value) ? key : null, 
                comma, 
                value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfObjectConstructEntry(
            ref LocationInfo locationInfo, 
            SqlExpr key, 
            SqlPunctuator comma, 
            SqlExpr value)
            : base(ref locationInfo, false)
        {
            this.Key = key;
            this.Comma = comma;
            this.Value = value;

        }

        /// <summary>
        /// Leaves all three members null; isError decides whether the base marks the node as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfObjectConstructEntry(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfObjectConstructEntry(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node overload used by NodeFactory; isError is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfObjectConstructEntry(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfObjectConstructEntry(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.ObjectConstructEntry;
            }
        }

        /// <summary>
        /// Indexes 0, 1 and 2 return Key, Comma and Value; any other index throws
        /// ArgumentException, matching a SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Key);
            if (index == 1)
                return slot.Fill(this.Comma);
            if (index != 2)
                throw new ArgumentException("Index out of bounds");
            return slot.Fill(this.Value);
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Built lazily on first read, then the cached instance is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfObjectConstructEntry, SfObjectConstructEntry.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new SfObjectConstructEntry.NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null key or value keeps the current one. For example, Copy(value: v) yields Key, Comma
        /// and v. Comma is always taken from this node. BuildImpl depends on this rule when
        /// rebuilding from an origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfObjectConstructEntry Copy(
            SqlExpr key = null, 
            SqlExpr value = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __node = SfEmit.Instance.CreateObjectConstructEntry(
                key ?? this.Key,
                this.Comma,
                value ?? this.Value);

            TrackCopy(__node, trackerTokenSource);

            return __node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, including Comma, goes through ctx.Apply before the new entry is
            // created.
            return SfEmit.Instance.CreateObjectConstructEntry(
                ctx.Apply(this.Key),
                ctx.Apply(this.Comma),
                ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfObjectConstructEntry, SfObjectConstructEntry.Builder>
        {
            protected override SfObjectConstructEntry CreateErrorNode(ref LocationInfo location)
            {
                return new SfObjectConstructEntry(ref location);
            }

            protected override SfObjectConstructEntry CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfObjectConstructEntry(text);
            }

            public override SfObjectConstructEntry.Builder CreateBuilder(SfObjectConstructEntry node)
            {
                return new SfObjectConstructEntry.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfObjectConstructEntry>
        {
            public override long Key
            {
                get
                {
                    // Same literal as the private uniqueKey constant.
                    return 639276724023055854L;
                }
            }

            protected override void WriteChildren(SfObjectConstructEntry node, SerializerContext ctx)
            {
                // Key, Comma, Value order must match the casts in CreateObject.
                ctx.Write<SqlExpr>(node.Key);
                ctx.Write<SqlPunctuator>(node.Comma);
                ctx.Write<SqlExpr>(node.Value);
            }

            protected override SfObjectConstructEntry CreateObject(SerializerContext ctx)
            {
                // Members read back here are not null-checked, because the filler overload skips
                // MemberValidation.
                return new SfObjectConstructEntry(
                    (SqlExpr)ctx.Read(), 
                    (SqlPunctuator)ctx.Read(), 
                    (SqlExpr)ctx.Read(), 
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfObjectConstructEntry>
        {
            private BaseBuilder.Member<SqlExpr> key;

            private BaseBuilder.Member<SqlExpr> value;

            /// <summary>
            /// Without an origin, both member slots start empty; with one, they are seeded from its
            /// Key and Value.
            /// </summary>
            public Builder(SfObjectConstructEntry origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                this.key.Value = origin.Key;
                this.value.Value = origin.Value;
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.ObjectConstructEntry;
                }
            }

            public SqlExpr Key
            {
                get
                {
                    return this.key.Value;
                }
                set
                {
                    // The setter rejects null even when an origin exists. A slot left unset with
                    // an origin still falls back to the origin's key through Copy.
                    if (value == null)
                        throw new ArgumentNullException("value", "Key value can't be null.");
                    this.key.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a nested builder for the key slot through the supplied factory.
            /// </summary>
            public TBuilder GetKeyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.key);
            }

            public void SetKeyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.key.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetKeySlot()
            {
                // The by-ref lambda binds the proxy to this builder's own key field.
                return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.key);
            }

            public SqlExpr Value
            {
                get
                {
                    return this.value.Value;
                }
                set
                {
                    // The null check tests the property's value parameter, not the value field.
                    if (value == null)
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    this.value.SetValue(value, this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.value.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                // Proxy over this builder's value slot, obtained through the by-ref lambda.
                return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.value);
            }

            protected override SfObjectConstructEntry BuildImpl()
            {
                // When an origin exists, Copy keeps the origin's Comma, and any slot whose
                // GetValue returns null keeps the origin's member. Comments are not forwarded on
                // this path.
                if (Origin != null)
                    return Origin.Copy(
                        this.key.GetValue(), 
                        this.value.GetValue(), 
                        CopyTrackerToken);
                try
                {
                    // No Comma is passed here; only key, value and comments go to the emitter.
                    return SfEmit.Instance.ObjectConstructEntry(
                        this.key.GetValue(), 
                        this.value.GetValue(), 
                        this.Comments);
                }
                catch (ArgumentNullException __ane)
                {
                    // Turns the emitter's null-argument failure into a missing-member error for
                    // this builder.
                    throw GetMissingMemberException(__ane);
                }
            }
        }
    }
}
