/*
 * Mutable builder for a default-clause attribute node. Its single DefaultClause member holds
 * either a finished clause or a nested builder, and BuildImpl uses the nested builder's output
 * when one is set. A missing member surfaces as the framework's missing-member exception rather
 * than a bare ArgumentNullException.
 */
namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

public partial class TdDefaultClauseAttribute
{

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdDefaultClauseAttribute>
    {
        private BaseBuilder.Member<SqlDefaultClause> defaultClause;

        public Builder(TdDefaultClauseAttribute origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Starting from the origin's clause means a builder made from an existing node
                // only needs the members that change to be set.
                this.defaultClause.Value = origin.DefaultClause;
            }
        }

        public override int TypeId => TdConstants.DefaultClauseAttribute;

        public SqlDefaultClause DefaultClause
        {
            get => defaultClause.Value;
            // Null is rejected up front, so the only way a null reaches BuildImpl is a member that
            // was never set.
            set => defaultClause.SetValue(
                value ?? throw new ArgumentNullException(nameof(value), "DefaultClause value can't be null."), this);
        }

        public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlDefaultClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref defaultClause);

        public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlDefaultClause => defaultClause.SetBuilder(builder, this);

        /// <summary>
        /// The ref accessor gives the proxy the builder's own field rather than a copy, so reads
        /// and writes through the slot reach this builder.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
            => CreateMemberProxy<TdDefaultClauseAttribute.Builder, SqlDefaultClause>(
                this, accessor: (builder) => ref builder.defaultClause);

        protected override TdDefaultClauseAttribute BuildImpl()
        {
            try
            {
                // A nested builder takes precedence over a stored value. If neither is set, null
                // goes to the emitter, and any ArgumentNullException from it becomes a
                // missing-member error below.
                return TdEmit.Instance.DefaultClauseAttribute((this.defaultClause.Builder?.Build() ?? this.defaultClause.Value)
            );
            } catch(ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
