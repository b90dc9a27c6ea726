/*
 * Builds syntax-tree nodes for SQL declarations, defaults, DDL statement heads such as CREATE
 * FUNCTION, PROCEDURE, VIEW, METHOD and SEQUENCE, and security clauses, as part of the SqlEmit
 * factory. Each node has a public method that takes plain or nullable arguments and an internal
 * Create method that takes already-normalized parts and calls the node constructor. The public
 * side turns null sequences into Empty, nullable nodes into Option values, and bool flags into
 * either a keyword or punctuator token or an empty Option. It builds the fixed tokens through
 * Instance, passing along the caller's Comments. A few Create methods pick a constructor overload
 * with an explicit default LocationInfo when every part of the node is absent.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
  #nullable enable
  #pragma warning disable CS0108  // warning AND AQ6000: The member hides an inherited member. Use the new keyword if hiding was intended.
  #pragma warning disable CS0109  // warning AND AQ6001: The member does not hide an inherited member. The new keyword is not required. 
  #pragma warning disable CS0114  // warning AND AQ6002: The member hides an inherited member. Add a override keyword or a new keyworkd. 
  #pragma warning disable CS1591  // warning AND AQ6004: Missing comment for publicly visible type or member 
  #pragma warning disable CS8600  // warning AND AQ6005: Converting null literal or possible null value to non-nullable type.
  #pragma warning disable CS8602  // warning AND AQ6006: Possible null reference.
  #pragma warning disable CS8604  // warning AND AQ6007: Possible null reference argument.
  #pragma warning disable CS8618  // warning AND AQ6008: The field is unassigned
  #pragma warning disable CS8625  // warning AND AQ6009: Cannot convert null literal to non-nullable reference type.
  #pragma warning disable CS8632  // warning AND AQ6010: Annotation withot non-nullable context.
  #pragma warning disable IDE0057 // warning AND AQ6011: Use range operator    
  #pragma warning disable IDE0060 // warning AND AQ6012: Remove unused parameter    

  public partial class SqlEmit : Emit
  {
    /// <summary>
    /// Wraps the nullable precision in an Option, so leaving it out gives an empty Option rather
    /// than a null part. The alias is passed through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDateTimeValueFunction DateTimeValueFunction(SqlDateTimeDefaultOption alias, SqlDataTypeSize? precision = default)
    {
      return CreateDateTimeValueFunction(alias, Option.New(precision));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDateTimeValueFunction CreateDateTimeValueFunction(SqlDateTimeDefaultOption alias, Option<SqlDataTypeSize> precision)
    {
      return new SqlDateTimeValueFunction(alias, precision);
    }

    /// <summary>
    /// Turns the enum alias and comments into a keyword node through
    /// Instance.DateTimeValueFunctionKeyword, then wraps that node in an option node. Callers of
    /// CreateDateTimeValueOption must build the keyword node themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDateTimeValueOption DateTimeValueOption(DateTimeValueFunctionKeyword alias, Comments? comments = default)
    {
      return CreateDateTimeValueOption(Instance.DateTimeValueFunctionKeyword(alias, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDateTimeValueOption CreateDateTimeValueOption(SqlDateTimeValueFunctionKeyword alias)
    {
      return new SqlDateTimeValueOption(alias);
    }

    /// <summary>
    /// Always uses the DEFAULT keyword, carrying the given comments. The result is an assignment
    /// node whose only part is that keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlAssignDefault AssignDefault(Comments? comments = default)
    {
      return CreateAssignDefault(Instance.Keyword(AST.Keyword.Default, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlAssignDefault CreateAssignDefault(SqlKeyword default_)
    {
      return new SqlAssignDefault(default_);
    }

    /// <summary>
    /// Takes an operator node that is already built and creates no token of its own, so any
    /// comments must already be attached to the operator.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlAssignEqual AssignEqual(SqlAssignOperator assign)
    {
      return CreateAssignEqual(assign);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlAssignEqual CreateAssignEqual(SqlAssignOperator assign)
    {
      return new SqlAssignEqual(assign);
    }

    /// <summary>
    /// A null list becomes the shared Empty sequence, so CreateDeclarationItemCommaList never
    /// receives null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDeclarationItemCommaList DeclarationItemCommaList(Sequence<ISqlDeclarationItem, SqlComma>? list = default)
    {
      return CreateDeclarationItemCommaList(list is null ? Sequence<ISqlDeclarationItem, SqlComma>.Empty : list);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDeclarationItemCommaList CreateDeclarationItemCommaList(Sequence<ISqlDeclarationItem, SqlComma> list)
    {
      // A list with items uses the constructor without a location. The empty list falls through to
      // the overload that takes a default LocationInfo by reference, because the node then holds
      // nothing else to position.
      if (!list.IsEmpty || (!list.IsEmpty))
        return new SqlDeclarationItemCommaList(list);
      var location = default(LocationInfo);
      return new SqlDeclarationItemCommaList(list, ref location);
    }

    /// <summary>
    /// A null list becomes Sequence&lt;SqlDeclarationItemWithSemiColon&gt;.Empty before the
    /// internal Create method runs.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDeclarationItemList DeclarationItemList(Sequence<SqlDeclarationItemWithSemiColon>? list = default)
    {
      return CreateDeclarationItemList(list is null ? Sequence<SqlDeclarationItemWithSemiColon>.Empty : list);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDeclarationItemList CreateDeclarationItemList(Sequence<SqlDeclarationItemWithSemiColon> list)
    {
      // Same split as the comma list. A non-empty list uses the plain constructor, and an empty
      // one gets a default location passed by ref.
      if (!list.IsEmpty)
        return new SqlDeclarationItemList(list);
      var location = default(LocationInfo);
      return new SqlDeclarationItemList(list, ref location);
    }

    /// <summary>
    /// Pairs a top-level statement with a semicolon punctuator made from the given comments, so
    /// each item in a declaration list ends with its own semicolon token.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDeclarationItemWithSemiColon DeclarationItemWithSemiColon(ISqlTopLevelStatement item, Comments? comments = default)
    {
      return CreateDeclarationItemWithSemiColon(item, Instance.Punctuator(AST.Punctuator.Semicolon, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDeclarationItemWithSemiColon CreateDeclarationItemWithSemiColon(ISqlTopLevelStatement item, SqlPunctuator semicolon)
    {
      return new SqlDeclarationItemWithSemiColon(item, semicolon);
    }

    /// <summary>
    /// When declare is null, the unshown field declareStatementDeclareDefaultValue decides whether
    /// a DECLARE keyword is emitted. An explicit true or false overrides it. For example, declare:
    /// false with a body gives an empty keyword Option and a filled body Option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDeclareStatement DeclareStatement(bool? declare = default, SqlDeclareStatementBody? value = default, Comments? comments = default)
    {
      return CreateDeclareStatement((!declare.HasValue ? declareStatementDeclareDefaultValue : declare.Value) ? Instance.Keyword(AST.Keyword.Declare, comments) : Option<SqlKeyword>.Empty, Option.New(value));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDeclareStatement CreateDeclareStatement(Option<SqlKeyword> declare, Option<SqlDeclareStatementBody> value)
    {
      // The location is only used on the all-absent path. Statement with neither a DECLARE keyword
      // nor a body goes through the constructor overload that takes a default location by ref. If
      // either part is present, the plain constructor is used.
      var location = default(LocationInfo);
      if (!declare.HasValue && !value.HasValue)
        return new SqlDeclareStatement(declare, value, ref location);
      return new SqlDeclareStatement(declare, value);
    }

    /// <summary>
    /// Passes the assignment part, typed as a column definition option, and the value straight
    /// through, with no defaults and no null handling.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlLocalVariableAssignExpression LocalVariableAssignExpression(ISqlColumnDefinitionOption assignment, ISqlVariableValue value)
    {
      return CreateLocalVariableAssignExpression(assignment, value);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLocalVariableAssignExpression CreateLocalVariableAssignExpression(ISqlColumnDefinitionOption assignment, ISqlVariableValue value)
    {
      return new SqlLocalVariableAssignExpression(assignment, value);
    }

    /// <summary>
    /// A null name list is replaced with a fresh Instance.NameList() rather than left null. Data
    /// type and assignment are wrapped as Options, so CreateLocalVariableDeclare always gets a
    /// non-null name list.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlLocalVariableDeclare LocalVariableDeclare(SqlNameList? variablesNames = default, SqlTypeAttribute? dataType = default, SqlLocalVariableAssignExpression? assignExpression = default)
    {
      return CreateLocalVariableDeclare(variablesNames ?? Instance.NameList(), Option.New(dataType), Option.New(assignExpression));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLocalVariableDeclare CreateLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression)
    {
      // Treats the declaration as empty only when the name list has no start token and both
      // Options are absent. Only then does it pass a default location by ref. A single name, a
      // type or an assignment selects the plain constructor.
      var location = default(LocationInfo);
      if (variablesNames.GetStart() is null && !dataType.HasValue && !assignExpression.HasValue)
        return new SqlLocalVariableDeclare(variablesNames, dataType, assignExpression, ref location);
      return new SqlLocalVariableDeclare(variablesNames, dataType, assignExpression);
    }

    /// <summary>
    /// Passes the keyword node straight through to the constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlAdvancedFunctionValueOption AdvancedFunctionValueOption(SqlDefaultOptionAdvancedFunctionKeyword alias)
    {
      return CreateAdvancedFunctionValueOption(alias);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlAdvancedFunctionValueOption CreateAdvancedFunctionValueOption(SqlDefaultOptionAdvancedFunctionKeyword alias)
    {
      return new SqlAdvancedFunctionValueOption(alias);
    }

    /// <summary>
    /// Passes the option node straight through and adds no tokens.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDefaultAdvancedFunction DefaultAdvancedFunction(SqlAdvancedFunctionDefaultOption alias)
    {
      return CreateDefaultAdvancedFunction(alias);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDefaultAdvancedFunction CreateDefaultAdvancedFunction(SqlAdvancedFunctionDefaultOption alias)
    {
      return new SqlDefaultAdvancedFunction(alias);
    }

    /// <summary>
    /// Always emits the DEFAULT keyword with the given comments. The option that follows is
    /// optional, so DefaultClause() alone yields DEFAULT with an empty option part.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDefaultClause DefaultClause(SqlDefaultOption? defaultOption = default, Comments? comments = default)
    {
      return CreateDefaultClause(Instance.Keyword(AST.Keyword.Default, comments), Option.New(defaultOption));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDefaultClause CreateDefaultClause(SqlKeyword default_, Option<SqlDefaultOption> defaultOption)
    {
      return new SqlDefaultClause(default_, defaultOption);
    }

    /// <summary>
    /// Wraps an existing date-time value function node as a default option. No tokens are added.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDefaultOptionDateTimeValueFunction DefaultOptionDateTimeValueFunction(SqlDateTimeValueFunction dateTimeValueFunction)
    {
      return CreateDefaultOptionDateTimeValueFunction(dateTimeValueFunction);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDefaultOptionDateTimeValueFunction CreateDefaultOptionDateTimeValueFunction(SqlDateTimeValueFunction dateTimeValueFunction)
    {
      return new SqlDefaultOptionDateTimeValueFunction(dateTimeValueFunction);
    }

    /// <summary>
    /// Wraps any SqlExpr as a default option value. No tokens are added.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDefaultOptionExpression DefaultOptionExpression(SqlExpr valueExpression)
    {
      return CreateDefaultOptionExpression(valueExpression);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDefaultOptionExpression CreateDefaultOptionExpression(SqlExpr valueExpression)
    {
      return new SqlDefaultOptionExpression(valueExpression);
    }

    /// <summary>
    /// Name and start are required. Parameter list, returns clause, dispatch clause and body become
    /// Options, and a null specs sequence becomes Empty. The parts keep the same order in
    /// CreateCreateFunction and in the constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateFunction CreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, SqlParameterList? parameterList = default, SqlReturnsClause? returnsClause = default, Sequence<ISqlRoutineCharacteristic>? specs = default, SqlDispatchClause? dispathClause = default, SqlRoutineBody? body = default)
    {
      return CreateCreateFunction(functionStart, schemaQualifiedRoutineName, Option.New(parameterList), Option.New(returnsClause), specs is null ? Sequence<ISqlRoutineCharacteristic>.Empty : specs, Option.New(dispathClause), Option.New(body));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateFunction CreateCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body)
    {
      return new SqlCreateFunction(functionStart, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body);
    }

    /// <summary>
    /// The same comments object is attached to both the CREATE and FUNCTION keywords. Options
    /// between them default to Empty, and IF NOT EXISTS is an Option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateFunctionStart CreateFunctionStart(Sequence<SqlStartOption>? options = default, SqlIfNotExists? ifNotExists = default, Comments? comments = default)
    {
      return CreateCreateFunctionStart(Instance.Keyword(AST.Keyword.Create, comments), options is null ? Sequence<SqlStartOption>.Empty : options, Instance.Keyword(AST.Keyword.Function, comments), Option.New(ifNotExists));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateFunctionStart CreateCreateFunctionStart(SqlKeyword create, Sequence<SqlStartOption> options, SqlKeyword function, Option<SqlIfNotExists> ifNotExists)
    {
      return new SqlCreateFunctionStart(create, options, function, ifNotExists);
    }

    /// <summary>
    /// When aas is null, the unshown field createMaterializedViewAasDefaultValue decides whether
    /// Keyword.Aas is emitted. Both sequences fall back to Empty when null, and the query becomes
    /// an Option. The comments are only used for that keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateMaterializedView CreateMaterializedView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification>? viewSpecification = default, bool? aas = default, SqlViewQuery? queryExpression = default, Sequence<ISqlViewOption>? viewOptions = default, Comments? comments = default)
    {
      return CreateCreateMaterializedView(viewStart, viewName, viewSpecification is null ? Sequence<ISqlViewSpecification>.Empty : viewSpecification, (!aas.HasValue ? createMaterializedViewAasDefaultValue : aas.Value) ? Instance.Keyword(AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, Option.New(queryExpression), viewOptions is null ? Sequence<ISqlViewOption>.Empty : viewOptions);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateMaterializedView CreateCreateMaterializedView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, Option<SqlKeyword> aas, Option<SqlViewQuery> queryExpression, Sequence<ISqlViewOption> viewOptions)
    {
      return new SqlCreateMaterializedView(viewStart, viewName, viewSpecification, aas, queryExpression, viewOptions);
    }

    /// <summary>
    /// Always builds the CREATE, SPECIFIC, METHOD and FOR keywords and both parentheses, each from
    /// the same comments. The parentheses are present even when the parameter sequence is null and
    /// becomes Empty. The instance/static/constructor keyword, returns clause and body are Options.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateMethod CreateMethod(SqlName methodName, SqlName schemaResolvedUserDefinedTypeName, SqlInstanceStaticConstructorKeyword? instanceStaticConstructor = default, Sequence<SqlParameterDeclaration, SqlComma>? parametersDeclarionList = default, SqlReturnsClause? returnsClause = default, SqlRoutineBody? body = default, Comments? comments = default)
    {
      return CreateCreateMethod(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Specific, comments), Option.New(instanceStaticConstructor), Instance.Keyword(AST.Keyword.Method, comments), methodName, Instance.Punctuator(AST.Punctuator.Lpar, comments), parametersDeclarionList is null ? Sequence<SqlParameterDeclaration, SqlComma>.Empty : parametersDeclarionList, Instance.Punctuator(AST.Punctuator.Rpar, comments), Option.New(returnsClause), Instance.Keyword(AST.Keyword.For, comments), schemaResolvedUserDefinedTypeName, Option.New(body));
    }

    /// <summary>
    /// Arguments follow token order: the method name between METHOD and the opening parenthesis,
    /// and the type name after FOR.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateMethod CreateCreateMethod(SqlKeyword create, SqlKeyword specific, Option<SqlInstanceStaticConstructorKeyword> instanceStaticConstructor, SqlKeyword method, SqlName methodName, SqlPunctuator lpar, Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause, SqlKeyword for_, SqlName schemaResolvedUserDefinedTypeName, Option<SqlRoutineBody> body)
    {
      return new SqlCreateMethod(create, specific, instanceStaticConstructor, method, methodName, lpar, parametersDeclarionList, rpar, returnsClause, for_, schemaResolvedUserDefinedTypeName, body);
    }

    /// <summary>
    /// Unlike CreateFunction, the routine body is required here and is passed without an Option.
    /// Only the parameter list is optional, and a null characteristics sequence becomes Empty.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateProcedure CreateProcedure(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, SqlRoutineBody routineBody, SqlParameterList? parameterList = default, Sequence<ISqlRoutineCharacteristic>? routineCharacteristics = default)
    {
      return CreateCreateProcedure(procedureStart, schemaQualifiedRoutineName, Option.New(parameterList), routineCharacteristics is null ? Sequence<ISqlRoutineCharacteristic>.Empty : routineCharacteristics, routineBody);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateProcedure CreateCreateProcedure(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Sequence<ISqlRoutineCharacteristic> routineCharacteristics, SqlRoutineBody routineBody)
    {
      return new SqlCreateProcedure(procedureStart, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody);
    }

    /// <summary>
    /// CREATE and PROCEDURE share the given comments. Null start options become an Empty sequence
    /// placed between the two keywords.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateProcedureStart CreateProcedureStart(Sequence<SqlStartOption>? startOptions = default, Comments? comments = default)
    {
      return CreateCreateProcedureStart(Instance.Keyword(AST.Keyword.Create, comments), startOptions is null ? Sequence<SqlStartOption>.Empty : startOptions, Instance.Keyword(AST.Keyword.Procedure, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateProcedureStart CreateCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure)
    {
      return new SqlCreateProcedureStart(create, startOptions, procedure);
    }

    /// <summary>
    /// Same shape as CreateMaterializedView, but uses its own default field,
    /// createViewAasDefaultValue, when aas is null. The same bool therefore gives the same token
    /// choice only if the two fields agree.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateView CreateView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification>? viewSpecification = default, bool? aas = default, SqlViewQuery? queryExpression = default, Sequence<ISqlViewOption>? viewOptions = default, Comments? comments = default)
    {
      return CreateCreateView(viewStart, viewName, viewSpecification is null ? Sequence<ISqlViewSpecification>.Empty : viewSpecification, (!aas.HasValue ? createViewAasDefaultValue : aas.Value) ? Instance.Keyword(AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, Option.New(queryExpression), viewOptions is null ? Sequence<ISqlViewOption>.Empty : viewOptions);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateView CreateCreateView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, Option<SqlKeyword> aas, Option<SqlViewQuery> queryExpression, Sequence<ISqlViewOption> viewOptions)
    {
      return new SqlCreateView(viewStart, viewName, viewSpecification, aas, queryExpression, viewOptions);
    }

    /// <summary>
    /// CREATE and VIEW share the given comments. Null start options become Empty, and IF NOT EXISTS
    /// is an Option that follows VIEW.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCreateViewStart CreateViewStart(Sequence<SqlStartOption>? optionalStart = default, SqlIfNotExists? ifNotExists = default, Comments? comments = default)
    {
      return CreateCreateViewStart(Instance.Keyword(AST.Keyword.Create, comments), optionalStart is null ? Sequence<SqlStartOption>.Empty : optionalStart, Instance.Keyword(AST.Keyword.View, comments), Option.New(ifNotExists));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCreateViewStart CreateCreateViewStart(SqlKeyword create, Sequence<SqlStartOption> optionalStart, SqlKeyword view, Option<SqlIfNotExists> ifNotExists)
    {
      return new SqlCreateViewStart(create, optionalStart, view, ifNotExists);
    }

    /// <summary>
    /// Builds the two keyword nodes, STATIC and then DISPATCH, both with the same comments. The
    /// node takes no other input.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDispatchClause DispatchClause(Comments? comments = default)
    {
      return CreateDispatchClause(Instance.Keyword(AST.Keyword.Static, comments), Instance.Keyword(AST.Keyword.Dispatch, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDispatchClause CreateDispatchClause(SqlKeyword static_, SqlKeyword dispatch)
    {
      return new SqlDispatchClause(static_, dispatch);
    }

    /// <summary>
    /// Builds only the MATERIALIZED keyword, with the given comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlMaterializedOption MaterializedOption(Comments? comments = default)
    {
      return CreateMaterializedOption(Instance.Keyword(AST.Keyword.Materialized, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlMaterializedOption CreateMaterializedOption(SqlKeyword materialized)
    {
      return new SqlMaterializedOption(materialized);
    }

    /// <summary>
    /// Each parenthesis flag falls back to its own unshown default field,
    /// parameterListLparDefaultValue or parameterListRparDefaultValue, when null. For example,
    /// lpar: true, rpar: true with no declarations gives both parentheses around an Empty sequence.
    /// lpar: false, rpar: false gives no tokens at all.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlParameterList ParameterList(bool? lpar = default, Sequence<SqlParameterDeclaration, SqlComma>? parametersDeclarionList = default, bool? rpar = default, Comments? comments = default)
    {
      return CreateParameterList((!lpar.HasValue ? parameterListLparDefaultValue : lpar.Value) ? Instance.Punctuator(AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, parametersDeclarionList is null ? Sequence<SqlParameterDeclaration, SqlComma>.Empty : parametersDeclarionList, (!rpar.HasValue ? parameterListRparDefaultValue : rpar.Value) ? Instance.Punctuator(AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlParameterList CreateParameterList(Option<SqlPunctuator> lpar, Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList, Option<SqlPunctuator> rpar)
    {
      // Only the fully empty list, with no parentheses and no declarations, takes the ref-location
      // constructor. One parenthesis alone is enough to choose the plain constructor. The repeated
      // IsEmpty test does not change the result.
      var location = default(LocationInfo);
      if (!lpar.HasValue && parametersDeclarionList.IsEmpty && (parametersDeclarionList.IsEmpty) && !rpar.HasValue)
        return new SqlParameterList(lpar, parametersDeclarionList, rpar, ref location);
      return new SqlParameterList(lpar, parametersDeclarionList, rpar);
    }

    /// <summary>
    /// Puts the SQL keyword, with the given comments, in front of an already-built security clause.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlRightClause RightClause(SqlSecurityClause securityClause, Comments? comments = default)
    {
      return CreateRightClause(Instance.Keyword(AST.Keyword.Sql, comments), securityClause);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlRightClause CreateRightClause(SqlKeyword sql, SqlSecurityClause securityClause)
    {
      return new SqlRightClause(sql, securityClause);
    }

    /// <summary>
    /// Puts the SECURITY keyword in front of the given privilege node, which is typically built by
    /// SecurityInvoker or SecurityDefiner.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlSecurityClause SecurityClause(SqlSecurityPrivilege securityPrivilege, Comments? comments = default)
    {
      return CreateSecurityClause(Instance.Keyword(AST.Keyword.Security, comments), securityPrivilege);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlSecurityClause CreateSecurityClause(SqlKeyword security, SqlSecurityPrivilege securityPrivilege)
    {
      return new SqlSecurityClause(security, securityPrivilege);
    }

    /// <summary>
    /// Builds only the INVOKER keyword, carrying the given comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlSecurityInvoker SecurityInvoker(Comments? comments = default)
    {
      return CreateSecurityInvoker(Instance.Keyword(AST.Keyword.Invoker, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlSecurityInvoker CreateSecurityInvoker(SqlKeyword invoker)
    {
      return new SqlSecurityInvoker(invoker);
    }

    /// <summary>
    /// Builds only the DEFINER keyword, carrying the given comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlSecurityDefiner SecurityDefiner(Comments? comments = default)
    {
      return CreateSecurityDefiner(Instance.Keyword(AST.Keyword.Definer, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlSecurityDefiner CreateSecurityDefiner(SqlKeyword definer)
    {
      return new SqlSecurityDefiner(definer);
    }

    /// <summary>
    /// Token order is CREATE, an optional start option, the Sequence_ keyword, optional IF NOT
    /// EXISTS, the name, then options. The start option is wrapped between the two keywords, and
    /// null options become an Empty sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlSequenceGeneratorDefinition SequenceGeneratorDefinition(SqlName sequenceGeneratorName, SqlStartOption? startOption = default, SqlIfNotExists? ifNotExists = default, Sequence<ISqlCommonSequenceGeneratorOption>? options = default, Comments? comments = default)
    {
      return CreateSequenceGeneratorDefinition(Instance.Keyword(AST.Keyword.Create, comments), Option.New(startOption), Instance.Keyword(AST.Keyword.Sequence_, comments), Option.New(ifNotExists), sequenceGeneratorName, options is null ? Sequence<ISqlCommonSequenceGeneratorOption>.Empty : options);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlSequenceGeneratorDefinition CreateSequenceGeneratorDefinition(SqlKeyword create, Option<SqlStartOption> startOption, SqlKeyword sequence_, Option<SqlIfNotExists> ifNotExists, SqlName sequenceGeneratorName, Sequence<ISqlCommonSequenceGeneratorOption> options)
    {
      return new SqlSequenceGeneratorDefinition(create, startOption, sequence_, ifNotExists, sequenceGeneratorName, options);
    }

    /// <summary>
    /// Builds the node from the single OR keyword with the given comments. No other part can be
    /// supplied.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDummyDdlStart DummyDdlStart(Comments? comments = default)
    {
      return CreateDummyDdlStart(Instance.Keyword(AST.Keyword.Or, comments));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDummyDdlStart CreateDummyDdlStart(SqlKeyword or)
    {
      return new SqlDummyDdlStart(or);
    }
  }
}
