/*
 * Turns DTSX syntax-tree nodes (inputs, outputs, their columns and properties, literals, logging
 * options, package parameters and variables, and data-flow pipelines, components and paths) into
 * matcher objects. Every method follows one recipe: cast the incoming ICompound to its concrete
 * node type, build a child matcher for each field, then hand those matchers positionally to the
 * matching Create method on Factory. Required fields go through PrepareTypeMatcher, optional
 * fields through PrepareOptionTypeMatcher, lists through PrepareCompoundSequenceTypeMatcher, and
 * raw atoms through PrepareAtomValueMatcher. The shared ctxt is passed unchanged to every child
 * call.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
  public abstract partial class MatcherProcessor :  Zenletia.Common.Tools.Matching.BaseMatcherProcessor
  {
    /// <summary>
    /// Builds the matcher for an input node; being virtual, a subclass can replace how this one
    /// node kind is matched without touching the others.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInputMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      // The explicit cast throws InvalidCastException if xP is some other node kind, so callers
      // must route only DtsxInput nodes here; a null xP passes the cast and fails on the first
      // field access instead.
      DtsxInput x = (DtsxInput)xP;
      // Passes 11 matchers in factory order: RefId, then seven optional attributes from Name to
      // TruncationRowDisposition, then Properties, InputColumns and ExternalMetadataColumns. Only
      // RefId and the last three are required here. Each optional field uses the same pattern: if
      // Name is present its value gets a type matcher, which PrepareOptionTypeMatcher then wraps;
      // if Name is absent, PrepareOptionTypeMatcher(true, null) is passed instead. Arguments are
      // evaluated left to right, so child matchers are built in this field order before the
      // factory runs.
      return this.Factory.CreateDtsxInputMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.RefId, ctxt), this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Description.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Description.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.HasSideEffects.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.HasSideEffects.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Dangling.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Dangling.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ErrorOrTruncationOperation.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorOrTruncationOperation.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ErrorRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorRowDisposition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.TruncationRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TruncationRowDisposition.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Properties, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.InputColumns, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ExternalMetadataColumns, ctxt));
    }

    /// <summary>
    /// Wraps the property list of an input in a single sequence matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInputPropertiesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxInputProperties x = (DtsxInputProperties)xP;
      // The Properties field is cast to ISequence<ICompound> so each element can be prepared as a
      // compound. An empty list still produces a sequence matcher rather than null.
      return this.Factory.CreateDtsxInputPropertiesMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Properties, ctxt));
    }

    /// <summary>
    /// Same shape as the properties wrapper, but over the input's column list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInputColumnsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxInputColumns x = (DtsxInputColumns)xP;
      return this.Factory.CreateDtsxInputColumnsMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Columns, ctxt));
    }

    /// <summary>
    /// Builds the matcher for an external metadata column group, which has one optional flag and
    /// one column list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMetadataColumnsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxMetadataColumns x = (DtsxMetadataColumns)xP;
      // Argument order is IsUsed first, then Columns. When IsUsed is absent, the option matcher
      // receives null, while Columns always goes through the sequence path.
      return this.Factory.CreateDtsxMetadataColumnsMatcher(this.PrepareOptionTypeMatcher(true, x.IsUsed.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.IsUsed.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Columns, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a single input column, the widest node in this group with 18 factory
    /// arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInputColumnMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxInputColumn x = (DtsxInputColumn)xP;
      // Only RefId (1st) and LineageId (4th) are required and the final Properties is a sequence;
      // the other 15 are optional, from Name through CachedComparisonFlags. For example, a column
      // with only RefId, LineageId and CachedDataType set yields two type matchers, one wrapped
      // CachedDataType matcher, 14 option matchers built from null, and one sequence matcher.
      // Inserting or reordering a field here must match the factory's parameter list, because the
      // arguments are positional.
      return this.Factory.CreateDtsxInputColumnMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.RefId, ctxt), this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Description.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Description.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.LineageId, ctxt), this.PrepareOptionTypeMatcher(true, x.ErrorOrTruncationOperation.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorOrTruncationOperation.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ErrorRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorRowDisposition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.TruncationRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TruncationRowDisposition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ExternalMetadataColumnId.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ExternalMetadataColumnId.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.UsageType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.UsageType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedName.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedSortKeyPosition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedSortKeyPosition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedPrecision.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedPrecision.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedScale.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedScale.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedLength.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedLength.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedDataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedDataType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedCodepage.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedCodepage.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CachedComparisonFlags.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CachedComparisonFlags.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Properties, ctxt));
    }

    /// <summary>
    /// Literals are leaves, so this is the one method here that prepares an atom value instead of
    /// child compounds.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxLiteral x = (DtsxLiteral)xP;
      // The Value field is cast to Atom and handed to PrepareAtomValueMatcher, so the literal's
      // raw value rather than a nested node is what gets matched.
      return this.Factory.CreateDtsxLiteralMatcher(this.PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)x.Value, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a logging options node, which has two lists followed by four optional
    /// attributes.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingOptionsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxLoggingOptions x = (DtsxLoggingOptions)xP;
      // Order is Properties, PropertyExpressions, SelectedLogProviders, LoggingMode, FilterKind,
      // EventFilter. Both lists are required sequence matchers; each of the four attributes
      // becomes an option matcher wrapping either a type matcher or null.
      return this.Factory.CreateDtsxLoggingOptionsMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Properties, ctxt), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.PropertyExpressions, ctxt), this.PrepareOptionTypeMatcher(true, x.SelectedLogProviders.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.SelectedLogProviders.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.LoggingMode.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.LoggingMode.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.FilterKind.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.FilterKind.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.EventFilter.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.EventFilter.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for one logging property, which can itself hold nested properties.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingOptionsPropertyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxLoggingOptionsProperty x = (DtsxLoggingOptionsProperty)xP;
      // Passes five matchers: TextContents and Name are required type matchers, Property is the
      // nested list, and DataType and EventName are optional. Note that TextContents comes before
      // Name in this factory call.
      return this.Factory.CreateDtsxLoggingOptionsPropertyMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TextContents, ctxt), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Property, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name, ctxt), this.PrepareOptionTypeMatcher(true, x.DataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DataType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.EventName.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.EventName.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for a property nested inside a logging property; it has no child list, so
    /// nesting stops at this level.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingOptionsPropertyPropertyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxLoggingOptionsPropertyProperty x = (DtsxLoggingOptionsPropertyProperty)xP;
      // Passes three matchers: required TextContents and Name, then optional DataType.
      return this.Factory.CreateDtsxLoggingOptionsPropertyPropertyMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TextContents, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name, ctxt), this.PrepareOptionTypeMatcher(true, x.DataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DataType.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for an output node. Unlike the input node, only RefId is required here:
    /// Properties, OutputColumns and ExternalMetadataColumns are all optional.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOutputMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxOutput x = (DtsxOutput)xP;
      // Passes 16 matchers: RefId as a type matcher and the remaining 15 as option matchers, in
      // the order Name through IsSorted and then the three child containers. An output with no
      // columns block therefore gets PrepareOptionTypeMatcher(true, null) for OutputColumns,
      // whereas an input always has its InputColumns prepared directly.
      return this.Factory.CreateDtsxOutputMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.RefId, ctxt), this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Description.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Description.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.HasSideEffects.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.HasSideEffects.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Dangling.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Dangling.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ErrorOrTruncationOperation.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorOrTruncationOperation.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ErrorRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorRowDisposition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.TruncationRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TruncationRowDisposition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ExclusionGroup.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ExclusionGroup.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.SynchronousInputId.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.SynchronousInputId.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.DeleteOutputOnPathDetached.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DeleteOutputOnPathDetached.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.IsErrorOut.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.IsErrorOut.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.IsSorted.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.IsSorted.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Properties.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Properties.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.OutputColumns.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.OutputColumns.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ExternalMetadataColumns.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ExternalMetadataColumns.Value, ctxt) : null));
    }

    /// <summary>
    /// Wraps the output's property list in a sequence matcher, mirroring the input version.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOutputPropertiesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxOutputProperties x = (DtsxOutputProperties)xP;
      return this.Factory.CreateDtsxOutputPropertiesMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Properties, ctxt));
    }

    /// <summary>
    /// Wraps the output's column list in a sequence matcher; each element is cast and prepared
    /// through the sequence path.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOutputColumnsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxOutputColumns x = (DtsxOutputColumns)xP;
      return this.Factory.CreateDtsxOutputColumnsMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Columns, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a single output column, again with 18 factory arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOutputColumnMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxOutputColumn x = (DtsxOutputColumn)xP;
      // RefId (1st) and LineageId (9th) are the only required fields. LineageId sits in a
      // different position from the input column call, after ExternalMetadataColumnId. Properties
      // is the last argument and, unlike the input column's list, is optional and prepared as a
      // type matcher, not as a sequence. The other 15 fields from Name through SpecialFlags are
      // option matchers.
      return this.Factory.CreateDtsxOutputColumnMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.RefId, ctxt), this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Description.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Description.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.MappedColumnId.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.MappedColumnId.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ErrorOrTruncationOperation.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorOrTruncationOperation.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ErrorRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ErrorRowDisposition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.TruncationRowDisposition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TruncationRowDisposition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ExternalMetadataColumnId.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ExternalMetadataColumnId.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.LineageId, ctxt), this.PrepareOptionTypeMatcher(true, x.Precision.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Precision.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Scale.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Scale.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Length.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Length.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.DataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DataType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.CodePage.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CodePage.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.SortKeyPosition.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.SortKeyPosition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.ComparisonFlags.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ComparisonFlags.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.SpecialFlags.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.SpecialFlags.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Properties.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Properties.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOutputColumnPropertiesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxOutputColumnProperties x = (DtsxOutputColumnProperties)xP;
      return this.Factory.CreateDtsxOutputColumnPropertiesMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Properties, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a package parameter.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePackageParameterMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPackageParameter x = (DtsxPackageParameter)xP;
      // Passes eight matchers: CreationName, DataType, optional Description, DTSID, ObjectName,
      // optional Required, optional Sensitive, then the Property list. Five fields are required
      // type matchers, and the list is always prepared as a sequence.
      return this.Factory.CreateDtsxPackageParameterMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.CreationName, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DataType, ctxt), this.PrepareOptionTypeMatcher(true, x.Description.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Description.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DTSID, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.ObjectName, ctxt), this.PrepareOptionTypeMatcher(true, x.Required.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Required.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Sensitive.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Sensitive.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Property, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a package parameter property, which can contain further properties.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePackageParameterPropertyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPackageParameterProperty x = (DtsxPackageParameterProperty)xP;
      // DataType leads here and is optional, followed by required Name and TextContents and then
      // the nested Property list, so the factory receives four arguments.
      return this.Factory.CreateDtsxPackageParameterPropertyMatcher(this.PrepareOptionTypeMatcher(true, x.DataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DataType.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name, ctxt), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TextContents, ctxt), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Property, ctxt));
    }

    /// <summary>
    /// Builds the matcher for the encrypted-value property of a parameter.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePackageParameterPropertyEncryptedValuePropertyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPackageParameterPropertyEncryptedValueProperty x = (DtsxPackageParameterPropertyEncryptedValueProperty)xP;
      // Three optional attributes, DataType, Name and Encrypted, precede the required
      // TextContents. Here Name is optional, whereas it is required in the parameter property call
      // above.
      return this.Factory.CreateDtsxPackageParameterPropertyEncryptedValuePropertyMatcher(this.PrepareOptionTypeMatcher(true, x.DataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DataType.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Encrypted.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Encrypted.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TextContents, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a package variable, which has only two lists.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePackageVariableMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPackageVariable x = (DtsxPackageVariable)xP;
      // Property and PropertyExpression are both prepared as sequences, in that order. A variable
      // with no expressions still gets a matcher for an empty sequence.
      return this.Factory.CreateDtsxPackageVariableMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Property, ctxt), this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.PropertyExpression, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a single variable property.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePackageVariablePropertyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPackageVariableProperty x = (DtsxPackageVariableProperty)xP;
      // Passes three matchers: required Name, optional DataType, then required TextContents.
      return this.Factory.CreateDtsxPackageVariablePropertyMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name, ctxt), this.PrepareOptionTypeMatcher(true, x.DataType.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DataType.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.TextContents, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a data-flow pipeline node.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePipelineMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPipeline x = (DtsxPipeline)xP;
      // Passes 12 matchers: required Id, then nine optional settings from Name through
      // RunInOptimizedMode, required Components, and finally optional Paths. So a pipeline with
      // components but no paths block still prepares Components fully and passes
      // PrepareOptionTypeMatcher(true, null) for Paths.
      return this.Factory.CreateDtsxPipelineMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Id, ctxt), this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Version.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Version.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Description.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Description.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.DefaultBufferMaxRows.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DefaultBufferMaxRows.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.EngineThreads.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.EngineThreads.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.DefaultBufferSize.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.DefaultBufferSize.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.BLOBTempStoragePath.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.BLOBTempStoragePath.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.BufferTempStoragePath.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.BufferTempStoragePath.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.RunInOptimizedMode.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.RunInOptimizedMode.Value, ctxt) : null), this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Components, ctxt), this.PrepareOptionTypeMatcher(true, x.Paths.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Paths.Value, ctxt) : null));
    }

    /// <summary>
    /// Wraps the pipeline's component list in one sequence matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePipelineComponentsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPipelineComponents x = (DtsxPipelineComponents)xP;
      return this.Factory.CreateDtsxPipelineComponentsMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Components, ctxt));
    }

    /// <summary>
    /// Wraps the pipeline's path list in one sequence matcher, mirroring the components wrapper.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePipelinePathsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPipelinePaths x = (DtsxPipelinePaths)xP;
      return this.Factory.CreateDtsxPipelinePathsMatcher(this.PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)x.Paths, ctxt));
    }

    /// <summary>
    /// Builds the matcher for one path between pipeline components.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePipelinePathMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
      DtsxPipelinePath x = (DtsxPipelinePath)xP;
      // Passes six matchers: required RefId, then optional Id, Name, Description, StartId and
      // EndId, in that order. A path lacking both StartId and EndId still produces two option
      // matchers built from null, so the factory always receives six arguments.
      return this.Factory.CreateDtsxPipelinePathMatcher(this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.RefId, ctxt), this.PrepareOptionTypeMatcher(true, x.Id.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Id.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Name.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.Description.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.Description.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.StartId.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.StartId.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, x.EndId.HasValue ? this.PrepareTypeMatcher((Zenletia.Common.AST.ICompound)x.EndId.Value, ctxt) : null));
    }
  }
}
