/*
 * Provides a mutable builder for TSqlDeallocate that holds an optional GLOBAL flag and a required
 * cursor name, then yields an immutable node. When seeded with an existing node, the builder
 * rebuilds through that node's Copy so untouched children carry over. Without an origin it asks
 * TSqlEmit for a new node and turns a missing cursor name into a missing-member error.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    partial class TSqlDeallocate
    {
        #region Builder

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDeallocate>
        {
            public Builder(TSqlDeallocate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The flag becomes true only when the origin has a GLOBAL keyword. Otherwise
                    // it stays null, meaning "keep the origin's Global" when Copy runs, not
                    // "remove it".
                    if (origin.Global.HasValue)
                        @global = origin.Global.HasValue;
                    cursorName.Value = origin.CursorName;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.Deallocate; }
            }

            private bool? @global;

            public bool? Global
            {
                get { return @global; }
                set { @global = value; SetModified(); }
            }
            Member<SqlName> cursorName;

            public SqlName CursorName
            {
                get { return this.cursorName.Value; }
                set
                {
                    // Null names are refused, so the only way to reach build time without a name
                    // is to never assign one.
                    this.cursorName.SetValue(
                        value ?? throw new ArgumentNullException("value", "CursorName value can't be null."), this);
                }
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.cursorName);
            }

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.cursorName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                // The proxy holds the cursorName member by reference, so assignments through it
                // update this builder directly.
                return CreateMemberProxy<Builder, SqlName>(this, m => ref m.cursorName);
            }

            protected override TSqlDeallocate BuildImpl()
            {
                if (Origin != null)
                {
                    // A null @global keeps the origin's keyword, and Copy keeps the origin's
                    // CursorName only when this member resolves to null.
                    return Origin.Copy(
                        @global, cursorName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Emit expects the cursor name before the flag, the reverse of the order used
                    // by Copy.
                    return TSqlEmit.Instance.Deallocate(
                        cursorName.GetValue(), @global, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from Emit means a required member was never set, so
                    // it is turned into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
