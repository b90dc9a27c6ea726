/*
 * Builds T-SQL syntax-tree nodes for the parser's grammar actions. It covers ALTER DATABASE
 * options (query store, recovery, remote data archive, compatibility level, filestream and
 * others), ALTER DATABASE SCOPED CONFIGURATION, a parenthesized DML statement used as a table
 * factor, and opening or closing master and symmetric keys. Each factory takes scanner tokens plus
 * child nodes built by earlier factories. Most tokens are converted with ToAtom against the
 * keyword, operator or punctuator they must be, and the parts are passed to the node constructor
 * in statement order. The keyword methods resolve a token through mapper into an enum-backed
 * keyword, and every method is protected virtual so a derived parser can replace one node's
 * construction.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Zenletia.Common;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;


using Miberia.AnsiSql.Parser;

using Miberia.Transact.Sql.Ast;


namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Builds CLEANUP_POLICY = ( STALE_QUERY_THRESHOLD_DAYS = n ). The two equals signs come in
        /// as separate tokens tkeq and tkeq2 and are wrapped one by one. So CLEANUP_POLICY =
        /// (STALE_QUERY_THRESHOLD_DAYS = 30) gives seven constructor arguments in that order, with
        /// 30 arriving already parsed as numberValue.
        /// </summary>
        protected virtual TSqlCleanupPolicy CreateCleanupPolicy (global::Zenletia.Parsers.Coco.Token tkclean, global::Zenletia.Parsers.Coco.Token tkeq, global::Zenletia.Parsers.Coco.Token tklpar, global::Zenletia.Parsers.Coco.Token tkstale, global::Zenletia.Parsers.Coco.Token tkeq2, global::Miberia.AnsiSql.AST.SqlLiteralExpr numberValue, global::Zenletia.Parsers.Coco.Token tkrpar) 
        {
            return new TSqlCleanupPolicy(ToAtom(tkclean, Miberia.Transact.Sql.Ast.Keyword.Cleanup_Policy), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(tkstale, Miberia.Transact.Sql.Ast.Keyword.Stale_Query_Threshold_Days), ToAtom(tkeq2, Miberia.AnsiSql.AST.Operator.Equal), numberValue, ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        } 
        /// <summary>
        /// QUERY_CAPTURE_POLICY = ( option, option ... ): the option nodes and the comma tokens
        /// between them arrive as two separate lists and are handed together to ToCommaSeq, so the
        /// separators travel with the options into the node.
        /// </summary>
        protected virtual TSqlQueryCapturePolicy CreateQueryCapturePolicy (global::Zenletia.Parsers.Coco.Token tkquery, global::Zenletia.Parsers.Coco.Token tkeq, global::Zenletia.Parsers.Coco.Token tklpar, global::System.Collections.Generic.IList<global::Miberia.Transact.Sql.Ast.TSqlQueryCapturePolicyOptionList> listElements, global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas, global::Zenletia.Parsers.Coco.Token tkrpar) 
        {
            return new TSqlQueryCapturePolicy(ToAtom(tkquery, Miberia.Transact.Sql.Ast.Keyword.Query_Capture_Policy), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq<TSqlQueryCapturePolicyOptionList>(listElements, commas), ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        } 
        /// <summary>
        /// OFF is taken from the ANSI keyword set while FORCED comes from the T-SQL set; both
        /// namespaces are imported and both define Keyword, which is why every keyword constant in
        /// this class is written with its full namespace.
        /// </summary>
        protected virtual TSqlQueryStoreOff CreateQueryStoreOff (global::Zenletia.Parsers.Coco.Token tkeq, global::Zenletia.Parsers.Coco.Token tkoff, global::Zenletia.Parsers.Coco.Token tkforced) 
        {
            return new TSqlQueryStoreOff(ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), ToAtom(tkoff, Miberia.AnsiSql.AST.Keyword.Off), ToAtom(tkforced, Miberia.Transact.Sql.Ast.Keyword.Forced));
        } 
        /// <summary>
        /// Parenthesized, comma-separated query store options; the same ToCommaSeq pairing as the
        /// capture policy is used, here with the interface element type ITSqlQueryStoreOptionList.
        /// </summary>
        protected virtual TSqlQueryStoreList CreateQueryStoreList (global::Zenletia.Parsers.Coco.Token tklpar, global::System.Collections.Generic.IList<global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOptionList> listElements, global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas, global::Zenletia.Parsers.Coco.Token tkrpar) 
        {
            return new TSqlQueryStoreList(ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq<ITSqlQueryStoreOptionList>(listElements, commas), ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        } 
        /// <summary>
        /// The list must already be a TSqlQueryStoreList from CreateQueryStoreList, so that factory
        /// runs before this one; only the equals and ON tokens are converted here.
        /// </summary>
        protected virtual TSqlQueryStoreOn CreateQueryStoreOn (global::Zenletia.Parsers.Coco.Token tkeq, global::Zenletia.Parsers.Coco.Token tkon, global::Miberia.Transact.Sql.Ast.TSqlQueryStoreList list) 
        {
            return new TSqlQueryStoreOn(ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), ToAtom(tkon, Miberia.AnsiSql.AST.Keyword.On), list);
        } 
        /// <summary>
        /// CLEAR ALL: CLEAR is a T-SQL keyword and ALL an ANSI keyword, each checked against its
        /// own constant.
        /// </summary>
        protected virtual TSqlQueryStoreClear CreateQueryStoreClear (global::Zenletia.Parsers.Coco.Token tkclear, global::Zenletia.Parsers.Coco.Token tkall) 
        {
            return new TSqlQueryStoreClear(ToAtom(tkclear, Miberia.Transact.Sql.Ast.Keyword.Clear), ToAtom(tkall, Miberia.AnsiSql.AST.Keyword.All));
        } 
        /// <summary>
        /// Puts a QUERY_STORE keyword atom in front of whichever ITSqlQueryStoreOption the grammar
        /// produced; the value node is passed through unchanged.
        /// </summary>
        protected virtual TSqlQueryStoreOption CreateQueryStoreOption (global::Zenletia.Parsers.Coco.Token tkquery, global::Miberia.Transact.Sql.Ast.ITSqlQueryStoreOption value) 
        {
            return new TSqlQueryStoreOption(ToAtom(tkquery, Miberia.Transact.Sql.Ast.Keyword.Query_Store), value);
        } 
        /// <summary>
        /// Unlike ToAtom, the keyword is not fixed by the caller: the name of
        /// TSqlRecoveryOptionEnum is passed with the token to mapper.GetKeyword, which resolves
        /// which enum member the token is, and the node also keeps the raw token text tk.val.
        /// </summary>
        protected virtual TSqlSetRecoveryOptionKeyword ToSetRecoveryOptionKeyword (global::Zenletia.Parsers.Coco.Token tk) 
        {
            var enumName = typeof(TSqlRecoveryOptionEnum).Name;
            AtomMetadata metadata= new AtomMetadata();
            // CreateAtomMetadata fills metadata through its out parameter and returns by
            // reference, and that reference goes straight into the constructor's ref parameter.
            return new TSqlSetRecoveryOptionKeyword(tk.val,mapper.GetKeyword<TSqlRecoveryOptionEnum>(tk,enumName),ref CreateAtomMetadata(tk, out metadata));
        } 
        /// <summary>
        /// No tokens are converted here: the option name and the keyword produced by
        /// ToSetRecoveryOptionKeyword are already nodes.
        /// </summary>
        protected virtual TSqlRecoveryOption CreateRecoveryOption (global::Miberia.AnsiSql.AST.SqlName keyword, global::Miberia.Transact.Sql.Ast.TSqlSetRecoveryOptionKeyword secondKeyword) 
        {
            return new TSqlRecoveryOption(keyword, secondKeyword);
        } 
        /// <summary>
        /// The ON/OFF value arrives already built as a SqlOnOffKeyword, so only the option keyword
        /// and equals sign are turned into atoms.
        /// </summary>
        protected virtual TSqlFederatedService CreateFederatedService (global::Zenletia.Parsers.Coco.Token tk, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlOnOffKeyword tkonOff) 
        {
            return new TSqlFederatedService(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Federated_Service_Account), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), tkonOff);
        } 
        /// <summary>
        /// The first token is recorded as the Credential keyword, whatever its parameter name,
        /// followed by the equals sign and the credential name node.
        /// </summary>
        protected virtual TSqlServerCredential CreateServerCredential (global::Zenletia.Parsers.Coco.Token tkserver, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlName name) 
        {
            return new TSqlServerCredential(ToAtom(tkserver, Miberia.Transact.Sql.Ast.Keyword.Credential), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), name);
        } 
        /// <summary>
        /// Builds ( SERVER = name , value ): seven parts in source order, where the comma is a
        /// single token and the value is whatever ITSqlRemoveDataArchiveServerValue node the
        /// grammar built.
        /// </summary>
        protected virtual TSqlRemoteDataArchiveServer CreateRemoteDataArchiveServer (global::Zenletia.Parsers.Coco.Token tklpar, global::Zenletia.Parsers.Coco.Token tkserver, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlName serverName, global::Zenletia.Parsers.Coco.Token tkcomma, global::Miberia.Transact.Sql.Ast.ITSqlRemoveDataArchiveServerValue value, global::Zenletia.Parsers.Coco.Token tkrpar) 
        {
            return new TSqlRemoteDataArchiveServer(ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(tkserver, Miberia.AnsiSql.AST.Keyword.Server), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), serverName, ToAtom(tkcomma, Miberia.AnsiSql.AST.Punctuator.Comma), value, ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        } 
        /// <summary>
        /// Combines REMOTE_DATA_ARCHIVE = ON/OFF with the server clause node from
        /// CreateRemoteDataArchiveServer.
        /// </summary>
        protected virtual TSqlRemoteDataArchiveOption CreateRemoteDataArchiveOption (global::Zenletia.Parsers.Coco.Token tk, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlOnOffKeyword tkOnOff, global::Miberia.Transact.Sql.Ast.TSqlRemoteDataArchiveServer value) 
        {
            return new TSqlRemoteDataArchiveOption(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Remote_Data_Archive), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), tkOnOff, value);
        } 
        /// <summary>
        /// The level stays a SqlLiteralExpr with no range check here, so 150 or any other number
        /// literal passes through unchanged.
        /// </summary>
        protected virtual TSqlCompatibilityLevelOption CreateCompatibilityLevelOption (global::Zenletia.Parsers.Coco.Token tk, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlLiteralExpr numberValue) 
        {
            return new TSqlCompatibilityLevelOption(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Compatibility_Level), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), numberValue);
        } 
        /// <summary>
        /// ( MODE = COPY_ONLY ): all five parts are tokens, so each is wrapped against a fixed
        /// punctuator, keyword or operator.
        /// </summary>
        protected virtual TSqlModeCopyOnly CreateModeCopyOnly (global::Zenletia.Parsers.Coco.Token tklpar, global::Zenletia.Parsers.Coco.Token tkmode, global::Zenletia.Parsers.Coco.Token tkeq, global::Zenletia.Parsers.Coco.Token tkcopy, global::Zenletia.Parsers.Coco.Token tkrpar) 
        {
            return new TSqlModeCopyOnly(ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(tkmode, Miberia.Transact.Sql.Ast.Keyword.Mode), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), ToAtom(tkcopy, Miberia.Transact.Sql.Ast.Keyword.Copy_only), ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        } 
        /// <summary>
        /// The mode argument is the TSqlModeCopyOnly node from CreateModeCopyOnly, placed after the
        /// ON/OFF value.
        /// </summary>
        protected virtual TSqlSuspendForSnapshot CreateSuspendForSnapShot (global::Zenletia.Parsers.Coco.Token tk, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlOnOffKeyword tkOnOff, global::Miberia.Transact.Sql.Ast.TSqlModeCopyOnly mode) 
        {
            return new TSqlSuspendForSnapshot(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Suspend_For_Snapshot_Backup), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), tkOnOff, mode);
        } 
        /// <summary>
        /// Same lookup as ToSetRecoveryOptionKeyword, but against TSqlSecondsMinutesEnum: mapper
        /// resolves the unit token and the node keeps tk.val and the metadata from
        /// CreateAtomMetadata.
        /// </summary>
        protected virtual TSqlSecondsMinutesKeyword ToSecondsMinutesKeyword (global::Zenletia.Parsers.Coco.Token tk) 
        {
            var enumName = typeof(TSqlSecondsMinutesEnum).Name;
            AtomMetadata metadata= new AtomMetadata();
            return new TSqlSecondsMinutesKeyword(tk.val,mapper.GetKeyword<TSqlSecondsMinutesEnum>(tk,enumName),ref CreateAtomMetadata(tk, out metadata));
        }protected virtual TSqlTargetRecoveryTime CreateTargetRecoveryTime (global::Zenletia.Parsers.Coco.Token tk, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlLiteralExpr recoveryTime, global::Miberia.Transact.Sql.Ast.TSqlSecondsMinutesKeyword keyword) 
        {
            // The number and its unit come in separately. TARGET_RECOVERY_TIME = 60 SECONDS gives
            // recoveryTime as the literal 60 and keyword from ToSecondsMinutesKeyword, and the
            // literal is not validated here.
            return new TSqlTargetRecoveryTime(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Target_Recovery_Time), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), recoveryTime,  keyword);
        } 
        /// <summary>
        /// FILESTREAM ( value ): the parenthesized content is a single ITSqlFilestreamOption node
        /// placed between the two parenthesis atoms.
        /// </summary>
        protected virtual TSqlFileStreamOption CreateFileStreamOption (global::Zenletia.Parsers.Coco.Token tkfilestream, global::Zenletia.Parsers.Coco.Token tklpar, global::Miberia.Transact.Sql.Ast.ITSqlFilestreamOption value, global::Zenletia.Parsers.Coco.Token tkrpar) 
        {
            return new TSqlFileStreamOption(ToAtom(tkfilestream, Miberia.Transact.Sql.Ast.Keyword.Filestream), ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), value, ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        } 
        /// <summary>
        /// FOR SECONDARY, used as the optional lead-in of a scoped configuration SET option.
        /// </summary>
        protected virtual TSqlForSecondary CreateForSecondary (global::Zenletia.Parsers.Coco.Token tkfor, global::Zenletia.Parsers.Coco.Token tksecondary) 
        {
            return new TSqlForSecondary(ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For), ToAtom(tksecondary, Miberia.Transact.Sql.Ast.Keyword.Secondary));
        } 
        /// <summary>
        /// CLEAR PROCEDURE_CACHE followed by planHandler, which may be any SqlExpr node the grammar
        /// passes.
        /// </summary>
        protected virtual TSqlClearProcedureCache CreateClearProcedureCache (global::Zenletia.Parsers.Coco.Token tkclear, global::Zenletia.Parsers.Coco.Token tkprocedure, global::Miberia.AnsiSql.AST.SqlExpr planHandler) 
        {
            return new TSqlClearProcedureCache(ToAtom(tkclear, Miberia.Transact.Sql.Ast.Keyword.Clear), ToAtom(tkprocedure, Miberia.Transact.Sql.Ast.Keyword.Procedure_Cache), planHandler);
        } 
        /// <summary>
        /// Resolves a scoped configuration value token through mapper against
        /// TSqlAlterDatabaseScopedEnum, keeping the raw text and token metadata as the other
        /// keyword methods do.
        /// </summary>
        protected virtual TSqlAlterDatabaseScopedKeyword CreateAlterDatabaseScopedKeyword (global::Zenletia.Parsers.Coco.Token tk) 
        {
            var enumName = typeof(TSqlAlterDatabaseScopedEnum).Name;
            AtomMetadata metadata= new AtomMetadata();
            return new TSqlAlterDatabaseScopedKeyword(tk.val,mapper.GetKeyword<TSqlAlterDatabaseScopedEnum>(tk,enumName),ref CreateAtomMetadata(tk, out metadata));
        }protected virtual TSqlAlterScopedSetValue CreateAlterScopedSetValue (global::Miberia.AnsiSql.AST.SqlName keyword, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.Transact.Sql.Ast.TSqlAlterDatabaseScopedKeyword secondKeyword) 
        {
            // keyword is the option name node and secondKeyword the value from
            // CreateAlterDatabaseScopedKeyword; only the equals token is converted.
            return new TSqlAlterScopedSetValue(keyword,ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),secondKeyword);
        } 
        /// <summary>
        /// The FOR SECONDARY node comes first, then the SET atom, then the option value, matching
        /// the order the three parts are written in.
        /// </summary>
        protected virtual TSqlScopedConfigurationSetOption CreateScopedConfigurationSetOption (global::Miberia.Transact.Sql.Ast.TSqlForSecondary forSecon, global::Zenletia.Parsers.Coco.Token tkset, global::Miberia.Transact.Sql.Ast.ITSqlAlterDatabaseScopedOption value) 
        {
            return new TSqlScopedConfigurationSetOption(forSecon, ToAtom(tkset, Miberia.AnsiSql.AST.Keyword.Set), value);
        } 
        /// <summary>
        /// setValue is a Choice holding either a SqlKeyword or a SqlLiteralExpr, so one node type
        /// serves options set to a word and options set to a number or string.
        /// </summary>
        protected virtual TSqlSetOptionKeywordExpr CreateSetOptionKeywordExpr (global::Miberia.AnsiSql.AST.SqlName keyword, global::Zenletia.Parsers.Coco.Token tkeq, global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlLiteralExpr> setValue) 
        {
            return new TSqlSetOptionKeywordExpr(keyword, ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),setValue);
        } 
        /// <summary>
        /// ALTER DATABASE SCOPED CONFIGURATION is four tokens, each wrapped against its own
        /// keyword, followed by whichever body node the grammar built.
        /// </summary>
        protected virtual TSqlAlterDatabaseScoped CreateAlterDatabaseScoped (global::Zenletia.Parsers.Coco.Token tkalter, global::Zenletia.Parsers.Coco.Token tkdatabase, global::Zenletia.Parsers.Coco.Token tkscoped, global::Zenletia.Parsers.Coco.Token tkconfiguration, global::Miberia.Transact.Sql.Ast.ITSqlAlterDatabaseScopedBody body) 
        {
            return new TSqlAlterDatabaseScoped(ToAtom(tkalter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(tkdatabase, Miberia.AnsiSql.AST.Keyword.Database), ToAtom(tkscoped, Miberia.Transact.Sql.Ast.Keyword.Scoped), ToAtom(tkconfiguration, Miberia.Transact.Sql.Ast.Keyword.Configuration), body);
        } 
        /// <summary>
        /// DIRECTORY_NAME = name: the directory name arrives as a SqlName node, not a token.
        /// </summary>
        protected virtual TSqlDirectoryNameOption CreateDirectoryNameOption (global::Zenletia.Parsers.Coco.Token tk, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.AnsiSql.AST.SqlName directoryName) 
        {
            return new TSqlDirectoryNameOption(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Directory_name), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal),directoryName);
        } 
        /// <summary>
        /// keyword is the node from ToNonTransactedAccessKeyword, so the access level is resolved
        /// before this factory runs.
        /// </summary>
        protected virtual TSqlNonTransactedAccess CreateNonTransactedAccess (global::Zenletia.Parsers.Coco.Token tk, global::Zenletia.Parsers.Coco.Token tkeq, global::Miberia.Transact.Sql.Ast.TSqlNonTransactedAccessKeyword keyword) 
        {
            return new TSqlNonTransactedAccess(ToAtom(tk, Miberia.Transact.Sql.Ast.Keyword.Non_Transacted_Access),ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), keyword);
        }
        /// <summary>
        /// Resolves the access level token through mapper against TSqlNonTransactedAccessEnum with
        /// the same text, enum and metadata pattern as the other keyword methods.
        /// </summary>
        protected virtual TSqlNonTransactedAccessKeyword ToNonTransactedAccessKeyword (global::Zenletia.Parsers.Coco.Token tk) 
        {
            var enumName = typeof(TSqlNonTransactedAccessEnum).Name;
            AtomMetadata metadata= new AtomMetadata();
            return new TSqlNonTransactedAccessKeyword(tk.val,mapper.GetKeyword<TSqlNonTransactedAccessEnum>(tk,enumName),ref CreateAtomMetadata(tk, out metadata));
        }
        /// <summary>
        /// The table factor options list is turned into a sequence with ToSeq before being stored
        /// beside the DML source node.
        /// </summary>
        protected virtual TSqlDmlTableFactor CreateDmlTableFactor (global::Miberia.Transact.Sql.Ast.TSqlDmlTableFactorSource dmlTableFactorSource, global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options) 
        {
            return new TSqlDmlTableFactor(dmlTableFactorSource, options.ToSeq());
        } 
        /// <summary>
        /// Wraps a DML statement in parenthesis atoms so it can stand where a table factor is
        /// expected.
        /// </summary>
        protected virtual TSqlDmlTableFactorSource CreateDmlTableFactorSource (Zenletia.Parsers.Coco.Token leftParenthesis, Miberia.AnsiSql.AST.ISqlDml dmlStatement, Zenletia.Parsers.Coco.Token rightParenthesis) 
        {
            return new TSqlDmlTableFactorSource(ToAtom(leftParenthesis, Miberia.AnsiSql.AST.Punctuator.Lpar), dmlStatement, ToAtom(rightParenthesis, Miberia.AnsiSql.AST.Punctuator.Rpar));
        } 
        /// <summary>
        /// OPEN MASTER KEY DECRYPTION BY PASSWORD = value is eight parts; the password here is any
        /// SqlExpr, whereas the other password forms below take a SqlLiteralExpr.
        /// </summary>
        protected virtual TSqlOpenMasterKey CreateOpenMasterKey (global::Zenletia.Parsers.Coco.Token open, global::Zenletia.Parsers.Coco.Token master, global::Zenletia.Parsers.Coco.Token key, global::Zenletia.Parsers.Coco.Token decrypt, global::Zenletia.Parsers.Coco.Token by, global::Zenletia.Parsers.Coco.Token pass, global::Zenletia.Parsers.Coco.Token eq, global::Miberia.AnsiSql.AST.SqlExpr passwordValue) 
        {
            return new TSqlOpenMasterKey(ToAtom(open, Miberia.AnsiSql.AST.Keyword.Open),ToAtom(master,Miberia.AnsiSql.AST.Keyword.Master),ToAtom(key, Miberia.AnsiSql.AST.Keyword.Key),ToAtom(decrypt, Miberia.Transact.Sql.Ast.Keyword.Decryption),ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), ToAtom(pass, Miberia.Transact.Sql.Ast.Keyword.Password), ToAtom(eq,Miberia.AnsiSql.AST.Operator.Equal), passwordValue );
        }
        /// <summary>
        /// CLOSE MASTER KEY: three tokens, each wrapped against a fixed ANSI keyword.
        /// </summary>
        protected virtual TSqlCloseMasterKey CreateCloseMasterKey (global::Zenletia.Parsers.Coco.Token close, global::Zenletia.Parsers.Coco.Token master, global::Zenletia.Parsers.Coco.Token key) 
        {
            return new TSqlCloseMasterKey(ToAtom(close, Miberia.AnsiSql.AST.Keyword.Close),ToAtom(master,Miberia.AnsiSql.AST.Keyword.Master),ToAtom(key, Miberia.AnsiSql.AST.Keyword.Key));
        } 
        /// <summary>
        /// The key name sits between KEY and DECRYPTION, and the decryption mechanism node
        /// (certificate, key or password) comes last.
        /// </summary>
        protected virtual TSqlOpenSymmetricKey CreateOpenSymmetricKey (global::Zenletia.Parsers.Coco.Token open, global::Zenletia.Parsers.Coco.Token symm, global::Zenletia.Parsers.Coco.Token key, global::Miberia.AnsiSql.AST.SqlName keyName, global::Zenletia.Parsers.Coco.Token decrypt, global::Zenletia.Parsers.Coco.Token by, global::Miberia.Transact.Sql.Ast.ITSqlDecryptionMechanism decryptMech) 
        {
            return new TSqlOpenSymmetricKey(ToAtom(open, Miberia.AnsiSql.AST.Keyword.Open), ToAtom(symm, Miberia.AnsiSql.AST.Keyword.Symmetric), ToAtom(key, Miberia.AnsiSql.AST.Keyword.Key), keyName, ToAtom(decrypt, Miberia.Transact.Sql.Ast.Keyword.Decryption), ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), decryptMech);
        } 
        /// <summary>
        /// WITH PASSWORD = literal, built as a separate node so certificate and key mechanisms can
        /// both carry it.
        /// </summary>
        protected virtual TSqlWithPassword CreateWithPassword (global::Zenletia.Parsers.Coco.Token with, global::Zenletia.Parsers.Coco.Token pass, global::Zenletia.Parsers.Coco.Token eq, global::Miberia.AnsiSql.AST.SqlLiteralExpr literalExpr) 
        {
            return new TSqlWithPassword(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(pass, Miberia.Transact.Sql.Ast.Keyword.Password), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), literalExpr);
        }
        /// <summary>
        /// The certificate name and the optional password clause are nodes; only the CERTIFICATE
        /// token is converted.
        /// </summary>
        protected virtual TSqlCertificateDecryptionMechanism CreateCertificateDecryptionMechanism (global::Zenletia.Parsers.Coco.Token cert, global::Miberia.AnsiSql.AST.SqlName certName, global::Miberia.Transact.Sql.Ast.TSqlWithPassword withPass) 
        {
            return new TSqlCertificateDecryptionMechanism(ToAtom(cert, Miberia.Transact.Sql.Ast.Keyword.Certificate), certName, withPass );
        } 
        protected virtual TSqlSymmetricKeyDecryptionMechanism CreateSymmetricKeyDecryptionMechanism (global::Zenletia.Parsers.Coco.Token symm, global::Zenletia.Parsers.Coco.Token key, global::Miberia.AnsiSql.AST.SqlName keyName, global::Miberia.Transact.Sql.Ast.TSqlWithPassword withPass) 
        {
            // The symm token goes through ToAsymmetricSymmetricKeyword instead of ToAtom with a
            // fixed constant, so the first part of this node is whatever keyword that converter
            // returns for the token.
            return new TSqlSymmetricKeyDecryptionMechanism(ToAsymmetricSymmetricKeyword(symm), ToAtom(key, Miberia.AnsiSql.AST.Keyword.Key), keyName ,withPass);
        } 
        /// <summary>
        /// PASSWORD = literal as a decryption mechanism on its own, without the WITH keyword used
        /// by CreateWithPassword.
        /// </summary>
        protected virtual TSqlPasswordDecryptionMechanism CreatePasswordDecryptionMechanism (global::Zenletia.Parsers.Coco.Token pass, global::Zenletia.Parsers.Coco.Token eq, global::Miberia.AnsiSql.AST.SqlLiteralExpr literalexpr) 
        {
            return new TSqlPasswordDecryptionMechanism(ToAtom(pass, Miberia.Transact.Sql.Ast.Keyword.Password), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), literalexpr);
        } 
        /// <summary>
        /// ALL SYMMETRIC KEYS: the last token is wrapped as the plural Keys keyword, not Key.
        /// </summary>
        protected virtual TSqlAllSymmetricKeys CreateAllSymmetricKeys (global::Zenletia.Parsers.Coco.Token all, global::Zenletia.Parsers.Coco.Token symm, global::Zenletia.Parsers.Coco.Token keys) 
        {
            return new TSqlAllSymmetricKeys(ToAtom(all, Miberia.AnsiSql.AST.Keyword.All), ToAtom(symm, Miberia.AnsiSql.AST.Keyword.Symmetric), ToAtom(keys, Miberia.AnsiSql.AST.Keyword.Keys));
        }
    }
}
