/*
 * Builds AST nodes from scanner tokens and already-built child nodes as the grammar reduces rules
 * for privilege grants, triggers, routine security clauses and MERGE statements. Each keyword or
 * punctuation token is wrapped by ToAtom with the Keyword or Punctuator it must carry. Lists with
 * separators are interleaved through ToCommaSeq or ToOrPunctuatorSeq. A few keyword families are
 * resolved at run time, either from a token-kind table or through the shared mapper. Children are
 * built before their parent's factory consumes them, so the factories share no state beyond the
 * mapper and the atom metadata helper.
 */
namespace Miberia.AnsiSql.Parser {
    using System.Collections.Immutable;
    using Zenletia.Parsers.Coco;
    using SnowFlake.Common.Script.Ast;
    using System.Linq;
    using System;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.Parser.KeywordMapping;


    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.AnsiSql.AST.SqlSource>, ISqlParser {

    /** Reductions **/
        protected virtual SqlDropProcedureGrant CreateDropProcedureGrant(Zenletia.Parsers.Coco.Token drop,
            Zenletia.Parsers.Coco.Token procedure)
            => new SqlDropProcedureGrant(ToAtom(drop, Keyword.Drop), ToAtom(procedure, Keyword.Procedure));
        /// <summary>
        /// Two-token privileges pair the leading verb atom with its object keyword atom, so the
        /// node keeps both source tokens and their positions.
        /// </summary>
        protected virtual SqlDropProfileGrant CreateDropProfileGrant(Zenletia.Parsers.Coco.Token drop,
            Zenletia.Parsers.Coco.Token profile)
            => new SqlDropProfileGrant(ToAtom(drop, Keyword.Drop), ToAtom(profile, Keyword.Profile));
        protected virtual SqlDropRoleGrant CreateDropRoleGrant(Zenletia.Parsers.Coco.Token drop,
            Zenletia.Parsers.Coco.Token procedure)
            => new SqlDropRoleGrant(ToAtom(drop, Keyword.Drop), ToAtom(procedure, Keyword.Role));
        protected virtual SqlDropTableGrant CreateDropTableGrant(Zenletia.Parsers.Coco.Token drop,
            Zenletia.Parsers.Coco.Token table)
            => new SqlDropTableGrant(ToAtom(drop, Keyword.Drop), ToAtom(table, Keyword.Table));
        protected virtual SqlDropTriggerGrant CreateDropTriggerGrant(Zenletia.Parsers.Coco.Token drop,
            Zenletia.Parsers.Coco.Token trigger)
            => new SqlDropTriggerGrant(ToAtom(drop, Keyword.Drop), ToAtom(trigger, Keyword.Trigger));
        protected virtual SqlDropUserGrant CreateDropUserGrant(Zenletia.Parsers.Coco.Token drop,
            Zenletia.Parsers.Coco.Token user)
            => new SqlDropUserGrant(ToAtom(drop, Keyword.Drop), ToAtom(user, Keyword.User));
        protected virtual SqlDropViewGrant CreateDropViewGrant(Zenletia.Parsers.Coco.Token drop,
            Zenletia.Parsers.Coco.Token view)
            => new SqlDropViewGrant(ToAtom(drop, Keyword.Drop), ToAtom(view, Keyword.View));
        /// <summary>
        /// A bare EXECUTE privilege has one atom. EXECUTE FUNCTION and EXECUTE PROCEDURE below get
        /// their own node types, which lets consumers tell the three forms apart by type.
        /// </summary>
        protected virtual SqlExecuteGrant CreateExecuteGrant(Zenletia.Parsers.Coco.Token execute)
            => new SqlExecuteGrant(ToAtom(execute, Keyword.Execute));
        protected virtual SqlExecuteFunctionGrant CreateExecuteFunctionGrant(Zenletia.Parsers.Coco.Token execute,
            Zenletia.Parsers.Coco.Token function)
            => new SqlExecuteFunctionGrant(ToAtom(execute, Keyword.Execute), ToAtom(function, Keyword.Function));
        protected virtual SqlExecuteProcedureGrant CreateExecuteProcedureGrant(Zenletia.Parsers.Coco.Token execute,
            Zenletia.Parsers.Coco.Token procedure)
            => new SqlExecuteProcedureGrant(ToAtom(execute, Keyword.Execute), ToAtom(procedure, Keyword.Procedure));
        /// <summary>
        /// Wraps an already-parsed name, with no token of its own, while PUBLIC below is kept as a
        /// keyword atom, so the two role forms differ in node type.
        /// </summary>
        protected virtual SqlRoleName CreateRoleName(SqlName name)
            => new SqlRoleName(name);
        protected virtual SqlPublicRole CreatePublicRole(Zenletia.Parsers.Coco.Token @public)
            => new SqlPublicRole(ToAtom(@public, Keyword.Public));
        /// <summary>
        /// All three tokens of the ADMIN OPTION FOR phrase are kept in order; OPTION is checked
        /// against Keyword.Option_, not a plain Option member.
        /// </summary>
        protected virtual SqlAdminOptionFor CreateAdminOptionFor(Zenletia.Parsers.Coco.Token admin,
            Zenletia.Parsers.Coco.Token option,
            Zenletia.Parsers.Coco.Token for_)
            => new SqlAdminOptionFor(ToAtom(admin, Keyword.Admin), ToAtom(option, Keyword.Option_), ToAtom(for_, Keyword.For));
        protected virtual SqlGrantGrant CreateGrantGrant(Zenletia.Parsers.Coco.Token grant)
            => new SqlGrantGrant(ToAtom(grant, Keyword.Grant));
        protected virtual SqlInsertGrant CreateInsertGrant(Zenletia.Parsers.Coco.Token insert)
            => new SqlInsertGrant(ToAtom(insert, Keyword.Insert));
        protected virtual SqlProcedureGrant CreateProcedureGrant(Zenletia.Parsers.Coco.Token procedure)
            => new SqlProcedureGrant(ToAtom(procedure, Keyword.Procedure));
        protected virtual SqlReferencesGrant CreateReferencesGrant(Zenletia.Parsers.Coco.Token references)
            => new SqlReferencesGrant(ToAtom(references, Keyword.References));
        protected virtual SqlSelectGrant CreateSelectGrant(Zenletia.Parsers.Coco.Token select)
            => new SqlSelectGrant(ToAtom(select, Keyword.Select));
        /// <summary>
        /// Unlike most factories here this one is not virtual, so a derived parser cannot override
        /// how the INDEX privilege is built.
        /// </summary>
        protected SqlIndexGrant CreateIndexGrant(Zenletia.Parsers.Coco.Token index)
            => new SqlIndexGrant(ToAtom(index, Keyword.Index));
        /// <summary>
        /// Also not virtual. The result type is SqlTruncateGrant, built from the TRUNCATE and TABLE
        /// atoms.
        /// </summary>
        protected SqlTruncateGrant CreateTruncateTableGrant(Zenletia.Parsers.Coco.Token truncate,
            Zenletia.Parsers.Coco.Token table)
            => new SqlTruncateGrant(ToAtom(truncate, Keyword.Truncate), ToAtom(table, Keyword.Table));
        protected virtual SqlTableGrant CreateTableGrant(Zenletia.Parsers.Coco.Token table)
            => new SqlTableGrant(ToAtom(table, Keyword.Table));
        protected virtual SqlTriggerGrant CreateTriggerGrant(Zenletia.Parsers.Coco.Token trigger)
            => new SqlTriggerGrant(ToAtom(trigger, Keyword.Trigger));
        protected virtual SqlUpdateGrant CreateUpdateGrant(Zenletia.Parsers.Coco.Token update)
            => new SqlUpdateGrant(ToAtom(update, Keyword.Update));
        protected virtual SqlUserGrant CreateUserGrant(Zenletia.Parsers.Coco.Token user)
            => new SqlUserGrant(ToAtom(user, Keyword.User));
        protected virtual SqlViewGrant CreateViewGrant(Zenletia.Parsers.Coco.Token view)
            => new SqlViewGrant(ToAtom(view, Keyword.View));
        /// <summary>
        /// The trigger header and the ordered clause sequence come in already built; this factory
        /// only joins them.
        /// </summary>
        protected virtual SqlCreateTrigger CreateCreateTrigger(SqlTriggerStart triggerStart,
            Sequence<ISqlTriggerClause> triggerBody)
            => new SqlCreateTrigger(triggerStart, triggerBody);
        protected virtual SqlBeforeActionTime CreateBeforeActionTime(Zenletia.Parsers.Coco.Token before)
            => new SqlBeforeActionTime(ToAtom(before, Keyword.Before));
        protected virtual SqlAfterActionTime CreateAfterActionTime(Zenletia.Parsers.Coco.Token after)
            => new SqlAfterActionTime(ToAtom(after, Keyword.After));
        /// <summary>
        /// INSTEAD OF is the one two-token action time, so both atoms are kept. BEFORE and AFTER
        /// each hold a single atom.
        /// </summary>
        protected virtual SqlInsteadOfActionTime CreateInsteadOfActionTime(Zenletia.Parsers.Coco.Token instead,
            Zenletia.Parsers.Coco.Token of)
            => new SqlInsteadOfActionTime(ToAtom(instead, Keyword.Instead), ToAtom(of, Keyword.Of));
        /// <summary>
        /// Events separated by OR become one interleaved sequence. For INSERT OR DELETE, events
        /// holds two items and or holds one token.
        /// </summary>
        protected virtual SqlTriggerEventsList CreateTriggerEventsList(IList<SqlTriggerEvent> events,
            IList<Zenletia.Parsers.Coco.Token> or)
            => new SqlTriggerEventsList(ToOrPunctuatorSeq(events, or));
        /// <summary>
        /// A null token yields null instead of a node, which lets the sequence builder pass missing
        /// separators through.
        /// </summary>
        protected virtual SqlOrPunctuator ToOrPunctuator(Zenletia.Parsers.Coco.Token tk) {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            // The zeroed local metadata is passed by ref to CreateAtomMetadata, and the ref it
            // returns goes straight into the constructor, so the node takes its position data from
            // the token.
            return new SqlOrPunctuator(tk.val, ref CreateAtomMetadata(tk, ref metadata));
        }
        protected virtual Sequence<T, SqlOrPunctuator> ToOrPunctuatorSeq<T>(IList<T> items,
            IList<Zenletia.Parsers.Coco.Token> or) where T : class, IAst {
            // Both lists are taken whole, from index 0 to their counts. Items go through Nop<T>,
            // and each separator token goes through ToOrPunctuator to become an SqlOrPunctuator.
            return SequenceExt.ToSeq<T, Zenletia.Parsers.Coco.Token, T, SqlOrPunctuator>(items, default(int), Count(items), or, default(int), Count(or),
                Nop<T>, ToOrPunctuator);
        }
        protected virtual SqlInsertTriggerEvent CreateInsertTriggerEvent(Zenletia.Parsers.Coco.Token insert)
            => new SqlInsertTriggerEvent(ToAtom(insert, Keyword.Insert));
        protected virtual SqlDeleteTriggerEvent CreateDeleteTriggerEvent(Zenletia.Parsers.Coco.Token delete)
            => new SqlDeleteTriggerEvent(ToAtom(delete, Keyword.Delete));
        /// <summary>
        /// The token, whatever its parameter name, is stored as an Update keyword atom next to the
        /// OF column list built by CreateSqlOfColumns.
        /// </summary>
        protected virtual SqlUpdateTriggerEvent CreateUpdateTriggerEvent(Zenletia.Parsers.Coco.Token delete,
            SqlOfColumns ofColumns)
            => new SqlUpdateTriggerEvent(ToAtom(delete, Keyword.Update), ofColumns);
        /// <summary>
        /// For OF (a, b), columnNames holds two names and commas holds one token, and ToCommaSeq
        /// interleaves them between the parenthesis atoms.
        /// </summary>
        protected virtual SqlOfColumns CreateSqlOfColumns(Zenletia.Parsers.Coco.Token of,
            Zenletia.Parsers.Coco.Token lpar,
            IList<SqlName> columnNames,
            IList<Zenletia.Parsers.Coco.Token> commas,
            Zenletia.Parsers.Coco.Token rpar)
            => new SqlOfColumns(ToAtom(of, Keyword.Of), ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(columnNames,
                commas), ToAtom(rpar, Punctuator.Rpar));
        /// <summary>
        /// Pairs a top-level statement with its semicolon atom. BEGIN ATOMIC blocks below collect
        /// these terminated statements.
        /// </summary>
        protected virtual SqlStatementWithTermination CreateQuerySColon(ISqlTopLevelStatement query,
            Zenletia.Parsers.Coco.Token scolon)
            => new SqlStatementWithTermination(query, ToAtom(scolon, Punctuator.Semicolon));
        /// <summary>
        /// The transitions list becomes a sequence with no separators, since the grammar passes no
        /// separator tokens here.
        /// </summary>
        protected virtual SqlTriggerReferencing CreateTriggerReferencing(Zenletia.Parsers.Coco.Token referencing,
            IList<SqlTransitionTableOrVariable> transitions)
            => new SqlTriggerReferencing(ToAtom(referencing, Keyword.Referencing), transitions.ToSeq());
        /// <summary>
        /// The result depends on the token kind rather than the spelling. A kind missing from the
        /// table returns null rather than throwing, but a null token throws when kind is read.
        /// </summary>
        protected virtual SqlNewOldKeyword CreateNewOldKeyword(Zenletia.Parsers.Coco.Token newOrOld) {
            // The table is rebuilt on every call. Adding a kind here is the only way another token
            // can produce a NEW/OLD node.
            var newOldTokens = new Dictionary<int, NewOldKeyword> {
                [348] = NewOldKeyword.New,
                [376] = NewOldKeyword.Old,
            };
            if (!newOldTokens.ContainsKey(newOrOld.kind))
                return null;
            // The kind was checked just above, so this indexer lookup cannot throw
            // KeyNotFoundException.
            return ToAtom(newOrOld, newOldTokens[newOrOld.kind]);
        }
        protected virtual SqlRowTransitionVariable CreateRowTransitionVariable(SqlNewOldKeyword newOrOld,
            Zenletia.Parsers.Coco.Token row,
            SqlAsClause asClause)
            => new SqlRowTransitionVariable(newOrOld, ToAtom(row, Keyword.Row), asClause);
        protected virtual SqlTableTransition CreateTableTransition(SqlNewOldKeyword newOrOld,
            Zenletia.Parsers.Coco.Token table,
            SqlAsClause asClause)
            => new SqlTableTransition(newOrOld, ToAtom(table, Keyword.Table), asClause);
        protected virtual SqlTriggeredAction CreateTriggeredAction(SqlForEachTriggeredAction forEachTriggeredAction,
            SqlTriggeredWhen triggeredWhen,
            SqlTriggeredStatement triggeredStatement)
            => new SqlTriggeredAction(forEachTriggeredAction, triggeredWhen, triggeredStatement);
        /// <summary>
        /// Same pattern as CreateNewOldKeyword. For example, a token of kind 478 becomes
        /// RowStatementKeyword.Row, and a kind not in the table returns null.
        /// </summary>
        protected virtual SqlRowStatementKeyword CreateRowStatementKeyword(Zenletia.Parsers.Coco.Token rowOrStatement) {
            var rowStatementTokens = new Dictionary<int, RowStatementKeyword>
            {
                [478] = RowStatementKeyword.Row, // maps 'ROW'
                [521] = RowStatementKeyword.Statement, // maps 'STATEMENT'
            };
            if (!rowStatementTokens.ContainsKey(rowOrStatement.kind))
                return null;
            return ToAtom(rowOrStatement, rowStatementTokens[rowOrStatement.kind]);
        }
        /// <summary>
        /// rowOrStatement may be null when CreateRowStatementKeyword met an unknown kind; it is
        /// passed on unchanged.
        /// </summary>
        protected virtual SqlForEachTriggeredAction CreateForEachTriggeredAction(Zenletia.Parsers.Coco.Token @for,
            Zenletia.Parsers.Coco.Token each,
            SqlRowStatementKeyword rowOrStatement)
            => new SqlForEachTriggeredAction(ToAtom(@for, Keyword.For), ToAtom(each, Keyword.Each),
                rowOrStatement);
        /// <summary>
        /// The condition between the parentheses is an already-parsed expression; only WHEN and the
        /// two parentheses become atoms here.
        /// </summary>
        protected virtual SqlTriggeredWhen CreateTriggeredWhen(Zenletia.Parsers.Coco.Token when,
            Zenletia.Parsers.Coco.Token lpar,
            SqlExpr condition,
            Zenletia.Parsers.Coco.Token rpar)
            => new SqlTriggeredWhen(ToAtom(when, Keyword.When), ToAtom(lpar, Punctuator.Lpar), condition,
                ToAtom(rpar, Punctuator.Rpar));
        protected virtual SqlProcedureTriggeredStatement CreateProcedureTriggeredStatement(
            ISqlTopLevelStatement procedure)
            => new SqlProcedureTriggeredStatement(procedure);
        /// <summary>
        /// The statements inside BEGIN ATOMIC ... END are each already paired with a semicolon by
        /// CreateQuerySColon. END is checked against Keyword.End_.
        /// </summary>
        protected virtual SqlBeginAtomicTriggeredStatement CreateBeginAtomicTriggeredStatement(
            Zenletia.Parsers.Coco.Token begin,
            Zenletia.Parsers.Coco.Token atomic,
            IList<SqlStatementWithTermination> queries,
            Zenletia.Parsers.Coco.Token end)
            => new SqlBeginAtomicTriggeredStatement(ToAtom(begin, Keyword.Begin), ToAtom(atomic, Keyword.Atomic),
                queries.ToSeq(), ToAtom(end, Keyword.End_));
        /// <summary>
        /// The SQL keyword atom is followed by the SECURITY clause built by CreateSecurityClause.
        /// </summary>
        protected virtual SqlRightClause CreateRightClause(Zenletia.Parsers.Coco.Token tksql,
            SqlSecurityClause securityClause)
            => new SqlRightClause(ToAtom(tksql, Keyword.Sql), securityClause);
        protected virtual SqlSecurityClause CreateSecurityClause(Zenletia.Parsers.Coco.Token securityToken,
            SqlSecurityPrivilege securityPrivilege)
            => new SqlSecurityClause(ToAtom(securityToken, Keyword.Security), securityPrivilege);

        /// <summary>
        /// Both security variants return the base SqlSecurityPrivilege type, so
        /// CreateSecurityClause accepts either INVOKER or DEFINER.
        /// </summary>
        protected virtual SqlSecurityPrivilege CreateSecurityInvoker(Zenletia.Parsers.Coco.Token tk)
            => new SqlSecurityInvoker(ToAtom(tk, Keyword.Invoker));
        protected virtual SqlSecurityPrivilege CreateSecurityDefiner(Zenletia.Parsers.Coco.Token tk)
            => new SqlSecurityDefiner(ToAtom(tk, Keyword.Definer));
        /// <summary>
        /// Unlike the table-driven methods above, the keyword value comes from mapper.GetKeyword. A
        /// null token returns null before the mapper is called.
        /// </summary>
        protected virtual SqlStartEndKeyword ToStartEndKeyword(Zenletia.Parsers.Coco.Token tk) {
            if (tk == null) return null;
            // The enum's type name, here "StartEndKeyword", is passed to the mapper as the owner
            // of the keyword being looked up.
            var owner = typeof(StartEndKeyword).Name;
            AtomMetadata metadata = default;
            return new SqlStartEndKeyword(tk.val, mapper.GetKeyword<StartEndKeyword>(tk, owner),
                ref CreateAtomMetadata(tk, ref metadata));
        }
        /// <summary>
        /// Same mapper pattern for the FROM/TO family, with "FromToKeyword" as the owner name.
        /// </summary>
        protected virtual SqlFromToKeyword ToFromKeyword(Zenletia.Parsers.Coco.Token tk) {
            if (tk == null) return null;
            var owner = typeof(FromToKeyword).Name;
            AtomMetadata metadata = default;
            return new SqlFromToKeyword(tk.val, mapper.GetKeyword<FromToKeyword>(tk, owner),
                ref CreateAtomMetadata(tk, ref metadata));
        }
        /// <summary>
        /// Same pattern for CASCADE/RESTRICT, so the mapper decides which enum member the token's
        /// text maps to.
        /// </summary>
        protected virtual SqlCascadeRestrictKeyword ToCascadeRestrictKeyword(Zenletia.Parsers.Coco.Token tk) {
            if (tk == null) return null;
            var owner = typeof(CascadeRestrictKeyword).Name;
            AtomMetadata metadata = default;
            return new SqlCascadeRestrictKeyword(tk.val, mapper.GetKeyword<CascadeRestrictKeyword>(tk, owner),
                ref CreateAtomMetadata(tk, ref metadata));
        }
        /// <summary>
        /// Wraps a plain table reference so it can serve as the USING source of a MERGE.
        /// </summary>
        protected virtual SqlMergeUsingTableReference CreateMergeUsingTableReference(SqlTableReference tableReference)
            => new SqlMergeUsingTableReference(tableReference);
        /// <summary>
        /// The token and node arguments follow source order: MERGE INTO target, correlation name,
        /// USING source, ON condition, then the match operations, kept as a sequence in the order
        /// given.
        /// </summary>
        protected virtual SqlMergeStatement CreateMergeStatement(Zenletia.Parsers.Coco.Token tkm,
            Zenletia.Parsers.Coco.Token tkinto,
            SqlMergeTarget target,
            SqlAsCorrelationName acn,
            Zenletia.Parsers.Coco.Token tkusing,
            SqlMergeUsing mergeUsings,
            Zenletia.Parsers.Coco.Token tkon,
            SqlExpr sc,
            IList<ISqlMergeMatchOperation> mo)
            => new SqlMergeStatement(ToAtom(tkm, Keyword.Merge), ToAtom(tkinto, Keyword.Into), target,
                acn, ToAtom(tkusing, Keyword.Using), mergeUsings, ToAtom(tkon, Keyword.On), sc,
                mo.ToSeq());
        /// <summary>
        /// The NOT token goes through CreateNotKeyword rather than ToAtom; every other token
        /// becomes a keyword atom in source order before the THEN action.
        /// </summary>
        protected virtual SqlMergeWhenMatchedClause CreateMergeWhenMatchedClause(Zenletia.Parsers.Coco.Token tkwhen,
            Zenletia.Parsers.Coco.Token tknot,
            Zenletia.Parsers.Coco.Token tkmatched,
            SqlByTargetSource byTargetSource,
            Zenletia.Parsers.Coco.Token tkand,
            SqlExpr sc,
            Zenletia.Parsers.Coco.Token tkthen,
            SqlMergeQuerySpecification mqs)
            => new SqlMergeWhenMatchedClause(ToAtom(tkwhen, Keyword.When), CreateNotKeyword(tknot),
                ToAtom(tkmatched, Keyword.Matched), byTargetSource, ToAtom(tkand, Keyword.And), sc,
                ToAtom(tkthen, Keyword.Then), mqs);
        /// <summary>
        /// DELETE as a merge action needs only its keyword atom.
        /// </summary>
        protected virtual SqlMergeDeleteSpecification CreateMergeDeleteSpecification(Zenletia.Parsers.Coco.Token tkd)
            => new SqlMergeDeleteSpecification(ToAtom(tkd, Keyword.Delete));
        /// <summary>
        /// The SET items are comma-interleaved. For SET a = 1, b = 2, set holds two expressions and
        /// commas1 holds one comma.
        /// </summary>
        protected virtual SqlMergeUpdateSpecification CreateMergeUpdateSpecification(Zenletia.Parsers.Coco.Token tku,
            Zenletia.Parsers.Coco.Token tks,
            IList<SqlExpr> set,
            IList<Zenletia.Parsers.Coco.Token> commas1)
            => new SqlMergeUpdateSpecification(ToAtom(tku, Keyword.Update), ToAtom(tks, Keyword.Set),
                ToCommaSeq(set, commas1));
        /// <summary>
        /// Only INSERT is turned into an atom here; the column list, override clause, body and
        /// WHERE clause are passed through as the grammar built them.
        /// </summary>
        protected virtual SqlMergeInsertSpecification CreateMergeInsertSpecification(Zenletia.Parsers.Coco.Token tkinsert,
            SqlInsertColumnList columns,
            SqlOverrideClause overrideClause,
            SqlMergeInsertBaseBody body,
            SqlWhereClause whereClause)
            => new SqlMergeInsertSpecification(ToAtom(tkinsert, Keyword.Insert), columns, overrideClause,
                body, whereClause);
    }
}
