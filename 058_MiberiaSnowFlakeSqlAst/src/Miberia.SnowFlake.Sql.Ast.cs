/*
 * Defines two syntax-tree node types. The first holds a FROM keyword, a name and an optional WHERE
 * part; the second holds a FROM keyword and an expression. Each node is created through
 * constructors that reject null members and exposes its children by slot index for generic
 * traversal. A MEF-exported serializer writes and reads the children in a fixed order. A nested
 * Builder edits the children and then either copies the original node or emits a new one through
 * SfEmit, while Copy and Replace produce modified nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDcmFrom : SfCompound
    {
        /// <summary>
        /// From and Name are required on well-formed nodes; Where is an Option, so a node without a
        /// WHERE part is still valid.
        /// </summary>
        public readonly SqlKeyword From;
        public readonly SqlName Name;
        public readonly Option<SfDcmWhere> Where;

        /// <summary>
        /// MemberValidation runs inside the initializer expression, so a null member throws before
        /// any field is assigned. The trailing 0 selects the protected overload below instead of
        /// recursing into this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmFrom(SqlKeyword from, SqlName name, Option<SfDcmWhere> where)
            : this(MemberValidation(from, name) ? from : null, name, where, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, SqlName name)
        {
            // From is checked before Name, so when both are null the exception names From.
            var nullMemberName = from is null ? nameof(From) : name is null ? nameof(Name) : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"SfDcmFrom must not contain null members.");
            }
            // Returning true lets the check sit inside a constructor initializer, where statements
            // are not allowed.
            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the internal one with the same
        /// leading parameters. It performs no null check, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmFrom(SqlKeyword from, SqlName name, Option<SfDcmWhere> where, int __filler)
            : base(0)
        {
            this.From = from;
            this.Name = name;
            this.Where = where;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the node keeps its source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmFrom(SqlKeyword from, SqlName name, Option<SfDcmWhere> where, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, name) ? from : null, name, where)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmFrom(ref LocationInfo locationInfo, SqlKeyword from, SqlName name, Option<SfDcmWhere> where)
        : base(ref locationInfo, isError: false)
        {
            this.From = from;
            this.Name = name;
            this.Where = where;
        }

        /// <summary>
        /// Error-node constructors leave From, Name and Where at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmFrom(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfDcmFrom(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true; NodeFactory uses this overload to build error nodes from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmFrom(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmFrom(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmFrom;

        /// <summary>
        /// Slot indexes follow declaration order and must agree with SlotCount and the serializer
        /// order. Index 2 hands filling to the Option itself, because the WHERE part may be absent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.From);
                case 1:
                    return slot.Fill(this.Name);
                case 2:
                    return this.Where.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        public const string NodeName = "DcmFrom";
        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmFrom, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Serializer reports this value as its Key to tag data belonging to this node type.
        /// </summary>
        const long uniqueKey = 639300328274192609L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmFrom, Builder>
        {
            protected override SfDcmFrom CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmFrom(ref location);
            }

            protected override SfDcmFrom CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmFrom(text);
            }

            public override Builder CreateBuilder(SfDcmFrom node) => new Builder(node);
        }

        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfDcmFrom>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written as From, Name, Where, and CreateObject must read them back in
            /// exactly that order.
            /// </summary>
            protected override void WriteChildren(SfDcmFrom node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Name);
                node.Where.Serialize(ctx);
            }

            protected override SfDcmFrom CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so the values read are assigned without the
                // null-member check.
                return new SfDcmFrom((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SfDcmWhere>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmFrom>
        {
            /// <summary>
            /// There is no member for From. The keyword is never edited here; it comes from the
            /// origin in Copy or from SfEmit.
            /// </summary>
            Member<SqlName> name;
            Member<SfDcmWhere> where;

            public Builder(SfDcmFrom origin = null)
            : base(origin)
            {
                // When editing an existing node, the members are seeded from it. Where is seeded
                // only when present, so an absent WHERE part stays unset.
                if (origin != null)
                {
                    name.Value = origin.Name;
                    if (origin.Where.HasValue)
                    {
                        where.Value = origin.Where.Value;
                    }
                }
            }

            public override int TypeId => SfConstants.DcmFrom;
            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Name is required, so null is rejected here, unlike the Where setter.
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }
            public SfDcmWhere Where
            {
                get
                {
                    return where.Value;
                }
                // Accepts null, because the WHERE part is optional.
                set
                {
                    where.SetValue(value, this);
                }
            }
            public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfDcmWhere
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SfDcmWhere, TNode, TBuilder>(factory, ref this.where);
            }
            public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfDcmWhere
            {
                where.SetBuilder(builder, this);
            }
            public MemberProxy<SfDcmWhere> GetWhereSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.where);
            }
            /// <summary>
            /// A pending child builder wins over a stored value. For example, after GetWhereBuilder
            /// is called, the WHERE child is built from that builder even if Where was also
            /// assigned.
            /// </summary>
            protected override SfDcmFrom BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the node is copied, so the original From keyword is kept and
                    // the copy is tracked with this builder's token.
                    return this.Origin.Copy(name.GetValue(), Option.New(this.where.Builder?.Build() ?? this.where.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted that carries the builder's
                    // comments.
                    return SfEmit.Instance.DcmFrom(name.GetValue(), this.where.Builder?.Build() ?? this.where.Value, this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Turns a null-argument failure raised while building, such as a missing Name,
                    // into the builder's missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
        /// <summary>
        /// A null argument keeps the current child. Because where is a nullable Option, passing
        /// null keeps the WHERE part, while passing an Option value replaces it. From is always
        /// carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmFrom Copy(SqlName name= null, Option<SfDcmWhere>? @where = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDcmFrom(this.From, name ?? this.Name, @where ?? this.Where);
            // Records the link between this node and its copy through the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including From, passes through the replacer context, and a new node is
            // built from the results without copy tracking.
            return SfEmit.Instance.CreateDcmFrom(ctx.Apply(this.From), ctx.Apply(this.Name), ctx.Apply(this.Where));
        }
    }

    /// <summary>
    /// Follows the same construction, slot, serialization and builder scheme as SfDcmFrom, but both
    /// of its children are required.
    /// </summary>
    public class SfDcmFromClause : SfDcmClause
    {
        public readonly SqlKeyword From;
        public readonly SqlExpr Value;

        /// <summary>
        /// Validation runs before chaining, so a null From or Value throws before any field is set;
        /// 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmFromClause(SqlKeyword from, SqlExpr value)
            : this(MemberValidation(from, value) ? from : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, SqlExpr value)
        {
            // From is checked first, so when both are null the exception names From.
            var nullMemberName = from is null ? nameof(From) : value is null ? nameof(Value) : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"SfDcmFromClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int keeps this signature distinct from the internal constructor; no null
        /// check happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmFromClause(SqlKeyword from, SqlExpr value, int __filler)
            : base(0)
        {
            this.From = from;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal SfDcmFromClause(SqlKeyword from, SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, value) ? from : null, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmFromClause(ref LocationInfo locationInfo, SqlKeyword from, SqlExpr value)
        : base(ref locationInfo, isError: false)
        {
            this.From = from;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmFromClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfDcmFromClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor; both fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmFromClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmFromClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmFromClause;

        /// <summary>
        /// Slot 0 is From and slot 1 is Value, matching the SlotCount of 2 and the serializer
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.From);
                case 1:
                    return slot.Fill(this.Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        public const string NodeName = "DcmFromClause";
        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmFromClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Serializer reports this value as its Key to tag data belonging to this node type.
        /// </summary>
        const long uniqueKey = 639300328274195758L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmFromClause, Builder>
        {
            protected override SfDcmFromClause CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmFromClause(ref location);
            }

            protected override SfDcmFromClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmFromClause(text);
            }

            public override Builder CreateBuilder(SfDcmFromClause node) => new Builder(node);
        }

        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfDcmFromClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written as From then Value, and CreateObject reads them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(SfDcmFromClause node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Value);
            }

            protected override SfDcmFromClause CreateObject(SerializerContext ctx)
            {
                // The filler overload assigns the read values without the null-member check.
                return new SfDcmFromClause((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmFromClause>
        {
            /// <summary>
            /// Only Value is editable; the From keyword comes from the origin or from SfEmit.
            /// </summary>
            Member<SqlExpr> value;

            public Builder(SfDcmFromClause origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => SfConstants.DcmFromClause;
            public SqlExpr Value
            {
                get
                {
                    return value.Value;
                }
                set
                {
                    // this.value is needed because the setter's implicit value parameter shadows
                    // the field of the same name. Null is rejected because Value is required.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                value.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.value);
            }
            /// <summary>
            /// With an origin, the node is copied, keeping From and tracking the copy; otherwise a
            /// new node is emitted with the builder's comments.
            /// </summary>
            protected override SfDcmFromClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(value.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.DcmFromClause(value.GetValue(), this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null-argument failure, such as Value never being set, is reported as the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
        /// <summary>
        /// A null value keeps the current expression; From is always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmFromClause Copy(SqlExpr value= null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDcmFromClause(this.From, value ?? this.Value);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, and a new node is built from the
            // results without copy tracking.
            return SfEmit.Instance.CreateDcmFromClause(ctx.Apply(this.From), ctx.Apply(this.Value));
        }
    }
}
