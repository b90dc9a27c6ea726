/*
 * Turns one syntax node into a matcher per method. Each method casts the incoming ICompound to its
 * concrete Ora node type and prepares a child matcher for every property. It then passes those
 * children by name to the matching Factory.CreateOra...Matcher call. The helper used for each
 * child follows the property's shape: PrepareTypeMatcher for nested compounds,
 * PrepareAtomValueMatcher for atoms, PrepareCompoundSequenceTypeMatcher for lists,
 * PrepareOptionTypeMatcher for optional values and PrepareChoiceTypeMatcher for two-way
 * alternatives. The same ctxt is passed into every nested call. Every method is virtual, so a
 * subclass can replace the preparation of a single node kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast.AMG;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor: BaseMatcherProcessor {
              /// <summary>
              /// Prepares the matcher for a node whose only property, Item, is a two-way choice
              /// between two compound alternatives.
              /// </summary>
              public virtual IMatcher PrepareForExchangeOrSubqueryMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    // The cast throws InvalidCastException if xP is any other node type, so only
                    // OraForExchangeOrSubquery nodes may be routed here.
                    var that = (OraForExchangeOrSubquery)xP;
                              // Kind 1 selects Value1 and any other Kind selects Value2. For
                              // example, Kind 2 prepares only Value2, because the conditional
                              // operator evaluates a single branch. The Kind itself is also
                              // forwarded as an int, so the choice matcher gets both the branch
                              // number and that branch's matcher.
                              return Factory.CreateOraForExchangeOrSubqueryMatcher( ItemPropMatcher: this.PrepareChoiceTypeMatcher((int)(that.Item.Kind) , that.Item.Kind == 1 ? this.PrepareTypeMatcher((ICompound)(that.Item.Value1), ctxt) : this.PrepareTypeMatcher((ICompound)(that.Item.Value2), ctxt)));
                                    }

        /// <summary>
        /// Prepares an optional start, a property list and an optional exchange-or-subquery part,
        /// in that order.
        /// </summary>
        public virtual IMatcher PreparePhysicalAndTablePropertiesMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraPhysicalAndTableProperties)xP;
                              // When HasValue is false, a null inner matcher goes to
                              // PrepareOptionTypeMatcher, so an absent part still gets an option
                              // matcher rather than being left out. Across this file the leading
                              // flag is true where the optional content is a compound and false
                              // where it is an atom.
                              return Factory.CreateOraPhysicalAndTablePropertiesMatcher( PhysicalPropertiesStartPropMatcher: this.PrepareOptionTypeMatcher(true, that.PhysicalPropertiesStart.HasValue ? this.PrepareTypeMatcher((ICompound)(that.PhysicalPropertiesStart.Value), ctxt): null) , PropertiesPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Properties), ctxt) , ExchangeOrSubqueryPropMatcher: this.PrepareOptionTypeMatcher(true, that.ExchangeOrSubquery.HasValue ? this.PrepareTypeMatcher((ICompound)(that.ExchangeOrSubquery.Value), ctxt): null));
                                    }

        /// <summary>
        /// Node with no properties to match beyond its own type.
        /// </summary>
        public virtual IMatcher PrepareRowArchivalMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRowArchival)xP;
                              // The factory receives no property matchers; the cast above still
                              // enforces the node type before the call.
                              return Factory.CreateOraRowArchivalMatcher();
                                    }

        /// <summary>
        /// Single-keyword node: State is handled as an atom value rather than a nested compound.
        /// </summary>
        public virtual IMatcher PrepareRowMovementClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRowMovementClause)xP;
                              // Atom properties go through PrepareAtomValueMatcher, not
                              // PrepareTypeMatcher, so they are matched on their value instead of
                              // being descended into.
                              return Factory.CreateOraRowMovementClauseMatcher(StatePropMatcher: this.PrepareAtomValueMatcher((Atom)(that.State), ctxt));
                                    }

        /// <summary>
        /// Else branch of a conditional-compilation construct, holding only a statement list.
        /// </summary>
        public virtual IMatcher PrepareDollarElseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarElse)xP;
                              // The whole list is passed as one ISequence<ICompound>; preparing
                              // each element is left to PrepareCompoundSequenceTypeMatcher.
                              return Factory.CreateOraDollarElseMatcher( StatementsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Statements), ctxt));
                                    }

        /// <summary>
        /// Elsif branch: a condition followed by its own statement list.
        /// </summary>
        public virtual IMatcher PrepareDollarElsifMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarElsif)xP;
                              // Named arguments are evaluated left to right in C#, so the
                              // condition's matcher is prepared before the statements' matcher,
                              // with both sharing ctxt.
                              return Factory.CreateOraDollarElsifMatcher( ConditionalExpressionPropMatcher: this.PrepareTypeMatcher((ICompound)(that.ConditionalExpression), ctxt) , StatementsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Statements), ctxt));
                                    }

        /// <summary>
        /// Conditional-compilation block used among package items: condition, items, elsif branches
        /// and an optional else.
        /// </summary>
        public virtual IMatcher PrepareDollarIfPackageItemMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarIfPackageItem)xP;
                              // ElsIf is a sequence and Else is an option, so any number of elsif
                              // branches and at most one else are matched. An absent else reaches
                              // the factory as PrepareOptionTypeMatcher(true, null).
                              return Factory.CreateOraDollarIfPackageItemMatcher( ConditionalExpressionPropMatcher: this.PrepareTypeMatcher((ICompound)(that.ConditionalExpression), ctxt) , ItemsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Items), ctxt) , ElsIfPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.ElsIf), ctxt) , ElsePropMatcher: this.PrepareOptionTypeMatcher(true, that.Else.HasValue ? this.PrepareTypeMatcher((ICompound)(that.Else.Value), ctxt): null));
                                    }

        /// <summary>
        /// Else part of the package-item block; it carries only its items.
        /// </summary>
        public virtual IMatcher PrepareDollarIfPackageItemElseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarIfPackageItemElse)xP;
                              // Items are wrapped as a compound sequence, like every list property
                              // in this file.
                              return Factory.CreateOraDollarIfPackageItemElseMatcher( ItemsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Items), ctxt));
                                    }

        /// <summary>
        /// Elsif part of the package-item block, with the same condition-then-items order as the
        /// enclosing block.
        /// </summary>
        public virtual IMatcher PrepareDollarIfPackageItemElsifMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarIfPackageItemElsif)xP;
                              // The condition is a single compound and Items a sequence, matching
                              // the shape of PrepareDollarIfPackageItemMatcher minus the branch
                              // lists.
                              return Factory.CreateOraDollarIfPackageItemElsifMatcher( ConditionalExpressionPropMatcher: this.PrepareTypeMatcher((ICompound)(that.ConditionalExpression), ctxt) , ItemsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Items), ctxt));
                                    }

        /// <summary>
        /// Conditional block placed among properties; unlike the statement and package-item forms
        /// it has no elsif list, only then-properties and an optional else.
        /// </summary>
        public virtual IMatcher PrepareDollarIfPropertyClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarIfPropertyClause)xP;
                              // ThenProperties is prepared before Else because named arguments are
                              // evaluated in written order.
                              return Factory.CreateOraDollarIfPropertyClauseMatcher( ConditionalExpressionPropMatcher: this.PrepareTypeMatcher((ICompound)(that.ConditionalExpression), ctxt) , ThenPropertiesPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.ThenProperties), ctxt) , ElsePropMatcher: this.PrepareOptionTypeMatcher(true, that.Else.HasValue ? this.PrepareTypeMatcher((ICompound)(that.Else.Value), ctxt): null));
                                    }

        /// <summary>
        /// Else part of the property block, holding a property list.
        /// </summary>
        public virtual IMatcher PrepareDollarIfPropertyElseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarIfPropertyElse)xP;
                              // The list is passed whole to PrepareCompoundSequenceTypeMatcher.
                              return Factory.CreateOraDollarIfPropertyElseMatcher( PropertiesPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Properties), ctxt));
                                    }

        /// <summary>
        /// Statement-level conditional block: condition, statements, elsif branches and optional
        /// else, prepared in that order.
        /// </summary>
        public virtual IMatcher PrepareDollarIfStatementMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraDollarIfStatement)xP;
                              // Same four-part layout as PrepareDollarIfPackageItemMatcher, with
                              // Statements in place of Items; changes to one shape usually apply
                              // to the other.
                              return Factory.CreateOraDollarIfStatementMatcher( ConditionalExpressionPropMatcher: this.PrepareTypeMatcher((ICompound)(that.ConditionalExpression), ctxt) , StatementsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Statements), ctxt) , ElsIfPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.ElsIf), ctxt) , ElsePropMatcher: this.PrepareOptionTypeMatcher(true, that.Else.HasValue ? this.PrepareTypeMatcher((ICompound)(that.Else.Value), ctxt): null));
                                    }

        /// <summary>
        /// Refresh clause made of a list of refresh elements.
        /// </summary>
        public virtual IMatcher PrepareMaterializedViewRefreshMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraMaterializedViewRefresh)xP;
                              // Each element of RefreshElements is one of the refresh node kinds
                              // handled below, reached through the sequence helper.
                              return Factory.CreateOraMaterializedViewRefreshMatcher( RefreshElementsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.RefreshElements), ctxt));
                                    }

        /// <summary>
        /// Refresh variant with no properties.
        /// </summary>
        public virtual IMatcher PrepareNeverRefreshMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraNeverRefresh)xP;
                              // No property matchers are supplied, so only the node type is
                              // checked by the cast.
                              return Factory.CreateOraNeverRefreshMatcher();
                                    }

        /// <summary>
        /// Refresh method given by a single keyword atom.
        /// </summary>
        public virtual IMatcher PrepareRefreshMethodMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshMethod)xP;
                              // The keyword is matched as an atom value.
                              return Factory.CreateOraRefreshMethodMatcher(KeywordPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.Keyword), ctxt));
                                    }

        /// <summary>
        /// Refresh-next part, whose Date is a nested compound expression.
        /// </summary>
        public virtual IMatcher PrepareRefreshNextMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshNext)xP;
                              // Date goes through PrepareTypeMatcher, so the whole expression
                              // subtree beneath it is prepared too.
                              return Factory.CreateOraRefreshNextMatcher( DatePropMatcher: this.PrepareTypeMatcher((ICompound)(that.Date), ctxt));
                                    }

        /// <summary>
        /// Refresh timing option given by one keyword atom.
        /// </summary>
        public virtual IMatcher PrepareRefreshOnOptionMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshOnOption)xP;
                              // OptionKeyword is an atom, so it is matched by value.
                              return Factory.CreateOraRefreshOnOptionMatcher(OptionKeywordPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.OptionKeyword), ctxt));
                                    }

        /// <summary>
        /// Start-with part, shaped like PrepareRefreshNextMatcher with a single Date compound.
        /// </summary>
        public virtual IMatcher PrepareRefreshStartWithMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshStartWith)xP;
                              // Same preparation as the refresh-next case; only the node and
                              // factory types differ.
                              return Factory.CreateOraRefreshStartWithMatcher( DatePropMatcher: this.PrepareTypeMatcher((ICompound)(that.Date), ctxt));
                                    }

        /// <summary>
        /// Holds the start-with and next parts as one sequence instead of as two named properties.
        /// </summary>
        public virtual IMatcher PrepareRefreshStartWithNextClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshStartWithNextClause)xP;
                              // Order within StartWithNextSequence is kept by the sequence itself,
                              // not by separate matchers.
                              return Factory.CreateOraRefreshStartWithNextClauseMatcher( StartWithNextSequencePropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.StartWithNextSequence), ctxt));
                                    }

        /// <summary>
        /// Constraints option given by one keyword atom.
        /// </summary>
        public virtual IMatcher PrepareRefreshUsingConstraintsMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshUsingConstraints)xP;
                              // EnforcedOrTrusted is matched by atom value.
                              return Factory.CreateOraRefreshUsingConstraintsMatcher(EnforcedOrTrustedPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.EnforcedOrTrusted), ctxt));
                                    }

        /// <summary>
        /// Rollback segment list inside a refresh clause.
        /// </summary>
        public virtual IMatcher PrepareRefreshUsingRollbackSegmentsMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshUsingRollbackSegments)xP;
                              // Each entry is expected to be a rollback segment item, prepared by
                              // PrepareRollbackSegmentItemMatcher through the sequence helper.
                              return Factory.CreateOraRefreshUsingRollbackSegmentsMatcher( RollbackSegmentsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.RollbackSegments), ctxt));
                                    }

        /// <summary>
        /// With-clause whose single property chooses between a compound and an atom.
        /// </summary>
        public virtual IMatcher PrepareRefreshWithClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRefreshWithClause)xP;
                              // Unlike the other choices in this file, the alternatives differ in
                              // shape. Kind 1 yields a compound matched through
                              // PrepareTypeMatcher; any other Kind yields an atom matched through
                              // PrepareAtomValueMatcher.
                              return Factory.CreateOraRefreshWithClauseMatcher( PrimaryKeyOrRowidPropMatcher: this.PrepareChoiceTypeMatcher((int)(that.PrimaryKeyOrRowid.Kind) , that.PrimaryKeyOrRowid.Kind == 1 ? this.PrepareTypeMatcher((ICompound)(that.PrimaryKeyOrRowid.Value1), ctxt) : this.PrepareAtomValueMatcher((Atom)(that.PrimaryKeyOrRowid.Value2), ctxt)));
                                    }

        /// <summary>
        /// Rollback segment entry built from three optional parts.
        /// </summary>
        public virtual IMatcher PrepareRollbackSegmentItemMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraRollbackSegmentItem)xP;
                              // The two keyword options are atoms and get false; the name is a
                              // compound and gets true. For example, with Default absent and
                              // MasterOrLocalKeyword present, the calls are
                              // PrepareOptionTypeMatcher(false, null) and then
                              // PrepareOptionTypeMatcher(false, atomMatcher).
                              return Factory.CreateOraRollbackSegmentItemMatcher( DefaultPropMatcher: this.PrepareOptionTypeMatcher(false, that.Default.HasValue ? this.PrepareAtomValueMatcher((Atom)(that.Default.Value), ctxt): null) , MasterOrLocalKeywordPropMatcher: this.PrepareOptionTypeMatcher(false, that.MasterOrLocalKeyword.HasValue ? this.PrepareAtomValueMatcher((Atom)(that.MasterOrLocalKeyword.Value), ctxt): null) , RollbackSegmentNamePropMatcher: this.PrepareOptionTypeMatcher(true, that.RollbackSegmentName.HasValue ? this.PrepareTypeMatcher((ICompound)(that.RollbackSegmentName.Value), ctxt): null));
                                    }

        /// <summary>
        /// Build clause given by one keyword atom.
        /// </summary>
        public virtual IMatcher PrepareBuildClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraBuildClause)xP;
                              // ImmediateOrDeferred is matched by atom value.
                              return Factory.CreateOraBuildClauseMatcher(ImmediateOrDeferredPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.ImmediateOrDeferred), ctxt));
                                    }

        /// <summary>
        /// Column alias with an optional Encrypt part.
        /// </summary>
        public virtual IMatcher PrepareMaterializedViewColumnAliasMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraMaterializedViewColumnAlias)xP;
                              // The alias is required and prepared directly; Encrypt becomes an
                              // option matcher whose inner matcher is null when absent.
                              return Factory.CreateOraMaterializedViewColumnAliasMatcher( ColumnAliasPropMatcher: this.PrepareTypeMatcher((ICompound)(that.ColumnAlias), ctxt) , EncryptPropMatcher: this.PrepareOptionTypeMatcher(true, that.Encrypt.HasValue ? this.PrepareTypeMatcher((ICompound)(that.Encrypt.Value), ctxt): null));
                                    }

        /// <summary>
        /// Column element list, holding a sequence of table elements.
        /// </summary>
        public virtual IMatcher PrepareMaterializedViewColumnElementListMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraMaterializedViewColumnElementList)xP;
                              // The sequence helper receives TableElements unchanged as
                              // ISequence<ICompound>.
                              return Factory.CreateOraMaterializedViewColumnElementListMatcher( TableElementsPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.TableElements), ctxt));
                                    }

        /// <summary>
        /// Holds a list of enable or disable clauses.
        /// </summary>
        public virtual IMatcher PrepareMaterializedViewEnableDisableClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraMaterializedViewEnableDisableClause)xP;
                              // Each clause is prepared through the compound sequence helper.
                              return Factory.CreateOraMaterializedViewEnableDisableClauseMatcher( EnableDisableClausesPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.EnableDisableClauses), ctxt));
                                    }

        /// <summary>
        /// For-update clause with no properties.
        /// </summary>
        public virtual IMatcher PrepareMaterializedViewForUpdateClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraMaterializedViewForUpdateClause)xP;
                              // The factory call takes no arguments; the cast is the only check on
                              // xP.
                              return Factory.CreateOraMaterializedViewForUpdateClauseMatcher();
                                    }

        /// <summary>
        /// Index clause choosing between two compound alternatives.
        /// </summary>
        public virtual IMatcher PrepareMaterializedViewIndexClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraMaterializedViewIndexClause)xP;
                              // Kind 1 prepares Value1 and any other Kind prepares Value2; only
                              // the chosen branch is prepared.
                              return Factory.CreateOraMaterializedViewIndexClauseMatcher( UsingIndexOrUsingNoIndexPropMatcher: this.PrepareChoiceTypeMatcher((int)(that.UsingIndexOrUsingNoIndex.Kind) , that.UsingIndexOrUsingNoIndex.Kind == 1 ? this.PrepareTypeMatcher((ICompound)(that.UsingIndexOrUsingNoIndex.Value1), ctxt) : this.PrepareTypeMatcher((ICompound)(that.UsingIndexOrUsingNoIndex.Value2), ctxt)));
                                    }

        /// <summary>
        /// Scoped table reference constraint with one compound property.
        /// </summary>
        public virtual IMatcher PrepareMaterializedViewScopedTableRefConstraintMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraMaterializedViewScopedTableRefConstraint)xP;
                              // ScopeForConstraint is passed without a cast, so its declared type
                              // must already be accepted by PrepareTypeMatcher.
                              return Factory.CreateOraMaterializedViewScopedTableRefConstraintMatcher( ScopeForConstraintPropMatcher: this.PrepareTypeMatcher(that.ScopeForConstraint, ctxt));
                                    }

        /// <summary>
        /// Object type clause whose TypeName is a nested compound.
        /// </summary>
        public virtual IMatcher PrepareOfObjectTypeClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraOfObjectTypeClause)xP;
                              // TypeName is prepared through PrepareTypeMatcher like any nested
                              // node.
                              return Factory.CreateOraOfObjectTypeClauseMatcher( TypeNamePropMatcher: this.PrepareTypeMatcher((ICompound)(that.TypeName), ctxt));
                                    }

        /// <summary>
        /// Prebuilt table clause with an optional reduced-precision part.
        /// </summary>
        public virtual IMatcher PrepareOnPrebuiltTableClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraOnPrebuiltTableClause)xP;
                              // An absent ReducedPrecision gives PrepareOptionTypeMatcher(true,
                              // null).
                              return Factory.CreateOraOnPrebuiltTableClauseMatcher(ReducedPrecisionPropMatcher: this.PrepareOptionTypeMatcher(true, that.ReducedPrecision.HasValue ? this.PrepareTypeMatcher((ICompound)(that.ReducedPrecision.Value), ctxt): null));
                                    }

        /// <summary>
        /// Choice between the prebuilt-table form and the properties form.
        /// </summary>
        public virtual IMatcher PrepareOnPrebuiltTableOrMaterializedViewPropsMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraOnPrebuiltTableOrMaterializedViewProps)xP;
                              // Kind 1 picks Value1, anything else Value2; both are compounds.
                              return Factory.CreateOraOnPrebuiltTableOrMaterializedViewPropsMatcher( OnPrebuiltTableOrViewPropsPropMatcher: this.PrepareChoiceTypeMatcher((int)(that.OnPrebuiltTableOrViewProps.Kind) , that.OnPrebuiltTableOrViewProps.Kind == 1 ? this.PrepareTypeMatcher((ICompound)(that.OnPrebuiltTableOrViewProps.Value1), ctxt) : this.PrepareTypeMatcher((ICompound)(that.OnPrebuiltTableOrViewProps.Value2), ctxt)));
                                    }

        /// <summary>
        /// Query computation option given by one keyword atom.
        /// </summary>
        public virtual IMatcher PrepareOnQueryComputationClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraOnQueryComputationClause)xP;
                              // The keyword is matched as an atom value.
                              return Factory.CreateOraOnQueryComputationClauseMatcher(EnableDisableKeywordPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.EnableDisableKeyword), ctxt));
                                    }

        /// <summary>
        /// Same three-part layout as PreparePhysicalAndTablePropertiesMatcher, but ending in an
        /// optional BuildClause.
        /// </summary>
        public virtual IMatcher PreparePhysicalAndMaterializedViewPropertiesMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraPhysicalAndMaterializedViewProperties)xP;
                              // Both optional ends get the flag true, since their contents are
                              // compounds.
                              return Factory.CreateOraPhysicalAndMaterializedViewPropertiesMatcher( PhysicalPropertiesStartPropMatcher: this.PrepareOptionTypeMatcher(true, that.PhysicalPropertiesStart.HasValue ? this.PrepareTypeMatcher((ICompound)(that.PhysicalPropertiesStart.Value), ctxt): null) , PropertiesPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.Properties), ctxt) , BuildClausePropMatcher: this.PrepareOptionTypeMatcher(true, that.BuildClause.HasValue ? this.PrepareTypeMatcher((ICompound)(that.BuildClause.Value), ctxt): null));
                                    }

        /// <summary>
        /// Query rewrite option given by one keyword atom.
        /// </summary>
        public virtual IMatcher PrepareQueryRewriteClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraQueryRewriteClause)xP;
                              // EnableDisable is matched by atom value.
                              return Factory.CreateOraQueryRewriteClauseMatcher(EnableDisablePropMatcher: this.PrepareAtomValueMatcher((Atom)(that.EnableDisable), ctxt));
                                    }

        /// <summary>
        /// Reduced-precision clause given by one keyword atom.
        /// </summary>
        public virtual IMatcher PrepareReducedPrecisionClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraReducedPrecisionClause)xP;
                              // WithWithout is matched by atom value.
                              return Factory.CreateOraReducedPrecisionClauseMatcher(WithWithoutPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.WithWithout), ctxt));
                                    }

        /// <summary>
        /// No-index clause with no properties.
        /// </summary>
        public virtual IMatcher PrepareUsingNoIndexClauseMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraUsingNoIndexClause)xP;
                              // The factory receives no property matchers.
                              return Factory.CreateOraUsingNoIndexClauseMatcher();
                                    }

        /// <summary>
        /// Package specification: start, properties, an is/as keyword, content list and block end,
        /// prepared in that order.
        /// </summary>
        public virtual IMatcher PrepareCreatePackageMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraCreatePackage)xP;
                              // Apart from its node and factory types, this body matches
                              // PrepareCreatePackageBodyMatcher, so edits to one usually belong in
                              // both.
                              return Factory.CreateOraCreatePackageMatcher( PackageStartPropMatcher: this.PrepareTypeMatcher((ICompound)(that.PackageStart), ctxt) , PackagePropertiesPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.PackageProperties), ctxt) , IsAsKeywordPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.IsAsKeyword), ctxt) , PackageContentPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.PackageContent), ctxt) , PackageBlockEndPropMatcher: this.PrepareTypeMatcher((ICompound)(that.PackageBlockEnd), ctxt));
                                    }

        /// <summary>
        /// Package body, with the same five parts as the package specification.
        /// </summary>
        public virtual IMatcher PrepareCreatePackageBodyMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraCreatePackageBody)xP;
                              // IsAsKeyword is the one atom among the five parts; the rest are
                              // compounds or compound sequences.
                              return Factory.CreateOraCreatePackageBodyMatcher( PackageStartPropMatcher: this.PrepareTypeMatcher((ICompound)(that.PackageStart), ctxt) , PackagePropertiesPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.PackageProperties), ctxt) , IsAsKeywordPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.IsAsKeyword), ctxt) , PackageContentPropMatcher: this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(that.PackageContent), ctxt) , PackageBlockEndPropMatcher: this.PrepareTypeMatcher((ICompound)(that.PackageBlockEnd), ctxt));
                                    }

        /// <summary>
        /// Block end with two optional parts, an initialize section and a trailing package name.
        /// </summary>
        public virtual IMatcher PrepareCreatePackageBlockEndMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraCreatePackageBlockEnd)xP;
                              // Either part may be absent, each becoming an option matcher with a
                              // null inner matcher.
                              return Factory.CreateOraCreatePackageBlockEndMatcher( InitializeSectionPropMatcher: this.PrepareOptionTypeMatcher(true, that.InitializeSection.HasValue ? this.PrepareTypeMatcher((ICompound)(that.InitializeSection.Value), ctxt): null) , PackageNamePropMatcher: this.PrepareOptionTypeMatcher(true, that.PackageName.HasValue ? this.PrepareTypeMatcher((ICompound)(that.PackageName.Value), ctxt): null));
                                    }

        /// <summary>
        /// Routine heading: a keyword atom, a required name and an optional parameter list.
        /// </summary>
        public virtual IMatcher PreparePlRoutineHeadingMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraPlRoutineHeading)xP;
                              // ProcedureOrFunction is matched by atom value, while Name and
                              // ParametersList are compounds.
                              return Factory.CreateOraPlRoutineHeadingMatcher( ProcedureOrFunctionPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.ProcedureOrFunction), ctxt) , NamePropMatcher: this.PrepareTypeMatcher((ICompound)(that.Name), ctxt) , ParametersListPropMatcher: this.PrepareOptionTypeMatcher(true, that.ParametersList.HasValue ? this.PrepareTypeMatcher((ICompound)(that.ParametersList.Value), ctxt): null));
                                    }

        /// <summary>
        /// Start of a package body, with the same five parts as PrepareCreatePackageStartMatcher.
        /// </summary>
        public virtual IMatcher PrepareCreatePackageBodyStartMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraCreatePackageBodyStart)xP;
                              // EditionableKeyword is an optional atom and gets false; OrReplace,
                              // IfNotExists and SharingClause are optional compounds and get true.
                              // Name is required and prepared directly.
                              return Factory.CreateOraCreatePackageBodyStartMatcher( OrReplacePropMatcher: this.PrepareOptionTypeMatcher(true, that.OrReplace.HasValue ? this.PrepareTypeMatcher((ICompound)(that.OrReplace.Value), ctxt): null) , EditionableKeywordPropMatcher: this.PrepareOptionTypeMatcher(false, that.EditionableKeyword.HasValue ? this.PrepareAtomValueMatcher((Atom)(that.EditionableKeyword.Value), ctxt): null) , IfNotExistsPropMatcher: this.PrepareOptionTypeMatcher(true, that.IfNotExists.HasValue ? this.PrepareTypeMatcher((ICompound)(that.IfNotExists.Value), ctxt): null) , NamePropMatcher: this.PrepareTypeMatcher((ICompound)(that.Name), ctxt) , SharingClausePropMatcher: this.PrepareOptionTypeMatcher(true, that.SharingClause.HasValue ? this.PrepareTypeMatcher((ICompound)(that.SharingClause.Value), ctxt): null));
                                    }

        /// <summary>
        /// Start of a package specification.
        /// </summary>
        public virtual IMatcher PrepareCreatePackageStartMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraCreatePackageStart)xP;
                              // This preparation is the same as the body-start one, and the two
                              // differ only in node and factory type.
                              return Factory.CreateOraCreatePackageStartMatcher( OrReplacePropMatcher: this.PrepareOptionTypeMatcher(true, that.OrReplace.HasValue ? this.PrepareTypeMatcher((ICompound)(that.OrReplace.Value), ctxt): null) , EditionableKeywordPropMatcher: this.PrepareOptionTypeMatcher(false, that.EditionableKeyword.HasValue ? this.PrepareAtomValueMatcher((Atom)(that.EditionableKeyword.Value), ctxt): null) , IfNotExistsPropMatcher: this.PrepareOptionTypeMatcher(true, that.IfNotExists.HasValue ? this.PrepareTypeMatcher((ICompound)(that.IfNotExists.Value), ctxt): null) , NamePropMatcher: this.PrepareTypeMatcher((ICompound)(that.Name), ctxt) , SharingClausePropMatcher: this.PrepareOptionTypeMatcher(true, that.SharingClause.HasValue ? this.PrepareTypeMatcher((ICompound)(that.SharingClause.Value), ctxt): null));
                                    }

        /// <summary>
        /// Keyword paired with a value that is a two-way choice.
        /// </summary>
        public virtual IMatcher PrepareCharactersetLanguageTerritoryMatcher(ICompound xP, IPrepareContext ctxt)
          {

                    var that = (OraCharactersetLanguageTerritory)xP;
                              // The keyword is matched as an atom. Value then follows the choice
                              // rule: Kind 1 prepares Value1, any other Kind prepares Value2, and
                              // both branches are compounds.
                              return Factory.CreateOraCharactersetLanguageTerritoryMatcher( KeywordPropMatcher: this.PrepareAtomValueMatcher((Atom)(that.Keyword), ctxt) , ValuePropMatcher: this.PrepareChoiceTypeMatcher((int)(that.Value.Kind) , that.Value.Kind == 1 ? this.PrepareTypeMatcher((ICompound)(that.Value.Value1), ctxt) : this.PrepareTypeMatcher((ICompound)(that.Value.Value2), ctxt)));
                                    }
          }
}
