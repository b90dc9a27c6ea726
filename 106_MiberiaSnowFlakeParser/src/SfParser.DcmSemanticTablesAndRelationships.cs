/*
 * Parses the bracketed clauses of a semantic-model definition: TASK_DEFAULTS ( ... ), TABLES ( ...
 * ) and RELATIONSHIPS ( ... ), along with the single table and relationship entries inside them.
 * Each method reads a fixed sequence of tokens and names from a fragment and returns null at the
 * first mismatch, after calling Reset with the root index it recorded on entry. The three list
 * clauses pass the comma-separated body to the base class's Seq, with a lambda that parses one
 * element (DcmAssignment, DcmSemanticTable or DcmSemanticRelationship). Nested parsers run on a
 * fragment taken after Save, and the cursor then gets Sync and Commit on success or Rollback on
 * failure. A matched clause ends with SyncParent before its Create... factory builds the node.
 */
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Parses TASK_DEFAULTS ( assignment, assignment, ... ) and requires at least one
        /// assignment. Each assignment is parsed by DcmAssignment.
        /// </summary>
        private SfDcmTaskDefaults DcmTaskDefaults(in Fragment<Token> s)
        {
            // If MλAlloc fails, the method returns null straight away, with no Reset, because no
            // cursor was set up.
            var c = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref c))
                return null;

            // Every failure path below passes this index to Reset, so a failed parse always goes
            // back to where the clause started.
            int start = c.c.RootIndex;
            // These stay null until Seq fills them through its ref parameters. They only reach the
            // factory after Seq has succeeded.
            IList<SfDcmAssignment> assignments = null;
            IList<Token> commas = null;

            // When MoveNext returns false, there are no more tokens, so the clause is incomplete
            // and the parse fails.
            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // The null test comes before MλMatch so that the match is never called on a missing
            // value. MλFailed still receives the value, even when it is null.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._TASK_DEFAULTS, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token keyword = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token openParen = c.c.Value;

            // Save has to come before the nested parse so that Rollback has a point to return to
            // if the assignment list fails. On success, Sync and then Commit are called instead.
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // The element parser is a lambda that calls DcmAssignment. Elements are separated by
            // _COMMA tokens, and the last two arguments are 1 and int.MaxValue. An empty body such
            // as TASK_DEFAULTS ( ) fails here, and the separators are gathered into commas.
            if (NullableOps.MλIsFail<bool>(base.Seq<SfDcmAssignment, SfParser>(this, ref fragment, new BaseParser.SequenceElementParser<SfDcmAssignment, SfParser>((SfParser p, Fragment<Token> s2) => p.DcmAssignment(in s2)), SqlTokens._COMMA, ref assignments, ref commas, false, 1, int.MaxValue)))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            // Sync comes before Commit, matching the order used after every nested parse in these
            // methods.
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token closeParen = c.c.Value;

            // SyncParent is only reached once every token of the clause has matched. Every failure
            // path returns before this point.
            c.c.SyncParent();
            return CreateDcmTaskDefaults(keyword, openParen, assignments, commas, closeParen);
        }

        /// <summary>
        /// Parses one table entry: alias AS tableName PRIMARY KEY ( keyColumn ). For example, o AS
        /// orders PRIMARY KEY ( id ) produces the names o, orders and id and five tokens: AS,
        /// PRIMARY, KEY, ( and ). The factory receives them in that source order.
        /// </summary>
        private SfDcmSemanticTable DcmSemanticTable(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref c))
                return null;

            int start = c.c.RootIndex;

            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // The entry starts with a name rather than a keyword, so the first step is a nested
            // Name parse and not a MoveNext. It is wrapped in Save and Rollback like the other
            // nested parses.
            SqlName alias = Name(ref fragment);
            // Name results are checked with ReferenceOps. The Seq results are checked with
            // NullableOps<bool>.
            if (ReferenceOps.MλIsFail<SqlName>(alias))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token asKeyword = c.c.Value;

            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName tableName = Name(ref fragment);
            if (ReferenceOps.MλIsFail<SqlName>(tableName))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // PRIMARY and KEY are matched as two separate tokens, in that order. Input with KEY
            // alone fails at the PRIMARY check.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._PRIMARY, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token primaryKeyword = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._KEY, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token keyKeyword = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token openParen = c.c.Value;

            c.c.Save();
            fragment = c.c.CreateFragment();
            // Only one Name is read between the parentheses. In PRIMARY KEY ( a, b ), the comma
            // reaches the _RPAR check below and the entry fails.
            SqlName keyColumn = Name(ref fragment);
            if (ReferenceOps.MλIsFail<SqlName>(keyColumn))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token closeParen = c.c.Value;

            c.c.SyncParent();
            return CreateDcmSemanticTable(alias, asKeyword, tableName, primaryKeyword, keyKeyword, openParen, keyColumn, closeParen);
        }

        /// <summary>
        /// Parses TABLES ( entry, entry, ... ), where each entry is a DcmSemanticTable. Unlike the
        /// relationships clause, TABLES is a token of its own here and is matched directly.
        /// </summary>
        private SfDcmSemanticTables DcmSemanticTables(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref c))
                return null;

            int start = c.c.RootIndex;
            IList<SfDcmSemanticTable> tables = null;
            IList<Token> commas = null;

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._TABLES, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token keyword = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token openParen = c.c.Value;

            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // Each element is handed to DcmSemanticTable through the lambda. When an entry fails,
            // its own Reset returns it to its start, and the Seq result decides whether the whole
            // clause fails.
            if (NullableOps.MλIsFail<bool>(base.Seq<SfDcmSemanticTable, SfParser>(this, ref fragment, new BaseParser.SequenceElementParser<SfDcmSemanticTable, SfParser>((SfParser p, Fragment<Token> s2) => p.DcmSemanticTable(in s2)), SqlTokens._COMMA, ref tables, ref commas, false, 1, int.MaxValue)))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // The closing parenthesis is read only after Seq has consumed the last entry. A
            // trailing comma or any extra token will therefore meet this check, or cause Seq to
            // fail.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token closeParen = c.c.Value;

            c.c.SyncParent();
            return CreateDcmSemanticTables(keyword, openParen, tables, commas, closeParen);
        }

        /// <summary>
        /// Parses one relationship: name AS fromTable ( fromColumn ) REFERENCES toTable ( toColumn
        /// ). For example, r AS orders ( customer_id ) REFERENCES customers ( id ) gives four names
        /// and six tokens: AS, (, ), REFERENCES, ( and ).
        /// </summary>
        private SfDcmSemanticRelationship DcmSemanticRelationship(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref c))
                return null;

            int start = c.c.RootIndex;

            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // As with table entries, a leading Name parse comes first. A relationship that has no
            // name fails here, before AS is looked at.
            SqlName relationshipName = Name(ref fragment);
            if (ReferenceOps.MλIsFail<SqlName>(relationshipName))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token asKeyword = c.c.Value;

            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName fromTable = Name(ref fragment);
            if (ReferenceOps.MλIsFail<SqlName>(fromTable))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token openParen = c.c.Value;

            c.c.Save();
            fragment = c.c.CreateFragment();
            // Each parenthesised part holds exactly one Name. A column list such as ( a, b ) fails
            // at the next _RPAR check.
            SqlName fromColumn = Name(ref fragment);
            if (ReferenceOps.MλIsFail<SqlName>(fromColumn))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token closeParen = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // REFERENCES must come straight after the closing parenthesis of the source column. No
            // other token is accepted between them.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._REFERENCES, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token referencesKeyword = c.c.Value;

            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName toTable = Name(ref fragment);
            if (ReferenceOps.MλIsFail<SqlName>(toTable))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            // The target side keeps its own parenthesis tokens in separate variables, so the
            // factory gets both pairs as distinct arguments.
            Token toOpenParen = c.c.Value;

            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName toColumn = Name(ref fragment);
            if (ReferenceOps.MλIsFail<SqlName>(toColumn))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token toCloseParen = c.c.Value;

            c.c.SyncParent();
            // The argument order follows the source order of the eleven parts. A change to the
            // grammar order has to be reflected here as well.
            return CreateDcmSemanticRelationship(relationshipName, asKeyword, fromTable, openParen, fromColumn, closeParen, referencesKeyword, toTable, toOpenParen, toColumn, toCloseParen);
        }

        /// <summary>
        /// Parses RELATIONSHIPS ( relationship, relationship, ... ), where each element is a
        /// DcmSemanticRelationship and at least one is required.
        /// </summary>
        private SfDcmSemanticRelationships DcmSemanticRelationships(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref c))
                return null;

            int start = c.c.RootIndex;
            IList<SfDcmSemanticRelationship> relationships = null;
            IList<Token> commas = null;

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            // The clause name is matched here as a plain _IDENT token, and IsDcmClauseName then
            // checks its text. Any identifier passes this step.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._IDENT, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token keyword = c.c.Value;

            // Because of the short-circuit, MoveNext is never called when the name check fails,
            // and the method resets and returns null. MλMatched has already been called for the
            // identifier, and this path makes no MλFailed call. For example, TABLES2 ( ... )
            // passes the _IDENT match but fails here, provided IsDcmClauseName rejects that text.
            if (!IsDcmClauseName(keyword, "RELATIONSHIPS") || !c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token openParen = c.c.Value;

            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // The same Seq call as in the other list clauses, with DcmSemanticRelationship as the
            // element parser. Its results go into relationships and commas.
            if (NullableOps.MλIsFail<bool>(base.Seq<SfDcmSemanticRelationship, SfParser>(this, ref fragment, new BaseParser.SequenceElementParser<SfDcmSemanticRelationship, SfParser>((SfParser p, Fragment<Token> s2) => p.DcmSemanticRelationship(in s2)), SqlTokens._COMMA, ref relationships, ref commas, false, 1, int.MaxValue)))
            {
                c.c.Rollback();
                c.c.Reset(start);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
            {
                MλFailed(c.c.Value);
                c.c.Reset(start);
                return null;
            }
            MλMatched(c.c.Value);
            Token closeParen = c.c.Value;

            c.c.SyncParent();
            // The identifier token checked above is passed on as the clause keyword.
            return CreateDcmSemanticRelationships(keyword, openParen, relationships, commas, closeParen);
        }
    }
}
