using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    partial class OraXmlSchema
    {
        /// <summary>
        /// Builder for OraXmlSchema; only the URL can be set, and the keyword comes from the origin
        /// or from OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlSchema>
        {
            private Member<SqlExpr> xmlSchemaURL;
            public Builder(OraXmlSchema origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the URL from the origin, so Copy gets a URL that isn't null.
                    xmlSchemaURL.Value = origin.XmlSchemaURL;
                }
            }
            public override Int32 TypeId { get { return OraConstants.XmlSchema; } }
            
            public SqlExpr XmlSchemaURL
            {
                get { return this.xmlSchemaURL.Value; }
                // Assigning null throws right away instead of failing when the node is built.
                set { this.xmlSchemaURL.SetValue(value ?? throw new ArgumentNullException(nameof(value), "XmlSchemaURL value can't be null."), this); }
            }

            /// <summary>
            /// This property returns a builder to a <see cref="SqlExpr"/> node.
            /// The same builder is returned until <see cref="XmlSchemaURL"/> property is set, 
            /// invalidating the builder. A new builder is provided from the new value of <see cref="XmlSchemaURL"/>.
            /// The most derived builder <typeparamref name="TBuilder"/> is always provided.
            /// The factory to create the builder for <typeparamref name="TNode"/> is provided by the parameter <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="SqlExpr"/>.</typeparam>
            /// <typeparam name="TBuilder">Builder type of <typeparamref name="TNode"/>.</typeparam>
            /// <param name="factory">Factory to produce a <typeparamref name="TBuilder"/> from <typeparamref name="TNode"/>.</param>
            /// <returns><see cref="SqlExpr"/> builder.</returns>
            public TBuilder GetXmlSchemaURLBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
              where TNode : SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.xmlSchemaURL);
            }
            
            /// <summary>
            /// Sets the <see cref="XmlSchemaURL"/> to the node built by 
            /// the provided <typeparamref name="TBuilder"/>.
            /// </summary>
            /// <typeparam name="TNode">Node type of the member. Derived from <see cref="SqlExpr"/>.</typeparam>
            /// <param name="builder">Builder of node <typeparamref name="TNode"/>.</param>
            public void SetXmlSchemaURLBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr 
            {
                this.xmlSchemaURL.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{TValue}"/> for <see cref="XmlSchemaURL"/>
            /// in this builder.
            /// </summary>
            /// <returns><see cref="MemberProxy{TValue}">Proxy</see> to <see cref="SqlExpr"/>.</returns>
            public MemberProxy<SqlExpr> GetXmlSchemaURLSlot()
            {
                return CreateMemberProxy(this, b => ref b.xmlSchemaURL);
            }
            
            /// <summary>
            /// With an origin, an unset URL becomes null and Copy reads that as keep the original.
            /// </summary>
            protected override OraXmlSchema BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(xmlSchemaURL: xmlSchemaURL.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin and with no URL set, OraEmit throws ArgumentNullException,
                    // which becomes a missing-member error.
                    return OraEmit.Instance.XmlSchema(xmlSchemaURL.GetValue(), comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex); 
                }
            }
        }
    }
}
