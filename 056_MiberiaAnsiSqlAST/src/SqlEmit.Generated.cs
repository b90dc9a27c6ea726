/*
 * Builds ANSI SQL syntax-tree nodes for UPDATE statements, window clauses and frames, and a set of
 * keyword and operator tokens. Most public methods take the parts a caller supplies plus an
 * optional Comments value. They create the fixed keyword and punctuator tokens through
 * Instance.Keyword and Instance.Punctuator, and replace null optional arguments with empty
 * sequences, Option wrappers or default child nodes built through Instance. Each then hands the
 * finished pieces to an internal Create method, which only calls the node constructor. The
 * keyword-kind and operator methods at the end skip the Create step: they build EmitMetadata from
 * SqlLanguageServices.Instance and the comments and pass it by ref straight to the token
 * constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit : Emit
{
    [ExcludeFromCodeCoverage]
    public SqlVariantType VariantType(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // The comments value goes only to the VARIANT keyword token, which is the whole node.
        return CreateVariantType(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Variant, comments));
    }

    /// <summary>
    /// The Create methods take tokens that are already built, so no comments are attached and no
    /// defaults are filled in at this level; whatever they receive goes into the constructor
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlVariantType CreateVariantType(SqlKeyword variant)
    {
        return new SqlVariantType(variant);
    }

    [ExcludeFromCodeCoverage]
    public SqlWithWithoutTimeZone WithWithoutTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone)
    {
        // This node has no keyword of its own: both the WITH/WITHOUT part and the time-zone part
        // must be built by the caller.
        return CreateWithWithoutTimeZone(withOrWithoutKeyword, timeZone);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWithWithoutTimeZone CreateWithWithoutTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone)
    {
        return new SqlWithWithoutTimeZone(withOrWithoutKeyword, timeZone);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateKeywordStart UpdateKeywordStart(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Only the UPDATE keyword is created here, and it carries the given comments.
        return CreateUpdateKeywordStart(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateKeywordStart CreateUpdateKeywordStart(SqlKeyword update)
    {
        return new SqlUpdateKeywordStart(update);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateSetClause UpdateSetClause(Sequence<SqlUpdateSetElement, SqlComma> setClauseList = default(Sequence<SqlUpdateSetElement, SqlComma>), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // A null list becomes Sequence.Empty, so the SET clause always holds a sequence object,
        // possibly with no elements, rather than null.
        return CreateUpdateSetClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), setClauseList is null ? Sequence<SqlUpdateSetElement, SqlComma>.Empty : setClauseList);
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateSetClause CreateUpdateSetClause(SqlKeyword @set, Sequence<SqlUpdateSetElement, SqlComma> setClauseList)
    {
        return new SqlUpdateSetClause(@set, setClauseList);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateSetExprElement UpdateSetExprElement(SqlExpr expr)
    {
        // The expression is wrapped as given; this method supplies no keyword, punctuator or
        // default.
        return CreateUpdateSetExprElement(expr);
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateSetExprElement CreateUpdateSetExprElement(SqlExpr expr)
    {
        return new SqlUpdateSetExprElement(expr);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateStatement UpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable = default(Sequence<ISqlUpdateTarget>), SqlUpdateSetClause setClause = default(SqlUpdateSetClause), Sequence<SqlUpdateOption> updateOptions = default(Sequence<SqlUpdateOption>))
    {
        // Only updateStart has no fallback. For example, UpdateStatement(start) yields start, an
        // empty target sequence, a SET clause from Instance.UpdateSetClause() (itself a SET
        // keyword with an empty list) and an empty option sequence. Going through Instance means a
        // default SET clause is built by the same factory path as an explicit one.
        return CreateUpdateStatement(updateStart, targetTable is null ? Sequence<ISqlUpdateTarget>.Empty : targetTable, setClause is null ? Instance.UpdateSetClause() : setClause, updateOptions is null ? Sequence<SqlUpdateOption>.Empty : updateOptions);
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateStatement CreateUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
    {
        return new SqlUpdateStatement(updateStart, targetTable, setClause, updateOptions);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateTarget UpdateTarget(SqlAsCorrelationName asCorrelationName = default(SqlAsCorrelationName))
    {
        // The correlation name may be left out; Option.New wraps whatever arrives, and
        // CreateUpdateTarget picks a constructor from the Option's HasValue.
        return CreateUpdateTarget(Option.New<SqlAsCorrelationName>(asCorrelationName));
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateTarget CreateUpdateTarget(Option<SqlAsCorrelationName> asCorrelationName)
    {
        // The default LocationInfo is used only by the overload chosen when there is no
        // correlation name.
        var location = default(LocationInfo);
        // With a correlation name the one-argument constructor is used. Without one, the node gets
        // the overload that takes a location by ref, and that location is the default value from
        // the line above.
        return asCorrelationName.HasValue ? new SqlUpdateTarget(asCorrelationName) : new SqlUpdateTarget(asCorrelationName, ref location);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateTargetName UpdateTargetName(SqlName nameTarget, SqlAsCorrelationName asCorrelationName = default(SqlAsCorrelationName))
    {
        // Unlike UpdateTarget, this node always gets the single constructor, whether or not a
        // correlation name is given.
        return CreateUpdateTargetName(nameTarget, Option.New<SqlAsCorrelationName>(asCorrelationName));
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateTargetName CreateUpdateTargetName(SqlName nameTarget, Option<SqlAsCorrelationName> asCorrelationName)
    {
        return new SqlUpdateTargetName(nameTarget, asCorrelationName);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateFromOption UpdateFromOption(SqlFromClause fromClause = default(SqlFromClause))
    {
        // A null FROM clause is replaced by Instance.FromClause(), so CreateUpdateFromOption never
        // receives null.
        return CreateUpdateFromOption(fromClause is null ? Instance.FromClause() : fromClause);
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateFromOption CreateUpdateFromOption(SqlFromClause fromClause)
    {
        // The default location is passed only when the FROM clause reports no start token.
        var location = default(LocationInfo);
        // GetStart() being null selects the overload with the explicit default location; a clause
        // with a start token uses the plain constructor. This is the same two-constructor choice
        // made in CreateUpdateTarget, but keyed on the child's start token rather than on an
        // Option.
        return fromClause.GetStart() is null ? new SqlUpdateFromOption(fromClause, ref location) : new SqlUpdateFromOption(fromClause);
    }

    [ExcludeFromCodeCoverage]
    public SqlUpdateWhereOption UpdateWhereOption(SqlWhereClause whereClause)
    {
        // The WHERE clause has no default, so the caller must always pass one.
        return CreateUpdateWhereOption(whereClause);
    }

    [ExcludeFromCodeCoverage]
    internal SqlUpdateWhereOption CreateUpdateWhereOption(SqlWhereClause whereClause)
    {
        return new SqlUpdateWhereOption(whereClause);
    }

    [ExcludeFromCodeCoverage]
    public SqlParenthesizedBooleanValueExpression ParenthesizedBooleanValueExpression(SqlExpr booleanValueExpression, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Both the opening and closing parenthesis are built with the same comments value, so any
        // comments given are handed to each token. The expression in between is taken as given.
        return CreateParenthesizedBooleanValueExpression(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), booleanValueExpression, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlParenthesizedBooleanValueExpression CreateParenthesizedBooleanValueExpression(SqlPunctuator lpar, SqlExpr booleanValueExpression, SqlPunctuator rpar)
    {
        return new SqlParenthesizedBooleanValueExpression(lpar, booleanValueExpression, rpar);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowCurrentRow WindowCurrentRow(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // CURRENT and ROW are two separate keyword tokens, each built with the same comments
        // value.
        return CreateWindowCurrentRow(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowCurrentRow CreateWindowCurrentRow(SqlKeyword current, SqlKeyword row)
    {
        return new SqlWindowCurrentRow(current, row);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowDefinition WindowDefinition(SqlName windowName, SqlWindowSpecification specification = default(SqlWindowSpecification), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // The AS token comes from Keyword.Aas. A null specification is replaced by
        // Instance.WindowSpecification() with no arguments, which builds the parentheses with
        // every inner part wrapped from null.
        return CreateWindowDefinition(windowName, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), specification is null ? Instance.WindowSpecification() : specification);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowDefinition CreateWindowDefinition(SqlName windowName, SqlKeyword aas, SqlWindowSpecification specification)
    {
        return new SqlWindowDefinition(windowName, aas, specification);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameBetween WindowFrameBetween(SqlWindowFrameBound value1, SqlWindowFrameBound value2, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // The arguments are placed in source order, BETWEEN value1 AND value2, and both keywords
        // are built with the same comments value.
        return CreateWindowFrameBetween(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Between, comments), value1, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments), value2);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameBetween CreateWindowFrameBetween(SqlKeyword between, SqlWindowFrameBound value1, SqlKeyword and, SqlWindowFrameBound value2)
    {
        return new SqlWindowFrameBetween(between, value1, and, value2);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameClause WindowFrameClause(SqlWindowFrameUnits units, SqlWindowFrameExtent frame, SqlWindowFrameExclusion exclusion = default(SqlWindowFrameExclusion))
    {
        // The exclusion part is optional and is wrapped by Option.New; units and frame must both
        // be given.
        return CreateWindowFrameClause(units, frame, Option.New<SqlWindowFrameExclusion>(exclusion));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameClause CreateWindowFrameClause(SqlWindowFrameUnits units, SqlWindowFrameExtent frame, Option<SqlWindowFrameExclusion> exclusion)
    {
        return new SqlWindowFrameClause(units, frame, exclusion);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameExclusion WindowFrameExclusion(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // This node holds just the EXCLUDE keyword. The fuller exclusion forms below each have
        // their own method and node type.
        return CreateWindowFrameExclusion(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exclude, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameExclusion CreateWindowFrameExclusion(SqlKeyword exclude)
    {
        return new SqlWindowFrameExclusion(exclude);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameExcludeCurrentRow WindowFrameExcludeCurrentRow(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Three keywords are built in order, EXCLUDE CURRENT ROW, each with the same comments
        // value.
        return CreateWindowFrameExcludeCurrentRow(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exclude, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameExcludeCurrentRow CreateWindowFrameExcludeCurrentRow(SqlKeyword exclude, SqlKeyword current, SqlKeyword row)
    {
        return new SqlWindowFrameExcludeCurrentRow(exclude, current, row);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameExcludeGroup WindowFrameExcludeGroup(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Builds EXCLUDE GROUP as two keyword tokens.
        return CreateWindowFrameExcludeGroup(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exclude, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Group, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameExcludeGroup CreateWindowFrameExcludeGroup(SqlKeyword exclude, SqlKeyword group)
    {
        return new SqlWindowFrameExcludeGroup(exclude, group);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameExcludeTies WindowFrameExcludeTies(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Builds EXCLUDE TIES as two keyword tokens.
        return CreateWindowFrameExcludeTies(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exclude, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ties, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameExcludeTies CreateWindowFrameExcludeTies(SqlKeyword exclude, SqlKeyword ties)
    {
        return new SqlWindowFrameExcludeTies(exclude, ties);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameExcludeNoOthers WindowFrameExcludeNoOthers(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Builds EXCLUDE NO OTHERS as three keyword tokens, in that order.
        return CreateWindowFrameExcludeNoOthers(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exclude, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Others, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameExcludeNoOthers CreateWindowFrameExcludeNoOthers(SqlKeyword exclude, SqlKeyword no, SqlKeyword others)
    {
        return new SqlWindowFrameExcludeNoOthers(exclude, no, others);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameExtent WindowFrameExtent(Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue)
    {
        // The caller chooses between a single start bound and a BETWEEN form by building the
        // Choice; this method adds nothing.
        return CreateWindowFrameExtent(extentValue);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameExtent CreateWindowFrameExtent(Choice<SqlWindowFrameStart, SqlWindowFrameBetween> extentValue)
    {
        return new SqlWindowFrameExtent(extentValue);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFrameFollowing WindowFrameFollowing(SqlExpr unsignedValue, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // The value comes before the keyword, as in 5 FOLLOWING. Only the FOLLOWING keyword
        // carries the comments.
        return CreateWindowFrameFollowing(unsignedValue, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Following, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFrameFollowing CreateWindowFrameFollowing(SqlExpr unsignedValue, SqlKeyword following)
    {
        return new SqlWindowFrameFollowing(unsignedValue, following);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFramePreceding WindowFramePreceding(SqlExpr unsignedValue, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Mirrors WindowFrameFollowing, with PRECEDING after the value.
        return CreateWindowFramePreceding(unsignedValue, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Preceding, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFramePreceding CreateWindowFramePreceding(SqlExpr unsignedValue, SqlKeyword preceding)
    {
        return new SqlWindowFramePreceding(unsignedValue, preceding);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowsUnit RowsUnit(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // ROWS, GROUPS and RANGE each have their own unit node made of one keyword.
        return CreateRowsUnit(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowsUnit CreateRowsUnit(SqlKeyword rows)
    {
        return new SqlRowsUnit(rows);
    }

    [ExcludeFromCodeCoverage]
    public SqlGroupsUnit GroupsUnit(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Builds the GROUPS unit from its single keyword.
        return CreateGroupsUnit(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Groups, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlGroupsUnit CreateGroupsUnit(SqlKeyword groups)
    {
        return new SqlGroupsUnit(groups);
    }

    [ExcludeFromCodeCoverage]
    public SqlRangeUnit RangeUnit(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Builds the RANGE unit from its single keyword.
        return CreateRangeUnit(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Range, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlRangeUnit CreateRangeUnit(SqlKeyword range)
    {
        return new SqlRangeUnit(range);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowFunctionExpr WindowFunctionExpr(SqlExpr windowFunctionType, SqlWindowNameOrSpecification nameOrSpecification, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // OVER is created here and placed between the function expression and the window name or
        // specification, and the comments attach to it.
        return CreateWindowFunctionExpr(windowFunctionType, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Over, comments), nameOrSpecification);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowFunctionExpr CreateWindowFunctionExpr(SqlExpr windowFunctionType, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification)
    {
        return new SqlWindowFunctionExpr(windowFunctionType, over, nameOrSpecification);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowNameOrSpecification WindowNameOrSpecification(Choice<SqlName, SqlWindowSpecification> nameOrSpec)
    {
        // The Choice decides whether a named window or an inline specification follows OVER.
        return CreateWindowNameOrSpecification(nameOrSpec);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowNameOrSpecification CreateWindowNameOrSpecification(Choice<SqlName, SqlWindowSpecification> nameOrSpec)
    {
        return new SqlWindowNameOrSpecification(nameOrSpec);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowPartitionClause WindowPartitionClause(bool? lpar = default(bool?), Sequence<SqlExpr, SqlComma> partitionReference = default(Sequence<SqlExpr, SqlComma>), bool? rpar = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // PARTITION and BY are always emitted. Each parenthesis flag falls back to its own
        // default-value field when null and is resolved on its own. For example, lpar: true with
        // rpar left null gives an LPAR token and takes the RPAR decision from the rpar default
        // field. A true flag builds the punctuator and casts it to Option<SqlPunctuator>; false
        // gives Option.Empty. A null reference list becomes Sequence.Empty.
        return CreateWindowPartitionClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), (lpar != null ? lpar.Value : windowPartitionClauseLparDefaultValue) ? (Option<SqlPunctuator>)Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, partitionReference is null ? Sequence<SqlExpr, SqlComma>.Empty : partitionReference, (rpar != null ? rpar.Value : windowPartitionClauseRparDefaultValue) ? (Option<SqlPunctuator>)Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowPartitionClause CreateWindowPartitionClause(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> partitionReference, Option<SqlPunctuator> rpar)
    {
        return new SqlWindowPartitionClause(partition, by, lpar, partitionReference, rpar);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowPartitionColumnReference WindowPartitionColumnReference(SqlExpr column, SqlCollate collate = default(SqlCollate))
    {
        // The COLLATE part is optional and wrapped by Option.New; the column expression is
        // required.
        return CreateWindowPartitionColumnReference(column, Option.New<SqlCollate>(collate));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowPartitionColumnReference CreateWindowPartitionColumnReference(SqlExpr column, Option<SqlCollate> collate)
    {
        return new SqlWindowPartitionColumnReference(column, collate);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowClause WindowClause(Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList = default(Sequence<SqlWindowDefinition, SqlComma>), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // Builds the WINDOW keyword; a null definition list becomes Sequence.Empty, as in
        // UpdateSetClause.
        return CreateWindowClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Window, comments), windowDefinitionList is null ? Sequence<SqlWindowDefinition, SqlComma>.Empty : windowDefinitionList);
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowClause CreateWindowClause(SqlKeyword window, Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList)
    {
        return new SqlWindowClause(window, windowDefinitionList);
    }

    [ExcludeFromCodeCoverage]
    public SqlWindowSpecification WindowSpecification(SqlName existingWindowName = default(SqlName), ISqlWindowPartitioning partitionClause = default(ISqlWindowPartitioning), ISqlWindowOrdering orderByClause = default(ISqlWindowOrdering), SqlWindowFrameClause frameClause = default(SqlWindowFrameClause), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // The four inner parts are each wrapped by Option.New whether given or not, and sit
        // between the parentheses in a fixed order: existing name, partition, ordering, frame.
        // Both parentheses are built with the same comments value.
        return CreateWindowSpecification(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Option.New<SqlName>(existingWindowName), Option.New<ISqlWindowPartitioning>(partitionClause), Option.New<ISqlWindowOrdering>(orderByClause), Option.New<SqlWindowFrameClause>(frameClause), Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlWindowSpecification CreateWindowSpecification(SqlPunctuator lpar, Option<SqlName> existingWindowName, Option<ISqlWindowPartitioning> partitionClause, Option<ISqlWindowOrdering> orderByClause, Option<SqlWindowFrameClause> frameClause, SqlPunctuator rpar)
    {
        return new SqlWindowSpecification(lpar, existingWindowName, partitionClause, orderByClause, frameClause, rpar);
    }

    [ExcludeFromCodeCoverage]
    public Zenletia.Common.AST.Comments Comments(Sequence<Zenletia.Common.AST.IComment> above = default(Sequence<Zenletia.Common.AST.IComment>), Sequence<Zenletia.Common.AST.IComment> left = default(Sequence<Zenletia.Common.AST.IComment>), Sequence<Zenletia.Common.AST.IComment> right = default(Sequence<Zenletia.Common.AST.IComment>), Sequence<Zenletia.Common.AST.IComment> below = default(Sequence<Zenletia.Common.AST.IComment>))
    {
        // Builds a fresh Comments and passes all four position sequences to Add in the order
        // above, left, right, below. Null sequences are passed on as they are.
        return new Zenletia.Common.AST.Comments().Add(above, left, right, below);
    }

    [ExcludeFromCodeCoverage]
    public Zenletia.Common.AST.Comments Comments(string atomText, Sequence<Zenletia.Common.AST.IComment> above = default(Sequence<Zenletia.Common.AST.IComment>), Sequence<Zenletia.Common.AST.IComment> left = default(Sequence<Zenletia.Common.AST.IComment>), Sequence<Zenletia.Common.AST.IComment> right = default(Sequence<Zenletia.Common.AST.IComment>), Sequence<Zenletia.Common.AST.IComment> below = default(Sequence<Zenletia.Common.AST.IComment>))
    {
        // Same as the overload above, with atomText given to Add ahead of the four position
        // sequences.
        return new Zenletia.Common.AST.Comments().Add(atomText, above, left, right, below);
    }

    [ExcludeFromCodeCoverage]
    public SqlActionKeyword ActionKeyword(ActionKeywordEnum kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        // This local gives CreateEmitMetadata storage to work on, and its ref result is passed to
        // the constructor below.
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // The language services are taken from SqlLanguageServices.Instance, cast to
        // LanguageServices, and combined with the comments. The kind picks which action keyword
        // the token stands for.
        return new SqlActionKeyword(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SqlAlterActionKeyword AlterActionKeyword(AlterActionKeyword kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // Follows the same metadata pattern as ActionKeyword; only the kind enum and the token
        // type differ.
        return new SqlAlterActionKeyword(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SqlAlterModifyKeyword AlterModifyKeyword(AlterModify kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // Same metadata pattern, with the AlterModify kind chosen by the caller.
        return new SqlAlterModifyKeyword(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SqlAlterRenameElementKeyword AlterRenameElementKeyword(AlterRenameElement kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // Same metadata pattern, with the AlterRenameElement kind chosen by the caller.
        return new SqlAlterRenameElementKeyword(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SqlAndKeyword AndKeyword(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // Unlike its neighbours this token takes no kind, so only metadata from the comments
        // reaches the constructor.
        return new SqlAndKeyword(ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SqlAndOrKeyword AndOrKeyword(SqlAndOrKeywords kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // Same metadata pattern, with the kind picking an SqlAndOrKeywords value.
        return new SqlAndOrKeyword(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SqlAsIsKeyword AsIsKeyword(AsIsKeywords kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // Same metadata pattern, with the kind picking an AsIsKeywords value.
        return new SqlAsIsKeyword(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    /// <summary>
    /// This is the only factory here that changes its input before building.
    /// AssignOperator(AssignOperators.Equal) yields a token of kind ColonAssign, while every other
    /// kind passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAssignOperator AssignOperator(AssignOperators kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // An emitted assignment operator gives a declaration its value in the Snowflake Scripting the
        // converters build, which reads the target's := there (it takes no =); a parsed one keeps its text.
        if (kind == AssignOperators.Equal)
            kind = AssignOperators.ColonAssign;
        // From here on the kind can no longer be Equal. The metadata is built exactly as in the
        // other keyword methods.
        return new SqlAssignOperator(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SqlBeginStartKeyword BeginStartKeyword(BeginStartKeywords kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
        Zenletia.Common.AST.EmitMetadata metadata = default(Zenletia.Common.AST.EmitMetadata);
        // Same metadata pattern as the other keyword methods, with the kind picking a
        // BeginStartKeywords value.
        return new SqlBeginStartKeyword(kind, ref Emit.CreateEmitMetadata((LanguageServices)SqlLanguageServices.Instance, comments, ref metadata));
    }
}
