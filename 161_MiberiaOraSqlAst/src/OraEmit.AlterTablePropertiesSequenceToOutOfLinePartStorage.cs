/*
 * Factory methods on the partial OraEmit class build syntax-tree nodes for Oracle ALTER TABLE
 * property, column, constraint, LOB, move and partition-storage clauses. Every node type has a
 * public method and an internal Create method. The public method builds the fixed keyword and
 * punctuator tokens and fills in absent arguments. The Create method only calls the node
 * constructor, so code that already holds every token can skip the defaults. ANSI keywords and
 * punctuators come from SqlEmit.Instance and Oracle keywords from Instance. The single comments
 * argument is passed to every token a call creates.
 */
using System;
using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;

using SqlKeywords = Miberia.AnsiSql.AST.Keyword;
using Punctuators = Miberia.AnsiSql.AST.Punctuator;
using Keywords = Miberia.Ora.Sql.Ast.Keyword;

namespace Miberia.Ora.Sql.Ast
{
  public partial class OraEmit : Emit
  {
    /// <summary>
    /// Public entry point: a null properties argument becomes Sequence&lt;SqlClause&gt;.Empty, so
    /// the Create method never receives null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraAlterTablePropertiesSequence AlterTablePropertiesSequence(Sequence<SqlClause> properties = null)
    {
      return CreateAlterTablePropertiesSequence(properties == null ? Sequence<SqlClause>.Empty : properties);
    }
    /// <summary>
    /// With no items there is no token to take a position from, so the node is built through the
    /// overload that takes a LocationInfo by ref, passing a default value. A non-empty sequence
    /// uses the ordinary constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraAlterTablePropertiesSequence CreateAlterTablePropertiesSequence(Sequence<SqlClause> properties)
    {
      if (properties.IsEmpty)
      {
        LocationInfo pi = default;
        return new OraAlterTablePropertiesSequence(properties, ref pi);
      }
      return new OraAlterTablePropertiesSequence(properties);
    }
    /// <summary>
    /// Builds MODIFY VARRAY followed by the item name and a LOB parameter list. MODIFY comes from
    /// the ANSI keyword set and VARRAY from the Oracle set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraAlterVarrayColProperties AlterVarrayColProperties(SqlName varrrayItem, OraModifyLOBParameters parameters = null, Comments comments = default)
    {
      // When parameters is null, Instance.ModifyLOBParameters() supplies a parenthesised list with
      // no items, so the node always holds a parameter list.
      return CreateAlterVarrayColProperties(SqlEmit.Instance.Keyword(SqlKeywords.Modify, comments), Instance.Keyword(Keywords.Varray, comments), varrrayItem, parameters ?? Instance.ModifyLOBParameters());
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraAlterVarrayColProperties CreateAlterVarrayColProperties(SqlKeyword modify, OraKeyword varray, SqlName varrrayItem, OraModifyLOBParameters parameters)
    {
      return new OraAlterVarrayColProperties(modify, varray, varrrayItem, parameters);
    }

    /// <summary>
    /// A null items argument becomes the empty sequence before the Create method picks its
    /// constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraColumnClausesActionSequence ColumnClausesActionSequence(Sequence<OraColumnClausesActionSequenceItem> items = null)
    {
      return CreateColumnClausesActionSequence(items == null ? Sequence<OraColumnClausesActionSequenceItem>.Empty : items);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraColumnClausesActionSequence CreateColumnClausesActionSequence(Sequence<OraColumnClausesActionSequenceItem> items)
    {
      // The empty case takes the LocationInfo-by-ref overload with a default location, the same
      // rule CreateAlterTablePropertiesSequence follows.
      if (items.IsEmpty)
      {
        LocationInfo pi = default;
        return new OraColumnClausesActionSequence(items, ref pi);
      }
      return new OraColumnClausesActionSequence(items);
    }
    /// <summary>
    /// Wraps an existing default-collation clause without adding tokens of its own.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraDefaultCollationAlterTable DefaultCollationAlterTable(OraDefaultCollationClause clause)
    {
      return CreateDefaultCollationAlterTable(clause);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraDefaultCollationAlterTable CreateDefaultCollationAlterTable(OraDefaultCollationClause clause)
    {
      return new OraDefaultCollationAlterTable(clause);
    }
    /// <summary>
    /// Produces the two-token clause DROP CLUSTERING, with DROP from the ANSI set and CLUSTERING
    /// from the Oracle set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraDropClustering DropClustering(Comments comments = default)
    {
      return CreateDropClustering(SqlEmit.Instance.Keyword(SqlKeywords.Drop, comments), Instance.Keyword(Keywords.Clustering, comments));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraDropClustering CreateDropClustering(SqlKeyword drop, OraKeyword clustering)
    {
      return new OraDropClustering(drop, clustering);
    }
    /// <summary>
    /// The choice argument holds exactly one of a primary key, a constraint name or a unique column
    /// list. Each nullable bool decides whether its keyword is present. When a bool is null, the
    /// matching ...DefaultValue field decides instead. For example, cascade: true puts CASCADE in
    /// the node, and online: false leaves ONLINE out.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraDropConstraintClause DropConstraintClause(Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, bool? cascade = default, OraKeepDropIndex keepDropIndex = null, bool? online = default, Comments comments = default)
    {
      // Option.New wraps keepDropIndex, so a null argument becomes an empty option rather than a
      // null field. The keyword arguments appear in clause order: DROP, target, CASCADE, KEEP/DROP
      // INDEX, ONLINE.
      return CreateDropConstraintClause
      (
        SqlEmit.Instance.Keyword(SqlKeywords.Drop, comments), nameOrPrimaryOrUnique,
        (cascade ?? dropConstraintClauseCascadeDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywords.Cascade, comments) : Option<SqlKeyword>.Empty,
        Option.New(keepDropIndex),
        (online ?? dropConstraintClauseOnlineDefaultValue) ? Instance.Keyword(Keywords.Online, comments) : Option<OraKeyword>.Empty
      );
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraDropConstraintClause CreateDropConstraintClause(SqlKeyword drop, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, Option<SqlKeyword> cascade, Option<OraKeepDropIndex> keepDropIndex, Option<OraKeyword> online)
    {
      return new OraDropConstraintClause(drop, nameOrPrimaryOrUnique, cascade, keepDropIndex, online);
    }
    /// <summary>
    /// The period definition is placed between an opening and a closing parenthesis after DROP, and
    /// all three tokens are built here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraDropPeriodClause DropPeriodClause(SqlTablePeriodDefinition periodDefinition, Comments comments = default)
    {
      return CreateDropPeriodClause(SqlEmit.Instance.Keyword(SqlKeywords.Drop, comments), SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments), periodDefinition, SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraDropPeriodClause CreateDropPeriodClause(SqlKeyword drop, SqlPunctuator lpar, SqlTablePeriodDefinition periodDefinition, SqlPunctuator rpar)
    {
      return new OraDropPeriodClause(drop, lpar, periodDefinition, rpar);
    }
    /// <summary>
    /// Adds the INDEX keyword after the caller's KEEP or DROP keyword node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraKeepDropIndex KeepDropIndex(OraKeepDropKeyword keepOrDrop, Comments comments = default)
    {
      return CreateKeepDropIndex(keepOrDrop, SqlEmit.Instance.Keyword(SqlKeywords.Index, comments));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraKeepDropIndex CreateKeepDropIndex(OraKeepDropKeyword keepOrDrop, SqlKeyword index)
    {
      return new OraKeepDropIndex(keepOrDrop, index);
    }
    /// <summary>
    /// A null clause is replaced by Instance.StorageClause() called with no arguments, so the item
    /// always carries a storage clause.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraLOBParametersItemStorageClause LOBParametersItemStorageClause(OraStorageClause clause = null)
    {
      return CreateLOBParametersItemStorageClause(clause ?? Instance.StorageClause());
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraLOBParametersItemStorageClause CreateLOBParametersItemStorageClause(OraStorageClause clause)
    {
      return new OraLOBParametersItemStorageClause(clause);
    }
    /// <summary>
    /// Builds MODIFY CLUSTERING from one ANSI keyword and one Oracle keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyClustering ModifyClustering(Comments comments = default)
    {
      return CreateModifyClustering(SqlEmit.Instance.Keyword(SqlKeywords.Modify, comments), Instance.Keyword(Keywords.Clustering, comments));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyClustering CreateModifyClustering(SqlKeyword modify, OraKeyword clustering)
    {
      return new OraModifyClustering(modify, clustering);
    }
    /// <summary>
    /// Emits MODIFY NESTED TABLE, the collection item name, RETURN, the SqlKeywords.Aas keyword,
    /// and then the caller's LOCATOR or VALUE keyword node. Every keyword except the last is
    /// created here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyCollectionRetrieval ModifyCollectionRetrieval(SqlName collectionItem, OraLocatorOrValueKeyword locatorOrValue, Comments comments = default)
    {
      return CreateModifyCollectionRetrieval(SqlEmit.Instance.Keyword(SqlKeywords.Modify, comments), SqlEmit.Instance.Keyword(SqlKeywords.Nested, comments), SqlEmit.Instance.Keyword(SqlKeywords.Table, comments), collectionItem, SqlEmit.Instance.Keyword(SqlKeywords.Return, comments), SqlEmit.Instance.Keyword(SqlKeywords.Aas, comments), locatorOrValue);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyCollectionRetrieval CreateModifyCollectionRetrieval(SqlKeyword modify, SqlKeyword nested, SqlKeyword table, SqlName collectionItem, SqlKeyword @return, SqlKeyword aas, OraLocatorOrValueKeyword locatorOrValue)
    {
      return new OraModifyCollectionRetrieval(modify, nested, table, collectionItem, @return, aas, locatorOrValue);
    }
    /// <summary>
    /// The token order is MODIFY COLUMN name [NOT] SUBSTITUTABLE AT ALL LEVELS [FORCE]. Only NOT
    /// and FORCE are optional. SUBSTITUTABLE, LEVELS and FORCE come from the Oracle keyword set,
    /// and the rest come from the ANSI set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyColSubstituable ModifyColSubstituable(SqlName columName, bool? not = default, bool? force = default, Comments comments = default)
    {
      // Example: not: true with force left null always gives NOT. FORCE then appears only if
      // modifyColSubstituableForceDefaultValue is true.
      return CreateModifyColSubstituable
      (
        SqlEmit.Instance.Keyword(SqlKeywords.Modify, comments),
        SqlEmit.Instance.Keyword(SqlKeywords.Column, comments),
        columName,
        (not ?? modifyColSubstituableNotDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywords.Not, comments) : Option<SqlKeyword>.Empty,
        Instance.Keyword(Keywords.Substitutable, comments),
        SqlEmit.Instance.Keyword(SqlKeywords.At, comments),
        SqlEmit.Instance.Keyword(SqlKeywords.All, comments),
        Instance.Keyword(Keywords.Levels, comments),
        (force ?? modifyColSubstituableForceDefaultValue) ? Instance.Keyword(Keywords.Force, comments) : Option<OraKeyword>.Empty
      );
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyColSubstituable CreateModifyColSubstituable(SqlKeyword modify, SqlKeyword column, SqlName columName, Option<SqlKeyword> not, OraKeyword substitutable, SqlKeyword at, SqlKeyword all, OraKeyword levels, Option<OraKeyword> force)
    {
      return new OraModifyColSubstituable(modify, column, columName, not, substitutable, at, all, levels, force);
    }
    /// <summary>
    /// Passes the column name and the caller's VISIBLE or INVISIBLE keyword node straight to the
    /// node. No extra tokens are built.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyColVisibility ModifyColVisibility(SqlName name, OraVisibleOrInvisibleKeyword visibleOrInvisible)
    {
      return CreateModifyColVisibility(name, visibleOrInvisible);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyColVisibility CreateModifyColVisibility(SqlName name, OraVisibleOrInvisibleKeyword visibleOrInvisible)
    {
      return new OraModifyColVisibility(name, visibleOrInvisible);
    }
    /// <summary>
    /// A null state is replaced by Instance.ConstraintState() called with no arguments. CASCADE
    /// follows the same nullable-flag rule as DropConstraintClause, using
    /// modifyConstraintClauseCascadeDefaultValue.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyConstraintClause ModifyConstraintClause(Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, OraConstraintState state = null, bool? cascade = default, Comments comments = default)
    {
      return CreateModifyConstraintClause
      (
        SqlEmit.Instance.Keyword(SqlKeywords.Modify, comments), nameOrPrimaryOrUnique, state ?? Instance.ConstraintState(),
        (cascade ?? modifyConstraintClauseCascadeDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywords.Cascade, comments) : Option<SqlKeyword>.Empty
      );
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyConstraintClause CreateModifyConstraintClause(SqlKeyword modify, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, OraConstraintState state, Option<SqlKeyword> cascade)
    {
      return new OraModifyConstraintClause(modify, nameOrPrimaryOrUnique, state, cascade);
    }
    /// <summary>
    /// The parentheses are always created, even when parameters is null and the list between them
    /// is empty.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyLOBParameters ModifyLOBParameters(Sequence<OraModifyLOBParameterItem> parameters = null, Comments comments = default)
    {
      return CreateModifyLOBParameters(SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments), parameters == null ? Sequence<OraModifyLOBParameterItem>.Empty : parameters, SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyLOBParameters CreateModifyLOBParameters(SqlPunctuator lpar, Sequence<OraModifyLOBParameterItem> parameters, SqlPunctuator rpar)
    {
      return new OraModifyLOBParameters(lpar, parameters, rpar);
    }
    /// <summary>
    /// Wraps a single LOB parameter item so it can stand as one entry of a modify-LOB parameter
    /// list.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyLobParametersItem ModifyLobParametersItem(OraLobParametersItem item)
    {
      return CreateModifyLobParametersItem(item);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyLobParametersItem CreateModifyLobParametersItem(OraLobParametersItem item)
    {
      return new OraModifyLobParametersItem(item);
    }
    /// <summary>
    /// Builds MODIFY LOB (item) followed by a parameter list. The parentheses here enclose only the
    /// LOB item name. The parameter list brings its own pair.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyLOBStorageClause ModifyLOBStorageClause(SqlName lobItem, OraModifyLOBParameters @params = null, Comments comments = default)
    {
      // When @params is null, Instance.ModifyLOBParameters() supplies an empty parenthesised list,
      // as in AlterVarrayColProperties.
      return CreateModifyLOBStorageClause
      (
        SqlEmit.Instance.Keyword(SqlKeywords.Modify, comments),
        Instance.Keyword(Keywords.Lob, comments),
        SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
        lobItem,
        SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments),
        @params ?? Instance.ModifyLOBParameters()
      );
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyLOBStorageClause CreateModifyLOBStorageClause(SqlKeyword modify, OraKeyword lob, SqlPunctuator lpar, SqlName lobItem, SqlPunctuator rpar, OraModifyLOBParameters @params)
    {
      return new OraModifyLOBStorageClause(modify, lob, lpar, lobItem, rpar, @params);
    }
    /// <summary>
    /// A null storage argument is replaced by a storage clause made with no arguments, so the item
    /// is never built around null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraModifyStorageClauseItem ModifyStorageClauseItem(OraStorageClause storage = null)
    {
      return CreateModifyStorageClauseItem(storage ?? Instance.StorageClause());
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraModifyStorageClauseItem CreateModifyStorageClauseItem(OraStorageClause storage)
    {
      return new OraModifyStorageClauseItem(storage);
    }
    /// <summary>
    /// MOVE is always present. ONLINE depends on the flag or on moveTableClauseOnlineDefaultValue.
    /// The segment attributes, compression and parallel clauses each become an empty option when
    /// null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraMoveTableClause MoveTableClause(bool? online = default, OraSegmentAttributesClause segmentAttributes = null, OraTableCompression compression = null, OraParallelClause parallel = null, Comments comments = default)
    {
      return CreateMoveTableClause
      (
        SqlEmit.Instance.Keyword(SqlKeywords.Move, comments),
        (online ?? moveTableClauseOnlineDefaultValue) ? Instance.Keyword(Keywords.Online, comments) : Option<OraKeyword>.Empty,
        Option.New(segmentAttributes),
        Option.New(compression),
        Option.New(parallel)
      );
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraMoveTableClause CreateMoveTableClause(SqlKeyword move, Option<OraKeyword> online, Option<OraSegmentAttributesClause> segmentAttributes, Option<OraTableCompression> compression, Option<OraParallelClause> parallel)
    {
      return new OraMoveTableClause(move, online, segmentAttributes, compression, parallel);
    }
    /// <summary>
    /// The clause order is MOVE PARTITION name, then the option clauses, then an optional ONLINE. A
    /// null options argument becomes an empty sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraMoveTablePartitionClause MoveTablePartitionClause(SqlName partitionName, Sequence<SqlClause> options = null, bool? online = default, Comments comments = default)
    {
      return CreateMoveTablePartitionClause(SqlEmit.Instance.Keyword(SqlKeywords.Move, comments), SqlEmit.Instance.Keyword(SqlKeywords.Partition, comments), partitionName, options == null ? Sequence<SqlClause>.Empty : options, (online ?? moveTablePartitionClauseOnlineDefaultValue) ? Instance.Keyword(Keywords.Online, comments) : Option<OraKeyword>.Empty);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraMoveTablePartitionClause CreateMoveTablePartitionClause(SqlKeyword move, SqlKeyword partition, SqlName partitionName, Sequence<SqlClause> options, Option<OraKeyword> online)
    {
      return new OraMoveTablePartitionClause(move, partition, partitionName, options, online);
    }
    /// <summary>
    /// Wraps exactly one of a nested-table property, a LOB storage clause or a varray property, so
    /// a sequence of these can mix all three kinds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraNestedTableOrLobStorageOrVarrayColProp NestedTableOrLobStorageOrVarrayColProp(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item)
    {
      return CreateNestedTableOrLobStorageOrVarrayColProp(item);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraNestedTableOrLobStorageOrVarrayColProp CreateNestedTableOrLobStorageOrVarrayColProp(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item)
    {
      return new OraNestedTableOrLobStorageOrVarrayColProp(item);
    }
    /// <summary>
    /// Each parenthesis is optional and controlled by its own flag, so the pair is not forced to
    /// match. When a flag is null, the corresponding ...DefaultValue field decides. The constraints
    /// are held in a comma-separated sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraOutofLineConstraintSequence OutofLineConstraintSequence(bool? lpar = default, Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints = null, bool? rpar = default, Comments comments = default)
    {
      return CreateOutofLineConstraintSequence((lpar ?? outofLineConstraintSequenceLparDefaultValue) ? SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments) : Option<SqlPunctuator>.Empty, constraints == null ? Sequence<OraColumnOutOfLineConstraint, SqlComma>.Empty : constraints, (rpar ?? outofLineConstraintSequenceRparDefaultValue) ? SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraOutofLineConstraintSequence CreateOutofLineConstraintSequence(Option<SqlPunctuator> lpar, Sequence<OraColumnOutOfLineConstraint, SqlComma> constraints, Option<SqlPunctuator> rpar)
    {
      // Takes the default-location overload only when nothing at all is present: no opening
      // parenthesis, no constraints and no closing parenthesis. If any one exists, the ordinary
      // constructor is used.
      if (!lpar.HasValue && constraints.IsEmpty && constraints.IsEmpty && !rpar.HasValue)
      {
        LocationInfo pi = default;
        return new OraOutofLineConstraintSequence(lpar, constraints, rpar, ref pi);
      }
      return new OraOutofLineConstraintSequence(lpar, constraints, rpar);
    }
    /// <summary>
    /// PARTITION here is the Oracle keyword from Instance, not the ANSI one that
    /// MoveTablePartitionClause uses. The items follow the name. Then comes a comma-separated
    /// subpartition list between optional parentheses, each parenthesis controlled by its own flag
    /// and default field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraOutOfLinePartStorage OutOfLinePartStorage(SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items = null, bool? lpar = default, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions = null, bool? rpar = default, Comments comments = default)
    {
      // Null items and null subpartitions both become empty sequences. For example,
      // OutOfLinePartStorage(name) yields PARTITION name with no items or subpartitions. In that
      // case the parentheses appear only if outOfLinePartStorageLparDefaultValue and
      // outOfLinePartStorageRparDefaultValue are true.
      return CreateOutOfLinePartStorage(Instance.Keyword(Keywords.Partition, comments), name, items == null ? Sequence<OraNestedTableOrLobStorageOrVarrayColProp>.Empty : items, (lpar ?? outOfLinePartStorageLparDefaultValue) ? SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments) : Option<SqlPunctuator>.Empty, subpartitions == null ? Sequence<OraOutOfLinePartStorageSubpartition, SqlComma>.Empty : subpartitions, (rpar ?? outOfLinePartStorageRparDefaultValue) ? SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraOutOfLinePartStorage CreateOutOfLinePartStorage(OraKeyword partition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items, Option<SqlPunctuator> lpar, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions, Option<SqlPunctuator> rpar)
    {
      return new OraOutOfLinePartStorage(partition, name, items, lpar, subpartitions, rpar);
    }
  }
}
