/*
 * Gives the nested Builder of DtsxExecutable typed read, write and builder access to its child
 * members. Some children are single nodes: several DtsxLiteral values, logging options and a
 * DtsxExecutables node. Others are sequences: properties, connection managers, variables, property
 * expressions, precedence constraints, event handlers, package parameters and package variables. A
 * single node sits in a slot field with up to four entry points: a value property, a factory-based
 * builder getter, a setter that installs an existing builder, and a slot method returning a
 * MemberProxy through a lazily created static accessor. Each sequence pairs a plain property with
 * a cached SequenceBuilder, and replacing the sequence marks the builder modified and drops that
 * cache.
 */
using Zenletia.Common.AST;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxExecutable : IEtlOrchestrator
    {
        public partial class Builder
          : CompoundBuilder<DtsxExecutable>
        {
            /// <summary>
            /// Asks the base builder, through the explicit IBaseBuilder interface, for a child
            /// builder over enableConfig. The field is passed by ref so the call can inspect and
            /// replace the slot in place. The factory decides the concrete builder type returned,
            /// and TNode may be any DtsxLiteral subtype.
            /// </summary>
            public TBuilder GetEnableConfigBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref enableConfig); }
            /// <summary>
            /// Installs a builder the caller already holds, handing this Builder along with it.
            /// GetEnableConfigBuilder instead obtains a builder through a factory.
            /// </summary>
            public void SetEnableConfigBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLiteral
            { enableConfig.SetBuilder(builder, this); }
            /// <summary>
            /// Static, so one accessor serves every Builder instance; it stays null until the first
            /// GetEnableConfigSlot call fills it.
            /// </summary>
            private static MemberAccessor<DtsxLiteral, Builder> EnableConfigMemberAccessor;
            public MemberProxy<DtsxLiteral>
                GetEnableConfigSlot()
            {
                // The null-coalescing assignment builds the accessor on first use and reuses it on
                // every later call. Its lambda returns a ref to the enableConfig field of
                // whichever Builder it is given, so the accessor reaches the field itself, and
                // CreateMemberProxy binds it to this instance.
                return CreateMemberProxy
                    <Builder, DtsxLiteral>
                    ( this, 
                      EnableConfigMemberAccessor ??
                          ( EnableConfigMemberAccessor = 
                              new MemberAccessor<DtsxLiteral, Builder>(b => ref b.enableConfig) ) );
            }

            /// <summary>
            /// Reading returns the node held in the checkpointFileName slot through Value. Writing
            /// hands the value and this Builder to SetValue rather than assigning the slot field
            /// directly.
            /// </summary>
            public DtsxLiteral CheckpointFileName
            {
                get
                { return this.checkpointFileName.Value; }
                set
                { this.checkpointFileName.SetValue(value, this); }
            }

            /// <summary>
            /// Uses the same factory route as GetEnableConfigBuilder, with checkpointFileName
            /// passed by ref.
            /// </summary>
            public TBuilder GetCheckpointFileNameBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref checkpointFileName); }
            /// <summary>
            /// Replaces whatever the checkpointFileName slot held with the caller's builder,
            /// passing this Builder as well.
            /// </summary>
            public void SetCheckpointFileNameBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLiteral
            { checkpointFileName.SetBuilder(builder, this); }
            /// <summary>
            /// Shared by all Builder instances and created by GetCheckpointFileNameSlot on its
            /// first call.
            /// </summary>
            private static MemberAccessor<DtsxLiteral, Builder> CheckpointFileNameMemberAccessor;
            public MemberProxy<DtsxLiteral>
                GetCheckpointFileNameSlot()
            {
                return CreateMemberProxy
                    <Builder, DtsxLiteral>
                    ( this, 
                      CheckpointFileNameMemberAccessor ??
                          ( CheckpointFileNameMemberAccessor = 
                              new MemberAccessor<DtsxLiteral, Builder>(b => ref b.checkpointFileName) ) );
            }

            /// <summary>
            /// Follows the same property, builder, setter and slot scheme as CheckpointFileName,
            /// applied to saveCheckpoints.
            /// </summary>
            public DtsxLiteral SaveCheckpoints
            {
                get
                { return this.saveCheckpoints.Value; }
                set
                { this.saveCheckpoints.SetValue(value, this); }
            }

            public TBuilder GetSaveCheckpointsBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref saveCheckpoints); }
            public void SetSaveCheckpointsBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLiteral
            { saveCheckpoints.SetBuilder(builder, this); }
            /// <summary>
            /// Its own static accessor, separate from the others, so each slot method caches a
            /// lambda that targets only its own field.
            /// </summary>
            private static MemberAccessor<DtsxLiteral, Builder> SaveCheckpointsMemberAccessor;
            public MemberProxy<DtsxLiteral>
                GetSaveCheckpointsSlot()
            {
                return CreateMemberProxy
                    <Builder, DtsxLiteral>
                    ( this, 
                      SaveCheckpointsMemberAccessor ??
                          ( SaveCheckpointsMemberAccessor = 
                              new MemberAccessor<DtsxLiteral, Builder>(b => ref b.saveCheckpoints) ) );
            }

            /// <summary>
            /// Another DtsxLiteral slot with the same four entry points, here over checkpointUsage.
            /// </summary>
            public DtsxLiteral CheckpointUsage
            {
                get
                { return this.checkpointUsage.Value; }
                set
                { this.checkpointUsage.SetValue(value, this); }
            }

            public TBuilder GetCheckpointUsageBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref checkpointUsage); }
            public void SetCheckpointUsageBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLiteral
            { checkpointUsage.SetBuilder(builder, this); }
            private static MemberAccessor<DtsxLiteral, Builder> CheckpointUsageMemberAccessor;
            public MemberProxy<DtsxLiteral>
                GetCheckpointUsageSlot()
            {
                return CreateMemberProxy
                    <Builder, DtsxLiteral>
                    ( this, 
                      CheckpointUsageMemberAccessor ??
                          ( CheckpointUsageMemberAccessor = 
                              new MemberAccessor<DtsxLiteral, Builder>(b => ref b.checkpointUsage) ) );
            }

            /// <summary>
            /// Stored as a DtsxLiteral node like the checkpoint members, so callers read and
            /// replace it as a whole node through Value and SetValue.
            /// </summary>
            public DtsxLiteral SuppressConfigurationWarnings
            {
                get
                { return this.suppressConfigurationWarnings.Value; }
                set
                { this.suppressConfigurationWarnings.SetValue(value, this); }
            }

            public TBuilder GetSuppressConfigurationWarningsBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref suppressConfigurationWarnings); }
            public void SetSuppressConfigurationWarningsBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLiteral
            { suppressConfigurationWarnings.SetBuilder(builder, this); }
            private static MemberAccessor<DtsxLiteral, Builder> SuppressConfigurationWarningsMemberAccessor;
            public MemberProxy<DtsxLiteral>
                GetSuppressConfigurationWarningsSlot()
            {
                return CreateMemberProxy
                    <Builder, DtsxLiteral>
                    ( this, 
                      SuppressConfigurationWarningsMemberAccessor ??
                          ( SuppressConfigurationWarningsMemberAccessor = 
                              new MemberAccessor<DtsxLiteral, Builder>(b => ref b.suppressConfigurationWarnings) ) );
            }

            /// <summary>
            /// Also typed as a DtsxLiteral, so it is handled as a node and not as a parsed version
            /// number.
            /// </summary>
            public DtsxLiteral LastModifiedProductVersion
            {
                get
                { return this.lastModifiedProductVersion.Value; }
                set
                { this.lastModifiedProductVersion.SetValue(value, this); }
            }

            public TBuilder GetLastModifiedProductVersionBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref lastModifiedProductVersion); }
            public void SetLastModifiedProductVersionBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLiteral
            { lastModifiedProductVersion.SetBuilder(builder, this); }
            private static MemberAccessor<DtsxLiteral, Builder> LastModifiedProductVersionMemberAccessor;
            public MemberProxy<DtsxLiteral>
                GetLastModifiedProductVersionSlot()
            {
                return CreateMemberProxy
                    <Builder, DtsxLiteral>
                    ( this, 
                      LastModifiedProductVersionMemberAccessor ??
                          ( LastModifiedProductVersionMemberAccessor = 
                              new MemberAccessor<DtsxLiteral, Builder>(b => ref b.lastModifiedProductVersion) ) );
            }

            /// <summary>
            /// The first read wraps the current properties sequence in a new SequenceBuilder and
            /// caches it. Later reads return that same builder until the Properties setter clears
            /// the cache.
            /// </summary>
            public SequenceBuilder<DtsxProperty> PropertiesBuilder
            {
                get
                { return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties)); }
            }
            public Sequence<DtsxProperty> Properties
            {
                get
                { return properties; }
                set
                {
                    // Swapping the sequence marks this Builder modified and discards the cached
                    // builder; without the reset, PropertiesBuilder would keep editing the
                    // replaced sequence. For example, read PropertiesBuilder (it wraps sequence
                    // A), assign B, then read again: the cache is now null, so a new builder over
                    // B is made.
                    properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }
            /// <summary>
            /// Uses the same lazy cache as PropertiesBuilder, over connectionManagers.
            /// </summary>
            public SequenceBuilder<DtsxExecutableConnectionManager> ConnectionManagersBuilder
            {
                get
                { return connectionManagersBuilder ?? (connectionManagersBuilder = CreateSequenceBuilder(connectionManagers)); }
            }
            public Sequence<DtsxExecutableConnectionManager> ConnectionManagers
            {
                get
                { return connectionManagers; }
                set
                {
                    // Follows the same reset rule as Properties: mark modified, then drop the
                    // stale connection-manager builder so the next ConnectionManagersBuilder read
                    // wraps the new sequence.
                    connectionManagers = value;
                    SetModified();
                    connectionManagersBuilder = null;
                }
            }
            /// <summary>
            /// The cached builder over variables is valid only until Variables is reassigned.
            /// </summary>
            public SequenceBuilder<DtsxVariable> VariablesBuilder
            {
                get
                { return variablesBuilder ?? (variablesBuilder = CreateSequenceBuilder(variables)); }
            }
            public Sequence<DtsxVariable> Variables
            {
                get
                { return variables; }
                set
                {
                    // The replacement sequence takes effect at once; the next VariablesBuilder
                    // read builds over it because the cache is cleared here.
                    variables = value;
                    SetModified();
                    variablesBuilder = null;
                }
            }
            /// <summary>
            /// Typed as DtsxLoggingOptions rather than a literal, so its builder methods accept
            /// only DtsxLoggingOptions subtypes.
            /// </summary>
            public DtsxLoggingOptions LoggingOptions
            {
                get
                { return this.loggingOptions.Value; }
                set
                { this.loggingOptions.SetValue(value, this); }
            }

            public TBuilder GetLoggingOptionsBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLoggingOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref loggingOptions); }
            /// <summary>
            /// Passes DtsxLoggingOptions.Factory to the generic overload, so a caller gets a
            /// DtsxLoggingOptions.Builder without naming a factory or type arguments.
            /// </summary>
            public DtsxLoggingOptions.Builder
                GetLoggingOptionsBuilder()
            { return GetLoggingOptionsBuilder(DtsxLoggingOptions.Factory); }
            public void SetLoggingOptionsBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLoggingOptions
            { loggingOptions.SetBuilder(builder, this); }
            /// <summary>
            /// Static and filled on the first GetLoggingOptionsSlot call, like the literal
            /// accessors above.
            /// </summary>
            private static MemberAccessor<DtsxLoggingOptions, Builder> LoggingOptionsMemberAccessor;
            public MemberProxy<DtsxLoggingOptions>
                GetLoggingOptionsSlot()
            {
                return CreateMemberProxy
                    <Builder, DtsxLoggingOptions>
                    ( this, 
                      LoggingOptionsMemberAccessor ??
                          ( LoggingOptionsMemberAccessor = 
                              new MemberAccessor<DtsxLoggingOptions, Builder>(b => ref b.loggingOptions) ) );
            }
            public SequenceBuilder<DtsxPropertyExpression> PropertyExpressionsBuilder
            {
                // Reuses the builder created on the first read until PropertyExpressions is
                // assigned again.
                get
                { return propertyExpressionsBuilder ?? (propertyExpressionsBuilder = CreateSequenceBuilder(propertyExpressions)); }
            }
            public Sequence<DtsxPropertyExpression> PropertyExpressions
            {
                get
                { return propertyExpressions; }
                set
                {
                    // Marks this Builder modified and clears the cached expression builder,
                    // keeping the cached builder and the stored sequence in step.
                    propertyExpressions = value;
                    SetModified();
                    propertyExpressionsBuilder = null;
                }
            }
            /// <summary>
            /// Single-node member of type DtsxExecutables, handled like LoggingOptions, including a
            /// parameterless builder shortcut.
            /// </summary>
            public DtsxExecutables Executables
            {
                get
                { return this.executables.Value; }
                set
                { this.executables.SetValue(value, this); }
            }

            public TBuilder GetExecutablesBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxExecutables
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref executables); }
            /// <summary>
            /// Supplies DtsxExecutables.Factory to the generic overload and returns that type's
            /// Builder.
            /// </summary>
            public DtsxExecutables.Builder
                GetExecutablesBuilder()
            { return GetExecutablesBuilder(DtsxExecutables.Factory); }
            public void SetExecutablesBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxExecutables
            { executables.SetBuilder(builder, this); }
            /// <summary>
            /// Shared across Builder instances; GetExecutablesSlot creates it when first called.
            /// </summary>
            private static MemberAccessor<DtsxExecutables, Builder> ExecutablesMemberAccessor;
            public MemberProxy<DtsxExecutables>
                GetExecutablesSlot()
            {
                return CreateMemberProxy
                    <Builder, DtsxExecutables>
                    ( this, 
                      ExecutablesMemberAccessor ??
                          ( ExecutablesMemberAccessor = 
                              new MemberAccessor<DtsxExecutables, Builder>(b => ref b.executables) ) );
            }
            public SequenceBuilder<DtsxPrecedenceConstraint> PrecedenceConstraintsBuilder
            {
                // Caches a builder over precedenceConstraints on first read, in the same way as
                // the other sequence builders.
                get
                { return precedenceConstraintsBuilder ?? (precedenceConstraintsBuilder = CreateSequenceBuilder(precedenceConstraints)); }
            }
            public Sequence<DtsxPrecedenceConstraint> PrecedenceConstraints
            {
                get
                { return precedenceConstraints; }
                set
                {
                    // Marks this Builder modified and drops the cached constraint builder so later
                    // edits go to the new sequence.
                    precedenceConstraints = value;
                    SetModified();
                    precedenceConstraintsBuilder = null;
                }
            }
            public SequenceBuilder<DtsxEventHandler> EventHandlersBuilder
            {
                // The first read creates the event-handler sequence builder; later reads reuse it.
                get
                { return eventHandlersBuilder ?? (eventHandlersBuilder = CreateSequenceBuilder(eventHandlers)); }
            }
            public Sequence<DtsxEventHandler> EventHandlers
            {
                get
                { return eventHandlers; }
                set
                {
                    // Replacing the handlers marks this Builder modified and clears the cached
                    // builder.
                    eventHandlers = value;
                    SetModified();
                    eventHandlersBuilder = null;
                }
            }
            public SequenceBuilder<DtsxPackageParameter> PackageParametersBuilder
            {
                // The package-parameter builder is cached after the first read and rebuilt only
                // after PackageParameters is reassigned.
                get
                { return packageParametersBuilder ?? (packageParametersBuilder = CreateSequenceBuilder(packageParameters)); }
            }
            public Sequence<DtsxPackageParameter> PackageParameters
            {
                get
                { return packageParameters; }
                set
                {
                    // Marks this Builder modified and discards the package-parameter builder that
                    // wrapped the previous sequence.
                    packageParameters = value;
                    SetModified();
                    packageParametersBuilder = null;
                }
            }
            public SequenceBuilder<DtsxPackageVariable> PackageVariablesBuilder
            {
                // Uses the same lazy cache as the other sequence builders, over packageVariables.
                get
                { return packageVariablesBuilder ?? (packageVariablesBuilder = CreateSequenceBuilder(packageVariables)); }
            }
            public Sequence<DtsxPackageVariable> PackageVariables
            {
                get
                { return packageVariables; }
                set
                {
                    // Marks this Builder modified and clears packageVariablesBuilder, as every
                    // sequence setter here does.
                    packageVariables = value;
                    SetModified();
                    packageVariablesBuilder = null;
                }
            }

            /// <summary>
            /// Another DtsxLiteral slot; reads go through Value and writes through SetValue with
            /// this Builder.
            /// </summary>
            public DtsxLiteral DesignTimeProperties
            {
                get
                { return this.designTimeProperties.Value; }
                set
                { this.designTimeProperties.SetValue(value, this); }
            }

            /// <summary>
            /// Uses the same by-ref factory call as the other literal slots, over
            /// designTimeProperties.
            /// </summary>
            public TBuilder GetDesignTimePropertiesBuilder
                    <TNode, TBuilder>
                ( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref designTimeProperties); }
            public void SetDesignTimePropertiesBuilder
                    <TNode>
                ( IAstBuilder<TNode> builder )
                where TNode : DtsxLiteral
            { designTimeProperties.SetBuilder(builder, this); }
            /// <summary>
            /// Static, so one accessor serves every Builder instance; it stays null until the first
            /// GetDesignTimePropertiesSlot call.
            /// </summary>
            private static MemberAccessor<DtsxLiteral, Builder> DesignTimePropertiesMemberAccessor;
            public MemberProxy<DtsxLiteral>
                GetDesignTimePropertiesSlot()
            {
                // Like every slot method here, it builds the accessor on first use and then reuses
                // it. The ref-returning lambda points at designTimeProperties, so the proxy reads
                // and writes this Builder's field.
                return CreateMemberProxy
                    <Builder, DtsxLiteral>
                    ( this, 
                      DesignTimePropertiesMemberAccessor ??
                          ( DesignTimePropertiesMemberAccessor = 
                              new MemberAccessor<DtsxLiteral, Builder>(b => ref b.designTimeProperties) ) );
            }
        }
    }
}
