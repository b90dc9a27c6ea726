/*
 * Models a map-creation statement as a syntax tree node with nine children. Four are keywords, one
 * is an operator, two are names (sparse and contiguous map) and one is an expression (the AMP
 * map). Nodes come from validating internal constructors, from Builder, or from Serializer, which
 * reads the children back in write order through an unvalidated constructor. Only the two names
 * and the expression can be changed: through Copy's optional arguments, through Replace, or
 * through Builder's members, while the keywords and operator are always carried over. The static
 * constructor reads TdLanguageServices.InitToken, so that type is initialized before any node of
 * this type is used.
 */
using System;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCreateMap : SqlDataDefinitionLanguage
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Map;
        public readonly SqlName SparseMapName;
        public readonly SqlKeyword From;
        public readonly SqlName ContiguousMapName;
        public readonly TdKeyword Sparse;
        public readonly TdKeyword AmpCount;
        public readonly SqlOperator Assign;
        public readonly SqlExpr AmpMap;
        public const string NodeName = "CreateMap";
        /// <summary>
        /// Holds TdLanguageServices.InitToken. Every instance constructor reads it, which ties node
        /// creation to this class's static initialization.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623997755L;

        /// <summary>
        /// Reading a static field of TdLanguageServices makes that type's static initialization run
        /// first, before any TdCreateMap is constructed.
        /// </summary>
        static TdCreateMap()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Validates all nine children within the constructor initializer, so a null child throws
        /// before any field is set. The ternary forwards create only because validation returned
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateMap(SqlKeyword create, SqlKeyword map, SqlName sparseMapName, SqlKeyword from, SqlName contiguousMapName, TdKeyword sparse, TdKeyword ampCount, SqlOperator assign, SqlExpr ampMap)
            : this(MemberValidation(create, map, sparseMapName, from, contiguousMapName, sparse, ampCount, assign, ampMap) ? create : null, map, sparseMapName, from, contiguousMapName, sparse, ampCount, assign, ampMap, 0)
        {
        }

        /// <summary>
        /// Tests the children in declaration order and throws for the first null one only. For
        /// example, with both Map and From null the exception names "Map". It returns true so it
        /// fits inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword map, SqlName sparseMapName, SqlKeyword from, SqlName contiguousMapName, TdKeyword sparse, TdKeyword ampCount, SqlOperator assign, SqlExpr ampMap)
        {
            string missing = create is null ? "Create"
                : map is null ? "Map"
                : sparseMapName is null ? "SparseMapName"
                : from is null ? "From"
                : contiguousMapName is null ? "ContiguousMapName"
                : sparse is null ? "Sparse"
                : ampCount is null ? "AmpCount"
                : assign is null ? "Assign"
                : ampMap is null ? "AmpMap"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdCreateMap must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated assignment path. The trailing int only selects this overload, and
        /// Serializer.CreateObject depends on it to rebuild nodes exactly as stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateMap(SqlKeyword create, SqlKeyword map, SqlName sparseMapName, SqlKeyword from, SqlName contiguousMapName, TdKeyword sparse, TdKeyword ampCount, SqlOperator assign, SqlExpr ampMap, int __filler)
            : base(0)
        {
            _ = InitToken;
            Create = create;
            Map = map;
            SparseMapName = sparseMapName;
            From = from;
            ContiguousMapName = contiguousMapName;
            Sparse = sparse;
            AmpCount = ampCount;
            Assign = assign;
            AmpMap = ampMap;
        }

        [ExcludeFromCodeCoverage]
        internal TdCreateMap(SqlKeyword create, SqlKeyword map, SqlName sparseMapName, SqlKeyword from, SqlName contiguousMapName, TdKeyword sparse, TdKeyword ampCount, SqlOperator assign, SqlExpr ampMap, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, map, sparseMapName, from, contiguousMapName, sparse, ampCount, assign, ampMap) ? create : null, map, sparseMapName, from, contiguousMapName, sparse, ampCount, assign, ampMap)
        {
        }

        /// <summary>
        /// Same assignment as the filler constructor, but it also records a source location and
        /// tells the base class this is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateMap(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword map, SqlName sparseMapName, SqlKeyword from, SqlName contiguousMapName, TdKeyword sparse, TdKeyword ampCount, SqlOperator assign, SqlExpr ampMap)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Create = create;
            Map = map;
            SparseMapName = sparseMapName;
            From = from;
            ContiguousMapName = contiguousMapName;
            Sparse = sparse;
            AmpCount = ampCount;
            Assign = assign;
            AmpMap = ampMap;
        }

        /// <summary>
        /// Error and text-only constructors assign no children, so all nine fields stay null on
        /// those nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateMap(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCreateMap(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCreateMap(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateMap(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CreateMap;

        /// <summary>
        /// Slots follow declaration order from 0 to 8. Keywords and the operator go in as Atom,
        /// while the two names and the expression go in as ICompound. An index outside 0–8 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Create);
                case 1:
                    return slot.Fill((Atom)Map);
                case 2:
                    return slot.Fill((ICompound)SparseMapName);
                case 3:
                    return slot.Fill((Atom)From);
                case 4:
                    return slot.Fill((ICompound)ContiguousMapName);
                case 5:
                    return slot.Fill((Atom)Sparse);
                case 6:
                    return slot.Fill((Atom)AmpCount);
                case 7:
                    return slot.Fill((Atom)Assign);
                case 8:
                    return slot.Fill((ICompound)AmpMap);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        [ExcludeFromCodeCoverage]
        public static Factory<TdCreateMap, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each override argument that is null keeps this node's own child. For example,
        /// Copy(ampMap: e) keeps both names but swaps in e. The keywords and the operator always
        /// come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCreateMap Copy(SqlName sparseMapName = null, SqlName contiguousMapName = null, SqlExpr ampMap = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdCreateMap copy = TdEmit.Instance.CreateCreateMap(Create, Map, sparseMapName ?? SparseMapName, From, contiguousMapName ?? ContiguousMapName, Sparse, AmpCount, Assign, ampMap ?? AmpMap);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every child, keywords and operator included, through the replacer context in slot
        /// order, then builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCreateMap(
                ctx.Apply<SqlKeyword>(Create),
                ctx.Apply<SqlKeyword>(Map),
                ctx.Apply<SqlName>(SparseMapName),
                ctx.Apply<SqlKeyword>(From),
                ctx.Apply<SqlName>(ContiguousMapName),
                ctx.Apply<TdKeyword>(Sparse),
                ctx.Apply<TdKeyword>(AmpCount),
                ctx.Apply<SqlOperator>(Assign),
                ctx.Apply<SqlExpr>(AmpMap));
        }

        /// <summary>
        /// Ties the node to the T12 data language services instance rather than to a generic SQL
        /// one.
        /// </summary>
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateMap, Builder>
        {
            protected override TdCreateMap CreateErrorNode(ref LocationInfo location)
            {
                return new TdCreateMap(ref location);
            }

            protected override TdCreateMap CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCreateMap(text);
            }

            public override Builder CreateBuilder(TdCreateMap node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCreateMap>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdCreateMap node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Create);
                ctx.Write<SqlKeyword>(node.Map);
                ctx.Write<SqlName>(node.SparseMapName);
                ctx.Write<SqlKeyword>(node.From);
                ctx.Write<SqlName>(node.ContiguousMapName);
                ctx.Write<TdKeyword>(node.Sparse);
                ctx.Write<TdKeyword>(node.AmpCount);
                ctx.Write<SqlOperator>(node.Assign);
                ctx.Write<SqlExpr>(node.AmpMap);
            }

            /// <summary>
            /// The nine reads must match the order in WriteChildren exactly. Reordering either
            /// method would cast children into the wrong slots or fail the casts.
            /// </summary>
            protected override TdCreateMap CreateObject(SerializerContext ctx)
            {
                return new TdCreateMap(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateMap>
        {
            /// <summary>
            /// The builder tracks only the three replaceable children. The keywords and the
            /// operator are not members here.
            /// </summary>
            private BaseBuilder.Member<SqlName> sparseMapName;
            private BaseBuilder.Member<SqlName> contiguousMapName;
            private BaseBuilder.Member<SqlExpr> ampMap;

            /// <summary>
            /// With an origin, the three members are seeded from it, so an unchanged builder
            /// reproduces the origin's names and expression.
            /// </summary>
            public Builder(TdCreateMap origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    sparseMapName.Value = origin.SparseMapName;
                    contiguousMapName.Value = origin.ContiguousMapName;
                    ampMap.Value = origin.AmpMap;
                }
            }

            public override int TypeId => TdConstants.CreateMap;

            public SqlName SparseMapName
            {
                get => sparseMapName.Value;
                // Null is rejected with an ArgumentNullException, so a member can be set to a node
                // but not cleared back to null through this setter.
                set => sparseMapName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SparseMapName value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the sparse map name produced by the given factory, tied
            /// to this builder's member slot.
            /// </summary>
            public TBuilder GetSparseMapNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref sparseMapName);
            }

            public void SetSparseMapNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Stores a builder for the member instead of a finished node. The cast assumes a
                // builder for a SqlName subtype can stand in as an IAstBuilder of SqlName.
                sparseMapName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetSparseMapNameSlot()
            {
                // The proxy reaches the member through a ref-returning lambda, so reads and writes
                // act on this builder's own field.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.sparseMapName);
            }

            public SqlName ContiguousMapName
            {
                get => contiguousMapName.Value;
                set => contiguousMapName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ContiguousMapName value can't be null."), this);
            }

            public TBuilder GetContiguousMapNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref contiguousMapName);
            }

            public void SetContiguousMapNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                contiguousMapName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetContiguousMapNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.contiguousMapName);
            }

            public SqlExpr AmpMap
            {
                get => ampMap.Value;
                set => ampMap.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AmpMap value can't be null."), this);
            }

            public TBuilder GetAmpMapBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref ampMap);
            }

            public void SetAmpMapBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                ampMap.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetAmpMapSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.ampMap);
            }

            /// <summary>
            /// With an origin, the current member values go through Copy, which keeps the origin's
            /// keywords and operator. Without one, the three members and the comments go to
            /// TdEmit.Instance.CreateMap, and an ArgumentNullException there is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdCreateMap BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(sparseMapName.GetValue(), contiguousMapName.GetValue(), ampMap.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.CreateMap(sparseMapName.GetValue(), contiguousMapName.GetValue(), ampMap.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }


}
