/*
 * Records lexical state during a preprocess tree walk so that ROWID locator uses can be rewritten.
 * OnStartVisit and OnEndVisit must be called in pairs for every node: they raise and lower the
 * use/exclude depth counters, push and pop owning-table names and variable/cursor dictionaries,
 * and register declarations and CREATE TABLE statements. References to variables are remembered
 * per declaration, so MarkVariableLocator can also stamp references visited before the locator was
 * found. Callers push and pop cursor frames; while a frame is on top, visited UPDATE and DELETE
 * statements against its table are decorated and the frame's HasRewrite is set.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Walk state for ROWID-locator rewrite: lexical owning-table, variable and cursor
/// frames plus deferred CTAS injection.
/// </summary>
public sealed class OraRowIdLocatorWalkState
{
    /// <summary>
    /// Depths are counters rather than flags so that nested scopes of the same kind work;
    /// OnEndVisit lowers them only at a matching scope end and never below zero.
    /// </summary>
    private int useDepth;
    private int excludeDepth;
    private readonly Stack<string> owningTables = new();
    /// <summary>
    /// Each variable-scope node pushes one dictionary here and one onto cursors, so both stacks
    /// always have the same depth; keys are stripped of identifier delimiters and compared ignoring
    /// case.
    /// </summary>
    private readonly Stack<Dictionary<string, OraPlVariableDeclaration>> variables = new();
    /// <summary>
    /// Keyed by declaration instance, not by name, so two variables with the same name in different
    /// scopes keep separate reference lists; entries outlive the scope that declared them.
    /// </summary>
    private readonly Dictionary<OraPlVariableDeclaration, List<SqlExprName>> variableReferences = new();
    private readonly Stack<Dictionary<string, OraPlCursorDefinition>> cursors = new();
    private readonly Stack<OraRowIdCursorRewriteFrame> cursorFrames = new();

    public bool IsInsideUse => useDepth > 0;
    public bool IsInsideExclude => excludeDepth > 0;
    public string CurrentOwningTable => owningTables.Count == 0 ? null : owningTables.Peek();
    public OraRowIdCursorRewriteFrame CurrentCursorFrame => cursorFrames.Count == 0 ? null : cursorFrames.Peek();

    public void PushCursorFrame(OraRowIdCursorRewriteFrame frame) => cursorFrames.Push(frame);

    public OraRowIdCursorRewriteFrame PopCursorFrame() =>
        cursorFrames.Count == 0 ? null : cursorFrames.Pop();

    public bool TryGetVariable(string name, out OraPlVariableDeclaration declaration)
    {
        var key = CommonUtils.StripIdentifierDelimiters(name);
        // Enumerating a Stack starts at the most recently pushed scope, so an inner declaration
        // shadows an outer one: with v declared in both, the inner v is returned.
        foreach (var scope in variables)
        {
            if (scope.TryGetValue(key, out declaration))
                return true;
        }

        declaration = null;
        return false;
    }

    /// <summary>
    /// Records <paramref name="node"/> as a reference to a locator variable and stamps it.
    /// </summary>
    public void TrackVariableReference(SqlExprName node, OraPreprocessContext ctx)
    {
        var name = node.GetName(NameFormat.CaseInsensitive);
        // Names that resolve to no declared variable, or that resolve to a null entry, are ignored
        // and not recorded.
        if (name == null || !TryGetVariable(name, out var declaration) || declaration == null)
            return;

        if (!variableReferences.TryGetValue(declaration, out var references))
        {
            references = [];
            variableReferences[declaration] = references;
        }

        references.Add(node);

        // If the declaration is already marked, the reference is stamped at once; otherwise
        // MarkVariableLocator stamps it later through the recorded list.
        var locator = OraDecorations.GetRowIdLocatorTargetTable(declaration, ctx.ItemInstance);
        if (locator != null)
            OraDecorations.SetRowIdLocatorTargetTable(node, ctx.ItemInstance, locator);
    }

    /// <summary>
    /// Marks the declaration and its recorded references as a locator variable,
    /// including ones visited before the locator was detected (forward references).
    /// </summary>
    public void MarkVariableLocator(
        OraPlVariableDeclaration declaration,
        string locatorTable,
        OraPreprocessContext ctx)
    {
        OraDecorations.SetRowIdLocatorTargetTable(declaration, ctx.ItemInstance, locatorTable);
        // A declaration with no recorded references gets only its own stamp.
        if (!variableReferences.TryGetValue(declaration, out var references))
            return;

        foreach (var reference in references)
            OraDecorations.SetRowIdLocatorTargetTable(reference, ctx.ItemInstance, locatorTable);
    }

    public bool TryGetCursor(string name, out OraPlCursorDefinition definition)
    {
        var key = CommonUtils.StripIdentifierDelimiters(name);
        foreach (var scope in cursors)
        {
            if (scope.TryGetValue(key, out definition))
                return true;
        }

        definition = null;
        return false;
    }

    public void OnStartVisit(IAst node, OraPreprocessContext ctx)
    {
        // Scope counters and frames are set up before the node's own declarations are registered,
        // and OnEndVisit unwinds them in reverse order.
        if (OraRowIdLocatorScope.IsUseScope(node))
            useDepth++;
        if (OraRowIdLocatorScope.IsExcludeScope(node))
            excludeDepth++;
        if (OraRowIdLocatorScope.TryCreateOwningTableFrame(node, out var owningTable))
            owningTables.Push(owningTable);
        if (OraRowIdLocatorScope.IsVariableScope(node))
        {
            variables.Push(new Dictionary<string, OraPlVariableDeclaration>(StringComparer.OrdinalIgnoreCase));
            cursors.Push(new Dictionary<string, OraPlCursorDefinition>(StringComparer.OrdinalIgnoreCase));
        }

        if (node is OraPlVariableDeclaration variable)
            RegisterVariable(variable);

        if (node is OraPlCursorDefinition cursor)
            RegisterCursor(cursor);

        if (node is SqlCreateTable createTable)
            RegisterCreateTable(createTable, ctx);

        // Runs for every node after registration, but does nothing unless a cursor frame is
        // active.
        TryBindCursorRewrite(node, ctx);
    }

    public void OnEndVisit(IAst node)
    {
        if (OraRowIdLocatorScope.IsVariableScope(node))
        {
            if (variables.Count > 0)
                variables.Pop();
            if (cursors.Count > 0)
                cursors.Pop();
        }
        // TryCreateOwningTableFrame must give the same answer for a node at its end as at its
        // start; otherwise pushes and pops on owningTables fall out of balance.
        if (OraRowIdLocatorScope.TryCreateOwningTableFrame(node, out _))
            owningTables.Pop();

        if (OraRowIdLocatorScope.IsExcludeScope(node) && excludeDepth > 0)
            excludeDepth--;
        if (OraRowIdLocatorScope.IsUseScope(node) && useDepth > 0)
            useDepth--;
    }

    private void RegisterVariable(OraPlVariableDeclaration variable)
    {
        // Declarations seen outside any variable scope are not recorded; within a scope, a later
        // declaration of the same name replaces the earlier entry.
        if (variables.Count == 0 || variable.VariablesNames?.Names == null)
            return;

        var scope = variables.Peek();
        foreach (SqlName name in variable.VariablesNames.Names)
        {
            var key = CommonUtils.StripIdentifierDelimiters(name.GetName(NameFormat.CaseInsensitive));
            if (!string.IsNullOrEmpty(key))
                scope[key] = variable;
        }
    }

    /// <summary>
    /// Registers cursor definitions in the innermost visible scope.
    /// </summary>
    private void RegisterCursor(OraPlCursorDefinition cursorDefinition)
    {
        if (cursors.Count == 0)
            return;

        var cursorName = cursorDefinition.GetName()?.GetName(NameFormat.CaseInsensitive);
        if (string.IsNullOrEmpty(cursorName))
            return;

        var key = CommonUtils.StripIdentifierDelimiters(cursorName);
        if (string.IsNullOrEmpty(key))
            return;

        // A later cursor with the same name in the same scope replaces the earlier definition.
        cursors.Peek()[key] = cursorDefinition;
    }

    private void RegisterCreateTable(SqlCreateTable createTable, OraPreprocessContext ctx)
    {
        // An unnamed CREATE TABLE cannot be found by name later, so it is not indexed.
        if (createTable.TableName == null)
            return;

        OraRowIdCreateTableIndex.Register(ctx.ItemInstance, createTable);
    }

    /// <summary>Binds cursor-local DML to the active cursor frame.</summary>
    private void TryBindCursorRewrite(IAst node, OraPreprocessContext ctx)
    {
        var frame = CurrentCursorFrame;
        if (frame == null)
            return;

        // An UPDATE that targets the frame's table but fails to bind falls through; the DELETE
        // check below cannot match it.
        if (node is SqlUpdateStatement update &&
            OraRowIdCursorRewrite.TargetsUpdate(update, frame.TableFullName) &&
            TryBindUpdate(update, frame, ctx))
        {
            return;
        }

        // DELETE is bound only when the frame has no primary-key plan, and HasRewrite is set here,
        // whereas TryBindUpdate sets it itself.
        if (node is SqlDeleteStatement delete &&
            frame.PrimaryKeyPlan == null &&
            OraRowIdCursorRewrite.TargetsDelete(delete, frame.TableFullName) &&
            TryBindDelete(delete, frame, ctx))
        {
            frame.HasRewrite = true;
        }
    }

    private bool TryBindUpdate(
        SqlUpdateStatement update,
        OraRowIdCursorRewriteFrame frame,
        OraPreprocessContext ctx)
    {
        var condition = OraRowIdTransformationUtils.GetUpdateWhereCondition(update);
        // First case: the WHERE condition ties ROWID to the cursor's locator column.
        if (OraRowIdTransformationUtils.IsRowIdEqualsCursorColumn(
                condition,
                frame.CursorName,
                frame.LocatorAlias))
        {
            // With a primary-key plan the UPDATE gets the key rewrite; without one it keeps the
            // locator alias.
            var plan = frame.PrimaryKeyPlan;
            if (plan != null)
                OraDecorations.SetRowIdToPrimaryKeyRewrite(update, ctx.ItemInstance, plan);
            else
                OraDecorations.SetRowIdCursorLocatorAlias(update, ctx.ItemInstance, frame.LocatorAlias);

            frame.HasRewrite = true;
            return true;
        }

        // Second case: a CURRENT OF condition on a FOR UPDATE cursor, with no primary-key plan, no
        // row-wide SET, and a CREATE TABLE that can take an injected column.
        if (frame.PrimaryKeyPlan == null &&
            frame.HasForUpdate &&
            !OraRowIdCursorRewrite.IsSetRowUpdate(update) &&
            OraRowIdTransformationUtils.IsCurrentOfCursor(
                condition,
                frame.CursorName,
                frame.DeclaredCursorName) &&
            HasInjectableCreate(frame, ctx))
        {
            OraDecorations.SetRowIdCursorLocatorAlias(update, ctx.ItemInstance, frame.LocatorAlias);
            frame.HasRewrite = true;
            return true;
        }

        return false;
    }

    private bool TryBindDelete(
        SqlDeleteStatement delete,
        OraRowIdCursorRewriteFrame frame,
        OraPreprocessContext ctx)
    {
        var condition = OraRowIdTransformationUtils.GetDeleteWhereCondition(delete);
        if (OraRowIdTransformationUtils.IsRowIdEqualsCursorColumn(
                condition,
                frame.CursorName,
                frame.LocatorAlias))
        {
            OraDecorations.SetRowIdCursorLocatorAlias(delete, ctx.ItemInstance, frame.LocatorAlias);
            return true;
        }

        // Same CURRENT OF case as for UPDATE; DELETE has no row-wide SET form, so that check is
        // absent.
        if (frame.HasForUpdate &&
            OraRowIdTransformationUtils.IsCurrentOfCursor(
                condition,
                frame.CursorName,
                frame.DeclaredCursorName) &&
            HasInjectableCreate(frame, ctx))
        {
            OraDecorations.SetRowIdCursorLocatorAlias(delete, ctx.ItemInstance, frame.LocatorAlias);
            return true;
        }

        return false;
    }

    private static bool HasInjectableCreate(OraRowIdCursorRewriteFrame frame, OraPreprocessContext ctx)
    {
        // The frame's table name is emitted as SQL text and looked up in the CREATE TABLE index
        // built by RegisterCreateTable.
        var create = OraRowIdCreateTableIndex.Find(
            ctx.ItemInstance,
            CommonUtils.EmitSqlName(frame.TableFullName));
        // True only when such a CREATE TABLE was registered and its contents are an explicit
        // element list; any other content source, or no registered CREATE, gives false.
        return create?.TableContentsSource.Value is SqlTableElementList;
    }
}
