namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    
    /// <summary>
    /// Represents the node declared as 'OraClusterIndexClause'.
    /// </summary>
    public partial class OraClusterIndexClause : SqlIndexDefinition
    {
        /// <summary>
        /// The CLUSTER keyword of the clause.
        /// </summary>
        public readonly SqlKeyword Cluster;
        /// <summary>
        /// The name of the cluster.
        /// </summary>
        public readonly SqlName ClusterName;
        /// <summary>
        /// The index attributes of the clause.
        /// </summary>
        public readonly Sequence<SqlClause> IndexAttributes;
        /// <summary>
        /// The name of the node declared as 'ClusterIndexClause'.
        /// </summary>
        public const string NodeName = "ClusterIndexClause";
        #pragma warning disable CA2211
        /// <summary>
        /// Read in every constructor so the static constructor runs, and with it
        /// OraLanguageServices setup, before any instance exists.
        /// </summary>
        private static readonly Nil InitToken;
        #pragma warning restore CA2211
        static OraClusterIndexClause()
        {
            // Taking the token from OraLanguageServices forces that type's static initialization
            // when this type is first used.
            InitToken = OraLanguageServices.InitToken;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> from a list members.
        /// </summary>
        /// <param name="cluster">The member <see cref="Cluster"/> for the new node.</param>
        /// <param name="clusterName">The member <see cref="ClusterName"/> for the new node.</param>
        /// <param name="indexAttributes">The member <see cref="IndexAttributes"/> for the new node.</param>
        [ExcludeFromCodeCoverage]
        internal OraClusterIndexClause(SqlKeyword cluster, SqlName clusterName, Sequence<SqlClause> indexAttributes) : this(MemberValidation(cluster, clusterName, indexAttributes)? cluster : default(SqlKeyword), clusterName, indexAttributes, 0)
        {
        }
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cluster, SqlName clusterName, Sequence<SqlClause> indexAttributes)
        {
            // Checks members in declaration order and reports only the first null one, so Cluster
            // is named even if all three are null.
            string parameterName =
                cluster == null ? nameof(Cluster) :
                clusterName == null ? nameof(ClusterName) :
                indexAttributes == null ? nameof(IndexAttributes) :
                null;
            if (parameterName != null)
            {
                // The message names the node type while the parameter name names the missing
                // member.
                throw new ArgumentNullException(parameterName, "OraClusterIndexClause must not contain null members.");
            }
            // Returns true only so it can sit in the constructor's this(...) argument list, where
            // validation must run before the chained constructor.
            return true;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> from a list of children.
        /// </summary>
        /// <param name="cluster">The child <see cref="Cluster"/> for the new node.</param>
        /// <param name="clusterName">The child <see cref="ClusterName"/> for the new node.</param>
        /// <param name="indexAttributes">The child <see cref="IndexAttributes"/> for the new node.</param>
        /// <param name="__filler">Additional parameter.</param>
        [ExcludeFromCodeCoverage]
        protected OraClusterIndexClause(SqlKeyword cluster, SqlName clusterName, Sequence<SqlClause> indexAttributes, int __filler) : base(0)
        {
            // Touches the static field so the static constructor is guaranteed to have run, even
            // on the serializer path that skips validation.
            _ = InitToken;
            this.Cluster = cluster;
            this.ClusterName = clusterName;
            this.IndexAttributes = indexAttributes;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> from a list members.
        /// </summary>
        /// <param name="cluster">The member <see cref="Cluster"/> for the new node.</param>
        /// <param name="clusterName">The member <see cref="ClusterName"/> for the new node.</param>
        /// <param name="indexAttributes">The member <see cref="IndexAttributes"/> for the new node.</param>
        /// <param name="locationInfo">Initial location information.</param>
        [ExcludeFromCodeCoverage]
        internal OraClusterIndexClause(SqlKeyword cluster, SqlName clusterName, Sequence<SqlClause> indexAttributes, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cluster, clusterName, indexAttributes)? cluster : default(SqlKeyword), clusterName, indexAttributes)
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> from a list of children.
        /// </summary>
        /// <param name="locationInfo">Initial location information.</param>
        /// <param name="cluster">The child <see cref="Cluster"/> for the new node.</param>
        /// <param name="clusterName">The child <see cref="ClusterName"/> for the new node.</param>
        /// <param name="indexAttributes">The child <see cref="IndexAttributes"/> for the new node.</param>
        [ExcludeFromCodeCoverage]
        protected OraClusterIndexClause(ref LocationInfo locationInfo, SqlKeyword cluster, SqlName clusterName, Sequence<SqlClause> indexAttributes) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Cluster = cluster;
            this.ClusterName = clusterName;
            this.IndexAttributes = indexAttributes;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> representing an error node.
        /// </summary>
        /// <param name="locationInfo">Initial location information.</param>
        /// <param name="isError">Flag to create error node.</param>
        [ExcludeFromCodeCoverage]
        protected OraClusterIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> as an error node containing the specified sequence of <see cref="PlainAtom"/>.
        /// </summary>
        /// <param name="text">The sequence of <see cref="PlainAtom"/> to initialize this node.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraClusterIndexClause(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> as an error node with an initial location.
        /// </summary>
        /// <param name="locationInfo">Initial location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraClusterIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraClusterIndexClause"/> as an error node with content <paramref name="node"/>.
        /// </summary>
        /// <param name="node">The node to be contained as error.</param>
        [ExcludeFromCodeCoverage]
        protected OraClusterIndexClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ClusterIndexClause;
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Cluster);
                case 1: return slot.Fill(this.ClusterName);
                // The sequence fills the slot itself, unlike the single-node members that are
                // passed to slot.Fill.
                case 2: return this.IndexAttributes.Fill(ref slot);
                // Valid indexes are 0 to SlotCount - 1; that count and this switch must change
                // together.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // One slot per member: Cluster, ClusterName and IndexAttributes, in this order.
                return 3;
            }
        }
        /// <summary>
        /// Gets the node factory for OraClusterIndexClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraClusterIndexClause, Builder> Factory
        {
            // The lazy creation isn't locked, so two threads may each create a factory; both are
            // equivalent.
            get => factory ?? (factory = new NodeFactory());
        }
        /// <summary>
        /// Creates a copy of this node, replacing the members that are given.
        /// </summary>
        /// <param name="clusterName">The new <see cref="ClusterName"/>, or <see langword="null"/> to keep the current one.</param>
        /// <param name="indexAttributes">The new <see cref="IndexAttributes"/>, or <see langword="null"/> to keep the current ones.</param>
        /// <param name="trackerTokenSource">The source of the copy tracker token.</param>
        /// <returns>The new node.</returns>
        [ExcludeFromCodeCoverage]
        public OraClusterIndexClause Copy(SqlName clusterName = null, Sequence<SqlClause> indexAttributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Cluster is always taken from this node, since only ClusterName and IndexAttributes
            // can be replaced.
            OraClusterIndexClause copy = OraEmit.Instance.CreateClusterIndexClause(this.Cluster, clusterName ?? this.ClusterName, indexAttributes ?? this.IndexAttributes);
            // Records the copy against this node so later transforms can relate the new node to
            // the one it came from.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the CLUSTER keyword included, goes through the replacer context, so a
            // transform can replace any of them.
            return OraEmit.Instance.CreateClusterIndexClause(ctx.Apply<SqlKeyword>(this.Cluster), ctx.Apply<SqlName>(this.ClusterName), ctx.Apply<SqlClause>(this.IndexAttributes));
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
        /// <exclude/>
        private static NodeFactory factory;
        /// <exclude />
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraClusterIndexClause, Builder>
        {
            /// <inheritdoc />
            protected override OraClusterIndexClause CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes skip member validation and leave every member null.
                return new OraClusterIndexClause(ref location);
            }
            /// <inheritdoc />
            protected override OraClusterIndexClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraClusterIndexClause(text);
            }
            /// <summary>
            /// Creates a new <see cref="Builder"/> that extends <paramref name="node"/>.
            /// </summary>
            public override Builder CreateBuilder(OraClusterIndexClause node)
            {
                return new Builder(node);
            }
        }
        /// <exclude />
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraClusterIndexClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(OraClusterIndexClause node, SerializerContext ctx)
            {
                // Write order must match the order CreateObject reads: Cluster, ClusterName, then
                // IndexAttributes.
                ctx.Write(node.Cluster);
                ctx.Write(node.ClusterName);
                node.IndexAttributes.Serialize(ctx);
            }
            protected override OraClusterIndexClause CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not null-checked; C#
                // evaluates the reads left to right, matching the write order.
                return new OraClusterIndexClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<SqlClause>.Read(ctx), 0);
            }
        }
        /// <exclude/>
        private const long uniqueKey = 639276723779872873L;
    }
}
