/*
 * Turns parsed syntax-tree nodes into matcher objects, one method per node kind. Each method casts
 * the general ICompound it receives to one concrete node type and turns every child field into a
 * child matcher. Required compound children go through PrepareTypeMatcher, required atom values
 * through PrepareAtomValueMatcher, and lists through PrepareCompoundSequenceTypeMatcher. Optional
 * children are wrapped by PrepareOptionTypeMatcher, which gets null when the value is absent, and
 * two-way alternatives go through PrepareChoiceTypeMatcher. The child matchers are handed
 * positionally to the matching Factory.Create method, and the same ctxt is threaded through every
 * nested call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.RS.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor: BaseMatcherProcessor
  {
    /// <summary>
    /// Builds three child matchers in field order: the required Name compound, the optional
    /// AddOrRemove atom and the Clauses sequence. When AddOrRemove has no value, the inner matcher
    /// is null but PrepareOptionTypeMatcher is still called. The factory therefore always receives
    /// three arguments, whichever optional parts the node carries.
    /// </summary>
    public virtual IMatcher PrepareAlterDataShareMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // A node of another concrete type makes this cast throw InvalidCastException before any
      // matcher is built. A null xP passes the cast and then fails when x.Name is read.
      var x = (RSAlterDataShare)xP;
      return Factory.CreateRSAlterDataShareMatcher(
        PrepareTypeMatcher((ICompound)x.Name, ctxt)
        , PrepareOptionTypeMatcher(false, !x.AddOrRemove.HasValue ? null: PrepareAtomValueMatcher(x.AddOrRemove.Value, ctxt))
        , PrepareCompoundSequenceTypeMatcher(x.Clauses, ctxt)
      );
    }

    /// <summary>
    /// Every optional slot built from an atom passes false to PrepareOptionTypeMatcher.
    /// FunctionOrFunctions is the only required atom here, and NameAndParameters is passed as a
    /// whole sequence, so five arguments reach the factory in field order.
    /// </summary>
    public virtual IMatcher PrepareAlterDataShareFunctionClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterDataShareFunctionClause)xP;
      return Factory.CreateRSAlterDataShareFunctionClauseMatcher(
        PrepareOptionTypeMatcher(false, !x.All.HasValue ? null: PrepareAtomValueMatcher(x.All.Value, ctxt))
        , PrepareAtomValueMatcher(x.FunctionOrFunctions, ctxt)
        , PrepareOptionTypeMatcher(false, !x.In.HasValue ? null: PrepareAtomValueMatcher(x.In.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Schema.HasValue ? null: PrepareAtomValueMatcher(x.Schema.Value, ctxt))
        , PrepareCompoundSequenceTypeMatcher(x.NameAndParameters, ctxt)
      );
    }

    /// <summary>
    /// This is the only slot, and it is an optional compound, so the flag is true, the same as for
    /// every optional built through PrepareTypeMatcher in this class. An absent Names yields
    /// PrepareOptionTypeMatcher(true, null).
    /// </summary>
    public virtual IMatcher PrepareAlterDataShareSchemaClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterDataShareSchemaClause)xP;
      return Factory.CreateRSAlterDataShareSchemaClauseMatcher(
        PrepareOptionTypeMatcher(true, !x.Names.HasValue ? null: PrepareTypeMatcher((ICompound)x.Names.Value, ctxt))
      );
    }

    /// <summary>
    /// Shares its first four slots with the function clause, with Table in place of
    /// FunctionOrFunctions. The fifth slot differs: Names is an optional single compound wrapped
    /// with flag true rather than a sequence.
    /// </summary>
    public virtual IMatcher PrepareAlterDataShareTableClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterDataShareTableClause)xP;
      return Factory.CreateRSAlterDataShareTableClauseMatcher(
        PrepareOptionTypeMatcher(false, !x.All.HasValue ? null: PrepareAtomValueMatcher(x.All.Value, ctxt))
        , PrepareAtomValueMatcher(x.Table, ctxt)
        , PrepareOptionTypeMatcher(false, !x.In.HasValue ? null: PrepareAtomValueMatcher(x.In.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Schema.HasValue ? null: PrepareAtomValueMatcher(x.Schema.Value, ctxt))
        , PrepareOptionTypeMatcher(true, !x.Names.HasValue ? null: PrepareTypeMatcher((ICompound)x.Names.Value, ctxt))
      );
    }

    /// <summary>
    /// Set and Equals are optional atoms (flag false). IsAccesible and SchemaName are required, so
    /// they are cast to ICompound with no HasValue check.
    /// </summary>
    public virtual IMatcher PrepareSetIncludenewClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSSetIncludenewClause)xP;
      return Factory.CreateRSSetIncludenewClauseMatcher(
        PrepareOptionTypeMatcher(false, !x.Set.HasValue ? null: PrepareAtomValueMatcher(x.Set.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Equals.HasValue ? null: PrepareAtomValueMatcher(x.Equals.Value, ctxt))
        , PrepareTypeMatcher((ICompound)x.IsAccesible, ctxt)
        , PrepareTypeMatcher((ICompound)x.SchemaName, ctxt)
      );
    }

    /// <summary>
    /// IfNotExists is an optional compound and PartitionLocationList a sequence. An empty list is
    /// still handed to PrepareCompoundSequenceTypeMatcher rather than skipped.
    /// </summary>
    public virtual IMatcher PrepareAlterAddPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterAddPartition)xP;
      return Factory.CreateRSAlterAddPartitionMatcher(
        PrepareOptionTypeMatcher(true, !x.IfNotExists.HasValue ? null: PrepareTypeMatcher((ICompound)x.IfNotExists.Value, ctxt))
        , PrepareCompoundSequenceTypeMatcher(x.PartitionLocationList, ctxt)
      );
    }

    public virtual IMatcher PrepareAlterColumnEncodeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterColumnEncode)xP;
      return Factory.CreateRSAlterColumnEncodeMatcher(
        PrepareTypeMatcher((ICompound)x.EncodeValue, ctxt)
      );
    }

    public virtual IMatcher PrepareAlterDistKeyMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterDistKey)xP;
      return Factory.CreateRSAlterDistKeyMatcher(
        PrepareTypeMatcher((ICompound)x.ColumnName, ctxt)
      );
    }

    /// <summary>
    /// DistStyleValue is always present. Distkey is an optional atom (flag false) and ColumnName an
    /// optional compound (flag true), and each is checked separately, so either can be absent
    /// without the other.
    /// </summary>
    public virtual IMatcher PrepareAlterDiststyleMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterDiststyle)xP;
      return Factory.CreateRSAlterDiststyleMatcher(
        PrepareTypeMatcher((ICompound)x.DistStyleValue, ctxt)
        , PrepareOptionTypeMatcher(false, !x.Distkey.HasValue ? null: PrepareAtomValueMatcher(x.Distkey.Value, ctxt))
        , PrepareOptionTypeMatcher(true, !x.ColumnName.HasValue ? null: PrepareTypeMatcher((ICompound)x.ColumnName.Value, ctxt))
      );
    }

    public virtual IMatcher PrepareAlterDropPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterDropPartition)xP;
      return Factory.CreateRSAlterDropPartitionMatcher(
        PrepareTypeMatcher((ICompound)x.PartitionValue, ctxt)
      );
    }

    /// <summary>
    /// The factory call takes no child matchers, but the cast still runs, so a node of the wrong
    /// type throws here.
    /// </summary>
    public virtual IMatcher PrepareAlterEncodeAutoMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterEncodeAuto)xP;
      return Factory.CreateRSAlterEncodeAutoMatcher(
      );
    }

    /// <summary>
    /// OnOffKeyword is a required atom and goes straight through PrepareAtomValueMatcher.
    /// ForDataShares is a required compound and needs the ICompound cast.
    /// </summary>
    public virtual IMatcher PrepareAlterMaskingForDatasharesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterMaskingForDatashares)xP;
      return Factory.CreateRSAlterMaskingForDatasharesMatcher(
        PrepareAtomValueMatcher(x.OnOffKeyword, ctxt)
        , PrepareTypeMatcher((ICompound)x.ForDataShares, ctxt)
      );
    }

    public virtual IMatcher PrepareAlterPartitionSetLocationMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterPartitionSetLocation)xP;
      return Factory.CreateRSAlterPartitionSetLocationMatcher(
        PrepareTypeMatcher((ICompound)x.Expr, ctxt)
        , PrepareTypeMatcher((ICompound)x.SetLocation, ctxt)
      );
    }

    /// <summary>
    /// Two required slots (RowLevelSecurity compound, OnOff atom) come before two optional
    /// compounds. Each optional passes flag true and becomes null when its HasValue is false.
    /// </summary>
    public virtual IMatcher PrepareAlterRowLevelSecurityMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterRowLevelSecurity)xP;
      return Factory.CreateRSAlterRowLevelSecurityMatcher(
        PrepareTypeMatcher((ICompound)x.RowLevelSecurity, ctxt)
        , PrepareAtomValueMatcher(x.OnOff, ctxt)
        , PrepareOptionTypeMatcher(true, !x.ConjunctionType.HasValue ? null: PrepareTypeMatcher((ICompound)x.ConjunctionType.Value, ctxt))
        , PrepareOptionTypeMatcher(true, !x.ForDataShares.HasValue ? null: PrepareTypeMatcher((ICompound)x.ForDataShares.Value, ctxt))
      );
    }

    public virtual IMatcher PrepareAlterSetFileFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterSetFileFormat)xP;
      return Factory.CreateRSAlterSetFileFormatMatcher(
        PrepareTypeMatcher((ICompound)x.FormatName, ctxt)
      );
    }

    public virtual IMatcher PrepareAlterSetLocationMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterSetLocation)xP;
      return Factory.CreateRSAlterSetLocationMatcher(
        PrepareTypeMatcher((ICompound)x.LiteralValue, ctxt)
      );
    }

    public virtual IMatcher PrepareAlterSetTablePropertiesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterSetTableProperties)xP;
      return Factory.CreateRSAlterSetTablePropertiesMatcher(
        PrepareTypeMatcher((ICompound)x.Expr, ctxt)
      );
    }

    /// <summary>
    /// Value is a two-way choice whose Kind is passed as an int together with the matcher for the
    /// selected branch. For example, Kind 1 builds an atom matcher from Value1. Any other Kind,
    /// such as 2, casts Value2 to ICompound and builds a type matcher, so only Kind 1 selects the
    /// atom branch.
    /// </summary>
    public virtual IMatcher PrepareAlterSortkeyMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSAlterSortkey)xP;
      return Factory.CreateRSAlterSortkeyMatcher(
        PrepareOptionTypeMatcher(false, !x.Compound_.HasValue ? null: PrepareAtomValueMatcher(x.Compound_.Value, ctxt))
        , PrepareChoiceTypeMatcher((int)x.Value.Kind, x.Value.Kind == 1 ? PrepareAtomValueMatcher(x.Value.Value1, ctxt) : PrepareTypeMatcher((ICompound)x.Value.Value2, ctxt))
      );
    }

    public virtual IMatcher PrepareConjunctionTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSConjunctionType)xP;
      return Factory.CreateRSConjunctionTypeMatcher(
        PrepareAtomValueMatcher(x.AndOrKeyword, ctxt)
      );
    }

    /// <summary>
    /// Like the other parameterless factories, this one is reached only after the cast to
    /// RSForDataShares succeeds.
    /// </summary>
    public virtual IMatcher PrepareForDataSharesMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSForDataShares)xP;
      return Factory.CreateRSForDataSharesMatcher(
      );
    }

    /// <summary>
    /// Columns is the whole payload; the sequence helper receives it unchanged.
    /// </summary>
    public virtual IMatcher PrepareCopyColumnListMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCopyColumnList)xP;
      return Factory.CreateRSCopyColumnListMatcher(
        PrepareCompoundSequenceTypeMatcher(x.Columns, ctxt)
      );
    }

    /// <summary>
    /// Three optional atoms surround the required FormatType compound. With only FormatType set,
    /// the factory gets false-flagged option matchers wrapping null in the first, second and fourth
    /// slots.
    /// </summary>
    public virtual IMatcher PrepareCopyFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCopyFormat)xP;
      return Factory.CreateRSCopyFormatMatcher(
        PrepareOptionTypeMatcher(false, !x.Format.HasValue ? null: PrepareAtomValueMatcher(x.Format.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Aas.HasValue ? null: PrepareAtomValueMatcher(x.Aas.Value, ctxt))
        , PrepareTypeMatcher((ICompound)x.FormatType, ctxt)
        , PrepareOptionTypeMatcher(false, !x.Argument.HasValue ? null: PrepareAtomValueMatcher(x.Argument.Value, ctxt))
      );
    }

    /// <summary>
    /// Location uses the same choice rule as the sort key: Kind 1 picks the atom Value1, and every
    /// other Kind picks Value2 as a compound. Columns is an optional compound and CopyOptions a
    /// sequence, giving four factory arguments.
    /// </summary>
    public virtual IMatcher PrepareCopyFromLocationMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCopyFromLocation)xP;
      return Factory.CreateRSCopyFromLocationMatcher(
        PrepareTypeMatcher((ICompound)x.TargetName, ctxt)
        , PrepareOptionTypeMatcher(true, !x.Columns.HasValue ? null: PrepareTypeMatcher((ICompound)x.Columns.Value, ctxt))
        , PrepareChoiceTypeMatcher((int)x.Location.Kind, x.Location.Kind == 1 ? PrepareAtomValueMatcher(x.Location.Value1, ctxt) : PrepareTypeMatcher((ICompound)x.Location.Value2, ctxt))
        , PrepareCompoundSequenceTypeMatcher(x.CopyOptions, ctxt)
      );
    }

    /// <summary>
    /// The required Name compound is followed by two independent optional atoms, Aas and Value.
    /// </summary>
    public virtual IMatcher PrepareCopyOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCopyOption)xP;
      return Factory.CreateRSCopyOptionMatcher(
        PrepareTypeMatcher((ICompound)x.Name, ctxt)
        , PrepareOptionTypeMatcher(false, !x.Aas.HasValue ? null: PrepareAtomValueMatcher(x.Aas.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Value.HasValue ? null: PrepareAtomValueMatcher(x.Value.Value, ctxt))
      );
    }

    /// <summary>
    /// No is an optional atom and SchemaName an optional compound, so both slots can hold null
    /// inner matchers at the same time.
    /// </summary>
    public virtual IMatcher PrepareCatalogSchemaAttributeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCatalogSchemaAttribute)xP;
      return Factory.CreateRSCatalogSchemaAttributeMatcher(
        PrepareOptionTypeMatcher(false, !x.No.HasValue ? null: PrepareAtomValueMatcher(x.No.Value, ctxt))
        , PrepareOptionTypeMatcher(true, !x.SchemaName.HasValue ? null: PrepareTypeMatcher((ICompound)x.SchemaName.Value, ctxt))
      );
    }

    /// <summary>
    /// Name is a required atom, while CatalogSchema is a required compound and IamRole an optional
    /// compound.
    /// </summary>
    public virtual IMatcher PrepareFromARNAttributeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSFromARNAttribute)xP;
      return Factory.CreateRSFromARNAttributeMatcher(
        PrepareAtomValueMatcher(x.Name, ctxt)
        , PrepareTypeMatcher((ICompound)x.CatalogSchema, ctxt)
        , PrepareOptionTypeMatcher(true, !x.IamRole.HasValue ? null: PrepareTypeMatcher((ICompound)x.IamRole.Value, ctxt))
      );
    }

    /// <summary>
    /// Four consecutive optional atoms sit between the required Name compound and the required
    /// NamespaceName atom, so six arguments reach the factory in field order.
    /// </summary>
    public virtual IMatcher PrepareFromDatashareAttributeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSFromDatashareAttribute)xP;
      return Factory.CreateRSFromDatashareAttributeMatcher(
        PrepareTypeMatcher((ICompound)x.Name, ctxt)
        , PrepareOptionTypeMatcher(false, !x.With.HasValue ? null: PrepareAtomValueMatcher(x.With.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Permissions.HasValue ? null: PrepareAtomValueMatcher(x.Permissions.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Account.HasValue ? null: PrepareAtomValueMatcher(x.Account.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.AccountId.HasValue ? null: PrepareAtomValueMatcher(x.AccountId.Value, ctxt))
        , PrepareAtomValueMatcher(x.NamespaceName, ctxt)
      );
    }

    public virtual IMatcher PrepareIsolationLevelAttributeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSIsolationLevelAttribute)xP;
      return Factory.CreateRSIsolationLevelAttributeMatcher(
        PrepareAtomValueMatcher(x.SerializableOrSnapshot, ctxt)
      );
    }

    /// <summary>
    /// Pairs the required Name compound with the Clauses sequence, with no optional slots.
    /// </summary>
    public virtual IMatcher PrepareCreateDataShareMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCreateDataShare)xP;
      return Factory.CreateRSCreateDataShareMatcher(
        PrepareTypeMatcher((ICompound)x.Name, ctxt)
        , PrepareCompoundSequenceTypeMatcher(x.Clauses, ctxt)
      );
    }

    /// <summary>
    /// Both slots are optional atoms, so a node with neither Set nor Equals still produces a
    /// matcher built from two null-wrapped options.
    /// </summary>
    public virtual IMatcher PrepareManagedByClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSManagedByClause)xP;
      return Factory.CreateRSManagedByClauseMatcher(
        PrepareOptionTypeMatcher(false, !x.Set.HasValue ? null: PrepareAtomValueMatcher(x.Set.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Equals.HasValue ? null: PrepareAtomValueMatcher(x.Equals.Value, ctxt))
      );
    }

    /// <summary>
    /// Set and Equals are checked like those of the managed-by clause, followed by one required
    /// IsAccesible compound.
    /// </summary>
    public virtual IMatcher PrepareSetPublicAccessibleClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSSetPublicAccessibleClause)xP;
      return Factory.CreateRSSetPublicAccessibleClauseMatcher(
        PrepareOptionTypeMatcher(false, !x.Set.HasValue ? null: PrepareAtomValueMatcher(x.Set.Value, ctxt))
        , PrepareOptionTypeMatcher(false, !x.Equals.HasValue ? null: PrepareAtomValueMatcher(x.Equals.Value, ctxt))
        , PrepareTypeMatcher((ICompound)x.IsAccesible, ctxt)
      );
    }

    /// <summary>
    /// This method has the most slots of any here, seven in field order. It has two required
    /// compounds, one sequence (Specs) and four optional compounds, each wrapped with flag true.
    /// Because the factory takes them positionally, reordering these lines changes which matcher
    /// fills which slot.
    /// </summary>
    public virtual IMatcher PrepareCreateExternalFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCreateExternalFunction)xP;
      return Factory.CreateRSCreateExternalFunctionMatcher(
        PrepareTypeMatcher((ICompound)x.FunctionStart, ctxt)
        , PrepareTypeMatcher((ICompound)x.SchemaQualifiedRoutineName, ctxt)
        , PrepareOptionTypeMatcher(true, !x.ParameterList.HasValue ? null: PrepareTypeMatcher((ICompound)x.ParameterList.Value, ctxt))
        , PrepareOptionTypeMatcher(true, !x.ReturnsClause.HasValue ? null: PrepareTypeMatcher((ICompound)x.ReturnsClause.Value, ctxt))
        , PrepareCompoundSequenceTypeMatcher(x.Specs, ctxt)
        , PrepareOptionTypeMatcher(true, !x.DispathClause.HasValue ? null: PrepareTypeMatcher((ICompound)x.DispathClause.Value, ctxt))
        , PrepareOptionTypeMatcher(true, !x.Body.HasValue ? null: PrepareTypeMatcher((ICompound)x.Body.Value, ctxt))
      );
    }

    /// <summary>
    /// Options is a sequence and IfNotExists an optional compound, in that order.
    /// </summary>
    public virtual IMatcher PrepareCreateExternalFunctionStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSCreateExternalFunctionStart)xP;
      return Factory.CreateRSCreateExternalFunctionStartMatcher(
        PrepareCompoundSequenceTypeMatcher(x.Options, ctxt)
        , PrepareOptionTypeMatcher(true, !x.IfNotExists.HasValue ? null: PrepareTypeMatcher((ICompound)x.IfNotExists.Value, ctxt))
      );
    }

    public virtual IMatcher PrepareLambdaClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSLambdaClause)xP;
      return Factory.CreateRSLambdaClauseMatcher(
        PrepareAtomValueMatcher(x.Name, ctxt)
      );
    }

    /// <summary>
    /// Count is cast to ICompound and built as a type matcher, not as an atom value.
    /// </summary>
    public virtual IMatcher PrepareMaxBatchRowsClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSMaxBatchRowsClause)xP;
      return Factory.CreateRSMaxBatchRowsClauseMatcher(
        PrepareTypeMatcher((ICompound)x.Count, ctxt)
      );
    }

    /// <summary>
    /// Size is required; DataUnit is an optional atom that may be absent independently of Size.
    /// </summary>
    public virtual IMatcher PrepareMaxBatchSizeClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSMaxBatchSizeClause)xP;
      return Factory.CreateRSMaxBatchSizeClauseMatcher(
        PrepareTypeMatcher((ICompound)x.Size, ctxt)
        , PrepareOptionTypeMatcher(false, !x.DataUnit.HasValue ? null: PrepareAtomValueMatcher(x.DataUnit.Value, ctxt))
      );
    }

    /// <summary>
    /// Milliseconds is treated as a compound node, like Count in the batch-rows clause.
    /// </summary>
    public virtual IMatcher PrepareRetryTimeoutClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSRetryTimeoutClause)xP;
      return Factory.CreateRSRetryTimeoutClauseMatcher(
        PrepareTypeMatcher((ICompound)x.Milliseconds, ctxt)
      );
    }

    /// <summary>
    /// Endpoint is a required atom and is the only child.
    /// </summary>
    public virtual IMatcher PrepareSageMakerClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSSageMakerClause)xP;
      return Factory.CreateRSSageMakerClauseMatcher(
        PrepareAtomValueMatcher(x.Endpoint, ctxt)
      );
    }

    /// <summary>
    /// This factory also takes no arguments; only the cast to RSMlFuncLanguageName is checked.
    /// </summary>
    public virtual IMatcher PrepareMlFuncLanguageNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var x = (RSMlFuncLanguageName)xP;
      return Factory.CreateRSMlFuncLanguageNameMatcher(
      );
    }
  }
}
