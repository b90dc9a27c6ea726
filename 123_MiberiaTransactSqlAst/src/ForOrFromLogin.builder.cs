/*
 * Collects the parts of a TSqlForOrFromLogin that may change, ForOrFrom and LoginName, and builds
 * a node from them in BuildImpl. The Login keyword is not held here; when an origin node is being
 * edited, Login comes from that origin through Copy. ForOrFrom is kept as a plain field, while
 * LoginName is kept in a BaseBuilder.Member so it can carry either a node value or a nested
 * builder. Without an origin, the node comes from TSqlEmit, and an ArgumentNullException surfaces
 * as the base builder's missing-member exception.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;

    using Miberia.AnsiSql.AST;


    public partial class TSqlForOrFromLogin : TSqlCompound
    {
        #region Builder

        /// <summary>
        ///   Builder class for ForOrFromLogin
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlForOrFromLogin>
        {
            private TSqlForOrFromKeyword forOrFrom;
            /// <summary>
            /// Set either as a value through LoginName or as a builder through SetLoginNameBuilder
            /// or GetLoginNameBuilder. BuildImpl reads it only through GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlName> loginName;

            /// <summary>
            /// Copies both editable members from the origin, so the getters on an editing builder
            /// return the origin's current values.
            /// </summary>
            public Builder(TSqlForOrFromLogin origin = null) : base(origin)
            {
                if (origin != null)
                {
                    forOrFrom = origin.ForOrFrom;
                    this.loginName.Value = origin.LoginName;
                }

            }

            /// <summary>
            /// Gets an identifier for kind of node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return TSqlConstants.ForOrFromLogin; } }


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
                    // Null is accepted only when there is an origin, because Copy then falls back
                    // to the origin's ForOrFrom.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "ForOrFrom value can't be null.");
                    }
                    this.forOrFrom = value;
                    this.SetModified();
                }
            }

        #endregion

        #region Member:LoginName

            /// <summary>
            /// Gets or sets the 'LoginName' member.
            /// </summary>
            /// <value>
            /// A <return>Node{Miberia.AnsiSql.AST.SqlName}"/>
            /// </value>
            /// <exception cref="ArgumentNullException"><paramref name="value"/> is null and the original node is not nullable.
            public Miberia.AnsiSql.AST.SqlName LoginName
            {
                get { return this.loginName.Value; }
                // Unlike ForOrFrom, null is rejected here whether or not an origin exists.
                set { this.loginName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LoginName value can't be null."), this); }
            }
            /// <summary>
            /// Gets a builder slot for the 'LoginName' member.
            /// </summary>
            public TBuilder GetLoginNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so the base builder's GetBuilder works on
                // this builder's own loginName field rather than on a copy.
                return base.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref loginName);
            }
            public void SetLoginNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.loginName.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetLoginNameSlot()
            {
                // The lambda returns a ref to the field, so the proxy reads and writes this
                // builder's loginName in place.
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.loginName);
            }

        #endregion

            /// <summary>
            /// builds the final node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlForOrFromLogin BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy replaces each null argument with the origin's value and always keeps
                    // the origin's Login keyword.
                    return this.Origin.Copy(this.forOrFrom, this.loginName.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.ForOrFromLogin(
                    this.forOrFrom, this.loginName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }

        #endregion

    }

}
