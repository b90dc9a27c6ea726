/*
 * Builds matcher objects for Oracle SQL syntax-tree nodes. Each method takes a generic compound
 * node and casts it to one concrete node type. It then turns every child field into a child
 * matcher through the shared Prepare helpers and passes those children to the matching Factory
 * create call. Nested compounds are handled recursively through PrepareTypeMatcher and
 * PrepareCompoundSequenceTypeMatcher, and atoms are handled by PrepareAtomValueMatcher. The same
 * IPrepareContext is passed into every nested call, and optional fields and two-way alternatives
 * are wrapped by PrepareOptionTypeMatcher and PrepareChoiceTypeMatcher, so the matcher tree
 * records which parts are absent and which branch was taken.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor: Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Virtual, so a subclass can change how one node kind is matched without affecting the
        /// others. The cast throws InvalidCastException if the caller passes a node of any other
        /// type, so callers must pair each node type with its own method. Terms is a list, and
        /// PrepareCompoundSequenceTypeMatcher turns the whole list into one matcher.
        /// </summary>
        public virtual IMatcher PrepareRowPatternPatternMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraRowPatternPattern)xP;
            return Factory.CreateOraRowPatternPatternMatcher(PrepareCompoundSequenceTypeMatcher(xT.Terms, ctxt));
        }
        public virtual IMatcher PrepareRowPatternRowsPerMatchMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraRowPatternRowsPerMatch)xP;
            // Per is cast to ICompound before it is prepared, so a value of any other kind fails
            // at runtime rather than being matched.
            return Factory.CreateOraRowPatternRowsPerMatchMatcher(PrepareTypeMatcher((ICompound)xT.Per, ctxt));
        }
        public virtual IMatcher PrepareRowPatternTermMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraRowPatternTerm)xP;
            // Optional-field pattern used throughout: when Plus has no value, the ternary yields
            // null and PrepareAtomValueMatcher is never called, so the option matcher gets false
            // and null. When Plus is present, the atom is prepared and wrapped. In this file the
            // flag is false wherever the content comes from PrepareAtomValueMatcher and true
            // wherever it comes from PrepareTypeMatcher.
            return Factory.CreateOraRowPatternTermMatcher(PrepareTypeMatcher((ICompound)xT.Name, ctxt), PrepareOptionTypeMatcher(
                false, xT.Plus.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Plus!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareShardsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraShardsClause)xP;
            // C# evaluates arguments left to right, so the Name matcher is prepared before the
            // Options sequence matcher, and both use the same ctxt.
            return Factory.CreateOraShardsClauseMatcher(PrepareTypeMatcher((ICompound)xT.Name, ctxt), 
                                                        PrepareCompoundSequenceTypeMatcher(xT.Options, ctxt));
        }
        public virtual IMatcher PrepareUnPivotInAsLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUnPivotInAsLiteral)xP;
            // Choice pattern: Kind is passed as an int so the matcher records which alternative
            // was taken, and only that alternative is prepared. Kind 1 prepares Value1 as a
            // compound. Any other Kind, for example 2, prepares Value2 as an atom. Value1 is
            // passed here without an ICompound cast.
            return Factory.CreateOraUnPivotInAsLiteralMatcher(PrepareChoiceTypeMatcher(
                (int)xT.Literals.Kind, xT.Literals.Kind == 1 ? PrepareTypeMatcher(xT.Literals.Value1, ctxt) : 
                PrepareAtomValueMatcher(xT.Literals.Value2, ctxt)));
        }
        public virtual IMatcher PrepareUnPivotInClauseItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUnPivotInClauseItem)xP;
            // Same choice rule, except that both branches are compounds: Kind 1 prepares Value1
            // cast to ICompound, and any other Kind prepares Value2. The optional AsLiteral
            // follows with flag true because its content is a compound.
            return Factory.CreateOraUnPivotInClauseItemMatcher(PrepareChoiceTypeMatcher((int)xT.Columns.Kind, xT.Columns.Kind == 1 ? 
                PrepareTypeMatcher((ICompound)xT.Columns.Value1, ctxt) : PrepareTypeMatcher(xT.Columns.Value2, ctxt)), 
                PrepareOptionTypeMatcher(true, xT.AsLiteral.HasValue != false ? PrepareTypeMatcher((ICompound)xT.AsLiteral!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareOptionalHierarchiesClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraOptionalHierarchiesClause)xP;
            // Single required compound child, so the result wraps exactly one nested matcher.
            return Factory.CreateOraOptionalHierarchiesClauseMatcher(PrepareTypeMatcher((ICompound)xT.Hierarchies, ctxt));
        }
        public virtual IMatcher PrepareOptionalModifiedExternalMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraOptionalModifiedExternal)xP;
            // Same single-child shape as the hierarchies wrapper above, with ModifiedExternal as
            // the one required compound.
            return Factory.CreateOraOptionalModifiedExternalMatcher(PrepareTypeMatcher((ICompound)xT.ModifiedExternal, ctxt));
        }
        public virtual IMatcher PrepareOptionalPartitionExtensionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraOptionalPartitionExtensionClause)xP;
            // Partition is required here; the node type itself stands for the optional clause.
            return Factory.CreateOraOptionalPartitionExtensionClauseMatcher(PrepareTypeMatcher((ICompound)xT.Partition, ctxt));
        }
        public virtual IMatcher PrepareSetTransactionStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraSetTransactionStatement)xP;
            // Seven optional parts are wrapped one by one in field order: TransactionMode, Use,
            // Rollback, Segment, RollbackSegmentName, Name, TransactionName. An absent part still
            // yields an option matcher with null content, so the factory always receives seven
            // arguments. For example, a node where only TransactionName is present produces six
            // null-content options and one filled one.
            return Factory.CreateOraSetTransactionStatementMatcher(PrepareOptionTypeMatcher(true, xT.TransactionMode.HasValue != false ? 
                PrepareTypeMatcher((ICompound)xT.TransactionMode!.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xT.Use.HasValue != false ? 
                PrepareAtomValueMatcher((Atom)xT.Use!.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xT.Rollback.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Rollback!.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(false, xT.Segment.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Segment!.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, xT.RollbackSegmentName.HasValue != false ? PrepareTypeMatcher((ICompound)xT.RollbackSegmentName!.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(false, xT.Name.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Name!.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(false, xT.TransactionName.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.TransactionName!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareSkipLockedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraSkipLocked)xP;
            // There are no child fields to match, but the cast still rejects a node of the wrong
            // type before the parameterless factory call.
            return Factory.CreateOraSkipLockedMatcher();
        }
        public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraStat)xP;
            // Stat is required and Semicolon is an optional atom, so statements with and without a
            // trailing semicolon produce matchers that differ only in that option's content.
            return Factory.CreateOraStatMatcher(PrepareTypeMatcher((ICompound)xT.Stat, ctxt), PrepareOptionTypeMatcher(
                false, xT.Semicolon.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Semicolon!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareSubstitutableAtAllLevelsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraSubstitutableAtAllLevels)xP;
            // The only child is the optional Not atom, so both the negated and plain forms map to
            // this one matcher type.
            return Factory.CreateOraSubstitutableAtAllLevelsMatcher(
                PrepareOptionTypeMatcher(false, xT.Not.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Not!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareSystemGeneratedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraSystemGenerated)xP;
            // There are no child fields, so only the node type is captured. The cast still fails
            // for a wrong node.
            return Factory.CreateOraSystemGeneratedMatcher();
        }
        public virtual IMatcher PrepareDropAllOrReuseStorageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraDropAllOrReuseStorage)xP;
            // Kind 1 prepares Value1 as a compound. Any other Kind prepares Value2 as an atom. The
            // Kind number itself goes into the choice matcher.
            return Factory.CreateOraDropAllOrReuseStorageMatcher(PrepareChoiceTypeMatcher((int)xT.DropAllOrReuse.Kind, xT.DropAllOrReuse.Kind == 1 ? PrepareTypeMatcher(xT.DropAllOrReuse.Value1, ctxt) : PrepareAtomValueMatcher(xT.DropAllOrReuse.Value2, ctxt)));
        }
        public virtual IMatcher PrepareMaterializedViewLogMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraMaterializedViewLog)xP;
            // Keyw is required and is cast to Atom, so a non-atom value there throws at the cast.
            return Factory.CreateOraMaterializedViewLogMatcher(PrepareAtomValueMatcher((Atom)xT.Keyw, ctxt));
        }
        public virtual IMatcher PrepareUnusableBeforeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUnusableBefore)xP;
            // Edition is the single required compound child.
            return Factory.CreateOraUnusableBeforeMatcher(PrepareTypeMatcher((ICompound)xT.Edition, ctxt));
        }
        public virtual IMatcher PrepareUnusableBeginningWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUnusableBeginningWith)xP;
            // Same shape as the UnusableBefore method, using Edition as the required child.
            return Factory.CreateOraUnusableBeginningWithMatcher(PrepareTypeMatcher((ICompound)xT.Edition, ctxt));
        }
        public virtual IMatcher PrepareUnusableEditionsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUnusableEditionsClause)xP;
            // Both clauses are independent options. If neither is present, the factory still gets
            // two option matchers, each with null content.
            return Factory.CreateOraUnusableEditionsClauseMatcher(PrepareOptionTypeMatcher(true, 
                xT.UnusableBefore.HasValue != false ? PrepareTypeMatcher((ICompound)xT.UnusableBefore!.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, xT.UnusableBeginningWith.HasValue != false ? 
                PrepareTypeMatcher((ICompound)xT.UnusableBeginningWith!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareUpdateStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUpdateStatement)xP;
            // Six parts are prepared in this order: UpdateStart, TargetTable as a sequence,
            // SetClause, UpdateOptions as a sequence, then optional compound ReturningClause and
            // ErrorLogging. Empty sequences and absent options are still passed as matchers, so
            // the argument count stays fixed.
            return Factory.CreateOraUpdateStatementMatcher(PrepareTypeMatcher((ICompound)xT.UpdateStart, ctxt), PrepareCompoundSequenceTypeMatcher(xT.TargetTable, ctxt),  
             PrepareTypeMatcher((ICompound)xT.SetClause, ctxt), PrepareCompoundSequenceTypeMatcher(xT.UpdateOptions, ctxt), PrepareOptionTypeMatcher(true, xT.ReturningClause.HasValue != false ? PrepareTypeMatcher((ICompound)xT.ReturningClause!.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, xT.ErrorLogging.HasValue != false ? PrepareTypeMatcher((ICompound)xT.ErrorLogging!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareUpdateTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUpdateTargetName)xP;
            // NameTarget is required. PartitionOrDblink and AsCorrelationName are optional
            // compounds, each wrapped with flag true and null content when absent.
            return Factory.CreateOraUpdateTargetNameMatcher(PrepareTypeMatcher((ICompound)xT.NameTarget, ctxt), 
                                                            PrepareOptionTypeMatcher(true, xT.PartitionOrDblink.HasValue != false ? 
                                                                                                PrepareTypeMatcher((ICompound)xT.PartitionOrDblink!.Value, ctxt) : 
                                                                                                null), 
                                                            PrepareOptionTypeMatcher(true, xT.AsCorrelationName.HasValue != false ? 
                                                                                                PrepareTypeMatcher((ICompound)xT.AsCorrelationName!.Value, ctxt) : 
                                                                                                null));
        }
        public virtual IMatcher PrepareUsageQueueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUsageQueue)xP;
            // Queue is an optional atom with flag false and UsageName an optional compound with
            // flag true, each checked by its own HasValue.
            return Factory.CreateOraUsageQueueMatcher(PrepareOptionTypeMatcher(false, xT.Queue.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Queue!.Value, ctxt) : null), 
                                                        PrepareOptionTypeMatcher(true, xT.UsageName.HasValue != false ? PrepareTypeMatcher((ICompound)xT.UsageName!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareValuesPasswordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraValuesPassword)xP;
            // The single required compound is read from the field named Value.
            return Factory.CreateOraValuesPasswordMatcher(PrepareTypeMatcher((ICompound)xT.Value, ctxt));
        }
        public virtual IMatcher PrepareVersionsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraVersionsClause)xP;
            // Keyword is a required atom, followed by two choices with the same layout: Kind 1
            // picks the atom Value1 and any other Kind picks the compound Value2, the reverse of
            // the unpivot literal choice. For example, StartValue Kind 1 with EndValue Kind 2
            // yields an atom branch and then a compound branch.
            return Factory.CreateOraVersionsClauseMatcher(PrepareAtomValueMatcher((Atom)xT.Keyword, ctxt), PrepareChoiceTypeMatcher((int)xT.StartValue.Kind, 
                xT.StartValue.Kind == 1 ? PrepareAtomValueMatcher(xT.StartValue.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.StartValue.Value2, ctxt)), 
                PrepareChoiceTypeMatcher((int)xT.EndValue.Kind, xT.EndValue.Kind == 1 ? PrepareAtomValueMatcher(xT.EndValue.Value1, ctxt) : 
                PrepareTypeMatcher((ICompound)xT.EndValue.Value2, ctxt)));
        }
        public virtual IMatcher PrepareWaitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraWait)xP;
            // Integer is held as an atom, so it is matched by its atom value, not recursively.
            return Factory.CreateOraWaitMatcher(PrepareAtomValueMatcher((Atom)xT.Integer, ctxt));
        }
        public virtual IMatcher PrepareAddCalcsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraAddCalcsClause)xP;
            // CalcMeasClause is a list, so all its entries go into one sequence matcher.
            return Factory.CreateOraAddCalcsClauseMatcher(PrepareCompoundSequenceTypeMatcher(xT.CalcMeasClause, ctxt));
        }
        public virtual IMatcher PrepareCalcMeasClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraCalcMeasClause)xP;
            // Both children are required and are prepared in the order MeasName, then Expr.
            return Factory.CreateOraCalcMeasClauseMatcher(PrepareTypeMatcher((ICompound)xT.MeasName, ctxt), PrepareTypeMatcher((ICompound)xT.Expr, ctxt));
        }
        public virtual IMatcher PrepareFilterClauseHierAliasMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraFilterClauseHierAlias)xP;
            // HierAlias is prepared before Predicate, and both are required compounds.
            return Factory.CreateOraFilterClauseHierAliasMatcher(PrepareTypeMatcher((ICompound)xT.HierAlias, ctxt), PrepareTypeMatcher((ICompound)xT.Predicate, ctxt));
        }
        public virtual IMatcher PrepareFilterClauseMeasuresMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraFilterClauseMeasures)xP;
            // Only the predicate is matched; the measures form has no alias child.
            return Factory.CreateOraFilterClauseMeasuresMatcher(PrepareTypeMatcher((ICompound)xT.Predicate, ctxt));
        }
        public virtual IMatcher PrepareFilterClausesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraFilterClauses)xP;
            // The filter clauses are a list and go into one sequence matcher.
            return Factory.CreateOraFilterClausesMatcher(PrepareCompoundSequenceTypeMatcher(xT.FilterClause, ctxt));
        }
        public virtual IMatcher PrepareHierarchiesClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraHierarchiesClause)xP;
            // HierarchiesElements is one required compound, not a sequence here.
            return Factory.CreateOraHierarchiesClauseMatcher(PrepareTypeMatcher((ICompound)xT.HierarchiesElements, ctxt));
        }
        public virtual IMatcher PrepareSearchOderNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraSearchOderName)xP;
            // ColumnName is required, Direc is an optional atom (flag false), and NullsFirstLast
            // is an optional compound (flag true).
            return Factory.CreateOraSearchOderNameMatcher(PrepareTypeMatcher((ICompound)xT.ColumnName, ctxt), PrepareOptionTypeMatcher(false, 
                    xT.Direc.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Direc!.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xT.NullsFirstLast.HasValue != false ? 
                    PrepareTypeMatcher((ICompound)xT.NullsFirstLast!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareSubAvClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraSubAvClause)xP;
            // BaseAvName is required, followed by three independent optional compound clauses,
            // each checked by its own HasValue. Any combination of present clauses produces four
            // arguments.
            return Factory.CreateOraSubAvClauseMatcher(PrepareTypeMatcher((ICompound)xT.BaseAvName, ctxt), PrepareOptionTypeMatcher(true, 
                    xT.HierarchiesClause.HasValue != false ? PrepareTypeMatcher((ICompound)xT.HierarchiesClause!.Value, ctxt) : null), 
                    PrepareOptionTypeMatcher(true, xT.FilterClause.HasValue != false ? PrepareTypeMatcher((ICompound)xT.FilterClause!.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xT.AddsCalcsClause.HasValue != false ? 
                    PrepareTypeMatcher((ICompound)xT.AddsCalcsClause!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareSubavFactoringClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraSubavFactoringClause)xP;
            // Both children are required compounds, prepared name first, then clause.
            return Factory.CreateOraSubavFactoringClauseMatcher(PrepareTypeMatcher((ICompound)xT.SubavName, ctxt), 
                                                                PrepareTypeMatcher((ICompound)xT.SubAvClause, ctxt));
        }
        public virtual IMatcher PrepareWithCteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraWithCte)xP;
            // Arguments are prepared in the order Lpar, Declarations, CTEs, Rpar, Statement. Lpar
            // and Rpar are separate optional atoms, each driven only by its own HasValue, while
            // CTEs is a sequence and Statement is required.
            return Factory.CreateOraWithCteMatcher(PrepareOptionTypeMatcher(false, xT.Lpar.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Lpar!.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, xT.Declarations.HasValue != false ? PrepareTypeMatcher((ICompound)xT.Declarations!.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xT.CTEs, ctxt), 
                PrepareOptionTypeMatcher(
                false, xT.Rpar.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Rpar!.Value, ctxt) : null), PrepareTypeMatcher((ICompound)xT.Statement, ctxt));
        }
        public virtual IMatcher PrepareWithContextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraWithContext)xP;
            // There are no children, so only the node type is captured after the cast.
            return Factory.CreateOraWithContextMatcher();
        }
        public virtual IMatcher PrepareWriteClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraWriteClause)xP;
            // Option1 and Option2 are independent optional atoms, so either, both or neither may
            // be filled.
            return Factory.CreateOraWriteClauseMatcher(PrepareOptionTypeMatcher(false, xT.Option1.HasValue != false ? 
                PrepareAtomValueMatcher((Atom)xT.Option1!.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xT.Option2.HasValue != false ? 
                PrepareAtomValueMatcher((Atom)xT.Option2!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareXmlRegularColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraXmlRegularColumnDefinition)xP;
            // ReturningSeq's value is passed to PrepareTypeMatcher without an ICompound cast,
            // still with flag true. Element is a sequence prepared last.
            return Factory.CreateOraXmlRegularColumnDefinitionMatcher(PrepareTypeMatcher((ICompound)xT.ColumnDefinition, ctxt), 
                PrepareOptionTypeMatcher(true, xT.ReturningSeq.HasValue != false ? PrepareTypeMatcher(xT.ReturningSeq!.Value, ctxt) : null), 
                PrepareCompoundSequenceTypeMatcher(xT.Element, ctxt));
        }
        public virtual IMatcher PrepareQStringLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraQStringLiteralExpr)xP;
            // The literal text is matched as one atom value.
            return Factory.CreateOraQStringLiteralExprMatcher(PrepareAtomValueMatcher((Atom)xT.LiteralValue, ctxt));
        }
        public virtual IMatcher PrepareUStringLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraUStringLiteralExpr)xP;
            // Same atom-only shape as the q-string literal above.
            return Factory.CreateOraUStringLiteralExprMatcher(PrepareAtomValueMatcher((Atom)xT.LiteralValue, ctxt));
        }
        public virtual IMatcher PrepareLengthUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraLengthUnit)xP;
            // The unit is matched by its keyword atom alone.
            return Factory.CreateOraLengthUnitMatcher(PrepareAtomValueMatcher((Atom)xT.Keyword, ctxt));
        }
        public virtual IMatcher PrepareLongRawTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraLongRawType)xP;
            // Raw is the only child, an optional atom, so LONG with or without RAW maps to this
            // matcher.
            return Factory.CreateOraLongRawTypeMatcher(PrepareOptionTypeMatcher(false, 
                xT.Raw.HasValue != false ? PrepareAtomValueMatcher((Atom)xT.Raw!.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareNumberPrecisionWithoutParenthesisMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraNumberPrecisionWithoutParenthesis)xP;
            // Precision is required and Scale is an optional compound wrapped with flag true.
            return Factory.CreateOraNumberPrecisionWithoutParenthesisMatcher(
                PrepareTypeMatcher((ICompound)xT.Precision, ctxt), PrepareOptionTypeMatcher(true, 
                xT.Scale.HasValue != false ? PrepareTypeMatcher((ICompound)xT.Scale!.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePrecisionDecimalsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (OraPrecisionDecimals)xP;
            // Value is the single required compound child, prepared recursively.
            return Factory.CreateOraPrecisionDecimalsMatcher(PrepareTypeMatcher((ICompound)xT.Value, ctxt));
        }
    }

}
