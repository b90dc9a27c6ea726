/*
 * Builds the Snowflake-specific syntax tree nodes for ALTER SESSION, INSERT OVERWRITE and
 * multi-table INSERT, CREATE DYNAMIC TABLE, USE, system function calls, COPY INTO, GET, PUT and
 * file format clauses. The grammar actions call these factories once the sub-nodes are parsed.
 * Each factory wraps its raw tokens into typed atoms through the ToAtom overloads, which pair the
 * token text with a keyword, operator, punctuator or enum kind and attach position metadata from
 * CreateAtomMetadata. The atoms then go, together with the child nodes that were passed in, into a
 * single node constructor. A few helpers map a token's kind to an enum value and throw
 * NotImplementedException for any kind they do not list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;

using Avalone = Miberia.AnsiSql.AST;
using SfKeywordKind = Miberia.SnowFlake.Sql.Ast.Keyword;

namespace Miberia.SnowFlake.Parser;

public partial class SfParser : SqlParser
{

  /// <summary>
  /// The SET or UNSET part arrives already built, so this factory only wraps the ALTER and SESSION
  /// keyword tokens around it.
  /// </summary>
  private SfAlterSession CreateSfAlterSession(Token alterToken, Token sessionToken, SfAlterSessionSetOrUnset setStatement)
  {

    var alter = ToAtom(alterToken, Avalone.Keyword.Alter);
    var session = ToAtom(sessionToken, Avalone.Keyword.Session);

    return new SfAlterSession(alter, session, setStatement);
  }

  /// <summary>
  /// The separator tokens are handed to ToCommaSeq together with the parameters, so the list can be
  /// rebuilt with its commas.
  /// </summary>
  private SfAlterSessionSet CreateSfAlterSessionSet(Token setToken, IList<SfAlterSessionSetParameter> parameters, IList<Token> commas)
  {

    return new SfAlterSessionSet(ToAtom(setToken, Avalone.Keyword.Set), this.ToCommaSeq(parameters, commas));
  }

  private SfAlterSessionSetParameter CreateSfAlterSessionSetParameter(SqlName parameterName, Token assignToken, SqlExpr expression)
  {

    // The equals token is stored as the Assign operator, not as a punctuator.
    var assign = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);

    return new SfAlterSessionSetParameter(parameterName, assign, expression);
  }

  private SfAlterSessionUnset CreateSfAlterSessionUnset(Token unsetToken, IList<Avalone.SqlName> parameterNames, IList<Token> commas)
  {
    // UNSET comes from the Snowflake keyword set (SfKeywordKind), unlike the ANSI keywords used
    // for ALTER, SESSION and SET.
    return new SfAlterSessionUnset(ToAtom(unsetToken, SfKeywordKind.Unset), this.ToCommaSeq(parameterNames, commas));
  }

  private SfErrorTableName CreateSfErrorTableName(Token errorTableToken, Token lparToken, Avalone.SqlName errName, Token rparToken)
  {
    // Builds ERROR_TABLE ( name ), keeping both parentheses as atoms around the table name.
    var errorTable = ToAtom(errorTableToken, SfKeywordKind.ErrorTable);
    var lpar = ToAtom(lparToken, global::Miberia.AnsiSql.AST.Punctuator.Lpar);
    var rpar = ToAtom(rparToken, global::Miberia.AnsiSql.AST.Punctuator.Rpar);

    return new SfErrorTableName(errorTable, lpar, errName, rpar);
  }

  /// <summary>
  /// Virtual, so a derived parser can replace it. It is declared to return the ANSI base type but
  /// always builds the Snowflake node that carries the OVERWRITE keyword.
  /// </summary>
  protected virtual SqlInsertStatementStart CreateInsertStatementStart(Token insertToken,
               Token overwriteToken)
  {

    var insert = ToAtom(insertToken, Avalone.Keyword.Insert);
    var overwrite = ToAtom(overwriteToken, Avalone.Keyword.Overwrite);

    return new SfInsertStatementStart(insert, overwrite);
  }


  /// <summary>
  /// The column list cl is passed through unchanged, and each parenthesized row is paired with its
  /// separating comma.
  /// </summary>
  protected virtual SfInsertValuesConstructor CreateInsertValuesConstructor(SqlInsertColumnList cl,
    Token tkv, IList<SqlParenthesizedExpr> valuesSeq, IList<Token> commas)
  {

    var vals = ToAtom(tkv, Avalone.Keyword.Values);

    return new SfInsertValuesConstructor(cl, vals, this.ToCommaSeq(valuesSeq, commas));
  }

  private SfMultiTableInsert CreateMultiTableInsert(SqlInsertStatementStart insertStart, 
                                                    Token firstAllKeyword, 
                                                    Avalone.SqlInsertStatementBody insertBody, 
                                                    Avalone.SqlSubQuery subQuery)
  {
    // The atom's kind is looked up from the token kind first. A token that is neither FIRST nor
    // ALL makes GetFirstAllKind throw, so no node is built.
    var firstAll = ToAtom(firstAllKeyword, GetFirstAllKind(firstAllKeyword));

    return new SfMultiTableInsert(insertStart, firstAll, insertBody, subQuery);
  }

  private SfCreateDynamicTable CreateCreateDynamicTable(Token createToken, SqlOrReplace orReplace,
                                          Token dynamicToken, Token tableToken, SqlName name,
                                          IList<ISqlCreateTableOption> dynamicTableConfig,
                                          Token aasToken, SqlViewQuery queryExpression)
  {
    var create = ToAtom(createToken, Avalone.Keyword.Create);
    var dynamic = ToAtom(dynamicToken, Avalone.Keyword.Dynamic);
    var table = ToAtom(tableToken, Avalone.Keyword.Table);
    var aas = ToAtom(aasToken, Avalone.Keyword.Aas);

    // The option list is turned into a sequence with ToSeq, and the OR REPLACE node is stored as
    // it was given.
    return new SfCreateDynamicTable(create, orReplace, dynamic, table, name, dynamicTableConfig.ToSeq(), aas, queryExpression);
  }

  /// <summary>
  /// Maps the token kind to the enum, for example a _FIRST token gives FirstAll.First and an _ALL
  /// token gives FirstAll.All. Any other kind throws NotImplementedException with the kind in the
  /// message.
  /// </summary>
  private FirstAll GetFirstAllKind(Token firstAllKeyword)
  {
    FirstAll ret;
    if (firstAllKeyword.kind == Miberia.AnsiSql.Parser.Tokens._FIRST)
    {
      ret = FirstAll.First;
    }
    else if (firstAllKeyword.kind == Miberia.AnsiSql.Parser.Tokens._ALL)
    {
      ret = FirstAll.All;
    }
    else
    {
      throw new NotImplementedException("ReturnFirstAll " + firstAllKeyword.kind.ToString() + " is not supported.");
    }
    return ret;
  }
  /// <summary>
  /// A null token yields null rather than an atom. Otherwise the local metadata is filled by
  /// reference through CreateAtomMetadata, and the reference it returns goes straight into the
  /// keyword constructor.
  /// </summary>
  private SfFirstAllKeyword ToAtom(Token tk, FirstAll kind)
  {
    if (tk == null) return null;
    var metadata = new AtomMetadata();
    return new SfFirstAllKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata));
  }

  /// <summary>
  /// Wraps the conditional or the unconditional values node so it can stand in the general
  /// SqlInsertStatementBody slot of SfMultiTableInsert.
  /// </summary>
  private SqlInsertStatementBody CreateInsertMultiTableStatementBody(SfMultiTableInsertValues insertMultiTableStatementBody)
  {
    return new SfInsertMultiTableStatementBody(insertMultiTableStatementBody);
  }

  private SfUnconditionalMultiTableInsertValues CreateUnconditionalMultiTableInsertValues(IList<SqlInsertIntoBody> insertIntoBody)
  {
    // The unconditional form is just the list of INTO bodies, with no conditions attached.
    return new SfUnconditionalMultiTableInsertValues(insertIntoBody.ToSeq());
  }
  /// <summary>
  /// The WHEN branches keep their parse order. The ELSE branch is an Option, so it may be absent.
  /// </summary>
  private SfConditionalMultiTableInsertValues CreateConditionalMultiTableInsertValues(IList<SfWhenIntoStatement> whenInsertoIntoBody,
                                                                                     Option<SfElseIntoStatement> elseInsertIntoBody)
  {
    return new SfConditionalMultiTableInsertValues(whenInsertoIntoBody.ToSeq(), elseInsertIntoBody);
  }

  /// <summary>
  /// Each WHEN branch keeps its condition expression between the WHEN and THEN atoms, followed by
  /// one or more INTO bodies.
  /// </summary>
  private SfWhenIntoStatement CreateWhenIntoStatement(Token whenToken, SqlExpr condition, Token thenToken, IList<SqlInsertIntoBody> insertIntoValues)
  {
    var when = ToAtom(whenToken, Avalone.Keyword.When);
    var then = ToAtom(thenToken, Avalone.Keyword.Then);

    return new SfWhenIntoStatement(when, condition, then, insertIntoValues.ToSeq());
  }

  /// <summary>
  /// The ELSE branch has no condition, only the keyword and its INTO bodies.
  /// </summary>
  private SfElseIntoStatement CreateElseIntoStatement(Token elseToken, IList<SqlInsertIntoBody> insertIntoValues)
  {
    return new SfElseIntoStatement(ToAtom(elseToken, Avalone.Keyword.Else), insertIntoValues.ToSeq());
  }

  /// <summary>
  /// The storage kind keyword is optional: a null storageKindToken leaves storageKind null, and the
  /// node is built with only USE and the name.
  /// </summary>
  protected virtual SfUseStatement CreateUseStatement(Token useToken, Token storageKindToken, SqlName name)
  {
    var use = ToAtom(useToken, SfKeywordKind.Use);

    SfStorageKindKeyword? storageKind = null;
    if (storageKindToken is not null)
    {
      StorageKind kind;
      // Maps the token kind to StorageKind, for example USE SCHEMA s gives StorageKind.Schema. Any
      // kind other than DATABASE, SCHEMA or WAREHOUSE throws before an atom is made.
      if (storageKindToken.kind == Miberia.AnsiSql.Parser.Tokens._DATABASE)
      {
        kind = StorageKind.Database;
      }
      else if (storageKindToken.kind == Miberia.AnsiSql.Parser.Tokens._SCHEMA)
      {
        kind = StorageKind.Schema;
      }
      else if (storageKindToken.kind == Tokens._WAREHOUSE)
      {
        kind = StorageKind.Warehouse;
      }
      else
      {
        throw new NotImplementedException($"StorageKind {storageKindToken.kind} is not supported.");
      }

      // Resolves to the StorageKind overload of ToAtom defined below.
      storageKind = ToAtom(storageKindToken, kind);
    }

    return new SfUseStatement(use, storageKind, name);
  }
  /// <summary>
  /// Virtual, and returns null for a null token. Otherwise the enum value comes from
  /// mapper.GetKeyword, keyed by the token and the fixed name "SystemFunctionName".
  /// </summary>
  protected virtual SfSystemFunctionNameKeyword ToSystemFunctionName(Token token)
  {
    if (token == null)
    {
      return null;
    }

    var mappedName = "SystemFunctionName";
    var metadata = new AtomMetadata();
    return new SfSystemFunctionNameKeyword(
        token.val,
        mapper.GetKeyword<SystemFunctionName>(token, mappedName),
        ref CreateAtomMetadata(token, ref metadata));
  }
  
  /// <summary>
  /// The function name token becomes a system function keyword, and the already parsed argument
  /// list is attached unchanged.
  /// </summary>
  private SfSystemFunctionCall CreateSystemDollarFunctionStatement(Token idToken, SqlArgumentList argumentList)
  {
    return new SfSystemFunctionCall(ToSystemFunctionName(idToken), argumentList);
  }

  /// <summary>
  /// Same pattern as the other enum overloads: a null token gives null, and otherwise metadata is
  /// filled by reference.
  /// </summary>
  private SfStorageKindKeyword ToAtom(Token tk, StorageKind kind)
  {
    if (tk == null) return null;
    var metadata = new AtomMetadata();
    return new SfStorageKindKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata));
  }

  /// <summary>
  /// colNames is nullable, so COPY INTO without a column list is built with null there. The options
  /// are collected with ToSeq.
  /// </summary>
  private SfCopyInto CreateCopyIntoStatement(Token copyToken, Token intoToken, SqlName targetName, SfCopyIntoColNames? colNames, 
                                             Token fromToken, SfCopyIntoSourceElement source, IList<ISfCopyIntoOption> options)
  {
    var copyKw = ToAtom(copyToken, Avalone.Keyword.Copy_);
    var into = ToAtom(intoToken, Avalone.Keyword.Into);
    var fromKw = ToAtom(fromToken, Avalone.Keyword.From);

    return new SfCopyInto(copyKw, into, targetName, colNames, fromKw, source, options.ToSeq());
  }

  /// <summary>
  /// The token that starts the path is stored as the Modulo operator atom. The file, dot and
  /// extension tokens are nullable, so each may be missing.
  /// </summary>
  private SfCopyIntoStagePath CreateCopyIntoStagePath(SfAtName stage, Token pathStartToken,
                                                                Token? fileToken, Token? dotToken, Token? extToken)
  {
    var tk = ToAtom(pathStartToken, global::Miberia.AnsiSql.AST.Operator.Modulo);

    var file = ToAtom(fileToken);
    var dot = ToAtom(dotToken, global::Miberia.AnsiSql.AST.Operator.Dot);
    var ext = ToAtom(extToken);

    return new SfCopyIntoStagePath(stage, tk, file, dot, ext);
  }

  /// <summary>
  /// The constructor takes its arguments in the reverse of source order (extension, dot, name,
  /// slash, stage, options), so any change here must keep that order.
  /// </summary>
  private SfStageTableFactor CreateStageTableFactor(SfAtName stage, Token slash, Token file, Token dot, Token ext, IList<ISqlTableFactorOption> options)
  {
    var tk = ToAtom(slash, global::Miberia.AnsiSql.AST.Operator.Modulo);

    var name = ToAtom(file);
    var dotOp = ToAtom(dot, global::Miberia.AnsiSql.AST.Operator.Dot);

    return new SfStageTableFactor(
        ToAtom(ext), 
        dotOp, 
        name, 
        tk, 
        stage,
        options.ToSeq());
  }

  /// <summary>
  /// The column expressions are paired with their commas between the parenthesis atoms.
  /// </summary>
  private SfCopyIntoColNames CreateCopyIntoColNames(Token lpar, IList<SqlExpr> exprs, 
                                                    IList<Token> commas, Token rpar)
  {
    return new SfCopyIntoColNames(ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), 
                                  ToCommaSeq(exprs, commas),
                                  ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar));
  }
  private SfCopyIntoFromClause CreateCopyIntoFromClause(SqlSubQuery subQuery)
  {
    return new SfCopyIntoFromClause(subQuery);
  }
  /// <summary>
  /// The stage name is wrapped through the single-argument ToAtom overload, which takes no kind.
  /// </summary>
  private SfAtName CreateAtName(Token stageNameToken)
  {
    return new SfAtName(ToAtom(stageNameToken));
  }
  /// <summary>
  /// Builds GET with an empty option sequence every time. When fileKw is null, the GET token itself
  /// supplies the string literal for the file name.
  /// </summary>
  private SfGet CreateSfGet(Token getToken, Token stageToken, IList<SfGetPathSegment> pathSegments, Token fileKw,
      Token colon)
  {
    var get = ToAtom(getToken, SfKeywordKind.Get);
    var stageName = CreateAtName(stageToken);
    var path = Sequence.Create(pathSegments);
    var filename = new SfFileLiteral(ToAtom(fileKw ?? getToken, LiteralKind.String));

    return new SfGet(get, stageName, path, filename, Sequence<SfGetOption>.Empty);
  }

  /// <summary>
  /// Each path segment stores its leading slash as the Modulo operator. The name, dot and extension
  /// are wrapped separately.
  /// </summary>
  private SfGetPathSegment CreateSfGetPathSegment(Token slash, Token name, Token dot, Token ext)
  {
    var slashOp = ToAtom(slash, global::Miberia.AnsiSql.AST.Operator.Modulo);
    var idName = ToAtom(name);
    var dotOp = ToAtom(dot, global::Miberia.AnsiSql.AST.Operator.Dot);
    var idExt = ToAtom(ext);

    return new SfGetPathSegment(slashOp, idName, dotOp, idExt);
  }
  /// <summary>
  /// Builds PUT with an empty option sequence every time. The file token is wrapped as a file URI.
  /// </summary>
  private SfPut CreateSfPut(Token putToken, Token fileToken, SfAtName stage)
  {
    var put = ToAtom(putToken, SfKeywordKind.Put);
    var file = new SfFileUri(ToAtom(fileToken));

    return new SfPut(put, file, stage, Sequence<SfPutOption>.Empty);
  }
  /// <summary>
  /// Builds FORMAT_NAME = expr. The node is returned as the Choice type, so it fills the same slot
  /// as an inline SfFileFormat.
  /// </summary>
  private Choice<SfFileFormatName, SfFileFormat> CreateFileFormatName(Token formatNameToken, Token assignToken, SqlExpr expr)
  {
    var format = ToAtom(formatNameToken, SfKeywordKind.FileFormat);
    var assign = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);

    return new SfFileFormatName(format, assign, expr);
  }
  /// <summary>
  /// Builds FILE_FORMAT = ( ... ) around either choice, keeping the assign operator and both
  /// parentheses as atoms.
  /// </summary>
  private SfFileFormatClause CreateCopyIntoFileFormat(Token fileFormatToken, Token assignToken, 
                                                      Token lpar, Choice<SfFileFormatName, SfFileFormat> formatOption, 
                                                      Token rpar)
  {
    var fileFmt = ToAtom(fileFormatToken, SfKeywordKind.FileFormat);
    var assign = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);
    var lparOp = ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar);
    var rparOp = ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar);
    
    return new SfFileFormatClause(fileFmt, assign, lparOp, formatOption, rparOp);
  }

  /// <summary>
  /// Builds TYPE = kind followed by options. The file type enum is computed from the token by
  /// ToFileType before the atom is made.
  /// </summary>
  private Choice<SfFileFormatName, SfFileFormat> CreateSfFileFormat(
      Token typeToken, 
      Token assignToken, 
      Token fileTypeToken, 
      IList<SqlNameExprValue> formatTypeOptions)
  {
    var type = ToAtom(typeToken, Avalone.Keyword.Type);
    var assign = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);
    var fileType = ToAtom(fileTypeToken, ToFileType(fileTypeToken));

    return new SfFileFormat(type, assign, fileType, Sequence.Create(formatTypeOptions));
  }

  /// <summary>
  /// Same null-returning pattern as the FirstAll and StorageKind overloads, but it produces a file
  /// type keyword.
  /// </summary>
  private SfFileTypeKeyword ToAtom(Token tk, FileType kind)
  {
    if (tk == null) return null;
    var metadata = new AtomMetadata();
    return new SfFileTypeKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata));
  }
}
