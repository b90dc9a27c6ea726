/*
 * Parsing rules for a SQL dialect covering routine bodies, DECLARE item lists, local variable
 * declarations, assignments and SET statements. Each rule allocates a cursor from the incoming
 * token fragment, remembers its start index, and hands each sub-rule a child fragment made after
 * Save. A successful sub-rule is followed by Sync and Commit and a failed one by Rollback.
 * Alternatives are tried in order through goto labels, each after Reset back to the start. When a
 * rule matches, SyncParent runs before a Create* factory builds the node; when nothing matches the
 * rule returns default.
 */
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;

using Miberia.AnsiSql.AST;

using Miberia.Hv.Sql.Ast;

using P = Miberia.AnsiSql.Parser;
using Ops = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Hv.Sql.Parser;

public partial class HvParser : P.SqlParser
{
    #region SP body

    /// <summary>
    /// Tries a semicolon-terminated statement first, then a bare expression, and only when both
    /// fail defers to the base parser's RoutineBodyOptions.
    /// </summary>
    protected override SqlRoutineBodyOptions RoutineBodyOptions(in Fragment<Token> s) 
    {
        var cc = default(CursorForFragment<Token>);
        var start = 0;

        #region Production RoutineBodyStat

        // RoutineBodyStat ::= 	(Statement )(SCOLON !)
        ISqlStatement m0 = null; ISqlStatement m1 = null;
        // The statement alternative is attempted only when a cursor can be allocated from s;
        // otherwise control goes straight to the expression alternative.
        if (s.MλAlloc(ref cc)) // .
        {
            // start is the root index that Reset rewinds to, so the expression alternative begins
            // at the same token as the statement alternative did.
            start = cc.c.RootIndex;
            cc.c.Save(); 
            var cc1 = cc.c.CreateFragment();
            // The statement is parsed with the base parser's SemicolonFollow argument, matching
            // the SCOLON part of the production above.
            m0 = LanguageStatement(ref cc1, P.SqlParser.SemicolonFollow);
            if (m0.MλIsFail() != true) { cc.c.Sync(); cc.c.Commit(); m1 = m0; goto RoutineBodyStat;}
            else { cc.c.Rollback(); } 
        } 
        // Rewinding here keeps a partially matched statement from consuming tokens before the
        // expression alternative is tried.
        cc.c.Reset(start);
            
        goto RoutineBodyExprStart;
        RoutineBodyStat : 
        {
            // SyncParent runs before the node is built, so the caller's fragment sees the tokens
            // that the statement consumed.
            cc.c.SyncParent();
            return CreateRoutineBodyStat(m1);
        }

        #endregion

        #region Production RoutineBodyExpr

        // RoutineBodyExpr ::= 	(Expression )
        RoutineBodyExprStart : ;
        SqlExpr m2 = null; SqlExpr m3 = null;
        if (s.MλAlloc(ref cc)) // .
        {
            start = cc.c.RootIndex;
            cc.c.Save(); 
            var cc2 = cc.c.CreateFragment();
            m2 = Expression(ref cc2);
            if (m2.MλIsFail() != true) { cc.c.Sync(); cc.c.Commit(); m3 = m2; goto RoutineBodyExpr;}
            else { cc.c.Rollback(); } 
        } 
        cc.c.Reset(start);
                
        goto End;
        RoutineBodyExpr : 
        {
            cc.c.SyncParent();
            return CreateRoutineBodyExpr(m3);
        }
                
        // Neither dialect alternative matched, so the base grammar gets the untouched fragment.
        End : 
        return base.RoutineBodyOptions(in s);

        #endregion
    }

    #endregion

    #region Local variables & Assignments

    /// <summary>
    /// Matches one or more semicolon-terminated declaration items first. If none match, it tries a
    /// comma-separated list of single-line declarations. Returns default when neither alternative
    /// matches.
    /// </summary>
    protected override SqlDeclareStatementBody DeclarationItemList(in Fragment<Token> s) 
    {
        var cc = default(CursorForFragment<Token>);
        var start = 0;

        #region Production DeclarationItemListFix
        // DeclarationItemListFix ::= 	(DeclarationItemWithSemiColon+  )
        #line 1
        uint m0 = 0U;
        int mlen = 0;
        SqlDeclarationItemWithSemiColon m2 = null;
        IList<SqlDeclarationItemWithSemiColon> m1 = null;
        if (s.MλAlloc(ref cc)) // .
        {
            start = cc.c.RootIndex;
            // Bit 1 of m0 records whether at least one item matched, because the list needs at
            // least one item to count as a match.
            m0 &= ~1U;
            mlen = m1?.Count ?? 0;
            // Each pass parses one item on a fresh child fragment. A failure rolls back only that
            // attempt and ends the loop, so the items already committed stay in m1.
            while (true) {
                cc.c.Save(); 
                var cc1 = cc.c.CreateFragment();
                m2 = DeclarationItemWithSemiColon(ref cc1);
                if (m2.MλIsFail() == true) { cc.c.Rollback(); break;}
                else { cc.c.Sync(); cc.c.Commit(); Ops.AddBinding(ref m1, m2); m0 |= 1U; mlen = m1?.Count ?? 0;
                }
            }
            // With three items matched and the fourth failing, bit 1 is set and mlen is 3, so the
            // list length is set to 3 and the first alternative succeeds.
            if ((m0 & 1U) != 0) { Ops.SetLength(m1, mlen); goto DeclarationItemListFix; }
        }
        // Reached when the loop matched nothing, so the comma alternative starts from the original
        // position.
        cc.c.Reset(start);
    
        goto CommaList;
        DeclarationItemListFix : 
        {
            cc.c.SyncParent();
            return CreateDeclarationItemList(m1);
        }
    
        #endregion
    
        #region Production DeclarationItemCommaList
        // DeclareItemComma ::= 	(LocalVariableDeclareSingleLine )
        // DeclarationItemCommaList ::= 	(Seq<ISqlDeclarationItem>(DeclareItemComma, COMMA))
        #line 1
        CommaList : ;
        IList<ISqlDeclarationItem> m3 = null; IList<Token> m4 = null;
        if (s.MλAlloc(ref cc)) // .
        {
            start = cc.c.RootIndex;
            cc.c.Save();  
            var cc2 = cc.c.CreateFragment();
            // Seq collects at least one DeclareItemComma into m3 and the COMMA tokens between them
            // into m4, with no upper limit beyond int.MaxValue.
            if (!base.Seq(this, ref cc2, new BaseParser.SequenceElementParser<ISqlDeclarationItem, HvParser>((p, s2) => p.DeclareItemComma(in s2)), P.Tokens._COMMA, ref m3, ref m4, false, 1, int.MaxValue).MλIsFail()) { cc.c.Sync(); cc.c.Commit(); goto DeclarationItemCommaList; }
            else { cc.c.Rollback(); }
        }
        cc.c.Reset(start);
    
        goto End;
        DeclarationItemCommaList : 
        {
            cc.c.SyncParent();
            return CreateDeclarationItemCommaList(m3, m4);
        }
    
        End : ;
        // Both alternatives failed, so callers get default and must check it themselves.
        return default;

        #endregion
    }

#line default
#line hidden
/// <summary>
/// Wraps LocalVariableDeclareSingleLine in the fragment-in, item-out shape that the comma-list Seq
/// above needs, returning the item or default.
/// </summary>
protected virtual ISqlDeclarationItem DeclareItemComma(in Fragment<Token> s) {
   #region Production DeclareItemComma
   // DeclareItemComma ::= 	(LocalVariableDeclareSingleLine )
    #line 1
var cc = default(CursorForFragment<Token>);
ISqlDeclarationItem m0 = null; ISqlDeclarationItem m1 = null;
                var start = 0;
    if (s.MλAlloc(ref cc)) // .
    {
    start = cc.c.RootIndex;
cc.c.Save(); 
var cc1 = cc.c.CreateFragment();
        m0 = LocalVariableDeclareSingleLine(in cc1);
        if (m0.MλIsFail() == true) {cc.c.Rollback();}
        else { cc.c.Sync(); cc.c.Commit(); m1 = m0; goto DeclareItemComma; }
}
cc.c.Reset(start);
goto End;
DeclareItemComma : 
{
    cc.c.SyncParent();
    return m1;
}
End : ;
        return default;
   #endregion
}

/// <summary>
/// Parses NameList, optional CONSTANT, TypeAttribute, optional NotNullClause, optional assignment,
/// then a semicolon. Each optional part is first tried as present. If a later step fails, the
/// EndOf_ labels retry without that optional part, starting with the latest one.
/// </summary>
protected override ISqlDeclarationItem LocalVariableDeclare(in Fragment<Token> s) {
   #region Production LocalVariableDeclare
   // LocalVariableDeclare ::= 	(NameList 
         // CONSTANT ?
         // TypeAttribute 
         // NotNullClause ?
         // LocalVariableAssignExpression ? 
         // SCOLON
 // )
    #line 1
var cc = default(CursorForFragment<Token>);
// m0 bit 4 marks CONSTANT, bit 2 NotNullClause and bit 1 the assignment as given up, meaning
// already treated as absent. A cleared bit means that the part may still be retried as absent.
uint m0 = 0U;
int start = 0, sliceStart = 0;
SqlNameList m2 = null; SqlNameList m3 = null;
Token m5 = null;
SqlTypeAttribute m6 = null; SqlTypeAttribute m7 = null;
SqlNotNullClause m8 = null; SqlNotNullClause m9 = null;
Slice<Token> tslice = default;
SqlLocalVariableAssignExpression m10 = null; SqlLocalVariableAssignExpression m11 = null;
Token m12 = null;
// The __stmp copies keep each optional part's value from before it was tried, so a retry can put
// that value back.
SqlLocalVariableAssignExpression __stmp0 = m11;
SqlNotNullClause __stmp1 = m9;
Token __stmp2 = m5;
if (!s.MλAlloc(ref cc)) goto EndOf_7;
    start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc2 = cc.c.CreateFragment();
    m2 = NameList(ref cc2);
    if (m2.MλIsFail() == true) {cc.c.Rollback(); goto EndOf_4;}
    else { cc.c.Sync(); cc.c.Commit(); m3 = m2; }
    cc.c.Save();
    // With no token left, CONSTANT is marked absent at once and parsing continues at EndOf_1.
    if (!cc.c.MoveNext()) { m0 |= 4; } 
    else
    {
        m0 &= ~4U;
        __stmp2 = m5;
        // Any token other than CONSTANT jumps to EndOf_5, which restores the cursor and resumes at
        // EndOf_1 with CONSTANT absent.
        if (cc.c.Value?.MλMatch(Tokens._CONSTANT, this) != true) {MλFailed(cc.c.Value); goto EndOf_5;}
        else { MλMatched(cc.c.Value); m5 = cc.c.Value; }
    }
EndOf_1 :
cc.c.Save();
var cc3 = cc.c.CreateFragment();
    m6 = TypeAttribute(ref cc3);
    if (m6.MλIsFail() == true) {cc.c.Rollback(); goto EndOf_5;}
    else { cc.c.Sync(); cc.c.Commit(); m7 = m6; }
    cc.c.Save();
m0 &= ~2U;
__stmp1 = m9;
cc.c.Save();
var cc4 = cc.c.CreateFragment();
    m8 = NotNullClause(ref cc4);
    // A failed NotNullClause goes to EndOf_6, which marks it absent and continues at EndOf_2.
    if (m8.MλIsFail() == true) {cc.c.Rollback(); goto EndOf_6;}
    else { cc.c.Sync(); cc.c.Commit(); m9 = m8; }
EndOf_2 :
sliceStart = (cc.c.RootIndex + 1);
cc.c.Save();
m0 &= ~1U;
__stmp0 = m11;
cc.c.Save();
var cc5 = cc.c.CreateFragment();
    m10 = LocalVariableAssignExpression(ref cc5);
    if (m10.MλIsFail() == true) {cc.c.Rollback(); goto EndOf_7;}
    else { cc.c.Sync(); cc.c.Commit(); m11 = m10; }
EndOf_3 :
    cc.c.CreateSlice(sliceStart, ref tslice);
        // The declaration only succeeds if the item one position ahead of the cursor is a
        // semicolon. Otherwise control falls into the backtracking labels below.
        if (Ops.GetRelativeItem(ref cc.c, 1, ref m12))
        {
            if (m12?.MλMatch(P.Tokens._SCOLON, this) != true) {MλFailed(m12);}
            else {
                MλMatched(m12);
                goto E1; }
        }
EndOf_7 :
        if ((m0 & 1U) == 0) {m0 |= 1U; cc.c.Restore(); m11 = __stmp0; goto EndOf_3;}
        // Once an optional part has been given up, a further failure rolls back and tries dropping
        // the next earlier optional part.
        cc.c.Rollback();
EndOf_6 :
        if ((m0 & 2U) == 0) {m0 |= 2U; cc.c.Restore(); m9 = __stmp1; goto EndOf_2;}
        cc.c.Rollback();
EndOf_5 :
        if ((m0 & 4U) == 0) {cc.c.Restore(); m0 |= 4U; m5 = __stmp2; goto EndOf_1;}
        cc.c.Rollback();
// Every optional combination failed, so the whole rule rewinds to start and returns default.
EndOf_4 :
        cc.c.Reset(start);
        
    goto End;
E1:;
    cc.c.SyncParent();
    // Parts that were treated as absent reach the factory as their pre-attempt values, which are
    // null here.
    return CreateLocalVariableDeclare(m3, m5, m7, m9, m11);
End: ;
    return default;
   #endregion
}

/// <summary>
/// Same backtracking scheme as LocalVariableDeclare, but with an optional AS instead of CONSTANT,
/// no NotNullClause and no terminating semicolon. Bit 2 of m0 tracks AS and bit 1 tracks the
/// assignment.
/// </summary>
protected virtual ISqlDeclarationItem LocalVariableDeclareSingleLine(in Fragment<Token> s) {
   #region Production LocalVariableDeclareSingleLine
   // LocalVariableDeclareSingleLine ::= 	(NameList AS?
      // TypeAttribute 
      // LocalVariableAssignExpression ?
// )
    #line 1
var cc = default(CursorForFragment<Token>);
uint m0 = 0U;
int start = 0;
SqlNameList m1 = null; SqlNameList m2 = null;
Token m4 = null;
SqlTypeAttribute m5 = null; SqlTypeAttribute m6 = null;
SqlLocalVariableAssignExpression m7 = null; SqlLocalVariableAssignExpression m8 = null;
SqlLocalVariableAssignExpression __stmp0 = m8;
Token __stmp1 = m4;
if (!s.MλAlloc(ref cc)) goto EndOf_8;
    start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc2 = cc.c.CreateFragment();
    m1 = NameList(ref cc2);
    if (m1.MλIsFail() == true) {cc.c.Rollback(); goto EndOf_6;}
    else { cc.c.Sync(); cc.c.Commit(); m2 = m1; }
    cc.c.Save();
    // With no token after the names, AS is marked absent and TypeAttribute is tried at EndOf_1.
    if (!cc.c.MoveNext()) { m0 |= 2; } 
    else
    {
        m0 &= ~2U;
        __stmp1 = m4;
        if (cc.c.Value?.MλMatch(P.Tokens._AS, this) != true) {MλFailed(cc.c.Value); goto EndOf_7;}
        else { MλMatched(cc.c.Value); m4 = cc.c.Value; }
    }
EndOf_1 :
cc.c.Save();
var cc3 = cc.c.CreateFragment();
    m5 = TypeAttribute(ref cc3);
    if (m5.MλIsFail() == true) {cc.c.Rollback(); goto EndOf_7;}
    else { cc.c.Sync(); cc.c.Commit(); m6 = m5; }
    cc.c.Save();
m0 &= ~1U;
__stmp0 = m8;
cc.c.Save();
var cc4 = cc.c.CreateFragment();
    m7 = LocalVariableAssignExpression(ref cc4);
    // A failed assignment falls into EndOf_8, which drops the assignment and succeeds with just
    // names and type.
    if (m7.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m8 = m7; goto E2; }
EndOf_8 :
        if ((m0 & 1U) == 0) {m0 |= 1U; cc.c.Restore(); m8 = __stmp0; goto E2;}
        cc.c.Rollback();
EndOf_7 :
        if ((m0 & 2U) == 0) {cc.c.Restore(); m0 |= 2U; m4 = __stmp1; goto EndOf_1;}
        cc.c.Rollback();
EndOf_6 :
        cc.c.Reset(start);
        
    goto End;
E2:;
    cc.c.SyncParent();
    return CreateLocalVariableDeclareSingleLine(m2, m4, m6, m8);
End: ;
    return default;
   #endregion
}

#endregion

#region Assignment

/// <summary>
/// Requires a Name followed by an assignment expression. If either fails, the cursor rewinds to
/// start and default is returned.
/// </summary>
protected virtual HvAssignmentStat AssignmentStat(in Fragment<Token> s) {
   #region Production AssignmentStat
   // AssignmentStat ::= 	(Name 
         // LocalVariableAssignExpression
// )
    #line 1
var cc = default(CursorForFragment<Token>);
int start = 0;
SqlName m0 = null; SqlName m1 = null;
SqlLocalVariableAssignExpression m2 = null; SqlLocalVariableAssignExpression m3 = null;
if (s.MλAlloc(ref cc)) // .
{
start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc1 = cc.c.CreateFragment();
    m0 = Name(ref cc1);
    if (m0.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m1 = m0; 
            cc.c.Save();
            var cc2 = cc.c.CreateFragment();
    m2 = LocalVariableAssignExpression(ref cc2);
    if (m2.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m3 = m2; goto E2; }
}
}
cc.c.Reset(start);
goto End;
E2:;
    cc.c.SyncParent();
    return CreateAssignmentStat(m1, m3);
End : ;
    return default;
   #endregion
}

/// <summary>
/// Matches the SET keyword followed by one or more comma-separated SetItem entries. The SET token,
/// the items and the separators are all passed to the factory.
/// </summary>
protected virtual HvSetStatement SetStatement(in Fragment<Token> s) {
   #region Production SetStatement
   // SetStatement ::= 	(SET Seq<HvSetItem>(SetItem, COMMA))
    #line 1
var cc = default(CursorForFragment<Token>);
int start = 0;
Token m0 = null;
IList<HvSetItem> m1 = null; IList<Token> m2 = null;
if (s.MλAlloc(ref cc)) // .
{
start = cc.c.RootIndex;
if(cc.c.MoveNext()) // .
{
     // A first token that is not SET ends the rule immediately, with no attempt at items.
     if (cc.c.Value?.MλMatch(P.Tokens._SET, this) != true) {MλFailed(cc.c.Value);}
                else {MλMatched(cc.c.Value); m0 = cc.c.Value;
   cc.c.Save();    var cc1 = cc.c.CreateFragment();
        if (!base.Seq(this, ref cc1, new BaseParser.SequenceElementParser<HvSetItem, HvParser>((p, s2) => p.SetItem(in s2)), P.Tokens._COMMA, ref m1, ref m2, false, 1, int.MaxValue).MλIsFail()) { cc.c.Sync(); cc.c.Commit(); goto SetStatement; }
        else { cc.c.Rollback(); }
                }
}
}
cc.c.Reset(start);
goto End;
SetStatement : 
{
    cc.c.SyncParent();
    return CreateSetStatement(m0, m1, m2);
}

End : ;
    return default;
   #endregion
}

/// <summary>
/// Tries LocalVariableSet before LocalVariableSetParen and returns the first one that succeeds. The
/// order therefore decides which form wins when both could match.
/// </summary>
protected virtual HvSetItem SetItem(in Fragment<Token> s) {
   #region Production SetItem
   // SetItem ::= 	(LocalVariableSet ) 
   //|   	(LocalVariableSetParen )
    #line 1
var cc = default(CursorForFragment<Token>);
int start = 0;
HvLocalVariableSet m0 = null; HvLocalVariableSet m1 = null;
if (s.MλAlloc(ref cc)) // .
{
start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc1 = cc.c.CreateFragment();
    m0 = LocalVariableSet(in cc1);
    if (m0.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m1 = m0; goto E1; }
}
// Rewinding before the second alternative means the parenthesised form sees the same starting
// token.
cc.c.Reset(start);
goto Second;
E1:;
    cc.c.SyncParent();
    return m1;
Second:;
HvLocalVariableSetParen m2 = null; HvLocalVariableSetParen m3 = null;
if (s.MλAlloc(ref cc)) // .
{
    start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc2 = cc.c.CreateFragment();
    m2 = LocalVariableSetParen(in cc2);
    if (m2.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m3 = m2; goto E2; }
}
cc.c.Reset(start);
goto End;
E2:;
    cc.c.SyncParent();
    return m3;
End : ;
    return default;
   #endregion
}

/// <summary>
/// Requires a Name, then an EQ token, then a LocalVariableExpr. A mismatch at any step leaves the
/// labels unreached and rewinds to start.
/// </summary>
protected virtual HvLocalVariableSet LocalVariableSet(in Fragment<Token> s) {
   #region Production LocalVariableSet
   // LocalVariableSet ::= 	(Name :!(EQ)(EQ LocalVariableExpr ))
    #line 1
var cc = default(CursorForFragment<Token>);
int start = 0;
SqlName m0 = null; SqlName m1 = null;
Token m2 = null;
SqlExpr m3 = null; SqlExpr m4 = null;
if (s.MλAlloc(ref cc)) // .
{
start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc1 = cc.c.CreateFragment();
    // Name is called with an extra true argument here, unlike the single-argument call in
    // AssignmentStat.
    m0 = Name(in cc1, true);
    if (m0.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m1 = m0; 
        if(cc.c.MoveNext()) // .
        {
            // The token after the name must be EQ, and it is kept in m2 for the factory.
            if (cc.c.Value?.MλMatch(P.Tokens._EQ, this) != true) {MλFailed(cc.c.Value);}
                else {MλMatched(cc.c.Value); m2 = cc.c.Value;
        cc.c.Save(); var cc2 = cc.c.CreateFragment();
            m3 = LocalVariableExpr(in cc2);
            if (m3.MλIsFail() == true) {cc.c.Rollback();}
            else { cc.c.Sync(); cc.c.Commit(); m4 = m3; goto E3; }
                }
    }
}
}
cc.c.Reset(start);
goto End;
E3:;
    cc.c.SyncParent();
    return CreateLocalVariableSet(m1, m2, m4);
End : ;
    return default;
   #endregion
}

/// <summary>
/// Tries JvmFlagListExpr before the general Expression rule, so input that matches both is parsed
/// as a flag list.
/// </summary>
protected virtual SqlExpr LocalVariableExpr(in Fragment<Token> s) {
   #region Production LocalVariableExpr
   // LocalVariableExpr ::= 	(JvmFlagListExpr ) 
   //|   	(Expression )
    #line 1
var cc = default(CursorForFragment<Token>);
int start = 0;
HvJvmFlagListExpr m0 = null; HvJvmFlagListExpr m1 = null;
if (s.MλAlloc(ref cc)) // .
{
start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc1 = cc.c.CreateFragment();
    m0 = JvmFlagListExpr(in cc1);
    if (m0.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m1 = m0; goto E2; }
}
// After the flag-list attempt fails, the cursor rewinds so that Expression starts from the same
// token.
cc.c.Reset(start);
goto Second;
E2:;
    cc.c.SyncParent();
    return m1;
Second:;
SqlExpr m2 = null; SqlExpr m3 = null;
if (s.MλAlloc(ref cc)) // .
{
    start = cc.c.RootIndex;
    cc.c.Save(); 
    var cc2 = cc.c.CreateFragment();
    m2 = Expression(ref cc2);
    if (m2.MλIsFail() == true) {cc.c.Rollback();}
    else { cc.c.Sync(); cc.c.Commit(); m3 = m2; goto E3; }
}
cc.c.Reset(start);
goto End;
E3:;
    cc.c.SyncParent();
    return m3;
// Neither expression form matched, so default is returned to LocalVariableSet, which then treats
// the whole set item as failed.
End : ;
    return default;
   #endregion
}

#endregion

#line default
#line hidden
}
