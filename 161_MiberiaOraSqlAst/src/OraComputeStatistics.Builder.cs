/*
 * Builds a compute-statistics node from an optional system flag and a for-clause. The for-clause
 * can be set either as a finished node or as a nested builder. When an existing node is given, the
 * builder takes both members from it. BuildImpl then copies that origin with the current values,
 * or emits a new node that also carries the builder's comments.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraComputeStatistics
    {
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraComputeStatistics>
        {
            /// <summary>
            /// Null means not set; on the origin path, Copy treats null as keeping the origin's
            /// system keyword.
            /// </summary>
            private bool? system;
            private BaseBuilder.Member<OraForClause> forClause;

            public Builder(OraComputeStatistics origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.System.HasValue)
                    {
                        // Reached only when the origin has the keyword, so this stores true;
                        // otherwise the flag stays null.
                        this.system = origin.System.HasValue;
                    }
                    
                    if (origin.ForClause.HasValue)
                    {
                        this.forClause.Value = origin.ForClause.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.ComputeStatistics; } }
            public bool? System
            {
                get
                {
                    return this.system;
                } 
                set
                {
                    system = value;
                    SetModified();
                }
            } 
            
            public OraForClause ForClause
            {
                get
                {
                    return this.forClause.Value;
                }
                set
                {
                    this.forClause.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested for-clause builder from the given factory, kept in the same member
            /// so BuildImpl builds it.
            /// </summary>
            public TBuilder GetForClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraForClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraForClause, TNode, TBuilder>(factory, ref this.forClause);
            }

            public void SetForClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraForClause
            {
                this.forClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraForClause> GetForClauseSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's forClause
                // field.
                return CreateMemberProxy(this, x => ref x.forClause);
            }
            
            protected override OraComputeStatistics BuildImpl()
            {    
                if (this.Origin != null)
                {
                    // A nested for-clause builder takes precedence; the stored value is used only
                    // when no builder is set.
                    return this.Origin.Copy(
                        this.system, 
                        Option.New(this.forClause.Builder?.Build() ?? this.forClause.Value), 
                        CopyTrackerToken);
                }
                try
                {
                    
                    // Without an origin, a missing required member raises ArgumentNullException,
                    // which is rethrown as a missing-member exception.
                    return OraEmit.Instance.ComputeStatistics(
                        this.system, 
                        this.forClause.Builder?.Build() ?? this.forClause.Value, 
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                      throw this.GetMissingMemberException(e);
                }
            } 
        }
    }
}
