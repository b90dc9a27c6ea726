/*
 * Factory methods of the Oracle parser that turn scanned tokens and already-built sub-nodes into
 * AST nodes. They cover external-table access parameters, such as compression, datapump, field
 * lists, position, delimiter and trim specs, and PL/SQL function headings and declarations.
 * Fixed-word tokens become keyword, operator or punctuator atoms through ToAtom. Tokens that can
 * hold one of several words go through keyword converters, literal tokens through CreateLiteral,
 * and lists through ToSeq; sub-nodes pass through unchanged. Inner nodes such as position specs,
 * data type specs and delimiter specs are built first and then handed to the outer factories, like
 * CreateFieldListItem and CreateFieldList.
 */
#pragma warning disable 1591
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
namespace Miberia.Ora.Parser
{
public partial class OraParser : SqlParser
{
  #region protected virtual methods

  #region OraCompressionClause
  /// <summary>
  /// The COMPRESSION token gets a fixed ANSI keyword. The on/off token and the level token each go
  /// through their own keyword converter, because either one can hold more than one word.
  /// </summary>
  protected virtual OraCompressionClause CreateCompressionClause(Token compression, Token enabledDisabled, Token compressionOption)
  {
    return new OraCompressionClause(
      ToAtom(compression, Miberia.AnsiSql.AST.Keyword.Compression), 
      ToEnabledDisabledKeyword(enabledDisabled), 
      ToCriticalHighLowMediumNoneKeyword(compressionOption));
  }
  #endregion OraCompressionClause
  #region OraDatapumpClause
  /// <summary>
  /// DATAPUMP and INTERNAL map to keywords from the Ora keyword set, while TABLE maps to the ANSI
  /// set. The name node is passed through as built.
  /// </summary>
  protected virtual OraDatapumpClause CreateDatapumpClause(Token datapump, Token tkinternal, Token table, SqlName name)
  {
    return new OraDatapumpClause(
      ToAtom(datapump, Miberia.Ora.Sql.Ast.Keyword.Datapump), 
      ToAtom(tkinternal, Miberia.Ora.Sql.Ast.Keyword.Internal), 
      ToAtom(table, Miberia.AnsiSql.AST.Keyword.Table), 
      name);
  }
  #endregion OraDatapumpClause
  #region OraDebugClause
  /// <summary>
  /// The equal sign is stored as an ANSI operator atom, not as a punctuator. The parenthesized
  /// expression comes in already parsed.
  /// </summary>
  protected virtual OraDebugClause CreateDebugClause(Token debug, Token equal, SqlParenthesizedExpr parenthesizedExpr)
  {
    return new OraDebugClause(
      ToAtom(debug, Miberia.AnsiSql.AST.Keyword.Debug), 
      ToAtom(equal, Miberia.AnsiSql.AST.Operator.Equal), 
      parenthesizedExpr);
  }
  #endregion OraDebugClause
  #region OraEncryptionClause
  /// <summary>
  /// The ENCRYPTION keyword comes from the Ora set. The on/off token shares the converter used by
  /// the compression and Hadoop trailers clauses.
  /// </summary>
  protected virtual OraEncryptionClause CreateEncryptionClause(Token encryption, Token enabledDisabled)
  {
    return new OraEncryptionClause(
      ToAtom(encryption, Miberia.Ora.Sql.Ast.Keyword.Encryption), 
      ToEnabledDisabledKeyword(enabledDisabled));
  }
  #endregion OraEncryptionClause
  #region OraHadoopTrailersClause
  /// <summary>
  /// Same shape as the encryption clause: a fixed Ora keyword followed by the shared on/off keyword
  /// converter.
  /// </summary>
  protected virtual OraHadoopTrailersClause CreateHadoopTrailersClause(Token hadoop_Trailers, Token enabledDisabled)
  {
    return new OraHadoopTrailersClause(
      ToAtom(hadoop_Trailers, Miberia.Ora.Sql.Ast.Keyword.Hadoop_Trailers), 
      ToEnabledDisabledKeyword(enabledDisabled));
  }
  #endregion OraHadoopTrailersClause
  #region OraJobClause
  /// <summary>
  /// The JOB keyword plus an already-parsed parenthesized expression.
  /// </summary>
  protected virtual OraJobClause CreateJobClause(Token job, SqlParenthesizedExpr parenthesizedExpr)
  {
    return new OraJobClause(
      ToAtom(job, Miberia.Ora.Sql.Ast.Keyword.Job), 
      parenthesizedExpr);
  }
  #endregion OraJobClause
  #region OraLogfileNologfileClause
  /// <summary>
  /// Only the leading token needs conversion, through the LOGFILE/NOLOGFILE converter. The
  /// label-colon and name nodes pass through unchanged.
  /// </summary>
  protected virtual OraLogfileNologfileClause CreateLogfileNologfileClause(Token logfileNologfile, SqlLabelNameColon labelNameColon, SqlName name)
  {
    return new OraLogfileNologfileClause(
      ToLogfileNologfileKeyword(logfileNologfile), 
      labelNameColon, 
      name);
  }
  #endregion OraLogfileNologfileClause
  #region OraWorkeridClause
  /// <summary>
  /// The number arrives as a finished signed numeric literal node, so only the WORKERID token is
  /// converted.
  /// </summary>
  protected virtual OraWorkeridClause CreateWorkeridClause(Token workerid, SqlSignedNumericLiteral numericLiteral)
  {
    return new OraWorkeridClause(
      ToAtom(workerid, Miberia.Ora.Sql.Ast.Keyword.Workerid), 
      numericLiteral);
  }
  #endregion OraWorkeridClause
  #region OraDatapumpAccessParameter
  /// <summary>
  /// The whole parameter is one token, mapped through a dedicated keyword converter rather than a
  /// fixed keyword.
  /// </summary>
  protected virtual OraDatapumpAccessParameter CreateDatapumpAccessParameter(Token accessParameter)
  {
    return new OraDatapumpAccessParameter(
      ToDatapumpAccessParameterKeyword(accessParameter));
  }
  #endregion OraDatapumpAccessParameter
  #region OraFieldDefinitions
  /// <summary>
  /// The FIELDS token maps to the same Ora Fields keyword used by the ALL FIELDS OVERRIDE and
  /// REJECT ROWS factories below. The item list becomes a sequence via ToSeq.
  /// </summary>
  protected virtual OraFieldDefinitions CreateFieldDefinitions(Token fd, IList<OraFieldDefinitionsItem> itm, OraFieldList fl)
  {
    return new OraFieldDefinitions(
      ToAtom(fd, Miberia.Ora.Sql.Ast.Keyword.Fields), 
      itm.ToSeq(),
      fl);
  }
  #endregion OraFieldDefinitions
  #region OraFieldList
  /// <summary>
  /// Wraps the item sequence in Lpar and Rpar punctuator atoms. The items are those produced by
  /// CreateFieldListItem.
  /// </summary>
  protected virtual OraFieldList CreateFieldList(Token lpar, IList<OraFieldListItem> items, Token rpar)
  {
    return new OraFieldList(
      ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), 
      items.ToSeq(),
      ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
  }
  #endregion OraFieldList
  #region OraFieldListItem
  /// <summary>
  /// The field identifier is a choice between a name and a literal, picked by the caller. The
  /// trailing comma token is kept as a punctuator atom, so each item carries its own separator.
  /// </summary>
  protected virtual OraFieldListItem CreateFieldListItem(Choice<SqlName, SqlLiteral> idnt, OraFieldListPosSpec pos, OraDataTypeSpec dt, OraInitSpec ins, OraLLSClause lls, Token comma)
  {
    return new OraFieldListItem(
      idnt, 
      pos, 
      dt, 
      ins, 
      lls, 
      ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma));
  }
  #endregion OraFieldListItem
  #region OraPosSpec
  /// <summary>
  /// Builds POSITION(...) from parts that the caller supplies. The start is either a literal or an
  /// increment node. The colon or plus token and the trailing literal token become a punctuator, an
  /// operator and a literal through CreateLiteral.
  /// </summary>
  protected virtual OraFieldListPosSpec CreatePosSpec(Token position, Token lpar, Choice<SqlLiteral, OraPosSpecIncrement> LiteralOrPosSpecIncrement, Token colon, Token plus, Token literal, Token rpar)
  {
    return new OraFieldListPosSpec(
      ToAtom(position, Miberia.AnsiSql.AST.Keyword.Position), 
      ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), 
      LiteralOrPosSpecIncrement, 
      ToAtom(colon, Miberia.AnsiSql.AST.Punctuator.Colon), 
      ToAtom(plus, Miberia.AnsiSql.AST.Operator.Plus), 
      CreateLiteral(literal),
      ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
  }
  #endregion OraPosSpec
  #region OraPosSpecIncrement
  /// <summary>
  /// Holds the pointer punctuator, a plus or minus operator atom, the INCREMENT keyword and the
  /// amount, which is converted from a token by CreateLiteral.
  /// </summary>
  protected virtual OraPosSpecIncrement CreatePosSpecIncrement(Token pointer, Token plus, Token minus, Token increment, Token literal)
  {
    return new OraPosSpecIncrement(
      ToAtom(pointer, Miberia.AnsiSql.AST.Punctuator.Pointer), 
      ToAtom(plus, Miberia.AnsiSql.AST.Operator.Plus), 
      ToAtom(minus, Miberia.AnsiSql.AST.Operator.Minus), 
      ToAtom(increment, Miberia.AnsiSql.AST.Keyword.Increment), 
      CreateLiteral(literal));
  }
  #endregion OraPosSpecIncrement
  #region OraDataTypeSpec
  /// <summary>
  /// The format token becomes a literal, while UNSIGNED, COUNTED and EXTERNAL become keyword atoms.
  /// The two size nodes and the delimiter, trim and date-format sub-nodes from the factories below
  /// are passed through as they are.
  /// </summary>
  protected virtual OraDataTypeSpec CreateDataTypeSpec(Token unsigned, SqlDataType dataType, SqlDataTypeSize dataTypeSize, Token format, Token counted, Token external, SqlDataTypeSize externalSize, OraFieldDefinitionDelimSpec fieldDefinitionDelimSpec, OraFieldDefinitionTrimSpec fieldDefinitionTrimSpec, OraFieldDefinitionDateFormat fieldDefinitionDateFormat)
  {
    return new OraDataTypeSpec(
      ToAtom(unsigned, Miberia.Ora.Sql.Ast.Keyword.Unsigned), 
      dataType, 
      dataTypeSize, 
      CreateLiteral(format), 
      ToAtom(counted, Miberia.Ora.Sql.Ast.Keyword.Counted), 
      ToAtom(external, Miberia.AnsiSql.AST.Keyword.External), 
      externalSize, 
      fieldDefinitionDelimSpec, 
      fieldDefinitionTrimSpec, 
      fieldDefinitionDateFormat);
  }
  #endregion OraDataTypeSpec
  #region OraInitSpec
  /// <summary>
  /// Pairs the keyword converted by ToNullNoNullDefaultKeyword with the condition expression that
  /// follows it.
  /// </summary>
  protected virtual OraInitSpec CreateInitSpec(Token tki, SqlExpr cond)
  {
    return new OraInitSpec(
      ToNullNoNullDefaultKeyword(tki), 
      cond);
  }

  /// <summary>
  /// A null token returns null, so an absent keyword yields no node. Otherwise the mapper resolves
  /// the token to a NullifNoNullifDefaultif value. The field-definition NULLIF factory below also
  /// uses this method.
  /// </summary>
  OraNullifNoNullifDefaultifKeyword ToNullNoNullDefaultKeyword(Token token)
  {
    if (token == null) return null;
    // typeof(...).Name gives the simple type name, "NullifNoNullifDefaultif", which is passed to
    // the mapper as the metadata kind.
    var metadataKind = typeof(NullifNoNullifDefaultif).Name;
    // Keeps the original token text next to the mapped enum value. The atom metadata built from
    // the token is passed by ref.
    return new OraNullifNoNullifDefaultifKeyword(token.val, mapper.GetKeyword<NullifNoNullifDefaultif>(token, metadataKind), ref CreateAtomMetadata(token));
  }
  #endregion OraInitSpec
  #region OraLLSClause
  /// <summary>
  /// The LLS keyword followed by an already-built name node.
  /// </summary>
  protected virtual OraLLSClause CreateLLSClause(Token tkl, SqlName idnt)
  {
    return new OraLLSClause(
      ToAtom(tkl, Miberia.Ora.Sql.Ast.Keyword.LLS), 
      idnt);
  }
  #endregion OraLLSClause
  #region OraFieldDefinitionCsv
  /// <summary>
  /// The WITH/WITHOUT token goes through a choice converter. CSV and EMBEDDED are fixed keywords
  /// from the ANSI and Ora sets.
  /// </summary>
  protected virtual OraFieldDefinitionCsv CreateFieldDefinitionCSV(Token csv, Token wth, Token emb)
  {
    return new OraFieldDefinitionCsv(
      ToAtom(csv, Miberia.AnsiSql.AST.Keyword.Csv), 
      ToWithOrWithoutKeyword(wth), 
      ToAtom(emb, Miberia.Ora.Sql.Ast.Keyword.Embedded));
  }
  #endregion OraFieldDefinitionCsv
  #region OraFieldDefinitionAll
  /// <summary>
  /// Each of the five tokens has a fixed keyword. FIELDS appears twice, in the two positions the
  /// node keeps for it.
  /// </summary>
  protected virtual OraFieldDefinitionAll CreateFieldDefinitionAllFields(Token al, Token flds, Token ov, Token ths, Token flds2)
  {
    return new OraFieldDefinitionAll(
      ToAtom(al, Miberia.AnsiSql.AST.Keyword.All), 
      ToAtom(flds, Miberia.Ora.Sql.Ast.Keyword.Fields), 
      ToAtom(ov, Miberia.Ora.Sql.Ast.Keyword.Override), 
      ToAtom(ths, Miberia.Ora.Sql.Ast.Keyword.These), 
      ToAtom(flds2, Miberia.Ora.Sql.Ast.Keyword.Fields));
  }
  #endregion OraFieldDefinitionAll
  #region OraFieldDefinitionMissing
  /// <summary>
  /// Five fixed-keyword tokens. MISSING and FIELD come from the Ora set, and VALUES, ARE and NULL
  /// come from the ANSI set.
  /// </summary>
  protected virtual OraFieldDefinitionMissing CreateFieldDefinitionMissingField(Token ms, Token fld, Token vl, Token ar, Token nll)
  {
    return new OraFieldDefinitionMissing(
      ToAtom(ms, Miberia.Ora.Sql.Ast.Keyword.Missing), 
      ToAtom(fld, Miberia.Ora.Sql.Ast.Keyword.Field), 
      ToAtom(vl, Miberia.AnsiSql.AST.Keyword.Values), 
      ToAtom(ar, Miberia.AnsiSql.AST.Keyword.Are), 
      ToAtom(nll, Miberia.AnsiSql.AST.Keyword.Null));
  }
  #endregion OraFieldDefinitionMissing
  #region OraFieldDefinitionReject
  /// <summary>
  /// Six fixed-keyword tokens. REJECT and FIELDS come from the Ora set, and the rest come from the
  /// ANSI set.
  /// </summary>
  protected virtual OraFieldDefinitionReject CreateFieldDefinitionReject(Token rj, Token rs, Token wth, Token al, Token nll, Token flds)
  {
    return new OraFieldDefinitionReject(
      ToAtom(rj, Miberia.Ora.Sql.Ast.Keyword.Reject), 
      ToAtom(rs, Miberia.AnsiSql.AST.Keyword.Rows), 
      ToAtom(wth, Miberia.AnsiSql.AST.Keyword.With), 
      ToAtom(al, Miberia.AnsiSql.AST.Keyword.All), 
      ToAtom(nll, Miberia.AnsiSql.AST.Keyword.Null), 
      ToAtom(flds, Miberia.Ora.Sql.Ast.Keyword.Fields));
  }
  #endregion OraFieldDefinitionReject
  #region OraFieldDefinitionNullif
  /// <summary>
  /// Reuses ToNullNoNullDefaultKeyword for the leading token. It then converts the comparison token
  /// to an operator and the value token to a literal.
  /// </summary>
  protected virtual OraFieldDefinitionNullif CreateFieldDefinitionNullIfNoNullif(Token nf, Token comparison, Token lt)
  {
    return new OraFieldDefinitionNullif(
      ToNullNoNullDefaultKeyword(nf), 
      ToComparisonOperator(comparison), 
      CreateLiteral(lt));
  }
  #endregion OraFieldDefinitionNullif
  #region OraFieldDefinitionDateFormat
  /// <summary>
  /// The date token maps to the Ora Date keyword. The date-time type and the mask expression are
  /// passed through.
  /// </summary>
  protected virtual OraFieldDefinitionDateFormat CreateFieldDefinitionDateFormat(Token dateFormat, SqlDateTimeType dateTimeType, Token mask, SqlExpr expr)
  {
    return new OraFieldDefinitionDateFormat(
      ToAtom(dateFormat, Miberia.Ora.Sql.Ast.Keyword.Date), 
      dateTimeType, 
      ToAtom(mask, Miberia.Ora.Sql.Ast.Keyword.Mask), 
      expr);
  }
  #endregion OraFieldDefinitionDateFormat
  #region OraFieldDefinitionDelimSpec
  /// <summary>
  /// Combines a terminator node from CreateTerminatedBy and an enclosure node from
  /// CreateEnclosedBy, with OPTIONALLY as an atom between them.
  /// </summary>
  protected virtual OraFieldDefinitionDelimSpec CreateDelimSpec(OraTerminatedBy terminatedBy, Token optionally, OraEnclosedBy enclosedBy)
  {
    return new OraFieldDefinitionDelimSpec(
      terminatedBy, 
      ToAtom(optionally, Miberia.Ora.Sql.Ast.Keyword.Optionally), 
      enclosedBy);
  }
  #endregion OraFieldDefinitionDelimSpec
  #region OraTerminatedBy
  /// <summary>
  /// Widens the two-way value choice into the node's three-way choice. If value.Value is null, the
  /// WHITESPACE keyword built from ws is used. Otherwise a non-null Value1, the hex string, wins
  /// over Value2, the detected newline. For TERMINATED BY WHITESPACE, value is empty and ws carries
  /// the token.
  /// </summary>
  protected virtual OraTerminatedBy CreateTerminatedBy(Token ter, Token tkb, Choice<OraHexadecimalString, OraDetectedNewline> value, Token ws)
  {
    return new OraTerminatedBy(
      ToAtom(ter, Miberia.Ora.Sql.Ast.Keyword.Terminated), 
      ToAtom(tkb, Miberia.AnsiSql.AST.Keyword.By),             
      value.Value != null ? 
      value.Value1 != null ? 
      (Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline>)value.Value1 : 
      (Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline>)value.Value2 : 
      (Choice<OraKeyword, OraHexadecimalString, OraDetectedNewline>)ToAtom(ws, Miberia.Ora.Sql.Ast.Keyword.Whitespace));
  }
  #endregion OraTerminatedBy
  #region OraEnclosedBy
  /// <summary>
  /// Both delimiter literals come from tokens through CreateLiteral. AND and the second literal are
  /// separate parameters, so the caller decides whether they are given.
  /// </summary>
  protected virtual OraEnclosedBy CreateEnclosedBy(Token enclosed, Token by, Token literal, Token and, Token literal2)
  {
    return new OraEnclosedBy(
      ToAtom(enclosed, Miberia.Ora.Sql.Ast.Keyword.Enclosed), 
      ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), 
      CreateLiteral(literal), 
      ToAtom(and, Miberia.AnsiSql.AST.Keyword.And), 
      CreateLiteral(literal2));
  }
  #endregion OraEnclosedBy
  #region OraFieldDefinitionTrimSpec
  /// <summary>
  /// The single token goes through ToTrimSpecKeyword, which maps it to an ANSI TrimSpec value.
  /// </summary>
  protected virtual OraFieldDefinitionTrimSpec CreateTrimSpec(Token trm)
  {
    return new OraFieldDefinitionTrimSpec(
      ToTrimSpecKeyword(trm));
  }

  /// <summary>
  /// A null token returns null. Otherwise the token kind is looked up in trimSpecKeywordMap. A kind
  /// that is not in the map throws InvalidOperationException with the token text in the message,
  /// instead of producing a node.
  /// </summary>
  OraTrimSpecKeyword ToTrimSpecKeyword(Token tk)
  {
    if (tk == null) return null;
    TrimSpec ansiTk;
    if (!trimSpecKeywordMap.TryGetValue(tk.kind, out ansiTk))
    {
      throw new InvalidOperationException("Invalid Token " + tk.val);
    }
    return new OraTrimSpecKeyword(tk.val, ansiTk, ref CreateAtomMetadata(tk));
  }
  #endregion OraFieldDefinitionTrimSpec
  #region OraFieldDefinitionIgnoreChars
  /// <summary>
  /// Wraps the IGNORE token as an Ora keyword atom.
  /// </summary>
  protected virtual OraFieldDefinitionIgnoreChars CreateFieldDefinitionIgnoreChars(Token ign)
  {
    return new OraFieldDefinitionIgnoreChars(
      ToAtom(ign, Miberia.Ora.Sql.Ast.Keyword.Ignore));
  }
  #endregion OraFieldDefinitionIgnoreChars
  #region OraOpaqueFormatSpec
  /// <summary>
  /// The opaque format entries become a sequence, surrounded by Lpar and Rpar punctuator atoms.
  /// </summary>
  protected virtual OraOpaqueFormatSpec CreateOpaqueFormatSpec(Token lp, IList<IOraOpaqueFormat> opaqueFormat, Token rp)
  {
    return new OraOpaqueFormatSpec(
      ToAtom(lp, Miberia.AnsiSql.AST.Punctuator.Lpar), 
      opaqueFormat.ToSeq(), 
      ToAtom(rp, Miberia.AnsiSql.AST.Punctuator.Rpar));
  }
  #endregion OraOpaqueFormatSpec

  #region PL/SQL

  #region FUNCTION
  #region OraPlFunctionDeclaration
  /// <summary>
  /// A declaration has no body, so it is given Option&lt;SqlRoutineBody&gt;.Empty. It differs from
  /// CreatePlFunctionDefinition only in that last argument.
  /// </summary>
  protected virtual OraPlFunctionDeclaration CreatePlFunctionDeclaration(OraPlFunctionHeading fh, IList<IOraPropertyClause> propertyClause)
  {
    return new OraPlFunctionDeclaration(
      fh, 
      propertyClause.ToSeq(),
      Option<SqlRoutineBody>.Empty);
  }
  #endregion OraPlFunctionDeclaration
  #region OraPlFunctionDefinition
  /// <summary>
  /// Same heading and property sequence as a declaration, plus the routine body that a definition
  /// requires.
  /// </summary>
  protected virtual OraPlFunctionDefinition CreatePlFunctionDefinition(OraPlFunctionHeading functionHeading, IList<IOraPropertyClause> propertyClause, OraPlRoutineBody routineBody)
  {
    return new OraPlFunctionDefinition(
      functionHeading, 
      propertyClause.ToSeq(),
      routineBody);
  }
  #endregion OraPlFunctionDefinition
  #region OraPlFunctionHeading
  /// <summary>
  /// The leading token goes through the procedure-or-function converter. The name, parameter list
  /// and returns clause pass through unchanged.
  /// </summary>
  protected virtual OraPlFunctionHeading CreatePlFunctionHeading(Token function, SqlName name, SqlParameterList parameterList, SqlReturnsClause returnsClause)
  {
    return new OraPlFunctionHeading(
      ToProcedureOrFunctionKeyword(function), 
      name, 
      parameterList, 
      returnsClause);
  }
  #endregion OraPlFunctionHeading
  #region OraPlFunctionDescriptionItem
  /// <summary>
  /// If the keyword token is present, the item holds the converted keyword and rc is ignored. Only
  /// when fdk is null is the result cache clause stored instead.
  /// </summary>
  protected virtual OraPlFunctionDescriptionItem CreatePlFunctionDescriptionItem(Token fdk, OraPlResultCacheClause rc)
  {
    return new OraPlFunctionDescriptionItem(
      fdk != null ? 
      (Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause>)ToFunctionDescriptionKeyword(fdk) : 
      (Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause>)rc);
  }
  #endregion OraPlFunctionDescriptionItem
  #endregion FUNCTION

  #region OraPlCursorReturn
  /// <summary>
  /// The RETURN keyword atom followed by the type attribute node.
  /// </summary>
  protected virtual OraPlCursorReturn CreatePlCursorReturn(Token returnTk, SqlTypeAttribute returntype)
  {
    return new OraPlCursorReturn(
      ToAtom(returnTk, Miberia.AnsiSql.AST.Keyword.Return), 
      returntype);
  }
  #endregion OraPlCursorReturn
  #region OraNameReturnType
  /// <summary>
  /// Wraps a bare name as a return type, without a RETURN keyword atom.
  /// </summary>
  protected virtual OraNameReturnType CreateNameReturnType(SqlName name)
  {
    return new OraNameReturnType(
      name);
  }
  #endregion OraNameReturnType
  #endregion PL/SQL

  #endregion
}
}
