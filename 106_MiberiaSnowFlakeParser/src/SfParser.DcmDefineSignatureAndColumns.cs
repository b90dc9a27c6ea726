/*
 * Parses a DEFINE statement from a token fragment into syntax nodes by hand-written recursive
 * descent. DcmDefine matches the DEFINE keyword, a kind, a name, an optional signature and any
 * number of trailing clauses. The signature is chosen by DcmSignature, which tries a
 * metric-parameter form, a view column list, a table column list and a plain parameter list in
 * that order, and keeps the first one that parses. Every method allocates a cursor over its
 * fragment and brackets each sub-parse with Save, followed by either Rollback or Sync and Commit.
 * On failure it rewinds to the captured root index with Reset and returns null; on success it
 * calls SyncParent before returning a node.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.SnowFlake.Sql.Ast;

using SnowFlake.Common.Script.Ast;
using static Zenletia.Matchine.Runtime.MatcherOps;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.SnowFlake.Parser;

public partial class SfParser : SqlParser
{
    /// <summary>
    /// Requires DEFINE as the first token, and the kind and the name are mandatory: if either
    /// fails, the parse rewinds to the start and returns null. A failed signature is tolerated, and
    /// clause parsing continues from the position before it. For example, DEFINE, a kind, a name,
    /// then two clauses with no fitting signature yields a node with a null signature and a clause
    /// list of two.
    /// </summary>
    private SfDcmDefine DcmDefine(in Fragment<Token> s)
    { 
        CursorForFragment<Token> c = default;
        Token? k = default;
        List<Token>? t_MostTokens = null;
        SqlName? t_SqlName = default;
        SfDcmSignature? t_Signature = default;
        IList<SfDcmClause>? t_DcmClauseRep = default;
        // Records whether the optional signature consumed tokens, so the outer save taken before
        // it can be restored when it did not.
        var signatureMatched = false;
        
        if (s.MλAlloc(ref c))
        { 
            // Root index captured before any token is read; every failure path up to the signature
            // hands it to Reset, so no tokens stay consumed.
            var save = c.c.RootIndex;
            
            if (!c.c.MoveNext())
            {
                c.c.Reset(save);
                return null;
            }
            
            // A null token or any token other than DEFINE counts as a mismatch, and MλFailed is
            // told about that token before rewinding.
            if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._DEFINE, this, default(RObjectType))) 
            {
                this.MλFailed(c.c.Value); 
                c.c.Reset(save);
                return null;
            }
            
            this.MλMatched(c.c.Value);
            k = c.c.Value;
            c.c.Save();
            
            // Each sub-parser gets a fresh fragment starting at the current position; on success,
            // Sync and Commit advance this cursor past what it consumed.
            var fragment = c.c.CreateFragment();
            var DcmDefineKind_result = DcmDefineKind(in fragment);
            if (AnyTypeFail.MλIsFail(DcmDefineKind_result))
            { 
                c.c.Rollback(); 
                c.c.Reset(save);
                return null;
            }
            
            c.c.Sync();
            c.c.Commit();
            t_MostTokens = DcmDefineKind_result;
            
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            var Name_result = this.Name(ref fragment);
            if (AnyTypeFail.MλIsFail(Name_result))
            { 
                c.c.Rollback(); 
                c.c.Reset(save);
                return null; 
            }
            
            c.c.Sync();
            c.c.Commit();
            t_SqlName = Name_result;
            
            // Two saves: the inner one is closed by the Rollback or Commit of the signature
            // attempt, and the outer one by the Restore below when no signature matched.
            c.c.Save();
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            var Signature_result = DcmSignature(in fragment);
            if (AnyTypeFail.MλIsFail(Signature_result))
            { 
                // A failed signature only rolls back its own attempt, and parsing goes on with the
                // clauses.
                c.c.Rollback(); 
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t_Signature = Signature_result;
                signatureMatched = true;
            }
        }
        else
        {
            return null;
        }
        
        if (!signatureMatched)
        {
            c.c.Restore();
        }
        
        // The list is still null here, so counting starts at 0; with no clause at all,
        // CreateDcmDefine receives a null list.
        var clauseCount = t_DcmClauseRep == null ? 0 : t_DcmClauseRep.Count;
        // Greedy repetition: clauses are taken one after another until DcmClause fails. That
        // failed attempt is rolled back, so the loop ends just after the last good clause, and it
        // never fails the whole statement.
        while (true)
        {
            c.c.Save();
            
            var clauseFragment = c.c.CreateFragment();
            var DcmClause_result = DcmClause(in clauseFragment);
            if (AnyTypeFail.MλIsFail(DcmClause_result))
            {
                c.c.Rollback();
                break;
            }
            
            c.c.Sync();
            c.c.Commit();
            AddBinding(ref t_DcmClauseRep, DcmClause_result);
            // Recounted after each append, so SetLength receives the number of clauses actually
            // kept.
            clauseCount = t_DcmClauseRep == null ? 0 : t_DcmClauseRep.Count;
        }
        
        SetLength(t_DcmClauseRep, clauseCount);
        
        c.c.SyncParent();
        
        // k is the matched DEFINE token and is passed along with the parts; the signature may be
        // null.
        return CreateDcmDefine(k, t_MostTokens, t_SqlName, t_Signature, t_DcmClauseRep);
    }
    
    /// <summary>
    /// Ordered choice: each alternative reallocates a cursor over the same input fragment and is
    /// tried only after the previous one failed and the cursor was reset. The first success is
    /// returned unchanged, so when more than one form could match the input, the earlier one wins.
    /// Returns null when none matches.
    /// </summary>
    private SfDcmSignature? DcmSignature(in Fragment<Token> s)
    { 
        CursorForFragment<Token> c = default;
        var save = 0;
        Fragment<Token> fragment;
        
        if (s.MλAlloc(ref c))
        {
            save = c.c.RootIndex;
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            // First alternative; it only matches input with TABLE right after the first name
            // inside the opening parenthesis.
            var MetricParameters_result = DcmMetricParameters(in fragment);
            if (!AnyTypeFail.MλIsFail(MetricParameters_result))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return MetricParameters_result;
            }
            
            c.c.Rollback();
        }
        
        c.c.Reset(save);
        
        if (s.MλAlloc(ref c))
        {
            save = c.c.RootIndex;
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            // View columns need a comment clause on every column, while the table columns tried
            // next need a data type on every column.
            var ViewColumns_result = DcmViewColumns(in fragment);
            if (!AnyTypeFail.MλIsFail(ViewColumns_result))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return ViewColumns_result;
            }
            
            c.c.Rollback();
        }
        
        c.c.Reset(save);
        
        if (s.MλAlloc(ref c))
        {
            save = c.c.RootIndex;
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            var TableColumns_result = DcmTableColumns(in fragment);
            if (!AnyTypeFail.MλIsFail(TableColumns_result))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return TableColumns_result;
            }
            
            c.c.Rollback();
        }
        
        c.c.Reset(save);
        
        if (s.MλAlloc(ref c))
        {
            save = c.c.RootIndex;
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            // Last alternative: any parameter list accepted by ParameterList, wrapped into a node
            // by CreateDcmParameters.
            var Parameters_result = DcmParameters(in fragment);
            if (!AnyTypeFail.MλIsFail(Parameters_result))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return Parameters_result;
            }
            
            c.c.Rollback();
        }
        
        c.c.Reset(save);
        
        return null;
    }
    
    /// <summary>
    /// Succeeds exactly when ParameterList does; otherwise it rolls back, rewinds to the fragment
    /// root and returns null.
    /// </summary>
    private SfDcmParameters? DcmParameters(in Fragment<Token> s)
    { 
        CursorForFragment<Token> c = default;
        var save = 0;
        
        if (s.MλAlloc(ref c))
        {
            save = c.c.RootIndex;
            
            c.c.Save();
            
            var fragment = c.c.CreateFragment();
            var ParameterList_result = this.ParameterList(ref fragment);
            if (!AnyTypeFail.MλIsFail(ParameterList_result))
            { 
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                
                return CreateDcmParameters(ParameterList_result);
            }
            
            c.c.Rollback(); 
        }
        
        c.c.Reset(save);
        return null;
    }
    
    /// <summary>
    /// Matches the fixed shape ( name TABLE ( name type ) ), such as ( m TABLE ( c INT ) ), and
    /// keeps all its tokens and parts for the node. The inner group holds exactly one name and type
    /// pair: a comma after the type fails the first closing-parenthesis check, and the whole form
    /// is rejected.
    /// </summary>
    private SfDcmMetricParameters? DcmMetricParameters(in Fragment<Token> s)
    { 
        CursorForFragment<Token> c = default;
        var save = 0;
        Token? t_LPAR, t_TABLE, t_LPAR_added, t_RPAR, t_RPAR_added;
        SqlName? t_SqlName, t_SqlName_added;
        SqlDataType? tt;
        
        if (!s.MλAlloc(ref c))
        {
            c.c.Reset(save);
            return null;
        }
        
        // Every failure below rewinds to this index, so a partial match such as ( m TABLE ( leaves
        // no tokens consumed.
        save = c.c.RootIndex;
        
        // T_LPAR
        
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))) 
        { 
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t_LPAR = c.c.Value;
        
        // NonTerminal SqlName
        
        c.c.Save();
        
        var fragment = c.c.CreateFragment();
        var SqlName_result = this.Name(ref fragment);
        if (AnyTypeFail.MλIsFail(SqlName_result))
        { 
            c.c.Rollback(); 
            c.c.Reset(save);
            return null;
        }
        
        c.c.Sync();
        c.c.Commit();
        t_SqlName = SqlName_result;
        
        // T_TABLE
        
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._TABLE, this, default(RObjectType))) 
        { 
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t_TABLE = c.c.Value;
        
        // T_LPAR
        
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))) 
        { 
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t_LPAR_added = c.c.Value;
        
        // NonTerminal SqlName
        
        c.c.Save();
        
        fragment = c.c.CreateFragment();
        var SqlName_result2 = this.Name(ref fragment);
        if (AnyTypeFail.MλIsFail(SqlName_result2))
        { 
            c.c.Rollback(); 
            c.c.Reset(save);
            return null;
        }
        
        c.c.Sync();
        c.c.Commit();
        t_SqlName_added = SqlName_result2;
        
        // NonTerminal SqlDataType
        
        c.c.Save();
        
        fragment = c.c.CreateFragment();
        // Type and Name come from the base SQL parser and take the fragment by ref, unlike the
        // dialect rules here, which take it by in.
        var Type_result = this.Type(ref fragment);
        if (AnyTypeFail.MλIsFail(Type_result))
        { 
            c.c.Rollback(); 
            c.c.Reset(save);
            return null;
        }
        
        c.c.Sync();
        c.c.Commit();
        tt = Type_result;
        
        // T_RPAR
        
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))) 
        { 
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t_RPAR = c.c.Value;
        
        // T_RPAR
        
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        // This second ')' closes the outer group opened by t_LPAR; a missing one rejects the whole
        // form.
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))) 
        { 
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t_RPAR_added = c.c.Value;
        
        c.c.SyncParent();
        
        return CreateDcmMetricParameters(t_LPAR, t_SqlName, t_TABLE, t_LPAR_added, t_SqlName_added, tt, t_RPAR, t_RPAR_added);
    }
    
    /// <summary>
    /// Parses ( column , column ... ) with one or more view columns; the separating commas are
    /// collected next to the columns and passed on to the node.
    /// </summary>
    private SfDcmViewColumns? DcmViewColumns(in Fragment<Token> s)
    { 
        CursorForFragment<Token> c = default;
        var save = 0;
        Token? t_LPAR, t;
        IList<SfDcmViewColumn>? t_ViewColumn = default;
        IList<Token>? t_TokenVarCommaRep_added = default;
        
        if (!s.MλAlloc(ref c))
        { 
            c.c.Reset(save);
            return null; 
        }
        
        save = c.c.RootIndex;
        
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))) 
        {
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t_LPAR = c.c.Value;
        
        c.c.Save();

        var fragment = c.c.CreateFragment();
        // Seq parses comma-separated DcmViewColumn elements, at least 1 and at most int.MaxValue,
        // filling both lists by ref; an empty () therefore fails here.
        if (NullableFail.MλIsFail(base.Seq(this, ref fragment, new BaseParser.SequenceElementParser<SfDcmViewColumn, SfParser>(static (p, s2) => p.DcmViewColumn(in s2)), SqlTokens._COMMA, ref t_ViewColumn, ref t_TokenVarCommaRep_added, false, 1, int.MaxValue)))
        {
            c.c.Rollback();
            c.c.Reset(save);
            return null;
        }
        
        c.c.Sync();
        c.c.Commit();
        
        // After the list, the next token must be ')'; any other token rejects the whole column
        // list and rewinds to the root.
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))) 
        {
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t = c.c.Value;
        
        c.c.SyncParent();
        
        return CreateDcmViewColumns(t_LPAR, t_ViewColumn, t_TokenVarCommaRep_added, t);
    }
    
    /// <summary>
    /// Both parts are required: a name without a following comment clause makes this return null
    /// after rolling back.
    /// </summary>
    private SfDcmViewColumn? DcmViewColumn(in Fragment<Token> s)
    { 
        CursorForFragment<Token> c = default;
        var save = 0;
        
        if (s.MλAlloc(ref c))
        { 
            save = c.c.RootIndex;
            
            c.c.Save();
            
            // NonTerminal SqlName
            var fragment = c.c.CreateFragment();
            var Name_result = this.Name(ref fragment);
            if (AnyTypeFail.MλIsFail(Name_result))
            { 
                c.c.Rollback(); 
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                
                // NonTerminal SfCommentClause
                c.c.Save();
                
                fragment = c.c.CreateFragment();
                var CommentClause_result = CommentClause(in fragment);
                if (AnyTypeFail.MλIsFail(CommentClause_result))
                { 
                    c.c.Rollback(); 
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    
                    return CreateDcmViewColumn(Name_result, CommentClause_result);
                }
            }
        }
        
        // Shared exit for every failure path; the failing part has already been rolled back, so
        // only the rewind remains.
        c.c.Reset(save);
        return null;
    }
    
    /// <summary>
    /// Same shape as DcmViewColumns, but each element is a DcmTableColumn, so every column must
    /// carry a data type.
    /// </summary>
    private SfDcmTableColumns? DcmTableColumns(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var save = 0;
        Token? t_LPAR, t;
        IList<SfDcmTableColumn>? t_TableColumn = null;
        IList<Token>? t_TokenVarCommaRep_added = null;
        
        if (!s.MλAlloc(ref c))
        {
            c.c.Reset(save);
            return null;
        }
        
        save = c.c.RootIndex;
        
        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
        {
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t_LPAR = c.c.Value;
        
        c.c.Save();
        
        var fragment = c.c.CreateFragment();
        // At least one column is required here, as in the view list.
        if (NullableFail.MλIsFail(base.Seq(this, ref fragment, new BaseParser.SequenceElementParser<SfDcmTableColumn, SfParser>(static (p, s2) => p.DcmTableColumn(in s2)), SqlTokens._COMMA, ref t_TableColumn, ref t_TokenVarCommaRep_added, false, 1, int.MaxValue)))
        {
            c.c.Rollback();
            c.c.Reset(save);
            return null;
        }
        
        c.c.Sync();
        c.c.Commit();

        if (!c.c.MoveNext())
        {
            c.c.Reset(save);
            return null;
        }
        
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
        {
            this.MλFailed(c.c.Value); 
            c.c.Reset(save);
            return null;
        }
        
        this.MλMatched(c.c.Value);
        t = c.c.Value;
        
        c.c.SyncParent();
        
        return CreateDcmTableColumns(t_LPAR, t_TableColumn, t_TokenVarCommaRep_added, t);
    }

    /// <summary>
    /// Name and type are required, while the DEFAULT and comment clauses are each optional and
    /// tried in that order. For example, c INT followed only by a comment still parses, with a null
    /// default clause.
    /// </summary>
    private SfDcmTableColumn? DcmTableColumn(in Fragment<Token> s)
    { 
        CursorForFragment<Token> c = default;
        SqlName? t_Name = null;
        SqlDataType? t_Type = null;
        SqlDefaultClause? t_DefaultClause = null;
        SfCommentClause? t_CommentClause = null;
        
        if (s.MλAlloc(ref c))
        { 
            var save = c.c.RootIndex;
            
            c.c.Save();
            
            // NonTerminal SqlName
            var fragment = c.c.CreateFragment();
            var Name_result = this.Name(ref fragment);
            if (AnyTypeFail.MλIsFail(Name_result))
            { 
                c.c.Rollback(); 
                c.c.Reset(save);
                return null;
            }
            
            c.c.Sync();
            c.c.Commit();
            t_Name = Name_result;
            
            // NonTerminal SqlDataType
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            var Type_result = this.Type(ref fragment);
            if (AnyTypeFail.MλIsFail(Type_result))
            { 
                c.c.Rollback(); 
                c.c.Reset(save);
                return null;
            }
            
            c.c.Sync();
            c.c.Commit();

            t_Type = Type_result;

            // NonTerminal SqlDefaultClause
            c.c.Save();
            // Extra save so that a failed optional clause can be undone with Restore, leaving the
            // cursor right after the type.
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            var DefaultClause_result = this.DefaultClause(ref fragment);
            if (AnyTypeFail.MλIsFail(DefaultClause_result))
            { 
                c.c.Rollback(); 
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t_DefaultClause = DefaultClause_result;
            }
            
            // NonTerminal SfCommentClause
            c.c.Save();
            // Same optional pattern for the comment clause, which is tried whether or not a
            // default clause was found.
            c.c.Save();
            
            fragment = c.c.CreateFragment();
            var CommentClause_result = CommentClause(in fragment);
            if (AnyTypeFail.MλIsFail(CommentClause_result))
            { 
                c.c.Rollback(); 
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t_CommentClause = CommentClause_result;
            }
        }
        else
        {
            c.c.Restore();
            return null;
        }
        
        c.c.SyncParent();
        
        return CreateDcmTableColumn(t_Name, t_Type, t_DefaultClause, t_CommentClause);
    }
}
