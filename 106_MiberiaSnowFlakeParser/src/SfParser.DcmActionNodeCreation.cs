/*
 * Builds syntax-tree nodes for one SQL dialect's DCM constructs and extends the base SQL parser's
 * statement and name rules. The Create… helpers wrap raw tokens into atoms tagged with the
 * keyword, punctuator or operator kind they are expected to be, then pass them to node
 * constructors in source order. Statement and Name are ordered-choice rules: each alternative runs
 * on a fresh cursor from the incoming fragment, and the first one that succeeds wins. When an
 * alternative fails, the cursor is rolled back and reset to its saved root index, so the next
 * alternative starts at the same token. When none match, the base parser's rule is used.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Arguments follow the source order IF ( EXISTS ( query ) ) THEN call. Both opening
        /// parentheses are tagged Lpar and both closing ones Rpar; the inner pair encloses the
        /// query.
        /// </summary>
        private SfDcmIfAction CreateDcmIfAction(Token ifToken, Token lpar, Token exists, Token lpar2, SfDcmSelect query, Token rpar, Token rpar2, Token thenToken, SqlCall call)
        {
            return new SfDcmIfAction(ToAtom(ifToken, global::Miberia.AnsiSql.AST.Keyword.If), ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), ToAtom(exists, global::Miberia.AnsiSql.AST.Keyword.Exists), ToAtom(lpar2, global::Miberia.AnsiSql.AST.Punctuator.Lpar), query, ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar), ToAtom(rpar2, global::Miberia.AnsiSql.AST.Punctuator.Rpar), ToAtom(thenToken, global::Miberia.AnsiSql.AST.Keyword.Then), call);
        }

        /// <summary>
        /// Matches the shape AS COPY INTO target FROM stage . qualifier. The stage token goes
        /// through the ToAtom overload with no kind, unlike the other tokens here.
        /// </summary>
        private SfDcmAsCopy CreateDcmAsCopy(Token asToken, Token copy, Token intoToken, SqlName target, Token fromToken, Token stage, Token dot, SqlName qualifier)
        {
            return new SfDcmAsCopy(ToAtom(asToken, global::Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(copy, global::Miberia.AnsiSql.AST.Keyword.Copy_), ToAtom(intoToken, global::Miberia.AnsiSql.AST.Keyword.Into), target, ToAtom(fromToken, global::Miberia.AnsiSql.AST.Keyword.From), ToAtom(stage), ToAtom(dot, global::Miberia.AnsiSql.AST.Operator.Dot), qualifier);
        }

        /// <summary>
        /// The query node is passed through unchanged; only the AS token is converted into an atom.
        /// </summary>
        private SfDcmAsQuery CreateDcmAsQuery(Token asToken, SfDcmSelect query)
        {
            return new SfDcmAsQuery(ToAtom(asToken, global::Miberia.AnsiSql.AST.Keyword.Aas), query);
        }

        /// <summary>
        /// No token is wrapped here; the routine body node becomes the only child.
        /// </summary>
        private SfDcmAsRoutine CreateDcmAsRoutine(SqlRoutineBody routineBody)
        {
            return new SfDcmAsRoutine(routineBody);
        }

        /// <summary>
        /// The target is an already-parsed name, and the equals token is tagged as the Equal
        /// operator.
        /// </summary>
        private SfDcmAssignment CreateDcmAssignment(SqlName name, Token eq, SqlExpr value)
        {
            return new SfDcmAssignment(name, ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equal), value);
        }

        /// <summary>
        /// Gives the start token the same name shape as CreateDcmAssignment: a name built from that
        /// one token with an empty separator list. Later code then sees one SfDcmAssignment type
        /// for both forms.
        /// </summary>
        private SfDcmAssignment CreateDcmStartAssignment(Token start, Token eq, SqlExpr value)
        {
            return new SfDcmAssignment(CreateName([start], []), ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equal), value);
        }

        /// <summary>
        /// A null item list or comma list becomes an empty list before ToCommaSeq pairs items with
        /// commas. So with no explicit items, the select list holds only the star atom, which is
        /// tagged Punctuator.Pointer.
        /// </summary>
        private SfDcmSelect CreateDcmSelect(Token select, Token star, IList<SqlExpr> items, IList<Token> commas, SfDcmFrom from)
        {
            return new SfDcmSelect(ToAtom(select, global::Miberia.AnsiSql.AST.Keyword.Select), new SfDcmSelectList(ToAtom(star, global::Miberia.AnsiSql.AST.Punctuator.Pointer), ToCommaSeq(items ?? [], commas ?? [])), from);
        }

        /// <summary>
        /// The where argument is optional and is passed on as null when there is no WHERE clause.
        /// </summary>
        private SfDcmFrom CreateDcmFrom(Token from, SqlName name, SfDcmWhere? where)
        {
            return new SfDcmFrom(ToAtom(from, global::Miberia.AnsiSql.AST.Keyword.From), name, where);
        }

        private SfDcmWhere CreateDcmWhere(Token where, SqlExpr expr)
        {
            return new SfDcmWhere(ToAtom(where, global::Miberia.AnsiSql.AST.Keyword.Where), expr);
        }

        /// <summary>
        /// The order of the alternatives matters because the first success returns at once. For
        /// example, if DcmRawBlock and DcmDefine could both match some input, DcmRawBlock's tree is
        /// the one kept.
        /// </summary>
        protected override ISqlTopLevelStatement? Statement(in Fragment<Token> s, bool isNested)
        {
            // Each block uses the same steps: get a child cursor, record its root index, Save,
            // then parse a fragment created from that cursor.
            if (s.λAlloc(out var λc1))
            {
                var δo1 = λc1.RootIndex; λc1.Save();
                var δ1 = λc1.CreateFragment();
                var δscrut1 = DcmRawBlock(δ1);
                // On success, Sync, Commit and SyncParent run before returning, so the consumed
                // tokens move back to the caller's fragment. On failure, Rollback drops whatever
                // the alternative consumed.
                if (δscrut1.λIsFail()) { λc1.Rollback(); }
                else { λc1.Sync(); λc1.Commit(); λc1.SyncParent(); return δscrut1; }
                // Resetting to the recorded root index puts the position back where it was, so the
                // next alternative starts from the same token.
                λc1.Reset(δo1);
                
            }

            if (s.λAlloc(out var λc2))
            {
                var δo2 = λc2.RootIndex; λc2.Save();
                var δ2 = λc2.CreateFragment();
                var δscrut2 = DcmDefine(δ2);
                if (δscrut2.λIsFail()) { λc2.Rollback(); }
                else { λc2.Sync(); λc2.Commit(); λc2.SyncParent(); return δscrut2; }
                λc2.Reset(δo2);
                
            }

            if (s.λAlloc(out var λc3))
            {
                var δo3 = λc3.RootIndex; λc3.Save();
                var δ3 = λc3.CreateFragment();
                var δscrut3 = DcmProjectStatement(δ3);
                if (δscrut3.λIsFail()) { λc3.Rollback(); }
                else { λc3.Sync(); λc3.Commit(); λc3.SyncParent(); return δscrut3; }
                λc3.Reset(δo3);
                
            }

            if (s.λAlloc(out var λc4))
            {
                var δo4 = λc4.RootIndex; λc4.Save();
                var δ4 = λc4.CreateFragment();
                var δscrut4 = GrantOwnershipStatement(δ4);
                if (δscrut4.λIsFail()) { λc4.Rollback(); }
                else { λc4.Sync(); λc4.Commit(); λc4.SyncParent(); return δscrut4; }
                λc4.Reset(δo4);
                
            }

            if (s.λAlloc(out var λc5))
            {
                var δo5 = λc5.RootIndex; λc5.Save();
                var δ5 = λc5.CreateFragment();
                // CompoundStat is the only alternative here that takes its fragment by ref.
                var δscrut5 = CompoundStat(ref δ5);
                if (δscrut5.λIsFail()) { λc5.Rollback(); }
                else { λc5.Sync(); λc5.Commit(); λc5.SyncParent(); return δscrut5; }
                λc5.Reset(δo5);
                
            }

            if (s.λAlloc(out var λc6))
            {
                var δo6 = λc6.RootIndex; λc6.Save();
                var δ6 = λc6.CreateFragment();
                var δscrut6 = SystemDollarFunctionStatement(δ6);
                if (δscrut6.λIsFail()) { λc6.Rollback(); }
                else { λc6.Sync(); λc6.Commit(); λc6.SyncParent(); return δscrut6; }
                λc6.Reset(δo6);
                
            }

            if (s.λAlloc(out var λc7))
            {
                var δo7 = λc7.RootIndex; λc7.Save();
                var δ7 = λc7.CreateFragment();
                var δscrut7 = MultiTableInsert(δ7);
                if (δscrut7.λIsFail()) { λc7.Rollback(); }
                else { λc7.Sync(); λc7.Commit(); λc7.SyncParent(); return δscrut7; }
                λc7.Reset(δo7);
                
            }

            if (s.λAlloc(out var λc8))
            {
                var δo8 = λc8.RootIndex; λc8.Save();
                var δ8 = λc8.CreateFragment();
                var δscrut8 = CreateDynamicTable(δ8);
                if (δscrut8.λIsFail()) { λc8.Rollback(); }
                else { λc8.Sync(); λc8.Commit(); λc8.SyncParent(); return δscrut8; }
                λc8.Reset(δo8);
                
            }

            if (s.λAlloc(out var λc9))
            {
                var δo9 = λc9.RootIndex; λc9.Save();
                var δ9 = λc9.CreateFragment();
                var δscrut9 = CreateStream(δ9);
                if (δscrut9.λIsFail()) { λc9.Rollback(); }
                else { λc9.Sync(); λc9.Commit(); λc9.SyncParent(); return δscrut9; }
                λc9.Reset(δo9);
                
            }

            if (s.λAlloc(out var λc10))
            {
                var δo10 = λc10.RootIndex; λc10.Save();
                var δ10 = λc10.CreateFragment();
                var δscrut10 = CreateStage(δ10);
                if (δscrut10.λIsFail()) { λc10.Rollback(); }
                else { λc10.Sync(); λc10.Commit(); λc10.SyncParent(); return δscrut10; }
                λc10.Reset(δo10);
                
            }

            if (s.λAlloc(out var λc11))
            {
                var δo11 = λc11.RootIndex; λc11.Save();
                var δ11 = λc11.CreateFragment();
                var δscrut11 = CreateStorageIntegration(δ11);
                if (δscrut11.λIsFail()) { λc11.Rollback(); }
                else { λc11.Sync(); λc11.Commit(); λc11.SyncParent(); return δscrut11; }
                λc11.Reset(δo11);
                
            }

            if (s.λAlloc(out var λc12))
            {
                var δo12 = λc12.RootIndex; λc12.Save();
                var δ12 = λc12.CreateFragment();
                var δscrut12 = CreateMaskingPolicy(δ12);
                if (δscrut12.λIsFail()) { λc12.Rollback(); }
                else { λc12.Sync(); λc12.Commit(); λc12.SyncParent(); return δscrut12; }
                λc12.Reset(δo12);
                
            }

            if (s.λAlloc(out var λc13))
            {
                var δo13 = λc13.RootIndex; λc13.Save();
                var δ13 = λc13.CreateFragment();
                // The COPY INTO, USE, GET, PUT, NULL and COMMENT ON alternatives come after all
                // the CREATE forms above, so they are tried only once those have failed.
                var δscrut13 = CopyIntoStatement(δ13);
                if (δscrut13.λIsFail()) { λc13.Rollback(); }
                else { λc13.Sync(); λc13.Commit(); λc13.SyncParent(); return δscrut13; }
                λc13.Reset(δo13);

            }

            if (s.λAlloc(out var λc14))
            {
                var δo14 = λc14.RootIndex; λc14.Save();
                var δ14 = λc14.CreateFragment();
                var δscrut14 = UseStatement(δ14);
                if (δscrut14.λIsFail()) { λc14.Rollback(); }
                else { λc14.Sync(); λc14.Commit(); λc14.SyncParent(); return δscrut14; }
                λc14.Reset(δo14);

            }

            if (s.λAlloc(out var λc15))
            {
                var δo15 = λc15.RootIndex; λc15.Save();
                var δ15 = λc15.CreateFragment();
                var δscrut15 = GetStatement(δ15);
                if (δscrut15.λIsFail()) { λc15.Rollback(); }
                else { λc15.Sync(); λc15.Commit(); λc15.SyncParent(); return δscrut15; }
                λc15.Reset(δo15);

            }

            if (s.λAlloc(out var λc16))
            {
                var δo16 = λc16.RootIndex; λc16.Save();
                var δ16 = λc16.CreateFragment();
                var δscrut16 = PutStatement(δ16);
                if (δscrut16.λIsFail()) { λc16.Rollback(); }
                else { λc16.Sync(); λc16.Commit(); λc16.SyncParent(); return δscrut16; }
                λc16.Reset(δo16);

            }

            if (s.λAlloc(out var λc17))
            {
                var δo17 = λc17.RootIndex; λc17.Save();
                var δ17 = λc17.CreateFragment();
                var δscrut17 = NullStatement(δ17);
                if (δscrut17.λIsFail()) { λc17.Rollback(); }
                else { λc17.Sync(); λc17.Commit(); λc17.SyncParent(); return δscrut17; }
                λc17.Reset(δo17);

            }

            if (s.λAlloc(out var λc18))
            {
                var δo18 = λc18.RootIndex; λc18.Save();
                var δ18 = λc18.CreateFragment();
                var δscrut18 = CommentOnStatement(δ18);
                if (δscrut18.λIsFail()) { λc18.Rollback(); }
                else { λc18.Sync(); λc18.Commit(); λc18.SyncParent(); return δscrut18; }
                λc18.Reset(δo18);

            }

            // isNested is not used by any alternative in this override; it matters only to the
            // base rule reached here.
            return base.Statement(s, isNested: isNested);
        }

        /// <summary>
        /// Adds two name forms ahead of the base rule: an IDENTIFIER token followed by a
        /// parenthesized expression, and a single LTPERCENTIDENT token.
        /// </summary>
        protected override SqlName Name(in Fragment<Token> s, HashSet<int>? forbidden = null)
        {
            int δo1 = 0;
            if (s.λAlloc(out var λc1))
            {
                δo1 = λc1.RootIndex;
                // The first alternative needs the full token sequence IDENTIFIER, LPAR,
                // expression, RPAR. Any mismatch along the way falls through to the reset below.
                if (λc1.MoveNext())
                {
                    if (λc1.Value != null
                        && Tokens._IDENTIFIER.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(λc1.Value, this))
                    {
                        MλMatched(λc1.Value);
                        var δ3 = λc1.Value; // IDENTIFIER
                        // An IDENTIFIER with no LPAR after it fails this alternative, so plain
                        // identifiers are left to the later alternatives and base.Name.
                        if (λc1.MoveNext())
                        {
                            if (λc1.Value != null
                                && Miberia.AnsiSql.Parser.Tokens._LPAR.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(λc1.Value, this))
                            {
                                MλMatched(λc1.Value);
                                var δ5 = λc1.Value; // LPAR
                                // Saving before the Expression sub-rule lets a failed expression
                                // parse roll back to just after the LPAR.
                                λc1.Save();
                                var δ6 = λc1.CreateFragment(); // Expression
                                var δscrut6 = Expression(δ6);
                                if (!δscrut6.λIsFail())
                                {
                                    // Committing here keeps the expression's tokens consumed, so
                                    // the next MoveNext reads the token that follows the
                                    // expression, which must be RPAR.
                                    λc1.Sync(); λc1.Commit();
                                    var δ7 = δscrut6;
                                    if (λc1.MoveNext())
                                    {
                                        if (λc1.Value != null
                                            && Miberia.AnsiSql.Parser.Tokens._RPAR.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(λc1.Value, this))
                                        {
                                            MλMatched(λc1.Value);
                                            var δ8 = λc1.Value; // RPAR
                                            // For tokens IDENTIFIER, LPAR, expr, RPAR, the result
                                            // is built from δ3, δ5, δ7 and δ8, which keeps both
                                            // parentheses as separate parts of the name node.
                                            λc1.SyncParent(); return CreateSfIdentifierName(δ3, δ5, δ7, δ8);
                                        }
                                        else
                                        {
                                            MλFailed(λc1.Value);
                                        }
                                    }
                                }
                                else
                                {
                                    λc1.Rollback();
                                }
                            }
                            else
                            {
                                MλFailed(λc1.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(λc1.Value);
                    }
                }
            }
            // Resetting to the root index undoes any partial match of the first alternative before
            // the second one is tried.
            λc1.Reset(δo1);

            int δo2 = 0;
            // The second alternative consumes exactly one token and turns it into a name through
            // CreateNameReplacement.
            if (s.λAlloc(out var λc2))
            {
                δo2 = λc2.RootIndex;
                if (λc2.MoveNext())
                {
                    if (λc2.Value != null
                        && Tokens._LTPERCENTIDENT.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(λc2.Value, this))
                    {
                        MλMatched(λc2.Value);
                        var δ10 = λc2.Value; // LTPERCENTIDENT
                        λc2.SyncParent(); return CreateNameReplacement(δ10);
                    }
                    else
                    {
                        MλFailed(λc2.Value);
                    }
                }
            }
            // The same reset clears the failed single-token attempt before falling back to the
            // base rule.
            λc2.Reset(δo2);

            // The forbidden set is used only by the base rule; neither form added here checks it.
            return base.Name(s, forbidden);
        }
    }
}
