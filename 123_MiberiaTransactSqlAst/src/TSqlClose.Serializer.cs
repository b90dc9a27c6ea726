/*
 * Lets callers assemble a TSqlClose step by step through a mutable builder that holds an optional
 * GLOBAL flag and the close target. A builder created from an existing node rebuilds through that
 * node's Copy, so any member left unset keeps the original's child. A builder with no origin
 * creates a fresh node through TSqlEmit. In that case a missing target is reported as a
 * missing-member error.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    partial class TSqlClose
    {
        #region Builder

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlClose>
        {
            public Builder(TSqlClose origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present GLOBAL keyword sets the flag, and always to true; an absent
                    // one leaves it null, which Copy reads as "keep the origin's Global" rather
                    // than as false.
                    if (origin.Global.HasValue)
                        @global = origin.Global.HasValue;
                    value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.Close; }
            }

            private bool? @global;

            public bool? Global
            {
                get { return @global; }
                set { @global = value; SetModified(); }
            }
            Member<SqlCloseStatementValue> value;

            public SqlCloseStatementValue Value
            {
                get { return this.value.Value; }
                set
                {
                    // Null is refused here, so Value can only be missing when it was never
                    // assigned at all.
                    this.value.SetValue(
                        value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCloseStatementValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCloseStatementValue
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCloseStatementValue> GetValueSlot()
            {
                // The proxy captures the value member by reference, so writes made through it
                // change this builder's own field.
                return CreateMemberProxy<Builder, SqlCloseStatementValue>(this, m => ref m.value);
            }

            protected override TSqlClose BuildImpl()
            {
                if (Origin != null)
                {
                    // A null @global keeps the origin's GLOBAL keyword, and Copy keeps the
                    // origin's Value only when the member resolves to null.
                    return Origin.Copy(
                        @global, value.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Emit takes the value first and the flag second, which is the reverse of
                    // Copy's order.
                    return TSqlEmit.Instance.Close(
                        value.GetValue(), @global, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Emit signals an unset required member with ArgumentNullException, and it is
                    // rethrown here as the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
