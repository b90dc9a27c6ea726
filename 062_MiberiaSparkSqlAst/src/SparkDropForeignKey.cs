/*
 * Models the Spark SQL ALTER TABLE DROP FOREIGN KEY action as an immutable syntax-tree node. It
 * holds the FOREIGN and KEY keywords, an optional IF EXISTS clause kept by the base class, and a
 * parenthesized column list. Internal constructors check for null members and then chain to
 * protected constructors that assign the fields. The nested factory builds error nodes. GetSlot
 * exposes the four children in a fixed order, and the serializer writes and reads them in that
 * same order. Copy, Replace and the Builder never mutate a node; they all create new ones through
 * SparkEmit.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
    [GrammarElement("ALTER TABLE DROP FOREIGN KEY", true, false)]
    public class SparkDropForeignKey : SparkDropAction
    {
        public const string NodeName = "DropForeignKey";

        /// <summary>
        /// Created on first access by the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to identify this node type to the serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723765193961L;

        /// <summary>
        /// The First and After attributes set the child order to Foreign, Key, IfExist, Columns,
        /// which matches the GetSlot indices and the serializer order.
        /// </summary>
        [First]
        public readonly SqlKeyword Foreign;

        [After(nameof(Foreign))]
        public readonly SqlKeyword Key;

        /// <summary>
        /// Placed after IfExist, which is declared on the base class rather than here.
        /// </summary>
        [After(nameof(IfExist))]
        public readonly SqlParenthesizedNameList Columns;

        /// <summary>
        /// MemberValidation runs inside the chained constructor's argument list, so null members
        /// are rejected before the base constructor runs. It either throws or returns true, so the
        /// ternary always passes foreign through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropForeignKey(SqlKeyword foreign, SqlKeyword key, Option<SqlIfNotExists> ifExist, SqlParenthesizedNameList columns)
            : this(MemberValidation(foreign, key, columns) ? foreign : null, key, ifExist, columns, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword foreign, SqlKeyword key, SqlParenthesizedNameList columns)
        {
            // Reports the first null member in the order Foreign, Key, Columns. For example, if
            // both key and columns are null, the exception names Key. ifExist is not checked.
            string? param =
                foreign is null ? nameof(Foreign) :
                key is null ? nameof(Key) :
                columns is null ? nameof(Columns) :
                null;
            if (param != null)
                throw new ArgumentNullException(param, $"{nameof(SparkDropForeignKey)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this signature from the validating internal one.
        /// This path skips MemberValidation, and the serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey(SqlKeyword foreign, SqlKeyword key, Option<SqlIfNotExists> ifExist, SqlParenthesizedNameList columns, int __filler)
            : base(ifExist, 0)
        {
            this.Foreign = foreign;
            this.Key = key;
            this.Columns = columns;
        }

        /// <summary>
        /// Located variant of the validating constructor, with the same null checks before it
        /// chains on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropForeignKey(SqlKeyword foreign, SqlKeyword key, Option<SqlIfNotExists> ifExist, SqlParenthesizedNameList columns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(foreign, key, columns) ? foreign : null, key, ifExist, columns)
        { }

        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key, Option<SqlIfNotExists> ifExist, SqlParenthesizedNameList columns)
            : base(ref locationInfo, ifExist)
        {
            this.Foreign = foreign;
            this.Key = key;
            this.Columns = columns;
        }

        /// <summary>
        /// Error-node constructor that passes an explicit error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDropForeignKey(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node from a location with isError set to true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDropForeignKey(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.DropForeignKey;

        /// <summary>
        /// Maps slot indices to children: 0 is Foreign, 1 is Key, 2 is IfExist, 3 is Columns. The
        /// optional IfExist fills the slot itself instead of going through slot.Fill. Any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Foreign);
                case 1:
                    return slot.Fill(Key);
                case 2:
                    return IfExist.Fill(ref slot);
                case 3:
                    return slot.Fill(Columns);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// The singleton factory that creates a <see cref="SparkDropForeignKey"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkDropForeignKey, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Lets base-class code copy this action with a new IfExist while keeping the current
        /// Columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SparkDropAction CopyDropAction(Option<SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(ifExist, trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// A null argument means keep the current value, so Copy(columns: x) keeps the existing
        /// IfExist. Foreign and Key are always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkDropForeignKey Copy(
            Option<SqlIfNotExists>? ifExist = null,
            SqlParenthesizedNameList columns = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SparkDropForeignKey copy = SparkEmit.Instance.CreateDropForeignKey(
                Foreign,
                Key,
                ifExist ?? this.IfExist,
                columns ?? this.Columns);
            // Records the new node as a copy of this one, using the given token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every child through ctx.Apply in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateDropForeignKey(
                ctx.Apply(Foreign),
                ctx.Apply(Key),
                ctx.Apply(IfExist),
                ctx.Apply(Columns));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkDropForeignKey, Builder>
        {
            protected override SparkDropForeignKey CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDropForeignKey(ref location);
            }

            protected override SparkDropForeignKey CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkDropForeignKey(text);
            }

            public override Builder CreateBuilder(SparkDropForeignKey node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The serializer for a <see cref="SparkDropForeignKey"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkDropForeignKey>
        {
            /// <summary>
            /// Links this serializer to the node type's fixed key.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: Foreign, Key, IfExist,
            /// Columns.
            /// </summary>
            protected override void WriteChildren(SparkDropForeignKey node, SerializerContext ctx)
            {
                ctx.Write(node.Foreign);
                ctx.Write(node.Key);
                node.IfExist.Serialize(ctx);
                ctx.Write(node.Columns);
            }

            protected override SparkDropForeignKey CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so deserialized members skip
                // MemberValidation.
                return new SparkDropForeignKey((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlParenthesizedNameList)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDropForeignKey>
        {
            /// <summary>
            /// The builder only tracks IfExist and Columns; Foreign and Key cannot be set here.
            /// </summary>
            private Member<SqlIfNotExists> ifExist;
            private Member<SqlParenthesizedNameList> columns;

            public Builder(SparkDropForeignKey origin = null)
                : base(origin)
            {
                // Starting from an existing node preloads its members. IfExist is copied only when
                // the origin actually has one.
                if (origin != null)
                {
                    if (origin.IfExist.HasValue)
                        ifExist.Value = origin.IfExist.Value;
                    columns.Value = origin.Columns;
                }
            }

            public override int TypeId
            {
                get { return SparkConstants.DropForeignKey; }
            }

            public SqlIfNotExists IfExist
            {
                get { return ifExist.Value; }
                // Unlike the Columns setter, this accepts any value without a null check.
                set { ifExist.SetValue(value, this); }
            }

            public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for IfExist; the ifExist field is passed by ref.
                return this.GetBuilder(factory, ref ifExist);
            }

            public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifExist.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistSlot()
            {
                // The proxy reaches the field through a ref-returning lambda, so it works on the
                // builder's own storage rather than on a copy.
                return CreateMemberProxy(this, builder => ref builder.ifExist);
            }

            public SqlParenthesizedNameList Columns
            {
                get { return columns.Value; }
                // Rejects null immediately, because Columns is a required member of the node.
                set { columns.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Columns)} value can't be null."), this); }
            }

            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref columns);
            }

            public SqlParenthesizedNameList.Builder GetColumnsBuilder()
            {
                // Shortcut that uses the default SqlParenthesizedNameList factory.
                return GetColumnsBuilder(SqlParenthesizedNameList.Factory);
            }

            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedNameList
            {
                columns.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParenthesizedNameList> GetColumnsSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.columns);
            }

            /// <summary>
            /// Takes one of two paths: rebuild through Copy when there is an origin, or create a
            /// new node through SparkEmit when there is none.
            /// </summary>
            protected override SparkDropForeignKey BuildImpl()
            {
                // When a child builder is present, its Build result takes precedence over the
                // stored value. Going through Copy keeps copy tracking linked to the origin.
                if (Origin != null)
                    return Origin.Copy(
                        ifExist: Option.New(ifExist.Builder?.Build() ?? ifExist.Value),
                        columns: columns.Builder?.Build() ?? columns.Value,
                        trackerTokenSource: CopyTrackerToken);

                // With no origin, an ArgumentNullException from creating the node is turned into a
                // missing-member exception through GetMissingMemberException.
                try
                {
                    return SparkEmit.Instance.DropForeignKey(
                        ifExist.Builder?.Build() ?? ifExist.Value,
                        columns.Builder?.Build() ?? columns.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
