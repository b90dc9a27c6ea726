/*
 * Turns Snowflake SQL syntax-tree nodes into matcher objects, with one method per node kind. The
 * node kinds cover view columns and constraints, tasks, COPY INTO, DELETE, multi-table INSERT,
 * MERGE sources, stage paths, TRUNCATE, literals, lambdas, semi-structured access and LTRIM. Each
 * method casts the incoming ICompound to its concrete node type, builds a matcher for every child
 * field, and passes those matchers by position to the matching Factory.Create...Matcher call.
 * Required compound children go through PrepareTypeMatcher, atom children through
 * PrepareAtomValueMatcher, and list children through PrepareCompoundSequenceTypeMatcher, while
 * optional children are wrapped in PrepareOptionTypeMatcher with null when the option has no
 * value. The same IPrepareContext is passed unchanged into every helper call, and the methods are
 * virtual so a derived processor can replace the handling of a single node kind.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;


namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds the matcher for one view column from the required column name, then five optional
        /// compound clauses in the order projection policy, masking policy, tag, privacy domain,
        /// comment, and last the inline constraint list.
        /// </summary>
        public virtual IMatcher PrepareViewColumnSpecificationMatcher (ICompound xP, IPrepareContext ctxt)
        {
            // This is a direct cast rather than an as-conversion, so passing any other node kind
            // throws InvalidCastException here instead of yielding a matcher with missing
            // children.
            SfViewColumnSpecification obj = (SfViewColumnSpecification)xP;
            // The first PrepareOptionTypeMatcher argument follows the child kind throughout this
            // file: it is true when the wrapped matcher comes from PrepareTypeMatcher and false
            // when it comes from PrepareAtomValueMatcher. An absent option is passed as null, so a
            // column with only a masking policy yields null, matcher, null, null, null for the
            // five clauses.
            return Factory.CreateSfViewColumnSpecificationMatcher (PrepareTypeMatcher ((ICompound)obj.ColumnName, ctxt), PrepareOptionTypeMatcher (true, obj.ProjectionPolicy.HasValue ?  PrepareTypeMatcher((ICompound)obj.ProjectionPolicy.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.MaskingPolicy.HasValue ?  PrepareTypeMatcher((ICompound)obj.MaskingPolicy.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.TagClause.HasValue ?  PrepareTypeMatcher((ICompound)obj.TagClause.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.PrivacyDomain.HasValue ?  PrepareTypeMatcher((ICompound)obj.PrivacyDomain.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.CommentClause.HasValue ?  PrepareTypeMatcher((ICompound)obj.CommentClause.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.InlineConstraints, ctxt));
        }

        /// <summary>
        /// All five constraint properties are optional keyword atoms, so every wrapper gets false;
        /// a property list holding just RELY produces one atom matcher followed by four nulls.
        /// </summary>
        public virtual IMatcher PrepareViewConstraintPropertiesMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfViewConstraintProperties obj = (SfViewConstraintProperties)xP;
            // The arguments are positional, so the order Rely, Norely, Disable, Not, Enforced must
            // agree with the factory's parameter order; swapping two would compare the wrong
            // keywords.
            return Factory.CreateSfViewConstraintPropertiesMatcher (PrepareOptionTypeMatcher (false, obj.Rely.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Rely.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Norely.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Norely.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Disable.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Disable.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Not.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Not.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Enforced.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Enforced.Value, ctxt) : null));
        }

        /// <summary>
        /// COPY GRANTS is held as a single required compound child and goes straight through
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareViewCopyGrantsMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfViewCopyGrants obj = (SfViewCopyGrants)xP;
            return Factory.CreateSfViewCopyGrantsMatcher (PrepareTypeMatcher ((ICompound)obj.CopyGrants, ctxt));
        }

        /// <summary>
        /// The tag option carries only its name/expression list, which is prepared as one sequence
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareWithTagOptionMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfWithTagOption obj = (SfWithTagOption)xP;
            return Factory.CreateSfWithTagOptionMatcher (PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.NameExprList, ctxt));
        }

        /// <summary>
        /// OR REPLACE and IF NOT EXISTS are optional compounds, while the task name, its option
        /// list and the task's statement are required; the statement is prepared like any other
        /// compound child.
        /// </summary>
        public virtual IMatcher PrepareCreateTaskMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCreateTask obj = (SfCreateTask)xP;
            return Factory.CreateSfCreateTaskMatcher (PrepareOptionTypeMatcher (true, obj.OrReplace.HasValue ?  PrepareTypeMatcher((ICompound)obj.OrReplace.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.IfNotExists.HasValue ?  PrepareTypeMatcher((ICompound)obj.IfNotExists.Value, ctxt) : null), PrepareTypeMatcher ((ICompound)obj.Name, ctxt), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.Options, ctxt), PrepareTypeMatcher ((ICompound)obj.Statement, ctxt));
        }

        /// <summary>
        /// The COPY INTO target and source are required, the column-name list is an optional
        /// compound, and the trailing options form a sequence.
        /// </summary>
        public virtual IMatcher PrepareCopyIntoMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyInto obj = (SfCopyInto)xP;
            return Factory.CreateSfCopyIntoMatcher (PrepareTypeMatcher ((ICompound)obj.TargetName, ctxt), PrepareOptionTypeMatcher (true, obj.ColNames.HasValue ?  PrepareTypeMatcher((ICompound)obj.ColNames.Value, ctxt) : null), PrepareTypeMatcher ((ICompound)obj.Source, ctxt), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.Options, ctxt));
        }

        /// <summary>
        /// The column names are prepared as one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareCopyIntoColNamesMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyIntoColNames obj = (SfCopyIntoColNames)xP;
            return Factory.CreateSfCopyIntoColNamesMatcher (PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.Columns, ctxt));
        }

        /// <summary>
        /// The FROM clause wraps a single required subquery compound.
        /// </summary>
        public virtual IMatcher PrepareCopyIntoFromClauseMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyIntoFromClause obj = (SfCopyIntoFromClause)xP;
            return Factory.CreateSfCopyIntoFromClauseMatcher (PrepareTypeMatcher ((ICompound)obj.SubQuery, ctxt));
        }

        /// <summary>
        /// The literal source is an atom, so it is matched by its value through
        /// PrepareAtomValueMatcher rather than as a typed compound.
        /// </summary>
        public virtual IMatcher PrepareCopyIntoFromLiteralMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyIntoFromLiteral obj = (SfCopyIntoFromLiteral)xP;
            return Factory.CreateSfCopyIntoFromLiteralMatcher (PrepareAtomValueMatcher ((Atom)obj.Literal, ctxt));
        }

        /// <summary>
        /// ON_ERROR holds one required compound Value child.
        /// </summary>
        public virtual IMatcher PrepareCopyIntoOnErrorMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyIntoOnError obj = (SfCopyIntoOnError)xP;
            return Factory.CreateSfCopyIntoOnErrorMatcher (PrepareTypeMatcher ((ICompound)obj.Value, ctxt));
        }

        /// <summary>
        /// PARTITION BY likewise holds one required compound Value child.
        /// </summary>
        public virtual IMatcher PrepareCopyIntoPartitionByMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyIntoPartitionBy obj = (SfCopyIntoPartitionBy)xP;
            return Factory.CreateSfCopyIntoPartitionByMatcher (PrepareTypeMatcher ((ICompound)obj.Value, ctxt));
        }

        /// <summary>
        /// Used for name/value pairs: the name is required, the equals sign is an optional atom
        /// (false) and the value an optional compound (true), so a bare name yields null for both
        /// trailing slots.
        /// </summary>
        public virtual IMatcher PrepareNameExprValueMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfNameExprValue obj = (SfNameExprValue)xP;
            return Factory.CreateSfNameExprValueMatcher (PrepareTypeMatcher ((ICompound)obj.Name, ctxt), PrepareOptionTypeMatcher (false, obj.Equal.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Equal.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.Value.HasValue ?  PrepareTypeMatcher((ICompound)obj.Value.Value, ctxt) : null));
        }

        /// <summary>
        /// After the required stage, every path piece is an optional atom, passed in the order
        /// divider, file name, dot, extension.
        /// </summary>
        public virtual IMatcher PrepareCopyIntoStagePathMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyIntoStagePath obj = (SfCopyIntoStagePath)xP;
            return Factory.CreateSfCopyIntoStagePathMatcher (PrepareTypeMatcher ((ICompound)obj.Stage, ctxt), PrepareOptionTypeMatcher (false, obj.Divide.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Divide.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.File.HasValue ?  PrepareAtomValueMatcher((Atom)obj.File.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Dot.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Dot.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Extension.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Extension.Value, ctxt) : null));
        }

        /// <summary>
        /// The condition branches form a sequence; the ELSE branch is an optional compound and
        /// becomes null when absent.
        /// </summary>
        public virtual IMatcher PrepareConditionalMultiTableInsertValuesMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfConditionalMultiTableInsertValues obj = (SfConditionalMultiTableInsertValues)xP;
            return Factory.CreateSfConditionalMultiTableInsertValuesMatcher (PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.ConditionsStatement, ctxt), PrepareOptionTypeMatcher (true, obj.ElseStatement.HasValue ?  PrepareTypeMatcher((ICompound)obj.ElseStatement.Value, ctxt) : null));
        }

        /// <summary>
        /// Destination comes before source in the factory call, and both are required.
        /// </summary>
        public virtual IMatcher PrepareCopyFilesIntoMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCopyFilesInto obj = (SfCopyFilesInto)xP;
            return Factory.CreateSfCopyFilesIntoMatcher (PrepareTypeMatcher ((ICompound)obj.Destination, ctxt), PrepareTypeMatcher ((ICompound)obj.Source, ctxt));
        }

        /// <summary>
        /// SfDelete exposes SfUsing and Using as separate optional compounds; each is prepared on
        /// its own and passed in the order From, SfUsing, Where, Using, so either USING slot can be
        /// null independently.
        /// </summary>
        public virtual IMatcher PrepareDeleteMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfDelete obj = (SfDelete)xP;
            return Factory.CreateSfDeleteMatcher (PrepareTypeMatcher ((ICompound)obj.From, ctxt), PrepareOptionTypeMatcher (true, obj.SfUsing.HasValue ?  PrepareTypeMatcher((ICompound)obj.SfUsing.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.Where.HasValue ?  PrepareTypeMatcher((ICompound)obj.Where.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.Using.HasValue ?  PrepareTypeMatcher((ICompound)obj.Using.Value, ctxt) : null));
        }

        /// <summary>
        /// The segment name is a required atom, while the dot and extension are optional atoms; a
        /// segment written without them passes null, null.
        /// </summary>
        public virtual IMatcher PrepareGetPathSegmentMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfGetPathSegment obj = (SfGetPathSegment)xP;
            return Factory.CreateSfGetPathSegmentMatcher (PrepareAtomValueMatcher ((Atom)obj.Name, ctxt), PrepareOptionTypeMatcher (false, obj.Dot.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Dot.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Extension.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Extension.Value, ctxt) : null));
        }

        /// <summary>
        /// The body wraps a single required compound holding the multi-table insert values.
        /// </summary>
        public virtual IMatcher PrepareInsertMultiTableStatementBodyMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfInsertMultiTableStatementBody obj = (SfInsertMultiTableStatementBody)xP;
            return Factory.CreateSfInsertMultiTableStatementBodyMatcher (PrepareTypeMatcher ((ICompound)obj.MultiTableInsertValues, ctxt));
        }

        /// <summary>
        /// OVERWRITE is the only field and is an optional atom, so without it the factory receives
        /// a single null.
        /// </summary>
        public virtual IMatcher PrepareInsertStatementStartMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfInsertStatementStart obj = (SfInsertStatementStart)xP;
            return Factory.CreateSfInsertStatementStartMatcher (PrepareOptionTypeMatcher (false, obj.Overwrite.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Overwrite.Value, ctxt) : null));
        }

        /// <summary>
        /// The column list is an optional compound, and the rows of values form a sequence.
        /// </summary>
        public virtual IMatcher PrepareInsertValuesConstructorMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfInsertValuesConstructor obj = (SfInsertValuesConstructor)xP;
            return Factory.CreateSfInsertValuesConstructorMatcher (PrepareOptionTypeMatcher (true, obj.ColumnList.HasValue ?  PrepareTypeMatcher((ICompound)obj.ColumnList.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.ValuesSequence, ctxt));
        }

        /// <summary>
        /// The source expression is required; its alias is an optional compound.
        /// </summary>
        public virtual IMatcher PrepareMergeUsingMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfMergeUsing obj = (SfMergeUsing)xP;
            return Factory.CreateSfMergeUsingMatcher (PrepareTypeMatcher ((ICompound)obj.Expression, ctxt), PrepareOptionTypeMatcher (true, obj.AsName.HasValue ?  PrepareTypeMatcher((ICompound)obj.AsName.Value, ctxt) : null));
        }

        /// <summary>
        /// FirstAllKeyword is a required atom matched by value, while the insert start, body and
        /// subquery are compound children.
        /// </summary>
        public virtual IMatcher PrepareMultiTableInsertMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfMultiTableInsert obj = (SfMultiTableInsert)xP;
            return Factory.CreateSfMultiTableInsertMatcher (PrepareTypeMatcher ((ICompound)obj.InsertStart, ctxt), PrepareAtomValueMatcher ((Atom)obj.FirstAllKeyword, ctxt), PrepareTypeMatcher ((ICompound)obj.Body, ctxt), PrepareTypeMatcher ((ICompound)obj.Subquery, ctxt));
        }

        /// <summary>
        /// The stage path to remove is one required compound.
        /// </summary>
        public virtual IMatcher PrepareRemoveStageMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfRemoveStage obj = (SfRemoveStage)xP;
            return Factory.CreateSfRemoveStageMatcher (PrepareTypeMatcher ((ICompound)obj.Path, ctxt));
        }

        /// <summary>
        /// The argument order here runs Extension, Dot, File, Divide, then Stage, the reverse of
        /// PrepareCopyIntoStagePathMatcher; because arguments are positional, it has to follow
        /// CreateSfStageTableFactorMatcher's own parameter list.
        /// </summary>
        public virtual IMatcher PrepareStageTableFactorMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfStageTableFactor obj = (SfStageTableFactor)xP;
            // Options is read through a cast to SqlTableFactor, so the member as declared on that
            // base type is the one used.
            return Factory.CreateSfStageTableFactorMatcher (PrepareOptionTypeMatcher (false, obj.Extension.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Extension.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Dot.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Dot.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.File.HasValue ?  PrepareAtomValueMatcher((Atom)obj.File.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Divide.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Divide.Value, ctxt) : null), PrepareTypeMatcher ((ICompound)obj.Stage, ctxt), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)((SqlTableFactor)obj).Options, ctxt));
        }

        /// <summary>
        /// The TABLE keyword is an optional atom and IF EXISTS an optional compound; the table
        /// names and the options are both sequences.
        /// </summary>
        public virtual IMatcher PrepareTruncateTableStatementMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfTruncateTableStatement obj = (SfTruncateTableStatement)xP;
            return Factory.CreateSfTruncateTableStatementMatcher (PrepareOptionTypeMatcher (false, obj.Table.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Table.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.IfExists.HasValue ?  PrepareTypeMatcher((ICompound)obj.IfExists.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.Names, ctxt), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.Options, ctxt));
        }

        /// <summary>
        /// The INTO targets form one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareUnconditionalMultiTableInsertValuesMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfUnconditionalMultiTableInsertValues obj = (SfUnconditionalMultiTableInsertValues)xP;
            return Factory.CreateSfUnconditionalMultiTableInsertValuesMatcher (PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.InsertIntoValues, ctxt));
        }

        /// <summary>
        /// The CLI variable name is a single atom matched by value.
        /// </summary>
        public virtual IMatcher PrepareCliVariableNameExprMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfCliVariableNameExpr obj = (SfCliVariableNameExpr)xP;
            return Factory.CreateSfCliVariableNameExprMatcher (PrepareAtomValueMatcher ((Atom)obj.Name, ctxt));
        }

        /// <summary>
        /// The DECFLOAT literal text is a single atom matched by value.
        /// </summary>
        public virtual IMatcher PrepareDecfloatLiteralMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfDecfloatLiteral obj = (SfDecfloatLiteral)xP;
            return Factory.CreateSfDecfloatLiteralMatcher (PrepareAtomValueMatcher ((Atom)obj.Literal, ctxt));
        }

        /// <summary>
        /// The dollar-quoted string body is one atom matched by value.
        /// </summary>
        public virtual IMatcher PrepareDollarQuotedStringExprMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfDollarQuotedStringExpr obj = (SfDollarQuotedStringExpr)xP;
            return Factory.CreateSfDollarQuotedStringExprMatcher (PrepareAtomValueMatcher ((Atom)obj.Value, ctxt));
        }

        /// <summary>
        /// The parentheses around lambda parameters are optional atoms, so an unparenthesised form
        /// passes null for both; the parameter list is a sequence and the body a required compound.
        /// </summary>
        public virtual IMatcher PrepareLambdaExpressionMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfLambdaExpression obj = (SfLambdaExpression)xP;
            return Factory.CreateSfLambdaExpressionMatcher (PrepareOptionTypeMatcher (false, obj.Lpar.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher ((ISequence<ICompound>)obj.Parameters, ctxt), PrepareOptionTypeMatcher (false, obj.Rpar.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Rpar.Value, ctxt) : null), PrepareTypeMatcher ((ICompound)obj.Body, ctxt));
        }

        /// <summary>
        /// The multi-line literal is one atom matched by value.
        /// </summary>
        public virtual IMatcher PrepareMultiLineLiteralExprMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfMultiLineLiteralExpr obj = (SfMultiLineLiteralExpr)xP;
            return Factory.CreateSfMultiLineLiteralExprMatcher (PrepareAtomValueMatcher ((Atom)obj.Value, ctxt));
        }

        /// <summary>
        /// The optional parenthesis atoms surround an optional element-type compound, and the
        /// required literal atom comes last in the factory call.
        /// </summary>
        public virtual IMatcher PreparePeriodLiteralMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfPeriodLiteral obj = (SfPeriodLiteral)xP;
            return Factory.CreateSfPeriodLiteralMatcher (PrepareOptionTypeMatcher (false, obj.Lpar.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Lpar.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.ElementType.HasValue ?  PrepareTypeMatcher((ICompound)obj.ElementType.Value, ctxt) : null), PrepareOptionTypeMatcher (false, obj.Rpar.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Rpar.Value, ctxt) : null), PrepareAtomValueMatcher ((Atom)obj.Literal, ctxt));
        }

        /// <summary>
        /// The asterisk is required; the EXCLUDE, REPLACE and RENAME clauses are optional
        /// compounds, each of which can be null independently.
        /// </summary>
        public virtual IMatcher PrepareSelectAsteriskMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfSelectAsterisk obj = (SfSelectAsterisk)xP;
            return Factory.CreateSfSelectAsteriskMatcher (PrepareTypeMatcher ((ICompound)obj.Asterisk, ctxt), PrepareOptionTypeMatcher (true, obj.ExcludeClause.HasValue ?  PrepareTypeMatcher((ICompound)obj.ExcludeClause.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.ReplaceClause.HasValue ?  PrepareTypeMatcher((ICompound)obj.ReplaceClause.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.RenameClause.HasValue ?  PrepareTypeMatcher((ICompound)obj.RenameClause.Value, ctxt) : null));
        }

        /// <summary>
        /// Both the accessed expression and the member name are required compound children.
        /// </summary>
        public virtual IMatcher PrepareSemiStructuredAccessExpressionMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfSemiStructuredAccessExpression obj = (SfSemiStructuredAccessExpression)xP;
            return Factory.CreateSfSemiStructuredAccessExpressionMatcher (PrepareTypeMatcher ((ICompound)obj.Expression, ctxt), PrepareTypeMatcher ((ICompound)obj.MemberName, ctxt));
        }

        /// <summary>
        /// A spread wraps exactly one required expression.
        /// </summary>
        public virtual IMatcher PrepareSpreadExpressionMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfSpreadExpression obj = (SfSpreadExpression)xP;
            return Factory.CreateSfSpreadExpressionMatcher (PrepareTypeMatcher ((ICompound)obj.Expression, ctxt));
        }

        /// <summary>
        /// The value expression and its interval qualifier are both required compounds.
        /// </summary>
        public virtual IMatcher PrepareValueExpressionIntervalMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfValueExpressionInterval obj = (SfValueExpressionInterval)xP;
            return Factory.CreateSfValueExpressionIntervalMatcher (PrepareTypeMatcher ((ICompound)obj.ValueExpressionPrimary, ctxt), PrepareTypeMatcher ((ICompound)obj.IntervalQualifier, ctxt));
        }

        /// <summary>
        /// The size carries only its precision as a compound child.
        /// </summary>
        public virtual IMatcher PrepareDataTypeSizeMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfDataTypeSize obj = (SfDataTypeSize)xP;
            return Factory.CreateSfDataTypeSizeMatcher (PrepareTypeMatcher ((ICompound)obj.Precision, ctxt));
        }

        /// <summary>
        /// The LTRIM source is required; the comma atom and the trim-character compound are
        /// optional and prepared separately, so a one-argument LTRIM passes null for both, and
        /// nothing here forces the two to appear together.
        /// </summary>
        public virtual IMatcher PrepareLtrimMatcher (ICompound xP, IPrepareContext ctxt)
        {
            SfLtrim obj = (SfLtrim)xP;
            return Factory.CreateSfLtrimMatcher (PrepareTypeMatcher ((ICompound)obj.Source, ctxt), PrepareOptionTypeMatcher (false, obj.Comma.HasValue ?  PrepareAtomValueMatcher((Atom)obj.Comma.Value, ctxt) : null), PrepareOptionTypeMatcher (true, obj.Character.HasValue ?  PrepareTypeMatcher((ICompound)obj.Character.Value, ctxt) : null));
        }
    }
}
