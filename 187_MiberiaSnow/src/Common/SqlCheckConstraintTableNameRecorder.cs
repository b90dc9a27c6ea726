using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Records the owning table name whenever a <c>CREATE TABLE</c> carries a CHECK constraint.
    /// </summary>
    public abstract class CheckConstraintTableNameRecorderBase<TNode> : BaseSearchAstDelegate<TNode, PreProcessContext>
        where TNode : class, IAst
    {
        private readonly TablesWithCheckConstraintsRegistry registry;

        [ImportingConstructor]
        protected CheckConstraintTableNameRecorderBase(TablesWithCheckConstraintsRegistry registry)
        {
            this.registry = registry;
        }

        /// <summary>
        /// A CHECK constraint seen outside a CREATE TABLE has no owning table, so it is not
        /// recorded.
        /// </summary>
        protected override bool IsApplicable(TNode node, PreProcessContext ctx)
            => ctx.CheckConstraint.CurrentCreateTableName != null;

        protected override void Visit(TNode node, PreProcessContext ctx)
        {
            // Checked again so that Visit never reaches the registry with a null table name, even
            // if it is called without IsApplicable.
            if (ctx.CheckConstraint.CurrentCreateTableName == null)
            {
                return;
            }
            // With no symbol resolver, or no matching symbol, tableSymbol is null and only the
            // name is added to the registry.
            ITableSymbol tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(ctx.CheckConstraint.CurrentCreateTableName);
            registry.Add(tableSymbol, ctx.CheckConstraint.CurrentCreateTableName);
        }
    }

    /// <summary>
    /// Records the owning table name for column-level <c>CHECK</c> constraints
    /// (<c>loc INTEGER CHECK (loc IN ('X','Y'))</c>).
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class CheckConstraintColumnTableNameRecorder : CheckConstraintTableNameRecorderBase<SqlCheckColumnConstraint>
    {
        [ImportingConstructor]
        public CheckConstraintColumnTableNameRecorder(TablesWithCheckConstraintsRegistry registry)
            : base(registry)
        {
        }
    }

    /// <summary>
    /// Records the owning table name for table-level <c>CHECK</c> constraints
    /// (<c>CONSTRAINT chk CHECK (...)</c>) inside <c>CREATE TABLE</c>.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class CheckConstraintDefinitionTableNameRecorder : CheckConstraintTableNameRecorderBase<SqlCheckConstraintDefinition>
    {
        [ImportingConstructor]
        public CheckConstraintDefinitionTableNameRecorder(TablesWithCheckConstraintsRegistry registry)
            : base(registry)
        {
        }
    }

    /// <summary>
    /// Tracks whether the AST walker is currently inside a <c>CREATE TABLE</c> statement so the
    /// CHECK constraint visitors know the owning table name.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class CheckConstraintCreateTableTracker : BaseSearchAstDelegate<SqlCreateTable, PreProcessContext>
    {
        /// <summary>
        /// Setting the name before the children are visited is what lets the CHECK recorders below
        /// see it. The name is in normalized form, and it is null if the statement has no table
        /// name.
        /// </summary>
        protected override void BeforeChildren(SqlCreateTable node, PreProcessContext ctx)
        {
            ctx.CheckConstraint.CurrentCreateTableName = node.TableName?.GetName(NameFormat.Normalized);
        }

        protected override void AfterChildren(SqlCreateTable node, PreProcessContext ctx)
        {
            // Cleared after the children are visited, so constraints in later statements are not
            // credited to this table.
            ctx.CheckConstraint.CurrentCreateTableName = null;
        }
    }

    /// <summary>
    /// Preprocesses column-level <c>CHECK</c> constraints.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlCheckConstraintColumnPreprocess : SqlCheckConstraintPreprocessBase<SqlCheckColumnConstraint>
    {
    }

    /// <summary>
    /// Preprocesses table-level <c>CONSTRAINT chk CHECK (...)</c> inside <c>CREATE TABLE</c>.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlCheckConstraintDefinitionPreprocess : SqlCheckConstraintPreprocessBase<SqlCheckConstraintDefinition>
    {
    }
}
