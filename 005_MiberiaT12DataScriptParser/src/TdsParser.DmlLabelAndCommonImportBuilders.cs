/*
 * Turns tokens and already-built subtrees into AST nodes for DML label statements and common
 * import clauses, as part of the partial TdsParser. There are two families of DML label
 * statements, MLDml and TPump. Each To...Keyword helper maps a token kind to an enum value. It
 * returns null for a null token, so optional grammar elements pass through as null, and it throws
 * InvalidOperationException for a kind it does not accept. The Create... methods join these
 * helpers with ToKeyword, ToIdent and ToPunctuator, and each atom takes its position data from
 * CreateAtomMetadata on its token. Lists are built with ToSeq from a list of items and a separate
 * list of separator tokens.
 */
namespace Miberia.T12Data.Script.Parser;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;

using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;


public partial class TdsParser : BaseParser<TdsSource>, IScriptParser {
	/// <summary>
	/// A null token gives null, so an absent separator stays absent in the tree instead of failing.
	/// </summary>
	private TdsComma ToComma(Token tk) {
		if (tk == null) {
			return null;
		}
		return new TdsComma(ref base.CreateAtomMetadata(tk));
	}

    private TdsSemiColon ToSemiColon(Token tk) {
        if (tk == null) {
            return null;
        }
        return new TdsSemiColon(ref base.CreateAtomMetadata(tk));
    }

    /// <summary>
    /// Kinds missing from operatorMap fall back to Operator._IDENTITY instead of throwing, unlike
    /// the keyword helpers further down.
    /// </summary>
    private TdsOperator ToOperator(Token op) {
	    if (op == null) {
		    return null;
	    }
	    if (TdsParser.operatorMap.TryGetValue(op.kind, out var operatorValue)==false) {
		    operatorValue = Operator._IDENTITY;
	    }
	    return new TdsOperator(operatorValue, ref base.CreateAtomMetadata(op));
    }
    
    /// <summary>
    /// Items and separators are passed to ToSeq as two ranges starting at 0. Count reads a null
    /// list as length zero, so a missing comma list gives an empty separator range. Nop leaves
    /// items unchanged because they are already AST nodes, and ToComma converts only the separator
    /// tokens.
    /// </summary>
    protected virtual Sequence<T, TdsComma> ToCommaSeq<T>(IList<T> items, IList<Token> commas)
	    where T : class, IAst {
	    return items.ToSeq(
		    0, Count(items),
		    commas, 0, Count(commas),
		    Nop,
		    ToComma
	    );
    }

    /// <summary>
    /// Same pairing as ToCommaSeq, with ToSemiColon building the separators.
    /// </summary>
    protected virtual Sequence<T, TdsSemiColon> ToSemiColonSeq<T>(IList<T> items, IList<Token> semiColons)
	    where T : class, IAst {
	    return items.ToSeq(
		    0, Count(items),
		    semiColons, 0, Count(semiColons),
		    Nop,
		    ToSemiColon
	    );
    }

    /// <summary>
    /// Count(null) is 0, and a list of three tokens gives 3.
    /// </summary>
    protected static int Count<T>(IList<T> list) {
	    return list?.Count ?? 0;
    }

    /// <summary>
    /// Identity converter, used when the items are already in their final type.
    /// </summary>
    protected static T Nop<T>(T x) {
	    return x;
    }

	/// <summary>
	/// The point token goes through ToOperator, so its kind is looked up in operatorMap and falls
	/// back to the identity operator if absent.
	/// </summary>
	protected ITdsScriptTopLevelStatement CreateMLDmlLabel(Token point, Token tkdml, Token tklabel, Token id, TdsMLDmlLabelDoInsert insertClause, TdsMLDmlLabelMarkIgnore markIgnoreClause)
	{
		return new TdsMLDmlLabel(ToOperator(point), ToKeyword(tkdml, Keyword.DML), ToKeyword(tklabel, Keyword.Label), ToIdent(id), insertClause, markIgnoreClause);
	}

	protected TdsMLDmlLabelDoInsert CreateMLDmlLabelDoInsert(Token tkdo, Token tkinsert, Token tkfor, Token tkmissing, Token tkupdate, Token tkrows)
	{
		return new TdsMLDmlLabelDoInsert(ToKeyword(tkdo, Keyword.Do), ToKeyword(tkinsert, Keyword.Insert), ToKeyword(tkfor, Keyword.For), ToKeyword(tkmissing, Keyword.Missing), ToKeyword(tkupdate, Keyword.Update), ToKeyword(tkrows, Keyword.Rows));
	}

	/// <summary>
	/// lm takes precedence: when lm is non-null it fills the choice, otherwise ld is converted,
	/// whatever its value.
	/// </summary>
	protected TdsMLDmlLabelMarkIgnore CreateMLDmlLabelMarkIgnore(Token tkmi, TdsMLDmlLabelMissing lm, TdsDmlDuplicate ld, Token tkrows)
	{
		return new TdsMLDmlLabelMarkIgnore(ToMarkIgnoreKeyword(tkmi), lm == null ? ld : (Choice<TdsDmlDuplicate, TdsMLDmlLabelMissing>)lm, ToKeyword(tkrows, Keyword.Rows));
	}

	protected TdsDmlDuplicate CreateDmlDuplicate(Token tkduplicate, Token tkiu)
	{
		return new TdsDmlDuplicate(ToKeyword(tkduplicate, Keyword.Duplicate), ToInsertUpdateKeyword(tkiu));
	}

	protected TdsMLDmlLabelMissing CreateMLDmlLabelMissing(Token tkmissing, Token tkud)
	{
		return new TdsMLDmlLabelMissing(ToKeyword(tkmissing, Keyword.Missing), ToUpdateDeleteKeyword(tkud));
	}

	protected ITdsScriptTopLevelStatement CreateTPDmlLabel(Token point, Token tkdml, Token tklabel, Token id, TdsTPumpDmlLabelAction action)
	{
		return new TdsTPumpDmlLabel(ToOperator(point), ToKeyword(tkdml, Keyword.DML), ToKeyword(tklabel, Keyword.Label), ToIdent(id), action);
	}

	protected TdsTPumpDmlLabelDoInsert CreateTPDmlLabelDoInsert(Token tkdo, Token tkinsert, Token tkfor, Token tkmissing, Token tkupdate, Token tkrows)
	{
		return new TdsTPumpDmlLabelDoInsert(ToKeyword(tkdo, Keyword.Do), ToKeyword(tkinsert, Keyword.Insert), ToKeyword(tkfor, Keyword.For), ToKeyword(tkmissing, Keyword.Missing), ToKeyword(tkupdate, Keyword.Update), ToKeyword(tkrows, Keyword.Rows));
	}

	protected TdsTPumpDmlLabelMarkIgnore CreateTPDmlLabelMarkIgnore(Token tkmi, TdsTPumpDmlLabelMissing lm, TdsTPumpDmlLabelDuplicate ld, TdsTPumpDmlLabelExtra le, Token tkrows)
	{
		// Takes the first non-null of lm, ld and le, in that order. For example, with lm null and
		// ld set, the choice holds ld; when lm and ld are both null, le is used unchecked.
		return new TdsTPumpDmlLabelMarkIgnore(ToMarkIgnoreKeyword(tkmi), (lm != null) ? ((Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>)lm) : ((ld != null) ? ((Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>)ld) : ((Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>)le)), ToKeyword(tkrows, Keyword.Rows));
	}

	protected TdsTPumpDmlLabelDuplicate CreateTPDmlLabelDuplicate(Token tkduplicate, Token tkiu)
	{
		return new TdsTPumpDmlLabelDuplicate(ToKeyword(tkduplicate, Keyword.Duplicate), ToInsertUpdateKeyword(tkiu));
	}

	protected TdsTPumpDmlLabelMissing CreateTPDmlLabelMissing(Token tkmissing, Token tkud)
	{
		return new TdsTPumpDmlLabelMissing(ToKeyword(tkmissing, Keyword.Missing), ToUpdateDeleteKeyword(tkud));
	}

	protected TdsTPumpDmlLabelExtra CreateTPDmlLabelExtra(Token tkextra, Token tkud)
	{
		return new TdsTPumpDmlLabelExtra(ToKeyword(tkextra, Keyword.Extra), ToUpdateDeleteKeyword(tkud));
	}

	protected TdsTPumpDmlLabelSerializeOn CreateTPDmlLabelSerializeOn(Token so, Token lp, IList<Token> fields, IList<Token> commas, Token rp)
	{
		// Assumes fields is non-null; commas is null when a single field is given, and Count reads
		// it as empty, as ToCommaSeq does.
		Sequence<TdsIdent, TdsComma> seq = fields.ToSeq(0, fields.Count, commas, 0, Count(commas), ToIdent, ToComma);
		return new TdsTPumpDmlLabelSerializeOn(ToKeyword(so, Keyword.SerializeOn), ToPunctuator(lp), seq, ToPunctuator(rp));
	}

	protected TdsTPumpDmlLabelUse CreateTPDmlLabelUse(Token us, Token lp, IList<Token> fields, IList<Token> commas, Token rp)
	{
		// fields.Count is read directly, so fields must be non-null, while a null commas list
		// counts as zero. Fields go through ToIdent and separators through ToComma.
		Sequence<TdsIdent, TdsComma> seq = fields.ToSeq(0, fields.Count, commas, 0, Count(commas), ToIdent, ToComma);
		return new TdsTPumpDmlLabelUse(ToKeyword(us, Keyword.Use), ToPunctuator(lp), seq, ToPunctuator(rp));
	}

	protected TdsTPumpDmlLabelPartition CreateTPDmlLabelPartition(Token tp, TdsSingleAccess pname)
	{
		return new TdsTPumpDmlLabelPartition(ToKeyword(tp, Keyword.Partition), pname);
	}

	/// <summary>
	/// _MISSING maps to Missing and _EXTRA to Extra. The token text tk.val is kept beside the enum,
	/// so the node records the spelling as written.
	/// </summary>
	protected virtual TdsMissingExtraKeyword ToMissingOrExtraKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		MissingExtra keyWordEnum;
		if (tk.kind == Tokens._MISSING)
		{
			keyWordEnum = MissingExtra.Missing;
		}
		else
		{
			if (tk.kind != Tokens._EXTRA)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = MissingExtra.Extra;
		}
		return new TdsMissingExtraKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// Unlike the two-way helpers, this one looks the kind up in actionsKeywordsMap. A kind absent
	/// from that map throws with the token text.
	/// </summary>
	protected virtual TdsActionsKeyword ToUpdateInsertOrDeleteKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		if (actionsKeywordsMap.TryGetValue(tk.kind, out var keyWordEnum) == false)
		{
			throw new InvalidOperationException("Invalid Token " + tk.val);
		}
		return new TdsActionsKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// _EXEC and _EXECUTE map to their own enum values, so the node records which spelling was
	/// used.
	/// </summary>
	protected virtual TdsExecExecuteKeyword ToExecOrExecuteKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		ExecOrExecute keyWordEnum;
		if (tk.kind == Tokens._EXEC)
		{
			keyWordEnum = ExecOrExecute.Exec;
		}
		else
		{
			if (tk.kind != Tokens._EXECUTE)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = ExecOrExecute.Execute;
		}
		return new TdsExecExecuteKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// Accepts only _MARK or _IGNORE_. The caller passes null when the grammar had neither word,
	/// which yields a null keyword.
	/// </summary>
	protected virtual TdsMarkIgnoreKeyword ToMarkIgnoreKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		MarkIgnore keyWordEnum;
		if (tk.kind == Tokens._MARK)
		{
			keyWordEnum = MarkIgnore.Mark;
		}
		else
		{
			if (tk.kind != Tokens._IGNORE_)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = MarkIgnore.Ignore;
		}
		return new TdsMarkIgnoreKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// _UPDATE is also accepted by ToInsertUpdateKeyword but maps to a different enum there, so the
	/// caller picks the helper by grammar position.
	/// </summary>
	protected virtual TdsUpdateDeleteKeyword ToUpdateDeleteKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		UpdateDelete keyWordEnum;
		if (tk.kind == Tokens._UPDATE)
		{
			keyWordEnum = UpdateDelete.Update;
		}
		else
		{
			if (tk.kind != Tokens._DELETE)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = UpdateDelete.Delete;
		}
		return new TdsUpdateDeleteKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}
	/// <summary>
	/// Used by both duplicate-row builders. _INSERT gives Insert, _UPDATE gives Update, and any
	/// other kind throws.
	/// </summary>
	protected virtual TdsInsertUpdateKeyword ToInsertUpdateKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		InsertUpdate keyWordEnum;
		if (tk.kind == Tokens._INSERT)
		{
			keyWordEnum = InsertUpdate.Insert;
		}
		else
		{
			if (tk.kind != Tokens._UPDATE)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = InsertUpdate.Update;
		}
		return new TdsInsertUpdateKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// Keeps CHAR versus CHARACTER as distinct enum values alongside the original text.
	/// </summary>
	protected virtual TdsCharOrCharacterKeyword ToCharOrCharacterKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		CharacterOrChar keyWordEnum;
		if (tk.kind == Tokens._CHAR)
		{
			keyWordEnum = CharacterOrChar.Char;
		}
		else
		{
			if (tk.kind != Tokens._CHARACTER)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = CharacterOrChar.Character;
		}
		return new TdsCharOrCharacterKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// filePath and initString arrive already built. Only the keyword tokens and the module name
	/// are converted here.
	/// </summary>
	protected virtual TdsCommonImportInFile CreateCommonImportInFile(Token tkinfile, TdsPath filePath, Token tkaxsmod, Token axsmodName, TdsLiteralExpr initString)
	{
		return new TdsCommonImportInFile(ToKeyword(tkinfile, Keyword.Infile), filePath, ToKeyword(tkaxsmod, Keyword.Axsmod), ToIdent(axsmodName), initString);
	}

	/// <summary>
	/// _HOLD gives Hold and _FREE gives Free. Any other kind throws with the token text.
	/// </summary>
	protected virtual TdsHoldFreeKeyword ToHoldFreeKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		FreeHold keyWordEnum;
		if (tk.kind == Tokens._HOLD)
		{
			keyWordEnum = FreeHold.Hold;
		}
		else
		{
			if (tk.kind != Tokens._FREE)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = FreeHold.Free;
		}
		return new TdsHoldFreeKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// A null token yields a node whose keyword is null, because ToHoldFreeKeyword returns null for
	/// it.
	/// </summary>
	protected virtual TdsCommonImportHoldFree CreateCommonImportHoldFree(Token tk)
	{
		return new TdsCommonImportHoldFree(ToHoldFreeKeyword(tk));
	}

	
	/// <summary>
	/// The using parameters are already AST nodes and go through ToSeq with no separator list.
	/// </summary>
	protected virtual TdsCommonImportInMod CreateCommonImportInMod(Token tkinmod, Token moduleName, Token tkusing, Token lpar, IList<ITdsUsingParameter> param, Token rpar)
	{
		return new TdsCommonImportInMod(ToKeyword(tkinmod, Keyword.Inmod), ToIdent(moduleName), ToKeyword(tkusing, Keyword.Using), ToPunctuator(lpar), param.ToSeq(), ToPunctuator(rpar));
	}

	/// <summary>
	/// _FOR gives For and _THRU gives Thru. Any other kind throws.
	/// </summary>
	protected virtual TdsForThruKeyword ToForThruKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		ForThru keyWordEnum;
		if (tk.kind == Tokens._FOR)
		{
			keyWordEnum = ForThru.For;
		}
		else
		{
			if (tk.kind != Tokens._THRU)
			{
				throw new InvalidOperationException("Invalid Token " + tk.val);
			}
			keyWordEnum = ForThru.Thru;
		}
		return new TdsForThruKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// Wraps an already-parsed literal without further checks.
	/// </summary>
	protected virtual TdsCommonImportFormatExpr CreateCommonImportFormatExpr(TdsLiteralExpr expr)
	{
		return new TdsCommonImportFormatExpr(expr);
	}

	/// <summary>
	/// ddname becomes an identifier, and each keyword token is converted with its fixed Keyword
	/// value.
	/// </summary>
	protected virtual TdsCommonImportFormatDisplay CreateCommonImportFormatDisplay(Token tkdisplay, Token tkerrors, Token tkefile, Token ddname)
	{
		return new TdsCommonImportFormatDisplay(ToKeyword(tkdisplay, Keyword.Display), ToKeyword(tkerrors, Keyword.Errors), ToKeyword(tkefile, Keyword.Efile), ToIdent(ddname));
	}

	protected virtual TdsLeadingTrailingBothKeyword ToLeadingTrailingBothKeyword(Token tk)
	{
		if (tk == null)
		{
			return null;
		}
		LeadingTrailingBoth keyWordEnum;
		// A three-way switch replaces the if/else used by the two-way helpers. Any kind other than
		// the three listed throws.
		switch (tk.kind)
		{
			case Tokens.LEADING:
				keyWordEnum = LeadingTrailingBoth.Leading;
				break;
			case Tokens.TRAILING:
				keyWordEnum = LeadingTrailingBoth.Trailing;
				break;
			case Tokens.BOTH:
				keyWordEnum = LeadingTrailingBoth.Both;
				break;
			default:
				throw new InvalidOperationException("Invalid Token " + tk.val);
		}
		return new TdsLeadingTrailingBothKeyword(tk.val, keyWordEnum, ref CreateAtomMetadata(tk));
	}

	/// <summary>
	/// The token is stored as Keyword.None whatever its kind, since ToKeyword receives the keyword
	/// value from the caller.
	/// </summary>
	protected virtual TdsCommonTrimNone CreateCommonTrimNone(Token tk)
	{
		return new TdsCommonTrimNone(ToKeyword(tk, Keyword.None));
	}

	/// <summary>
	/// Pairs the trim side keyword with the literal. A token of any other kind throws from
	/// ToLeadingTrailingBothKeyword before the node is built.
	/// </summary>
	protected virtual TdsCommonTrimLeadingTrailingBoth CreateCommonTrimLeadingTrailingBoth(Token tk, TdsLiteralExpr literalValue)
	{
		return new TdsCommonTrimLeadingTrailingBoth(ToLeadingTrailingBothKeyword(tk), literalValue);
	}
}
