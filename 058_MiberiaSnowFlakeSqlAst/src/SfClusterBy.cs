/*
 * Represents a Snowflake CLUSTER BY clause in a table definition: a cluster start, a BY keyword,
 * an optional left parenthesis, a comma-separated list of expressions and an optional right
 * parenthesis. The members are stored by the inherited SqlClusterBy; this subclass adds
 * Snowflake-specific construction, slot traversal, copying, replacement, serialization and a
 * Builder. Cluster, By and ElementList are required and are checked by MemberValidation in the
 * internal constructors, while the two parentheses are Option values that may be empty. The
 * Builder tracks the parentheses as nullable flags and the list either as a value or as a lazily
 * created sequence builder. It resolves them through Copy or SfEmit.ClusterBy when built.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Represents the &lt;cluster_by&gt; clause within a table definition.
    /// </summary>
    public class SfClusterBy : SqlClusterBy, ISfDdlConfigurationElement, ISfAst
    {
        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "ClusterBy";
        /// <summary>
        /// Holds SfLanguageServices.InitToken. The static constructor reads that field, so the
        /// static state of SfLanguageServices is initialized before this type is used, and every
        /// instance constructor reads this field again.
        /// </summary>
        static readonly Nil InitToken;

        static SfClusterBy()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        #region Factory

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfClusterBy, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfClusterBy, Builder>
        {
            /// <summary>
            /// Produces an error node at the given location, with no members set.
            /// </summary>
            protected override SfClusterBy CreateErrorNode(ref LocationInfo location)
            {
                return new SfClusterBy(ref location);
            }

            /// <summary>
            /// Produces an error node carrying the raw text of the failed parse.
            /// </summary>
            protected override SfClusterBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfClusterBy(text);
            }

            /// <summary>
            /// Returns a builder seeded from an existing node, so its members start as that node's
            /// values.
            /// </summary>
            public override Builder CreateBuilder(SfClusterBy node)
            {
                return new Builder(node);
            }
        }

        // Constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfClusterBy(SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar)
            : this(MemberValidation(cluster, by, elementList) ? cluster : null, by, lpar, elementList, rpar, 0)
        {
        }

        /// <summary>
        /// Reports the first null among Cluster, By and ElementList, in that order, as an
        /// ArgumentNullException. Lpar and Rpar are not checked because an empty Option is a valid
        /// value. Returning true lets the call sit inside the constructor initializer, so
        /// validation happens before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlClusterStart cluster, SqlKeyword by, Sequence<SqlExpr, SqlComma> elementList)
        {
            var nilParam = cluster == null ? "Cluster" : (by == null ? "By" : (elementList == null ? "ElementList" : null));

            if (nilParam != null)
            {
                throw new ArgumentNullException(nilParam, "SfClusterBy must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the SfClusterBy class.
        /// </summary>
        /// <param name="cluster">
        /// Value to set the Cluster member to.
        /// </param>
        /// <param name="by">
        /// Value to set the By member to.
        /// </param>
        /// <param name="lpar">
        /// Value to set the Lpar member to.
        /// </param>
        /// <param name="elementList">
        /// Value to set the ElementList member to.
        /// </param>
        /// <param name="rpar">
        /// Value to set the Rpar member to.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfClusterBy(SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar, int __filler) : base(cluster, by, lpar, elementList, rpar, 0)
        {
            _ = InitToken; // for beforefieldinit
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfClusterBy(SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cluster, by, elementList) ? cluster : null, by, lpar, elementList, rpar)
        {
        }

        /// <summary>
        /// Location-aware constructor reached after validation; it forwards the members to
        /// SqlClusterBy unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfClusterBy(ref LocationInfo locationInfo, SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar) : base(ref locationInfo, cluster, by, lpar, elementList, rpar)
        {
            _ = InitToken; // for beforefieldinit
        }

        /// <summary>
        /// Used for error nodes; the caller supplies isError, and the location-only constructor
        /// below always passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfClusterBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken; // for beforefieldinit
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfClusterBy(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken; // for beforefieldinit
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfClusterBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken; // for beforefieldinit
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfClusterBy(PlainAtom node)
            : base(node)
        {
            _ = InitToken; // for beforefieldinit

        }

        #endregion

        #region AST

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.ClusterBy;

        /// <summary>
        /// Exposes the five children in source order. Option and Sequence members fill the slot
        /// themselves, so those types handle an empty parenthesis or an empty list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Cluster);

                case 1:
                    return slot.Fill(By);

                case 2:
                    return Lpar.Fill(ref slot);

                case 3:
                    return ElementList.Fill(ref slot);

                case 4:
                    return Rpar.Fill(ref slot);

                default:
                    // Indices outside 0 to 4 are rejected; SlotCount must stay equal to the number
                    // of cases.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        #endregion

        #region Copy

        /// <summary>
        /// Each argument left null keeps this node's value, and By always comes from this node. For
        /// the parentheses, true installs a fresh punctuator and false empties the Option. For
        /// example, Copy(lpar: false) on a node with both parentheses yields a node without the
        /// left one but still with the right one, since rpar stayed null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfClusterBy Copy(SqlClusterStart cluster = null, bool? lpar = null, Sequence<SqlExpr, SqlComma> elementList = null, bool? rpar = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateClusterBy(cluster != null ? cluster : this.Cluster, this.By, lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty) : this.Lpar, elementList != null ? elementList : this.ElementList, rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty) : this.Rpar);
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the clause from the replacer's result for each child, keeping the same slot
            // order.
            return SfEmit.Instance.CreateClusterBy(ctx.Apply(Cluster), ctx.Apply(By), ctx.Apply(Lpar), ctx.Apply(ElementList), ctx.Apply(Rpar));
        }

        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfClusterBy>
        {
            /// <summary>
            /// Serialization key of this node type; existing serialized data depends on it staying
            /// the same.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key => SfClusterBy.uniqueKey;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfClusterBy node, SerializerContext ctx)
            {
                ctx.Write(node.Cluster);
                ctx.Write(node.By);
                // Option and Sequence values write themselves, including the empty case, so
                // CreateObject must read them back with the matching Read methods in this exact
                // order.
                node.Lpar.Serialize(ctx);
                node.ElementList.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfClusterBy CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, which matches the write order; the filler
                // constructor stores the results without null checks.
                return new SfClusterBy((SqlClusterStart)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Staging object for building a new clause or editing an existing one; the builder has no
        /// By member and does not track it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfClusterBy>
        {
            public Builder(SfClusterBy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.cluster.Value = origin.Cluster;

                    // Lpar is set to true only when the origin has a left parenthesis. Otherwise
                    // it stays null, which Copy treats as keeping the origin's empty Option, the
                    // same result as false.
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }

                    // The list is kept as a value; a sequence builder is made from it only if
                    // ElementListBuilder is read.
                    this.elementList = origin.ElementList;

                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId => SfConstants.ClusterBy;

            private BaseBuilder.Member<SqlClusterStart> cluster;
            public SqlClusterStart Cluster
            {
                get => cluster.Value;
                set
                {
                    // Null is rejected on assignment, so Cluster can only be missing at build time
                    // if it was never set.
                    this.cluster.SetValue(value ?? throw new ArgumentNullException("value", "Cluster value can't be null."), this);
                }
            }

            public TBuilder GetClusterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlClusterStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.cluster);
            }

            public void SetClusterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlClusterStart
            {
                this.cluster.SetBuilder(builder, this);
            }

            public MemberProxy<SqlClusterStart> GetClusterSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlClusterStart>(this, builder => ref builder.cluster);
            }

            private bool? lpar;
            /// <summary>
            /// Null means no explicit choice; true and false ask for the left parenthesis to be
            /// present or absent when built.
            /// </summary>
            public bool? Lpar
            {
                get => lpar;
                set
                {
                    lpar = value;
                    this.SetModified();
                }
            }

            private Sequence<SqlExpr, SqlComma> elementList;
            private SequenceBuilder<SqlExpr, SqlComma> elementListBuilder;

            /// <summary>
            /// Created on the first read from the current elementList; once it exists, its built
            /// result takes precedence over elementList in BuildImpl.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<SqlExpr, SqlComma> ElementListBuilder
            {
                get
                {
                    return this.elementListBuilder ?? (this.elementListBuilder = this.CreateSequenceBuilder(this.elementList));
                }
            }

            public Sequence<SqlExpr, SqlComma> ElementList
            {
                get => elementList;
                set
                {
                    elementList = value;

                    this.SetModified();
                    // Discarding the sequence builder makes BuildImpl use the newly assigned list
                    // instead of a builder made from the old one.
                    this.elementListBuilder = null;
                }
            }

            private bool? rpar;
            /// <summary>
            /// Same three-state meaning as Lpar, for the closing parenthesis.
            /// </summary>
            public bool? Rpar
            {
                get => rpar;
                set
                {
                    rpar = value;
                    this.SetModified();
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfClusterBy BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the build is a Copy. A list builder, if present, is built
                    // and wins over the stored list, and null flags keep the origin's parentheses.
                    return this.Origin.Copy(this.cluster.GetValue(), this.lpar, (this.elementListBuilder?.Build()) ?? this.elementList, this.rpar, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, SfEmit.ClusterBy assembles the node from the cluster
                        // start, the flags, the list and any comments gathered on the builder.
                        return SfEmit.Instance.ClusterBy(this.cluster.GetValue(), this.lpar, (this.elementListBuilder?.Build()) ?? this.elementList, this.rpar, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A required member that was never supplied surfaces as
                        // ArgumentNullException and is rethrown as the builder's missing-member
                        // error.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Ties this node to the Snowflake language services instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        /// <summary>
        /// Serialization key returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276724022796129L;
    }
}
