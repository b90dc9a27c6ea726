/*
 * Wraps one cluster-by clause as an immutable view specification node. Nodes come from the
 * constructors, from Copy and Replace (which go through SfEmit), from the Builder, or from the
 * nested Serializer. Every constructor reads a static token that is taken from SfLanguageServices,
 * so that type has been initialized before any node exists. The single child sits in slot 0 and is
 * the only member written and read by serialization.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfViewClusterBy : SqlViewSpecification
    {
        public readonly SqlClusterBy ClusterBy;

        public const string NodeName = "ViewClusterBy";

        #region ' Generated Code '
        /// <summary>
        /// MemberValidation runs in the initializer and throws before the filler constructor
        /// assigns anything when clusterBy is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfViewClusterBy(SqlClusterBy clusterBy) : this(MemberValidation(clusterBy) ? clusterBy : default, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlClusterBy clusterBy)
        {
            var paramName = clusterBy == null ? "ClusterBy" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "SfViewClusterBy must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SfViewClusterBy(SqlClusterBy clusterBy, int __filler) : base(0)
        {
            // Reading the static field ties construction to this class's static constructor, which
            // in turn touches SfLanguageServices.InitToken; the local itself is not used.
            Nil initToken = InitToken;

            this.ClusterBy = clusterBy;
        }

        [ExcludeFromCodeCoverage]
        internal SfViewClusterBy(SqlClusterBy clusterBy, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clusterBy) ? clusterBy : default) { }

        [ExcludeFromCodeCoverage]
        protected SfViewClusterBy(ref LocationInfo locationInfo, SqlClusterBy clusterBy) : base(ref locationInfo, false)
        {
            Nil initToken = InitToken;

            this.ClusterBy = clusterBy;
        }

        /// <summary>
        /// This and the following constructors leave ClusterBy unset and serve error nodes built
        /// from a location or from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfViewClusterBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfViewClusterBy(Sequence<PlainAtom> text) : base(text)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfViewClusterBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfViewClusterBy(PlainAtom node) : base(node)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ViewClusterBy; } }

        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ClusterBy);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SfViewClusterBy, SfViewClusterBy.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The arguments are parts of the inner cluster-by node, not of this node: they go to
        /// ClusterBy.Copy, where null presumably keeps each part, and the result is wrapped in a
        /// new view node. The tracker source is passed to both copies, so the inner node and the
        /// wrapper are both tracked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfViewClusterBy Copy(SqlClusterStart cluster = null, bool? lpar = null, Sequence<SqlExpr, SqlComma> elementList = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result__ = SfEmit.Instance.CreateViewClusterBy(ClusterBy.Copy(cluster, lpar, elementList, rpar, trackerTokenSource));
            this.TrackCopy(__result__, trackerTokenSource);
            return __result__;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Only the inner clause is replaced; the wrapper is rebuilt through SfEmit around the
            // result.
            return SfEmit.Instance.CreateViewClusterBy(ctx.Apply(ClusterBy));
        }

        /// <summary>
        /// Ties this node to the SnowFlake language services rather than to those of the base
        /// specification type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfViewClusterBy, SfViewClusterBy.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SfViewClusterBy CreateErrorNode(ref LocationInfo location)
            {
                return new SfViewClusterBy(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SfViewClusterBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfViewClusterBy(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfViewClusterBy node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfViewClusterBy>
        {
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfViewClusterBy node, SerializerContext ctx)
            {
                ctx.Write(node.ClusterBy);
            }

            /// <summary>
            /// Uses the filler constructor, so no null check runs on the clause read back from the
            /// stream.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SfViewClusterBy CreateObject(SerializerContext ctx)
            {
                return new SfViewClusterBy((SqlClusterBy)ctx.Read(), 0);
            }
        }

        private static readonly Nil InitToken;
        /// <summary>
        /// Runs before the first instance or static member use and copies the token from
        /// SfLanguageServices, which forces that type's static initialization.
        /// </summary>
        static SfViewClusterBy()
        {
            InitToken = SfLanguageServices.InitToken;
        }
        private static NodeFactory factory;
        private const long uniqueKey = 639276724022851431L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfViewClusterBy>
        {
            /// <summary>
            /// Takes the clause from origin when one is given; otherwise the clause stays unset
            /// until it is assigned or a builder is attached.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SfViewClusterBy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    clusterBy.Value = origin.ClusterBy;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return SfConstants.ViewClusterBy; } }

            private Member<SqlClusterBy> clusterBy;
            public SqlClusterBy ClusterBy
            {
                get { return this.clusterBy.Value; }
                set { this.clusterBy.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ClusterBy value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetClusterByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlClusterBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.clusterBy);
            }

            /// <summary>
            /// Shortcut for the general overload using SqlClusterBy's own factory, so the result is
            /// a plain SqlClusterBy.Builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SqlClusterBy.Builder GetClusterByBuilder()
            {
                return GetClusterByBuilder(SqlClusterBy.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetClusterByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlClusterBy
            {
                this.clusterBy.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlClusterBy> GetClusterBySlot()
            {
                return CreateMemberProxy<Builder, SqlClusterBy>(this, builder => ref builder.clusterBy);
            }

            /// <summary>
            /// Unlike builders that copy from their origin, this one always creates a new node from
            /// the current clause value; an unset clause surfaces as the missing-member exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SfViewClusterBy BuildImpl()
            {
                try
                {
                    return SfEmit.Instance.ViewClusterBy(clusterBy.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
