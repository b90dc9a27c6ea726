/*
 * Builds the argument list for an Oracle procedure call being rewritten for Snow.
 * InitializeLocalContext fills an OraProcedureCallLocalContext first, and BuildNewArgumentList
 * then reads it. That context holds the parameter symbols, the argument-to-parameter index map,
 * the original named-argument names and empty output lists. BuildNewArgumentList first tries a
 * package-spec argument plan. When more arguments are supplied than parameter symbols are known,
 * it renames or strips argument names. Otherwise it walks the declared parameters, filling
 * defaults and swapping OUT cursor or record arguments, and the cursor and record lists are filled
 * along the way.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exported through MEF so the importing constructor below receives both services by
    /// composition.
    /// </summary>
    [Export]
    public class OraProcedureArgumentsBuilder
    {
        /// <summary>
        /// Shared emitter used to build every new argument, name and literal node in this class.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Used, together with locationService, only when a parameter's default expression is
        /// transformed in EmitDefaultExpression.
        /// </summary>
        private readonly IEwiProcessor ewiProcessor;
        private readonly ILocationService locationService;

        [ImportingConstructor]
        public OraProcedureArgumentsBuilder(
            IEwiProcessor ewiProcessor,
            ILocationService locationService)
        {
            this.ewiProcessor = ewiProcessor;
            this.locationService = locationService;
        }
        /// <summary>
        /// Must run before BuildNewArgumentList, which reads every field set here; the context is
        /// passed by ref so these assignments reach the caller's variable.
        /// </summary>
        public void InitializeLocalContext(
            OraPlProcedureCall callExpr,
            OraToSnowContext ctx,
            ref OraProcedureCallLocalContext localCtx)
        {
            // Null when the call has no parameter list; each helper called here and later treats a
            // null sequence as no arguments.
            var arguments = callExpr.ParameterList.Value?.Arguments;
            var paramSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, callExpr, out var isProcedureKnown);
            localCtx.ParameterSymbols = paramSymbols;
            localCtx.IsProcedureKnown = isProcedureKnown;
            localCtx.HasNamedParameters = HasNamedParameters(arguments);
            localCtx.OriginalNamedArgNames = GetOriginalNamedArgNames(arguments);
            // Maps each parameter name to the position of its supplied argument, with -1 meaning
            // no argument was given, as FixNewArgumentList reads it.
            localCtx.ParameterIndexes = SymbolUtils.GetArgumentIndexes(arguments, paramSymbols);
            // Both lists start empty and are appended to by IsOutCursorParameter and
            // IsOutRecordParameter while FixNewArgumentList runs.
            localCtx.OutCursorNames = new List<(string RefCursorText, string CursorOutputName)>();
            localCtx.OutRecordNames = new List<(IQualifiedSymbolKey recordSymbolKey, string recordOutputName, SqlSymbolType recordType)>();
        }

        /// <summary>
        /// optionalParameters only receives entries on the FixNewArgumentList path, one
        /// declared-parameter position per parameter filled with a default.
        /// </summary>
        public List<SqlArgumentBase> BuildNewArgumentList(
            OraPlProcedureCall procedureCall,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            OraProcedureCallLocalContext localCtx,
            OraToSnowContext ctx,
            ref List<int> optionalParameters,
            bool isNestedCall = false)
        {
            // A package-spec plan, when one exists and fits the supplied arguments, takes
            // precedence over every other path.
            if (TryCompleteFromPackageSpec(procedureCall, arguments, ctx, out var completedArguments))
            {
                return ProcessArgumentList(completedArguments, isNestedCall);
            }

            // More arguments than known parameter symbols means they cannot be matched to
            // parameters, e.g. zero symbols and three arguments, so only their names are adjusted.
            if (localCtx.ParameterSymbols.Count < (arguments?.Count ?? 0))
            {
                var originalMethodName = procedureCall.Name.GetName(NameFormat.OriginalCase);
                if (!localCtx.IsProcedureKnown
                    && ctx.ReorderedProcedureParameters.TryGetValue(originalMethodName, out var originalParamNames)
                    && arguments != null)
                {
                    // For an unknown procedure whose parameters were recorded as reordered, every
                    // argument is named after the original parameter at its position.
                    return ConvertToNamedArguments(arguments, originalParamNames);
                }

                // When args were not named, or the procedure is known and has
                // no default parameters in the middle, all args become positional;
                // otherwise the original argument names are restored.
                if (!localCtx.HasNamedParameters
                    || (localCtx.IsProcedureKnown
                        && !SymbolUtils.HasDefaultParametersInMiddle(localCtx.ParameterSymbols)))
                {
                    return RemoveNamedArguments(arguments);
                }

                // Reached only when names were used and the procedure is unknown or has defaults
                // in the middle, so positions that were originally named get their names back.
                return ReconstructNamedArguments(arguments, localCtx.OriginalNamedArgNames);
            }

            // Normal path: arguments are rebuilt in declared parameter order, then names are
            // stripped when the call is nested.
            return ProcessArgumentList(FixNewArgumentList(procedureCall, arguments, localCtx, ctx, ref optionalParameters), isNestedCall);
        }

        private static List<SqlArgumentBase> ProcessArgumentList(
            List<SqlArgumentBase> argumentList,
            bool isNestedCall)
        {
            // A nested call gets a purely positional list; otherwise the list is returned
            // untouched.
            return isNestedCall ? RemoveNamedArguments((Sequence<SqlArgumentBase, SqlComma>)argumentList) : argumentList;
        }

        /// <summary>
        /// Returns false, leaving completedArguments null, when there is no symbol resolver, no
        /// plan, or the plan points past the supplied arguments; on success the list is positional
        /// and in declared order.
        /// </summary>
        private bool TryCompleteFromPackageSpec(
            OraPlProcedureCall procedureCall,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            OraToSnowContext ctx,
            out List<SqlArgumentBase> completedArguments)
        {
            completedArguments = null;
            if (ctx.SymbolResolver == null)
            {
                return false;
            }

            // The plan is computed from the untransformed call held in the context when it is a
            // procedure call, falling back to the current node.
            var originalProcedureCall = ctx.OriginalNode as OraPlProcedureCall ?? procedureCall;

            if (!OraPackageSpecDefaultResolution.TryGetArgumentPlan(
                    originalProcedureCall,
                    ctx.SymbolResolver.KeyFactory,
                    key => ctx.SymbolResolver.GetSymbol(key),
                    out var orderedParameters,
                    out var sourceIndexes))
            {
                return false;
            }

            // sourceIndexes[i] is the supplied-argument position for parameter i, negative when
            // none was supplied. Example: parameters (a, b, c) and call (x, c => z) give [0, -1,
            // 1], producing x, default of b, z.
            var suppliedCount = arguments?.Count ?? 0;
            var completed = new List<SqlArgumentBase>(orderedParameters.Count);
            for (var i = 0; i < orderedParameters.Count; i++)
            {
                var sourceIndex = sourceIndexes[i];
                // One out-of-range index abandons the whole plan, so BuildNewArgumentList falls
                // through to its other paths.
                if (sourceIndex >= suppliedCount)
                {
                    return false;
                }

                if (sourceIndex < 0)
                {
                    // Defaults here are always positional, because hasNamedArguments is false and
                    // the completed list already follows declared order.
                    completed.Add(GetDefaultExpression(
                        procedureCall,
                        orderedParameters[i].GetDefaultValue()?.GetExpressionValue(),
                        ctx,
                        orderedParameters[i].GetParameterName(),
                        hasNamedArguments: false));
                    continue;
                }

                var supplied = arguments[sourceIndex];
                // Named arguments are unwrapped because position alone now identifies the
                // parameter.
                completed.Add(supplied is SqlNamedArgument namedArgument
                    ? Sql.Argument(namedArgument.Expr)
                    : supplied);
            }

            completedArguments = completed;
            return true;
        }

        /// <summary>
        /// Adds a default-value expression to the new argument list.
        /// When <paramref name="shouldUseNamedArgs"/> is true and the
        /// expression is not a <see cref="SqlNamedArgument"/>, it is wrapped
        /// in a <see cref="SqlNamedArgument"/> named after the parameter.
        /// </summary>
        private static void AddArgumentDefaultExpression(
            ICollection<SqlArgumentBase> newArgumentList,
            bool shouldUseNamedArgs,
            ISqlSymbol symbol,
            SqlArgumentBase arg)
        {
            SqlArgumentBase expression;
            if (shouldUseNamedArgs && arg is not SqlNamedArgument)
            {
                // Any node that is not a plain SqlArgument is itself used as the wrapped
                // expression.
                var inner = arg is SqlArgument sa ? sa.Expr : arg;
                expression = Sql.NamedArgument(Sql.SimpleName(symbol.Name), inner);
            }
            else
            {
                expression = arg;
            }
            newArgumentList.Add(expression);
        }

        /// <summary>
        /// Converts positional arguments to named arguments using the
        /// procedure's original parameter names, so the arguments match
        /// the procedure signature before reordering.
        /// </summary>
        private static List<SqlArgumentBase> ConvertToNamedArguments(
            Sequence<SqlArgumentBase, SqlComma> arguments,
            List<string> originalParamNames)
        {
            var result = new List<SqlArgumentBase>();
            for (var i = 0; i < arguments.Count; i++)
            {
                var arg = arguments[i];
                // Arguments beyond the known original names are kept unchanged. Example: names
                // [p1, p2] with arguments (1, 2, 3) give p1 => 1, p2 => 2, 3.
                if (i < originalParamNames.Count)
                {
                    var expr = arg is SqlNamedArgument named ? named.Expr
                             : arg is SqlArgument positional ? positional.Expr
                             : arg;
                    result.Add(Sql.NamedArgument(Sql.SimpleName(originalParamNames[i]), expr));
                }
                else
                {
                    result.Add(arg);
                }
            }
            return result;
        }

        /// <summary>
        /// Strips named argument names, converting every arg back to a
        /// positional <see cref="SqlArgument"/>.
        /// </summary>
        public static List<SqlArgumentBase> RemoveNamedArguments(Sequence<SqlArgumentBase, SqlComma> arguments)
        {
            var result = new List<SqlArgumentBase>();
            // The lifted comparison is false when arguments is null, so a null sequence yields an
            // empty list.
            for (var i = 0; i < arguments?.Count; i++)
            {
                result.Add(arguments[i] is SqlNamedArgument named
                    ? Sql.Argument(named.Expr)
                    : arguments[i]);
            }
            return result;
        }

        private static bool HasNamedParameters(Sequence<SqlArgumentBase, SqlComma> callArguments)
        {
            return callArguments != null
                && callArguments.OfType<SqlNamedArgument>().Any();
        }

        /// <summary>
        /// The index-to-name map comes from the call as first seen, so positions line up with the
        /// current arguments only if their order is unchanged.
        /// </summary>
        private static List<SqlArgumentBase> ReconstructNamedArguments(
            Sequence<SqlArgumentBase, SqlComma> arguments,
            Dictionary<int, string> originalNamedArgNames)
        {
            var result = new List<SqlArgumentBase>();
            for (var i = 0; i < arguments?.Count; i++)
            {
                result.Add(ReconstructSingleArg(arguments[i], i, originalNamedArgNames));
            }
            return result;
        }

        private static SqlArgumentBase ReconstructSingleArg(
            SqlArgumentBase arg,
            int index,
            Dictionary<int, string> originalNamedArgNames)
        {
            // Only unnamed arguments at a position that was originally named are renamed. Example:
            // original (a, y => b) now (a, b) becomes (a, y => b); nodes that are not SqlArgument
            // are kept as they are.
            if (arg is not SqlNamedArgument
                && originalNamedArgNames.TryGetValue(index, out var name))
            {
                var expr = arg is SqlArgument sqlArg ? sqlArg.Expr : null;
                return expr == null ? arg : Sql.NamedArgument(Sql.SimpleName(name), expr);
            }
            return arg;
        }

        /// <summary>
        /// Keys are argument positions and values are the original-case parameter names of named
        /// arguments; an absent or unnamed call yields an empty map.
        /// </summary>
        private static Dictionary<int, string> GetOriginalNamedArgNames(
            Sequence<SqlArgumentBase, SqlComma> callArguments)
        {
            var result = new Dictionary<int, string>();
            if (callArguments == null)
            {
                return result;
            }

            for (var i = 0; i < callArguments.Count; i++)
            {
                if (callArguments[i] is SqlNamedArgument named)
                {
                    result[i] = named.ParameterName.GetName(NameFormat.OriginalCase);
                }
            }

            return result;
        }

        /// <summary>
        /// Iterates the declared parameters, so the result follows the signature rather than the
        /// call's order; i tracks the declared position reported through optionalParameters.
        /// </summary>
        private List<SqlArgumentBase> FixNewArgumentList(
            OraPlProcedureCall procedureCall,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            OraProcedureCallLocalContext localCtx,
            OraToSnowContext ctx,
            ref List<int> optionalParameters)
        {
            int i = 0;
            var newArgumentList = new List<SqlArgumentBase>();
            // Names are needed if the call used them or a defaulted parameter sits between others,
            // since a gap cannot be expressed positionally.
            var needsNamedArgs = localCtx.HasNamedParameters
                || SymbolUtils.HasDefaultParametersInMiddle(localCtx.ParameterSymbols);
            foreach (var symbol in localCtx.ParameterSymbols)
            {
                // A -1 entry means no argument was supplied for this parameter, so its default is
                // emitted.
                var missingArg = localCtx.ParameterIndexes[symbol.Name] == -1;

                if (missingArg)
                {
                    var defaultArg = GetDefaultExpression(
                        procedureCall, symbol.DefaultValue, ctx, symbol.Name, needsNamedArgs);
                    AddArgumentDefaultExpression(newArgumentList, needsNamedArgs, symbol, defaultArg);
                    optionalParameters.Add(i);
                }
                else
                {
                    var index = localCtx.ParameterIndexes[symbol.Name];
                    // When the index is not below the supplied count, or arguments is null,
                    // nothing is added for this parameter.
                    if (index < arguments?.Count)
                    {
                        SqlArgumentBase newArg;
                        // The check reads the call's own parameter list at the same index, and
                        // only a plain variable name can be replaced.
                        if (IsOutCursorOrRecordParameter(symbol, index, procedureCall.ParameterList.Value?.Arguments, ctx, localCtx, out var newRefCursor))
                        {
                            newArg = newRefCursor;
                        }
                        else
                        {
                            newArg = arguments[index];
                        }

                        // Wrapping uses the declared parameter name, so a reordered argument still
                        // binds to the right parameter.
                        if (needsNamedArgs && newArg is not SqlNamedArgument)
                        {
                            var inner = newArg is SqlArgument sa ? sa.Expr : newArg;
                            newArg = Sql.NamedArgument(Sql.SimpleName(symbol.Name), inner);
                        }

                        if (newArg != null)
                        {
                            newArgumentList.Add(newArg);
                        }
                    }
                }

                i++;
            }

            return newArgumentList;
        }
        
        /// <summary>
        /// Only arguments that are bare names passed to OUT or IN OUT parameters qualify; the
        /// cursor check runs first, and the record check only runs when it fails.
        /// </summary>
        private bool IsOutCursorOrRecordParameter(IParameterSymbol symbol, int argumentIndex, Sequence<SqlArgumentBase,SqlComma> arguments, OraToSnowContext ctx, OraProcedureCallLocalContext localCtx, out SqlArgumentBase newArgument)
        {
            newArgument = null;
            if (arguments == null)
            {
                return false;
            }

            var argument = arguments[argumentIndex];
            var variableName = argument switch
            {
                SqlNamedArgument named when named.Expr is ISqlName name => name.GetName(NameFormat.OriginalCase),
                SqlArgument positional when positional.Expr is ISqlName name => name.GetName(NameFormat.OriginalCase),
                _ => string.Empty
            };

            if (string.IsNullOrEmpty(variableName))
            {
                return false;
            }

            if (symbol.Mode != ParameterModeKind.Out && symbol.Mode != ParameterModeKind.InOut)
            {
                return false;
            }

            return IsOutCursorParameter(symbol, variableName, ctx, localCtx, out newArgument) ||
                   IsOutRecordParameter(variableName, ctx, localCtx, out newArgument);
        }

        private bool IsOutCursorParameter(IParameterSymbol symbol, string variableName, OraToSnowContext ctx, OraProcedureCallLocalContext localCtx, out SqlArgumentBase newArgument)
        {
            newArgument = null;
            var localVariableSymbol = ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(variableName);
            // Both the parameter and the local variable passed to it must be cursors.
            if (!(symbol.IsCursor(ctx.SymbolResolver) && localVariableSymbol != null && localVariableSymbol.IsCursor(ctx.SymbolResolver)))
            {
                return false;
            }
            // Empty parts are skipped. Example: package PKG, procedure S.P and variable c1 give
            // PKG_S_P_c1; with no package it is S_P_c1.
            var cursorName = string.Join('_', new[] {
                ctx.CurrentPackageName,
                ctx.ProcedureOrFunctionName.Replace('.', '_'),
                variableName
            }.Where(x => !string.IsNullOrEmpty(x)));
            // The cursor is passed as a string literal, and the variable-to-name pair is recorded
            // for later use by the caller.
            newArgument = Sql.Argument(Sql.LiteralExpr((SqlLiteral)cursorName));
            localCtx.OutCursorNames.Add((variableName, cursorName));
            return true;
        }

        private bool IsOutRecordParameter(string variableName, OraToSnowContext ctx, OraProcedureCallLocalContext localCtx, out SqlArgumentBase newArgument)
        {
            newArgument = null;

            // Only keys that come back qualified continue; the parent key names the variable that
            // owns the field.
            if (ctx.SymbolResolver.KeyFactory.CreateKey(variableName) is not IQualifiedSymbolKey recordSymbolKey)
            {
                return false;
            }

            var recordOwner = recordSymbolKey.ParentKey.Key;

            
            if (ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(recordOwner)?.Type is not SqlUserDefinedSymbolType recordOwnerType)
            {
                return false;
            }
            
            var customTypeSymbol = ctx.SymbolResolver.GetSymbol<IEmbeddedCustomTypeSymbol>(recordOwnerType.Name);
            // The owner's type must resolve to an Oracle record custom type, otherwise the
            // argument is left alone.
            if (customTypeSymbol == null || customTypeSymbol.Kind is not Miberia.Ora.SymbolTable.Interfaces.IOraRecordCustomTypeSymbol)
            {
                return false;
            }
            
            // Example: rec.field becomes rec_field, used as a host parameter name.
            var recordOutputName = variableName.Replace('.', '_');
            
            // May be null when no type symbol resolves for the name; it is recorded as is.
            var recordType = ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(variableName)?.Type;

            newArgument = Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(recordOutputName)));
            localCtx.OutRecordNames.Add((recordSymbolKey, recordOutputName, recordType));

            return true;
        }

        /// <summary>
        /// A parameter with no default gets a NULL literal; the result is named after the parameter
        /// only when hasNamedArguments is true.
        /// </summary>
        private SqlArgumentBase GetDefaultExpression(Zenletia.Common.AST.IAst procedureCall, SqlExpr defaultExpr, OraToSnowContext ctx, string parameterName, bool hasNamedArguments)
        {
            var sqlExpr = defaultExpr == null 
                ? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)) 
                : EmitDefaultExpression(procedureCall, ctx, defaultExpr);

            if (!hasNamedArguments)
            {
                return Sql.Argument(sqlExpr);
            }

            return Sql.NamedArgument(Sql.SimpleName(parameterName), sqlExpr);
        }

        /// <summary>
        /// Runs the default expression through the Snow transformation; if the result is no longer
        /// a SqlExpr, the untransformed expression is returned instead.
        /// </summary>
        private SqlExpr EmitDefaultExpression(Zenletia.Common.AST.IAst procedureCall, OraToSnowContext ctx, SqlExpr defaultExpr)
        {
            var resultAst = (Zenletia.Common.AST.IAst)defaultExpr;
            OraToSnowTransformationUtils.ApplyTransformToSnow(ref resultAst, ctx, ewiProcessor, locationService, procedureCall as ICompound);

            return resultAst is SqlExpr transformed ? transformed : defaultExpr;
        }
    }
}
