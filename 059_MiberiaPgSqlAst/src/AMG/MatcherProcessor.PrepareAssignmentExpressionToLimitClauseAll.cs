/*
 * Builds matchers for a group of PostgreSQL syntax-tree node kinds, with one virtual method per
 * kind in the partial MatcherProcessor class. Each method casts the incoming ICompound to its
 * concrete node type and turns every child into a matcher by calling the shared Prepare helpers,
 * which recurse into nested nodes. It then passes the results to the matching Factory method.
 * Optional children are wrapped with PrepareOptionTypeMatcher, two-way alternatives with
 * PrepareChoiceTypeMatcher and repeated children with PrepareCompoundSequenceTypeMatcher. The same
 * prepare context is passed unchanged into each child call, and argument order follows the node's
 * fields as each factory method takes them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Builds the matcher for an assignment expression: a two-way choice on its assignment clause,
    /// followed by a sequence matcher for the expression parts.
    /// </summary>
    public virtual IMatcher PrepareAssignmentExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException if a different node kind is passed, so callers must
        // route only PgAssignmentExpression nodes here; the same holds for every cast at the top
        // of the other methods.
        var xPTyped = (PgAssignmentExpression)xP;
        // The choice matcher receives the clause's Kind as an int plus a matcher for the one
        // branch in use. Kind 1 uses Value1 and any other Kind falls to Value2, so Kind 2 yields
        // PrepareChoiceTypeMatcher(2, atom matcher of Value2). Both branches are atoms here.
        return Factory.CreatePgAssignmentExpressionMatcher(
            PrepareChoiceTypeMatcher((int)xPTyped.AssignmentClause.Kind,
                xPTyped.AssignmentClause.Kind == 1 ? PrepareAtomValueMatcher((Atom)xPTyped.AssignmentClause.Value1, ctxt) : PrepareAtomValueMatcher((Atom)xPTyped.AssignmentClause.Value2, ctxt)),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.Expression, ctxt)
        );
    }

    public virtual IMatcher PrepareAssignStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgAssignStat)xP;
        // Three required parts in fixed order: the variable node, the assignment atom and the
        // value node.
        return Factory.CreatePgAssignStatMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.Variable, ctxt),
            PrepareAtomValueMatcher((Atom)xPTyped.Assign, ctxt),
            PrepareTypeMatcher((ICompound)xPTyped.Value, ctxt)
        );
    }

    public virtual IMatcher PrepareColumnCompressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgColumnCompression)xP;
        return Factory.CreatePgColumnCompressionMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.CompressionMethod, ctxt)
        );
    }

    public virtual IMatcher PrepareColumnStorageMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgColumnStorage)xP;
        // Storage is matched only by its keyword atom, compared through PrepareAtomValueMatcher
        // rather than through a nested node.
        return Factory.CreatePgColumnStorageMatcher(
            PrepareAtomValueMatcher((Atom)xPTyped.Keyword, ctxt)
        );
    }

    public virtual IMatcher PrepareCommonTableExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgCommonTableExpression)xP;
        // The first argument of PrepareOptionTypeMatcher is true when the optional child is a
        // compound node prepared with PrepareTypeMatcher, and false when it is an atom prepared
        // with PrepareAtomValueMatcher. An absent child (HasValue false) passes null. This pairing
        // holds for every optional child in the class. Eight matchers result here, and their order
        // must stay in step with the parameters of CreatePgCommonTableExpressionMatcher.
        return Factory.CreatePgCommonTableExpressionMatcher(
            PrepareOptionTypeMatcher(false, xPTyped.Recursive.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.Recursive.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)xPTyped.QueryName, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.WithColumnNameList.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.WithColumnNameList.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, xPTyped.Aas.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.Aas.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.Materialized.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Materialized.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)xPTyped.Query, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.Search.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Search.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.Cycle.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Cycle.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareConfigurationParameterClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgConfigurationParameterClause)xP;
        // Name is required, while Assignment and FromCurrent are each optional, so a clause with
        // neither still yields a matcher whose two options are built from null.
        return Factory.CreatePgConfigurationParameterClauseMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.Name, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.Assignment.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Assignment.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.FromCurrent.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.FromCurrent.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareConflictActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgConflictAction)xP;
        // Kind 1 selects an atom from Value1 and any other Kind a nested node from Value2, so,
        // unlike the assignment clause, the two branches are prepared by different helpers.
        return Factory.CreatePgConflictActionMatcher(
            PrepareChoiceTypeMatcher((int)xPTyped.Action.Kind,
                xPTyped.Action.Kind == 1 ? PrepareAtomValueMatcher((Atom)xPTyped.Action.Value1, ctxt) : PrepareTypeMatcher((ICompound)xPTyped.Action.Value2, ctxt))
        );
    }

    public virtual IMatcher PrepareConflictTargetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgConflictTarget)xP;
        // All three parts of the conflict target are optional. A missing part still contributes an
        // option matcher built from null rather than being left out, so the factory always gets
        // three arguments.
        return Factory.CreatePgConflictTargetMatcher(
            PrepareOptionTypeMatcher(true, xPTyped.IndexExpr.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.IndexExpr.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.Where.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Where.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.OnConstraintClause.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.OnConstraintClause.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareCreateDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgCreateDatabase)xP;
        // With is a bare keyword atom (flag false), whereas Options is a sequence prepared
        // unconditionally rather than wrapped as optional.
        return Factory.CreatePgCreateDatabaseMatcher(
            PrepareOptionTypeMatcher(true, xPTyped.IfNotExists.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.IfNotExists.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)xPTyped.Name, ctxt),
            PrepareOptionTypeMatcher(false, xPTyped.With.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.With.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.Options, ctxt)
        );
    }

    public virtual IMatcher PrepareDeleteMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgDelete)xP;
        // The upcast views the same object through its SqlDelete base type, so the base Where and
        // Using fields can be read alongside the PostgreSQL-specific ones.
        var baseDelete = (SqlDelete)xPTyped;
        // Six optional matchers in fixed order: four from the Pg fields, then the base Where and
        // Using. Reordering them would misalign them with the factory's parameters.
        return Factory.CreatePgDeleteMatcher(
            PrepareOptionTypeMatcher(true, xPTyped.FromClause.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.FromClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.UsingClause.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.UsingClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.WhereClause.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.WhereClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.Returning.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Returning.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, baseDelete.Where.HasValue ? PrepareTypeMatcher((ICompound)baseDelete.Where.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, baseDelete.Using.HasValue ? PrepareTypeMatcher((ICompound)baseDelete.Using.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareDoStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgDoStatement)xP;
        // Two separate optional language clause slots surround the required body options, each
        // prepared independently, so either, both or neither may be present.
        return Factory.CreatePgDoStatementMatcher(
            PrepareOptionTypeMatcher(true, xPTyped.LanguageClause1.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.LanguageClause1.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)xPTyped.RoutineBodyOptions, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.LanguageClause2.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.LanguageClause2.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareDropFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgDropFunction)xP;
        // Function names and arguments are two independent sequence matchers; nothing here pairs
        // an argument list with a particular name.
        return Factory.CreatePgDropFunctionMatcher(
            PrepareOptionTypeMatcher(true, xPTyped.IfExists.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.IfExists.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.FunctionNames, ctxt),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.Arguments, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.DropBehavior.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.DropBehavior.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareDropIndexMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgDropIndex)xP;
        // Concurrently and CascadeOrRestrict are keyword atoms and IfExists is a nested node; the
        // flag passed to each option follows that split.
        return Factory.CreatePgDropIndexMatcher(
            PrepareOptionTypeMatcher(false, xPTyped.Concurrently.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.Concurrently.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.IfExists.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.IfExists.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.IndexNames, ctxt),
            PrepareOptionTypeMatcher(false, xPTyped.CascadeOrRestrict.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.CascadeOrRestrict.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareDropProcedureMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgDropProcedure)xP;
        // ProcedureStart is required and comes first. After it, the argument layout mirrors the
        // drop-function matcher.
        return Factory.CreatePgDropProcedureMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.ProcedureStart, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.IfExists.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.IfExists.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.ProcedureNames, ctxt),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.Arguments, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.DropBehavior.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.DropBehavior.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareExprByQueryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgExprByQuery)xP;
        // All three children are required: the keyword as an atom, and the subquery and AS clause
        // as nested nodes.
        return Factory.CreatePgExprByQueryMatcher(
            PrepareAtomValueMatcher((Atom)xPTyped.Keyword, ctxt),
            PrepareTypeMatcher((ICompound)xPTyped.Subquery, ctxt),
            PrepareTypeMatcher((ICompound)xPTyped.AsClause, ctxt)
        );
    }

    public virtual IMatcher PrepareForLockingClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgForLockingClause)xP;
        // NameSequence is always prepared, while Of, Expr and WaitOption are optional; Of is the
        // only atom among them.
        return Factory.CreatePgForLockingClauseMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.LockStrength, ctxt),
            PrepareOptionTypeMatcher(false, xPTyped.Of.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.Of.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.Expr.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Expr.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPTyped.NameSequence, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.WaitOption.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.WaitOption.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareForQueryOrExecuteMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgForQueryOrExecute)xP;
        // Wraps the single nested node without further decomposition and leaves its contents to
        // PrepareTypeMatcher.
        return Factory.CreatePgForQueryOrExecuteMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.ForQueryOrExecute, ctxt)
        );
    }

    public virtual IMatcher PrepareForRangeBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgForRangeBody)xP;
        // Reverse is an optional keyword atom, the left and right expressions are required, and
        // ByExpr is optional.
        return Factory.CreatePgForRangeBodyMatcher(
            PrepareOptionTypeMatcher(false, xPTyped.Reverse.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.Reverse.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)xPTyped.LeftExpr, ctxt),
            PrepareTypeMatcher((ICompound)xPTyped.RightExpr, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.ByExpr.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.ByExpr.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareForTypeClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgForTypeClause)xP;
        return Factory.CreatePgForTypeClauseMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.Name, ctxt)
        );
    }

    public virtual IMatcher PrepareFromCurrentClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast result is discarded. It runs only so that a wrong node kind throws here, since
        // this clause has no children and its factory method takes no arguments.
        _ = (PgFromCurrentClause)xP;
        return Factory.CreatePgFromCurrentClauseMatcher();
    }

    public virtual IMatcher PrepareIndexExpressionNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgIndexExpressionName)xP;
        // Collate is the only optional part; the index expression is always required.
        return Factory.CreatePgIndexExpressionNameMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.IndexExpr, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.Collate.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Collate.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareInsertIntoBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgInsertIntoBody)xP;
        // Six matchers in the node's field order. InsertionTarget is the only required part, Into
        // is the only optional keyword atom, and the rest are optional nested nodes.
        return Factory.CreatePgInsertIntoBodyMatcher(
            PrepareOptionTypeMatcher(false, xPTyped.Into.HasValue ? PrepareAtomValueMatcher((Atom)xPTyped.Into.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)xPTyped.InsertionTarget, ctxt),
            PrepareOptionTypeMatcher(true, xPTyped.CorrelationName.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.CorrelationName.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.InsertBody.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.InsertBody.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.OnConflictClause.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.OnConflictClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPTyped.Returning.HasValue ? PrepareTypeMatcher((ICompound)xPTyped.Returning.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareLanguageKeywordMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgLanguageKeyword)xP;
        // The keyword form is matched as an atom, while the literal form below passes its nested
        // literal node to PrepareTypeMatcher.
        return Factory.CreatePgLanguageKeywordMatcher(
            PrepareAtomValueMatcher((Atom)xPTyped.Keyword, ctxt)
        );
    }

    public virtual IMatcher PrepareLanguageLiteralMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = (PgLanguageLiteral)xP;
        return Factory.CreatePgLanguageLiteralMatcher(
            PrepareTypeMatcher((ICompound)xPTyped.LanguageLiteral, ctxt)
        );
    }

    public virtual IMatcher PrepareLimitClauseAllMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Follows the same pattern as the FROM CURRENT clause: a type-checking cast whose result
        // is discarded, then a factory call with no children.
        _ = (PgLimitClauseAll)xP;
        return Factory.CreatePgLimitClauseAllMatcher();
    }
}
