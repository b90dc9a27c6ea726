/*
 * Builds T-SQL syntax tree nodes from scanner tokens and already-built subtrees for permissions,
 * snapshot isolation, BACKUP statements, function options, generated-always columns, change
 * tracking, trigger enabling and ADD INDEX clauses. Most factories turn each raw token into a
 * keyword, operator or punctuator atom with ToAtom. They pair element lists with their separator
 * tokens through ToCommaSeq and hand everything to a node constructor in source order. The three
 * classifiers (database or log, securable class, generated-always kind) map a token kind to an
 * enum value and throw InvalidOperationException for kinds they do not know. Apart from the lookup
 * tables and the mapper they read, the methods keep no state, and most are protected virtual so a
 * derived parser can return other node types.
 */
namespace Miberia.Transact.Parser ;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Linq;
using System;
using Zenletia.Common.AST;

public partial class TSqlParser : SqlParser
{
    protected virtual SqlKeyword CreateNullKeyword(Zenletia.Parsers.Coco.Token nullToken)
    {
        // Wraps the NULL token as a keyword atom, so it keeps its own text and position like any
        // other keyword.
        return this.ToAtom(nullToken, AnsiSql.AST.Keyword.Null);
    }

    protected virtual TSqlColumnPointer CreateColumnPointer(SqlName columnName, SqlName pointer)
    {
        return new TSqlColumnPointer(columnName, pointer);
    }

    protected virtual TSqlExprOrColumnPointer CreateExprOrColumnPointer(Choice<SqlExpr,TSqlColumnPointer> exprOrColumnPointer)
    {
        return new TSqlExprOrColumnPointer(exprOrColumnPointer);
    }


    /// <summary>
    /// The T-SQL-only SNAPSHOT level is returned as the base SqlIsolationLevel, so it fits wherever
    /// the ANSI isolation levels are accepted.
    /// </summary>
    protected virtual SqlIsolationLevel CreateSnapshotIsolationLevel(Zenletia.Parsers.Coco.Token snapshot)
    {
        return new TSqlTransactionIsolationLevelSnapshot(ToAtom(snapshot, Sql.Ast.Keyword.Snapshot));
    }

    protected virtual TSqlObjectNamePrivileges CreateObjectNamePrivileges(Zenletia.Parsers.Coco.Token tkobject,
        Zenletia.Parsers.Coco.Token tkdoubleColon, SqlName objectName)
    {
        // Models the OBJECT :: name prefix of a privilege target, keeping a separate atom for the
        // keyword and for the double colon.
        return new TSqlObjectNamePrivileges(ToAtom(tkobject, AnsiSql.AST.Keyword.Object), ToAtom(tkdoubleColon, AnsiSql.AST.Operator.DoubleColon), objectName);
    }

    protected virtual TSqlPermissionsKeyword ToPermissionsKeyword(Zenletia.Parsers.Coco.Token tk)
    {
        // The mapper resolves the token to a TSqlPermissions value; the enum's type name is passed
        // along with the token.
        var val = mapper.GetKeyword<TSqlPermissions>(tk, typeof(TSqlPermissions).Name);
        // The node keeps tk.val, so the keyword's original spelling survives next to the mapped
        // enum value, and its metadata is passed by reference.
        return new TSqlPermissionsKeyword(tk.val, val, ref CreateAtomMetadata(tk));
    }

    protected virtual TSqlPermissionValue CreatePermissionValue(TSqlPermissionKeywordValue tk, SqlParenthesizedNameList nameList)
    {
        return new TSqlPermissionValue(tk, nameList);
    }

    protected virtual TSqlSinglePermissionKeyword CreateSinglePermissionKeyword(Zenletia.Parsers.Coco.Token tk)
    {
        // A one-word permission is classified through ToPermissionsKeyword and then wrapped, so it
        // shares the permission keyword mapping.
        return new TSqlSinglePermissionKeyword(ToPermissionsKeyword(tk));
    }

    protected virtual TSqlConnectSqlPermission CreateConnectSqlPermission(
        Zenletia.Parsers.Coco.Token tkconnect, Zenletia.Parsers.Coco.Token tksql)
    {
        // Multi-word permissions such as this one keep one atom per word, so each word keeps its
        // own source position instead of being merged into one keyword.
        return new TSqlConnectSqlPermission(this.ToAtom(tkconnect, AnsiSql.AST.Keyword.Connect), this.ToAtom(tksql, AnsiSql.AST.Keyword.Sql));
    }

    protected virtual TSqlViewDefinitionPermission CreateViewDefinitionPermission(
        Zenletia.Parsers.Coco.Token tkview, Zenletia.Parsers.Coco.Token tkdefinition)
    {
        return new TSqlViewDefinitionPermission(this.ToAtom(tkview, AnsiSql.AST.Keyword.View), this.ToAtom(tkdefinition, AnsiSql.AST.Keyword.Definition));
    }

    protected virtual TSqlViewChangeTrackingPermission CreateViewChangeTracking(
        Zenletia.Parsers.Coco.Token tkview,
        Zenletia.Parsers.Coco.Token tkchange,
        Zenletia.Parsers.Coco.Token tktracking)
    {
        return new TSqlViewChangeTrackingPermission(this.ToAtom(tkview, AnsiSql.AST.Keyword.View), ToAtom(tkchange, Sql.Ast.Keyword.Change), ToAtom(tktracking,Sql.Ast.Keyword.Tracking));
    }

    protected virtual TSqlTakeOwnerShipPermission CreateTakeOwnerShipPermission(
        Zenletia.Parsers.Coco.Token tktake,
        Zenletia.Parsers.Coco.Token tkownership)
    {
        // TAKE and OWNERSHIP stay separate atoms for the same reason as the other multi-word
        // permissions.
        return new TSqlTakeOwnerShipPermission(ToAtom(tktake, Sql.Ast.Keyword.Take), ToAtom(tkownership, Sql.Ast.Keyword.Ownership));
    }

    protected TSqlToBackupDevice CreateToBackupDevice(
        Zenletia.Parsers.Coco.Token toToken,
        IList<SqlExpr> backupDevices, IList<Zenletia.Parsers.Coco.Token> commas)
    {
        // ToCommaSeq joins the devices with the commas between them; for example, TO DISK = 'a',
        // DISK = 'b' gives two device expressions and one comma token.
        return new TSqlToBackupDevice(ToAtom(toToken, AnsiSql.AST.Keyword.To), ToCommaSeq(backupDevices, commas));
    }

    /// <summary>
    /// Unlike most builders here this one is not virtual, so a derived parser cannot replace it.
    /// </summary>
    protected TSqlWithDifferential CreateWithDifferential(Zenletia.Parsers.Coco.Token with,
        Zenletia.Parsers.Coco.Token differential)
    {
        return new TSqlWithDifferential(this.ToAtom(with, AnsiSql.AST.Keyword.With), ToAtom(differential, Sql.Ast.Keyword.Differential));
    }

    protected virtual TSqlBackupWithClause CreateBackupwithClause(
        Choice<TSqlWithRestoreOption, TSqlWithDifferential> backupWithClause)
    {
        // The WITH part of a backup holds one of two shapes, either restore options or the
        // DIFFERENTIAL form, carried as a Choice.
        return new TSqlBackupWithClause(backupWithClause);
    }

    protected virtual TSqlMirrorToClause CreateMirrorToClause(
        Zenletia.Parsers.Coco.Token mirror,
        TSqlToBackupDevice toBackupDevice)
    {
        // A mirror clause reuses the same TO-device node as the main backup target, with the
        // MIRROR keyword placed in front.
        return new TSqlMirrorToClause(ToAtom(mirror, Sql.Ast.Keyword.Mirror), toBackupDevice);
    }

    protected virtual TSqlBackupDatabase CreateBackupDatabase(
         Zenletia.Parsers.Coco.Token backup,
        Zenletia.Parsers.Coco.Token databaseLog,
        SqlName databaseName,
        Zenletia.Parsers.Coco.Token readWriteFilegroups,
        Zenletia.Parsers.Coco.Token comma,
        IList<TSqlFileOrFilegroups> fileOrFilegroups,
        IList<Zenletia.Parsers.Coco.Token> commas,
        TSqlToBackupDevice toBackupDevice,
        IList<TSqlMirrorToClause> mirrorToClauses, IList<Zenletia.Parsers.Coco.Token> commas2,
        TSqlBackupWithClause backupwithClause)
    {
        // Arguments follow the order of the statement: the BACKUP keyword, DATABASE or LOG
        // classified by ToDatabaseLogKeyword, the name, the READ_WRITE_FILEGROUPS keyword and its
        // comma, then the file and filegroup list with its commas.
        return new TSqlBackupDatabase(ToAtom(backup, AnsiSql.AST.Keyword.Backup), ToDatabaseLogKeyword(databaseLog), 
            databaseName, ToAtom (readWriteFilegroups, Sql.Ast.Keyword.Read_Write_Filegroups), ToAtom(comma, AnsiSql.AST.Punctuator.Comma), 
            ToCommaSeq(fileOrFilegroups,commas), toBackupDevice, ToCommaSeq(mirrorToClauses, commas2), backupwithClause);
    }


    protected virtual TSqlDatabaseLogKeyword ToDatabaseLogKeyword(Zenletia.Parsers.Coco.Token tk)
    {
        // A missing token yields a null keyword, not an exception.
        if (tk is null)
        {
            return null;
        }

        TSqlDatabaseLog atom;
        // The token kind decides the enum value: a DATABASE token maps to
        // TSqlDatabaseLog.Database, and a LOG token maps to TSqlDatabaseLog.Log.
        if (tk.kind == AnsiSql.Parser.Tokens._DATABASE)
        {
            atom = TSqlDatabaseLog.Database;
        }
        else if (tk.kind == AnsiSql.Parser.Tokens._LOG)
        {
            atom = TSqlDatabaseLog.Log;
        }
        else
        {
            // Any other kind is rejected here, so the node only ever holds one of the two values.
            throw new InvalidOperationException($"Unknown Backup Object {tk.val}");
        }

        return new TSqlDatabaseLogKeyword(tk.val, atom, ref CreateAtomMetadata(tk));
    }

    protected virtual TSqlRevokeClassType CreateRevokeClassType(
        Zenletia.Parsers.Coco.Token tkclass,
        Zenletia.Parsers.Coco.Token scopeQualifier,
        SqlName securable)
    {
        // Builds class :: securable: the class token is classified, the scope-resolution operator
        // is kept as an atom, and the securable name goes through ToReferencedName.
        return new TSqlRevokeClassType(ToRevokeClassTypeKeyword(tkclass), ToAtom(scopeQualifier, Miberia.Transact.Sql.Ast.Operator.ScopeResolution), ToReferencedName(securable));
    }

    protected virtual TSqlSecurableClassKeyword ToRevokeClassTypeKeyword(Zenletia.Parsers.Coco.Token alias)
    {
        // A null class token gives null, so the class-type node can be built without a class
        // keyword.
        if (alias is null)
        {
            return null;
        }
        TSqlSecurableClass atom;
        // securableClassMap is keyed by token kind, so tokens with different spellings but the
        // same kind map to the same class.
        if (!securableClassMap.TryGetValue(alias.kind, out atom))
        {
            throw new InvalidOperationException($"Unknown For Argument mode: {alias.val}");
        }
        return new TSqlSecurableClassKeyword(alias.val, atom, ref CreateAtomMetadata(alias));
    }
    protected virtual TSqlInlineOption CreateInlineOption(
    Zenletia.Parsers.Coco.Token tkinline,
    Zenletia.Parsers.Coco.Token tkeq,
    SqlOnOffKeyword onOffToken)
    {
        // Builds INLINE = ON or OFF; the ON/OFF keyword arrives already built.
        return new TSqlInlineOption(this.ToAtom(tkinline, AnsiSql.AST.Keyword.Inline), ToAtom(tkeq, AnsiSql.AST.Operator.Equal), onOffToken);
    }
    protected virtual TSqlReturnsTableType CreateReturnsTableType(SqlName name, Zenletia.Parsers.Coco.Token tktable, SqlTableElementList elementList)
    {
        // Builds the table-valued return type: a name, the TABLE keyword and the column element
        // list.
        return new TSqlReturnsTableType(name, this.ToAtom(tktable, AnsiSql.AST.Keyword.Table), elementList);
    }

    protected virtual TSqlFileStreamOnOption CreateFileStreamOnOption(TSqlFileStreamOn op)
    {
        // The next three builders only wrap an existing clause in an option node, so different
        // option kinds can share one option list.
        return new TSqlFileStreamOnOption(op);
    }

    protected virtual TSqlUpdateOptionsClauseOption CreateUpdateOptionsClauseOption(TSqlOptionClause oc)
    {
        return new TSqlUpdateOptionsClauseOption(oc);
    }

    protected virtual TSqlUpdateOutputClauseOption CreateUpdateOutputClauseOption(SqlOutputClause oc)
    {
        return new TSqlUpdateOutputClauseOption(oc);
    }

    protected virtual SqlExpr CreateOutputDefaultExpression(Zenletia.Parsers.Coco.Token token)
    {
        // ToAtom is called here with no keyword value, so the node holds only the token text as a
        // single name.
        return new TSqlSingleNameExpr(ToAtom(token));
    }


    protected virtual SqlInsertIntoValues CreateInsertIntoExecute(SqlExecute execute)
    {
        // An EXECUTE call becomes the value source of an INSERT, standing in place of a VALUES
        // list or a query.
        return new TSqlInsertIntoExecute(execute);
    }

    protected virtual TSqlGeneratedAlwaysAddClause CreateGeneratedAlwaysAddClause(TSqlGeneratedAlwaysColumnData columnData, TSqlGeneratedAlwaysColumnConstraints columnConstrains, 
        TSqlGeneratedAlwaysColumnValues columnValues, IList<ISqlColumnDefinitionOption> co)
    {
        // The column definition options have no separators, so they become a sequence through
        // ToSeq, not ToCommaSeq.
        return new TSqlGeneratedAlwaysAddClause(columnData, columnConstrains, columnValues, co.ToSeq());        
    }

    protected virtual TSqlGeneratedAlwaysColumnData CreateGeneratedAlwaysColumnData(
        SqlName columnName, SqlDataType dataType,

        Zenletia.Parsers.Coco.Token generatedKeyword,
        Zenletia.Parsers.Coco.Token alwaysKeyword,
        Zenletia.Parsers.Coco.Token aasKeyword,
        Zenletia.Parsers.Coco.Token generatedAlwaysKindKeyword,
        Zenletia.Parsers.Coco.Token startEndKeyword
       )
    {
        TSqlGeneratedAlwaysKindEnum atom;
        // The kind token is read without a null check, so callers must always supply it; a kind
        // the map does not know throws with the token text.
        if (!generatedAlwaysKindMap.TryGetValue(generatedAlwaysKindKeyword.kind, out atom))
        {
            throw new InvalidOperationException($"Unknown Generated Always Kind: {generatedAlwaysKindKeyword.val}");
        }
        return new TSqlGeneratedAlwaysColumnData(
            columnName, dataType, ToAtom(generatedKeyword, AnsiSql.AST.Keyword.Generated), ToAtom(alwaysKeyword, AnsiSql.AST.Keyword.Always), ToAtom(aasKeyword, Miberia.AnsiSql.AST.Keyword.Aas),
            new TSqlGeneratedAlwaysKindKeyword(generatedAlwaysKindKeyword.val, atom, ref CreateAtomMetadata(generatedAlwaysKindKeyword)), ToStartEndKeyword(startEndKeyword)
        );
    }

    protected virtual TSqlGeneratedAlwaysColumnConstraints CreateGeneratedAlwaysColumnConstraints(
        Zenletia.Parsers.Coco.Token tkhidden,
        Zenletia.Parsers.Coco.Token tknot,
        Zenletia.Parsers.Coco.Token tknull,
        Zenletia.Parsers.Coco.Token tkconstraint,
        SqlName constraintName)
    {
        // The null constraint is built only when a NULL token is present; otherwise Option.Empty
        // is stored. CreateNullColumnConstraint gets a null first argument and the NOT token,
        // which turns NULL into NOT NULL.
        return new TSqlGeneratedAlwaysColumnConstraints(ToAtom(tkhidden, Sql.Ast.Keyword.Hidden), 
            tknull == null ? Option.Empty : CreateNullColumnConstraint(null, tknot, tknull), ToAtom(tkconstraint, AnsiSql.AST.Keyword.Constraint), constraintName);        
    }

    protected virtual TSqlGeneratedAlwaysColumnValues CreateGeneratedAlwaysColumnValues(
        Zenletia.Parsers.Coco.Token tkdefault, 
        SqlExpr constantExpression, 
        Zenletia.Parsers.Coco.Token tkwith, 
        Zenletia.Parsers.Coco.Token tkvalues)
    {
        // Covers DEFAULT constant WITH VALUES; the constant expression comes already parsed, and
        // each keyword stays its own atom.
        return new TSqlGeneratedAlwaysColumnValues(this.ToAtom(tkdefault, AnsiSql.AST.Keyword.Default), constantExpression, 
            this.ToAtom(tkwith, AnsiSql.AST.Keyword.With), this.ToAtom(tkvalues, AnsiSql.AST.Keyword.Values));
    }
    protected virtual TSqlAlterTableEnableDisableTracking CreateEnableDisableTracking(
       Zenletia.Parsers.Coco.Token action,
       Zenletia.Parsers.Coco.Token changeTracking,
       TSqlWithTrackColumnsClause trackColumns)
    {
        // CreateEnableDisableKeyword classifies the ENABLE or DISABLE token, and the track-columns
        // clause is passed through as given.
        return new TSqlAlterTableEnableDisableTracking(CreateEnableDisableKeyword(action),ToAtom(changeTracking,AnsiSql.AST.Keyword.Change_Tracking),trackColumns);
    }

    protected virtual TSqlWithTrackColumnsClause CreateWithTrackColumnsClause(
        Zenletia.Parsers.Coco.Token with,
        Zenletia.Parsers.Coco.Token lpar,
        Zenletia.Parsers.Coco.Token trackColumnsUpdated,
        Zenletia.Parsers.Coco.Token equal,
        SqlOnOffKeyword onOff,
        Zenletia.Parsers.Coco.Token rpar)
    {
        // Every token of WITH ( TRACK_COLUMNS_UPDATED = ON|OFF ) is kept as an atom, including
        // both parentheses, so the clause keeps all of its source text.
        return new TSqlWithTrackColumnsClause(
            ToAtom(with, AnsiSql.AST.Keyword.With),
            ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
            ToAtom(trackColumnsUpdated, Sql.Ast.Keyword.Track_Columns_Updated),
            ToAtom(equal, AnsiSql.AST.Operator.Equal),
            onOff,
            ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
            );
    }
    protected virtual TSqlEnableDisableTrigger CreateEnableDisableTrigger(
        Zenletia.Parsers.Coco.Token action,
        Zenletia.Parsers.Coco.Token trigger, Choice<SqlKeyword, TSqlNameSequence> triggers)
    {
        // The trigger target is a Choice: either a single keyword or a sequence of trigger names.
        return new TSqlEnableDisableTrigger(CreateEnableDisableKeyword(action), ToAtom(trigger, AnsiSql.AST.Keyword.Trigger), triggers);
    }
    protected virtual TSqlEnableDisableTriggerStatement CreateEnableDisableTriggerStatement(
        Zenletia.Parsers.Coco.Token action,
        Zenletia.Parsers.Coco.Token trigger, Choice<SqlKeyword, TSqlNameSequence> triggers,
        SqlBaseTriggerOnClause onClause
        )
    {
        // The statement form adds an ON clause to the same parts the ALTER TABLE form uses.
        return new TSqlEnableDisableTriggerStatement(CreateEnableDisableKeyword(action), ToAtom(trigger, AnsiSql.AST.Keyword.Trigger), triggers, onClause);
    }
    protected virtual TSqlAddIndexClause CreateAddIndex(Zenletia.Parsers.Coco.Token addTk,
        Zenletia.Parsers.Coco.Token indexTk, SqlName name, TSqlAddIndexBody body)
    {
        // Builds the same node from the same arguments as CreateAddIndexClause below, so either
        // entry point gives an identical result.
        return new TSqlAddIndexClause(ToAtom(addTk, Miberia.AnsiSql.AST.Keyword.Add), ToAtom(indexTk, Miberia.AnsiSql.AST.Keyword.Index), name, body);
    }
    protected virtual TSqlAddIndexClause CreateAddIndexClause(Zenletia.Parsers.Coco.Token addTk,
        Zenletia.Parsers.Coco.Token indexTk, SqlName name, TSqlAddIndexBody body)
    {
        return new TSqlAddIndexClause(ToAtom(addTk, Miberia.AnsiSql.AST.Keyword.Add), ToAtom(indexTk, Miberia.AnsiSql.AST.Keyword.Index), name, body);
    }
    protected virtual TSqlAddClusteredBody CreateAddClusteredBody(Zenletia.Parsers.Coco.Token clusTk,
        Zenletia.Parsers.Coco.Token colTk, TSqlWithIndexOption comDelay, TSqlOnFileGroupDefault filegroup)
    {
        // Builds CLUSTERED COLUMNSTORE with an index option and a filegroup placement; the index
        // option is passed in as comDelay.
        return new TSqlAddClusteredBody(ToAtom(clusTk, Miberia.Transact.Sql.Ast.Keyword.Clustered), ToAtom(colTk, Miberia.Transact.Sql.Ast.Keyword.Columnstore), comDelay, filegroup);
    }
    protected virtual TSqlAddFileGroupBody CreateAddFileGroupBody(Zenletia.Parsers.Coco.Token nonTk,
        Zenletia.Parsers.Coco.Token lpar, IList<SqlColumnNameElement> ci, IList<Zenletia.Parsers.Coco.Token> commas,
        Zenletia.Parsers.Coco.Token rpar, TSqlOnFileGroupDefault filegroup)
    {
        // The indexed columns are paired with their commas between the parentheses; for example,
        // (a, b, c) gives three elements and two commas.
        return new TSqlAddFileGroupBody(ToAtom(nonTk, Miberia.Transact.Sql.Ast.Keyword.Nonclustered), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq<SqlColumnNameElement>(ci, commas),
            ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), filegroup);
    }
    protected virtual TSqlAddNonClusteredBody CreateAddNonClusteredBody(TSqlNonClusteredClause nonClause)
    {
        // Wraps a NONCLUSTERED clause as an ADD INDEX body so it fits the same body slot as the
        // clustered and filegroup forms.
        return new TSqlAddNonClusteredBody(nonClause);
    }
    protected virtual TSqlNonClusteredClause CreateNonClusteredClause(Zenletia.Parsers.Coco.Token nonTk)
    {
        return new TSqlNonClusteredClause(ToAtom(nonTk, Miberia.Transact.Sql.Ast.Keyword.Nonclustered));
    }
    protected virtual TSqlNonClusteredHashBucketClause CreateNonClusteredHashBucketClause(
        Zenletia.Parsers.Coco.Token nonTk, TSqlHashBucketClause hashBucket) {
        // NONCLUSTERED followed by a hash bucket clause, with the keyword kept as its own atom.
        return new TSqlNonClusteredHashBucketClause(ToAtom(nonTk, Miberia.Transact.Sql.Ast.Keyword.Nonclustered), hashBucket);
    }
    protected virtual TSqlHashBucketClause CreateHashBucketClause(Zenletia.Parsers.Coco.Token hashTk,
        SqlColumnNameList columnList, Zenletia.Parsers.Coco.Token withTk, TSqlBucketClause bucketexpr)
    {
        // Builds HASH (columns) WITH bucket: the column list and the bucket expression arrive
        // already built, and only HASH and WITH become new atoms.
        return new TSqlHashBucketClause(ToAtom(hashTk, AnsiSql.AST.Keyword.Hash), columnList, ToAtom(withTk, AnsiSql.AST.Keyword.With), bucketexpr);
    }

}
