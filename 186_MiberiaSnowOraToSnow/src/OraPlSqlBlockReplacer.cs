/*
 * Rewrites an Oracle PL/SQL block for Snowflake output as an exported tree-replacement step.
 * BeforeChildren runs before the block's children are visited and records the outermost block and
 * its bulk-collect targets in the context. ReplaceTopLevel runs after the children. It rebuilds
 * the declare section: it adds generated variables, moves function definitions out of the
 * declarations into the body as create statements with matching drops, and appends a FORALL
 * counter and raised-exception declarations. The shared context state (TopBlock,
 * BulkCollectIntoTargets, exception records) is cleared once the outermost block finishes, so
 * nested blocks see the outer block's values.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.Replacers;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exported under the "Ora-&gt;Snow" contract as an IExtensibleAstDelegate, so composition
    /// picks this replacer up for that translation direction.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlSqlBlockReplacer : TopLevelUnitReplaceAstDelegate<OraPlSqlBlock, OraPlSqlBlock, OraToSnowContext>
    {
        protected static OraEmit Ora
        {
            get { return OraEmit.Instance; }
        }

        /// <summary>
        /// Imported with AllowDefault, so composition can leave this null when no export exists;
        /// CreateDeclareStatement uses it directly.
        /// </summary>
        private readonly OraAnonymousBlockUtils AnonymousBlockUtils;
        /// <summary>
        /// Imported with AllowDefault as well; GetProcedureParametersType reads it through a
        /// null-conditional call.
        /// </summary>
        protected readonly OraDataTypesConversionUtils DataTypesConversionUtils;

        [ImportingConstructorAttribute]
        public OraPlSqlBlockReplacer([ImportAttribute(AllowDefault = true)] OraAnonymousBlockUtils anonymousBlockUtils,
                                     [ImportAttribute(AllowDefault = true)] OraDataTypesConversionUtils dataTypesConversionUtils) 
        { 
            AnonymousBlockUtils = anonymousBlockUtils;
            DataTypesConversionUtils = dataTypesConversionUtils;
        }

        /// <summary>
        /// Automatic preservation is off because ReplaceTopLevel preserves comments itself through
        /// MarkerCommentFilter as its last step.
        /// </summary>
        public override bool AutoPreserveComments
        {
            get { return false; }
        }

        protected override void BeforeChildren(OraPlSqlBlock node, OraToSnowContext ctx)
        {
            // A block is top-level only when no enclosing block has been recorded and translation
            // is not inside a procedure; bulk-collect targets are computed once, from that
            // outermost block.
            bool isTopLevel = ctx.TopBlock == null && !ctx.IsInsideProcedure;

            if (isTopLevel)
            {
                ctx.BulkCollectIntoTargets = OraDecorations.GetBulkCollectIntoTargets(node, ctx.ItemInstance);
            }

            // The ??= keeps the first, outermost block, so nested blocks never overwrite it;
            // ReplaceTopLevel resets it when that block finishes.
            ctx.TopBlock ??= node;
        }

        protected override bool ReplaceTopLevel(OraPlSqlBlock node, OraToSnowContext ctx, out OraPlSqlBlock result)
        {
            // A declare section is generated only for the top block, only when it has no DECLARE
            // of its own, and only when a decoration needs variables; otherwise the existing
            // section is kept or reworked.
            if (!node.DeclareSection.HasValue && IsTopBlock(node, ctx) && NeedsVarDeclaration(node, ctx))
                result = CreateDeclareStatement(node, ctx);
            else
            {
                // Function definitions are detected on the untranslated block, because in the
                // translated node those items have already become DDL statements.
                var original = (OraPlSqlBlock)ctx.OriginalNode;

                result = original.DeclareSection.HasValue && HasFunctionEmbedded(original.DeclareSection.Value)
                    ? ModifyDeclareStatement(node, original, ctx)
                    : node;
            }

            // The DBMS_SQL cursor rewrite runs on the result built so far, and replaces it only
            // when TryRewriteAnonymous succeeds.
            if (ctx.OriginalNode is OraPlSqlBlock originalBlock
                && OraDbmsSqlCursorProtocolRewriter.TryRewriteAnonymous(originalBlock, result, ctx, EwiProcessor, out var rewritten))
                result = rewritten;

            result = AddForAllCounterDeclaration(result, ctx);

            // The exceptions RAISE_APPLICATION_ERROR raises (OraRaiseApplicationErrorReplacer) are declared in
            // the top anonymous block, as a procedure's declare section processor declares them in its body.
            if (ctx.TopBlock == ctx.OriginalNode && !ctx.IsInsideProcedure)
                result = AddRaisedExceptionDeclarations(result, ctx);

            // Only the outermost block clears TopBlock, so the next top-level block starts fresh.
            // Bulk-collect targets are cleared only outside procedures, where BeforeChildren set
            // them.
            if (ctx.TopBlock == ctx.OriginalNode)
            {
                ctx.TopBlock = null;

                if (!ctx.IsInsideProcedure)
                    ctx.BulkCollectIntoTargets = null;
            }
            MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(node, ref result, ctx, PreserveInnerComments);

            // Always reports a replacement, even when result is still the incoming node.
            return true;
        }

        /// <summary>
        /// Adds a VARIANT variable named FORALL only when the FORALL transformation is Default, the
        /// collection is a marker-free object-array bulk-collect target, and the block already has
        /// a declaration item list. A null ForAllPattern compares unequal to Default, so the block
        /// is returned unchanged.
        /// </summary>
        private static OraPlSqlBlock AddForAllCounterDeclaration(OraPlSqlBlock block, OraToSnowContext context)
        {
            string collectionName = context.ForAllPattern?.CollectionName ?? string.Empty;
            Sequence<SqlDeclarationItemWithSemiColon>? existingDeclarations = GetDeclarationItemList(block.DeclareSection)?.List;

            if (context.ForAllPattern?.ForAllTransformation != ForAllTransformation.Default
                || context.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(collectionName) != true
                || existingDeclarations is null)
            {
                return block;
            }

            // The existing declarations are copied into a list, the counter is appended, and the
            // block is rebuilt with a new declare statement around the same body.
            var ys = existingDeclarations.ToList();

            ys.Add(Sql.DeclarationItemWithSemiColon(
                Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(new List<SqlName> { Sql.SimpleName((SqlIdent)"FORALL") }, null, false)),
                    Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant)))),
                default(Comments)));

            return block.Copy(
                new Option<SqlDeclareStatement>(Sql.DeclareStatement(true, Sql.DeclarationItemList(Sequence.Create(ys)))),
                block.Body,
                context);
        }

        /// <summary>
        /// Each recorded (code, name, message) becomes an exception declaration appended to the
        /// existing items, or to a new list when the block has no declaration list.
        /// </summary>
        private static OraPlSqlBlock AddRaisedExceptionDeclarations(OraPlSqlBlock block, OraToSnowContext ctx)
        {
            if (ctx.UserDefinedExceptionRecords.Count == 0)
                return block;

            var items = GetDeclarationItemList(block.DeclareSection)?.List.ToList() ?? new List<SqlDeclarationItemWithSemiColon>();
            foreach (var (code, name, message) in ctx.UserDefinedExceptionRecords)
            {
                // The message is written as the procedure's declare section processor writes it.
                var msg = LiteralEmitterUtils.RemoveQuotes(message.Replace("\n", " ")).ToUpper();
                // For example, a message with a line break between "Bad" and "value" becomes "BAD
                // VALUE" after newlines become spaces and the text is upper-cased.
                var exceptionData = Sf.ExceptionData(Sql.Literal(code), Sql.Literal(msg));
                items.Add(Sql.DeclarationItemWithSemiColon(Sf.ExceptionDeclaration(Sql.SimpleName(Sql.Ident(name)), exceptionData)));
            }
            // Clearing the records and resetting the counter keeps the next top block from
            // declaring these exceptions again.
            ctx.UserDefinedExceptionRecords.Clear();
            ctx.NameExceptionCounter = 0;

            return block.Copy(
                new Option<SqlDeclareStatement>(Sql.DeclareStatement(true, Sql.DeclarationItemList(Sequence.Create(items)))),
                block.Body,
                ctx);
        }

        /// <summary>
        /// Only a declaration item list can hold function definitions; any other declare content
        /// counts as having none.
        /// </summary>
        private bool HasFunctionEmbedded(SqlDeclareStatement declare)
        {
            if (declare.Value.Value is SqlDeclarationItemList list)
                return list.List.Any(IsOraPlFunctionDefinition);

            return false;
        }

        /// <summary>
        /// Maps functions by position. Each index of a function definition in the original declare
        /// list selects the translated item at the same index, so both lists must keep the same
        /// order and count. For example, original [v NUMBER; FUNCTION f; w VARCHAR2] gives index 1,
        /// and the translated item 1 becomes a create statement ahead of the body.
        /// </summary>
        private OraPlBody CreateBodyStatement(OraPlSqlBlock node, OraPlSqlBlock originalNode, OraToSnowContext ctx)
        {
            var statements = new List<ISqlStatement>(node.Body.Stats);
            var originalComponents = GetDeclarationItemList(originalNode.DeclareSection)?.List;
            // Without an original declaration list there is nothing to move, so the body is copied
            // unchanged.
            if (originalComponents == null)
            {
                return node.Body.Copy(Sequence.Create(statements));
            }
            var functionIndexes = originalComponents
                .Select((item, index) => item.Item is OraPlFunctionDefinition ? index : -1)
                .Where(index => index != -1)
                .ToList();

            var components = GetDeclarationItemList(node.DeclareSection)?.List;
            if (components != null)
            {
                var functions = new List<ISqlStatement>();
                foreach (var functionIndex in functionIndexes)
                {
                    // Translated items at those positions that are not DDL are skipped and produce
                    // no statement.
                    if (components[functionIndex].Item is SqlDataDefinitionLanguage function)
                    {

                        var functionDeclaration = Sf.Stat(function);
                        functions.Add(functionDeclaration);
                    }
                }
                // The create statements go before the original statements so the routines exist
                // before any call to them.
                statements.InsertRange(0, functions);

                // The drop statements are appended after all body statements, so the created
                // routines last only for the block's run.
                AddDropStatement(functions, ref statements, ctx);
            }
            return node.Body.Copy(Sequence.Create(statements));
        }

        /// <summary>
        /// Removes the function items, located by their indexes in the original block, from the
        /// translated declarations. It then adds inferred variable declarations and rebuilds the
        /// block with CreateBodyStatement's body.
        /// </summary>
        private OraPlSqlBlock ModifyDeclareStatement(OraPlSqlBlock      node,
                                                     OraPlSqlBlock      originalNode,
                                                     OraToSnowContext   ctx)
        {
            var declarationItems = GetDeclarationItemList(node.DeclareSection);
            // The ?? [] yields an empty index list when the original block has no declaration
            // list, so nothing is filtered out.
            var functionIndexes = GetDeclarationItemList(originalNode.DeclareSection)?.List
                .Select((item, index) => IsOraPlFunctionDefinition(item) ? index : -1)
                .Where(index => index != -1)
                .ToList() ?? [];
            var originalComponents = declarationItems?.List
                .Where((item, index) => !functionIndexes.Contains(index))
                .ToList() ?? [];

            AddUndeclaredVariableDeclarations(originalNode, originalComponents, ctx);

            SqlDeclareStatement modifiedDeclare = Sql.DeclareStatement(true, Sql.DeclarationItemList(Sequence.Create(originalComponents)));

            return node.Copy(new Option<SqlDeclareStatement>(modifiedDeclare), CreateBodyStatement(node, originalNode, ctx), ctx);
        }

        /// <summary>
        /// The items are appended in this order: anonymous-block variables, sequence CURRVAL
        /// captures, cursor is-open flags, then NO_DATA_FOUND emulation items. These match the
        /// decorations checked in NeedsVarDeclaration.
        /// </summary>
        private OraPlSqlBlock CreateDeclareStatement(OraPlSqlBlock node, OraToSnowContext ctx)
        {
            var elements = AnonymousBlockUtils.CreateVarAnonymousBlock(ctx);

            elements.AddRange(OraSequenceCurrvalCaptureHelper.BuildDeclarationItems(ctx.OriginalNode as OraPlSqlBlock, ctx.ItemInstance));
            elements.AddRange(OraCursorIsOpenEmitHelper.BuildFlagDeclarations(ctx.OriginalNode as OraPlSqlBlock, ctx.ItemInstance));
            elements.AddRange(OraNoDataFoundEmulationHelper.BuildDeclarationItems(ctx.OriginalNode as OraPlSqlBlock, ctx.ItemInstance));

            SqlDeclareStatement modifiedDeclare = Sql.DeclareStatement(true,
                Sql.DeclarationItemList(new Sequence<SqlDeclarationItemWithSemiColon>(elements))
                );

            return node.Copy(new Option<SqlDeclareStatement>(modifiedDeclare), node.Body, ctx);
        }

        /// <summary>
        /// The node argument is not used; the test compares the context's recorded top block with
        /// the original node of the current visit.
        /// </summary>
        private bool IsTopBlock(OraPlSqlBlock node, OraToSnowContext ctx)
        {
            return ctx.TopBlock == ctx.OriginalNode;
        }

        /// <summary>
        /// True when any one of the five decorations on the original block calls for generated
        /// declarations.
        /// </summary>
        private bool NeedsVarDeclaration(OraPlSqlBlock node, OraToSnowContext ctx)
        {
            var ora = (OraPlSqlBlock)ctx.OriginalNode;
            return Decorations.IsAnonymousErrorResultDeclaration(ora, ctx.ItemInstance)
                || Decorations.IsAnonymousCallResultDeclaration(ora, ctx.ItemInstance)
                || Decorations.GetSequenceCurrvalDeclareVariables(ora, ctx.ItemInstance) != null
                || OraDecorations.GetCursorIsOpenDeclareFlags(ora, ctx.ItemInstance) != null
                || OraDecorations.GetNoDataFoundDeclaration(ora, ctx.ItemInstance);
        }

        /// <summary>
        /// Scans only direct body statements, unwrapping OraStat, for assignments to a plain name.
        /// For example, with x undeclared, the body "x := f(1); x := 2;" declares x once, typed
        /// from f; on the second assignment Add returns false and it is skipped.
        /// </summary>
        private static void AddUndeclaredVariableDeclarations(OraPlSqlBlock originalNode,
                                                              List<SqlDeclarationItemWithSemiColon> elements,
                                                              OraToSnowContext ctx)
        {
            var declaredVariables = OraDeclaredVariableUtils.GetDeclaredNames(elements);

            foreach (var statement in originalNode.Body.Stats)
            {
                if ((statement is OraStat oraStat ? oraStat.Stat : statement) is not OraPlAssignmentStatement
                    {
                        AssigmentTarget: OraPlExpressionTarget { Expr: SqlExprName { } variable },
                    } assignment)
                {
                    continue;
                }

                var variableName = variable.GetName();
                // Empty names are skipped, as are names already declared or already added, because
                // Add returns false for them.
                if (string.IsNullOrEmpty(variableName) || !declaredVariables.Add(variableName))
                    continue;

                var inferredType = ResolveTypeFromExpression(assignment.Expression, ctx);
                var declareVariable = Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(new List<SqlName> { Sql.SimpleName((SqlIdent)variableName) }, null, false)),
                    Sql.DataTypeAttribute(inferredType),
                    null);

                elements.Add(Sql.DeclarationItemWithSemiColon(declareVariable, default));
            }
        }

        /// <summary>
        /// Only a function call whose name resolves to a typed scalar function gets a converted
        /// type; anything else, such as "y := 5", is declared VARIANT.
        /// </summary>
        private static SqlDataType ResolveTypeFromExpression(SqlExpr expression,  OraToSnowContext ctx)
        {
            if (expression is not SqlFunctionExpr functionExpr)
                return SqlEmit.Instance.VariantType();

            // Search the symbol from the resolver
            var lookUpName = functionExpr.GetNodeName();
            var symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(lookUpName!)) as IScalarFunction;

            if (symbol?.Type is not { } symbolType) return SqlEmit.Instance.VariantType();

            return OraDataTypesConversionUtils.GetOraTypeCast(symbolType.Value);
        }

        /// <summary>
        /// A declare statement whose value is not an item list gives null, the same result as a
        /// missing declare.
        /// </summary>
        private static SqlDeclarationItemList? GetDeclarationItemList(Option<SqlDeclareStatement> declareStatement)
            => declareStatement.HasValue ? declareStatement.Value.Value.Value as SqlDeclarationItemList : null;

        private static bool IsOraPlFunctionDefinition(SqlDeclarationItemWithSemiColon statement)
            => statement.Item is OraPlFunctionDefinition;

        /// <summary>
        /// Appends one DROP per created procedure or function, typed by parameter types resolved
        /// from the symbol table. The cast holds because CreateBodyStatement wraps every item with
        /// Sf.Stat; other statement kinds get no drop.
        /// </summary>
        private void AddDropStatement(List<ISqlStatement> functions, ref List<ISqlStatement> stats, OraToSnowContext ctx)
        {
            var ifNotExists = Sql.IfNotExists(false);
            foreach (var item in functions)
            {
                bool isJsFunction;
                List<SqlDataType> types;
                switch (((SfStat)item).Stat)
                {
                    case SfCreateProcedure sfCreateProcedure:
                        types = GetProcedureParametersType(sfCreateProcedure.SchemaQualifiedRoutineName, ctx);
                        var dropProcedure = Sf.DropProcedure(
                            Sql.DropProcedureStart(),
                            ifNotExists,
                            Sequence.Create<SqlName, SqlComma>(new List<SqlName> { sfCreateProcedure.SchemaQualifiedRoutineName }, null, false),
                            Sequence.Create<SqlDataType, SqlComma>(types, null, false)
                            );
                        stats.Add(Sf.Stat(dropProcedure));
                        break;
                    case SqlCreateFunction sfCreateFunction:
                        // A JavaScript body is flagged so its parameter types are mapped for a
                        // JavaScript routine.
                        isJsFunction = sfCreateFunction.Body.Value is SfProcedureJsBody;
                        types = GetProcedureParametersType(sfCreateFunction.SchemaQualifiedRoutineName, ctx, isJsFunction);
                        var dropFunction = Sf.DropFunction(
                            ifNotExists,
                            Sequence.Create<SqlName, SqlComma>(new List<SqlName> { sfCreateFunction.SchemaQualifiedRoutineName }, null, false),
                            Sequence.Create<SqlDataType, SqlComma>(types, null, false)
                            );
                        stats.Add(Sf.Stat(dropFunction));
                        break;
                }
            }
        }

        /// <summary>
        /// Collects ParameterSymbol types, in enumeration order, from whichever overload
        /// GetAnyOverload returns. When no overload is found the list is empty, and the drop lists
        /// no types.
        /// </summary>
        private List<SqlDataType> GetProcedureParametersType(SqlName functionName, OraToSnowContext ctx, bool isJsFUnction = false)
        {
            var types = new List<SqlDataType>();
            var symbols = ctx.SymbolResolver.GetAnyOverload<IFunctionSymbol>(functionName.GetName())?.Symbols ?? Enumerable.Empty<ISymbol>();
            foreach (var symbol in symbols)
            {
                if (symbol is ParameterSymbol parameterSymbol)
                {
                    types.Add(DataTypesConversionUtils?.CreateDataTypeFromOraType(isJsFUnction, parameterSymbol.Type));
                }
            }
            return types;
        }
    }
}
