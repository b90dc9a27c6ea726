/*
 * Defines the nested Builder's accessors for the literal-valued attributes of a DtsxExecutable
 * being built, where each attribute is a DtsxLiteral held in a private slot field. Each slot can
 * be reached in up to three ways: a property that reads `Value` or writes through `SetValue`, a
 * pair of methods that get or replace the child builder feeding that slot, and a method returning
 * a `MemberProxy` bound to the field by reference. All three routes act on the same field, so a
 * value set through the property and a builder installed through the Set…Builder method compete
 * for one slot. Only the ExecValueType, DTSID and CreationName setters reject null; every other
 * setter passes null straight to the slot.
 */
using System;
using Zenletia.Common.AST;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxExecutable : DtsxCompound, IEtlOrchestrator, IEtlCompound, IEtlMiningObject
    {
        public new partial class Builder : CompoundBuilder<DtsxExecutable>
        {
            /// <summary>
            /// Getter returns whatever the slot's `Value` holds right now, and setter hands the
            /// value plus this builder to `SetValue`. Null is not checked here, so null reaches the
            /// slot unchanged.
            /// </summary>
            public DtsxLiteral DelayValidation
            {
                get
                {
                    return delayValidation.Value;
                }
                set
                {
                    delayValidation.SetValue(value, this);
                }
            }
            public DtsxLiteral ExecValueType
            {
                get
                {
                    return execValueType.Value;
                }
                set
                {
                    // The `?? throw` runs before `SetValue` is called, so a null never reaches the
                    // slot and the slot keeps its previous content. The message is built from
                    // `nameof`, giving "ExecValueType value can't be null." and staying correct if
                    // the property is renamed.
                    execValueType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ExecValueType)} value can't be null."), this);
                }
            }
            public DtsxLiteral Description
            {
                get
                {
                    return description.Value;
                }
                set
                {
                    // Unlike ExecValueType just above, Description has no null guard, so assigning
                    // null is a legal way to pass an empty value to the slot.
                    description.SetValue(value, this);
                }
            }
            public DtsxLiteral DTSID
            {
                get
                {
                    return dTSID.Value;
                }
                set
                {
                    // Same guard as ExecValueType: assigning null throws `ArgumentNullException`
                    // with parameter name "value", and the DTSID slot is left as it was.
                    dTSID.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DTSID)} value can't be null."), this);
                }
            }
            public DtsxLiteral CreationName
            {
                get
                {
                    return creationName.Value;
                }
                set
                {
                    // Third and last guarded setter in this builder; the guard only covers this
                    // property path, since `SetCreationNameBuilder` below can still install a
                    // builder for this slot without any null check on its result.
                    creationName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CreationName)} value can't be null."), this);
                }
            }
            public DtsxLiteral ObjectName
            {
                get
                {
                    return objectName.Value;
                }
                set
                {
                    // Accepts null like most setters here; only ExecValueType, DTSID and
                    // CreationName throw on null.
                    objectName.SetValue(value, this);
                }
            }
            public DtsxLiteral VersionComments
            {
                get
                {
                    return versionComments.Value;
                }
                set
                {
                    versionComments.SetValue(value, this);
                }
            }
            public DtsxLiteral CreatorName
            {
                get
                {
                    return creatorName.Value;
                }
                set
                {
                    // The setter takes a whole DtsxLiteral node rather than a string, so any text
                    // content is whatever that node already carries.
                    creatorName.SetValue(value, this);
                }
            }
            public DtsxLiteral CreatorComputerName
            {
                get
                {
                    return creatorComputerName.Value;
                }
                set
                {
                    creatorComputerName.SetValue(value, this);
                }
            }
            public DtsxLiteral CreationDate
            {
                get
                {
                    return creationDate.Value;
                }
                set
                {
                    // Stored as a DtsxLiteral like the rest; no date parsing or format check takes
                    // place in this setter.
                    creationDate.SetValue(value, this);
                }
            }
            public DtsxLiteral PackageType
            {
                get
                {
                    return packageType.Value;
                }
                set
                {
                    packageType.SetValue(value, this);
                }
            }
            public DtsxLiteral ProtectionLevel
            {
                get
                {
                    return protectionLevel.Value;
                }
                set
                {
                    protectionLevel.SetValue(value, this);
                }
            }
            public DtsxLiteral MaxConcurrentExecutables
            {
                get
                {
                    return maxConcurrentExecutables.Value;
                }
                set
                {
                    // Even though the name suggests a count, the slot holds a DtsxLiteral node, so
                    // this setter performs no numeric range check. A value of 0 or -1 is passed
                    // through as whatever literal the caller built.
                    maxConcurrentExecutables.SetValue(value, this);
                }
            }
            public DtsxLiteral PackagePriorityClass
            {
                get
                {
                    return packagePriorityClass.Value;
                }
                set
                {
                    packagePriorityClass.SetValue(value, this);
                }
            }
            public DtsxLiteral VersionMajor
            {
                get
                {
                    return versionMajor.Value;
                }
                set
                {
                    // VersionMajor, VersionMinor and VersionBuild are three independent slots;
                    // setting one does not touch the others, so a caller updating a version must
                    // set each of them separately.
                    versionMajor.SetValue(value, this);
                }
            }
            public DtsxLiteral VersionMinor
            {
                get
                {
                    return versionMinor.Value;
                }
                set
                {
                    versionMinor.SetValue(value, this);
                }
            }
            public DtsxLiteral VersionBuild
            {
                get
                {
                    return versionBuild.Value;
                }
                set
                {
                    versionBuild.SetValue(value, this);
                }
            }
            public DtsxLiteral VersionGUID
            {
                get
                {
                    return versionGUID.Value;
                }
                set
                {
                    // No null guard; VersionGUID behaves like the other unguarded setters.
                    versionGUID.SetValue(value, this);
                }
            }
            public DtsxLiteral EnableConfig
            {
                get
                {
                    return enableConfig.Value;
                }
                set
                {
                    // This property has no matching Get/Set builder or slot methods in this class,
                    // so it can only be set directly through the property.
                    enableConfig.SetValue(value, this);
                }
            }
            /// <summary>
            /// Passes the `transactionOption` field to the base `GetBuilder` by reference, so
            /// anything that method stores into the slot lands in this builder's own field rather
            /// than in a copy. The constraints tie the factory's node type to DtsxLiteral and
            /// require its builder to be both a BaseBuilder and an `IAstBuilder` of that node. The
            /// builder comes back typed as `TBuilder`, so the caller can configure it without a
            /// cast.
            /// </summary>
            public TBuilder GetTransactionOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref transactionOption);
            }
            public void SetTransactionOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // Delegates to the slot's `SetBuilder`, passing this builder alongside the
                // supplied one; the supplied builder's node type only needs to derive from
                // DtsxLiteral, so a subtype builder is accepted.
                transactionOption.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetTransactionOptionSlot()
            {
                // The lambda is marked `static`, so it cannot capture anything and reaches the
                // field only through its `Builder` parameter. It returns a reference to the field,
                // not a value, letting the proxy read and write the live slot of the builder
                // passed as the first argument.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.transactionOption);
            }
            public TBuilder GetDelayValidationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as the TransactionOption accessor: the field is passed by `ref`, so
                // the factory-produced builder is stored into this instance's `delayValidation`
                // slot.
                return GetBuilder(factory, ref delayValidation);
            }
            public void SetDelayValidationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // Installing a builder here targets the same `delayValidation` field that the
                // DelayValidation property reads, so the property's next read reflects whatever
                // this slot now holds.
                delayValidation.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetDelayValidationSlot()
            {
                // The proxy is bound to this instance through the `this` argument; passing it
                // around keeps it pointing at the field of this builder.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.delayValidation);
            }
            public TBuilder GetExecValueTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Unlike the ExecValueType setter, this path has no null check of its own;
                // whatever `GetBuilder` does with the factory decides the outcome.
                return GetBuilder(factory, ref execValueType);
            }
            public void SetExecValueTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                execValueType.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetExecValueTypeSlot()
            {
                // Reaches the same `execValueType` field as the guarded setter above, but writes
                // through the proxy bypass that setter's null guard.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.execValueType);
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref description);
            }
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // Replaces the builder feeding the Description slot; because the type parameter is
                // bounded only by DtsxLiteral, any literal builder type is accepted.
                description.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.description);
            }
            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dTSID);
            }
            public void SetDTSIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                dTSID.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetDTSIDSlot()
            {
                // Like the other slot accessors, the static ref-returning lambda means the proxy
                // never holds its own copy of the DTSID value.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.dTSID);
            }
            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref creationName);
            }
            public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // Goes straight to `SetBuilder` on the `creationName` field, so the null rule of
                // the CreationName setter does not apply on this path.
                creationName.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetCreationNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.creationName);
            }
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref objectName);
            }
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                objectName.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetObjectNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.objectName);
            }
            /// <summary>
            /// Parameters are split over several lines but follow the same contract: the factory
            /// decides the concrete builder type, and the `ref` pass lets `GetBuilder` fill the
            /// `versionComments` slot in place.
            /// </summary>
            public TBuilder GetVersionCommentsBuilder<TNode, TBuilder>(
            IBuilderFactory<TNode, TBuilder> factory
            )
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref versionComments);
            }
            public void SetVersionCommentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                versionComments.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetVersionCommentsSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.versionComments);
            }
            public TBuilder GetCreatorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref creatorName);
            }
            public void SetCreatorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                creatorName.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetCreatorNameSlot()
            {
                // Returns a proxy over `creatorName`, the same field used by the CreatorName
                // property and by `SetCreatorNameBuilder`.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.creatorName);
            }
            public TBuilder GetCreatorComputerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref creatorComputerName);
            }
            public void SetCreatorComputerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                creatorComputerName.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetCreatorComputerNameSlot()
            {
                // The proxy reaches `creatorComputerName` by reference, so any change made through
                // it shows up when the CreatorComputerName property is read next.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.creatorComputerName);
            }
            public TBuilder GetCreationDateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref creationDate);
            }
            public void SetCreationDateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                creationDate.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetCreationDateSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.creationDate);
            }
            public TBuilder GetPackageTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same factory-driven pattern as the other builder getters; `TBuilder` is inferred
                // from the factory, so the call site usually needs no explicit type arguments.
                return GetBuilder(factory, ref packageType);
            }
            public void SetPackageTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                packageType.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetPackageTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.packageType);
            }
            public TBuilder GetProtectionLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref protectionLevel);
            }
            public void SetProtectionLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                protectionLevel.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetProtectionLevelSlot()
            {
                // Pairs with the ProtectionLevel property; reading the slot through this proxy
                // returns the same DtsxLiteral node that the property would return.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.protectionLevel);
            }
            public TBuilder GetMaxConcurrentExecutablesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes `maxConcurrentExecutables` by reference into `GetBuilder`; a factory that
                // builds a literal subtype is acceptable because of the `TNode : DtsxLiteral`
                // constraint.
                return GetBuilder(factory, ref maxConcurrentExecutables);
            }
            public void SetMaxConcurrentExecutablesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                maxConcurrentExecutables.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetMaxConcurrentExecutablesSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.maxConcurrentExecutables);
            }
            public TBuilder GetPackagePriorityClassBuilder<TNode, TBuilder>(
            IBuilderFactory<TNode, TBuilder> factory
            )
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Multi-line signature like the VersionComments getter, with the same behaviour:
                // the result is cast-free because it is already typed as `TBuilder`.
                return GetBuilder(factory, ref packagePriorityClass);
            }
            public void SetPackagePriorityClassBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                packagePriorityClass.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetPackagePriorityClassSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.packagePriorityClass);
            }
            public TBuilder GetVersionMajorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref versionMajor);
            }
            public void SetVersionMajorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                versionMajor.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetVersionMajorSlot()
            {
                // Each version part has its own proxy; a proxy for `versionMajor` never reads or
                // writes `versionMinor` or `versionBuild`.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.versionMajor);
            }
            public TBuilder GetVersionMinorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref versionMinor);
            }
            public void SetVersionMinorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                versionMinor.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetVersionMinorSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.versionMinor);
            }
            public TBuilder GetVersionBuildBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fills the `versionBuild` slot in place through the `ref` argument, leaving the
                // other version slots untouched.
                return GetBuilder(factory, ref versionBuild);
            }
            public void SetVersionBuildBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                versionBuild.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetVersionBuildSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.versionBuild);
            }
            public TBuilder GetVersionGUIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DtsxLiteral
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Last of the factory-driven getters; as with the others, the field is passed by
                // `ref` so the base method works on this builder's own `versionGUID` field.
                return GetBuilder(factory, ref versionGUID);
            }
            public void SetVersionGUIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // Replacing the builder here affects what the VersionGUID property reads
                // afterwards, because both go through the `versionGUID` field.
                versionGUID.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetVersionGUIDSlot()
            {
                // The static lambda cannot capture state, so this proxy's only link to the slot is
                // the `this` instance handed to `CreateMemberProxy`.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder b) => ref b.versionGUID);
            }
        }
    }
}
