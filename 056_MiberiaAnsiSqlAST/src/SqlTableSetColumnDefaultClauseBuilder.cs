using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST {
    public partial class SqlTableSetColumnDefaultClause {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableSetColumnDefaultClause> {
            /// <summary>
            /// Holds either a finished child node or a child builder; BuildImpl prefers the
            /// builder.
            /// </summary>
            BaseBuilder.Member<SqlSetColumnDefaultClause> defaultClause = default(BaseBuilder.Member<SqlSetColumnDefaultClause>);
            /// <summary>
            /// Creates an empty new builder of SqlTableSetColumnDefaultClause.
            /// </summary>
            /// <param name="origin">Optional: Original object to be build that can be reused in case it has no parent.</param>
            public Builder(SqlTableSetColumnDefaultClause origin = null) : base(origin) {
                // Seeding from the origin lets a builder change one member of an existing node.
                if(origin != null)
                {
                    defaultClause.Value = origin.DefaultClause;
                }
            }
            public override int TypeId =>  SqlConstants.TableSetColumnDefaultClause;
            public SqlSetColumnDefaultClause DefaultClause
            {
                get => this.defaultClause.Value;
                // Null is rejected right away so the failure shows at the setter instead of at
                // Build time.
                set => this.defaultClause.SetValue(value ?? throw new ArgumentNullException("value", "DefaultClause value can't be null."), this);
            }

            /// <summary>
            /// Gets the builder of DefaultClause or created a new builder for this member.
            /// </summary>
            public TBuilder GetDefaultClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode:SqlSetColumnDefaultClause
                where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the builder already attached to the member, or creates one through the
                // given factory and stores it in the member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSetColumnDefaultClause,TNode,TBuilder>(factory, ref this.defaultClause);
            }

            /// <summary>
            /// Sets the builder to generate the DefaultClause node.
            /// </summary>
            public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetColumnDefaultClause
            {
                // Attaching a builder means the child is built when the parent builds, not when it
                // is attached.
                this.defaultClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSetColumnDefaultClause> GetDefaultClauseSlot()
            {
                // The proxy works on the field by reference, so writes through it change this
                // builder's member.
                return CreateMemberProxy<SqlTableSetColumnDefaultClause.Builder, SqlSetColumnDefaultClause>(this, builder => ref builder.defaultClause);
            }

            protected override SqlTableSetColumnDefaultClause BuildImpl()
            {
                 try {
                    // A child builder wins over a stored value; if neither is set, the null
                    // reaches emission and surfaces as a missing-member error.
                    return SqlEmit.Instance.TableSetColumnDefaultClause((this.defaultClause.Builder)?.Build() ?? this.defaultClause.Value);
                }
                catch(ArgumentNullException exception) {
                    throw GetMissingMemberException(exception);
                }
            }
        } // class Builder
    } // class SqlTableSetColumnDefaultClause
}
