/*
 * Builds T-SQL syntax tree nodes from tokens and already-built subtrees for ALTER COLUMN pieces,
 * DENY, CHECKPOINT, table value constructors, RESTORE statements, CONVERT calls and natural joins.
 * Each keyword or operator token becomes either an atom tagged with a fixed keyword constant
 * through ToAtom, or a typed keyword node whose enum value comes from the mapper or from a check
 * on the token kind. Lists parsed together with their separator tokens are paired through
 * ToCommaSeq. The RESTORE builders nest: option builders produce nodes that
 * CreateWithRestoreOption gathers, a FROM device node and that WITH node form a TSqlRestoreBody,
 * and the body goes into the statement-level builders. The token-kind converters return null for a
 * null token and throw InvalidOperationException for any kind they do not list.
 */
namespace Miberia.Transact.Parser
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Zenletia.Parsers.Coco;
    using Miberia.Transact.Sql.Ast;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;

    public partial class TSqlParser : SqlParser
    {

        #region Common Script Elements


        /// <summary>
        /// Stores the data type and collation as given and turns the NOT, NULL and SPARSE tokens
        /// into atoms tagged with their keyword constants; the tokens go to ToAtom unchecked, so
        /// what the node holds for an omitted part is whatever ToAtom yields for that token.
        /// </summary>
        protected TSqlAlterColumnDataType CreateAlterColumnDataType(SqlDataType type,
            SqlCollate collate,
            Token tkNot, Token tkNull,
            Token sparse)
        {
            return new TSqlAlterColumnDataType(type,
                collate,
                ToAtom(tkNot, Miberia.AnsiSql.AST.Keyword.Not),
                ToAtom(tkNull, Miberia.AnsiSql.AST.Keyword.Null),
                ToAtom(sparse, Miberia.Transact.Sql.Ast.Keyword.Sparse));
        }

        /// <summary>
        /// Pairs an ADD or DROP keyword node, as built by CreateAddDropKeyword, with either a
        /// property keyword or a NOT FOR REPLICATION option.
        /// </summary>
        protected TSqlAlterColumnAddDropColumnProperty CreateAlterColumnAddDropProperty(Miberia.Transact.Sql.Ast.TSqlAddDropKeyword addOrDrop,
           Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlPropertyKeyword, 
           Miberia.Transact.Sql.Ast.TSqlNotForReplicationOption> property)
        {
            return new TSqlAlterColumnAddDropColumnProperty(addOrDrop, property);
        }

        /// <summary>
        /// Fills only the property-keyword side of the choice, because the TSqlPropertyKeyword is
        /// returned where the Choice is expected. The token is dereferenced without a null check,
        /// so callers must pass a real token. Its enum value comes from the mapper, which receives
        /// the enum's type name as its second argument.
        /// </summary>
        protected Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlPropertyKeyword, 
            Miberia.Transact.Sql.Ast.TSqlNotForReplicationOption> CreateAlterColumnProperty(Token property)
        {
            return new TSqlPropertyKeyword(property.val,
                mapper.GetKeyword<Miberia.Transact.Sql.Ast.TSqlPropertyKeywordEnum>(property, typeof(Miberia.Transact.Sql.Ast.TSqlPropertyKeywordEnum).Name),
                ref CreateAtomMetadata(property));
        }

        protected TSqlAlterColumnAddDropColumnMaskedOption CreateAlterColumnAddDropMasked(TSqlAddDropKeyword addOrDrop,
            TSqlColumnMaskedOption masked)
        {
            return new TSqlAlterColumnAddDropColumnMaskedOption(addOrDrop, masked);
        }

        /// <summary>
        /// Resolves the ADD or DROP token to its TSqlAddDropKeywordEnum value through the mapper
        /// and keeps the token text and atom metadata. A null token fails here, so the caller must
        /// always supply one.
        /// </summary>
        protected TSqlAddDropKeyword CreateAddDropKeyword(Token addOrDrop)
        {
            return new TSqlAddDropKeyword(addOrDrop.val,
                mapper.GetKeyword<TSqlAddDropKeywordEnum>(addOrDrop, typeof(TSqlAddDropKeywordEnum).Name),
                ref CreateAtomMetadata(addOrDrop));
        }

        protected TSqlCheckpointStat CreateCheckpoint(Token check, SqlExpr duration)
        {
            return new TSqlCheckpointStat(ToAtom(check, Miberia.Transact.Sql.Ast.Keyword.Checkpoint), duration);
        }

		protected virtual TSqlDenyStatement CreateDenyStatement(Token tkdeny, ISqlPrivilegesBody denyPrivileges, Token tkto, IList<ISqlDataControlRole> role, IList<Token> commas, IList<ISqlDataControlStatementOption> options)
		{
            return  new TSqlDenyStatement(ToAtom(tkdeny, Miberia.Transact.Sql.Ast.Keyword.Deny),
                denyPrivileges,
                ToFromKeyword(tkto),
                ToCommaSeq(role, commas),
                options.ToSeq());
		}
      
        /// <summary>
        /// Passes null into Option.New when the first identifier token is missing, which leaves
        /// only the double-dot atom and the second name. The second identifier is always turned
        /// into a simple name, so it has to be present.
        /// </summary>
        protected TSqlDoubleDotIdentifier CreateDoubleDotName(Token firstIdent, Token doubleDot, Token secondIdent)
        {
            return new TSqlDoubleDotIdentifier(Option.New(firstIdent == null ? null : CreateSimpleName(firstIdent)), ToAtom(doubleDot, Miberia.AnsiSql.AST.Operator.DoubleDot), CreateSimpleName(secondIdent));
        }

        /// <summary>
        /// Joins the parenthesized rows with the commas between them, so the list of commas is
        /// expected to hold one fewer entry than the list of rows.
        /// </summary>
        protected virtual TSqlTableValueConstructor CreateTableValueConstructor(Token tkvalues, IList<SqlParenthesizedExpr> parenthesizedList, IList<Token> commas)
        {
            return new TSqlTableValueConstructor(ToAtom(tkvalues, Miberia.AnsiSql.AST.Keyword.Values),
                ToCommaSeq(parenthesizedList, commas));
        }

        protected virtual TSqlTableValueConstructorTableFactor CreateTableValueConstructorTableFactor(TSqlTableValueConstructor tableValue, IList<ISqlTableFactorOption> options)
        {
            return new TSqlTableValueConstructorTableFactor(tableValue, options.ToSeq());
        }
        #endregion
        #region RESTORE DATABASE


        /// <summary>
        /// Builds the plain RESTORE DATABASE form. The FROM and WITH parts live in the shared body,
        /// and CreateRestoreVerifyOnly and CreateRestoreDatabasePages reuse the same body.
        /// </summary>
        protected TSqlRestoreDatabaseBase CreateRestoreDatabase(Token restoreToken, Token databaseToken, Miberia.AnsiSql.AST.SqlName databaseName, TSqlRestoreBody restoreDatabaseBody)	{
			return new TSqlRestoreDatabaseBase(
                ToAtom(restoreToken, Miberia.Transact.Sql.Ast.Keyword.Restore),
                ToAtom(databaseToken, Miberia.AnsiSql.AST.Keyword.Database),
                databaseName,
                restoreDatabaseBody);
		}


        protected TSqlRestoreVerifyOnly CreateRestoreVerifyOnly(Token restoreTk, Token verifyOnlyTk, TSqlRestoreBody body)
        {
            return new TSqlRestoreVerifyOnly(
                ToAtom(restoreTk, Miberia.Transact.Sql.Ast.Keyword.Restore),
                ToAtom(verifyOnlyTk, Miberia.Transact.Sql.Ast.Keyword.Verifyonly),
                body);
        }

        /// <summary>
        /// Either part may be whatever the grammar produced for it. This node only groups the FROM
        /// device clause and the WITH option clause so that every RESTORE statement builder can
        /// take one argument for both.
        /// </summary>
        protected TSqlRestoreBody CreateRestoreBody(TSqlFromBackupDevice fromBackupDevice, TSqlWithRestoreOption withRestoreOption)
        {
            return new TSqlRestoreBody(fromBackupDevice, withRestoreOption);
        }


        /// <summary>
        /// The device-option token is resolved through BackupDeviceOptionKeyword, which returns
        /// null when the token is null. The FROM and equals tokens become plain tagged atoms.
        /// </summary>
        protected TSqlFromBackupDevice CreateFromBackupDevice(Token from, Token backupDeviceOption, Token equals, SqlExpr expression)
        {
            return new TSqlFromBackupDevice(
                ToAtom(from, Miberia.AnsiSql.AST.Keyword.From),
                BackupDeviceOptionKeyword(backupDeviceOption),
                ToAtom(equals, Miberia.AnsiSql.AST.Operator.Equal),
                expression
                );
        }

        /// <summary>
        /// Virtual, so a derived parser can change how the device option is mapped. The enum value
        /// comes from the mapper, which receives the TSqlBackupDeviceOption type name.
        /// </summary>
        protected virtual TSqlBackupDeviceOptionKeyword BackupDeviceOptionKeyword(Token tk)	{
            if (tk == null)				{
				return null;
            }
            var memberName = typeof(TSqlBackupDeviceOption).Name;
            return new TSqlBackupDeviceOptionKeyword(tk.val, mapper.GetKeyword<TSqlBackupDeviceOption>(tk, memberName), ref CreateAtomMetadata(tk));
        }
        protected TSqlRecoveryNorecoveryKeyword ToRecoveryNorecoveryKeyword(Token alias)
        {
            if (alias == null)
            {
                return null;
            }

            TSqlRecoveryNorecoveryPartial val;
            // Only the RECOVERY and NORECOVERY token kinds are accepted. Any other kind throws
            // with the token text, so callers must route only those two keywords here.
            if (alias.kind == Tokens._RECOVERY)
            {
                val = TSqlRecoveryNorecoveryPartial.Recovery;
            }
            else if (alias.kind == Tokens._NORECOVERY)
            {
                val = TSqlRecoveryNorecoveryPartial.Norecovery;
            }
            else {
                throw new InvalidOperationException("Unknown Recovery/Norecovery keyword: " + alias.val);
            }

            return new TSqlRecoveryNorecoveryKeyword(alias.val, val, ref base.CreateAtomMetadata(alias));
        }

		/// <summary>
		/// Wraps a single recovery option as one entry that can then go into the comma-separated
		/// list built by CreateWithRestoreOption.
		/// </summary>
		protected TSqlRestoreOption CreateRecoveryWithOption(TSqlRestoreRecoveryOption recoveryOption)
		{
			return new TSqlRestoreOption(recoveryOption);
		}

		protected TSqlWithRestoreOption CreateWithRestoreOption(Token withToken,IList<TSqlRestoreOption> restoreOptions,IList<Token> commas)
		{
			return new TSqlWithRestoreOption(ToAtom(withToken, Miberia.AnsiSql.AST.Keyword.With),ToCommaSeq(restoreOptions,commas));
		}

        protected TSqlRestoreDatabaseOptionKeyword ToRestoreDatabaseOptionKeyword(Token alias)
        {
            if (alias == null)
            {
                return null;
            }
            TSqlRestoreDatabaseOption val;
            // The enum value comes from restoreDatabaseOptionMap, keyed by token kind. A kind that
            // is not in the map throws, and the exception message includes the token text.
            if (!restoreDatabaseOptionMap.TryGetValue(alias.kind, out val))
            {
                throw new InvalidOperationException("Unknown Restore Database Option keyword: " + alias.val);
            }

            return new TSqlRestoreDatabaseOptionKeyword(alias.val, val, ref base.CreateAtomMetadata(alias));
		}

        /// <summary>
        /// Calls ToRestoreDatabaseOptionKeyword, so a null option token yields a null keyword
        /// inside the node, while an unmapped token kind throws before the node is created.
        /// </summary>
        protected TSqlRestoreOptionKeyword CreateGeneralWithOptionKeyword(Token withOptionToken, TSqlRestoreRecoveryOption recoveryOption)
        {
            return new TSqlRestoreOptionKeyword(ToRestoreDatabaseOptionKeyword(withOptionToken), recoveryOption);
        }

		protected TSqlRestoreOptionKeywordEquals CreateGeneralWithOptionKeywordEquals(TSqlKeywordEqualsExpr keywordEqualsExpr, TSqlRestoreRecoveryOption recoveryOption)
		{
			return new TSqlRestoreOptionKeywordEquals(keywordEqualsExpr, recoveryOption);
		}

        protected TSqlRestoreOptionStats CreateGeneralWithOptionStats(Token statsToken, Token equalToken, SqlExpr value, TSqlRestoreRecoveryOption recoveryOption)
        {
            return new TSqlRestoreOptionStats(ToAtom(statsToken, Miberia.Transact.Sql.Ast.Keyword.Stats), ToAtom(equalToken, Miberia.AnsiSql.AST.Operator.Equal), value, recoveryOption);
        }

        protected TSqlMoveTo CreateMoveTo(Token moveToken, SqlExpr source, Token toToken, SqlExpr target)
        {
            return new TSqlMoveTo(ToAtom(moveToken, Miberia.Transact.Sql.Ast.Keyword.Move), source, ToAtom(toToken, Miberia.AnsiSql.AST.Keyword.To), target);
        }

        /// <summary>
        /// Joins the MOVE ... TO pairs with their commas and attaches the trailing recovery option
        /// once to the whole sequence, not to each pair.
        /// </summary>
        protected TSqlMoveToSequence CreateMoveToSequence(IList<TSqlMoveTo> moveTo,IList<Token> commas, TSqlRestoreRecoveryOption recoveryOption)
		{
			return new TSqlMoveToSequence(ToCommaSeq(moveTo, commas), recoveryOption);
		}

        protected TSqlFilestreamWithOption CreateFilestreamWithOption(Token filestreamToken, Token lparToken, TSqlKeywordEqualsExpr directory, Token rparToken, TSqlRestoreRecoveryOption recoveryOption)
        {
            return new TSqlFilestreamWithOption(
                ToAtom(filestreamToken, Miberia.Transact.Sql.Ast.Keyword.Filestream), ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), directory, ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar), recoveryOption);
		}

        protected TSqlPointInTimeWithOption CreatePointInTimeWithOption(TSqlKeywordEqualsExpr keywordEqualsExpr, Token afterToken, SqlExpr datetimeExpression, TSqlRestoreRecoveryOption recoveryOption)
        {
            return new TSqlPointInTimeWithOption(
                keywordEqualsExpr, ToAtom(afterToken, Miberia.AnsiSql.AST.Keyword.After), datetimeExpression, recoveryOption);
        }

        /// <summary>
        /// Wraps either a restore-option keyword or a FILE/FILEGROUP = expression option, as built
        /// by CreateFileOrFilegroupOption, into a single node for the PAGE restore list.
        /// </summary>
        protected TSqlFileOrFilegroups CreteFileOrFilegroups(Zenletia.Common.AST.Choice<TSqlRestoreDatabaseOptionKeyword, TSqlFileFilegroupOption> fileOrFilegroups)
        {
            return new TSqlFileOrFilegroups(fileOrFilegroups);
        }

        /// <summary>
        /// Keeps the PAGE = expression part apart from the comma-joined file or filegroup entries,
        /// and still takes the shared FROM/WITH body.
        /// </summary>
        protected TSqlRestoreDatabasePages CreateRestoreDatabasePages(Token restoreToken, Token databaseToken, SqlName databaseName, TSqlKeywordEqualsExpr pages, IList<TSqlFileOrFilegroups> fileOrFilegroups, IList<Token> commas,TSqlRestoreBody restoreDatabaseBody)
		{
            return new TSqlRestoreDatabasePages(ToAtom(restoreToken, Miberia.Transact.Sql.Ast.Keyword.Restore),
                ToAtom(databaseToken, Miberia.AnsiSql.AST.Keyword.Database),
                databaseName,
                pages,
                ToCommaSeq(fileOrFilegroups, commas),
                restoreDatabaseBody);
        }

        protected TSqlStandByClause CreateStandByClause(Token standbyToken, Token equalToken, SqlExpr value, TSqlRestoreRecoveryOption recoveryOption)
        {
            return new TSqlStandByClause(ToAtom(standbyToken, Miberia.Transact.Sql.Ast.Keyword.Standby), ToAtom(equalToken, Miberia.AnsiSql.AST.Operator.Equal), value, recoveryOption);
        }

		/// <summary>
		/// Passes the token through ToRecoveryNorecoveryKeyword, so a null token gives a null
		/// keyword and any token other than RECOVERY or NORECOVERY throws.
		/// </summary>
		protected TSqlRecoveryOptionKeyword CreateRecoveryOptionKeyword(Token restoreOptionKeyword, TSqlRestoreRecoveryOption recoveryOption)
		{
			return new TSqlRecoveryOptionKeyword(ToRecoveryNorecoveryKeyword(restoreOptionKeyword), recoveryOption);
		}

		protected TSqlFileFilegroupOption CreateFileOrFilegroupOption(Token fileFilegroup, Token equalToken, SqlExpr expression)
		{
			return new TSqlFileFilegroupOption(ToFileFilegroupKeyword(fileFilegroup), ToAtom(equalToken, Miberia.AnsiSql.AST.Operator.Equal), expression);
		}

        /// <summary>
        /// The name token goes to ToAtom without a keyword tag; only the double-colon token is
        /// tagged, with Operator.DoubleColon.
        /// </summary>
        private SqlName CreateSysName(Token doubleColon, Token name) {

            return new TSqlSysName(ToAtom(doubleColon, Miberia.AnsiSql.AST.Operator.DoubleColon), ToAtom(name));
        }

        protected TSqlFileFilegroupKeyword ToFileFilegroupKeyword(Token alias)
        {
            if (alias == null)
            {
                return null;
            }

            TSqlFileFilegroup val;
            // The FILE kind is read from the AnsiSql token set. Only FILE and FILEGROUP are
            // mapped, and every other kind throws with the token text.
            if (alias.kind == Miberia.AnsiSql.Parser.Tokens._FILE)
            {
                val = TSqlFileFilegroup.File;
            }
            else if (alias.kind == Tokens._FILEGROUP)
            {
                val = TSqlFileFilegroup.Filegroup;
            }
            else
            {
                throw new InvalidOperationException("Unknown file/filegroup keyword: " + alias.val);
            }

            return new TSqlFileFilegroupKeyword(alias.val, val, ref base.CreateAtomMetadata(alias));
        }

		protected TSqlFilePasswordRestoreOption CreateFilePasswordRestoreOption(Token filePassword, Token equalToken, SqlExpr value, TSqlRestoreRecoveryOption recoveryOption)
		{
            return new TSqlFilePasswordRestoreOption(ToFilePasswordKeyword(filePassword), ToAtom(equalToken, Miberia.AnsiSql.AST.Operator.Equal), value, recoveryOption);
		}

		protected TSqlFilePasswordKeyword ToFilePasswordKeyword(Token alias)
		{
            if (alias == null)
            {
                return null;
            }

            TSqlFilePassword val;
            // The same FILE token kind also maps to TSqlFilePassword.File here, so which keyword
            // node a FILE token becomes depends on which converter the grammar calls.
            if (alias.kind == Miberia.AnsiSql.Parser.Tokens._FILE)
            {
                val = TSqlFilePassword.File;
            }
            else if (alias.kind == Tokens._PASSWORD)
            {
                val = TSqlFilePassword.Password;
            }
            else
            {
                throw new InvalidOperationException("Unknown file/password keyword: " + alias.val);
            }

            return new TSqlFilePasswordKeyword(alias.val, val, ref base.CreateAtomMetadata(alias));
        }
        /// <summary>
        /// Tags the AS token with Keyword.Aas and the FILETABLE token with the Transact keyword
        /// constant.
        /// </summary>
        protected TSqlAsFileTable CreateAsFileTable(Token tkas,Token tkfiletable){
            return  new TSqlAsFileTable (ToAtom(tkas,Miberia.AnsiSql.AST.Keyword.Aas)
                        ,ToAtom(tkfiletable,Miberia.Transact.Sql.Ast.Keyword.Filetable)
                    );
        }
        #endregion RESTORE DATABASE
        #region Functions
        protected SqlFunctionExpr CreateConvertFunction(Token convert, Token lpar, TSqlDataTypeArgument dataTypeArgument, Token comma, SqlArgumentBase expression, Token comma2, SqlArgumentBase style, Token rpar)
        {
            // Data type and expression are the two arguments that are always present, so exactly
            // one comma is mandatory. For CONVERT(int, x) the lists end up as two arguments and
            // one comma.
            var argumentBaseList = new List<SqlArgumentBase> { dataTypeArgument, expression };
            List<Token> madatoryCommas = new List<Token> { comma };
            // The style is added only when both the second comma and the style argument are
            // non-null. For CONVERT(varchar, d, 120) that gives three arguments and two commas,
            // and if only one of the two is present the style is dropped.
            if(comma2!=null&&style!=null){
                argumentBaseList.Add(style);
                madatoryCommas.Add(comma2);
            }
            var arguments = CreateArgumentList(lpar, argumentBaseList,
                madatoryCommas , 
                rpar);
            // The function name is the CONVERT token wrapped as an untagged atom inside a
            // single-name expression, so it is stored like an ordinary function call.
            return CreateFunctionExpr(new TSqlSingleNameExpr(ToAtom(convert)), arguments);
        }
        #endregion

        /// <summary>
        /// Virtual so a derived parser can build another join node. The join-hint token is
        /// converted by ToConcatLoopMergeHashKeyword, and both partitioned sides and the join
        /// specification are stored as given.
        /// </summary>
        protected virtual SqlNaturalQualifiedJoin CreateNaturalQualifiedJoin(SqlPartitionedJoinTable p, Token tknatural, SqlJoinType jt, Token hint, Token tkjoin, SqlTableReference tr, SqlPartitionedJoinTable p2, SqlJoinSpecification js)
        {
            return new TSqlNaturalQualifiedJoin(
                                    p,
                                    ToAtom(tknatural, Miberia.AnsiSql.AST.Keyword.Natural),
                                    jt,
                                    ToConcatLoopMergeHashKeyword(hint),
                                    ToAtom(tkjoin, Miberia.AnsiSql.AST.Keyword.Join),
                                    tr,
                                    p2,
                                    js);
        }
	}
}
