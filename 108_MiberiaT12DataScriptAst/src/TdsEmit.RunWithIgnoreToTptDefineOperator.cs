/*
 * Builds syntax-tree nodes for a script language, with one node kind for each public factory
 * method. Each public method takes the meaningful children as parameters and makes the fixed
 * keyword, punctuator and operator tokens itself through Instance. It wraps optional children with
 * Option.New, turns null sequences into empty ones, and then calls an internal Create method with
 * every part in the node's token order. The Create methods only call the node constructor, so a
 * caller holding ready-made tokens can use them directly. Each bool? switch falls back to a
 * per-node default field when left null.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using SnowFlake.Common.Script.Ast;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage, from System.Diagnostics.CodeAnalysis, is on every method in
        /// this class part and tells coverage tools to skip these factories.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsRunWithIgnore RunWithIgnore(bool? point = default, TdsPath fileId = default, TdsIgnore ignore = default, Comments comments = default)
        {
            // The point flag only decides whether a Point operator token exists: null takes
            // runWithIgnorePointDefaultValue, true builds the token and false gives an empty
            // Option. A null fileId becomes a fresh Instance.Path() node, while ignore goes
            // through Option.New. The RUN and FILE keywords are made on every call, and the same
            // comments value is passed to each token factory call here.
            return CreateRunWithIgnore((point ?? runWithIgnorePointDefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Run, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.File, comments), fileId ?? Instance.Path(), Option.New(ignore));
        }

        /// <summary>
        /// Takes every token ready-made, in the node's token order. Unlike RunWithIgnore it builds
        /// and checks nothing, so a null passed here reaches the constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsRunWithIgnore CreateRunWithIgnore(Option<TdsOperator> point, TdsKeyword run, TdsKeyword file, TdsPath fileId, Option<TdsIgnore> ignore)
        {
            return new TdsRunWithIgnore(point, run, file, fileId, ignore);
        }

        [ExcludeFromCodeCoverage]
        public TdsTableName TableName(TdsIdent tableName, TdsDBNameDot dBName = default)
        {
            // C# requires the optional dBName to follow the required tableName, but the Create
            // call puts the optional database prefix first, matching the node's token order. For
            // example, TableName(t) yields Option.New(null) for the prefix, followed by t.
            return CreateTableName(Option.New(dBName), tableName);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTableName CreateTableName(Option<TdsDBNameDot> dBName, TdsIdent tableName)
        {
            return new TdsTableName(dBName, tableName);
        }

        [ExcludeFromCodeCoverage]
        public TdsTdpid Tdpid(Sequence<TdsTdpidValue> tdPidValue = default, Comments comments = default)
        {
            // A null tdPidValue becomes Sequence.Empty, so the node always receives a sequence.
            // The Slash punctuator is made on every call and is passed after the values.
            return CreateTdpid(tdPidValue ?? Sequence<TdsTdpidValue>.Empty, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Slash, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTdpid CreateTdpid(Sequence<TdsTdpidValue> tdPidValue, TdsPunctuator slash)
        {
            return new TdsTdpid(tdPidValue, slash);
        }

        [ExcludeFromCodeCoverage]
        public TdsTdpidPort TdpidPort(TdsLiteral port, Comments comments = default)
        {
            // Only the colon is made here; port is required and passes through without a check, so
            // TdpidPort(p) gives the colon followed by p.
            return CreateTdpidPort(Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Colon, comments), port);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTdpidPort CreateTdpidPort(TdsPunctuator colon, TdsLiteral port)
        {
            return new TdsTdpidPort(colon, port);
        }

        [ExcludeFromCodeCoverage]
        public TdsTdpidValue TdpidValue(TdsLiteral tdPid, bool? point = default, TdsTdpidPort port = default, Comments comments = default)
        {
            // Uses the same point switch as RunWithIgnore, with its default taken from
            // tdpidValuePointDefaultValue. When the Point token is made, it sits between tdPid and
            // the optional port. A node from TdpidPort can be given as port, which yields the
            // value, the point and the colon-port in that order.
            return CreateTdpidValue(tdPid, (point ?? tdpidValuePointDefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Option.New(port));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTdpidValue CreateTdpidValue(TdsLiteral tdPid, Option<TdsOperator> point, Option<TdsTdpidPort> port)
        {
            return new TdsTdpidValue(tdPid, point, port);
        }

        [ExcludeFromCodeCoverage]
        public TdsThru Thru(TdsLiteralExpr charpos = default, Comments comments = default)
        {
            // The THRU keyword is made on every call; charpos defaults to null and is handed to
            // Option.New like the other optional children here.
            return CreateThru(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Thru, comments), Option.New(charpos));
        }

        [ExcludeFromCodeCoverage]
        internal TdsThru CreateThru(TdsKeyword thru, Option<TdsLiteralExpr> charpos)
        {
            return new TdsThru(thru, charpos);
        }

        [ExcludeFromCodeCoverage]
        public TdsThruWithCharposOne ThruWithCharposOne(TdsLiteralExpr charpos1, TdsThru charpos2 = default)
        {
            // Builds no tokens itself, because the second position is a whole Thru node that
            // carries its own keyword. For example, write ThruWithCharposOne(a, Thru(b)).
            return CreateThruWithCharposOne(charpos1, Option.New(charpos2));
        }

        [ExcludeFromCodeCoverage]
        internal TdsThruWithCharposOne CreateThruWithCharposOne(TdsLiteralExpr charpos1, Option<TdsThru> charpos2)
        {
            return new TdsThruWithCharposOne(charpos1, charpos2);
        }

        [ExcludeFromCodeCoverage]
        public TdsUnit Unit(Sequence<IScriptStat> stats = default)
        {
            // A null stats becomes Sequence.Empty, so CreateUnit can read IsEmpty without a null
            // check.
            return CreateUnit(stats ?? Sequence<IScriptStat>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsUnit CreateUnit(Sequence<IScriptStat> stats)
        {
            // A LocationInfo is built on every call but is used only for an empty unit.
            LocationInfo location = new LocationInfo();
            // An empty stats selects the constructor overload that takes the LocationInfo by ref,
            // and a unit with statements uses the overload without it. Callers going straight to
            // CreateUnit must pass a non-null sequence, since IsEmpty is read on it.
            return stats.IsEmpty ? new TdsUnit(stats, ref location) : new TdsUnit(stats);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptAdjustUnicode TptAdjustUnicode(Comments comments = default)
        {
            // Has no children of its own: ADJUST and UNICODE are made in that order, and both
            // receive the same comments.
            return CreateTptAdjustUnicode(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Adjust, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Unicode, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptAdjustUnicode CreateTptAdjustUnicode(TdsKeyword adjust, TdsKeyword unicode)
        {
            return new TdsTptAdjustUnicode(adjust, unicode);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptApplyQuerySpec TptApplyQuerySpec(TdsTptQuerySpecification querySpec, TdsTptViaOperator viaOperator = default, bool? where = default, TdsExpr condition = default, TdsTptUnionAll unionAll = default, Comments comments = default)
        {
            // Holds two independent optional parts. The where flag alone decides whether the Where
            // keyword token exists, defaulting from tptApplyQuerySpecWhereDefaultValue, while
            // condition is wrapped separately. The keyword is not derived from condition, so each
            // combination is passed on as built. viaOperator is a later parameter but comes first
            // in the node.
            return CreateTptApplyQuerySpec(Option.New(viaOperator), querySpec, (where ?? tptApplyQuerySpecWhereDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Where, comments) : Option<TdsKeyword>.Empty, Option.New(condition), Option.New(unionAll));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptApplyQuerySpec CreateTptApplyQuerySpec(Option<TdsTptViaOperator> viaOperator, TdsTptQuerySpecification querySpec, Option<TdsKeyword> where, Option<TdsExpr> condition, Option<TdsTptUnionAll> unionAll)
        {
            return new TdsTptApplyQuerySpec(viaOperator, querySpec, where, condition, unionAll);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptApplyStatement TptApplyStatement(Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements = default, TdsTptApplyQuerySpec applyQuerySpecification = default, Comments comments = default)
        {
            // A null list of apply-to parts becomes an empty comma-separated sequence. The
            // Semicolon that closes the statement is made on every call and follows the optional
            // query spec.
            return CreateTptApplyStatement(applyToOperatorStatements ?? Sequence<TdsTptApplyToOperator, TdsComma>.Empty, Option.New(applyQuerySpecification), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptApplyStatement CreateTptApplyStatement(Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements, Option<TdsTptApplyQuerySpec> applyQuerySpecification, TdsPunctuator semicolon)
        {
            return new TdsTptApplyStatement(applyToOperatorStatements, applyQuerySpecification, semicolon);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptApplyToOperator TptApplyToOperator(Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> operatorSpec, TdsTptDmlExprSequence dmlExprSequence = default, Comments comments = default)
        {
            // operatorSpec is a Choice between an operator specification and a consumer spec.
            // APPLY, TO and OPERATOR are made here, with the optional DML expression sequence
            // placed between APPLY and TO.
            return CreateTptApplyToOperator(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Apply, comments), Option.New(dmlExprSequence), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.To, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Operator, comments), operatorSpec);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptApplyToOperator CreateTptApplyToOperator(TdsKeyword apply, Option<TdsTptDmlExprSequence> dmlExprSequence, TdsKeyword to, TdsKeyword @operator, Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> operatorSpec)
        {
            return new TdsTptApplyToOperator(apply, dmlExprSequence, to, @operator, operatorSpec);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptArraySupport TptArraySupport(OnOffKeywords onOff, Comments comments = default)
        {
            // The caller passes an OnOffKeywords value, and Instance.OnOffKeywords turns it into a
            // token node that receives the same comments as ARRAY and SUPPORT.
            return CreateTptArraySupport(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Array, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Support, comments), Instance.OnOffKeywords(onOff, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptArraySupport CreateTptArraySupport(TdsKeyword array, TdsKeyword support, TdsOnOffKeywords onOff)
        {
            return new TdsTptArraySupport(array, support, onOff);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptAsDeferred TptAsDeferred(Comments comments = default)
        {
            // Takes no children, because all four keywords are fixed, so every call yields the
            // same AS DEFERRED BY NAME shape with only the comments varying.
            return CreateTptAsDeferred(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.As, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Deferred, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.By, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Name, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptAsDeferred CreateTptAsDeferred(TdsKeyword @as, TdsKeyword deferred, TdsKeyword by, TdsKeyword name)
        {
            return new TdsTptAsDeferred(@as, deferred, by, name);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptAttributeAssignment TptAttributeAssignment(TdsSingleAccess attributeName, TdsTptExpressionOrQuotedQuery value, Comments comments = default)
        {
            // The Equals operator is made here and placed between the caller's attribute name and
            // value.
            return CreateTptAttributeAssignment(attributeName, Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Equals, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptAttributeAssignment CreateTptAttributeAssignment(TdsSingleAccess attributeName, TdsOperator equals, TdsTptExpressionOrQuotedQuery value)
        {
            return new TdsTptAttributeAssignment(attributeName, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptAttributeAssignmentList TptAttributeAssignmentList(TdsAttrOrAttributesKeyword attribute, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList = default, Comments comments = default)
        {
            // The parentheses are made even when attributesList is null, in which case the list
            // becomes an empty sequence. So TptAttributeAssignmentList(a) gives a, then an empty
            // list between Lpar and Rpar.
            return CreateTptAttributeAssignmentList(attribute, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), attributesList ?? Sequence<TdsTptAttributeDeclarationType, TdsComma>.Empty, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptAttributeAssignmentList CreateTptAttributeAssignmentList(TdsAttrOrAttributesKeyword attribute, TdsPunctuator lpar, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList, TdsPunctuator rpar)
        {
            return new TdsTptAttributeAssignmentList(attribute, lpar, attributesList, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptAttributeDeclarationType TptAttributeDeclarationType(TdsSingleAccess attributeName)
        {
            // Only wraps an existing name and makes no tokens, so it has no comments parameter.
            return CreateTptAttributeDeclarationType(attributeName);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptAttributeDeclarationType CreateTptAttributeDeclarationType(TdsSingleAccess attributeName)
        {
            return new TdsTptAttributeDeclarationType(attributeName);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptBracketCount TptBracketCount(Choice<TdsLiteralExpr, TdsSingleAccess> instanceCount, Comments comments = default)
        {
            // The count sits between the Lbrack and Rbrack made here, and may be either a literal
            // expression or a single access.
            return CreateTptBracketCount(Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lbrack, comments), instanceCount, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rbrack, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptBracketCount CreateTptBracketCount(TdsPunctuator lbrack, Choice<TdsLiteralExpr, TdsSingleAccess> instanceCount, TdsPunctuator rbrack)
        {
            return new TdsTptBracketCount(lbrack, instanceCount, rbrack);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptCaseDmlExpr TptCaseDmlExpr(TdsExpr searchcondition, TdsTptDmlExpression expression, bool? @else = default, TdsTptDmlExpression elseExpression = default, Comments comments = default)
        {
            // Builds CASE WHEN condition THEN expression, an optional ELSE part, and END, with
            // every fixed keyword receiving the same comments. The ELSE keyword comes only from
            // the @else flag, where null takes tptCaseDmlExprElseDefaultValue, and elseExpression
            // is wrapped separately. So a full ELSE branch needs both, for example @else: true
            // together with an elseExpression.
            return CreateTptCaseDmlExpr(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Case, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.When, comments), searchcondition, Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Then, comments), expression, (@else ?? tptCaseDmlExprElseDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Else, comments) : Option<TdsKeyword>.Empty, Option.New(elseExpression), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.End_, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptCaseDmlExpr CreateTptCaseDmlExpr(TdsKeyword @case, TdsKeyword @when, TdsExpr searchcondition, TdsKeyword then, TdsTptDmlExpression expression, Option<TdsKeyword> @else, Option<TdsTptDmlExpression> elseExpression, TdsKeyword end_)
        {
            return new TdsTptCaseDmlExpr(@case, @when, searchcondition, then, expression, @else, elseExpression, end_);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptCaseValueExpr TptCaseValueExpr(Sequence<TdsTptCaseWhenThen> whenThen = default, TdsTptCaseWhenElse @else = default, Comments comments = default)
        {
            // Unlike TptCaseDmlExpr, the ELSE part here is a single optional TptCaseWhenElse node
            // that carries its own keyword, so no flag is needed. A null whenThen becomes an empty
            // sequence, and CASE and END are made on every call.
            return CreateTptCaseValueExpr(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Case, comments), whenThen ?? Sequence<TdsTptCaseWhenThen>.Empty, Option.New(@else), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.End_, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptCaseValueExpr CreateTptCaseValueExpr(TdsKeyword @case, Sequence<TdsTptCaseWhenThen> whenThen, Option<TdsTptCaseWhenElse> @else, TdsKeyword end_)
        {
            return new TdsTptCaseValueExpr(@case, whenThen, @else, end_);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptCaseWhenElse TptCaseWhenElse(Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr, Comments comments = default)
        {
            // The branch value is a Choice between a value expression and a keyword node, so a
            // keyword token can fill the slot in place of an expression.
            return CreateTptCaseWhenElse(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Else, comments), nullOrValueExpr);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptCaseWhenElse CreateTptCaseWhenElse(TdsKeyword @else, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
        {
            return new TdsTptCaseWhenElse(@else, nullOrValueExpr);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptCaseWhenThen TptCaseWhenThen(TdsExpr searchcondition, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr, Comments comments = default)
        {
            // Builds one WHEN ... THEN pair, making both keywords around the caller's condition; a
            // sequence of these nodes is what TptCaseValueExpr takes.
            return CreateTptCaseWhenThen(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.When, comments), searchcondition, Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Then, comments), nullOrValueExpr);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptCaseWhenThen CreateTptCaseWhenThen(TdsKeyword @when, TdsExpr searchcondition, TdsKeyword then, Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
        {
            return new TdsTptCaseWhenThen(@when, searchcondition, then, nullOrValueExpr);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptCastNull TptCastNull(TdsDataType dataType, Comments comments = default)
        {
            // Five of the six parts are fixed tokens made here, namely CAST, Lpar, NULL, AS and
            // Rpar. The caller supplies only the data type, which goes between AS and the closing
            // parenthesis.
            return CreateTptCastNull(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Cast, comments), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Null, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.As, comments), dataType, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptCastNull CreateTptCastNull(TdsKeyword cast, TdsPunctuator lpar, TdsKeyword @null, TdsKeyword @as, TdsDataType dataType, TdsPunctuator rpar)
        {
            return new TdsTptCastNull(cast, lpar, @null, @as, dataType, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptColumnSpecification TptColumnSpecification(TdsExpr columnName, TdsTptValueExpressionAs expression = default)
        {
            // The optional leading expression goes first in the node, even though columnName is
            // the required parameter and so must come first in C#.
            return CreateTptColumnSpecification(Option.New(expression), columnName);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptColumnSpecification CreateTptColumnSpecification(Option<TdsTptValueExpressionAs> expression, TdsExpr columnName)
        {
            return new TdsTptColumnSpecification(expression, columnName);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptColumnSpecificationSequence TptColumnSpecificationSequence(Sequence<TdsTptColumnSpecification, TdsComma> columnSequence = default)
        {
            // A null columnSequence becomes an empty comma-separated sequence, so the Create step
            // can read IsEmpty on it.
            return CreateTptColumnSpecificationSequence(columnSequence ?? Sequence<TdsTptColumnSpecification, TdsComma>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptColumnSpecificationSequence CreateTptColumnSpecificationSequence(Sequence<TdsTptColumnSpecification, TdsComma> columnSequence)
        {
            // Follows the same pattern as CreateUnit: an empty sequence takes the overload with
            // this fresh LocationInfo by ref, and a non-empty one takes the overload without it.
            LocationInfo location = new LocationInfo();
            return columnSequence.IsEmpty && columnSequence.IsEmpty ? new TdsTptColumnSpecificationSequence(columnSequence, ref location) : new TdsTptColumnSpecificationSequence(columnSequence);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptConsumerOperatorSpec TptConsumerOperatorSpec(TdsTptProducerOperatorName literal, TdsTptBracketCount instantCount = default, TdsTptAttributeAssignmentList assignmentList = default, Comments comments = default)
        {
            // The Lpar and Rpar made here enclose the producer operator name, an optional
            // bracketed count such as one from TptBracketCount, and an optional attribute list
            // such as one from TptAttributeAssignmentList.
            return CreateTptConsumerOperatorSpec(Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), literal, Option.New(instantCount), Option.New(assignmentList), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptConsumerOperatorSpec CreateTptConsumerOperatorSpec(TdsPunctuator lpar, TdsTptProducerOperatorName literal, Option<TdsTptBracketCount> instantCount, Option<TdsTptAttributeAssignmentList> assignmentList, TdsPunctuator rpar)
        {
            return new TdsTptConsumerOperatorSpec(lpar, literal, instantCount, assignmentList, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptDataConnector TptDataConnector(TdsConsumerOrProducerKeyword consumerOrProducer, Comments comments = default)
        {
            // The DATACONNECTOR keyword is made here, followed by the consumer-or-producer keyword
            // node that the caller has already built.
            return CreateTptDataConnector(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.DataConnector, comments), consumerOrProducer);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptDataConnector CreateTptDataConnector(TdsKeyword dataConnector, TdsConsumerOrProducerKeyword consumerOrProducer)
        {
            return new TdsTptDataConnector(dataConnector, consumerOrProducer);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptDdl TptDdl(Comments comments = default)
        {
            // A node holding the single DDL keyword, with the given comments.
            return CreateTptDdl(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.DDL, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptDdl CreateTptDdl(TdsKeyword dDL)
        {
            return new TdsTptDdl(dDL);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptDefaultMacrocharset TptDefaultMacrocharset(TdsCommonMacrocharset macroCharSet, Comments comments = default)
        {
            // The DEFAULT keyword is made here, followed by the caller's macro charset node.
            return CreateTptDefaultMacrocharset(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Default, comments), macroCharSet);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptDefaultMacrocharset CreateTptDefaultMacrocharset(TdsKeyword @default, TdsCommonMacrocharset macroCharSet)
        {
            return new TdsTptDefaultMacrocharset(@default, macroCharSet);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptDefineJob TptDefineJob(Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence, TdsTptSetJobVariableSequence setJobVariableSeq = default, TdsTptUsingCharacter usingCharacter = default, TdsSingleAccess jobName = default, TdsTptDescription description = default, Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq = default, Comments comments = default)
        {
            // Only applyOrStepSequence is required, as a Choice of one apply statement or a step
            // sequence. The optional job-variable and using-character parts come before DEFINE JOB
            // in the node, even though they are later parameters. The optional job name and
            // description follow, and the schema-or-operator list sits inside the parentheses
            // ahead of the apply or step part. A null schemaOperatorSeq becomes an empty sequence,
            // so TptDefineJob(x) still has DEFINE, JOB and both parentheses around an empty list
            // and x.
            return CreateTptDefineJob(Option.New(setJobVariableSeq), Option.New(usingCharacter), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Define, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Job, comments), Option.New(jobName), Option.New(description), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), schemaOperatorSeq ?? Sequence<TdsTptSchemaOrOperator>.Empty, applyOrStepSequence, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptDefineJob CreateTptDefineJob(Option<TdsTptSetJobVariableSequence> setJobVariableSeq, Option<TdsTptUsingCharacter> usingCharacter, TdsKeyword define, TdsKeyword job, Option<TdsSingleAccess> jobName, Option<TdsTptDescription> description, TdsPunctuator lpar, Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq, Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence, TdsPunctuator rpar)
        {
            // Ten arguments go to the constructor in token order. Several of them are Options, so
            // arguments must be matched by position rather than by type when this call changes.
            return new TdsTptDefineJob(setJobVariableSeq, usingCharacter, define, job, jobName, description, lpar, schemaOperatorSeq, applyOrStepSequence, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TdsTptDefineOperator TptDefineOperator(TdsTptProducerOperatorName operatorName, Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attributeList, TdsTptDescription description = default, Comments comments = default)
        {
            // Unlike most factories here, attributeList is required. The optional description is
            // placed right after the operator name and before the operator type, and the node ends
            // with a Semicolon made here.
            return CreateTptDefineOperator(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Define, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Operator, comments), operatorName, Option.New(description), operatorType, attributeList, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments));
        }
    }
}
