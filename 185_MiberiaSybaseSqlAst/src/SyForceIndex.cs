/*
 * Defines an immutable syntax-tree node that can act as a table-factor option and holds five
 * children in fixed order: the Force keyword, the Index keyword, a left parenthesis, the index
 * name and a right parenthesis. The normal constructors check every child for null before the base
 * constructor runs, while the error-node constructors keep only a location or raw text. Slot
 * access, Copy, Replace and the serializer all walk the children in that same order, and new nodes
 * come from SyEmit.Instance. The nested Builder lets callers change only the index name: it either
 * copies an origin node or asks SyEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyForceIndex : SyCompound, ISqlTableFactorOption
    {
        public readonly SqlKeyword Force;
        public readonly SqlKeyword Index;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName IndexName;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "ForceIndex";
        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723919705024L;

        /// <summary>
        /// The ternary exists only to run MemberValidation inside the constructor initializer. That
        /// method returns true or throws, so force always passes through unchanged, and a null
        /// child fails before any base-class work is done.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyForceIndex(SqlKeyword force, SqlKeyword index, SqlPunctuator lpar, SqlName indexName, SqlPunctuator rpar)
            : this(MemberValidation(force, index, lpar, indexName, rpar) ? force : null, index, lpar, indexName, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword force, SqlKeyword index, SqlPunctuator lpar, SqlName indexName, SqlPunctuator rpar)
        {
            // Only the first null in declaration order is reported. For example, with index and
            // rpar both null, the exception names "Index" alone.
            string missing = force == null ? "Force"
                : index == null ? "Index"
                : lpar == null ? "Lpar"
                : indexName == null ? "IndexName"
                : rpar == null ? "Rpar"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SyForceIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this unvalidated overload apart from the validating one that
        /// takes the same five nodes. The serializer calls it directly, so deserialized children
        /// are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyForceIndex(SqlKeyword force, SqlKeyword index, SqlPunctuator lpar, SqlName indexName, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Force = force;
            Index = index;
            Lpar = lpar;
            IndexName = indexName;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SyForceIndex(SqlKeyword force, SqlKeyword index, SqlPunctuator lpar, SqlName indexName, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(force, index, lpar, indexName, rpar) ? force : null, index, lpar, indexName, rpar)
        {
        }

        /// <summary>
        /// Same as the filler overload, but it passes a source location to the base with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyForceIndex(ref LocationInfo locationInfo, SqlKeyword force, SqlKeyword index, SqlPunctuator lpar, SqlName indexName, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Force = force;
            Index = index;
            Lpar = lpar;
            IndexName = indexName;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SyForceIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SyForceIndex(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location: isError is true and no child is assigned, so all
        /// five fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyForceIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyForceIndex(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SyConstants.ForceIndex; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot numbers follow source order, 0 through 4, and must stay in step with SlotCount,
            // WriteChildren and CreateObject.
            switch (index)
            {
                case 0:
                    return slot.Fill(Force);
                case 1:
                    return slot.Fill(Index);
                case 2:
                    return slot.Fill(Lpar);
                case 3:
                    return slot.Fill(IndexName);
                case 4:
                    return slot.Fill(Rpar);
                // Any index outside 0..4, negative included, is rejected.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SyForceIndex, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SyForceIndex Copy(SqlName indexName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null indexName means "keep the current one", so a copy can never have its name
            // cleared. Every other token is reused as it is.
            SyForceIndex copy = SyEmit.Instance.CreateForceIndex(Force, Index, Lpar, indexName ?? IndexName, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, and SyEmit builds a new
            // node from the results.
            return SyEmit.Instance.CreateForceIndex(
                ctx.Apply<SqlKeyword>(Force),
                ctx.Apply<SqlKeyword>(Index),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlName>(IndexName),
                ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyForceIndex, Builder>
        {
            protected override SyForceIndex CreateErrorNode(ref LocationInfo location)
            {
                return new SyForceIndex(ref location);
            }

            protected override SyForceIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyForceIndex(text);
            }

            public override Builder CreateBuilder(SyForceIndex node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SyForceIndex>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SyForceIndex node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Force);
                ctx.Write<SqlKeyword>(node.Index);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlName>(node.IndexName);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override SyForceIndex CreateObject(SerializerContext ctx)
            {
                // The Read calls must run in the same order as the Write calls in WriteChildren,
                // because each cast relies on that position.
                return new SyForceIndex(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyForceIndex>
        {
            /// <summary>
            /// The index name is the only child that the builder tracks. The keywords and
            /// parentheses are not builder members.
            /// </summary>
            private BaseBuilder.Member<SqlName> indexName;

            public Builder(SyForceIndex origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder from the origin so the getter shows the existing name
                    // before any change.
                    indexName.Value = origin.IndexName;
                }
            }

            public override int TypeId
            {
                get { return SyConstants.ForceIndex; }
            }

            public SqlName IndexName
            {
                get { return indexName.Value; }
                // Null is rejected at once, which keeps the "no null members" rule of the node.
                set { indexName.SetValue(value ?? throw new ArgumentNullException("value", "IndexName value can't be null."), this); }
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
                // The ref-returning lambda lets the proxy read and write the indexName field in
                // place, not a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.indexName);
            }

            protected override SyForceIndex BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a copy carrying the current name value. If
                    // that value is null, Copy falls back to the origin's IndexName.
                    return Origin.Copy(indexName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the index name and Comments are supplied. SyEmit
                    // provides the rest of the node.
                    return SyEmit.Instance.ForceIndex(indexName.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-argument failure from SyEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
