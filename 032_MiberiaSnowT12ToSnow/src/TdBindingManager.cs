/*
 * Decides, during T12-to-Snowflake conversion, which SQL names should be marked as bindings
 * (variable or parameter references) rather than left as column or object names.
 * TdExprCaseSpecific wrappers are unwrapped before delegating to the base BindingManager.
 * ShouldBeMarkedAsBinding first applies several rejections and then accepts a name through one of
 * three positive tests. All lookups go through the PreProcessContext: its symbol resolver, its
 * parent chain and its stack of parametrizable object names. The answer for the same name can
 * therefore change with where the visitor currently is.
 */
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Provides methods to determine if a given <see cref="ISqlName"/> portrays a variable, item or namespace.
    /// </summary>
    public class TdBindingManager : BindingManager
    {
        /// <summary>
        /// Lazily filled by Instance on first access and then reused for every later call.
        /// </summary>
        private static TdBindingManager instance;

        /// <summary>
        /// Private so that Instance is the only way to obtain an object.
        /// </summary>
        private TdBindingManager()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static TdBindingManager Instance => instance ?? (instance = new TdBindingManager());

        /// <inheritdoc/>
        public override SqlSingleNameExpr GetSingleNameExpression(SqlExpr node)
        {
            // Recursion peels any number of nested case-specific wrappers until a plain expression
            // reaches the base logic.
            return node switch
            {
                TdExprCaseSpecific columnReference => GetSingleNameExpression(columnReference.Expr),
                _ => base.GetSingleNameExpression(node)
            };
        }

        /// <inheritdoc/>
        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            // Every function call is reported as not a UDF, whatever the node or context.
            return false;
        }

        /// <inheritdoc/>
        public override bool IsLocalVariableOrParameter(Zenletia.Common.AST.ICompound node, PreProcessContext ctx)
        {
            return node switch
            {
                TdExprCaseSpecific caseSpecificExpr => IsLocalVariableOrParameter(caseSpecificExpr.Expr, ctx),
                _ => base.IsLocalVariableOrParameter(node, ctx)
            };
        }

        /// <inheritdoc/>
        protected override bool IsQualifiedParameterOrLocalVariable(ISqlName node, PreProcessContext ctx)
        {
            // All parts except the last form the qualifier: for a.b.c it is "a.b"; for a one-part
            // name it is the empty string.
            var qualifiedName = string.Join('.', node.Names.SkipLast(1));
            var qualifiedKey = KeyFactory.CreateKey(qualifiedName);
            var symbol = ctx.SymbolResolver.GetSymbol(qualifiedKey);

            // Only a FOR loop variable qualifies; any other symbol kind or a null lookup yields
            // false.
            return symbol is TdForLoopVariableSymbol;
        }

        /// <inheritdoc/>
        protected override bool ShouldBeMarkedAsBinding(ISqlName node, PreProcessContext ctx)
        {
            // The procedural-condition exclusion is checked first, so it overrides every positive
            // test below.
            if (IsInsideProceduralCondition(node, ctx))
            {
                return false;
            }

            var isQualifiedParamOrLocal = IsQualifiedParameterOrLocalVariable(node, ctx);

            // A name qualified by a FOR loop variable is never rejected as a row-source column,
            // even if it also resolves as one.
            if (!isQualifiedParamOrLocal && TdSqlNameResolution.IsRowSourceColumnReference(node, ctx.SymbolResolver, ctx.ItemInstance))
            {
                return false;
            }

            if (IsCursorRecordFieldReadInAssignment(node, ctx))
            {
                return false;
            }

            // Any one of the three tests is enough once no exclusion has fired.
            return T12ProcedureResultCodeVariablesUtils.IsProcedureResultCodeVariable(node)
                || IsLocalVariableOrParameter(node, ctx)
                || isQualifiedParamOrLocal;
        }

        private bool IsInsideProceduralCondition(ISqlName node, PreProcessContext ctx)
        {
            if (!IsLocalVariable(node, ctx))
            {
                return false;
            }

            // Applies only to locals, not parameters, and is true when an IF, ELSE IF, WHILE or
            // REPEAT encloses the name before any DML statement does.
            return ReachesProceduralAncestor(ctx, parent => parent is SqlIfStatement or SqlElseIf or SqlWhile or SqlRepeat);
        }

        /// <summary>
        /// Walks the lexical parent chain from the innermost frame, stopping at the first
        /// <see cref="ISqlDml"/> and returning true when any traversed frame matches the predicate.
        /// </summary>
        private static bool ReachesProceduralAncestor(PreProcessContext ctx, Func<Zenletia.Common.AST.ICompound, bool> match)
        {
            foreach (var parent in ctx.GetParents())
            {
                // A DML statement is a boundary: a local used in a SELECT nested inside an IF is
                // not treated as inside the condition.
                if (parent is ISqlDml)
                {
                    return false;
                }

                if (match(parent))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsCursorRecordFieldReadInAssignment(ISqlName node, PreProcessContext ctx)
        {
            // Requires Snow Scripting migration, a qualified name, and a qualifier that is a FOR
            // loop variable; otherwise the name is not excluded here.
            if (!ctx.ShouldMigrateToSnowScript
                || node is not SqlQualifiedNameExpr
                || !IsQualifiedParameterOrLocalVariable(node, ctx))
            {
                return false;
            }

            return ReachesProceduralAncestor(ctx, parent => parent is TdAssignmentStat);
        }

        private static bool IsLocalVariable(ISqlName node, PreProcessContext ctx)
        {
            var parentName = string.Empty;
            // An empty stack means no enclosing procedure or similar object, so the name cannot be
            // a local.
            if (ctx.ParametrizableObjectName.Count > 0)
            {
                // Peek reads the innermost object name without removing it; the stack belongs to
                // the context.
                parentName = ctx.ParametrizableObjectName.Peek();
            }

            if (string.IsNullOrEmpty(parentName))
            {
                return false;
            }

            // Only the last name part is looked up, so qualifiers are ignored.
            var variableName = node.GetName(NameFormat.NameOnly);
            return GetScopedSymbol(parentName, variableName, ctx) is ILocalVariableSymbol;
        }

        /// <inheritdoc/>
        public override bool IsParameterOrLocalVariable(string parentName, string symbolName, PreProcessContext ctx)
        {
            if (string.IsNullOrEmpty(parentName))
            {
                return false;
            }

            var symbol = GetScopedSymbol(parentName, symbolName, ctx);
            // A null lookup or any other symbol kind yields false.
            return symbol is ILocalVariableSymbol || symbol is IParameterSymbol;
        }

        /// <summary>
        /// The symbol keyed as "object.variable" under the innermost object name on the stack, or else
        /// the name as it resolves in the scope the preprocess opened for that object (the Teradata
        /// loader keys parameters and locals in the procedure's own scope).
        /// </summary>
        private static ISqlSymbol GetScopedSymbol(string parentName, string name, PreProcessContext ctx)
        {
            // Example: parentName "P1" and name "x" try "P1.x" first and fall back to "x".
            return ctx.SymbolResolver.GetSymbol<ISqlSymbol>($"{parentName}.{name}")
                ?? ctx.SymbolResolver.GetSymbol<ISqlSymbol>(name);
        }
    }
}
