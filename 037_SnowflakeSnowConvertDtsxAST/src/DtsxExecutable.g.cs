namespace Snowflake.SnowConvert.Dtsx.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.Linq;
    
    /// <summary>
    /// Represents DtsxExecutable Ast class
    /// </summary>
    public partial class DtsxExecutable : DtsxCompound
    {
        [ExcludeFromCodeCoverage()]
        public partial class Builder : CompoundBuilder<DtsxExecutable>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> refId;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> executableType;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> disableEventHandlers;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> forceExecValue;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> execValue;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> forceExecutionResult;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> disabled;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> failPackageOnFailure;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> failParentOnFailure;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> maxErrorCount;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> iSOLevel;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> localeID;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> transactionOption;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> delayValidation;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> execValueType;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> description;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> dTSID;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> creationName;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> objectName;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> versionComments;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> creatorName;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> creatorComputerName;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> creationDate;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> packageType;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> protectionLevel;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> maxConcurrentExecutables;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> packagePriorityClass;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> versionMajor;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> versionMinor;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> versionBuild;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> versionGUID;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> enableConfig;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> checkpointFileName;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> saveCheckpoints;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> checkpointUsage;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> suppressConfigurationWarnings;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> lastModifiedProductVersion;
            private Sequence<DtsxProperty> properties;
            private SequenceBuilder<DtsxProperty> propertiesBuilder;
            private Sequence<DtsxExecutableConnectionManager> connectionManagers;
            private SequenceBuilder<DtsxExecutableConnectionManager> connectionManagersBuilder;
            private Sequence<DtsxVariable> variables;
            private SequenceBuilder<DtsxVariable> variablesBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLoggingOptions> loggingOptions;
            private Sequence<DtsxPropertyExpression> propertyExpressions;
            private SequenceBuilder<DtsxPropertyExpression> propertyExpressionsBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxExecutables> executables;
            private Sequence<DtsxPrecedenceConstraint> precedenceConstraints;
            private SequenceBuilder<DtsxPrecedenceConstraint> precedenceConstraintsBuilder;
            private Sequence<DtsxEventHandler> eventHandlers;
            private SequenceBuilder<DtsxEventHandler> eventHandlersBuilder;
            private Sequence<DtsxPackageParameter> packageParameters;
            private SequenceBuilder<DtsxPackageParameter> packageParametersBuilder;
            private Sequence<DtsxPackageVariable> packageVariables;
            private SequenceBuilder<DtsxPackageVariable> packageVariablesBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> designTimeProperties;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="DtsxExecutable.Builder"/> class.
            /// </summary>
            /// <param name="origin">Element from which to initialize the builder.</param>
            public Builder(DtsxExecutable origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.refId.Value = origin.RefId;
                    this.executableType.Value = origin.ExecutableType;
                    if (origin.DisableEventHandlers.HasValue)
                    {
                        this.disableEventHandlers.Value = origin.DisableEventHandlers.Value;
                    }
                    if (origin.ForceExecValue.HasValue)
                    {
                        this.forceExecValue.Value = origin.ForceExecValue.Value;
                    }
                    if (origin.ExecValue.HasValue)
                    {
                        this.execValue.Value = origin.ExecValue.Value;
                    }
                    if (origin.ForceExecutionResult.HasValue)
                    {
                        this.forceExecutionResult.Value = origin.ForceExecutionResult.Value;
                    }
                    if (origin.Disabled.HasValue)
                    {
                        this.disabled.Value = origin.Disabled.Value;
                    }
                    if (origin.FailPackageOnFailure.HasValue)
                    {
                        this.failPackageOnFailure.Value = origin.FailPackageOnFailure.Value;
                    }
                    if (origin.FailParentOnFailure.HasValue)
                    {
                        this.failParentOnFailure.Value = origin.FailParentOnFailure.Value;
                    }
                    if (origin.MaxErrorCount.HasValue)
                    {
                        this.maxErrorCount.Value = origin.MaxErrorCount.Value;
                    }
                    if (origin.ISOLevel.HasValue)
                    {
                        this.iSOLevel.Value = origin.ISOLevel.Value;
                    }
                    if (origin.LocaleID.HasValue)
                    {
                        this.localeID.Value = origin.LocaleID.Value;
                    }
                    if (origin.TransactionOption.HasValue)
                    {
                        this.transactionOption.Value = origin.TransactionOption.Value;
                    }
                    if (origin.DelayValidation.HasValue)
                    {
                        this.delayValidation.Value = origin.DelayValidation.Value;
                    }
                    this.execValueType.Value = origin.ExecValueType;
                    if (origin.Description.HasValue)
                    {
                        this.description.Value = origin.Description.Value;
                    }
                    this.dTSID.Value = origin.DTSID;
                    this.creationName.Value = origin.CreationName;
                    if (origin.ObjectName.HasValue)
                    {
                        this.objectName.Value = origin.ObjectName.Value;
                    }
                    if (origin.VersionComments.HasValue)
                    {
                        this.versionComments.Value = origin.VersionComments.Value;
                    }
                    if (origin.CreatorName.HasValue)
                    {
                        this.creatorName.Value = origin.CreatorName.Value;
                    }
                    if (origin.CreatorComputerName.HasValue)
                    {
                        this.creatorComputerName.Value = origin.CreatorComputerName.Value;
                    }
                    if (origin.CreationDate.HasValue)
                    {
                        this.creationDate.Value = origin.CreationDate.Value;
                    }
                    if (origin.PackageType.HasValue)
                    {
                        this.packageType.Value = origin.PackageType.Value;
                    }
                    if (origin.ProtectionLevel.HasValue)
                    {
                        this.protectionLevel.Value = origin.ProtectionLevel.Value;
                    }
                    if (origin.MaxConcurrentExecutables.HasValue)
                    {
                        this.maxConcurrentExecutables.Value = origin.MaxConcurrentExecutables.Value;
                    }
                    if (origin.PackagePriorityClass.HasValue)
                    {
                        this.packagePriorityClass.Value = origin.PackagePriorityClass.Value;
                    }
                    if (origin.VersionMajor.HasValue)
                    {
                        this.versionMajor.Value = origin.VersionMajor.Value;
                    }
                    if (origin.VersionMinor.HasValue)
                    {
                        this.versionMinor.Value = origin.VersionMinor.Value;
                    }
                    if (origin.VersionBuild.HasValue)
                    {
                        this.versionBuild.Value = origin.VersionBuild.Value;
                    }
                    if (origin.VersionGUID.HasValue)
                    {
                        this.versionGUID.Value = origin.VersionGUID.Value;
                    }
                    if (origin.EnableConfig.HasValue)
                    {
                        this.enableConfig.Value = origin.EnableConfig.Value;
                    }
                    if (origin.CheckpointFileName.HasValue)
                    {
                        this.checkpointFileName.Value = origin.CheckpointFileName.Value;
                    }
                    if (origin.SaveCheckpoints.HasValue)
                    {
                        this.saveCheckpoints.Value = origin.SaveCheckpoints.Value;
                    }
                    if (origin.CheckpointUsage.HasValue)
                    {
                        this.checkpointUsage.Value = origin.CheckpointUsage.Value;
                    }
                    if (origin.SuppressConfigurationWarnings.HasValue)
                    {
                        this.suppressConfigurationWarnings.Value = origin.SuppressConfigurationWarnings.Value;
                    }
                    if (origin.LastModifiedProductVersion.HasValue)
                    {
                        this.lastModifiedProductVersion.Value = origin.LastModifiedProductVersion.Value;
                    }
                    this.properties = origin.Properties;
                    this.connectionManagers = origin.ConnectionManagers;
                    this.variables = origin.Variables;
                    if (origin.LoggingOptions.HasValue)
                    {
                        this.loggingOptions.Value = origin.LoggingOptions.Value;
                    }
                    this.propertyExpressions = origin.PropertyExpressions;
                    if (origin.Executables.HasValue)
                    {
                        this.executables.Value = origin.Executables.Value;
                    }
                    this.precedenceConstraints = origin.PrecedenceConstraints;
                    this.eventHandlers = origin.EventHandlers;
                    this.packageParameters = origin.PackageParameters;
                    this.packageVariables = origin.PackageVariables;
                    if (origin.DesignTimeProperties.HasValue)
                    {
                        this.designTimeProperties.Value = origin.DesignTimeProperties.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return DtsxConstants.Executable;
                }
            }
            
            public DtsxLiteral RefId
            {
                get
                {
                    return this.refId.Value;
                }
                set
                {
                    this.refId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RefId value can\'t be null."), this);
                }
            }
            
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.refId);
            }
            
            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.refId.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetRefIdSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.refId);
            }
            
            public DtsxLiteral ExecutableType
            {
                get
                {
                    return this.executableType.Value;
                }
                set
                {
                    this.executableType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ExecutableType value can\'t be null."), this);
                }
            }
            
            public TBuilder GetExecutableTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.executableType);
            }
            
            public void SetExecutableTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.executableType.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetExecutableTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.executableType);
            }
            
            public DtsxLiteral DisableEventHandlers
            {
                get
                {
                    return this.disableEventHandlers.Value;
                }
                set
                {
                    this.disableEventHandlers.SetValue(value, this);
                }
            }
            
            public TBuilder GetDisableEventHandlersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.disableEventHandlers);
            }
            
            public void SetDisableEventHandlersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.disableEventHandlers.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDisableEventHandlersSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.disableEventHandlers);
            }
            
            public DtsxLiteral ForceExecValue
            {
                get
                {
                    return this.forceExecValue.Value;
                }
                set
                {
                    this.forceExecValue.SetValue(value, this);
                }
            }
            
            public TBuilder GetForceExecValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.forceExecValue);
            }
            
            public void SetForceExecValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.forceExecValue.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetForceExecValueSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.forceExecValue);
            }
            
            public DtsxLiteral ExecValue
            {
                get
                {
                    return this.execValue.Value;
                }
                set
                {
                    this.execValue.SetValue(value, this);
                }
            }
            
            public TBuilder GetExecValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.execValue);
            }
            
            public void SetExecValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.execValue.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetExecValueSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.execValue);
            }
            
            public DtsxLiteral ForceExecutionResult
            {
                get
                {
                    return this.forceExecutionResult.Value;
                }
                set
                {
                    this.forceExecutionResult.SetValue(value, this);
                }
            }
            
            public TBuilder GetForceExecutionResultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.forceExecutionResult);
            }
            
            public void SetForceExecutionResultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.forceExecutionResult.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetForceExecutionResultSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.forceExecutionResult);
            }
            
            public DtsxLiteral Disabled
            {
                get
                {
                    return this.disabled.Value;
                }
                set
                {
                    this.disabled.SetValue(value, this);
                }
            }
            
            public TBuilder GetDisabledBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.disabled);
            }
            
            public void SetDisabledBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.disabled.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDisabledSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.disabled);
            }
            
            public DtsxLiteral FailPackageOnFailure
            {
                get
                {
                    return this.failPackageOnFailure.Value;
                }
                set
                {
                    this.failPackageOnFailure.SetValue(value, this);
                }
            }
            
            public TBuilder GetFailPackageOnFailureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.failPackageOnFailure);
            }
            
            public void SetFailPackageOnFailureBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.failPackageOnFailure.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetFailPackageOnFailureSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.failPackageOnFailure);
            }
            
            public DtsxLiteral FailParentOnFailure
            {
                get
                {
                    return this.failParentOnFailure.Value;
                }
                set
                {
                    this.failParentOnFailure.SetValue(value, this);
                }
            }
            
            public TBuilder GetFailParentOnFailureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.failParentOnFailure);
            }
            
            public void SetFailParentOnFailureBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.failParentOnFailure.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetFailParentOnFailureSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.failParentOnFailure);
            }
            
            public DtsxLiteral MaxErrorCount
            {
                get
                {
                    return this.maxErrorCount.Value;
                }
                set
                {
                    this.maxErrorCount.SetValue(value, this);
                }
            }
            
            public TBuilder GetMaxErrorCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.maxErrorCount);
            }
            
            public void SetMaxErrorCountBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.maxErrorCount.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetMaxErrorCountSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.maxErrorCount);
            }
            
            public DtsxLiteral ISOLevel
            {
                get
                {
                    return this.iSOLevel.Value;
                }
                set
                {
                    this.iSOLevel.SetValue(value, this);
                }
            }
            
            public TBuilder GetISOLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.iSOLevel);
            }
            
            public void SetISOLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.iSOLevel.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetISOLevelSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.iSOLevel);
            }
            
            public DtsxLiteral LocaleID
            {
                get
                {
                    return this.localeID.Value;
                }
                set
                {
                    this.localeID.SetValue(value, this);
                }
            }
            
            public TBuilder GetLocaleIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.localeID);
            }
            
            public void SetLocaleIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.localeID.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetLocaleIDSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, target => ref target.localeID);
            }
            
            public DtsxLiteral TransactionOption
            {
                get
                {
                    return this.transactionOption.Value;
                }
                set
                {
                    this.transactionOption.SetValue(value, this);
                }
            }
        }
    }
}
