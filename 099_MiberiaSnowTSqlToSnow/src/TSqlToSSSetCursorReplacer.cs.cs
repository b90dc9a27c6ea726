/*
 * Turns a T-SQL SET of a cursor variable into a Snowflake Scripting cursor declaration, which is
 * stored in the context's shared procedure declaration list. IsApplicable limits this to Snow
 * Script migration and to cursors that are not output cursors. ReplaceNode transforms the cursor
 * name and uses GetDeclareInformation and CheckVariableName to find any declaration already listed
 * under that name. It then either keeps the statement with a warning, or writes the declaration
 * into the list and puts an empty query or the marked original statement in the statement's place.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSSetCursorReplacer : TSqlStatHandler
{
    public override bool AutoPreserveComment { get; set; }
    /// <summary>
    /// Maps the cursor name to its Snow Script form, so lookups in the declaration list compare
    /// transformed names.
    /// </summary>
    private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlToSSSetCursorReplacer(
        [Import(AllowDefault = true)]ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        if (context.ShouldMigrateToSnowScript)
        {
            return node.Stat is TSqlSetCursor { } setCursorStatement &&
                   !context.SymbolResolver.IsOutputCursor(setCursorStatement.CursorName);
        }

        return false;
    }

    public override bool ReplaceNode(
        TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        var setCursorStatement = (TSqlSetCursor)node.Stat;
        var originalCursor = TSqlOriginalNodeUtils.GetOriginal(ctx.OriginalNode, setCursorStatement);
        var name = ProcedureVariableTransformationProvider.TransformAtName(setCursorStatement.CursorName, ctx);
        // index is the position of the first declaration with the same name, or -1; the flag is
        // true only when that entry is already a cursor declaration.
        var (index, isFirstDeclaration) = GetDeclareInformation(name, ctx);
        // Created here because the else branch below appends to it; GetDeclareInformation already
        // handles a null list.
        ctx.SnowScriptProcedureDeclarations ??= new();
        // A cursor declaration already exists for this name, so the SET stays as a statement with
        // a warning prefix and property error marks instead of producing a second declaration.
        if (isFirstDeclaration)
        {
            ewiProcessor?.AddEwiDecoration(node, ctx,
                IssueName.DeclareAfterReferencingCursor,
                CommentPos.Prefix, name);
            node = TSqlToSSCursorUtils.MarkCursorPropertiesErrors(node, ctx, setCursorStatement.CursorProperties, setCursorStatement.UpdatabilityClause.GetValueOrDefault());
            result = [node];
            return true;
        }
        // Comments are cut from the statement so they travel with the declaration, since the
        // statement itself is replaced below.
        var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
        var cursorDeclarationName = Sql.SimpleName(name);
        // The SET source is either a query or another cursor name, and whichever side of the
        // choice holds a value is passed on.
        var cursorQuery = Sql.CursorSetQueryOrName(setCursorStatement.Expr.HasValue1
            ? new Choice<ISqlQuery, SqlName>(setCursorStatement.Expr.Value1)
            : setCursorStatement.Expr.Value2);
        var cursorDeclaration = Sf.CursorDeclaration(cursorDeclarationName, cursorQuery, null);
        var sqlDeclarationItem = Sql.DeclarationItemWithSemiColon(cursorDeclaration);
        sqlDeclarationItem = NodeCommentsUtils.AddOriginalComments(sqlDeclarationItem, comments);
        sqlDeclarationItem = TSqlToSSCursorUtils.MarkCursorPropertiesErrors(sqlDeclarationItem, ctx, setCursorStatement.CursorProperties, setCursorStatement.UpdatabilityClause.GetValueOrDefault());
        // Uses the original cursor looked up from the context's original node.
        sqlDeclarationItem = TSqlToSSCursorUtils.MarkCursorBindNotSupported(sqlDeclarationItem, ctx, originalCursor);
        // A matching local variable declare (index >= 0) is overwritten in place, keeping its slot
        // in the list and adding its comments; with no match the declaration is appended, e.g. an
        // empty list gets it at index 0.
        if (index >= 0)
        {
            var previousDeclare = ctx.SnowScriptProcedureDeclarations[index];
            var previousComments =
                CommentUtils.CopyNodeComments(previousDeclare, EmbeddedCommentsBehavior.All);
            sqlDeclarationItem = NodeCommentsUtils.AddOriginalComments(sqlDeclarationItem, previousComments);
            ctx.SnowScriptProcedureDeclarations[index] = sqlDeclarationItem;
        }
        else
            ctx.SnowScriptProcedureDeclarations.Add(sqlDeclarationItem);

        // Checked on the original cursor: an unsupported updatability clause keeps the original
        // T-SQL statement in the output, marked with property errors, rather than replacing it
        // with an empty query.
        if (TSqlCursorClauseSupport.HasUnsupportedDeclarationClause(originalCursor.UpdatabilityClause.GetValueOrDefault()))
        {
            var newCursor = TSql.Stat(originalCursor, true);
            newCursor = TSqlToSSCursorUtils.MarkCursorPropertiesErrors(
                newCursor, ctx, originalCursor.CursorProperties, originalCursor.UpdatabilityClause.GetValueOrDefault());
            result = [newCursor];
        }
        else
        {
            // Replace this code with nothing to preserve comments
            result = [Sf.EmptyQuery()];
        }
        return true;
    }

    /// <summary>
    /// Linear scan returning the first entry whose name matches; a null list or no match gives (-1,
    /// false).
    /// </summary>
    private (int index, bool isFirstDeclaration) GetDeclareInformation(string cursorname, TSqlToSnowContext context)
    {
        var procedureDeclarations = context.SnowScriptProcedureDeclarations;
        if (procedureDeclarations is not null)
        {
            for (int i = 0; i < procedureDeclarations.Count; i++)
            {
                var targetDeclaration = procedureDeclarations[i];
                if (CheckVariableName(cursorname, targetDeclaration))
                {
                    return (index: i, isFirstDeclaration: targetDeclaration.Item is SfCursorDeclaration);
                }
            }
        }

        return (index: -1, false);
    }

    private bool CheckVariableName(string cursorName, SqlDeclarationItemWithSemiColon declaration)
    {
        var varToProcess = declaration.Item switch
        {
            SqlLocalVariableDeclare localDeclaration =>
                localDeclaration.VariablesNames.Names.First,
            SfCursorDeclaration cursorDeclaration =>
                cursorDeclaration.Name,
                _ => null
        };

        return varToProcess?.GetName(NameFormat.FriendlyName)
            .Equals(cursorName, System.StringComparison.OrdinalIgnoreCase) == true;
    }
}
