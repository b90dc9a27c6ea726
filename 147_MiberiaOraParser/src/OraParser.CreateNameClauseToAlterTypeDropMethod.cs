/*
 * Builds Oracle SQL syntax-tree nodes from parser tokens and from child nodes the parser has
 * already built. The nodes cover name and WITH CONTEXT clauses, C-declaration external parameters,
 * DROP TYPE and DROP PACKAGE, drop behavior, and ALTER actions for compile, editionable,
 * enable/disable and ALTER TYPE. Each factory turns raw Tokens into typed atoms with ToAtom,
 * tagged with the expected keyword or punctuator kind, and passes them with the children into a
 * node constructor. Where a clause has alternatives, the first non-null token wins. The Bare
 * variants reuse the list-shaped node types, with no parentheses and a one-item sequence.
 */
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using Ak = Miberia.AnsiSql.AST.Keyword;
using Am = Miberia.AnsiSql.AST.Punctuator;
using OraKeywordKind = Miberia.Ora.Sql.Ast.Keyword;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{

  /// <summary>
  /// Pairs the NAME keyword atom with an already parsed name.
  /// </summary>
  protected virtual OraNameClause CreateNameClause(Token tkn, SqlName name)
  {
    return new OraNameClause(ToAtom(tkn, Ak.Name), name);
  }
  /// <summary>
  /// Combines the WITH and CONTEXT tokens into one clause node.
  /// </summary>
  protected virtual OraWithContext CreateWithContext(Token tkw, Token tkc)
  {
    return new OraWithContext(ToAtom(tkw, Ak.With), ToAtom(tkc, OraKeywordKind.Context));
  }

  /// <summary>
  /// The parameter list and its separating commas are merged by ToCommaSeq into one sequence,
  /// placed between the parenthesis atoms.
  /// </summary>
  protected virtual OraPlCDeclarationParametersClause CreateCDeclarationParametersClause(Token tkp, Token tklpar, IList<OraPlCDeclarationExternalParameter> pl, IList<Token> commas, Token tkrpar)
  {
    return new OraPlCDeclarationParametersClause(ToAtom(tkp, Ak.Parameters), ToAtom(tklpar, Am.Lpar), ToCommaSeq(pl, commas), ToAtom(tkrpar, Am.Rpar));
  }
  /// <summary>
  /// Exactly one alternative is stored, chosen by precedence: the CONTEXT token first, then the
  /// SELF clause, then the by-reference clause. When tkc is non-null, sca and expbr are ignored
  /// even if they are set.
  /// </summary>
  protected virtual OraPlCDeclarationExternalParameter CreatePlCDeclarationExternalParameter(Token tkc, OraPlCDeclarationSelfClause sca, OraPlExternalParameterPropertyByReferenceClause expbr)
  {
    return new OraPlCDeclarationExternalParameter(tkc is not null ? ToAtom(tkc, OraKeywordKind.Context) : sca is not null ? sca : expbr);
  }
  protected virtual OraPlCDeclarationSelfClause CreatePlCDeclarationSelfClause(Token tks, OraPlCDeclarationSelfClauseArgument arg)
  {
    return new OraPlCDeclarationSelfClause(ToAtom(tks, OraKeywordKind.Self), arg);
  }
  /// <summary>
  /// A non-null TDO token wins over prop, and prop is then discarded.
  /// </summary>
  protected virtual OraPlCDeclarationSelfClauseArgument CreatePlCDeclarationSelfClauseArgument(Token tktdo, OraPlCDeclarationProperty prop)
  {
    return new OraPlCDeclarationSelfClauseArgument(tktdo is not null ? ToAtom(tktdo, OraKeywordKind.Tdo) : prop);
  }
  /// <summary>
  /// Maps a TDO or STRUCT token to the matching TdoStruct value. TDO is matched against the Oracle
  /// token set and STRUCT against the ANSI set. Any other token kind throws
  /// InvalidOperationException with the token's text, so callers should only pass one of these two
  /// kinds.
  /// </summary>
  protected virtual OraTdoStructKeyword ToTdoStructKeyword(Token tk)
  {
    TdoStruct tdoStruct;
    if (tk.kind == Tokens._TDO)
    {
      tdoStruct = TdoStruct.Tdo;
    }
    else if (tk.kind == SqlTokens._STRUCT)
    {
      tdoStruct = TdoStruct.Struct;
    }
    else
    {
      throw new InvalidOperationException($"Invalid Token {tk.val}");
    }
    // A default metadata struct is filled by reference from the token, and the returned reference
    // goes straight into the keyword constructor.
    AtomMetadata metadata = default;
    return new OraTdoStructKeyword(tk.val, tdoStruct, ref CreateAtomMetadata(tk, ref metadata));
  }
  protected virtual OraPlCDeclarationIndicatorClause CreatePlCDeclarationIndicatorClause(Token tki, Token tktdst)
  {
    // The TDO/STRUCT qualifier is optional: a null tktdst gives a null keyword and never reaches
    // the throwing mapper.
    OraTdoStructKeyword tkTdoStruct = tktdst != null ? ToTdoStructKeyword(tktdst) : null;
    return new OraPlCDeclarationIndicatorClause(ToAtom(tki, Ak.Indicator), tkTdoStruct);
  }
  protected virtual OraPlExternalParameterPropertyByReferenceClause
    CreatePlExternalParameterPropertyByReferenceClause(
    Choice<SqlKeyword, SqlName> rop,
    OraPlCDeclarationProperty prop,
    OraByReference byr,
    SqlName dt)
  {
    return new OraPlExternalParameterPropertyByReferenceClause(rop, prop, byr, dt);
  }
  /// <summary>
  /// When tki is non-null the node becomes an INDICATOR clause, with tkst as its optional
  /// qualifier, and tkprop is ignored. Otherwise tkprop is mapped as a plain property keyword.
  /// </summary>
  protected virtual OraPlCDeclarationProperty CreatePlCDeclarationProperty(Token tki, Token tkst, Token tkprop)
  {
    return new OraPlCDeclarationProperty(tki is not null ? CreatePlCDeclarationIndicatorClause(tki, tkst) : ToCDeclarationPropertyKeyword(tkprop));
  }
  /// <summary>
  /// Returns null for a null token instead of failing, so an absent property token can be passed
  /// straight through.
  /// </summary>
  protected virtual OraCDeclarationPropertyKeyword ToCDeclarationPropertyKeyword(Token token)
  {
    if (token is not null)
    {
      string typeName = typeof(CDeclarationProperty).Name;
      AtomMetadata metadata = default;
      // The generic mapper looks up the CDeclarationProperty value for the token, and the enum's
      // type name is passed along with it.
      return new OraCDeclarationPropertyKeyword(token.val, mapper.GetKeyword<CDeclarationProperty>(token, typeName), ref CreateAtomMetadata(token, ref metadata));
    }
    return null;
  }
  protected virtual OraByReference CreateByReference(Token tkb, Token tkref)
  {
    return new OraByReference(ToAtom(tkb, Ak.By), ToAtom(tkref, Ak.Reference));
  }
  /// <summary>
  /// typeName is wrapped as a referenced name, and the FORCE/VALIDATE token is mapped by its own
  /// keyword converter. The ifNotExists node is stored unchanged.
  /// </summary>
  protected virtual OraDropType CreateDropType(Token drop, Token type, SqlIfNotExists ifNotExists, SqlName typeName, Token forceValidate)
  {
    return new OraDropType(ToAtom(drop, Ak.Drop),
                           ToAtom(type, Ak.Type),
                           ifNotExists,
                           ToReferencedName(typeName),
                           ToForceValidateKeyword(forceValidate));
  }
  /// <summary>
  /// The body token is tagged as BODY so that DROP PACKAGE BODY is kept distinct from DROP PACKAGE.
  /// </summary>
  protected virtual OraDropPackage CreateDropPackage(Token drop, Token package, Token body, SqlName packageName)
  {
    return new OraDropPackage(ToAtom(drop, Ak.Drop),
                           ToAtom(package, OraKeywordKind.Package),
                           ToAtom(body, OraKeywordKind.Body),
                           ToReferencedName(packageName));
  }
  /// <summary>
  /// Records CASCADE CONSTRAINTS as two keyword atoms.
  /// </summary>
  protected virtual OraDropBehavior CreateOraDropBehavior(Token cascade, Token constraints)
  {
    return new OraDropBehavior(ToAtom(cascade, Ak.Cascade),
                               ToAtom(constraints, OraKeywordKind.Constraints));
  }

  /// <summary>
  /// COMPILE, DEBUG, the compile-specification keyword and the optional REUSE SETTINGS node
  /// together form one ALTER action.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterCompileOption(Token compile, Token debug, Token compileSpec, OraReuseSettings reuseSettings)
  {
    return new OraAlterCompileOption(ToAtom(compile, OraKeywordKind.Compile), ToAtom(debug, Ak.Debug),
                                     ToCompileSpecificationKeyword(compileSpec),
                                     reuseSettings);

  }
  protected virtual OraReuseSettings CreateReuseSettings(Token reuse, Token settings)
  {
    return new OraReuseSettings(ToAtom(reuse, OraKeywordKind.Reuse),
                                ToAtom(settings, OraKeywordKind.Settings));
  }

  /// <summary>
  /// The editionable token goes through the non-editionable keyword converter, which keeps which
  /// variant was written.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterEditionableOption(Token editionableKeyword)
  {
    return new OraAlterEditionableOption(ToOraNonEditionableKeyword(editionableKeyword));
  }

  /// <summary>
  /// Calling through base binds to SqlParser's implementation directly, so an override of
  /// CreateEnableDisableKeyword in this class or a subclass is not used here.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterEnableDisableOption(Token enableOrDisable)
  {
    return new OraAlterEnableDisableOption(base.CreateEnableDisableKeyword(enableOrDisable));
  }
  /// <summary>
  /// Each NOT FINAL / NOT INSTANTIABLE flag is kept in source order as a sequence, followed by the
  /// dependent-handling choice.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateInstantiableOption(IList<OraAlterTypeInstantiableFlag> flags, OraAlterTypeDependentHandling dep)
  {
    return new OraAlterInstantiableOption(flags.ToSeq(), dep);
  }
  protected virtual OraAlterTypeInstantiableFlag CreateAlterTypeInstantiableFlag(Token notTkn, Token finalInstantiable)
  {
    return new OraAlterTypeInstantiableFlag(ToAtom(notTkn, Ak.Not), ToFinalInstantiableKeyword(finalInstantiable));
  }

  /// <summary>
  /// INVALIDATE takes precedence: if inv is non-null, casc is dropped.
  /// </summary>
  protected virtual OraAlterTypeDependentHandling CreateAlterTypeDependentHandling(Token inv, OraAlterTypeCascadeClause casc)
  {
    return new OraAlterTypeDependentHandling(inv is not null ? ToAtom(inv, OraKeywordKind.Invalidate) : casc);
  }

  /// <summary>
  /// This is the parenthesized form, ADD ATTRIBUTE (a ..., b ...). The definitions and commas
  /// become one comma sequence.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterTypeAddAttribute(Token add, Token attribute, Token lpar, IList<SqlColumnDefinition> attrs, IList<Token> commas, Token rpar, OraAlterTypeDependentHandling dep)
  {
    return new OraAlterTypeAddAttribute(ToAtom(add, Ak.Add), ToAtom(attribute, Ak.Attribute), ToAtom(lpar, Am.Lpar), ToCommaSeq(attrs, commas), ToAtom(rpar, Am.Rpar), dep);
  }
  /// <summary>
  /// This is the unparenthesized form, ADD ATTRIBUTE a NUMBER, built as the same node type as the
  /// list form. Both parentheses are absent, and the sequence holds one item with no commas.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterTypeAddAttributeBare(Token add, Token attribute, SqlColumnDefinition attr, OraAlterTypeDependentHandling dep)
  {
    SqlKeyword vieneEnAdd = ToAtom(add, Ak.Add);
    SqlKeyword vieneEnAttribute = ToAtom(attribute, Ak.Attribute);

    // A default Option means no parenthesis was written, which is what marks the node as the bare
    // form.
    Option<SqlPunctuator> lpar = default;

    // The one-element list plus an empty comma list gives a sequence of exactly one definition and
    // zero separators.
    var attributeDefinitions = ToCommaSeq([attr], Enumerable.Empty<Token>().ToList());
    Option<SqlPunctuator> rpar = default;

    var atAdd = new OraAlterTypeAddAttribute(vieneEnAdd, vieneEnAttribute, lpar, attributeDefinitions, rpar, dep);
    return atAdd;
  }
  protected virtual ISqlAlterStatementAction CreateAlterTypeDropAttribute(Token drop, Token attribute, Token lpar, IList<SqlName> attrs, IList<Token> commas, Token rpar, OraAlterTypeDependentHandling dep)
  {
    return new OraAlterTypeDropAttribute(ToAtom(drop, Ak.Drop), ToAtom(attribute, Ak.Attribute), ToAtom(lpar, Am.Lpar), ToCommaSeq(attrs, commas), ToAtom(rpar, Am.Rpar), dep);
  }
  /// <summary>
  /// DROP ATTRIBUTE a, without parentheses. It takes only a name because dropping needs no type,
  /// and it is shaped like the list form.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterTypeDropAttributeBare(Token drop, Token attribute, SqlName attr, OraAlterTypeDependentHandling dep)
  {
    SqlKeyword vieneEnDrop = ToAtom(drop, Ak.Drop);
    SqlKeyword vieneEnAttribute = ToAtom(attribute, Ak.Attribute);

    Option<SqlPunctuator> lpar = default;

    var attributeNamess = ToCommaSeq([attr], Enumerable.Empty<Token>().ToList());
    Option<SqlPunctuator> rpar = default;

    var atDrop = new OraAlterTypeDropAttribute(vieneEnDrop, vieneEnAttribute, lpar, attributeNamess, rpar, dep);
    return atDrop;
  }
  protected virtual ISqlAlterStatementAction CreateAlterTypeModifyAttribute(Token modify, Token attribute, Token lpar, IList<SqlColumnDefinition> attrs, IList<Token> commas, Token rpar, OraAlterTypeDependentHandling dep)
  {
    return new OraAlterTypeModifyAttribute(ToAtom(modify, Ak.Modify), ToAtom(attribute, Ak.Attribute), ToAtom(lpar, Am.Lpar), ToCommaSeq(attrs, commas), ToAtom(rpar, Am.Rpar), dep);
  }
  /// <summary>
  /// MODIFY ATTRIBUTE a VARCHAR2(20), without parentheses. It is stored as a parenthesis-free,
  /// single-item OraAlterTypeModifyAttribute.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterTypeModifyAttributeBare(Token modify, Token attribute, SqlColumnDefinition attr, OraAlterTypeDependentHandling dep)
  {
    SqlKeyword vieneEnModify = ToAtom(modify, Ak.Modify);
    SqlKeyword vieneEnAttribute = ToAtom(attribute, Ak.Attribute);

    Option<SqlPunctuator> lpar = default;

    var attributeDefinitions = ToCommaSeq([attr], Enumerable.Empty<Token>().ToList());
    Option<SqlPunctuator> rpar = default;

    var atModify = new OraAlterTypeModifyAttribute(vieneEnModify, vieneEnAttribute, lpar, attributeDefinitions, rpar, dep);
    return atModify;
  }
  /// <summary>
  /// MODIFY ELEMENT TYPE stores the new collection element data type together with the dependent
  /// handling.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterTypeModifyElementType(Token modify, Token element, Token type, SqlDataType elementType, OraAlterTypeDependentHandling dep)
  {
    return new OraAlterTypeModifyElementType(ToAtom(modify, Ak.Modify), ToAtom(element, Ak.Element), ToAtom(type, Ak.Type), elementType, dep);
  }

  /// <summary>
  /// ADD of a method spec, preceded by any inheritance modifiers, which are kept in order as a
  /// sequence.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterTypeAddMethod(Token add, IList<OraCreateTypeInheritanceClause> modifiers, OraCreateTypeElementSpecItem methodSpec, OraAlterTypeDependentHandling dep)
  {
    return new OraAlterTypeAddMethod(ToAtom(add, Ak.Add), modifiers.ToSeq(), methodSpec, dep);
  }
  /// <summary>
  /// Unlike ADD, DROP of a method spec takes no modifiers, only the spec and the dependent
  /// handling.
  /// </summary>
  protected virtual ISqlAlterStatementAction CreateAlterTypeDropMethod(Token drop, OraCreateTypeElementSpecItem methodSpec, OraAlterTypeDependentHandling dep)
  {
    return new OraAlterTypeDropMethod(ToAtom(drop, Ak.Drop), methodSpec, dep);
  }
}
