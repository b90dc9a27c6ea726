/*
 * Classifies the shape of a T-SQL table-returning function and supplies helpers for lowering it.
 * The checks cover a declared return table variable, readonly parameters, XML node shredding, or a
 * body that is one INSERT ... SELECT into the declared columns. Read hands the function to
 * TSqlTableFunctionBodyReader with a type callback built on TypeOf, which prefers a decorated
 * source type over the type solver. DeclaredColumnsOnly rebuilds the returns clause without its
 * variable name and column options. The exported replacer qualifies a bare name whenever the
 * embedding context's table function scope supplies a qualifier for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

public static class TSqlTableFunctionBodyShape
{
    public const string NotEmittedReason =
        "a statement whose converted form could not be emitted in one query";

    public static bool IsMultiStatementTableFunction(SqlCreateFunction function)
    {
        return function.ReturnsClause.Value.ReturnsType is TSqlReturnsTableType
        {
            VariableName.HasValue: true,
            TableElementList.HasValue: true
        };
    }

    /// <summary>
    /// A parameter with Readonly set counts as table-valued. A function with no parameter list
    /// gives false.
    /// </summary>
    public static bool HasTableValuedParameter(SqlCreateFunction function)
    {
        return function.ParameterList.HasValue
            && function.ParameterList.Value.ParametersDeclarionList.Any(
                parameter => parameter is TSqlProcedureParameter { Readonly.HasValue: true });
    }

    /// <summary>
    /// Removes only one alias layer; any other expression comes back unchanged.
    /// </summary>
    public static SqlExpr Unaliased(SqlExpr column)
    {
        return column is SqlExprAlias aliasedColumn ? aliasedColumn.Expr : column;
    }

    /// <summary>
    /// Gives the unquoted length of N'...' literals and of plain literals whose kind is STRING,
    /// excluding signed numerics. For example, N'abc' gives 3. Every other expression gives null.
    /// </summary>
    public static int? StringLiteralLength(SqlExpr expr)
    {
        switch (expr)
        {
            case SqlNLiteralExpr nLiteralExpr:
                return nLiteralExpr.GetUnquotedLiteral().Length;
            case SqlLiteralExpr literalExpr
                when literalExpr is not SqlSignedNumericLiteral
                    && literalExpr.Literal.Kind == LiteralKind.STRING:
                return literalExpr.GetUnquotedLiteral().Length;
            default:
                return null;
        }
    }

    /// <summary>
    /// A null length from a non-literal compares unequal to 0, so only a literal string whose
    /// unquoted text is empty passes.
    /// </summary>
    public static bool IsEmptyString(SqlExpr expr)
    {
        return StringLiteralLength(expr) == 0;
    }

    public static bool ShredsXmlNodes(SqlCreateFunction function)
    {
        return function.Body.HasValue
            && function.Body.Value is { } routineBody
            && routineBody
                .DescendentCompounds()
                .OfType<SqlTableFactor>()
                .Any(
                    factor => TSqlXmlNodesShredFactor.TryRead(factor) is not null);
    }

    /// <summary>
    /// The two variants differ in how they treat @-names. This one rejects any @-name other than
    /// the insertion target node itself, and it does not check which variable is the target.
    /// </summary>
    public static bool IsSingleQueryBody(SqlCreateFunction function)
    {
        return IsSingleInsertSelectBody(function, false);
    }

    /// <summary>
    /// Allows reads of other variables, but the insert target must be the function's own returned
    /// table variable.
    /// </summary>
    public static bool IsSingleInsertSelectBody(SqlCreateFunction function)
    {
        return IsSingleInsertSelectBody(function, true);
    }

    private static bool IsSingleInsertSelectBody(
        SqlCreateFunction function,
        bool allowVariableReads)
    {
        // Needs a table return type with a column list and a TSqlRoutineBody whose statements can
        // be read.
        if (function.ReturnsClause.Value.ReturnsType is not TSqlReturnsTableType
            {
                TableElementList.HasValue: true
            } returnedTable
            || !function.Body.HasValue
            || function.Body.Value is not TSqlRoutineBody routineBody
            || routineBody.GetStatements() is not { } statements)
        {
            return false;
        }

        // Every table element must be a column definition with no options. A constraint element or
        // a column with any option rejects the body.
        if (returnedTable.TableElementList.Value.TableElements.ToList() is not { } columns
            || columns.Any(column => column is not SqlColumnDefinition { ColumnOptions: { Count: 0 } }))
        {
            return false;
        }

        // Blocks are flattened first, and then a trailing bare RETURN is dropped. That way,
        // "INSERT ... SELECT ...; RETURN;" counts as one statement. A RETURN with a value is not
        // dropped, so it fails the count check.
        var statementList = statements.FlattenBlocks().ToList();
        if (statementList.Count == 2
            && statementList[1] is SqlReturnStatement { ReturnValue.HasValue: false })
        {
            statementList.RemoveAt(1);
        }
        // What remains must be exactly one INSERT INTO whose source is a subquery rather than a
        // VALUES list or a procedure call.
        if (statementList.Count != 1
            || statementList[0] is not SqlInsertStatement insertStatement
            || insertStatement.Body is not TSqlInsertBodyStatement
            {
                IntoBody: TSqlInsertIntoBodyStatement into
            }
            || (allowVariableReads && !IsReturnedTable(into, returnedTable))
            || into.InsertBody is not { HasValue: true } insertBody
            || insertBody.Value is not SqlInsertValuesSubQuery
            || (!allowVariableReads
                && insertStatement
                    .DescendentCompounds()
                    .OfType<TSqlAtNameExpr>()
                    .Any(reference => !IsInsertionTarget(into, reference))))
        {
            return false;
        }

        // With no explicit column list, the selected columns map to the declared columns by
        // position, so the body is accepted.
        if (into.ColumnList is not { HasValue: true } columnList)
        {
            return true;
        }

        // An explicit list must name the declared columns in the same order after normalization.
        // For example, (b, a) against a table declared as (a, b) fails at i = 0.
        var columnNames = columnList.Value.Expr.ToList();
        if (columnNames.Count != columns.Count)
        {
            return false;
        }

        for (var i = 0; i < columnNames.Count; i++)
        {
            if (columnNames[i] is not TSqlSingleNameExpr targetName
                || columns[i] is not SqlColumnDefinition columnDefinition
                || TSqlParameterNameUtils.Normalize(
                        targetName.Name.Text) !=
                        TSqlParameterNameUtils.Normalize(columnDefinition.ColumnName))
            {
                return false;
            }
        }

        return true;
    }

    public static TSqlTableFunctionPlan? Read(
        SqlCreateFunction function,
        TSqlToSnowContext ctx,
        out string? declineReason)
    {
        return TSqlTableFunctionBodyReader.Read(
            function,
            expr => TypeOf(expr, ctx),
            out declineReason);
    }

    /// <summary>
    /// A decorated table function source type recorded for this item wins. Otherwise the type
    /// solver resolves the expression using the context's symbol resolver and may return null.
    /// </summary>
    public static SqlType? TypeOf(SqlExpr expr, TSqlToSnowContext ctx)
    {
        if (TSqlDecorations.TryGetTableFunctionSourceType(
                expr,
                ctx.ItemInstance,
                out var decoratedType))
        {
            return decoratedType;
        }
        return ctx.TypeSolver.GetType(
            expr,
            key => ctx.SymbolResolver.GetSymbol(key))?.Value;
    }

    public static SqlReturnsClause DeclaredColumnsOnly(
        SqlReturnsClause returnsClause,
        TSqlReturnsTableType tableType,
        TSqlToSnowContext ctx)
    {
        // Without an element list, the only change is dropping the variable name.
        if (!tableType.TableElementList.HasValue)
        {
            return returnsClause.Copy(
                tableType.Copy(
                    variableName: Zenletia.Common.AST.Option<SqlName>.Empty,
                    trackerTokenSource: ctx),
                ctx);
        }

        // Column definitions are copied with an empty option sequence, and non-column elements are
        // kept as they are. The result therefore declares only names and types.
        var columns = new List<ISqlTableElement>();
        foreach (var element in tableType.TableElementList.Value.TableElements)
        {
            if (element is SqlColumnDefinition columnDefinition)
            {
                columns.Add(
                    columnDefinition.Copy(
                        columnOptions:
                            Zenletia.Common.AST.Sequence<ISqlColumnDefinitionOption>.Empty,
                        trackerTokenSource: ctx));
            }
            else
            {
                columns.Add(element);
            }
        }

        var tableElementList = tableType.TableElementList.Value.Copy(
            Zenletia.Common.AST.Sequence.Create(columns, (SqlComma)null, false),
            ctx);

        return returnsClause.Copy(
            tableType.Copy(
                variableName: Zenletia.Common.AST.Option<SqlName>.Empty,
                tableElementList: Zenletia.Common.AST.Option.New(tableElementList),
                trackerTokenSource: ctx),
            ctx);
    }

    /// <summary>
    /// The insert target must be a table variable whose normalized name equals the normalized
    /// RETURNS variable name.
    /// </summary>
    private static bool IsReturnedTable(
        TSqlInsertIntoBodyStatement into,
        TSqlReturnsTableType returns)
    {
        return into.InsertionTarget is TSqlInsertionTargetVariable
            {
                AtNameExpr: TSqlAtNameExpr target
            }
            && returns.VariableName.HasValue
            && TSqlParameterNameUtils.NormalizeDeclaration(target.Name.Text)
                == TSqlParameterNameUtils.NormalizeDeclaration(
                    returns.VariableName.Value);
    }

    /// <summary>
    /// Matches by node identity, not by name. A second reference to the same variable elsewhere in
    /// the statement therefore counts as a variable read.
    /// </summary>
    private static bool IsInsertionTarget(
        TSqlInsertIntoBodyStatement into,
        TSqlAtNameExpr reference)
    {
        return into.InsertionTarget is TSqlInsertionTargetVariable
            {
                AtNameExpr: var target
            }
            && ReferenceEquals(target, reference);
    }
}

[System.ComponentModel.Composition.Export(
    "TSql->Snow",
    typeof(IExtensibleAstDelegate))]
public class TSqlTableFunctionColumnQualifyReplacer
    : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExpr,
        TSqlEmbeddedInFunctionContext>
{
    private readonly TSqlToSnowNameTransformer nameTransformer;

    [System.ComponentModel.Composition.ImportingConstructor]
    public TSqlTableFunctionColumnQualifyReplacer(
        TSqlToSnowNameTransformer nameTransformer)
    {
        this.nameTransformer = nameTransformer;
    }

    /// <summary>
    /// A fixed priority value of 10000 orders this delegate among the other replacers.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)10000;

    protected override bool IsApplicable(
        TSqlSingleNameExpr node,
        TSqlEmbeddedInFunctionContext context)
    {
        // Applies only when a table function scope exists and has a qualifier for this node.
        return context.TableFunctionScope?.QualifierOf(node) is not null;
    }

    protected override SqlExpr NewNode(
        TSqlSingleNameExpr node,
        TSqlEmbeddedInFunctionContext ctx)
    {
        // The scope is tried with the original node first and then with the node itself. If
        // IsApplicable succeeded on the node with the same context, the fallback therefore still
        // finds a qualifier.
        var originator = ctx.OriginalNode ?? node;
        var qualifier = ctx.TableFunctionScope.QualifierOf(originator)
            ?? ctx.TableFunctionScope.QualifierOf(node);
        // Builds qualifier.name, with both parts passed through the name transformer.
        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(
                nameTransformer.TransformNameString(qualifier)),
            nameTransformer.Transform(node));
    }
}
