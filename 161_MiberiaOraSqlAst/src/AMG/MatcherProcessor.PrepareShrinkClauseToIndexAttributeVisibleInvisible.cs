/*
 * Turns parsed Oracle SQL syntax-tree nodes into matcher objects, one virtual method per node
 * type. Each method receives a generic compound node and the prepare context, and casts the node
 * to its concrete type. It then converts every child into a child matcher and passes these in
 * order to the Factory create method for that node type. Atom children go through
 * PrepareAtomValueMatcher, compound children through PrepareTypeMatcher, optional children through
 * PrepareOptionTypeMatcher, lists through PrepareCompoundSequenceTypeMatcher, and two-way
 * alternatives through PrepareChoiceTypeMatcher. The context is handed unchanged to every helper,
 * and the only other member used is Factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
		: BaseMatcherProcessor
	{

			/// <summary>
			/// Two optional atom flags, Compact then Cascade. When a flag is absent, null goes to
			/// PrepareOptionTypeMatcher, so the option slot is still built but empty. For example,
			/// a node with Compact set and Cascade unset yields option(atom matcher) followed by
			/// option(null).
			/// </summary>
			public virtual IMatcher
			PrepareShrinkClauseMatcher(ICompound xP, IPrepareContext ctxt)   //OraShrinkClause
			{
			// The cast throws InvalidCastException if the caller passes a node of another type, so
			// each method relies on being dispatched with its own node type.
			var astNode = (OraShrinkClause)xP;
			// Arguments are positional, so their order must match the parameters of
			// CreateOraShrinkClauseMatcher.
			return Factory.CreateOraShrinkClauseMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Compact.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Compact.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(false, 
					astNode.Cascade.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Cascade.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// One required compound child. NameList is cast to ICompound because
			/// PrepareTypeMatcher takes that interface.
			/// </summary>
			public virtual IMatcher
			PrepareUniqueWithNameListMatcher(ICompound xP, IPrepareContext ctxt)   //OraUniqueWithNameList
			{
			var astNode = (OraUniqueWithNameList)xP;
			return Factory.CreateOraUniqueWithNameListMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.NameList, ctxt)
				);
			}

			/// <summary>
			/// Three independent optional atoms, Update, Invalidate and Global, each wrapped the
			/// same way. Reordering them here would hand the factory the wrong slot.
			/// </summary>
			public virtual IMatcher
			PrepareUpdateIndexClauseMatcher(ICompound xP, IPrepareContext ctxt)   //OraUpdateIndexClause
			{
			var astNode = (OraUpdateIndexClause)xP;
			return Factory.CreateOraUpdateIndexClauseMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Update.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Update.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(false, 
					astNode.Invalidate.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Invalidate.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(false, 
					astNode.Global.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Global.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The first argument of PrepareOptionTypeMatcher follows the child's kind throughout
			/// these methods. It is false when the optional holds an atom (Debug,
			/// CompileSpecification) and true when it holds a compound (ReuseSettings).
			/// </summary>
			public virtual IMatcher
			PrepareAlterCompileOptionMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterCompileOption
			{
			var astNode = (OraAlterCompileOption)xP;
			return Factory.CreateOraAlterCompileOptionMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Debug.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Debug.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(false, 
					astNode.CompileSpecification.HasValue ? PrepareAtomValueMatcher((Atom)astNode.CompileSpecification.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(true, 
					astNode.ReuseSettings.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.ReuseSettings.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The keyword is required, so it is passed straight to PrepareAtomValueMatcher with no
			/// HasValue check.
			/// </summary>
			public virtual IMatcher
			PrepareAlterEditionableOptionMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterEditionableOption
			{
			var astNode = (OraAlterEditionableOption)xP;
			return Factory.CreateOraAlterEditionableOptionMatcher(
				PrepareAtomValueMatcher((Atom)astNode.NonEditionable, ctxt)
				);
			}

			/// <summary>
			/// Like the editionable option, this builds one required keyword atom and nothing else.
			/// </summary>
			public virtual IMatcher
			PrepareAlterEnableDisableOptionMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterEnableDisableOption
			{
			var astNode = (OraAlterEnableDisableOption)xP;
			return Factory.CreateOraAlterEnableDisableOptionMatcher(
				PrepareAtomValueMatcher((Atom)astNode.EnableDisableKeyword, ctxt)
				);
			}

			/// <summary>
			/// Flags is cast to a sequence of compounds and converted as a whole, while the
			/// optional DependentHandling compound is flagged true.
			/// </summary>
			public virtual IMatcher
			PrepareAlterInstantiableOptionMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterInstantiableOption
			{
			var astNode = (OraAlterInstantiableOption)xP;
			return Factory.CreateOraAlterInstantiableOptionMatcher(
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)astNode.Flags, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.DependentHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.DependentHandling.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The optional Not atom comes before the required keyword. This is the same order in
			/// which the two factory arguments are supplied.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeInstantiableFlagMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeInstantiableFlag
			{
			var astNode = (OraAlterTypeInstantiableFlag)xP;
			return Factory.CreateOraAlterTypeInstantiableFlagMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Not.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Not.Value, ctxt) : null
					),
				PrepareAtomValueMatcher((Atom)astNode.FinalInstantiableKeyword, ctxt)
				);
			}

			/// <summary>
			/// A required keyword, then an optional Online atom (flag false), then an optional
			/// Invalidation compound (flag true).
			/// </summary>
			public virtual IMatcher
			PrepareAlterUsableUnusableOptionMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterUsableUnusableOption
			{
			var astNode = (OraAlterUsableUnusableOption)xP;
			return Factory.CreateOraAlterUsableUnusableOptionMatcher(
				PrepareAtomValueMatcher((Atom)astNode.Keyword, ctxt),
				PrepareOptionTypeMatcher(false, 
					astNode.Online.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Online.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(true, 
					astNode.Invalidation.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.Invalidation.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The factory receives no arguments, so this node contributes only its type. The cast
			/// still rejects a node of any other type.
			/// </summary>
			public virtual IMatcher
			PrepareReuseSettingsMatcher(ICompound xP, IPrepareContext ctxt)   //OraReuseSettings
			{
			var astNode = (OraReuseSettings)xP;
			return Factory.CreateOraReuseSettingsMatcher(
				);
			}

			/// <summary>
			/// The parentheses are kept as separate optional atom slots around the Attributes
			/// sequence. A list written with or without parentheses therefore produces different
			/// Lpar and Rpar options, while the attribute sequence stays the same.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeAddAttributeMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeAddAttribute
			{
			var astNode = (OraAlterTypeAddAttribute)xP;
			return Factory.CreateOraAlterTypeAddAttributeMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Lpar.Value, ctxt) : null
					),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)astNode.Attributes, ctxt),
				PrepareOptionTypeMatcher(false, 
					astNode.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Rpar.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(true, 
					astNode.DependentHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.DependentHandling.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The modifier sequence and the required MethodSpec compound come before the optional
			/// DependentHandling.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeAddMethodMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeAddMethod
			{
			var astNode = (OraAlterTypeAddMethod)xP;
			return Factory.CreateOraAlterTypeAddMethodMatcher(
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)astNode.Modifiers, ctxt),
				PrepareTypeMatcher(
					(ICompound)astNode.MethodSpec, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.DependentHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.DependentHandling.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// Both children are optional compounds, so both option calls use true. A node with
			/// neither child gives two empty options.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeCascadeClauseMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeCascadeClause
			{
			var astNode = (OraAlterTypeCascadeClause)xP;
			return Factory.CreateOraAlterTypeCascadeClauseMatcher(
				PrepareOptionTypeMatcher(true, 
					astNode.TableDataHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.TableDataHandling.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(true, 
					astNode.Exceptions.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.Exceptions.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// No children are passed to the factory.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeConvertToSubstitutableMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeConvertToSubstitutable
			{
			var astNode = (OraAlterTypeConvertToSubstitutable)xP;
			return Factory.CreateOraAlterTypeConvertToSubstitutableMatcher(
				);
			}

			/// <summary>
			/// The choice kind is passed as an int alongside the matcher for the active branch.
			/// When Kind equals ChoiceKind.Value1, Value1 is read as an atom. Any other kind falls
			/// to Value2, which is read as a compound. For example, a node whose Kind is Value1
			/// gives (int)Value1 plus an atom matcher.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeDependentHandlingMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeDependentHandling
			{
			var astNode = (OraAlterTypeDependentHandling)xP;
			return Factory.CreateOraAlterTypeDependentHandlingMatcher(
				PrepareChoiceTypeMatcher((int)astNode.Handling.Kind, 
					astNode.Handling.Kind == 
					ChoiceKind.Value1 ? 
						PrepareAtomValueMatcher((Atom)astNode.Handling.Value1, ctxt) :
						PrepareTypeMatcher(
						(ICompound)astNode.Handling.Value2, ctxt)
					)
				);
			}

			/// <summary>
			/// This has the same shape as the add-attribute case: optional Lpar, the attribute
			/// sequence, optional Rpar, and optional DependentHandling, in that order.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeDropAttributeMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeDropAttribute
			{
			var astNode = (OraAlterTypeDropAttribute)xP;
			return Factory.CreateOraAlterTypeDropAttributeMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Lpar.Value, ctxt) : null
					),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)astNode.Attributes, ctxt),
				PrepareOptionTypeMatcher(false, 
					astNode.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Rpar.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(true, 
					astNode.DependentHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.DependentHandling.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The required MethodSpec is followed by the optional DependentHandling compound.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeDropMethodMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeDropMethod
			{
			var astNode = (OraAlterTypeDropMethod)xP;
			return Factory.CreateOraAlterTypeDropMethodMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.MethodSpec, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.DependentHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.DependentHandling.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// An optional Force atom comes before the required TableName compound.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeExceptionsClauseMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeExceptionsClause
			{
			var astNode = (OraAlterTypeExceptionsClause)xP;
			return Factory.CreateOraAlterTypeExceptionsClauseMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Force.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Force.Value, ctxt) : null
					),
				PrepareTypeMatcher(
					(ICompound)astNode.TableName, ctxt)
				);
			}

			/// <summary>
			/// The only child is the optional Not atom, so an absent Not still yields one empty
			/// option slot.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeIncludingTableDataMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeIncludingTableData
			{
			var astNode = (OraAlterTypeIncludingTableData)xP;
			return Factory.CreateOraAlterTypeIncludingTableDataMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Not.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Not.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// This follows the same four-slot layout as adding or dropping attributes, so the
			/// three factory calls line up argument by argument.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeModifyAttributeMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeModifyAttribute
			{
			var astNode = (OraAlterTypeModifyAttribute)xP;
			return Factory.CreateOraAlterTypeModifyAttributeMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Lpar.Value, ctxt) : null
					),
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)astNode.Attributes, ctxt),
				PrepareOptionTypeMatcher(false, 
					astNode.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Rpar.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(true, 
					astNode.DependentHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.DependentHandling.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The required ElementType compound is followed by the optional DependentHandling
			/// compound.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeModifyElementTypeMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeModifyElementType
			{
			var astNode = (OraAlterTypeModifyElementType)xP;
			return Factory.CreateOraAlterTypeModifyElementTypeMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.ElementType, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.DependentHandling.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.DependentHandling.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// Both branches of this choice are compounds and both use PrepareTypeMatcher. Only the
			/// int kind passed first tells the two resulting matchers apart.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTypeTableDataHandlingMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTypeTableDataHandling
			{
			var astNode = (OraAlterTypeTableDataHandling)xP;
			return Factory.CreateOraAlterTypeTableDataHandlingMatcher(
				PrepareChoiceTypeMatcher((int)astNode.Handling.Kind, 
					astNode.Handling.Kind == 
					ChoiceKind.Value1 ? 
						PrepareTypeMatcher(
						(ICompound)astNode.Handling.Value1, ctxt) :
						PrepareTypeMatcher(
						(ICompound)astNode.Handling.Value2, ctxt)
					)
				);
			}

			/// <summary>
			/// Two required compounds, the function name and then the action.
			/// </summary>
			public virtual IMatcher
			PrepareAlterFunctionMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterFunction
			{
			var astNode = (OraAlterFunction)xP;
			return Factory.CreateOraAlterFunctionMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.FunctionName, ctxt),
				PrepareTypeMatcher(
					(ICompound)astNode.Action, ctxt)
				);
			}

			/// <summary>
			/// This uses the same name-then-action pattern as the function variant, here with
			/// PackageName.
			/// </summary>
			public virtual IMatcher
			PrepareAlterPackageMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterPackage
			{
			var astNode = (OraAlterPackage)xP;
			return Factory.CreateOraAlterPackageMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.PackageName, ctxt),
				PrepareTypeMatcher(
					(ICompound)astNode.Action, ctxt)
				);
			}

			/// <summary>
			/// This uses the same name-then-action pattern, here with TriggerName.
			/// </summary>
			public virtual IMatcher
			PrepareAlterTriggerMatcher(ICompound xP, IPrepareContext ctxt)   //OraAlterTrigger
			{
			var astNode = (OraAlterTrigger)xP;
			return Factory.CreateOraAlterTriggerMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.TriggerName, ctxt),
				PrepareTypeMatcher(
					(ICompound)astNode.Action, ctxt)
				);
			}

			/// <summary>
			/// One required compound child, ObjectName.
			/// </summary>
			public virtual IMatcher
			PrepareCommentOnAuditClauseMatcher(ICompound xP, IPrepareContext ctxt)   //OraCommentOnAuditClause
			{
			var astNode = (OraCommentOnAuditClause)xP;
			return Factory.CreateOraCommentOnAuditClauseMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.ObjectName, ctxt)
				);
			}

			/// <summary>
			/// The optional ConstraintName and optional ConstraintState enclose the required
			/// ReferencesClause. Both optionals are compounds, flagged true.
			/// </summary>
			public virtual IMatcher
			PrepareConstraintReferencesMatcher(ICompound xP, IPrepareContext ctxt)   //OraConstraintReferences
			{
			var astNode = (OraConstraintReferences)xP;
			return Factory.CreateOraConstraintReferencesMatcher(
				PrepareOptionTypeMatcher(true, 
					astNode.ConstraintName.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.ConstraintName.Value, ctxt) : null
					),
				PrepareTypeMatcher(
					(ICompound)astNode.ReferencesClause, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.ConstraintState.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.ConstraintState.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The required ScopeTableName compound is the only argument.
			/// </summary>
			public virtual IMatcher
			PrepareScopeIsMatcher(ICompound xP, IPrepareContext ctxt)   //OraScopeIs
			{
			var astNode = (OraScopeIs)xP;
			return Factory.CreateOraScopeIsMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.ScopeTableName, ctxt)
				);
			}

			/// <summary>
			/// No children reach the factory.
			/// </summary>
			public virtual IMatcher
			PrepareWithRowIDMatcher(ICompound xP, IPrepareContext ctxt)   //OraWithRowID
			{
			var astNode = (OraWithRowID)xP;
			return Factory.CreateOraWithRowIDMatcher(
				);
			}

			/// <summary>
			/// The required ColumnConstraint compound is followed by the optional State compound.
			/// </summary>
			public virtual IMatcher
			PrepareColumnInlineConstraintMatcher(ICompound xP, IPrepareContext ctxt)   //OraColumnInlineConstraint
			{
			var astNode = (OraColumnInlineConstraint)xP;
			return Factory.CreateOraColumnInlineConstraintMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.ColumnConstraint, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.State.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.State.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// The third slot differs from the second. The pre-check keyword is an atom, so its
			/// option uses false, while State is a compound and uses true.
			/// </summary>
			public virtual IMatcher
			PrepareColumnOutOfLineConstraintMatcher(ICompound xP, IPrepareContext ctxt)   //OraColumnOutOfLineConstraint
			{
			var astNode = (OraColumnOutOfLineConstraint)xP;
			return Factory.CreateOraColumnOutOfLineConstraintMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.Constraint, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.State.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.State.Value, ctxt) : null
					),
				PrepareOptionTypeMatcher(false, 
					astNode.PrechekOrNoPrecheck.HasValue ? PrepareAtomValueMatcher((Atom)astNode.PrechekOrNoPrecheck.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// This has the same optional-name, required-body, optional-state layout as the
			/// constraint-references node, with ReferentialConstraint as the body.
			/// </summary>
			public virtual IMatcher
			PrepareForeignKeyConstraintMatcher(ICompound xP, IPrepareContext ctxt)   //OraForeignKeyConstraint
			{
			var astNode = (OraForeignKeyConstraint)xP;
			return Factory.CreateOraForeignKeyConstraintMatcher(
				PrepareOptionTypeMatcher(true, 
					astNode.ConstraintName.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.ConstraintName.Value, ctxt) : null
					),
				PrepareTypeMatcher(
					(ICompound)astNode.ReferentialConstraint, ctxt),
				PrepareOptionTypeMatcher(true, 
					astNode.State.HasValue ? PrepareTypeMatcher(
					(ICompound)astNode.State.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// One required Identifier compound.
			/// </summary>
			public virtual IMatcher
			PrepareRefConstraintMatcher(ICompound xP, IPrepareContext ctxt)   //OraRefConstraint
			{
			var astNode = (OraRefConstraint)xP;
			return Factory.CreateOraRefConstraintMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.Identifier, ctxt)
				);
			}

			/// <summary>
			/// Two required compounds, Identifier then ScopeTable.
			/// </summary>
			public virtual IMatcher
			PrepareScopeForConstraintMatcher(ICompound xP, IPrepareContext ctxt)   //OraScopeForConstraint
			{
			var astNode = (OraScopeForConstraint)xP;
			return Factory.CreateOraScopeForConstraintMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.Identifier, ctxt),
				PrepareTypeMatcher(
					(ICompound)astNode.ScopeTable, ctxt)
				);
			}

			/// <summary>
			/// The whole Items list goes to PrepareCompoundSequenceTypeMatcher as one sequence
			/// rather than item by item.
			/// </summary>
			public virtual IMatcher
			PrepareConstraintStateMatcher(ICompound xP, IPrepareContext ctxt)   //OraConstraintState
			{
			var astNode = (OraConstraintState)xP;
			return Factory.CreateOraConstraintStateMatcher(
				PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)astNode.Items, ctxt)
				);
			}

			/// <summary>
			/// One required atom, the immediate-or-deferred keyword.
			/// </summary>
			public virtual IMatcher
			PrepareInitiallyMatcher(ICompound xP, IPrepareContext ctxt)   //OraInitially
			{
			var astNode = (OraInitially)xP;
			return Factory.CreateOraInitiallyMatcher(
				PrepareAtomValueMatcher((Atom)astNode.ImmediateOrDeferred, ctxt)
				);
			}

			/// <summary>
			/// The optional Not atom is the only child. The node is still built when Not is absent,
			/// with an empty option.
			/// </summary>
			public virtual IMatcher
			PrepareNotDeferrableMatcher(ICompound xP, IPrepareContext ctxt)   //OraNotDeferrable
			{
			var astNode = (OraNotDeferrable)xP;
			return Factory.CreateOraNotDeferrableMatcher(
				PrepareOptionTypeMatcher(false, 
					astNode.Not.HasValue ? PrepareAtomValueMatcher((Atom)astNode.Not.Value, ctxt) : null
					)
				);
			}

			/// <summary>
			/// One required enable-or-disable keyword atom.
			/// </summary>
			public virtual IMatcher
			PrepareConstraintStateEnableDisableMatcher(ICompound xP, IPrepareContext ctxt)   //OraConstraintStateEnableDisable
			{
			var astNode = (OraConstraintStateEnableDisable)xP;
			return Factory.CreateOraConstraintStateEnableDisableMatcher(
				PrepareAtomValueMatcher((Atom)astNode.EnableDisableKeyword, ctxt)
				);
			}

			/// <summary>
			/// The ExceptionClause compound is required and converted directly.
			/// </summary>
			public virtual IMatcher
			PrepareConstraintStateExceptionClauseMatcher(ICompound xP, IPrepareContext ctxt)   //OraConstraintStateExceptionClause
			{
			var astNode = (OraConstraintStateExceptionClause)xP;
			return Factory.CreateOraConstraintStateExceptionClauseMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.ExceptionClause, ctxt)
				);
			}

			/// <summary>
			/// One required rely-or-norely keyword atom.
			/// </summary>
			public virtual IMatcher
			PrepareConstraintStateRelyNoRelyMatcher(ICompound xP, IPrepareContext ctxt)   //OraConstraintStateRelyNoRely
			{
			var astNode = (OraConstraintStateRelyNoRely)xP;
			return Factory.CreateOraConstraintStateRelyNoRelyMatcher(
				PrepareAtomValueMatcher((Atom)astNode.RelyNorelyKeyword, ctxt)
				);
			}

			/// <summary>
			/// The UsingIndexClause compound is required and converted directly.
			/// </summary>
			public virtual IMatcher
			PrepareConstraintStateUsingIndexMatcher(ICompound xP, IPrepareContext ctxt)   //OraConstraintStateUsingIndex
			{
			var astNode = (OraConstraintStateUsingIndex)xP;
			return Factory.CreateOraConstraintStateUsingIndexMatcher(
				PrepareTypeMatcher(
					(ICompound)astNode.UsingIndexClause, ctxt)
				);
			}

			/// <summary>
			/// One required validate-or-novalidate keyword atom.
			/// </summary>
			public virtual IMatcher
			PrepareConstraintStateValidateNoValidateMatcher(ICompound xP, IPrepareContext ctxt)   //OraConstraintStateValidateNoValidate
			{
			var astNode = (OraConstraintStateValidateNoValidate)xP;
			return Factory.CreateOraConstraintStateValidateNoValidateMatcher(
				PrepareAtomValueMatcher((Atom)astNode.ValidateNoValidateKeyword, ctxt)
				);
			}

			/// <summary>
			/// The factory takes no arguments for this node.
			/// </summary>
			public virtual IMatcher
			PrepareIndexAttibuteOnlineMatcher(ICompound xP, IPrepareContext ctxt)   //OraIndexAttibuteOnline
			{
			var astNode = (OraIndexAttibuteOnline)xP;
			return Factory.CreateOraIndexAttibuteOnlineMatcher(
				);
			}

			/// <summary>
			/// The factory takes no arguments for this node.
			/// </summary>
			public virtual IMatcher
			PrepareIndexAttributeReverseMatcher(ICompound xP, IPrepareContext ctxt)   //OraIndexAttributeReverse
			{
			var astNode = (OraIndexAttributeReverse)xP;
			return Factory.CreateOraIndexAttributeReverseMatcher(
				);
			}

			/// <summary>
			/// One required atom holding the sort or nosort keyword.
			/// </summary>
			public virtual IMatcher
			PrepareIndexAttributeSortNoSortMatcher(ICompound xP, IPrepareContext ctxt)   //OraIndexAttributeSortNoSort
			{
			var astNode = (OraIndexAttributeSortNoSort)xP;
			return Factory.CreateOraIndexAttributeSortNoSortMatcher(
				PrepareAtomValueMatcher((Atom)astNode.SortNoSort, ctxt)
				);
			}

			/// <summary>
			/// In this choice Value1 is an atom and Value2 is a compound, the same branch rule as
			/// dependent handling. Any kind other than Value1 is treated as the compound case.
			/// </summary>
			public virtual IMatcher
			PrepareIndexAttributeTablespaceMatcher(ICompound xP, IPrepareContext ctxt)   //OraIndexAttributeTablespace
			{
			var astNode = (OraIndexAttributeTablespace)xP;
			return Factory.CreateOraIndexAttributeTablespaceMatcher(
				PrepareChoiceTypeMatcher((int)astNode.TablespaceNameOrDefault.Kind, 
					astNode.TablespaceNameOrDefault.Kind == 
					ChoiceKind.Value1 ? 
						PrepareAtomValueMatcher((Atom)astNode.TablespaceNameOrDefault.Value1, ctxt) :
						PrepareTypeMatcher(
						(ICompound)astNode.TablespaceNameOrDefault.Value2, ctxt)
					)
				);
			}

			/// <summary>
			/// One required atom for the visible-or-invisible keyword.
			/// </summary>
			public virtual IMatcher
			PrepareIndexAttributeVisibleInvisibleMatcher(ICompound xP, IPrepareContext ctxt)   //OraIndexAttributeVisibleInvisible
			{
			var astNode = (OraIndexAttributeVisibleInvisible)xP;
			return Factory.CreateOraIndexAttributeVisibleInvisibleMatcher(
				PrepareAtomValueMatcher((Atom)astNode.VisibleOrInvisible, ctxt)
				);
			}
	}


}
