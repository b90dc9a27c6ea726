/*
 * Builds a matcher for each kind of DB2 syntax node by casting the incoming compound node to its
 * concrete type, turning each of its fields into a sub-matcher, and passing those to the matching
 * Factory creation method. Child nodes go through PrepareTypeMatcher, scalar fields such as
 * keywords, modes and literals go through PrepareAtomValueMatcher, and list fields go through
 * PrepareCompoundSequenceTypeMatcher. An optional field goes through PrepareOptionTypeMatcher,
 * which receives either the prepared child or default when the field has no value. Every nested
 * call gets the same ctxt as its parent. Every method is public virtual, so a subclass can change
 * how one node kind is matched without touching the others.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.DB2.Sql.Ast.AMG;

namespace Miberia.DB2.Sql.Ast.AMG {
    /// <summary>
    /// MatcherProcessor
    /// </summary>
    public abstract partial class MatcherProcessor :
        global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor {

        /// <summary>
        /// PrepareColumnMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareColumnMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The cast is the only type check. If xP is some other node type, InvalidCastException
            // is thrown before any sub-matcher is prepared, so the caller must pick the method
            // that fits the node's kind.
            Db2Column x2 = ((Db2Column)xP);

            // ColumnName is always prepared, but ColumnDataType is prepared only when it has a
            // value. Otherwise default is wrapped instead. Either way the factory gets exactly two
            // matchers, so a column with no data type still yields a column matcher with an empty
            // option slot.
            return Factory.CreateDb2ColumnMatcher(PrepareTypeMatcher(x2.ColumnName, ctxt), PrepareOptionTypeMatcher(true, x2.ColumnDataType.HasValue ? PrepareTypeMatcher(x2.ColumnDataType.Value, ctxt) : default));
        }

        /// <summary>
        /// PrepareColumnDelimiterOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareColumnDelimiterOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Only the Name field of the delimiter option is read after the cast.
            Db2ColumnDelimiterOption x3 = ((Db2ColumnDelimiterOption)xP);

            // A single child: Name is prepared as a node with the shared ctxt and handed straight
            // to the factory.
            return Factory.CreateDb2ColumnDelimiterOptionMatcher(PrepareTypeMatcher(x3.Name, ctxt));
        }

        /// <summary>
        /// PrepareColumnListMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareColumnListMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2ColumnList. Its ColumnNames field is the only part used.
            Db2ColumnList x4 = ((Db2ColumnList)xP);

            // ColumnNames is a list, so the whole list becomes one sequence matcher rather than
            // one argument per column.
            return Factory.CreateDb2ColumnListMatcher(PrepareCompoundSequenceTypeMatcher(x4.ColumnNames, ctxt));
        }

        /// <summary>
        /// PrepareCompoundStatMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCompoundStatMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The compound statement has one list field and three optional fields.
            Db2CompoundStat x5 = ((Db2CompoundStat)xP);

            // C# evaluates arguments left to right, so sub-matchers are prepared in this order:
            // the optional atomic option, the Statements list, the optional exception handler
            // section, then the optional end label. Each optional part is prepared only when
            // HasValue is true. For example, a block with no ATOMIC option and no label still
            // calls the factory with four arguments, two of them options wrapping default.
            return Factory.CreateDb2CompoundStatMatcher(PrepareOptionTypeMatcher<global::Zenletia.Common.AST.Atom>(true, x5.AtomicOption.HasValue ? PrepareTypeMatcher(x5.AtomicOption.Value, ctxt) : default), PrepareCompoundSequenceTypeMatcher(x5.Statements, ctxt), PrepareOptionTypeMatcher<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>(true, x5.Exception.HasValue ? PrepareTypeMatcher(x5.Exception.Value, ctxt) : default), PrepareOptionTypeMatcher<global::Miberia.AnsiSql.AST.SqlName>(true, x5.EndLabelName.HasValue ? PrepareTypeMatcher(x5.EndLabelName.Value, ctxt) : default));
        }

        /// <summary>
        /// PrepareCompressOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCompressOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Db2CompressOption exposes one field, OptionValue.
            Db2CompressOption x6 = ((Db2CompressOption)xP);

            // OptionValue is a scalar, so it goes through PrepareAtomValueMatcher instead of
            // PrepareTypeMatcher.
            return Factory.CreateDb2CompressOptionMatcher(PrepareAtomValueMatcher(x6.OptionValue, ctxt));
        }

        /// <summary>
        /// PrepareConditionInformationMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareConditionInformationMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The node carries a literal and a list.
            Db2ConditionInformation x7 = ((Db2ConditionInformation)xP);

            // The Literal atom comes first and the SeqValue list second. The factory's parameter
            // order must match this order.
            return Factory.CreateDb2ConditionInformationMatcher(PrepareAtomValueMatcher(x7.Literal, ctxt), PrepareCompoundSequenceTypeMatcher(x7.SeqValue, ctxt));
        }

        /// <summary>
        /// PrepareConditionInformationItemMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareConditionInformationItemMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The item pairs a variable with a keyword.
            Db2ConditionInformationItem x8 = ((Db2ConditionInformationItem)xP);

            // VariableName is prepared as a node and Keyword as an atom, so the two arguments come
            // from different preparation helpers.
            return Factory.CreateDb2ConditionInformationItemMatcher(PrepareTypeMatcher(x8.VariableName, ctxt), PrepareAtomValueMatcher(x8.Keyword, ctxt));
        }

        /// <summary>
        /// PrepareContainerOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareContainerOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Only Container is read from the option.
            Db2ContainerOption x9 = ((Db2ContainerOption)xP);

            // Container is prepared as a node, not as an atom.
            return Factory.CreateDb2ContainerOptionMatcher(PrepareTypeMatcher(x9.Container, ctxt));
        }

        /// <summary>
        /// PrepareContinueHandlerMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareContinueHandlerMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // A continue handler has a list of condition values and an optional Within part.
            Db2ContinueHandler x10 = ((Db2ContinueHandler)xP);

            // ConditionValue always becomes a sequence matcher. Within is prepared with
            // PrepareAtomValueMatcher only when present. Here the option flag is false, while the
            // options built from PrepareTypeMatcher in this class pass true.
            return Factory.CreateDb2ContinueHandlerMatcher(PrepareCompoundSequenceTypeMatcher(x10.ConditionValue, ctxt), PrepareOptionTypeMatcher<global::Zenletia.Common.AST.Atom>(false, x10.Within.HasValue ? PrepareAtomValueMatcher(x10.Within.Value, ctxt) : default));
        }

        /// <summary>
        /// PrepareCrInStringOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCrInStringOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2CrInStringOption, whose Value is its only field used.
            Db2CrInStringOption x11 = ((Db2CrInStringOption)xP);

            // Value is a scalar and is prepared through PrepareAtomValueMatcher.
            return Factory.CreateDb2CrInStringOptionMatcher(PrepareAtomValueMatcher(x11.Value, ctxt));
        }

        /// <summary>
        /// PrepareCtrlCharsOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCtrlCharsOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2CtrlCharsOption, which has the same single-value shape as the option
            // above.
            Db2CtrlCharsOption x12 = ((Db2CtrlCharsOption)xP);

            // Value becomes an atom matcher, which is the factory's only argument.
            return Factory.CreateDb2CtrlCharsOptionMatcher(PrepareAtomValueMatcher(x12.Value, ctxt));
        }

        /// <summary>
        /// PrepareDataInsertStatementMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDataInsertStatementMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The statement pairs a required insert with an optional isolation clause.
            Db2DataInsertStatement x13 = ((Db2DataInsertStatement)xP);

            // Insert is always prepared. IsolationClause is prepared only when it has a value,
            // with Db2IsolationClause given as the option's type argument. An insert with no
            // isolation clause therefore still produces a two-argument matcher.
            return Factory.CreateDb2DataInsertStatementMatcher(PrepareTypeMatcher(x13.Insert, ctxt), PrepareOptionTypeMatcher<global::Miberia.DB2.Sql.Ast.Db2IsolationClause>(true, x13.IsolationClause.HasValue ? PrepareTypeMatcher(x13.IsolationClause.Value, ctxt) : default));
        }

        /// <summary>
        /// PrepareDataObjectOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDataObjectOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DataObjectOption. Name is its only field read.
            Db2DataObjectOption x14 = ((Db2DataObjectOption)xP);

            // Name is prepared as a node via PrepareTypeMatcher, unlike the scalar options that
            // use PrepareAtomValueMatcher.
            return Factory.CreateDb2DataObjectOptionMatcher(PrepareTypeMatcher(x14.Name, ctxt));
        }

        /// <summary>
        /// PrepareDateDelimOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDateDelimOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DateDelimOption, whose Name is the only field read.
            Db2DateDelimOption x15 = ((Db2DateDelimOption)xP);

            // The prepared Name matcher is the only factory argument.
            return Factory.CreateDb2DateDelimOptionMatcher(PrepareTypeMatcher(x15.Name, ctxt));
        }

        /// <summary>
        /// PrepareDateFormatOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDateFormatOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DateFormatOption.
            Db2DateFormatOption x16 = ((Db2DateFormatOption)xP);

            // Name is prepared as a node with the shared ctxt.
            return Factory.CreateDb2DateFormatOptionMatcher(PrepareTypeMatcher(x16.Name, ctxt));
        }

        /// <summary>
        /// PrepareDateStyleOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDateStyleOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DateStyleOption.
            Db2DateStyleOption x17 = ((Db2DateStyleOption)xP);

            // The Name field is the only field turned into a matcher.
            return Factory.CreateDb2DateStyleOptionMatcher(PrepareTypeMatcher(x17.Name, ctxt));
        }

        /// <summary>
        /// PrepareDateTimeDelimOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDateTimeDelimOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DateTimeDelimOption.
            Db2DateTimeDelimOption x18 = ((Db2DateTimeDelimOption)xP);

            // Name is prepared as a node and passed on unchanged.
            return Factory.CreateDb2DateTimeDelimOptionMatcher(PrepareTypeMatcher(x18.Name, ctxt));
        }

        /// <summary>
        /// PrepareDateTimeExpressionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDateTimeExpressionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The expression wraps one DateTime child.
            Db2DateTimeExpression x19 = ((Db2DateTimeExpression)xP);

            // DateTime is prepared as a node, so its own prepare method produces the nested
            // matcher.
            return Factory.CreateDb2DateTimeExpressionMatcher(PrepareTypeMatcher(x19.DateTime, ctxt));
        }

        /// <summary>
        /// PrepareDecimalCharacterOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDecimalCharacterOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DecimalCharacterOption.
            Db2DecimalCharacterOption x20 = ((Db2DecimalCharacterOption)xP);

            // Name is prepared as a node, not as an atom.
            return Factory.CreateDb2DecimalCharacterOptionMatcher(PrepareTypeMatcher(x20.Name, ctxt));
        }

        /// <summary>
        /// PrepareDecimalDelimOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDecimalDelimOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DecimalDelimOption.
            Db2DecimalDelimOption x21 = ((Db2DecimalDelimOption)xP);

            // The single Name matcher goes to the factory.
            return Factory.CreateDb2DecimalDelimOptionMatcher(PrepareTypeMatcher(x21.Name, ctxt));
        }

        /// <summary>
        /// PrepareDecPlusBlankOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDecPlusBlankOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DecPlusBlankOption, a single-value option.
            Db2DecPlusBlankOption x22 = ((Db2DecPlusBlankOption)xP);

            // Value is prepared as an atom.
            return Factory.CreateDb2DecPlusBlankOptionMatcher(PrepareAtomValueMatcher(x22.Value, ctxt));
        }

        /// <summary>
        /// PrepareDeleteStatementMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDeleteStatementMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The delete statement has the widest shape in this class: six optional parts and one
            // list.
            Db2DeleteStatement x23 = ((Db2DeleteStatement)xP);

            // Seven matchers are built in this fixed order: FromClause, CorrelationClause,
            // IncludeColumns, AssignmentClause, Where, the UpdateOptions list, and Using. For
            // example, a delete with only a WHERE clause prepares just the Where child and the
            // UpdateOptions sequence, while the other five slots are options wrapping default.
            // Reordering the arguments would misalign them with the factory's parameters.
            return Factory.CreateDb2DeleteStatementMatcher(PrepareOptionTypeMatcher<global::Miberia.AnsiSql.AST.SqlFromClause>(true, x23.FromClause.HasValue ? PrepareTypeMatcher(x23.FromClause.Value, ctxt) : default), PrepareOptionTypeMatcher(true, x23.CorrelationClause.HasValue ? PrepareTypeMatcher(x23.CorrelationClause.Value, ctxt) : default), PrepareOptionTypeMatcher<global::Miberia.DB2.Sql.Ast.Db2IncludeColumns>(true, x23.IncludeColumns.HasValue ? PrepareTypeMatcher(x23.IncludeColumns.Value, ctxt) : default), PrepareOptionTypeMatcher(true, x23.AssignmentClause.HasValue ? PrepareTypeMatcher(x23.AssignmentClause.Value, ctxt) : default), PrepareOptionTypeMatcher<global::Miberia.AnsiSql.AST.SqlWhereClause>(true, x23.Where.HasValue ? PrepareTypeMatcher(x23.Where.Value, ctxt) : default), PrepareCompoundSequenceTypeMatcher(x23.UpdateOptions, ctxt), PrepareOptionTypeMatcher<global::Miberia.AnsiSql.AST.SqlUsing>(true, x23.Using.HasValue ? PrepareTypeMatcher(x23.Using.Value, ctxt) : default));
        }

        /// <summary>
        /// PrepareDelimiterOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareDelimiterOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2DelimiterOption.
            Db2DelimiterOption x24 = ((Db2DelimiterOption)xP);

            // Name is prepared as a node and is the only argument.
            return Factory.CreateDb2DelimiterOptionMatcher(PrepareTypeMatcher(x24.Name, ctxt));
        }

        /// <summary>
        /// PrepareElementOfMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareElementOfMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2ElementOf, whose ArrayTypeName is its only field read.
            Db2ElementOf x25 = ((Db2ElementOf)xP);

            // ArrayTypeName is prepared as a node.
            return Factory.CreateDb2ElementOfMatcher(PrepareTypeMatcher(x25.ArrayTypeName, ctxt));
        }

        /// <summary>
        /// PrepareElseIgnoreMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareElseIgnoreMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The result of the cast is discarded. Its only effect is to throw
            // InvalidCastException when xP is not a Db2ElseIgnore.
            _ = ((Db2ElseIgnore)xP);

            // The factory takes no arguments, so the matcher is built without reading any field of
            // the node.
            return Factory.CreateDb2ElseIgnoreMatcher();
        }

        /// <summary>
        /// PrepareEncodingOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareEncodingOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2EncodingOption.
            Db2EncodingOption x26 = ((Db2EncodingOption)xP);

            // Value is a scalar and is prepared as an atom.
            return Factory.CreateDb2EncodingOptionMatcher(PrepareAtomValueMatcher(x26.Value, ctxt));
        }

        /// <summary>
        /// PrepareExecuteBodyForClauseMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyForClauseMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2ExecuteBodyForClause.
            Db2ExecuteBodyForClause x27 = ((Db2ExecuteBodyForClause)xP);

            // Value is prepared as a node here, unlike the options above whose Value goes through
            // PrepareAtomValueMatcher.
            return Factory.CreateDb2ExecuteBodyForClauseMatcher(PrepareTypeMatcher(x27.Value, ctxt));
        }

        /// <summary>
        /// PrepareExternalTableReferenceMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareExternalTableReferenceMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // An external table reference combines a file name, an optional correlation name, a
            // definition part and two option lists.
            Db2ExternalTableReference x28 = ((Db2ExternalTableReference)xP);

            // Five matchers are built in order. FileName and ColumndDefinitionOrLikeClause are
            // always prepared. CorrelationName is prepared only when present. ImportingOptions and
            // Options each become their own sequence matcher, so the two lists are never merged.
            return Factory.CreateDb2ExternalTableReferenceMatcher(PrepareTypeMatcher(x28.FileName, ctxt), PrepareOptionTypeMatcher(true, x28.CorrelationName.HasValue ? PrepareTypeMatcher(x28.CorrelationName.Value, ctxt) : default), PrepareTypeMatcher(x28.ColumndDefinitionOrLikeClause, ctxt), PrepareCompoundSequenceTypeMatcher(x28.ImportingOptions, ctxt), PrepareCompoundSequenceTypeMatcher(x28.Options, ctxt));
        }

        /// <summary>
        /// PrepareFileNameOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareFileNameOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2FileNameOption.
            Db2FileNameOption x29 = ((Db2FileNameOption)xP);

            // Name is prepared as a node.
            return Factory.CreateDb2FileNameOptionMatcher(PrepareTypeMatcher(x29.Name, ctxt));
        }

        /// <summary>
        /// PrepareFillRecordOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareFillRecordOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2FillRecordOption, whose Mode is the only field read.
            Db2FillRecordOption x30 = ((Db2FillRecordOption)xP);

            // Mode is prepared as an atom.
            return Factory.CreateDb2FillRecordOptionMatcher(PrepareAtomValueMatcher(x30.Mode, ctxt));
        }

        /// <summary>
        /// PrepareFormatFileFormatOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareFormatFileFormatOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The option carries two scalars.
            Db2FormatFileFormatOption x31 = ((Db2FormatFileFormatOption)xP);

            // Keyword comes first and Mode second. Both are prepared as atoms.
            return Factory.CreateDb2FormatFileFormatOptionMatcher(PrepareAtomValueMatcher(x31.Keyword, ctxt), PrepareAtomValueMatcher(x31.Mode, ctxt));
        }

        /// <summary>
        /// PrepareForPeriodClauseMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareForPeriodClauseMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The clause has a scalar followed by two node values.
            Db2ForPeriodClause x32 = ((Db2ForPeriodClause)xP);

            // SystemTime is prepared as an atom, then Value1 and Value2 as nodes. The first value
            // must stay first to line up with the factory's parameters.
            return Factory.CreateDb2ForPeriodClauseMatcher(PrepareAtomValueMatcher(x32.SystemTime, ctxt), PrepareTypeMatcher(x32.Value1, ctxt), PrepareTypeMatcher(x32.Value2, ctxt));
        }

        /// <summary>
        /// PrepareFunctionalDependencyMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareFunctionalDependencyMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Each side of the dependency is a choice value with a Kind and two alternative
            // fields.
            Db2FunctionalDependency x33 = ((Db2FunctionalDependency)xP);

            // For each side, Kind is cast to int and passed as the choice tag, and only the branch
            // it selects is prepared. Kind 1 prepares Value1, and any other Kind prepares Value2.
            // For example, FirstValue.Kind 2 and SecondValue.Kind 1 prepare FirstValue.Value2 and
            // SecondValue.Value1, and the other two values are never read.
            return Factory.CreateDb2FunctionalDependencyMatcher(PrepareChoiceTypeMatcher((int)x33.FirstValue.Kind, (int)x33.FirstValue.Kind == 1 ? PrepareTypeMatcher(x33.FirstValue.Value1, ctxt) : PrepareTypeMatcher(x33.FirstValue.Value2, ctxt)), PrepareChoiceTypeMatcher((int)x33.SecondValue.Kind, (int)x33.SecondValue.Kind == 1 ? PrepareTypeMatcher(x33.SecondValue.Value1, ctxt) : PrepareTypeMatcher(x33.SecondValue.Value2, ctxt)));
        }

        /// <summary>
        /// PrepareIgnoreZeroTrimNullsOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareIgnoreZeroTrimNullsOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2IgnoreZeroTrimNullsOption.
            Db2IgnoreZeroTrimNullsOption x34 = ((Db2IgnoreZeroTrimNullsOption)xP);

            // Keyword then Mode, both prepared as atoms, in that order.
            return Factory.CreateDb2IgnoreZeroTrimNullsOptionMatcher(PrepareAtomValueMatcher(x34.Keyword, ctxt), PrepareAtomValueMatcher(x34.Mode, ctxt));
        }

        /// <summary>
        /// PrepareImportingOptionWithSeparatorMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareImportingOptionWithSeparatorMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2ImportingOptionWithSeparator.
            Db2ImportingOptionWithSeparator x35 = ((Db2ImportingOptionWithSeparator)xP);

            // Value is prepared as a node.
            return Factory.CreateDb2ImportingOptionWithSeparatorMatcher(PrepareTypeMatcher(x35.Value, ctxt));
        }

        /// <summary>
        /// PrepareIncludeColumnsMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareIncludeColumnsMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2IncludeColumns, whose Items list is the only field read.
            Db2IncludeColumns x36 = ((Db2IncludeColumns)xP);

            // The Items list becomes one sequence matcher.
            return Factory.CreateDb2IncludeColumnsMatcher(PrepareCompoundSequenceTypeMatcher(x36.Items, ctxt));
        }

        /// <summary>
        /// PrepareIncludeHeaderColumnNamesOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareIncludeHeaderColumnNamesOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2IncludeHeaderColumnNamesOption.
            Db2IncludeHeaderColumnNamesOption x37 = ((Db2IncludeHeaderColumnNamesOption)xP);

            // Keyword and Mode are both scalars and are prepared as atoms in this order.
            return Factory.CreateDb2IncludeHeaderColumnNamesOptionMatcher(PrepareAtomValueMatcher(x37.Keyword, ctxt), PrepareAtomValueMatcher(x37.Mode, ctxt));
        }

        /// <summary>
        /// PrepareIncludeHiddenOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareIncludeHiddenOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2IncludeHiddenOption.
            Db2IncludeHiddenOption x38 = ((Db2IncludeHiddenOption)xP);

            // Mode is the only field and is prepared as an atom.
            return Factory.CreateDb2IncludeHiddenOptionMatcher(PrepareAtomValueMatcher(x38.Mode, ctxt));
        }

        /// <summary>
        /// PrepareIncludeLongVarColumnsMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareIncludeLongVarColumnsMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The cast result is discarded and only checks the node's type.
            _ = ((Db2IncludeLongVarColumns)xP);

            // No node data reaches the factory, because this node kind contributes no fields to
            // its matcher.
            return Factory.CreateDb2IncludeLongVarColumnsMatcher();
        }

        /// <summary>
        /// PrepareInputSequenceMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareInputSequenceMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Type check only. The node's fields are not read.
            _ = ((Db2InputSequence)xP);

            // The factory is called with no arguments.
            return Factory.CreateDb2InputSequenceMatcher();
        }

        /// <summary>
        /// PrepareLateralTableFactorMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareLateralTableFactorMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // A lateral table factor adds optional parts on top of the fields read through
            // SqlDerivedTableFactor and SqlTableFactor.
            Db2LateralTableFactor x39 = ((Db2LateralTableFactor)xP);

            // Lateral is an optional atom and passes false. ContinueHandler is an optional node
            // and passes true. DerivedTable and Options are read through casts to
            // SqlDerivedTableFactor and SqlTableFactor, so the members declared on those types are
            // the ones used. Options becomes a sequence matcher.
            return Factory.CreateDb2LateralTableFactorMatcher(PrepareOptionTypeMatcher<global::Zenletia.Common.AST.Atom>(false, x39.Lateral.HasValue ? PrepareAtomValueMatcher(x39.Lateral.Value, ctxt) : default), PrepareOptionTypeMatcher<global::Miberia.DB2.Sql.Ast.Db2ContinueHandler>(true, x39.ContinueHandler.HasValue ? PrepareTypeMatcher(x39.ContinueHandler.Value, ctxt) : default), PrepareTypeMatcher(((SqlDerivedTableFactor)x39).DerivedTable, ctxt), PrepareCompoundSequenceTypeMatcher(((SqlTableFactor)x39).Options, ctxt));
        }

        /// <summary>
        /// PrepareLfInStringOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareLfInStringOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2LfInStringOption.
            Db2LfInStringOption x40 = ((Db2LfInStringOption)xP);

            // Mode is prepared as an atom.
            return Factory.CreateDb2LfInStringOptionMatcher(PrepareAtomValueMatcher(x40.Mode, ctxt));
        }

        /// <summary>
        /// PrepareLockRequestClauseMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareLockRequestClauseMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2LockRequestClause.
            Db2LockRequestClause x41 = ((Db2LockRequestClause)xP);

            // Keyword is the clause's only field and is prepared as an atom.
            return Factory.CreateDb2LockRequestClauseMatcher(PrepareAtomValueMatcher(x41.Keyword, ctxt));
        }

        /// <summary>
        /// PrepareMaxErrorsOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareMaxErrorsOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2MaxErrorsOption.
            Db2MaxErrorsOption x42 = ((Db2MaxErrorsOption)xP);

            // Keyword is prepared as an atom and is the only argument.
            return Factory.CreateDb2MaxErrorsOptionMatcher(PrepareAtomValueMatcher(x42.Keyword, ctxt));
        }

        /// <summary>
        /// PrepareMaxRowsOptionMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareMaxRowsOptionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // Casts to Db2MaxRowsOption.
            Db2MaxRowsOption x43 = ((Db2MaxRowsOption)xP);

            // Keyword is prepared as an atom, which matches the pattern of the max-errors option
            // above.
            return Factory.CreateDb2MaxRowsOptionMatcher(PrepareAtomValueMatcher(x43.Keyword, ctxt));
        }

        /// <summary>
        /// PrepareMergeDeleteSpecificationMatcher
        /// </summary>
        public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareMergeDeleteSpecificationMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
            // The merge delete specification has only one field, and it is optional.
            Db2MergeDeleteSpecification x44 = ((Db2MergeDeleteSpecification)xP);

            // PeriodClause is prepared only when it has a value. Otherwise the option wraps
            // default, so a merge delete with no period clause still produces a matcher with one
            // empty option argument.
            return Factory.CreateDb2MergeDeleteSpecificationMatcher(PrepareOptionTypeMatcher(true, x44.PeriodClause.HasValue ? PrepareTypeMatcher(x44.PeriodClause.Value, ctxt) : default));
        }
    }
}
