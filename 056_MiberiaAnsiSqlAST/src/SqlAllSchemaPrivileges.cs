/*
 * Defines the AST node for ALL ... IN SCHEMA, with required ALL, IN and SCHEMA keywords and a
 * required child typed by the abstract SqlAllSchemaPrivilegesObject. Internal constructors reject
 * any null member before protected constructors assign the readonly fields. The nested Builder
 * tracks only that child, either as a value or through a child builder, and builds by copying its
 * origin or by calling SqlEmit. Copy and Replace likewise produce new nodes instead of changing
 * this one, and the Serializer round-trips the four children in declaration order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
    [SuppressMessage("ReSharper", "RedundantStringFormatCall")]
    public class SqlAllSchemaPrivileges : SqlCompound, ISqlPrivilegedObjectType
    {
        /// <summary>
        /// Validation sits in the this(...) argument list, so nulls are rejected before the base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAllSchemaPrivileges(SqlKeyword all, SqlAllSchemaPrivilegesObject @object, SqlKeyword @in, SqlKeyword schema)
            : this(MemberValidation(all, @object, @in, schema)? all : null, @object, @in, schema, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword all, SqlAllSchemaPrivilegesObject @object, SqlKeyword @in, SqlKeyword schema)
        {
            // The chain reports only the first null in the order All, Object, In, Schema; with all
            // and @object set but @in and schema both null, the exception names "In".
            var memberName =
                all == null ? "All" :
                @object == null ? "Object" :
                @in == null ? "In" :
                schema == null ? "Schema" :
                default;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlAllSchemaPrivileges must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload from the validating internal one; no
        /// null checks happen here, and the Serializer rebuilds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivileges(SqlKeyword all, SqlAllSchemaPrivilegesObject @object, SqlKeyword @in, SqlKeyword schema, int __filler)
            : base(0)
        {
            All = all;
            Object = @object;
            In = @in;
            Schema = schema;
        }

        [ExcludeFromCodeCoverage]
        internal SqlAllSchemaPrivileges(SqlKeyword all, SqlAllSchemaPrivilegesObject @object, SqlKeyword @in, SqlKeyword schema, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all, @object, @in, schema)? all : null, @object, @in, schema) { }

        /// <summary>
        /// Passes false as the base error flag, whereas the location-only constructor below passes
        /// true to mark an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivileges(ref LocationInfo locationInfo, SqlKeyword all, SqlAllSchemaPrivilegesObject @object, SqlKeyword @in, SqlKeyword schema)
            : base(ref locationInfo, false)
        {
            All = all;
            Object = @object;
            In = @in;
            Schema = schema;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivileges(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlAllSchemaPrivileges(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlAllSchemaPrivileges(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivileges(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AllSchemaPrivileges;

        /// <summary>
        /// Indices 0 to 3 follow declaration order All, Object, In, Schema and must stay in step
        /// with SlotCount of 4; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(All);
                case 1: return slot.Fill(Object);
                case 2: return slot.Fill(In);
                case 3: return slot.Fill(Schema);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Name for the antlr node this AST node represents.
        /// </summary>
        public const String NodeName = "AllSchemaPrivileges";

        /// <summary>
        /// SqlKeyword belonging to the ALL production.
        /// </summary>
        public readonly SqlKeyword All;

        /// <summary>
        /// SqlAllSchemaPrivilegesObject belonging to the AllSchemaPrivilegesObject production.
        /// </summary>
        public readonly SqlAllSchemaPrivilegesObject Object;

        /// <summary>
        /// SqlKeyword belonging to the IN production.
        /// </summary>
        public readonly SqlKeyword In;

        /// <summary>
        /// SqlKeyword belonging to the SCHEMA production.
        /// </summary>
        public readonly SqlKeyword Schema;

        /// <summary>
        /// Represents the outmost <see cref="NodeFactory"/>, aka the singleton. Through
        /// this object you also have access to all the other factories managed by
        /// every node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAllSchemaPrivileges, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        /// <summary>
        /// Creates a copy of this object. Missing members are copied from this instance.
        /// </summary>
        /// <param name="trackerTokenSource">Source for the copy tracker token</param>
        /// <returns>Copy of the object with missing members copied from this instance</returns>
        [ExcludeFromCodeCoverage]
        public SqlAllSchemaPrivileges Copy(SqlAllSchemaPrivilegesObject @object = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null @object falls back to this node's Object, so Copy() with no arguments
            // reproduces every member; only the object child can be swapped, and the three
            // keywords always come from this instance.
            var __node__ = SqlEmit.Instance.CreateAllSchemaPrivileges(
                (All), (@object ?? (Object)), (In), (Schema));
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }

        /// <summary>
        /// Each member passes through the replacer context and a new node is emitted, leaving this
        /// one unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateAllSchemaPrivileges(
                ctx.Apply(All), ctx.Apply(Object), ctx.Apply(In), ctx.Apply(Schema));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAllSchemaPrivileges, Builder>
        {
            protected override SqlAllSchemaPrivileges CreateErrorNode(ref LocationInfo location) =>
                new SqlAllSchemaPrivileges(ref location);

            protected override SqlAllSchemaPrivileges CreateErrorNode(Sequence<PlainAtom> text) =>
                new SqlAllSchemaPrivileges(text);

            public override Builder CreateBuilder(SqlAllSchemaPrivileges node) => new Builder(node);
        }

        /// <summary>
        /// Provides easy construction of <see cref="SqlAllSchemaPrivileges"/> objects, or
        /// creation of modified shallow copies of previously existing ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAllSchemaPrivileges>
        {
            /// <summary>
            /// Holds the object child as a builder member, set either by value or through a child
            /// builder.
            /// </summary>
            private BaseBuilder.Member<SqlAllSchemaPrivilegesObject> @object;

            public Builder(SqlAllSchemaPrivileges origin = null) : base(origin)
            {
                if (origin != default)
                {
                    // Seeding from origin means an unchanged builder rebuilds with the same object
                    // child.
                    this.@object.Value = origin.Object;
                }
            }

            public override int TypeId => SqlConstants.AllSchemaPrivileges;

            public SqlAllSchemaPrivilegesObject Object
            {
                get { return @object.Value; }
                // Null is rejected at assignment, matching the node's rule that Object is
                // required; SetValue also receives this builder.
                set { @object.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Object value can't be null."), this); }
            }

            /// <summary>
            /// Obtains a builder for a concrete object subtype from the given factory, passing the
            /// member by reference so the helper operates on this builder's field itself.
            /// </summary>
            public TBuilder GetObjectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAllSchemaPrivilegesObject where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAllSchemaPrivilegesObject, TNode, TBuilder>(factory, ref @object);
            }

            /// <summary>
            /// Attaches an already created builder for the object child; the TNode constraint keeps
            /// it within SqlAllSchemaPrivilegesObject subtypes.
            /// </summary>
            public void SetObjectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAllSchemaPrivilegesObject
            {
                this.@object.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a new instance of the object being built.
            /// </summary>
            /// <returns>New object instance</returns>
            protected override SqlAllSchemaPrivileges BuildImpl()
            {
                // If available, shallow copy from the original node
                if (Origin != default)
                {
                    // Only the object child can differ from origin; whatever @object.GetValue()
                    // yields is passed to Copy, and a null result keeps origin's Object through
                    // Copy's fallback.
                    return Origin.Copy(@object.GetValue(), CopyTrackerToken);
                }

                // Build a new object
                try
                {
                    // Without origin only the object child and Comments reach SqlEmit, and an
                    // ArgumentNullException from there is turned into the builder's missing-member
                    // exception.
                    return SqlEmit.Instance.AllSchemaPrivileges(@object.GetValue(), Comments);
                }
                catch (ArgumentNullException __e__)
                {
                    throw GetMissingMemberException(__e__);
                }
            }

            public MemberProxy<SqlAllSchemaPrivilegesObject> GetObjectSlot() =>
                CreateMemberProxy<Builder, SqlAllSchemaPrivilegesObject>(this, x => ref x.@object);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAllSchemaPrivileges>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the four children in declaration order; CreateObject reads them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(SqlAllSchemaPrivileges node, SerializerContext ctx)
            {
                ctx.Write(node.All);
                ctx.Write(node.Object);
                ctx.Write(node.In);
                ctx.Write(node.Schema);
            }

            protected override SqlAllSchemaPrivileges CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four reads map to All, Object, In
                // and Schema in turn; each cast throws InvalidCastException if the stream holds
                // another node type at that position.
                return new SqlAllSchemaPrivileges((SqlKeyword)ctx.Read(), (SqlAllSchemaPrivilegesObject)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key and differs from the constants of the other node types shown.
        /// </summary>
        private const long uniqueKey = 639276723485504757L;
}
}
