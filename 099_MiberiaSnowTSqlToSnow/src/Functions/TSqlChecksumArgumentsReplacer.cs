/*
 * Rewrites T-SQL CHECKSUM and BINARY_CHECKSUM calls into HASH calls through delegates exported for
 * both the TSql and Sy pipelines. The shared base class raises ctx.ChecksumFunctionDepth before a
 * checksum call's children are visited and lowers it afterwards, which lets the data-type
 * preserver know it is inside such a call. RenameToHash copies the call under the name HASH, sets
 * a Transformation migration status on the original function and attaches an issue decoration.
 * BuildWildcardHash first rewrites a leading select-all argument into an asterisk with an EXCLUDE
 * list, then renames.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlChecksumArgumentsReplacer : TSqlChecksumFamilyReplacerBase
{
    public override PriorityLevel SCPriority => PriorityLevel.Last;
    /// <summary>
    /// Runs last and only takes checksum calls whose argument plan, read from decorations on
    /// ctx.ItemInstance, is Unchanged; their argument list is passed through as is.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx) =>
        TSqlChecksumFunctionSupport.IsChecksumFunction(node) &&
        TSqlDecorations.GetChecksumArgumentPlan(node, ctx.ItemInstance) == TSqlChecksumArgumentPlan.Unchanged;
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx) =>
        RenameToHash(node, node.ArgumentList, ctx);
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlChecksumDataTypePreserver
    : TSqlSingleReplaceAstDelegate<SqlDataType, SqlDataType, TSqlToSnowContext>
{
    private readonly AnsiToSnow.Interfaces.ISqlDataTypeMapper dataTypeMapper;

    [ImportingConstructor]
    public TSqlChecksumDataTypePreserver([Import("TSql->Snow")] AnsiToSnow.Interfaces.ISqlDataTypeMapper dataTypeMapper) => this.dataTypeMapper = dataTypeMapper;

    public override PriorityLevel SCPriority => PriorityLevel.Last;
    /// <summary>
    /// Matches only inside a checksum call (depth above zero) and only when the mapped type is
    /// equivalent by AreEquivalentTypes; NewNode then returns the source node, so the type stays as
    /// written instead of the mapper's output.
    /// </summary>
    protected override bool IsApplicable(SqlDataType node, TSqlToSnowContext ctx) =>
        ctx.ChecksumFunctionDepth > 0 &&
        TSqlChecksumFunctionSupport.AreEquivalentTypes(node, dataTypeMapper.Transform(
            node,
            ctx,
            (int)node.Value == 213));
    protected override SqlDataType NewNode(SqlDataType node, TSqlToSnowContext ctx) => node;
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlChecksumFunctionNamePreserver
    : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExprName, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Default;
    /// <summary>
    /// Matches a single-name expression only when it is the Name of its parent function and that
    /// function is a checksum call; NewNode returns the same node, so the name is kept as written.
    /// </summary>
    protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext ctx) =>
        ctx.Parent is SqlFunctionExpr function &&
        function.Name == node &&
        TSqlChecksumFunctionSupport.IsChecksumFunction(function);
    protected override SqlExprName NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx) => node;
}

public abstract class TSqlChecksumFunctionReplacerBase
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Print template for the EXCLUDE argument list, with one slot holding an optional space.
    /// </summary>
    private static readonly CompoundTemplate SpacedArgumentListTemplate =
        Template.New(null, null, [Template.NewSlot([PrintOp.OptSpace])]);

    /// <summary>
    /// A counter rather than a flag, so nesting works: CHECKSUM(CHECKSUM(x)) goes 0, 1, 2 and back
    /// to 1 after the inner call, so the outer call's remaining children still see depth above
    /// zero; these two overrides must stay paired.
    /// </summary>
    protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx) => ctx.ChecksumFunctionDepth++;
    protected override void AfterChildren(SqlFunctionExpr node, TSqlToSnowContext ctx) => ctx.ChecksumFunctionDepth--;

    protected SqlFunctionExpr RenameToHash(
        SqlFunctionExpr node,
        SqlArgumentList arguments,
        TSqlToSnowContext ctx)
    {
        // Calls whose name is not a single-part name come back untouched, with no status or issue
        // decoration.
        if (node.Name is not TSqlSingleNameExpr checksumName)
        {
            return node;
        }

        // Status and issue text use ctx.OriginalNode when it is a function, so the message carries
        // the original function name, uppercased.
        SqlFunctionExpr originalFunction = GetOriginalChecksumFunction(node, ctx);
        TSqlSingleNameExpr hashName = checksumName.Copy(Sql.Ident("HASH"), ctx);
        SqlFunctionExpr replacement = node.Copy(hashName, arguments, ctx);
        AssessmentDecorations.SetMigrationStatus(
            originalFunction,
            ctx.ItemInstance,
            FunctionMigrationStatus.Transformation);
        EwiProcessor.AddEwiDecoration(
            replacement,
            ctx,
            Miberia.Snow.Issues.IssueName.DEFF,
            CommentPos.Right,
            FunctionArgumentUtils.GetFunctionName(
                originalFunction,
                AnsiSql.AST.NameFormat.AsIs).ToUpperInvariant());
        return replacement;
    }

    protected SqlFunctionExpr BuildWildcardHash(
        SqlFunctionExpr node,
        IReadOnlyCollection<string> excludedColumns,
        TSqlToSnowContext ctx)
    {
        // Only a first argument that is a plain SqlArgument holding a select-all expression is
        // handled; otherwise the node is returned without renaming.
        if (node.ArgumentList.Arguments.First is not SqlArgument wildcardArgument ||
            wildcardArgument.Expr is not ISqlSelectAllColumns wildcard)
        {
            return node;
        }

        // Each excluded name becomes a single-name argument, so names a and b give EXCLUDE(a, b);
        // an empty collection gives EXCLUDE with no arguments.
        var exclusions = excludedColumns
            .Select(name => (SqlArgumentBase)Sql.Argument(Sql.SingleNameExpr(name)))
            .ToList();
        var excludeCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("EXCLUDE"),
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)exclusions));
        PrettyPrinter.SetTemplate(ctx.ItemInstance, excludeCall.ArgumentList, SpacedArgumentListTemplate);
        Miberia.SnowFlake.Sql.Ast.SfSelectAsterisk selectAsterisk = Sf.SelectAsterisk(wildcard, excludeCall);
        SqlArgument hashArgument = wildcardArgument.Copy (default,selectAsterisk, ctx);
        // The new list holds only the rewritten wildcard argument, so any arguments after the
        // first are not carried into the HASH call.
        SqlArgumentList hashArguments = node.ArgumentList.Copy(
            Sequence.Create<SqlArgumentBase, SqlComma>(hashArgument),
            ctx);
        return RenameToHash(node, hashArguments, ctx);
    }

    /// <summary>
    /// Falls back to the current node when the original node is missing or not a function
    /// expression.
    /// </summary>
    protected static SqlFunctionExpr GetOriginalChecksumFunction(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx) =>
        ctx.OriginalNode as SqlFunctionExpr ?? node;
}
