using System;
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<TdsSource>, IScriptParser
{


    #region Common

    protected virtual TdsCommonImportFormatTrim CreateCommonImportFormatTrim(Token tktrim, TdsCommonTrimOption to)
    {
        return new TdsCommonImportFormatTrim(
            ToKeyword(tktrim, Keyword.TRIM),
            to
            );
    }
    protected virtual TdsOptionalYesKeyword ToOptionalYesKeyword(Token tk)
    {
        // A null token means the OPTIONAL/YES keyword was not present, and null is returned.
        if (tk == null)
        {
            return null;
        }
        OptionalYes oy;
        if (tk.kind == Tokens._OPTIONAL)
        {
            oy = OptionalYes.OPTIONAL;
        }
        else if (tk.kind == Tokens._YES)
        {
            oy = OptionalYes.YES;
        }
        else
        {
            // Only OPTIONAL and YES are accepted; any other token kind throws rather than being
            // mapped to a default.
            throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsOptionalYesKeyword(tk.val, oy, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    protected TdsCommonQuoteOptionalYes CreateCommonQuoteOptionalYes(Token tk, TdsLiteralExpr fl, TdsLiteralExpr sc)
    {
        return new TdsCommonQuoteOptionalYes(
            ToOptionalYesKeyword(tk),
            fl,
            sc);
    }
    protected TdsCommonQuoteNo CreateCommonQuoteNo(Token tkno)
    {
        return new TdsCommonQuoteNo(
            ToKeyword(tkno, Keyword.NO)
            );
    }
    protected TdsCommonImportFormatQuote CreateCommonImportFormatQuote(Token tkquote, TdsCommonQuoteOption qo)
    {
        return new TdsCommonImportFormatQuote(
            ToKeyword(tkquote, Keyword.QUOTE),
            qo
            );
    }
    protected TdsCommonImportFormatNoStop CreateCommonImportFormatNoStop(Token tk)
    {
        return new TdsCommonImportFormatNoStop(
            ToKeyword(tk, Keyword.NOSTOP)
            );
    }
    protected TdsCommonImportFormat CreateCommonImportFormat(Token tkformat, ITdsFormatSpecification fs)
    {
        return new TdsCommonImportFormat(
            ToKeyword(tkformat, Keyword.FORMAT),
            fs
            );
    }
    protected TdsCommonImportApply CreateCommonImportApply(Token tkapply, Token label, Token tkwhere, TdsExpr condition)
    {
        return new TdsCommonImportApply(
            ToKeyword(tkapply, Keyword.APPLY),
            ToIdent(label),
            ToKeyword(tkwhere, Keyword.WHERE),
            condition
            );
    }
    /// <summary>
    /// Wraps the shared import node so the ML form keeps its own node type.
    /// </summary>
    protected TdsMLImport CreateMLImport(TdsCommonImport ci)
    {
        return new TdsMLImport(
            ci);
    }
    /// <summary>
    /// Wraps the shared import node so the TP form keeps its own node type.
    /// </summary>
    protected TdsTPImport CreateTPImport(TdsCommonImport ci)
    {
        return new TdsTPImport(
            ci
            );
    }
    protected TdsCommonImport CreateCommonImport(Token point, Token tkimport, TdsCommonImportInFile infile, TdsCommonImportInModOrHoldFree inModHoldFree, IList<TdsCommonImportPart> parts, IList<TdsCommonImportApply> importApply)
    {
        // Validation runs before the node is built, so an IMPORT with repeated parts or no LAYOUT
        // throws and no node is created.
        ValidateImportParts(parts);
        return new TdsCommonImport(
            ToOperator(point),
           ToKeyword(tkimport, Keyword.IMPORT),
           infile,
           inModHoldFree,
           parts.ToSeq(),
           importApply.ToSeq()
            );
    }
    /// <summary>
    /// No es perfecto pero valida algunos casos.
    /// </summary>
    protected static void ValidateImportParts(IEnumerable<TdsCompound> compounds)
    {
        // Part kinds are compared by TypeId, so two parts of the same kind with different contents
        // still count as a duplicate.
        HashSet<int> existingCompoundIds = new HashSet<int>();
        foreach (TdsCompound c in compounds)
        {
            int typeId = c.TypeId;
            if (existingCompoundIds.Contains(typeId))
            {
                // The duplicate that is reported is the second one found, and its first token's
                // text names it in the message.
                throw new InvalidOperationException("Cannot have more than one " + c.GetStart().Text + " in IMPORT.");
            }
            existingCompoundIds.Add(typeId);
        }
        // This runs after the duplicate loop, so an IMPORT that has both a duplicate and no LAYOUT
        // reports the duplicate.
        if (!existingCompoundIds.Contains(TdsConstants.CommonImportLayoutName))
        {
            throw new InvalidOperationException("IMPORT must have a LAYOUT specification.");
        }
    }
    protected TdsCommonImportFrom CreateCommonImportFrom(Token tkfrom, Token fromValue)
    {
        return new TdsCommonImportFrom(
            ToKeyword(tkfrom, Keyword.FROM),
            ToLiteral(fromValue)
            );
    }
    protected TdsCommonImportForThru CreateCommonImportForThru(Token tkft, Token forThruValue)
    {
        return new TdsCommonImportForThru(
            ToForThruKeyword(tkft),
            ToLiteral(forThruValue)
            );
    }
    protected TdsCommonImportLayoutName CreateCommonImportLayoutName(Token tklayout, Token layoutName)
    {
        return new TdsCommonImportLayoutName(
            ToKeyword(tklayout, Keyword.LAYOUT), ToIdent(layoutName));
    }
    protected virtual TdsFormatValuesKeywords ToFormatValuesKeywords(Token tk)
    {
        // A null token stands for an absent keyword and gives null rather than an exception.
        if (tk == null)
        {
            return null;
        }
        FormatValuesKeywords nr;
        // An unmapped token kind throws instead of yielding a default keyword.
        if (!formatValuesKeywordsMap.TryGetValue(tk.kind, out nr))
        {
            throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsFormatValuesKeywords(tk.val, nr, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    protected virtual TdsCommonImportFormatNonVartext CreateCommonImportFormatNonVartext(Token tk)
    {
        return new TdsCommonImportFormatNonVartext(ToFormatValuesKeywords(tk));
    }
    protected virtual TdsCommonImportFormatVartext CreateCommonImportFormatVartext(Token tk, IList<TdsCommonImportFormatValues> fv)
    {
        return new TdsCommonImportFormatVartext(ToFormatValuesKeywords(tk), fv.ToSeq());
    }
    protected virtual TdsCommonImportFormatText CreateCommonImportFormatText(Token tt)
    {
        return new TdsCommonImportFormatText(ToKeyword(tt, Keyword.TEXT));
    }

    #endregion
    #region Logon Logoff

    /// <summary>
    /// TP and ML log-off share one common node; only the outer wrapper type differs.
    /// </summary>
    protected virtual TdsTPumpLogOff CreateTPLogOff(TdsCommonLogOff logOff)
    {
        return new TdsTPumpLogOff(logOff);
    }
    protected virtual TdsMLLogOff CreateMLLogOff(TdsCommonLogOff logOff)
    {
        return new TdsMLLogOff(logOff);
    }
    protected virtual TdsCommonLogOff CreateCommonLogOffStatement(Token point, Token logoff, Token retcode)
    {
        return new TdsCommonLogOff(
            ToOperator(point), ToKeyword(logoff, Keyword.LOGOFF), CreateLiteralExpr(retcode));
    }
    /// <summary>
    /// TP and ML log-on share one common node; only the outer wrapper type differs.
    /// </summary>
    protected virtual TdsTPumpLogOn CreateTPLogOnStatement(TdsCommonLogOn logon)
    {
        return new TdsTPumpLogOn(logon);
    }
    protected virtual TdsMLLogOn CreateMLLogOnStatement(TdsCommonLogOn logon)
    {
        return new TdsMLLogOn(logon);
    }

    #endregion

    #region Formatting Language

    protected virtual TdsFLSetSessionCharset CreateFLSetSessionCharset(Token st, Token ss, Token cs, Token chs)
    {
        return new TdsFLSetSessionCharset(
            ToKeyword(st, Keyword.SET),
            ToKeyword(ss, Keyword.SESSION),
            ToKeyword(cs, Keyword.CHARSET),
            ToLiteralExpr(chs)
            );
    }
    protected virtual TdsFLSetRecord CreateFLSetRecord(Token st, Token rc, Token srk, Token dl, Token c, TdsFLSetRecordOption op)
    {
        TdsFLDelimiterOrLiteral dolit = null;
        // DL is optional. When it is given, a DELIMITER token becomes a keyword, and any other
        // token is taken as the literal delimiter value.
        if (dl != null)
        {
            if (dl.kind == Tokens._DELIMITER)
            {
                dolit = new TdsFLDelimiterOrLiteral(ToKeyword(dl, Keyword.DELIMITER));
            }
            else
            {
                dolit = new TdsFLDelimiterOrLiteral(ToLiteralExpr(dl));
            }
        }
        return new TdsFLSetRecord(
            ToKeyword(st, Keyword.SET),
            ToKeyword(rc, Keyword.RECORD),
            ToSetRecordKeyword(srk),
            dolit,
            ToLiteralExpr(c),
            op
            );
    }
    protected virtual TdsFLDisplayErrorsSetRecordOption CreateFLDisplayErrorsSetRecordOption(Token ds, Token er, Token efn)
    {
        return new TdsFLDisplayErrorsSetRecordOption(
            ToKeyword(ds, Keyword.DISPLAY),
            ToKeyword(er, Keyword.ERRORS),
            ToLiteralExpr(efn)
            );
    }
    protected virtual TdsFLNoStopSetRecordOption CreateFLNoStopSetRecordOption(Token ns)
    {
        return new TdsFLNoStopSetRecordOption(
            ToKeyword(ns, Keyword.NOSTOP)
            );
    }
    protected virtual TdsFLTrimSetRecordOption CreateFLTrimSetRecordOption(Token tr, Token nn, Token tsrk, Token p)
    {
        // With neither a NONE token nor a trim keyword there is nothing to record, so the option
        // is left out rather than built empty.
        if (nn == null && tsrk == null)
        {
            return null;
        }
        //Trim al inicio puedo confundir con (BOTH | LEADING | TRAILING)
        //y con NONE de trim [*(NONE)]
        if (nn != null && tsrk == null)
        {
            tsrk = nn;
            nn = null;
        }
        return new TdsFLTrimSetRecordOption(
            ToKeyword(tr, Keyword.TRIM),
            ToKeyword(nn, Keyword.NONE),
            ToFLTrimSetRecordKeyword(tsrk),
            ToLiteralExpr(p)
            );
    }
    protected virtual TdsFLQuoteSetRecordOption CreateFLQuoteSetRecordOption(Token qt, Token no, Token qsrk, Token str)
    {
        // With no NO token and no quote keyword, null is returned and the quote option is left
        // out.
        if (no == null && qsrk == null)
        {
            return null;
        }
        // This follows the same pattern as trim: a lone NO is moved into the keyword slot, where
        // ToFLQuoteSetRecordKeyword maps it to QuoteSetRecordKeyword.NO.
        if (no != null && qsrk == null)
        {
            qsrk = no;
            no = null;
        }
        return new TdsFLQuoteSetRecordOption(
            ToKeyword(qt, Keyword.QUOTE),
            ToKeyword(no, Keyword.NO),
            ToFLQuoteSetRecordKeyword(qsrk),
            ToLiteralExpr(str)
            );
    }
    /// <summary>
    /// Only NO, OPTIONAL and YES are accepted; any other token kind throws.
    /// </summary>
    private TdsFLQuoteSetRecordKeyword ToFLQuoteSetRecordKeyword(Token tk)
    {
        if (tk == null)
        {
            return null;
        }
        QuoteSetRecordKeyword qsrk;
        switch (tk.kind)
        {
            case (Tokens._NO):
                qsrk = QuoteSetRecordKeyword.NO;
                break;
            case (Tokens._OPTIONAL):
                qsrk = QuoteSetRecordKeyword.OPTIONAL;
                break;
            case (Tokens._YES):
                qsrk = QuoteSetRecordKeyword.YES;
                break;
            default:
                throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsFLQuoteSetRecordKeyword(tk.val, qsrk, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    /// <summary>
    /// BOTH, LEADING, NONE and TRAILING are accepted; any other token kind throws.
    /// </summary>
    protected virtual TdsFLTrimSetRecordKeyword ToFLTrimSetRecordKeyword(Token tk)
    {
        if (tk == null)
        {
            return null;
        }
        TrimSetRecordKeyword tsrk;
        switch (tk.kind)
        {
            case (Tokens._BOTH):
                tsrk = TrimSetRecordKeyword.BOTH;
                break;
            case (Tokens._LEADING):
                tsrk = TrimSetRecordKeyword.LEADING;
                break;
            case (Tokens._NONE):
                tsrk = TrimSetRecordKeyword.NONE;
                break;
            case (Tokens._TRAILING):
                tsrk = TrimSetRecordKeyword.TRAILING;
                break;
            default:
                throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsFLTrimSetRecordKeyword(tk.val, tsrk, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    
    /// <summary>
    /// This maps token kinds to format value keywords. A token kind that is not listed here makes
    /// ToFormatValuesKeywords throw, so each new format keyword in the grammar needs an entry.
    /// </summary>
    static Dictionary<int,FormatValuesKeywords> formatValuesKeywordsMap = new Dictionary<int, FormatValuesKeywords>
    {
      {Tokens._BIG_ENDIAN, FormatValuesKeywords.BIG_ENDIAN },
      {Tokens._INDICDATA, FormatValuesKeywords.INDICDATA},
      {Tokens._INTEGER, FormatValuesKeywords.INTEGER},
      {Tokens._LITTLE_ENDIAN, FormatValuesKeywords.LITTLE_ENDIAN},
      {Tokens._NOSEP, FormatValuesKeywords.NOSEP},
      {Tokens._VARCHAR, FormatValuesKeywords.VARCHAR},
      {Tokens._VARCHAR_02, FormatValuesKeywords.VARCHAR_02},
      {Tokens._VARCHAR_04, FormatValuesKeywords.VARCHAR_04},
      {Tokens._VARCHAR_42, FormatValuesKeywords.VARCHAR_42},
      {Tokens._ZONEDDATA, FormatValuesKeywords.ZONEDDATA}
    };
    
    protected virtual TdsFLSetRecordKeyword ToSetRecordKeyword(Token tk)
    {
        if (tk == null)
        {
            return null;
        }
        SetRecordKeyword nr;
        if (!setRecordKeywordMap.TryGetValue(tk.kind, out nr))
        {
            throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsFLSetRecordKeyword(tk.val, nr, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    /// <summary>
    /// This maps token kinds to SET RECORD keywords. INDICDATA appears both here and in the format
    /// map, so the same token kind is valid in both places.
    /// </summary>
    static Dictionary<int,SetRecordKeyword> setRecordKeywordMap = new Dictionary<int, SetRecordKeyword>
    {
      {Tokens._FASTLOAD, SetRecordKeyword.FASTLOAD},
      {Tokens._INDICDATA, SetRecordKeyword.INDICDATA},
      {Tokens._MULTILOAD, SetRecordKeyword.MULTILOAD},
      {Tokens._TERADATA, SetRecordKeyword.TERADATA},
      {Tokens._TPT, SetRecordKeyword.TPT},
      {Tokens._TSO, SetRecordKeyword.TSO},
      {Tokens._VARTEXT, SetRecordKeyword.VARTEXT},
      {Tokens._VARTEXTPIPE, SetRecordKeyword.VARTEXTPIPE},
      {Tokens._VARTEXTPIPEV, SetRecordKeyword.VARTEXTPIPEV},
      {Tokens._VARTEXTV, SetRecordKeyword.VARTEXTV},
      {Tokens._VARTEXTV_02, SetRecordKeyword.VARTEXTV_02},
      {Tokens._VARTEXTV_04, SetRecordKeyword.VARTEXTV_04},
      {Tokens._VARTEXTV_42, SetRecordKeyword.VARTEXTV_42}
    };

    #endregion

    #region MLoad Specific

    protected TdsMLVersion CreateMLVersion(Token vr, Token point)
    {
        return new TdsMLVersion(
            ToOperator(point),
            ToKeyword(vr, Keyword.VERSION));
    }
    protected TdsMLTable CreateMLTable(Token tb, TdsSingleAccess tid, Token point)
    {
        return new TdsMLTable(
            ToOperator(point),
            ToKeyword(tb, Keyword.TABLE),
             tid);
    }
    /// <summary>
    /// This overload is used when a TO FILE target comes first, with echo options following it.
    /// </summary>
    protected TdsMLRouteMessages CreateMLRouteMessages(Token rt, Token msgs, TdsMLToFileEchoOptions tfeo, Token point)
    {
        return new TdsMLRouteMessages(
            ToOperator(point),
            ToKeyword(rt, Keyword.ROUTE),
            ToKeyword(msgs, Keyword.MESSAGES),
            tfeo);
    }
    /// <summary>
    /// This overload is used for echo options on their own, without a TO FILE target.
    /// </summary>
    protected TdsMLRouteMessages CreateMLRouteMessages(Token rt, Token msgs, TdsMLEchoOptions eo, Token point)
    {
        return new TdsMLRouteMessages(
            ToOperator(point),
            ToKeyword(rt, Keyword.ROUTE),
            ToKeyword(msgs, Keyword.MESSAGES),
            eo);
    }
    protected TdsMLEchoOptions CreateMLEchoOptions(Token wt, Token ec, Token off)
    {
        return new TdsMLEchoOptions(
            ToKeyword(wt, Keyword.WITH),
            ToKeyword(ec, Keyword.ECHO),
            ToKeyword(off, Keyword.OFF));
    }
    protected TdsMLEchoOptions CreateMLEchoOptions(Token wt, Token ec, TdsMLToFile tf)
    {
        return new TdsMLEchoOptions(
            ToKeyword(wt, Keyword.WITH),
            ToKeyword(ec, Keyword.ECHO),
            tf);
    }
    protected TdsMLToFileEchoOptions CreateMLToFileEchoOptions(TdsMLToFile tf, TdsMLEchoOptions eo)
    {
        return new TdsMLToFileEchoOptions(
            tf, eo);
    }
    /// <summary>
    /// This overload takes the file as an identifier; the next overload takes a literal expression.
    /// </summary>
    protected TdsMLToFile CreateMLToFile(Token t, Token fl, Token fid)
    {
        return new TdsMLToFile(
            ToKeyword(t, Keyword.TO),
            ToKeyword(fl, Keyword.FILE),
            ToIdent(fid));
    }
    protected TdsMLToFile CreateMLToFile(Token t, Token fl, TdsLiteralExpr fid)
    {
        return new TdsMLToFile(
            ToKeyword(t, Keyword.TO),
            ToKeyword(fl, Keyword.FILE),
            fid);
    }
    protected TdsMLIf CreateMLIf(TdsMLIfCommand ic, IList<ITdsScriptStatement> stats, TdsMLElse el, TdsMLEndIfCommand ei)
    {
        // An empty statement list is stored as null, so an IF with no statements and an IF with a
        // null list build the same node.
        if (stats != null && stats.Count > 0)
            return new TdsMLIf(ic, stats.ToSeq(), el, ei);
        return new TdsMLIf(ic, null, el, ei);
    }
    protected TdsMLIfCommand CreateMLIfCommand(Token pt, Token i, TdsExpr cond, Token thn, Token sc)
    {
        return new TdsMLIfCommand(ToOperator(pt), ToKeyword(i, Keyword.IF), cond, ToKeyword(thn, Keyword.THEN), ToPunctuator(sc));
    }
    protected TdsMLElse CreateMLElse(TdsMLElseCommand ec, IList<ITdsScriptStatement> stats)
    {
        // An empty or null ELSE body becomes Option.Empty instead of an empty sequence.
        if (stats != null && stats.Count > 0)
            return new TdsMLElse(ec, new TdsMLStatementSequence(stats.ToSeq()));
        return new TdsMLElse(ec, Option.Empty);
    }

    #endregion
}
