/*
 * Parses an EXPORT top-level statement, and two helper rules, by ordered choice with backtracking
 * over token fragments. Each rule allocates a cursor on its input fragment and tries its
 * alternatives in a fixed order. It returns the node built by the first alternative that fully
 * matches, or null after resetting the cursor to its start index. Sub-rules such as File,
 * DeferLimit, FilePath and DeferTransOrDeferLimit get a fragment created at the current position;
 * on success the cursor is synced and committed, and on failure it is rolled back. Optional tokens
 * rely on bits in a local flags word that record which choices were already tried, so the
 * goto-driven retries end once every choice is used up.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.T12Data.Script.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using FF = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser: BaseParser<TdsSource>
    {
        /// <summary>
        /// Tries two alternatives in order. The first is an optional BOM or NOBOM token followed by
        /// a DEFERTRANS token, built by CreateDeferTransL. The second is the same optional token
        /// followed by the DeferLimit sub-rule, built by CreateDeferTLimit. Bits 0b1 and 0b10 track
        /// the first alternative's retries and bits 0b100 and 0b1000 the second's, so one
        /// alternative's state never disturbs the other's.
        /// </summary>
        private TdsDeferTransOrDeferLimit DeferTransOrDeferLimit(in Fragment<Token> s){
            CursorForFragment<Token> cursor = default;
            // savedBom keeps bom's value from before the optional slot, so the retry without a
            // token can put it back (null here).
            uint flags = 0; int start = 0; Token bom = null; Token deferTrans = null; Token savedBom = bom;
            if(!s.MλAlloc(ref cursor)) goto L2;
            start = cursor.c.RootIndex;
            cursor.c.Save();
            // With no token left, the optional slot is taken as empty at once; bit 0b10 records
            // that the absent choice is in use, so a later failure gives up instead of retrying.
            if(!cursor.c.MoveNext()) { cursor.c.Restore(); flags |= 0b10; goto L1;}
            // Clearing bits 0b10 and 0b1 resets both retry markers before BOM, the first choice,
            // is tested.
            flags &= 0xFFFFFFFD;
            savedBom = bom;
            flags &= 0xFFFFFFFE;
            // A token other than BOM jumps to L3, which tries NOBOM on the same token and then the
            // absent choice.
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BOM, this, default))) { this.MλFailed(cursor.c.Value); goto L3;}
            this.MλMatched(cursor.c.Value);
            // Reached from a BOM match or, by goto, from a NOBOM match; either token is kept as
            // bom.
            L0:
            bom = cursor.c.Value;
            // DEFERTRANS must follow whatever the optional slot consumed; a match jumps to L5,
            // otherwise control falls into L2 to backtrack.
            L1:
            if(cursor.c.MoveNext()){ if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEFERTRANS, this, default))) this.MλFailed(cursor.c.Value); else {
            this.MλMatched(cursor.c.Value);
            deferTrans = cursor.c.Value;
            goto L5;}}
            // Once the absent choice (bit 0b10) has also failed, nothing is left and the first
            // alternative is rolled back; otherwise restore and try the next optional choice.
            L2:
            if ((flags & 0b10) != 0){ cursor.c.Rollback(); goto L4;}
            cursor.c.Restore();
            // The choices run BOM, then NOBOM (bit 0b1), then no token (bit 0b10). Example: for
            // tokens NOBOM DEFERTRANS, BOM fails, NOBOM matches here, L0 stores it, L1 matches
            // DEFERTRANS, and CreateDeferTransL gets both tokens.
            L3:
            if ((flags & 0b1) == 0){
                flags |= 0b1;
                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOBOM, this, default)) { this.MλMatched(cursor.c.Value); goto L0;}
                this.MλFailed(cursor.c.Value);}
            if ((flags & 0b10) == 0) { flags |= 0b10; cursor.c.Restore();
                bom = savedBom;
                goto L1;}
            cursor.c.Rollback();
            L4:
            cursor.c.Reset(start); goto L6;
            L5:
            cursor.c.SyncParent(); return CreateDeferTransL(bom, deferTrans);
            L6:
            Token limitBom = null; TdsDeferLimit limitResult = null; TdsDeferLimit deferLimit = null; Token savedLimitBom = limitBom;
            if(!s.MλAlloc(ref cursor)) goto L9;
            start = cursor.c.RootIndex;
            cursor.c.Save();
            if(!cursor.c.MoveNext()) { cursor.c.Restore(); flags |= 0b1000; goto L8;}
            flags &= 0xFFFFFFF7;
            savedLimitBom = limitBom;
            flags &= 0xFFFFFFFB;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BOM, this, default))) { this.MλFailed(cursor.c.Value); goto L10;}
            this.MλMatched(cursor.c.Value);
            L7:
            limitBom = cursor.c.Value;
            L8:
            cursor.c.Save();
            // DeferLimit sees only the tokens after the optional slot; when its result fails, the
            // position is rolled back and control falls into L9 to try the next optional choice.
            Fragment<Token> limitFragment = cursor.c.CreateFragment();
            limitResult = DeferLimit(in limitFragment);
            if (FF.MλIsFail(limitResult)) cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                deferLimit = limitResult; goto L12;
            }
            L9:
            if ((flags & 0b1000) != 0){ cursor.c.Rollback(); goto L11;}
            cursor.c.Restore();
            L10:
            if ((flags & 0b100) == 0){
                flags |= 0b100;
                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOBOM, this, default)) { this.MλMatched(cursor.c.Value); goto L7;}
                this.MλFailed(cursor.c.Value);}
            if ((flags & 0b1000) == 0) { flags |= 0b1000; cursor.c.Restore();
                limitBom = savedLimitBom;
                goto L8;}
            cursor.c.Rollback();
            L11:
            cursor.c.Reset(start); goto L13;
            L12:
            cursor.c.SyncParent(); return CreateDeferTLimit(limitBom, deferLimit);
            L13:
            return null;}

        /// <summary>
        /// Matches the EXPORT keyword, then parses the rest with the three-argument overload,
        /// passing point and the EXPORT token along. If either step fails, the cursor is reset to
        /// start and null is returned.
        /// </summary>
        private ITdsScriptTopLevelStatement ExportStatement(in Fragment<Token> s, Token point){
            CursorForFragment<Token> cursor = default;
            int start = 0; Token export = null; ITdsScriptTopLevelStatement result = null; ITdsScriptTopLevelStatement statement = null;
            if(s.MλAlloc(ref cursor)){
                start = cursor.c.RootIndex;
                if(cursor.c.MoveNext()){ if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXPORT, this, default))) this.MλFailed(cursor.c.Value); else {
                this.MλMatched(cursor.c.Value);
                export = cursor.c.Value;
                // The overload gets only the tokens after EXPORT, and its progress is committed
                // into this cursor only when it returns a result that is not a failure.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                result = ExportStatement(in fragment, point, export);
                if (FF.MλIsFail(result)) cursor.c.Rollback();
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    statement = result; goto L0;
                }}}}
            cursor.c.Reset(start); goto L1;
            L0:
            cursor.c.SyncParent(); return statement;
            L1:
            return null;
        }

        /// <summary>
        /// Tries seven alternatives in order and returns the first that matches: DATA with File;
        /// INDICDATA with an optional defer clause and File; REPORT with optional BOM and EJECT
        /// slots and File; DIF with optional BOM and DATALABELS slots and File; a bare File; RESET;
        /// and OUT_DIR or S_SYSTEM with an optional EQ and a FilePath. Because the bare File comes
        /// before RESET, the RESET form is reached only when File rejects the tokens. Each
        /// alternative uses its own bits of flags, so bits left by an earlier failed alternative
        /// have no effect on later ones.
        /// </summary>
        private ITdsScriptTopLevelStatement ExportStatement(in Fragment<Token> s, Token point, Token export){
            CursorForFragment<Token> cursor = default;
            uint flags = 0; int start = 0; Token data = null; TdsFileOrDdName dataFileResult = null; TdsFileOrDdName dataFile = null;
            Fragment<Token> fragment;
            if(s.MλAlloc(ref cursor)){
                start = cursor.c.RootIndex;
                if(cursor.c.MoveNext()){ if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DATA, this, default))) this.MλFailed(cursor.c.Value); else {
                this.MλMatched(cursor.c.Value);
                data = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                dataFileResult = File(in fragment);
                if (FF.MλIsFail(dataFileResult)) cursor.c.Rollback();
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    dataFile = dataFileResult; goto L0;
                }}}}
            // The cursor is reset before each next alternative, so that alternative starts again
            // at the first token after EXPORT.
            cursor.c.Reset(start); goto L1;
            L0:
            cursor.c.SyncParent(); return CreateExportData(point, export, data, dataFile);
            L1:
            Token indicData = null; TdsDeferTransOrDeferLimit deferResult = null; TdsDeferTransOrDeferLimit defer = null; TdsFileOrDdName indicFileResult = null; TdsFileOrDdName indicFile = null; TdsDeferTransOrDeferLimit savedDefer = defer;
            if(!s.MλAlloc(ref cursor)) goto L3;
            start = cursor.c.RootIndex;
            if(!cursor.c.MoveNext()) goto L4;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDICDATA, this, default))) { this.MλFailed(cursor.c.Value); goto L4;}
            this.MλMatched(cursor.c.Value);
            indicData = cursor.c.Value;
            // L3 restores to this checkpoint when the parse with a defer clause fails, so File can
            // be tried straight after INDICDATA.
            cursor.c.Save();
            flags &= 0xFFFFFFFE;
            savedDefer = defer;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            deferResult = DeferTransOrDeferLimit(in fragment);
            // A failed defer clause skips to L3, which retries File with the clause absent.
            if (FF.MλIsFail(deferResult)) { cursor.c.Rollback(); goto L3;}
            cursor.c.Sync();
            cursor.c.Commit();
            defer = deferResult;
            // Example: INDICDATA BOM DEFERTRANS followed by a file builds the clause with
            // CreateDeferTransL and then calls File here. If File fails, L3 restores to just after
            // INDICDATA and tries File once more with defer back to null.
            L2:
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            indicFileResult = File(in fragment);
            if (FF.MλIsFail(indicFileResult)) cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                indicFile = indicFileResult; goto L5;
            }
            // Bit 0b1 allows only one retry without the clause; a second failure rolls back and
            // resets.
            L3:
            if ((flags & 0b1) == 0){
                flags |= 0b1;
                cursor.c.Restore();
                defer = savedDefer;
                goto L2;}
            cursor.c.Rollback();
            L4:
            cursor.c.Reset(start); goto L6;
            L5:
            cursor.c.SyncParent(); return CreateExportIndicData(point, export, indicData, defer, indicFile);
            L6:
            Token report = null; Token reportBom = null; Token eject = null; TdsFileOrDdName reportFileResult = null; TdsFileOrDdName reportFile = null; Token savedEject = eject; Token savedReportBom = reportBom;
            // REPORT is followed by two optional slots, each taking its keyword, the NO form, or
            // nothing. Backtracking runs through the EJECT choices inside each BOM choice, so up
            // to nine combinations are tried before File is given up.
            if(!s.MλAlloc(ref cursor)) goto L11;
            start = cursor.c.RootIndex;
            if(!cursor.c.MoveNext()) goto L15;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REPORT, this, default))) { this.MλFailed(cursor.c.Value); goto L15;}
            this.MλMatched(cursor.c.Value);
            report = cursor.c.Value;
            cursor.c.Save();
            // The BOM slot uses bit 0b1000 for NOBOM and 0b10000 for absent; the EJECT slot uses
            // 0b10 and 0b100 the same way.
            if(!cursor.c.MoveNext()) { cursor.c.Restore(); flags |= 0b10000; goto L8;}
            flags &= 0xFFFFFFEF;
            savedReportBom = reportBom;
            flags &= 0xFFFFFFF7;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BOM, this, default))) { this.MλFailed(cursor.c.Value); goto L14;}
            this.MλMatched(cursor.c.Value);
            L7:
            reportBom = cursor.c.Value;
            L8:
            cursor.c.Save();
            if(!cursor.c.MoveNext()) { cursor.c.Restore(); flags |= 0b100; goto L10;}
            flags &= 0xFFFFFFFB;
            savedEject = eject;
            flags &= 0xFFFFFFFD;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EJECT, this, default))) { this.MλFailed(cursor.c.Value); goto L12;}
            this.MλMatched(cursor.c.Value);
            L9:
            eject = cursor.c.Value;
            L10:
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            reportFileResult = File(in fragment);
            if (FF.MλIsFail(reportFileResult)) cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                reportFile = reportFileResult; goto L16;
            }
            // When File fails and the EJECT slot has already used its absent choice, control moves
            // on to the BOM slot at L13; otherwise it restores and tries the next EJECT choice.
            L11:
            if ((flags & 0b100) != 0){ cursor.c.Rollback(); goto L13;}
            cursor.c.Restore();
            // Example: with REPORT NOBOM and a file name, BOM fails, NOBOM matches at L14 and
            // jumps to L7. The name is neither EJECT nor NOEJECT, so the absent choice restores,
            // clears eject and lets File parse the name, giving CreateExportReport with eject
            // null.
            L12:
            if ((flags & 0b10) == 0){
                flags |= 0b10;
                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOEJECT, this, default)) { this.MλMatched(cursor.c.Value); goto L9;}
                this.MλFailed(cursor.c.Value);}
            if ((flags & 0b100) == 0) { flags |= 0b100; cursor.c.Restore();
                eject = savedEject;
                goto L10;}
            cursor.c.Rollback();
            // The BOM slot advances only after the EJECT slot has used all its choices; when the
            // absent BOM choice also fails, the REPORT alternative is abandoned.
            L13:
            if ((flags & 0b10000) != 0){ cursor.c.Rollback(); goto L15;}
            cursor.c.Restore();
            L14:
            if ((flags & 0b1000) == 0){
                flags |= 0b1000;
                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOBOM, this, default)) { this.MλMatched(cursor.c.Value); goto L7;}
                this.MλFailed(cursor.c.Value);}
            if ((flags & 0b10000) == 0) { flags |= 0b10000; cursor.c.Restore();
                reportBom = savedReportBom;
                goto L8;}
            cursor.c.Rollback();
            L15:
            cursor.c.Reset(start); goto L17;
            L16:
            cursor.c.SyncParent(); return CreateExportReport(point, export, report, reportBom, eject, reportFile);
            L17:
            Token dif = null; Token difBom = null; Token dataLabels = null; TdsFileOrDdName difFileResult = null; TdsFileOrDdName difFile = null; Token savedDataLabels = dataLabels; Token savedDifBom = difBom;
            // DIF has an optional BOM/NOBOM slot (bits 0b1000000 and 0b10000000) and an optional
            // DATALABELS token with no negative form, so that second slot has only two choices,
            // marked by bit 0b100000.
            if(!s.MλAlloc(ref cursor)) goto L21;
            start = cursor.c.RootIndex;
            if(!cursor.c.MoveNext()) goto L23;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DIF, this, default))) { this.MλFailed(cursor.c.Value); goto L23;}
            this.MλMatched(cursor.c.Value);
            dif = cursor.c.Value;
            cursor.c.Save();
            if(!cursor.c.MoveNext()) { cursor.c.Restore(); flags |= 0b10000000; goto L19;}
            flags &= 0xFFFFFF7F;
            savedDifBom = difBom;
            flags &= 0xFFFFFFBF;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BOM, this, default))) { this.MλFailed(cursor.c.Value); goto L22;}
            this.MλMatched(cursor.c.Value);
            L18:
            difBom = cursor.c.Value;
            L19:
            cursor.c.Save();
            // With no token after the BOM slot, DATALABELS is marked absent at once and File is
            // tried directly.
            if(!cursor.c.MoveNext()) flags |= 0b100000; else {
            flags &= 0xFFFFFFDF;
            savedDataLabels = dataLabels;
            // A token other than DATALABELS jumps to L21, which restores and retries File with
            // dataLabels cleared.
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DATALABELS, this, default))) { this.MλFailed(cursor.c.Value); goto L21;}
            this.MλMatched(cursor.c.Value);
            dataLabels = cursor.c.Value;}
            L20:
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            difFileResult = File(in fragment);
            if (FF.MλIsFail(difFileResult)) cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                difFile = difFileResult; goto L24;
            }
            L21:
            if ((flags & 0b100000) == 0){
                cursor.c.Restore();
                flags |= 0b100000;
                dataLabels = savedDataLabels;
                goto L20;}
            cursor.c.Rollback();
            if ((flags & 0b10000000) != 0){ cursor.c.Rollback(); goto L23;}
            cursor.c.Restore();
            L22:
            if ((flags & 0b1000000) == 0){
                flags |= 0b1000000;
                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOBOM, this, default)) { this.MλMatched(cursor.c.Value); goto L18;}
                this.MλFailed(cursor.c.Value);}
            if ((flags & 0b10000000) == 0) { flags |= 0b10000000; cursor.c.Restore();
                difBom = savedDifBom;
                goto L19;}
            cursor.c.Rollback();
            L23:
            cursor.c.Reset(start); goto L25;
            L24:
            cursor.c.SyncParent(); return CreateExportDif(point, export, dif, difBom, dataLabels, difFile);
            L25:
            TdsFileOrDdName plainFileResult = null; TdsFileOrDdName plainFile = null;
            // A bare file reference with no leading keyword, tried only after all the keyword
            // forms above have failed.
            if(s.MλAlloc(ref cursor)){
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                plainFileResult = File(in fragment);
                if (FF.MλIsFail(plainFileResult)) cursor.c.Rollback();
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    plainFile = plainFileResult; goto L26;
                }}
            cursor.c.Reset(start); goto L27;
            L26:
            cursor.c.SyncParent(); return CreateExportFile(point, export, plainFile);
            L27:
            Token reset = null;
            // A lone RESET token, reached only when the bare File alternative has rejected these
            // tokens.
            if(s.MλAlloc(ref cursor)){
                start = cursor.c.RootIndex;
                if(cursor.c.MoveNext()){ if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RESET, this, default))) this.MλFailed(cursor.c.Value); else {
                this.MλMatched(cursor.c.Value);
                reset = cursor.c.Value;
                goto L28;}}}
            cursor.c.Reset(start); goto L29;
            L28:
            cursor.c.SyncParent(); return CreateExportReset(point, export, reset);
            L29:
            Token name = null; Token eq = null; TdsPath pathResult = null; TdsPath path = null; Token savedEq = eq;
            // The name slot accepts OUT_DIR first and S_SYSTEM second (bit 0x200). Unlike the
            // other optional slots it has no absent choice, so the alternative fails if neither
            // token matches.
            if(!s.MλAlloc(ref cursor)) goto L32;
            start = cursor.c.RootIndex;
            if(!cursor.c.MoveNext()) goto L34;
            cursor.c.Save();
            flags &= 0xFFFFFDFF;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OUT_DIR, this, default))) { this.MλFailed(cursor.c.Value); goto L33;}
            this.MλMatched(cursor.c.Value);
            L30:
            name = cursor.c.Value;
            cursor.c.Save();
            // EQ is optional; bit 0x100 marks the retry with eq cleared, reached when EQ does not
            // match or when FilePath fails after it.
            if(!cursor.c.MoveNext()) flags |= 0x100; else {
            flags &= 0xFFFFFEFF;
            savedEq = eq;
            if(!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQ, this, default))) { this.MλFailed(cursor.c.Value); goto L32;}
            this.MλMatched(cursor.c.Value);
            eq = cursor.c.Value;}
            L31:
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // Example: OUT_DIR = followed by a path passes the EQ token to
            // CreateExportWithUserDefineName. With OUT_DIR directly followed by the path, EQ
            // fails, the cursor restores, and FilePath runs with eq null.
            pathResult = FilePath(in fragment, false, true);
            if (FF.MλIsFail(pathResult)) cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                path = pathResult; goto L35;
            }
            L32:
            if ((flags & 0x100) == 0){
                cursor.c.Restore();
                flags |= 0x100;
                eq = savedEq;
                goto L31;}
            cursor.c.Rollback(); cursor.c.Restore();
            // Once S_SYSTEM has also been tried, the alternative rolls back and resets.
            L33:
            if ((flags & 0x200) == 0){
                flags |= 0x200;
                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._S_SYSTEM, this, default)) { this.MλMatched(cursor.c.Value); goto L30;}
                this.MλFailed(cursor.c.Value);}
            cursor.c.Rollback();
            L34:
            cursor.c.Reset(start); goto L36;
            L35:
            cursor.c.SyncParent(); return CreateExportWithUserDefineName(point, export, name, eq, path);
            // No export form matched, and the cursor was already reset to start.
            L36:
            return null;}

        /// <summary>
        /// Matches exactly one STRINGCON token and converts it with ToLiteral; any other token, or
        /// an empty fragment, resets the cursor to the start index and returns null.
        /// </summary>
        private TdsLiteral LiteralName(in Fragment<Token> s){
            CursorForFragment<Token> a = default;
            int b = 0; Token c = null;
            if(s.MλAlloc(ref a)){
                b = a.c.RootIndex;
                if(a.c.MoveNext()){ if(!(a.c.Value != null && a.c.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default))) this.MλFailed(a.c.Value); else {
                this.MλMatched(a.c.Value);
                c = a.c.Value;
                goto L0;}}}
            a.c.Reset(b); goto L1;
            L0:
            a.c.SyncParent(); return ToLiteral(c);
            L1:
            return null;}
    }
}
