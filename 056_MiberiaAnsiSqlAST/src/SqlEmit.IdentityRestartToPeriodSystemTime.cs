/*
 * Builds SQL syntax-tree nodes, from identity restart options through PERIOD FOR SYSTEM_TIME, by
 * pairing each public factory with an internal Create method that only calls the node's
 * constructor. The public methods get keyword, punctuator and operator tokens from Instance and
 * pass the caller's comments to each token they request. They turn optional arguments into Option
 * values or empty sequences. Nullable bool flags fall back to the class's matching DefaultValue
 * fields. CreateIntervalQualifier and CreateNameList pick a constructor that takes a ref default
 * LocationInfo when the node would hold nothing to locate.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;

using System.Diagnostics.CodeAnalysis;

public partial class SqlEmit : Emit
{
   /// <summary>
   /// Takes the asterisked chain, the dot operator and the pointer punctuator ready-made and passes
   /// them to the constructor in that order; no tokens are created here.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal SqlIdentifierPeriodAsterisk CreateIdentifierPeriodAsterisk(SqlAsteriskedIdentifierChain asteriskedIdent, SqlOperator dot, SqlPunctuator pointer) => new(asteriskedIdent, dot, pointer);

   /// <summary>
   /// The same comments value is given to both the CONTINUE/RESTART token factory and the IDENTITY
   /// keyword factory, so one call can put the comment on two tokens.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlIdentityColumnRestartOption IdentityColumnRestartOption(ContinueRestartKeyword keyw, Comments comments = default) => CreateIdentityColumnRestartOption(Instance.ContinueRestartKeyword(keyw, comments), Instance.Keyword(AST.Keyword.Identity, comments));

   [ExcludeFromCodeCoverage]
   internal SqlIdentityColumnRestartOption CreateIdentityColumnRestartOption(SqlContinueRestartKeyword keyw, SqlKeyword identity) => new(keyw, identity);

   /// <summary>
   /// When not is null, ifNotExistsNotDefaultValue decides. A false result leaves the NOT slot as
   /// Option.Empty, so IfNotExists(false) holds IF EXISTS and IfNotExists(true) holds IF NOT
   /// EXISTS. IF and EXISTS are always created.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlIfNotExists IfNotExists(bool? not = default, Comments comments = default) => CreateIfNotExists(Instance.Keyword(AST.Keyword.If, comments), (not ?? ifNotExistsNotDefaultValue) ? Instance.Keyword(AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(AST.Keyword.Exists, comments));

   [ExcludeFromCodeCoverage]
   internal SqlIfNotExists CreateIfNotExists(SqlKeyword @if, Option<SqlKeyword> @not, SqlKeyword exists) => new(@if, @not, exists);
   
   /// <summary>
   /// Takes no comments because it creates no token; the caller has already chosen between a
   /// keyword and an empty specification.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlImplicitlyTypedValueSpecification ImplicitlyTypedValueSpecification(Choice<SqlKeyword, SqlEmptySpecification> specification) => CreateImplicitlyTypedValueSpecification(specification);

   [ExcludeFromCodeCoverage]
   internal SqlImplicitlyTypedValueSpecification CreateImplicitlyTypedValueSpecification(Choice<SqlKeyword, SqlEmptySpecification> specification) => new(specification);

   /// <summary>
   /// The include/exclude keyword is built by the caller and only wrapped with Option.New, so
   /// comments reach only the NULLS keyword created here.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlIncludeExcludeNulls IncludeExcludeNulls(SqlIncludeExcludeKeyword includeExclude = default, Comments comments = default) => CreateIncludeExcludeNulls(Option.New(includeExclude), Instance.Keyword(AST.Keyword.Nulls, comments));

   [ExcludeFromCodeCoverage]
   internal SqlIncludeExcludeNulls CreateIncludeExcludeNulls(Option<SqlIncludeExcludeKeyword> includeExclude, SqlKeyword nulls) => new(includeExclude, nulls);
   
   /// <summary>
   /// Only the comma is created here, and it carries the comments; the digit literal is passed
   /// through unchanged.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlIntervalFractionalPrecision IntervalFractionalPrecision(SqlLiteral digit, Comments comments = default) => CreateIntervalFractionalPrecision(Instance.Punctuator(AST.Punctuator.Comma, comments), digit);

   [ExcludeFromCodeCoverage]
   internal SqlIntervalFractionalPrecision CreateIntervalFractionalPrecision(SqlPunctuator comma, SqlLiteral digit) => new(comma, digit);

   /// <summary>
   /// A null start is replaced by Instance.SingleDateTimeField() called with no arguments. The TO
   /// flag falls back to intervalQualifierToDefaultValue. The end field is wrapped with Option.New.
   /// The TO keyword and the end field are chosen independently of each other.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlIntervalQualifier IntervalQualifier(SqlSingleDateTimeField start = default, bool? to = default, SqlSingleDateTimeField end = default, Comments comments = default) => CreateIntervalQualifier(start ?? Instance.SingleDateTimeField(), (to ?? intervalQualifierToDefaultValue) ? Instance.Keyword(AST.Keyword.To, comments) : Option<SqlKeyword>.Empty, Option.New(end));

   /// <summary>
   /// Uses the ref LocationInfo constructor only when start reports no start position, TO is absent
   /// and end is absent. For example, IntervalQualifier() with a false TO default and a start whose
   /// GetStart() is null gets a default location. In every other case the plain constructor is
   /// used.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal SqlIntervalQualifier CreateIntervalQualifier(SqlSingleDateTimeField start, Option<SqlKeyword> to, Option<SqlSingleDateTimeField> end) { var location = default(LocationInfo); return (start.GetStart() is null && !to.HasValue && !end.HasValue) ? new(start, to, end, ref location) : new(start, to, end); }

   /// <summary>
   /// A null argument sequence becomes Sequence.Empty, so the node never holds null and still has
   /// its INTO keyword.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlInto Into(Sequence<SqlArgumentBase, SqlComma> arguments = default, Comments comments = default) => CreateInto(Instance.Keyword(AST.Keyword.Into, comments), arguments ?? Sequence<SqlArgumentBase, SqlComma>.Empty);

   [ExcludeFromCodeCoverage]
   internal SqlInto CreateInto(SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments) => new(into, arguments);
   
   /// <summary>
   /// Both parentheses are always created, so an omitted or empty value list still yields an
   /// opening and a closing parenthesis around nothing.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlInValueList InValueList(Sequence<SqlRowValueExpression, SqlComma> valueList = default, Comments comments = default) => CreateInValueList(Instance.Punctuator(AST.Punctuator.Lpar, comments), valueList ?? Sequence<SqlRowValueExpression, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));

   [ExcludeFromCodeCoverage]
   internal SqlInValueList CreateInValueList(SqlPunctuator lpar, Sequence<SqlRowValueExpression, SqlComma> valueList, SqlPunctuator rpar) => new(lpar, valueList, rpar);

   [ExcludeFromCodeCoverage]
   public SqlLanguageClause LanguageClause(SqlLanguageName languageName, Comments comments = default) => CreateLanguageClause(Instance.Keyword(AST.Keyword.Language, comments), languageName);

   [ExcludeFromCodeCoverage]
   internal SqlLanguageClause CreateLanguageClause(SqlKeyword language, SqlLanguageName languageName) => new(language, languageName);

   [ExcludeFromCodeCoverage]
   public SqlSpecificLanguage SpecificLanguage(SqlLanguageNameKeyword language) => CreateSpecificLanguage(language);
   
   [ExcludeFromCodeCoverage]
   internal SqlSpecificLanguage CreateSpecificLanguage(SqlLanguageNameKeyword language) => new(language);
   
   /// <summary>
   /// Uses Punctuator.Lbracket; LbT below differs only in using Punctuator.LbracketTri.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlLb Lb(Comments comments = default) => CreateLb(Instance.Punctuator(AST.Punctuator.Lbracket, comments));

   [ExcludeFromCodeCoverage]
   internal SqlLb CreateLb(SqlPunctuator lbracket) => new(lbracket);

   [ExcludeFromCodeCoverage]
   public SqlLbT LbT(Comments comments = default) => CreateLbT(Instance.Punctuator(AST.Punctuator.LbracketTri, comments));

   [ExcludeFromCodeCoverage]
   internal SqlLbT CreateLbT(SqlPunctuator lbracketTri) => new(lbracketTri);

   [ExcludeFromCodeCoverage]
   public SqlLengthUnit LengthUnit(OctetsCharactersKeyword keyword, Comments comments = default) => CreateLengthUnit(Instance.OctetsCharactersKeyword(keyword, comments));

   [ExcludeFromCodeCoverage]
   internal SqlLengthUnit CreateLengthUnit(SqlOctetsCharactersKeyword keyword) => new(keyword);

   /// <summary>
   /// Builds a two-keyword node from Keyword.Aas and Keyword.Locator, and both tokens receive the
   /// same comments.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlLocatorIndication LocatorIndication(Comments comments = default) => CreateLocatorIndication(Instance.Keyword(AST.Keyword.Aas, comments), Instance.Keyword(AST.Keyword.Locator, comments));

   [ExcludeFromCodeCoverage]
   internal SqlLocatorIndication CreateLocatorIndication(SqlKeyword aas, SqlKeyword locator) => new(aas, locator);

   [ExcludeFromCodeCoverage]
   public SqlLockUpdate LockUpdate(Comments comments = default) => CreateLockUpdate(Instance.Keyword(AST.Keyword.Update, comments));

   [ExcludeFromCodeCoverage]
   internal SqlLockUpdate CreateLockUpdate(SqlKeyword update) => new(update);

   /// <summary>
   /// The MODIFIES/READS keyword comes prebuilt from the caller, so comments reach only the SQL and
   /// DATA keywords created here.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlModifiesOrReadsSQL ModifiesOrReadsSQL(SqlModifiesOrReadsKeyword modifiesOrReads, Comments comments = default) => CreateModifiesOrReadsSQL(modifiesOrReads, Instance.Keyword(AST.Keyword.Sql, comments), Instance.Keyword(AST.Keyword.Data, comments));

   [ExcludeFromCodeCoverage]
   internal SqlModifiesOrReadsSQL CreateModifiesOrReadsSQL(SqlModifiesOrReadsKeyword modifiesOrReads, SqlKeyword sql, SqlKeyword data) => new(modifiesOrReads, sql, data);
   
   /// <summary>
   /// Puts the NamedAnnotation operator between the parameter name and the expression; comments go
   /// to that operator only.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlNamedArgument NamedArgument(SqlName parameterName, SqlExpr expr, Comments comments = default) => CreateNamedArgument(parameterName, Instance.Operator(AST.Operator.NamedAnnotation, comments), expr);

   [ExcludeFromCodeCoverage]
   internal SqlNamedArgument CreateNamedArgument(SqlName parameterName, SqlOperator namedAnnotation, SqlExpr expr) => new(parameterName, namedAnnotation, expr);

   /// <summary>
   /// The equal flag and the value are independent. When the flag resolves to false and no value is
   /// given, the node holds just the name; a value without the operator is also accepted.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlNameExprValue NameExprValue(SqlName name, bool? equal = default, SqlExpr value = default, Comments comments = default) => CreateNameExprValue(name, (equal ?? nameExprValueEqualDefaultValue) ? Instance.Operator(AST.Operator.Equal, comments) : Option<SqlOperator>.Empty, Option.New(value));

   [ExcludeFromCodeCoverage]
   internal SqlNameExprValue CreateNameExprValue(SqlName name, Option<SqlOperator> equal, Option<SqlExpr> value) => new(name, equal, value);

   [ExcludeFromCodeCoverage]
   public SqlNameList NameList(Sequence<SqlName, SqlComma> names = default) => CreateNameList(names ?? Sequence<SqlName, SqlComma>.Empty);

   /// <summary>
   /// The condition repeats names.IsEmpty, so it is true exactly when the list is empty. An empty
   /// list gets the ref default LocationInfo constructor; a non-empty list uses the plain one.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal SqlNameList CreateNameList(Sequence<SqlName, SqlComma> names) { var location = default(LocationInfo); return ((names.IsEmpty) && ((names.IsEmpty))) ? new(names, ref location) : new(names); }

   [ExcludeFromCodeCoverage]
   public SqlNotKeyword NotKeyword(Comments comments = default) => CreateNotKeyword(Instance.Keyword(AST.Keyword.Not, comments));

   [ExcludeFromCodeCoverage]
   internal SqlNotKeyword CreateNotKeyword(SqlKeyword not) => new(not);

   /// <summary>
   /// When not is null, notNullClauseNotDefaultValue decides. False leaves the NOT slot empty, so
   /// the clause is just NULL; NULL is always created.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlNotNullClause NotNullClause(bool? not = default, Comments comments = default) => CreateNotNullClause((not ?? notNullClauseNotDefaultValue) ? Instance.Keyword(AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(AST.Keyword.Null, comments));

   [ExcludeFromCodeCoverage]
   internal SqlNotNullClause CreateNotNullClause(Option<SqlKeyword> not, SqlKeyword @null) => new(not, @null);

   /// <summary>
   /// The caller chooses between a SqlReturnsNull node and a single keyword. ON, NULL and INPUT are
   /// always appended after it, and each of them receives the comments.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlNullCallClause NullCallClause(Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled, Comments comments = default) => CreateNullCallClause(returnsNullOrCalled, Instance.Keyword(AST.Keyword.On, comments), Instance.Keyword(AST.Keyword.Null, comments), Instance.Keyword(AST.Keyword.Input, comments));

   [ExcludeFromCodeCoverage]
   internal SqlNullCallClause CreateNullCallClause(Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled, SqlKeyword on, SqlKeyword @null, SqlKeyword input) => new(returnsNullOrCalled, on, @null, input);

   /// <summary>
   /// Converts the NullDirection value through Instance.NullDirection, giving it the same comments
   /// as the leading NULLS keyword.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlNullsFirstLast NullsFirstLast(NullDirection nullDirec, Comments comments = default) => CreateNullsFirstLast(Instance.Keyword(AST.Keyword.Nulls, comments), Instance.NullDirection(nullDirec, comments));

   [ExcludeFromCodeCoverage]
   internal SqlNullsFirstLast CreateNullsFirstLast(SqlKeyword nulls, SqlNullDirection nullDirec) => new(nulls, nullDirec);

   [ExcludeFromCodeCoverage]
   public SqlNullStatement NullStatement(Comments comments = default) => CreateNullStatement(Instance.Keyword(AST.Keyword.Null, comments));

   [ExcludeFromCodeCoverage]
   internal SqlNullStatement CreateNullStatement(SqlKeyword @null) => new(@null);

   [ExcludeFromCodeCoverage]
   public SqlNullStrictClause NullStrictClause(Comments comments = default) => CreateNullStrictClause(Instance.Keyword(AST.Keyword.Strict, comments));

   [ExcludeFromCodeCoverage]
   internal SqlNullStrictClause CreateNullStrictClause(SqlKeyword strict) => new(strict);

   /// <summary>
   /// Holds only the NULLS keyword; RespectNulls and IgnoreNulls below build the two-keyword forms
   /// with RESPECT or IGNORE in front.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlNullTreatment NullTreatment(Comments comments = default) => CreateNullTreatment(Instance.Keyword(AST.Keyword.Nulls, comments));

   [ExcludeFromCodeCoverage]
   internal SqlNullTreatment CreateNullTreatment(SqlKeyword nulls) => new(nulls);

   [ExcludeFromCodeCoverage]
   public SqlRespectNulls RespectNulls(Comments comments = default) => CreateRespectNulls(Instance.Keyword(AST.Keyword.Respect, comments), Instance.Keyword(AST.Keyword.Nulls, comments));

   [ExcludeFromCodeCoverage]
   internal SqlRespectNulls CreateRespectNulls(SqlKeyword respect, SqlKeyword nulls) => new(respect, nulls);

   [ExcludeFromCodeCoverage]
   public SqlIgnoreNulls IgnoreNulls(Comments comments = default) => CreateIgnoreNulls(Instance.Keyword(AST.Keyword.Ignore, comments), Instance.Keyword(AST.Keyword.Nulls, comments));

   [ExcludeFromCodeCoverage]
   internal SqlIgnoreNulls CreateIgnoreNulls(SqlKeyword ignore, SqlKeyword nulls) => new(ignore, nulls);

   /// <summary>
   /// OF is always created. Each parenthesis follows its own flag, falling back to
   /// ofColumnsLparDefaultValue or ofColumnsRparDefaultValue, and the two are not tied together.
   /// Null column names become an empty sequence.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlOfColumns OfColumns(bool? lpar = default, Sequence<SqlName, SqlComma> columnNames = default, bool? rpar = default, Comments comments = default) => CreateOfColumns(Instance.Keyword(AST.Keyword.Of, comments), (lpar ?? ofColumnsLparDefaultValue) ? Instance.Punctuator(AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, columnNames ?? Sequence<SqlName, SqlComma>.Empty, (rpar ?? ofColumnsRparDefaultValue) ? Instance.Punctuator(AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);

   [ExcludeFromCodeCoverage]
   internal SqlOfColumns CreateOfColumns(SqlKeyword of, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> columnNames, Option<SqlPunctuator> rpar) => new(of, lpar, columnNames, rpar);

   [ExcludeFromCodeCoverage]
   public SqlOrReplace OrReplace(Comments comments = default) => CreateOrReplace(Instance.Keyword(AST.Keyword.Or, comments), Instance.Keyword(AST.Keyword.REPLACE, comments));

   [ExcludeFromCodeCoverage]
   internal SqlOrReplace CreateOrReplace(SqlKeyword or, SqlKeyword rEPLACE) => new(or, rEPLACE);

   /// <summary>
   /// Puts the user/system keyword, converted from its enum, between OVERRIDING and VALUE, and all
   /// three get the comments.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlOverrideClause OverrideClause(UserSystemKeyword userSystemKeyword, Comments comments = default) => CreateOverrideClause(Instance.Keyword(AST.Keyword.Overriding, comments), Instance.UserSystemKeyword(userSystemKeyword, comments), Instance.Keyword(AST.Keyword.Value, comments));

   [ExcludeFromCodeCoverage]
   internal SqlOverrideClause CreateOverrideClause(SqlKeyword overriding, SqlUserSystemKeyword userSystemKeyword, SqlKeyword value) => new(overriding, userSystemKeyword, value);

   /// <summary>
   /// Takes no comments because it creates no token. The data type is the only required argument,
   /// so it comes first here but last in the Create call. Mode and name are each wrapped with
   /// Option.New.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlParameterDeclarationValue ParameterDeclarationValue(SqlDataType columnType, SqlBaseParameterMode parameterMode = default, SqlName name = default) => CreateParameterDeclarationValue(Option.New(parameterMode), Option.New(name), columnType);

   [ExcludeFromCodeCoverage]
   internal SqlParameterDeclarationValue CreateParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType) => new(parameterMode, name, columnType);

   /// <summary>
   /// IN, OUT and IN OUT modes each wrap a single keyword: In, Out and InOut respectively.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlInParameterMode InParameterMode(Comments comments = default) => CreateInParameterMode(Instance.Keyword(AST.Keyword.In, comments));

   [ExcludeFromCodeCoverage]
   internal SqlInParameterMode CreateInParameterMode(SqlKeyword @in) => new(@in);

   [ExcludeFromCodeCoverage]
   public SqlOutParameterMode OutParameterMode(Comments comments = default) => CreateOutParameterMode(Instance.Keyword(AST.Keyword.Out, comments));

   [ExcludeFromCodeCoverage]
   internal SqlOutParameterMode CreateOutParameterMode(SqlKeyword @out) => new(@out);

   [ExcludeFromCodeCoverage]
   public SqlInOutParameterMode InOutParameterMode(Comments comments = default) => CreateInOutParameterMode(Instance.Keyword(AST.Keyword.InOut, comments));

   [ExcludeFromCodeCoverage]
   internal SqlInOutParameterMode CreateInOutParameterMode(SqlKeyword inOut) => new(inOut);

   /// <summary>
   /// PARAMETER and STYLE are created here; the style keyword node is supplied by the caller.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlParameterStyleClause ParameterStyleClause(SqlStyleKeyword styleKeyword, Comments comments = default) => CreateParameterStyleClause(Instance.Keyword(AST.Keyword.Parameter, comments), Instance.Keyword(AST.Keyword.Style, comments), styleKeyword);

   [ExcludeFromCodeCoverage]
   internal SqlParameterStyleClause CreateParameterStyleClause(SqlKeyword parameter, SqlKeyword style, SqlStyleKeyword styleKeyword) => new(parameter, style, styleKeyword);

   /// <summary>
   /// Converts the ParameterStyle enum through Instance.ParameterStyle and wraps the result in its
   /// own node.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlParameterStyleKeyword ParameterStyleKeyword(ParameterStyle styleKeyword, Comments comments = default) => CreateParameterStyleKeyword(Instance.ParameterStyle(styleKeyword, comments));

   [ExcludeFromCodeCoverage]
   internal SqlParameterStyleKeyword CreateParameterStyleKeyword(SqlParameterStyle styleKeyword) => new(styleKeyword);

   /// <summary>
   /// The clause sequence has no separator type, so clauses follow each other without commas. A
   /// null sequence becomes empty while both parentheses are still created.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlParenthesizedClauseSequence ParenthesizedClauseSequence(Sequence<SqlClause> clauses = default, Comments comments = default) => CreateParenthesizedClauseSequence(Instance.Punctuator(AST.Punctuator.Lpar, comments), clauses ?? Sequence<SqlClause>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));

   [ExcludeFromCodeCoverage]
   internal SqlParenthesizedClauseSequence CreateParenthesizedClauseSequence(SqlPunctuator lpar, Sequence<SqlClause> clauses, SqlPunctuator rpar) => new(lpar, clauses, rpar);

   /// <summary>
   /// A null name list is replaced by Instance.NameList() with no arguments, which yields an empty
   /// list. Through CreateNameList that empty list carries a default location.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlParenthesizedNameList ParenthesizedNameList(SqlNameList nameList = default, Comments comments = default) => CreateParenthesizedNameList(Instance.Punctuator(AST.Punctuator.Lpar, comments), nameList ?? Instance.NameList(), Instance.Punctuator(AST.Punctuator.Rpar, comments));

   [ExcludeFromCodeCoverage]
   internal SqlParenthesizedNameList CreateParenthesizedNameList(SqlPunctuator lpar, SqlNameList nameList, SqlPunctuator rpar) => new(lpar, nameList, rpar);
   
   /// <summary>
   /// Puts the dot operator, which takes the comments, in front of the asterisked identifier
   /// supplied by the caller.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlPeriodAsteriskedIdentifier PeriodAsteriskedIdentifier(SqlAsteriskedIdentifier asteriskedIdenfitier, Comments comments = default) => CreatePeriodAsteriskedIdentifier(Instance.Operator(AST.Operator.Dot, comments), asteriskedIdenfitier);

   [ExcludeFromCodeCoverage]
   internal SqlPeriodAsteriskedIdentifier CreatePeriodAsteriskedIdentifier(SqlOperator dot, SqlAsteriskedIdentifier asteriskedIdenfitier) => new(dot, asteriskedIdenfitier);

   /// <summary>
   /// Creates the three keywords PERIOD, FOR and SYSTEM_TIME in that order, and each of them
   /// receives the same comments.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public SqlPeriodSystemTime PeriodSystemTime(Comments comments = default) => CreatePeriodSystemTime(Instance.Keyword(AST.Keyword.Period, comments), Instance.Keyword(AST.Keyword.For, comments), Instance.Keyword(AST.Keyword.SystemTime, comments));

   [ExcludeFromCodeCoverage]
   internal SqlPeriodSystemTime CreatePeriodSystemTime(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime) => new(period, @for, systemTime);
}
