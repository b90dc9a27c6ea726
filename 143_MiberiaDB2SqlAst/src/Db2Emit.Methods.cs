/*
 * Builds DB2 SQL syntax-tree nodes through paired factory methods on the Db2Emit partial class.
 * Each public method takes the parts that vary, creates any fixed keyword, punctuator or operator
 * tokens, and hands everything to an internal Create method that only calls the node constructor.
 * DB2-specific keywords come from Instance and ANSI keywords, punctuators and operators come from
 * SqlEmit.Instance. Optional parts are wrapped in Option, null sequences become the matching Empty
 * sequence, and bool? flags left null fall back to the class's per-method DefaultValue fields.
 * Where a method takes a Comments argument, the same value is passed to every token that call
 * creates.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public partial class Db2Emit : Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage keeps this method and every other attributed factory here out of
        /// code-coverage reports; it has no effect on the tree that is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2GraphicType GraphicType(
            SqlDataTypeSize? size = default,
            Db2CcsiClause? ccsiClause = default,
            Comments comments = default)
        {
            // The GRAPHIC token comes from the DB2 keyword set rather than the ANSI one, and the
            // size and CCSID clause are each wrapped in an Option so the node can hold them or
            // not.
            return CreateGraphicType(
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.GRAPHIC, comments),
                Option.New<SqlDataTypeSize>(size),
                Option.New<Db2CcsiClause>(ccsiClause));
        }

        /// <summary>
        /// Internal Create methods take tokens that are already built, so their parameter order is
        /// the node's token order; the public wrapper exists to supply the fixed tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2GraphicType CreateGraphicType(Db2Keyword gRAPHIC, Option<SqlDataTypeSize> size, Option<Db2CcsiClause> ccsiClause) 
        {
            return new Db2GraphicType(gRAPHIC, size, ccsiClause);
        }

        [ExcludeFromCodeCoverage]
        public Db2LengthUnit LengthUnit(Db2CodeunitsKeyword keyword)
        {
            // No token is added here: the codeunits keyword is supplied whole by the caller and
            // passed straight through.
            return CreateLengthUnit(keyword);
        }

        [ExcludeFromCodeCoverage]
        internal Db2LengthUnit CreateLengthUnit(Db2CodeunitsKeyword keyword) 
        {
            return new Db2LengthUnit(keyword);
        }

        [ExcludeFromCodeCoverage]
        public Db2LongDataType LongDataType(
            SqlDataType dataType,
            Comments comments = default)
        {
            // LONG is taken from the ANSI keyword set and placed before the wrapped data type,
            // giving the token order LONG then the type.
            return CreateLongDataType(
                SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Long, comments),
                dataType);
        }

        [ExcludeFromCodeCoverage]
        internal Db2LongDataType CreateLongDataType(SqlKeyword @long, SqlDataType dataType) 
        {
            return new Db2LongDataType(@long, dataType);
        }

        [ExcludeFromCodeCoverage]
        public Db2ParenthesizedTypedColumnList ParenthesizedTypedColumnList(
            Sequence<Db2Column, SqlComma>? columns = default,
            Comments comments = default)
        {
            // A null column list is replaced by Sequence.Empty, so the node always holds a
            // sequence; with no columns the result is just the two parentheses, both carrying the
            // same comments.
            return CreateParenthesizedTypedColumnList(
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                columns == null
                    ? Sequence<Db2Column, SqlComma>.Empty
                    : columns,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2ParenthesizedTypedColumnList CreateParenthesizedTypedColumnList(SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columns, SqlPunctuator rpar) 
        {
            return new Db2ParenthesizedTypedColumnList(lpar, columns, rpar);
        }

        [ExcludeFromCodeCoverage]
        public Db2RefType RefType(
            SqlName typeName,
            Comments comments = default)
        {
            // The tokens are laid out as REF, left parenthesis, type name, right parenthesis, and
            // the one comments value is attached to all three fixed tokens.
            return CreateRefType(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ref, comments),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                typeName,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2RefType CreateRefType(SqlKeyword @ref, SqlPunctuator lpar, SqlName typeName, SqlPunctuator rpar) 
        {
            return new Db2RefType(@ref, lpar, typeName, rpar);
        }

        [ExcludeFromCodeCoverage]
        public Db2RowDataType RowDataType(
            Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType,
            Comments comments = default)
        {
            // The ROW keyword is followed by whichever alternative the caller put in the Choice,
            // either a parenthesized typed column list or an anchored type; this method does not
            // inspect which one it is.
            return CreateRowDataType(
                SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Row, comments),
                rowType);
        }

        [ExcludeFromCodeCoverage]
        internal Db2RowDataType CreateRowDataType(SqlKeyword row, Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> rowType) 
        {
            return new Db2RowDataType(row, rowType);
        }

        [ExcludeFromCodeCoverage]
        public Db2SecurityLabelType SecurityLabelType(
            bool? sYSPROC = default,
            bool? dot = default,
            Comments comments = default)
        {
            // Each flag is resolved on its own: null uses its DefaultValue field, otherwise the
            // given value. They are not tied together, so SecurityLabelType(sYSPROC: true, dot:
            // false) yields SYSPROC DB2SECURITYLABEL with no dot between them; only when both
            // resolve to true is the sequence SYSPROC . DB2SECURITYLABEL.
            return CreateSecurityLabelType(
                (sYSPROC == null ? securityLabelTypeSYSPROCDefaultValue : sYSPROC.Value) ? Option.New(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SYSPROC, comments)) : Option<Db2Keyword>.Empty,
                (dot == null ? securityLabelTypeDotDefaultValue : dot.Value) ? Option.New(SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments)) : Option<SqlOperator>.Empty,
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DB2SECURITYLABEL, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2SecurityLabelType CreateSecurityLabelType(Option<Db2Keyword> sYSPROC, Option<SqlOperator> dot, Db2Keyword dB2SECURITYLABEL) 
        {
            return new Db2SecurityLabelType(sYSPROC, dot, dB2SECURITYLABEL);
        }

        [ExcludeFromCodeCoverage]
        public Db2TableTypeAnchored TableTypeAnchored(Db2AnchoredDataType anchoredType)
        {
            // The anchored type is wrapped as is; no keyword or punctuator is created, so all
            // tokens come from the argument.
            return CreateTableTypeAnchored(anchoredType);
        }

        [ExcludeFromCodeCoverage]
        internal Db2TableTypeAnchored CreateTableTypeAnchored(Db2AnchoredDataType anchoredType) 
        {
            return new Db2TableTypeAnchored(anchoredType);
        }

        [ExcludeFromCodeCoverage]
        public Db2TableTypeElementOf TableTypeElementOf(Db2ElementOf elementOf)
        {
            // Like the anchored form, this adds no tokens and only wraps the given element-of
            // node.
            return CreateTableTypeElementOf(elementOf);
        }

        [ExcludeFromCodeCoverage]
        internal Db2TableTypeElementOf CreateTableTypeElementOf(Db2ElementOf elementOf) 
        {
            return new Db2TableTypeElementOf(elementOf);
        }

        [ExcludeFromCodeCoverage]
        public Db2TableTypeName TableTypeName(SqlName name)
        {
            // Wraps the name alone, with no surrounding tokens.
            return CreateTableTypeName(name);
        }

        [ExcludeFromCodeCoverage]
        internal Db2TableTypeName CreateTableTypeName(SqlName name) 
        {
            return new Db2TableTypeName(name);
        }

        [ExcludeFromCodeCoverage]
        public Db2TypeDeclaration TypeDeclaration(
            SqlName typeName,
            SqlDataType dataType,
            Comments comments = default)
        {
            // Produces DECLARE TYPE name AS type; the AS keyword is the ANSI member spelled Aas,
            // and all three keywords share the comments value.
            return CreateTypeDeclaration(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Declare, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments),
                typeName,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                dataType);
        }

        [ExcludeFromCodeCoverage]
        internal Db2TypeDeclaration CreateTypeDeclaration(SqlKeyword declare, SqlKeyword type, SqlName typeName, SqlKeyword aas, SqlDataType dataType) 
        {
            return new Db2TypeDeclaration(declare, type, typeName, aas, dataType);
        }

        [ExcludeFromCodeCoverage]
        public Db2AllArgument AllArgument(Comments comments = default)
        {
            // The node holds only the ALL keyword from the ANSI set.
            return CreateAllArgument(
                SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.All, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2AllArgument CreateAllArgument(SqlKeyword all) 
        {
            return new Db2AllArgument(all);
        }

        [ExcludeFromCodeCoverage]
        public Db2AnalyzeTableFactor AnalyzeTableFactor(
            SqlName name,
            SqlLiteralExpr stringValue,
            Sequence<ISqlTableFactorOption>? options = default,
            Comments comments = default)
        {
            // The name comes first, before the ANALYZE_TABLE keyword, giving name ANALYZE_TABLE (
            // IMPLEMENTATION literal ) options; a null options sequence becomes Sequence.Empty so
            // the trailing options are simply absent.
            return CreateAnalyzeTableFactor(
                name,
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ANALYZE_TABLE, comments),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.IMPLEMENTATION, comments),
                stringValue,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                options == null
                    ? Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption>.Empty
                    : options);
        }

        [ExcludeFromCodeCoverage]
        internal Db2AnalyzeTableFactor CreateAnalyzeTableFactor(SqlName name, Db2Keyword aNALYZE_TABLE, SqlPunctuator lpar, Db2Keyword iMPLEMENTATION, SqlLiteralExpr stringValue, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) 
        {
            return new Db2AnalyzeTableFactor(name, aNALYZE_TABLE, lpar, iMPLEMENTATION, stringValue, rpar, options);
        }

        [ExcludeFromCodeCoverage]
        public Db2AsCorrelationName AsCorrelationName(
            bool? aas = default,
            SqlName correlationName = null,
            Db2ColumnList columnNameList = null,
            Comments comments = default)
        {
            // The AS keyword is included only when the aas flag, or its DefaultValue field when
            // null, is true; the correlation name and column list are wrapped in Option whatever
            // their value.
            return CreateAsCorrelationName(
                (aas == null ? asCorrelationNameAasDefaultValue : aas.Value) ? Option.New(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments)) : Option<SqlKeyword>.Empty,
                Option.New<SqlName>(correlationName),
                Option.New<Db2ColumnList>(columnNameList));
        }

        [ExcludeFromCodeCoverage]
        internal Db2AsCorrelationName CreateAsCorrelationName(Option<SqlKeyword> aas, Option<SqlName> correlationName, Option<Db2ColumnList> columnNameList) 
        {
            // When none of the three parts has a value, the node is built through the constructor
            // overload that takes a LocationInfo by reference, here a default one; any other
            // combination uses the three-argument overload.
            if (!aas.HasValue && !correlationName.HasValue && !columnNameList.HasValue)
            {
                var location = default(LocationInfo);
                return new Db2AsCorrelationName(aas, correlationName, columnNameList, ref location);
            }
            return new Db2AsCorrelationName(aas, correlationName, columnNameList);
        }

        [ExcludeFromCodeCoverage]
        public Db2AtomicOption AtomicOption(
            bool? not = default,
            Comments comments = default)
        {
            // An optional NOT precedes the ATOMIC keyword; with the flag null, the
            // atomicOptionNotDefaultValue field decides whether NOT is emitted.
            return CreateAtomicOption(
                (not == null ? atomicOptionNotDefaultValue : not.Value) ? Option.New(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Not, comments)) : Option<SqlKeyword>.Empty,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Atomic, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2AtomicOption CreateAtomicOption(Option<SqlKeyword> not, SqlKeyword atomic) 
        {
            return new Db2AtomicOption(not, atomic);
        }

        [ExcludeFromCodeCoverage]
        public Db2BoolStyleOption BoolStyleOption(
            Db2BoolStyleKeyword keyword,
            SqlName name)
        {
            // Both parts are supplied by the caller, so this adds no tokens and cannot attach
            // comments.
            return CreateBoolStyleOption(keyword, name);
        }

        [ExcludeFromCodeCoverage]
        internal Db2BoolStyleOption CreateBoolStyleOption(Db2BoolStyleKeyword keyword, SqlName name) 
        {
            return new Db2BoolStyleOption(keyword, name);
        }

        [ExcludeFromCodeCoverage]
        public Db2BuildMissingIndexes BuildMissingIndexes(Comments comments = default)
        {
            // BUILD comes from the ANSI keyword set while MISSING and INDEXES come from the DB2
            // set, all three sharing one comments value.
            return CreateBuildMissingIndexes(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Build, comments),
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MISSING, comments),
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INDEXES, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2BuildMissingIndexes CreateBuildMissingIndexes(SqlKeyword build, Db2Keyword mISSING, Db2Keyword iNDEXES) 
        {
            return new Db2BuildMissingIndexes(build, mISSING, iNDEXES);
        }

        [ExcludeFromCodeCoverage]
        public Db2ByRef ByRef(Comments comments = default)
        {
            // Emits the two ANSI keywords BY and REF in that order.
            return CreateByRef(
                SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.By, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ref, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2ByRef CreateByRef(SqlKeyword by, SqlKeyword @ref) 
        {
            return new Db2ByRef(by, @ref);
        }

        [ExcludeFromCodeCoverage]
        public Db2CardinalityClause CardinalityClause(
            SqlSignedNumericLiteral numericConstant,
            bool? mULTIPLIER = default,
            Comments comments = default)
        {
            // MULTIPLIER, when included, sits between CARDINALITY and the numeric constant; with
            // mULTIPLIER null the cardinalityClauseMULTIPLIERDefaultValue field decides.
            return CreateCardinalityClause(
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CARDINALITY, comments),
                (mULTIPLIER == null ? cardinalityClauseMULTIPLIERDefaultValue : mULTIPLIER.Value) ? Option.New(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MULTIPLIER, comments)) : Option<Db2Keyword>.Empty,
                numericConstant);
        }

        [ExcludeFromCodeCoverage]
        internal Db2CardinalityClause CreateCardinalityClause(Db2Keyword cARDINALITY, Option<Db2Keyword> mULTIPLIER, SqlSignedNumericLiteral numericConstant) 
        {
            return new Db2CardinalityClause(cARDINALITY, mULTIPLIER, numericConstant);
        }

        [ExcludeFromCodeCoverage]
        public Db2CardinalityOption CardinalityOption(
            SqlExpr literal,
            Comments comments = default)
        {
            // Unlike the cardinality clause, this option takes any expression and never emits
            // MULTIPLIER.
            return CreateCardinalityOption(
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CARDINALITY, comments),
                literal);
        }

        [ExcludeFromCodeCoverage]
        internal Db2CardinalityOption CreateCardinalityOption(Db2Keyword cARDINALITY, SqlExpr literal) 
        {
            return new Db2CardinalityOption(cARDINALITY, literal);
        }

        [ExcludeFromCodeCoverage]
        public Db2Column Column(SqlExpr columnName, SqlDataType columnDataType = null)
        {
            // The data type defaults to null and is wrapped in an Option, so a column can be
            // created with only its name expression.
            return CreateColumn(columnName, Option.New(columnDataType));
        }

        [ExcludeFromCodeCoverage]
        internal Db2Column CreateColumn(SqlExpr columnName, Option<SqlDataType> columnDataType) 
        {
            return new Db2Column(columnName, columnDataType);
        }

        [ExcludeFromCodeCoverage]
        public Db2ColumnDelimiterOption ColumnDelimiterOption(
            SqlExpr name,
            Comments comments = default)
        {
            // Emits the DB2 COLUMN_DELIMITER keyword followed by the caller's expression.
            return CreateColumnDelimiterOption(
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.COLUMN_DELIMITER, comments),
                name);
        }

        [ExcludeFromCodeCoverage]
        internal Db2ColumnDelimiterOption CreateColumnDelimiterOption(Db2Keyword cOLUMN_DELIMITER, SqlExpr name) 
        {
            return new Db2ColumnDelimiterOption(cOLUMN_DELIMITER, name);
        }

        [ExcludeFromCodeCoverage]
        public Db2ColumnList ColumnList(
            Sequence<Db2Column, SqlComma>? columnNames = default,
            Comments comments = default)
        {
            // Same shape as ParenthesizedTypedColumnList, with a null list becoming Sequence.Empty
            // between the parentheses, but it builds a different node type.
            return CreateColumnList(
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                columnNames == null
                    ? Sequence<Db2Column, SqlComma>.Empty
                    : columnNames,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2ColumnList CreateColumnList(SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columnNames, SqlPunctuator rpar) 
        {
            return new Db2ColumnList(lpar, columnNames, rpar);
        }

        [ExcludeFromCodeCoverage]
        public Db2CompoundStat CompoundStat(
            Db2AtomicOption atomicOption = default,
            Sequence<ISqlStatement>? statements = default,
            SqlExceptionHandlerSection exception = default,
            SqlName endLabelName = default,
            Comments comments = default)
        {
            // Laid out as BEGIN, optional atomic option, statements, optional exception section,
            // END, optional end label. The statements sequence has no separator type, and a null
            // one becomes Sequence.Empty, so an empty body yields BEGIN END.
            return CreateCompoundStat(
                SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Begin, comments),
                Option.New(atomicOption),
                statements == null
                    ? Sequence<ISqlStatement>.Empty
                    : statements,
                Option.New<SqlExceptionHandlerSection>(exception),
                SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.End_, comments),
                Option.New<SqlName>(endLabelName));
        }

        [ExcludeFromCodeCoverage]
        internal Db2CompoundStat CreateCompoundStat(SqlKeyword begin, Option<Db2AtomicOption> atomicOption, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName) 
        {
            return new Db2CompoundStat(begin, atomicOption, statements, exception, end_, endLabelName);
        }

        [ExcludeFromCodeCoverage]
        public Db2CompressOption CompressOption(
            Db2CompressOptionKeyword optionValue,
            Comments comments = default)
        {
            // The option value is passed through unchanged as a keyword node, so only COMPRESS
            // receives the comments.
            return CreateCompressOption(
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.COMPRESS, comments),
                optionValue);
        }

        [ExcludeFromCodeCoverage]
        internal Db2CompressOption CreateCompressOption(Db2Keyword cOMPRESS, Db2CompressOptionKeyword optionValue) 
        {
            return new Db2CompressOption(cOMPRESS, optionValue);
        }

        [ExcludeFromCodeCoverage]
        public Db2ConditionInformation ConditionInformation(
            SqlLiteral literal,
            Sequence<Db2ConditionInformationItem, SqlComma>? seqValue = default,
            Comments comments = default)
        {
            // The ANSI EXCEPTION keyword is followed by the literal and then the comma-separated
            // items; a null item sequence becomes Sequence.Empty.
            return CreateConditionInformation(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exception, comments),
                literal,
                seqValue == null
                    ? Sequence<Db2ConditionInformationItem, SqlComma>.Empty
                    : seqValue);
        }

        [ExcludeFromCodeCoverage]
        internal Db2ConditionInformation CreateConditionInformation(SqlKeyword exception, SqlLiteral literal, Sequence<Db2ConditionInformationItem, SqlComma> seqValue) 
        {
            return new Db2ConditionInformation(exception, literal, seqValue);
        }

        [ExcludeFromCodeCoverage]
        public Db2ConditionInformationItem ConditionInformationItem(
            SqlName variableName,
            ConditionInformationKeyword keyword,
            Comments comments = default)
        {
            // The result reads variable = keyword; the enum value is turned into a token by
            // Instance.ConditionInformationKeyword so that it also carries the comments.
            return CreateConditionInformationItem(
                variableName,
                SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Equal, comments),
                Instance.ConditionInformationKeyword(keyword, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2ConditionInformationItem CreateConditionInformationItem(SqlName variableName, SqlOperator equal, Db2ConditionInformationKeyword keyword) 
        {
            return new Db2ConditionInformationItem(variableName, equal, keyword);
        }

        [ExcludeFromCodeCoverage]
        public Db2ContainerOption ContainerOption(SqlFunctionExpr container)
        {
            // The container function expression is wrapped with no added tokens.
            return CreateContainerOption(container);
        }

        [ExcludeFromCodeCoverage]
        internal Db2ContainerOption CreateContainerOption(SqlFunctionExpr container) 
        {
            return new Db2ContainerOption(container);
        }

        [ExcludeFromCodeCoverage]
        public Db2ContinueHandler ContinueHandler(
            Sequence<Db2SpecificContinueValue, SqlComma>? conditionValue = default,
            bool? within = default,
            Comments comments = default)
        {
            // Emits RETURN DATA UNTIL, then the comma-separated values (Sequence.Empty when null),
            // then WITHIN only when the flag or continueHandlerWithinDefaultValue resolves to
            // true; WITHIN therefore always comes after the list.
            return CreateContinueHandler(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Return, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Until, comments),
                conditionValue == null
                    ? Sequence<Db2SpecificContinueValue, SqlComma>.Empty
                    : conditionValue,
                (within == null ? continueHandlerWithinDefaultValue : within.Value) ? Option.New(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Within, comments)) : Option<SqlKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal Db2ContinueHandler CreateContinueHandler(SqlKeyword @return, SqlKeyword data, SqlKeyword until, Sequence<Db2SpecificContinueValue, SqlComma> conditionValue, Option<SqlKeyword> within) 
        {
            return new Db2ContinueHandler(@return, data, until, conditionValue, within);
        }

        [ExcludeFromCodeCoverage]
        public Db2CrInStringOption CrInStringOption(
            OnOffModeKeyword value,
            Comments comments = default)
        {
            // The ON/OFF enum value is converted to a DB2 token by Instance.OnOffModeKeyword, so
            // both the CRINSTRING keyword and the value token carry the comments.
            return CreateCrInStringOption(
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CRINSTRING, comments),
                Instance.OnOffModeKeyword(value, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2CrInStringOption CreateCrInStringOption(Db2Keyword cRINSTRING, Db2OnOffModeKeyword value) 
        {
            return new Db2CrInStringOption(cRINSTRING, value);
        }

        [ExcludeFromCodeCoverage]
        public Db2CtrlCharsOption CtrlCharsOption(
            OnOffModeKeyword value,
            Comments comments = default)
        {
            // Built the same way as CrInStringOption, with CTRLCHARS as the leading keyword and
            // the converted ON/OFF token after it.
            return CreateCtrlCharsOption(
                Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CTRLCHARS, comments),
                Instance.OnOffModeKeyword(value, comments));
        }

        [ExcludeFromCodeCoverage]
        internal Db2CtrlCharsOption CreateCtrlCharsOption(Db2Keyword cTRLCHARS, Db2OnOffModeKeyword value) 
        {
            // Like the other Create methods, this only forwards its arguments to the node
            // constructor in the order they were received.
            return new Db2CtrlCharsOption(cTRLCHARS, value);
        }
    }
}
