/*
 * Builds syntax-tree nodes for the script's Tpt statement and expression forms, one node type per
 * public method. Each public method takes the payload nodes plus an optional Comments value,
 * creates the fixed keyword, operator and punctuator tokens through Instance, and hands everything
 * to a matching internal Create method that only calls the node constructor. The same Comments
 * value is passed to every token one call creates. Nullable bool flags choose whether an optional
 * token appears, with null deferring to a per-flag default field. Null sequences are replaced by
 * Empty before construction.
 */
namespace Miberia.T12Data.Script.Ast;

public partial class TdsEmit : Zenletia.Common.AST.Emit {
  /// <summary>
  /// ExcludeFromCodeCoverage keeps this and every other factory method here out of coverage
  /// measurement. The pattern is that the public method assembles tokens and the internal Create
  /// method only constructs the node.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptMultiloadInmod TptMultiloadInmod(Zenletia.Common.AST.Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Token order matches the node's fields: Keyword.MultiLoad, then Keyword.Inmod, then the
    // caller's choice of either an output schema spec or a filter input/output node, passed
    // through unchanged.
    return CreateTptMultiloadInmod(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.MultiLoad, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Inmod, comments), outputOrFilter);
  }
  
  /// <summary>
  /// Takes already-built tokens, so callers that hold tokens from elsewhere can construct the node
  /// without new ones being created.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptMultiloadInmod CreateTptMultiloadInmod(TdsKeyword multiLoad, TdsKeyword inmod, Zenletia.Common.AST.Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter) {
    return new TdsTptMultiloadInmod(multiLoad, inmod, outputOrFilter);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptNullDatatype TptNullDatatype(TdsDataType dataType,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Wraps the data type as Keyword.Null, Lpar, dataType, Rpar, with both parentheses always
    // created here rather than by the caller.
    return CreateTptNullDatatype(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Null, comments), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), dataType, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptNullDatatype CreateTptNullDatatype(TdsKeyword @null, TdsPunctuator lpar, TdsDataType dataType, TdsPunctuator rpar) {
    return new TdsTptNullDatatype(@null, lpar, dataType, rpar);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptNullPredicate TptNullPredicate(TdsExpr expr, System.Nullable<bool>  @not = default(System.Nullable<bool> ),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // The not flag picks the optional token. When it is null, the field
    // tptNullPredicateNotDefaultValue decides. When it is true, a Keyword.Not token is inserted
    // between Is and Null. When it is false, Option Empty is passed. For example,
    // TptNullPredicate(e, true) yields e, Is, Not, Null, while TptNullPredicate(e, false) yields
    // e, Is, Null.
    return CreateTptNullPredicate(expr, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Is, comments), ((@not == null) 
                    ? tptNullPredicateNotDefaultValue
                    : @not.Value)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Not, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Null, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptNullPredicate CreateTptNullPredicate(TdsExpr expr, TdsKeyword @is, Zenletia.Common.AST.Option<TdsKeyword> @not, TdsKeyword @null) {
    return new TdsTptNullPredicate(expr, @is, @not, @null);
  }
  
  /// <summary>
  /// The factor is the only required part, so it comes first among the public parameters. The two
  /// signed parts stay optional and default to null.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptNumericValueExpression TptNumericValueExpression(TdsTptFactor factor,TdsTptStringValueExprWithSign stringValueExpr = default(TdsTptStringValueExprWithSign),TdsTptFactorWithSign factorWithSign = default(TdsTptFactorWithSign)) {
    // Argument order changes here: Create takes the string part, then the signed factor, then the
    // factor last, matching the node constructor. Each optional argument, including a default
    // null, goes through Option.New.
    return CreateTptNumericValueExpression(Zenletia.Common.AST.Option.New<TdsTptStringValueExprWithSign>(stringValueExpr), Zenletia.Common.AST.Option.New<TdsTptFactorWithSign>(factorWithSign), factor);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptNumericValueExpression CreateTptNumericValueExpression(Zenletia.Common.AST.Option<TdsTptStringValueExprWithSign> stringValueExpr, Zenletia.Common.AST.Option<TdsTptFactorWithSign> factorWithSign, TdsTptFactor factor) {
    return new TdsTptNumericValueExpression(stringValueExpr, factorWithSign, factor);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptOfOperator TptOfOperator(TdsSingleAccess operatorName, System.Nullable<bool>  @operator = default(System.Nullable<bool> ),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // The operator flag controls only the middle token. When it is null,
    // tptOfOperatorOperatorDefaultValue is used. When it is true, the output is Keyword.Of,
    // Keyword.Operator, name. When it is false, the output is Keyword.Of, Empty, name. The
    // operator name itself is always required.
    return CreateTptOfOperator(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Of, comments), ((@operator == null) 
                    ? tptOfOperatorOperatorDefaultValue
                    : @operator.Value)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Operator, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty, operatorName);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptOfOperator CreateTptOfOperator(TdsKeyword of, Zenletia.Common.AST.Option<TdsKeyword> @operator, TdsSingleAccess operatorName) {
    return new TdsTptOfOperator(of, @operator, operatorName);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptOperatorSpecification TptOperatorSpecification(TdsTptProducerOperatorName literal,TdsTptAttributeAssignmentList assignmentList = default(TdsTptAttributeAssignmentList),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // The literal sits between Lpar and Rpar. The attribute assignment list is optional and
    // wrapped with Option.New, so an omitted list still produces the parentheses around the
    // literal.
    return CreateTptOperatorSpecification(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), literal, Zenletia.Common.AST.Option.New<TdsTptAttributeAssignmentList>(assignmentList), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptOperatorSpecification CreateTptOperatorSpecification(TdsPunctuator lpar, TdsTptProducerOperatorName literal, Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList> assignmentList, TdsPunctuator rpar) {
    return new TdsTptOperatorSpecification(lpar, literal, assignmentList, rpar);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptOperatorTypeWithSchema TptOperatorTypeWithSchema(TdsTptOperatorTypeOption operatortype, TdsTptSchemaSpecification schemaReference) {
    // No tokens are created and no comments are accepted. Both parts are already complete nodes
    // and are forwarded as given.
    return CreateTptOperatorTypeWithSchema(operatortype, schemaReference);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptOperatorTypeWithSchema CreateTptOperatorTypeWithSchema(TdsTptOperatorTypeOption operatortype, TdsTptSchemaSpecification schemaReference) {
    return new TdsTptOperatorTypeWithSchema(operatortype, schemaReference);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptOsCommand TptOsCommand(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Needs no payload and produces the two-keyword sequence Keyword.Os then Keyword.Command, both
    // carrying the same comments.
    return CreateTptOsCommand(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Os, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Command, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptOsCommand CreateTptOsCommand(TdsKeyword os, TdsKeyword command) {
    return new TdsTptOsCommand(os, command);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptOutputSchemaSpec TptOutputSchemaSpec(TdsTptSchemaSpecification schemaReference, System.Nullable<bool>  output = default(System.Nullable<bool> ),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Only the leading Keyword.Output token is optional. A null flag falls back to
    // tptOutputSchemaSpecOutputDefaultValue. A false flag yields Option Empty, so only the schema
    // reference is left in the node.
    return CreateTptOutputSchemaSpec(((output == null) 
                    ? tptOutputSchemaSpecOutputDefaultValue
                    : output.Value)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Output, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty, schemaReference);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptOutputSchemaSpec CreateTptOutputSchemaSpec(Zenletia.Common.AST.Option<TdsKeyword> output, TdsTptSchemaSpecification schemaReference) {
    return new TdsTptOutputSchemaSpec(output, schemaReference);
  }
  
  /// <summary>
  /// Every argument is optional, so a call with no arguments still builds a node made of Lpar and
  /// Rpar with the inner name passed through Option.New.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptParenthesizedDelimitedTableName TptParenthesizedDelimitedTableName(TdsTptDelimitedTableOrSingleAccess schemaOrDelimitedTableName = default(TdsTptDelimitedTableOrSingleAccess),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    return CreateTptParenthesizedDelimitedTableName(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), Zenletia.Common.AST.Option.New<TdsTptDelimitedTableOrSingleAccess>(schemaOrDelimitedTableName), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptParenthesizedDelimitedTableName CreateTptParenthesizedDelimitedTableName(TdsPunctuator lpar, Zenletia.Common.AST.Option<TdsTptDelimitedTableOrSingleAccess> schemaOrDelimitedTableName, TdsPunctuator rpar) {
    return new TdsTptParenthesizedDelimitedTableName(lpar, schemaOrDelimitedTableName, rpar);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptParenthesizedValueExpression TptParenthesizedValueExpression(TdsTptValueExpression valueExpression,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Unlike the table-name form above, the inner value expression is required here. The
    // parentheses are always created around it.
    return CreateTptParenthesizedValueExpression(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), valueExpression, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptParenthesizedValueExpression CreateTptParenthesizedValueExpression(TdsPunctuator lpar, TdsTptValueExpression valueExpression, TdsPunctuator rpar) {
    return new TdsTptParenthesizedValueExpression(lpar, valueExpression, rpar);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptProducerConsumerGenericOperator TptProducerConsumerGenericOperator(TdsConsumerOrProducerKeyword keyword, TdsTptSchemaSpecification schemaSpec) {
    // The keyword is a typed consumer-or-producer node supplied by the caller, not a token made
    // here, so this factory takes no comments.
    return CreateTptProducerConsumerGenericOperator(keyword, schemaSpec);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptProducerConsumerGenericOperator CreateTptProducerConsumerGenericOperator(TdsConsumerOrProducerKeyword keyword, TdsTptSchemaSpecification schemaSpec) {
    return new TdsTptProducerConsumerGenericOperator(keyword, schemaSpec);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptProducerOperatorName TptProducerOperatorName(TdsSingleAccess producerOperatorName,System.Nullable<bool>  lpar = default(System.Nullable<bool> ),System.Nullable<bool>  rpar = default(System.Nullable<bool> ),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Lpar and Rpar are controlled by two independent flags, each falling back to its own default
    // field when null. Nothing forces them to agree, so lpar: true, rpar: false produces a name
    // followed by Lpar with no closing token.
    return CreateTptProducerOperatorName(producerOperatorName, ((lpar == null) 
                    ? tptProducerOperatorNameLparDefaultValue
                    : lpar.Value)? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments) : Zenletia.Common.AST.Option<TdsPunctuator>.Empty, ((rpar == null) 
                    ? tptProducerOperatorNameRparDefaultValue
                    : rpar.Value)? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments) : Zenletia.Common.AST.Option<TdsPunctuator>.Empty);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptProducerOperatorName CreateTptProducerOperatorName(TdsSingleAccess producerOperatorName, Zenletia.Common.AST.Option<TdsPunctuator> lpar, Zenletia.Common.AST.Option<TdsPunctuator> rpar) {
    return new TdsTptProducerOperatorName(producerOperatorName, lpar, rpar);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptProducerOperatorSpec TptProducerOperatorSpec(TdsTptProducerTemplateSpec templateSpec,TdsTptBracketCount instantcount = default(TdsTptBracketCount),TdsTptAttributeAssignmentList attributeList = default(TdsTptAttributeAssignmentList),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // The bracket count and attribute list are each optional and wrapped separately. The required
    // template spec always sits directly after Lpar, and Rpar closes the node after the optional
    // parts.
    return CreateTptProducerOperatorSpec(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), templateSpec, Zenletia.Common.AST.Option.New<TdsTptBracketCount>(instantcount), Zenletia.Common.AST.Option.New<TdsTptAttributeAssignmentList>(attributeList), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptProducerOperatorSpec CreateTptProducerOperatorSpec(TdsPunctuator lpar, TdsTptProducerTemplateSpec templateSpec, Zenletia.Common.AST.Option<TdsTptBracketCount> instantcount, Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList> attributeList, TdsPunctuator rpar) {
    return new TdsTptProducerOperatorSpec(lpar, templateSpec, instantcount, attributeList, rpar);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptProducerTemplateSpec TptProducerTemplateSpec(TdsSingleAccess producerOption,TdsTptParenthesizedDelimitedTableName proucerName = default(TdsTptParenthesizedDelimitedTableName)) {
    // The optional parenthesized name is wrapped by Option.New. The parameter spelling proucerName
    // is carried through unchanged into the node.
    return CreateTptProducerTemplateSpec(producerOption, Zenletia.Common.AST.Option.New<TdsTptParenthesizedDelimitedTableName>(proucerName));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptProducerTemplateSpec CreateTptProducerTemplateSpec(TdsSingleAccess producerOption, Zenletia.Common.AST.Option<TdsTptParenthesizedDelimitedTableName> proucerName) {
    return new TdsTptProducerTemplateSpec(producerOption, proucerName);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptQuerySpecification TptQuerySpecification(Zenletia.Common.AST.Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns, TdsTptProducerOperatorSpec producerOperatorSpecification,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Token order is Keyword.Select, columns, Keyword.From, Keyword.Operator, producer spec. The
    // columns choice is either a single access or a column specification sequence and is forwarded
    // as given.
    return CreateTptQuerySpecification(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Select, comments), columns, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.From, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Operator, comments), producerOperatorSpecification);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptQuerySpecification CreateTptQuerySpecification(TdsKeyword select, Zenletia.Common.AST.Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns, TdsKeyword from, TdsKeyword @operator, TdsTptProducerOperatorSpec producerOperatorSpecification) {
    return new TdsTptQuerySpecification(select, columns, from, @operator, producerOperatorSpecification);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptQuotedQuery TptQuotedQuery(SnowFlake.Common.Script.Ast.IScriptTopLevelElement query,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // The query is any IScriptTopLevelElement. It is wrapped as Apostrophe, query, Semicolon,
    // Apostrophe, with two separate Apostrophe tokens so that each position holds its own token
    // instance.
    return CreateTptQuotedQuery(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Apostrophe, comments), query, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Apostrophe, comments));
  }
  
  /// <summary>
  /// The second apostrophe is a distinct parameter so the closing token can differ from the opening
  /// one when callers build tokens themselves.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptQuotedQuery CreateTptQuotedQuery(TdsPunctuator apostrophe, SnowFlake.Common.Script.Ast.IScriptTopLevelElement query, TdsPunctuator semicolon, TdsPunctuator apostrophe2) {
    return new TdsTptQuotedQuery(apostrophe, query, semicolon, apostrophe2);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptSchemaColumnSpecification TptSchemaColumnSpecification(TdsExpr columnName, Miberia.AnsiSql.AST.SqlDataType columnType, System.Nullable<bool>  comma = default(System.Nullable<bool> ),TdsTptMacroCharsetOrDeffered dataTypeOption = default(TdsTptMacroCharsetOrDeffered),TdsTptMetadataOrUsingExtension columnOption = default(TdsTptMetadataOrUsingExtension),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // The optional comma is placed before the column name, making it a leading separator. Callers
    // set comma to true for every column after the first. A null flag uses
    // tptSchemaColumnSpecificationCommaDefaultValue. The comma token comes from Instance.Comma
    // rather than from Punctuator.
    return CreateTptSchemaColumnSpecification(((comma == null) 
                    ? tptSchemaColumnSpecificationCommaDefaultValue
                    : comma.Value)? Instance.Comma(comments) : Zenletia.Common.AST.Option<TdsComma>.Empty, columnName, columnType, Zenletia.Common.AST.Option.New<TdsTptMacroCharsetOrDeffered>(dataTypeOption), Zenletia.Common.AST.Option.New<TdsTptMetadataOrUsingExtension>(columnOption));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptSchemaColumnSpecification CreateTptSchemaColumnSpecification(Zenletia.Common.AST.Option<TdsComma> comma, TdsExpr columnName, Miberia.AnsiSql.AST.SqlDataType columnType, Zenletia.Common.AST.Option<TdsTptMacroCharsetOrDeffered> dataTypeOption, Zenletia.Common.AST.Option<TdsTptMetadataOrUsingExtension> columnOption) {
    return new TdsTptSchemaColumnSpecification(comma, columnName, columnType, dataTypeOption, columnOption);
  }
  
  /// <summary>
  /// Columns default to null so a caller may omit them. The factory then substitutes Sequence
  /// Empty, which yields a node holding only Lpar and Rpar.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptSchemaElementList TptSchemaElementList(Zenletia.Common.AST.Sequence<TdsTptSchemaColumnSpecification> columns = default(Zenletia.Common.AST.Sequence<TdsTptSchemaColumnSpecification>),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // The null check keeps the node from holding a null sequence. An explicit empty sequence
    // passes through as is.
    return CreateTptSchemaElementList(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), ((columns is null) 
                    ? Zenletia.Common.AST.Sequence<TdsTptSchemaColumnSpecification>.Empty
                    : columns), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptSchemaElementList CreateTptSchemaElementList(TdsPunctuator lpar, Zenletia.Common.AST.Sequence<TdsTptSchemaColumnSpecification> columns, TdsPunctuator rpar) {
    return new TdsTptSchemaElementList(lpar, columns, rpar);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptSchemaOrOperator TptSchemaOrOperator(Zenletia.Common.AST.Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator) {
    // The choice between a schema definition and an operator definition is passed straight
    // through, and no tokens are added.
    return CreateTptSchemaOrOperator(schemaOrOperator);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptSchemaOrOperator CreateTptSchemaOrOperator(Zenletia.Common.AST.Choice<TdsTptDefineSchema, TdsTptDefineOperator> schemaOrOperator) {
    return new TdsTptSchemaOrOperator(schemaOrOperator);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptSchemaSpecification TptSchemaSpecification(TdsSingleAccess reference,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Prefixes the reference with Keyword.Schema. This node is the schema reference consumed by
    // the operator-type, output-schema and producer/consumer factories in this class.
    return CreateTptSchemaSpecification(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Schema, comments), reference);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptSchemaSpecification CreateTptSchemaSpecification(TdsKeyword schema, TdsSingleAccess reference) {
    return new TdsTptSchemaSpecification(schema, reference);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptSerializeOn TptSerializeOn(Zenletia.Common.AST.Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Emits Keyword.Serialize, then Keyword.On, then either a single name or a parenthesized name
    // sequence.
    return CreateTptSerializeOn(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Serialize, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.On, comments), columnNames);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptSerializeOn CreateTptSerializeOn(TdsKeyword serialize, TdsKeyword on, Zenletia.Common.AST.Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames) {
    return new TdsTptSerializeOn(serialize, on, columnNames);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptSetJobVariable TptSetJobVariable(TdsSingleAccess jobVariable, TdsLiteralExpr value,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Builds Keyword.Set, the variable, Operator.Equals and the literal value, followed by a
    // Semicolon, so each node carries its own terminator.
    return CreateTptSetJobVariable(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments), jobVariable, Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments), value, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptSetJobVariable CreateTptSetJobVariable(TdsKeyword set, TdsSingleAccess jobVariable, TdsOperator equals, TdsLiteralExpr value, TdsPunctuator semicolon) {
    return new TdsTptSetJobVariable(set, jobVariable, equals, value, semicolon);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptSetJobVariableSequence TptSetJobVariableSequence(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements = default(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma>)) {
    // A null statements argument becomes the empty comma-separated sequence before Create runs, so
    // Create never receives null from this path.
    return CreateTptSetJobVariableSequence(((statements is null) 
                    ? Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma>.Empty
                    : statements));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptSetJobVariableSequence CreateTptSetJobVariableSequence(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements) {
    // An empty sequence takes the constructor overload that receives a LocationInfo by ref. Here
    // that location is the default value, because an empty sequence has no tokens to derive a
    // location from.
    if (statements.IsEmpty && statements.IsEmpty) {
      Zenletia.Common.AST.LocationInfo LocationInfoAstArgument;
      LocationInfoAstArgument = default(Zenletia.Common.AST.LocationInfo);
      // The local exists only because the overload takes the location by ref and a ref argument
      // must be a variable.
      return new TdsTptSetJobVariableSequence(statements, ref LocationInfoAstArgument);
    }
    else {
      // A non-empty sequence uses the overload without an explicit location.
      return new TdsTptSetJobVariableSequence(statements);
    }
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStandalone TptStandalone(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // A single Keyword.Standalone token with the given comments is the whole node.
    return CreateTptStandalone(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Standalone, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStandalone CreateTptStandalone(TdsKeyword standalone) {
    return new TdsTptStandalone(standalone);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStandardOperatorSpecification TptStandardOperatorSpecification(TdsTptOperatorTypeOption operatorType,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Prefixes the caller's operator type option with Keyword.Type.
    return CreateTptStandardOperatorSpecification(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Type, comments), operatorType);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStandardOperatorSpecification CreateTptStandardOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType) {
    return new TdsTptStandardOperatorSpecification(type, operatorType);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStandardOperatorTypes TptStandardOperatorTypes(TdsOperatorTypesKeyword type) {
    // Wraps an already-built operator types keyword node, and so has no comments parameter.
    return CreateTptStandardOperatorTypes(type);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStandardOperatorTypes CreateTptStandardOperatorTypes(TdsOperatorTypesKeyword type) {
    return new TdsTptStandardOperatorTypes(type);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStep TptStep(TdsSingleAccess stepName,TdsTptApplyStatement applyStatement = default(TdsTptApplyStatement),Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // When applyStatement is null, Instance.TptApplyStatement() builds a default apply node, so a
    // step always contains a body. Tokens are Keyword.Step, name, Lpar, body, Rpar, Semicolon.
    return CreateTptStep(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Step, comments), stepName, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), ((applyStatement is null) 
                    ? Instance.TptApplyStatement()
                    : applyStatement), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStep CreateTptStep(TdsKeyword step, TdsSingleAccess stepName, TdsPunctuator lpar, TdsTptApplyStatement applyStatement, TdsPunctuator rpar, TdsPunctuator semicolon) {
    return new TdsTptStep(step, stepName, lpar, applyStatement, rpar, semicolon);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStepSequence TptStepSequence(Zenletia.Common.AST.Sequence<TdsTptStep> steps = default(Zenletia.Common.AST.Sequence<TdsTptStep>)) {
    // A null steps argument is replaced by Sequence Empty, so an empty step list reaches Create as
    // a real empty sequence.
    return CreateTptStepSequence(((steps is null) 
                    ? Zenletia.Common.AST.Sequence<TdsTptStep>.Empty
                    : steps));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStepSequence CreateTptStepSequence(Zenletia.Common.AST.Sequence<TdsTptStep> steps) {
    // This is the same split as in the job-variable sequence above. The empty case passes an
    // explicit default location, and the non-empty case leaves the location to the overload
    // without one.
    if (steps.IsEmpty) {
      Zenletia.Common.AST.LocationInfo LocationInfoAstArgument;
      LocationInfoAstArgument = default(Zenletia.Common.AST.LocationInfo);
      // The default LocationInfo is held in a local because the constructor takes it by ref.
      return new TdsTptStepSequence(steps, ref LocationInfoAstArgument);
    }
    else {
      return new TdsTptStepSequence(steps);
    }
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStringConcatenation TptStringConcatenation(TdsTptStringExpression stringExpression,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // Builds the tail of a concatenation: an Operator.Concatenation token followed by the
    // right-hand string expression. Chains nest through TptStringExpression.
    return CreateTptStringConcatenation(Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Concatenation, comments), stringExpression);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStringConcatenation CreateTptStringConcatenation(TdsOperator concatenation, TdsTptStringExpression stringExpression) {
    return new TdsTptStringConcatenation(concatenation, stringExpression);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStringExpression TptStringExpression(TdsExpr stringExpression,TdsTptStringConcatenation stringConcatenation = default(TdsTptStringConcatenation)) {
    // The optional tail is wrapped by Option.New. For a || b || c, a caller would build
    // TptStringExpression(a, TptStringConcatenation(TptStringExpression(b,
    // TptStringConcatenation(TptStringExpression(c))))), which nests to the right.
    return CreateTptStringExpression(stringExpression, Zenletia.Common.AST.Option.New<TdsTptStringConcatenation>(stringConcatenation));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStringExpression CreateTptStringExpression(TdsExpr stringExpression, Zenletia.Common.AST.Option<TdsTptStringConcatenation> stringConcatenation) {
    return new TdsTptStringExpression(stringExpression, stringConcatenation);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStringValueExprConcatenation TptStringValueExprConcatenation(TdsTptStringValueExpression valueExpression,Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
    // This is the value-expression counterpart of TptStringConcatenation: an
    // Operator.Concatenation token followed by a string value expression.
    return CreateTptStringValueExprConcatenation(Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Concatenation, comments), valueExpression);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStringValueExprConcatenation CreateTptStringValueExprConcatenation(TdsOperator concatenation, TdsTptStringValueExpression valueExpression) {
    return new TdsTptStringValueExprConcatenation(concatenation, valueExpression);
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  public TdsTptStringValueExpression TptStringValueExpression(TdsExpr expr,TdsTptStringValueExprConcatenation concatenation = default(TdsTptStringValueExprConcatenation)) {
    // Pairs an expression with an optional concatenation tail wrapped by Option.New. Repeated
    // tails form a right-nested chain like the one built by TptStringExpression.
    return CreateTptStringValueExpression(expr, Zenletia.Common.AST.Option.New<TdsTptStringValueExprConcatenation>(concatenation));
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  internal TdsTptStringValueExpression CreateTptStringValueExpression(TdsExpr expr, Zenletia.Common.AST.Option<TdsTptStringValueExprConcatenation> concatenation) {
    // Constructs the node directly from the expression and the wrapped optional tail.
    return new TdsTptStringValueExpression(expr, concatenation);
  }
}
