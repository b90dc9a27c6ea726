using Miberia.Ora.SymbolTable.Interfaces;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraExprNamePreProcess : BaseSearchAstDelegate<SqlExprName, OraPreprocessContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        [ImportingConstructor]
        public OraExprNamePreProcess(
            [Import("ProceduralIdentifierConverter")]
            IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override void EnterNodeLogic(SqlExprName node, OraPreprocessContext ctx)
        {
            // Constant decoration runs before package-variable processing, which checks the
            // constant case again when marking unresolved state.
            ProcessConstantName(node, ctx);
            ProcessPackageVariableName(node, ctx);
            ProcessCustomTypeUsage(node, ctx);
            base.EnterNodeLogic(node, ctx);
        }

        protected override void Visit(SqlExprName node, OraPreprocessContext ctx)
        {
            ProcessTableNamesUsedInQuery(node, ctx);
            base.Visit(node, ctx);
        }

        /// <summary>
        /// If the current name is a constant defined inside a package, then decorate it.
        /// </summary>
        /// <param name="node">The current name we are validating</param>
        /// <param name="ctx">The current pre-process context.</param>
        private void ProcessConstantName(SqlExprName node, OraPreprocessContext ctx)
        {
            if (OraConstantsAndVariablesUtils.IsPackageConstant(
                node, ctx.SymbolResolver,
                ctx.CurrentPackageName, ctx.OriginalProcedureOrFunctionName))
            {
                // Constant decoration applies only within a procedural source body.
                if (ctx.CurrentProceduralSourceBodyNode != null)
                {
                    OraConstantsAndVariablesUtils.AddConstantDecoration(
                        node, ctx, ProceduralIdentifierConverter);
                }
            }
        }

        /// <summary>
        /// Decorate an expression name that resolves to a Oracle custom TYPE with its type category.
        /// </summary>
        /// <param name="node">The current expression name being pre-processed.</param>
        /// <param name="ctx">The current pre-process context.</param>
        private static void ProcessCustomTypeUsage(SqlExprName node, OraPreprocessContext ctx)
        {
            if (!IsCustomTypeExpression(node, ctx, out ISqlCustomTypeSymbol customType))
            {
                return;
            }

            var category = customType.Kind switch
            {
                IOraRecordCustomTypeSymbol => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.RECORD,
                SqlStructuredSubtypeCustomSymbolType => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.SUBTYPE,
                SqlStructuredCustomSymbolType => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.STRUCTURED,
                OraPlVarrayCustomTypeSymbol => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY,
                OraPlAssocArrayCustomTypeSymbol => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY,
                OraPlNestedTableCustomTypeSymbol => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE,
                _ => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.UNDEFINED
            };

            OraDecorations.SetDecorationCustomTypeKindWithinExpression(node, ctx.ItemInstance, (int)category);
        }

        /// <summary>
        /// Determines whether the specified expression name represents a custom Oracle type,
        /// and outputs its corresponding custom type symbol if found.
        /// </summary>
        /// <param name="name">The SQL expression name to evaluate as a potential custom type.</param>
        /// <param name="context">The Oracle preprocessing context, including symbol resolution.</param>
        /// <param name="customType">
        /// When this method returns, contains the resolved custom type symbol if the expression is a custom type; otherwise, <see langword="null"/>.
        /// </param>
        private static bool IsCustomTypeExpression(SqlExprName name, OraPreprocessContext context, out ISqlCustomTypeSymbol customType)
        {
            string? funcTypeName;
            // Inside a function call the decision rests on the call's result type, not on the name
            // itself.
            if (context.Parent is SqlFunctionExpr funcExpr)
            {
                funcTypeName = OraTypeSolver.Instance.GetType(funcExpr, key => context.SymbolResolver.GetSymbol(key))?.Name ?? string.Empty;
                if (string.IsNullOrEmpty(funcTypeName))
                {
                    customType = null;
                    return false;
                }
                return IsCustomType(funcTypeName, context, out customType);
            }

            // Walks a member access chain from the full name toward its owner, stopping at the
            // first prefix whose type resolves to a custom type. For "a.b.c" it tries "a.b.c",
            // then "a.b", then the single name "a", which ends the walk either way.
            do
            {
                if (name is SqlMemberAccessExpr memberAccess)
                {
                    funcTypeName = OraTypeSolver.Instance.GetType(name, key => context.SymbolResolver.GetSymbol(key))?.Name ?? string.Empty;
                    // If the owner is not an expression name, the next pass treats null as a
                    // non-member name, so the walk always ends there.
                    name = memberAccess.Owner as SqlExprName;
                }
                else
                {
                    funcTypeName = OraTypeSolver.Instance.GetType(name, key => context.SymbolResolver.GetSymbol(key))?.Name ?? string.Empty;
                    if (string.IsNullOrEmpty(funcTypeName))
                    {
                        customType = null;
                        return false;
                    }
                    return IsCustomType(funcTypeName, context, out customType);
                }

            } while (string.IsNullOrEmpty(funcTypeName) || !IsCustomType(funcTypeName, context, out customType));

            return true;
        }

        /// <summary>
        /// Determines whether the specified type name is custom type.
        /// </summary>
        /// <param name="type">Name of the type to evaluate.</param>
        /// <param name="context">The Oracle preprocessing context, including symbol resolution.</param>
        /// <param name="customTypeSymbol">
        /// When this method returns, contains the resolved custom type symbol if the type is a custom type; otherwise, <see langword="null"/>.
        /// </param>
        private static bool IsCustomType(string type, OraPreprocessContext context, out ISqlCustomTypeSymbol customTypeSymbol)
        {
            var isCustomType = OraTypeSolver.Instance.IsType(type, key => context.SymbolResolver.GetSymbol(key), out var symbolType, typeof(ISqlCustomTypeSymbol));

            customTypeSymbol = (ISqlCustomTypeSymbol)symbolType;

            // A type counts as custom only when it is not a built-in element, or when it is a
            // varray with a known content type; a built-in varray without content type is
            // rejected.
            return isCustomType && customTypeSymbol is { IsBuiltInElement: false } or { Kind: OraPlVarrayCustomTypeSymbol { ContentType: not null } };
        }

        /// <summary>
        /// If it is a package variable, decorate it and, if it is the last element of an qualified
        /// expression name, ensure to add [AvoidMemberAccessTransformation]
        /// </summary>
        /// <param name="node">The current name we are validating</param>
        /// <param name="context">The current pre-process context.</param>
        private static void ProcessPackageVariableName(SqlExprName node, OraPreprocessContext context)
        {
            // The checks run in priority order and the first one that applies ends processing: an
            // ambiguous record member or a routine-qualified local must not be decorated as a
            // package variable.
            if (TryMarkAmbiguousRecordMember(node, context))
            {
                return;
            }

            if (TryMarkSelfQualifiedRoutineLocal(node, context))
            {
                return;
            }

            // Only the outermost name of a qualified chain is processed; its parts are skipped so
            // a package variable is decorated once.
            if (IsQualifiedPart(context))
            {
                return;
            }

            // A bare package name qualifying the enclosing subprogram is not a variable, but it
            // may still be marked as unresolved package state below.
            if (!OraPackageVariablesTransformationUtils
                .IsBarePackageQualifierOfEnclosingSubprogram(node, context))
            {
                OraPackageVariablesTransformationUtils.DecorateIfIsPackageVariable(node, context);
            }

            MarkUnresolvedPackageStateReference(node, context);
        }

        /// <summary>
        /// Marks decorated individual record members that are hidden by same-named function scalar OUT parameters.
        /// </summary>
        private static bool TryMarkAmbiguousRecordMember(SqlExprName node, OraPreprocessContext ctx)
        {
            // Only two-part names such as "rec.field" qualify, where the owner may be a record
            // hidden by a function's scalar OUT parameter.
            if (node is not SqlMemberAccessExpr || node.Names.Count() != 2)
            {
                return false;
            }

            var ownerName = OraIdentifierUtils.NormalizeIdentifier(node.Names.First());

            if (!ctx.ActiveAmbiguousRecordVariableNames.Any(names => names.Contains(ownerName)))
            {
                return false;
            }

            OraDecorations.SetDecorationAvoidMemberAccessTransformation(node, ctx.ItemInstance);
            OraDecorations.SetAmbiguousFunctionScalarRecordMember(node, ctx.ItemInstance);
            return true;
        }

        /// <summary>
        /// Marks an unqualified or current-package-qualified name as an unresolved current-package
        /// state reference when no executable Oracle binding exists.
        /// </summary>
        private static void MarkUnresolvedPackageStateReference(SqlExprName node, OraPreprocessContext ctx)
        {
            // Nothing is marked when the name already has a parent package, is the called
            // function's name, is a package constant, or is not an unresolved current-package
            // state name.
            if (!string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(node, ctx.ItemInstance))
                || IsFunctionName(node, ctx)
                || OraConstantsAndVariablesUtils.IsPackageConstant(
                    node, ctx.SymbolResolver, ctx.CurrentPackageName, ctx.OriginalProcedureOrFunctionName)
                || !OraSelectIntoTarget.IsUnresolvedCurrentPackageStateName(node, ctx))
            {
                return;
            }

            OraDecorations.SetUnresolvedPackageStateReference(node, ctx.ItemInstance);
            // The left and right parts are passed so a qualifier naming the current package can be
            // resolved and recorded on the node.
            if (OraPackageVariablesTransformationUtils.TryResolveCurrentPackageQualifier(
                NameManipulationUtils.GetLeftPart(node),
                NameManipulationUtils.GetRightPart(node),
                ctx,
                out var resolvedPackageName))
            {
                OraDecorations.SetResolvedPackageQualifier(node, ctx.ItemInstance, resolvedPackageName);
            }
        }

        /// <summary>
        /// Marks body-local references qualified by the current function/procedure name.
        /// </summary>
        private static bool TryMarkSelfQualifiedRoutineLocal(SqlExprName node, OraPreprocessContext ctx)
        {
            // Handles "routine.member" where the owner equals the last dotted segment of the
            // current procedure or function name, compared after normalization.
            if (node is not SqlMemberAccessExpr || node.Names.Count() != 2
                || string.IsNullOrEmpty(ctx.OriginalProcedureOrFunctionName))
            {
                return false;
            }

            var names = node.Names.ToList();
            var ownerName = OraIdentifierUtils.NormalizeIdentifier(names[0]);
            var routineName = OraIdentifierUtils.NormalizeIdentifier(
                ctx.OriginalProcedureOrFunctionName.Split('.').Last());
            if (!ownerName.Equals(routineName, StringComparison.Ordinal))
            {
                return false;
            }

            var ownerKey = SqlSymbolKeyFactory.Instance.CreateKey(names[0]);
            var ownerSymbol = ctx.SymbolResolver.GetSymbol(ownerKey);
            // A local-scope symbol with the routine's name takes precedence, so the name is
            // consumed without any decoration.
            if (ownerSymbol is ILocalScopeSymbol)
            {
                return true;
            }

            // Only the innermost set of visible range variables is consulted.
            if (ctx.VisibleRangeVariables.Count > 0
                && ctx.VisibleRangeVariables.Peek()
                    .Contains(OraIdentifierUtils.NormalizeIdentifier(names[0])))
            {
                OraDecorations.SetDecorationSelfQualifiedRangeVariable(node, ctx.ItemInstance);
                return true;
            }

            var memberName = OraIdentifierUtils.NormalizeIdentifier(names[1]);
            // A member matching an active local binding is consumed without decoration.
            if (ctx.ActiveLocalBindingNames.Any(localNames => localNames.Contains(memberName)))
            {
                return true;
            }

            // Outside an assignment the name is left to the package-variable processing that
            // follows.
            if (!ctx.GetParents().HasOfType<OraPlAssignmentStatement>(ctx))
            {
                return false;
            }

            var routineScope = ctx.SymbolResolver.ScopeStack
                .Select(scope => scope.Item1)
                .FirstOrDefault(scope =>
                    scope is IFunctionSymbol or IProcedureSymbol
                    && OraIdentifierUtils.NormalizeIdentifier(scope.ScopeName)
                        .Equals(routineName, StringComparison.Ordinal));
            var memberKey = SqlSymbolKeyFactory.Instance.CreateKey(names[1]);
            var declaredMember = routineScope?.Symbols.FirstOrDefault(symbol => symbol.Key.Equals(memberKey));
            var resolvedMember = ctx.SymbolResolver.GetSymbol(memberKey);
            // The decoration is set only when the member resolves to the very symbol declared in
            // the routine's own scope and is a parameter, local variable or reference type;
            // otherwise the name is still consumed, undecorated.
            if (!ReferenceEquals(declaredMember, resolvedMember)
                || declaredMember is not (IParameterSymbol or ILocalVariableSymbol or IOraReferenceTypeSymbol))
            {
                return true;
            }

            OraDecorations.SetDecorationSelfQualifiedRoutineLocal(node, ctx.ItemInstance);
            return true;
        }

        /// <summary>
        /// Inside a select, records the qualifiers of member access names as table names used by the
        /// parent and marks single names as unknown expression columns. Qualified parts, outer join
        /// names, variables, constants and SQL builtins are skipped.
        /// </summary>
        private static void ProcessTableNamesUsedInQuery(SqlExprName node, OraPreprocessContext ctx)
        {
            if (IsQualifiedPart(ctx) ||
                IsOuterJoinName(ctx) ||
                !IsInSelect(ctx) ||
                IsVariableConstantOrSqlBuiltin(node, ctx))
                return;

            // Table names accumulate on the parent, so several names in one select add to one
            // shared set.
            var tableNamesUsed = OraDecorations.GetTableNamesUsed(ctx.Parent, ctx.ItemInstance) ?? new HashSet<string>();

            if (node is SqlMemberAccessExpr memberAccessExpr)
            {
                // The qualifier is everything except the last part, so "s.t.col" records "s.t".
                var decorationValueToAdd = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(
                        string.Join('.', memberAccessExpr.Names.SkipLast(1)));

                var currentNodeTableNamesUsed = OraDecorations.GetTableNamesUsed(node, ctx.ItemInstance) ?? new HashSet<string>();
                currentNodeTableNamesUsed.Add(decorationValueToAdd);
                tableNamesUsed.UnionWith(currentNodeTableNamesUsed);
                // The parent is updated here and again at the end of the method, so the parent
                // always ends with the merged set, including an empty set for single names.
                OraDecorations.SetTableNamesUsed(ctx.Parent, ctx.ItemInstance, tableNamesUsed);
                OraDecorations.SetTableNamesUsed(node, ctx.ItemInstance, currentNodeTableNamesUsed);

            }
            else if (node is SqlSingleNameExpr singleNameExpr && !IsFunctionName(node, ctx))
            {
                OraDecorations.SetHasColumnUnknownExpressionColumn(singleNameExpr, ctx.ItemInstance);
                OraDecorations.SetHasColumnUnknownExpressionColumn(ctx.Parent, ctx.ItemInstance);
            }

            OraDecorations.SetTableNamesUsed(ctx.Parent, ctx.ItemInstance, tableNamesUsed);
        }

        private static bool IsFunctionName(SqlExprName name, OraPreprocessContext ctx) =>
            ctx.Parent is SqlFunctionExpr funcExpr && ReferenceEquals(funcExpr.Name, name);

        /// <summary>
        /// Validates if this name is a member access part like "A.B"
        /// </summary>
        /// <param name="ctx">The current pre-process context.</param>
        /// <returns>true if the parent is a member access.</returns>
        private static bool IsQualifiedPart(OraPreprocessContext ctx) =>
            ctx.Parent is SqlMemberAccessExpr;

        /// <summary>
        /// If the node is within a select sql statement
        /// </summary>
        /// <param name="ctx">The pre process ctx.</param>
        private static bool IsInSelect(OraPreprocessContext ctx) =>
            ctx.CurrentSelect.Count > 0;

        /// <summary>
        /// Names inside an outer join marker are skipped for table tracking.
        /// </summary>
        private static bool IsOuterJoinName(OraPreprocessContext ctx) =>
                ctx.Parent is SqlExprOuterJoin;

        private static bool IsVariableConstantOrSqlBuiltin(SqlExprName node, OraPreprocessContext ctx)
        {
            // Builtin names are looked up in the predefined single-access mapping before symbol
            // resolution.
            var mappings = new OraMappings();
            var strQueryBuildin = node.GetName();

            if (mappings.PredefinedSingleAccess.ContainsKey(strQueryBuildin) ||
                mappings.PredefinedSingleAccess.ContainsKey(strQueryBuildin))
                return true;

            var symbolKey = SqlSymbolKeyFactory.Instance.CreateKey(strQueryBuildin);
            var symbol = ctx.SymbolResolver.GetSymbol(symbolKey);
            // Only constants and local variables are excluded from table tracking; other symbols
            // are treated as columns or tables.
            return symbol is IOraConstantSymbol || symbol is ILocalVariableSymbol;
        }
    }
}
