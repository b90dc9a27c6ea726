using Zenletia.Common.AST;
using Zenletia.Common.Routines;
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

        protected TdLoggingFrecuencyEach CreateLoggingFrecuencyEach(Token each)
        {

            // The EACH token becomes an atom tagged with the EACH keyword so the node keeps the
            // source token alongside its keyword.
            return new TdLoggingFrecuencyEach(ToAtom(each, Keyword.EACH));
        }

        protected TdForConstraint CreateForConstraint(Token @for, Token constraint, SqlName name)
        {
            return new TdForConstraint(ToAtom(@for, Keyword.FOR), ToAtom(constraint, Keyword.CONSTRAINT), name);
        }

        protected TdOnLogAccessObjects CreateOnLogAccessObjects(Token on, IList<TdLogAccessObject> logAccessObjects, IList<Token> commas)
        {
            // ToCommaSeq pairs the objects with the commas that separated them, so commas is
            // expected to hold one entry fewer than logAccessObjects.
            return new TdOnLogAccessObjects(ToAtom(on, Keyword.ON), this.ToCommaSeq(logAccessObjects, commas));
        }

        protected TdLogAccessAuthorization CreateLogAccessAuthorization(Token authorization, SqlName name)
        {
            return new TdLogAccessAuthorization(ToAtom(authorization, Keyword.AUTHORIZATION), name);
        }

        protected TdLogAccessDatabase CreateLogAccessDatabase(Token database, SqlName name)
        {
            return new TdLogAccessDatabase(ToAtom(database, Keyword.DATABASE), name);
        }

        protected TdLogAccessUser CreateLogAccessUser(Token user, SqlName name)
        {
            return new TdLogAccessUser(ToAtom(user, Keyword.USER), name);
        }

        protected TdLogAccessTable CreateLogAccessTable(Token table, SqlName name)
        {
            return new TdLogAccessTable(ToAtom(table, Keyword.TABLE), name);
        }

        protected TdLogAccessView CreateLogAccessView(Token view, SqlName name)
        {
            return new TdLogAccessView(ToAtom(view, Keyword.VIEW), name);
        }
        protected TdLogAccessMacro CreateLogAccessMacro(Token macro, SqlName name)
        {
            // MACRO comes from the dialect keyword set rather than the ANSI one, since it is
            // specific to this dialect.
            return new TdLogAccessMacro(ToAtom(macro, TdKeyword.MACRO), name);
        }

        protected TdLogAccessProcedure CreateLogAccessProcedure(Token procedure, SqlName name)
        {
            return new TdLogAccessProcedure(ToAtom(procedure, Keyword.PROCEDURE), name);
        }
        protected TdLogAccessFunction CreateLogAccessFunction(Token function, SqlName name)
        {
            return new TdLogAccessFunction(ToAtom(function, Keyword.FUNCTION), name);
        }

        protected TdLogAccessFunctionMapping CreateLogAccessFunctionMapping(Token function, Token mapping, SqlName name)
        {
            // FUNCTION MAPPING keeps two atoms, the shared FUNCTION keyword and the dialect
            // MAPPING keyword, in source order.
            return new TdLogAccessFunctionMapping(ToAtom(function, Keyword.FUNCTION), ToAtom(mapping, TdKeyword.MAPPING), name);
        }

        protected TdLogAccessType CreateLogAccessType(Token type, SqlName name)
        {
            return new TdLogAccessType(ToAtom(type, Keyword.TYPE), name);
        }

        protected TdByUsers CreateByUsers(Token @by, IList<SqlName> userNames, IList<Token> commas)
        {
            // User names and their separating commas are combined into one sequence; the commas
            // list follows the same one-fewer-than-items pairing.
            return new TdByUsers(ToAtom(by, Keyword.BY), this.ToCommaSeq(userNames, commas));
        }
        #endregion


        #region Grant Logging Clause
        protected TdAllOperations CreateAllOperations(Token all)
        {

            return new TdAllOperations(ToAtom(all, Keyword.ALL));
        }

        protected TdGrantOperation CreateGrantOperation(Token grant)
        {

            return new TdGrantOperation(ToAtom(grant, Keyword.GRANT));
        }

        protected TdOperationsList CreateOperationsList(IList<ISqlGrant> operationsNames, IList<Token> commas)
        {
            // The operation list carries no leading keyword; it is only the comma-separated
            // grants, for example three grants with two commas.
            return new TdOperationsList(this.ToCommaSeq(operationsNames, commas));
        }

        protected TdCheckpointGrant CreateCheckpointGrant(Token checkpoint)
        {
            return new TdCheckpointGrant(ToAtom(checkpoint, TdKeyword.CHECKPOINT));
        }

        protected TdCreateDatabaseGrant CreateCreateDatabaseGrant(Token create, Token database)
        {
            return new TdCreateDatabaseGrant(ToAtom(create, Keyword.CREATE), ToAtom(database, Keyword.DATABASE));
        }

        protected TdCreateGlopGrant CreateGlopGrant(Token create, Token glop, Token @set)
        {
            return new TdCreateGlopGrant(ToAtom(create, Keyword.CREATE), ToAtom(glop, TdKeyword.GLOP), ToAtom(@set, Keyword.SET));
        }

        protected TdDropGlopGrant CreateDropGlopGrant(Token drop, Token glop, Token @set)
        {
            return new TdDropGlopGrant(ToAtom(drop, Keyword.DROP), ToAtom(glop, TdKeyword.GLOP), ToAtom(@set, Keyword.SET));
        }

        protected TdCreateMacroGrant CreateCreateMacroGrant(Token create, Token macro)
        {
            return new TdCreateMacroGrant(ToAtom(create, Keyword.CREATE), ToAtom(macro, TdKeyword.MACRO));
        }

        protected TdDatabaseGrant CreateDatabaseGrant(Token database)
        {
            return new TdDatabaseGrant(ToAtom(database, Keyword.DATABASE));
        }

        protected TdDropDatabaseGrant CreateDropDatabaseGrant(Token drop, Token database)
        {
            return new TdDropDatabaseGrant(ToAtom(drop, Keyword.DROP), ToAtom(database, Keyword.DATABASE));
        }

        /// <summary>
        /// Builds the same node type and children as CreateGlopGrant's drop counterpart
        /// CreateDropGlopGrant, so both entry points yield identical trees for DROP GLOP SET.
        /// </summary>
        protected TdDropGlopGrant CreateDropGlopSetGrant(Token drop, Token glop, Token @set)
        {
            return new TdDropGlopGrant(ToAtom(drop, Keyword.DROP), ToAtom(glop, TdKeyword.GLOP), ToAtom(@set, Keyword.SET));
        }

        protected TdDropMacroGrant CreateDropMacroGrant(Token drop, Token macro)
        {
            return new TdDropMacroGrant(ToAtom(drop, Keyword.DROP), ToAtom(macro, TdKeyword.MACRO));
        }

        protected TdDumpGrant CreateDumpGrant(Token dump)
        {
            return new TdDumpGrant(ToAtom(dump, TdKeyword.DUMP));
        }

        protected TdMacroGrant CreateMacroGrant(Token macro)
        {
            return new TdMacroGrant(ToAtom(macro, TdKeyword.MACRO));
        }

        protected TdRestoreGrant CreateRestoreGrant(Token restore)
        {
            return new TdRestoreGrant(ToAtom(restore, TdKeyword.RESTORE));
        }

        protected TdRollbackDatabaseGrant CreateRollbackDatabaseGrant(Token rollback, Token database)
        {
            return new TdRollbackDatabaseGrant(ToAtom(rollback, Keyword.ROLLBACK), ToAtom(database, Keyword.DATABASE));
        }

        protected TdRollforwardDatabaseGrant CreateRollforwardDatabaseGrant(Token rollforward, Token database)
        {
            return new TdRollforwardDatabaseGrant(ToAtom(rollforward, TdKeyword.ROLLFORWARD), ToAtom(database, Keyword.DATABASE));
        }

        protected TdUdtmethodGrant CreateUdtmethodGrant(Token udtmethod)
        {
            return new TdUdtmethodGrant(ToAtom(udtmethod, TdKeyword.UDTMETHOD));
        }

        /// <summary>
        /// The token parameter is named udtmethod but is tagged with the UDTTYPE keyword; the
        /// keyword argument, not the parameter name, decides what the node records.
        /// </summary>
        protected TdUdttypeGrant CreateUdttypeGrant(Token udtmethod)
        {
            return new TdUdttypeGrant(ToAtom(udtmethod, TdKeyword.UDTTYPE));
        }

        protected TdUdtusageGrant CreateUdtusageGrant(Token udtusage)
        {
            return new TdUdtusageGrant(ToAtom(udtusage, TdKeyword.UDTUSAGE));
        }

        protected TdOverrideDeleteGrant CreateOverrideDeleteGrant(Token @override, Token delete)
        {
            return new TdOverrideDeleteGrant(ToAtom(@override, TdKeyword.OVERRIDE), ToAtom(delete, Keyword.DELETE));
        }

        protected TdOverrideDumpGrant CreateOverrideDumpGrant(Token @override, Token dump)
        {
            return new TdOverrideDumpGrant(ToAtom(@override, TdKeyword.OVERRIDE), ToAtom(dump, TdKeyword.DUMP));
        }

        protected TdOverrideInsertGrant CreateOverrideInsertGrant(Token @override, Token insert)
        {
            return new TdOverrideInsertGrant(ToAtom(@override, TdKeyword.OVERRIDE), ToAtom(insert, Keyword.INSERT));
        }

        protected TdOverrideRestoreGrant CreateOverrideRestoreGrant(Token @override, Token restore)
        {
            return new TdOverrideRestoreGrant(ToAtom(@override, TdKeyword.OVERRIDE), ToAtom(restore, TdKeyword.RESTORE));
        }

        protected TdOverrideSelectGrant CreateOverrideSelectGrant(Token @override, Token select)
        {
            return new TdOverrideSelectGrant(ToAtom(@override, TdKeyword.OVERRIDE), ToAtom(select, Keyword.SELECT));
        }

        protected TdOverrideUpdateGrant CreateOverrideUpdateGrant(Token @override, Token update)
        {
            return new TdOverrideUpdateGrant(ToAtom(@override, TdKeyword.OVERRIDE), ToAtom(update, Keyword.UPDATE));
        }
        #endregion


        #region End logging and query clauses
        /// <summary>
        /// Builds the END LOGGING node from its keyword tokens and the optional operation list,
        /// constraint, user list and object list produced by the grammar.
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
            // Each token is wrapped as an atom with its expected keyword, and the token order here
            // must match the constructor's parameter order, since all six are the same type and a
            // swap would still compile.
            return new TdEndLogging(ToAtom(end, Keyword.END), ToAtom(logging, TdKeyword.LOGGING), ToAtom(denials, TdKeyword.DENIALS), ToAtom(with, Keyword.WITH), ToAtom(text, Keyword.TEXT), ToAtom(on, Keyword.ON), operations, forConstraint, byUsers, objectsLogAccess);
        }

        protected virtual TdWithDeletedRows CreateWithDeletedRows(Token tkw, Token tkd, Token tkr)
        {
            // WITH DELETED ROWS is kept as three atoms in source order; DELETED is a dialect
            // keyword while WITH and ROWS come from the ANSI set.
            return new TdWithDeletedRows(ToAtom(tkw, Keyword.WITH), ToAtom(tkd, TdKeyword.DELETED), ToAtom(tkr, Keyword.ROWS));
        }

        protected virtual TdWithClause CreateWithClause(Token tkw, IList<SqlExpr> exp1, IList<Token> commas, Token tkb, IList<SqlOrderDirection> exp2, IList<Token> commas2)
        {
            // An absent BY list (exp2 null) becomes an empty list rather than a null child, so the
            // node always carries an order sequence; the WITH list exp1 has no such fallback and
            // is passed to ToCommaSeq as given.
            return new TdWithClause(ToAtom(tkw, Keyword.WITH), this.ToCommaSeq<SqlExpr>(exp1, commas), ToAtom(tkb, Keyword.BY), (exp2 == null) ? new List<SqlOrderDirection>() : this.ToCommaSeq<SqlOrderDirection>(exp2, commas2));
        }

        protected virtual TdSampleClause CreateSampleClause(Token tks, Token tkw, Token tkr, Token tkra, Token tka, TdSampleSequence ss, TdWhenElse we)
        {
            // Exactly one of a plain sample sequence or a WHEN/ELSE form is stored; the sequence
            // wins whenever it is non-null, so the caller must pass null for whichever form was
            // not parsed, or the WHEN/ELSE form is dropped.
            return new TdSampleClause(ToAtom(tks, TdKeyword.SAMPLE), ToAtom(tkw, Keyword.WITH), ToAtom(tkr, TdKeyword.RANDOM), ToAtom(tkra, TdKeyword.RANDOMIZED), ToAtom(tka, TdKeyword.ALLOCATION), ((ss != null) ? ss : we));
        }

        protected virtual TdSampleSequence CreateSampleSequence(IList<SqlExpr> expr, IList<Token> c)
        {
            // The sample sequence is just the comma-separated expressions, paired with their
            // separating commas.
            return new TdSampleSequence(this.ToCommaSeq(expr, c));
        }

        protected virtual TdWhenElse CreateWhenElse(Token tkw, SqlExpr condit, Token tkt, IList<SqlExpr> exp1, IList<Token> commas, IList<TdSampleWhen> additionalWhen, Token tke, IList<SqlExpr> exp2, IList<Token> commas2, Token tken)
        {
            // The ELSE branch list is optional: when exp2 is null the node gets an empty
            // expression list, while the first THEN list and the additional WHEN list are
            // converted as given, so those must not be null.
            return new TdWhenElse(ToAtom(tkw, Keyword.WHEN), condit, ToAtom(tkt, Keyword.THEN), this.ToCommaSeq(exp1, commas), additionalWhen.ToSeq<TdSampleWhen>(), ToAtom(tke, Keyword.ELSE), (exp2 != null) ? this.ToCommaSeq<SqlExpr>(exp2, commas2) : new List<SqlExpr>(), ToAtom(tken, Keyword.END));
        }

        protected virtual TdSampleWhen CreateSampleWhen(Token tkw, SqlExpr condition, Token tkt, IList<SqlExpr> expressions, IList<Token> commas)
        {
            // Each extra WHEN branch keeps its condition and its THEN expression list; they are
            // gathered by CreateWhenElse into the additional WHEN list.
            return new TdSampleWhen(ToAtom(tkw, Keyword.WHEN), condition, ToAtom(tkt, Keyword.THEN), this.ToCommaSeq(expressions, commas));
        }

        protected virtual TdQualifiedAsteriskAll CreateQualifiedAsteriskAll(SqlIdentifierPeriodAsterisk ipa, SqlAllFieldsReference afr, Token tkdot, Token tkall)
        {
            // The qualified reference is stored as a choice: the identifier-period-asterisk form
            // is used when present, and only otherwise the all-fields reference, which is cast
            // explicitly so both arms of the conditional share one type.
            return new TdQualifiedAsteriskAll(((ipa != null) ? ipa : ((Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference>)afr)), ToAtom(tkdot, Operator.PERIOD), ToAtom(tkall, Keyword.ALL));
        }
        #endregion
    }
}
