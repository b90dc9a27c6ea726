/*
 * Each method turns one Postgres SQL syntax node, received as a plain ICompound, into a matcher.
 * It casts the node to its concrete class, builds a sub-matcher for each child, and passes them to
 * the Factory method named after that node. The helper depends on the child's shape. Required
 * compound children go to PrepareTypeMatcher and token-like Atom children to
 * PrepareAtomValueMatcher. Lists go to PrepareCompoundSequenceTypeMatcher, optional members are
 * wrapped by PrepareOptionTypeMatcher, and two-way alternatives go to PrepareChoiceTypeMatcher.
 * The methods share no state beyond Factory and the ctxt they forward unchanged, so they can be
 * called in any order.
 */
namespace Miberia.Pg.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    /// <summary>
    /// Builds six positional sub-matchers: VariablesNames is always prepared, Constant is an
    /// optional atom, and DataType, Collate, NotNull and AssignExpression are optional compounds.
    /// For example, a declaration that has only a data type yields (false, null) for Constant,
    /// (true, typeMatcher) for DataType and (true, null) for each of the last three.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLocalVariableDeclareMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The cast through object compiles for any target type; at run time it throws
        // InvalidCastException if xP is a different node class, and a null xP passes the cast but
        // fails with NullReferenceException on the first member read.
        PgLocalVariableDeclare xP_ = (PgLocalVariableDeclare)(object)xP;
        // PrepareOptionTypeMatcher's flag is false where the inner matcher comes from
        // PrepareAtomValueMatcher and true where it comes from PrepareTypeMatcher; a member whose
        // HasValue is false still fills its slot, with a null inner matcher. Swapping arguments
        // would hand the factory the wrong sub-matcher for a slot.
        return this.Factory.CreatePgLocalVariableDeclareMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.VariablesNames, ctxt), this.PrepareOptionTypeMatcher(false, xP_.Constant.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Constant.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.DataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.DataType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.Collate.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Collate.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.NotNull.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.NotNull.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.AssignExpression.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.AssignExpression.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockKeyShareMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This node has no children, so the factory takes no arguments; the cast only checks that
        // xP is a PgLockKeyShare and throws InvalidCastException if not.
        PgLockKeyShare xP_ = (PgLockKeyShare)(object)xP;
        return this.Factory.CreatePgLockKeyShareMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockNoKeyUpdateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Same shape as PrepareLockKeyShareMatcher: no sub-matchers, only the type check done by
        // the cast.
        PgLockNoKeyUpdate xP_ = (PgLockNoKeyUpdate)(object)xP;
        return this.Factory.CreatePgLockNoKeyUpdateMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockShareMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; the cast checks the node class before the factory call.
        PgLockShare xP_ = (PgLockShare)(object)xP;
        return this.Factory.CreatePgLockShareMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMaterializedStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The only child is the optional atom Not, so nodes with and without it differ only in
        // whether that slot's inner matcher is null.
        PgMaterializedStatement xP_ = (PgMaterializedStatement)(object)xP;
        return this.Factory.CreatePgMaterializedStatementMatcher(this.PrepareOptionTypeMatcher(false, xP_.Not.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Not.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNotNullStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; only the cast's type check runs before the factory call.
        PgNotNullStatement xP_ = (PgNotNullStatement)(object)xP;
        return this.Factory.CreatePgNotNullStatementMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNotValidMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; only the cast's type check runs.
        PgNotValid xP_ = (PgNotValid)(object)xP;
        return this.Factory.CreatePgNotValidMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNoWaitMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; only the cast's type check runs.
        PgNoWait xP_ = (PgNoWait)(object)xP;
        return this.Factory.CreatePgNoWaitMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNullPredicateIsOrNotNullMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // PredicateIsOrNot is handed straight to PrepareAtomValueMatcher with no HasValue check,
        // so it is treated as a required atom, unlike the optional members elsewhere in this
        // class.
        PgNullPredicateIsOrNotNull xP_ = (PgNullPredicateIsOrNotNull)(object)xP;
        return this.Factory.CreatePgNullPredicateIsOrNotNullMatcher(this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.PredicateIsOrNot, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnConflictClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // ConflictTarget is an optional compound, giving (true, null) when absent; ConflictAction
        // is required and is prepared second, matching the factory's parameter order.
        PgOnConflictClause xP_ = (PgOnConflictClause)(object)xP;
        return this.Factory.CreatePgOnConflictClauseMatcher(this.PrepareOptionTypeMatcher(true, xP_.ConflictTarget.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ConflictTarget.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ConflictAction, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnConstraintClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required compound child, ConstraintName, prepared with the same ctxt.
        PgOnConstraintClause xP_ = (PgOnConstraintClause)(object)xP;
        return this.Factory.CreatePgOnConstraintClauseMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ConstraintName, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnlyTableClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Three slots in order: the optional atom Only, the required compound ReferenceName, and
        // the optional atom Multiply; both optional atoms use flag false.
        PgOnlyTableClause xP_ = (PgOnlyTableClause)(object)xP;
        return this.Factory.CreatePgOnlyTableClauseMatcher(this.PrepareOptionTypeMatcher(false, xP_.Only.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Only.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ReferenceName, ctxt), this.PrepareOptionTypeMatcher(false, xP_.Multiply.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Multiply.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOutputExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // OutputExpression is cast to ISequence<ICompound> and prepared as one sequence matcher
        // rather than one matcher per item; the cast throws if the member's runtime type does not
        // implement that interface.
        PgOutputExpression xP_ = (PgOutputExpression)(object)xP;
        return this.Factory.CreatePgOutputExpressionMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)xP_.OutputExpression, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOwnedByNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // NameOrNone is a two-way choice: its Kind, cast to int, goes to PrepareChoiceTypeMatcher
        // together with a matcher for just the selected branch. Kind 1 prepares Value1 as a
        // compound through PrepareTypeMatcher; any other Kind, for example 2, prepares Value2 as
        // an atom, so the unselected branch is never read.
        PgOwnedByName xP_ = (PgOwnedByName)(object)xP;
        return this.Factory.CreatePgOwnedByNameMatcher(this.PrepareChoiceTypeMatcher((int)xP_.NameOrNone.Kind, xP_.NameOrNone.Kind == 1 ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.NameOrNone.Value1, ctxt) : this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.NameOrNone.Value2, ctxt)));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParameterDeclarationValueMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Five slots: ParameterMode, Name, ParameterMode2 and DefaultValue are optional compounds
        // with flag true, and ColumnType is required. Name is read through the
        // SqlParameterDeclaration base view, which selects the member as that base class declares
        // it if the derived class declares its own member of the same name.
        PgParameterDeclarationValue xP_ = (PgParameterDeclarationValue)(object)xP;
        return this.Factory.CreatePgParameterDeclarationValueMatcher(this.PrepareOptionTypeMatcher(true, xP_.ParameterMode.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ParameterMode.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, ((Miberia.AnsiSql.AST.SqlParameterDeclaration)xP_).Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)((Miberia.AnsiSql.AST.SqlParameterDeclaration)xP_).Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.ParameterMode2.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ParameterMode2.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ColumnType, ctxt), this.PrepareOptionTypeMatcher(true, xP_.DefaultValue.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.DefaultValue.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParameterDefaultExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Both branches of Default are atoms, so either branch goes through
        // PrepareAtomValueMatcher; Kind 1 selects Value1 and every other Kind selects Value2, and
        // the required Expression follows as a second slot.
        PgParameterDefaultExpr xP_ = (PgParameterDefaultExpr)(object)xP;
        return this.Factory.CreatePgParameterDefaultExprMatcher(this.PrepareChoiceTypeMatcher((int)xP_.Default.Kind, xP_.Default.Kind == 1 ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Default.Value1, ctxt) : this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Default.Value2, ctxt)), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Expression, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePercRowTypeOrTypeAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Name is a compound and Type an atom; both are required, so no option wrapping is
        // applied.
        PgPercRowTypeOrTypeAttribute xP_ = (PgPercRowTypeOrTypeAttribute)(object)xP;
        return this.Factory.CreatePgPercRowTypeOrTypeAttributeMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Name, ctxt), this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Type, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePerformQueryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Both branches of PerformValue are compounds; Kind 1 prepares Value1, any other Kind
        // prepares Value2, and only the selected branch is visited.
        PgPerformQuery xP_ = (PgPerformQuery)(object)xP;
        return this.Factory.CreatePgPerformQueryMatcher(this.PrepareChoiceTypeMatcher((int)xP_.PerformValue.Kind, xP_.PerformValue.Kind == 1 ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.PerformValue.Value1, ctxt) : this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.PerformValue.Value2, ctxt)));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRefreshMaterializedViewMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Four slots in order: the optional atom Concurrently (flag false), the required Name, the
        // optional compound WithData (flag true) and the optional atom CascadeOrRestrict (flag
        // false).
        PgRefreshMaterializedView xP_ = (PgRefreshMaterializedView)(object)xP;
        return this.Factory.CreatePgRefreshMaterializedViewMatcher(this.PrepareOptionTypeMatcher(false, xP_.Concurrently.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Concurrently.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Name, ctxt), this.PrepareOptionTypeMatcher(true, xP_.WithData.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.WithData.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_.CascadeOrRestrict.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.CascadeOrRestrict.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReturningClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // OutputExpr is a choice whose branches differ in shape: Kind 1 prepares Value1 as an
        // atom, and any other Kind prepares Value2 as a compound. IntoClause is an optional
        // compound prepared after the choice.
        PgReturningClause xP_ = (PgReturningClause)(object)xP;
        return this.Factory.CreatePgReturningClauseMatcher(this.PrepareChoiceTypeMatcher((int)xP_.OutputExpr.Kind, xP_.OutputExpr.Kind == 1 ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.OutputExpr.Value1, ctxt) : this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.OutputExpr.Value2, ctxt)), this.PrepareOptionTypeMatcher(true, xP_.IntoClause.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.IntoClause.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReturnsDataTypeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // SetOf is an optional atom, DataType is required, and LocatorIndication is an optional
        // compound, passed in that order.
        PgReturnsDataType xP_ = (PgReturnsDataType)(object)xP;
        return this.Factory.CreatePgReturnsDataTypeMatcher(this.PrepareOptionTypeMatcher(false, xP_.SetOf.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.SetOf.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.DataType, ctxt), this.PrepareOptionTypeMatcher(true, xP_.LocatorIndication.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.LocatorIndication.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRowLevelSecurityMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; only the cast's type check runs before the factory call.
        PgRowLevelSecurity xP_ = (PgRowLevelSecurity)(object)xP;
        return this.Factory.CreatePgRowLevelSecurityMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRowsFromStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Lateral is an optional atom, TableValuedFunctionCall a required compound, and Options a
        // list prepared as a single sequence matcher after the cast to ISequence<ICompound>.
        PgRowsFromStatement xP_ = (PgRowsFromStatement)(object)xP;
        return this.Factory.CreatePgRowsFromStatementMatcher(this.PrepareOptionTypeMatcher(false, xP_.Lateral.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Lateral.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.TableValuedFunctionCall, ctxt), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)xP_.Options, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required compound child, ConfParameter.
        PgSetClause xP_ = (PgSetClause)(object)xP;
        return this.Factory.CreatePgSetClauseMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ConfParameter, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetDataMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; only the cast's type check runs.
        PgSetData xP_ = (PgSetData)(object)xP;
        return this.Factory.CreatePgSetDataMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetResetExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Keyword is a required atom and Value a required compound, passed in that order.
        PgSetResetExpression xP_ = (PgSetResetExpression)(object)xP;
        return this.Factory.CreatePgSetResetExpressionMatcher(this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Keyword, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Value, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSkipLockedMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; only the cast's type check runs.
        PgSkipLocked xP_ = (PgSkipLocked)(object)xP;
        return this.Factory.CreatePgSkipLockedMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStatMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Stat is required; Semicolon is an optional atom, so a statement with a semicolon token
        // gets an atom matcher in that slot and one without gets a null inner matcher.
        PgStat xP_ = (PgStat)(object)xP;
        return this.Factory.CreatePgStatMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Stat, ctxt), this.PrepareOptionTypeMatcher(false, xP_.Semicolon.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Semicolon.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTableClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required compound child, TableArgument.
        PgTableClause xP_ = (PgTableClause)(object)xP;
        return this.Factory.CreatePgTableClauseMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.TableArgument, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTimestampLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // WithWithoutTimeZone is a required compound; Literal is read through the SqlLiteralExpr
        // base view and prepared as an atom, placed second in the factory call.
        PgTimestampLiteral xP_ = (PgTimestampLiteral)(object)xP;
        return this.Factory.CreatePgTimestampLiteralMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.WithWithoutTimeZone, ctxt), this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)((Miberia.AnsiSql.AST.SqlLiteralExpr)xP_).Literal, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTriggerExecuteFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required compound child, Expr.
        PgTriggerExecuteFunction xP_ = (PgTriggerExecuteFunction)(object)xP;
        return this.Factory.CreatePgTriggerExecuteFunctionMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Expr, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUsingIndexMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required compound child, IndexName.
        PgUsingIndex xP_ = (PgUsingIndex)(object)xP;
        return this.Factory.CreatePgUsingIndexMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.IndexName, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUsingItemMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Argument is required and CorrelationName is an optional compound with flag true.
        PgUsingItem xP_ = (PgUsingItem)(object)xP;
        return this.Factory.CreatePgUsingItemMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Argument, ctxt), this.PrepareOptionTypeMatcher(true, xP_.CorrelationName.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.CorrelationName.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUsingOperatorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required atom, Operator, with no option wrapping.
        PgUsingOperator xP_ = (PgUsingOperator)(object)xP;
        return this.Factory.CreatePgUsingOperatorMatcher(this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Operator, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareValuesQueryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // TableValueConstructor is prepared as one sequence matcher; OrderBy, Limit, ResultOffset
        // and FetchFirstClause are each optional compounds. A bare VALUES list gives four (true,
        // null) slots after the sequence.
        PgValuesQuery xP_ = (PgValuesQuery)(object)xP;
        return this.Factory.CreatePgValuesQueryMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)xP_.TableValueConstructor, ctxt), this.PrepareOptionTypeMatcher(true, xP_.OrderBy.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.OrderBy.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.Limit.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Limit.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.ResultOffset.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.ResultOffset.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_.FetchFirstClause.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.FetchFirstClause.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareVariadicParameterModeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // No children; only the cast's type check runs.
        PgVariadicParameterMode xP_ = (PgVariadicParameterMode)(object)xP;
        return this.Factory.CreatePgVariadicParameterModeMatcher();
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWhenClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required compound child, BooleanExpression.
        PgWhenClause xP_ = (PgWhenClause)(object)xP;
        return this.Factory.CreatePgWhenClauseMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.BooleanExpression, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBetweenPredicatePart2Matcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Here Not is prepared as an optional compound with flag true, unlike the Not members
        // elsewhere in this class, which are atoms with flag false. Symmetric is an optional atom,
        // and Expr and Expr2 are required and keep their order, so swapping them would swap the
        // two bounds the factory receives.
        PgBetweenPredicatePart2 xP_ = (PgBetweenPredicatePart2)(object)xP;
        return this.Factory.CreatePgBetweenPredicatePart2Matcher(this.PrepareOptionTypeMatcher(true, xP_.Not.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Not.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_.Symmetric.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Symmetric.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Expr, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Expr2, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLikePredicateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Five slots: LeftExpr, the optional atom Not, the required atom LikeOperator, RightExpr,
        // and the optional compound EscapeSpecifier.
        PgLikePredicate xP_ = (PgLikePredicate)(object)xP;
        return this.Factory.CreatePgLikePredicateMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.LeftExpr, ctxt), this.PrepareOptionTypeMatcher(false, xP_.Not.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Not.Value, ctxt) : null), this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.LikeOperator, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.RightExpr, ctxt), this.PrepareOptionTypeMatcher(true, xP_.EscapeSpecifier.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.EscapeSpecifier.Value, ctxt) : null));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePredicateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Predicative is a required compound, Not an optional atom and Predicate a required atom,
        // passed in that order.
        PgPredicate xP_ = (PgPredicate)(object)xP;
        return this.Factory.CreatePgPredicateMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.Predicative, ctxt), this.PrepareOptionTypeMatcher(false, xP_.Not.HasValue ? this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Not.Value, ctxt) : null), this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)xP_.Predicate, ctxt));
    }
    
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAtomicProcedureBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A single required compound child, AtomicProcedure, prepared with the same ctxt.
        PgAtomicProcedureBody xP_ = (PgAtomicProcedureBody)(object)xP;
        return this.Factory.CreatePgAtomicProcedureBodyMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)xP_.AtomicProcedure, ctxt));
    }
}
