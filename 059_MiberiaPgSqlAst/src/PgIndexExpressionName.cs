using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
    public class PgIndexExpressionName : PgCompound
    {
        public readonly SqlExpr IndexExpr;
        public readonly Option<SqlCollate> Collate;
        public const string NodeName="IndexExpressionName";
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        internal PgIndexExpressionName(SqlExpr indexExpr, Option<SqlCollate> collate)
            :this(MemberValidation(indexExpr)?indexExpr:default(SqlExpr), collate, 0)
        { }
        /// <summary>
        /// Performs the null members check
        /// </summary>
        /// <param name="indexExpr"></param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr indexExpr)
        {
            string errmissingMember =
                indexExpr is null? nameof(IndexExpr):
                null;
            if (errmissingMember != null)
                throw new ArgumentNullException(errmissingMember, "PgIndexExpressionName must not contain null members.");
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PgIndexExpressionName"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgIndexExpressionName(SqlExpr indexExpr, Option<SqlCollate> collate, int __filler)
            : base(0)
        {
            this.IndexExpr = indexExpr;
            this.Collate = collate;
        }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        internal PgIndexExpressionName(SqlExpr indexExpr, Option<SqlCollate> collate, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(indexExpr)?indexExpr:default(SqlExpr), collate)
        { }
        /// <summary>
        /// Initializes a new instance of the <see cref="PgIndexExpressionName"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgIndexExpressionName(ref LocationInfo locationInfo ,SqlExpr indexExpr, Option<SqlCollate> collate)
            : base(ref locationInfo, false)
        {
            this.IndexExpr = indexExpr;
            this.Collate = collate;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PgIndexExpressionName"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgIndexExpressionName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo,isError) { }
        #region Error constructors
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected internal PgIndexExpressionName(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected internal PgIndexExpressionName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        #endregion
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected PgIndexExpressionName(Zenletia.Common.AST.PlainAtom node)
            : base(node) { }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.IndexExpressionName;

        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(IndexExpr);
            else if (index == 1)
                return Collate.Fill(ref slot);
            else
                throw new ArgumentException("Index out of bounds");
        }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <internalonly/>
        static NodeFactory factory;
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PgIndexExpressionName, PgIndexExpressionName.Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<PgIndexExpressionName, PgIndexExpressionName.Builder>
        {
            protected override PgIndexExpressionName CreateErrorNode(ref LocationInfo location) =>
                new PgIndexExpressionName(ref location);
            protected override PgIndexExpressionName CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) =>
                new PgIndexExpressionName(text);
            public override PgIndexExpressionName.Builder CreateBuilder(PgIndexExpressionName node) =>
                new PgIndexExpressionName.Builder(node);
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public PgIndexExpressionName Copy(
            SqlExpr indexExpr = null,
            Option<SqlCollate>? collate = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retVal = PgEmit.Instance.CreateIndexExpressionName(indexExpr ?? IndexExpr, collate ?? Collate);
            this.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.
                CreateIndexExpressionName(ctx.Apply(IndexExpr), ctx.Apply(Collate));
        }
        /// <internalonly/>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<PgIndexExpressionName>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PgIndexExpressionName node, SerializerContext ctx)
            {
                ctx.Write(node.IndexExpr);
                node.Collate.Serialize(ctx);
            }
            protected override PgIndexExpressionName CreateObject(SerializerContext ctx)
            {
                return new PgIndexExpressionName((SqlExpr)ctx.Read(), Option<SqlCollate>.Read(ctx), 0);
            }
        }
        /// <internalonly/>
        private const long uniqueKey = 639276723732064893;
        /// <summary>  
        /// PgIndexExpressionName builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PgIndexExpressionName>
        {
            BaseBuilder.Member<SqlExpr> indexExpr = default;
            BaseBuilder.Member<SqlCollate> collate = default;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            public Builder(PgIndexExpressionName origin = null)
                : base(origin)
            {
                if (origin!=null)
                {
                    this.indexExpr.Value = origin.IndexExpr;
                    if(origin.Collate.HasValue)
                    this.collate.Value = origin.Collate.Value;
                }
            }
            public override int TypeId => PgConstants.IndexExpressionName;

            #region Member: IndexExpr
            public SqlExpr IndexExpr
            {
                get => indexExpr.Value;
                set => indexExpr.SetValue(value??
                    throw new ArgumentNullException(nameof(value), $"{nameof(IndexExpr)} value can't be null."), this);
            }
            public TBuilder GetIndexExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref indexExpr);
            public void SetIndexExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr => indexExpr.SetBuilder(builder, this);
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetIndexExprSlot()
                => CreateMemberProxy(this, b => ref b.indexExpr);
            #endregion
            #region Member: Collate
            public SqlCollate Collate
            {
                get => collate.Value;
                set => collate.SetValue(value , this);
            }
            public TBuilder GetCollateBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlCollate where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => GetBuilder<SqlCollate, TNode, TBuilder>(factory, ref collate);
            public void SetCollateBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlCollate => collate.SetBuilder(builder, this);
            public Zenletia.Common.AST.MemberProxy<SqlCollate> GetCollateSlot()
                => CreateMemberProxy(this, b => ref b.collate);
            #endregion
            protected override PgIndexExpressionName BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(indexExpr.GetValue(),
                        Option.New(collate.Builder?.Build() ?? collate.Value), CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.
                        IndexExpressionName(indexExpr.GetValue(), collate.Builder?.Build() ?? collate.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
