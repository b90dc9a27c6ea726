/*
 * Builds syntax-tree nodes for several SQL forms: DELETE, GET DIAGNOSTICS, SIGNAL and RESIGNAL,
 * PREPARE and DEALLOCATE, dynamic SQL variable references, EXECUTE, row value lists, arrays, CASE,
 * CAST and SUBSTRING. Each construct has a public method that creates its fixed keywords and
 * punctuators through Instance, using the caller's comments, and fills in defaults for any parts
 * left out. It then calls an internal Create method that only hands the finished parts to the
 * node's constructor. An omitted sequence becomes the matching empty sequence, and an omitted
 * single part is wrapped with Option.New. A nullable bool switches an optional keyword on or off,
 * falling back to a per-construct default field when left null.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit : Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage is on every method in this file, so coverage tools skip all of
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDeleteStatement DeleteStatement(SqlFromClause fromClause = null, SqlWhereClause where = null, SqlUsing @using = null, Zenletia.Common.AST.Comments comments = default)
        {
            // Only the DELETE keyword is created here, and it carries the comments argument. FROM,
            // WHERE and USING are each optional and are passed to Option.New without any null
            // check here.
            return CreateDeleteStatement(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments),
                Zenletia.Common.AST.Option.New<SqlFromClause>(fromClause),
                Zenletia.Common.AST.Option.New<SqlWhereClause>(where),
                Zenletia.Common.AST.Option.New<SqlUsing>(@using));
        }

        /// <summary>
        /// This internal counterpart takes every part already built, keyword included, so code in
        /// the same assembly can supply its own tokens instead of the public defaults. Every public
        /// method below pairs with a Create method in the same way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDeleteStatement CreateDeleteStatement(SqlKeyword delete, Zenletia.Common.AST.Option<SqlFromClause> fromClause, Zenletia.Common.AST.Option<SqlWhereClause> where, Zenletia.Common.AST.Option<SqlUsing> @using)
        {
            return new SqlDeleteStatement(delete, fromClause, where, @using);
        }

        [ExcludeFromCodeCoverage]
        public SqlConditionInformation ConditionInformation(SqlSimpleValueSpecification conditionNumber, SqlInformationItem item, Zenletia.Common.AST.Comments comments = default)
        {
            // CONDITION is the only token made here. The condition number and the information item
            // are passed through unchanged, and neither is checked for null here.
            return CreateConditionInformation(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Condition, comments),
                conditionNumber,
                item);
        }

        [ExcludeFromCodeCoverage]
        internal SqlConditionInformation CreateConditionInformation(SqlKeyword condition, SqlSimpleValueSpecification conditionNumber, SqlInformationItem item)
        {
            return new SqlConditionInformation(condition, conditionNumber, item);
        }

        [ExcludeFromCodeCoverage]
        public SqlConditionName ConditionName(SqlName conditionName)
        {
            // No token is added and no comments parameter exists: the name node is wrapped exactly
            // as given.
            return CreateConditionName(conditionName);
        }

        [ExcludeFromCodeCoverage]
        internal SqlConditionName CreateConditionName(SqlName conditionName)
        {
            return new SqlConditionName(conditionName);
        }

        [ExcludeFromCodeCoverage]
        public SqlConditionSqlState ConditionSqlState(SqlErrorStateCondition stateCode)
        {
            // This works the same way as ConditionName, here for an error state code, again
            // without any added keyword.
            return CreateConditionSqlState(stateCode);
        }

        [ExcludeFromCodeCoverage]
        internal SqlConditionSqlState CreateConditionSqlState(SqlErrorStateCondition stateCode)
        {
            return new SqlConditionSqlState(stateCode);
        }

        [ExcludeFromCodeCoverage]
        public SqlGetDiagnosticsException GetDiagnosticsException(SqlSimpleValueSpecification conditionNumber, SqlInformationItem informationItem, Zenletia.Common.AST.Comments comments = default)
        {
            // Builds the EXCEPTION form of a diagnostics item. The EXCEPTION keyword, the
            // condition number and one information item reach the constructor in that order.
            return CreateGetDiagnosticsException(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exception, comments),
                conditionNumber,
                informationItem);
        }

        [ExcludeFromCodeCoverage]
        internal SqlGetDiagnosticsException CreateGetDiagnosticsException(SqlKeyword exception, SqlSimpleValueSpecification conditionNumber, SqlInformationItem informationItem)
        {
            return new SqlGetDiagnosticsException(exception, conditionNumber, informationItem);
        }

        [ExcludeFromCodeCoverage]
        public SqlGetDiagnosticsStatement GetDiagnosticsStatement(bool? current = null, Zenletia.Common.AST.Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation = null, Zenletia.Common.AST.Comments comments = default)
        {
            // CURRENT is optional. When current is null,
            // getDiagnosticsStatementCurrentDefaultValue decides; otherwise the passed value does.
            // For example, current: true gives an Option holding CURRENT, so the output is GET
            // CURRENT DIAGNOSTICS, and current: false gives an empty Option, so the output is GET
            // DIAGNOSTICS, whatever the field holds. The cast to Option<SqlKeyword> gives both
            // arms of the conditional one type. GET, CURRENT and DIAGNOSTICS all receive the same
            // comments, and a null information list becomes the empty comma-separated sequence.
            return CreateGetDiagnosticsStatement(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Get, comments),
                (current == null ? this.getDiagnosticsStatementCurrentDefaultValue : current.Value) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Diagnostics, comments),
                diagnosticsInformation is null ? Zenletia.Common.AST.Sequence<SqlDiagnosticsInformation, SqlComma>.Empty : diagnosticsInformation);
        }

        /// <summary>
        /// The current Option sits between the GET and DIAGNOSTICS keywords, matching their order
        /// in the statement text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGetDiagnosticsStatement CreateGetDiagnosticsStatement(SqlKeyword get, Zenletia.Common.AST.Option<SqlKeyword> current, SqlKeyword diagnostics, Zenletia.Common.AST.Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation)
        {
            return new SqlGetDiagnosticsStatement(get, current, diagnostics, diagnosticsInformation);
        }

        [ExcludeFromCodeCoverage]
        public SqlInformationItem InformationItem(SqlSimpleValueSpecification left, SqlAssignEqual equals, SqlName right)
        {
            // Unlike SignalConditionInformationItem, the equals token here comes from the caller
            // as an SqlAssignEqual rather than being created, so this method takes no comments.
            // The left side is a value specification and the right side is a name.
            return CreateInformationItem(left, equals, right);
        }

        [ExcludeFromCodeCoverage]
        internal SqlInformationItem CreateInformationItem(SqlSimpleValueSpecification left, SqlAssignEqual equals, SqlName right)
        {
            return new SqlInformationItem(left, equals, right);
        }

        [ExcludeFromCodeCoverage]
        public SqlResignal Resignal(SqlConditionNameOrSqlState conditionNameOrSqlState = null, SqlSignalSet signalSet = null, Zenletia.Common.AST.Comments comments = default)
        {
            // Both parts after RESIGNAL are optional and each is wrapped with Option.New, so
            // Resignal() with no arguments still produces the RESIGNAL keyword.
            return CreateResignal(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Resignal, comments),
                Zenletia.Common.AST.Option.New<SqlConditionNameOrSqlState>(conditionNameOrSqlState),
                Zenletia.Common.AST.Option.New<SqlSignalSet>(signalSet));
        }

        [ExcludeFromCodeCoverage]
        internal SqlResignal CreateResignal(SqlKeyword resignal, Zenletia.Common.AST.Option<SqlConditionNameOrSqlState> conditionNameOrSqlState, Zenletia.Common.AST.Option<SqlSignalSet> signalSet)
        {
            return new SqlResignal(resignal, conditionNameOrSqlState, signalSet);
        }

        [ExcludeFromCodeCoverage]
        public SqlSignal Signal(SqlConditionNameOrSqlState condition, SqlSignalSet signalSet = null, Zenletia.Common.AST.Comments comments = default)
        {
            // The condition is required and passed straight through, while the SET part is
            // optional; in Resignal the condition may also be left out.
            return CreateSignal(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Signal, comments),
                condition,
                Zenletia.Common.AST.Option.New<SqlSignalSet>(signalSet));
        }

        [ExcludeFromCodeCoverage]
        internal SqlSignal CreateSignal(SqlKeyword signal, SqlConditionNameOrSqlState condition, Zenletia.Common.AST.Option<SqlSignalSet> signalSet)
        {
            return new SqlSignal(signal, condition, signalSet);
        }

        [ExcludeFromCodeCoverage]
        public SqlSignalConditionInformationItem SignalConditionInformationItem(SqlDiagnosticsExceptionKeyword left, SqlExpr right, Zenletia.Common.AST.Comments comments = default)
        {
            // The equals sign is created here as Operator.Equals with the caller's comments, so it
            // is an SqlOperator and not the SqlAssignEqual used by InformationItem. The right side
            // may be any expression.
            return CreateSignalConditionInformationItem(
                left,
                Instance.Operator(Miberia.AnsiSql.AST.Operator.Equals, comments),
                right);
        }

        [ExcludeFromCodeCoverage]
        internal SqlSignalConditionInformationItem CreateSignalConditionInformationItem(SqlDiagnosticsExceptionKeyword left, SqlOperator equals, SqlExpr right)
        {
            return new SqlSignalConditionInformationItem(left, equals, right);
        }

        [ExcludeFromCodeCoverage]
        public SqlSignalSet SignalSet(Zenletia.Common.AST.Sequence<SqlSignalConditionInformationItem, SqlComma> items = null, Zenletia.Common.AST.Comments comments = default)
        {
            // SET is always created, even when items is null and the empty sequence is used, so
            // SignalSet() with no arguments gives a SET keyword with no items.
            return CreateSignalSet(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                items is null ? Zenletia.Common.AST.Sequence<SqlSignalConditionInformationItem, SqlComma>.Empty : items);
        }

        [ExcludeFromCodeCoverage]
        internal SqlSignalSet CreateSignalSet(SqlKeyword set, Zenletia.Common.AST.Sequence<SqlSignalConditionInformationItem, SqlComma> items)
        {
            return new SqlSignalSet(set, items);
        }

        [ExcludeFromCodeCoverage]
        public SqlDeallocatePrepared DeallocatePrepared(bool? prepare = null, SqlName name = null, Zenletia.Common.AST.Comments comments = default)
        {
            // DEALLOCATE is always made. PREPARE is added according to the prepare flag or, when
            // that is null, deallocatePreparedPrepareDefaultValue. The name is wrapped with
            // Option.New, so the statement can be built with neither part.
            return CreateDeallocatePrepared(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Deallocate, comments),
                (prepare == null ? this.deallocatePreparedPrepareDefaultValue : prepare.Value) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Prepare, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
                Zenletia.Common.AST.Option.New<SqlName>(name));
        }

        [ExcludeFromCodeCoverage]
        internal SqlDeallocatePrepared CreateDeallocatePrepared(SqlKeyword deallocate, Zenletia.Common.AST.Option<SqlKeyword> prepare, Zenletia.Common.AST.Option<SqlName> name)
        {
            return new SqlDeallocatePrepared(deallocate, prepare, name);
        }

        [ExcludeFromCodeCoverage]
        public SqlPrepareStatement PrepareStatement(SqlName statementName, bool? from = null, SqlStatementVariable statementVariable = null, Zenletia.Common.AST.Comments comments = default)
        {
            // PREPARE and the statement name are required. The FROM keyword follows the from flag
            // or, when that is null, prepareStatementFromDefaultValue. The statement variable is
            // wrapped on its own, so the flag and the variable are set independently of each other
            // here.
            return CreatePrepareStatement(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Prepare, comments),
                statementName,
                (from == null ? this.prepareStatementFromDefaultValue : from.Value) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
                Zenletia.Common.AST.Option.New<SqlStatementVariable>(statementVariable));
        }

        [ExcludeFromCodeCoverage]
        internal SqlPrepareStatement CreatePrepareStatement(SqlKeyword prepare, SqlName statementName, Zenletia.Common.AST.Option<SqlKeyword> from, Zenletia.Common.AST.Option<SqlStatementVariable> statementVariable)
        {
            return new SqlPrepareStatement(prepare, statementName, from, statementVariable);
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicSqlBlockExpr DynamicSqlBlockExpr(Zenletia.Common.AST.Sequence<ICompound> branches = null)
        {
            // No tokens are made and no comments are taken. A null branch sequence becomes
            // Sequence<ICompound>.Empty, which then takes the empty-block path in
            // CreateDynamicSqlBlockExpr.
            return CreateDynamicSqlBlockExpr(
                branches is null ? Zenletia.Common.AST.Sequence<ICompound>.Empty : branches);
        }

        [ExcludeFromCodeCoverage]
        internal SqlDynamicSqlBlockExpr CreateDynamicSqlBlockExpr(Zenletia.Common.AST.Sequence<ICompound> branches)
        {
            // An empty block has no location, so an empty LocationInfo is passed
            if (branches.IsEmpty)
            {
                LocationInfo loc = new LocationInfo();
                // The LocationInfo is a fresh local passed by reference, so anything the
                // constructor writes to it goes no further than this call. Non-empty blocks use
                // the constructor that takes no location.
                return new SqlDynamicSqlBlockExpr(branches, ref loc);
            }
            else
                return new SqlDynamicSqlBlockExpr(branches);
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicSqlVarRef DynamicSqlVarRef(SqlName variableName, Zenletia.Common.AST.Comments comments = default)
        {
            // The variable name is enclosed between a DoubleLT and a DoubleGT punctuator, both
            // given the same comments, in that order.
            return CreateDynamicSqlVarRef(
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.DoubleLT, comments),
                variableName,
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.DoubleGT, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRef CreateDynamicSqlVarRef(SqlPunctuator doubleLT, SqlName variableName, SqlPunctuator doubleGT)
        {
            return new SqlDynamicSqlVarRef(doubleLT, variableName, doubleGT);
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicSqlVarRefExpr DynamicSqlVarRefExpr(ISqlName varRef)
        {
            // This method and the three after it wrap an ISqlName as a dynamic reference in the
            // expression, table factor, name and type positions. Only the factor form takes extra
            // options.
            return CreateDynamicSqlVarRefExpr(varRef);
        }

        [ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRefExpr CreateDynamicSqlVarRefExpr(ISqlName varRef)
        {
            return new SqlDynamicSqlVarRefExpr(varRef);
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicSqlVarRefFactor DynamicSqlVarRefFactor(ISqlName varRef, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options = null)
        {
            // Null options become Sequence<ISqlTableFactorOption>.Empty, so the constructor never
            // receives a null options sequence from this method.
            return CreateDynamicSqlVarRefFactor(
                varRef,
                options is null ? Zenletia.Common.AST.Sequence<ISqlTableFactorOption>.Empty : options);
        }

        [ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRefFactor CreateDynamicSqlVarRefFactor(ISqlName varRef, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options)
        {
            return new SqlDynamicSqlVarRefFactor(varRef, options);
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicSqlVarRefName DynamicSqlVarRefName(ISqlName varRef)
        {
            // The ISqlName is wrapped without any added tokens; it is the same input as the
            // expression and type forms, in a name position.
            return CreateDynamicSqlVarRefName(varRef);
        }

        [ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRefName CreateDynamicSqlVarRefName(ISqlName varRef)
        {
            return new SqlDynamicSqlVarRefName(varRef);
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicSqlVarRefType DynamicSqlVarRefType(ISqlName varRef)
        {
            // This is the type-position form, again a plain wrap of the given ISqlName.
            return CreateDynamicSqlVarRefType(varRef);
        }

        [ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRefType CreateDynamicSqlVarRefType(ISqlName varRef)
        {
            return new SqlDynamicSqlVarRefType(varRef);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecute Execute(SqlExecuteStart executeStart, SqlExecuteBody executeBody)
        {
            // Joins a start part, such as the one ExecuteStart builds, with one of the body nodes
            // built by the methods below; no tokens are created here.
            return CreateExecute(
                executeStart,
                executeBody);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecute CreateExecute(SqlExecuteStart executeStart, SqlExecuteBody executeBody)
        {
            return new SqlExecute(executeStart, executeBody);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyArgumentList ExecuteBodyArgumentList(SqlArgumentList argumentList = null)
        {
            // A null argumentList is replaced by a new list from Instance.ArgumentList() rather
            // than an empty sequence, because this body wraps a single list node.
            return CreateExecuteBodyArgumentList(
                argumentList is null ? Instance.ArgumentList() : argumentList);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyArgumentList CreateExecuteBodyArgumentList(SqlArgumentList argumentList)
        {
            return new SqlExecuteBodyArgumentList(argumentList);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyDescriptor ExecuteBodyDescriptor(SqlDescriptor descriptor)
        {
            // The descriptor is wrapped as is, with no default, so a null descriptor is passed on
            // unchanged.
            return CreateExecuteBodyDescriptor(descriptor);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyDescriptor CreateExecuteBodyDescriptor(SqlDescriptor descriptor)
        {
            return new SqlExecuteBodyDescriptor(descriptor);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyExpr ExecuteBodyExpr(SqlExpr expr, Zenletia.Common.AST.Sequence<SqlExecuteBodyOption> executeOptions = null)
        {
            // Null options become Sequence<SqlExecuteBodyOption>.Empty. ExecuteBodyName applies
            // the same default and differs only in taking a dynamic SQL expression instead of a
            // general one.
            return CreateExecuteBodyExpr(
                expr,
                executeOptions is null ? Zenletia.Common.AST.Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyExpr CreateExecuteBodyExpr(SqlExpr expr, Zenletia.Common.AST.Sequence<SqlExecuteBodyOption> executeOptions)
        {
            return new SqlExecuteBodyExpr(expr, executeOptions);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyInto ExecuteBodyInto(SqlInto into = null)
        {
            // A null into is replaced by Instance.Into(), the same way ExecuteBodyArgumentList
            // fills in its list.
            return CreateExecuteBodyInto(
                into is null ? Instance.Into() : into);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyInto CreateExecuteBodyInto(SqlInto into)
        {
            return new SqlExecuteBodyInto(into);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyName ExecuteBodyName(ISqlDynamicSqlExpr name, Zenletia.Common.AST.Sequence<SqlExecuteBodyOption> executeOptions = null)
        {
            // The name is a dynamic SQL expression and is passed through without a null check;
            // only the options get a default.
            return CreateExecuteBodyName(
                name,
                executeOptions is null ? Zenletia.Common.AST.Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyName CreateExecuteBodyName(ISqlDynamicSqlExpr name, Zenletia.Common.AST.Sequence<SqlExecuteBodyOption> executeOptions)
        {
            return new SqlExecuteBodyName(name, executeOptions);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteBodyUsing ExecuteBodyUsing(SqlUsing usingClause = null)
        {
            // A null usingClause becomes Instance.Using(). In DeleteStatement, by contrast, the
            // SqlUsing argument stays optional and is wrapped with Option.New.
            return CreateExecuteBodyUsing(
                usingClause is null ? Instance.Using() : usingClause);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteBodyUsing CreateExecuteBodyUsing(SqlUsing usingClause)
        {
            return new SqlExecuteBodyUsing(usingClause);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteImmediate ExecuteImmediate(Zenletia.Common.AST.Comments comments = default)
        {
            // EXECUTE comes from ExecuteExecKeyword.Execute rather than from Keyword, while
            // IMMEDIATE comes from Keyword. Both receive the same comments.
            return CreateExecuteImmediate(
                Instance.ExecuteExecKeyword(Miberia.AnsiSql.AST.ExecuteExecKeyword.Execute, comments),
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Immediate, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteImmediate CreateExecuteImmediate(SqlExecuteExecKeyword execute, SqlKeyword immediate)
        {
            return new SqlExecuteImmediate(execute, immediate);
        }

        [ExcludeFromCodeCoverage]
        public SqlExecuteStart ExecuteStart(Zenletia.Common.AST.Comments comments = default)
        {
            // Uses the same Execute value of ExecuteExecKeyword as ExecuteImmediate, but with no
            // IMMEDIATE after it.
            return CreateExecuteStart(Instance.ExecuteExecKeyword(Miberia.AnsiSql.AST.ExecuteExecKeyword.Execute, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlExecuteStart CreateExecuteStart(SqlExecuteExecKeyword execute)
        {
            return new SqlExecuteStart(execute);
        }

        [ExcludeFromCodeCoverage]
        public SqlExplicitRowValueConstructorList ExplicitRowValueConstructorList(Zenletia.Common.AST.Sequence<SqlRowValueConstructorElement, SqlComma> rowValueConstructorElementList = null, Zenletia.Common.AST.Comments comments = default)
        {
            // The elements sit between a left and a right parenthesis created here. With a null
            // list the empty sequence is used, giving just the two parentheses.
            return CreateExplicitRowValueConstructorList(
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                rowValueConstructorElementList is null ? Zenletia.Common.AST.Sequence<SqlRowValueConstructorElement, SqlComma>.Empty : rowValueConstructorElementList,
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlExplicitRowValueConstructorList CreateExplicitRowValueConstructorList(SqlPunctuator lpar, Zenletia.Common.AST.Sequence<SqlRowValueConstructorElement, SqlComma> rowValueConstructorElementList, SqlPunctuator rpar)
        {
            return new SqlExplicitRowValueConstructorList(lpar, rowValueConstructorElementList, rpar);
        }

        [ExcludeFromCodeCoverage]
        public SqlRowValueConstructorElement RowValueConstructorElement(SqlExpr valueExpression)
        {
            // ExplicitRowValueConstructorList takes a comma-separated sequence of these
            // single-expression elements.
            return CreateRowValueConstructorElement(valueExpression);
        }

        [ExcludeFromCodeCoverage]
        internal SqlRowValueConstructorElement CreateRowValueConstructorElement(SqlExpr valueExpression)
        {
            return new SqlRowValueConstructorElement(valueExpression);
        }

        [ExcludeFromCodeCoverage]
        public SqlArrayExpression ArrayExpression(SqlLbOrLbT leftPunctuator, SqlRbOrRbT rightPunctuator, bool? array = null, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> arrayElements = null, Zenletia.Common.AST.Comments comments = default)
        {
            // The caller chooses the brackets as SqlLbOrLbT and SqlRbOrRbT. The optional ARRAY
            // keyword follows the array flag or arrayExpressionArrayDefaultValue. The constructor
            // order differs from the parameter order: the keyword comes first, then the left
            // bracket, the elements and the right bracket.
            return CreateArrayExpression(
                (array == null ? this.arrayExpressionArrayDefaultValue : array.Value) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Array, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
                leftPunctuator,
                arrayElements is null ? Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>.Empty : arrayElements,
                rightPunctuator);
        }

        [ExcludeFromCodeCoverage]
        internal SqlArrayExpression CreateArrayExpression(Zenletia.Common.AST.Option<SqlKeyword> array, SqlLbOrLbT leftPunctuator, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator)
        {
            return new SqlArrayExpression(array, leftPunctuator, arrayElements, rightPunctuator);
        }

        [ExcludeFromCodeCoverage]
        public SqlAsExpressionColumnOption AsExpressionColumnOption(SqlExpr value, Zenletia.Common.AST.Comments comments = default)
        {
            // The Aas keyword always comes before the value; in AsLiteral the same keyword is
            // optional.
            return CreateAsExpressionColumnOption(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                value);
        }

        [ExcludeFromCodeCoverage]
        internal SqlAsExpressionColumnOption CreateAsExpressionColumnOption(SqlKeyword aas, SqlExpr value)
        {
            return new SqlAsExpressionColumnOption(aas, value);
        }

        [ExcludeFromCodeCoverage]
        public SqlAsLiteral AsLiteral(SqlLiteral literalValue, bool? aas = null, Zenletia.Common.AST.Comments comments = default)
        {
            // With aas true the literal gets the Aas keyword in front; with false the Option is
            // empty and only the literal remains; with null, asLiteralAasDefaultValue decides.
            return CreateAsLiteral(
                (aas == null ? this.asLiteralAasDefaultValue : aas.Value) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
                literalValue);
        }

        [ExcludeFromCodeCoverage]
        internal SqlAsLiteral CreateAsLiteral(Zenletia.Common.AST.Option<SqlKeyword> aas, SqlLiteral literalValue)
        {
            return new SqlAsLiteral(aas, literalValue);
        }

        [ExcludeFromCodeCoverage]
        public SqlCaseElse CaseElse(SqlExpr expr, Zenletia.Common.AST.Comments comments = default)
        {
            // ELSE is created with the caller's comments and is followed by the single result
            // expression.
            return CreateCaseElse(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Else, comments),
                expr);
        }

        [ExcludeFromCodeCoverage]
        internal SqlCaseElse CreateCaseElse(SqlKeyword @else, SqlExpr expr)
        {
            return new SqlCaseElse(@else, expr);
        }

        [ExcludeFromCodeCoverage]
        public SqlCaseExpr CaseExpr(SqlExpr expr = null, Zenletia.Common.AST.Sequence<SqlCaseOption> caseOption = null, Zenletia.Common.AST.Comments comments = default)
        {
            // The operand after CASE is optional; left out, it gives a searched CASE. The parts
            // between CASE and the closing End_ keyword come in caseOption, which becomes empty
            // when null. CASE and End_ share the same comments.
            return CreateCaseExpr(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Case, comments),
                Zenletia.Common.AST.Option.New<SqlExpr>(expr),
                caseOption is null ? Zenletia.Common.AST.Sequence<SqlCaseOption>.Empty : caseOption,
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlCaseExpr CreateCaseExpr(SqlKeyword @case, Zenletia.Common.AST.Option<SqlExpr> expr, Zenletia.Common.AST.Sequence<SqlCaseOption> caseOption, SqlKeyword end_)
        {
            // The expr Option is empty when the CASE has no operand.
            return new SqlCaseExpr(@case, expr, caseOption, end_);
        }

        [ExcludeFromCodeCoverage]
        public SqlCaseWhen CaseWhen(SqlExpr condition, SqlExpr expr, Zenletia.Common.AST.Comments comments = default)
        {
            // The constructor receives WHEN, the condition, THEN and the result, in that order,
            // and both keywords carry the same comments.
            return CreateCaseWhen(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments),
                condition,
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then, comments),
                expr);
        }

        [ExcludeFromCodeCoverage]
        internal SqlCaseWhen CreateCaseWhen(SqlKeyword when, SqlExpr condition, SqlKeyword then, SqlExpr expr)
        {
            return new SqlCaseWhen(when, condition, then, expr);
        }

        [ExcludeFromCodeCoverage]
        public SqlCastSpecification CastSpecification(SqlCastOperand castOperand, SqlCastTarget target, Zenletia.Common.AST.Comments comments = default)
        {
            // The six parts are passed in source order: CAST, left parenthesis, operand, Aas
            // keyword, target, right parenthesis. Only the operand and target come from the
            // caller; the four tokens each get the comments value.
            return CreateCastSpecification(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cast, comments),
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                castOperand,
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                target,
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlCastSpecification CreateCastSpecification(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar)
        {
            return new SqlCastSpecification(cast, lpar, castOperand, aas, target, rpar);
        }

        [ExcludeFromCodeCoverage]
        public SqlCharacterSubstringFunctionExpr CharacterSubstringFunctionExpr(SqlExpr characterValueExpr, SqlExpr startPosition, bool? @for = null, SqlExpr stringLength = null, Zenletia.Common.AST.Comments comments = default)
        {
            // Builds SUBSTRING, the value, FROM and the start position, then optionally FOR and a
            // length, inside parentheses. The FOR keyword follows the @for flag or
            // characterSubstringFunctionExprForDefaultValue, while stringLength is wrapped
            // separately with Option.New, so the two are set independently here. For example,
            // @for: true with a stringLength gives both, and @for: false with no stringLength
            // gives neither.
            return CreateCharacterSubstringFunctionExpr(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Substring, comments),
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                characterValueExpr,
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments),
                startPosition,
                (@for == null ? this.characterSubstringFunctionExprForDefaultValue : @for.Value) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
                Zenletia.Common.AST.Option.New<SqlExpr>(stringLength),
                Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlCharacterSubstringFunctionExpr CreateCharacterSubstringFunctionExpr(SqlKeyword substring, SqlPunctuator lpar, SqlExpr characterValueExpr, SqlKeyword from, SqlExpr startPosition, Zenletia.Common.AST.Option<SqlKeyword> @for, Zenletia.Common.AST.Option<SqlExpr> stringLength, SqlPunctuator rpar)
        {
            // The parameter order matches the token order of the emitted text, eight parts from
            // SUBSTRING to the closing parenthesis.
            return new SqlCharacterSubstringFunctionExpr(substring, lpar, characterValueExpr, from, startPosition, @for, stringLength, rpar);
        }
    }
}
