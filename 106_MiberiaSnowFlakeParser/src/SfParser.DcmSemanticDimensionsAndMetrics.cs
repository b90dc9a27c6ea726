/*
 * Recursive-descent rules that recognise semantic DIMENSIONS and METRICS lists, a single dimension
 * or metric, an AFTER clause and an IF (EXISTS (...)) THEN CALL action, turning each into a syntax
 * node through a matching Create factory. Every rule follows one pattern: allocate a cursor over
 * the incoming fragment, remember its root index, step through tokens with MoveNext and test each
 * with MλMatch, and report the outcome through MλMatched or MλFailed. Nested rules run on a child
 * fragment bracketed by Save, with Rollback when they fail and Sync plus Commit when they succeed.
 * A successful rule calls SyncParent before returning its node, and any failure resets to the
 * remembered index and returns null.
 */
using System;
using Zenletia.Matchine.Runtime.Matcher;
using PT = System.ReadOnlyMemory<Zenletia.Parsers.Coco.Token>;
using Fragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using System.Collections;
using Zenletia.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
	{
    /// <summary>
    /// Parses a dimension of the form name AS name, for example region AS region_name, where both
    /// sides come from Name. The AS token is kept and handed to CreateDcmSemanticDimension along
    /// with the two names.
    /// </summary>
    private Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimension DcmSemanticDimension(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        var syncIndex0 = 0;
        // If the fragment yields no cursor, nothing is tried and the method falls straight through
        // to Reset and null.
        if (s.MλAlloc(ref c)) {
            // The root index recorded here is the point every failure path returns to through
            // Reset at the end.
            syncIndex0 = c.c.RootIndex;
            
			// Save marks the position before the nested Name rule so that Rollback can discard
			// what that rule consumed if it fails.
			c.c.Save();
            var cursor1 = c.c.CreateFragment();
            SqlName l;
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l = this.Name(ref cursor1)))
            {
                c.c.Rollback();
            }
            else {
                // On success, Sync and Commit take over the tokens the child fragment consumed, so
                // the next MoveNext continues after the name.
                c.c.Sync();
                c.c.Commit();
                var sym0 = l;
                // Running out of tokens after the first name, or finding anything other than AS,
                // leaves the method to reset and return null.
                if (c.c.MoveNext()) {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._AS, this))) this.MλFailed(c.c.Value);
                    else {
                        this.MλMatched(c.c.Value);
                        var t = c.c.Value;
                        c.c.Save();
                        var cursor2 = c.c.CreateFragment();
                        SqlName n;
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n = this.Name(ref cursor2)))
                        {
                            c.c.Rollback();
                        }
                        else 
                        {
                            c.c.Sync();
                            c.c.Commit();
                            var sym1 = n;
                            // SyncParent is called only on the success path, just before the node
                            // is built.
                            c.c.SyncParent();
                            return CreateDcmSemanticDimension(l, t, n);
                        }
                    }
                }
                
            }
        }
        // Every failure branch ends here, whether it came from a missing token, a mismatched
        // keyword or a failed nested name.
        c.c.Reset(syncIndex0);

        return null;
    }

    /// <summary>
    /// Parses DIMENSIONS ( dim, dim, ... ). The clause word arrives as an ordinary identifier token
    /// and is accepted only when IsDcmClauseName approves it for "DIMENSIONS". The identifier, both
    /// parentheses, the dimension nodes and the comma tokens are all passed to
    /// CreateDcmSemanticDimensions.
    /// </summary>
    private Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimensions DcmSemanticDimensions(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        var syncIndex0 = 0;
        if (s.MλAlloc(ref c)) {
            syncIndex0 = c.c.RootIndex;
            
			if (c.c.MoveNext()) {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._IDENT, this))) this.MλFailed(c.c.Value);
                else {
                    this.MλMatched(c.c.Value);
                    var identToken = c.c.Value;
                    // When the identifier is some other word, no failure is reported here. Because
                    // of the &&, MoveNext is not called either, and the method falls through to
                    // reset.
                    if (IsDcmClauseName(identToken, "DIMENSIONS") && c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this))) this.MλFailed(c.c.Value);
                        else {
                            this.MλMatched(c.c.Value);
                            var l = c.c.Value;
                            c.c.Save();
                            var cursor1 = c.c.CreateFragment();
                            System.Collections.Generic.IList<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimension> items0 = null;
                            System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> delims0 = null;
                            // Seq parses a comma-separated list, calling DcmSemanticDimension for
                            // each element through the lambda, and fills items0 with the nodes and
                            // delims0 with the separating comma tokens; the bounds 1 and
                            // int.MaxValue are passed last.
                            if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(this.Seq<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimension, SfParser>(this, ref cursor1, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimension, SfParser>((p, s_2) => { return p.DcmSemanticDimension(in s_2); }), Tokens._COMMA, ref items0, ref delims0, false, 1, int.MaxValue)))
                            {
                                c.c.Rollback();
                            }
                            else {
                                c.c.Sync();
                                c.c.Commit();
                                // The list must be followed by a closing parenthesis. Any other
                                // token, or the end of input, abandons the whole clause.
                                if (c.c.MoveNext()) {
                                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this))) this.MλFailed(c.c.Value);
                                    else {
                                        this.MλMatched(c.c.Value);
                                        var r = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateDcmSemanticDimensions(identToken, l, items0, delims0, r);
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
        }
        c.c.Reset(syncIndex0);

        return null;
    }

    /// <summary>
    /// Parses a metric of the form name AS SUM(name) or name AS COUNT(name), for example total AS
    /// COUNT(id). Unlike the other rules, it runs as straight-line early returns followed by a
    /// retry loop that tries SUM first and COUNT second at the same token position.
    /// </summary>
    private Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetric DcmSemanticMetric(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        // Bit 0 of mask0 records that the COUNT alternative has already been tried, so the loop
        // below retries at most once.
        var mask0 = 0u;
        var syncIndex0 = 0;
        // These are declared outside the allocation block because the loop after it reads them
        // when building the node.
        SqlName l = null;
        global::Zenletia.Parsers.Coco.Token t = null;
        global::Zenletia.Parsers.Coco.Token as0 = null;
        // Set when SUM or COUNT has just matched. It tells the loop to go on to the parenthesised
        // argument.
        var aggregateMatched = false;
        // Decides whether the loop calls Restore before trying COUNT. It is cleared when SUM
        // fails, because the cursor has not moved past the token SUM was tested against, and COUNT
        // is then tested against that same current token.
        var restore = true;
        if (s.MλAlloc(ref c)) {
            syncIndex0 = c.c.RootIndex;
  			c.c.Save();
			var cursor1 = c.c.CreateFragment();
            // A missing name, a missing AS, or the end of input after AS each return null at once,
            // after Reset to the root index.
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l = this.Name(ref cursor1)))
            {
                c.c.Rollback();
                c.c.Reset(syncIndex0);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            var sym1 = l;
            if (!c.c.MoveNext()) {
                c.c.Reset(syncIndex0);
                return null;
            }
            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._AS, this))) {
                this.MλFailed(c.c.Value);
                c.c.Reset(syncIndex0);
                return null;
            }
            else this.MλMatched(c.c.Value);
            // t keeps the AS token for the node.
            t = c.c.Value;
            if (!c.c.MoveNext()) {
                c.c.Reset(syncIndex0);
                return null;
            }
            // Save records the position of the aggregate keyword. If SUM matches but its argument
            // does not, Restore can return here for the COUNT attempt.
            c.c.Save();
            // Clearing bit 0 marks COUNT as not yet tried.
            mask0 &= 4294967294u;
            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._SUM, this))) {
                this.MλFailed(c.c.Value);
                restore = false;
            }
            else {
                this.MλMatched(c.c.Value);
                aggregateMatched = true;
            }
        }
        // Trace for total AS COUNT(id): SUM fails on COUNT, so restore is false. The first pass
        // skips the argument block, sets bit 0, matches COUNT and continues, and the second pass
        // reads ( id ) and returns. For total AS SUM(id with no closing parenthesis, MoveNext
        // fails, restore becomes true, Restore goes back to SUM, COUNT fails there and the loop
        // breaks.
        while (true) {
            if (aggregateMatched) {
                // as0 keeps whichever aggregate keyword matched, read before MoveNext advances
                // past it.
                as0 = c.c.Value;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this))) {
                        this.MλFailed(c.c.Value);
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        var by0 = c.c.Value;
                        c.c.Save();
                        var cursor2 = c.c.CreateFragment();
                        SqlName ch0;
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ch0 = this.Name(ref cursor2)))
                        {
                            c.c.Rollback();
                        }
                        else {
                            c.c.Sync();
                            c.c.Commit();
                            var sym2 = ch0;
                            if (c.c.MoveNext()) {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this))) {
                                    this.MλFailed(c.c.Value);
                                }
                                else {
                                    this.MλMatched(c.c.Value);
                                    var rpar_4 = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateDcmSemanticMetric(l, t, as0, by0, ch0, rpar_4);
                                }
                            }
                        }
                    }
                }
                // Reached only when the argument part failed. restore is forced on so the next
                // step rewinds to the saved keyword position.
                restore = true;
            }
            if (restore) c.c.Restore();
            aggregateMatched = false;
            // Only the first pass through this block tries COUNT. Once bit 0 is set, a further
            // failure leads straight to break.
            if ((mask0 & 1) == 0) {
                mask0 |= 1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._COUNT, this))
                {
                    this.MλMatched(c.c.Value);
                    aggregateMatched = true;
                    continue;
                }
                this.MλFailed(c.c.Value);
            }
            // Leaving the loop means neither alternative produced a complete metric.
            break;
        }
        // Rollback discards the Save made before the aggregate keyword, then Reset returns to the
        // root index.
        c.c.Rollback();
        c.c.Reset(syncIndex0);

        return null;
    }

    /// <summary>
    /// Parses METRICS ( metric, metric, ... ) the same way DcmSemanticDimensions handles
    /// DIMENSIONS. It uses DcmSemanticMetric as the element rule and the same identifier check
    /// through IsDcmClauseName, here for "METRICS".
    /// </summary>
    private Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetrics DcmSemanticMetrics(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        var syncIndex0 = 0;
        if (s.MλAlloc(ref c)) {
            syncIndex0 = c.c.RootIndex;
            
			if (c.c.MoveNext()) {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._IDENT, this))) this.MλFailed(c.c.Value);
                else {
                    this.MλMatched(c.c.Value);
                    var identToken = c.c.Value;
                    if (IsDcmClauseName(identToken, "METRICS") && c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this))) this.MλFailed(c.c.Value);
                        else {
                            this.MλMatched(c.c.Value);
                            var l = c.c.Value;
                            c.c.Save();
                            var cursor1 = c.c.CreateFragment();
                            System.Collections.Generic.IList<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetric> items0 = null;
                            System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> delims0 = null;
                            // Each element is parsed by DcmSemanticMetric, which resets and
                            // returns null when a metric is malformed. If the list as a whole
                            // fails, the saved position is rolled back and the clause returns
                            // null.
                            if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(this.Seq<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetric, SfParser>(this, ref cursor1, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetric, SfParser>((p, s_2) => { return p.DcmSemanticMetric(in s_2); }), Tokens._COMMA, ref items0, ref delims0, false, 1, int.MaxValue)))
                            {
                                c.c.Rollback();
                            }
                            else {
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext()) {
                                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this))) this.MλFailed(c.c.Value);
                                    else {
                                        this.MλMatched(c.c.Value);
                                        var r = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateDcmSemanticMetrics(identToken, l, items0, delims0, r);
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
        }
        c.c.Reset(syncIndex0);

        return null;
    }

    /// <summary>
    /// Parses AFTER name and passes the AFTER token and the name to CreateDcmAfter. A missing name
    /// rolls back, resets and returns null.
    /// </summary>
    private Miberia.SnowFlake.Sql.Ast.SfDcmAfter DcmAfter(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        var syncIndex0 = 0;
        if (s.MλAlloc(ref c)) {
            syncIndex0 = c.c.RootIndex;
            
			if (c.c.MoveNext()) {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._AFTER, this))) this.MλFailed(c.c.Value);
                else {
                    this.MλMatched(c.c.Value);
                    var t = c.c.Value;
                    c.c.Save();
                    var cursor1 = c.c.CreateFragment();
                    SqlName l;
                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l = this.Name(ref cursor1)))
                    {
                        c.c.Rollback();
                    }
                    else {
                        c.c.Sync();
                        c.c.Commit();
                        var sym1 = l;
                        c.c.SyncParent();
                        return CreateDcmAfter(t, l);
                    }
                }
            }
        }
        c.c.Reset(syncIndex0);

        return null;
    }

    /// <summary>
    /// Parses IF ( EXISTS ( select ) ) THEN CALL ..., checking each fixed token in order and
    /// keeping every one. CreateDcmIfAction therefore receives the two opening and two closing
    /// parentheses separately, along with the IF, EXISTS and THEN tokens, the DcmSelect node and
    /// the call.
    /// </summary>
    private Miberia.SnowFlake.Sql.Ast.SfDcmIfAction DcmIfAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        var syncIndex0 = 0;
        if (s.MλAlloc(ref c)) {
            syncIndex0 = c.c.RootIndex;
            
			if (c.c.MoveNext()) {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._IF_, this))) this.MλFailed(c.c.Value);
                else {
                    this.MλMatched(c.c.Value);
                    var t = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this))) this.MλFailed(c.c.Value);
                        else {
                            this.MλMatched(c.c.Value);
                            var p = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._EXISTS, this))) this.MλFailed(c.c.Value);
                                else {
                                    this.MλMatched(c.c.Value);
                                    var exists0 = c.c.Value;
                                    if (c.c.MoveNext())
                                    {
                                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this))) this.MλFailed(c.c.Value);
                                        else {
                                            this.MλMatched(c.c.Value);
                                            var enter0 = c.c.Value;
                                            c.c.Save();
                                            var cursor1 = c.c.CreateFragment();
                                            SfDcmSelect dcmSelect0;
                                            // The inner query runs on a child fragment through
                                            // DcmSelect. It must end just before a closing
                                            // parenthesis, which is matched here as rpar_4.
                                            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dcmSelect0 = this.DcmSelect(in cursor1)))
                                            {
                                                c.c.Rollback();
                                            }
                                            else {
                                                c.c.Sync();
                                                c.c.Commit();
                                                var dcmSelect1 = dcmSelect0;
                                                if (c.c.MoveNext()) {
                                                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this))) this.MλFailed(c.c.Value);
                                                    else {
                                                        this.MλMatched(c.c.Value);
                                                        var rpar_4 = c.c.Value;
                                                        if (c.c.MoveNext())
                                                        {
                                                            // This second closing parenthesis closes the group
                                                            // opened by the token held in p.
                                                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this))) this.MλFailed(c.c.Value);
                                                            else {
                                                                this.MλMatched(c.c.Value);
                                                                var rpar_5 = c.c.Value;
                                                                if (c.c.MoveNext())
                                                                {
                                                                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._THEN, this))) this.MλFailed(c.c.Value);
                                                                    else {
                                                                        this.MλMatched(c.c.Value);
                                                                        var then0 = c.c.Value;
                                                                        if (c.c.MoveNext())
                                                                        {
                                                                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._CALL, this))) this.MλFailed(c.c.Value);
                                                                            else {
                                                                                this.MλMatched(c.c.Value);
                                                                                var call_7 = c.c.Value;
                                                                                c.c.Save();
                                                                                var cursor2 = c.c.CreateFragment();
                                                                                SqlCall callStatement0;
                                                                                // CallStatement receives the CALL token already
                                                                                // consumed here, together with a child fragment for
                                                                                // the rest of the statement.
                                                                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(callStatement0 = this.CallStatement(call_7, ref cursor2)))
                                                                                {
                                                                                    c.c.Rollback();
                                                                                }
                                                                                else {
                                                                                    c.c.Sync();
                                                                                    c.c.Commit();
                                                                                    var callStatement1 = callStatement0;
                                                                                    c.c.SyncParent();
                                                                                    // The call statement is the last element, so no
                                                                                    // further token is read after it.
                                                                                    return CreateDcmIfAction(t, p, exists0, enter0, dcmSelect1, rpar_4, rpar_5, then0, callStatement1);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                
                                                            }
                                                        }
                                                        
                                                    }
                                                }
                                            }
                                            
                                        }
                                    }
                                    
                                }
                            }
                            
                        }
                    }
                    
                }
            }
        }
        // Any break in the chain above, including the end of input at any step, lands here.
        c.c.Reset(syncIndex0);

        return null;
    }

    }
}
