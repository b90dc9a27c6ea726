/*
 * Mutable builder for the VALIDATE CONSTRAINT node. It holds a single constraint-name member,
 * which is seeded from an existing node when one is given. BuildImpl turns that member back into
 * an immutable node in one of two ways. With an origin, the result is a copy of the origin
 * carrying the current name. Without one, a new node is emitted, and a null-argument failure is
 * reported as a missing member.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

///<summary>
/// VALIDATE CONSTRAINT inside ALTER TABLE.
///</summary>
///<remarks>
///SYNTAX ::= Validate ConstraintName 
///</remarks>
partial class PgAlterTableValidateConstraint
{

    [ExcludeFromCodeCoverage]
    public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PgAlterTableValidateConstraint>
    {
        #region Members

        /// <summary>
        /// Holds the constraint name either as a value or as a nested child builder. The Get/Set
        /// builder methods and the slot proxy all work on this one field.
        /// </summary>
        private BaseBuilder.Member<SqlConstraintNameDefinition> constraintName; 
        #endregion

        #region Constructors
        public Builder(PgAlterTableValidateConstraint origin = null) : base(origin)
        {
            if(origin != null)
            {
                // Seeding from the origin means a builder with no edits rebuilds with the origin's
                // constraint name.
                this.constraintName.Value = origin.ConstraintName;
            }
        }
        #endregion

        #region Properties
        public override int TypeId
        {
            get
            {
                // Returns the same constant as the node's AstType.
                return PgConstants.AlterTableValidateConstraint;
            }
        }

        public SqlConstraintNameDefinition ConstraintName
        {
            get { return this.constraintName.Value; }
            
            set 
            {
                // A null value is rejected here, at assignment, rather than later at build time.
                this.constraintName.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintName value can't be null."), this);
            }
        }
        #endregion
        #region Methods
        public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.constraintName);
        }

        public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition
        {
            this.constraintName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot()
        {
            // The ref-returning lambda gives the proxy access to this builder's field itself, not
            // to a copy of its current value.
            return CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, builder => ref builder.constraintName);
        }

        protected override PgAlterTableValidateConstraint BuildImpl()
        {
            // An existing origin is copied with the current name and this builder's copy-tracker
            // token. Comments are passed only on the new-node path below.
            if ( this.Origin != null )
            {
                return this.Origin.Copy(constraintName.GetValue(), this.CopyTrackerToken);
            }
            try
            {
                return PgEmit.Instance.AlterTableValidateConstraint(constraintName.GetValue(), this.Comments);
            }
            catch ( ArgumentNullException e )
            {
                // An ArgumentNullException from the emitter is rethrown as the exception that
                // GetMissingMemberException builds from it.
                throw this.GetMissingMemberException(e);
            }
        }
        #endregion
    }
}
