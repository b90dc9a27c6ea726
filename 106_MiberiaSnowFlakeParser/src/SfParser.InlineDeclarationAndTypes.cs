/*
 * Parses inline declarations and data-type names for this SQL dialect by trying ordered
 * alternatives over a token fragment and backtracking between them. Every alternative follows the
 * same cursor protocol: it allocates a cursor over the fragment and records its root index.
 * Sub-rules are wrapped in Save, then either Rollback or Sync plus Commit. On a miss it calls
 * Reset back to that index so the next alternative starts from the same token. On a hit it calls
 * SyncParent and returns the node built by a Create method. Type tries many keyword forms before
 * user-defined names and finally defers to the base SqlParser rule, and DateTime adds one
 * timestamp keyword before deferring the same way.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest;

namespace Miberia.SnowFlake.Parser
{

    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Both alternatives begin with LET. The cursor-declaration form is tried first, so input
        /// that both CursorDeclarationItem and LocalVariableDeclare could accept becomes a cursor
        /// declaration. Returns null when neither form matches.
        /// </summary>
        protected SqlStat CreateInlineDeclaration(in Fragment<Token> s)
        {
            // The cursor p and the start index f are reused by the second alternative; each
            // attempt re-allocates p and overwrites f.
            var p = new CursorForFragment<Token>();
            int f = 0;
            Token a = null;
            SfCursorDeclaration pr = null;
            SfCursorDeclaration prr = null;
            // A LET that matches but is followed by something CursorDeclarationItem rejects falls
            // through to the reset below rather than returning.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (p.c.MoveNext())
                {
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._LET, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        a = p.c.Value;
                        // Save marks the position just after LET so that Rollback can undo a
                        // failed CursorDeclarationItem without losing the start index f.
                        p.c.Save();
                        {
                        var palpablerex4 = p.c.CreateFragment();
                        pr = this.CursorDeclarationItem(in palpablerex4);
                        // Only a successful sub-rule sets prr and jumps to L0; on failure prr
                        // stays null and the LET token in a is left unused.
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SfCursorDeclaration>(pr)) {p.c.Rollback();} else
                        {p.c.Sync();
                            p.c.Commit();
                            prr = pr;
                            goto L0;}
                        }}}}
            // Puts the cursor back at the recorded root index so the LocalVariableDeclare
            // alternative re-reads the same LET token.
            p.c.Reset(f);
            goto L1;
            L0:;
            // SyncParent runs only on the success path, after the cursor has already been synced
            // and committed.
            p.c.SyncParent();
            return this.CreateInLineDeclaration(a, prr);
            L1:;
            Token d = null;
            ISqlDeclarationItem g = null;
            ISqlDeclarationItem rs = null;
            // The second alternative repeats the same shape with its own locals, so a token
            // captured by the first attempt cannot leak into this result.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (p.c.MoveNext())
                {
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._LET, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        d = p.c.Value;
                        p.c.Save();
                        {
                        var palpablerex6 = p.c.CreateFragment();
                        g = this.LocalVariableDeclare(in palpablerex6);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlDeclarationItem>(g)) {p.c.Rollback();} else
                        {p.c.Sync();
                            p.c.Commit();
                            rs = g;
                            goto L2;}
                        }}}}
            p.c.Reset(f);
            goto L3;
            L2:;
            p.c.SyncParent();
            return this.CreateInLineDeclaration(d, rs);
            L3:;
            // Null is the failure value here, and callers test it with the same fail check used on
            // sub-rules above.
            return null;
        }

        /// <summary>
        /// The alternatives are tried in a fixed order, and the first that matches returns. The
        /// order is NUMBER, STRING, TEXT, ARRAY, OBJECT, GEOGRAPHY, GEOMETRY, RESULTSET, EXCEPTION,
        /// DOUBLE, TABLE, then a user-defined name, and finally base.Type. Each bit of u belongs to
        /// one alternative with an optional tail: 0x01 NUMBER, 0x02 STRING, 0x04 TEXT, 0x08 ARRAY,
        /// 0x10 OBJECT and 0x20 TABLE. A clear bit after the keyword matched means the tail may
        /// still be dropped and the bare keyword accepted.
        /// </summary>
        protected override SqlDataType Type(in Fragment<Token> s)
        {
            //snowflake data types

            var p = new CursorForFragment<Token>();
            //number !
            uint u = 0x00;
            int f = 0;
            Token y = null;
            SqlDataTypeSize hr = null;
            SqlDataTypeSize h = null;
            // kl holds the null value that h is reset to when the optional size is abandoned, so a
            // partial size never reaches CreateNumberType.
            var kl = h;
            //string !!
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (!p.c.MoveNext()){goto J;}
                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._NUMBER, this, default(RObjectType)))) { this.MλFailed(p.c.Value); goto J;}
                else { this.MλMatched(p.c.Value);
                    y = p.c.Value;
                    p.c.Save();
                    // Clearing the bit after NUMBER matched arms the fallback below that accepts
                    // NUMBER with no size.
                    u &= ~0x01u;
                    h = kl; p.c.Save();
                    {
                    var palpablerex1 = p.c.CreateFragment();
                    hr = this.DataTypeSize(in palpablerex1);
                    // A size that fails, or that succeeds but comes back null, both skip the jump
                    // to L0 and reach the bare-keyword fallback.
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(hr)) {p.c.Rollback();} else
                    {p.c.Sync();
                        p.c.Commit();
                        if (hr is not null) {var hs = hr;
                            h = hs;
                            goto L0;}}}}}
            // With the bit clear, the fallback sets the bit, restores the position saved after
            // NUMBER and resets h to null. For example, "NUMBER(10,2)" returns
            // CreateNumberType(NUMBER, size), while "NUMBER" followed by an unrelated token
            // returns CreateNumberType(NUMBER, null).
            if (0x00u == (u & 0x01u)) { u |= 0x01u;
                p.c.Restore();
                h = kl;
                goto L0;}
            p.c.Rollback();
            J:;
            // Resets to the recorded root index so STRING is tried from the same starting token.
            p.c.Reset(f);
            goto R;
            L0:;
            p.c.SyncParent();
            return this.CreateNumberType(y, h);
            R:;
            Token ru = null;
            SqlDataTypeSize k = null;
            SqlDataTypeSize rst = null;
            var ss = rst;
            // STRING repeats the NUMBER pattern with bit 0x02 and its own snapshot ss, so the two
            // optional-size alternatives do not share state.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (!p.c.MoveNext()) {goto y;}
                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._STRING, this, default(RObjectType)))) { this.MλFailed(p.c.Value); goto y;}
                else { this.MλMatched(p.c.Value);
                    ru = p.c.Value;
                    p.c.Save();
                    u &= ~0x02u;
                    rst = ss; p.c.Save();
                    {
                    var palpablerex3 = p.c.CreateFragment();
                    k = this.DataTypeSize(in palpablerex3);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(k)) {p.c.Rollback();} else
                    {p.c.Sync();
                        p.c.Commit();
                        if (k is not null) {var ks = k;
                            rst = ks;
                            goto L1;}}}}}
            if (0x00u == (u & 0x02u)) { u |= 0x02u;
                p.c.Restore();
                rst = ss;
                goto L1;}
            p.c.Rollback();
            y:;
            p.c.Reset(f);
            goto L4;
            L1:;
            p.c.SyncParent();
            // rst is either the parsed size or null from the fallback; ru is the STRING token.
            return this.CreateStringType(ru, rst);
            L4:;
            Token d = null;
            SqlDataTypeSize g = null;
            SqlDataTypeSize rss = null;
            var t = rss;
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (!p.c.MoveNext()) {goto I;}
                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._TEXT, this, default(RObjectType)))) { this.MλFailed(p.c.Value); goto I;}
                else { this.MλMatched(p.c.Value);
                    d = p.c.Value;
                    p.c.Save();
                    // TEXT uses bit 0x04 with the same optional-size handling as NUMBER and
                    // STRING.
                    u &= ~0x04u;
                    rss = t; p.c.Save();
                    {
                    var palpablerex5 = p.c.CreateFragment();
                    g = this.DataTypeSize(in palpablerex5);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(g)) {p.c.Rollback();} else
                    {p.c.Sync();
                        p.c.Commit();
                        if (g is not null) {var rsss = g;
                            rss = rsss;
                            goto L2;}}}}}
            if (0x00u == (u & 0x04u)) { u |= 0x04u;
                p.c.Restore();
                rss = t;
                goto L2;}
            p.c.Rollback();
            I:;
            p.c.Reset(f);
            goto L5;
            L2:;
            p.c.SyncParent();
            // Reached either with a parsed size or with rss reset to null by the fallback.
            return this.CreateTextType(d, rss);
            L5:;
            Token v = null;
            Token rt = null;
            SqlDataType kr = null;
            SqlDataType is1 = null;
            Token jo = null;
            // kk is a snapshot of the three optional parts as they stand before the parenthesised
            // inner type is attempted. All three are null at that point, so restoring from kk
            // clears any LPAR token captured by a partial match.
            var kk = new {rpar = jo, innerType = is1, lpar = rt};
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (!p.c.MoveNext()) {goto F;}
                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._ARRAY, this, default(RObjectType)))) { this.MλFailed(p.c.Value); goto F;}
                else { this.MλMatched(p.c.Value);
                    v = p.c.Value;
                    p.c.Save();
                    // When no token follows ARRAY, the bit is set and the bare ARRAY is returned
                    // at once with all three optional parts null.
                    if (!p.c.MoveNext()){ u |= 0x08u; goto D;}
                    u &= ~0x08u;
                    kk = new {rpar = jo, innerType = is1, lpar = rt};
                    //should there be an inner type
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        rt = p.c.Value;
                        p.c.Save();
                        {
                        var palpablerex12 = p.c.CreateFragment();
                        // The inner type is parsed by a recursive call to this same method, so
                        // nesting such as "ARRAY(ARRAY(NUMBER))" builds an array node inside an
                        // array node.
                        kr = this.Type(in palpablerex12);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataType>(kr)) {p.c.Rollback();} else
                        {p.c.Sync();
                            p.c.Commit();
                            is1 = kr;
                            // The closing parenthesis must follow the inner type; a missing RPAR
                            // fails the whole parenthesised tail rather than just that token.
                            if (p.c.MoveNext())
                            {
                                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                                else { this.MλMatched(p.c.Value);
                                    jo = p.c.Value;
                                    goto D;}}}}}}}
            // If LPAR, the inner type or RPAR fails, the position saved after ARRAY is restored
            // and lpar, innerType and rpar are reset from kk. For example, "ARRAY(NUMBER" with no
            // RPAR still yields CreateArrayType(ARRAY, null, null, null).
            if (0x00u == (u & 0x08u)) {p.c.Restore(); u |= 0x08u;
                jo = kk.rpar;
                is1 = kk.innerType;
                rt = kk.lpar;
                goto D;}
            p.c.Rollback();
            F:;
            p.c.Reset(f);
            goto pa;
            D:;
            p.c.SyncParent();
            // rt, is1 and jo are either all set by a full "( type )" match or all null.
            return this.CreateArrayType(v, rt, is1, jo);
            pa:;
            Token jp = null;
            SqlParameterList c = null;
            SqlParameterList jw = null;
            var u1 = jw;
            // OBJECT takes an optional parameter list under bit 0x10; when the list fails, jw is
            // reset to null and OBJECT alone is accepted.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (!p.c.MoveNext()) {goto D1;}
                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._OBJECT, this, default(RObjectType)))) { this.MλFailed(p.c.Value); goto D1;}
                else { this.MλMatched(p.c.Value);
                    jp = p.c.Value;
                    p.c.Save();
                    u &= ~0x10u;
                    jw = u1; p.c.Save();
                    {
                    var palpablerex15 = p.c.CreateFragment();
                    c = this.ParameterList(in palpablerex15);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlParameterList>(c)) {p.c.Rollback();} else
                    {p.c.Sync();
                        p.c.Commit();
                        jw = c;
                        goto D2;}}}}
            if (0x00u == (u & 0x10u)) { u |= 0x10u;
                p.c.Restore();
                jw = u1;
                goto D2;}
            p.c.Rollback();
            D1:;
            p.c.Reset(f);
            goto D3;
            D2:;
            p.c.SyncParent();
            // jw is null for a bare OBJECT and otherwise holds the parsed list.
            return this.CreateObjectType(jp, jw);
            D3:;
            //geo
            Token us = null;
            // GEOGRAPHY, GEOMETRY, RESULTSET and EXCEPTION each match a single keyword with no
            // optional tail, so they need no bit in u and no Save.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (p.c.MoveNext())
                {
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._GEOGRAPHY, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        us = p.c.Value;
                        goto D4;}}}
            p.c.Reset(f);
            goto D5;
            D4:;
            p.c.SyncParent();
            // The node is built from the keyword token alone.
            return this.CreateGeospatialType(us);
            D5:;
            Token travel = null;
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (p.c.MoveNext())
                {
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._GEOMETRY, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        travel = p.c.Value;
                        goto dmg;}}}
            p.c.Reset(f);
            goto dmf;
            dmg:;
            p.c.SyncParent();
            // Same single-keyword shape as GEOGRAPHY, using its own local so each alternative's
            // token stays separate.
            return this.CreateGeometryType(travel);
            dmf:;
            Token zoo = null;
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (p.c.MoveNext())
                {
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._RESULTSET, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        zoo = p.c.Value;
                        goto rps;}}}
            p.c.Reset(f);
            goto rpr;
            rps:;
            p.c.SyncParent();
            // RESULTSET returns a type node carrying only its keyword token.
            return this.CreateResultsetType(zoo);
            rpr:;
            Token rppp = null;
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (p.c.MoveNext())
                {
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._EXCEPTION, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        rppp = p.c.Value;
                        goto rv2;}}}
            p.c.Reset(f);
            goto rv3;
            rv2:;
            p.c.SyncParent();
            // EXCEPTION is the last single-keyword form before the DOUBLE sub-rule.
            return this.CreateExceptionType(rppp);
            rv3:;
            SqlDataType rv4 = null;
            SqlDataType B = null;
            // DOUBLE is delegated to the private CreateDoubleType sub-rule, which runs on its own
            // child fragment so that its cursor work can be rolled back like any other sub-rule.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                p.c.Save();
                {
                var palpablerex12 = p.c.CreateFragment();
                rv4 = this.CreateDoubleType(in palpablerex12);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataType>(rv4)) {p.c.Rollback();} else
                {p.c.Sync();
                    p.c.Commit();
                    B = rv4;
                    goto rv5;}}}
            p.c.Reset(f);
            goto Q;
            rv5:;
            p.c.SyncParent();
            // B holds the type built by the DOUBLE sub-rule and is returned unchanged.
            return B;
            Q:;
            Token recreated = null;
            SqlParameterList ryy = null;
            SqlParameterList mmw = null;
            var ttw = mmw;//hacky way to reset to null if list fails (if cannot find this type)
            // TABLE mirrors OBJECT with bit 0x20. A failed parameter list resets mmw to null and
            // TABLE alone is accepted.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (!p.c.MoveNext()) {goto Q1;}
                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType)))) { this.MλFailed(p.c.Value); goto Q1;}
                else { this.MλMatched(p.c.Value);
                    recreated = p.c.Value;
                    p.c.Save();
                    u &= ~0x20u;
                    mmw = ttw; p.c.Save();
                    {
                    var palpablerex15 = p.c.CreateFragment();
                    ryy = this.ParameterList(in palpablerex15);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlParameterList>(ryy)) {p.c.Rollback();} else
                    {p.c.Sync();
                        p.c.Commit();
                        mmw = ryy;
                        goto Q2;}}}}
            if (0x00u == (u & 0x20u)) { u |= 0x20u;
                p.c.Restore();
                mmw = ttw;
                goto Q2;}
            p.c.Rollback();
            Q1:;
            p.c.Reset(f);
            goto Q3;
            Q2:;
            p.c.SyncParent();
            // The TABLE form is turned into a function-returns-table node rather than a plain data
            // type.
            return this.CreateFunctionReturnsTable(recreated, mmw);
            Q3:;
            SqlUserDefinedType reg = null;
            SqlUserDefinedType res = null;
            // A user-defined name is tried only after every keyword form has failed, so keyword
            // types take priority over names.
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                p.c.Save();
                {
                var palpablerex4 = p.c.CreateFragment();
                reg = this.UserDefinedType(in palpablerex4);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUserDefinedType>(reg)) {p.c.Rollback();} else
                {p.c.Sync();
                    p.c.Commit();
                    res = reg;
                    goto Q4;}}}
            p.c.Reset(f);
            goto Q5;
            Q4:;
            p.c.SyncParent();
            // res is the node returned by UserDefinedType, which is the only source of
            // user-defined types in this method.
            return res;
            Q5:;
            // base.Type is reached only when every alternative above has failed, including
            // UserDefinedType.
            return base.Type(in s);
        }
        /// <summary>
        /// Parses a possibly qualified name through NameSeq, which fills the two lists a and o and
        /// is passed InvalidUdtTypes. Whatever NameSeq rejects through that argument is what can
        /// still reach base.Type from the Type method.
        /// </summary>
        protected override SqlUserDefinedType UserDefinedType(in Fragment<Token> s)
        {
            var p = new CursorForFragment<Token>();
            int f = 0;
            IList<Token> a = null;
            IList<Token> o = null;
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                p.c.Save();
                {
                var palpablerex2 = p.c.CreateFragment();
                // NameSeq returns a nullable bool, so the Nullable fail test is used here instead
                // of the reference-type test used elsewhere.
                if(!FailTest.Nullable.MatcherOps.MλIsFail<bool>(this.NameSeq(in palpablerex2, out a, out o, this.InvalidUdtTypes))) { p.c.Sync();
                    p.c.Commit();
                    goto r1;}}
                p.c.Rollback();}
            p.c.Reset(f);
            goto r2;
            r1:;
            p.c.SyncParent();
            // The two lists from NameSeq are combined into one name before being wrapped as a
            // user-defined type.
            return this.CreateUserDefinedType(this.CreateName(a, o));
            r2:;
            // Null signals failure to the Type method, which then resets and falls through to
            // base.Type.
            return null;
        }
        /// <summary>
        /// Requires a DOUBLE token; the following token is only inspected. Both outcomes of the
        /// PRECISION check jump to r1, so DOUBLE is accepted whether or not PRECISION follows. Null
        /// is returned only when no token is present or the token is not DOUBLE.
        /// </summary>
        private SqlDataType CreateDoubleType(in Fragment<Token> s)
        {
            var p = new CursorForFragment<Token>();
            uint u = 0x00;
            int q = 0;
            Token a = null;
            Token rd = null;
            if (s.MλAlloc(ref p))
            {
                q = p.c.RootIndex;
                if (p.c.MoveNext())
                {
                    if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._DOUBLE, this, default(RObjectType)))) { this.MλFailed(p.c.Value); }
                    else { this.MλMatched(p.c.Value);
                        // GetRelativeItem with offset 1 reads the following token into a. If no
                        // following token exists, the bare DOUBLE is accepted.
                        if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Token>(ref p.c, 1, ref a))
                        {
                            u &= ~0x01u;
                            // A token other than PRECISION is reported through MλFailed but still
                            // leads to r1, so the DOUBLE type is built anyway.
                            if (!((a != null) && a.MλMatch<RObjectType>(Tokens._PRECISION, this, default(RObjectType)))) { this.MλFailed(a); goto r1;}
                            else { this.MλMatched(a);}}
                        else { goto r1; }}}}
            p.c.Reset(q);
            goto r2;
            r1:;
            // rd is taken from the cursor's current value at success, not from a, and is the token
            // passed to the node builder.
            rd = p.c.Value;
            p.c.SyncParent();
            // This calls the overload that takes a token, not the fragment-based method it is
            // written in.
            return this.CreateDoubleType(rd);
            r2:;
            // Null lets the caller's fail test reject this sub-rule and roll its cursor back.
            return null;
        }
        /// <summary>
        /// Adds TIMESTAMP_TZ with an optional size ahead of the base date-time rule. Every other
        /// input goes to base.DateTime, after the cursor is reset to the recorded start.
        /// </summary>
        protected override SqlDateTime DateTime(in Fragment<Token> s)
        {
            var p = new CursorForFragment<Token>();
            uint u = 0x00;
            int f = 0;
            Token y = null;
            SqlDataTypeSize hr = null;
            SqlDataTypeSize h = null;
            var kl = h;
            if (s.MλAlloc(ref p))
            {
                f = p.c.RootIndex;
                if (!p.c.MoveNext()){goto J;}
                // The flow is the same as the NUMBER alternative in Type: match the keyword, clear
                // bit 0x01, then try DataTypeSize.
                if (!((p.c.Value != null) && p.c.Value.MλMatch<RObjectType>(Tokens._TIMESTAMP_TZ, this, default(RObjectType)))) { this.MλFailed(p.c.Value); goto J;}
                else { this.MλMatched(p.c.Value);
                    y = p.c.Value;
                    p.c.Save();
                    u &= ~0x01u;
                    h = kl; p.c.Save();
                    {
                    var palpablerex1 = p.c.CreateFragment();
                    hr = this.DataTypeSize(in palpablerex1);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(hr)) {p.c.Rollback();} else
                    {p.c.Sync();
                        p.c.Commit();
                        h = hr;
                        goto kl1;}}}}
            // A failed size restores the position saved after TIMESTAMP_TZ and resets h to null,
            // so a bare TIMESTAMP_TZ is still accepted.
            if (0x00u == (u & 0x01u)) { u |= 0x01u;
                p.c.Restore();
                h = kl;
                goto kl1;}
            p.c.Rollback();
            J:;
            p.c.Reset(f);
            goto kl2;
            kl1:;
            p.c.SyncParent();
            // h is the parsed size or null; y is the TIMESTAMP_TZ token.
            return this.CreateTimestampTz(y, h);
            kl2:;
            // Reached only when TIMESTAMP_TZ was not the current token.
            return base.DateTime(in s);
        }
    }
}
