/*
 * Builds single-token SQL syntax-tree nodes through the SqlEmit singleton and adds extension
 * helpers on top of it. Nearly every instance method follows one pattern: it starts from a default
 * EmitMetadata local, lets CreateEmitMetadata fill it from SqlLanguageServices.Instance and the
 * caller's comments, and passes the result by reference into the node's constructor. The extension
 * methods convert or split their input and then forward to an instance method or a Create method
 * on the emitter. Creating the singleton also registers the comma and the OR punctuator as the
 * source of new separators for sequences of those types, so that wiring exists only once SqlEmit
 * has been initialized.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Immutable;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST {
  public static class SqlEmitExt {
    /// <summary>
    /// Wraps the raw text and kind in a LiteralValue and builds the node through SqlEmit.Instance
    /// rather than through the emit receiver, so the result is the same whichever emitter the call
    /// is made on.
    /// </summary>
    public static SqlLiteral Literal(this SqlEmit emit, string text, LiteralKind literalKind, Comments comments = default) {
      return SqlEmit.Instance.Literal(new LiteralValue(text, literalKind), comments);
    }

    /// <summary>
    /// Converts the WITH query to the Choice of query or name and forwards to the overload that
    /// takes that Choice, so callers holding a SqlWithCte need no explicit cast.
    /// </summary>
    public static SqlCursorSetQueryOrName CursorSetQueryOrName(this SqlEmit emit,
      SqlWithCte query) =>
      emit.CursorSetQueryOrName((Choice<ISqlQuery, SqlName>)query);

    /// <summary>
    /// Turns multi-line text into a block comment with one entry per line, built for the SQL
    /// language services.
    /// </summary>
    public static BlockComment BlockComment(this SqlEmit emit, string text) {
      // Both null and empty text are rejected here, but text made only of line breaks passes this
      // check and yields an empty line list below.
      if (string.IsNullOrEmpty(text)) {
        throw new ArgumentException("Text can't be null");
      }
      // "\r\n" is listed before "\r" and "\n" so a Windows line ending counts as one break, and
      // RemoveEmptyEntries drops blank lines: "a\r\n\r\nb" gives the two lines "a" and "b", not
      // three.
      var lines = new List<string>(text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));
      return global::Zenletia.Common.AST.BlockComment.Emit(SqlLanguageServices.Instance, lines);
    }

    public static SqlTableElementList TableElementList(
        this SqlEmit emit,
        SqlPunctuator lpar,
        Sequence<ISqlTableElement, SqlComma> tableElementSequence,
        SqlPunctuator rpar) {
      // Forwards unchanged to CreateTableElementList; the parentheses and the comma-separated
      // elements are passed through as given.
      return emit.CreateTableElementList(lpar, tableElementSequence, rpar);
    }

  }

  public partial class SqlEmit : global::Zenletia.Common.AST.Emit {
    /// <summary>
    /// Pattern shared by the factory methods below: the default local is handed to
    /// CreateEmitMetadata by reference, which fills it from the SQL language services and the given
    /// comments, and the reference it returns goes straight to the node constructor, so the node
    /// carries the comments attached to this token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDateTimeValueFunctionKeyword DateTimeValueFunctionKeyword(DateTimeValueFunctionKeyword kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlDateTimeValueFunctionKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlDefaultOptionAdvancedFunctionKeyword DefaultOptionAdvancedFunctionKeyword(AdvancedFunctionKeyword kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlDefaultOptionAdvancedFunctionKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlDiagnosticsExceptionKeyword DiagnosticsExceptionKeyword(DiagnosticsExceptionKeywords kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlDiagnosticsExceptionKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlSimpleExpression SimpleExpression(SimpleExpression kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlSimpleExpression(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlAsymmetricSymmetricKeyword AsymmetricSymmetricKeyword(AsymmetricSymmetricKeyword kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlAsymmetricSymmetricKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlResultOption ResultOption(ResultOption kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlResultOption(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    /// <summary>
    /// Ident and IdentMultipleLines store the raw identifier text as given; this method does no
    /// quoting or validation of it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlIdent Ident(string value, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlIdent(value, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlIdentMultipleLines IdentMultipleLines(string value, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlIdentMultipleLines(value, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    /// <summary>
    /// Overload for callers that already hold metadata: it skips CreateEmitMetadata, so no comments
    /// are attached here, and passes the filler flag on to the constructor unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlIdentMultipleLines IdentMultipleLines(string value, EmitMetadata md, bool filler) {
      return new SqlIdentMultipleLines(value, md, filler);
    }
    [ExcludeFromCodeCoverage]
    public SqlQuantifierAlias QuantifierAlias(Quantifier kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlQuantifierAlias(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlOperator Operator(Operator kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlOperator(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlAllOrDistinctAlias AllOrDistinctAlias(AllOrDistinct kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlAllOrDistinctAlias(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlMatchAlias MatchAlias(MatchOption kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlMatchAlias(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlNormalForm NormalForm(NormalizedForm kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlNormalForm(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlByQueryKeyword ByQueryKeyword(ByQueryKeywordEnum kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlByQueryKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    /// <summary>
    /// Comma, SemiColon and OrPunctuator take no kind argument because their constructors receive
    /// only metadata.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlComma Comma(Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlComma(ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlDescriptorKeyword DescriptorKeyword(Descript kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlDescriptorKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlDirectionKeyword DirectionKeyword(Direction kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlDirectionKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    /// <summary>
    /// Literal and NLiteral both wrap an already built LiteralValue; the string-and-kind extension
    /// above builds that value for callers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlLiteral Literal(LiteralValue value, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlLiteral(value, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlNlString NlString(string text, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlNlString(text, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlNullDirection NullDirection(NullDirection kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlNullDirection(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlPunctuator Punctuator(Punctuator kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlPunctuator(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlScopeOptionKeyword ScopeOptionKeyword(ScopeOption kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlScopeOptionKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlSemiColon SemiColon(Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlSemiColon(ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlViewWithLevel ViewWithLevel(WithLevelClause kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlViewWithLevel(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlWithOrWithoutKeyword WithOrWithoutKeyword(WithOrWithout kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlWithOrWithoutKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlAsInKeyword AsInKeyword(AsInKeyword kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlAsInKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlOrPunctuator OrPunctuator(Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlOrPunctuator(ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlNLiteral NLiteral(LiteralValue value, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlNLiteral(value, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }
    [ExcludeFromCodeCoverage]
    public SqlTypeAliasKeyword TypeAliasKeyword(SqlTypeAlias kind, Comments comments = default) {
      EmitMetadata metadata = default;
      return new SqlTypeAliasKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, ref metadata));
    }

    /// <summary>
    /// Initializing this field runs the private constructor below, which registers the separator
    /// factories as a side effect.
    /// </summary>
    public static readonly SqlEmit Instance = new SqlEmit();

    /// <summary>
    /// Private, so Instance is the only SqlEmit object created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private SqlEmit() {
      // The lambda reads Instance only when a new separator is requested, by which time the field
      // initializer has finished and Instance is set; before SqlEmit is first touched, this code
      // has not registered any factory.
      global::Zenletia.Common.AST.SeparatorFactory<SqlComma>.NewSeparator = () => Instance.Comma();
      // Registers OrPunctuator() as the source of new SqlOrPunctuator separators in the same
      // deferred way.
      global::Zenletia.Common.AST.SeparatorFactory<SqlOrPunctuator>.NewSeparator = () => Instance.OrPunctuator();
    }
  }

}
