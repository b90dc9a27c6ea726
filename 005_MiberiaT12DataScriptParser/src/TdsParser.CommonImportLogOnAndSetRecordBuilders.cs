/*
 * Part of the TdsParser class that turns tokens and already-built subtrees into AST nodes for
 * IMPORT clauses, logon/logoff statements, formatting-language SET statements and MLoad-specific
 * commands. Each builder wraps raw tokens through helpers such as ToKeyword, ToIdent,
 * ToLiteralExpr and ToOperator, or through the keyword converters here, and passes the results to
 * the node constructor. Each converter here maps a token kind to an enum value, attaches atom
 * metadata built from the token, returns null for a null token so optional grammar pieces stay
 * absent, and throws InvalidOperationException for any other token kind. CreateCommonImport checks
 * its parts before building the node. The trim and quote option builders move a lone keyword into
 * the correct slot before converting it.
 */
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
            ToKeyword(tktrim, Keyword.Trim),
            to
            );
    }
    /// <summary>
    /// Maps an OPTIONAL or YES token to the OptionalYes enum; a null token means the keyword was
    /// omitted and yields null, and any other kind throws.
    /// </summary>
    protected virtual TdsOptionalYesKeyword ToOptionalYesKeyword(Token tk)
    {
        if (tk == null)
        {
            return null;
        }
        OptionalYes oy;
        if (tk.kind == Tokens._OPTIONAL)
        {
            oy = OptionalYes.Optional;
        }
        else if (tk.kind == Tokens._YES)
        {
            oy = OptionalYes.Yes;
        }
        else
        {
            throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        // The default local is handed by reference to the base-class CreateAtomMetadata, and the
        // reference it returns goes straight into the node constructor.
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsOptionalYesKeyword(tk.val, oy, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    /// <summary>
    /// The token may be null, in which case ToOptionalYesKeyword yields null and the node holds
    /// only the two literals.
    /// </summary>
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
            ToKeyword(tkno, Keyword.No)
            );
    }
    protected TdsCommonImportFormatQuote CreateCommonImportFormatQuote(Token tkquote, TdsCommonQuoteOption qo)
    {
        return new TdsCommonImportFormatQuote(
            ToKeyword(tkquote, Keyword.Quote),
            qo
            );
    }
    protected TdsCommonImportFormatNoStop CreateCommonImportFormatNoStop(Token tk)
    {
        return new TdsCommonImportFormatNoStop(
            ToKeyword(tk, Keyword.Nostop)
            );
    }
    protected TdsCommonImportFormat CreateCommonImportFormat(Token tkformat, ITdsFormatSpecification fs)
    {
        return new TdsCommonImportFormat(
            ToKeyword(tkformat, Keyword.Format),
            fs
            );
    }
    protected TdsCommonImportApply CreateCommonImportApply(Token tkapply, Token label, Token tkwhere, TdsExpr condition)
    {
        return new TdsCommonImportApply(
            ToKeyword(tkapply, Keyword.Apply),
            ToIdent(label),
            ToKeyword(tkwhere, Keyword.Where),
            condition
            );
    }
    protected TdsMLImport CreateMLImport(TdsCommonImport ci)
    {
        return new TdsMLImport(
            ci);
    }
    protected TdsTPImport CreateTPImport(TdsCommonImport ci)
    {
        return new TdsTPImport(
            ci
            );
    }
    /// <summary>
    /// Validation runs before any token is converted, so a bad part list throws before a node is
    /// created; parts must not be null, because the foreach in ValidateImportParts would fail on
    /// it.
    /// </summary>
    protected TdsCommonImport CreateCommonImport(Token point, Token tkimport, TdsCommonImportInFile infile, TdsCommonImportInModOrHoldFree inModHoldFree, IList<TdsCommonImportPart> parts, IList<TdsCommonImportApply> importApply)
    {
        ValidateImportParts(parts);
        return new TdsCommonImport(
            ToOperator(point),
           ToKeyword(tkimport, Keyword.Import),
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
        // Holds the TypeId of every part seen so far, so a second part with the same TypeId is
        // caught wherever it appears in the list.
        HashSet<int> existingCompoundIds = new HashSet<int>();
        foreach (TdsCompound c in compounds)
        {
            int typeId = c.TypeId;
            // Example: parts FROM, LAYOUT, FROM; the second FROM finds its TypeId already in the
            // set and the error quotes the text of that part's start token.
            if (existingCompoundIds.Contains(typeId))
            {
                throw new InvalidOperationException("Cannot have more than one " + c.GetStart().Text + " in IMPORT.");
            }
            existingCompoundIds.Add(typeId);
        }
        // Checked after the loop, so an empty part list also ends here and throws the LAYOUT
        // error.
        if (!existingCompoundIds.Contains(TdsConstants.CommonImportLayoutName))
        {
            throw new InvalidOperationException("IMPORT must have a LAYOUT specification.");
        }
    }
    protected TdsCommonImportFrom CreateCommonImportFrom(Token tkfrom, Token fromValue)
    {
        return new TdsCommonImportFrom(
            ToKeyword(tkfrom, Keyword.From),
            ToLiteral(fromValue)
            );
    }
    /// <summary>
    /// The FOR or THRU token is turned into its keyword node by ToForThruKeyword, and the value
    /// token becomes a literal.
    /// </summary>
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
            ToKeyword(tklayout, Keyword.Layout), ToIdent(layoutName));
    }
    /// <summary>
    /// Token kinds are looked up in formatValuesKeywordsMap; a kind with no entry throws, and a
    /// null token yields null.
    /// </summary>
    protected virtual TdsFormatValuesKeywords ToFormatValuesKeywords(Token tk)
    {
        if (tk == null)
        {
            return null;
        }
        FormatValuesKeywords nr;
        if (!formatValuesKeywordsMap.TryGetValue(tk.kind, out nr))
        {
            throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsFormatValuesKeywords(tk.val, nr, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    /// <summary>
    /// Builds a format that carries only its keyword, while the vartext variant below also carries
    /// its list of format values as a sequence.
    /// </summary>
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
        return new TdsCommonImportFormatText(ToKeyword(tt, Keyword.Text));
    }

    #endregion
    #region Logon Logoff

    protected virtual TdsTPumpLogOff CreateTPLogOff(TdsCommonLogOff logOff)
    {
        return new TdsTPumpLogOff(logOff);
    }
    protected virtual TdsMLLogOff CreateMLLogOff(TdsCommonLogOff logOff)
    {
        return new TdsMLLogOff(logOff);
    }
    /// <summary>
    /// The return-code token goes through CreateLiteralExpr, unlike the ToLiteralExpr used by the
    /// formatting-language builders.
    /// </summary>
    protected virtual TdsCommonLogOff CreateCommonLogOffStatement(Token point, Token logoff, Token retcode)
    {
        return new TdsCommonLogOff(
            ToOperator(point), ToKeyword(logoff, Keyword.LogOff), CreateLiteralExpr(retcode));
    }
    /// <summary>
    /// The TPump and MLoad logon and logoff builders wrap the same common node, so both script
    /// kinds share one shared structure.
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
            ToKeyword(st, Keyword.Set),
            ToKeyword(ss, Keyword.Session),
            ToKeyword(cs, Keyword.Charset),
            ToLiteralExpr(chs)
            );
    }
    /// <summary>
    /// The delimiter slot is optional: when it is null, no delimiter-or-literal node is built and
    /// null is passed on.
    /// </summary>
    protected virtual TdsFLSetRecord CreateFLSetRecord(Token st, Token rc, Token srk, Token dl, Token c, TdsFLSetRecordOption op)
    {
        TdsFLDelimiterOrLiteral dolit = null;
        if (dl != null)
        {
            // A DELIMITER token becomes a keyword; every other token kind in this slot is read as
            // a literal expression.
            if (dl.kind == Tokens._DELIMITER)
            {
                dolit = new TdsFLDelimiterOrLiteral(ToKeyword(dl, Keyword.Delimiter));
            }
            else
            {
                dolit = new TdsFLDelimiterOrLiteral(ToLiteralExpr(dl));
            }
        }
        return new TdsFLSetRecord(
            ToKeyword(st, Keyword.Set),
            ToKeyword(rc, Keyword.Record),
            ToSetRecordKeyword(srk),
            dolit,
            ToLiteralExpr(c),
            op
            );
    }
    protected virtual TdsFLDisplayErrorsSetRecordOption CreateFLDisplayErrorsSetRecordOption(Token ds, Token er, Token efn)
    {
        return new TdsFLDisplayErrorsSetRecordOption(
            ToKeyword(ds, Keyword.Display),
            ToKeyword(er, Keyword.Errors),
            ToLiteralExpr(efn)
            );
    }
    protected virtual TdsFLNoStopSetRecordOption CreateFLNoStopSetRecordOption(Token ns)
    {
        return new TdsFLNoStopSetRecordOption(
            ToKeyword(ns, Keyword.Nostop)
            );
    }
    protected virtual TdsFLTrimSetRecordOption CreateFLTrimSetRecordOption(Token tr, Token nn, Token tsrk, Token p)
    {
        // With neither NONE nor a trim keyword present, no trim option is built and null is
        // returned.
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
            ToKeyword(tr, Keyword.Trim),
            ToKeyword(nn, Keyword.None),
            ToFLTrimSetRecordKeyword(tsrk),
            ToLiteralExpr(p)
            );
    }
    protected virtual TdsFLQuoteSetRecordOption CreateFLQuoteSetRecordOption(Token qt, Token no, Token qsrk, Token str)
    {
        // Same pattern as the trim option: no NO token and no quote keyword means the option is
        // absent.
        if (no == null && qsrk == null)
        {
            return null;
        }
        // Example: QUOTE NO alone moves the NO token into qsrk, giving QuoteSetRecordKeyword.No
        // with no separate No keyword.
        if (no != null && qsrk == null)
        {
            qsrk = no;
            no = null;
        }
        return new TdsFLQuoteSetRecordOption(
            ToKeyword(qt, Keyword.Quote),
            ToKeyword(no, Keyword.No),
            ToFLQuoteSetRecordKeyword(qsrk),
            ToLiteralExpr(str)
            );
    }
    /// <summary>
    /// Accepts only NO, OPTIONAL and YES; any other kind throws, and a null token yields null.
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
            case (Tokens.NO):
                qsrk = QuoteSetRecordKeyword.No;
                break;
            case (Tokens.OPTIONAL):
                qsrk = QuoteSetRecordKeyword.Optional;
                break;
            case (Tokens.YES):
                qsrk = QuoteSetRecordKeyword.Yes;
                break;
            default:
                throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsFLQuoteSetRecordKeyword(tk.val, qsrk, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    /// <summary>
    /// Accepts only BOTH, LEADING, NONE and TRAILING; this is what lets a NONE token moved by
    /// CreateFLTrimSetRecordOption map cleanly.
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
            case (Tokens.BOTH):
                tsrk = TrimSetRecordKeyword.Both;
                break;
            case (Tokens.LEADING):
                tsrk = TrimSetRecordKeyword.Leading;
                break;
            case (Tokens.NONE):
                tsrk = TrimSetRecordKeyword.None;
                break;
            case (Tokens.TRAILING):
                tsrk = TrimSetRecordKeyword.Trailing;
                break;
            default:
                throw new InvalidOperationException("Invalid Token " + tk.val);
        }
        AtomMetadata atomMetadata = default(AtomMetadata);
        return new TdsFLTrimSetRecordKeyword(tk.val, tsrk, ref base.CreateAtomMetadata(tk, ref atomMetadata, false));
    }
    
    
    /// <summary>
    /// Token kinds are looked up in setRecordKeywordMap; a kind with no entry throws with the token
    /// text.
    /// </summary>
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

    #endregion

    #region MLoad Specific

    protected TdsMLVersion CreateMLVersion(Token vr, Token point)
    {
        return new TdsMLVersion(
            ToOperator(point),
            ToKeyword(vr, Keyword.Version));
    }
    protected TdsMLTable CreateMLTable(Token tb, TdsSingleAccess tid, Token point)
    {
        return new TdsMLTable(
            ToOperator(point),
            ToKeyword(tb, Keyword.Table),
             tid);
    }
    /// <summary>
    /// This overload takes a to-file destination with echo options; the next one takes echo options
    /// alone.
    /// </summary>
    protected TdsMLRouteMessages CreateMLRouteMessages(Token rt, Token msgs, TdsMLToFileEchoOptions tfeo, Token point)
    {
        return new TdsMLRouteMessages(
            ToOperator(point),
            ToKeyword(rt, Keyword.Route),
            ToKeyword(msgs, Keyword.Messages),
            tfeo);
    }
    protected TdsMLRouteMessages CreateMLRouteMessages(Token rt, Token msgs, TdsMLEchoOptions eo, Token point)
    {
        return new TdsMLRouteMessages(
            ToOperator(point),
            ToKeyword(rt, Keyword.Route),
            ToKeyword(msgs, Keyword.Messages),
            eo);
    }
    /// <summary>
    /// Builds WITH ECHO OFF, while the overload below builds WITH ECHO directed to a file.
    /// </summary>
    protected TdsMLEchoOptions CreateMLEchoOptions(Token wt, Token ec, Token off)
    {
        return new TdsMLEchoOptions(
            ToKeyword(wt, Keyword.With),
            ToKeyword(ec, Keyword.Echo),
            ToKeyword(off, Keyword.Off));
    }
    protected TdsMLEchoOptions CreateMLEchoOptions(Token wt, Token ec, TdsMLToFile tf)
    {
        return new TdsMLEchoOptions(
            ToKeyword(wt, Keyword.With),
            ToKeyword(ec, Keyword.Echo),
            tf);
    }
    protected TdsMLToFileEchoOptions CreateMLToFileEchoOptions(TdsMLToFile tf, TdsMLEchoOptions eo)
    {
        return new TdsMLToFileEchoOptions(
            tf, eo);
    }
    /// <summary>
    /// The file is named by an identifier token here and by a literal expression in the overload
    /// below.
    /// </summary>
    protected TdsMLToFile CreateMLToFile(Token t, Token fl, Token fid)
    {
        return new TdsMLToFile(
            ToKeyword(t, Keyword.To),
            ToKeyword(fl, Keyword.File),
            ToIdent(fid));
    }
    protected TdsMLToFile CreateMLToFile(Token t, Token fl, TdsLiteralExpr fid)
    {
        return new TdsMLToFile(
            ToKeyword(t, Keyword.To),
            ToKeyword(fl, Keyword.File),
            fid);
    }
    /// <summary>
    /// A null or empty statement list is stored as null, so an IF with no body holds no sequence
    /// rather than an empty one.
    /// </summary>
    protected TdsMLIf CreateMLIf(TdsMLIfCommand ic, IList<ITdsScriptStatement> stats, TdsMLElse el, TdsMLEndIfCommand ei)
    {
        if (stats != null && stats.Count > 0)
            return new TdsMLIf(ic, stats.ToSeq(), el, ei);
        return new TdsMLIf(ic, null, el, ei);
    }
    protected TdsMLIfCommand CreateMLIfCommand(Token pt, Token i, TdsExpr cond, Token thn, Token sc)
    {
        return new TdsMLIfCommand(ToOperator(pt), ToKeyword(i, Keyword.If), cond, ToKeyword(thn, Keyword.Then), ToPunctuator(sc));
    }
    /// <summary>
    /// An empty or null statement list gives Option.Empty instead of an empty statement sequence.
    /// </summary>
    protected TdsMLElse CreateMLElse(TdsMLElseCommand ec, IList<ITdsScriptStatement> stats)
    {
        if (stats != null && stats.Count > 0)
            return new TdsMLElse(ec, new TdsMLStatementSequence(stats.ToSeq()));
        return new TdsMLElse(ec, Option.Empty);
    }

    #endregion
}
