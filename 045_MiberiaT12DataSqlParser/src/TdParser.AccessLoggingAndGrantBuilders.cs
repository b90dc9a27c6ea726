/*
 * Builds the syntax-tree nodes for the dialect's access-logging statements, the operation lists
 * used in grant logging, END LOGGING, and several query clauses (WITH ... BY, SAMPLE, WHEN/ELSE
 * sampling, qualified asterisk). Each method takes tokens the parser has already matched, plus
 * child nodes built earlier. It wraps each token with ToAtom, paired with the keyword or operator
 * it stands for, and hands the results to the node's constructor. Comma-separated lists go through
 * ToCommaSeq together with the parallel list of comma tokens. No state is kept between calls, and
 * the query-clause builders are virtual so a derived parser can return its own nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {

        

        #region Logging

        /// <summary>
        /// The node holds only the atom for the EACH token.
        /// </summary>
        protected TdLoggingFrecuencyEach CreateLoggingFrecuencyEach(Token each)
        {

            return new TdLoggingFrecuencyEach(ToAtom(each, Keyword.Each));
        }

        /// <summary>
        /// Pairs the FOR and CONSTRAINT atoms with the constraint name, which the caller has
        /// already parsed as a SqlName.
        /// </summary>
        protected TdForConstraint CreateForConstraint(Token @for, Token constraint, SqlName name)
        {
            return new TdForConstraint(ToAtom(@for, Keyword.For), ToAtom(constraint, Keyword.Constraint), name);
        }

        /// <summary>
        /// The object nodes and the comma tokens arrive as parallel lists, and ToCommaSeq merges
        /// them into one sequence. For example, ON TABLE a, VIEW b gives two objects and one comma.
        /// </summary>
        protected TdOnLogAccessObjects CreateOnLogAccessObjects(Token on, IList<TdLogAccessObject> logAccessObjects, IList<Token> commas)
        {
            return new TdOnLogAccessObjects(ToAtom(on, Keyword.On), this.ToCommaSeq(logAccessObjects, commas));
        }

        protected TdLogAccessAuthorization CreateLogAccessAuthorization(Token authorization, SqlName name)
        {
            return new TdLogAccessAuthorization(ToAtom(authorization, Keyword.Authorization), name);
        }

        /// <summary>
        /// This and the object builders below share one shape: a keyword atom followed by the
        /// object's name.
        /// </summary>
        protected TdLogAccessDatabase CreateLogAccessDatabase(Token database, SqlName name)
        {
            return new TdLogAccessDatabase(ToAtom(database, Keyword.Database), name);
        }

        protected TdLogAccessUser CreateLogAccessUser(Token user, SqlName name)
        {
            return new TdLogAccessUser(ToAtom(user, Keyword.User), name);
        }

        protected TdLogAccessTable CreateLogAccessTable(Token table, SqlName name)
        {
            return new TdLogAccessTable(ToAtom(table, Keyword.Table), name);
        }

        protected TdLogAccessView CreateLogAccessView(Token view, SqlName name)
        {
            return new TdLogAccessView(ToAtom(view, Keyword.View), name);
        }
        /// <summary>
        /// MACRO is taken from the dialect keyword set, not the shared one, unlike the neighbouring
        /// object kinds.
        /// </summary>
        protected TdLogAccessMacro CreateLogAccessMacro(Token macro, SqlName name)
        {
            return new TdLogAccessMacro(ToAtom(macro, TdKeyword.Macro), name);
        }

        protected TdLogAccessProcedure CreateLogAccessProcedure(Token procedure, SqlName name)
        {
            return new TdLogAccessProcedure(ToAtom(procedure, Keyword.Procedure), name);
        }
        protected TdLogAccessFunction CreateLogAccessFunction(Token function, SqlName name)
        {
            return new TdLogAccessFunction(ToAtom(function, Keyword.Function), name);
        }

        /// <summary>
        /// This object kind has two keyword atoms: FUNCTION from the shared set and MAPPING from
        /// the dialect set.
        /// </summary>
        protected TdLogAccessFunctionMapping CreateLogAccessFunctionMapping(Token function, Token mapping, SqlName name)
        {
            return new TdLogAccessFunctionMapping(ToAtom(function, Keyword.Function), ToAtom(mapping, TdKeyword.Mapping), name);
        }

        protected TdLogAccessType CreateLogAccessType(Token type, SqlName name)
        {
            return new TdLogAccessType(ToAtom(type, Keyword.Type), name);
        }

        /// <summary>
        /// Joins the user names with their separating commas in the same way as the ON object list.
        /// </summary>
        protected TdByUsers CreateByUsers(Token @by, IList<SqlName> userNames, IList<Token> commas)
        {
            return new TdByUsers(ToAtom(by, Keyword.By), this.ToCommaSeq(userNames, commas));
        }
        #endregion


        #region Grant Logging Clause
        /// <summary>
        /// Stands for the ALL form, which has only its keyword atom, in place of a list of named
        /// operations.
        /// </summary>
        protected TdAllOperations CreateAllOperations(Token all)
        {

            return new TdAllOperations(ToAtom(all, Keyword.All));
        }

        protected TdGrantOperation CreateGrantOperation(Token grant)
        {

            return new TdGrantOperation(ToAtom(grant, Keyword.Grant));
        }

        /// <summary>
        /// The list has no leading keyword, so only the comma sequence is stored. Its items are
        /// typed as ISqlGrant, so the operation nodes built below can appear in it.
        /// </summary>
        protected TdOperationsList CreateOperationsList(IList<ISqlGrant> operationsNames, IList<Token> commas)
        {
            return new TdOperationsList(this.ToCommaSeq(operationsNames, commas));
        }

        protected TdCheckpointGrant CreateCheckpointGrant(Token checkpoint)
        {
            return new TdCheckpointGrant(ToAtom(checkpoint, TdKeyword.Checkpoint));
        }

        protected TdCreateDatabaseGrant CreateCreateDatabaseGrant(Token create, Token database)
        {
            return new TdCreateDatabaseGrant(ToAtom(create, Keyword.Create), ToAtom(database, Keyword.Database));
        }

        /// <summary>
        /// Despite its name, this returns TdCreateGlopGrant, built from three atoms: CREATE, GLOP
        /// and SET.
        /// </summary>
        protected TdCreateGlopGrant CreateGlopGrant(Token create, Token glop, Token @set)
        {
            return new TdCreateGlopGrant(ToAtom(create, Keyword.Create), ToAtom(glop, TdKeyword.Glop), ToAtom(@set, Keyword.Set));
        }

        protected TdDropGlopGrant CreateDropGlopGrant(Token drop, Token glop, Token @set)
        {
            return new TdDropGlopGrant(ToAtom(drop, Keyword.Drop), ToAtom(glop, TdKeyword.Glop), ToAtom(@set, Keyword.Set));
        }

        protected TdCreateMacroGrant CreateCreateMacroGrant(Token create, Token macro)
        {
            return new TdCreateMacroGrant(ToAtom(create, Keyword.Create), ToAtom(macro, TdKeyword.Macro));
        }

        /// <summary>
        /// The single-keyword operations (DATABASE, DUMP, MACRO, RESTORE, CHECKPOINT and the UDT
        /// ones) each wrap one atom and nothing else.
        /// </summary>
        protected TdDatabaseGrant CreateDatabaseGrant(Token database)
        {
            return new TdDatabaseGrant(ToAtom(database, Keyword.Database));
        }

        protected TdDropDatabaseGrant CreateDropDatabaseGrant(Token drop, Token database)
        {
            return new TdDropDatabaseGrant(ToAtom(drop, Keyword.Drop), ToAtom(database, Keyword.Database));
        }

        /// <summary>
        /// Builds the same node type from the same three keywords as CreateDropGlopGrant, so either
        /// method yields DROP GLOP SET.
        /// </summary>
        protected TdDropGlopGrant CreateDropGlopSetGrant(Token drop, Token glop, Token @set)
        {
            return new TdDropGlopGrant(ToAtom(drop, Keyword.Drop), ToAtom(glop, TdKeyword.Glop), ToAtom(@set, Keyword.Set));
        }

        protected TdDropMacroGrant CreateDropMacroGrant(Token drop, Token macro)
        {
            return new TdDropMacroGrant(ToAtom(drop, Keyword.Drop), ToAtom(macro, TdKeyword.Macro));
        }

        protected TdDumpGrant CreateDumpGrant(Token dump)
        {
            return new TdDumpGrant(ToAtom(dump, TdKeyword.Dump));
        }

        protected TdMacroGrant CreateMacroGrant(Token macro)
        {
            return new TdMacroGrant(ToAtom(macro, TdKeyword.Macro));
        }

        protected TdRestoreGrant CreateRestoreGrant(Token restore)
        {
            return new TdRestoreGrant(ToAtom(restore, TdKeyword.Restore));
        }

        protected TdRollbackDatabaseGrant CreateRollbackDatabaseGrant(Token rollback, Token database)
        {
            return new TdRollbackDatabaseGrant(ToAtom(rollback, Keyword.Rollback), ToAtom(database, Keyword.Database));
        }

        /// <summary>
        /// ROLLFORWARD comes from the dialect keyword set, while ROLLBACK above comes from the
        /// shared one. DATABASE comes from the shared set in both.
        /// </summary>
        protected TdRollforwardDatabaseGrant CreateRollforwardDatabaseGrant(Token rollforward, Token database)
        {
            return new TdRollforwardDatabaseGrant(ToAtom(rollforward, TdKeyword.Rollforward), ToAtom(database, Keyword.Database));
        }

        protected TdUdtmethodGrant CreateUdtmethodGrant(Token udtmethod)
        {
            return new TdUdtmethodGrant(ToAtom(udtmethod, TdKeyword.Udtmethod));
        }

        /// <summary>
        /// The token is tagged with TdKeyword.Udttype, so the node stands for UDTTYPE whatever the
        /// parameter is called.
        /// </summary>
        protected TdUdttypeGrant CreateUdttypeGrant(Token udtmethod)
        {
            return new TdUdttypeGrant(ToAtom(udtmethod, TdKeyword.Udttype));
        }

        protected TdUdtusageGrant CreateUdtusageGrant(Token udtusage)
        {
            return new TdUdtusageGrant(ToAtom(udtusage, TdKeyword.Udtusage));
        }

        /// <summary>
        /// Each OVERRIDE builder pairs the dialect's OVERRIDE atom with a verb atom. DELETE,
        /// INSERT, SELECT and UPDATE come from the shared set, while DUMP and RESTORE come from the
        /// dialect set.
        /// </summary>
        protected TdOverrideDeleteGrant CreateOverrideDeleteGrant(Token @override, Token delete)
        {
            return new TdOverrideDeleteGrant(ToAtom(@override, TdKeyword.Override), ToAtom(delete, Keyword.Delete));
        }

        protected TdOverrideDumpGrant CreateOverrideDumpGrant(Token @override, Token dump)
        {
            return new TdOverrideDumpGrant(ToAtom(@override, TdKeyword.Override), ToAtom(dump, TdKeyword.Dump));
        }

        protected TdOverrideInsertGrant CreateOverrideInsertGrant(Token @override, Token insert)
        {
            return new TdOverrideInsertGrant(ToAtom(@override, TdKeyword.Override), ToAtom(insert, Keyword.Insert));
        }

        protected TdOverrideRestoreGrant CreateOverrideRestoreGrant(Token @override, Token restore)
        {
            return new TdOverrideRestoreGrant(ToAtom(@override, TdKeyword.Override), ToAtom(restore, TdKeyword.Restore));
        }

        protected TdOverrideSelectGrant CreateOverrideSelectGrant(Token @override, Token select)
        {
            return new TdOverrideSelectGrant(ToAtom(@override, TdKeyword.Override), ToAtom(select, Keyword.Select));
        }

        protected TdOverrideUpdateGrant CreateOverrideUpdateGrant(Token @override, Token update)
        {
            return new TdOverrideUpdateGrant(ToAtom(@override, TdKeyword.Override), ToAtom(update, Keyword.Update));
        }
        #endregion


        #region End logging and query clauses
        /// <summary>
        /// Six keyword tokens are turned into atoms in the fixed order END, LOGGING, DENIALS, WITH,
        /// TEXT, ON. The four clause nodes that follow are passed through unchanged.
        /// </summary>
        protected TdEndLogging CreateEndLogging(
            Token end,
            Token logging,
            Token denials,
            Token with,
            Token text,
            Token on,
            TdOperations operations,
            TdForConstraint forConstraint,
            TdByUsers byUsers,
            TdOnLogAccessObjects objectsLogAccess
            )
        {
            // The constructor receives the atoms and clause nodes in the same order as the
            // parameters, so the two orders must stay matched.
            return new TdEndLogging(ToAtom(end, Keyword.End_), ToAtom(logging, TdKeyword.Logging), ToAtom(denials, TdKeyword.Denials), ToAtom(with, Keyword.With), ToAtom(text, Keyword.Text), ToAtom(on, Keyword.On), operations, forConstraint, byUsers, objectsLogAccess);
        }

        /// <summary>
        /// The three tokens are WITH, DELETED and ROWS. DELETED is taken from the dialect keyword
        /// set.
        /// </summary>
        protected virtual TdWithDeletedRows CreateWithDeletedRows(Token tkw, Token tkd, Token tkr)
        {
            return new TdWithDeletedRows(ToAtom(tkw, Keyword.With), ToAtom(tkd, TdKeyword.Deleted), ToAtom(tkr, Keyword.Rows));
        }

        protected virtual TdWithClause CreateWithClause(Token tkw, IList<SqlExpr> exp1, IList<Token> commas, Token tkb, IList<SqlOrderDirection> exp2, IList<Token> commas2)
        {
            // The expression list before BY always goes through ToCommaSeq. When exp2 is null, an
            // empty List<SqlOrderDirection> is passed instead, and commas2 is not used.
            return new TdWithClause(ToAtom(tkw, Keyword.With), this.ToCommaSeq<SqlExpr>(exp1, commas), ToAtom(tkb, Keyword.By), (exp2 == null) ? new List<SqlOrderDirection>() : this.ToCommaSeq<SqlOrderDirection>(exp2, commas2));
        }

        /// <summary>
        /// The node takes one body: the sample sequence when ss is non-null, otherwise the
        /// WHEN/ELSE form. If both are null, the null we is passed on.
        /// </summary>
        protected virtual TdSampleClause CreateSampleClause(Token tks, Token tkw, Token tkr, Token tkra, Token tka, TdSampleSequence ss, TdWhenElse we)
        {
            return new TdSampleClause(ToAtom(tks, TdKeyword.Sample), ToAtom(tkw, Keyword.With), ToAtom(tkr, TdKeyword.Replacement), ToAtom(tkra, TdKeyword.Randomized), ToAtom(tka, TdKeyword.Allocation), ((ss != null) ? ss : we));
        }

        /// <summary>
        /// Holds only the comma-joined list of sample expressions, with no keyword atoms.
        /// </summary>
        protected virtual TdSampleSequence CreateSampleSequence(IList<SqlExpr> expr, IList<Token> c)
        {
            return new TdSampleSequence(this.ToCommaSeq(expr, c));
        }

        /// <summary>
        /// The first WHEN ... THEN list always goes through ToCommaSeq. The further WHEN branches
        /// are converted with ToSeq, which is called directly on additionalWhen. When exp2 is null,
        /// an empty expression list is passed for the ELSE part and commas2 is not used.
        /// </summary>
        protected virtual TdWhenElse CreateWhenElse(Token tkw, SqlExpr condit, Token tkt, IList<SqlExpr> exp1, IList<Token> commas, IList<TdSampleWhen> additionalWhen, Token tke, IList<SqlExpr> exp2, IList<Token> commas2, Token tken)
        {
            return new TdWhenElse(ToAtom(tkw, Keyword.When), condit, ToAtom(tkt, Keyword.Then), this.ToCommaSeq(exp1, commas), additionalWhen.ToSeq<TdSampleWhen>(), ToAtom(tke, Keyword.Else), (exp2 != null) ? this.ToCommaSeq<SqlExpr>(exp2, commas2) : new List<SqlExpr>(), ToAtom(tken, Keyword.End_));
        }

        /// <summary>
        /// Builds one extra WHEN condition THEN expressions branch, which CreateWhenElse receives
        /// in additionalWhen.
        /// </summary>
        protected virtual TdSampleWhen CreateSampleWhen(Token tkw, SqlExpr condition, Token tkt, IList<SqlExpr> expressions, IList<Token> commas)
        {
            return new TdSampleWhen(ToAtom(tkw, Keyword.When), condition, ToAtom(tkt, Keyword.Then), this.ToCommaSeq(expressions, commas));
        }

        protected virtual TdQualifiedAsteriskAll CreateQualifiedAsteriskAll(SqlIdentifierPeriodAsterisk ipa, SqlAllFieldsReference afr, Token tkdot, Token tkall)
        {
            // The cast on afr gives the conditional the type Choice<SqlIdentifierPeriodAsterisk,
            // SqlAllFieldsReference>, so the language requires ipa to convert to that type too.
            // ipa is used when it is non-null, otherwise afr. The dot is tagged as an operator,
            // not a keyword.
            return new TdQualifiedAsteriskAll(((ipa != null) ? ipa : ((Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference>)afr)), ToAtom(tkdot, global::Miberia.AnsiSql.AST.Operator.Dot), ToAtom(tkall, Keyword.All));
        }
        #endregion
    }
}
