/*
 * Builds PostgreSQL ALTER TABLE syntax nodes for the PgEmit factory, covering partition detach,
 * row-level security, rule and trigger toggles, inheritance, ownership, replica identity, storage
 * settings, schema and tablespace moves, and constraint and extension clauses. Each construct
 * comes as a pair of methods. The public method takes optional, nullable or flag arguments and
 * turns them into keyword nodes, Option wrappers and empty sequences. It then calls its internal
 * Create counterpart, which only passes the finished parts to the node's constructor.
 * PostgreSQL-only keywords come from this emitter's own Instance as PgKeyword, and ANSI keywords
 * come from SqlEmit.Instance as SqlKeyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Pg.Sql.Ast;

public partial class PgEmit : Emit
{
    /// <summary>
    /// Each member here carries ExcludeFromCodeCoverage, so coverage tools skip these construction
    /// helpers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterTableDetachPartition AlterTableDetachPartition(SqlName? partitionName = default, PgConcurrentlyFinalizeKeyword? keyword = default, Comments comments = default)
    {
        // The DETACH and PARTITION keywords are always created and share the caller's comments.
        // The partition name and the trailing concurrently/finalize keyword are wrapped as
        // Options, so a call with no arguments still yields a node.
        return this.CreateAlterTableDetachPartition(SqlEmit.Instance.Keyword(AnsiKeyword.Detach, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Partition, comments), Option.New(partitionName), Option.New(keyword));
    }

    /// <summary>
    /// Every internal Create method takes its parts already built, in the order the node's
    /// constructor expects, and adds no defaults. Code that already holds finished keyword nodes
    /// can call it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterTableDetachPartition CreateAlterTableDetachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Option<PgConcurrentlyFinalizeKeyword> keyword)
    {
        return new PgAlterTableDetachPartition(attach, partition, partitionName, keyword);
    }

    /// <summary>
    /// This method takes no comments argument, because it builds no keywords of its own; the
    /// enable/disable keyword must be supplied ready-made.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterTableEnableDisableRowLevel AlterTableEnableDisableRowLevel(SqlEnableDisableKeyword enableDisable, PgRowLevelSecurity? rowLevel = default)
    {
        var enableDisable1 = enableDisable;
        var rowLevel1 = rowLevel;
        // When no row-level node is passed, a default one is made through
        // Instance.RowLevelSecurity(), so the Create call never gets null here.
        rowLevel1 ??= Instance.RowLevelSecurity();
        return this.CreateAlterTableEnableDisableRowLevel(enableDisable1, rowLevel1);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableEnableDisableRowLevel CreateAlterTableEnableDisableRowLevel(SqlEnableDisableKeyword enableDisable, PgRowLevelSecurity rowLevel)
    {
        return new PgAlterTableEnableDisableRowLevel(enableDisable, rowLevel);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableEnableDisableRule AlterTableEnableDisableRule(SqlEnableDisableKeyword enableDisable, SqlName ruleName, ReplicaAlwaysKeyword? replicaAlways = default, Comments comments = default)
    {
        // The node's part order is: enable/disable, then the optional replica/always keyword, then
        // the RULE keyword, then the rule name. A null replicaAlways becomes an empty Option
        // instead of a keyword. For example, passing a ReplicaAlwaysKeyword value with name r
        // gives (enableDisable, that keyword, RULE, r).
        return this.CreateAlterTableEnableDisableRule(enableDisable, replicaAlways == null ? Option<PgReplicaAlwaysKeyword>.Empty : Instance.ReplicaAlwaysKeyword(replicaAlways.Value, comments), Instance.Keyword(Ast.Keyword.Rule, comments), ruleName);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableEnableDisableRule CreateAlterTableEnableDisableRule(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, PgKeyword rule, SqlName ruleName)
    {
        return new PgAlterTableEnableDisableRule(enableDisable, replicaAlways, rule, ruleName);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableEnableDisableTrigger AlterTableEnableDisableTrigger(SqlEnableDisableKeyword enableDisable, ReplicaAlwaysKeyword? replicaAlways = default, PgAlterTableEnableDisableTriggerValue? value = default, Comments comments = default)
    {
        // The trigger variant follows the rule variant, with two differences. TRIGGER is an ANSI
        // keyword from SqlEmit, and the trigger target is optional, wrapped with Option.New,
        // rather than a required name.
        return this.CreateAlterTableEnableDisableTrigger(enableDisable, replicaAlways == null ? Option<PgReplicaAlwaysKeyword>.Empty : Instance.ReplicaAlwaysKeyword(replicaAlways.Value, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Trigger, comments), Option.New(value));
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableEnableDisableTrigger CreateAlterTableEnableDisableTrigger(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, SqlKeyword trigger, Option<PgAlterTableEnableDisableTriggerValue> value)
    {
        return new PgAlterTableEnableDisableTrigger(enableDisable, replicaAlways, trigger, value);
    }

    /// <summary>
    /// The value is either a trigger name or the all/user keyword node, held as a Choice. It is
    /// stored unchanged, with no keywords added.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterTableEnableDisableTriggerValue AlterTableEnableDisableTriggerValue(Choice<SqlName, PgAllUserKeyword> value)
    {
        return this.CreateAlterTableEnableDisableTriggerValue(value);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableEnableDisableTriggerValue CreateAlterTableEnableDisableTriggerValue(Choice<SqlName, PgAllUserKeyword> value)
    {
        return new PgAlterTableEnableDisableTriggerValue(value);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableForceRowLevel AlterTableForceRowLevel(bool? no = default, PgRowLevelSecurity? rowLevel = default, Comments comments = default)
    {
        // When the caller leaves no as null, the class field alterTableForceRowLevelNoDefaultValue
        // decides. If the resolved flag is true, a NO keyword is built. Otherwise the slot is an
        // empty Option. So AlterTableForceRowLevel(no: true) gives parts (NO, FORCE, default
        // row-level node).
        var no1 = (no ?? alterTableForceRowLevelNoDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty;
        var force = SqlEmit.Instance.Keyword(AnsiKeyword.Force, comments);
        // Like AlterTableEnableDisableRowLevel, this falls back to Instance.RowLevelSecurity()
        // when no row-level node is given.
        PgRowLevelSecurity kw = rowLevel;
        kw ??= Instance.RowLevelSecurity();
        return this.CreateAlterTableForceRowLevel(no1, force, kw);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableForceRowLevel CreateAlterTableForceRowLevel(Option<SqlKeyword> no, SqlKeyword force, PgRowLevelSecurity rowLevel)
    {
        return new PgAlterTableForceRowLevel(no, force, rowLevel);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableInheritTable AlterTableInheritTable(SqlName parentTable, bool? no = default, Comments comments = default)
    {
        // The same nullable-flag pattern as FORCE applies. alterTableInheritTableNoDefaultValue is
        // used when no is null, and a true result puts NO before the PostgreSQL INHERIT keyword
        // and the parent table name.
        return this.CreateAlterTableInheritTable((no ?? alterTableInheritTableNoDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Inherit, comments), parentTable);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableInheritTable CreateAlterTableInheritTable(Option<SqlKeyword> no, PgKeyword inherit, SqlName parentTable)
    {
        return new PgAlterTableInheritTable(no, inherit, parentTable);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableNotOf AlterTableNotOf(Comments comments = default)
    {
        // NOT and OF are both ANSI keywords, and they share one comments value; the node has no
        // other parts.
        return this.CreateAlterTableNotOf(SqlEmit.Instance.Keyword(AnsiKeyword.Not, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Of, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableNotOf CreateAlterTableNotOf(SqlKeyword not, SqlKeyword of)
    {
        return new PgAlterTableNotOf(not, of);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableOfTypeName AlterTableOfTypeName(SqlName typeName, Comments comments = default)
    {
        // Only the OF keyword is built here; the type name is passed straight through.
        return this.CreateAlterTableOfTypeName(SqlEmit.Instance.Keyword(AnsiKeyword.Of, comments), typeName);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableOfTypeName CreateAlterTableOfTypeName(SqlKeyword of, SqlName typeName)
    {
        return new PgAlterTableOfTypeName(of, typeName);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableOwnerTo AlterTableOwnerTo(PgOwnerTo ownerTo)
    {
        return this.CreateAlterTableOwnerTo(ownerTo);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableOwnerTo CreateAlterTableOwnerTo(PgOwnerTo ownerTo)
    {
        return new PgAlterTableOwnerTo(ownerTo);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableReplicaIdentity AlterTableReplicaIdentity(Choice<PgUsingIndex, PgDefaultFullNothingKeyword> value, Comments comments = default)
    {
        // REPLICA is a PostgreSQL keyword and IDENTITY an ANSI one, so they come from different
        // emitters. The value is either a using-index node or the default/full/nothing keyword
        // node.
        return this.CreateAlterTableReplicaIdentity(Instance.Keyword(Ast.Keyword.Replica, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Identity, comments), value);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableReplicaIdentity CreateAlterTableReplicaIdentity(PgKeyword replica, SqlKeyword identity, Choice<PgUsingIndex, PgDefaultFullNothingKeyword> value)
    {
        return new PgAlterTableReplicaIdentity(replica, identity, value);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableSetLogged AlterTableSetLogged(LoggedUnloggedKeyword keyword, Comments comments = default)
    {
        // The caller's enum value is turned into a keyword node with
        // Instance.LoggedUnloggedKeyword, using the same comments as the SET keyword before it.
        return this.CreateAlterTableSetLogged(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), Instance.LoggedUnloggedKeyword(keyword, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableSetLogged CreateAlterTableSetLogged(SqlKeyword set, PgLoggedUnloggedKeyword keyword)
    {
        return new PgAlterTableSetLogged(set, keyword);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableSetResetStorageParameter AlterTableSetResetStorageParameter(PgSetResetExpression nodeValue)
    {
        // The set/reset expression is stored as given; the Create method and the constructor get
        // the same object.
        return this.CreateAlterTableSetResetStorageParameter(nodeValue);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableSetResetStorageParameter CreateAlterTableSetResetStorageParameter(PgSetResetExpression nodeValue)
    {
        return new PgAlterTableSetResetStorageParameter(nodeValue);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableSetSchema AlterTableSetSchema(PgSetSchema? setSchema)
    {
        // Unlike most builders here, a null setSchema goes through to the constructor as null. It
        // is neither replaced by a default nor wrapped in an Option.
        return this.CreateAlterTableSetSchema(setSchema);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableSetSchema CreateAlterTableSetSchema(PgSetSchema? setSchema)
    {
        return new PgAlterTableSetSchema(setSchema);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableSetTablespace AlterTableSetTablespace(SqlName newName, PgNoWait? noWait = default, Comments comments = default)
    {
        // SET and TABLESPACE are always built. The new tablespace name is required, and the
        // no-wait part is optional through Option.New.
        return this.CreateAlterTableSetTablespace(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Tablespace, comments), newName, Option.New(noWait));
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableSetTablespace CreateAlterTableSetTablespace(SqlKeyword set, SqlKeyword tablespace, SqlName newName, Option<PgNoWait> noWait)
    {
        return new PgAlterTableSetTablespace(set, tablespace, newName, noWait);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableSetWithout AlterTableSetWithout(ClusterOidsKeyword keyword, Comments comments = default)
    {
        // The enum value picks the keyword that follows SET WITHOUT; the node is built by
        // Instance.ClusterOidsKeyword with the shared comments.
        return this.CreateAlterTableSetWithout(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Without, comments), Instance.ClusterOidsKeyword(keyword, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableSetWithout CreateAlterTableSetWithout(SqlKeyword set, SqlKeyword without, PgClusterOidsKeyword keyword)
    {
        return new PgAlterTableSetWithout(set, without, keyword);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableStatement AlterTableStatement(SqlIfNotExists? ifExists = default, bool? only = default, Sequence<SqlName, SqlComma>? tableName = default, bool? pointer = default, Sequence<SqlAlterTableAction>? alterTableAction = default, Comments comments = default)
    {
        // ALTER and TABLE are always present. ONLY and the Pointer punctuator each depend on a
        // nullable flag, which falls back to its class default field when null. A missing
        // table-name list or action list becomes an empty Sequence. So AlterTableStatement() with
        // no arguments gives ALTER, TABLE, empty if-exists, empty or default ONLY, no names, empty
        // or default pointer, and no actions.
        return this.CreateAlterTableStatement(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), Option.New(ifExists), (only ?? alterTableStatementOnlyDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Only, comments) : Option<SqlKeyword>.Empty, tableName ?? Sequence<SqlName, SqlComma>.Empty, (pointer ?? alterTableStatementPointerDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Pointer, comments) : Option<SqlPunctuator>.Empty, alterTableAction ?? Sequence<SqlAlterTableAction>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableStatement CreateAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<SqlPunctuator> pointer, Sequence<SqlAlterTableAction> alterTableAction)
    {
        return new PgAlterTableStatement(alter, table, ifExists, only, tableName, pointer, alterTableAction);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableTablespaceStatement AlterTableTablespaceStatement(Sequence<SqlName, SqlComma>? tableName = default, PgOwnedByName? owned = default, Sequence<SqlAlterTableAction>? alterTableAction = default, Comments comments = default)
    {
        // The five keywords ALTER, TABLE, ALL, IN and TABLESPACE are all ANSI keywords and are all
        // built unconditionally. The table-name list and the action list fall back to empty
        // Sequences, and the owned-by part is optional.
        return this.CreateAlterTableTablespaceStatement(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), SqlEmit.Instance.Keyword(AnsiKeyword.All, comments), SqlEmit.Instance.Keyword(AnsiKeyword.In, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Tablespace, comments), tableName ?? Sequence<SqlName, SqlComma>.Empty, Option.New(owned), alterTableAction ?? Sequence<SqlAlterTableAction>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableTablespaceStatement CreateAlterTableTablespaceStatement(SqlKeyword alter, SqlKeyword table, SqlKeyword all, SqlKeyword @in, SqlKeyword tablespace, Sequence<SqlName, SqlComma> tableName, Option<PgOwnedByName> owned, Sequence<SqlAlterTableAction> alterTableAction)
    {
        return new PgAlterTableTablespaceStatement(alter, table, all, @in, tablespace, tableName, owned, alterTableAction);
    }

    [ExcludeFromCodeCoverage]
    public PgAlterTableValidateConstraint AlterTableValidateConstraint(SqlConstraintNameDefinition constraintName, Comments comments = default)
    {
        // VALIDATE is a PostgreSQL keyword. The constraint-name definition is supplied whole, so
        // this method builds no CONSTRAINT keyword of its own.
        return this.CreateAlterTableValidateConstraint(Instance.Keyword(Ast.Keyword.Validate, comments), constraintName);
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableValidateConstraint CreateAlterTableValidateConstraint(PgKeyword validate, SqlConstraintNameDefinition constraintName)
    {
        return new PgAlterTableValidateConstraint(validate, constraintName);
    }

    [ExcludeFromCodeCoverage]
    public PgDependsOnExtension DependsOnExtension(SqlName extensionName, bool? no = default, Comments comments = default)
    {
        // When no is null, dependsOnExtensionNoDefaultValue is used, and a true result adds a
        // leading NO. DEPENDS and EXTENSION come from the PostgreSQL emitter and ON from the ANSI
        // one, giving the part order (NO?, DEPENDS, ON, EXTENSION, name).
        return this.CreateDependsOnExtension((no ?? dependsOnExtensionNoDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Depends, comments), SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), Instance.Keyword(Ast.Keyword.Extension, comments), extensionName);
    }

    [ExcludeFromCodeCoverage]
    internal PgDependsOnExtension CreateDependsOnExtension(Option<SqlKeyword> no, PgKeyword depends, SqlKeyword on, PgKeyword extension, SqlName extensionName)
    {
        return new PgDependsOnExtension(no, depends, on, extension, extensionName);
    }

    [ExcludeFromCodeCoverage]
    public PgDropGenerationExpressionClause DropGenerationExpressionClause(SqlIfNotExists? ifExists = default, Comments comments = default)
    {
        // DROP and EXPRESSION are always built; only the if-exists part can be left out.
        return this.CreateDropGenerationExpressionClause(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Expression, comments), Option.New(ifExists));
    }

    [ExcludeFromCodeCoverage]
    internal PgDropGenerationExpressionClause CreateDropGenerationExpressionClause(SqlKeyword drop, SqlKeyword expression, Option<SqlIfNotExists> ifExists)
    {
        return new PgDropGenerationExpressionClause(drop, expression, ifExists);
    }

    [ExcludeFromCodeCoverage]
    public PgDropIdentityPropertyClause DropIdentityPropertyClause(SqlIfNotExists? ifExists = default, Comments comments = default)
    {
        // This has the same shape as the generation-expression clause, with IDENTITY as the second
        // keyword.
        return this.CreateDropIdentityPropertyClause(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Identity, comments), Option.New(ifExists));
    }

    [ExcludeFromCodeCoverage]
    internal PgDropIdentityPropertyClause CreateDropIdentityPropertyClause(SqlKeyword drop, SqlKeyword identity, Option<SqlIfNotExists> ifExists)
    {
        return new PgDropIdentityPropertyClause(drop, identity, ifExists);
    }

    [ExcludeFromCodeCoverage]
    public PgDropTableConstraintDefinition DropTableConstraintDefinition(SqlIfNotExists? ifExists = default, Sequence<SqlName, SqlComma>? constraintName = default, SqlDropBehavior? dropBehavior = default, Comments comments = default)
    {
        // Only the CONSTRAINT keyword is built here. A null name list becomes an empty
        // comma-separated Sequence, and the drop behavior is optional through Option.New.
        return this.CreateDropTableConstraintDefinition(SqlEmit.Instance.Keyword(AnsiKeyword.Constraint, comments), Option.New(ifExists), constraintName ?? Sequence<SqlName, SqlComma>.Empty, Option.New(dropBehavior));
    }

    [ExcludeFromCodeCoverage]
    internal PgDropTableConstraintDefinition CreateDropTableConstraintDefinition(SqlKeyword constraint, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> constraintName, Option<SqlDropBehavior> dropBehavior)
    {
        return new PgDropTableConstraintDefinition(constraint, ifExists, constraintName, dropBehavior);
    }

    [ExcludeFromCodeCoverage]
    public PgEnableDisableReplicaAlways EnableDisableReplicaAlways(SqlEnableDisableKeyword enableDisable, ReplicaAlwaysKeyword? replicaAlways = default, Comments comments = default)
    {
        // This has no keyword of its own. It pairs the supplied enable/disable node with an
        // optional replica/always keyword, which is an empty Option when replicaAlways is null.
        return this.CreateEnableDisableReplicaAlways(enableDisable, replicaAlways == null ? Option<PgReplicaAlwaysKeyword>.Empty : Instance.ReplicaAlwaysKeyword(replicaAlways.Value, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PgEnableDisableReplicaAlways CreateEnableDisableReplicaAlways(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways)
    {
        return new PgEnableDisableReplicaAlways(enableDisable, replicaAlways);
    }

    [ExcludeFromCodeCoverage]
    public PgOwnerTo OwnerTo(Choice<SqlName, PgOwnerToKeyword> value, Comments comments = default)
    {
        // OWNER and TO are always built as ANSI keywords. The target is either a plain name or the
        // owner keyword node, held in a Choice. The result is the input expected by
        // AlterTableOwnerTo.
        return this.CreateOwnerTo(SqlEmit.Instance.Keyword(AnsiKeyword.Owner, comments), SqlEmit.Instance.Keyword(AnsiKeyword.To, comments), value);
    }

    [ExcludeFromCodeCoverage]
    internal PgOwnerTo CreateOwnerTo(SqlKeyword owner, SqlKeyword to, Choice<SqlName, PgOwnerToKeyword> value)
    {
        return new PgOwnerTo(owner, to, value);
    }
}
