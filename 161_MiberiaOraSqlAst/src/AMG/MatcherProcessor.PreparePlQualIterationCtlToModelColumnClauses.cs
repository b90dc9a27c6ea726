/*
 * Turns parsed syntax-tree nodes into matcher objects, with one method per node type. Each method
 * casts the incoming compound to its concrete node type, prepares a matcher for every child and
 * passes those matchers, in field order, to the matching Factory create method. Children go
 * through a few helpers: PrepareTypeMatcher for required compound children,
 * PrepareAtomValueMatcher for token values, PrepareCompoundSequenceTypeMatcher for repeated
 * children, PrepareOptionTypeMatcher for optional ones and PrepareChoiceTypeMatcher for two-way
 * alternatives. The same prepare context is passed into every nested call. Node types with no
 * children get a factory matcher built without arguments.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Every method is virtual, so a derived processor can replace the matcher built for a
        /// single node type and keep the rest.
        /// </summary>
        public virtual IMatcher PreparePlQualIterationCtlMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException if a node of another type is passed in,
            // so each method may only be reached with its own node type.
            var xe = (OraPlQualIterationCtl)xP;
            // An optional child's inner matcher is built only when HasValue is true; otherwise
            // null goes to PrepareOptionTypeMatcher and the child is never prepared. Throughout
            // this class the flag is false when the wrapped child is an atom value and true when
            // it is a compound. For example, with Reverse absent and both predicates present, the
            // arguments are option(false, null), the IterationControl matcher, option(true, While
            // matcher) and option(true, When matcher).
            return Factory.CreateOraPlQualIterationCtlMatcher(PrepareOptionTypeMatcher(false, xe.Reverse.HasValue ? PrepareAtomValueMatcher(xe.Reverse.Value, ctxt) : null), PrepareTypeMatcher(xe.IterationControl, ctxt), PrepareOptionTypeMatcher(true, xe.PredClauseWhile.HasValue ? PrepareTypeMatcher(xe.PredClauseWhile.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.PredClauseWhen.HasValue ? PrepareTypeMatcher(xe.PredClauseWhen.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlRepeatExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlRepeatExpr)xP;
            // C# evaluates arguments left to right, so the optional Repeat atom is prepared before
            // the required Expr.
            return Factory.CreateOraPlRepeatExprMatcher(PrepareOptionTypeMatcher(false, xe.Repeat.HasValue ? PrepareAtomValueMatcher(xe.Repeat.Value, ctxt) : null), PrepareTypeMatcher(xe.Expr, ctxt));
        }
        public virtual IMatcher PreparePlSteppedControlMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlSteppedControl)xP;
            // Both bounds are required. By and Step are wrapped separately, so a node with By but
            // no Step yields option(false, By atom) followed by option(true, null).
            return Factory.CreateOraPlSteppedControlMatcher(PrepareTypeMatcher(xe.LowerBound, ctxt), PrepareTypeMatcher(xe.UpperBound, ctxt), PrepareOptionTypeMatcher(false, xe.By.HasValue ? PrepareAtomValueMatcher(xe.By.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.Step.HasValue ? PrepareTypeMatcher(xe.Step.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlDeterministicClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // No children are read here; the cast only enforces the node type before the
            // argument-less factory call.
            var xe = (OraPlDeterministicClause)xP;
            return Factory.CreateOraPlDeterministicClauseMatcher();
        }
        public virtual IMatcher PreparePlParallelEnableClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlParallelEnableClause)xP;
            // Lpar, PartitionArg and Rpar are each checked on their own, so any of them may be
            // missing without changing how the others are prepared.
            return Factory.CreateOraPlParallelEnableClauseMatcher(PrepareOptionTypeMatcher(false, xe.Lpar.HasValue ? PrepareAtomValueMatcher(xe.Lpar.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.PartitionArg.HasValue ? PrepareTypeMatcher(xe.PartitionArg.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xe.Rpar.HasValue ? PrepareAtomValueMatcher(xe.Rpar.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlPartitionArgumentByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPartitionArgumentBy)xP;
            // Argument and Value are both required and are prepared in that order.
            return Factory.CreateOraPlPartitionArgumentByMatcher(PrepareTypeMatcher(xe.Argument, ctxt), PrepareTypeMatcher(xe.Value, ctxt));
        }
        public virtual IMatcher PreparePlPartitionArgumentByAnyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast is the only check; the returned matcher carries no child matchers.
            var xe = (OraPlPartitionArgumentByAny)xP;
            return Factory.CreateOraPlPartitionArgumentByAnyMatcher();
        }
        public virtual IMatcher PreparePlPartitionArgumentByHashRangeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPartitionArgumentByHashRange)xP;
            // Keyword is a required atom. Column is handed over as a whole sequence rather than
            // prepared element by element here. StreamingClause is optional.
            return Factory.CreateOraPlPartitionArgumentByHashRangeMatcher(PrepareAtomValueMatcher(xe.Keyword, ctxt), PrepareCompoundSequenceTypeMatcher(xe.Column, ctxt), PrepareOptionTypeMatcher(true, xe.StreamingClause.HasValue ? PrepareTypeMatcher(xe.StreamingClause.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlPartitionArgumentByValueColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPartitionArgumentByValueColumn)xP;
            // Only the single required Column child is prepared.
            return Factory.CreateOraPlPartitionArgumentByValueColumnMatcher(PrepareTypeMatcher(xe.Column, ctxt));
        }
        public virtual IMatcher PreparePlPipelinedClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPipelinedClause)xP;
            // Both children are optional, so a node with neither still passes two option matchers,
            // each built from null.
            return Factory.CreateOraPlPipelinedClauseMatcher(PrepareOptionTypeMatcher(true, xe.RowTablePolymorphic.HasValue ? PrepareTypeMatcher(xe.RowTablePolymorphic.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.UsingSchemaImplementation.HasValue ? PrepareTypeMatcher(xe.UsingSchemaImplementation.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlRowTablePolymorphicMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlRowTablePolymorphic)xP;
            // The required Keyword atom is the only child.
            return Factory.CreateOraPlRowTablePolymorphicMatcher(PrepareAtomValueMatcher(xe.Keyword, ctxt));
        }
        public virtual IMatcher PreparePlStreamingClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlStreamingClause)xP;
            // Uses one child of each helper kind, in order: the atom Keyword, the compound Expr
            // and the Column sequence.
            return Factory.CreateOraPlStreamingClauseMatcher(PrepareAtomValueMatcher(xe.Keyword, ctxt), PrepareTypeMatcher(xe.Expr, ctxt), PrepareCompoundSequenceTypeMatcher(xe.Column, ctxt));
        }
        public virtual IMatcher PreparePlUsingSchemaImplementationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlUsingSchemaImplementation)xP;
            // The single SchemaImplementation child is required.
            return Factory.CreateOraPlUsingSchemaImplementationMatcher(PrepareTypeMatcher(xe.SchemaImplementation, ctxt));
        }
        public virtual IMatcher PreparePlItemMemberErrorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlItemMemberError)xP;
            // The PlItemList child is prepared as an ordinary required compound.
            return Factory.CreateOraPlItemMemberErrorMatcher(PrepareTypeMatcher(xe.PlItemList, ctxt));
        }
        public virtual IMatcher PreparePlAssociateArrayIndexByClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlAssociateArrayIndexByClause)xP;
            // Only the DataType child is prepared.
            return Factory.CreateOraPlAssociateArrayIndexByClauseMatcher(PrepareTypeMatcher(xe.DataType, ctxt));
        }
        public virtual IMatcher PreparePlCollectionTypeDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlCollectionTypeDefinition)xP;
            // TypeName and DefinitionValue are required. The optional IndexByClause is prepared
            // only when it is present.
            return Factory.CreateOraPlCollectionTypeDefinitionMatcher(PrepareTypeMatcher(xe.TypeName, ctxt), PrepareTypeMatcher(xe.DefinitionValue, ctxt), PrepareOptionTypeMatcher(true, xe.IndexByClause.HasValue ? PrepareTypeMatcher(xe.IndexByClause.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlFieldDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlFieldDefinition)xP;
            // Field and DataType are required. NotNull and DefaultExpression are separate optional
            // compounds, so either may appear without the other.
            return Factory.CreateOraPlFieldDefinitionMatcher(PrepareTypeMatcher(xe.Field, ctxt), PrepareTypeMatcher(xe.DataType, ctxt), PrepareOptionTypeMatcher(true, xe.NotNull.HasValue ? PrepareTypeMatcher(xe.NotNull.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.DefaultExpression.HasValue ? PrepareTypeMatcher(xe.DefaultExpression.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlRecordTypeDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlRecordTypeDefinition)xP;
            // The FieldDefinition children go through the sequence helper as one unit after
            // TypeName.
            return Factory.CreateOraPlRecordTypeDefinitionMatcher(PrepareTypeMatcher(xe.TypeName, ctxt), PrepareCompoundSequenceTypeMatcher(xe.FieldDefinition, ctxt));
        }
        public virtual IMatcher PreparePlRefCursorTypeDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlRefCursorTypeDefinition)xP;
            // The Return keyword and ReturnType are independent optionals. A node with Return but
            // no ReturnType yields the name matcher, option(false, Return atom) and option(true,
            // null).
            return Factory.CreateOraPlRefCursorTypeDefinitionMatcher(PrepareTypeMatcher(xe.TypeName, ctxt), PrepareOptionTypeMatcher(false, xe.Return.HasValue ? PrepareAtomValueMatcher(xe.Return.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.ReturnType.HasValue ? PrepareTypeMatcher(xe.ReturnType.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlSubtypeDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlSubtypeDefinition)xP;
            // Five arguments are passed in declared order: TypeName, DataType, the optional
            // ConstraintOrCharacterSet, then the Not and Null atoms, each wrapped as its own
            // optional.
            return Factory.CreateOraPlSubtypeDefinitionMatcher(PrepareTypeMatcher(xe.TypeName, ctxt), PrepareTypeMatcher(xe.DataType, ctxt), PrepareOptionTypeMatcher(true, xe.ConstraintOrCharacterSet.HasValue ? PrepareTypeMatcher(xe.ConstraintOrCharacterSet.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xe.Not.HasValue ? PrepareAtomValueMatcher(xe.Not.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xe.Null.HasValue ? PrepareAtomValueMatcher(xe.Null.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlPragmaAutonomousTransactionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaAutonomousTransaction)xP;
            // No children are prepared; only the node type is checked by the cast.
            return Factory.CreateOraPlPragmaAutonomousTransactionMatcher();
        }
        public virtual IMatcher PreparePlPragmaCoverageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaCoverage)xP;
            return Factory.CreateOraPlPragmaCoverageMatcher(PrepareTypeMatcher(xe.PragmaArgument, ctxt));
        }
        public virtual IMatcher PreparePlPragmaDeprecateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaDeprecate)xP;
            // The Comma atom and the CharacterLiteral compound are wrapped separately, so either
            // can be absent.
            return Factory.CreateOraPlPragmaDeprecateMatcher(PrepareTypeMatcher(xe.PlsIdentifier, ctxt), PrepareOptionTypeMatcher(false, xe.Comma.HasValue ? PrepareAtomValueMatcher(xe.Comma.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.CharacterLiteral.HasValue ? PrepareTypeMatcher(xe.CharacterLiteral.Value, ctxt) : null));
        }
        public virtual IMatcher PreparePlPragmaExceptionInitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaExceptionInit)xP;
            // ExceptionName and ErrorCode are both required and are prepared in that order.
            return Factory.CreateOraPlPragmaExceptionInitMatcher(PrepareTypeMatcher(xe.ExceptionName, ctxt), PrepareTypeMatcher(xe.ErrorCode, ctxt));
        }
        public virtual IMatcher PreparePlPragmaInlineMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaInline)xP;
            // SubProgram and YesNo are both required compounds.
            return Factory.CreateOraPlPragmaInlineMatcher(PrepareTypeMatcher(xe.SubProgram, ctxt), PrepareTypeMatcher(xe.YesNo, ctxt));
        }
        public virtual IMatcher PreparePlPragmaRestrictReferencesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaRestrictReferences)xP;
            // The choice matcher receives the Kind cast to int together with the matcher of the
            // selected branch. Because the conditional operator evaluates only one side, only that
            // branch is prepared: Kind 1 gives (1, type matcher of Value1), and any other Kind,
            // for example 2, gives (2, atom matcher of Value2). Mode follows as a sequence.
            return Factory.CreateOraPlPragmaRestrictReferencesMatcher(PrepareChoiceTypeMatcher((int)xe.NameOrDefault.Kind, xe.NameOrDefault.Kind == 1 ? PrepareTypeMatcher(xe.NameOrDefault.Value1, ctxt) : PrepareAtomValueMatcher(xe.NameOrDefault.Value2, ctxt)), PrepareCompoundSequenceTypeMatcher(xe.Mode, ctxt));
        }
        public virtual IMatcher PreparePlPragmaSeriallyReusableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaSeriallyReusable)xP;
            // The cast is the only work before the argument-less factory call.
            return Factory.CreateOraPlPragmaSeriallyReusableMatcher();
        }
        public virtual IMatcher PreparePlPragmaSuppressesWarningMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaSuppressesWarning)xP;
            // Only PlsIdentifier is prepared.
            return Factory.CreateOraPlPragmaSuppressesWarningMatcher(PrepareTypeMatcher(xe.PlsIdentifier, ctxt));
        }
        public virtual IMatcher PreparePlPragmaUdfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraPlPragmaUdf)xP;
            // No child matchers are built for this node type.
            return Factory.CreateOraPlPragmaUdfMatcher();
        }
        public virtual IMatcher PrepareRestrictReferencePragmaModeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraRestrictReferencePragmaMode)xP;
            // Keyword is required; the trailing Comma is an optional atom prepared only when it is
            // present.
            return Factory.CreateOraRestrictReferencePragmaModeMatcher(PrepareAtomValueMatcher(xe.Keyword, ctxt), PrepareOptionTypeMatcher(false, xe.Comma.HasValue ? PrepareAtomValueMatcher(xe.Comma.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareQueryOrCapacityHighOrLowStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraQueryOrCapacityHighOrLowStatement)xP;
            // Keyword is required; KeywordLH is an optional atom.
            return Factory.CreateOraQueryOrCapacityHighOrLowStatementMatcher(PrepareAtomValueMatcher(xe.Keyword, ctxt), PrepareOptionTypeMatcher(false, xe.KeywordLH.HasValue ? PrepareAtomValueMatcher(xe.KeywordLH.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareReturningClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraReturningClause)xP;
            // Arguments are, in order: the Keyword atom, the ExprSequence sequence and the
            // required RetuningIntoClause, whose property name is used as spelled.
            return Factory.CreateOraReturningClauseMatcher(PrepareAtomValueMatcher(xe.Keyword, ctxt), PrepareCompoundSequenceTypeMatcher(xe.ExprSequence, ctxt), PrepareTypeMatcher(xe.RetuningIntoClause, ctxt));
        }
        public virtual IMatcher PrepareRowIdRangeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraRowIdRange)xP;
            // Only the cast runs before the factory builds a matcher without children.
            return Factory.CreateOraRowIdRangeMatcher();
        }
        public virtual IMatcher PrepareSampleClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraSampleClause)xP;
            // Block is an optional atom, SamplePercent is required and Seed is an optional
            // compound. A node with only SamplePercent passes option(false, null), the percent
            // matcher and option(true, null).
            return Factory.CreateOraSampleClauseMatcher(PrepareOptionTypeMatcher(false, xe.Block.HasValue ? PrepareAtomValueMatcher(xe.Block.Value, ctxt) : null), PrepareTypeMatcher(xe.SamplePercent, ctxt), PrepareOptionTypeMatcher(true, xe.Seed.HasValue ? PrepareTypeMatcher(xe.Seed.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareSavepointClauseOrForceStringMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraSavepointClauseOrForceString)xP;
            // Both alternatives are compounds, so both branches use PrepareTypeMatcher. Kind 1
            // selects Value1, and every other Kind selects Value2. Only the chosen branch is
            // prepared.
            return Factory.CreateOraSavepointClauseOrForceStringMatcher(PrepareChoiceTypeMatcher((int)xe.SavepointClauseOrForceString.Kind, xe.SavepointClauseOrForceString.Kind == 1 ? PrepareTypeMatcher(xe.SavepointClauseOrForceString.Value1, ctxt) : PrepareTypeMatcher(xe.SavepointClauseOrForceString.Value2, ctxt)));
        }
        public virtual IMatcher PrepareSeedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraSeed)xP;
            // SeedValue is the single required child.
            return Factory.CreateOraSeedMatcher(PrepareTypeMatcher(xe.SeedValue, ctxt));
        }
        public virtual IMatcher PrepareCellAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraCellAssignment)xP;
            // MeasureColumn is prepared first, then SequenceElements as one sequence.
            return Factory.CreateOraCellAssignmentMatcher(PrepareTypeMatcher(xe.MeasureColumn, ctxt), PrepareCompoundSequenceTypeMatcher(xe.SequenceElements, ctxt));
        }
        public virtual IMatcher PrepareCellAssignmentElementExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraCellAssignmentElementExpr)xP;
            // Only Expr is prepared.
            return Factory.CreateOraCellAssignmentElementExprMatcher(PrepareTypeMatcher(xe.Expr, ctxt));
        }
        public virtual IMatcher PrepareCellReferenceOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraCellReferenceOptions)xP;
            // All three children are optional and independent. With only Nav present the arguments
            // are option(false, null), option(false, Nav atom) and option(true, null).
            return Factory.CreateOraCellReferenceOptionsMatcher(PrepareOptionTypeMatcher(false, xe.IgnoreKeep.HasValue ? PrepareAtomValueMatcher(xe.IgnoreKeep.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xe.Nav.HasValue ? PrepareAtomValueMatcher(xe.Nav.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.CellUniqueOption.HasValue ? PrepareTypeMatcher(xe.CellUniqueOption.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareCellUniqueDimensionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraCellUniqueDimension)xP;
            // Only the cast runs; the matcher has no children.
            return Factory.CreateOraCellUniqueDimensionMatcher();
        }
        public virtual IMatcher PrepareCellUniqueOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraCellUniqueOption)xP;
            // The Mode child is required and prepared as a compound.
            return Factory.CreateOraCellUniqueOptionMatcher(PrepareTypeMatcher(xe.Mode, ctxt));
        }
        public virtual IMatcher PrepareCellUniqueSingleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraCellUniqueSingle)xP;
            // Only the cast runs; the matcher has no children.
            return Factory.CreateOraCellUniqueSingleMatcher();
        }
        public virtual IMatcher PrepareMainModelMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraMainModel)xP;
            // Main is an optional atom, and Name and CellReferenceOptions are optional compounds.
            // ModelColumnClauses and ModelRulesClause are always prepared, so both must be present
            // on the node.
            return Factory.CreateOraMainModelMatcher(PrepareOptionTypeMatcher(false, xe.Main.HasValue ? PrepareAtomValueMatcher(xe.Main.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.Name.HasValue ? PrepareTypeMatcher(xe.Name.Value, ctxt) : null), PrepareTypeMatcher(xe.ModelColumnClauses, ctxt), PrepareOptionTypeMatcher(true, xe.CellReferenceOptions.HasValue ? PrepareTypeMatcher(xe.CellReferenceOptions.Value, ctxt) : null), PrepareTypeMatcher(xe.ModelRulesClause, ctxt));
        }
        public virtual IMatcher PrepareModelClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraModelClause)xP;
            // The three optional clauses come before the required MainModel, and the factory
            // receives them in that order.
            return Factory.CreateOraModelClauseMatcher(PrepareOptionTypeMatcher(true, xe.CellReferenceOptions.HasValue ? PrepareTypeMatcher(xe.CellReferenceOptions.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.ReturnRowClause.HasValue ? PrepareTypeMatcher(xe.ReturnRowClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xe.ReferenceModel.HasValue ? PrepareTypeMatcher(xe.ReferenceModel.Value, ctxt) : null), PrepareTypeMatcher(xe.MainModel, ctxt));
        }
        public virtual IMatcher PrepareModelColumnClausesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xe = (OraModelColumnClauses)xP;
            // PartitionByExpr is optional; the parenthesized dimension and measure children are
            // required and follow it in that order.
            return Factory.CreateOraModelColumnClausesMatcher(PrepareOptionTypeMatcher(true, xe.PartitionByExpr.HasValue ? PrepareTypeMatcher(xe.PartitionByExpr.Value, ctxt) : null), PrepareTypeMatcher(xe.ParenthesizedDimensionExpr, ctxt), PrepareTypeMatcher(xe.ParenthesizedMeasureExpr, ctxt));
        }
    }
}
