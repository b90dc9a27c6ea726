/*
 * Provides a mutable builder for a column-name element whose single required member is a name. The
 * constructor copies the origin's name. The setter rejects null, and a nested builder can be
 * supplied in place of a value. BuildImpl reads the member through GetValue, copies the origin
 * when present and otherwise emits a new element. A missing-argument failure from the emit call is
 * turned into a missing-member exception.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST {
public partial class SqlColumnNameElement: SqlCompound {
    #region Builder
    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<SqlColumnNameElement> {
        public Builder(SqlColumnNameElement? origin = null): base(origin) {
            if (origin != null) {
                this.columnName.Value = origin.ColumnName;
            }
        }
        public override int TypeId {
            get {
                return SqlConstants.ColumnNameElement;
            }
        }
        public SqlName ColumnName {
            get {
                return columnName.Value;
            }
            set {
                // Null is rejected at assignment because the built element cannot hold a null
                // name.
                columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
            }
        }
        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> {
            return ((IBaseBuilder)this).GetBuilder(factory, ref columnName);
        }
        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName {
            columnName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlName> GetColumnNameSlot() {
            return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.columnName);
        }
        protected override SqlColumnNameElement BuildImpl() {
            if (Origin is not null) {
                // Copy is given the member's current value, so an origin's name is replaced even
                // when it was not changed.
                return Origin.Copy(columnName.GetValue(), this.CopyTrackerToken);
            }
            try {
                // Unlike the check-constraint builder, this emit call passes no comments.
                return SqlEmit.Instance.ColumnNameElement(columnName.GetValue());
            }
            catch (ArgumentNullException arg) {
                throw this.GetMissingMemberException(arg);
            }
        }
        Member<SqlName> columnName;
    }
    #endregion
}
}
