/*
 * Models one workflow element of an XML export as a syntax-tree node with readonly fields: one
 * required name literal, fourteen optional attribute literals, an optional scheduler node and ten
 * child sequences. ReadFrom parses a WORKFLOW element into a node, and WriteTo turns a node back
 * into XML. The nested Builder, Copy, Replace and the Serializer's CreateObject create new nodes
 * from existing members, so a node itself is never altered after construction. GetSlot, the
 * constructors, Copy, Replace and the Serializer all list the twenty-six members in one fixed
 * order, and that order must stay identical in every place when a member is added or moved. The
 * Get methods expose the name, description, links, task instances, sessions, tasks and variables
 * to callers that work through the orchestrator interface or the concrete node types.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Workflow node whose fields are fixed once a constructor finishes; the Builder, Copy and
    /// Replace produce new nodes rather than changing this one. It joins the shared AST machinery
    /// through AstType, GetSlot, SlotCount, Replace and the exported Serializer. It joins the
    /// orchestrator interface through GetLinks and GetInnerTasks.
    /// </summary>
    public class InfPcWorkflow : InfPcCompound, IInfPcOrchestrator
    {
        #region Fields
        /// <summary>
        /// The only required single-valued member. MemberValidation rejects null, the Builder's
        /// Name setter rejects null, and ReadFrom throws when the NAME attribute is absent. GetName
        /// and WriteTo read Name.Value directly, so both expect a node that was built with a name.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// Optional attribute literals, one for each XML attribute that ReadFrom recognises besides
        /// NAME. WriteTo writes an attribute back only when its Option holds a value, so an empty
        /// Option leaves that attribute out of the output. MemberValidation does not check any of
        /// these.
        /// </summary>
        public readonly Option<InfPcLiteral> Description;
        public readonly Option<InfPcLiteral> ServerName;
        public readonly Option<InfPcLiteral> ServerDomainName;
        public readonly Option<InfPcLiteral> SuspensionEmail;
        public readonly Option<InfPcLiteral> SchedulerName;
        public readonly Option<InfPcLiteral> ReusableScheduler;
        public readonly Option<InfPcLiteral> IsValid;
        public readonly Option<InfPcLiteral> IsEnabled;
        public readonly Option<InfPcLiteral> SuspendOnError;
        public readonly Option<InfPcLiteral> TasksMustRunOnServer;
        public readonly Option<InfPcLiteral> VersionNumber;
        public readonly Option<InfPcLiteral> IsService;
        public readonly Option<InfPcLiteral> IsRunnableService;
        public readonly Option<InfPcLiteral> ServiceLevelName;
        /// <summary>
        /// Optional child node read from a SCHEDULER element; if that element appears more than
        /// once, ReadFrom keeps the last one it meets.
        /// </summary>
        public readonly Option<InfPcScheduler> Scheduler;
        /// <summary>
        /// Child node lists, one per repeated element kind. MemberValidation requires each to be
        /// non-null, so an element kind with no occurrences has to be an empty sequence rather than
        /// null. ReadFrom keeps document order within each list.
        /// </summary>
        public readonly Sequence<InfPcTask> Tasks;
        public readonly Sequence<InfPcSession> Sessions;
        public readonly Sequence<InfPcWorklet> Worklets;
        public readonly Sequence<InfPcTaskInstance> TaskInstances;
        public readonly Sequence<InfPcWorkflowLink> WorkflowLinks;
        public readonly Sequence<InfPcWorkflowVariable> WorkflowVariables;
        public readonly Sequence<InfPcWorkflowEvent> WorkflowEvents;
        public readonly Sequence<InfPcAttribute> Attributes;
        public readonly Sequence<InfPcMetadataExtension> MetadataExtensions;
        public readonly Sequence<InfPcConWfRunInfo> ConWfRunInfos;
        #endregion

        #region Costructors
        /// <summary>
        /// Validating constructor. MemberValidation runs inside the argument list of the chained
        /// call, so a null required member throws before the base constructor or any field
        /// assignment runs. MemberValidation either returns true or throws, so the conditional
        /// always passes name through. The trailing 0 selects the protected overload that does the
        /// assignments.
        /// </summary>
        internal InfPcWorkflow(
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> serverName,
            Option<InfPcLiteral> serverDomainName,
            Option<InfPcLiteral> suspensionEmail,
            Option<InfPcLiteral> schedulerName,
            Option<InfPcLiteral> reusableScheduler,
            Option<InfPcLiteral> isValid,
            Option<InfPcLiteral> isEnabled,
            Option<InfPcLiteral> suspendOnError,
            Option<InfPcLiteral> tasksMustRunOnServer,
            Option<InfPcLiteral> versionNumber,
            Option<InfPcLiteral> isService,
            Option<InfPcLiteral> isRunnableService,
            Option<InfPcLiteral> serviceLevelName,
            Option<InfPcScheduler> scheduler,
            Sequence<InfPcTask> tasks,
            Sequence<InfPcSession> sessions,
            Sequence<InfPcWorklet> worklets,
            Sequence<InfPcTaskInstance> taskInstances,
            Sequence<InfPcWorkflowLink> workflowLinks,
            Sequence<InfPcWorkflowVariable> workflowVariables,
            Sequence<InfPcWorkflowEvent> workflowEvents,
            Sequence<InfPcAttribute> attributes,
            Sequence<InfPcMetadataExtension> metadataExtensions,
            Sequence<InfPcConWfRunInfo> conWfRunInfos)
            : this(
                MemberValidation(name, tasks, sessions, worklets, taskInstances, workflowLinks, workflowVariables, workflowEvents, attributes, metadataExtensions, conWfRunInfos) ? name : null,
                description,
                serverName,
                serverDomainName,
                suspensionEmail,
                schedulerName,
                reusableScheduler,
                isValid,
                isEnabled,
                suspendOnError,
                tasksMustRunOnServer,
                versionNumber,
                isService,
                isRunnableService,
                serviceLevelName,
                scheduler,
                tasks,
                sessions,
                worklets,
                taskInstances,
                workflowLinks,
                workflowVariables,
                workflowEvents,
                attributes,
                metadataExtensions,
                conWfRunInfos,
                0)
        {}

        /// <summary>
        /// Checks the required members in declaration order and throws ArgumentNullException naming
        /// the first null one; the Option-typed members are not checked. For example, with name set
        /// but both tasks and sessions null, the exception's parameter name is Tasks, and Sessions
        /// is never reached.
        /// </summary>
        private static bool MemberValidation(
            InfPcLiteral name,
            Sequence<InfPcTask> tasks,
            Sequence<InfPcSession> sessions,
            Sequence<InfPcWorklet> worklets,
            Sequence<InfPcTaskInstance> taskInstances,
            Sequence<InfPcWorkflowLink> workflowLinks,
            Sequence<InfPcWorkflowVariable> workflowVariables,
            Sequence<InfPcWorkflowEvent> workflowEvents,
            Sequence<InfPcAttribute> attributes,
            Sequence<InfPcMetadataExtension> metadataExtensions,
            Sequence<InfPcConWfRunInfo> conWfRunInfos)
        {
            // The chained conditional stops at the first null, so at most one member name is
            // reported per call. A null result means every required member is present.
            string missingMember =
                name == null ? "Name" :
                tasks == null ? "Tasks" :
                sessions == null ? "Sessions" :
                worklets == null ? "Worklets" :
                taskInstances == null ? "TaskInstances" :
                workflowLinks == null ? "WorkflowLinks" :
                workflowVariables == null ? "WorkflowVariables" :
                workflowEvents == null ? "WorkflowEvents" :
                attributes == null ? "Attributes" :
                metadataExtensions == null ? "MetadataExtensions" :
                conWfRunInfos == null ? "ConWfRunInfos" :
                null;
            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, "InfPcWorkflow must not contain null members.");
            return true;
        }


        /// <summary>
        /// Assigning constructor that performs no checks. The extra int __filler parameter gives it
        /// a signature different from the internal overload with the same twenty-six members. Both
        /// the validating constructor and the Serializer's CreateObject reach it by passing 0, and
        /// it hands 0 to the InfPcCompound base.
        /// </summary>
        protected InfPcWorkflow(
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> serverName,
            Option<InfPcLiteral> serverDomainName,
            Option<InfPcLiteral> suspensionEmail,
            Option<InfPcLiteral> schedulerName,
            Option<InfPcLiteral> reusableScheduler,
            Option<InfPcLiteral> isValid,
            Option<InfPcLiteral> isEnabled,
            Option<InfPcLiteral> suspendOnError,
            Option<InfPcLiteral> tasksMustRunOnServer,
            Option<InfPcLiteral> versionNumber,
            Option<InfPcLiteral> isService,
            Option<InfPcLiteral> isRunnableService,
            Option<InfPcLiteral> serviceLevelName,
            Option<InfPcScheduler> scheduler,
            Sequence<InfPcTask> tasks,
            Sequence<InfPcSession> sessions,
            Sequence<InfPcWorklet> worklets,
            Sequence<InfPcTaskInstance> taskInstances,
            Sequence<InfPcWorkflowLink> workflowLinks,
            Sequence<InfPcWorkflowVariable> workflowVariables,
            Sequence<InfPcWorkflowEvent> workflowEvents,
            Sequence<InfPcAttribute> attributes,
            Sequence<InfPcMetadataExtension> metadataExtensions,
            Sequence<InfPcConWfRunInfo> conWfRunInfos,
            int __filler)
            : base(0)
        {
            // Fields are readonly, so only constructors can set them. This assignment block and
            // the one in the located overload must both list every member.
            Name = name;
            Description = description;
            ServerName = serverName;
            ServerDomainName = serverDomainName;
            SuspensionEmail = suspensionEmail;
            SchedulerName = schedulerName;
            ReusableScheduler = reusableScheduler;
            IsValid = isValid;
            IsEnabled = isEnabled;
            SuspendOnError = suspendOnError;
            TasksMustRunOnServer = tasksMustRunOnServer;
            VersionNumber = versionNumber;
            IsService = isService;
            IsRunnableService = isRunnableService;
            ServiceLevelName = serviceLevelName;
            Scheduler = scheduler;
            Tasks = tasks;
            Sessions = sessions;
            Worklets = worklets;
            TaskInstances = taskInstances;
            WorkflowLinks = workflowLinks;
            WorkflowVariables = workflowVariables;
            WorkflowEvents = workflowEvents;
            Attributes = attributes;
            MetadataExtensions = metadataExtensions;
            ConWfRunInfos = conWfRunInfos;
        }

        /// <summary>
        /// Validating constructor that also carries a source location. It runs MemberValidation the
        /// same way and forwards to the protected overload that takes the location as its first
        /// parameter. That position is what keeps the two signatures apart.
        /// </summary>
        internal InfPcWorkflow(
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> serverName,
            Option<InfPcLiteral> serverDomainName,
            Option<InfPcLiteral> suspensionEmail,
            Option<InfPcLiteral> schedulerName,
            Option<InfPcLiteral> reusableScheduler,
            Option<InfPcLiteral> isValid,
            Option<InfPcLiteral> isEnabled,
            Option<InfPcLiteral> suspendOnError,
            Option<InfPcLiteral> tasksMustRunOnServer,
            Option<InfPcLiteral> versionNumber,
            Option<InfPcLiteral> isService,
            Option<InfPcLiteral> isRunnableService,
            Option<InfPcLiteral> serviceLevelName,
            Option<InfPcScheduler> scheduler,
            Sequence<InfPcTask> tasks,
            Sequence<InfPcSession> sessions,
            Sequence<InfPcWorklet> worklets,
            Sequence<InfPcTaskInstance> taskInstances,
            Sequence<InfPcWorkflowLink> workflowLinks,
            Sequence<InfPcWorkflowVariable> workflowVariables,
            Sequence<InfPcWorkflowEvent> workflowEvents,
            Sequence<InfPcAttribute> attributes,
            Sequence<InfPcMetadataExtension> metadataExtensions,
            Sequence<InfPcConWfRunInfo> conWfRunInfos,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(name, tasks, sessions, worklets, taskInstances, workflowLinks, workflowVariables, workflowEvents, attributes, metadataExtensions, conWfRunInfos) ? name : null,
                description,
                serverName,
                serverDomainName,
                suspensionEmail,
                schedulerName,
                reusableScheduler,
                isValid,
                isEnabled,
                suspendOnError,
                tasksMustRunOnServer,
                versionNumber,
                isService,
                isRunnableService,
                serviceLevelName,
                scheduler,
                tasks,
                sessions,
                worklets,
                taskInstances,
                workflowLinks,
                workflowVariables,
                workflowEvents,
                attributes,
                metadataExtensions,
                conWfRunInfos)
        {}


        /// <summary>
        /// Assigning constructor reached from the located validating overload. It passes the
        /// location and false for the base's isError flag, then stores every member without checks.
        /// </summary>
        protected InfPcWorkflow(
            ref LocationInfo locationInfo,
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> serverName,
            Option<InfPcLiteral> serverDomainName,
            Option<InfPcLiteral> suspensionEmail,
            Option<InfPcLiteral> schedulerName,
            Option<InfPcLiteral> reusableScheduler,
            Option<InfPcLiteral> isValid,
            Option<InfPcLiteral> isEnabled,
            Option<InfPcLiteral> suspendOnError,
            Option<InfPcLiteral> tasksMustRunOnServer,
            Option<InfPcLiteral> versionNumber,
            Option<InfPcLiteral> isService,
            Option<InfPcLiteral> isRunnableService,
            Option<InfPcLiteral> serviceLevelName,
            Option<InfPcScheduler> scheduler,
            Sequence<InfPcTask> tasks,
            Sequence<InfPcSession> sessions,
            Sequence<InfPcWorklet> worklets,
            Sequence<InfPcTaskInstance> taskInstances,
            Sequence<InfPcWorkflowLink> workflowLinks,
            Sequence<InfPcWorkflowVariable> workflowVariables,
            Sequence<InfPcWorkflowEvent> workflowEvents,
            Sequence<InfPcAttribute> attributes,
            Sequence<InfPcMetadataExtension> metadataExtensions,
            Sequence<InfPcConWfRunInfo> conWfRunInfos)
            : base(ref locationInfo, false)
        {
            // Same assignments as the __filler overload; a new member must be added to both
            // blocks.
            Name = name;
            Description = description;
            ServerName = serverName;
            ServerDomainName = serverDomainName;
            SuspensionEmail = suspensionEmail;
            SchedulerName = schedulerName;
            ReusableScheduler = reusableScheduler;
            IsValid = isValid;
            IsEnabled = isEnabled;
            SuspendOnError = suspendOnError;
            TasksMustRunOnServer = tasksMustRunOnServer;
            VersionNumber = versionNumber;
            IsService = isService;
            IsRunnableService = isRunnableService;
            ServiceLevelName = serviceLevelName;
            Scheduler = scheduler;
            Tasks = tasks;
            Sessions = sessions;
            Worklets = worklets;
            TaskInstances = taskInstances;
            WorkflowLinks = workflowLinks;
            WorkflowVariables = workflowVariables;
            WorkflowEvents = workflowEvents;
            Attributes = attributes;
            MetadataExtensions = metadataExtensions;
            ConWfRunInfos = conWfRunInfos;
        }

        /// <summary>
        /// Passes the caller's isError flag straight to the base and assigns no members, so Name
        /// and the sequence fields keep their default null.
        /// </summary>
        protected InfPcWorkflow(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        /// <summary>
        /// Error-node constructor fed with raw text atoms;
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) calls it. No members are
        /// assigned, so the reference-typed members stay null.
        /// </summary>
        protected internal InfPcWorkflow(Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// Error-node constructor for a bare location. It passes true as the base's isError flag
        /// and assigns nothing; NodeFactory.CreateErrorNode(ref LocationInfo) calls it.
        /// </summary>
        protected internal InfPcWorkflow(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        /// <summary>
        /// Builds the node from a single PlainAtom through the base; like the other base-only
        /// constructors, it assigns none of this class's members.
        /// </summary>
        protected InfPcWorkflow(PlainAtom node)
            : base(node) {}
        #endregion

        #region Members

        /// <summary>
        /// Type tag taken from InfPcConstants. The Builder's TypeId returns the same constant, and
        /// the two must stay equal.
        /// </summary>
        protected override int AstType => InfPcConstants.Workflow;

        /// <summary>
        /// Exposes the members to the generic AST walker by index, in the same order as the
        /// constructor parameters and the Serializer. Name fills the slot directly through
        /// slot.Fill because it is a plain reference. Option and Sequence members pass the slot by
        /// reference to their own Fill method, and the int returned comes from those calls.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return Description.Fill(ref slot);
                case 2: return ServerName.Fill(ref slot);
                case 3: return ServerDomainName.Fill(ref slot);
                case 4: return SuspensionEmail.Fill(ref slot);
                case 5: return SchedulerName.Fill(ref slot);
                case 6: return ReusableScheduler.Fill(ref slot);
                case 7: return IsValid.Fill(ref slot);
                case 8: return IsEnabled.Fill(ref slot);
                case 9: return SuspendOnError.Fill(ref slot);
                case 10: return TasksMustRunOnServer.Fill(ref slot);
                case 11: return VersionNumber.Fill(ref slot);
                case 12: return IsService.Fill(ref slot);
                case 13: return IsRunnableService.Fill(ref slot);
                case 14: return ServiceLevelName.Fill(ref slot);
                // Index 15 is the optional scheduler node; indexes 16 to 25 are the ten sequences.
                case 15: return Scheduler.Fill(ref slot);
                // Each sequence occupies one slot index as a whole, not one index per element.
                case 16: return Tasks.Fill(ref slot);
                case 17: return Sessions.Fill(ref slot);
                case 18: return Worklets.Fill(ref slot);
                case 19: return TaskInstances.Fill(ref slot);
                case 20: return WorkflowLinks.Fill(ref slot);
                case 21: return WorkflowVariables.Fill(ref slot);
                case 22: return WorkflowEvents.Fill(ref slot);
                case 23: return Attributes.Fill(ref slot);
                case 24: return MetadataExtensions.Fill(ref slot);
                case 25: return ConWfRunInfos.Fill(ref slot);
                // Any index outside 0 to 25 throws; SlotCount tells callers where to stop.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot: 1 name, 14 optional literals, 1 optional
        /// scheduler and 10 sequences make 26.
        /// </summary>
        protected override int SlotCount => 26;
        #endregion

        #region NodeFactory
        /// <summary>
        /// Factory the shared AST code uses to create error nodes and Builders for this type. Both
        /// error overloads map onto base-only constructors, so the nodes they return carry none of
        /// this class's members.
        /// </summary>
        private class NodeFactory
            : Factory<InfPcWorkflow, InfPcWorkflow.Builder>
        {
            protected override InfPcWorkflow CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcWorkflow(ref location);
            }

            protected override InfPcWorkflow CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcWorkflow(text);
            }

            /// <summary>
            /// Starts a Builder pre-filled from node. Passing null gives an empty Builder, because
            /// the Builder constructor copies members only when its origin is non-null.
            /// </summary>
            public override InfPcWorkflow.Builder CreateBuilder(InfPcWorkflow node)
            {
                return new InfPcWorkflow.Builder(node);
            }
        }
        #endregion

        #region Factory
        /// <summary>
        /// Backing field for the factory; it stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;
        public static Factory<InfPcWorkflow, InfPcWorkflow.Builder> Factory
        {
            // Creates the NodeFactory on first access and returns that same instance on later
            // reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Returns a new node that takes each member from the arguments when given and from this
        /// node otherwise. For Name and the sequences, a null argument means keep the current
        /// value, so Copy cannot set them to null. For each optional member, the argument is used
        /// when its HasValue is true; otherwise the current Option is kept.
        /// </summary>
        public InfPcWorkflow Copy(
            InfPcLiteral name = null,
            Option<InfPcLiteral>? description = null,
            Option<InfPcLiteral>? serverName = null,
            Option<InfPcLiteral>? serverDomainName = null,
            Option<InfPcLiteral>? suspensionEmail = null,
            Option<InfPcLiteral>? schedulerName = null,
            Option<InfPcLiteral>? reusableScheduler = null,
            Option<InfPcLiteral>? isValid = null,
            Option<InfPcLiteral>? isEnabled = null,
            Option<InfPcLiteral>? suspendOnError = null,
            Option<InfPcLiteral>? tasksMustRunOnServer = null,
            Option<InfPcLiteral>? versionNumber = null,
            Option<InfPcLiteral>? isService = null,
            Option<InfPcLiteral>? isRunnableService = null,
            Option<InfPcLiteral>? serviceLevelName = null,
            Option<InfPcScheduler>? scheduler = null,
            Sequence<InfPcTask> tasks = null,
            Sequence<InfPcSession> sessions = null,
            Sequence<InfPcWorklet> worklets = null,
            Sequence<InfPcTaskInstance> taskInstances = null,
            Sequence<InfPcWorkflowLink> workflowLinks = null,
            Sequence<InfPcWorkflowVariable> workflowVariables = null,
            Sequence<InfPcWorkflowEvent> workflowEvents = null,
            Sequence<InfPcAttribute> attributes = null,
            Sequence<InfPcMetadataExtension> metadataExtensions = null,
            Sequence<InfPcConWfRunInfo> conWfRunInfos = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Worked example: node.Copy(tasks: t) passes t for Tasks and this node's own values
            // for the other twenty-five members. The new node comes from
            // InfPcEmit.Instance.CreateWorkflow rather than a constructor in this class.
            InfPcWorkflow result = InfPcEmit.Instance.CreateWorkflow(
                name ?? Name,
                description.HasValue ? description.Value : Description,
                serverName.HasValue ? serverName.Value : ServerName,
                serverDomainName.HasValue ? serverDomainName.Value : ServerDomainName,
                suspensionEmail.HasValue ? suspensionEmail.Value : SuspensionEmail,
                schedulerName.HasValue ? schedulerName.Value : SchedulerName,
                reusableScheduler.HasValue ? reusableScheduler.Value : ReusableScheduler,
                isValid.HasValue ? isValid.Value : IsValid,
                isEnabled.HasValue ? isEnabled.Value : IsEnabled,
                suspendOnError.HasValue ? suspendOnError.Value : SuspendOnError,
                tasksMustRunOnServer.HasValue ? tasksMustRunOnServer.Value : TasksMustRunOnServer,
                versionNumber.HasValue ? versionNumber.Value : VersionNumber,
                isService.HasValue ? isService.Value : IsService,
                isRunnableService.HasValue ? isRunnableService.Value : IsRunnableService,
                serviceLevelName.HasValue ? serviceLevelName.Value : ServiceLevelName,
                scheduler.HasValue ? scheduler.Value : Scheduler,
                tasks ?? Tasks,
                sessions ?? Sessions,
                worklets ?? Worklets,
                taskInstances ?? TaskInstances,
                workflowLinks ?? WorkflowLinks,
                workflowVariables ?? WorkflowVariables,
                workflowEvents ?? WorkflowEvents,
                attributes ?? Attributes,
                metadataExtensions ?? MetadataExtensions,
                conWfRunInfos ?? ConWfRunInfos);
            // Registers the copy with the optional tracker token source before returning it; the
            // Builder's BuildImpl passes its CopyTrackerToken here.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace
        /// <summary>
        /// Rebuilds the node during a replacement pass. Every member, required and optional, goes
        /// through ctx.Apply in slot order, and the result comes from CreateWorkflow, so no field
        /// of this node is reassigned.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            var result = InfPcEmit.Instance.CreateWorkflow(
                ctx.Apply(Name),
                ctx.Apply(Description),
                ctx.Apply(ServerName),
                ctx.Apply(ServerDomainName),
                ctx.Apply(SuspensionEmail),
                ctx.Apply(SchedulerName),
                ctx.Apply(ReusableScheduler),
                ctx.Apply(IsValid),
                ctx.Apply(IsEnabled),
                ctx.Apply(SuspendOnError),
                ctx.Apply(TasksMustRunOnServer),
                ctx.Apply(VersionNumber),
                ctx.Apply(IsService),
                ctx.Apply(IsRunnableService),
                ctx.Apply(ServiceLevelName),
                ctx.Apply(Scheduler),
                ctx.Apply(Tasks),
                ctx.Apply(Sessions),
                ctx.Apply(Worklets),
                ctx.Apply(TaskInstances),
                ctx.Apply(WorkflowLinks),
                ctx.Apply(WorkflowVariables),
                ctx.Apply(WorkflowEvents),
                ctx.Apply(Attributes),
                ctx.Apply(MetadataExtensions),
                ctx.Apply(ConWfRunInfos));
            return result;
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Binary serializer for this node type, exported through MEF as an ISerializerDelegate,
        /// with Key identifying the type. WriteChildren and CreateObject must agree on both the
        /// order of the members and the way each one is encoded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcWorkflow>
        {
            /// <summary>
            /// Returns the class's private uniqueKey constant.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the twenty-six members in slot order. Name goes through ctx.Write, and every
            /// other member goes through its own Serialize method.
            /// </summary>
            protected override void WriteChildren(InfPcWorkflow node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                // Options and sequences serialize themselves, so their encoding is defined by
                // Option and Sequence; CreateObject reads each back with the matching static Read.
                node.Description.Serialize(ctx);
                node.ServerName.Serialize(ctx);
                node.ServerDomainName.Serialize(ctx);
                node.SuspensionEmail.Serialize(ctx);
                node.SchedulerName.Serialize(ctx);
                node.ReusableScheduler.Serialize(ctx);
                node.IsValid.Serialize(ctx);
                node.IsEnabled.Serialize(ctx);
                node.SuspendOnError.Serialize(ctx);
                node.TasksMustRunOnServer.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.IsService.Serialize(ctx);
                node.IsRunnableService.Serialize(ctx);
                node.ServiceLevelName.Serialize(ctx);
                node.Scheduler.Serialize(ctx);
                node.Tasks.Serialize(ctx);
                node.Sessions.Serialize(ctx);
                node.Worklets.Serialize(ctx);
                node.TaskInstances.Serialize(ctx);
                node.WorkflowLinks.Serialize(ctx);
                node.WorkflowVariables.Serialize(ctx);
                node.WorkflowEvents.Serialize(ctx);
                node.Attributes.Serialize(ctx);
                node.MetadataExtensions.Serialize(ctx);
                node.ConWfRunInfos.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in the order WriteChildren wrote them and passes 0 to reach
            /// the protected assigning constructor, so deserialized nodes skip MemberValidation.
            /// Changing a read here without changing the matching write, or the reverse, shifts
            /// every later member.
            /// </summary>
            protected override InfPcWorkflow CreateObject(SerializerContext ctx)
            {
                // ctx.Read returns the stored object, and the cast throws InvalidCastException if
                // anything other than an InfPcLiteral was written at that position.
                return new InfPcWorkflow(
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcScheduler>.Read(ctx),
                    Sequence<InfPcTask>.Read(ctx),
                    Sequence<InfPcSession>.Read(ctx),
                    Sequence<InfPcWorklet>.Read(ctx),
                    Sequence<InfPcTaskInstance>.Read(ctx),
                    Sequence<InfPcWorkflowLink>.Read(ctx),
                    Sequence<InfPcWorkflowVariable>.Read(ctx),
                    Sequence<InfPcWorkflowEvent>.Read(ctx),
                    Sequence<InfPcAttribute>.Read(ctx),
                    Sequence<InfPcMetadataExtension>.Read(ctx),
                    Sequence<InfPcConWfRunInfo>.Read(ctx),
                    0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Mutable counterpart of the node. It starts empty or from an origin node, lets callers
        /// set values, nested builders or whole sequences, and produces a node in BuildImpl.
        /// Without an origin it builds through InfPcEmit.Instance.Workflow; with one it goes
        /// through Origin.Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<InfPcWorkflow>
        {
            #region Fields
            /// <summary>
            /// Each single-valued member is held in a BaseBuilder.Member, which can carry a
            /// finished value or a nested builder. For the optional members and the scheduler,
            /// BuildImpl uses the nested builder's output when one is set and the stored value
            /// otherwise.
            /// </summary>
            private BaseBuilder.Member<InfPcLiteral> name;
            private BaseBuilder.Member<InfPcLiteral> description;
            private BaseBuilder.Member<InfPcLiteral> serverName;
            private BaseBuilder.Member<InfPcLiteral> serverDomainName;
            private BaseBuilder.Member<InfPcLiteral> suspensionEmail;
            private BaseBuilder.Member<InfPcLiteral> schedulerName;
            private BaseBuilder.Member<InfPcLiteral> reusableScheduler;
            private BaseBuilder.Member<InfPcLiteral> isValid;
            private BaseBuilder.Member<InfPcLiteral> isEnabled;
            private BaseBuilder.Member<InfPcLiteral> suspendOnError;
            private BaseBuilder.Member<InfPcLiteral> tasksMustRunOnServer;
            private BaseBuilder.Member<InfPcLiteral> versionNumber;
            private BaseBuilder.Member<InfPcLiteral> isService;
            private BaseBuilder.Member<InfPcLiteral> isRunnableService;
            private BaseBuilder.Member<InfPcLiteral> serviceLevelName;
            private BaseBuilder.Member<InfPcScheduler> scheduler;
            /// <summary>
            /// Each sequence is kept twice: as the plain sequence and as a SequenceBuilder created
            /// lazily from it. Once the builder exists, BuildImpl uses its output instead of the
            /// plain field, and assigning the sequence property discards the builder.
            /// </summary>
            private Sequence<InfPcTask> tasks;
            private SequenceBuilder<InfPcTask> tasksBuilder;
            private Sequence<InfPcSession> sessions;
            private SequenceBuilder<InfPcSession> sessionsBuilder;
            private Sequence<InfPcWorklet> worklets;
            private SequenceBuilder<InfPcWorklet> workletsBuilder;
            private Sequence<InfPcTaskInstance> taskInstances;
            private SequenceBuilder<InfPcTaskInstance> taskInstancesBuilder;
            private Sequence<InfPcWorkflowLink> workflowLinks;
            private SequenceBuilder<InfPcWorkflowLink> workflowLinksBuilder;
            private Sequence<InfPcWorkflowVariable> workflowVariables;
            private SequenceBuilder<InfPcWorkflowVariable> workflowVariablesBuilder;
            private Sequence<InfPcWorkflowEvent> workflowEvents;
            private SequenceBuilder<InfPcWorkflowEvent> workflowEventsBuilder;
            private Sequence<InfPcAttribute> attributes;
            private SequenceBuilder<InfPcAttribute> attributesBuilder;
            private Sequence<InfPcMetadataExtension> metadataExtensions;
            private SequenceBuilder<InfPcMetadataExtension> metadataExtensionsBuilder;
            private Sequence<InfPcConWfRunInfo> conWfRunInfos;
            private SequenceBuilder<InfPcConWfRunInfo> conWfRunInfosBuilder;
            #endregion

            #region Constructors
            /// <summary>
            /// Seeds the builder from origin. Name and the ten sequences are copied directly, while
            /// each optional member is set only when the origin's Option holds a value, leaving the
            /// others unset. With a null origin every member stays unset, and the sequence fields
            /// stay null until they are assigned.
            /// </summary>
            public Builder(InfPcWorkflow origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    if (origin.Description.HasValue) this.description.Value = origin.Description.Value;
                    if (origin.ServerName.HasValue) this.serverName.Value = origin.ServerName.Value;
                    if (origin.ServerDomainName.HasValue) this.serverDomainName.Value = origin.ServerDomainName.Value;
                    if (origin.SuspensionEmail.HasValue) this.suspensionEmail.Value = origin.SuspensionEmail.Value;
                    if (origin.SchedulerName.HasValue) this.schedulerName.Value = origin.SchedulerName.Value;
                    if (origin.ReusableScheduler.HasValue) this.reusableScheduler.Value = origin.ReusableScheduler.Value;
                    if (origin.IsValid.HasValue) this.isValid.Value = origin.IsValid.Value;
                    if (origin.IsEnabled.HasValue) this.isEnabled.Value = origin.IsEnabled.Value;
                    if (origin.SuspendOnError.HasValue) this.suspendOnError.Value = origin.SuspendOnError.Value;
                    if (origin.TasksMustRunOnServer.HasValue) this.tasksMustRunOnServer.Value = origin.TasksMustRunOnServer.Value;
                    if (origin.VersionNumber.HasValue) this.versionNumber.Value = origin.VersionNumber.Value;
                    if (origin.IsService.HasValue) this.isService.Value = origin.IsService.Value;
                    if (origin.IsRunnableService.HasValue) this.isRunnableService.Value = origin.IsRunnableService.Value;
                    if (origin.ServiceLevelName.HasValue) this.serviceLevelName.Value = origin.ServiceLevelName.Value;
                    if (origin.Scheduler.HasValue) this.scheduler.Value = origin.Scheduler.Value;
                    // Sequences are taken by reference from the origin. Their builders are created
                    // only later, on first access to the matching Builder property.
                    this.tasks = origin.Tasks;
                    this.sessions = origin.Sessions;
                    this.worklets = origin.Worklets;
                    this.taskInstances = origin.TaskInstances;
                    this.workflowLinks = origin.WorkflowLinks;
                    this.workflowVariables = origin.WorkflowVariables;
                    this.workflowEvents = origin.WorkflowEvents;
                    this.attributes = origin.Attributes;
                    this.metadataExtensions = origin.MetadataExtensions;
                    this.conWfRunInfos = origin.ConWfRunInfos;
                }
            }
            #endregion

            #region TypeId
            /// <summary>
            /// Must match the node's AstType.
            /// </summary>
            public override int TypeId => InfPcConstants.Workflow;
            #endregion

            #region Members

            /// <summary>
            /// Name can't be set to null through this property; the optional members' setters, by
            /// contrast, accept null.
            /// </summary>
            public InfPcLiteral Name
            {
                get { return name.Value; }
                // The throw expression is evaluated before SetValue is called, so a rejected null
                // leaves the current name as it was.
                set { name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); }
            }

            /// <summary>
            /// Returns a typed builder for the name through the base builder's GetBuilder. The name
            /// field is passed by reference, so GetBuilder works on this builder's own member
            /// rather than on a copy.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Attaches an existing builder to the name member; each optional member below has the
            /// same setter method.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a MemberProxy whose lambda returns a reference to the name field, so the
            /// proxy works on the builder's live member rather than on a snapshot taken now.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.name);
            }
            /// <summary>
            /// The optional members follow the same get, set, builder and slot pattern as Name,
            /// except that their setters accept null.
            /// </summary>
            public InfPcLiteral Description
            {
                get { return description.Value; }
                set { description.SetValue(value, this); }
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                description.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.description);
            }
            public InfPcLiteral ServerName
            {
                get { return serverName.Value; }
                set { serverName.SetValue(value, this); }
            }

            public TBuilder GetServerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref serverName);
            }

            public void SetServerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                serverName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetServerNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.serverName);
            }
            public InfPcLiteral ServerDomainName
            {
                get { return serverDomainName.Value; }
                set { serverDomainName.SetValue(value, this); }
            }

            public TBuilder GetServerDomainNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref serverDomainName);
            }

            public void SetServerDomainNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                serverDomainName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetServerDomainNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.serverDomainName);
            }
            public InfPcLiteral SuspensionEmail
            {
                get { return suspensionEmail.Value; }
                set { suspensionEmail.SetValue(value, this); }
            }

            public TBuilder GetSuspensionEmailBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref suspensionEmail);
            }

            public void SetSuspensionEmailBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                suspensionEmail.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetSuspensionEmailSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.suspensionEmail);
            }
            public InfPcLiteral SchedulerName
            {
                get { return schedulerName.Value; }
                set { schedulerName.SetValue(value, this); }
            }

            public TBuilder GetSchedulerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref schedulerName);
            }

            public void SetSchedulerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                schedulerName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetSchedulerNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.schedulerName);
            }
            public InfPcLiteral ReusableScheduler
            {
                get { return reusableScheduler.Value; }
                set { reusableScheduler.SetValue(value, this); }
            }

            public TBuilder GetReusableSchedulerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref reusableScheduler);
            }

            public void SetReusableSchedulerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                reusableScheduler.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetReusableSchedulerSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.reusableScheduler);
            }
            public InfPcLiteral IsValid
            {
                get { return isValid.Value; }
                set { isValid.SetValue(value, this); }
            }

            public TBuilder GetIsValidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isValid);
            }

            public void SetIsValidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                isValid.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetIsValidSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.isValid);
            }
            public InfPcLiteral IsEnabled
            {
                get { return isEnabled.Value; }
                set { isEnabled.SetValue(value, this); }
            }

            public TBuilder GetIsEnabledBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isEnabled);
            }

            public void SetIsEnabledBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                isEnabled.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetIsEnabledSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.isEnabled);
            }
            public InfPcLiteral SuspendOnError
            {
                get { return suspendOnError.Value; }
                set { suspendOnError.SetValue(value, this); }
            }

            public TBuilder GetSuspendOnErrorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref suspendOnError);
            }

            public void SetSuspendOnErrorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                suspendOnError.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetSuspendOnErrorSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.suspendOnError);
            }
            public InfPcLiteral TasksMustRunOnServer
            {
                get { return tasksMustRunOnServer.Value; }
                set { tasksMustRunOnServer.SetValue(value, this); }
            }

            public TBuilder GetTasksMustRunOnServerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref tasksMustRunOnServer);
            }

            public void SetTasksMustRunOnServerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                tasksMustRunOnServer.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetTasksMustRunOnServerSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.tasksMustRunOnServer);
            }
            public InfPcLiteral VersionNumber
            {
                get { return versionNumber.Value; }
                set { versionNumber.SetValue(value, this); }
            }

            public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref versionNumber);
            }

            public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                versionNumber.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetVersionNumberSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.versionNumber);
            }
            public InfPcLiteral IsService
            {
                get { return isService.Value; }
                set { isService.SetValue(value, this); }
            }

            public TBuilder GetIsServiceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isService);
            }

            public void SetIsServiceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                isService.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetIsServiceSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.isService);
            }
            public InfPcLiteral IsRunnableService
            {
                get { return isRunnableService.Value; }
                set { isRunnableService.SetValue(value, this); }
            }

            public TBuilder GetIsRunnableServiceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isRunnableService);
            }

            public void SetIsRunnableServiceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                isRunnableService.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetIsRunnableServiceSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.isRunnableService);
            }
            public InfPcLiteral ServiceLevelName
            {
                get { return serviceLevelName.Value; }
                set { serviceLevelName.SetValue(value, this); }
            }

            public TBuilder GetServiceLevelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref serviceLevelName);
            }

            public void SetServiceLevelNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                serviceLevelName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetServiceLevelNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcLiteral>(this, member => ref member.serviceLevelName);
            }
            /// <summary>
            /// The scheduler member follows the same pattern but is typed InfPcScheduler, so its
            /// nested builder must produce an InfPcScheduler.
            /// </summary>
            public InfPcScheduler Scheduler
            {
                get { return scheduler.Value; }
                set { scheduler.SetValue(value, this); }
            }

            public TBuilder GetSchedulerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcScheduler
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcScheduler, TNode, TBuilder>(factory, ref scheduler);
            }

            public void SetSchedulerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcScheduler
            {
                scheduler.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcScheduler> GetSchedulerSlot()
            {
                return BaseBuilder.CreateMemberProxy<InfPcWorkflow.Builder, InfPcScheduler>(this, member => ref member.scheduler);
            }
            #endregion

            #region SequenceBuilders
            /// <summary>
            /// Created from the current tasks sequence on first read and reused after that; later
            /// reads return the same builder until the Tasks setter clears it.
            /// </summary>
            public SequenceBuilder<InfPcTask> TasksBuilder
            {
                get { return tasksBuilder ?? (tasksBuilder = CreateSequenceBuilder(tasks)); }
            }

            /// <summary>
            /// Replacing the whole sequence marks the builder modified and drops any
            /// SequenceBuilder, so BuildImpl uses the new value. If the old builder were kept,
            /// BuildImpl's builder-first rule would pass its output instead of the assigned
            /// sequence.
            /// </summary>
            public Sequence<InfPcTask> Tasks
            {
                get { return tasks; }
                set
                {
                    tasks = value;
                    SetModified();
                    tasksBuilder = null;
                }
            }

            /// <summary>
            /// Sessions and each sequence below repeat the Tasks pattern: a builder created lazily
            /// from the current field, and a setter that marks the builder modified and discards
            /// that builder.
            /// </summary>
            public SequenceBuilder<InfPcSession> SessionsBuilder
            {
                get { return sessionsBuilder ?? (sessionsBuilder = CreateSequenceBuilder(sessions)); }
            }

            public Sequence<InfPcSession> Sessions
            {
                get { return sessions; }
                set
                {
                    sessions = value;
                    SetModified();
                    sessionsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcWorklet> WorkletsBuilder
            {
                get { return workletsBuilder ?? (workletsBuilder = CreateSequenceBuilder(worklets)); }
            }

            public Sequence<InfPcWorklet> Worklets
            {
                get { return worklets; }
                set
                {
                    worklets = value;
                    SetModified();
                    workletsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcTaskInstance> TaskInstancesBuilder
            {
                get { return taskInstancesBuilder ?? (taskInstancesBuilder = CreateSequenceBuilder(taskInstances)); }
            }

            public Sequence<InfPcTaskInstance> TaskInstances
            {
                get { return taskInstances; }
                set
                {
                    taskInstances = value;
                    SetModified();
                    taskInstancesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcWorkflowLink> WorkflowLinksBuilder
            {
                get { return workflowLinksBuilder ?? (workflowLinksBuilder = CreateSequenceBuilder(workflowLinks)); }
            }

            public Sequence<InfPcWorkflowLink> WorkflowLinks
            {
                get { return workflowLinks; }
                set
                {
                    workflowLinks = value;
                    SetModified();
                    workflowLinksBuilder = null;
                }
            }

            public SequenceBuilder<InfPcWorkflowVariable> WorkflowVariablesBuilder
            {
                get { return workflowVariablesBuilder ?? (workflowVariablesBuilder = CreateSequenceBuilder(workflowVariables)); }
            }

            public Sequence<InfPcWorkflowVariable> WorkflowVariables
            {
                get { return workflowVariables; }
                set
                {
                    workflowVariables = value;
                    SetModified();
                    workflowVariablesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcWorkflowEvent> WorkflowEventsBuilder
            {
                get { return workflowEventsBuilder ?? (workflowEventsBuilder = CreateSequenceBuilder(workflowEvents)); }
            }

            public Sequence<InfPcWorkflowEvent> WorkflowEvents
            {
                get { return workflowEvents; }
                set
                {
                    workflowEvents = value;
                    SetModified();
                    workflowEventsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcAttribute> AttributesBuilder
            {
                get { return attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes)); }
            }

            public Sequence<InfPcAttribute> Attributes
            {
                get { return attributes; }
                set
                {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder
            {
                get { return metadataExtensionsBuilder ?? (metadataExtensionsBuilder = CreateSequenceBuilder(metadataExtensions)); }
            }

            public Sequence<InfPcMetadataExtension> MetadataExtensions
            {
                get { return metadataExtensions; }
                set
                {
                    metadataExtensions = value;
                    SetModified();
                    metadataExtensionsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcConWfRunInfo> ConWfRunInfosBuilder
            {
                get { return conWfRunInfosBuilder ?? (conWfRunInfosBuilder = CreateSequenceBuilder(conWfRunInfos)); }
            }

            public Sequence<InfPcConWfRunInfo> ConWfRunInfos
            {
                get { return conWfRunInfos; }
                set
                {
                    conWfRunInfos = value;
                    SetModified();
                    conWfRunInfosBuilder = null;
                }
            }
            #endregion

            #region Build
            /// <summary>
            /// Produces the node. With an Origin it goes through Origin.Copy, passing every member
            /// so the result reflects this builder; without one it calls
            /// InfPcEmit.Instance.Workflow. In both paths a nested builder's output wins over the
            /// stored value, and a created SequenceBuilder wins over its plain sequence.
            /// </summary>
            protected override InfPcWorkflow BuildImpl()
            {
                if (Origin != null)
                {
                    // Each optional member is wrapped with Option.New before it is passed to Copy.
                    // CopyTrackerToken is handed on as the tracker source, so Copy registers the
                    // new node with it.
                    return Origin.Copy(
                        name.GetValue(),
                        Option.New(description.Builder?.Build() ?? description.Value),
                        Option.New(serverName.Builder?.Build() ?? serverName.Value),
                        Option.New(serverDomainName.Builder?.Build() ?? serverDomainName.Value),
                        Option.New(suspensionEmail.Builder?.Build() ?? suspensionEmail.Value),
                        Option.New(schedulerName.Builder?.Build() ?? schedulerName.Value),
                        Option.New(reusableScheduler.Builder?.Build() ?? reusableScheduler.Value),
                        Option.New(isValid.Builder?.Build() ?? isValid.Value),
                        Option.New(isEnabled.Builder?.Build() ?? isEnabled.Value),
                        Option.New(suspendOnError.Builder?.Build() ?? suspendOnError.Value),
                        Option.New(tasksMustRunOnServer.Builder?.Build() ?? tasksMustRunOnServer.Value),
                        Option.New(versionNumber.Builder?.Build() ?? versionNumber.Value),
                        Option.New(isService.Builder?.Build() ?? isService.Value),
                        Option.New(isRunnableService.Builder?.Build() ?? isRunnableService.Value),
                        Option.New(serviceLevelName.Builder?.Build() ?? serviceLevelName.Value),
                        Option.New(scheduler.Builder?.Build() ?? scheduler.Value),
                        tasksBuilder?.Build() ?? tasks,
                        sessionsBuilder?.Build() ?? sessions,
                        workletsBuilder?.Build() ?? worklets,
                        taskInstancesBuilder?.Build() ?? taskInstances,
                        workflowLinksBuilder?.Build() ?? workflowLinks,
                        workflowVariablesBuilder?.Build() ?? workflowVariables,
                        workflowEventsBuilder?.Build() ?? workflowEvents,
                        attributesBuilder?.Build() ?? attributes,
                        metadataExtensionsBuilder?.Build() ?? metadataExtensions,
                        conWfRunInfosBuilder?.Build() ?? conWfRunInfos,
                        CopyTrackerToken);
                }

                // Without an origin, an unset sequence reaches the emit call as null. For example,
                // a new Builder with only Name set, and no Builder property read, passes null for
                // all ten sequences.
                try
                {
                    // Passes bare values rather than Options; InfPcEmit.Workflow decides how an
                    // absent optional member is represented.
                    return InfPcEmit.Instance.Workflow(
                        name.GetValue(),
                        description.Builder?.Build() ?? description.Value,
                        serverName.Builder?.Build() ?? serverName.Value,
                        serverDomainName.Builder?.Build() ?? serverDomainName.Value,
                        suspensionEmail.Builder?.Build() ?? suspensionEmail.Value,
                        schedulerName.Builder?.Build() ?? schedulerName.Value,
                        reusableScheduler.Builder?.Build() ?? reusableScheduler.Value,
                        isValid.Builder?.Build() ?? isValid.Value,
                        isEnabled.Builder?.Build() ?? isEnabled.Value,
                        suspendOnError.Builder?.Build() ?? suspendOnError.Value,
                        tasksMustRunOnServer.Builder?.Build() ?? tasksMustRunOnServer.Value,
                        versionNumber.Builder?.Build() ?? versionNumber.Value,
                        isService.Builder?.Build() ?? isService.Value,
                        isRunnableService.Builder?.Build() ?? isRunnableService.Value,
                        serviceLevelName.Builder?.Build() ?? serviceLevelName.Value,
                        scheduler.Builder?.Build() ?? scheduler.Value,
                        tasksBuilder?.Build() ?? tasks,
                        sessionsBuilder?.Build() ?? sessions,
                        workletsBuilder?.Build() ?? worklets,
                        taskInstancesBuilder?.Build() ?? taskInstances,
                        workflowLinksBuilder?.Build() ?? workflowLinks,
                        workflowVariablesBuilder?.Build() ?? workflowVariables,
                        workflowEventsBuilder?.Build() ?? workflowEvents,
                        attributesBuilder?.Build() ?? attributes,
                        metadataExtensionsBuilder?.Build() ?? metadataExtensions,
                        conWfRunInfosBuilder?.Build() ?? conWfRunInfos);
                }
                catch (ArgumentNullException e)
                {
                    // Replaces the ArgumentNullException with the exception
                    // GetMissingMemberException builds from it, and that exception is the one
                    // callers of Build receive.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion

        #region Constants
        /// <summary>
        /// Identifier returned by the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723730926204;
        /// <summary>
        /// Public node name constant. WriteTo writes the element as WORKFLOW independently of this
        /// value.
        /// </summary>
        public const string NodeName = "Workflow";
        #endregion

        #region Properties

        /// <summary>
        /// Converts the name literal's value with AsString and returns an empty string when that
        /// yields null; it expects Name to be set.
        /// </summary>
        public string GetName() => this.Name.Value.AsString() ?? string.Empty;

        /// <summary>
        /// Returns an empty string both when there is no description and when its value converts to
        /// null, so callers can't tell the two cases apart.
        /// </summary>
        public string GetDescription()
        {
            if (!this.Description.HasValue)
                return string.Empty;
            return this.Description.Value.Value.AsString() ?? string.Empty;
        }

        /// <summary>
        /// Exposes the links through the orchestrator interface; the stored sequence itself is
        /// returned.
        /// </summary>
        public IEnumerable<IEtlOrchestratorTaskLink> GetLinks() => WorkflowLinks;
        /// <summary>
        /// Orchestrator inner tasks are the TaskInstances sequence, not the Tasks sequence that
        /// GetTasks returns.
        /// </summary>
        public IEnumerable<IEtlOrchestratorTask> GetInnerTasks() => TaskInstances;

        /// <summary>
        /// These three return the stored sequences directly with their concrete element types,
        /// unlike the interface-typed GetLinks and GetInnerTasks.
        /// </summary>
        public IEnumerable<InfPcSession> GetSessions() => Sessions;
        public IEnumerable<InfPcTask> GetTasks() => Tasks;
        public IEnumerable<InfPcWorkflowVariable> GetVariables() => WorkflowVariables;

        #endregion

        #region XML Methods

        /// <summary>
        /// Parses one workflow element. The reader must be positioned on that element's start, and
        /// the element's name is not checked. It reads every attribute first, then either returns
        /// at once for an empty element or walks the child elements, collecting each kind into its
        /// own list. On return the reader has moved past the closing tag.
        /// </summary>
        public static InfPcWorkflow ReadFrom(XmlReader reader)
        {
            // The attribute locals start as null, and that null is what reaches InfPcEmit when an
            // attribute is absent.
            InfPcLiteral name = null;
            InfPcLiteral description = null;
            InfPcLiteral serverName = null;
            InfPcLiteral serverDomainname = null;
            InfPcLiteral suspensionEmail = null;
            InfPcLiteral schedulerName = null;
            InfPcLiteral reusableScheduler = null;
            InfPcLiteral isValid = null;
            InfPcLiteral isEnabled = null;
            InfPcLiteral suspendOnError = null;
            InfPcLiteral tasksMustRunOnServer = null;
            InfPcLiteral versionNumber = null;
            InfPcLiteral isService = null;
            InfPcLiteral isRunnableService = null;
            InfPcLiteral serviceLevelName = null;

            // Visits attributes by index. Well-formed XML cannot repeat an attribute name, so each
            // local is assigned at most once.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // Every attribute value is turned into a literal before its name is checked,
                // including a value whose name then turns out to be unknown.
                InfPcLiteral val = InfPcEmit.Instance.LiteralFromString(reader.Value);
                // The switch uses reader.Name, the qualified name, so a prefixed attribute such as
                // a:NAME does not match any case and throws.
                switch (reader.Name)
                {
                    case "NAME":
                        name = val;
                        break;
                    case "DESCRIPTION":
                        description = val;
                        break;
                    case "SERVERNAME":
                        serverName = val;
                        break;
                    case "SERVER_DOMAINNAME":
                        serverDomainname = val;
                        break;
                    case "SUSPENSION_EMAIL":
                        suspensionEmail = val;
                        break;
                    case "SCHEDULERNAME":
                        schedulerName = val;
                        break;
                    case "REUSABLE_SCHEDULER":
                        reusableScheduler = val;
                        break;
                    case "ISVALID":
                        isValid = val;
                        break;
                    case "ISENABLED":
                        isEnabled = val;
                        break;
                    case "SUSPEND_ON_ERROR":
                        suspendOnError = val;
                        break;
                    case "TASKS_MUST_RUN_ON_SERVER":
                        tasksMustRunOnServer = val;
                        break;
                    case "VERSIONNUMBER":
                        versionNumber = val;
                        break;
                    case "ISSERVICE":
                        isService = val;
                        break;
                    case "ISRUNNABLESERVICE":
                        isRunnableService = val;
                        break;
                    case "SERVICELEVELNAME":
                        serviceLevelName = val;
                        break;
                    // Any attribute outside the fifteen listed names throws. XmlReader also
                    // reports namespace declarations as attributes, so an xmlns attribute on the
                    // element fails the parse as well.
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // NAME is the only required attribute. The check runs after the loop, so the
            // attribute's position within the element does not matter.
            if (name is null)
                throw new InvalidOperationException($"Required attribute NAME not found");

            InfPcScheduler scheduler = null;
            // Moves back from the last attribute to the element node. IsEmptyElement can only be
            // true on an element node, and ReadStartElement below also needs the reader there.
            reader.MoveToElement();
            // A self-closing element such as <WORKFLOW NAME="x"/> has no children. Skip moves past
            // it, and the shorter Workflow overload is called with the attribute literals only,
            // leaving out the scheduler and the sequences.
            if (reader.IsEmptyElement)
            {
                // After Skip the reader sits on the node following the element, the same position
                // the non-empty path reaches after ReadEndElement.
                reader.Skip();
                return InfPcEmit.Instance.Workflow(
                    name,
                    description,
                    serverName,
                    serverDomainname,
                    suspensionEmail,
                    schedulerName,
                    reusableScheduler,
                    isValid,
                    isEnabled,
                    suspendOnError,
                    tasksMustRunOnServer,
                    versionNumber,
                    isService,
                    isRunnableService,
                    serviceLevelName);
            }


            // One list per repeated child kind. Each stays empty when no such element appears, and
            // all are turned into arrays for the emit call.
            List<InfPcTask> tasks = new List<InfPcTask>();
            List<InfPcSession> sessions = new List<InfPcSession>();
            List<InfPcWorklet> worklets = new List<InfPcWorklet>();
            List<InfPcTaskInstance> taskInstances = new List<InfPcTaskInstance>();
            List<InfPcWorkflowLink> workflowLinks = new List<InfPcWorkflowLink>();
            List<InfPcWorkflowVariable> workflowVariables = new List<InfPcWorkflowVariable>();
            List<InfPcWorkflowEvent> workflowEvents = new List<InfPcWorkflowEvent>();
            List<InfPcAttribute> attributes = new List<InfPcAttribute>();
            List<InfPcMetadataExtension> metadataExtensions = new List<InfPcMetadataExtension>();
            List<InfPcConWfRunInfo> conWfRunInfos = new List<InfPcConWfRunInfo>();

            // Consumes the start tag. The loop below then runs until it reaches an end tag, which
            // ReadEndElement consumes.
            reader.ReadStartElement();
            // Each child reader must leave the reader just after its own element. Otherwise this
            // loop would stop at a child's end tag, and ReadEndElement would consume that tag
            // instead of the WORKFLOW end tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // LocalName ignores any namespace prefix on child elements, unlike the
                    // attribute switch above, which compares the full Name.
                    switch (reader.LocalName)
                    {
                        case "SCHEDULER":
                            // A later SCHEDULER element replaces an earlier one.
                            scheduler = InfPcScheduler.ReadFrom(reader);
                            break;
                        case "TASK":
                            // Repeated children are appended, so document order within each kind
                            // is kept.
                            tasks.Add(InfPcTask.ReadFrom(reader));
                            break;
                        case "SESSION":
                            sessions.Add(InfPcSession.ReadFrom(reader));
                            break;
                        case "WORKLET":
                            worklets.Add(InfPcWorklet.ReadFrom(reader));
                            break;
                        case "TASKINSTANCE":
                            taskInstances.Add(InfPcTaskInstance.ReadFrom(reader));
                            break;
                        case "WORKFLOWLINK":
                            workflowLinks.Add(InfPcWorkflowLink.ReadFrom(reader));
                            break;
                        case "WORKFLOWVARIABLE":
                            workflowVariables.Add(InfPcWorkflowVariable.ReadFrom(reader));
                            break;
                        case "WORKFLOWEVENT":
                            workflowEvents.Add(InfPcWorkflowEvent.ReadFrom(reader));
                            break;
                        case "ATTRIBUTE":
                            attributes.Add(InfPcAttribute.ReadFrom(reader));
                            break;
                        case "METADATAEXTENSION":
                            metadataExtensions.Add(InfPcMetadataExtension.ReadFrom(reader));
                            break;
                        case "CONWFRUNINFO":
                            conWfRunInfos.Add(InfPcConWfRunInfo.ReadFrom(reader));
                            break;
                        // Unknown child elements are skipped together with their content. They are
                        // not kept in the node, so WriteTo does not write them out again.
                        default:
                            reader.Skip();
                            break;
                    }
                    if (reader.NodeType == XmlNodeType.None)
                        System.Console.Write("A");
                }
                else 
                {
                    // Text, whitespace, comments and other non-element nodes between children are
                    // read past one at a time.
                    reader.Read();
                }
            }
            reader.ReadEndElement();

            // The lists become arrays for the sequence parameters; the order inside each list is
            // the document order for that element kind.
            return InfPcEmit.Instance.Workflow(
                name,
                description,
                serverName,
                serverDomainname,
                suspensionEmail,
                schedulerName,
                reusableScheduler,
                isValid,
                isEnabled,
                suspendOnError,
                tasksMustRunOnServer,
                versionNumber,
                isService,
                isRunnableService,
                serviceLevelName,
                scheduler,
                tasks.ToArray(),
                sessions.ToArray(),
                worklets.ToArray(),
                taskInstances.ToArray(),
                workflowLinks.ToArray(),
                workflowVariables.ToArray(),
                workflowEvents.ToArray(),
                attributes.ToArray(),
                metadataExtensions.ToArray(),
                conWfRunInfos.ToArray());
        }


        /// <summary>
        /// Writes a WORKFLOW element: NAME first, then each optional attribute that is present,
        /// then the scheduler and the child lists, one kind after another. XmlWriter accepts
        /// attributes only before element content, so all attributes must come before the first
        /// child. Because children are grouped by kind, an input with TASK, SESSION, TASK is
        /// written back as TASK, TASK, SESSION, while the order within each kind is kept.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("WORKFLOW");
            // Name.Value is read without a check, so the node must have a name.
            writer.WriteAttributeString("NAME", Name.Value.AsString());

            // Each optional attribute is written only when its Option holds a value, under the
            // same name that ReadFrom accepts.
            Description.IfSome(d => writer.WriteAttributeString("DESCRIPTION", d.Value.AsString()));
            ServerName.IfSome(s => writer.WriteAttributeString("SERVERNAME", s.Value.AsString()));
            ServerDomainName.IfSome(s => writer.WriteAttributeString("SERVER_DOMAINNAME", s.Value.AsString()));
            SuspensionEmail.IfSome(s => writer.WriteAttributeString("SUSPENSION_EMAIL", s.Value.AsString()));
            SchedulerName.IfSome(s => writer.WriteAttributeString("SCHEDULERNAME", s.Value.AsString()));
            ReusableScheduler.IfSome(r => writer.WriteAttributeString("REUSABLE_SCHEDULER", r.Value.AsString()));
            IsValid.IfSome(i => writer.WriteAttributeString("ISVALID", i.Value.AsString()));
            IsEnabled.IfSome(i => writer.WriteAttributeString("ISENABLED", i.Value.AsString()));
            SuspendOnError.IfSome(s => writer.WriteAttributeString("SUSPEND_ON_ERROR", s.Value.AsString()));
            TasksMustRunOnServer.IfSome(t => writer.WriteAttributeString("TASKS_MUST_RUN_ON_SERVER", t.Value.AsString()));
            VersionNumber.IfSome(v => writer.WriteAttributeString("VERSIONNUMBER", v.Value.AsString()));
            IsService.IfSome(i => writer.WriteAttributeString("ISSERVICE", i.Value.AsString()));
            IsRunnableService.IfSome(i => writer.WriteAttributeString("ISRUNNABLESERVICE", i.Value.AsString()));
            ServiceLevelName.IfSome(s => writer.WriteAttributeString("SERVICELEVELNAME", s.Value.AsString()));

            // Child nodes write their own elements through their WriteTo methods.
            Scheduler.IfSome(s => s.WriteTo(writer));

            foreach (InfPcTask task in Tasks)
                task.WriteTo(writer);

            foreach (InfPcSession session in Sessions)
                session.WriteTo(writer);

            foreach (InfPcWorklet worklet in Worklets)
                worklet.WriteTo(writer);

            foreach (InfPcTaskInstance taskInstance in TaskInstances)
                taskInstance.WriteTo(writer);

            foreach (InfPcWorkflowLink workflowLink in WorkflowLinks)
                workflowLink.WriteTo(writer);

            foreach (InfPcWorkflowVariable workflowVariable in WorkflowVariables)
                workflowVariable.WriteTo(writer);

            foreach (InfPcWorkflowEvent workflowEvent in WorkflowEvents)
                workflowEvent.WriteTo(writer);

            foreach (InfPcAttribute attribute in Attributes)
                attribute.WriteTo(writer);

            foreach (InfPcMetadataExtension metadataExtension in MetadataExtensions)
                metadataExtension.WriteTo(writer);

            foreach (InfPcConWfRunInfo conWfRunInfo in ConWfRunInfos)
                conWfRunInfo.WriteTo(writer);

            // Closes WORKFLOW. With no children, XmlWriter writes a self-closing tag, which
            // ReadFrom handles through its empty-element path.
            writer.WriteEndElement();
        }

        #endregion
    }
}
