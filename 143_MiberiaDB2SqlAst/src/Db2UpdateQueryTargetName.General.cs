/*
 * Represents an UPDATE target that is a subquery in the DB2 dialect, extending the shared
 * SqlUpdateTarget, which also holds an optional correlation name. Validating constructors reject a
 * null subquery and then delegate to field-assigning constructors, and a separate set of
 * constructors builds error nodes. Slot access, Copy and Replace treat the subquery and
 * correlation name as the two children, and Copy is also reached through the base CopyUpdateTarget
 * hook. The Serializer writes the subquery followed by the optional name and reads them back in
 * that order. The Builder holds each child as a Member that can carry either a value or a nested
 * builder, and it resolves them when the node is built.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2UpdateQueryTargetName : SqlUpdateTarget, IDb2Ast
    {
        /// <summary>
        /// The only member owned by this class; the correlation name lives in the SqlUpdateTarget
        /// base.
        /// </summary>
        public readonly SqlSubQuery QueryTargetName;

        public const string NodeName = "UpdateQueryTargetName";
        /// <summary>
        /// Assigned once in the static constructor from Db2LanguageServices and only read by the
        /// instance constructors.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken;
        static NodeFactory factory = null;

        const long uniqueKey = 639276723740821335L;


        /// <summary>
        /// Reading Db2LanguageServices.InitToken forces that class's static initialization when
        /// this type is first used, so it runs before any node of this type exists.
        /// </summary>
        static Db2UpdateQueryTargetName()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateQueryTargetName(SqlSubQuery queryTargetName, Option<SqlAsCorrelationName> asCorrelationName)
            : this(MemberValidation(queryTargetName) ? queryTargetName : null, asCorrelationName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlSubQuery queryTargetName)
        {
            // Only the subquery is required, so a missing member is always reported as
            // QueryTargetName.
            var missedArg = queryTargetName != null ? null : nameof(QueryTargetName);
            if (missedArg != null)
                throw new System.ArgumentNullException(missedArg, $"{nameof(Db2UpdateQueryTargetName)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2UpdateQueryTargetName(SqlSubQuery queryTargetName, Option<SqlAsCorrelationName> asCorrelationName, int __filler) : base(asCorrelationName, 0)
        {
            var token = InitToken;
            this.QueryTargetName = queryTargetName;
        }

        [ExcludeFromCodeCoverage]
        internal Db2UpdateQueryTargetName(SqlSubQuery queryTargetName, Option<SqlAsCorrelationName> asCorrelationName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(queryTargetName) ? queryTargetName : null, asCorrelationName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2UpdateQueryTargetName(ref LocationInfo locationInfo, SqlSubQuery queryTargetName, Option<SqlAsCorrelationName> asCorrelationName) : base(ref locationInfo, asCorrelationName)
        {
            var token = InitToken;
            this.QueryTargetName = queryTargetName;
        }

        [ExcludeFromCodeCoverage]
        protected Db2UpdateQueryTargetName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var token = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2UpdateQueryTargetName(Sequence<PlainAtom> text) : base(text)
        {
            var token = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2UpdateQueryTargetName(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            var token = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected Db2UpdateQueryTargetName(PlainAtom node) : base(node)
        {
            var token = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.UpdateQueryTargetName;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.QueryTargetName);
                case 1: { var tmp = this.AsCorrelationName; return tmp.Fill(ref slot); }
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2UpdateQueryTargetName, Db2UpdateQueryTargetName.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Copies this node, allowing to modify the copy of its children, which will be produced by applying their own copy function.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlUpdateTarget CopyUpdateTarget(Option<SqlAsCorrelationName>? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(null, asCorrelationName, trackerTokenSource);
        }

        /// <summary>
        /// Copies this node, allowing to modify the copy of its children, which will be produced by applying their own copy function.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2UpdateQueryTargetName Copy(SqlSubQuery queryTargetName = null, Option<SqlAsCorrelationName>? asCorrelationName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateUpdateQueryTargetName(queryTargetName ?? this.QueryTargetName, (asCorrelationName.HasValue ? asCorrelationName.Value : this.AsCorrelationName));
            // Records the copy against the tracker source, if one is given, so the copy can be
            // related to this node.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children are passed through the replacer context, and the new node is built
            // through Db2Emit like Copy.
            return Db2Emit.Instance.CreateUpdateQueryTargetName(ctx.Apply(this.QueryTargetName),  ctx.Apply(this.AsCorrelationName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return Db2LanguageServices.Instance;
            }
        }

        #region Builders

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2UpdateQueryTargetName, Db2UpdateQueryTargetName.Builder>
        {
            protected override Db2UpdateQueryTargetName CreateErrorNode(ref LocationInfo location)
            {
                return new Db2UpdateQueryTargetName(ref location);
            }

            protected override Db2UpdateQueryTargetName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2UpdateQueryTargetName(text);
            }

            public override Db2UpdateQueryTargetName.Builder CreateBuilder(Db2UpdateQueryTargetName node)
            {
                return new Db2UpdateQueryTargetName.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2UpdateQueryTargetName>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(Db2UpdateQueryTargetName node, SerializerContext ctx)
            {
                ctx.Write(node.QueryTargetName);
                {
                    var tmp = node.AsCorrelationName; tmp.Serialize(ctx);
                }
            }
            protected override Db2UpdateQueryTargetName CreateObject(SerializerContext ctx)
            {
                // Reads the subquery and then the optional name, matching WriteChildren, and skips
                // validation through the filler constructor.
                return new Db2UpdateQueryTargetName((SqlSubQuery)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2UpdateQueryTargetName>
        {
            /// <summary>
            /// A Member holds either a plain value or a nested builder, and the Get/Set builder
            /// methods and slot proxies below operate on these fields by reference.
            /// </summary>
            Member<SqlSubQuery> queryTargetName;
            Member<SqlAsCorrelationName> asCorrelationName;

            public Builder(Db2UpdateQueryTargetName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.queryTargetName.Value = origin.QueryTargetName;
                    // The correlation name is copied only when the origin has one, so an absent
                    // name stays unset in the builder.
                    if (origin.AsCorrelationName.HasValue) this.asCorrelationName.Value = origin.AsCorrelationName.Value;
                }
            }
            public override int TypeId
            {
                get
                {
                    return Db2Constants.UpdateQueryTargetName;
                }
            }

            public SqlSubQuery QueryTargetName
            {
                get
                {
                    return this.queryTargetName.Value;
                }
                set
                {
                    // Unlike the correlation name, the subquery can never be set to null, with or
                    // without an origin.
                    this.queryTargetName.SetValue(value ?? throw new System.ArgumentNullException("value", $"{nameof(Db2UpdateQueryTargetName.QueryTargetName)} value can't be null."), this);
                }
            }

            public TBuilder GetQueryTargetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the subquery from the given factory, working on the field
                // by reference so the Member itself records the builder.
                return GetBuilder(factory, ref this.queryTargetName);
            }
            public void SetQueryTargetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
            {
                this.queryTargetName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlSubQuery> GetQueryTargetNameSlot()
            {
                // The proxy reaches the field through a ref-returning lambda, so edits through it
                // change this builder's Member rather than a copy.
                return CreateMemberProxy<Db2UpdateQueryTargetName.Builder, SqlSubQuery>(this, builder => ref builder.queryTargetName);
            }

            public SqlAsCorrelationName AsCorrelationName
            {
                get
                {
                    return this.asCorrelationName.Value;
                }
                set
                {
                    // Null is accepted here and means no correlation name for the built node.
                    this.asCorrelationName.SetValue(value, this);
                }
            }

            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.asCorrelationName);
            }
            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy<Db2UpdateQueryTargetName.Builder, SqlAsCorrelationName>(this, builder => ref builder.asCorrelationName);
            }

            protected override Db2UpdateQueryTargetName BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The correlation name is always wrapped in Option.New, so Copy never falls
                    // back to the origin's name: the builder's current state decides it. If
                    // GetValue yields null for the subquery, Copy keeps the origin's subquery.
                    return this.Origin.Copy(this.queryTargetName.GetValue(), Option.New(this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value), CopyTrackerToken);
                }

                try
                {
                    // A nested builder for the correlation name takes precedence over its plain
                    // value; without an origin the node is emitted directly.
                    return Db2Emit.Instance.UpdateQueryTargetName(this.queryTargetName.GetValue(), this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from emitting, such as one for a missing subquery,
                    // is converted by GetMissingMemberException, and that result is thrown.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
