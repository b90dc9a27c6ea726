/*
 * Turns tokens scanned by the Coco parser, together with sub-nodes that are already built, into
 * T-SQL syntax-tree nodes. Keyword, punctuation and operator tokens are paired with the kind they
 * are expected to be through ToAtom, item lists go to ToCommaSeq along with their separator
 * tokens, and plain lists go through ToSeq. Several builders produce pieces for others:
 * CreateBulkWith feeds CreateBulkInsert, the change-table argument builders feed
 * CreateChangeTableFunctionCall, and the contract, to-service and with builders feed
 * CreateBeginDialogStatement. No builder keeps state between calls; ToLowNormalHighKeyword is the
 * one that checks a token's kind itself.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.AnsiSql.AST.Operator;
using SqlKeywordKind = Miberia.AnsiSql.AST.Keyword;
using TSqlKeywordKind = Miberia.Transact.Sql.Ast.Keyword;
namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Picks the T-SQL node only when both a target name and an operator token are present, and
        /// converts the operator through ToCompoundAssignmentOperator. In any other case the base
        /// element is built from the expression alone.
        /// </summary>
        protected virtual SqlUpdateSetExprElement CreateUpdateSetExprElement(
            SqlName updateSetName, Token operatorV, SqlExpr expr) {
            // Both values must be non-null. A name that comes with a null operator does not reach
            // the T-SQL branch.
            if (updateSetName != null && operatorV != null) {
                return new TSqlUpdateSetExprElement(
                    updateSetName,
                    ToCompoundAssignmentOperator(operatorV),
                    expr);
            }

            // This fallback receives only expr, so an updateSetName passed without an operator is
            // not kept in the tree.
            return base.CreateUpdateSetExprElement(expr);
        }

        /// <summary>
        /// Wraps a MERGE statement together with its trailing ORDER BY, offset and fetch-first
        /// clauses. All four are passed through unchanged.
        /// </summary>
        protected virtual TSqlMergeSetQuery CreateMergeStatementWrapper(
            SqlMergeStatement mergeStatement, SqlOrderBy ob, SqlResultOffsetClause rs, SqlFetchFirstClause fc)
            => new TSqlMergeSetQuery(mergeStatement, ob, rs, fc);

        /// <summary>
        /// Passes the already-parsed WAITFOR/RECEIVE node straight into the statement node.
        /// </summary>
        protected virtual TSqlReceiveStatement CreateReceiveStatement(TSqlWaitForStatementReceive receiveStatement)
        {
            return new TSqlReceiveStatement(receiveStatement);
        }

        /// <summary>
        /// The trailing parameters default to null so callers can leave out the parenthesized list
        /// and the MESSAGE TYPE part. Their order here differs from the order the node stores them
        /// in.
        /// </summary>
        protected virtual TSqlSendStatement CreateSendStatement(
            Token send,
            Token on,
            Token conversation,
            IList<SqlExpr> exprs,
            IList<Token> commas,
            Token lpar = null,
            Token rpar = null,
            Token message = null,
            Token type = null,
            SqlName name = null,
            SqlParenthesizedExpr expression = null
        )
        {
            // The node gets its parts in statement order. lpar and rpar go around the comma
            // sequence even though they come later in the parameter list, and message and type
            // follow the closing parenthesis.
            return new TSqlSendStatement(
                ToAtom(send, TSqlKeywordKind.Send),
                ToAtom(on, TSqlKeywordKind.On),
                ToAtom(conversation, TSqlKeywordKind.Conversation),
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(exprs, commas),
                ToAtom(rpar, Punctuator.Rpar),
                ToAtom(message, TSqlKeywordKind.Message),
                ToAtom(type, TSqlKeywordKind.Type),
                name,
                expression
            );
        }

        /// <summary>
        /// Unlike most builders here, this one is not virtual. The WITH and OVERRIDE tokens are
        /// optional, for the bare RECONFIGURE form.
        /// </summary>
        protected TSqlReconfigureStatement CreateReconfigureStatement(
            Token reconfigure,
            Token with = null,
            Token overrideToken = null
        )
        {
            return new TSqlReconfigureStatement(
                ToAtom(reconfigure, TSqlKeywordKind.Reconfigure),
                ToAtom(with, SqlKeywordKind.With),
                ToAtom(overrideToken, TSqlKeywordKind.Override)
            );
        }

        /// <summary>
        /// Private and not virtual. The object name goes through ToReferencedName rather than being
        /// stored as passed, unlike the other name arguments in this file. The with argument comes
        /// from CreateBulkWith.
        /// </summary>
        TSqlBulkInsert CreateBulkInsert(
            Token bulkToken, Token insertToken,
            SqlName objectName,
            Token fromToken,
            SqlLiteralExpr datafile,
            TSqlBulkWith with
        )
            => new TSqlBulkInsert(
                ToAtom(bulkToken, TSqlKeywordKind.Bulk),
                ToAtom(insertToken, SqlKeywordKind.Insert),
                ToReferencedName(objectName),
                ToAtom(fromToken, SqlKeywordKind.From),
                datafile,
                with);

        /// <summary>
        /// The option list and its separator tokens are handed to ToCommaSeq together, so the
        /// commas stay in the tree between the parentheses.
        /// </summary>
        TSqlBulkWith CreateBulkWith(
            Token withToken, 
            Token lparToken, 
            IList<TSqlBulkOption> bulkOptions, 
            IList<Token> commas, 
            Token rparToken)
            => new TSqlBulkWith(
                ToAtom(withToken, SqlKeywordKind.With),
                ToAtom(lparToken, Punctuator.Lpar),
                ToCommaSeq(bulkOptions, commas),
                ToAtom(rparToken, Punctuator.Rpar));

        /// <summary>
        /// Wraps a single name/value pair as a bulk option, with no tokens of its own.
        /// </summary>
        TSqlNameExprBulkOption CreateNameExprBulkOption(SqlNameExprValue value)
            => new TSqlNameExprBulkOption(value);

        /// <summary>
        /// Builds the ORDER ( columns ) bulk option. The columns and their commas form one comma
        /// sequence, and the ORDER keyword is typed with the ANSI keyword kind.
        /// </summary>
        TSqlOrderBulkOption CreateOrderBulkOption(
            Token orderToken,
            Token lparToken,
            IList<SqlColumnNameElement> columnItems,
            IList<Token> commas,
            Token rparToken)
            => new TSqlOrderBulkOption(
                ToAtom(orderToken, SqlKeywordKind.Order),
                ToAtom(lparToken, Punctuator.Lpar),
                ToCommaSeq(columnItems, commas),
                ToAtom(rparToken, Punctuator.Rpar));

        /// <summary>
        /// LINENO takes a single expression. Only the keyword token is converted.
        /// </summary>
        protected virtual TSqlLinenoStatement CreateLinenoStatement(
            Token tklineno,
            SqlExpr expr
        )
        {
            return new TSqlLinenoStatement(ToAtom(tklineno, TSqlKeywordKind.Lineno), expr);
        }

        /// <summary>
        /// RENAME and OBJECT are typed with the ANSI keyword kinds. Both names are passed through
        /// unchanged.
        /// </summary>
        protected virtual TSqlRenameObjectStatement CreateRenameObjectStatement(
            Token renameToken,
            Token objectToken,
            SqlName oldName,
            Token toToken,
            SqlName newName
        )
        {
            return new TSqlRenameObjectStatement(
                ToAtom(renameToken, SqlKeywordKind.Rename),
                ToAtom(objectToken, SqlKeywordKind.Object),
                oldName,
                ToAtom(toToken, SqlKeywordKind.To),
                newName
            );
        }

        /// <summary>
        /// Models OPENDATASOURCE(provider, init).object. The separator after the closing
        /// parenthesis is typed as the Dot operator, not as punctuation, and the trailing
        /// table-factor options are turned into a sequence with ToSeq.
        /// </summary>
        protected virtual TSqlOpenDataSourceTableFactor CreateOpenDataSourceTableFactor(
            Token openDataSourceToken,
            Token lparToken,
            SqlLiteralExpr providerName,
            Token commaToken,
            SqlLiteralExpr initString,
            Token rparToken,
            Token dotToken,
            SqlName objectName,
            IList<ISqlTableFactorOption> tableFactorOptions
        )
        {
            return new TSqlOpenDataSourceTableFactor(
                ToAtom(openDataSourceToken, TSqlKeywordKind.Opendatasource),
                ToAtom(lparToken, Punctuator.Lpar),
                providerName,
                ToAtom(commaToken, Punctuator.Comma),
                initString,
                ToAtom(rparToken, Punctuator.Rpar),
                ToAtom(dotToken, Operator.Dot),
                objectName,
                tableFactorOptions.ToSeq()
            );
        }

        /// <summary>
        /// In OPENROWSET(BULK path, options), firstComma separates the path from the option list.
        /// The commas list holds only the separators between options.
        /// </summary>
        protected virtual TSqlOpenRowsetBulkFunctionCall CreateOpenRowsetBulkFunctionCall(
            Token openRowsetToken,
            Token lparToken,
            Token bulkToken,
            SqlLiteralExpr pathLiteral,
            Token firstComma,
            IList<SqlNameExprValue> options,
            IList<Token> commas,
            Token rparToken,
            IList<ISqlTableFactorOption> tableFactorOptions
        )
        {
            return new TSqlOpenRowsetBulkFunctionCall(
                ToAtom(openRowsetToken, TSqlKeywordKind.Openrowset),
                ToAtom(lparToken, Punctuator.Lpar),
                ToAtom(bulkToken, TSqlKeywordKind.Bulk),
                pathLiteral,
                ToAtom(firstComma, Punctuator.Comma),
                ToCommaSeq(options, commas),
                ToAtom(rparToken, Punctuator.Rpar),
                tableFactorOptions.ToSeq()
            );
        }

        /// <summary>
        /// arguments holds either the CHANGES form or the VERSION form, built by the two methods
        /// that follow. Both forms sit between the same parentheses.
        /// </summary>
        protected virtual TSqlChangeTableFunctionCall CreateChangeTableFunctionCall(
            Token changeTableToken,
            Token lparToken,
            Choice<
                TSqlChangeTableChangesArguments,
                TSqlChangeTableVersionArguments
            > arguments,
            Token rparToken,
            IList<ISqlTableFactorOption> tableFactorOptions
        )
        {
            return new TSqlChangeTableFunctionCall(
                ToAtom(changeTableToken, TSqlKeywordKind.Changetable),
                ToAtom(lparToken, Punctuator.Lpar),
                arguments,
                ToAtom(rparToken, Punctuator.Rpar),
                tableFactorOptions.ToSeq()
            );
        }

        /// <summary>
        /// The CHANGES form: a table name, a comma, then the last-sync-version expression.
        /// </summary>
        protected virtual TSqlChangeTableChangesArguments CreateChangeTableChangesArguments(
            Token changesToken,
            SqlName tableName,
            Token commaToken,
            SqlExpr lastSyncVersion
        )
        {
            return new TSqlChangeTableChangesArguments(
                ToAtom(changesToken, TSqlKeywordKind.Changes),
                tableName,
                ToAtom(commaToken, Punctuator.Comma),
                lastSyncVersion
            );
        }

        /// <summary>
        /// The VERSION form has four kinds of commas: one after the table name, the separators
        /// inside the column list, valuesComma between the two parenthesized lists, and the
        /// separators inside the value list. The two lists become separate comma sequences.
        /// </summary>
        protected virtual TSqlChangeTableVersionArguments CreateChangeTableVersionArguments(
            Token versionToken,
            SqlName tableName,
            Token commaToken,
            Token columnsLpar,
            IList<SqlName> columns,
            IList<Token> columnCommas,
            Token columnsRpar,
            Token valuesComma,
            Token valuesLpar,
            IList<SqlExpr> values,
            IList<Token> valueCommas,
            Token valuesRpar
        )
        {
            return new TSqlChangeTableVersionArguments(
                ToAtom(versionToken, TSqlKeywordKind.Version),
                tableName,
                ToAtom(commaToken, Punctuator.Comma),
                ToAtom(columnsLpar, Punctuator.Lpar),
                ToCommaSeq(columns, columnCommas),
                ToAtom(columnsRpar, Punctuator.Rpar),
                ToAtom(valuesComma, Punctuator.Comma),
                ToAtom(valuesLpar, Punctuator.Lpar),
                ToCommaSeq(values, valueCommas),
                ToAtom(valuesRpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// ON is typed with the ANSI kind and CONTRACT with the T-SQL kind. The contract name is
        /// kept as given.
        /// </summary>
        protected virtual TSqlOnContract CreateOnContract(
            Token tkon,
            Token tkcontract,
            SqlName contractName
        )
        {
            return new TSqlOnContract(
                ToAtom(tkon, SqlKeywordKind.On),
                ToAtom(tkcontract, TSqlKeywordKind.Contract),
                contractName
            );
        }

        /// <summary>
        /// One option of a BEGIN DIALOG WITH clause. tkc is the comma before the option. The option
        /// keyword becomes a one-part name through CreateName, with a single token and an empty
        /// separator list, not a keyword atom. The value is either an expression or an ON/OFF
        /// keyword.
        /// </summary>
        protected virtual TSqlBeginDialogWithElement CreateBeginDialogWithElement(
            Token tkc,
            Token keyword,
            Token tkeq,
            Choice<SqlExpr, SqlOnOffKeyword> expr
        )
        {
            return new TSqlBeginDialogWithElement(
               ToAtom(tkc, Punctuator.Comma),
               CreateName(new List<Token>() { keyword }, new List<Token> { }),
               ToAtom(tkeq, Operator.Equal),
               expr
           );
        }

        /// <summary>
        /// No comma list is taken here because each element built above carries its own leading
        /// comma.
        /// </summary>
        protected virtual TSqlBeginDialogWith CreateBeginDialogWith(
            Token tkwith,
            IList<TSqlBeginDialogWithElement> elements
        )
        {
            return new TSqlBeginDialogWith(
                ToAtom(tkwith, SqlKeywordKind.With),
                elements.ToSeq()
            );
        }

        /// <summary>
        /// TO SERVICE holds two expressions separated by tkc. secondL is the part after the comma.
        /// </summary>
        protected virtual TSqlBeginDialogToService CreateBeginDialogToService(
            Token tkto,
            Token tkservice,
            SqlExpr firstL,
            Token tkc,
            SqlExpr secondL
        )
        {
            return new TSqlBeginDialogToService(
                ToAtom(tkto, SqlKeywordKind.To),
                ToAtom(tkservice, TSqlKeywordKind.Service),
                firstL,
                ToAtom(tkc, Punctuator.Comma),
                secondL
            );
        }

        /// <summary>
        /// Assembles the full statement in source order from the handle, the FROM SERVICE name and
        /// the pieces built by CreateBeginDialogToService, CreateOnContract and
        /// CreateBeginDialogWith.
        /// </summary>
        protected virtual TSqlBeginDialogStatement CreateBeginDialogStatement(
            Token tkbegin,
            Token tkdialog,
            Token tkconversation,
            SqlName dialogHandle,
            Token tkfrom,
            Token tkservice,
            SqlName serviceName,
            TSqlBeginDialogToService toService,
            TSqlOnContract onContract,
            TSqlBeginDialogWith beginDialogWith
        )
        {
            return new TSqlBeginDialogStatement(
                ToAtom(tkbegin, SqlKeywordKind.Begin),
                ToAtom(tkdialog, TSqlKeywordKind.Dialog),
                ToAtom(tkconversation, TSqlKeywordKind.Conversation),
                dialogHandle,
                ToAtom(tkfrom, SqlKeywordKind.From),
                ToAtom(tkservice, TSqlKeywordKind.Service),
                serviceName,
                toService,
                onContract,
                beginDialogWith
            );
        }

        /// <summary>
        /// SET DATEFORMAT stores its argument as a name, not as an expression.
        /// </summary>
        protected virtual TSqlSetDateformatStatement CreateSetDateformatStatement(
            Token tkset,
            Token tkdateformat,
            SqlName name
        )
        {
            return new TSqlSetDateformatStatement(
                ToAtom(tkset, SqlKeywordKind.Set),
                ToAtom(tkdateformat, TSqlKeywordKind.Dateformat),
                name
            );
        }

        /// <summary>
        /// END is typed with the ANSI End_ kind. The WITH ERROR and WITH CLEANUP parts come from
        /// the two builders that follow.
        /// </summary>
        protected virtual TSqlEndConversationStatement CreateEndConversation(
            Token end,
            Token conversation,
            SqlName name,
            TSqlEndConversationWith conversationWith,
            TSqlWithCleanupStatement withCleanup
        )
        {
            return new TSqlEndConversationStatement(
                ToAtom(end, SqlKeywordKind.End_),
                ToAtom(conversation, TSqlKeywordKind.Conversation),
                name,
                conversationWith,
                withCleanup
            );
        }

        /// <summary>
        /// The ERROR word arrives as a SqlName, not as a keyword token. description comes from
        /// CreateErrorDescription.
        /// </summary>
        protected virtual TSqlEndConversationWith CreateEndConversationWith(
            Token with,
            SqlName error,
            Token equal,
            SqlExpr errorHandle,
            TSqlErrorDescription description
        )
        {
            return new TSqlEndConversationWith(
                ToAtom(with, SqlKeywordKind.With),
                error,
                ToAtom(equal, Operator.Equal),
                errorHandle,
                description
            );
        }

        /// <summary>
        /// DESCRIPTION = expr, likewise held as a name plus an Equal operator atom.
        /// </summary>
        protected virtual TSqlErrorDescription CreateErrorDescription(
            SqlName description,
            Token equal,
            SqlExpr errorDescription
        )
        {
            return new TSqlErrorDescription(
                description,
                ToAtom(equal, Operator.Equal),
                errorDescription
            );
        }

        /// <summary>
        /// CLEANUP is held as a name, and only WITH is converted to an atom.
        /// </summary>
        protected virtual TSqlWithCleanupStatement CreateWithCleanUp(
            Token with,
            SqlName cleanup
        )
        {
            return new TSqlWithCleanupStatement(ToAtom(with, SqlKeywordKind.With), cleanup);
        }

        /// <summary>
        /// The priority is either an expression or a keyword node made by ToLowNormalHighKeyword.
        /// </summary>
        protected virtual TSqlSetDeadlockPriority CreateSetDeadlockPriority(
            Token set,
            Token deadlock_priority,
            Choice<SqlExpr, TSqlLowNormalHighKeyword> priority
        )
        {
            return new TSqlSetDeadlockPriority(
                ToAtom(set, SqlKeywordKind.Set),
                ToAtom(deadlock_priority, TSqlKeywordKind.Deadlock_Priority),
                priority
            );
        }

        #region toLowNormalHighKeyword
        /// <summary>
        /// A null token gives null. Otherwise the token kind is mapped to the Low, Normal or High
        /// value, and any other kind throws with the token text in the message.
        /// </summary>
        protected virtual TSqlLowNormalHighKeyword ToLowNormalHighKeyword(Token tk)
        {
            if (tk==null)
                return null;
            else
            {
                TSqlLowNormalHigh tsqlKind;
                if (tk.kind == Tokens._LOW)
                {
                    tsqlKind = TSqlLowNormalHigh.Low;
                }
                else if (tk.kind == Tokens._NORMAL)
                {
                    tsqlKind = TSqlLowNormalHigh.Normal;
                }
                else if (tk.kind == Tokens._HIGH)
                {
                    tsqlKind = TSqlLowNormalHigh.High;
                }
                else
                    throw new InvalidOperationException("Unknown Priority keyword: " + tk.val);
                // The local metadata is passed by reference to CreateAtomMetadata, whose
                // by-reference result goes to the constructor together with the raw token text.
                var metadata = new AtomMetadata();
                return new TSqlLowNormalHighKeyword(tk.val, tsqlKind,
                        ref CreateAtomMetadata(tk, ref metadata));
            }
        }
        #endregion toLowNormalHighKeyword
        /// <summary>
        /// EXTERNAL and NAME are both typed with the ANSI keyword kinds, and the full name is
        /// passed through.
        /// </summary>
        protected virtual TSqlExternalNameOption CreateExternalName(
            Token external,
            Token name,
            SqlName fullName
        )
        {
            return new TSqlExternalNameOption(
                ToAtom(external, SqlKeywordKind.External),
                ToAtom(name, SqlKeywordKind.Name),
                fullName
            );
        }

        /// <summary>
        /// The insert offset and the delete length can each be a keyword or an expression. The
        /// inserted data is either an expression or a column pointer.
        /// </summary>
        protected virtual TSqlUpdatetext CreateUpdatetext(
            Token updatetext,
            Token bulk,
            TSqlColumnPointer columnPointer,
            Choice<SqlKeyword, SqlExpr> insertOffset,
            Choice<SqlKeyword, SqlExpr> deleteLength,
            TSqlWithLog withLog,
            TSqlExprOrColumnPointer insertedData
        )
        {
            return new TSqlUpdatetext(
                ToAtom(updatetext, TSqlKeywordKind.Updatetext),
                ToAtom(bulk, TSqlKeywordKind.Bulk),
                columnPointer,
                insertOffset,
                deleteLength,
                withLog,
                insertedData
            );
        }

        /// <summary>
        /// Builds WITH LOG, with both tokens typed using the ANSI keyword kinds.
        /// </summary>
        protected virtual TSqlWithLog CreateWithLog(Token with, Token log)
        {
            return new TSqlWithLog(ToAtom(with, SqlKeywordKind.With), ToAtom(log, SqlKeywordKind.Log));
        }
    }
}
