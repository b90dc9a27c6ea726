/*
 * Builds, exposes, copies, rewrites and serializes the DtsxExecutable tree node, which has 48
 * children. Most children are optional literals; the rest are sequences of properties, connection
 * managers, variables, constraints, event handlers and nested executables. The full constructor
 * stores the children, GetSlot and SlotCount expose them by index, and Copy and Replace build new
 * nodes through DtsxEmit.Instance.CreateExecutable instead of changing this one. The nested
 * Serializer writes the children and reads them back. All of these list the children in one fixed
 * order, from RefId at position 0 to DesignTimeProperties at 47, so adding, removing or moving a
 * child means editing the constructor, GetSlot, SlotCount, Copy, Replace, WriteChildren and
 * CreateObject together. Error nodes, which carry only a location or raw text, come from
 * NodeFactory through the smaller constructors.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxExecutable : DtsxCompound, IEtlOrchestrator
    {
        /// <summary>
        /// Stores the children of a well-formed node and passes isError false to the base. RefId,
        /// ExecutableType, ExecValueType, DTSID and CreationName are the only children taken as
        /// bare DtsxLiteral values. Every other child is wrapped in an Option or a Sequence, which
        /// is why the slot, copy and serializer code below treats those five differently.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutable(
            ref LocationInfo locationInfo,
            DtsxLiteral refId,
            DtsxLiteral executableType,
            Option<DtsxLiteral> disableEventHandlers,
            Option<DtsxLiteral> forceExecValue,
            Option<DtsxLiteral> execValue,
            Option<DtsxLiteral> forceExecutionResult,
            Option<DtsxLiteral> disabled,
            Option<DtsxLiteral> failPackageOnFailure,
            Option<DtsxLiteral> failParentOnFailure,
            Option<DtsxLiteral> maxErrorCount,
            Option<DtsxLiteral> iSOLevel,
            Option<DtsxLiteral> localeID,
            Option<DtsxLiteral> transactionOption,
            Option<DtsxLiteral> delayValidation,
            DtsxLiteral execValueType,
            Option<DtsxLiteral> description,
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Option<DtsxLiteral> objectName,
            Option<DtsxLiteral> versionComments,
            Option<DtsxLiteral> creatorName,
            Option<DtsxLiteral> creatorComputerName,
            Option<DtsxLiteral> creationDate,
            Option<DtsxLiteral> packageType,
            Option<DtsxLiteral> protectionLevel,
            Option<DtsxLiteral> maxConcurrentExecutables,
            Option<DtsxLiteral> packagePriorityClass,
            Option<DtsxLiteral> versionMajor,
            Option<DtsxLiteral> versionMinor,
            Option<DtsxLiteral> versionBuild,
            Option<DtsxLiteral> versionGUID,
            Option<DtsxLiteral> enableConfig,
            Option<DtsxLiteral> checkpointFileName,
            Option<DtsxLiteral> saveCheckpoints,
            Option<DtsxLiteral> checkpointUsage,
            Option<DtsxLiteral> suppressConfigurationWarnings,
            Option<DtsxLiteral> lastModifiedProductVersion,
            Sequence<DtsxProperty> properties,
            Sequence<DtsxExecutableConnectionManager> connectionManagers,
            Sequence<DtsxVariable> variables,
            Option<DtsxLoggingOptions> loggingOptions,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            Option<DtsxExecutables> executables,
            Sequence<DtsxPrecedenceConstraint> precedenceConstraints,
            Sequence<DtsxEventHandler> eventHandlers,
            Sequence<DtsxPackageParameter> packageParameters,
            Sequence<DtsxPackageVariable> packageVariables,
            Option<DtsxLiteral> designTimeProperties)
            : base(ref locationInfo, false)
        {
            // The assignments follow the parameter order, which is also the slot order in GetSlot
            // and the order WriteChildren and CreateObject use.
            RefId = refId; ExecutableType = executableType; DisableEventHandlers = disableEventHandlers; ForceExecValue = forceExecValue; ExecValue = execValue; ForceExecutionResult = forceExecutionResult; Disabled = disabled; FailPackageOnFailure = failPackageOnFailure; FailParentOnFailure = failParentOnFailure; MaxErrorCount = maxErrorCount; ISOLevel = iSOLevel; LocaleID = localeID; TransactionOption = transactionOption; DelayValidation = delayValidation; ExecValueType = execValueType; Description = description; DTSID = dTSID; CreationName = creationName; ObjectName = objectName; VersionComments = versionComments; CreatorName = creatorName; CreatorComputerName = creatorComputerName; CreationDate = creationDate; PackageType = packageType; ProtectionLevel = protectionLevel; MaxConcurrentExecutables = maxConcurrentExecutables; PackagePriorityClass = packagePriorityClass; VersionMajor = versionMajor; VersionMinor = versionMinor; VersionBuild = versionBuild; VersionGUID = versionGUID; EnableConfig = enableConfig; CheckpointFileName = checkpointFileName; SaveCheckpoints = saveCheckpoints; CheckpointUsage = checkpointUsage; SuppressConfigurationWarnings = suppressConfigurationWarnings; LastModifiedProductVersion = lastModifiedProductVersion; Properties = properties; ConnectionManagers = connectionManagers; Variables = variables; LoggingOptions = loggingOptions; PropertyExpressions = propertyExpressions; Executables = executables; PrecedenceConstraints = precedenceConstraints; EventHandlers = eventHandlers; PackageParameters = packageParameters; PackageVariables = packageVariables; DesignTimeProperties = designTimeProperties;
        }

        /// <summary>
        /// Sets no children and lets the caller decide whether the base marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node holding only raw text atoms.
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) calls it, and the text goes
        /// straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxExecutable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes isError true, unlike the two-argument form.
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it to make a node that has a location
        /// but no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxExecutable(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Hands a single PlainAtom to the base constructor and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutable(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type tag reported to the shared AST code. It is DtsxConstants.Executable for every
        /// instance, error nodes included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return DtsxConstants.Executable; }
        }

        /// <summary>
        /// Maps a child index to its child in constructor order. Bare literals are passed to
        /// slot.Fill, while Option and Sequence children fill the slot themselves, so an absent
        /// option or an empty sequence decides for itself what the slot holds. For example, index
        /// 16 yields DTSID and index 42 yields the Executables option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(RefId);
                case 1: return slot.Fill(ExecutableType);
                case 2: return DisableEventHandlers.Fill(ref slot);
                case 3: return ForceExecValue.Fill(ref slot);
                case 4: return ExecValue.Fill(ref slot);
                case 5: return ForceExecutionResult.Fill(ref slot);
                case 6: return Disabled.Fill(ref slot);
                case 7: return FailPackageOnFailure.Fill(ref slot);
                case 8: return FailParentOnFailure.Fill(ref slot);
                case 9: return MaxErrorCount.Fill(ref slot);
                case 10: return ISOLevel.Fill(ref slot);
                case 11: return LocaleID.Fill(ref slot);
                case 12: return TransactionOption.Fill(ref slot);
                case 13: return DelayValidation.Fill(ref slot);
                case 14: return slot.Fill(ExecValueType);
                case 15: return Description.Fill(ref slot);
                case 16: return slot.Fill(DTSID);
                case 17: return slot.Fill(CreationName);
                case 18: return ObjectName.Fill(ref slot);
                case 19: return VersionComments.Fill(ref slot);
                case 20: return CreatorName.Fill(ref slot);
                case 21: return CreatorComputerName.Fill(ref slot);
                case 22: return CreationDate.Fill(ref slot);
                case 23: return PackageType.Fill(ref slot);
                case 24: return ProtectionLevel.Fill(ref slot);
                case 25: return MaxConcurrentExecutables.Fill(ref slot);
                case 26: return PackagePriorityClass.Fill(ref slot);
                case 27: return VersionMajor.Fill(ref slot);
                case 28: return VersionMinor.Fill(ref slot);
                case 29: return VersionBuild.Fill(ref slot);
                case 30: return VersionGUID.Fill(ref slot);
                case 31: return EnableConfig.Fill(ref slot);
                case 32: return CheckpointFileName.Fill(ref slot);
                case 33: return SaveCheckpoints.Fill(ref slot);
                case 34: return CheckpointUsage.Fill(ref slot);
                case 35: return SuppressConfigurationWarnings.Fill(ref slot);
                case 36: return LastModifiedProductVersion.Fill(ref slot);
                case 37: return Properties.Fill(ref slot);
                case 38: return ConnectionManagers.Fill(ref slot);
                case 39: return Variables.Fill(ref slot);
                case 40: return LoggingOptions.Fill(ref slot);
                case 41: return PropertyExpressions.Fill(ref slot);
                case 42: return Executables.Fill(ref slot);
                case 43: return PrecedenceConstraints.Fill(ref slot);
                case 44: return EventHandlers.Fill(ref slot);
                case 45: return PackageParameters.Fill(ref slot);
                case 46: return PackageVariables.Fill(ref slot);
                case 47: return DesignTimeProperties.Fill(ref slot);
                default:
                    // Any index outside 0 to 47, negative ones included, lands here, so callers
                    // must stay below SlotCount.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot. A larger value would send traversal into
            // the ArgumentException branch, and a smaller one would hide trailing children such as
            // DesignTimeProperties.
            get { return 48; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxExecutable, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the stored instance on every
                // later access.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Gives the generic Factory base the DtsxExecutable-specific way to make error nodes and
        /// builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxExecutable, Builder>
        {
            protected override DtsxExecutable CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxExecutable(ref location);
            }

            protected override DtsxExecutable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxExecutable(text);
            }

            /// <summary>
            /// Starts a Builder from an existing node, so a modified node can be derived from it.
            /// </summary>
            public override DtsxExecutable.Builder CreateBuilder(DtsxExecutable node)
            {
                return new DtsxExecutable.Builder(node);
            }
        }

        /// <summary>
        /// Returns a node built by DtsxEmit.Instance.CreateExecutable in which every parameter left
        /// at its default keeps this node's child. Bare-literal and Sequence parameters fall back
        /// through ??, so passing null keeps the old child and cannot clear it. Option parameters
        /// are nullable Options tested with HasValue, so passing an empty Option removes that
        /// child, while leaving it null keeps it. For example, Copy(disabled: x) changes only
        /// Disabled and reuses the other 47 children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxExecutable Copy(DtsxLiteral refId = null, DtsxLiteral executableType = null, Option<DtsxLiteral>? disableEventHandlers = null, Option<DtsxLiteral>? forceExecValue = null, Option<DtsxLiteral>? execValue = null, Option<DtsxLiteral>? forceExecutionResult = null, Option<DtsxLiteral>? disabled = null, Option<DtsxLiteral>? failPackageOnFailure = null, Option<DtsxLiteral>? failParentOnFailure = null, Option<DtsxLiteral>? maxErrorCount = null, Option<DtsxLiteral>? iSOLevel = null, Option<DtsxLiteral>? localeID = null, Option<DtsxLiteral>? transactionOption = null, Option<DtsxLiteral>? delayValidation = null, DtsxLiteral execValueType = null, Option<DtsxLiteral>? description = null, DtsxLiteral dTSID = null, DtsxLiteral creationName = null, Option<DtsxLiteral>? objectName = null, Option<DtsxLiteral>? versionComments = null, Option<DtsxLiteral>? creatorName = null, Option<DtsxLiteral>? creatorComputerName = null, Option<DtsxLiteral>? creationDate = null, Option<DtsxLiteral>? packageType = null, Option<DtsxLiteral>? protectionLevel = null, Option<DtsxLiteral>? maxConcurrentExecutables = null, Option<DtsxLiteral>? packagePriorityClass = null, Option<DtsxLiteral>? versionMajor = null, Option<DtsxLiteral>? versionMinor = null, Option<DtsxLiteral>? versionBuild = null, Option<DtsxLiteral>? versionGUID = null, Option<DtsxLiteral>? enableConfig = null, Option<DtsxLiteral>? checkpointFileName = null, Option<DtsxLiteral>? saveCheckpoints = null, Option<DtsxLiteral>? checkpointUsage = null, Option<DtsxLiteral>? suppressConfigurationWarnings = null, Option<DtsxLiteral>? lastModifiedProductVersion = null, Sequence<DtsxProperty> properties = null, Sequence<DtsxExecutableConnectionManager> connectionManagers = null, Sequence<DtsxVariable> variables = null, Option<DtsxLoggingOptions>? loggingOptions = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, Option<DtsxExecutables>? executables = null, Sequence<DtsxPrecedenceConstraint> precedenceConstraints = null, Sequence<DtsxEventHandler> eventHandlers = null, Sequence<DtsxPackageParameter> packageParameters = null, Sequence<DtsxPackageVariable> packageVariables = null, Option<DtsxLiteral>? designTimeProperties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The arguments follow constructor order. This list must be kept aligned with
            // CreateExecutable's parameters whenever a child is added or moved.
            var result = (DtsxEmit.Instance).CreateExecutable(refId ?? RefId, executableType ?? ExecutableType, disableEventHandlers.HasValue ? disableEventHandlers.Value : DisableEventHandlers, forceExecValue.HasValue ? forceExecValue.Value : ForceExecValue, execValue.HasValue ? execValue.Value : ExecValue, forceExecutionResult.HasValue ? forceExecutionResult.Value : ForceExecutionResult, disabled.HasValue ? disabled.Value : Disabled, failPackageOnFailure.HasValue ? failPackageOnFailure.Value : FailPackageOnFailure, failParentOnFailure.HasValue ? failParentOnFailure.Value : FailParentOnFailure, maxErrorCount.HasValue ? maxErrorCount.Value : MaxErrorCount, iSOLevel.HasValue ? iSOLevel.Value : ISOLevel, localeID.HasValue ? localeID.Value : LocaleID, transactionOption.HasValue ? transactionOption.Value : TransactionOption, delayValidation.HasValue ? delayValidation.Value : DelayValidation, execValueType ?? ExecValueType, description.HasValue ? description.Value : Description, dTSID ?? DTSID, creationName ?? CreationName, objectName.HasValue ? objectName.Value : ObjectName, versionComments.HasValue ? versionComments.Value : VersionComments, creatorName.HasValue ? creatorName.Value : CreatorName, creatorComputerName.HasValue ? creatorComputerName.Value : CreatorComputerName, creationDate.HasValue ? creationDate.Value : CreationDate, packageType.HasValue ? packageType.Value : PackageType, protectionLevel.HasValue ? protectionLevel.Value : ProtectionLevel, maxConcurrentExecutables.HasValue ? maxConcurrentExecutables.Value : MaxConcurrentExecutables, packagePriorityClass.HasValue ? packagePriorityClass.Value : PackagePriorityClass, versionMajor.HasValue ? versionMajor.Value : VersionMajor, versionMinor.HasValue ? versionMinor.Value : VersionMinor, versionBuild.HasValue ? versionBuild.Value : VersionBuild, versionGUID.HasValue ? versionGUID.Value : VersionGUID, enableConfig.HasValue ? enableConfig.Value : EnableConfig, checkpointFileName.HasValue ? checkpointFileName.Value : CheckpointFileName, saveCheckpoints.HasValue ? saveCheckpoints.Value : SaveCheckpoints, checkpointUsage.HasValue ? checkpointUsage.Value : CheckpointUsage, suppressConfigurationWarnings.HasValue ? suppressConfigurationWarnings.Value : SuppressConfigurationWarnings, lastModifiedProductVersion.HasValue ? lastModifiedProductVersion.Value : LastModifiedProductVersion, properties ?? Properties, connectionManagers ?? ConnectionManagers, variables ?? Variables, loggingOptions.HasValue ? loggingOptions.Value : LoggingOptions, propertyExpressions ?? PropertyExpressions, executables.HasValue ? executables.Value : Executables, precedenceConstraints ?? PrecedenceConstraints, eventHandlers ?? EventHandlers, packageParameters ?? PackageParameters, packageVariables ?? PackageVariables, designTimeProperties.HasValue ? designTimeProperties.Value : DesignTimeProperties);
            // Records the link from this node to its copy, using the caller's token source when
            // one is given, before the copy is returned.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a replacement node in which every child has first gone through ctx.Apply. It
        /// always calls CreateExecutable and leaves this node untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to the children in slot order, from RefId through
            // DesignTimeProperties.
            return (DtsxEmit.Instance).CreateExecutable(ctx.Apply(RefId), ctx.Apply(ExecutableType), ctx.Apply(DisableEventHandlers), ctx.Apply(ForceExecValue), ctx.Apply(ExecValue), ctx.Apply(ForceExecutionResult), ctx.Apply(Disabled), ctx.Apply(FailPackageOnFailure), ctx.Apply(FailParentOnFailure), ctx.Apply(MaxErrorCount), ctx.Apply(ISOLevel), ctx.Apply(LocaleID), ctx.Apply(TransactionOption), ctx.Apply(DelayValidation), ctx.Apply(ExecValueType), ctx.Apply(Description), ctx.Apply(DTSID), ctx.Apply(CreationName), ctx.Apply(ObjectName), ctx.Apply(VersionComments), ctx.Apply(CreatorName), ctx.Apply(CreatorComputerName), ctx.Apply(CreationDate), ctx.Apply(PackageType), ctx.Apply(ProtectionLevel), ctx.Apply(MaxConcurrentExecutables), ctx.Apply(PackagePriorityClass), ctx.Apply(VersionMajor), ctx.Apply(VersionMinor), ctx.Apply(VersionBuild), ctx.Apply(VersionGUID), ctx.Apply(EnableConfig), ctx.Apply(CheckpointFileName), ctx.Apply(SaveCheckpoints), ctx.Apply(CheckpointUsage), ctx.Apply(SuppressConfigurationWarnings), ctx.Apply(LastModifiedProductVersion), ctx.Apply(Properties), ctx.Apply(ConnectionManagers), ctx.Apply(Variables), ctx.Apply(LoggingOptions), ctx.Apply(PropertyExpressions), ctx.Apply(Executables), ctx.Apply(PrecedenceConstraints), ctx.Apply(EventHandlers), ctx.Apply(PackageParameters), ctx.Apply(PackageVariables), ctx.Apply(DesignTimeProperties));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can
        /// discover it without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxExecutable>
        {
            /// <summary>
            /// Returns uniqueKey, the identifier the serialization framework pairs with this node
            /// type.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the 48 children in slot order. Bare literals go through ctx.Write, and Option
            /// and Sequence children serialize themselves. CreateObject reads them back in exactly
            /// this order, so changing one method without the other would shift every later child
            /// into the wrong parameter.
            /// </summary>
            protected override void WriteChildren(DtsxExecutable node, SerializerContext ctx)
            {
                ctx.Write(node.RefId);

                ctx.Write(node.ExecutableType);

                node.DisableEventHandlers.Serialize(ctx);

                node.ForceExecValue.Serialize(ctx);

                node.ExecValue.Serialize(ctx);

                node.ForceExecutionResult.Serialize(ctx);

                node.Disabled.Serialize(ctx);

                node.FailPackageOnFailure.Serialize(ctx);

                node.FailParentOnFailure.Serialize(ctx);

                node.MaxErrorCount.Serialize(ctx);

                node.ISOLevel.Serialize(ctx);

                node.LocaleID.Serialize(ctx);

                node.TransactionOption.Serialize(ctx);

                node.DelayValidation.Serialize(ctx);

                // ExecValueType is a bare literal, so it is written directly even though its
                // neighbours are options. CreateObject reads it back with a cast to DtsxLiteral.
                ctx.Write(node.ExecValueType);

                node.Description.Serialize(ctx);

                // DTSID and CreationName are the last two bare literals and are written back to
                // back. CreateObject reads them as the 17th and 18th arguments.
                ctx.Write(node.DTSID);

                ctx.Write(node.CreationName);

                node.ObjectName.Serialize(ctx);

                node.VersionComments.Serialize(ctx);

                node.CreatorName.Serialize(ctx);

                node.CreatorComputerName.Serialize(ctx);

                node.CreationDate.Serialize(ctx);

                node.PackageType.Serialize(ctx);

                node.ProtectionLevel.Serialize(ctx);

                node.MaxConcurrentExecutables.Serialize(ctx);

                node.PackagePriorityClass.Serialize(ctx);

                node.VersionMajor.Serialize(ctx);

                node.VersionMinor.Serialize(ctx);

                node.VersionBuild.Serialize(ctx);

                node.VersionGUID.Serialize(ctx);

                node.EnableConfig.Serialize(ctx);

                node.CheckpointFileName.Serialize(ctx);

                node.SaveCheckpoints.Serialize(ctx);

                node.CheckpointUsage.Serialize(ctx);

                node.SuppressConfigurationWarnings.Serialize(ctx);

                node.LastModifiedProductVersion.Serialize(ctx);

                // From here on the children are sequences and optional nested nodes. They match
                // the typed Sequence and Option reads near the end of CreateObject.
                node.Properties.Serialize(ctx);

                node.ConnectionManagers.Serialize(ctx);

                node.Variables.Serialize(ctx);

                node.LoggingOptions.Serialize(ctx);

                node.PropertyExpressions.Serialize(ctx);

                node.Executables.Serialize(ctx);

                node.PrecedenceConstraints.Serialize(ctx);

                node.EventHandlers.Serialize(ctx);

                node.PackageParameters.Serialize(ctx);

                node.PackageVariables.Serialize(ctx);

                // Written last, matching slot 47 and the last child read in CreateObject.
                node.DesignTimeProperties.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds a node by reading the children in the same order WriteChildren wrote them.
            /// Each bare literal comes from ctx.Read and is cast to DtsxLiteral, so a stream
            /// holding some other node type at that position throws InvalidCastException. The
            /// trailing 0 is passed after all 48 children.
            /// </summary>
            protected override DtsxExecutable CreateObject(SerializerContext ctx)
            {
                return new DtsxExecutable((DtsxLiteral)(ctx.Read()), (DtsxLiteral)(ctx.Read()), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)(ctx.Read()), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)(ctx.Read()), (DtsxLiteral)(ctx.Read()), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Sequence<DtsxProperty>.Read(ctx), Sequence<DtsxExecutableConnectionManager>.Read(ctx), Sequence<DtsxVariable>.Read(ctx), Option<DtsxLoggingOptions>.Read(ctx), Sequence<DtsxPropertyExpression>.Read(ctx), Option<DtsxExecutables>.Read(ctx), Sequence<DtsxPrecedenceConstraint>.Read(ctx), Sequence<DtsxEventHandler>.Read(ctx), Sequence<DtsxPackageParameter>.Read(ctx), Sequence<DtsxPackageVariable>.Read(ctx), Option<DtsxLiteral>.Read(ctx), 0);
            }
        }
    }
}
