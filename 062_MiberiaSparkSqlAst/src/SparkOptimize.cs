/*
 * Models a Delta OPTIMIZE statement as an immutable syntax node that holds the keyword, the table
 * name and two optional clauses. Nodes come from the validating internal constructors, from the
 * NodeFactory error-node paths, or from Copy and Replace, which rebuild through SparkEmit. GetSlot
 * exposes the four children in a fixed order, 0 to 3, and the Serializer writes and reads them in
 * that same order. The nested Builder keeps mutable members; BuildImpl either copies its origin
 * node with the changed members or asks SparkEmit for a new statement.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

using Miberia.AnsiSql.AST;

using static System.FormattableString;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Represents Spark DELTA's <c>OPTIMIZE</c> statement:
    /// <c>OPTIMIZE table_name [WHERE predicate] [ZORDER BY (col_name1 [, ...])]</c>
    /// </summary>
    [Category("Statement")]
    [GrammarElement("OPTIMIZE")]
    public class SparkOptimize : SqlStat
    {
        /// <summary>The XML tag representing this node type in the serialized object model.</summary>
        public const string NodeName = "Optimize";

        /// <summary>
        /// Every constructor reads this field, which makes sure the type's static initialization,
        /// including the read of SparkLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        static readonly Nil InitToken = SparkLanguageServices.InitToken;

        /// <summary>The OPTIMIZE keyword.</summary>
        public readonly SparkKeyword Optimize;
        /// <summary>The name of the table to optimize.</summary>
        public readonly SqlName TableName;
        /// <summary>Optional WHERE clause to filter partitions.</summary>
        public readonly Option<SqlWhereClause> WhereClause;
        /// <summary>Optional ZORDER BY clause for data clustering.</summary>
        public readonly Option<SparkZOrderClause> ZOrder;
        #region Constructor
        /// <summary>
        /// This is the validating entry point. MemberValidation runs inside the
        /// constructor-initializer expression, so a null keyword or table name throws before any
        /// field is assigned. The where and zorder options are passed on unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkOptimize(SparkKeyword optimize, SqlName tableName, Option<SqlWhereClause> whereClause, Option<SparkZOrderClause> zOrder)
                : this(MemberValidation(optimize, tableName) ? optimize : default(SparkKeyword), tableName, whereClause, zOrder, 0)
        {
        }

        /// <summary>
        /// Checks the members in order and reports only the first null. A null keyword is reported
        /// under NodeName ("Optimize") rather than its field name, and a null table under
        /// "TableName". It returns true instead of void so it can sit inside the ternary of a
        /// constructor chain.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SparkKeyword optimize, SqlName tableName)
        {
            string errorMember =
                optimize == null ? NodeName
                : tableName == null ? nameof(TableName)
                : null;
            if (errorMember != null)
            {
                throw new ArgumentNullException(errorMember, "SparkOptimize must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation. The trailing int only separates this overload
        /// from the validating one above, and the Serializer's CreateObject calls it directly with
        /// 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptimize(SparkKeyword optimize, SqlName tableName, Option<SqlWhereClause> whereClause, Option<SparkZOrderClause> zOrder, int __filler)
            : base(0)
        {
            _ = InitToken;
            Optimize = optimize;
            TableName = tableName;
            WhereClause = whereClause;
            ZOrder = zOrder;
        }

        /// <summary>
        /// Runs the same validation as the first constructor, then forwards the source location to
        /// the located constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkOptimize(SparkKeyword optimize, SqlName tableName, Option<SqlWhereClause> whereClause, Option<SparkZOrderClause> zOrder, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(optimize, tableName) ? optimize : default(SparkKeyword), tableName, whereClause, zOrder)
        {
        }

        /// <summary>
        /// Unvalidated located constructor. The false passed to the base matches the isError flag
        /// that the next constructor forwards, so this builds a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptimize(ref LocationInfo locationInfo, SparkKeyword optimize, SqlName tableName, Option<SqlWhereClause> whereClause, Option<SparkZOrderClause> zOrder)
                : base(ref locationInfo, false)
        {
            _ = InitToken;
            Optimize = optimize;
            TableName = tableName;
            WhereClause = whereClause;
            ZOrder = zOrder;
        }

        /// <summary>
        /// Lets derived types pick the base isError flag themselves. No members are assigned here,
        /// so all four fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptimize(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text, as used by NodeFactory.CreateErrorNode. Its members
        /// stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkOptimize(Sequence<PlainAtom> text)
                : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node at a location by passing true as the base isError flag.
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkOptimize(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base constructor, leaving all members at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptimize(PlainAtom node)
                : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region IAst Members

        /// <summary>
        /// Same SparkConstants.Optimize value that the Builder reports as its TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Optimize;

        #endregion

        #region ICompound Slots

        /// <summary>
        /// Slot order is 0 keyword, 1 table name, 2 WHERE, 3 ZORDER, matching SlotCount and the
        /// Serializer's write order. The optional clauses fill the slot themselves through
        /// Option.Fill. Any other index, negative or 4 and above, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Optimize);
            case 1:
                return slot.Fill(TableName);
            case 2:
                return WhereClause.Fill(ref slot);
            case 3:
                return ZOrder.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        #region Factory

        /// <summary>A factory object that can be used to create instances of this AST node type.</summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SparkOptimize, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Backing field for Factory; it is created on the first read and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory. Both error paths use the
        /// constructors that leave the members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<SparkOptimize, Builder>
        {
            protected override SparkOptimize CreateErrorNode(ref LocationInfo location)
            {
                return new SparkOptimize(ref location);
            }

            protected override SparkOptimize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkOptimize(text);
            }

            /// <summary>
            /// Passes the node to the builder as its origin, so BuildImpl later copies it instead
            /// of creating a new statement.
            /// </summary>
            public override Builder CreateBuilder(SparkOptimize node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Related Object Factory Function

        /// <summary>
        /// Returns a copy of this <see cref="SparkOptimize"/> that is updated with the supplied
        /// arguments.
        /// </summary>
        /// <param name="tableName">Replacement value for <see cref="TableName"/>; or <c>null</c> to replicate the value in this instance.</param>
        /// <param name="whereClause">Replacement value for <see cref="WhereClause"/>; or <c>null</c> to replicate the value in this instance.</param>
        /// <param name="zOrder">Replacement value for <see cref="ZOrder"/>; or <c>null</c> to replicate the value in this instance.</param>
        /// <param name="trackerTokenSource">A source object from which a unique copy tracking token will be requested. When <c>null</c> is supplied a new local source object will be created.</param>
        /// <returns>An <c>OPTIMIZE</c> statement.</returns>
        [ExcludeFromCodeCoverage]
        public SparkOptimize Copy(SqlName tableName = default(SqlName), Option<SqlWhereClause>? whereClause = default(Option<SqlWhereClause>?), Option<SparkZOrderClause>? zOrder = default(Option<SparkZOrderClause>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always carried over, and each null argument keeps the current value.
            // The clause parameters are nullable Options: null means keep, while a supplied Option
            // without a value replaces the clause with none. For example, Copy(whereClause:
            // anOptionWithoutValue) keeps the table and ZORDER but drops the WHERE.
            var copy = SparkEmit.Instance.CreateOptimize(Optimize, tableName ?? TableName, whereClause != null ? whereClause.Value : WhereClause, zOrder != null ? zOrder.Value : ZOrder);
            // Records the copy relation before returning the new node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, keyword included, through the replacer context and rebuilds
            // through CreateOptimize, the same creation path that Copy uses.
            return SparkEmit.Instance.CreateOptimize(ctx.Apply(Optimize), ctx.Apply(TableName), ctx.Apply(WhereClause), ctx.Apply(ZOrder));
        }

        #endregion

        #region IAst Properties

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;

        #endregion

        #region Builder Class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkOptimize>
        {
            /// <summary>
            /// Each member holds either a plain value or a child builder. The table name is
            /// required at build time; the two clauses are optional.
            /// </summary>
            Member<SqlName> tableName;
            Member<SqlWhereClause> whereClause;
            Member<SparkZOrderClause> zOrder;

            public Builder(SparkOptimize origin = null)
                    : base(origin)
            {
                // Copies only the clauses the origin actually has, so absent ones stay unset in
                // the builder.
                if (origin != null)
                {
                    tableName.Value = origin.TableName;
                    if (origin.WhereClause.HasValue)
                    {
                        whereClause.Value = origin.WhereClause.Value;
                    }
                    if (origin.ZOrder.HasValue)
                    {
                        zOrder.Value = origin.ZOrder.Value;
                    }
                }
            }

            public override int TypeId => SparkConstants.Optimize;

            #region Properties

            public SqlName TableName
            {
                get => tableName.Value;
                // Rejects null as soon as it is assigned, unlike the WHERE and ZORDER setters,
                // which pass null through.
                set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), Invariant($"{nameof(TableName)} value can't be null.")), this);
            }

            /// <summary>
            /// Hands out a child builder for the table name, made by the given factory and attached
            /// to the tableName member through GetBuilder.
            /// </summary>
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                tableName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetTableNameSlot()
            {
                // The proxy reaches the member by reference, so writes through it change this
                // builder's own field.
                return CreateMemberProxy(this, m => ref m.tableName);
            }

            public SqlWhereClause WhereClause
            {
                get => whereClause.Value;
                set => whereClause.SetValue(value, this);
            }

            public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref whereClause);
            }

            public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
            {
                whereClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
            {
                return CreateMemberProxy(this, m => ref m.whereClause);
            }

            public SparkZOrderClause ZOrder
            {
                get => zOrder.Value;
                set => zOrder.SetValue(value, this);
            }

            public TBuilder GetZOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkZOrderClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref zOrder);
            }

            /// <summary>
            /// Convenience overload that uses SparkZOrderClause's own factory.
            /// </summary>
            public SparkZOrderClause.Builder GetZOrderBuilder()
            {
                return GetZOrderBuilder(SparkZOrderClause.Factory);
            }

            public void SetZOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkZOrderClause
            {
                zOrder.SetBuilder(builder, this);
            }

            public MemberProxy<SparkZOrderClause> GetZOrderSlot()
            {
                return CreateMemberProxy(this, m => ref m.zOrder);
            }

            #endregion

            protected override SparkOptimize BuildImpl()
            {
                // With an origin, each clause takes its pending child builder's output when there
                // is one, else its stored value. Wrapping the value with Option.New makes the
                // nullable argument non-null, so Copy always takes it instead of keeping the
                // origin's clause.
                if (Origin != null)
                {
                    return Origin.Copy(
                        tableName.GetValue(),
                        Option.New(whereClause.Builder?.Build() ?? whereClause.Value),
                        Option.New(zOrder.Builder?.Build() ?? zOrder.Value),
                        CopyTrackerToken);
                }
                // Without an origin, SparkEmit builds the statement fresh, together with the
                // collected Comments.
                try
                {
                    return SparkEmit.Instance.Optimize(
                        tableName.GetValue(),
                        whereClause.Builder?.Build() ?? whereClause.Value,
                        zOrder.Builder?.Build() ?? zOrder.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // exception GetMissingMemberException produces for it.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

        #region Serializer Class

        /// <summary>
        /// The MEF export lets composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkOptimize>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Fixed identifying value that Key returns for this serializer.
            /// </summary>
            const long uniqueKey = 639276723765290417L;

            /// <summary>
            /// The write order (keyword, table, WHERE, ZORDER) must match the order CreateObject
            /// reads in. The two optional clauses serialize themselves.
            /// </summary>
            protected override void WriteChildren(SparkOptimize node, SerializerContext ctx)
            {
                ctx.Write(node.Optimize);
                ctx.Write(node.TableName);
                node.WhereClause.Serialize(ctx);
                node.ZOrder.Serialize(ctx);
            }

            protected override SparkOptimize CreateObject(SerializerContext ctx)
            {
                // Reads the children in the same order they were written and uses the unvalidated
                // constructor, so no null checks run on deserialized members.
                return new SparkOptimize((SparkKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlWhereClause>.Read(ctx), Option<SparkZOrderClause>.Read(ctx), 0);
            }
        }
        #endregion
    }
}
