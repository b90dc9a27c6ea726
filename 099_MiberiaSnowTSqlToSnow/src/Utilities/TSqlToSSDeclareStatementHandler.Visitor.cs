using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utils;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using TSqlTypeAnalyzer = Miberia.Transact.SymbolTable.TSqlTypeAnalyzer;
using TSqlTypeSolver = Miberia.Transact.SymbolTable.TSqlTypeSolver;

namespace Miberia.Snow.TSqlToSnow.Utilities;

[Export(typeof(TSqlToSSDeclareStatementHandler))]
public class TSqlToSSDeclareStatementHandler
{
    private static readonly HashSet<string> CharacterStringTypes = new HashSet<string>
    {
        "VARCHAR", "CHAR", "CHARACTER", "NCHAR", "STRING", "NCHAR VARYING", "CHARACTER VARYING", "CHAR VARYING",
        "BINARY VARYING", "CHARACTER LARGE OBJECT", "CHAR LARGE OBJECT", "CLOB", "TEXT", "NTEXT", "NCHAR", "NVARCHAR"
    };

    private static readonly HashSet<string> IntegerTypes = new HashSet<string>
    {
        "INT", "INTEGER", "BIGINT", "SMALLINT", "TINYINT"
    };

    private readonly DataTypes.ITSqlTableTypeVariableLowering tableTypeVariableLowering;
    private readonly IEwiProcessor ewiProcessor;
    private readonly IDynamicTSqlTransformationHelper dynamicSql;

    [ImportingConstructor]
    public TSqlToSSDeclareStatementHandler(DataTypes.ITSqlTableTypeVariableLowering tableTypeVariableLowering,
        IEwiProcessor ewiProcessor, IDynamicTSqlTransformationHelper dynamicSql)
    {
        this.tableTypeVariableLowering = tableTypeVariableLowering;
        this.ewiProcessor = ewiProcessor;
        this.dynamicSql = dynamicSql;
    }

    private static SqlEmit Sql => SqlEmit.Instance;

    private static TSqlEmit TSql => TSqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Whether the declaration declares a single variable of a table type.
    /// </summary>
    public bool IsTableVariableDeclaration(SqlDeclareStatement node)
    {
        // The casts assume the value is a comma list of local variable declarations; any other
        // shape throws InvalidCastException instead of returning false.
        var declarationList = (SqlDeclarationItemCommaList)node.Value.Value;
        if (declarationList.List.Count == 1)
            return ((SqlDataTypeAttribute)((TSqlLocalVariableDeclare)declarationList.List.First).DataType.Value).DataType is SqlTableType;
        return false;
    }

    /// <summary>
    /// Handles the declaration of variables with a simple type.
    /// </summary>
    /// <example>DECLARE @test1 INT = 10, @test2 INT = 20, @test3 INT = 30;</example>
    /// <param name="node"></param>
    /// <param name="context"></param>
    public List<SqlStat> HandleBasicDeclareCases(SqlDeclareStatement node, SqlDeclareStatement originalNode,
        TSqlToSnowContext context, Dictionary<CommentPos, List<IComment>> comments)
    {
        var isFirstDeclaration = true;
        var statementDeclarations = new List<SqlStat>();
        InitializeDeclarationVariables(context);
        TSqlRuntimeDynamicSqlNativeLowering.ObserveDeclarations(originalNode, context);
        if (node.Value.HasValue && node.Value.Value is SqlDeclarationItemCommaList declarationList &&
            originalNode.Value.HasValue && originalNode.Value.Value is SqlDeclarationItemCommaList originalList)
        {
            for (int i = 0; i < declarationList.List.Count; i++)
            {
                if (declarationList.List[i] is not TSqlLocalVariableDeclare declareVariable)
                    continue;

                // The original item is paired by position. When the original list is shorter, or
                // holds something else at that position, the transformed item stands in, so the
                // original-name lookups below still have an item.
                TSqlLocalVariableDeclare originalNodeItem = declareVariable;
                if (i < originalList.List.Count && originalList.List[i] is TSqlLocalVariableDeclare originalListItem)
                    originalNodeItem = originalListItem;

                // The table-type lookup uses the original variable name. When the type cannot be
                // lowered, the code falls through and declares an ordinary variable.
                if (tableTypeVariableLowering.TryGetDefinition(
                        originalNodeItem.VariablesNames.Names.First, context, out var tableTypeDefinition) == true)
                {
                    // Table-typed variables lower to a table.
                    var tableTypeVariable = CreateTableTypeVariableTable(declareVariable, tableTypeDefinition, context);

                    if (tableTypeVariable is not null)
                    {
                        var tableTypeDeclaration = Sf.Stat(tableTypeVariable, true);
                        // The source comments go onto the first statement emitted for the whole
                        // DECLARE only, whether that is a table or a variable.
                        if (isFirstDeclaration)
                        {
                            isFirstDeclaration = false;
                            tableTypeDeclaration = NodeCommentsUtils.AddOriginalComments(tableTypeDeclaration, comments);
                        }

                        // A table created at the top of the body is queued there and not returned
                        // here. No scalar variable is declared for it either way.
                        if (TSqlDecorations.IsLoweredTableTypeCreatedAtBodyStart(originalNodeItem.VariablesNames.Names.First, context.ItemInstance))
                        {
                            (context.BodyStartCreateTableStatements ??= []).Add(tableTypeDeclaration);
                            continue;
                        }

                        statementDeclarations.Add(tableTypeDeclaration);
                        continue;
                    }

                    // When the table type cannot be lowered to a table, the issue is
                    // recorded against the declared type.
                    ewiProcessor.AddEwiDecoration(
                        declareVariable.DataType.Value,
                        context,
                        Snow.Issues.IssueName.TableTypeVariableNotLowerableToTable,
                        CommentPos.Above,
                        [originalNodeItem.VariablesNames.Names.First.GetName()]);
                }

                var variableNameString = NameManipulationUtils.RemoveAtCharacterFromName(declareVariable.VariablesNames.Names.First);
                var variableName = Sql.SimpleName(variableNameString);

                SqlExpr? expr = declareVariable.AssignExpression.HasValue
                    ? (SqlExpr)declareVariable.AssignExpression.Value.Value
                    : null;
                SqlExpr? sourceExpr = originalNodeItem.AssignExpression.HasValue
                    ? (SqlExpr)originalNodeItem.AssignExpression.Value.Value
                    : null;
                var variableType = (SqlDataTypeAttribute)declareVariable.DataType.Value;

                // A character variable with an initializer may hold dynamic SQL, so its text is
                // registered for later EXEC analysis.
                if (expr is not null && CharacterStringTypes.Contains(variableType.DataType.GetName(NameFormat.Canonical)))
                {
                    if (DynamicSqlAnalyzerCoverage.ShouldSkipLegacyEmbeddedTransform(expr, context))
                    {
                        dynamicSql.AddExprIsSelectToContext(variableNameString, expr, sourceExpr, context);
                        DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>.RegisterExecuteVariableInContext(variableNameString, context, true);
                    }
                    else
                    {
                        // This may rewrite expr through the out parameter. The rewritten value is
                        // what is registered and what the variable is initialized with.
                        var executedDropIndexRecognized = Miberia.Snow.TSqlToSnow.DynamicSql.TSqlDynamicSqlDropIndexRecognizer.TransformOnlyExecutedString(
                            context,
                            expr,
                            () => Miberia.Snow.TSqlToSnow.DynamicSql.TSqlDynamicSqlDropIndexRecognizer
                                .IsReadOnlyAsExecutedString(variableNameString, context),
                            out expr,
                            null,
                            variableNameString);
                        dynamicSql.AddExprIsSelectToContext(variableNameString, expr, sourceExpr, context);
                        DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>.RegisterExecuteVariableInContext(variableNameString, context, executedDropIndexRecognized);
                    }
                    // A non-literal value removes any entry left by an earlier declaration of the
                    // same name, so stale static text is never reused.
                    if (TSqlStringLiteral.TryGetValue(expr, out var staticExecuteSql))
                        context.StaticSpExecuteSqlTexts[variableNameString] = staticExecuteSql;
                    else
                        context.StaticSpExecuteSqlTexts.Remove(variableNameString);
                }

                // The initializer is read from the original expression, before any transformation.
                bool declarationLeavesBare = TSqlDeclareInitializerPlacement.ReadsErrorFunction(sourceExpr);
                // Subquery initializers, initializers that read error functions, those marked to
                // run in place, and any initializer under a scoped date input format become
                // separate assignments.
                bool deferToBodyTop =
                    expr is SqlSubQuery || declarationLeavesBare
                    || TSqlDeclareInitializerDecorations.InitializerRunsInPlace(originalNodeItem, context.ItemInstance)
                    || (expr is not null && context.ProcedureScopesDateInputFormat);
                // The binary literal conversion uses the original declared type and runs before
                // coercion, so coercion sees the converted value.
                if (originalNodeItem.DataType.Value is SqlDataTypeAttribute lobMarkedType &&
                    TSqlBinaryLiteralInitializer.TryConvert(
                        sourceExpr,
                        lobMarkedType.DataType,
                        out var convertedBinaryLiteral))
                {
                    expr = convertedBinaryLiteral;
                }
                var variableDefaultValue = CoerceDefaultToDeclaredType(expr, sourceExpr, variableType, context);
                // A bare declaration cuts any character default to its length, not only literals.
                // Otherwise only a default that coercion left unchanged gets the character-store
                // wrapping.
                if (declarationLeavesBare)
                    variableDefaultValue = TruncateToDeclaredLength(variableDefaultValue, variableType);
                else if (ReferenceEquals(variableDefaultValue, expr) && sourceExpr is not null)
                    variableDefaultValue = TSqlCharacterStoreTruncation.WrapStoredValue(variableDefaultValue, sourceExpr,
                        TSqlTypeAnalyzer.Instance.CreateType(variableType.DataType), context);
                expr = variableDefaultValue;

                SqlLocalVariableAssignExpression? assignment;
                if (deferToBodyTop)
                {
                    // The initializer becomes an assignment statement; the declaration stays bare.
                    assignment = null;
                    // The assignment is returned in order with the other statements. The
                    // declaration itself is still saved below, without an initializer.
                    statementDeclarations.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(variableNameString), expr), true));
                }
                else
                {
                    var assignEqual = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal));
                    // With no initializer the declaration is emitted with no assignment, so the
                    // variable starts as NULL.
                    assignment = expr is null ? null : Sql.LocalVariableAssignExpression(assignEqual, expr);
                }

                var variableNameExpr = Sql.NameList(new List<SqlName> { variableName });
                var declaration = Sql.LocalVariableDeclare(variableNameExpr, variableType, assignment);

                var declarationWithComments = Sql.DeclarationItemWithSemiColon(declaration);
                if (isFirstDeclaration)
                {
                    isFirstDeclaration = false;
                    declarationWithComments = NodeCommentsUtils.AddOriginalComments(declarationWithComments, comments);
                }
                var unreferencedCursorVariable = TSqlUnreferencedCursorVariableDecorations.GetUnreferencedCursorVariable(originalNodeItem, context.ItemInstance);
                if (unreferencedCursorVariable != null)
                {
                    TSqlUnreferencedCursorVariableDecorations.SetUnreferencedCursorVariable(declarationWithComments, context.ItemInstance, unreferencedCursorVariable);
                }

                // Scalar declarations go to the scope's declaration list and are not returned.
                // statementDeclarations only holds tables and deferred assignments.
                SaveNodeToContext(context, declarationWithComments);
            }
        }

        return statementDeclarations;
    }

    /// <summary>
    /// T-SQL stores a variable default into its declared type: a fractional value
    /// stored into an integer type is truncated (TRUNC), and a character literal
    /// longer than the declared length is cut to it (LEFT).
    /// </summary>
    private static SqlExpr? CoerceDefaultToDeclaredType(SqlExpr? defaultValue, SqlExpr? originalDefaultValue,
        SqlDataTypeAttribute variableType, TSqlToSnowContext context)
    {
        if (defaultValue is null)
            return null;

        var declaredName = variableType.DataType.GetName(NameFormat.Canonical);
        // The fraction test runs on the original T-SQL default, but TRUNC wraps the transformed
        // one. Example: INT = 2.7 becomes TRUNC(2.7), which stores 2 the way T-SQL does.
        if (IntegerTypes.Contains(declaredName) &&
            CarriesFractionalPart(originalDefaultValue, context))
        {
            List<SqlArgumentBase> arguments = [Sql.Argument(defaultValue)];
            var round = Sql.FunctionExpr(
                Sql.SingleNameExpr("TRUNC"),
                Sql.ArgumentList(arguments));
            return round;
        }
        // Only plain string literals are cut here. Other character defaults pass through
        // unchanged, and the caller decides whether to wrap them.
        if (CharacterStringTypes.Contains(declaredName) &&
            defaultValue is SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NLiteral } character)
        {
            var length = DeclaredLength(variableType.DataType);
            // Example: VARCHAR(3) = 'abcd' counts 4 > 3 and becomes LEFT('abcd', 3). A declaration
            // without a length is never cut.
            if (length is not null && StringLiteralLength(character.Literal.Text) > length.Value)
                return LeftToLength(defaultValue, length.Value);
        }
        return defaultValue;
    }

    /// <summary>
    /// Cuts a character default to the declared length of its variable. A NULL
    /// default, a non-character type or a type without a declared length keeps the
    /// default as it is.
    /// </summary>
    private static SqlExpr? TruncateToDeclaredLength(SqlExpr? defaultValue, SqlDataTypeAttribute variableType)
    {
        // A NULL default is never wrapped, so a bare declaration stays NULL rather than becoming
        // LEFT(NULL, n).
        if (defaultValue is null
            || ExpressionUtils.IsNullExpression(defaultValue)
            || !CharacterStringTypes.Contains(variableType.DataType.GetName(NameFormat.Canonical))
            || DeclaredLength(variableType.DataType) is not { } declaredLength)
            return defaultValue;
        return LeftToLength(defaultValue, declaredLength);
    }

    /// <summary>
    /// The cut a store into a declared length makes: LEFT(value, length), without padding.
    /// </summary>
    private static SqlExpr LeftToLength(SqlExpr value, long length)
    {
        List<SqlArgumentBase> arguments = [
            Sql.Argument(value),
            Sql.Argument(Sql.LiteralExpr(Sql
                .Literal(length.ToString(System.Globalization.CultureInfo.InvariantCulture))))];
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("LEFT"),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// The stored character count of an ANSI string literal: its text minus the
    /// outer quotes, the national-string N prefix, and the doubled quotes an
    /// embedded apostrophe is escaped by ('it''s' is 4 characters).
    /// </summary>
    private static int StringLiteralLength(string literalText)
    {
        var bare = literalText;
        // The N prefix is stripped before the quotes, so N'abc' and 'abc' both count 3.
        if (bare.StartsWith('N') || bare.StartsWith('n'))
            bare = bare[1..];
        // Text without surrounding quotes is counted as it stands.
        if (bare.Length >= 2 && bare[0] == '\'' && bare[^1] == '\'')
            bare = bare[1..^1];
        var escapes = 0;
        // The extra i++ skips the second quote of a pair so it is not paired again: 'a''''b'
        // leaves a''''b, 6 characters with 2 escapes, so 4 are stored.
        for (var i = 0; i < bare.Length - 1; i++)
            if (bare[i] == '\'' && bare[i + 1] == '\'')
            {
                escapes++;
                i++;
            }
        // Example: 'it''s' leaves it''s, 5 characters with one escape, so 4.
        return bare.Length - escapes;
    }

    /// <summary>
    /// The numeric literal behind a default expression through an optional sign:
    /// a <c>-1</c> default is judged by the same literal a bare <c>1</c> is.
    /// </summary>
    private static SqlLiteralExpr? NumericLiteralOf(SqlExpr? expr) => expr switch
    {
        SqlNegate unary => NumericLiteralOf(unary.Expr),
        SqlPositive unary => NumericLiteralOf(unary.Expr),
        SqlLiteralExpr { Literal.Kind: not (LiteralKind.String or LiteralKind.NLiteral or LiteralKind.Null) } literal => literal,
        _ => null,
    };

    /// <summary>A declared type's precision, when the declaration spells one.</summary>
    private static long? DeclaredLength(SqlDataType declaredType)
    {
        if (declaredType is not SqlSimpleDataType { DataTypeSize.HasValue: true } simpleType)
            return null;
        ITypeSize declaredSize = simpleType.DataTypeSize.Value;
        // The precision slot holds the declared length of a character type, so VARCHAR(20) yields
        // 20.
        return declaredSize is not null && declaredSize.HasPrecision ? declaredSize.Precision : null;
    }

    /// <summary>
    /// Whether a default expression carries a fractional part that a store into an
    /// integer type would drop. A numeric literal is judged by its text. Any other
    /// default is judged by its type from the symbol table: an unresolved or
    /// non-numeric type, an integer type, or a scale of zero carries none.
    /// </summary>
    private static bool CarriesFractionalPart(SqlExpr? sourceDefaultValue, TSqlToSnowContext context)
    {
        // A signed literal such as -2.5 is judged by its text, without asking the type solver.
        if (NumericLiteralOf(sourceDefaultValue) is { } literal)
            return HasFractionalPart(literal.Literal.Text);

        var type = TSqlTypeSolver.Instance.GetType(sourceDefaultValue!, key =>
            context.SymbolResolver.GetSymbol(key));
        // An expression whose type cannot be resolved is left untouched rather than wrapped in
        // TRUNC.
        if (type is null || !context.Mappings.NumericTypes.Contains(type.Value))
            return false;
        if (context.Mappings.IntegerTypes.Contains(type.Value))
            return false;
        // A numeric non-integer type whose scale is unknown is treated as fractional. Only an
        // explicit scale of 0, as in DECIMAL(10,0), counts as having none.
        var size = type.Size;
        return !(size is { HasScale: true, Scale: 0 });
    }

    /// <summary>A literal's text carries a nonzero fractional digit.</summary>
    private static bool HasFractionalPart(string literalText) =>
        decimal.TryParse(literalText,
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture,
            out var numericValue) && numericValue != decimal.Truncate(numericValue);

    /// <summary>
    /// Makes sure the declaration list of the current scope exists.
    /// </summary>
    private void InitializeDeclarationVariables(TSqlToSnowContext context)
    {
        // This must run before SaveNodeToContext, which dereferences these lists with the
        // null-forgiving operator.
        if (DeclaresIntoRoutine(context))
            context.SnowScriptProcedureDeclarations ??= [];
        else
            context.AnonymousBlockDeclarations ??= [];
    }

    /// <summary>
    /// Declarations inside a procedural object, outside a dynamic SQL string block,
    /// go to the procedure's declarations; all others to the anonymous block's.
    /// </summary>
    private static bool DeclaresIntoRoutine(TSqlToSnowContext context) =>
        context.IsInsideProceduralObject && !context.IsInsideDynamicSqlStringBlock;

    private void SaveNodeToContext(TSqlToSnowContext context, SqlDeclarationItemWithSemiColon sfDeclarationWithComments)
    {
        if (DeclaresIntoRoutine(context))
            context.SnowScriptProcedureDeclarations!.Add(sfDeclarationWithComments);
        else
            context.AnonymousBlockDeclarations!.Add(sfDeclarationWithComments);
    }

    /// <summary>
    /// Handles the declaration of variables with a table type.
    /// </summary>
    /// <example>
    /// <code>
    /// DECLARE @MyTable TABLE (Id INT);
    /// </code>
    /// </example>
    /// <param name="tableDeclare"></param>
    /// <param name="context"></param>
    public ISqlTopLevelObject? HandleTableDeclareCase(TSqlLocalVariableDeclare tableDeclare,
        TSqlToSnowContext context, Dictionary<CommentPos, List<IComment>> comments)
    {
        // Only a column-definition table type lowers; any other table type yields null and no
        // table.
        if (((SqlDataTypeAttribute)tableDeclare.DataType.Value).DataType is not SqlTableType
            { Elements: SqlTableTypeColumnDefinition tableTypeColumnDefinition })
            return null;

        return CreateTemporaryTable(tableDeclare, tableTypeColumnDefinition, context);
    }

    /// <summary>
    /// Creates the temporary table backing a table-type variable from the table
    /// type transformed without its inline indexes. A table type with a unique
    /// constraint gets an issue on the created table.
    /// </summary>
    private SqlCreateTable? CreateTableTypeVariableTable(TSqlLocalVariableDeclare tableDeclare,
        DataTypes.TSqlTableTypeDefinition definition, TSqlToSnowContext context)
    {
        var embeddedTransformer = new TSqlEmbeddedTransformer<TSqlToSnowContext>(context, tableDeclare);
        // Indexes are removed before transformation because CREATE TABLE does not accept inline
        // indexes.
        if (embeddedTransformer.TryTransformDataType(WithoutIndexes(definition.TableType), context) is not SqlTableType
            { Elements: SqlTableTypeColumnDefinition tableTypeColumnDefinition })
            return null;

        var temporaryTable = CreateTemporaryTable(tableDeclare, tableTypeColumnDefinition, context);
        // The unique constraint stays on the table type as written, so the issue is attached to
        // the created table.
        if (definition.HasUniqueConstraint)
            ewiProcessor.AddEwiDecoration(temporaryTable, context, Snow.Issues.IssueName.TableTypeUniqueConstraintLowered);
        return temporaryTable;
    }

    /// <summary>
    /// A table type may declare its indexes inline (INDEX idx (col)). The
    /// declaration becomes a CREATE TABLE, which does not take them, so they are
    /// left out. Everything else is preserved.
    /// </summary>
    private static SqlTableType WithoutIndexes(SqlTableType definition)
    {
        if (definition.Elements is not SqlTableTypeColumnDefinition columns)
            return definition;
        var sourceElements = columns.ColumnDefintionList.TableElements;
        var elements = sourceElements.Where(element => element is not ISqlInlineIndexElement).ToList();
        // When no index was present, the same instance is returned and nothing is copied.
        if (elements.Count == sourceElements.Count)
            return definition;
        return definition.Copy(columns.Copy(elements.ToSeq<ISqlTableElement, SqlComma>()));
    }

    private static SqlCreateTable CreateTemporaryTable(TSqlLocalVariableDeclare tableDeclare,
        SqlTableTypeColumnDefinition elements, TSqlToSnowContext context)
    {
        // OR REPLACE lets a declaration that runs again recreate the table instead of failing on
        // an existing one.
        var createTableStart = Sql.CreateTableStart(Sql.OrReplace(),
            Sf.TableScope(null), null);

        var variableName = NameManipulationUtils.RemoveAtCharacterFromName(tableDeclare.VariablesNames.Names.First);
        var simpleTableName = Sql.SimpleName(variableName);

        var createTableStatement = Sql.CreateTable(createTableStart, simpleTableName, tableContentsSource: elements.ColumnDefintionList);

        // Adding the create Drop Table
        var dropStatement = Sf.Stat(Sql.DropTableStatement(Sql
            .IfNotExists(false),
            new List<SqlName> { simpleTableName }),
            true);

        (context.DropTableStatements ??= []).Add(dropStatement);

        return createTableStatement;
    }
}
