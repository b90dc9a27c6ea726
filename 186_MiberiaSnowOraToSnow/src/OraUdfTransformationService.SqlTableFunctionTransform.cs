/*
 * Turns an Oracle function node into a Snowflake SQL table function when its body matches a
 * pipelined pattern, and otherwise emits a procedure. For a matched pattern, the pattern's columns
 * become the RETURNS TABLE columns. Each row source becomes a SELECT, built from a derived table,
 * a self-referencing loop_state CTE or a GENERATOR call. Several row SELECTs are chained with
 * UNION ALL. The returned collection type is also dropped from the node's missing-objects
 * decoration, and helpers read a function heading and resolve UDF calls through package synonyms.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.SnowFlake.Sql.Ast;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.Snow.OraToSnow;

public partial class OraUdfTransformationService
{
    private SqlDataDefinitionLanguage TransformNodeToSqlTableFunction(
        ICompound node,
        SqlName functionName,
        Option<SqlParameterList> parameterList,
        SfCommentClause commentClause,
        OraToSnowContext ctx)
    {
        // The pipelined path needs the original node as an ICompound and a successful pattern
        // match; if either fails, the function becomes a procedure with a SQL body instead.
        var originalNode = ctx.OriginalNode as ICompound;
        if (originalNode == null || !OraPipelinedTableFunctionAnalyzer.TryMatch(
                node,
                originalNode,
                ctx.SymbolResolver,
                out PipelinedPattern? pipelinedPattern,
                dataType => this.dataTypeMapper.Transform(dataType, ctx, false)))
        {
            // The fallback path discards the names list that GetProceduralBody reports through its
            // out parameter.
            var returnType = GetReturnsType(node, ctx);
            var procedureBody = OraProceduralTransformationUtils.GetProceduralBody(
                node,
                functionName.GetName(),
                functionName.GetName(),
                ctx,
                out List<string> _,
                true);

            return OraProceduralTransformationUtils.EmitSfProcedure(
                functionName,
                parameterList.Value,
                returnType,
                procedureBody,
                ctx,
                commentClause,
                LanguageName.SQL);
        }

        // The emitted function returns table columns rather than the collection type, so the
        // collection's name is removed from the missing-objects list.
        ExcludeReturnCollectionFromMissingObjects(originalNode!, ctx);

        // This list runs parallel to pattern.Columns by index, and BuildRowSourceSelect reads it
        // by the same index to cast generator values.
        var columnTypes = pipelinedPattern!.Columns
            .Select(column => OraDataTypesConversionUtils.GetOraTypeCast(column.SymbolType.Value))
            .ToList();
        var tableColumnElements = pipelinedPattern.Columns
            .Select((column, index) => (ISqlTableElement)Sql.ColumnDefinition(
                Sql.SimpleName(column.Name),
                columnTypes[index]))
            .ToArray();
        var tableElementList = Sql.TableElementList(Sequence.Create<ISqlTableElement, SqlComma>(tableColumnElements));
        var returnTableType = Sql.ReturnsClause(
            Sql.ReturnsDataType(Sql.TableType(Sql.TableTypeColumnDefinition(tableElementList))));

        var rowSelects = pipelinedPattern.Rows.Select(row => BuildRowSourceSelect(row, columnTypes)).ToList();
        // Rows must hold at least one entry because index 0 is read here; with three rows the
        // result is first UNION ALL second UNION ALL third.
        ISqlStatement returnStatement = rowSelects[0];
        if (rowSelects.Count > 1)
        {
            ISqlQuery[] setOperationParts = rowSelects.Skip(1)
                .Select(query => (ISqlQuery)Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), query))
                .ToArray();
            returnStatement = Sql.SetOperation(rowSelects[0], Sequence.Create<ISqlQuery>(setOperationParts));
        }

        if (pipelinedPattern.Loop != null)
        {
            // The loop_state CTE wraps the whole statement, so every row SELECT that reads FROM
            // loop_state can see it.
            List<SqlWithElement> withElements = [
                BuildLoopStateCte(pipelinedPattern.Loop)];
            returnStatement = Sql.WithCte(returnStatement, cTEs: Sequence.Create<SqlWithElement, SqlComma>(withElements));
        }

        // The function body is a single statement inside a double-dollar body.
        var routineBody = Sf.RoutineBody(Sf.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(returnStatement)));
        List<ISqlRoutineCharacteristic> routineCharacteristics = [
            Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(LanguageName.SQL)))];
        // The comment clause is optional and is only appended after the LANGUAGE SQL
        // characteristic.
        if (commentClause != null)
        {
            routineCharacteristics.Add(commentClause);
        }

        var sqlFunctionNode = Sql.CreateFunction(
            Sql.CreateFunctionStart(Sequence.Create<SqlStartOption>(Sql.OrReplace())),
            functionName,
            parameterList.Value,
            returnTableType,
            routineCharacteristics.ToSeq(),
            null,
            routineBody);

        // Decorations are copied from the source node onto the new CREATE OR REPLACE FUNCTION node
        // before the DualTable issue is attached.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(
            sqlFunctionNode,
            node,
            true);
        this.ewiProcessor.AddEwiDecoration(sqlFunctionNode, ctx, IssueName.DualTable);
        return sqlFunctionNode;
    }

    /// <summary>
    /// Builds one SELECT per row source, rewriting projection expressions where needed and adding
    /// FROM and WHERE only when present.
    /// </summary>
    private static SqlSelect BuildRowSourceSelect(
        PipelinedRowSource row,
        IReadOnlyList<SqlDataType> columnTypes)
    {
        var projection = new List<SqlExpr>();
        for (var index = 0; index < row.Projection.Count; index++)
        {
            var expr = row.Projection[index];
            // A generator variable becomes LowerBound + SEQ4(), cast to the column type; with
            // lower bound 5, SEQ4 values 0, 1, 2 give 5, 6, 7.
            if (row.Generator != null && OraPipelinedTableFunctionAnalyzer.IsGeneratorVariable(expr, row.Generator))
            {
                var rowNumberFunction = Sql.FunctionExpr(
                    Sql.SingleNameExpr("SEQ4"),
                    Sql.ArgumentList(null));
                expr = Sql.ExplicitCast(Sql.Plus(row.Generator.LowerBound, rowNumberFunction), columnTypes[index]);
            }

            // In loop rows, varying character columns go through NullIfEmptyCharacter; the index
            // check skips projections beyond the known column types.
            if (row.Loop != null && index < columnTypes.Count
                   && OraPipelinedProjectionTypeGuard.IsVaryingCharacterType(columnTypes[index].Value))
            {
                expr = NullIfEmptyCharacter(expr);
            }

            projection.Add(expr);
        }

        var clauses = new List<SqlSelectBodyClause>();
        // When no FROM element applies, the SELECT is emitted without a FROM clause.
        var fromElement = BuildFromElement(row);
        if (fromElement != null)
        {
            clauses.Add(Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(fromElement)));
        }

        if (row.Predicate != null)
        {
            clauses.Add(Sql.WhereClause(row.Predicate));
        }

        return Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(projection.ToArray()), Sequence.Create<SqlSelectBodyClause>(clauses.ToArray())));
    }

    /// <summary>
    /// Picks the row's FROM source in priority order: an aliased source, then loop_state, then a
    /// generator table, and otherwise null.
    /// </summary>
    private static SqlFromElement? BuildFromElement(PipelinedRowSource row)
    {
        if (row.Source != null && row.SourceAlias != null)
        {
            var tableFactorOptions = TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(null, row.SourceAlias));
            // A source that is already a subquery is used as is; any other source is wrapped in a
            // subquery first.
            if (row.Source is SqlSubQuery subQuery)
            {
                return Sql.DerivedTableFactor(subQuery, tableFactorOptions);
            }

            ISqlDerivedTableItem derivedTableItem = Sql.SubQuery(row.Source, false, false);
            return Sql.DerivedTableFactor(derivedTableItem, tableFactorOptions);
        }

        if (row.Loop != null)
        {
            return Sql.TableOrQueryFactor(Sql.SimpleName("loop_state"));
        }

        if (row.Generator != null)
        {
            // Produces TABLE(GENERATOR(ROWCOUNT => count)), which yields one row per value in the
            // generator range.
            var countExpr = BuildGeneratorRowCount(row.Generator);
            var generator = Sql.FunctionExpr(Sql.SingleNameExpr("GENERATOR"), Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.NamedArgument(Sql.SimpleName("ROWCOUNT"), countExpr),
            }));
            return Sql.TableValuedFunctionCall(
                Sql.SimpleName("TABLE"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(generator),
                }));
        }

        return null;
    }

    /// <summary>
    /// Leaves the decoration untouched when it is null or empty, or when no return collection name
    /// can be found.
    /// </summary>
    private static void ExcludeReturnCollectionFromMissingObjects(
        ICompound originalNode,
        OraToSnowContext ctx)
    {
        var missingObjects = Decorations.GetMissingObjects(originalNode, ctx.ItemInstance);
        if (missingObjects == null
            || missingObjects.Count == 0
            || !OraPipelinedTableFunctionAnalyzer.TryGetReturnCollectionName(originalNode, out var collectionName))
        {
            return;
        }

        // Names are stripped of surrounding double quotes before the semantic comparison, and the
        // new set keeps the original set's comparer.
        var filteredMissingObjects = missingObjects
            .Where(name => !OraPackageTypeIdentifier.SemanticComparer.Equals(
                name.SingleTrim('"'),
                collectionName!))
            .ToHashSet(missingObjects.Comparer);

        // The decoration is rewritten only when at least one name was actually removed.
        if (filteredMissingObjects.Count != missingObjects.Count)
        {
            Decorations.SetMissingObjects(originalNode, ctx.ItemInstance, filteredMissingObjects);
        }
    }

    /// <summary>
    /// Builds loop_state as the initial-value row UNION ALL a step that selects each variable's
    /// next value from loop_state while ContinuePredicate holds; the CTE columns take the variable
    /// names in the same order.
    /// </summary>
    private static SqlCommonTableExpression BuildLoopStateCte(PipelinedLoopState loop)
    {
        var loopStateInitializer = Sql.Select(Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(loop.Variables.Select(variable => variable.InitialValue).ToArray()),
            null));

        var loopStateStep = Sql.Select(Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(loop.Variables.Select(variable => variable.NextValue).ToArray()),
            Sequence.Create<SqlSelectBodyClause>(
                Sql.FromClause(true,
                Sequence.Create<SqlFromElement, SqlComma>(
                    Sql.TableOrQueryFactor(Sql.SimpleName("loop_state")))),
                Sql.WhereClause(loop.ContinuePredicate))));

        var loopStateSetOperation = Sql.SetOperation(
            loopStateInitializer,
            Sequence.Create<ISqlQuery>(
            Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), loopStateStep)));

        var loopStateRowIdentifiers = loop.Variables.Select(variable => Sql.SimpleName(variable.Name)).ToArray();

        return Sql.CommonTableExpression(Sql.SimpleName("loop_state"),
            loopStateSetOperation,
            true,
            Sql.ColumnNameList(Sequence.Create<SqlName, SqlComma>(loopStateRowIdentifiers)),
            true);
    }

    /// <summary>
    /// The row count is UpperBound - LowerBound + 1, for example 7 - 3 + 1 = 5 for bounds 3 and 7;
    /// a literal lower bound of 1 returns UpperBound unchanged.
    /// </summary>
    private static SqlExpr BuildGeneratorRowCount(PipelinedGenerator generator)
    {
        if (IsLiteralOne(generator.LowerBound))
        {
            return generator.UpperBound;
        }

        return Sql.Plus(
            Sql.Minus(generator.UpperBound, generator.LowerBound),
            Sql.SignedNumericLiteral(1, null));
    }

    /// <summary>
    /// Matches only decimal, integer or number literals whose trimmed text is exactly "1", so a
    /// literal such as "1.0" does not count.
    /// </summary>
    private static bool IsLiteralOne(SqlExpr expr)
    {
        return expr is SqlLiteralExpr
        {
            Literal.Kind: LiteralKind.DecimalLiteral or LiteralKind.IntegerLiteral or LiteralKind.NumberLiteral,
        } literalExpr
            && literalExpr.Literal.Text?.Trim() == "1";
    }

    /// <summary>
    /// Returns the routine heading for a standard CREATE FUNCTION or an Oracle PL/SQL function
    /// definition, and null for any other node.
    /// </summary>
    private ISqlStartRoutineDefinition GetFunctionDefinitionStart(OraToSnowContext ctx)
    {
        var node = ctx.OriginalNode;

        return node switch
        {
            SqlCreateFunction stdNode => stdNode.FunctionStart,
            OraPlFunctionDefinition oraNode => oraNode.GetHeading(),
            _ => null,
        };
    }

    /// <summary>
    /// Checks the synonym-resolved name first and, only if it is not a known function, retries with
    /// its complete element name.
    /// </summary>
    private static bool IsCompleteNameUdfCall(SqlExprName node, IOraToSnowContext ctx, IAnsiSymbolResolver symbolResolver)
    {
        var synonymUdfName = OraCreatePackageTransformationUtils.ResolvePackageSynonymOwner(node, ctx);
        if (ctx.SymbolResolver.IsFunction(synonymUdfName.GetName()))
        {
            return true;
        }

        var udfName = OraCreatePackageTransformationUtils.GetCompleteElementName(synonymUdfName, ctx, symbolResolver, true);
        return ctx.SymbolResolver.IsFunction(udfName.GetName());
    }
}
