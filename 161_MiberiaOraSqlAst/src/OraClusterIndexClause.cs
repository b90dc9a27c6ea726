namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    
    /// <content>
    /// This part of <see cref="T:Miberia.Ora.Sql.Ast.OraClusterIndexClause"/> contains the definition of its inner class <see cref="T:Miberia.Ora.Sql.Ast.OraClusterIndexClause.Builder"/>.
    /// </content>
    public partial class OraClusterIndexClause
    {
        /// <summary>
        /// Used to build <see cref="OraClusterIndexClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraClusterIndexClause>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for cluster_name; GetValue builds the
            /// nested builder when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlName> clusterName;
            private Sequence<Miberia.AnsiSql.AST.SqlClause> indexAttributes;
            private SequenceBuilder<Miberia.AnsiSql.AST.SqlClause> indexAttributesBuilder;
            /// <summary>
            /// Initializes a new instance of <see cref="Builder"/> that extends <paramref name="origin"/> if it is not <see langword="null"/>.
            /// </summary>
            /// <param name="origin"></param>
            public Builder(OraClusterIndexClause origin = default(OraClusterIndexClause)): base(origin)
            {
                // A null origin means the node is built from scratch through OraEmit, and every
                // member must then be set before Build.
                if (origin != null)
                {
                    this.clusterName.Value = origin.ClusterName;
                    // The origin's sequence is kept as it is; a sequence builder is made from it
                    // only when IndexAttributesBuilder is first read.
                    this.indexAttributes = origin.IndexAttributes;
                }
            }

            /// <inheritdoc />
            public override int TypeId
            {
                get
                {
                    return OraConstants.ClusterIndexClause;
                }
            }
            /// <summary>
            /// Gets or sets an instance of <see cref="SqlName"/> or <see langword="null"/>, depending on whether the cluster_name field is declared.
            /// </summary>
            public SqlName ClusterName
            {
                get => this.clusterName.Value;
                // Null is rejected even when an origin exists, so cluster_name can't be cleared
                // through this setter.
                set => this.clusterName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ClusterName value can't be null."), this);
            }

            /// <summary>
            /// Gets a builder associated to the value of cluster_name or fails if it is not already declared.
            /// </summary>
            /// <typeparam name="TNode">The type of the node within the cluster_name field.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder of the cluster_name value.</typeparam>
            /// <param name="factory">If a new builder has to be created, use this factory to create it.</param>
            /// <returns>A builder associated to the cluster_name node.</returns>
            public TBuilder GetClusterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fails if cluster_name has not been declared yet, so set ClusterName or
                // SetClusterNameBuilder first.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.clusterName);
            }

            /// <summary>
            /// Sets a <paramref name="builder"/> as the builder for the member cluster_name, which must be already defined.
            /// </summary>
            /// <typeparam name="TNode">The type of the node within the declared field cluster_name.</typeparam>
            /// <param name="builder">The builder to set for the member.</param>
            public void SetClusterNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.clusterName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a member proxy for the declared node in cluster_name, if that member is null then this method fails.
            /// </summary>
            public MemberProxy<SqlName> GetClusterNameSlot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // the builder's own slot rather than a copy.
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.clusterName);
            }
            /// <summary>
            /// Gets the builder for the <see cref="IndexAttributes"/> sequence
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlClause> IndexAttributesBuilder => this.indexAttributesBuilder ?? (this.indexAttributesBuilder = CreateSequenceBuilder(this.indexAttributes));
            /// <summary>
            /// Gets or sets an instance of <see cref="Sequence{SqlClause}"/> or <see langword="null"/>, depending on whether the index_attributes field is declared.
            /// </summary>
            public Sequence<Miberia.AnsiSql.AST.SqlClause> IndexAttributes
            {
                get => this.indexAttributes;
                set
                {
                    this.indexAttributes = value;
                    this.SetModified();
                    // Dropping the builder makes BuildImpl use the newly assigned sequence instead
                    // of a builder over the old one.
                    this.indexAttributesBuilder = null;
                }
            }

            /// <inheritdoc/>
            protected override OraClusterIndexClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, Copy keeps the origin's value for any member passed as null,
                    // so an unset sequence here keeps the origin's attributes.
                    return this.Origin.Copy(this.clusterName.GetValue(), this.indexAttributesBuilder?.Build() ?? this.indexAttributes, this.CopyTrackerToken);
                }
                // Without an origin, a missing member makes OraEmit throw ArgumentNullException,
                // which is turned into the builder's missing-member error.
                try
                {
                    return OraEmit.Instance.ClusterIndexClause(this.clusterName.GetValue(), this.indexAttributesBuilder?.Build() ?? this.indexAttributes, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
