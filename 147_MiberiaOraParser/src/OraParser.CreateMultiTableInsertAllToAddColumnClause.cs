/*
 * These members turn scanned tokens and subtrees that are already built into Oracle SQL
 * syntax-tree nodes: multi-table INSERT ALL, PL/SQL collection method calls, sequence options,
 * ALTER TABLE actions and ADD column clauses. A plain token becomes an atom through ToAtom with a
 * fixed keyword, operator or punctuator. A token whose keyword can vary goes through a
 * ToXxxKeyword helper instead, which asks mapper.GetKeyword for the enum value and attaches
 * metadata from CreateAtomMetadata. Lists become sequences through ToSeq, and element lists with
 * their separating commas go through ToCommaSeq. Every member is protected virtual, so a derived
 * parser can change how any node is built.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{

    /// <summary>
    /// The ALL token is tagged as Keyword.All, the list of INTO bodies becomes a sequence, and the
    /// subquery is passed on unchanged.
    /// </summary>
    protected virtual OraMultiTableInsertAll CreateMultiTableInsertAll(
        Token tkall, IList<SqlInsertIntoBody> ib, SqlSubQuery sb) =>
    new OraMultiTableInsertAll(
                ToAtom(tkall, Keyword.All),
                ib.ToSeq(),
                sb);
    #region Common
    /// <summary>
    /// A null token yields null, so an optional keyword slot ends up empty in the node. Otherwise
    /// the node keeps both the raw token text and the CollectionMethodNoParam value that the mapper
    /// resolves for it.
    /// </summary>
    protected virtual OraCollectionMethodNoParamKeyword ToCollectionMethodNoParamKeyword(Token token)
    {
        // Using nameof keeps the element name given to the mapper the same as the enum type's name
        // if that type is renamed.
        const string sqlElementName = nameof(CollectionMethodNoParam);

        if (token != null)
        return new OraCollectionMethodNoParamKeyword(token.val,
                    mapper.GetKeyword<CollectionMethodNoParam>(token, sqlElementName),
                    ref CreateAtomMetadata(token));

        return null;
    }

    /// <summary>
    /// Same pattern as the no-parameter helper, but it resolves against CollectionMethodParam and
    /// builds an OraCollectionMethodParamKeyword.
    /// </summary>
    protected virtual OraCollectionMethodParamKeyword ToCollectionMethodParamKeyword(Token token)
    {
        const string sqlElementName = nameof(CollectionMethodParam);

        if (token != null)
        return new OraCollectionMethodParamKeyword(token.val,
                    mapper.GetKeyword<CollectionMethodParam>(token, sqlElementName),
                    ref CreateAtomMetadata(token));

        return null;
    }

    /// <summary>
    /// Same pattern again, here resolving against CollectionMethodOptionalParam.
    /// </summary>
    protected virtual OraCollectionMethodOptionalParamKeyword ToCollectionMethodOptionalParamKeyword(Token token)
    {
        const string sqlElementName = nameof(CollectionMethodOptionalParam);

        if (token != null)
        return new OraCollectionMethodOptionalParamKeyword(token.val,
                    mapper.GetKeyword<CollectionMethodOptionalParam>(token, sqlElementName),
                    ref CreateAtomMetadata(token));

        return null;
    }

    /// <summary>
    /// Builds the parenthesized name followed by a dot that can come before a collection method.
    /// The dot is the ANSI Operator.Dot, written with its full namespace.
    /// </summary>
    protected virtual OraPlCollectionMethodIndex CreatePlCollectionMethodIndex(Token lp,
        SqlName name, Token rp, Token tkdot) =>
    new(ToAtom(lp, Punctuator.Lpar), name, ToAtom(rp, Punctuator.Rpar), ToAtom(tkdot, Miberia.AnsiSql.AST.Operator.Dot));

    /// <summary>
    /// The single index expression is wrapped in a one-element list. No comma tokens are passed
    /// because one element has no separators.
    /// </summary>
    protected virtual SqlParenthesizedExpr CreatePlCollectionElementIndex(Token lp, SqlExpr index, Token rp) =>
    CreateParenthesizedExpr(lp,
        new List<SqlExpr> { index },
        null,
        rp);

    /// <summary>
    /// The constructor takes collectionName before the two element indexes, unlike this method's
    /// parameter order, so keep the two orders straight when editing. This variant stores its own
    /// parentheses as atoms, while the parameter variants below take a finished argument list.
    /// </summary>
    protected virtual OraPlCollectionMethodNoParam CreatePlCollectionMethodNoParam(
        SqlName collectionVariable, OraPlCollectionMethodIndex index,
        SqlParenthesizedExpr outerElementIndex, SqlParenthesizedExpr elementIndex,
        SqlName collectionName, Token tkdot, Token tk, Token lp, Token rp) =>
    new(collectionVariable, index, collectionName, outerElementIndex, elementIndex, ToAtom(tkdot, Miberia.AnsiSql.AST.Operator.Dot),
            ToCollectionMethodNoParamKeyword(tk), ToAtom(lp, Punctuator.Lpar), ToAtom(rp, Punctuator.Rpar));

    /// <summary>
    /// Matches the no-parameter factory, except that the keyword comes from
    /// ToCollectionMethodParamKeyword and the arguments arrive as an SqlArgumentList.
    /// </summary>
    protected virtual OraPlCollectionMethodParam CreatePlCollectionMethodParam(
        SqlName collectionVariable, OraPlCollectionMethodIndex index,
        SqlParenthesizedExpr outerElementIndex, SqlParenthesizedExpr elementIndex,
        SqlName collectionName, Token tkdot, Token tk, SqlArgumentList al) =>
    new(collectionVariable, index, collectionName, outerElementIndex, elementIndex, ToAtom(tkdot, Miberia.AnsiSql.AST.Operator.Dot),
            ToCollectionMethodParamKeyword(tk), al);

    /// <summary>
    /// The arguments are optional in the grammar here, so al may reflect an empty or absent list
    /// depending on the caller.
    /// </summary>
    protected virtual OraPlCollectionMethodOptionalParam CreatePlCollectionMethodOptionalParam(
        SqlName collectionVariable, OraPlCollectionMethodIndex index,
        SqlParenthesizedExpr outerElementIndex, SqlParenthesizedExpr elementIndex,
        SqlName collectionName, Token tkdot, Token tk, SqlArgumentList al) =>
    new(collectionVariable, index, collectionName, outerElementIndex, elementIndex, ToAtom(tkdot, Miberia.AnsiSql.AST.Operator.Dot),
            ToCollectionMethodOptionalParamKeyword(tk), al);

    /// <summary>
    /// Null token gives null; otherwise the text is mapped to a CommonSequenceKeyword value.
    /// </summary>
    protected virtual OraCommonSequenceKeyword ToCommonSequenceKeyword(Token token)
    {
        const string sqlElementName = nameof(CommonSequenceKeyword);

        if (token != null)
        return new OraCommonSequenceKeyword(token.val,
                    mapper.GetKeyword<CommonSequenceKeyword>(token, sqlElementName),
                    ref CreateAtomMetadata(token));

        return null;
    }

    /// <summary>
    /// A null token still yields an OraCommonSequence, only one whose keyword is null.
    /// </summary>
    protected virtual OraCommonSequence CreateCommonSequence(Token tk) =>
        new (ToCommonSequenceKeyword(tk));

    /// <summary>
    /// Resolves the token against ScaleShard; a null token gives null.
    /// </summary>
    protected virtual OraScaleShardKeyword ToScaleShardKeyword(Token token)
    {
        const string sqlElementName = nameof(ScaleShard);

        if (token != null)
        return new OraScaleShardKeyword(token.val,
                    mapper.GetKeyword<ScaleShard>(token, sqlElementName),
                    ref CreateAtomMetadata(token));

        return null;
    }

    /// <summary>
    /// Resolves the token against ExtendNoExtend; a null token gives null.
    /// </summary>
    protected virtual OraExtendNoExtendKeyword ToExtendNoExtendKeyword(Token token)
    {
        const string sqlElementName = nameof(ExtendNoExtend);

        if (token != null)
        return new OraExtendNoExtendKeyword(token.val,
                    mapper.GetKeyword<ExtendNoExtend>(token, sqlElementName),
                    ref CreateAtomMetadata(token));

        return null;
    }

    /// <summary>
    /// Either token may be null, for example when only the scale/shard keyword was written, and the
    /// option then holds null for the missing part.
    /// </summary>
    protected virtual OraCommonSequenceScaleShardOption CreateCommonSequenceScaleShardOption(Token tks, Token tke) =>
    new OraCommonSequenceScaleShardOption(ToScaleShardKeyword(tks), ToExtendNoExtendKeyword(tke));

    /// <summary>
    /// Resolves the token against KeepDrop; a null token gives null.
    /// </summary>
    protected virtual OraKeepDropKeyword ToKeepDropKeyword(Token token)
    {
        const string sqlElementName = nameof(KeepDrop);

        if (token != null)
        return new OraKeepDropKeyword(token.val,
                    mapper.GetKeyword<KeepDrop>(token, sqlElementName),
                    ref CreateAtomMetadata(token));

        return null;
    }

        /// <summary>
        /// The single table name goes through ToReferencedName and is wrapped in a one-element
        /// comma sequence with no commas. The action and item lists are converted with ToSeq
        /// without a null check, so callers must pass lists.
        /// </summary>
        protected virtual SqlAlterTableStatement CreateAlterTableStatement(
        Token alter, Token table, SqlName tblName, OraTableMemoptimize rc, OraTableMemoptimize wc,
        IList<SqlAlterTableAction> action, IList<OraPostAlterTableActionItem> items) =>
    new OraAlterTableStatement(ToAtom(alter, Keyword.Alter), ToAtom(table, Keyword.Table),
        ToCommaSeq(new List<SqlName> { ToReferencedName(tblName) }, null), rc, wc, action.ToSeq(), items.ToSeq());

    /// <summary>
    /// Two fixed keywords, TABLE then LOCK, each turned into an atom.
    /// </summary>
    protected virtual OraTableLock CreateTableLock(Token table, Token @lock) =>
    new OraTableLock(ToAtom(table, Keyword.Table), ToAtom(@lock, OraKeyword.Lock));

    /// <summary>
    /// ALL and TRIGGERS become atoms, in that order.
    /// </summary>
    protected virtual OraAllTriggers CreateAllTriggers(Token all, Token triggers) =>
    new OraAllTriggers(ToAtom(all, Keyword.All), ToAtom(triggers, OraKeyword.Triggers));

    /// <summary>
    /// The enable/disable token goes through CreateEnableDisableKeyword, so the choice between the
    /// two is resolved there rather than tagged with a fixed keyword.
    /// </summary>
    protected virtual OraPostAlterTableAllConstraints CreatePostAlterTableAllConstraints(
        Token enableDisable, Token all, Token constraints) =>
    new OraPostAlterTableAllConstraints(CreateEnableDisableKeyword(enableDisable), ToAtom(all, Keyword.All),
        ToAtom(constraints, Keyword.Constraints));

    /// <summary>
    /// The Choice value holds exactly one of the three alternatives and is stored as given.
    /// </summary>
    protected virtual OraPostAlterTableProperty CreatePostAlterTableProperty(
        Token tk, Choice<OraContainerMapDefaultKeyword, OraTableLock, OraAllTriggers> ch) =>
    new OraPostAlterTableProperty(CreateEnableDisableKeyword(tk), ch);

    /// <summary>
    /// SPACE, COMPACT and CASCADE are each passed to ToAtom, so any of them may be a null token
    /// when it is left out of the clause.
    /// </summary>
    protected virtual OraShrinkClause CreateShrinkClause(Token sh, Token sp, Token cm, Token cs) =>
    new OraShrinkClause(ToAtom(sh, OraKeyword.Shrink), ToAtom(sp, Keyword.Space), ToAtom(cm, OraKeyword.Compact),
        ToAtom(cs, Keyword.Cascade));

    /// <summary>
    /// The segment, compression and parallel subclauses are already built and are stored unchanged
    /// next to the MOVE and ONLINE atoms.
    /// </summary>
    protected virtual OraMoveTableClause CreateMoveTableClause(Token mv, Token onl,
        OraSegmentAttributesClause seg, OraTableCompression cmp, OraParallelClause par) =>
    new OraMoveTableClause(ToAtom(mv, Keyword.Move), ToAtom(onl, OraKeyword.Online),
        seg, cmp, par);

    /// <summary>
    /// ONLINE comes after the option list here, matching its position in the partition form of
    /// MOVE.
    /// </summary>
    protected virtual OraMoveTablePartitionClause CreateMoveTablePartitionClause(Token mv, Token prt,
        SqlName nm, IList<SqlClause> opts, Token onl) =>
    new OraMoveTablePartitionClause(ToAtom(mv, Keyword.Move), ToAtom(prt, Keyword.Partition), nm,
        opts.ToSeq(), ToAtom(onl, OraKeyword.Online));

    /// <summary>
    /// The WHERE clause is reused as parsed, with the INCLUDING and ROWS atoms in front of it.
    /// </summary>
    protected virtual OraPartitionFilterCondition CreatePartitionFilterCondition(
        Token inc, Token rws, SqlWhereClause wh) =>
    new OraPartitionFilterCondition(ToAtom(inc, Keyword.Including), ToAtom(rws, Keyword.Rows), wh);

    /// <summary>
    /// Four fixed keywords become atoms, in clause order.
    /// </summary>
    protected virtual OraUpdateIndexClause CreateUpdateIndexClause(
        Token upd, Token inv, Token gl, Token ix) =>
    new OraUpdateIndexClause(ToAtom(upd, Keyword.Update), ToAtom(inv, OraKeyword.Invalidation),
        ToAtom(gl, Keyword.Global), ToAtom(ix, OraKeyword.Indexes));

    /// <summary>
    /// The encryption spec is stored unchanged after the REKEY atom.
    /// </summary>
    protected virtual OraRekeyAlterTable CreateRekeyAlterTable(Token re, OraEncryptionSpec spec) =>
    new OraRekeyAlterTable(ToAtom(re, OraKeyword.Rekey), spec);

    /// <summary>
    /// The first token is tagged as Keyword.No, followed by ROW and ARCHIVAL.
    /// </summary>
    protected virtual OraRowArchivalAlterTable CreateRowArchivalAlterTable(
        Token nt, Token row, Token arc) =>
    new OraRowArchivalAlterTable(ToAtom(nt, Keyword.No), ToAtom(row, Keyword.Row), ToAtom(arc, OraKeyword.Archival));

    /// <summary>
    /// The enable/disable keyword is resolved as in the other ALTER TABLE properties, and the
    /// remaining four tokens are fixed keywords.
    /// </summary>
    protected virtual OraLogicalReplication CreateLogicalReplication(
        Token enableDisableKeyword,
        Token logicalKeyword, Token replicationKeyword, Token allKeyword, Token keysKeyword) =>
    new OraLogicalReplication(CreateEnableDisableKeyword(enableDisableKeyword),
        ToAtom(logicalKeyword, OraKeyword.Logical),
        ToAtom(replicationKeyword, OraKeyword.Replication),
        ToAtom(allKeyword, Keyword.All), ToAtom(keysKeyword, Keyword.Keys));

    /// <summary>
    /// The ADD token is tagged as Keyword.Add and the clustering clause is stored as given.
    /// </summary>
    protected virtual OraAddAttributeClusteringClause CreateAddAttributeClusteringClause(
        Token add, OraAttributeClusteringClause cl) =>
    new OraAddAttributeClusteringClause(ToAtom(add, Keyword.Add), cl);

    /// <summary>
    /// MODIFY then CLUSTERING, each as an atom.
    /// </summary>
    protected virtual OraModifyClustering CreateModifyClustering(Token md, Token cl) =>
    new OraModifyClustering(ToAtom(md, Keyword.Modify), ToAtom(cl, OraKeyword.Clustering));

    /// <summary>
    /// The first token is tagged as Keyword.Drop, whatever its parameter name suggests.
    /// </summary>
    protected virtual OraDropClustering CreateDropClustering(Token md, Token cl) =>
    new OraDropClustering(ToAtom(md, Keyword.Drop), ToAtom(cl, OraKeyword.Clustering));

    /// <summary>
    /// The property list becomes a sequence after the SUBPARTITION atom and its name.
    /// </summary>
    protected virtual OraOutOfLinePartStorageSubpartition CreateOutOfLinePartStorageSubpartition(
        Token subpartition, SqlName name, IList<OraNestedTableOrLobStorageOrVarrayColProp> props) =>
    new OraOutOfLinePartStorageSubpartition(ToAtom(subpartition, OraKeyword.Subpartition), name,
        props.ToSeq());

    /// <summary>
    /// The subpartition entries and their commas are joined by ToCommaSeq, between the parenthesis
    /// atoms.
    /// </summary>
    protected virtual OraOutOfLinePartStorage CreateOutOfLinePartStorage(
        Token part, SqlName name, IList<OraNestedTableOrLobStorageOrVarrayColProp> props,
        Token lpar, IList<OraOutOfLinePartStorageSubpartition> items, IList<Token> commas, Token rpar) =>
    new OraOutOfLinePartStorage(ToAtom(part, OraKeyword.Partition), name,
        props.ToSeq(), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Punctuator.Rpar));

    /// <summary>
    /// A null property list is replaced by a new empty Sequence, so the node always has a property
    /// sequence. The out-of-line storage sequence is passed through even when null.
    /// </summary>
    protected virtual OraAddColumnClause CreateAddColumnClause(
        Token add, Token lpar, IList<ISqlTableElement> cols,
        IList<Token> commas, Token rpar, IList<OraColumnProperty> props, OraParenthesizeOutOfLinePartStorageSeq seq) =>
    new OraAddColumnClause(ToAtom(add, Keyword.Add), ToAtom(lpar, Punctuator.Lpar),
        ToCommaSeq(cols, commas), ToAtom(rpar, Punctuator.Rpar), props?.ToSeq() ?? new Sequence<OraColumnProperty>(),
        seq);
    #endregion
}
