/*
 * Turns Oracle SQL pattern nodes into matcher objects by building one matcher per child field and
 * passing them to the matching Factory method. Each Prepare…Matcher method casts the incoming
 * ICompound to one concrete node type and reads its fields by kind. Plain compound children go to
 * PrepareTypeMatcher, atoms to PrepareAtomValueMatcher, optional children to
 * PrepareOptionTypeMatcher, two-way choices to PrepareChoiceTypeMatcher and lists to
 * PrepareCompoundSequenceTypeMatcher. The same ctxt goes down every recursive call. C# evaluates
 * arguments left to right, so children are prepared in the order the factory takes them.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast.AMG;
#nullable disable
namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHierParentExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException if xP is any other node type, so callers must send
        // only hierarchy-parent nodes here; every method below relies on the same contract.
        var node = ((OraHierParentExpression)xP);
        // The result wraps a single child matcher built from MemberExpression, so matching a
        // hierarchy-parent node comes down to matching its member expression.
        return this.Factory.CreateOraHierParentExpressionMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.MemberExpression), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMemberExpressionAllMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The node's fields are not read here; the cast only checks that the caller passed the
        // right type before the factory builds a matcher with no child matchers.
        var node = ((OraMemberExpressionAll)xP);
        return this.Factory.CreateOraMemberExpressionAllMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMemberExpressionExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraMemberExpressionExpr)xP);
        // Two child matchers are prepared, level reference first and then expression, and the
        // factory takes them in that same order.
        return this.Factory.CreateOraMemberExpressionExprMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.LevelRef), ctxt), this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Expr), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMemberExpressionHierMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraMemberExpressionHier)xP);
        // The hierarchy navigation child is the only field carried into the matcher.
        return this.Factory.CreateOraMemberExpressionHierMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.HierNavigation), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMemberExpressionMemberMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraMemberExpressionMember)xP);
        // The current-member child becomes the single sub-matcher.
        return this.Factory.CreateOraMemberExpressionMemberMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.CurrentMember), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMemberExpressionNullMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // As with the "all" form, no child fields go into the matcher; the cast still requires an
        // OraMemberExpressionNull.
        var node = ((OraMemberExpressionNull)xP);
        return this.Factory.CreateOraMemberExpressionNullMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShareClauseRefLevelMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraShareClauseRefLevel)xP);
        // The level reference is the only child; it is prepared as a compound through
        // PrepareTypeMatcher.
        return this.Factory.CreateOraShareClauseRefLevelMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.LevelRef), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShareClauseRefMemberMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraShareClauseRefMember)xP);
        // MemberExpr becomes the single sub-matcher for this share-clause reference.
        return this.Factory.CreateOraShareClauseRefMemberMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.MemberExpr), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShareClauseRefParentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraShareClauseRefParent)xP);
        // No child values are passed to the factory for the parent reference form.
        return this.Factory.CreateOraShareClauseRefParentMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithInLevelParentAcrossMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraWithInLevelParentAcross)xP);
        // Clause is a two-way choice whose Kind selects the branch: Kind 1 prepares Value1 as an
        // atom, and any other Kind prepares Value2 as a compound. For example, Kind 1 gives
        // PrepareChoiceTypeMatcher(1, atomMatcher), and Kind 2 gives PrepareChoiceTypeMatcher(2,
        // typeMatcher). Kind is passed through unchanged, so the choice matcher records which
        // branch the pattern used. Only the selected branch is prepared.
        return this.Factory.CreateOraWithInLevelParentAcrossMatcher(this.PrepareChoiceTypeMatcher(((int)(node.Clause.Kind)), ((((int)(node.Clause.Kind)) == (1)) ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Clause.Value1), ctxt) : this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Clause.Value2), ctxt))));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareShareOfExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraShareOfExpression)xP);
        // The measure expression is prepared before the share clause; both are required compound
        // children.
        return this.Factory.CreateOraShareOfExpressionMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.CalMeasExpr), ctxt), this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.ShareClause), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithInLevelParentAncestorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraWithInLevelParentAncestor)xP);
        // Same choice shape as the "across" form, but read from WithValue: Kind 1 takes the atom
        // in Value1 and any other Kind takes the compound in Value2.
        return this.Factory.CreateOraWithInLevelParentAncestorMatcher(this.PrepareChoiceTypeMatcher(((int)(node.WithValue.Kind)), ((((int)(node.WithValue.Kind)) == (1)) ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.WithValue.Value1), ctxt) : this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.WithValue.Value2), ctxt))));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprListMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraExprList)xP);
        // ExprList is cast to a sequence of compounds, and the whole list is prepared as one
        // sequence matcher, not as one matcher per item here.
        return this.Factory.CreateOraExprListMatcher(this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.ExprList), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForceStringMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraForceString)xP);
        // The forced string is an atom, so it goes through PrepareAtomValueMatcher instead of
        // PrepareTypeMatcher.
        return this.Factory.CreateOraForceStringMatcher(this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.String), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForUpdateClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraForUpdateClause)xP);
        // Five matchers are built in order: lock strength, the optional OF keyword atom, the
        // optional expression, the name sequence, and the optional wait mode. Each optional child
        // passes null when HasValue is false, so an absent OF gives
        // PrepareOptionTypeMatcher(false, null). The first argument is false where the optional
        // holds an atom and true where it holds a compound.
        return this.Factory.CreateOraForUpdateClauseMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.LockStrength), ctxt), this.PrepareOptionTypeMatcher(false, (node.Of.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Of.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(true, (node.Expr.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Expr.Value), ctxt) : null)), this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.NameSequence), ctxt), this.PrepareOptionTypeMatcher(true, (node.NowaitWaitSkipLocked.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.NowaitWaitSkipLocked.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIdentifiedByClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraIdentifiedByClause)xP);
        // User name and the identified-by part are required compounds, and the database-link
        // authentication part is optional; when it is absent the option matcher receives null with
        // the compound flag true.
        return this.Factory.CreateOraIdentifiedByClauseMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.UserName), ctxt), this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.IdentifiedByPassword), ctxt), this.PrepareOptionTypeMatcher(true, (node.DbLinkAuthentication.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.DbLinkAuthentication.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIdentifiedByPasswordClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraIdentifiedByPasswordClause)xP);
        // Both branches of the Password choice are compounds. Kind 1 prepares Value1 and any other
        // Kind prepares Value2, and Kind is forwarded so the two forms stay apart when matching.
        return this.Factory.CreateOraIdentifiedByPasswordClauseMatcher(this.PrepareChoiceTypeMatcher(((int)(node.Password.Kind)), ((((int)(node.Password.Kind)) == (1)) ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Password.Value1), ctxt) : this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Password.Value2), ctxt))));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIdentWithColumnConstraintSeqMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraIdentWithColumnConstraintSeq)xP);
        // The attribute is prepared before the inline constraint sequence node. That node is
        // handled as one compound through PrepareTypeMatcher, not as a sequence.
        return this.Factory.CreateOraIdentWithColumnConstraintSeqMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Attribute), ctxt), this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.InlineConstraintSequence), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIlmClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraIlmClause)xP);
        // Choice between two compound forms chosen by IndexIlmClauseChoice.Kind; only the branch
        // that Kind selects is prepared.
        return this.Factory.CreateOraIlmClauseMatcher(this.PrepareChoiceTypeMatcher(((int)(node.IndexIlmClauseChoice.Kind)), ((((int)(node.IndexIlmClauseChoice.Kind)) == (1)) ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.IndexIlmClauseChoice.Value1), ctxt) : this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.IndexIlmClauseChoice.Value2), ctxt))));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareConditionalInsertClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraConditionalInsertClause)xP);
        // The optional keyword is an atom (flag false), and Else and SubQuery are optional
        // compounds (flag true). The conditional items form a required sequence prepared between
        // them. Any missing optional gives a null inner matcher.
        return this.Factory.CreateOraConditionalInsertClauseMatcher(this.PrepareOptionTypeMatcher(false, (node.Keyword.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Keyword.Value), ctxt) : null)), this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.ConditionalItem), ctxt), this.PrepareOptionTypeMatcher(true, (node.Else.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Else.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(true, (node.SubQuery.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.SubQuery.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareConditionalInsertElseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraConditionalInsertElse)xP);
        // The else branch holds only a list of multi-insert items, prepared as one sequence
        // matcher.
        return this.Factory.CreateOraConditionalInsertElseMatcher(this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.ElseMultiInsert), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareConditionalInsertItemMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraConditionalInsertItem)xP);
        // Each conditional item pairs one condition matcher with a sequence matcher over the
        // inserts it guards, with the condition prepared first.
        return this.Factory.CreateOraConditionalInsertItemMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Condition), ctxt), this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.MultiInsert), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInsertColumnListMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraInsertColumnList)xP);
        // The column list is a single compound child here, not a sequence, so PrepareTypeMatcher
        // handles it.
        return this.Factory.CreateOraInsertColumnListMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.InsertColumnList), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInsertIntoBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraInsertIntoBody)xP);
        // The INTO keyword is an optional atom, and the target is required; alias, insert body and
        // error logging are optional compounds. With only a target present, the factory receives
        // option matchers wrapping null for the other four, and one real target matcher.
        return this.Factory.CreateOraInsertIntoBodyMatcher(this.PrepareOptionTypeMatcher(false, (node.Into.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Into.Value), ctxt) : null)), this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.InsertionTarget), ctxt), this.PrepareOptionTypeMatcher(true, (node.Alias.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Alias.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(true, (node.InsertBody.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.InsertBody.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(true, (node.ErrorLogging.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.ErrorLogging.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInsertionTargetTableExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraInsertionTargetTableExpression)xP);
        // The table expression is the only child carried into the insertion-target matcher.
        return this.Factory.CreateOraInsertionTargetTableExpressionMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.TableExpression), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInsertValuesConstructorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraInsertValuesConstructor)xP);
        // Seven matchers are built. The optional parentheses Lpar and Rpar are atoms with flag
        // false; they sit around the required table value constructor sequence. Column list,
        // override clause, returning clause and using clause are optional compounds with flag
        // true. The factory receives them in the same order as the node's fields above.
        return this.Factory.CreateOraInsertValuesConstructorMatcher(this.PrepareOptionTypeMatcher(true, (node.ColumnList.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.ColumnList.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(true, (node.OverrideClause.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.OverrideClause.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(false, (node.Lpar.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Lpar.Value), ctxt) : null)), this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.TableValueConstructor), ctxt), this.PrepareOptionTypeMatcher(false, (node.Rpar.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Rpar.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(true, (node.ReturningClause.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.ReturningClause.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(true, (node.UsingClause.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.UsingClause.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMultiTableInsertAllMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraMultiTableInsertAll)xP);
        // The multi-insert list is required and the trailing subquery is optional.
        return this.Factory.CreateOraMultiTableInsertAllMatcher(this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.MultiInsert), ctxt), this.PrepareOptionTypeMatcher(true, (node.SubQuery.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.SubQuery.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsEmptyPredicateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraIsEmptyPredicate)xP);
        // The predicate subject is required, while Not is an optional compound; an absent Not
        // gives an option matcher over null.
        return this.Factory.CreateOraIsEmptyPredicateMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Predicative), ctxt), this.PrepareOptionTypeMatcher(true, (node.Not.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Not.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsOfTypeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraIsOfType)xP);
        // Element and Type are optional atoms, each with flag false, and are prepared before the
        // required DataType compound.
        return this.Factory.CreateOraIsOfTypeMatcher(this.PrepareOptionTypeMatcher(false, (node.Element.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Element.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(false, (node.Type.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Type.Value), ctxt) : null)), this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.DataType), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLabeledStatMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLabeledStat)xP);
        // Both the labels and the labeled statement are sequences, each prepared as its own
        // sequence matcher, with labels first.
        return this.Factory.CreateOraLabeledStatMatcher(this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.Labels), ctxt), this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.Statement), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLibraryClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLibraryClause)xP);
        // The library name is the only child carried into the matcher.
        return this.Factory.CreateOraLibraryClauseMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Name), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockExclusiveClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLockExclusiveClause)xP);
        // The exclusive lock clause carries no child values into its matcher.
        return this.Factory.CreateOraLockExclusiveClauseMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockRowClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLockRowClause)xP);
        // The lock mode keyword is a required atom, prepared as an atom value matcher.
        return this.Factory.CreateOraLockRowClauseMatcher(this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.LockModeKeyword), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockShareClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLockShareClause)xP);
        // Both parts are optional atoms, so each passes flag false with either an atom matcher or
        // null. For example, a share clause with neither keyword gives two option matchers
        // wrapping null.
        return this.Factory.CreateOraLockShareClauseMatcher(this.PrepareOptionTypeMatcher(false, (node.LockModeKeyword.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.LockModeKeyword.Value), ctxt) : null)), this.PrepareOptionTypeMatcher(false, (node.Exclusive.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Exclusive.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockTableMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLockTable)xP);
        // The table names form a required sequence, and InMode is a required compound prepared
        // after it.
        return this.Factory.CreateOraLockTableMatcher(this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.LockTableName), ctxt), this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.InMode), ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockTableInModeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLockTableInMode)xP);
        // The lock mode clause is required; the NOWAIT/WAIT part is optional and becomes an option
        // matcher over null when HasValue is false.
        return this.Factory.CreateOraLockTableInModeMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.LockModeClause), ctxt), this.PrepareOptionTypeMatcher(true, (node.NowaitOrWait.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.NowaitOrWait.Value), ctxt) : null)));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLockTableNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = ((OraLockTableName)xP);
        // The table name is required, and the partition or database-link suffix is an optional
        // compound. A plain table name therefore gives PrepareOptionTypeMatcher(true, null) for
        // the suffix.
        return this.Factory.CreateOraLockTableNameMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Name), ctxt), this.PrepareOptionTypeMatcher(true, (node.PartitionOrDblink.HasValue ? this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.PartitionOrDblink.Value), ctxt) : null)));
    }
}
