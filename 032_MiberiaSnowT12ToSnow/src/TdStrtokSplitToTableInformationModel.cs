/*
 * Holds the state for rewriting a query that uses a STRTOK split-to-table function.
 * CollectInitialInformation records the function's AS-clause name and its RETURNS columns, mapping
 * the second and third positions to INDEX and VALUE.
 * MarkSelectColumnsReferencingStrtokFunctionColumns then walks a select body, decorates references
 * to those columns and sets flags when the first column or an asterisk appears.
 * GetColumnsFromStrtokExpressions builds the replacement select list from those flags.
 * AddStrtokFunctionReferencesToFromClause prepends collected table names to the FROM list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

public class TdStrtokSplitToTableInformationModel
{
    private readonly SqlEmit sql = SqlEmit.Instance;
    private const int Index = 1;
    private const int Value = 2;

    public TdStrtokSplitToTableInformationModel()
    {
        TableReferences = new List<string>();
        FirstParameterExpression = null;
        AsClauseName = string.Empty;
        ReturnColumns = new StrtokColumns();
        HasStrtokFunction = false;
        AddFirstParameterExpressionInSelectColumn = false;
        AsteriskOrFirstColumnFound = false;
        ParameterPositionIsTable = new Dictionary<int, bool>();
    }

    /// <summary>
    /// Read and cleared by AddStrtokFunctionReferencesToFromClause through the query context's
    /// instance rather than through this one.
    /// </summary>
    public List<string> TableReferences { get; set; }
    /// <summary>
    /// Starts as null, and every cast builder uses it as the operand without a check.
    /// </summary>
    public SqlExpr FirstParameterExpression { get; set; }
    public string AsClauseName { get; set; }
    /// <summary>
    /// Aliases, DataTypes and AliasesAndMappings are filled together in declaration order. Index 0
    /// is the first column, and indexes 1 and 2 are the columns mapped to INDEX and VALUE.
    /// </summary>
    public StrtokColumns ReturnColumns { get; set; }
    public bool HasStrtokFunction { get; set; }
    public Dictionary<int, bool> ParameterPositionIsTable { get; set; }
    /// <summary>
    /// Set by the select walk on a bare or qualified asterisk, or on any reference to the first
    /// return column.
    /// </summary>
    public bool AsteriskOrFirstColumnFound { get; set; }
    /// <summary>
    /// Set only when the first return column is referenced inside an expression rather than as a
    /// plain select item.
    /// </summary>
    public bool AddFirstParameterExpressionInSelectColumn { get; set; }

    /// <summary>
    /// When the flag is set, the result starts with a cast of the first parameter aliased as the
    /// first return column. The original columns then follow in order, each rewritten by
    /// InsertColumn.
    /// </summary>
    public List<SqlExpr> GetColumnsFromStrtokExpressions(Sequence<SqlExpr, SqlComma> columns, T12ToSnowReplacerContext ctx, IEwiProcessor ewiProcessor)
    {
        var newColumns = new List<SqlExpr>();
        if (AddFirstParameterExpressionInSelectColumn)
        {
            // Indexing Aliases[0] requires CollectInitialInformation to have recorded at least one
            // return column.
            var dataType = ReturnColumns.GetDataTypeForColumn(ReturnColumns.Aliases[0]);
            var asClause = sql.AsClause(sql.SimpleName(sql.Ident(ReturnColumns.Aliases[0])), true);
            var operand = sql.CastOperand(FirstParameterExpression);
            var targetType = sql.CastTargetType(dataType);
            var castExpression = sql.CastSpecification(operand, targetType);
            newColumns.Add(sql.ExprAlias(castExpression, asClause));
        }

        foreach (var column in columns)
        {
            InsertColumn(column, FirstParameterExpression, newColumns);
        }

        return newColumns;
    }

    /// <summary>
    /// Reads the column's type by its name and replaces the name with its mapping. For example, if
    /// column t is third in RETURNS, this yields CAST(VALUE AS type of t). Only
    /// SingleAccessInColumn adds AS t, so the output column keeps its name and comments.
    /// </summary>
    public SqlExpr TransformSingleName(SqlSingleNameExpr column, ColumnTransformations transformationType)
    {
        var comments = CommentUtils.CopyNodeComments(column, EmbeddedCommentsBehavior.All);

        var name = column.GetName(NameFormat.NoAlias);
        var dataType = ReturnColumns.GetDataTypeForColumn(name);
        var targetType = sql.CastTargetType(dataType);

        // The indexer expects the name to have been collected from RETURNS.
        var ident = sql.Ident(ReturnColumns.AliasesAndMappings[name]);
        var operand = sql.CastOperand(sql.SingleNameExpr(ident));

        var castSpecification = sql.CastSpecification(operand, targetType);
        if (transformationType != ColumnTransformations.SingleAccessInColumn)
        {
            return castSpecification;
        }

        var asClause = sql.AsClause(sql.SimpleName(sql.Ident(name)).AddOriginalComments(comments), true);
        var transformed = sql.ExprAlias(castSpecification, asClause);
        return transformed;
    }

    /// <summary>
    /// Keeps the left qualifier and swaps only the right part, so x.t becomes CAST(x.VALUE AS
    /// type); only QualifiedInColumn adds the alias.
    /// </summary>
    public SqlExpr TransformQualifiedName(SqlQualifiedNameExpr column, ColumnTransformations transformationType)
    {
        var comments = CommentUtils.CopyNodeComments(column, EmbeddedCommentsBehavior.All);

        var name = column.Right.GetName(NameFormat.NoAlias);
        var dataType = ReturnColumns.GetDataTypeForColumn(name);
        var targetType = sql.CastTargetType(dataType);

        var ident = sql.Ident(ReturnColumns.AliasesAndMappings[name]);
        var right = sql.SingleNameExpr(ident);

        var operand = sql.CastOperand(sql.QualifiedNameExpr(column.Left, right));

        var castSpecification = sql.CastSpecification(operand, targetType);

        if (transformationType != ColumnTransformations.QualifiedInColumn)
        {
            return castSpecification;
        }

        var asClause = sql.AsClause(sql.SimpleName(sql.Ident(name)).AddOriginalComments(comments), true);
        var transformed = sql.ExprAlias(castSpecification, asClause);
        return transformed;
    }

    /// <summary>
    /// Copies the list, or starts empty when it is null, and inserts each reference at index 0.
    /// References [a, b] with FROM [x] therefore give [b, a, x].
    /// </summary>
    public SqlFromClause AddStrtokFunctionReferencesToFromClause(Sequence<SqlFromElement, SqlComma> fromList, T12ToSnowReplacerContext ctx)
    {
        var elements = fromList != null
            ? new List<SqlFromElement>(fromList)
            : new List<SqlFromElement>();

        foreach (var tableReference in ctx.GetQueryContext().StrtokSplitToTableInformation.TableReferences)
        {
            elements.Insert(
                0,
                SqlEmit.Instance.TableOrQueryFactor(SqlEmit.Instance.SimpleName(SqlEmit.Instance.Ident(tableReference)), null));
        }
        // Clearing the list stops a later call from prepending the same tables again.
        ctx.GetQueryContext().StrtokSplitToTableInformation.TableReferences.Clear();

        return SqlEmit.Instance.FromClause(true, elements);
    }

    /// <summary>
    /// Must run before the marking and building methods, because those methods index
    /// ReturnColumns.Aliases.
    /// </summary>
    public void CollectInitialInformation(Sequence<TdReturnsElements, SqlComma> returnsElements, TdTableFunction tableFunction)
    {
        AsClauseName = tableFunction.AsClause.Value.Name.GetName(NameFormat.NoAlias);
        CollectReturnColumnsInformation(returnsElements);
        HasStrtokFunction = true;
    }

    /// <summary>
    /// Walks the select body pre-order with parent tracking, so each handler can check whether its
    /// node is a direct select item. The handlers share referencesInColumns, so once a column has
    /// been seen as a plain select item, later references to it are not decorated.
    /// </summary>
    public void MarkSelectColumnsReferencingStrtokFunctionColumns(SqlSelectBody node, T12ToSnowReplacerContext ctx)
    {
        var referencesInColumns = new List<string>();
        var aliases = ReturnColumns.Aliases;
        Searcher<SearchState> search = new()
        {
            Spec = RSpec<ReplaceState>.New((SqlSingleNameExpr found, SearchState state) =>
            {
                var parent = state.Parent;
                // A single name under a qualified name is left to the qualified-name handler so it
                // is not processed twice.
                if (parent is not SqlQualifiedNameExpr)
                    MarkSelectColumnsReferencingStrtokFunctionColumns(ctx, found, referencesInColumns, aliases, parent);
            })
            |
            RSpec<ReplaceState>.New((SqlQualifiedNameExpr found, SearchState state) =>
            {
                MarkSelectColumnsReferencingStrtokFunctionColumns(ctx, found, state, referencesInColumns, aliases);
            })
            |
            RSpec<ReplaceState>.New((SqlQualifiedAsterisk _, SearchState _) => AsteriskOrFirstColumnFound = true)
        };
        var enableParentTracking = new SearchState();
        enableParentTracking.EnableParentTracking();
        search.Execute(node, Traversal.PreOrder, enableParentTracking);
    }

    /// <summary>
    /// A direct child of TdSelectBody is a plain select item and is marked QualifiedInColumn; any
    /// other parent means the reference sits inside an expression.
    /// </summary>
    private void MarkSelectColumnsReferencingStrtokFunctionColumns(T12ToSnowReplacerContext ctx, SqlQualifiedNameExpr found, SearchState state, List<string> referencesInColumns, List<string> aliases)
    {
        var name = found.Right.GetName(NameFormat.NoAlias);
        var isFirstTableColumn = aliases[0].Equals(name);

        if (aliases.Contains(name) && !referencesInColumns.Contains(name))
        {
            switch (state.Parent)
            {
                case TdSelectBody:
                    referencesInColumns.Add(name);
                    DecorateNode(found, isFirstTableColumn, ctx.ItemInstance, ColumnTransformations.QualifiedInColumn);
                    break;
                default:
                    DecorateNode(found, isFirstTableColumn, ctx.ItemInstance, ColumnTransformations.QualifiedInExpression);
                    ValidateReferenceIsFirstColumn(isFirstTableColumn);
                    break;
            }
        }

        // Unlike the single-name path, the first-column flag is set even when the name was handled
        // above.
        if (isFirstTableColumn) AsteriskOrFirstColumnFound = true;
    }

    /// <summary>
    /// Handles unqualified references. An asterisk is only checked when the name is not a return
    /// column, because a handled name returns early.
    /// </summary>
    private void MarkSelectColumnsReferencingStrtokFunctionColumns(T12ToSnowReplacerContext ctx, SqlSingleNameExpr found, ICollection<string> referencesInColumns, IList<string> aliases, ICompound parent)
    {
        string name = found.GetName(NameFormat.NoAlias);
        var isFirstTableColumn = aliases[0].Equals(name);

        if (aliases.Contains(name) && !referencesInColumns.Contains(name))
        {
            switch (parent)
            {
                case TdSelectBody:
                    referencesInColumns.Add(name);
                    DecorateNode(found, isFirstTableColumn, ctx.ItemInstance, ColumnTransformations.SingleAccessInColumn);
                    break;
                default:
                    DecorateNode(found, isFirstTableColumn, ctx.ItemInstance, ColumnTransformations.SingleAccessInExpression);
                    ValidateReferenceIsFirstColumn(isFirstTableColumn);
                    break;
            }
            return;
        }

        if (name.Equals("*") || isFirstTableColumn) AsteriskOrFirstColumnFound = true;
    }

    /// <summary>
    /// Acts only for the first return column, and then sets both flags.
    /// </summary>
    private void ValidateReferenceIsFirstColumn(bool isFirstTableColumn)
    {
        if (!isFirstTableColumn)
        {
            return;
        }
        AddFirstParameterExpressionInSelectColumn = true;
        AsteriskOrFirstColumnFound = true;
    }

    /// <summary>
    /// First-column references are not decorated, because they are replaced by the cast of the
    /// first parameter instead of a mapped column.
    /// </summary>
    private void DecorateNode(SqlExpr node, bool isFirstTableColumn, IDecorable itemInstance, ColumnTransformations transformationType)
    {
        if (!isFirstTableColumn)
        {
            TdDecorations.SetDecorationStrtokColumnInSelect(node, itemInstance, transformationType);
        }
    }

    /// <summary>
    /// With AS-clause name s, the index and value sources become the single identifiers "s.INDEX"
    /// and "s.VALUE".
    /// </summary>
    private void InsertColumn(SqlExpr column, SqlExpr firstParameterExpression, List<SqlExpr> newColumns)
    {
       const string indexSuffix = ".INDEX";
       const string valueSuffix = ".VALUE";

        string index = AsClauseName + indexSuffix;
        string value = AsClauseName + valueSuffix;
        var comments = CommentUtils.CopyNodeComments(column, EmbeddedCommentsBehavior.All);

        switch (column)
        {
            case SqlSingleNameExpr singleName:
                {
                    var name = singleName.GetName(NameFormat.NoAlias);
                    // A reference to any return column, whatever its position, becomes a cast of
                    // the first parameter to that column's type, aliased by its name.
                    if (ReturnColumns.Aliases.Contains(name))
                    {
                        newColumns.Add(InsertTransformedFirstColumn(singleName, singleName.GetName(NameFormat.NoAlias)));
                        break;
                    }

                    // A bare asterisk expands into the three return columns, and every other name
                    // passes through unchanged.
                    if (name.Equals("*"))
                    {
                        AddAllColumns(newColumns, firstParameterExpression, index, value, comments);
                    }
                    else
                    {
                        newColumns.Add(column);
                    }
                    break;
                }
            case SqlQualifiedNameExpr qualified:
                if (ReturnColumns.Aliases.Contains(qualified.Right.GetName(NameFormat.NoAlias)))
                {
                    newColumns.Add(InsertTransformedFirstColumn(qualified, qualified.Right.GetName(NameFormat.NoAlias)));
                }
                else
                {
                    newColumns.Add(column);
                }
                break;
            case SqlQualifiedAsterisk _:
                {
                    AddAllColumns(newColumns, firstParameterExpression, index, value, comments);
                    break;
                }
            default:
                newColumns.Add(column);
                break;
        }
    }

    private SqlExpr InsertTransformedFirstColumn(SqlExpr column, string name)
    {
        var comments = CommentUtils.CopyNodeComments(column, EmbeddedCommentsBehavior.All);
        var castSpecification = sql.CastSpecification(sql.CastOperand(FirstParameterExpression),
            sql.CastTargetType(ReturnColumns.GetDataTypeForColumn(name)));
        var transformed = sql.ExprAlias(castSpecification,
            sql.AsClause(sql.SimpleName(sql.Ident(name)).AddOriginalComments(comments), true));
        return transformed;
    }

    /// <summary>
    /// Expands an asterisk into three aliased casts: the first parameter as Aliases[0], "s.INDEX"
    /// as Aliases[1] and "s.VALUE" as Aliases[2]. This requires at least three return columns, and
    /// the asterisk's comments go on the first cast.
    /// </summary>
    private void AddAllColumns(List<SqlExpr> newColumns,SqlExpr firstParameterExpression, string index, string value, Dictionary<CommentPos, List<IComment>> comments)
    {
        newColumns.Add(
            sql.ExprAlias(
                    sql.CastSpecification(
                        sql.CastOperand(firstParameterExpression),
                        sql.CastTargetType(ReturnColumns.GetDataTypeForColumn(ReturnColumns.Aliases[0]))),
                    sql.AsClause(sql.SimpleName(sql.Ident(ReturnColumns.Aliases[0])), true))
                .AddOriginalComments(comments));

        newColumns.Add(
            sql.ExprAlias(
                sql.CastSpecification(
                    sql.CastOperand(sql.SingleNameExpr(sql.Ident(index))),
                    sql.CastTargetType(ReturnColumns.GetDataTypeForColumn(ReturnColumns.Aliases[1]))),
                sql.AsClause(sql.SimpleName(sql.Ident(ReturnColumns.Aliases[1])), true)));

        newColumns.Add(
            sql.ExprAlias(
                sql.CastSpecification(
                    sql.CastOperand(sql.SingleNameExpr(sql.Ident(value))),
                    sql.CastTargetType(ReturnColumns.GetDataTypeForColumn(ReturnColumns.Aliases[2]))),
                sql.AsClause(sql.SimpleName(sql.Ident(ReturnColumns.Aliases[2])), true)));
    }

    private void CollectReturnColumnsInformation(Sequence<TdReturnsElements, SqlComma> returnsElements)
    {
        // Positions count from 0, so RETURNS (k, n, t) maps k to an empty string, n to INDEX and t
        // to VALUE.
        int position = 0;
        foreach (TdReturnsElements column in returnsElements)
        {
            ReturnColumns.AliasesAndMappings.Add(column.ReturnsKeyword.GetName(NameFormat.NoAlias), GetSnowflakeMapping(position++));

            ReturnColumns.Aliases.Add(column.ReturnsKeyword.GetName(NameFormat.NoAlias));
            ReturnColumns.DataTypes.Add(column.DataType);
        }
    }

    private string GetSnowflakeMapping(int index)
    {
        const string index1Mapping = "INDEX";
        const string index2Mapping = "VALUE";

        // Every position other than 1 or 2 maps to an empty string.
        switch (index)
        {
            case 1:
                return index1Mapping;
            case 2:
                return index2Mapping;
            default:
                return string.Empty;
        }
    }
}
