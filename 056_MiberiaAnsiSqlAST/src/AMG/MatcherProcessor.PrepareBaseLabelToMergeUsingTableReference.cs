/*
 * Builds a tree of matchers from SQL syntax nodes, one virtual method per node kind, and leaves
 * the matching itself to the returned objects. Each method casts the incoming compound to its node
 * type, prepares a child matcher for every field, and passes them in order to the matching Factory
 * creation method. Compound children go through PrepareTypeMatcher, atom values through
 * PrepareAtomValueMatcher, lists through PrepareCompoundSequenceTypeMatcher, and optional fields
 * are wrapped by PrepareOptionTypeMatcher. The same ctxt is handed unchanged to every nested call,
 * so one prepare context is shared across the whole recursion.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matcher for a base label: its only field, LabelName, is compound, so its matcher comes
        /// from PrepareTypeMatcher and is passed to the factory as the sole argument.
        /// </summary>
        public virtual IMatcher PrepareBaseLabelMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The detour through object lets the cast compile whatever the static relation between
            // ICompound and the node type; a node of the wrong kind fails here at run time with a
            // cast exception instead of producing a mismatched matcher.
            var node = (SqlBaseLabel)(object)xP;
            var matcher = Factory.CreateSqlBaseLabelMatcher(PrepareTypeMatcher(node.LabelName, ctxt));
            return matcher;
        }
        /// <summary>
        /// Same shape as the base label case: one compound LabelName field turned into one child
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareLabelNameColonMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlLabelNameColon)(object)xP;
            var matcher = Factory.CreateSqlLabelNameColonMatcher(PrepareTypeMatcher(node.LabelName, ctxt));
            return matcher;
        }
        /// <summary>
        /// Tagged labels follow the same single-field pattern, differing only in node type and
        /// factory method.
        /// </summary>
        public virtual IMatcher PrepareLabelTaggedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlLabelTagged)(object)xP;
            var matcher = Factory.CreateSqlLabelTaggedMatcher(PrepareTypeMatcher(node.LabelName, ctxt));
            return matcher;
        }
        /// <summary>
        /// LISTAGG has five optional fields and one required expression; the factory receives six
        /// matchers in field order, so any new field must go in the same position on both sides.
        /// </summary>
        public virtual IMatcher PrepareListaggFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlListaggFunction)(object)xP;
            // For each optional field the child matcher is built only when HasValue is true,
            // otherwise null is passed to PrepareOptionTypeMatcher. The first argument is true
            // whenever the wrapped child comes from PrepareTypeMatcher and false when it comes
            // from PrepareAtomValueMatcher, as with Comma here; that pairing holds for every
            // optional call in this class. C# evaluates the arguments left to right, so children
            // are prepared in the order written.
            var matcher = Factory.CreateSqlListaggFunctionMatcher(PrepareOptionTypeMatcher(true, node.AllOrDistinct.HasValue ? PrepareTypeMatcher(node.AllOrDistinct.Value, ctxt) : null), PrepareTypeMatcher(node.CharacterValueExpression, ctxt), PrepareOptionTypeMatcher(false, node.Comma.HasValue ? PrepareAtomValueMatcher(node.Comma.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.ListaggSeparator.HasValue ? PrepareTypeMatcher(node.ListaggSeparator.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.ListaggOverflowClause.HasValue ? PrepareTypeMatcher(node.ListaggOverflowClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.WithinGroupSpecification.HasValue ? PrepareTypeMatcher(node.WithinGroupSpecification.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// The overflow clause holds a two-way choice rather than separate fields, so it builds a
        /// single choice matcher.
        /// </summary>
        public virtual IMatcher PrepareListaggOverflowClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlListaggOverflowClause)(object)xP;
            // The kind, cast to int, is passed first and also picks the branch: with Kind 1,
            // Value1 is prepared as an atom; with any other kind, such as 2, Value2 is prepared as
            // a compound. Only the selected alternative is visited, so the other value is never
            // read.
            var matcher = Factory.CreateSqlListaggOverflowClauseMatcher(PrepareChoiceTypeMatcher((int)node.OverflowClause.Kind, ((int)node.OverflowClause.Kind == 1 ? PrepareAtomValueMatcher(node.OverflowClause.Value1, ctxt) : PrepareTypeMatcher(node.OverflowClause.Value2, ctxt))));
            return matcher;
        }
        /// <summary>
        /// Two optional parts: ListaggFunctionFilter is an atom (flag false) and WithOrWithoutCount
        /// is a compound (flag true).
        /// </summary>
        public virtual IMatcher PrepareListaggOverflowTruncateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlListaggOverflowTruncate)(object)xP;
            // When both are absent the factory still gets two option matchers, each wrapping null,
            // so the argument count never changes.
            var matcher = Factory.CreateSqlListaggOverflowTruncateMatcher(PrepareOptionTypeMatcher(false, node.ListaggFunctionFilter.HasValue ? PrepareAtomValueMatcher(node.ListaggFunctionFilter.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.WithOrWithoutCount.HasValue ? PrepareTypeMatcher(node.WithOrWithoutCount.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// The WITH or WITHOUT keyword is stored as a plain atom, so a single atom matcher covers
        /// the whole node.
        /// </summary>
        public virtual IMatcher PrepareWithOrWithoutCountMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlWithOrWithoutCount)(object)xP;
            var matcher = Factory.CreateSqlWithOrWithoutCountMatcher(PrepareAtomValueMatcher(node.WithOrWithoutKeyword, ctxt));
            return matcher;
        }
        /// <summary>
        /// Date, time, timestamp and plain literal expressions all keep their text in one atom
        /// Literal field and map it straight to an atom matcher.
        /// </summary>
        public virtual IMatcher PrepareDateLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDateLiteral)(object)xP;
            var matcher = Factory.CreateSqlDateLiteralMatcher(PrepareAtomValueMatcher(node.Literal, ctxt));
            return matcher;
        }
        /// <summary>
        /// An interval literal has an optional compound sign and an optional compound qualifier
        /// around a required atom literal; the three matchers are passed in that order.
        /// </summary>
        public virtual IMatcher PrepareIntervalLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlIntervalLiteral)(object)xP;
            var matcher = Factory.CreateSqlIntervalLiteralMatcher(PrepareOptionTypeMatcher(true, node.Sign.HasValue ? PrepareTypeMatcher(node.Sign.Value, ctxt) : null), PrepareAtomValueMatcher(node.Literal, ctxt), PrepareOptionTypeMatcher(true, node.IntervalQualifier.HasValue ? PrepareTypeMatcher(node.IntervalQualifier.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// A literal expression wraps one atom Literal, handled like the date literal above.
        /// </summary>
        public virtual IMatcher PrepareLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlLiteralExpr)(object)xP;
            var matcher = Factory.CreateSqlLiteralExprMatcher(PrepareAtomValueMatcher(node.Literal, ctxt));
            return matcher;
        }
        /// <summary>
        /// Operator nodes carry no fields, so the factory takes no arguments.
        /// </summary>
        public virtual IMatcher PreparePlusOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlPlusOperator)(object)xP;
            // The node variable is not read; the cast above still rejects a node of the wrong kind
            // before the matcher is created.
            var matcher = Factory.CreateSqlPlusOperatorMatcher();
            return matcher;
        }
        public virtual IMatcher PrepareMinusOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMinusOperator)(object)xP;
            var matcher = Factory.CreateSqlMinusOperatorMatcher();
            return matcher;
        }
        /// <summary>
        /// A signed numeric literal reuses the optional-sign pattern of the interval literal,
        /// followed by the required atom literal.
        /// </summary>
        public virtual IMatcher PrepareSignedNumericLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSignedNumericLiteral)(object)xP;
            var matcher = Factory.CreateSqlSignedNumericLiteralMatcher(PrepareOptionTypeMatcher(true, node.Sign.HasValue ? PrepareTypeMatcher(node.Sign.Value, ctxt) : null), PrepareAtomValueMatcher(node.Literal, ctxt));
            return matcher;
        }
        /// <summary>
        /// Time literal: one atom Literal field, same as the date literal.
        /// </summary>
        public virtual IMatcher PrepareTimeLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTimeLiteral)(object)xP;
            var matcher = Factory.CreateSqlTimeLiteralMatcher(PrepareAtomValueMatcher(node.Literal, ctxt));
            return matcher;
        }
        /// <summary>
        /// Timestamp literal: one atom Literal field, same as the date literal.
        /// </summary>
        public virtual IMatcher PrepareTimestampLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTimestampLiteral)(object)xP;
            var matcher = Factory.CreateSqlTimestampLiteralMatcher(PrepareAtomValueMatcher(node.Literal, ctxt));
            return matcher;
        }
        /// <summary>
        /// The literal text is an atom while the optional escape specifier is a compound, hence
        /// true on its option wrapper.
        /// </summary>
        public virtual IMatcher PrepareUnicodeCharacterStringLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlUnicodeCharacterStringLiteral)(object)xP;
            var matcher = Factory.CreateSqlUnicodeCharacterStringLiteralMatcher(PrepareAtomValueMatcher(node.Literal, ctxt), PrepareOptionTypeMatcher(true, node.EscapeSpecifier.HasValue ? PrepareTypeMatcher(node.EscapeSpecifier.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// Drop table options and drop behaviours in this group have no fields and produce
        /// argument-free matchers; the cast is their only use of the node.
        /// </summary>
        public virtual IMatcher PrepareForceDropTableOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlForceDropTableOption)(object)xP;
            var matcher = Factory.CreateSqlForceDropTableOptionMatcher();
            return matcher;
        }
        public virtual IMatcher PreparePurgeDropTableOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlPurgeDropTableOption)(object)xP;
            var matcher = Factory.CreateSqlPurgeDropTableOptionMatcher();
            return matcher;
        }
        public virtual IMatcher PrepareCascadeDropBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlCascadeDropBehavior)(object)xP;
            var matcher = Factory.CreateSqlCascadeDropBehaviorMatcher();
            return matcher;
        }
        /// <summary>
        /// List fields such as FunctionNames go straight to PrepareCompoundSequenceTypeMatcher with
        /// no HasValue check, so unlike the optional fields they are never wrapped as optional.
        /// </summary>
        public virtual IMatcher PrepareDropFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropFunction)(object)xP;
            var matcher = Factory.CreateSqlDropFunctionMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.FunctionNames, ctxt));
            return matcher;
        }
        /// <summary>
        /// Only the list of index names is matched; there is no optional IF EXISTS part in this
        /// node.
        /// </summary>
        public virtual IMatcher PrepareDropIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropIndex)(object)xP;
            var matcher = Factory.CreateSqlDropIndexMatcher(PrepareCompoundSequenceTypeMatcher(node.IndexNames, ctxt));
            return matcher;
        }
        /// <summary>
        /// Three parts in field order: optional IF EXISTS, the view name list and the option list,
        /// both lists prepared as sequences.
        /// </summary>
        public virtual IMatcher PrepareDropMaterializedViewMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropMaterializedView)(object)xP;
            var matcher = Factory.CreateSqlDropMaterializedViewMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.ViewNames, ctxt), PrepareCompoundSequenceTypeMatcher(node.Options, ctxt));
            return matcher;
        }
        /// <summary>
        /// ProcedureStart is a required compound and is matched first, ahead of the optional IF
        /// EXISTS and the name list.
        /// </summary>
        public virtual IMatcher PrepareDropProcedureMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropProcedure)(object)xP;
            var matcher = Factory.CreateSqlDropProcedureMatcher(PrepareTypeMatcher(node.ProcedureStart, ctxt), PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.ProcedureNames, ctxt));
            return matcher;
        }
        /// <summary>
        /// The procedure start node has no fields, so its matcher is built without arguments.
        /// </summary>
        public virtual IMatcher PrepareDropProcedureStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropProcedureStart)(object)xP;
            var matcher = Factory.CreateSqlDropProcedureStartMatcher();
            return matcher;
        }
        /// <summary>
        /// The optional DropBehavior is the last factory argument, after the name list, mirroring
        /// the order of the fields read.
        /// </summary>
        public virtual IMatcher PrepareDropSequenceStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropSequenceStatement)(object)xP;
            var matcher = Factory.CreateSqlDropSequenceStatementMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.SequenceNames, ctxt), PrepareOptionTypeMatcher(true, node.DropBehavior.HasValue ? PrepareTypeMatcher(node.DropBehavior.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// Reads IfNotExists as its optional first part and then two sequences, TableNames and
        /// Options.
        /// </summary>
        public virtual IMatcher PrepareDropTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropTableStatement)(object)xP;
            var matcher = Factory.CreateSqlDropTableStatementMatcher(PrepareOptionTypeMatcher(true, node.IfNotExists.HasValue ? PrepareTypeMatcher(node.IfNotExists.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.TableNames, ctxt), PrepareCompoundSequenceTypeMatcher(node.Options, ctxt));
            return matcher;
        }
        /// <summary>
        /// A single sequence of trigger names is the node's only matched content.
        /// </summary>
        public virtual IMatcher PrepareDropTriggerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropTrigger)(object)xP;
            var matcher = Factory.CreateSqlDropTriggerMatcher(PrepareCompoundSequenceTypeMatcher(node.TriggerNames, ctxt));
            return matcher;
        }
        /// <summary>
        /// Same layout as the sequence drop: optional IF EXISTS, a name list, then an optional drop
        /// behaviour.
        /// </summary>
        public virtual IMatcher PrepareDropViewStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlDropViewStatement)(object)xP;
            var matcher = Factory.CreateSqlDropViewStatementMatcher(PrepareOptionTypeMatcher(true, node.IfExists.HasValue ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.ViewNames, ctxt), PrepareOptionTypeMatcher(true, node.DropBehavior.HasValue ? PrepareTypeMatcher(node.DropBehavior.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// IndexName is required, while the atom On and the compound ObjectName are each optional
        /// and checked separately, so either can be absent without the other.
        /// </summary>
        public virtual IMatcher PrepareIndexOnObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlIndexOnObject)(object)xP;
            var matcher = Factory.CreateSqlIndexOnObjectMatcher(PrepareTypeMatcher(node.IndexName, ctxt), PrepareOptionTypeMatcher(false, node.On.HasValue ? PrepareAtomValueMatcher(node.On.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.ObjectName.HasValue ? PrepareTypeMatcher(node.ObjectName.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// Restrict behaviour has no fields and yields an argument-free matcher.
        /// </summary>
        public virtual IMatcher PrepareRestrictDropBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlRestrictDropBehavior)(object)xP;
            var matcher = Factory.CreateSqlRestrictDropBehaviorMatcher();
            return matcher;
        }
        /// <summary>
        /// The four isolation level nodes are field-free, so each maps to its own argument-free
        /// factory method.
        /// </summary>
        public virtual IMatcher PrepareIsolationLevelReadCommittedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlIsolationLevelReadCommitted)(object)xP;
            var matcher = Factory.CreateSqlIsolationLevelReadCommittedMatcher();
            return matcher;
        }
        public virtual IMatcher PrepareIsolationLevelReadUncommittedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlIsolationLevelReadUncommitted)(object)xP;
            var matcher = Factory.CreateSqlIsolationLevelReadUncommittedMatcher();
            return matcher;
        }
        public virtual IMatcher PrepareIsolationLevelRepeatableReadMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlIsolationLevelRepeatableRead)(object)xP;
            var matcher = Factory.CreateSqlIsolationLevelRepeatableReadMatcher();
            return matcher;
        }
        public virtual IMatcher PrepareIsolationLevelSerializableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlIsolationLevelSerializable)(object)xP;
            var matcher = Factory.CreateSqlIsolationLevelSerializableMatcher();
            return matcher;
        }
        /// <summary>
        /// The transaction modes list is matched as a sequence with no optional wrapper.
        /// </summary>
        public virtual IMatcher PrepareSessionTransactionCharacteristicsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSessionTransactionCharacteristics)(object)xP;
            var matcher = Factory.CreateSqlSessionTransactionCharacteristicsMatcher(PrepareCompoundSequenceTypeMatcher(node.TransactionModes, ctxt));
            return matcher;
        }
        /// <summary>
        /// The SET SESSION node carries no fields of its own.
        /// </summary>
        public virtual IMatcher PrepareSetSessionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSetSession)(object)xP;
            var matcher = Factory.CreateSqlSetSessionMatcher();
            return matcher;
        }
        /// <summary>
        /// SetSession is matched as a compound, which routes it back through PrepareTypeMatcher to
        /// whichever prepare method handles its node, before the characteristics sequence.
        /// </summary>
        public virtual IMatcher PrepareSetSessionCharacteristicsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSetSessionCharacteristics)(object)xP;
            var matcher = Factory.CreateSqlSetSessionCharacteristicsMatcher(PrepareTypeMatcher(node.SetSession, ctxt), PrepareCompoundSequenceTypeMatcher(node.SessionCharacteristics, ctxt));
            return matcher;
        }
        /// <summary>
        /// Read-only and read-write access modes have no fields and produce argument-free matchers.
        /// </summary>
        public virtual IMatcher PrepareTransactionModeAccessReadOnlyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTransactionModeAccessReadOnly)(object)xP;
            var matcher = Factory.CreateSqlTransactionModeAccessReadOnlyMatcher();
            return matcher;
        }
        public virtual IMatcher PrepareTransactionModeAccessReadWriteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTransactionModeAccessReadWrite)(object)xP;
            var matcher = Factory.CreateSqlTransactionModeAccessReadWriteMatcher();
            return matcher;
        }
        /// <summary>
        /// The diagnostics size is a single compound value specification.
        /// </summary>
        public virtual IMatcher PrepareTransactionModeDiagnosticsSizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTransactionModeDiagnosticsSize)(object)xP;
            var matcher = Factory.CreateSqlTransactionModeDiagnosticsSizeMatcher(PrepareTypeMatcher(node.SimpleValueSpecification, ctxt));
            return matcher;
        }
        /// <summary>
        /// IsolationLevel is a compound child, so its matcher is produced by the isolation level
        /// methods above via PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareTransactionModeIsolationLevelMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTransactionModeIsolationLevel)(object)xP;
            var matcher = Factory.CreateSqlTransactionModeIsolationLevelMatcher(PrepareTypeMatcher(node.IsolationLevel, ctxt));
            return matcher;
        }
        /// <summary>
        /// TargetSource is an atom value rather than a compound, so it is matched with an atom
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareByTargetSourceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlByTargetSource)(object)xP;
            var matcher = Factory.CreateSqlByTargetSourceMatcher(PrepareAtomValueMatcher(node.TargetSource, ctxt));
            return matcher;
        }
        /// <summary>
        /// The delete specification has no fields and yields an argument-free matcher.
        /// </summary>
        public virtual IMatcher PrepareMergeDeleteSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeDeleteSpecification)(object)xP;
            var matcher = Factory.CreateSqlMergeDeleteSpecificationMatcher();
            return matcher;
        }
        /// <summary>
        /// DefaultValues is a required compound child.
        /// </summary>
        public virtual IMatcher PrepareMergeInsertDefaultValuesBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeInsertDefaultValuesBody)(object)xP;
            var matcher = Factory.CreateSqlMergeInsertDefaultValuesBodyMatcher(PrepareTypeMatcher(node.DefaultValues, ctxt));
            return matcher;
        }
        /// <summary>
        /// Four parts: optional columns, optional override clause, the required Body and an
        /// optional WHERE clause; only Body is prepared unconditionally.
        /// </summary>
        public virtual IMatcher PrepareMergeInsertSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeInsertSpecification)(object)xP;
            var matcher = Factory.CreateSqlMergeInsertSpecificationMatcher(PrepareOptionTypeMatcher(true, node.Columns.HasValue ? PrepareTypeMatcher(node.Columns.Value, ctxt) : null), PrepareOptionTypeMatcher(true, node.OverrideClause.HasValue ? PrepareTypeMatcher(node.OverrideClause.Value, ctxt) : null), PrepareTypeMatcher(node.Body, ctxt), PrepareOptionTypeMatcher(true, node.WhereClause.HasValue ? PrepareTypeMatcher(node.WhereClause.Value, ctxt) : null));
            return matcher;
        }
        /// <summary>
        /// The VALUES keyword is an optional atom, while the argument list is always matched as a
        /// sequence.
        /// </summary>
        public virtual IMatcher PrepareMergeInsertValuesBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeInsertValuesBody)(object)xP;
            var matcher = Factory.CreateSqlMergeInsertValuesBodyMatcher(PrepareOptionTypeMatcher(false, node.Values.HasValue ? PrepareAtomValueMatcher(node.Values.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(node.Arguments, ctxt));
            return matcher;
        }
        /// <summary>
        /// Six factory arguments in field order: optional INTO atom, required target, optional
        /// correlation name, required USING part, required search condition and the sequence of
        /// merge operations.
        /// </summary>
        public virtual IMatcher PrepareMergeStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeStatement)(object)xP;
            var matcher = Factory.CreateSqlMergeStatementMatcher(PrepareOptionTypeMatcher(false, node.Into.HasValue ? PrepareAtomValueMatcher(node.Into.Value, ctxt) : null), PrepareTypeMatcher(node.Target, ctxt), PrepareOptionTypeMatcher(true, node.AsCorrelationName.HasValue ? PrepareTypeMatcher(node.AsCorrelationName.Value, ctxt) : null), PrepareTypeMatcher(node.MergeUsing, ctxt), PrepareTypeMatcher(node.SearchCondition, ctxt), PrepareCompoundSequenceTypeMatcher(node.MergeOperation, ctxt));
            return matcher;
        }
        /// <summary>
        /// The target name wraps one compound Name.
        /// </summary>
        public virtual IMatcher PrepareMergeTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeTargetName)(object)xP;
            var matcher = Factory.CreateSqlMergeTargetNameMatcher(PrepareTypeMatcher(node.Name, ctxt));
            return matcher;
        }
        /// <summary>
        /// A query target wraps one compound TargetQuery; it and the name target give the two forms
        /// a merge target takes here.
        /// </summary>
        public virtual IMatcher PrepareMergeTargetQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeTargetQuery)(object)xP;
            var matcher = Factory.CreateSqlMergeTargetQueryMatcher(PrepareTypeMatcher(node.TargetQuery, ctxt));
            return matcher;
        }
        /// <summary>
        /// The update specification matches only its SET clause list as a sequence.
        /// </summary>
        public virtual IMatcher PrepareMergeUpdateSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeUpdateSpecification)(object)xP;
            var matcher = Factory.CreateSqlMergeUpdateSpecificationMatcher(PrepareCompoundSequenceTypeMatcher(node.SetClauseList, ctxt));
            return matcher;
        }
        /// <summary>
        /// USING with a table reference wraps one compound TableReference.
        /// </summary>
        public virtual IMatcher PrepareMergeUsingTableReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlMergeUsingTableReference)(object)xP;
            var matcher = Factory.CreateSqlMergeUsingTableReferenceMatcher(PrepareTypeMatcher(node.TableReference, ctxt));
            return matcher;
        }
    }
}
