/*
 * Converts T-SQL cursor declarations and cursor assignments into SnowFlake script declarations and
 * files them into the declaration list of the current procedure or anonymous block, which lives on
 * the context. FileDeclaration builds a cursor declaration when a query or name is attached, or
 * else an INT variable placeholder, and places generated snapshot and key variable declarations
 * ahead of it. FileAssignedDeclaration builds a cursor declaration from a cursor assignment and
 * either overwrites an earlier declaration with the same name in place or appends a new one. The
 * lists are created on first use and grow across calls, so the order of calls sets the order of
 * the emitted declarations.
 */
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Handles the transformation of cursor declarations from TSql --> SnowFlake.
    /// </summary>
    [Export(typeof(ITSqlToSSCursorDeclarationHandler))]
    public class TSqlToSSCursorDeclarationHandler : ITSqlToSSCursorDeclarationHandler
    {
        /// <summary>
        /// Renames variables for both snapshot pairs and assigned cursor names.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider nameProvider;
        /// <summary>
        /// Maps resolved column types onto SnowFlake types for the generated key variables.
        /// </summary>
        private readonly ISqlDataTypeMapper dataTypeMapper;

        [ImportingConstructor]
        public TSqlToSSCursorDeclarationHandler(
            ITSqlProcedureVariableTransformationProvider nameProvider,
            [Import("TSql->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper)
        {
            this.nameProvider = nameProvider;
            this.dataTypeMapper = dataTypeMapper;
        }

        private static SqlEmit Sql => SqlEmit.Instance;
        private static TSqlEmit TSql => TSqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Transforms a cursor declaration and files it into the declarations of the current block
        /// </summary>
        public bool FileDeclaration(
            SqlCursorDeclare cursorDeclare,
            SqlCursorDeclare originalCursor,
            TSqlToSnowContext context,
            Dictionary<CommentPos, List<IComment>> comments)
        {
            // Cursor variables that a procedure passes as out parameters are not filed here; false
            // tells the caller nothing was added.
            if (context.IsInsideProceduralObject &&
                context.CursorVariablesUsedAsOutParameters.Contains(originalCursor.CursorName.GetName(NameFormat.Uncorrelated)))
            {
                return false;
            }

            // A lifetime name decorated on the original cursor wins; otherwise the declaration's
            // own name is used after RemoveAtCharacterFromName.
            string cursorName = TSqlDecorations.GetCursorLifetimeName(originalCursor, context.ItemInstance)
                ?? NameManipulationUtils.RemoveAtCharacterFromName(cursorDeclare.CursorName);

            var name = Sql.SimpleName(cursorName);
            ISqlDeclarationItem declarationItem;
            SqlDeclarationItemWithSemiColon declarationItemWithComments;

            // With a query or name attached, the result is a real cursor declaration; without one,
            // the cursor variable becomes an INT placeholder that a later cursor assignment can
            // overwrite.
            if (cursorDeclare.SetQueryOrName.HasValue)
            {
                TSqlToSSCursorBindingUtils.WithdrawUnbalancedBinding(context, cursorDeclare, originalCursor);
                declarationItem = Sf.CursorDeclaration(name, cursorDeclare.SetQueryOrName.Value);
                // Comments are attached first, and each marking step returns the item to keep, so
                // every result is reassigned.
                declarationItemWithComments = Sql.DeclarationItemWithSemiColon(declarationItem).AddOriginalComments(comments);
                declarationItemWithComments = TSqlToSSCursorUtils.MarkCursorPropertiesErrors(
                    declarationItemWithComments,
                    context,
                    cursorDeclare.CursorProperties.GetValueOrDefault(),
                    cursorDeclare.UpdatabilityClause.GetValueOrDefault());
                declarationItemWithComments = TSqlToSSCursorUtils.MarkCursorBindNotSupported(
                    declarationItemWithComments,
                    context,
                    originalCursor);
            }
            else
            {
                declarationItem = Sql.LocalVariableDeclare(
                    Sql.NameList(new List<SqlName>() { name }),
                    Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int))),
                    null);
                declarationItemWithComments = Sql.DeclarationItemWithSemiColon(declarationItem).AddOriginalComments(comments);
                // The unreferenced-variable decoration is read from the original cursor and copied
                // onto the emitted item, so that the emitted item carries it too.
                var host = TSqlUnreferencedCursorVariableDecorations.GetUnreferencedCursorVariable(
                    originalCursor,
                    context.ItemInstance);
                if (host is not null)
                {
                    TSqlUnreferencedCursorVariableDecorations.SetUnreferencedCursorVariable(
                        declarationItemWithComments,
                        context.ItemInstance,
                        host);
                }
            }

            // Procedures and anonymous blocks keep separate declaration lists; both branches
            // perform the same steps in the same order.
            if (context.IsInsideProceduralObject)
            {
                context.SnowScriptProcedureDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();
                // Snapshot and key declarations go in before the cursor declaration, so they
                // appear ahead of it. The snapshot lookup searches this same list, so it only sees
                // variables filed earlier.
                AddSnapshotDeclarations(originalCursor, context.SnowScriptProcedureDeclarations, context);
                AddKeyVariableDeclarations(originalCursor, context.SnowScriptProcedureDeclarations, context);
                context.SnowScriptProcedureDeclarations.Add(declarationItemWithComments);
            }
            else
            {
                context.AnonymousBlockDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();
                AddSnapshotDeclarations(originalCursor, context.AnonymousBlockDeclarations, context);
                AddKeyVariableDeclarations(originalCursor, context.AnonymousBlockDeclarations, context);
                context.AnonymousBlockDeclarations.Add(declarationItemWithComments);
            }

            return true;
        }

        /// <summary>
        /// Transforms a cursor declaration that assigns its cursor expression during declaration
        /// </summary>
        public void FileAssignedDeclaration(
            TSqlSetCursor cursorSet,
            TSqlSetCursor originalCursorSet,
            TSqlToSnowContext context,
            Dictionary<CommentPos, List<IComment>> comments)
        {
            // Without a query expression, nothing is filed and nothing is replaced.
            var selectStatement = cursorSet.Expr.Value1;
            if (!cursorSet.Expr.HasValue1 || selectStatement == null)
            {
                return;
            }

            if (context.IsInsideProceduralObject)
            {
                context.SnowScriptProcedureDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();
            }
            else
            {
                context.AnonymousBlockDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();
            }

            var declarations = context.IsInsideProceduralObject
                ? context.SnowScriptProcedureDeclarations
                : context.AnonymousBlockDeclarations;

            // Unlike FileDeclaration, the name here comes from nameProvider.TransformAtName, and
            // it must match an earlier declaration for the replacement below to happen.
            var cursorName = nameProvider.TransformAtName(cursorSet.CursorName, context);
            // For example, an earlier "c1 INT" placeholder matches "c1", so its index is found and
            // reused below; -1 means no earlier declaration exists.
            var existingDeclarationIndex = declarations.FindIndex(d => HasName(d, cursorName));

            var declarationItem = Sql.DeclarationItemWithSemiColon(Sf.CursorDeclaration(
                    Sql.SimpleName(cursorName),
                    Sql.CursorSetQueryOrName(selectStatement)))
                .AddOriginalComments(comments);
            declarationItem = TSqlToSSCursorUtils.MarkCursorPropertiesErrors(
                declarationItem,
                context,
                originalCursorSet.CursorProperties,
                originalCursorSet.UpdatabilityClause.GetValueOrDefault());
            declarationItem = TSqlToSSCursorUtils.MarkCursorBindNotSupported(
                declarationItem,
                context,
                originalCursorSet);

            // Replacing in place keeps the declaration where the placeholder was, so anything
            // filed after it still follows it.
            if (existingDeclarationIndex >= 0)
            {
                // The earlier declaration's comments move onto the new item, and the new item takes
                // its position.
                declarations[existingDeclarationIndex] = declarationItem
                    .AddOriginalComments(declarations[existingDeclarationIndex].CopyNodeComments());
                return;
            }

            declarations.Add(declarationItem);
        }

        /// <summary>
        /// Returns true when a statement is a cursor declaration with the provided cursor name
        /// </summary>
        private static bool HasName(SqlDeclarationItemWithSemiColon declaration, string cursorName)
        {
            // A variable declaration is matched only by its first name; any other item type never
            // matches.
            var name = declaration.Item switch
            {
                SqlLocalVariableDeclare declare => declare.VariablesNames.Names.First,
                SfCursorDeclaration cursorDeclaration => cursorDeclaration.Name,
                _ => null
            };

            // Comparison ignores case, and a null name never equals a non-null cursor name.
            return string.Equals(name?.GetName(NameFormat.Simple), cursorName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds generated key variable declarations for the cursor
        /// </summary>
        private void AddKeyVariableDeclarations(
            SqlCursorDeclare cursor,
            List<SqlDeclarationItemWithSemiColon> declarations,
            TSqlToSnowContext context)
        {
            var keyVariables = TSqlDecorations.GetCursorKeyVariableDeclarations(cursor, context.ItemInstance);
            // Entries come in pairs: the variable name, then the column reference that gives its
            // type. With five entries, indices 0 and 2 are used, two declarations result, and the
            // odd trailing entry is ignored.
            for (int index = 0; index + 1 < keyVariables.Count; index += 2)
            {
                // The null-conditional yields a null type when no column symbol resolves.
                var symbolType = context.SymbolResolver.GetSymbol<IColumnSymbol>(keyVariables[index + 1])?.Type;
                var keyType = Sql.DataTypeAttribute(dataTypeMapper.Transform(TSqlTableValuedParameterFlattenBuilder.AstType(symbolType), context, false));
                // Key variables are declared without an initial value.
                SqlLocalVariableAssignExpression expression = null;

                var declaration = Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(keyVariables[index]))),
                    keyType,
                    expression);
                declarations.Add(Sql.DeclarationItemWithSemiColon(declaration));
            }
        }

        /// <summary>
        /// Adds snapshot variable declarations for the cursor binds
        /// </summary>
        private void AddSnapshotDeclarations(
            SqlCursorDeclare cursor,
            List<SqlDeclarationItemWithSemiColon> declarations,
            TSqlToSnowContext context)
        {
            var snapshotVariables = TSqlDecorations.GetCursorBindSnapshotVariables(
                cursor,
                context.ItemInstance);
            // This flag decides whether snapshots are initialized at declaration or left
            // uninitialized.
            var snapshotInBody = TSqlDecorations.IsCursorBindSnapshotInBody(cursor, context.ItemInstance);

            // Entries pair a source variable with its snapshot target, so four entries produce at
            // most two declarations.
            for (int index = 0; index + 1 < snapshotVariables.Count; index += 2)
            {
                var sourceName = nameProvider.TransformName(snapshotVariables[index]);
                var targetName = nameProvider.TransformName(snapshotVariables[index + 1]);
                // The source's type is taken from a declaration already in the list, matched
                // case-insensitively on the uncorrelated name.
                var sourceDeclaration = declarations
                    .Select(declaration => declaration.Item)
                    .OfType<SqlLocalVariableDeclare>()
                    .FirstOrDefault(declaration => declaration.VariablesNames.Names.Any(name =>
                        string.Equals(name.GetName(NameFormat.Uncorrelated), sourceName, StringComparison.OrdinalIgnoreCase)));
                SqlTypeAttribute dataType = null;
                if (sourceDeclaration?.DataType.HasValue == true)
                {
                    dataType = sourceDeclaration.DataType.Value;
                }
                else
                {
                    // If no declared variable matches, the procedure's parameter types are tried
                    // next.
                    context.SnowScriptParameterDataTypes.TryGetValue(sourceName, out dataType);
                }

                // When the type is unknown from both sources, no snapshot declaration is emitted
                // for that pair.
                if (dataType is null)
                {
                    continue;
                }

                SqlLocalVariableAssignExpression expression = null;
                // For example, the source x and target x_snap give "x_snap <type> = x" here,
                // copying the value at declaration; when the snapshot is in the body, x_snap is
                // declared without a value.
                if (!snapshotInBody)
                {
                    var assignOperator = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal));
                    expression = Sql.LocalVariableAssignExpression(assignOperator, Sql.SingleNameExpr(sourceName));
                }

                // The target takes the source's data type, so the snapshot can hold the same
                // values.
                var declaration = Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(targetName))),
                    dataType,
                    expression);
                declarations.Add(Sql.DeclarationItemWithSemiColon(declaration));
            }
        }
    }
}
