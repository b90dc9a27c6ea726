/*
 * Turns a parsed Snowflake SQL pattern node into a matcher, with one virtual method per node type.
 * Each method casts the incoming ICompound to its concrete node type and prepares a child matcher
 * for every field. It then passes those child matchers, in field order, to the matching
 * Factory.Create…Matcher call. Children are prepared by kind: single values through
 * PrepareAtomValueMatcher, nested nodes through PrepareTypeMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher, and optional fields through PrepareOptionTypeMatcher, which
 * wraps one of the first two or null. The same IPrepareContext is passed unchanged into every
 * child call, so recursion through nested nodes shares one context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// C# evaluates the arguments left to right, so TaskDefaults is prepared before Assignments
        /// and both are done before the factory runs. The whole Assignments list becomes one
        /// sequence matcher, not one argument per element.
        /// </summary>
        public virtual IMatcher PrepareDcmTaskDefaultsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast goes through object so it compiles whatever the static relation between
            // ICompound and the node type. It is still checked at run time, so a compound of
            // another node type throws InvalidCastException here. Every method below opens the
            // same way.
            var nself = (SfDcmTaskDefaults)(object)xP;
            return Factory.CreateSfDcmTaskDefaultsMatcher(
                PrepareAtomValueMatcher(nself.TaskDefaults, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Assignments, ctxt));
        }
        
        /// <summary>
        /// Name and Comment both go through PrepareTypeMatcher, so each is matched as a nested node
        /// rather than a single atom value.
        /// </summary>
        public virtual IMatcher PrepareDcmViewColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDcmViewColumn)(object)xP;
            return Factory.CreateSfDcmViewColumnMatcher(
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareTypeMatcher(nself.Comment, ctxt));
        }
        
        /// <summary>
        /// The only child is the Columns list. An empty list still goes to
        /// PrepareCompoundSequenceTypeMatcher, so a matcher is produced for zero columns as well.
        /// </summary>
        public virtual IMatcher PrepareDcmViewColumnsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDcmViewColumns)(object)xP;
            return Factory.CreateSfDcmViewColumnsMatcher(
                PrepareCompoundSequenceTypeMatcher(nself.Columns, ctxt));
        }
        
        /// <summary>
        /// Expr is prepared recursively through PrepareTypeMatcher, so the work done here grows
        /// with the depth of the expression tree under it.
        /// </summary>
        public virtual IMatcher PrepareDcmWhereMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDcmWhere)(object)xP;
            return Factory.CreateSfDcmWhereMatcher(
                PrepareTypeMatcher(nself.Expr, ctxt));
        }
        
        /// <summary>
        /// A single atom field. The word value itself is handed to PrepareAtomValueMatcher and is
        /// not inspected here.
        /// </summary>
        public virtual IMatcher PrepareDcmWordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDcmWord)(object)xP;
            return Factory.CreateSfDcmWordMatcher(
                PrepareAtomValueMatcher(nself.Word, ctxt));
        }
        
        /// <summary>
        /// Factory arguments are positional: Ownership, ObjectKind, Name, RoleName. Swapping the
        /// two atom calls, or the two type calls, would still compile but would bind each matcher
        /// to the wrong slot.
        /// </summary>
        public virtual IMatcher PrepareGrantOwnershipMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfGrantOwnership)(object)xP;
            return Factory.CreateSfGrantOwnershipMatcher(
                PrepareAtomValueMatcher(nself.Ownership, ctxt),
                PrepareAtomValueMatcher(nself.ObjectKind, ctxt),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareTypeMatcher(nself.RoleName, ctxt));
        }
        
        /// <summary>
        /// Names and Expressions become two independent sequence matchers. Nothing here checks that
        /// the two lists have the same length.
        /// </summary>
        public virtual IMatcher PrepareSetMultipleVariablesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfSetMultipleVariables)(object)xP;
            return Factory.CreateSfSetMultipleVariablesMatcher(
                PrepareCompoundSequenceTypeMatcher(nself.Names, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Expressions, ctxt));
        }
        
        /// <summary>
        /// The single-variable form uses PrepareTypeMatcher for both Name and Expression, where the
        /// multiple-variable form above uses sequence matchers.
        /// </summary>
        public virtual IMatcher PrepareSetSingleVariableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfSetSingleVariable)(object)xP;
            return Factory.CreateSfSetSingleVariableMatcher(
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareTypeMatcher(nself.Expression, ctxt));
        }
        
        /// <summary>
        /// The node has no fields, so the factory call takes no arguments. nself is never read; the
        /// cast only rejects a compound of the wrong type before the matcher is built.
        /// </summary>
        public virtual IMatcher PrepareCopyGrantsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCopyGrants)(object)xP;
            return Factory.CreateSfCopyGrantsMatcher();
        }
        
        /// <summary>
        /// Same shape as PrepareCopyGrantsMatcher: a type-checking cast followed by a parameterless
        /// factory call.
        /// </summary>
        public virtual IMatcher PrepareCopyTagsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCopyTags)(object)xP;
            return Factory.CreateSfCopyTagsMatcher();
        }
        
        /// <summary>
        /// Literal here goes through PrepareTypeMatcher, whereas the Literal of
        /// SfDdlLiteralConfigurationValue below is an atom. The two same-named fields need
        /// different helpers.
        /// </summary>
        public virtual IMatcher PrepareDdlIdentConfigurationValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDdlIdentConfigurationValue)(object)xP;
            return Factory.CreateSfDdlIdentConfigurationValueMatcher(
                PrepareTypeMatcher(nself.Literal, ctxt));
        }
        
        /// <summary>
        /// Names is a list, so it is prepared as one sequence matcher covering all identifiers.
        /// </summary>
        public virtual IMatcher PrepareDdlIdentSequenceConfigurationValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDdlIdentSequenceConfigurationValue)(object)xP;
            return Factory.CreateSfDdlIdentSequenceConfigurationValueMatcher(
                PrepareCompoundSequenceTypeMatcher(nself.Names, ctxt));
        }
        
        /// <summary>
        /// Literal is a single atom value here, unlike in the ident configuration value above.
        /// </summary>
        public virtual IMatcher PrepareDdlLiteralConfigurationValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDdlLiteralConfigurationValue)(object)xP;
            return Factory.CreateSfDdlLiteralConfigurationValueMatcher(
                PrepareAtomValueMatcher(nself.Literal, ctxt));
        }
        
        /// <summary>
        /// The keyword is an atom and Value is a nested node. The kind of configuration value
        /// behind Value is chosen by whichever Prepare method handles it.
        /// </summary>
        public virtual IMatcher PrepareSimpleDdlConfigurationElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfSimpleDdlConfigurationElement)(object)xP;
            return Factory.CreateSfSimpleDdlConfigurationElementMatcher(
                PrepareAtomValueMatcher(nself.ConfigurationKeyword, ctxt),
                PrepareTypeMatcher(nself.Value, ctxt));
        }
        
        /// <summary>
        /// Optional field pattern: if With has a value, its atom matcher is wrapped with the flag
        /// false; otherwise null is passed with the same flag. Throughout this file the flag is
        /// false each time the wrapped matcher comes from PrepareAtomValueMatcher and true each
        /// time it comes from PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareWithProvisionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfWithProvision)(object)xP;
            return Factory.CreateSfWithProvisionMatcher(
                PrepareOptionTypeMatcher(false, nself.With.HasValue ?  PrepareAtomValueMatcher(nself.With.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(nself.Properties, ctxt));
        }
        
        /// <summary>
        /// Example: with OrReplace present, Transient absent and IfNotExists present, the factory
        /// receives option(true, m1), option(false, null) and option(true, m2). It then receives
        /// the Name and Options matchers, five arguments in all. Absent options still take their
        /// slot, so argument positions never shift.
        /// </summary>
        public virtual IMatcher PrepareCreateStandardDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCreateStandardDatabase)(object)xP;
            return Factory.CreateSfCreateStandardDatabaseMatcher(
                PrepareOptionTypeMatcher(true, nself.OrReplace.HasValue ?  PrepareTypeMatcher(nself.OrReplace.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, nself.Transient.HasValue ?  PrepareAtomValueMatcher(nself.Transient.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, nself.IfNotExists.HasValue ?  PrepareTypeMatcher(nself.IfNotExists.Value, ctxt) : null),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt));
        }
        
        /// <summary>
        /// Same five-argument shape as PrepareCreateStandardDatabaseMatcher. Field order and option
        /// flags match that method one for one.
        /// </summary>
        public virtual IMatcher PrepareCreateSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCreateSchema)(object)xP;
            return Factory.CreateSfCreateSchemaMatcher(
                PrepareOptionTypeMatcher(true, nself.OrReplace.HasValue ?  PrepareTypeMatcher(nself.OrReplace.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, nself.Transient.HasValue ?  PrepareAtomValueMatcher(nself.Transient.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, nself.IfNotExists.HasValue ?  PrepareTypeMatcher(nself.IfNotExists.Value, ctxt) : null),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt));
        }
        
        /// <summary>
        /// Days is a single atom, so the numeric value is matched as it stands and not parsed here.
        /// </summary>
        public virtual IMatcher PrepareDataRetentionTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDataRetentionTime)(object)xP;
            return Factory.CreateSfDataRetentionTimeMatcher(
                PrepareAtomValueMatcher(nself.Days, ctxt));
        }
        
        /// <summary>
        /// Example: with IfExists absent and CascadeRestrictKeyword present, the factory gets
        /// option(true, null), the SchemaName matcher and option(false, keyword matcher).
        /// </summary>
        public virtual IMatcher PrepareDropSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDropSchema)(object)xP;
            return Factory.CreateSfDropSchemaMatcher(
                PrepareOptionTypeMatcher(true, nself.IfExists.HasValue ?  PrepareTypeMatcher(nself.IfExists.Value, ctxt) : null),
                PrepareTypeMatcher(nself.SchemaName, ctxt),
                PrepareOptionTypeMatcher(false, nself.CascadeRestrictKeyword.HasValue ?  PrepareAtomValueMatcher(nself.CascadeRestrictKeyword.Value, ctxt) : null));
        }
        
        /// <summary>
        /// Precision is an optional nested node. When it is absent, PrepareOptionTypeMatcher
        /// receives null with the flag true.
        /// </summary>
        public virtual IMatcher PrepareTimestampTZMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfTimestampTZ)(object)xP;
            return Factory.CreateSfTimestampTZMatcher(
                PrepareOptionTypeMatcher(true, nself.Precision.HasValue ?  PrepareTypeMatcher(nself.Precision.Value, ctxt) : null));
        }
        
        /// <summary>
        /// No fields, so only the type-checking cast and a parameterless factory call remain.
        /// </summary>
        public virtual IMatcher PrepareDoubleTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDoubleType)(object)xP;
            return Factory.CreateSfDoubleTypeMatcher();
        }
        
        /// <summary>
        /// Size is optional and nested. The same pattern appears in PrepareStringTypeMatcher and
        /// PrepareTextTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareNumberTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfNumberType)(object)xP;
            return Factory.CreateSfNumberTypeMatcher(
                PrepareOptionTypeMatcher(true, nself.Size.HasValue ?  PrepareTypeMatcher(nself.Size.Value, ctxt) : null));
        }
        
        /// <summary>
        /// Lpar, InnerType and Rpar are three independent options. Nothing here requires Lpar and
        /// Rpar to be present together; each gets its own option matcher and flag.
        /// </summary>
        public virtual IMatcher PrepareArrayTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfArrayType)(object)xP;
            return Factory.CreateSfArrayTypeMatcher(
                PrepareOptionTypeMatcher(false, nself.Lpar.HasValue ?  PrepareAtomValueMatcher(nself.Lpar.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, nself.InnerType.HasValue ?  PrepareTypeMatcher(nself.InnerType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, nself.Rpar.HasValue ?  PrepareAtomValueMatcher(nself.Rpar.Value, ctxt) : null));
        }
        
        /// <summary>
        /// Fields is an optional nested node, wrapped with the flag true when present and null
        /// otherwise.
        /// </summary>
        public virtual IMatcher PrepareObjectTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfObjectType)(object)xP;
            return Factory.CreateSfObjectTypeMatcher(
                PrepareOptionTypeMatcher(true, nself.Fields.HasValue ?  PrepareTypeMatcher(nself.Fields.Value, ctxt) : null));
        }
        
        /// <summary>
        /// TableSignature is optional and, when present, prepared recursively as a nested node.
        /// </summary>
        public virtual IMatcher PrepareTableDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfTableDataType)(object)xP;
            return Factory.CreateSfTableDataTypeMatcher(
                PrepareOptionTypeMatcher(true, nself.TableSignature.HasValue ?  PrepareTypeMatcher(nself.TableSignature.Value, ctxt) : null));
        }
        
        /// <summary>
        /// No fields: cast for type checking, then a parameterless factory call.
        /// </summary>
        public virtual IMatcher PrepareBinaryTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfBinaryType)(object)xP;
            return Factory.CreateSfBinaryTypeMatcher();
        }
        
        /// <summary>
        /// Identical shape to PrepareNumberTypeMatcher: one optional nested Size.
        /// </summary>
        public virtual IMatcher PrepareStringTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfStringType)(object)xP;
            return Factory.CreateSfStringTypeMatcher(
                PrepareOptionTypeMatcher(true, nself.Size.HasValue ?  PrepareTypeMatcher(nself.Size.Value, ctxt) : null));
        }
        
        /// <summary>
        /// Identical shape to PrepareStringTypeMatcher: one optional nested Size.
        /// </summary>
        public virtual IMatcher PrepareTextTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfTextType)(object)xP;
            return Factory.CreateSfTextTypeMatcher(
                PrepareOptionTypeMatcher(true, nself.Size.HasValue ?  PrepareTypeMatcher(nself.Size.Value, ctxt) : null));
        }
        
        /// <summary>
        /// Compared with PrepareCreateStandardDatabaseMatcher, this has no OrReplace or IfNotExists
        /// options, leaving three arguments: Transient, Name, Options.
        /// </summary>
        public virtual IMatcher PrepareDefineDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineDatabase)(object)xP;
            return Factory.CreateSfDefineDatabaseMatcher(
                PrepareOptionTypeMatcher(false, nself.Transient.HasValue ?  PrepareAtomValueMatcher(nself.Transient.Value, ctxt) : null),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt));
        }
        
        /// <summary>
        /// QueryExpression is prepared last, after the DynamicTableOptions list, matching the
        /// factory's parameter order.
        /// </summary>
        public virtual IMatcher PrepareDefineDynamicTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineDynamicTable)(object)xP;
            return Factory.CreateSfDefineDynamicTableMatcher(
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.DynamicTableOptions, ctxt),
                PrepareTypeMatcher(nself.QueryExpression, ctxt));
        }
        
        /// <summary>
        /// The only child is the Options list, prepared as one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareDefineFunctionStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineFunctionStart)(object)xP;
            return Factory.CreateSfDefineFunctionStartMatcher(
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt));
        }
        
        /// <summary>
        /// The field is called StartOptions here, but it is handled exactly like Options in
        /// PrepareDefineFunctionStartMatcher.
        /// </summary>
        public virtual IMatcher PrepareDefineProcedureStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineProcedureStart)(object)xP;
            return Factory.CreateSfDefineProcedureStartMatcher(
                PrepareCompoundSequenceTypeMatcher(nself.StartOptions, ctxt));
        }
        
        /// <summary>
        /// Same three-argument shape as PrepareDefineDatabaseMatcher: optional atom Transient,
        /// nested Name, Options list.
        /// </summary>
        public virtual IMatcher PrepareDefineSchemaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineSchema)(object)xP;
            return Factory.CreateSfDefineSchemaMatcher(
                PrepareOptionTypeMatcher(false, nself.Transient.HasValue ?  PrepareAtomValueMatcher(nself.Transient.Value, ctxt) : null),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt));
        }
        
        /// <summary>
        /// Four arguments mix all kinds: nested name, optional atom With, the Options list and an
        /// optional nested CommentClause with the flag true.
        /// </summary>
        public virtual IMatcher PrepareDefineSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineSequence)(object)xP;
            return Factory.CreateSfDefineSequenceMatcher(
                PrepareTypeMatcher(nself.SequenceGeneratorName, ctxt),
                PrepareOptionTypeMatcher(false, nself.With.HasValue ?  PrepareAtomValueMatcher(nself.With.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt),
                PrepareOptionTypeMatcher(true, nself.CommentClause.HasValue ?  PrepareTypeMatcher(nself.CommentClause.Value, ctxt) : null));
        }
        
        /// <summary>
        /// Temporary is an optional atom with the flag false, followed by the nested Name and the
        /// Options list.
        /// </summary>
        public virtual IMatcher PrepareDefineStageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineStage)(object)xP;
            return Factory.CreateSfDefineStageMatcher(
                PrepareOptionTypeMatcher(false, nself.Temporary.HasValue ?  PrepareAtomValueMatcher(nself.Temporary.Value, ctxt) : null),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt));
        }
        
        /// <summary>
        /// Name, StreamSource and SourceName are each prepared as nested nodes.
        /// ConfigurationElements is the one list.
        /// </summary>
        public virtual IMatcher PrepareDefineStreamMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineStream)(object)xP;
            return Factory.CreateSfDefineStreamMatcher(
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareTypeMatcher(nself.StreamSource, ctxt),
                PrepareTypeMatcher(nself.SourceName, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.ConfigurationElements, ctxt));
        }
        
        /// <summary>
        /// TableScope is the only child: an optional nested node.
        /// </summary>
        public virtual IMatcher PrepareDefineTableStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineTableStart)(object)xP;
            return Factory.CreateSfDefineTableStartMatcher(
                PrepareOptionTypeMatcher(true, nself.TableScope.HasValue ?  PrepareTypeMatcher(nself.TableScope.Value, ctxt) : null));
        }
        
        /// <summary>
        /// OptionalStart is a sequence, not an option, so an absent start is presumably an empty
        /// list handled by the sequence helper rather than null.
        /// </summary>
        public virtual IMatcher PrepareDefineViewStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDefineViewStart)(object)xP;
            return Factory.CreateSfDefineViewStartMatcher(
                PrepareCompoundSequenceTypeMatcher(nself.OptionalStart, ctxt));
        }
        
        /// <summary>
        /// Same as PrepareDefineDynamicTableMatcher with an optional nested OrReplace added in
        /// front, shifting the other three arguments by one.
        /// </summary>
        public virtual IMatcher PrepareCreateDynamicTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCreateDynamicTable)(object)xP;
            return Factory.CreateSfCreateDynamicTableMatcher(
                PrepareOptionTypeMatcher(true, nself.OrReplace.HasValue ?  PrepareTypeMatcher(nself.OrReplace.Value, ctxt) : null),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.DynamicTableOptions, ctxt),
                PrepareTypeMatcher(nself.QueryExpression, ctxt));
        }
        
        /// <summary>
        /// No fields: cast for type checking, then a parameterless factory call.
        /// </summary>
        public virtual IMatcher PrepareDownstreamConfigurationValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfDownstreamConfigurationValue)(object)xP;
            return Factory.CreateSfDownstreamConfigurationValueMatcher();
        }
        
        /// <summary>
        /// RefreshModeType is a single atom, matched as it stands.
        /// </summary>
        public virtual IMatcher PrepareRefreshModeConfigurationValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfRefreshModeConfigurationValue)(object)xP;
            return Factory.CreateSfRefreshModeConfigurationValueMatcher(
                PrepareAtomValueMatcher(nself.RefreshModeType, ctxt));
        }
        
        /// <summary>
        /// The optional-existence field is spelled IfNotExist on this node, unlike IfNotExists on
        /// the schema and database nodes. Its flags follow the same true, false, true order as
        /// those methods.
        /// </summary>
        public virtual IMatcher PrepareCreateFileFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCreateFileFormat)(object)xP;
            return Factory.CreateSfCreateFileFormatMatcher(
                PrepareOptionTypeMatcher(true, nself.OrReplace.HasValue ?  PrepareTypeMatcher(nself.OrReplace.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, nself.Temporary.HasValue ?  PrepareAtomValueMatcher(nself.Temporary.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, nself.IfNotExist.HasValue ?  PrepareTypeMatcher(nself.IfNotExist.Value, ctxt) : null),
                PrepareTypeMatcher(nself.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.Options, ctxt));
        }
        
        /// <summary>
        /// No fields: cast for type checking, then a parameterless factory call.
        /// </summary>
        public virtual IMatcher PrepareAggregateOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfAggregateOption)(object)xP;
            return Factory.CreateSfAggregateOptionMatcher();
        }
        
        /// <summary>
        /// RoutineInvocation is nested, and IntoTargets is a list prepared as one sequence matcher.
        /// An empty IntoTargets list still yields a sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareCallMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCall)(object)xP;
            return Factory.CreateSfCallMatcher(
                PrepareTypeMatcher(nself.RoutineInvocation, ctxt),
                PrepareCompoundSequenceTypeMatcher(nself.IntoTargets, ctxt));
        }
        
        /// <summary>
        /// No fields: cast for type checking, then a parameterless factory call, like the other
        /// field-less nodes in this file.
        /// </summary>
        public virtual IMatcher PrepareCalledOnNullInputMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var nself = (SfCalledOnNullInput)(object)xP;
            return Factory.CreateSfCalledOnNullInputMatcher();
        }
    }
}
