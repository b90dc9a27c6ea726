/*
 * Builds T-SQL syntax-tree nodes for table samples, permission clauses, DENY statements, table and
 * query hints, and INSERT bodies. Most node kinds come as a pair of methods. The public method
 * takes the caller's content plus optional flags and a Comments value, and creates the fixed
 * keyword, operator and punctuator tokens itself. It then hands everything to an internal Create
 * method that only calls the node's constructor. ANSI tokens come from SqlEmit.Instance and
 * T-SQL-only tokens from this class's Instance, and each token built in one call receives that
 * call's Comments value. Before construction, nullable flags fall back to class default fields,
 * null sequences become Empty, and optional child nodes are wrapped with Option.New.
 */
using System;
using System.Linq;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast;

public partial class TSqlEmit : Zenletia.Common.AST.Emit
{

    /// <summary>
    /// Takes every token of a TABLESAMPLE clause already built, including the parentheses around
    /// the sample number, and passes them to the constructor in written order. The sample method,
    /// the PERCENT or ROWS unit and the REPEATABLE clause are Option values, so the caller decides
    /// which of them appear.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlTableSampleClause CreateTableSampleClause(
        SqlKeyword tablesample,
        Option<SqlBernoulliSystemKeyword> sampleMethod,
        SqlPunctuator lpar,
        SqlExpr sampleNumber,
        Option<TSqlPercentRowsKeyword> unit,
        SqlPunctuator rpar,
        Option<SqlRepeatableClause> repeatableClause
    )
    {
        // Argument order here must match the constructor's parameter order. Because several
        // arguments share a type, swapping two of them would still compile but would place tokens
        // in the wrong slots of the node.
        return new TSqlTableSampleClause(
            tablesample,
            sampleMethod,
            lpar,
            sampleNumber,
            unit,
            rpar,
            repeatableClause
        );
    }

    /// <summary>
    /// Produces the two-keyword CONNECT SQL permission. Both words are ANSI keywords from
    /// SqlEmit.Instance, and the same comments value goes to both, so any comment passed here is
    /// attached twice.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlConnectSqlPermission ConnectSqlPermission(Comments comments = default)
    {
        return CreateConnectSqlPermission(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Connect, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sql, comments)
        );
    }

    /// <summary>
    /// Only forwards the two ready-made keywords to the constructor, so callers holding their own
    /// tokens can skip the public builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlConnectSqlPermission CreateConnectSqlPermission(SqlKeyword connect, SqlKeyword sql)
    {
        return new TSqlConnectSqlPermission(connect, sql);
    }

    /// <summary>
    /// Builds a DENY statement from a privileges body, a FROM/TO choice, optional roles and
    /// optional statement options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlDenyStatement DenyStatement(
        ISqlPrivilegesBody privileges,
        FromToKeyword fromTo,
        Sequence<ISqlDataControlRole, SqlComma> role = null,
        Sequence<ISqlDataControlStatementOption> options = null,
        Comments comments = default
    )
    {
        // DENY is a T-SQL keyword and comes from Instance, while the FROM/TO token comes from
        // SqlEmit.Instance. A null role list or option list is replaced by the matching Empty
        // sequence, so the constructed node never receives null for either.
        return CreateDenyStatement(
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Deny, comments),
            privileges,
            SqlEmit.Instance.FromToKeyword(fromTo, comments),
            role == null ? Sequence<ISqlDataControlRole, SqlComma>.Empty : role,
            options == null
                ? Sequence<ISqlDataControlStatementOption>.Empty
                : options
        );
    }

    /// <summary>
    /// Receives already normalized parts, so role and options are expected to be real sequences,
    /// possibly Empty, rather than null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlDenyStatement CreateDenyStatement(
        TSqlKeyword deny,
        ISqlPrivilegesBody privileges,
        SqlFromToKeyword fromTo,
        Sequence<ISqlDataControlRole, SqlComma> role,
        Sequence<ISqlDataControlStatementOption> options
    )
    {
        return new TSqlDenyStatement(deny, privileges, fromTo, role, options);
    }

    [ExcludeFromCodeCoverage]
    public TSqlObjectNamePrivileges ObjectNamePrivileges(
        SqlName objectName,
        bool? @object = null,
        bool? doubleColon = null,
        Comments comments = default
    )
    {
        // The cast to the Option type makes both branches of each conditional share one type. The
        // created keyword or operator is thereby stored as a present Option, while the false
        // branch supplies Option.Empty.
        return CreateObjectNamePrivileges(
            (@object ?? objectNamePrivilegesObjectDefaultValue)
                ? (Option<SqlKeyword>)
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments)
                : Option<SqlKeyword>.Empty,
            (doubleColon ?? objectNamePrivilegesDoubleColonDefaultValue)
                ? (Option<SqlOperator>)
                    SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.DoubleColon, comments)
                : Option<SqlOperator>.Empty,
            objectName
        );
    }

    /// <summary>
    /// Stores the optional OBJECT keyword, the optional double-colon operator and the name in that
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlObjectNamePrivileges CreateObjectNamePrivileges(
        Option<SqlKeyword> @object,
        Option<SqlOperator> doubleColon,
        SqlName objectName
    )
    {
        return new TSqlObjectNamePrivileges(@object, doubleColon, objectName);
    }

    /// <summary>
    /// A permission keyword with an optional parenthesized name list. The list is passed through
    /// Option.New instead of being tested for null here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlPermissionValue PermissionValue(
        TSqlPermissionKeywordValue keyword,
        SqlParenthesizedNameList nameList = null
    )
    {
        // No Comments parameter exists on this builder, because it creates no tokens of its own
        // and only wraps the caller's parts.
        return CreatePermissionValue(keyword, Option.New(nameList));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlPermissionValue CreatePermissionValue(
        TSqlPermissionKeywordValue keyword,
        Option<SqlParenthesizedNameList> nameList
    )
    {
        return new TSqlPermissionValue(keyword, nameList);
    }

    /// <summary>
    /// A single permission keyword turned into a node without adding any tokens, so the call chain
    /// is a plain pass-through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlSinglePermissionKeyword SinglePermissionKeyword(TSqlPermissionsKeyword keyword)
    {
        return CreateSinglePermissionKeyword(keyword);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlSinglePermissionKeyword CreateSinglePermissionKeyword(
        TSqlPermissionsKeyword keyword
    )
    {
        return new TSqlSinglePermissionKeyword(keyword);
    }

    /// <summary>
    /// Produces TAKE OWNERSHIP. Both keywords are T-SQL specific and therefore come from this
    /// class's Instance, not from SqlEmit.Instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTakeOwnerShipPermission TakeOwnerShipPermission(Comments comments = default)
    {
        // Keywords are created in written order, TAKE before OWNERSHIP, and both receive the same
        // comments value.
        return CreateTakeOwnerShipPermission(
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Take, comments),
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Ownership, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlTakeOwnerShipPermission CreateTakeOwnerShipPermission(
        TSqlKeyword take,
        TSqlKeyword ownership
    )
    {
        return new TSqlTakeOwnerShipPermission(take, ownership);
    }

    /// <summary>
    /// Produces VIEW CHANGE TRACKING by mixing sources. VIEW is an ANSI keyword from
    /// SqlEmit.Instance, while CHANGE and TRACKING come from the T-SQL Instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlViewChangeTrackingPermission ViewChangeTrackingPermission(
        Comments comments = default
    )
    {
        // All three keywords receive the same comments value, so one comment passed here ends up
        // attached three times.
        return CreateViewChangeTrackingPermission(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Change, comments),
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Tracking, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlViewChangeTrackingPermission CreateViewChangeTrackingPermission(
        SqlKeyword view,
        TSqlKeyword change,
        TSqlKeyword tracking
    )
    {
        return new TSqlViewChangeTrackingPermission(view, change, tracking);
    }

    /// <summary>
    /// Produces VIEW DEFINITION. Both words are ANSI keywords, unlike the mixed sources used for
    /// VIEW CHANGE TRACKING above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlViewDefinitionPermission ViewDefinitionPermission(Comments comments = default)
    {
        return CreateViewDefinitionPermission(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Definition, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlViewDefinitionPermission CreateViewDefinitionPermission(
        SqlKeyword view,
        SqlKeyword definition
    )
    {
        return new TSqlViewDefinitionPermission(view, definition);
    }

    /// <summary>
    /// FORCESEEK with an optional parenthesized expression. A null expression is passed through
    /// Option.New together with the created keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlForceSeekHint ForceSeekHint(
        SqlParenthesizedExpr expr = null,
        Comments comments = default
    )
    {
        // The keyword is built first and the optional expression second, which matches the order
        // the constructor takes them.
        return CreateForceSeekHint(
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Forceseek, comments),
            Option.New(expr)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlForceSeekHint CreateForceSeekHint(
        TSqlKeyword forceseek,
        Option<SqlParenthesizedExpr> expr
    )
    {
        return new TSqlForceSeekHint(forceseek, expr);
    }

    /// <summary>
    /// INDEX hint whose equals sign is optional. A null equal flag uses the
    /// indexHintEqualDefaultValue field, so callers that omit the flag get that field's choice
    /// rather than a fixed true or false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlIndexHint IndexHint(
        SqlExpr expr,
        bool? equal = null,
        Comments comments = default
    )
    {
        // With equal set to true, the node holds INDEX, then an Option containing the Equal
        // operator, then the expression. With equal set to false, the middle slot is Option.Empty.
        return CreateIndexHint(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
            (equal ?? indexHintEqualDefaultValue)
                ? (Option<SqlOperator>)SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments)
                : Option<SqlOperator>.Empty,
            expr
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlIndexHint CreateIndexHint(
        SqlKeyword index,
        Option<SqlOperator> equal,
        SqlExpr expr
    )
    {
        return new TSqlIndexHint(index, equal, expr);
    }

    /// <summary>
    /// Wraps an existing name-and-expression value as a table hint without creating any extra
    /// tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlNameExprTableHint NameExprTableHint(SqlNameExprValue value)
    {
        return CreateNameExprTableHint(value);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlNameExprTableHint CreateNameExprTableHint(SqlNameExprValue value)
    {
        return new TSqlNameExprTableHint(value);
    }

    /// <summary>
    /// NOEXPAND hint with an optional trailing value. The keyword comes from the T-SQL Instance and
    /// the value is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlNoExpandHint NoExpandHint(
        TSqlNoExpandValue noExpandValue = null,
        Comments comments = default
    )
    {
        return CreateNoExpandHint(
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Noexpand, comments),
            Option.New(noExpandValue)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlNoExpandHint CreateNoExpandHint(
        TSqlKeyword noexpand,
        Option<TSqlNoExpandValue> noExpandValue
    )
    {
        return new TSqlNoExpandHint(noexpand, noExpandValue);
    }

    /// <summary>
    /// Builds the part that may follow NOEXPAND, namely an optional comma and then an index hint.
    /// This is the value that NoExpandHint accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlNoExpandValue NoExpandValue(
        TSqlIndexHint indexHint,
        bool? comma = null,
        Comments comments = default
    )
    {
        // The comma flag falls back to noExpandValueCommaDefaultValue when it is null. When the
        // result is true, the Comma punctuator is created and placed before the index hint.
        return CreateNoExpandValue(
            (comma ?? noExpandValueCommaDefaultValue)
                ? (Option<SqlPunctuator>)
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments)
                : Option<SqlPunctuator>.Empty,
            indexHint
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlNoExpandValue CreateNoExpandValue(
        Option<SqlPunctuator> comma,
        TSqlIndexHint indexHint
    )
    {
        return new TSqlNoExpandValue(comma, indexHint);
    }

    /// <summary>
    /// Wraps a standalone hint keyword as a table hint without creating any tokens, so no Comments
    /// parameter is needed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlStandAloneTableHint StandAloneTableHint(TSqlStandaloneHintKeyword hint)
    {
        return CreateStandAloneTableHint(hint);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlStandAloneTableHint CreateStandAloneTableHint(TSqlStandaloneHintKeyword hint)
    {
        return new TSqlStandAloneTableHint(hint);
    }

    /// <summary>
    /// GROUP hint preceded by a caller-supplied HASH or ORDER keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlGroupHint GroupHint(TSqlHashOrderKeyword keyword, Comments comments = default)
    {
        // The caller's keyword comes first in the node and GROUP second. Only GROUP is created
        // here, so comments attach to GROUP alone.
        return CreateGroupHint(keyword, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Group, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlGroupHint CreateGroupHint(TSqlHashOrderKeyword keyword, SqlKeyword group)
    {
        return new TSqlGroupHint(keyword, group);
    }

    /// <summary>
    /// Query-hint counterpart of NameExprTableHint. It takes the same value type but produces a
    /// different node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlNameExprQueryHint NameExprQueryHint(SqlNameExprValue value)
    {
        return CreateNameExprQueryHint(value);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlNameExprQueryHint CreateNameExprQueryHint(SqlNameExprValue value)
    {
        return new TSqlNameExprQueryHint(value);
    }

    /// <summary>
    /// OPTIMIZE FOR followed by a caller-built value, such as the result of OptimizeForUnknown or
    /// OptimizeForVariable.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlOptimizeForQueryHint OptimizeForQueryHint(
        TSqlOptimizeForValue unknown,
        Comments comments = default
    )
    {
        // OPTIMIZE comes from the T-SQL Instance and FOR from SqlEmit.Instance, and both receive
        // the same comments.
        return CreateOptimizeForQueryHint(
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Optimize, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
            unknown
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlOptimizeForQueryHint CreateOptimizeForQueryHint(
        TSqlKeyword optimize,
        SqlKeyword @for,
        TSqlOptimizeForValue unknown
    )
    {
        return new TSqlOptimizeForQueryHint(optimize, @for, unknown);
    }

    /// <summary>
    /// Produces the single UNKNOWN keyword node. It can serve as the value after OPTIMIZE FOR, or
    /// as one choice inside a variable item.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlOptimizeForUnknown OptimizeForUnknown(Comments comments = default)
    {
        return CreateOptimizeForUnknown(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unknown, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TSqlOptimizeForUnknown CreateOptimizeForUnknown(SqlKeyword unknown)
    {
        return new TSqlOptimizeForUnknown(unknown);
    }

    /// <summary>
    /// Parenthesized variable list for OPTIMIZE FOR. A null list becomes the Empty sequence, so the
    /// node still holds both parentheses even when it has no items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlOptimizeForVariable OptimizeForVariable(
        Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem = null,
        Comments comments = default
    )
    {
        // The left parenthesis is created before the list and the right parenthesis after it, and
        // both receive the same comments.
        return CreateOptimizeForVariable(
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            variableItem == null ? Sequence<TSqlOptimizeForVariableItem, SqlComma>.Empty : variableItem,
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlOptimizeForVariable CreateOptimizeForVariable(
        SqlPunctuator lpar,
        Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem,
        SqlPunctuator rpar
    )
    {
        return new TSqlOptimizeForVariable(lpar, variableItem, rpar);
    }

    /// <summary>
    /// One variable entry, where the value is either UNKNOWN or an expression, chosen through the
    /// Choice type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlOptimizeForVariableItem OptimizeForVariableItem(
        SqlName variable,
        Choice<TSqlOptimizeForUnknown, SqlExpr> value,
        bool? equal = null,
        Comments comments = default
    )
    {
        // A null equal flag falls back to optimizeForVariableItemEqualDefaultValue. When the
        // result is true, the Equal operator is stored between the variable and its value.
        return CreateOptimizeForVariableItem(
            variable,
            (equal ?? optimizeForVariableItemEqualDefaultValue)
                ? (Option<SqlOperator>)SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments)
                : Option<SqlOperator>.Empty,
            value
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlOptimizeForVariableItem CreateOptimizeForVariableItem(
        SqlName variable,
        Option<SqlOperator> equal,
        Choice<TSqlOptimizeForUnknown, SqlExpr> value
    )
    {
        return new TSqlOptimizeForVariableItem(variable, equal, value);
    }

    /// <summary>
    /// TABLE HINT clause, consisting of an object name, an optional comma and a list of table hints
    /// inside parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTableQueryHint TableQueryHint(
        SqlName exposedObjectName,
        bool? comma = null,
        Sequence<TSqlTableHint, SqlComma> tableHintSequence = null,
        Comments comments = default
    )
    {
        // The tokens are built in written order: TABLE from SqlEmit.Instance, HINT from Instance,
        // then the left parenthesis. A null comma flag uses tableHintQueryHintCommaDefaultValue,
        // and a null hint list becomes Empty before the right parenthesis is added.
        return CreateTableQueryHint(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Hint, comments),
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            exposedObjectName,
            (comma ?? tableQueryHintCommaDefaultValue)
                ? (Option<SqlPunctuator>)
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments)
                : Option<SqlPunctuator>.Empty,
            tableHintSequence == null
                ? Sequence<TSqlTableHint, SqlComma>.Empty
                : tableHintSequence,
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlTableQueryHint CreateTableQueryHint(
        SqlKeyword table,
        TSqlKeyword hint,
        SqlPunctuator lpar,
        SqlName exposedObjectName,
        Option<SqlPunctuator> comma,
        Sequence<TSqlTableHint, SqlComma> tableHintSequence,
        SqlPunctuator rpar
    )
    {
        return new TSqlTableQueryHint(
            table,
            hint,
            lpar,
            exposedObjectName,
            comma,
            tableHintSequence,
            rpar
        );
    }

    /// <summary>
    /// Pairs a join or union method keyword with a UNION or JOIN keyword. Both keywords are
    /// supplied by the caller, so no tokens are created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlUnionJoinHint UnionJoinHint(
        TSqlConcatLoopHashMergeRemoteKeyword firstKeyword,
        TSqlUnionJoinKeyword secondKeyword
    )
    {
        return CreateUnionJoinHint(firstKeyword, secondKeyword);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlUnionJoinHint CreateUnionJoinHint(
        TSqlConcatLoopHashMergeRemoteKeyword firstKeyword,
        TSqlUnionJoinKeyword secondKeyword
    )
    {
        return new TSqlUnionJoinHint(firstKeyword, secondKeyword);
    }

    /// <summary>
    /// USE HINT with an optional parenthesized expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlUseHintName UseHintName(SqlParenthesizedExpr expr = null, Comments comments = default)
    {
        // When expr is null, a parenthesized expression is created from a null content and default
        // Comments, not from the caller's comments. The caller's comments therefore attach only to
        // USE and HINT.
        return CreateUseHintName(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Use, comments),
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Hint, comments),
            expr ?? SqlEmit.Instance.ParenthesizedExpr(null, default(Comments))
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlUseHintName CreateUseHintName(
        SqlKeyword use,
        TSqlKeyword hint,
        SqlParenthesizedExpr expr
    )
    {
        return new TSqlUseHintName(use, hint, expr);
    }

    /// <summary>
    /// USE PLAN followed by a caller-built N-prefixed literal expression. USE comes from
    /// SqlEmit.Instance and PLAN from the T-SQL Instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlUsePlanN UsePlanN(SqlNLiteralExpr nLiteralExpr, Comments comments = default)
    {
        return CreateUsePlanN(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Use, comments),
            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Plan, comments),
            nLiteralExpr
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlUsePlanN CreateUsePlanN(
        SqlKeyword use,
        TSqlKeyword plan,
        SqlNLiteralExpr nLiteralExpr
    )
    {
        return new TSqlUsePlanN(use, plan, nLiteralExpr);
    }

    /// <summary>
    /// Pairs two query-hint option keywords, one for the operation and one for the action, with no
    /// tokens of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlQueryHintOption QueryHintOption(
        TSqlQueryHintOptionKeyword hintOperation,
        TSqlQueryHintOptionKeyword hintAction
    )
    {
        return CreateQueryHintOption(hintOperation, hintAction);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlQueryHintOption CreateQueryHintOption(
        TSqlQueryHintOptionKeyword hintOperation,
        TSqlQueryHintOptionKeyword hintAction
    )
    {
        return new TSqlQueryHintOption(hintOperation, hintAction);
    }

    /// <summary>
    /// INSERT body that has an optional TOP clause, an optional OUTPUT clause and a required INTO
    /// body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlInsertBodyStatement InsertBodyStatement(
        SqlInsertIntoBody intoBody,
        TSqlTopClause top = null,
        SqlOutputClause outputClause = null
    )
    {
        // The parameters arrive with the INTO body first, but they are passed on as TOP, OUTPUT,
        // then INTO body. The internal method and the constructor both take them in that order.
        return CreateInsertBodyStatement(
            Option.New(top),
            Option.New(outputClause),
            intoBody
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlInsertBodyStatement CreateInsertBodyStatement(
        Option<TSqlTopClause> top,
        Option<SqlOutputClause> outputClause,
        SqlInsertIntoBody intoBody
    )
    {
        return new TSqlInsertBodyStatement(top, outputClause, intoBody);
    }

    /// <summary>
    /// INSERT target with optional INTO, table hints, column list, OUTPUT clause, and either
    /// DEFAULT VALUES or a values body. All of these except the target may be omitted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlInsertIntoBodyStatement InsertIntoBodyStatement(
        SqlInsertionTarget insertionTarget,
        bool? into = null,
        TSqlWithTableHintClause withTableHint = null,
        SqlParenthesizedExpr columnList = null,
        SqlOutputClause outputClause = null,
        SqlInsertValuesDefaultValues defaultValues = null,
        SqlInsertIntoValues insertBody = null,
        Comments comments = default
    )
    {
        // A null into flag falls back to insertIntoBodyStatementIntoDefaultValue. Each optional
        // node is then wrapped with Option.New in constructor order. Nothing here checks whether
        // defaultValues and insertBody are both given or both null.
        return CreateInsertIntoBodyStatement(
            (into ?? insertIntoBodyStatementIntoDefaultValue)
                ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments)
                : Option<SqlKeyword>.Empty,
            insertionTarget,
            Option.New(withTableHint),
            Option.New(columnList),
            Option.New(outputClause),
            Option.New(defaultValues),
            Option.New(insertBody)
        );
    }

    [ExcludeFromCodeCoverage]
    internal TSqlInsertIntoBodyStatement CreateInsertIntoBodyStatement(
        Option<SqlKeyword> into,
        SqlInsertionTarget insertionTarget,
        Option<TSqlWithTableHintClause> withTableHint,
        Option<SqlParenthesizedExpr> columnList,
        Option<SqlOutputClause> outputClause,
        Option<SqlInsertValuesDefaultValues> defaultValues,
        Option<SqlInsertIntoValues> insertBody
    )
    {
        return new TSqlInsertIntoBodyStatement(
            into,
            insertionTarget,
            withTableHint,
            columnList,
            outputClause,
            defaultValues,
            insertBody
        );
    }

    /// <summary>
    /// Wraps an EXECUTE node as an insert source without creating any tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlInsertIntoExecute InsertIntoExecute(SqlExecute execute)
    {
        return CreateInsertIntoExecute(execute);
    }

    [ExcludeFromCodeCoverage]
    internal TSqlInsertIntoExecute CreateInsertIntoExecute(SqlExecute execute)
    {
        return new TSqlInsertIntoExecute(execute);
    }

    /// <summary>
    /// VALUES keyword followed by a comma-separated row list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlInsertIntoValues InsertIntoValues(
        Sequence<SqlExpr, SqlComma> rowList = null,
        Comments comments = default
    )
    {
        // VALUES comes from SqlEmit.Instance and receives the comments. A null row list becomes
        // the Empty sequence before the internal factory is called.
        return CreateInsertIntoValues(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments),
            rowList == null ? Sequence<SqlExpr, SqlComma>.Empty : rowList
        );
    }
}
