/*
 * Mutable builder for the DEPENDS ON EXTENSION node. It tracks the optional NO as a nullable bool
 * and the extension name as a builder member. BuildImpl either copies an origin node with these
 * values or emits a new node. In the second case, an ArgumentNullException from the emitter
 * becomes a missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

///<summary>
/// Per-routine DEPENDS ON EXTENSION.
///</summary>
///<remarks>
///SYNTAX ::= No? Depends On Extension ExtensionName
///</remarks>
partial class PgDependsOnExtension
{

    [ExcludeFromCodeCoverage]
    public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PgDependsOnExtension>
    {
        #region Members
        /// <summary>
        /// Null means no choice has been made. When an origin is copied, null keeps the origin's
        /// NO, true forces NO and false drops it.
        /// </summary>
        private bool? no;

        private BaseBuilder.Member<SqlName> extensionName; 
        #endregion

        #region Constructors
        public Builder(PgDependsOnExtension origin = null) : base(origin)
        {
            if(origin != null)
            {
                // HasValue itself is assigned here. An origin that has NO sets the flag to true,
                // and one without NO leaves it null, which Copy reads as "keep as is".
                if (origin.No.HasValue) no = origin.No.HasValue;
                this.extensionName.Value = origin.ExtensionName;
            }
        }
        #endregion

        #region Properties
        public override int TypeId
        {
            get
            {
                return PgConstants.DependsOnExtension;
            }
        }

        public bool? No
        {
            get { return this.no; }
            
            set 
            {
                this.no = value;
                // Unlike the name member, this plain field has to mark the builder modified
                // explicitly.
                this.SetModified();
            }
        }

        public SqlName ExtensionName
        {
            get { return this.extensionName.Value; }
            
            set 
            {
                // A null value is rejected here, at assignment, rather than at build time.
                this.extensionName.SetValue(value ?? throw new ArgumentNullException("value", "ExtensionName value can't be null."), this);
            }
        }
        #endregion
        #region Methods
        public TBuilder GetExtensionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.extensionName);
        }

        public void SetExtensionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            this.extensionName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetExtensionNameSlot()
        {
            // The ref-returning lambda lets the proxy reach this builder's field itself.
            return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.extensionName);
        }

        protected override PgDependsOnExtension BuildImpl()
        {
            if ( this.Origin != null )
            {
                // Example: for an origin with NO and No set to false, this calls Copy(false, ...),
                // which produces a node without NO.
                return this.Origin.Copy(no, extensionName.GetValue(), this.CopyTrackerToken);
            }
            try
            {
                // Without an origin, the nullable flag is passed to the emitter as it stands,
                // together with the comments.
                return PgEmit.Instance.DependsOnExtension(extensionName.GetValue(), no, this.Comments);
            }
            catch ( ArgumentNullException e )
            {
                throw this.GetMissingMemberException(e);
            }
        }
        #endregion
    }
}
