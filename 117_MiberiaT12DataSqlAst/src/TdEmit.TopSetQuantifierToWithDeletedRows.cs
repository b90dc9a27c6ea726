using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using SqlFactory = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Main emitter implementation for the Target Platform-T12Data SQL Language SQL schema.
    /// </summary>
    public partial class TdEmit : Emit
    {
        #region Element functions

        /// <summary>
        /// Produce a instance of <see cref="TdTopSetQuantifier"/> according the values of the parameters.  
        /// </summary>
        /// <param name="value">An instance of <see cref="TdTopSetValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="percent">Default value = <see cref="topSetQuantifierPercentDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdTopSetQuantifier TopSetQuantifier(TdTopSetValue value, bool? percent = null, Comments comments = null)
        {
            // When percent is null, topSetQuantifierPercentDefaultValue decides whether a PERCENT
            // keyword is emitted; passing false always leaves the option empty, even if the
            // default is true.
            return CreateTopSetQuantifier(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Top, comments),
                value,
                (percent == null ? topSetQuantifierPercentDefaultValue : percent.Value) ? SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Percent, comments)
                : Option<SqlKeyword>.Empty
            );
        }

        /// <summary>
        /// The internal creators below do no defaulting of their own; callers must pass empty
        /// options or sequences themselves rather than null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTopSetQuantifier CreateTopSetQuantifier(TdKeyword top, TdTopSetValue value, Option<SqlKeyword> percent)
        {
            return new TdTopSetQuantifier(
                top,
                value,
                percent
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdTopSetValueHostParameter"/> according the values of the parameters.  
        /// </summary>
        /// <param name="value">An instance of <see cref="SqlHostParameterName"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        [ExcludeFromCodeCoverage]
        public TdTopSetValueHostParameter TopSetValueHostParameter(SqlHostParameterName value)
        {
            return CreateTopSetValueHostParameter(
                value
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdTopSetValueHostParameter CreateTopSetValueHostParameter(SqlHostParameterName value)
        {
            return new TdTopSetValueHostParameter(
                value
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdTopSetValueLiteralExpr"/> according the values of the parameters.  
        /// </summary>
        /// <param name="value"></param>
        [ExcludeFromCodeCoverage]
        public TdTopSetValueLiteralExpr TopSetValueLiteralExpr(SqlLiteralExpr value)
        {
            return CreateTopSetValueLiteralExpr(
                value
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdTopSetValueLiteralExpr CreateTopSetValueLiteralExpr(SqlLiteralExpr value)
        {
            return new TdTopSetValueLiteralExpr(
                value
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdTrimOperands"/> according the values of the parameters.  
        /// </summary>
        /// <param name="specification">Default value = <see cref="Option<SqlTrimOperandsSpec>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="charset">Default value = <see cref="Option<TdCharacterSetKeyword>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="source">Defined in {Terminal.Name} and mapped in this {Nonterminal.Name}.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdTrimOperands TrimOperands(SqlExpr source, SqlTrimOperandsSpec specification = null, CharacterSetKeyword? charset = null, Comments comments = null)
        {
            return CreateTrimOperands(
                Option.New(specification),
                charset == null ? Option<TdCharacterSetKeyword>.Empty : Instance.CharacterSetKeyword(charset.Value, comments),
                source
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdTrimOperands CreateTrimOperands(Option<SqlTrimOperandsSpec> specification, Option<TdCharacterSetKeyword> charset, SqlExpr source)
        {
            return new TdTrimOperands(
                specification,
                charset,
                source
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUnicodeCharacterName"/> according the values of the parameters.  
        /// </summary>
        /// <param name="name"></param>
        /// <param name="escapeSpecifier"></param>
        [ExcludeFromCodeCoverage]
        public TdUnicodeCharacterName UnicodeCharacterName(SqlIdent name, SqlUnicodeEscapeSpecifier escapeSpecifier)
        {
            return CreateUnicodeCharacterName(
                name,
                escapeSpecifier
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUnicodeCharacterName CreateUnicodeCharacterName(SqlIdent name, SqlUnicodeEscapeSpecifier escapeSpecifier)
        {
            return new TdUnicodeCharacterName(
                name,
                escapeSpecifier
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUnicodeConcatenation"/> according the values of the parameters.  
        /// </summary>
        /// <param name="values">Repeatable, default value = <see cref="Sequence<SqlExpr>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="escapeSpecifier"></param>
        [ExcludeFromCodeCoverage]
        public TdUnicodeConcatenation UnicodeConcatenation(SqlUnicodeEscapeSpecifier escapeSpecifier, Sequence<SqlExpr> values = null)
        {
            return CreateUnicodeConcatenation(
                values == null ? Sequence<SqlExpr>.Empty : values,
                escapeSpecifier
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUnicodeConcatenation CreateUnicodeConcatenation(Sequence<SqlExpr> values, SqlUnicodeEscapeSpecifier escapeSpecifier)
        {
            return new TdUnicodeConcatenation(
                values,
                escapeSpecifier
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUnPivotInAsLiteral"/> according the values of the parameters.  
        /// </summary>
        /// <param name="literal">Defined in {Terminal.Name} and mapped in this {Nonterminal.Name}.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdUnPivotInAsLiteral UnPivotInAsLiteral(SqlLiteral literal, Comments comments = null)
        {
            return CreateUnPivotInAsLiteral(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                literal
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUnPivotInAsLiteral CreateUnPivotInAsLiteral(SqlKeyword aas, SqlLiteral literal)
        {
            return new TdUnPivotInAsLiteral(
                aas,
                literal
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUnpivotInItem"/> according the values of the parameters.  
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="asLiteral">Default value = <see cref="Option<TdUnPivotInAsLiteral>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        [ExcludeFromCodeCoverage]
        public TdUnpivotInItem UnpivotInItem(Choice<SqlName, SqlColumnNameList> columns, TdUnPivotInAsLiteral asLiteral = null)
        {
            return CreateUnpivotInItem(
                columns,
                Option.New(asLiteral)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUnpivotInItem CreateUnpivotInItem(Choice<SqlName, SqlColumnNameList> columns, Option<TdUnPivotInAsLiteral> asLiteral)
        {
            return new TdUnpivotInItem(
                columns,
                asLiteral
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUsingNameValues"/> according the values of the parameters.  
        /// </summary>
        /// <param name="usingSpecs">Repeatable, default value = <see cref="Sequence<TdUsingSpec>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdUsingNameValues UsingNameValues(Sequence<TdUsingSpec> usingSpecs = null, Comments comments = null)
        {
            return CreateUsingNameValues(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                usingSpecs == null ? Sequence<TdUsingSpec>.Empty : usingSpecs
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUsingNameValues CreateUsingNameValues(SqlKeyword @using, Sequence<TdUsingSpec> usingSpecs)
        {
            return new TdUsingNameValues(
                @using,
                usingSpecs
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUsingRequestModifier"/> according the values of the parameters.  
        /// </summary>
        /// <param name="lpar">Default value = <see cref="usingRequestModifierLparDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="columnElements">Repeatable, default value = <see cref="Sequence<TdUsingRequestModifierColumn, Miberia.AnsiSql.AST.SqlComma>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="rpar">Default value = <see cref="usingRequestModifierRparDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="statementRequest">Repeatable, default value = <see cref="Sequence<ISqlStatement, Miberia.AnsiSql.AST.SqlSemiColon>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdUsingRequestModifier UsingRequestModifier(bool? lpar = null, Sequence<TdUsingRequestModifierColumn, Miberia.AnsiSql.AST.SqlComma> columnElements = null, bool? rpar = null, Sequence<ISqlStatement, Miberia.AnsiSql.AST.SqlSemiColon> statementRequest = null, Comments comments = null)
        {
            return CreateUsingRequestModifier(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                (lpar == null ? usingRequestModifierLparDefaultValue : lpar.Value) ? SqlFactory.Instance.Punctuator(Punctuator.Lpar, comments)
                : Option<SqlPunctuator>.Empty,
                columnElements == null ? Sequence<TdUsingRequestModifierColumn, Miberia.AnsiSql.AST.SqlComma>.Empty : columnElements,
                (rpar == null ? usingRequestModifierRparDefaultValue : rpar.Value) ? SqlFactory.Instance.Punctuator(Punctuator.Rpar, comments)
                : Option<SqlPunctuator>.Empty,
                statementRequest == null ? Sequence<ISqlStatement, Miberia.AnsiSql.AST.SqlSemiColon>.Empty : statementRequest
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUsingRequestModifier CreateUsingRequestModifier(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<TdUsingRequestModifierColumn, Miberia.AnsiSql.AST.SqlComma> columnElements, Option<SqlPunctuator> rpar, Sequence<ISqlStatement, Miberia.AnsiSql.AST.SqlSemiColon> statementRequest)
        {
            return new TdUsingRequestModifier(
                @using,
                lpar,
                columnElements,
                rpar,
                statementRequest
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUsingRequestModifierColumn"/> according the values of the parameters.  
        /// </summary>
        /// <param name="name"></param>
        /// <param name="lpar">Default value = <see cref="usingRequestModifierColumnLparDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="dataType"></param>
        /// <param name="rpar">Default value = <see cref="usingRequestModifierColumnRparDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="attributes">Repeatable, default value = <see cref="Sequence<TdDataTypeAttribute>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="asDefferredLocator">Default value = <see cref="Option<TdAsDeferredLocator>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdUsingRequestModifierColumn UsingRequestModifierColumn(SqlName name, SqlDataType dataType, bool? lpar = null, bool? rpar = null, Sequence<TdDataTypeAttribute> attributes = null, TdAsDeferredLocator asDefferredLocator = null, Comments comments = null)
        {
            return CreateUsingRequestModifierColumn(
                name,
                (lpar == null ? usingRequestModifierColumnLparDefaultValue : lpar.Value) ? SqlFactory.Instance.Punctuator(Punctuator.Lpar, comments)
                : Option<SqlPunctuator>.Empty,
                dataType,
                (rpar == null ? usingRequestModifierColumnRparDefaultValue : rpar.Value) ? SqlFactory.Instance.Punctuator(Punctuator.Rpar, comments)
                : Option<SqlPunctuator>.Empty,
                attributes == null ? Sequence<TdDataTypeAttribute>.Empty : attributes,
                Option.New(asDefferredLocator)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUsingRequestModifierColumn CreateUsingRequestModifierColumn(SqlName name, Option<SqlPunctuator> lpar, SqlDataType dataType, Option<SqlPunctuator> rpar, Sequence<TdDataTypeAttribute> attributes, Option<TdAsDeferredLocator> asDefferredLocator)
        {
            return new TdUsingRequestModifierColumn(
                name,
                lpar,
                dataType,
                rpar,
                attributes,
                asDefferredLocator
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdUsingSpec"/> according the values of the parameters.  
        /// </summary>
        /// <param name="name"></param>
        /// <param name="expressionList">Repeatable, default value = <see cref="Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdUsingSpec UsingSpec(SqlName name, Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> expressionList = null, Comments comments = null)
        {
            return CreateUsingSpec(
                name,
                SqlFactory.Instance.Punctuator(Punctuator.Lpar, comments),
                expressionList == null ? Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty : expressionList,
                SqlFactory.Instance.Punctuator(Punctuator.Rpar, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdUsingSpec CreateUsingSpec(SqlName name, SqlPunctuator lpar, Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> expressionList, SqlPunctuator rpar)
        {
            return new TdUsingSpec(
                name,
                lpar,
                expressionList,
                rpar
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdValidTime"/> according the values of the parameters.  
        /// </summary>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdValidTime ValidTime(Comments comments = null)
        {
            return CreateValidTime(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.ValidTime, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdValidTime CreateValidTime(TdKeyword validTime)
        {
            return new TdValidTime(
                validTime
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdTransactionTime"/> according the values of the parameters.  
        /// </summary>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdTransactionTime TransactionTime(Comments comments = null)
        {
            return CreateTransactionTime(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Transactiontime, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdTransactionTime CreateTransactionTime(TdKeyword transactiontime)
        {
            return new TdTransactionTime(
                transactiontime
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdSystemTime"/> according the values of the parameters.  
        /// </summary>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdSystemTime SystemTime(Comments comments = null)
        {
            return CreateSystemTime(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Systemtime, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdSystemTime CreateSystemTime(TdKeyword systemtime)
        {
            return new TdSystemTime(
                systemtime
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdValues"/> according the values of the parameters.  
        /// </summary>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdValues Values(Comments comments = null)
        {
            return CreateValues(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdValues CreateValues(SqlKeyword values)
        {
            return new TdValues(
                values
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdHash"/> according the values of the parameters.  
        /// </summary>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdHash Hash(Comments comments = null)
        {
            return CreateHash(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hash, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdHash CreateHash(SqlKeyword hash)
        {
            return new TdHash(
                hash
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdValuesSequence"/> according the values of the parameters.  
        /// </summary>
        /// <param name="sequenced">Default value = <see cref="valuesSequenceSequencedDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdValuesSequence ValuesSequence(bool? sequenced = null, Comments comments = null)
        {
            // VALUES comes from the shared ANSI keyword set, while SEQUENCED comes from this
            // dialect's own keywords.
            return CreateValuesSequence(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments),
                (sequenced == null ? valuesSequenceSequencedDefaultValue : sequenced.Value) ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Sequenced, comments)
                : Option<TdKeyword>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdValuesSequence CreateValuesSequence(SqlKeyword values, Option<TdKeyword> sequenced)
        {
            return new TdValuesSequence(
                values,
                sequenced
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdVersionChar"/> according the values of the parameters.  
        /// </summary>
        /// <param name="versionChar"></param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdVersionChar VersionChar(SqlExpr versionChar, Comments comments = null)
        {
            return CreateVersionChar(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Version, comments),
                versionChar
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdVersionChar CreateVersionChar(SqlKeyword version, SqlExpr versionChar)
        {
            return new TdVersionChar(
                version,
                versionChar
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdVolatileTableScope"/> according the values of the parameters.  
        /// </summary>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdVolatileTableScope VolatileTableScope(Comments comments = null)
        {
            return CreateVolatileTableScope(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Volatile, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdVolatileTableScope CreateVolatileTableScope(SqlKeyword @volatile)
        {
            return new TdVolatileTableScope(
                @volatile
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdWhenElse"/> according the values of the parameters.  
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="thenList">Repeatable, default value = <see cref="Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="additionalWhen">Repeatable, default value = <see cref="Sequence<TdSampleWhen>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="else">Default value = <see cref="whenElseElseDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="elseList">Repeatable, default value = <see cref="Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdWhenElse WhenElse(SqlExpr condition, Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> thenList = null, Sequence<TdSampleWhen> additionalWhen = null, bool? @else = null, Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> elseList = null, Comments comments = null)
        {
            return CreateWhenElse(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments),
                condition,
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then, comments),
                thenList == null ? Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty : thenList,
                additionalWhen == null ? Sequence<TdSampleWhen>.Empty : additionalWhen,
                (@else == null ? whenElseElseDefaultValue : @else.Value) ? SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Else, comments)
                : Option<SqlKeyword>.Empty,
                elseList == null ? Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty : elseList,
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdWhenElse CreateWhenElse(SqlKeyword @when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> thenList, Sequence<TdSampleWhen> additionalWhen, Option<SqlKeyword> @else, Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> elseList, SqlKeyword end_)
        {
            return new TdWhenElse(
                @when,
                condition,
                then,
                thenList,
                additionalWhen,
                @else,
                elseList,
                end_
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdWindowOrderBy"/> according the values of the parameters.  
        /// </summary>
        /// <param name="columns">Repeatable, default value = <see cref="Sequence<SqlOrderByValue, Miberia.AnsiSql.AST.SqlComma>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="reset">Default value = <see cref="windowOrderByResetDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="when">Default value = <see cref="windowOrderByWhenDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="expression">Default value = <see cref="Option<SqlExpr>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdWindowOrderBy WindowOrderBy(Sequence<SqlOrderByValue, Miberia.AnsiSql.AST.SqlComma> columns = null, bool? reset = null, bool? when = null, SqlExpr expression = null, Comments comments = null)
        {
            return CreateWindowOrderBy(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments),
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                columns == null ? Sequence<SqlOrderByValue, Miberia.AnsiSql.AST.SqlComma>.Empty : columns,
                (reset == null ? windowOrderByResetDefaultValue : reset.Value) ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Reset, comments)
                : Option<TdKeyword>.Empty,
                (when == null ? windowOrderByWhenDefaultValue : when.Value) ? SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments)
                : Option<SqlKeyword>.Empty,
                Option.New(expression)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdWindowOrderBy CreateWindowOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, Miberia.AnsiSql.AST.SqlComma> columns, Option<TdKeyword> reset, Option<SqlKeyword> when, Option<SqlExpr> expression)
        {
            return new TdWindowOrderBy(
                order,
                by,
                columns,
                reset,
                when,
                expression
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdWindowSpecification"/> according the values of the parameters.  
        /// </summary>
        /// <param name="existingWindowName">Default value = <see cref="Option<SqlName>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="partitionClause"></param>
        /// <param name="orderByClause"></param>
        /// <param name="withTies">Default value = <see cref="Option<SqlWithTies>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="frameClause">Default value = <see cref="Option<SqlWindowFrameClause>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdWindowSpecification WindowSpecification(SqlName existingWindowName = null, ISqlWindowPartitioning partitionClause = null, ISqlWindowOrdering orderByClause = null, SqlWithTies withTies = null, SqlWindowFrameClause frameClause = null, Comments comments = null)
        {
            return CreateWindowSpecification(
                SqlFactory.Instance.Punctuator(Punctuator.Lpar, comments),
                Option.New(existingWindowName),
                Option.New(partitionClause),
                Option.New(orderByClause),
                Option.New(withTies),
                Option.New(frameClause),
                SqlFactory.Instance.Punctuator(Punctuator.Rpar, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdWindowSpecification CreateWindowSpecification(SqlPunctuator lpar, Option<SqlName> existingWindowName, Option<ISqlWindowPartitioning> partitionClause, Option<ISqlWindowOrdering> orderByClause, Option<SqlWithTies> withTies, Option<SqlWindowFrameClause> frameClause, SqlPunctuator rpar)
        {
            return new TdWindowSpecification(
                lpar,
                existingWindowName,
                partitionClause,
                orderByClause,
                withTies,
                frameClause,
                rpar
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdWithClause"/> according the values of the parameters.  
        /// </summary>
        /// <param name="expr1">Repeatable, default value = <see cref="Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="by">Default value = <see cref="withClauseByDefaultValue"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="columns">Repeatable, default value = <see cref="Sequence<SqlOrderDirection, Miberia.AnsiSql.AST.SqlComma>.Empty"/>.<br/>Element of the {Production.Name} nonterminal.</param>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdWithClause WithClause(Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr1 = null, bool? by = null, Sequence<SqlOrderDirection, Miberia.AnsiSql.AST.SqlComma> columns = null, Comments comments = null)
        {
            return CreateWithClause(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                expr1 == null ? Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty : expr1,
                (by == null ? withClauseByDefaultValue : by.Value) ? SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments)
                : Option<SqlKeyword>.Empty,
                columns == null ? Sequence<SqlOrderDirection, Miberia.AnsiSql.AST.SqlComma>.Empty : columns
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdWithClause CreateWithClause(SqlKeyword @with, Sequence<SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr1, Option<SqlKeyword> by, Sequence<SqlOrderDirection, Miberia.AnsiSql.AST.SqlComma> columns)
        {
            return new TdWithClause(
                @with,
                expr1,
                by,
                columns
            );
        }

        /// <summary>
        /// Produce a instance of <see cref="TdWithDeletedRows"/> according the values of the parameters.  
        /// </summary>
        /// <param name="comments">Comment or trivia to include in the current element.</param>
        [ExcludeFromCodeCoverage]
        public TdWithDeletedRows WithDeletedRows(Comments comments = null)
        {
            return CreateWithDeletedRows(
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Deleted, comments),
                SqlFactory.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal TdWithDeletedRows CreateWithDeletedRows(SqlKeyword @with, TdKeyword deleted, SqlKeyword rows)
        {
            return new TdWithDeletedRows(
                @with,
                deleted,
                rows
            );
        }
        #endregion
    }
}
