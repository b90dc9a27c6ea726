using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;

/// <summary>
/// Produces the callee-body fragment embedded at an inlining site: the parameter names
/// and types, the return type, and the Snowflake block the T-SQL body transforms into.
/// The transform runs under a context derived from the live one: the same analysis
/// state, EWI sink, visitors and symbol resolver, with the reserved return the block
/// routes into chosen.
/// </summary>
public static class TSqlInlinedCalleeTransformer
{
    /// <summary>
    /// Transforms the callee under a context the caller derived and the caller already
    /// positioned: the block the body transforms into, and the parameter and return
    /// types read from the declarations.
    /// </summary>
    /// <param name="callee">The resolved callee to inline.</param>
    /// <param name="exit">The reserved return the payload and RETURN(s) route into.</param>
    /// <param name="ctx">The enclosing call's context, already positioned.</param>
    /// <param name="parameters">The callee's parameters, in declaration order.</param>
    /// <param name="returnType">The callee's RETURNS type.</param>
    /// <param name="block">The Snowflake block the body transforms into.</param>
    /// <returns>
    /// <c>true</c> when the callee's body and signature were transformed; otherwise
    /// <c>false</c>.
    /// </returns>
    public static bool TryTransform(
        TSqlInlinableScalarUdf callee,
        TSqlInlinedCalleeExit exit,
        TSqlToSnowContext ctx,
        out List<(string Name, SqlDataType Type)> parameters,
        out SqlDataType? returnType,
        out SfCompoundStat? block)
    {
        // Outputs are reset first so every false return leaves empty parameters and null return
        // type and block.
        parameters = [];
        returnType = null;
        block = null;
        // Without a routine body or a RETURNS clause there is nothing to inline.
        if (!callee.Function.Body.HasValue
            || callee.Function.Body.Value is not TSqlRoutineBody body
            || !callee.Function.ReturnsClause.HasValue)
        {
            return false;
        }

        // The callee's recorded literal decorations are stamped ahead of the transform.
        RecordLiterals(callee, ctx.ItemInstance);
        var context = CreateContext(callee, exit, ctx);
        var replacer = ctx.TransformationVisitors.GetReplacer<TSqlToSnowContext>("TSql->Snow");

        // The callee's scope chain is opened here; the opened scopes close at the
        // transform's end.
        int scopesOpened = OpenScope(callee.ScopeKey, ctx);
        try
        {
            if (callee.Function.ParameterList.HasValue)
            {
                foreach (IAst declarationNode in callee.Function.ParameterList.Value.ParametersDeclarionList)
                {
                    var node = declarationNode;
                    // The replacer may swap the node, so it is passed by ref and the result
                    // re-read.
                    replacer.Execute(ref node, context, ctx);
                    // A parameter that does not become a named, typed Snowflake declaration aborts
                    // the transform; parameters already added stay in the list.
                    if (node is not SfParameterDeclaration
                        {
                            Name: { HasValue: true } name, DataType: SqlDataType dataType
                        })
                    {
                        return false;
                    }

                    parameters.Add((name.Value.GetName(), dataType));
                }
            }

            IAst returns = callee.Function.ReturnsClause.Value;
            replacer.Execute(ref returns, context, ctx);
            // Only a data-type RETURNS form is accepted; any other shape fails the transform.
            if (returns is not SqlReturnsClause { ReturnsType: SqlReturnsDataType { DataType: { } type } })
            {
                return false;
            }

            returnType = type;

            IAst item = body;
            replacer.Execute(ref item, context, ctx);
            if (item is not ICompound compound)
            {
                return false;
            }

            // The transformed body wraps the block, so only descendants are searched and the first
            // Snowflake compound found is taken; none found means failure.
            block = compound.DescendentCompounds(includeSelf: false).OfType<SfCompoundStat>().FirstOrDefault();
            return block is not null;
        }
        finally
        {
            // Closes exactly as many scopes as OpenScope reported opening, so an early false
            // return or an exception still leaves the resolver at its prior depth.
            for (var depth = 0; depth < scopesOpened; depth++)
            {
                ctx.SymbolResolver.CloseScope();
            }
        }
    }

    /// <summary>
    /// Stamps the callee's recorded literal decorations -- the hex integer width and the
    /// empty-string type -- onto the matching literals in the collected tree, addressing
    /// each literal by its ordinal among the tree's literals.
    /// </summary>
    private static void RecordLiterals(TSqlInlinableScalarUdf callee, IDecorable instance)
    {
        if (callee.Literals.Count == 0)
        {
            return;
        }

        // Ordinals index literals in the order DescendentCompounds yields them, so this traversal
        // must match the one that recorded the ordinals.
        var nodes = callee.Function.DescendentCompounds(includeSelf: false)
            .OfType<SqlLiteralExpr>().ToList();
        foreach (TSqlInlinedCalleeLiteral entry in callee.Literals)
        {
            // An ordinal past the collected literals is skipped rather than failing the whole
            // transform.
            if (entry.Ordinal >= nodes.Count)
            {
                continue;
            }

            SqlLiteralExpr literal = nodes[entry.Ordinal];
            // A width of zero means no hex width was recorded, so nothing is stamped.
            if (entry.HexIntegerWidth != 0)
            {
                TSqlDecorations.SetHexLiteralIntegerWidth(literal, instance, entry.HexIntegerWidth);
            }

            if (entry.EmptyStringType is { } emptyStringType)
            {
                TSqlDecorations.SetIsDataTypeEmptyString(literal, instance, emptyStringType);
            }
        }
    }

    /// <summary>
    /// Derives the transform's context from the enclosing call's live one -- the same
    /// analysis state, visitors, EWI sink and symbol resolver -- plus the callee's
    /// pattern and the reserved return the block's RETURN(s) route into.
    /// </summary>
    private static TSqlToSnowContext CreateContext(
        TSqlInlinableScalarUdf callee,
        TSqlInlinedCalleeExit exit,
        TSqlToSnowContext ctx)
    {
        // CopyTracker is the enclosing context itself, and the inside-function flags are forced on
        // regardless of the caller's values.
        return new TSqlToSnowContext(ctx.EwiManager, ctx.LocationService, null)
        {
            AssessmentState = ctx.AssessmentState,
            AssessmentSetup = ctx.AssessmentSetup,
            CodeModelWriter = ctx.CodeModelWriter,
            CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
            CommentIfMissingDependencies = ctx.CommentIfMissingDependencies,
            CopyTracker = ctx,
            CurrentFileLocator = ctx.CurrentFileLocator,
            CustomDatabaseName = ctx.CustomDatabaseName,
            CustomSchemaName = ctx.CustomSchemaName,
            FunctionCallCycles = ctx.FunctionCallCycles,
            FunctionDependenciesGraph = ctx.FunctionDependenciesGraph,
            FunctionFoldAdmissions = ctx.FunctionFoldAdmissions,
            FunctionPattern = callee.Pattern,
            InlinedCalleeExit = exit,
            IsInsideFunction = true,
            IsInsideProceduralObject = true,
            IsUdfUseInSnowScriptUDF = true,
            ItemInstance = ctx.ItemInstance,
            Logger = ctx.Logger,
            NameGenerator = ctx.NameGenerator,
            ParentFileName = ctx.ParentFileName,
            ShouldMigrateToSnowScript = ctx.ShouldMigrateToSnowScript,
            SymbolResolver = ctx.SymbolResolver,
            TopLevelsInformation = ctx.TopLevelsInformation,
            TransformationVisitors = ctx.TransformationVisitors,
            UdfManager = ctx.UdfManager,
            UserDefinedFunctionTargetTransformation = ctx.UserDefinedFunctionTargetTransformation,
        };
    }

    /// <summary>
    /// Opens the scopes of the callee's key chain: each qualified key's parent, then the
    /// remaining key, and returns how many scopes were opened.
    /// </summary>
    private static int OpenScope(ISymbolKey scopeKey, TSqlToSnowContext ctx)
    {
        var opened = 0;
        var key = scopeKey;
        // For a key qualified twice, the outermost parent opens first, then each pruned remainder,
        // then the last unqualified key, outer to inner.
        while (key is IQualifiedSymbolKey qualified)
        {
            // OpenScope can report that no scope was opened; such keys are not counted, so they
            // are not closed later.
            if (ctx.SymbolResolver.OpenScope(qualified.ParentKey))
            {
                opened++;
            }

            key = qualified.PruneParent();
        }

        if (ctx.SymbolResolver.OpenScope(key))
        {
            opened++;
        }

        return opened;
    }
}
