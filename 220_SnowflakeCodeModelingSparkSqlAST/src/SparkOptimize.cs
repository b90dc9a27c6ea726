/*
 * Represents one Spark OPTIMIZE statement as an immutable AST node. It has a required keyword and
 * table name, plus an optional where clause and an optional ZORDER clause. The public constructors
 * validate the two required children and then hand off to protected constructors that only store
 * them; the overload with the extra int skips validation and is the one deserialization uses.
 * GetSlot, the nested Serializer and CreateObject all handle the four children in the same fixed
 * order. The nested Builder holds editable table, where and ZORDER members and builds a new node
 * either by copying an origin node or through SparkEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// The Optimize statement in Spark
    /// </summary>
    /// <code>
    /// OPTIMIZE [schema_name.]table_name [WHERE clause] [ZORDER BY (col_name1 [, ...])]
    /// </code>
    [CategoryAttribute("Statement", true, false)]
    [GrammarElementAttribute("OPTIMIZE", true, false)]
    public class SparkOptimize : SparkStat, ISqlQuery, IDml
    {
        /// <summary>
        /// OPTIMIZE
        /// </summary>
        public readonly SparkKeyword Optimize;
        /// <summary>
        /// Table that should be optimized
        /// </summary>
        public readonly SqlName TableName;
        /// <summary>
        /// Where clause
        /// </summary>
        public readonly Option<SqlWhereClause> WhereClause;
        /// <summary>
        /// Clause ZOrder by
        /// </summary>
        public readonly Option<SparkZOrderClause> ZOrder;
        /// <summary>
        /// Node name for <see cref="SparkOptimize"/>
        /// </summary>
        public const string NodeName = nameof(Optimize);


        /// <summary>
        /// Constructs an instance of the <see cref="SparkOptimize"/>. All parameters specified are required and must not be null, or a <see cref="System.ArgumentNullException"/> will be thrown if any of them are null.
        /// Another means of constructing the type is to use the <see cref="SparkEmit.Optimize"/> method, which automatically sets the location for you.
        /// Copying a <see cref="SparkOptimize"/> on the other hand will ensure that the location is copied, which can be useful when scripting the AST, for instance.
        /// </summary>
        /// <param name="optimize">OPTIMIZE</param>
        /// <param name="tableName">Table that should be optimized</param>
        /// <param name="whereClause">Where clause</param>
        /// <param name="zOrder">Clause OrderByZ</param>
        /// <remarks>
        /// <para>
        ///<para>
        /// Throws Argument Null Exception if any required members are null.
        /// </para>
        /// </para>
        /// </remarks>
        [ExcludeFromCodeCoverage()]
        internal SparkOptimize(
            SparkKeyword optimize,
            SqlName tableName,
            Option<SqlWhereClause> whereClause,
            Option<SparkZOrderClause> zOrder) : this(MemberValidation(optimize: optimize, tableName: tableName) ? optimize : default, tableName, whereClause, zOrder, default(int))
        {
        }

        /// <summary>
        /// Always returns true or throws, so it can sit inside the constructor-chaining ternary and
        /// run before any field is stored; the ternary's false branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SparkKeyword optimize, SqlName tableName)
        {
            // The keyword is checked before the table name, so only the first null is reported.
            // With both null the parameter name is NodeName, "Optimize"; with only the table name
            // null it is "TableName". The where and ZORDER options are not checked here.
            string mia = (optimize == null) ? NodeName : (tableName == null) ? nameof(TableName) : default;
            if (mia != null)
            {
                throw new ArgumentNullException(mia, $"{nameof(SparkOptimize)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Cached factory shared by all instances, created on the first read of Factory.
        /// </summary>
        private static SparkOptimizationBuilder factory;

        /// <summary>
        /// Stores the children without validation and calls base(0) rather than a location-taking
        /// base. The unused int only tells this overload apart from the other four-argument one,
        /// and Serializer.CreateObject reaches it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SparkOptimize(
            SparkKeyword optimize,
            SqlName tableName,
            Option<SqlWhereClause> whereClause,
            Option<SparkZOrderClause> zOrder,
            int __filler) : base(0)
        {
            this.Optimize = optimize;
            this.TableName = tableName;
            this.WhereClause = whereClause;
            this.ZOrder = zOrder;
        }

        /// <summary>
        /// Constructs an instance of the <see cref="SparkOptimize"/>. All parameters specified are required and must not be null, or a <see cref="System.ArgumentNullException"/> will be thrown if any of them are null.
        /// Another means of constructing the type is to use the <see cref="SparkEmit.Optimize"/> method, which automatically sets the location for you.
        /// Copying a <see cref="SparkOptimize"/> on the other hand will ensure that the location is copied, which can be useful when scripting the AST, for instance.
        /// </summary>
        /// <param name="optimize">OPTIMIZE</param>
        /// <param name="tableName">Table that should be optimized</param>
        /// <param name="whereClause">Where clause</param>
        /// <param name="zOrder">Clause OrderByZ</param>
        /// <param name="locationInfo"><see cref="LocationInfo"/> for this node</param>
        /// <remarks>
        /// <para>
        ///<para>
        /// Throws Argument Null Exception if any required members are null.
        /// </para>
        /// </para>
        /// </remarks>
        [ExcludeFromCodeCoverage()]
        internal SparkOptimize(
            SparkKeyword optimize,
            SqlName tableName,
            Option<SqlWhereClause> whereClause,
            Option<SparkZOrderClause> zOrder,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(optimize: optimize, tableName: tableName) ? optimize : default, tableName, whereClause, zOrder)
        {
        }

        /// <summary>
        /// Stores the children for a node that is not an error node (isError false), taking the
        /// location by reference; null checks happen only when it is reached through the internal
        /// overload above.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SparkOptimize(
            ref LocationInfo locationInfo,
            SparkKeyword optimize,
            SqlName tableName,
            Option<SqlWhereClause> whereClause,
            Option<SparkZOrderClause> zOrder) : base(ref locationInfo, false)
        {
            this.Optimize = optimize;
            this.TableName = tableName;
            this.WhereClause = whereClause;
            this.ZOrder = zOrder;
        }

        /// <summary>
        /// Lets a subclass choose the error flag; no children are assigned, so all four fields keep
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SparkOptimize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage()]
        protected internal SparkOptimize(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node form: passes isError true and leaves every child unset, which is what the
        /// factory's location-based CreateErrorNode uses.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SparkOptimize(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage()]
        protected SparkOptimize(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            // Same id as Builder.TypeId, so a node and its builder report one type.
            get { return SparkConstants.Optimize; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // The index order is 0 keyword, 1 table name, 2 where, 3 ZORDER, and it must match
            // SlotCount and the serializer order. The optional children fill the slot through
            // their Option wrapper instead of slot.Fill.
            switch (index)
            {
                case 0: return slot.Fill(Optimize);
                case 1: return slot.Fill(TableName);
                case 2: return this.WhereClause.Fill(ref slot);
                case 3: return this.ZOrder.Fill(ref slot);
                // Any index outside 0 to 3 throws, so callers must stay below SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            // Must equal the number of cases GetSlot handles.
            get { return 4; }
        }

        [ExcludeFromCodeCoverage()]
        public static new Factory<SparkOptimize, SparkOptimize.Builder> Factory
        {
            // Creates the factory on first access and reuses it afterwards; the new modifier hides
            // a Factory member of the base type.
            get { return factory ?? (factory = new SparkOptimize.SparkOptimizationBuilder()); }
        }

        [ExcludeFromCodeCoverage()]
        public SparkOptimize Copy(
            SqlName tableName = null,
            Option<SqlWhereClause>? whereClause = default,
            Option<SparkZOrderClause>? zOrder = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument left at its default keeps this node's value. A null table name keeps
            // TableName, and an option argument whose HasValue is false keeps the current clause.
            // The keyword is always reused, since Copy takes no keyword parameter.
            SparkOptimize ret = SparkEmit.Instance.CreateOptimize(
                this.Optimize,
                tableName ?? TableName,
                whereClause.HasValue ? whereClause.Value : this.WhereClause,
                zOrder.HasValue ? zOrder.Value : this.ZOrder
            );
            // Links the copy to this node through the copy tracker, which Replace does not do.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child, the keyword included, after the replacer context
            // has been applied to it, and creates it through CreateOptimize as Copy does.
            return SparkEmit.Instance.CreateOptimize(
                ctx.Apply(this.Optimize),
                ctx.Apply(this.TableName),
                ctx.Apply(this.WhereClause),
                ctx.Apply(this.ZOrder)
            );
        }

        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        /// <summary>
        /// Factory that makes error nodes and builders for this type; both CreateErrorNode
        /// overloads produce nodes with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class SparkOptimizationBuilder : Factory<SparkOptimize, Builder>
        {
            [ExcludeFromCodeCoverage()]
            protected override SparkOptimize CreateErrorNode(ref LocationInfo location) { return new SparkOptimize(ref location); }
            [ExcludeFromCodeCoverage()]
            protected override SparkOptimize CreateErrorNode(Sequence<PlainAtom> text) { return new SparkOptimize(text); }
            [ExcludeFromCodeCoverage()]
            public override Builder CreateBuilder(SparkOptimize node) { return new Builder(node); }
        }
        private static readonly Nil InitToken;
        /// <summary>
        /// Reading SparkLanguageServices.InitToken makes that type's static initialization run
        /// before this type is first used.
        /// </summary>
        static SparkOptimize()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// Exported through the composition attributes so it can be found as a serializer delegate;
        /// Key identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkOptimize>
        {
            [ExcludeFromCodeCoverage()]
            public override long Key
            {
                get { return uniqueKey; }
            }
            [ExcludeFromCodeCoverage()]
            protected override void WriteChildren(SparkOptimize node, SerializerContext ctx)
            {
                // The write order is keyword, table name, where, ZORDER. It must match the read
                // order in CreateObject, or deserialized children land in the wrong fields.
                ctx.Write<SparkKeyword>(node.Optimize);
                ctx.Write<SqlName>(node.TableName);
                node.WhereClause.Serialize(ctx);
                node.ZOrder.Serialize(ctx);
            }
            [ExcludeFromCodeCoverage()]
            protected override SparkOptimize CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four reads consume children in the
                // order WriteChildren wrote them. The trailing 0 selects the non-validating
                // constructor.
                return new SparkOptimize((SparkKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlWhereClause>.Read(ctx), Option<SparkZOrderClause>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 638361719743176850L;

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SparkOptimize>
        {
            /// <summary>
            /// Copies the origin's table name and only those optional clauses that are present. The
            /// keyword has no builder member, and BuildImpl's copy path reuses the origin's
            /// keyword.
            /// </summary>
            [ExcludeFromCodeCoverage()]
            public Builder(SparkOptimize origin = null) : base(origin) { if (origin != null) { this.tableName.Value = origin.TableName; if (origin.WhereClause.HasValue) { this.whereClause.Value = origin.WhereClause.Value; }; if (origin.ZOrder.HasValue) { this.zOrder.Value = origin.ZOrder.Value; }; } }

            [ExcludeFromCodeCoverage()]
            public override int TypeId { get { return SparkConstants.Optimize; } }


            private Member<SqlName> tableName;

            [ExcludeFromCodeCoverage()]
            public SqlName TableName
            {
                get
                {
                    return this.tableName.Value;
                }
                set
                {
                    // Rejects null because the table name is required, while the where and ZORDER
                    // setters accept null.
                    this.tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TableName)} value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage()]
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.tableName);
            }

            [ExcludeFromCodeCoverage()]
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.tableName.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage()]
            public MemberProxy<SqlName> GetTableNameSlot()
            {
                // The static lambda returns the member field by reference, so the proxy reads and
                // writes the builder's own field rather than a copy.
                return CreateMemberProxy(this, static (builder) => ref builder.tableName);
            }

            private Member<SqlWhereClause> whereClause;

            [ExcludeFromCodeCoverage()]
            public SqlWhereClause WhereClause
            {
                get
                {
                    return this.whereClause.Value;
                }
                set
                {
                    // Null is accepted here and leaves the statement without a where clause.
                    this.whereClause.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage()]
            public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWhereClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.whereClause);
            }

            [ExcludeFromCodeCoverage()]
            public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWhereClause
            {
                this.whereClause.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage()]
            public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.whereClause);
            }

            private Member<SparkZOrderClause> zOrder;

            [ExcludeFromCodeCoverage()]
            public SparkZOrderClause ZOrder
            {
                get
                {
                    return this.zOrder.Value;
                }
                set
                {
                    this.zOrder.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage()]
            public TBuilder GetZOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkZOrderClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.zOrder);
            }

            [ExcludeFromCodeCoverage()]
            public SparkZOrderClause.Builder GetZOrderBuilder()
            {
                // Shortcut that passes SparkZOrderClause.Factory, for the plain ZORDER clause
                // type.
                return GetZOrderBuilder<SparkZOrderClause, SparkZOrderClause.Builder>(SparkZOrderClause.Factory);
            }

            [ExcludeFromCodeCoverage()]
            public void SetZOrderBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkZOrderClause
            {
                this.zOrder.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage()]
            public MemberProxy<SparkZOrderClause> GetZOrderSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.zOrder);
            }

            [ExcludeFromCodeCoverage()]
            protected override SparkOptimize BuildImpl()
            {
                // With an origin, builds through Copy, so the origin's keyword is kept and the
                // copy is tracked with CopyTrackerToken. Each clause prefers a nested builder's
                // result over a directly set value, and the table name comes from GetValue.
                if (this.Origin != null) { return this.Origin.Copy(tableName: this.tableName.GetValue(), whereClause: (Option<SqlWhereClause>?)(this.whereClause.Builder?.Build() ?? this.whereClause.Value), zOrder: (Option<SparkZOrderClause>?)(this.zOrder.Builder?.Build() ?? this.zOrder.Value), this.CopyTrackerToken); }
                // Without an origin, builds through SparkEmit and carries the builder's comments.
                // An ArgumentNullException raised there is rethrown as the builder's
                // missing-member exception.
                try { return SparkEmit.Instance.Optimize(tableName: this.tableName.GetValue(), whereClause: this.whereClause.Builder?.Build() ?? this.whereClause.Value, zOrder: this.zOrder.Builder?.Build() ?? this.zOrder.Value, this.Comments); }
                catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
            }
        }
    }
}
