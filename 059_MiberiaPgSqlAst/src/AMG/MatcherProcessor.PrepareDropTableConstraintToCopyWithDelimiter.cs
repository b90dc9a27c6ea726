/*
 * Converts PostgreSQL-specific AST nodes into matcher objects, one virtual method per node type in
 * this part of the partial MatcherProcessor. Each method takes a generic ICompound and casts it to
 * its concrete node class. It then turns the fields it reads into sub-matchers with the inherited
 * helpers: PrepareTypeMatcher for compound children, PrepareAtomValueMatcher for atoms,
 * PrepareCompoundSequenceTypeMatcher for lists, PrepareOptionTypeMatcher for nullable fields and
 * PrepareChoiceTypeMatcher for two-way alternatives. The sub-matchers go to the matching Factory
 * method, so the matcher tree mirrors the node's structure, and the same ctxt is passed to every
 * helper call.
 */
using Ast = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Builds the matcher from three parts in order: optional IfExists, the ConstraintName
        /// sequence and optional DropBehavior. Each optional uses the same shape. If the nullable
        /// field HasValue, its value becomes a compound matcher; otherwise null is passed.
        /// PrepareOptionTypeMatcher then wraps either result with the flag true. Example: with
        /// IfExists absent and DropBehavior present, the first argument is
        /// PrepareOptionTypeMatcher(true, null) and the last is PrepareOptionTypeMatcher(true,
        /// matcher of DropBehavior).
        /// </summary>
        public virtual IMatcher PrepareDropTableConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException when the node is not a
            // PgDropTableConstraintDefinition. The same holds for the cast at the top of every
            // method here, so a node must reach the method for its own type.
            PgDropTableConstraintDefinition localXP = (PgDropTableConstraintDefinition)xP;
            // Factory arguments are positional, so their order must match the factory method's
            // parameters. C# evaluates them left to right, so the children are prepared in source
            // order, all with the same ctxt.
            return Factory.CreatePgDropTableConstraintDefinitionMatcher(
                PrepareOptionTypeMatcher(true,
                    ((localXP.IfExists).HasValue ? PrepareTypeMatcher(((localXP.IfExists).Value) as ICompound, ctxt) : null)),
                PrepareCompoundSequenceTypeMatcher(localXP.ConstraintName, ctxt),
                PrepareOptionTypeMatcher(true, ((localXP.DropBehavior).HasValue ? PrepareTypeMatcher(((localXP.DropBehavior).Value) as ICompound, ctxt) : null))
                );
        }
        /// <summary>
        /// EnableDisable is a required atom matched by value, and ReplicaAlways is an optional
        /// atom. Throughout this file the option flag is false wherever the wrapped matcher comes
        /// from PrepareAtomValueMatcher and true wherever it comes from PrepareTypeMatcher; this
        /// method is an atom case.
        /// </summary>
        public virtual IMatcher PrepareEnableDisableReplicaAlwaysMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgEnableDisableReplicaAlways localXP = (PgEnableDisableReplicaAlways)xP;
            return Factory.CreatePgEnableDisableReplicaAlwaysMatcher(
                PrepareAtomValueMatcher(localXP.EnableDisable, ctxt),
                PrepareOptionTypeMatcher(false,
                    ((localXP.ReplicaAlways).HasValue ? PrepareAtomValueMatcher(((localXP.ReplicaAlways).Value), ctxt) : null))
                );
        }
        /// <summary>
        /// The owner is a two-way choice. Kind is cast to int and passed together with the matcher
        /// for the selected branch only. Kind 1 prepares Value1 as a compound; any other Kind
        /// prepares Value2 as an atom. Example: Kind 2 gives PrepareChoiceTypeMatcher(2, atom
        /// matcher of Value2).
        /// </summary>
        public virtual IMatcher PrepareOwnerToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgOwnerTo localXP = (PgOwnerTo)xP;
            return Factory.CreatePgOwnerToMatcher(
                PrepareChoiceTypeMatcher((int)localXP.Value.Kind, localXP.Value.Kind == 1 ? PrepareTypeMatcher(localXP.Value.Value1, ctxt) : PrepareAtomValueMatcher(localXP.Value.Value2, ctxt))
                );
        }
        /// <summary>
        /// Single-child wrapper: Value is prepared recursively as a compound and passed to the
        /// factory.
        /// </summary>
        public virtual IMatcher PrepareOwnerToOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgOwnerToOption localXP = (PgOwnerToOption)xP;
            return Factory.CreatePgOwnerToOptionMatcher(
                PrepareTypeMatcher(localXP.Value, ctxt)
                );
        }
        /// <summary>
        /// The one child here is NewName, a compound.
        /// </summary>
        public virtual IMatcher PrepareRenameToOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgRenameToOption localXP = (PgRenameToOption)xP;
            return Factory.CreatePgRenameToOptionMatcher(
                PrepareTypeMatcher(localXP.NewName, ctxt)
                );
        }
        /// <summary>
        /// Same choice shape as PrepareOwnerToMatcher, but the branch kinds are reversed. Kind 1
        /// selects the atom Value1 and any other Kind selects the compound Value2. When copying a
        /// choice conditional between methods, check which branch holds the atom.
        /// </summary>
        public virtual IMatcher PrepareResetOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgResetOption localXP = (PgResetOption)xP;
            return Factory.CreatePgResetOptionMatcher(
                PrepareChoiceTypeMatcher((int)localXP.Value.Kind, localXP.Value.Kind == 1 ? PrepareAtomValueMatcher(localXP.Value.Value1, ctxt) : PrepareTypeMatcher(localXP.Value.Value2, ctxt))
                );
        }
        /// <summary>
        /// Reads NewName, unlike PrepareSetSchemaOptionMatcher below, which reads Value.
        /// </summary>
        public virtual IMatcher PrepareSetSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgSetSchema localXP = (PgSetSchema)xP;
            return Factory.CreatePgSetSchemaMatcher(
                PrepareTypeMatcher(localXP.NewName, ctxt)
                );
        }
        public virtual IMatcher PrepareSetSchemaOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgSetSchemaOption localXP = (PgSetSchemaOption)xP;
            return Factory.CreatePgSetSchemaOptionMatcher(
                PrepareTypeMatcher(localXP.Value, ctxt)
                );
        }
        /// <summary>
        /// Three parts: optional IfNotExists, required Expression and optional
        /// AfterOrBeforeStatement. Both optionals are compound and use flag true. An absent field
        /// becomes a null inner matcher rather than being dropped, so the factory always receives
        /// three arguments.
        /// </summary>
        public virtual IMatcher PrepareAddValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAddValue localXP = (PgAddValue)xP;
            return Factory.CreatePgAddValueMatcher(
                PrepareOptionTypeMatcher(true,
                    ((localXP.IfNotExists).HasValue ? PrepareTypeMatcher(((localXP.IfNotExists).Value) as ICompound, ctxt) : null)),
                PrepareTypeMatcher(localXP.Expression, ctxt),
                PrepareOptionTypeMatcher(true,
                    (localXP.AfterOrBeforeStatement.HasValue ? PrepareTypeMatcher((localXP.AfterOrBeforeStatement.Value), ctxt) : null))
                );
        }
        /// <summary>
        /// The AfterOrBefore keyword is matched as an atom value, then Expression as a compound.
        /// </summary>
        public virtual IMatcher PrepareAfterOrBeforeStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAfterOrBeforeStatement localXP = (PgAfterOrBeforeStatement)xP;
            return Factory.CreatePgAfterOrBeforeStatementMatcher(
                PrepareAtomValueMatcher(localXP.AfterOrBefore, ctxt),
                PrepareTypeMatcher(localXP.Expression, ctxt)
                );
        }
        /// <summary>
        /// Five parts in fixed order: Name, optional SetData, TypeSpecification, optional Collate
        /// and optional CascadeOrRestrict. SetData and Collate are compound optionals with flag
        /// true, and CascadeOrRestrict is an atom optional with flag false. Reordering the
        /// arguments would pair matchers with the wrong parameters and flags.
        /// </summary>
        public virtual IMatcher PrepareAlterAttributeElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterAttributeElement localXP = (PgAlterAttributeElement)xP;
            return Factory.CreatePgAlterAttributeElementMatcher(
                PrepareTypeMatcher(localXP.Name, ctxt),
                PrepareOptionTypeMatcher(true,
                    (localXP.SetData.HasValue ? PrepareTypeMatcher((localXP.SetData.Value), ctxt) : null)),
                PrepareTypeMatcher(localXP.TypeSpecification, ctxt),
                PrepareOptionTypeMatcher(true,
                    (localXP.Collate.HasValue ? PrepareTypeMatcher((localXP.Collate.Value), ctxt) : null)),
                PrepareOptionTypeMatcher(false,
                    (localXP.CascadeOrRestrict.HasValue ? PrepareAtomValueMatcher((localXP.CascadeOrRestrict.Value), ctxt) : null))
                );
        }
        /// <summary>
        /// OldName and NewName are both compounds and are passed in that order, followed by the
        /// optional CascadeOrRestrict atom.
        /// </summary>
        public virtual IMatcher PrepareRenameAttributeToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgRenameAttributeTo localXP = (PgRenameAttributeTo)xP;
            return Factory.CreatePgRenameAttributeToMatcher(
                PrepareTypeMatcher(localXP.OldName, ctxt),
                PrepareTypeMatcher(localXP.NewName, ctxt),
                PrepareOptionTypeMatcher(false,
                    (localXP.CascadeOrRestrict.HasValue ? PrepareAtomValueMatcher((localXP.CascadeOrRestrict.Value), ctxt) : null))
                );
        }
        /// <summary>
        /// Two required compounds: OldExpression first, then NewExpression.
        /// </summary>
        public virtual IMatcher PrepareRenameValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgRenameValue localXP = (PgRenameValue)xP;
            return Factory.CreatePgRenameValueMatcher(
                PrepareTypeMatcher(localXP.OldExpression, ctxt),
                PrepareTypeMatcher(localXP.NewExpression, ctxt)
                );
        }
        /// <summary>
        /// Column is an optional atom placed before the required ColumnName and SetOrDrop
        /// compounds; when absent, the factory still gets an option matcher with a null inner
        /// value.
        /// </summary>
        public virtual IMatcher PrepareAlterViewAlterColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterViewAlterColumn localXP = (PgAlterViewAlterColumn)xP;
            return Factory.CreatePgAlterViewAlterColumnMatcher(
                PrepareOptionTypeMatcher(false,
                    (localXP.Column.HasValue ? PrepareAtomValueMatcher((localXP.Column.Value), ctxt) : null)),
                PrepareTypeMatcher(localXP.ColumnName, ctxt),
                PrepareTypeMatcher(localXP.SetOrDrop, ctxt)
                );
        }
        /// <summary>
        /// This and the next five view alterations each wrap exactly one compound field. Only the
        /// field read and the factory called differ.
        /// </summary>
        public virtual IMatcher PrepareAlterViewAlterColumnDropMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterViewAlterColumnDrop localXP = (PgAlterViewAlterColumnDrop)xP;
            return Factory.CreatePgAlterViewAlterColumnDropMatcher(
                PrepareTypeMatcher(localXP.DropDefault, ctxt)
                );
        }
        public virtual IMatcher PrepareAlterViewAlterColumnSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterViewAlterColumnSet localXP = (PgAlterViewAlterColumnSet)xP;
            return Factory.CreatePgAlterViewAlterColumnSetMatcher(
                PrepareTypeMatcher(localXP.SetDefault, ctxt)
                );
        }
        public virtual IMatcher PrepareAlterViewOwnerToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterViewOwnerTo localXP = (PgAlterViewOwnerTo)xP;
            return Factory.CreatePgAlterViewOwnerToMatcher(
                PrepareTypeMatcher(localXP.OwnerTo, ctxt)
                );
        }
        public virtual IMatcher PrepareAlterViewRenameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterViewRename localXP = (PgAlterViewRename)xP;
            return Factory.CreatePgAlterViewRenameMatcher(
                PrepareTypeMatcher(localXP.AlterRename, ctxt)
                );
        }
        public virtual IMatcher PrepareAlterViewSetResetExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterViewSetResetExpression localXP = (PgAlterViewSetResetExpression)xP;
            return Factory.CreatePgAlterViewSetResetExpressionMatcher(
                PrepareTypeMatcher(localXP.SetResetExpr, ctxt)
                );
        }
        public virtual IMatcher PrepareAlterViewSetSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAlterViewSetSchema localXP = (PgAlterViewSetSchema)xP;
            return Factory.CreatePgAlterViewSetSchemaMatcher(
                PrepareTypeMatcher(localXP.SetSchema, ctxt)
                );
        }
        /// <summary>
        /// Keyword-only node: the factory takes no arguments. The cast still checks the node type
        /// before the parameterless matcher is built.
        /// </summary>
        public virtual IMatcher PrepareAnalyzeSkipLockedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAnalyzeSkipLocked localXP = (PgAnalyzeSkipLocked)xP;
            return Factory.CreatePgAnalyzeSkipLockedMatcher();
        }
        /// <summary>
        /// Options is a list, handed whole to PrepareCompoundSequenceTypeMatcher rather than
        /// prepared element by element here.
        /// </summary>
        public virtual IMatcher PrepareAnalyzeSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAnalyzeSpecification localXP = (PgAnalyzeSpecification)xP;
            return Factory.CreatePgAnalyzeSpecificationMatcher(
                PrepareCompoundSequenceTypeMatcher(localXP.Options, ctxt)
                );
        }
        /// <summary>
        /// The Analyze keyword atom comes first, followed by two sequences in order:
        /// AnalyzeOptions, then TableColumn.
        /// </summary>
        public virtual IMatcher PrepareAnalyzeStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAnalyzeStatement localXP = (PgAnalyzeStatement)xP;
            return Factory.CreatePgAnalyzeStatementMatcher(
                PrepareAtomValueMatcher(localXP.Analyze, ctxt),
                PrepareCompoundSequenceTypeMatcher(localXP.AnalyzeOptions, ctxt),
                PrepareCompoundSequenceTypeMatcher(localXP.TableColumn, ctxt)
                );
        }
        /// <summary>
        /// Name is required; ColumnNameList is an optional compound, so it uses flag true and null
        /// when absent.
        /// </summary>
        public virtual IMatcher PrepareAnalyzeTableColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAnalyzeTableColumn localXP = (PgAnalyzeTableColumn)xP;
            return Factory.CreatePgAnalyzeTableColumnMatcher(
                PrepareTypeMatcher(localXP.Name, ctxt),
                PrepareOptionTypeMatcher(true,
                    (localXP.ColumnNameList.HasValue ? PrepareTypeMatcher((localXP.ColumnNameList.Value), ctxt) : null))
                );
        }
        /// <summary>
        /// No children, like PrepareAnalyzeSkipLockedMatcher.
        /// </summary>
        public virtual IMatcher PrepareAnalyzeVerboseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAnalyzeVerbose localXP = (PgAnalyzeVerbose)xP;
            return Factory.CreatePgAnalyzeVerboseMatcher();
        }
        /// <summary>
        /// Value is a single compound child.
        /// </summary>
        public virtual IMatcher PrepareAggregateSignatureAllMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateSignatureAll localXP = (PgAggregateSignatureAll)xP;
            return Factory.CreatePgAggregateSignatureAllMatcher(
                PrepareTypeMatcher(localXP.Value, ctxt)
                );
        }
        /// <summary>
        /// ArgType is a sequence of compounds.
        /// </summary>
        public virtual IMatcher PrepareAggregateSignatureArgTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateSignatureArgType localXP = (PgAggregateSignatureArgType)xP;
            return Factory.CreatePgAggregateSignatureArgTypeMatcher(
                PrepareCompoundSequenceTypeMatcher(localXP.ArgType, ctxt)
                );
        }
        /// <summary>
        /// Two sequences in order: ArgType, then OrderByArgType.
        /// </summary>
        public virtual IMatcher PrepareAggregateSignatureOrderByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateSignatureOrderBy localXP = (PgAggregateSignatureOrderBy)xP;
            return Factory.CreatePgAggregateSignatureOrderByMatcher(
                PrepareCompoundSequenceTypeMatcher(localXP.ArgType, ctxt),
                PrepareCompoundSequenceTypeMatcher(localXP.OrderByArgType, ctxt)
                );
        }
        /// <summary>
        /// Only ObjectName is prepared.
        /// </summary>
        public virtual IMatcher PrepareCommentOnAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnAccess localXP = (PgCommentOnAccess)xP;
            return Factory.CreatePgCommentOnAccessMatcher(
                PrepareTypeMatcher(localXP.ObjectName, ctxt)
                );
        }
        /// <summary>
        /// AggregateName and AggregateSignature are both compounds, passed in that order.
        /// </summary>
        public virtual IMatcher PrepareCommentOnAggregateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnAggregate localXP = (PgCommentOnAggregate)xP;
            return Factory.CreatePgCommentOnAggregateMatcher(
                PrepareTypeMatcher(localXP.AggregateName, ctxt),
                PrepareTypeMatcher(localXP.AggregateSignature, ctxt)
                );
        }
        /// <summary>
        /// CastNode is the single compound child.
        /// </summary>
        public virtual IMatcher PrepareCommentOnCastMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnCast localXP = (PgCommentOnCast)xP;
            return Factory.CreatePgCommentOnCastMatcher(
                PrepareTypeMatcher(localXP.CastNode, ctxt)
                );
        }
        /// <summary>
        /// ConstraintName is required, Domain is an optional atom with flag false, and Target is
        /// required. The optional sits between the two required parts, so argument positions
        /// matter.
        /// </summary>
        public virtual IMatcher PrepareCommentOnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnConstraint localXP = (PgCommentOnConstraint)xP;
            return Factory.CreatePgCommentOnConstraintMatcher(
                PrepareTypeMatcher(localXP.ConstraintName, ctxt),
                PrepareOptionTypeMatcher(false,
                    (localXP.Domain.HasValue ? PrepareAtomValueMatcher((localXP.Domain.Value), ctxt) : null)),
                PrepareTypeMatcher(localXP.Target, ctxt)
                );
        }
        /// <summary>
        /// Only ObjectName is prepared.
        /// </summary>
        public virtual IMatcher PrepareCommentOnEventMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnEvent localXP = (PgCommentOnEvent)xP;
            return Factory.CreatePgCommentOnEventMatcher(
                PrepareTypeMatcher(localXP.ObjectName, ctxt)
                );
        }
        /// <summary>
        /// Keyword is a required atom and Wrapper an optional atom, both matched by value, followed
        /// by the compound ObjectName.
        /// </summary>
        public virtual IMatcher PrepareCommentOnForeignMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnForeign localXP = (PgCommentOnForeign)xP;
            return Factory.CreatePgCommentOnForeignMatcher(
                PrepareAtomValueMatcher(localXP.Keyword, ctxt),
                PrepareOptionTypeMatcher(false,
                    (localXP.Wrapper.HasValue ? PrepareAtomValueMatcher((localXP.Wrapper.Value), ctxt) : null)),
                PrepareTypeMatcher(localXP.ObjectName, ctxt)
                );
        }
        /// <summary>
        /// Procedural is an optional atom with flag false, ahead of the required ObjectName.
        /// </summary>
        public virtual IMatcher PrepareCommentOnLanguageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnLanguage localXP = (PgCommentOnLanguage)xP;
            return Factory.CreatePgCommentOnLanguageMatcher(
                PrepareOptionTypeMatcher(false,
                    (localXP.Procedural.HasValue ? PrepareAtomValueMatcher((localXP.Procedural.Value), ctxt) : null)),
                PrepareTypeMatcher(localXP.ObjectName, ctxt)
                );
        }
        /// <summary>
        /// LargeObjectOID is matched as an atom value, not as a compound node.
        /// </summary>
        public virtual IMatcher PrepareCommentOnLargeObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnLargeObject localXP = (PgCommentOnLargeObject)xP;
            return Factory.CreatePgCommentOnLargeObjectMatcher(
                PrepareAtomValueMatcher(localXP.LargeObjectOID, ctxt)
                );
        }
        /// <summary>
        /// Keyword atom, then ObjectName compound.
        /// </summary>
        public virtual IMatcher PrepareCommentOnObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnObject localXP = (PgCommentOnObject)xP;
            return Factory.CreatePgCommentOnObjectMatcher(
                PrepareAtomValueMatcher(localXP.Keyword, ctxt),
                PrepareTypeMatcher(localXP.ObjectName, ctxt)
                );
        }
        /// <summary>
        /// Keyword atom, then two compounds: ObjectName and TableName.
        /// </summary>
        public virtual IMatcher PrepareCommentOnObjectOnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnObjectOn localXP = (PgCommentOnObjectOn)xP;
            return Factory.CreatePgCommentOnObjectOnMatcher(
                PrepareAtomValueMatcher(localXP.Keyword, ctxt),
                PrepareTypeMatcher(localXP.ObjectName, ctxt),
                PrepareTypeMatcher(localXP.TableName, ctxt)
                );
        }
        /// <summary>
        /// No children; the factory is called without arguments.
        /// </summary>
        public virtual IMatcher PrepareCommentOnOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnOperator localXP = (PgCommentOnOperator)xP;
            return Factory.CreatePgCommentOnOperatorMatcher();
        }
        /// <summary>
        /// Three independent choices, each prepared the same way: Kind 1 selects a compound Value1
        /// and any other Kind an atom Value2. Example: ObjectName.Kind 1, TypeOrNone.Kind 1 and
        /// TypeOrNone2.Kind 2 give choice(1, compound), choice(1, compound) and choice(2, atom), in
        /// that order.
        /// </summary>
        public virtual IMatcher PrepareCommentOnOperatorFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnOperatorFunction localXP = (PgCommentOnOperatorFunction)xP;
            return Factory.CreatePgCommentOnOperatorFunctionMatcher(
                PrepareChoiceTypeMatcher((int)localXP.ObjectName.Kind, localXP.ObjectName.Kind == 1 ? PrepareTypeMatcher(localXP.ObjectName.Value1, ctxt) : PrepareAtomValueMatcher(localXP.ObjectName.Value2, ctxt)),
                PrepareChoiceTypeMatcher((int)localXP.TypeOrNone.Kind, localXP.TypeOrNone.Kind == 1 ? PrepareTypeMatcher(localXP.TypeOrNone.Value1, ctxt) : PrepareAtomValueMatcher(localXP.TypeOrNone.Value2, ctxt)),
                PrepareChoiceTypeMatcher((int)localXP.TypeOrNone2.Kind, localXP.TypeOrNone2.Kind == 1 ? PrepareTypeMatcher(localXP.TypeOrNone2.Value1, ctxt) : PrepareAtomValueMatcher(localXP.TypeOrNone2.Value2, ctxt))
                );
        }
        /// <summary>
        /// Keyword atom, then ObjectName and IndexMethod compounds.
        /// </summary>
        public virtual IMatcher PrepareCommentOnOperatorUsingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnOperatorUsing localXP = (PgCommentOnOperatorUsing)xP;
            return Factory.CreatePgCommentOnOperatorUsingMatcher(
                PrepareAtomValueMatcher(localXP.Keyword, ctxt),
                PrepareTypeMatcher(localXP.ObjectName, ctxt),
                PrepareTypeMatcher(localXP.IndexMethod, ctxt)
                );
        }
        /// <summary>
        /// Keyword atom and ObjectName compound, the same shape as PrepareCommentOnObjectMatcher.
        /// </summary>
        public virtual IMatcher PrepareCommentOnTextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnText localXP = (PgCommentOnText)xP;
            return Factory.CreatePgCommentOnTextMatcher(
                PrepareAtomValueMatcher(localXP.Keyword, ctxt),
                PrepareTypeMatcher(localXP.ObjectName, ctxt)
                );
        }
        /// <summary>
        /// TypeName and LangName are compounds, passed in that order.
        /// </summary>
        public virtual IMatcher PrepareCommentOnTransformMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCommentOnTransform localXP = (PgCommentOnTransform)xP;
            return Factory.CreatePgCommentOnTransformMatcher(
                PrepareTypeMatcher(localXP.TypeName, ctxt),
                PrepareTypeMatcher(localXP.LangName, ctxt)
                );
        }
        /// <summary>
        /// ColumnList here is a plain compound; the quote variant below wraps it in a choice.
        /// </summary>
        public virtual IMatcher PrepareCopyCsvForceNotNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyCsvForceNotNull localXP = (PgCopyCsvForceNotNull)xP;
            return Factory.CreatePgCopyCsvForceNotNullMatcher(
                PrepareTypeMatcher(localXP.ColumnList, ctxt)
                );
        }
        /// <summary>
        /// Choice with Kind 1 selecting the atom Value1 and any other Kind selecting the compound
        /// Value2, the reverse of PrepareOwnerToMatcher.
        /// </summary>
        public virtual IMatcher PrepareCopyCsvForceQuoteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyCsvForceQuote localXP = (PgCopyCsvForceQuote)xP;
            return Factory.CreatePgCopyCsvForceQuoteMatcher(
                PrepareChoiceTypeMatcher((int)localXP.ColumnList.Kind, localXP.ColumnList.Kind == 1 ? PrepareAtomValueMatcher(localXP.ColumnList.Value1, ctxt) : PrepareTypeMatcher(localXP.ColumnList.Value2, ctxt))
                );
        }
        /// <summary>
        /// Command is the single compound child.
        /// </summary>
        public virtual IMatcher PrepareCopyFromProgramMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyFromProgram localXP = (PgCopyFromProgram)xP;
            return Factory.CreatePgCopyFromProgramMatcher(
                PrepareTypeMatcher(localXP.Command, ctxt)
                );
        }
        /// <summary>
        /// No children; only the node type is checked by the cast.
        /// </summary>
        public virtual IMatcher PrepareCopyFromStdinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyFromStdin localXP = (PgCopyFromStdin)xP;
            return Factory.CreatePgCopyFromStdinMatcher();
        }
        /// <summary>
        /// No children, like PrepareCopyFromStdinMatcher.
        /// </summary>
        public virtual IMatcher PrepareCopyFromStdoutMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyFromStdout localXP = (PgCopyFromStdout)xP;
            return Factory.CreatePgCopyFromStdoutMatcher();
        }
        /// <summary>
        /// Aas is an optional atom with flag false, placed before the required compound
        /// DelimiterExpr. When Aas is absent, the first argument is PrepareOptionTypeMatcher(false,
        /// null).
        /// </summary>
        public virtual IMatcher PrepareCopyWithDelimiterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithDelimiter localXP = (PgCopyWithDelimiter)xP;
            return Factory.CreatePgCopyWithDelimiterMatcher(
                PrepareOptionTypeMatcher(false,
                    (localXP.Aas.HasValue ? PrepareAtomValueMatcher((localXP.Aas.Value), ctxt) : null)),
                PrepareTypeMatcher(localXP.DelimiterExpr, ctxt)
                );
        }
    }
}
