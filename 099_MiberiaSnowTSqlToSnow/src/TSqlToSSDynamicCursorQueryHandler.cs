/*
 * Rewrites a cursor declaration that has been recognized as dynamic so that only the cursor's
 * query remains, during migration to Snowflake Scripting. A declaration qualifies when it sits
 * inside a dynamic SQL block of a procedural object, or is embedded in a procedural block. Only in
 * the first case is a TEXT variable for the cursor's SQL text also added to the procedure's shared
 * declaration list, and a duplicate is never added. A scope is opened on entering the statement
 * and closed after its children.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces dynamic cursor declarations with the cursor's query and
    /// declares the TEXT variable that holds the cursor's SQL text.
    /// </summary>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlToSSDynamicCursorQueryHandler :
        TSqlsStatHandler
    {
        public override PriorityLevel SCPriority => PriorityLevel.Top;

        /// <summary>
        /// Auto-property left at its default of false unless something sets it.
        /// </summary>
        public override bool AutoPreserveComment { get; set; }

        public override bool IsApplicable(
            TSqlsStat node,
            TSqlToSnowContext context)
        {
            if (!context.ShouldMigrateToSnowScript)
            {
                return false;
            }

            // Either condition is enough to qualify: being in the executed branch, or being
            // embedded in a procedural block.
            if (!IsExecutedBranch(context) &&
                !context.IsEmbeddedInProceduralBlock)
            {
                return false;
            }

            // Only declarations that the dynamic cursor decoration marks, for the current item
            // instance, qualify.
            return node.Statement is SqlCursorDeclare declare &&
                TSqlDecorations.GetDynamicCursorDeclaration(
                    declare,
                    context.ItemInstance) != null;
        }

        public override void EnterNode(
            TSqlsStat node,
            TSqlToSnowContext context)
        {
            // This pairs with TryCloseScope in AfterChildren, so child nodes are visited inside
            // the cursor statement's scope.
            context.TryOpenScope(node.Statement);
        }

        public override void AfterChildren(
            TSqlsStat node,
            TSqlToSnowContext context)
        {
            context.TryCloseScope(node.Statement);
        }

        protected override ITSqlsStatement[] NewNodes(
            TSqlsStat node,
            TSqlToSnowContext ctx)
        {
            // The decoration is read from the original node, while the query is taken from the
            // current declaration. The declaration must have a SET part whose expression holds a
            // query in its first alternative; otherwise the handler returns null and produces no
            // replacement nodes.
            if (!(node.Statement is SqlCursorDeclare declare) ||
                TSqlDecorations.GetDynamicCursorDeclaration(
                    TSqlOriginalNodeUtils.GetOriginal(ctx.OriginalNode, declare),
                    ctx.ItemInstance) is not { } cursorName ||
                declare.SetQueryOrName is not
                {
                    HasValue: true,
                    Value.Expr: { HasValue1: true, Value1: ISqlQuery query }
                })
            {
                return null;
            }

            // In the embedded-only case the declaration is still replaced by the query, but no
            // TEXT variable is declared.
            if (IsExecutedBranch(ctx))
            {
                DeclareVariables(cursorName, ctx);
            }

            // The single replacement node is a copy of the statement that wraps only the cursor's
            // query.
            return
            [
                node.Copy(query, null, ctx)
            ];
        }

        /// <summary>
        /// Generated SQL variables are needed only inside a dynamic SQL block
        /// of a procedural object.
        /// </summary>
        private static bool IsExecutedBranch(TSqlToSnowContext context)
        {
            // Both flags must be true, so a dynamic SQL block that is outside a procedural object
            // does not count.
            return context.IsInsideDynamicSqlBlock &&
                context.IsInsideProceduralObject;
        }

        private static void DeclareVariables(
            string cursorName,
            TSqlToSnowContext ctx)
        {
            // The shared declaration list is created on first use and is reused by later cursors
            // in the same context.
            var declarations = ctx.SnowScriptProcedureDeclarations ??=
                [];
            var textName =
                TSqlDynamicCursorDeclarationRecognizer.GetTextVariableName(
                    cursorName);

            // Names are compared with the TransactNames comparer, so a second cursor that yields
            // the same TEXT variable name adds nothing.
            if (declarations.Any(existing => existing.Item is
                SqlLocalVariableDeclare declare &&
                declare.GetAssignedVariableNames().Any(name =>
                    name.Names.Contains(
                        textName,
                        TSqlDynamicCursorDeclarationRecognizer.TransactNames))))
            {
                return;
            }

            // The variable is declared with the TEXT type alias and no initial value.
            var declaration = Sql.LocalVariableDeclare(
                Sql.NameList(new[] { Sql.SimpleName(textName) }),
                Sql.DataTypeAttribute(Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Text),
                    null)),
                null);

            // The declaration is stored with a trailing semicolon in the procedure's declaration
            // list, not in the replaced statements.
            declarations.Add(Sql.DeclarationItemWithSemiColon(declaration));
        }
    }
}
