/*
 * Collects a replacement ForOrFrom keyword for a TSqlExternalProvider and turns it into a node in
 * BuildImpl. When the builder has an origin node, the build copies that origin and keeps its
 * External and Provider keywords. Without an origin, it creates a fresh node through TSqlEmit from
 * the collected keyword and the builder's comments.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;


    public partial class TSqlExternalProvider : TSqlCompound
    {
        #region Builder

        /// <summary>
        ///   Builder class for ExternalProvider
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlExternalProvider>
        {
            private TSqlForOrFromKeyword forOrFrom;

            /// <summary>
            /// Seeds forOrFrom from the origin, so reading ForOrFrom on an editing builder returns
            /// the origin's current value. A null origin leaves the field null until it is set.
            /// </summary>
            public Builder(TSqlExternalProvider origin = null) : base(origin)
            {
                if (origin != null)
                {
                    forOrFrom = origin.ForOrFrom;
                }

            }

            /// <summary>
            /// Gets an identifier for kind of node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return TSqlConstants.ExternalProvider; } }


        #region Member:ForOrFrom

            /// <summary>
            ///   Gets or sets the 'ForOrFrom' member
            /// </summary>
            /// <value>
            /// A <return>Node{AnsiSql.AST.TSqlForOrFromKeyword}"/>
            /// </value>
            /// <exception cref="ArgumentNullException"><paramref name="value"/> is null and the original node is not nullable.
            public TSqlForOrFromKeyword ForOrFrom
            {
                get
                {
                    return this.forOrFrom;
                }
                set
                {
                    // Null is rejected only when the builder has no origin, because BuildImpl's
                    // Copy call then substitutes the origin's own ForOrFrom for a null field.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "ForOrFrom value can't be null.");
                    }
                    this.forOrFrom = value;
                    this.SetModified();
                }
            }

        #endregion

            /// <summary>
            /// builds the final node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlExternalProvider BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy uses forOrFrom ?? origin.ForOrFrom, so an unset field leaves the
                    // origin's keyword in place.
                    return this.Origin.Copy(this.forOrFrom, base.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.ExternalProvider(
                    this.forOrFrom, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node is rethrown in the
                    // form the base builder gives for missing members.
                    throw base.GetMissingMemberException(e);
                }
            }
        }

        #endregion

    }

}
