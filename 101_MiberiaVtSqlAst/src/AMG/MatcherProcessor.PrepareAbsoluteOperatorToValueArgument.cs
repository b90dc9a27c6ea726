#pragma warning disable 1591

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Every method here is public virtual, so a subclass can replace the matcher built for one
        /// node kind without touching the others.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAbsoluteOperatorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            // The cast is the only type check: passing any other node type throws
            // InvalidCastException before any child matcher is built.
            var x = (VtAbsoluteOperator)xP;
            // The single operand is prepared through PrepareTypeMatcher, which may in turn reach
            // other Prepare methods for the operand's own node kind, so nested expressions become
            // nested matchers.
            return this.Factory.CreateVtAbsoluteOperatorMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        /// <summary>
        /// Same shape as the absolute-operator method: one Expr child, prepared and handed to the
        /// factory.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCubeRootOperatorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtCubeRootOperator)xP;
            return this.Factory.CreateVtCubeRootOperatorMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        /// <summary>
        /// Has the same single-child shape as the prefix form below; the two differ only in which
        /// node type is cast and which factory method is called.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFactorialOperatorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtFactorialOperator)xP;
            return this.Factory.CreateVtFactorialOperatorMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFactorialPrefixOperatorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtFactorialPrefixOperator)xP;
            return this.Factory.CreateVtFactorialPrefixOperatorMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        /// <summary>
        /// Same shape again: cast, prepare the Expr child, wrap it.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSquareRootOperatorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtSquareRootOperator)xP;
            return this.Factory.CreateVtSquareRootOperatorMatcher(this.PrepareTypeMatcher(x.Expr, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLikePredicateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtLikePredicate)xP;
            // C# evaluates the five arguments left to right, so child matchers are prepared in the
            // order Not, LikeOperator, RightExpr, Escape, after LeftExpr, all with the same ctxt.
            // The optional parts are wrapped whether or not present: an absent Not becomes
            // PrepareOptionTypeMatcher(false, null). The flag is false where the inner matcher
            // comes from PrepareAtomValueMatcher and true where it comes from PrepareTypeMatcher,
            // as with EscapeSpecifier. That pairing holds for every optional wrapper in this file.
            return this.Factory.CreateVtLikePredicateMatcher(this.PrepareTypeMatcher(x.LeftExpr, ctxt), this.PrepareOptionTypeMatcher(false, (x.Not.HasValue ? this.PrepareAtomValueMatcher(x.Not.Value, ctxt) : null)), this.PrepareAtomValueMatcher(x.LikeOperator, ctxt), this.PrepareTypeMatcher(x.RightExpr, ctxt), this.PrepareOptionTypeMatcher(true, (x.EscapeSpecifier.HasValue ? this.PrepareTypeMatcher(x.EscapeSpecifier.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefineBodyClausesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtDefineBodyClauses)xP;
            // Both children are compound nodes; the factory gets them by position, so swapping the
            // two arguments would match Condition against the name slot.
            return this.Factory.CreateVtDefineBodyClausesMatcher(this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareTypeMatcher(x.Condition, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefineEventMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtDefineEvent)xP;
            // DefineClauses is a list; the whole sequence gets one matcher rather than one factory
            // argument per clause.
            return this.Factory.CreateVtDefineEventMatcher(this.PrepareCompoundSequenceTypeMatcher(x.DefineClauses, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLimitClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtLimitClause)xP;
            // Only OffsetWithin is optional; when it is absent the option matcher receives null
            // with the flag true, while LimitValue and OverExpression are always prepared.
            return this.Factory.CreateVtLimitClauseMatcher(this.PrepareOptionTypeMatcher(true, (x.OffsetWithin.HasValue ? this.PrepareTypeMatcher(x.OffsetWithin.Value, ctxt) : null)), this.PrepareTypeMatcher(x.LimitValue, ctxt), this.PrepareTypeMatcher(x.OverExpression, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMatchClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtMatchClause)xP;
            return this.Factory.CreateVtMatchClauseMatcher(this.PrepareTypeMatcher(x.MatchBody, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMatchClauseBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtMatchClauseBody)xP;
            // Of the five parts only Partition is wrapped as optional; OrderBy, DefineEvent,
            // Pattern and MatchRule are passed straight to PrepareTypeMatcher.
            return this.Factory.CreateVtMatchClauseBodyMatcher(this.PrepareOptionTypeMatcher(true, (x.Partition.HasValue ? this.PrepareTypeMatcher(x.Partition.Value, ctxt) : null)), this.PrepareTypeMatcher(x.OrderBy, ctxt), this.PrepareTypeMatcher(x.DefineEvent, ctxt), this.PrepareTypeMatcher(x.Pattern, ctxt), this.PrepareTypeMatcher(x.MatchRule, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMatchRuleMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtMatchRule)xP;
            // Both parts of the rule are atom values, so neither is prepared recursively.
            return this.Factory.CreateVtMatchRuleMatcher(this.PrepareAtomValueMatcher(x.AllFirst, ctxt), this.PrepareAtomValueMatcher(x.Events, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePatternClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtPatternClause)xP;
            return this.Factory.CreateVtPatternClauseMatcher(this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareTypeMatcher(x.Regex, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTimeSeriesClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtTimeSeriesClause)xP;
            // Mixes all three basic kinds: ColumnName and OverClause as compound nodes, TimeSpect
            // as an atom value, and OrderBy as an optional compound node wrapped with flag true.
            return this.Factory.CreateVtTimeSeriesClauseMatcher(this.PrepareTypeMatcher(x.ColumnName, ctxt), this.PrepareAtomValueMatcher(x.TimeSpect, ctxt), this.PrepareTypeMatcher(x.OverClause, ctxt), this.PrepareOptionTypeMatcher(true, (x.OrderBy.HasValue ? this.PrepareTypeMatcher(x.OrderBy.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareViewInheritedPrivilegesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtViewInheritedPrivileges)xP;
            return this.Factory.CreateVtViewInheritedPrivilegesMatcher(this.PrepareTypeMatcher(x.Include, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAccessrankClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtAccessrankClause)xP;
            // The numeric constant is treated as a compound node here, not an atom value, so it
            // goes through PrepareTypeMatcher.
            return this.Factory.CreateVtAccessrankClauseMatcher(this.PrepareTypeMatcher(x.NumericConstant, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAllProjectionsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtAllProjections)xP;
            // This node has no children to match, so the factory is called without arguments; the
            // cast above still rejects a node of the wrong type.
            return this.Factory.CreateVtAllProjectionsMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEnabledDisabledConstraintOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtEnabledDisabledConstraintOption)xP;
            // The single atom value is matched directly; nothing is prepared recursively.
            return this.Factory.CreateVtEnabledDisabledConstraintOptionMatcher(this.PrepareAtomValueMatcher(x.EnabledDisabled, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEncodedByClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtEncodedByClause)xP;
            // ColumnList is prepared as one sequence matcher, as with DefineClauses above.
            return this.Factory.CreateVtEncodedByClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(x.ColumnList, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEncodingClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtEncodingClause)xP;
            return this.Factory.CreateVtEncodingClauseMatcher(this.PrepareAtomValueMatcher(x.EncodingType, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEpochMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtEpoch)xP;
            // The choice matcher receives the kind as an int and the matcher for whichever branch
            // is set. Example: for a node whose Kind is Value1 the atom Value1 is prepared and
            // Value2 is ignored; for any other Kind, Value2 is prepared as a compound node. The
            // trailing Query is optional and wrapped with flag true.
            return this.Factory.CreateVtEpochMatcher(this.PrepareChoiceTypeMatcher(((int?)(x.LatestOrNumericLiteral.Kind)).Value, (x.LatestOrNumericLiteral.Kind == Zenletia.Common.AST.ChoiceKind.Value1 ? this.PrepareAtomValueMatcher(x.LatestOrNumericLiteral.Value1, ctxt) : this.PrepareTypeMatcher(x.LatestOrNumericLiteral.Value2, ctxt))), this.PrepareOptionTypeMatcher(true, (x.Query.HasValue ? this.PrepareTypeMatcher(x.Query.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEpochQueryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtEpochQuery)xP;
            // The only child is an optional Query, so a node without one still yields a matcher
            // whose single slot wraps null.
            return this.Factory.CreateVtEpochQueryMatcher(this.PrepareOptionTypeMatcher(true, (x.Query.HasValue ? this.PrepareTypeMatcher(x.Query.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEpochTimeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtEpochTime)xP;
            // Expr is always prepared; Query is optional, as in the two epoch methods above.
            return this.Factory.CreateVtEpochTimeMatcher(this.PrepareTypeMatcher(x.Expr, ctxt), this.PrepareOptionTypeMatcher(true, (x.Query.HasValue ? this.PrepareTypeMatcher(x.Query.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGroupByClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtGroupByClause)xP;
            // GroupExpr is prepared as one compound node; this method does not treat it as a list.
            return this.Factory.CreateVtGroupByClauseMatcher(this.PrepareTypeMatcher(x.GroupExpr, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGroupedClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtGroupedClause)xP;
            // ColumReferenceList is prepared as a sequence and passed as a single argument.
            return this.Factory.CreateVtGroupedClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(x.ColumReferenceList, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHashSegmentationClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtHashSegmentationClause)xP;
            // Expression is required; Offset is optional and wrapped with flag true when absent or
            // present.
            return this.Factory.CreateVtHashSegmentationClauseMatcher(this.PrepareTypeMatcher(x.Expression, ctxt), this.PrepareOptionTypeMatcher(true, (x.Offset.HasValue ? this.PrepareTypeMatcher(x.Offset.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInheritedPrivilegesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtInheritedPrivileges)xP;
            // IncludeExclude is a required atom; Schema is an optional atom, so its wrapper uses
            // flag false.
            return this.Factory.CreateVtInheritedPrivilegesMatcher(this.PrepareAtomValueMatcher(x.IncludeExclude, ctxt), this.PrepareOptionTypeMatcher(false, (x.Schema.HasValue ? this.PrepareAtomValueMatcher(x.Schema.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIntoClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtIntoClause)xP;
            // Five slots in order: three optional atoms (LocalGlobal, TempTemporary, Table, each
            // flag false), the Arguments sequence, and the optional OnCommitScope node (flag
            // true). For a node with only Table and Arguments set, the factory gets option(false,
            // null), option(false, null), option(false, tableMatcher), the sequence matcher and
            // option(true, null).
            return this.Factory.CreateVtIntoClauseMatcher(this.PrepareOptionTypeMatcher(false, (x.LocalGlobal.HasValue ? this.PrepareAtomValueMatcher(x.LocalGlobal.Value, ctxt) : null)), this.PrepareOptionTypeMatcher(false, (x.TempTemporary.HasValue ? this.PrepareAtomValueMatcher(x.TempTemporary.Value, ctxt) : null)), this.PrepareOptionTypeMatcher(false, (x.Table.HasValue ? this.PrepareAtomValueMatcher(x.Table.Value, ctxt) : null)), this.PrepareCompoundSequenceTypeMatcher(x.Arguments, ctxt), this.PrepareOptionTypeMatcher(true, (x.OnCommitScope.HasValue ? this.PrepareTypeMatcher(x.OnCommitScope.Value, ctxt) : null)));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLimitAllMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtLimitAll)xP;
            // Childless like the all-projections node: only the cast runs before the factory call.
            return this.Factory.CreateVtLimitAllMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnCommitScopeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtOnCommitScope)xP;
            // The single child is an atom value, prepared without recursion.
            return this.Factory.CreateVtOnCommitScopeMatcher(this.PrepareAtomValueMatcher(x.DeletePreserve, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareProjectionClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtProjectionClause)xP;
            return this.Factory.CreateVtProjectionClauseMatcher(this.PrepareAtomValueMatcher(x.Keyword, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareProjectionsListMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtProjectionsList)xP;
            // Despite its list-like name, ProjectionsList is prepared as one compound node through
            // PrepareTypeMatcher.
            return this.Factory.CreateVtProjectionsListMatcher(this.PrepareTypeMatcher(x.ProjectionsList, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRoutineBodyCompoundStatMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtRoutineBodyCompoundStat)xP;
            // CompoundStat is a compound node, so its whole subtree is prepared recursively before
            // this matcher is created.
            return this.Factory.CreateVtRoutineBodyCompoundStatMatcher(this.PrepareTypeMatcher(x.CompoundStat, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSegmentationSpecMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtSegmentationSpec)xP;
            // Childless: the factory gets no arguments, so every node of this type maps to the
            // same kind of matcher.
            return this.Factory.CreateVtSegmentationSpecMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSpecificLanguageMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtSpecificLanguage)xP;
            return this.Factory.CreateVtSpecificLanguageMatcher(this.PrepareAtomValueMatcher(x.Keyword, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStatMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtStat)xP;
            // Wraps a single Stat child; the nested statement's own node kind decides which
            // Prepare method handles it.
            return this.Factory.CreateVtStatMatcher(this.PrepareTypeMatcher(x.Stat, ctxt));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUnsegmentedClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtUnsegmentedClause)xP;
            // Childless, like the segmentation-spec and limit-all methods.
            return this.Factory.CreateVtUnsegmentedClauseMatcher();
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareValueArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var x = (VtValueArgument)xP;
            // Name and Value are both compound nodes and are prepared in that order with the
            // shared context.
            return this.Factory.CreateVtValueArgumentMatcher(this.PrepareTypeMatcher(x.Name, ctxt), this.PrepareTypeMatcher(x.Value, ctxt));
        }
    }
}
#pragma warning restore 1591
