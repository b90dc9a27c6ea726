/*
 * Builds syntax-tree nodes for Tpt script constructs such as operator and schema definitions, DML
 * groups and options, factors, FROM clauses and metadata clauses. Most constructs get a pair of
 * methods. The public one takes convenient arguments, creates the fixed keyword, punctuator and
 * operator tokens through Instance, and turns null references or nullable-bool flags into Option
 * values or empty Sequences. The matching internal Create method receives the finished parts and
 * calls the node constructor, sometimes in a different order than the public parameters. A few
 * Create methods send an entirely empty node through a constructor overload that takes a default
 * LocationInfo by reference.
 */
using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#nullable disable
namespace Miberia.T12Data.Script.Ast;
public partial class TdsEmit : Emit
{
    /// <summary>
    /// Creates a TdsTptDefineOperator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDefineOperator CreateTptDefineOperator(TdsKeyword define, TdsKeyword @operator, TdsTptProducerOperatorName operatorName, Option<TdsTptDescription> description, Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attributeList, TdsPunctuator semicolon)
    {
        // Callers supply every part already built, including both keywords, the optional
        // description and the semicolon; nothing is created or defaulted here.
        return new TdsTptDefineOperator(define, @operator, operatorName, description, operatorType, attributeList, semicolon);
    }

    /// <summary>
    /// Creates a TdsTptDefineSchema.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDefineSchema TptDefineSchema(TdsSingleAccess name, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom, TdsTptAdjustUnicode adjustUnicode = null, TdsTptDescription description = null, TdsTptDefaultMacrocharset defaultMacrocharset = null, Comments comments = default(Comments))
    {
        // The define and schema keywords and the closing semicolon all get the same comments
        // value, so a non-default Comments is attached to each of the three tokens.
        TdsKeyword define = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Define, comments);
        TdsKeyword schema = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Schema, comments);
        // The three optional clauses arrive as possibly null references and are wrapped with
        // Option.New, so the node holds them as Option values rather than raw references.
        Option<TdsTptAdjustUnicode> opt = Option.New<TdsTptAdjustUnicode>(adjustUnicode);
        Option<TdsTptDescription> opt2 = Option.New<TdsTptDescription>(description);
        Option<TdsTptDefaultMacrocharset> opt3 = Option.New<TdsTptDefaultMacrocharset>(defaultMacrocharset);

        // The semicolon token is created inline as the last argument. columnsOrFrom comes right
        // after name among the public parameters but is passed after the three optional clauses
        // here.
        return CreateTptDefineSchema(define, schema, name, opt, opt2, opt3, columnsOrFrom, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments));
    }

    /// <summary>
    /// Creates a TdsTptDefineSchema.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDefineSchema CreateTptDefineSchema(TdsKeyword define, TdsKeyword schema, TdsSingleAccess name, Option<TdsTptAdjustUnicode> adjustUnicode, Option<TdsTptDescription> description, Option<TdsTptDefaultMacrocharset> defaultMacrocharset, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom, TdsPunctuator semicolon)
    {
        // No empty-node check is made for a schema definition; the constructor is called directly
        // with whatever parts arrive.
        return new TdsTptDefineSchema(define, schema, name, adjustUnicode, description, defaultMacrocharset, columnsOrFrom, semicolon);
    }

    /// <summary>
    /// Creates a TdsTptDelimitedTableName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDelimitedTableName TptDelimitedTableName(TdsLiteralExpr tableName, bool? delimited = default(bool?), Comments comments = default(Comments))
    {
        // A null flag falls back to the field tptDelimitedTableNameDelimitedDefaultValue. A true
        // result adds a Delimited keyword carrying the comments, and false leaves the Option
        // empty. For example, passing false gives a node with no keyword whatever the default
        // field holds.
        Option<TdsKeyword> delimited2 = ((delimited ?? tptDelimitedTableNameDelimitedDefaultValue) ? ((Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Delimited, comments)) : Option<TdsKeyword>.Empty);
        // The optional keyword is passed before the table name, the reverse of the public
        // parameter order.
        return CreateTptDelimitedTableName(delimited2, tableName);
    }


    /// <summary>
    /// Creates a TdsTptDelimitedTableName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDelimitedTableName CreateTptDelimitedTableName(Option<TdsKeyword> delimited, TdsLiteralExpr tableName)
    {
        // Plain pass-through to the constructor, with no check for an absent keyword.
        return new TdsTptDelimitedTableName(delimited, tableName);
    }

    /// <summary>
    /// Creates a TdsTptDelimitedTableOrSingleAccess.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDelimitedTableOrSingleAccess TptDelimitedTableOrSingleAccess(Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName)
    {
        // The caller has already chosen between a delimited table name and a single access, and
        // this wrapper adds no tokens of its own.
        return CreateTptDelimitedTableOrSingleAccess(schemaOrDelimitedTableName);
    }

    /// <summary>
    /// Creates a TdsTptDelimitedTableOrSingleAccess.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDelimitedTableOrSingleAccess CreateTptDelimitedTableOrSingleAccess(Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName)
    {
        return new TdsTptDelimitedTableOrSingleAccess(schemaOrDelimitedTableName);
    }

    /// <summary>
    /// Creates a TdsTptDescription.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDescription TptDescription(TdsLiteralExpr literalDescription, Comments comments = default(Comments))
    {
        // Only the Description keyword is created here, so the comments attach to it alone; the
        // literal arrives ready-made and is passed after the keyword.
        TdsKeyword description = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Description, comments);
        return CreateTptDescription(description, literalDescription);
    }

    /// <summary>
    /// Creates a TdsTptDescription.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDescription CreateTptDescription(TdsKeyword description, TdsLiteralExpr literalDescription)
    {
        return new TdsTptDescription(description, literalDescription);
    }

    /// <summary>
    /// Creates a TdsTptDmlExpression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlExpression TptDmlExpression(Choice<TdsKeyword, TdsTptDmlGroup, TdsTptCaseDmlExpr> dmlExpression)
    {
        // The three-way choice of a bare keyword, a DML group or a case expression is forwarded as
        // is, with no tokens added.
        return CreateTptDmlExpression(dmlExpression);
    }

    /// <summary>
    /// Creates a TdsTptDmlExpression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlExpression CreateTptDmlExpression(Choice<TdsKeyword, TdsTptDmlGroup, TdsTptCaseDmlExpr> dmlExpression)
    {
        return new TdsTptDmlExpression(dmlExpression);
    }

    /// <summary>
    /// Creates a TdsTptDmlExprSequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlExprSequence TptDmlExprSequence(Sequence<TdsTptDmlExpression, TdsComma> expressions = null)
    {
        // A null argument becomes the shared empty sequence, so the Create method never receives
        // null and can rely on IsEmpty.
        Sequence<TdsTptDmlExpression, TdsComma> expressions2 = ((expressions == null) ? Sequence<TdsTptDmlExpression, TdsComma>.Empty : expressions);
        return CreateTptDmlExprSequence(expressions2);
    }

    /// <summary>
    /// Creates a TdsTptDmlExprSequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlExprSequence CreateTptDmlExprSequence(Sequence<TdsTptDmlExpression, TdsComma> expressions)
    {
        // An empty sequence is built through the constructor overload that takes a LocationInfo by
        // reference. A sequence holding any element goes through the plain constructor below.
        if (expressions.IsEmpty && expressions.IsEmpty)
        {
            // The overload takes the LocationInfo by ref, which needs a variable rather than an
            // expression, hence this default-initialized local.
            LocationInfo locationInfo = default(LocationInfo);
            return new TdsTptDmlExprSequence(expressions, ref locationInfo);
        }
        return new TdsTptDmlExprSequence(expressions);
    }

    /// <summary>
    /// Creates a TdsTptDmlGroup.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlGroup TptDmlGroup(bool? lpar = default(bool?), Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification = null, bool? rpar = default(bool?), TdsTptDmlOptions dmlOption = null, Comments comments = default(Comments))
    {
        // Each parenthesis flag falls back to its own field, tptDmlGroupLparDefaultValue or
        // tptDmlGroupRparDefaultValue, and the two are resolved independently. A left parenthesis
        // can therefore be produced without a right one, or the other way round; both receive the
        // same comments.
        Option<TdsPunctuator> lpar2 = ((lpar ?? tptDmlGroupLparDefaultValue) ? ((Option<TdsPunctuator>)Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments)) : Option<TdsPunctuator>.Empty);
        // Null becomes the shared empty sequence of specifications, which keeps the emptiness test
        // in the Create method free of null checks.
        Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification2 = ((dmlSpecification == null) ? Sequence<TdsTptDmlSpecification, TdsComma>.Empty : dmlSpecification);
        Option<TdsPunctuator> rpar2 = ((rpar ?? tptDmlGroupRparDefaultValue) ? ((Option<TdsPunctuator>)Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments)) : Option<TdsPunctuator>.Empty);
        // The options clause is wrapped with Option.New so that a missing clause can be passed as
        // a null reference.
        Option<TdsTptDmlOptions> opt = Option.New<TdsTptDmlOptions>(dmlOption);
        // The parts are passed as left parenthesis, specifications, right parenthesis, then
        // options.
        return CreateTptDmlGroup(lpar2, dmlSpecification2, rpar2, opt);
    }

    /// <summary>
    /// Creates a TdsTptDmlGroup.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlGroup CreateTptDmlGroup(Option<TdsPunctuator> lpar, Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification, Option<TdsPunctuator> rpar, Option<TdsTptDmlOptions> dmlOption)
    {
        // The group counts as empty only when all of these hold: neither parenthesis is present,
        // no specification is listed and there is no options clause. For example, two
        // Option<TdsPunctuator>.Empty values, Sequence.Empty and an empty options Option take this
        // branch, while a lone right parenthesis does not.
        if (!lpar.HasValue && dmlSpecification.IsEmpty && dmlSpecification.IsEmpty && !rpar.HasValue && !dmlOption.HasValue)
        {
            LocationInfo locationInfo = default(LocationInfo);
            // This empty case uses the by-ref LocationInfo overload, like the sequence nodes.
            return new TdsTptDmlGroup(lpar, dmlSpecification, rpar, dmlOption, ref locationInfo);
        }
        // Any present part sends the group through the plain constructor.
        return new TdsTptDmlGroup(lpar, dmlSpecification, rpar, dmlOption);
    }

    /// <summary>
    /// Creates a TdsTptDmlMissingExtra.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlMissingExtra TptDmlMissingExtra(TdsMissingExtraKeyword keyword, TdsUpdateDeleteKeyword updateOrDelete)
    {
        // Both keyword parts come in prebuilt, so this method creates no tokens and takes no
        // comments value.
        return CreateTptDmlMissingExtra(keyword, updateOrDelete);
    }

    /// <summary>
    /// Creates a TdsTptDmlMissingExtra.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlMissingExtra CreateTptDmlMissingExtra(TdsMissingExtraKeyword keyword, TdsUpdateDeleteKeyword updateOrDelete)
    {
        // Forwarded unchanged in the same order: the missing-or-extra keyword, then the
        // update-or-delete keyword.
        return new TdsTptDmlMissingExtra(keyword, updateOrDelete);
    }

    /// <summary>
    /// Creates a TdsTptDmlOptions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlOptions TptDmlOptions(Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor = null, TdsTptArraySupport arraySupport = null, TdsTptSerializeOn serializeOn = null, TdsTptUseColumnNames useColumnNames = null)
    {
        // Null becomes the empty sequence of mark-ignore or insert-for choices.
        Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor2 = ((markIgnoreOrInsertFor == null) ? Sequence<TdsTptDmlOptionsChoice>.Empty : markIgnoreOrInsertFor);
        // The remaining three clauses are each wrapped independently, so any subset of array
        // support, serialize-on and use-column-names can be given.
        Option<TdsTptArraySupport> opt = Option.New<TdsTptArraySupport>(arraySupport);
        Option<TdsTptSerializeOn> opt2 = Option.New<TdsTptSerializeOn>(serializeOn);
        Option<TdsTptUseColumnNames> opt3 = Option.New<TdsTptUseColumnNames>(useColumnNames);
        return CreateTptDmlOptions(markIgnoreOrInsertFor2, opt, opt2, opt3);
    }

    /// <summary>
    /// Creates a TdsTptDmlOptions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlOptions CreateTptDmlOptions(Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor, Option<TdsTptArraySupport> arraySupport, Option<TdsTptSerializeOn> serializeOn, Option<TdsTptUseColumnNames> useColumnNames)
    {
        // The options node is empty only when it has no choice entries and none of the three
        // optional clauses. Only that case uses the LocationInfo overload; a single present clause
        // is enough for the plain constructor.
        if (markIgnoreOrInsertFor.IsEmpty && !arraySupport.HasValue && !serializeOn.HasValue && !useColumnNames.HasValue)
        {
            LocationInfo locationInfo = default(LocationInfo);
            return new TdsTptDmlOptions(markIgnoreOrInsertFor, arraySupport, serializeOn, useColumnNames, ref locationInfo);
        }
        return new TdsTptDmlOptions(markIgnoreOrInsertFor, arraySupport, serializeOn, useColumnNames);
    }

    /// <summary>
    /// Creates a TdsTptDmlOptionsChoice.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlOptionsChoice TptDmlOptionsChoice(Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor, Comments comments = default(Comments))
    {
        // The Rows keyword is always created here and passed after the mark-ignore or insert-for
        // choice.
        TdsKeyword rows = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Rows, comments);
        return CreateTptDmlOptionsChoice(markIgnoreOrInsertFor, rows);
    }

    /// <summary>
    /// Creates a TdsTptDmlOptionsChoice.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlOptionsChoice CreateTptDmlOptionsChoice(Choice<TdsTptMarkIgnore, TdsTptInsertFor> markIgnoreOrInsertFor, TdsKeyword rows)
    {
        return new TdsTptDmlOptionsChoice(markIgnoreOrInsertFor, rows);
    }

    /// <summary>
    /// Creates a TdsTptDmlSpecification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlSpecification TptDmlSpecification(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement)
    {
        // The caller decides whether the statement is an expression-or-quoted-query, an
        // insert-table-name form or an execute statement.
        return CreateTptDmlSpecification(statement);
    }

    /// <summary>
    /// Creates a TdsTptDmlSpecification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlSpecification CreateTptDmlSpecification(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement)
    {
        return new TdsTptDmlSpecification(statement);
    }

    /// <summary>
    /// Creates a TdsTptDmlSpecSequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDmlSpecSequence TptDmlSpecSequence(Sequence<TdsTptDmlSpecification, TdsComma> statements = null)
    {
        // Same null handling as the DML expression sequence: null becomes the empty sequence
        // before the Create call.
        Sequence<TdsTptDmlSpecification, TdsComma> statements2 = ((statements == null) ? Sequence<TdsTptDmlSpecification, TdsComma>.Empty : statements);
        return CreateTptDmlSpecSequence(statements2);
    }

    /// <summary>
    /// Creates a TdsTptDmlSpecSequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDmlSpecSequence CreateTptDmlSpecSequence(Sequence<TdsTptDmlSpecification, TdsComma> statements)
    {
        // The same emptiness rule as the expression sequence applies: no elements means the
        // LocationInfo overload.
        if (statements.IsEmpty && statements.IsEmpty)
        {
            LocationInfo locationInfo = default(LocationInfo);
            return new TdsTptDmlSpecSequence(statements, ref locationInfo);
        }
        return new TdsTptDmlSpecSequence(statements);
    }

    /// <summary>
    /// Creates a TdsTptExecuteStatement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptExecuteStatement TptExecuteStatement(TdsExecExecuteKeyword execute, TdsTableName name, TdsActionsKeyword action, Comments comments = default(Comments))
    {
        // Only the semicolon is created here. The execute keyword, table name and action keyword
        // come from the caller, so the comments attach to the semicolon alone.
        TdsPunctuator semicolon = Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments);
        return CreateTptExecuteStatement(execute, name, action, semicolon);
    }

    /// <summary>
    /// Creates a TdsTptExecuteStatement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptExecuteStatement CreateTptExecuteStatement(TdsExecExecuteKeyword execute, TdsTableName name, TdsActionsKeyword action, TdsPunctuator semicolon)
    {
        // The semicolon is passed last, after the execute keyword, name and action.
        return new TdsTptExecuteStatement(execute, name, action, semicolon);
    }

    /// <summary>
    /// Creates a TdsTptExpressionOrQuotedQuery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptExpressionOrQuotedQuery TptExpressionOrQuotedQuery(Choice<TdsTptStringExpression, TdsTptQuotedQuery> value)
    {
        // The choice between a string expression and a quoted query is forwarded without adding
        // tokens.
        return CreateTptExpressionOrQuotedQuery(value);
    }

    /// <summary>
    /// Creates a TdsTptExpressionOrQuotedQuery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptExpressionOrQuotedQuery CreateTptExpressionOrQuotedQuery(Choice<TdsTptStringExpression, TdsTptQuotedQuery> value)
    {
        return new TdsTptExpressionOrQuotedQuery(value);
    }

    /// <summary>
    /// Creates a TdsTptExternalName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptExternalName TptExternalName(TdsLiteralExpr literalDescription, Comments comments = default(Comments))
    {
        // The External and Name keywords share the comments value and are passed ahead of the
        // literal.
        TdsKeyword external = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.External, comments);
        TdsKeyword name = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Name, comments);
        // The parameter is named literalDescription here too, but it is placed third, after the
        // two keywords.
        return CreateTptExternalName(external, name, literalDescription);
    }

    /// <summary>
    /// Creates a TdsTptExternalName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptExternalName CreateTptExternalName(TdsKeyword external, TdsKeyword name, TdsLiteralExpr literalDescription)
    {
        return new TdsTptExternalName(external, name, literalDescription);
    }

    /// <summary>
    /// Creates a TdsTptFactor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFactor TptFactor(TdsExpr expression, Operator? @operator = default(Operator?), Comments comments = default(Comments))
    {
        // A missing operator value gives an empty Option and no token is built. With a value,
        // Instance.Operator builds the token carrying the comments. For example, a call with only
        // the expression gives a factor whose operator Option is empty.
        Option<TdsOperator> @operator2 = (!@operator.HasValue) ? Option<TdsOperator>.Empty : ((Option<TdsOperator>)Instance.Operator(@operator.Value, comments));
        // The operator is passed before the expression, the reverse of the public parameter order.
        return CreateTptFactor(@operator2, expression);
    }

    /// <summary>
    /// Creates a TdsTptFactor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFactor CreateTptFactor(Option<TdsOperator> @operator, TdsExpr expression)
    {
        return new TdsTptFactor(@operator, expression);
    }

    /// <summary>
    /// Creates a TdsTptFactorWithSign.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFactorWithSign TptFactorWithSign(TdsTptFactor factor, Operator @operator, Comments comments = default(Comments))
    {
        // Here the operator is required, so a token is always created.
        TdsOperator @operator2 = Instance.Operator(@operator, comments);
        // The factor is passed first and the operator second, so the argument order matches the
        // public method.
        return CreateTptFactorWithSign(factor, @operator2);
    }

    /// <summary>
    /// Creates a TdsTptFactorWithSign.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFactorWithSign CreateTptFactorWithSign(TdsTptFactor factor, TdsOperator @operator)
    {
        return new TdsTptFactorWithSign(factor, @operator);
    }

    /// <summary>
    /// Creates a TdsTptFastExportOutmod.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFastExportOutmod TptFastExportOutmod(Comments comments = default(Comments))
    {
        // Both keywords are fixed, and comments is the method's only input, attached to FastExport
        // and to Outmod.
        TdsKeyword fastExport = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.FastExport, comments);
        TdsKeyword outmod = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Outmod, comments);
        return CreateTptFastExportOutmod(fastExport, outmod);
    }

    /// <summary>
    /// Creates a TdsTptFastExportOutmod.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFastExportOutmod CreateTptFastExportOutmod(TdsKeyword fastExport, TdsKeyword outmod)
    {
        return new TdsTptFastExportOutmod(fastExport, outmod);
    }

    /// <summary>
    /// Creates a TdsTptFastloadInmod.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFastloadInmod TptFastloadInmod(Comments comments = default(Comments))
    {
        // Same pattern as the export form: FastLoad and Inmod are both fixed and share the
        // comments.
        TdsKeyword fastLoad = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.FastLoad, comments);
        TdsKeyword inmod = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Inmod, comments);
        return CreateTptFastloadInmod(fastLoad, inmod);
    }

    /// <summary>
    /// Creates a TdsTptFastloadInmod.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFastloadInmod CreateTptFastloadInmod(TdsKeyword fastLoad, TdsKeyword inmod)
    {
        return new TdsTptFastloadInmod(fastLoad, inmod);
    }

    /// <summary>
    /// Creates a TdsTptFilterInputOutput.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFilterInputOutput TptFilterInputOutput(TdsTptSchemaSpecification schemaReference, TdsTptSchemaSpecification schemaReference2, Comments comments = default(Comments))
    {
        // The Filter and Input keywords lead, then the first schema, then Output and the second
        // schema. So schemaReference sits in the input position and schemaReference2 in the output
        // position of the constructor call.
        TdsKeyword filter = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Filter, comments);
        TdsKeyword input = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Input, comments);
        TdsKeyword output = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Output, comments);
        return CreateTptFilterInputOutput(filter, input, schemaReference, output, schemaReference2);
    }

    /// <summary>
    /// Creates a TdsTptFilterInputOutput.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFilterInputOutput CreateTptFilterInputOutput(TdsKeyword filter, TdsKeyword input, TdsTptSchemaSpecification schemaReference, TdsKeyword output, TdsTptSchemaSpecification schemaReference2)
    {
        return new TdsTptFilterInputOutput(filter, input, schemaReference, output, schemaReference2);
    }

    /// <summary>
    /// Creates a TdsTptFromSelect.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFromSelect TptFromSelect(IScriptTopLevelElement statement, bool? delimited = default(bool?), Comments comments = default(Comments))
    {
        // The Select keyword is always created. Delimited is optional and, for a null flag,
        // follows tptFromSelectDelimitedDefaultValue.
        TdsKeyword select = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Select, comments);
        Option<TdsKeyword> delimited2 = ((delimited ?? tptFromSelectDelimitedDefaultValue) ? ((Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Delimited, comments)) : Option<TdsKeyword>.Empty);
        // The statement may be any top-level script element and is passed after the keywords.
        return CreateTptFromSelect(select, delimited2, statement);
    }

    /// <summary>
    /// Creates a TdsTptFromSelect.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFromSelect CreateTptFromSelect(TdsKeyword select, Option<TdsKeyword> delimited, IScriptTopLevelElement statement)
    {
        return new TdsTptFromSelect(select, delimited, statement);
    }

    /// <summary>
    /// Creates a TdsTptFromTable.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFromTable TptFromTable(TdsLiteralExpr tableName, bool? delimited = default(bool?), Comments comments = default(Comments))
    {
        // This mirrors the select form but uses the Table keyword and the field
        // tptFromTableDelimitedDefaultValue. Each delimited form in this class reads its own
        // default field, so changing one default does not affect the others.
        TdsKeyword table = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Table, comments);
        Option<TdsKeyword> delimited2 = ((delimited ?? tptFromTableDelimitedDefaultValue) ? ((Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Delimited, comments)) : Option<TdsKeyword>.Empty);
        return CreateTptFromTable(table, delimited2, tableName);
    }

    /// <summary>
    /// Creates a TdsTptFromTable.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFromTable CreateTptFromTable(TdsKeyword table, Option<TdsKeyword> delimited, TdsLiteralExpr tableName)
    {
        // The parts are passed as table keyword, optional delimited keyword, then the literal
        // table name.
        return new TdsTptFromTable(table, delimited, tableName);
    }

    /// <summary>
    /// Creates a TdsTptFromTableOrSelect.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFromTableOrSelect TptFromTableOrSelect(Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect, Comments comments = default(Comments))
    {
        // The From keyword is always added in front of the caller's choice between a table and a
        // select source.
        TdsKeyword from = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.From, comments);
        return CreateTptFromTableOrSelect(from, tableOrSelect);
    }

    /// <summary>
    /// Creates a TdsTptFromTableOrSelect.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFromTableOrSelect CreateTptFromTableOrSelect(TdsKeyword from, Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect)
    {
        // No check is made on which branch of the choice is set; it is stored as given.
        return new TdsTptFromTableOrSelect(from, tableOrSelect);
    }

    /// <summary>
    /// Creates a TdsTptGenericOperatorSpecification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptGenericOperatorSpecification TptGenericOperatorSpecification(TdsTptOperatorTypeOption operatorType, TdsTptExternalName externalName, Comments comments = default(Comments))
    {
        // The Type keyword is created here and passed ahead of the operator type option and the
        // external name.
        TdsKeyword type = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Type, comments);
        return CreateTptGenericOperatorSpecification(type, operatorType, externalName);
    }

    /// <summary>
    /// Creates a TdsTptGenericOperatorSpecification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptGenericOperatorSpecification CreateTptGenericOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType, TdsTptExternalName externalName)
    {
        return new TdsTptGenericOperatorSpecification(type, operatorType, externalName);
    }

    /// <summary>
    /// Creates a TdsTptInsertFor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptInsertFor TptInsertFor(bool? missing = default(bool?), bool? update = default(bool?), Comments comments = default(Comments))
    {
        // The Insert and For keywords are always present.
        TdsKeyword insert = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Insert, comments);
        TdsKeyword @for = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.For, comments);
        // Missing and Update are each optional with their own default field, so all four
        // combinations are possible. For example, missing true and update false gives the Insert,
        // For and Missing keywords with an empty update Option.
        Option<TdsKeyword> missing2 = ((missing ?? tptInsertForMissingDefaultValue) ? ((Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Missing, comments)) : Option<TdsKeyword>.Empty);
        Option<TdsKeyword> update2 = ((update ?? tptInsertForUpdateDefaultValue) ? ((Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Update, comments)) : Option<TdsKeyword>.Empty);
        return CreateTptInsertFor(insert, @for, missing2, update2);
    }

    /// <summary>
    /// Creates a TdsTptInsertFor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptInsertFor CreateTptInsertFor(TdsKeyword insert, TdsKeyword @for, Option<TdsKeyword> missing, Option<TdsKeyword> update)
    {
        // Keyword order to the constructor is insert, for, missing, update.
        return new TdsTptInsertFor(insert, @for, missing, update);
    }

    /// <summary>
    /// Creates a TdsTptInsertTableName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptInsertTableName TptInsertTableName(TdsLiteralExpr tableName = null, Comments comments = default(Comments))
    {
        // The Dollar punctuator and the Insert keyword are always created, both with the same
        // comments.
        TdsPunctuator dollar = Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Dollar, comments);
        TdsKeyword insert = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Insert, comments);
        // The table name is optional and is wrapped from a possibly null reference.
        Option<TdsLiteralExpr> opt = Option.New<TdsLiteralExpr>(tableName);
        return CreateTptInsertTableName(dollar, insert, opt);
    }

    /// <summary>
    /// Creates a TdsTptInsertTableName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptInsertTableName CreateTptInsertTableName(TdsPunctuator dollar, TdsKeyword insert, Option<TdsLiteralExpr> tableName)
    {
        return new TdsTptInsertTableName(dollar, insert, tableName);
    }

    /// <summary>
    /// Creates a TdsTptIntegerAttributeDeclaration.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptIntegerAttributeDeclaration TptIntegerAttributeDeclaration(TdsSingleAccess attributeName, bool? equals = default(bool?), TdsExpr value = null, Comments comments = default(Comments))
    {
        // The Integer keyword is always created.
        TdsKeyword integer = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Integer, comments);
        // The equals sign depends on its flag, or on
        // tptIntegerAttributeDeclarationEqualsDefaultValue when the flag is null. It is
        // independent of value, so an equals sign can be requested without a value or a value
        // without one.
        Option<TdsOperator> equals2 = ((equals ?? tptIntegerAttributeDeclarationEqualsDefaultValue) ? ((Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Equals, comments)) : Option<TdsOperator>.Empty);
        Option<TdsExpr> opt = Option.New<TdsExpr>(value);
        return CreateTptIntegerAttributeDeclaration(integer, attributeName, equals2, opt);
    }

    /// <summary>
    /// Creates a TdsTptIntegerAttributeDeclaration.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptIntegerAttributeDeclaration CreateTptIntegerAttributeDeclaration(TdsKeyword integer, TdsSingleAccess attributeName, Option<TdsOperator> equals, Option<TdsExpr> value)
    {
        // The constructor receives keyword, attribute name, optional equals, then optional value.
        return new TdsTptIntegerAttributeDeclaration(integer, attributeName, equals, value);
    }

    /// <summary>
    /// Creates a TdsTptMacroCharsetOrDeffered.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptMacroCharsetOrDeffered TptMacroCharsetOrDeffered(Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered)
    {
        // The choice between a common macrocharset and an as-deferred form is forwarded unchanged.
        return CreateTptMacroCharsetOrDeffered(macroCharsetOrDeffered);
    }

    /// <summary>
    /// Creates a TdsTptMacroCharsetOrDeffered.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptMacroCharsetOrDeffered CreateTptMacroCharsetOrDeffered(Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered)
    {
        return new TdsTptMacroCharsetOrDeffered(macroCharsetOrDeffered);
    }

    /// <summary>
    /// Creates a TdsTptMarkIgnore.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptMarkIgnore TptMarkIgnore(TdsMarkIgnoreKeyword keyword, Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption)
    {
        // Both the mark-or-ignore keyword and the statement option come prebuilt, so no comments
        // are involved.
        return CreateTptMarkIgnore(keyword, statementOption);
    }

    /// <summary>
    /// Creates a TdsTptMarkIgnore.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptMarkIgnore CreateTptMarkIgnore(TdsMarkIgnoreKeyword keyword, Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption)
    {
        // The statement option is either a missing-or-extra DML form or a duplicate form, stored
        // as chosen.
        return new TdsTptMarkIgnore(keyword, statementOption);
    }

    /// <summary>
    /// Creates a TdsTptMetadata.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptMetadata TptMetadata(TdsSingleAccess metadataType, Comments comments = default(Comments))
    {
        // The Metadata keyword and both parentheses are always created, each carrying the same
        // comments value.
        TdsKeyword metadata = Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Metadata, comments);
        TdsPunctuator lpar = Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments);
        TdsPunctuator rpar = Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments);
        // The parentheses are passed around the metadata type: keyword, left parenthesis, type,
        // right parenthesis.
        return CreateTptMetadata(metadata, lpar, metadataType, rpar);
    }

    /// <summary>
    /// Creates a TdsTptMetadata.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptMetadata CreateTptMetadata(TdsKeyword metadata, TdsPunctuator lpar, TdsSingleAccess metadataType, TdsPunctuator rpar)
    {
        return new TdsTptMetadata(metadata, lpar, metadataType, rpar);
    }

    /// <summary>
    /// Creates a TdsTptMetadataOrUsingExtension.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptMetadataOrUsingExtension TptMetadataOrUsingExtension(Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption)
    {
        // The choice between a metadata clause and a using-extension clause is forwarded without
        // adding tokens.
        return CreateTptMetadataOrUsingExtension(columnOption);
    }

    /// <summary>
    /// Creates a TdsTptMetadataOrUsingExtension.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptMetadataOrUsingExtension CreateTptMetadataOrUsingExtension(Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption)
    {
        // Like the other single-choice nodes, this has no emptiness branch, because a choice
        // always holds one of its alternatives.
        return new TdsTptMetadataOrUsingExtension(columnOption);
    }
}
