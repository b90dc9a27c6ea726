/*
 * Parses field-level clauses of an external table definition from a token fragment: a position
 * increment, a field data type with its options, a DEFAULTIF/NULLIF init clause and an LLS clause.
 * Each method opens a cursor over its fragment. It matches tokens or calls sibling rules on a
 * sub-fragment, then passes the collected parts to a Create factory. Optional elements are tracked
 * by bits in a flag word. A mismatch restores the cursor, sets the element's bit and jumps past
 * it. A failure on a required element walks back through earlier optional elements, then resets to
 * the start index and returns null.
 */
namespace Miberia.Ora.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
public partial class OraParser: Miberia.AnsiSql.Parser.SqlParser {
/// <summary>
/// Matches TIMES, PLUS, MINUS, INCREMENT and INTCON in that order, each optional. For input "+ 5",
/// TIMES fails and is skipped, PLUS matches, MINUS and INCREMENT fail against "5" and are skipped,
/// and INTCON matches, so only the second and fifth arguments are non-null.
/// </summary>
protected virtual OraPosSpecIncrement PosSpecIncrement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s ) {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    // One bit per element, from 0x10 for TIMES down to 0x01 for INTCON. A set bit means the
    // element has been given up as absent and must not be retried.
    uint λ = 0;
    int λ0 = 0;
    Token λ1 = null;
    Token λ2 = null;
    Token λ3 = null;
    Token λ4 = null;
    Token λ5 = null;
    // Each roll_ variable keeps an element's value from before its attempt, so skipping the
    // element puts that value back.
    Token roll_5 = λ5;
    Token roll_4 = λ4;
    Token roll_3 = λ3;
    Token roll_2 = λ2;
    Token roll_1 = λ1;
    if (!s.MλAlloc(ref c)) goto λ6;
    // Start index that Reset returns to when the whole rule fails.
    λ0 = c.c.RootIndex;
    c.c.Save();
    if (!c.c.MoveNext()) {
        // No token left, so the element is marked absent without a match attempt and parsing goes
        // on to the next element.
        λ |= 0x10u;
    }
    else {
        λ &= ~0x10u;
        roll_1 = λ1;
        // The null-conditional makes a null token count as a mismatch.
        if (c.c.Value?.MλMatch(Tokens._TIMES, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ1 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ7;
        }
    }
λ8:
    c.c.Save();
    if (!c.c.MoveNext()) {
        λ |= 0x08u;
    }
    else {
        λ &= ~0x08u;
        roll_2 = λ2;
        if (c.c.Value?.MλMatch(Tokens._PLUS, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ2 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ9;
        }
    }
λ10:
    c.c.Save();
    if (!c.c.MoveNext()) {
        λ |= 0x04u;
    }
    else {
        λ &= ~0x04u;
        roll_3 = λ3;
        if (c.c.Value?.MλMatch(Tokens._MINUS, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ3 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ11;
        }
    }
λ12:
    c.c.Save();
    if (!c.c.MoveNext()) {
        λ |= 0x02u;
    }
    else {
        λ &= ~0x02u;
        roll_4 = λ4;
        if (c.c.Value?.MλMatch(Tokens._INCREMENT, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ4 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ13;
        }
    }
λ14:
    c.c.Save();
    if (!c.c.MoveNext()) {
        λ |= 0x01u;
    }
    else {
        λ &= ~0x01u;
        roll_5 = λ5;
        if (c.c.Value?.MλMatch(Tokens._INTCON, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ5 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ6;
        }
    }
λ15:
    c.c.SyncParent();
    // SyncParent runs before building the node, on the success path only.
    return CreatePosSpecIncrement(λ1, λ2, λ3, λ4, λ5 );
λ6:;
    // Reached from an INTCON mismatch while its bit is still clear, so INTCON is dropped and the
    // node is built from what matched before it.
    if (0 == (λ & 0x01u))
    {
        c.c.Restore();
        λ |= 0x01u;
        λ5 = roll_5;
        goto λ15;
    }

    // From here each label checks an earlier element's bit. It either skips that element and
    // resumes after it, or rolls back and falls through to the element before.
    c.c.Rollback();
λ13:;
    if (0 == (λ & 0x02u))
    {
        c.c.Restore();
        λ |= 0x02u;
        λ4 = roll_4;
        goto λ14;
    }

    c.c.Rollback();
λ11:;
    if (0 == (λ & 0x04u))
    {
        c.c.Restore();
        λ |= 0x04u;
        λ3 = roll_3;
        goto λ12;
    }

    c.c.Rollback();
λ9:;
    if (0 == (λ & 0x08u))
    {
        c.c.Restore();
        λ |= 0x08u;
        λ2 = roll_2;
        goto λ10;
    }

    c.c.Rollback();
λ7:;
    if (0 == (λ & 0x10u))
    {
        c.c.Restore();
        λ |= 0x10u;
        λ1 = roll_1;
        goto λ8;
    }

    c.c.Rollback();
    // Every element's bit was already set, so nothing is left to retry.
    c.c.Reset(λ0);
    return null;
}
/// <summary>
/// Parses a field type: optional UNSIGNED, a required NativeType, an optional size, an optional
/// quoted identifier or string, optional COUNTED, optional EXTERNAL with its own optional size,
/// then optional delimiter, trim and date-format specs. Bits 0x200 down to 0x01 track these in that
/// order; 0x40 marks that the string alternative was tried.
/// </summary>
protected virtual OraDataTypeSpec DataTypeSpec(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s ) {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
    uint λ = 0;
    int λ0 = 0;
    Token λ1 = null;
    Miberia.AnsiSql.AST.SqlDataType λ2 = null;
    Miberia.AnsiSql.AST.SqlDataType λ3 = null;
    Miberia.AnsiSql.AST.SqlDataTypeSize λ4 = null;
    Miberia.AnsiSql.AST.SqlDataTypeSize λ5 = null;
    Token λ6 = null;
    Token λ7 = null;
    Token λ8 = null;
    Miberia.AnsiSql.AST.SqlDataTypeSize λ9 = null;
    Miberia.AnsiSql.AST.SqlDataTypeSize λ10 = null;
    OraFieldDefinitionDelimSpec λ11 = null;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec λ12 = null;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec λ13 = null;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec λ14 = null;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat λ15 = null;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat λ16 = null;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionDateFormat roll_11 = λ16;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionTrimSpec roll_10 = λ14;
    Miberia.Ora.Sql.Ast.OraFieldDefinitionDelimSpec roll_9 = λ12;
    Miberia.AnsiSql.AST.SqlDataTypeSize roll_8 = λ10;
    Token roll_7 = λ8;
    Token roll_6 = λ7;
    Token roll_5 = λ6;
    Miberia.AnsiSql.AST.SqlDataTypeSize roll_4 = λ5;
    Token roll_3 = λ1;
    if (!s.MλAlloc(ref c)) goto λ17;
    λ0 = c.c.RootIndex;
    c.c.Save();
    if (!c.c.MoveNext()) {
        λ |= 0x200u;
    }
    else {
        λ &= ~0x200u;
        roll_3 = λ1;
        if (c.c.Value?.MλMatch(Tokens._UNSIGNED, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ1 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ18;
        }
    }
λ19:;
    c.c.Save();
    
    // NativeType is the only required part. On failure, control goes back to retry without
    // UNSIGNED if that bit is still clear, otherwise the rule returns null.
    λ2 = NativeType(c.c.CreateFragment() );
    if (λ2.MλIsFail()){
        c.c.Rollback();
        goto λ18;
    }
    else{
        c.c.Sync();
        c.c.Commit();
        λ3 = λ2;
    }
    c.c.Save();
    λ &= ~0x100u;
    roll_4 = λ5;
    c.c.Save();
    fragment = c.c.CreateFragment();
    // A size result that is not a failure but is null is also treated as absent and sent to the
    // skip path.
    λ4 = DataTypeSize(ref fragment );
    if (λ4.MλIsFail()){
        c.c.Rollback();
        goto λ20;
    }
    else{
        c.c.Sync();
        c.c.Commit();
        if (λ4 != null) {
            λ5 = λ4;
        }
        else {
            goto λ20;
        }
    }
λ21:
    c.c.Save();
    // Unlike the single-token steps, end of input here restores the cursor before skipping the
    // name.
    if (!c.c.MoveNext()){
        c.c.Restore();
        λ |= 0x80u;
        goto λ22;
    }
    else{
        λ &= ~0x80u;
        roll_5 = λ6;
        λ &= ~0x40u;
        if (c.c.Value?.MλMatch(Tokens._QUOTEDIDENTIFIER, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
        }
        else {
            MλFailed(c.c.Value);
            // On a mismatch, the same token is tested again at λ23 as STRINGCON before the name is
            // dropped.
            goto λ23;
        }
    }
λ24:
    λ6 = c.c.Value;
λ22:
    c.c.Save();
    if (!c.c.MoveNext()) {
        λ |= 0x20u;
    }
    else {
        λ &= ~0x20u;
        roll_6 = λ7;
        if (c.c.Value?.MλMatch(Miberia.Ora.Parser.Tokens._COUNTED, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ7 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ25;
        }
    }
λ26:
    c.c.Save();
    if (!c.c.MoveNext()){
        c.c.Restore();
        λ |= 0x10u;
    }
    else{
        λ &= ~0x10u;
        roll_7 = λ8;
        // The second DataTypeSize is tried only after EXTERNAL has matched. It fills λ10, not λ5.
        if (c.c.Value?.MλMatch(Miberia.Ora.Parser.Tokens._EXTERNAL, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            λ8 = c.c.Value;
        }
        else {
            MλFailed(c.c.Value);
            goto λ27;
        }
        c.c.Save();
        λ &= ~0x08u;
        roll_8 = λ10;
        c.c.Save();
        fragment = c.c.CreateFragment();
        λ9 = DataTypeSize(ref fragment );
        if (λ9.MλIsFail()){
            c.c.Rollback();
            goto λ28;
        }
        else{
            c.c.Sync();
            c.c.Commit();
            if (λ9 != null) {
                λ10 = λ9;
            }
            else {
                goto λ28;
            }
        }
    }
λ29:;
    c.c.Save();
    λ &= ~0x04u;
    roll_9 = λ12;
    c.c.Save();
    
    // DelimSpec, TrimSpec and FieldDefinitionDateFormat are each optional. A failure skips to the
    // next one.
    λ11 = DelimSpec(c.c.CreateFragment() );
    if (λ11.MλIsFail()){
        c.c.Rollback();
        goto λ30;
    }
    else{
        c.c.Sync();
        c.c.Commit();
        λ12 = λ11;
    }
λ31:;
    c.c.Save();
    λ &= ~0x02u;
    roll_10 = λ14;
    c.c.Save();
    
    λ13 = TrimSpec(c.c.CreateFragment() );
    if (λ13.MλIsFail()){
        c.c.Rollback();
        goto λ32;
    }
    else{
        c.c.Sync();
        c.c.Commit();
        λ14 = λ13;
    }
λ33:;
    c.c.Save();
    λ &= ~0x01u;
    roll_11 = λ16;
    c.c.Save();
    
    λ15 = FieldDefinitionDateFormat(c.c.CreateFragment() );
    if (λ15.MλIsFail()){
        // A failed date format falls into λ17, which clears it and still returns the node.
        c.c.Rollback();
    }
    else{
        c.c.Sync();
        c.c.Commit();
        λ16 = λ15;
        goto λ34;
    }
λ17:;
    if (0 == (λ & 0x01u))
    {
        λ |= 0x01u;
        c.c.Restore();
        λ16 = roll_11;
        goto λ34;
    }

    c.c.Rollback();
λ32:;
    if (0 == (λ & 0x02u))
    {
        λ |= 0x02u;
        c.c.Restore();
        λ14 = roll_10;
        goto λ33;
    }

    c.c.Rollback();
λ30:;
    if (0 == (λ & 0x04u))
    {
        λ |= 0x04u;
        c.c.Restore();
        λ12 = roll_9;
        goto λ31;
    }

    c.c.Rollback();
    // With EXTERNAL absent, there is no EXTERNAL size to retry, so backtracking continues at
    // COUNTED.
    if (0 != (λ & 0x10u)) {
        c.c.Rollback();
        goto λ25;
    }
    c.c.Restore();
λ28:;
    if (0 == (λ & 0x08u))
    {
        λ |= 0x08u;
        c.c.Restore();
        λ10 = roll_8;
        goto λ29;
    }

    c.c.Rollback();
λ27:;
    if (0 == (λ & 0x10u))
    {
        λ |= 0x10u;
        c.c.Restore();
        λ8 = roll_7;
        goto λ29;
    }

    c.c.Rollback();
λ25:;
    if (0 == (λ & 0x20u))
    {
        c.c.Restore();
        λ |= 0x20u;
        λ7 = roll_6;
        goto λ26;
    }

    c.c.Rollback();
    // If the name was already skipped at end of input, backtracking moves straight on to the first
    // size.
    if (0 != (λ & 0x80u)) {
        c.c.Rollback();
        goto λ20;
    }
    c.c.Restore();
λ23:;
    if (0 == (λ & 0x40u))
    {
        λ |= 0x40u;
        // The cursor still sits on the token that failed as QUOTEDIDENTIFIER, so STRINGCON is
        // checked against that same token.
        if (c.c.Value?.MλMatch(Tokens._STRINGCON, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            goto λ24;
        }
        else
        MλFailed(c.c.Value);
    }

    if (0 == (λ & 0x80u)) {
        λ |= 0x80u;
        c.c.Restore();
        λ6 = roll_5;
        goto λ22;
    }

    c.c.Rollback();
λ20:;
    if (0 == (λ & 0x100u))
    {
        λ |= 0x100u;
        c.c.Restore();
        λ5 = roll_4;
        goto λ21;
    }

    c.c.Rollback();
λ18:;
    if (0 == (λ & 0x200u))
    {
        c.c.Restore();
        λ |= 0x200u;
        λ1 = roll_3;
        goto λ19;
    }

    c.c.Rollback();
    // UNSIGNED was already skipped and NativeType still failed, so the rule fails.
    c.c.Reset(λ0);
    return null;
λ34:
    c.c.SyncParent();
    // Skipped parts are passed as null or as their roll_ value. λ3 and λ5 are the committed copies
    // of the sub-rule results.
    return CreateDataTypeSpec(λ1, λ3, λ5, λ6, λ7, λ8, λ10, λ12, λ14, λ16 );
}
/// <summary>
/// Parses DEFAULTIF or NULLIF followed by a required expression. λ1 keeps whichever keyword
/// matched.
/// </summary>
protected virtual OraInitSpec InitSpec(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s ) {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
    uint λ = 0;
    int λ0 = 0;
    Token λ1 = null;
    Miberia.AnsiSql.AST.SqlExpr λ2 = null;
    Miberia.AnsiSql.AST.SqlExpr λ3 = null;
    if (!s.MλAlloc(ref c)) goto λ4;
    λ0 = c.c.RootIndex;
    // An empty fragment fails at once with no Save to undo.
    if (!c.c.MoveNext()) goto λ5;
    c.c.Save();
    λ &= ~0x01u;
    // Bit 0x01 set means the NULLIF alternative has already been tried.
    if (c.c.Value?.MλMatch(Tokens._DEFAULTIF, this, default(RObjectType)) == true) {
        MλMatched(c.c.Value);
    }
    else {
        MλFailed(c.c.Value);
        goto λ6;
    }
λ7:
    λ1 = c.c.Value;
    c.c.Save();
    fragment = c.c.CreateFragment();
    // The expression is required. On failure the cursor is restored and control drops to the
    // keyword check, where only an untried NULLIF can still proceed.
    λ2 = Expression(ref fragment );
    if (λ2.MλIsFail()){
        c.c.Rollback();
    }
    else{
        c.c.Sync();
        c.c.Commit();
        λ3 = λ2;
        goto λ8;
    }
λ4:
    c.c.Restore();
λ6:
    if (0 == (λ & 0x01u))
    {
        λ |= 0x01u;
        // Tested against the same token that failed DEFAULTIF. A match rejoins the path that
        // stores the keyword and parses the expression.
        if (c.c.Value?.MλMatch(Miberia.Ora.Parser.Tokens._NULLIF, this, default(RObjectType)) == true) {
            MλMatched(c.c.Value);
            goto λ7;
        }
        else
        MλFailed(c.c.Value);
    }

    // Neither keyword led to a full match, so the start position is restored and null returned.
    c.c.Rollback();
λ5:
    c.c.Reset(λ0);
    return null;
λ8:
    c.c.SyncParent();
    return CreateInitSpec(λ1, λ3 );
}
/// <summary>
/// Parses the LLS keyword followed by a required name. If either is missing, the cursor is reset to
/// its start index and null is returned.
/// </summary>
protected virtual OraLLSClause LLSClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s ) {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
    // Here λ holds the start index, not a flag word, since this rule has no optional parts.
    int λ = 0;
    Token λ0 = null;
    Miberia.AnsiSql.AST.SqlName λ1 = null;
    Miberia.AnsiSql.AST.SqlName λ2 = null;
    if (s.MλAlloc(ref c)) {
        λ = c.c.RootIndex;
        if (c.c.MoveNext()) {
            if (c.c.Value?.MλMatch(Tokens._LLS, this, default(RObjectType)) == true) {
                MλMatched(c.c.Value);
                λ0 = c.c.Value;
                c.c.Save();
                fragment = c.c.CreateFragment();
                λ1 = Name(ref fragment );
                if (λ1.MλIsFail()){
                    c.c.Rollback();
                }
                else{
                    c.c.Sync();
                    c.c.Commit();
                    λ2 = λ1;
                    c.c.SyncParent();
                    return CreateLLSClause(λ0, λ2 );
                }
            }
            else
            MλFailed(c.c.Value);
        }
    }

    // Reached when the fragment is empty, LLS does not match, or Name fails.
    c.c.Reset(λ);
    return null;
}
}
