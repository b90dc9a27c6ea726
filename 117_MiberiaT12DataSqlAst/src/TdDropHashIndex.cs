/*
 * Represents a parsed DROP HASH INDEX statement as an immutable syntax-tree node with three
 * keyword children and an index name. The validating constructors check all four children and
 * throw on the first null one. The other constructors store their arguments as given and serve
 * deserialization and error nodes. GetSlot, the Serializer and Replace all walk the children in
 * the same order. The nested Builder edits only the index name; it either copies an origin node or
 * asks TdEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    [CategoryAttribute("DDL")]
    [GrammarElement("DROP HASH INDEX")]
    public class TdDropHashIndex : SqlDataDefinitionLanguage, IT12DataAst
    {
        /// <summary>
        /// Children in source order; GetSlot indexes, Serializer write/read order and Replace
        /// arguments all follow this sequence, so changing it in one place requires changing it
        /// everywhere.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Hash;
        public readonly SqlKeyword Index;
        public readonly SqlName IndexName;

        public const string NodeName = "DropHashIndex";

        /// <summary>
        /// The static constructor copies this from TdLanguageServices.InitToken, and every instance
        /// constructor reads it, so TdLanguageServices is touched before any node is created.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, identifying this node type in serialized data; it must
        /// not change or collide with another node's key.
        /// </summary>
        private const long uniqueKey = 639276723624015108L;

        /// <summary>
        /// MemberValidation runs before chaining: it either throws or returns true, so drop passes
        /// through unchanged. The trailing 0 only selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropHashIndex(SqlKeyword drop, SqlKeyword hash, SqlKeyword index, SqlName indexName)
            : this(MemberValidation(drop, hash, index, indexName) ? drop : null, hash, index, indexName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword hash, SqlKeyword index, SqlName indexName)
        {
            // Checks go in declaration order, so only the first null is reported; with hash and
            // indexName both null, the exception names "Hash".
            string missing = drop is null ? "Drop"
                : hash is null ? "Hash"
                : index is null ? "Index"
                : indexName is null ? "IndexName"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdDropHashIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without null checks; the extra int only distinguishes this overload
        /// from the internal one. Serializer.CreateObject uses it, so deserialized children are not
        /// validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropHashIndex(SqlKeyword drop, SqlKeyword hash, SqlKeyword index, SqlName indexName, int __filler)
            : base(0)
        {
            _ = InitToken;
            Drop = drop;
            Hash = hash;
            Index = index;
            IndexName = indexName;
        }

        /// <summary>
        /// Same validate-then-chain pattern as the first constructor, but it also records source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropHashIndex(SqlKeyword drop, SqlKeyword hash, SqlKeyword index, SqlName indexName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, hash, index, indexName) ? drop : null, hash, index, indexName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDropHashIndex(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword hash, SqlKeyword index, SqlName indexName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Drop = drop;
            Hash = hash;
            Index = index;
            IndexName = indexName;
        }

        /// <summary>
        /// Leaves all four children null; used for nodes whose error state is given by isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropHashIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDropHashIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory; it always passes isError true and sets no
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropHashIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDropHashIndex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        static TdDropHashIndex()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DropHashIndex;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot numbers 0 to 3 map to Drop, Hash, Index and IndexName, matching SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Hash);
                case 2:
                    return slot.Fill(Index);
                case 3:
                    return slot.Fill(IndexName);
                default:
                    // Any index outside 0..3 (SlotCount is 4) is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<TdDropHashIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The three keywords are reused and only the name can be replaced; passing null keeps the
        /// current IndexName. TrackCopy then links the copy through the optional tracker token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropHashIndex Copy(SqlName indexName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDropHashIndex copy = TdEmit.Instance.CreateDropHashIndex(Drop, Hash, Index, indexName ?? IndexName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply in slot order, and the results are rebuilt into a new
        /// node rather than changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDropHashIndex(
                ctx.Apply<SqlKeyword>(Drop),
                ctx.Apply<SqlKeyword>(Hash),
                ctx.Apply<SqlKeyword>(Index),
                ctx.Apply<SqlName>(IndexName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropHashIndex, Builder>
        {
            protected override TdDropHashIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropHashIndex(ref location);
            }

            protected override TdDropHashIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropHashIndex(text);
            }

            public override Builder CreateBuilder(TdDropHashIndex node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDropHashIndex>
        {
            /// <summary>
            /// Uses the type-wide key so the stream can be matched back to this serializer.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdDropHashIndex node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Drop);
                ctx.Write<SqlKeyword>(node.Hash);
                ctx.Write<SqlKeyword>(node.Index);
                ctx.Write<SqlName>(node.IndexName);
            }

            /// <summary>
            /// Reads the four children in the exact order WriteChildren wrote them, then uses the
            /// unchecked constructor.
            /// </summary>
            protected override TdDropHashIndex CreateObject(SerializerContext ctx)
            {
                return new TdDropHashIndex(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropHashIndex>
        {
            /// <summary>
            /// Only the index name is editable; the Drop, Hash and Index keywords are never held by
            /// the builder.
            /// </summary>
            private BaseBuilder.Member<SqlName> indexName;

            public Builder(TdDropHashIndex origin = null)
                : base(origin)
            {
                // When editing an existing node, the name starts as the origin's, so building
                // without changes yields an equivalent copy.
                if (origin is not null)
                {
                    indexName.Value = origin.IndexName;
                }
            }

            public override int TypeId => TdConstants.DropHashIndex;

            public SqlName IndexName
            {
                get => indexName.Value;
                // A null name is rejected at assignment time instead of at build time.
                set => indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this);
            }

            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexName);
            }

            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                indexName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetIndexNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(
                    this,
                    new BaseBuilder.MemberAccessor<SqlName, Builder>(b => ref b.indexName));
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's keywords and swaps in the builder's name.
            /// Without one, TdEmit.DropHashIndex creates the node from the name and Comments. An
            /// ArgumentNullException there, such as when IndexName was never set, is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override TdDropHashIndex BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(indexName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.DropHashIndex(indexName.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
