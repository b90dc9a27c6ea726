using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    partial class OraXMLIndexClause
    {
        /// <summary>
        /// A mutable builder that either edits an existing node through Copy or builds a new one
        /// through OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXMLIndexClause>
        {
            /// <summary>
            /// Xdb and Dot are held as Nullable&lt;bool&gt;: null means unset, and true means the
            /// token is present.
            /// </summary>
            private Nullable<Boolean> xdb;
            private Nullable<Boolean> dot;
            private Member<OraLocalXMLIndexClause> localXMLIndexClause;
            private Member<OraParallelClause> parallelClause;
            private Member<OraXMLIndexParameterClause> xMLIndexParameterClause;
            public Builder(OraXMLIndexClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Originally an Option type. However, property change to use Nullable<T>
                    if (origin.Xdb.HasValue)   
                    { 
                        this.xdb = new Nullable<Boolean>(origin.Xdb.HasValue );
                    }    
                    // Originally an Option type. However, property change to use Nullable<T>
                    if (origin.Dot.HasValue)   
                    { 
                        this.dot = new Nullable<Boolean>(origin.Dot.HasValue );
                    }    
                    // Empty Options leave the member unset, so its Value stays null.
                    if (origin.LocalXMLIndexClause.HasValue)   
                    {
                        localXMLIndexClause.Value = origin.LocalXMLIndexClause.Value;
                    }    
                    if (origin.ParallelClause.HasValue)   
                    {
                        parallelClause.Value = origin.ParallelClause.Value;
                    }    
                    if (origin.XMLIndexParameterClause.HasValue)   
                    {
                        xMLIndexParameterClause.Value = origin.XMLIndexParameterClause.Value;
                    }    
                }
            }
            public override Int32 TypeId { get { return OraConstants.XMLIndexClause; } }
            // Originally an Option type. However, property change to use Nullable<T>
            public Nullable<Boolean> Xdb
            {
                get { return this.xdb; }
                // Any assignment, even null, marks the builder modified.
                set 
                { 
                    this.xdb = value;
                    SetModified(); 
                }
            }
            // Originally an Option type. However, property change to use Nullable<T>
            public Nullable<Boolean> Dot
            {
                get { return this.dot; }
                set 
                { 
                    this.dot = value;
                    SetModified(); 
                }
            }
            
            
            public OraLocalXMLIndexClause LocalXMLIndexClause
            {
                get { return this.localXMLIndexClause.Value; }
                set { this.localXMLIndexClause.SetValue(value, this); }
            }

            /// <summary>
            /// This property returns a builder to a <see cref="OraLocalXMLIndexClause"/> node.
            /// The same builder is returned until <see cref="LocalXMLIndexClause"/> property is set, 
            /// invalidating the builder. A new builder is provided from the new value of <see cref="LocalXMLIndexClause"/>.
            /// The most derived builder <typeparamref name="TBuilder"/> is always provided.
            /// The factory to create the builder for <typeparamref name="TNode"/> is provided by the parameter <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="OraLocalXMLIndexClause"/>.</typeparam>
            /// <typeparam name="TBuilder">Builder type of <typeparamref name="TNode"/>.</typeparam>
            /// <param name="factory">Factory to produce a <typeparamref name="TBuilder"/> from <typeparamref name="TNode"/>.</param>
            /// <returns><see cref="OraLocalXMLIndexClause"/> builder.</returns>
            public TBuilder GetLocalXMLIndexClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
              where TNode : OraLocalXMLIndexClause
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The same child builder is returned until the property is set again.
                return GetBuilder(factory, ref this.localXMLIndexClause);
            }
            
            /// <summary>
            /// Sets the <see cref="LocalXMLIndexClause"/> to the node built by 
            /// the provided <typeparamref name="TBuilder"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="OraLocalXMLIndexClause"/>.</typeparam>
            /// <param name="builder">Builder of node <typeparamref name="TNode"/>.</param>
            public void SetLocalXMLIndexClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraLocalXMLIndexClause 
            {
                this.localXMLIndexClause.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{TValue}"/> for <see cref="LocalXMLIndexClause"/>
            /// in this builder.
            /// </summary>
            /// <returns><see cref="MemberProxy{TValue}">Proxy</see> to <see cref="OraLocalXMLIndexClause"/>.</returns>
            public MemberProxy<OraLocalXMLIndexClause> GetLocalXMLIndexClauseSlot()
            {
                return CreateMemberProxy(this, b => ref b.localXMLIndexClause);
            }
            
            
            public OraParallelClause ParallelClause
            {
                get { return this.parallelClause.Value; }
                set { this.parallelClause.SetValue(value, this); }
            }

            /// <summary>
            /// This property returns a builder to a <see cref="OraParallelClause"/> node.
            /// The same builder is returned until <see cref="ParallelClause"/> property is set, 
            /// invalidating the builder. A new builder is provided from the new value of <see cref="ParallelClause"/>.
            /// The most derived builder <typeparamref name="TBuilder"/> is always provided.
            /// The factory to create the builder for <typeparamref name="TNode"/> is provided by the parameter <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="OraParallelClause"/>.</typeparam>
            /// <typeparam name="TBuilder">Builder type of <typeparamref name="TNode"/>.</typeparam>
            /// <param name="factory">Factory to produce a <typeparamref name="TBuilder"/> from <typeparamref name="TNode"/>.</param>
            /// <returns><see cref="OraParallelClause"/> builder.</returns>
            public TBuilder GetParallelClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
              where TNode : OraParallelClause
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.parallelClause);
            }
            
            /// <summary>
            /// Sets the <see cref="ParallelClause"/> to the node built by 
            /// the provided <typeparamref name="TBuilder"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="OraParallelClause"/>.</typeparam>
            /// <param name="builder">Builder of node <typeparamref name="TNode"/>.</param>
            public void SetParallelClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraParallelClause 
            {
                this.parallelClause.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{TValue}"/> for <see cref="ParallelClause"/>
            /// in this builder.
            /// </summary>
            /// <returns><see cref="MemberProxy{TValue}">Proxy</see> to <see cref="OraParallelClause"/>.</returns>
            public MemberProxy<OraParallelClause> GetParallelClauseSlot()
            {
                return CreateMemberProxy(this, b => ref b.parallelClause);
            }
            
            
            public OraXMLIndexParameterClause XMLIndexParameterClause
            {
                get { return this.xMLIndexParameterClause.Value; }
                set { this.xMLIndexParameterClause.SetValue(value, this); }
            }

            /// <summary>
            /// This property returns a builder to a <see cref="OraXMLIndexParameterClause"/> node.
            /// The same builder is returned until <see cref="XMLIndexParameterClause"/> property is set, 
            /// invalidating the builder. A new builder is provided from the new value of <see cref="XMLIndexParameterClause"/>.
            /// The most derived builder <typeparamref name="TBuilder"/> is always provided.
            /// The factory to create the builder for <typeparamref name="TNode"/> is provided by the parameter <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="OraXMLIndexParameterClause"/>.</typeparam>
            /// <typeparam name="TBuilder">Builder type of <typeparamref name="TNode"/>.</typeparam>
            /// <param name="factory">Factory to produce a <typeparamref name="TBuilder"/> from <typeparamref name="TNode"/>.</param>
            /// <returns><see cref="OraXMLIndexParameterClause"/> builder.</returns>
            public TBuilder GetXMLIndexParameterClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
              where TNode : OraXMLIndexParameterClause
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.xMLIndexParameterClause);
            }
            
            /// <summary>
            /// Sets the <see cref="XMLIndexParameterClause"/> to the node built by 
            /// the provided <typeparamref name="TBuilder"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="OraXMLIndexParameterClause"/>.</typeparam>
            /// <param name="builder">Builder of node <typeparamref name="TNode"/>.</param>
            public void SetXMLIndexParameterClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraXMLIndexParameterClause 
            {
                this.xMLIndexParameterClause.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{TValue}"/> for <see cref="XMLIndexParameterClause"/>
            /// in this builder.
            /// </summary>
            /// <returns><see cref="MemberProxy{TValue}">Proxy</see> to <see cref="OraXMLIndexParameterClause"/>.</returns>
            public MemberProxy<OraXMLIndexParameterClause> GetXMLIndexParameterClauseSlot()
            {
                return CreateMemberProxy(this, b => ref b.xMLIndexParameterClause);
            }
            
            /// <summary>
            /// With an origin, members that are unset or null are passed as null, which Copy reads
            /// as keep the original. So a member on an origin can't be cleared through a null
            /// property value.
            /// </summary>
            protected override OraXMLIndexClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // localXMLIndexClause is null when the member is unset, so null is sent to
                    // mean keep; otherwise the value is wrapped in an Option.
                    return this.Origin.Copy(xdb, dot, localXMLIndexClause: localXMLIndexClause.Value == null ? (Option<OraLocalXMLIndexClause>?)null : Option.New(localXMLIndexClause.Value), parallelClause: parallelClause.Value == null ? (Option<OraParallelClause>?)null : Option.New(parallelClause.Value), xMLIndexParameterClause: xMLIndexParameterClause.Value == null ? (Option<OraXMLIndexParameterClause>?)null : Option.New(xMLIndexParameterClause.Value), trackerTokenSource: this.CopyTrackerToken);
                }
                // Without an origin, the node is built from scratch and keeps the builder's
                // comments.
                try
                {
                    return OraEmit.Instance.XMLIndexClause(xdb, dot, localXMLIndexClause: localXMLIndexClause.Value, parallelClause: parallelClause.Value, xMLIndexParameterClause: xMLIndexParameterClause.Value, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex); 
                }
            }
        }
    }
}
