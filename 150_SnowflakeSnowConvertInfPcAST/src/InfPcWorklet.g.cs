using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.InfPc;
using System.Xml;

using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST
{
    [ExcludeFromCodeCoverage]
    public class InfPcWorklet : InfPcCompound, IInfPcOrchestrator, Snowflake.Etl.AST.IEtlOrchestrator, Snowflake.Etl.AST.IEtlNamedComponent
    {
        public readonly InfPcLiteral Name;
        public readonly Option<InfPcLiteral> Description;
        public readonly InfPcLiteral Reusable;
        public readonly Option<InfPcLiteral> IsValid;
        public readonly Option<InfPcLiteral> Parent;
        public readonly Option<InfPcLiteral> ParentType;
        public readonly Option<InfPcLiteral> VersionNumber;
        public readonly Sequence<InfPcTask> Tasks;
        public readonly Sequence<InfPcSession> Sessions;
        public readonly Sequence<InfPcWorklet> Worklets;
        public readonly Sequence<InfPcTaskInstance> TaskInstances;
        public readonly Sequence<InfPcWorkflowLink> WorkflowLinks;
        public readonly Sequence<InfPcWorkflowVariable> WorkflowVariables;
        public readonly Sequence<InfPcWorkflowEvent> WorkflowEvents;
        public readonly Sequence<InfPcAttribute> Attributes;
        public readonly Sequence<InfPcMetadataExtension> MetadataExtensions;
        public const string NodeName = "Worklet";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730937087L;

        #region IInfPcNode Members and others

        public string GetName() => Name.Value.AsString();
        public string GetDescription() => Description.HasValue ? Description.Value.Value.AsString() ?? string.Empty : string.Empty;
        public IEnumerable<Snowflake.Etl.AST.IEtlOrchestratorTaskLink> GetLinks() => this.WorkflowLinks;
        public IEnumerable<Snowflake.Etl.AST.IEtlOrchestratorTask> GetInnerTasks() => this.TaskInstances;
        public IEnumerable<InfPcSession> GetSessions() => this.Sessions;
        public IEnumerable<InfPcTask> GetTasks() => this.Tasks;
        public IEnumerable<InfPcWorkflowVariable> GetVariables() => this.WorkflowVariables;

        #endregion IInfPcNode Members and others

        public static InfPcWorklet ReadFrom(XmlReader reader)
        {
            InfPcLiteral? lit_NAME=null;
            InfPcLiteral? lit_REUSABLE=null;
            InfPcLiteral? lit_DESCRIPTION=null;
            InfPcLiteral? lit_ISVALID=null;
            InfPcLiteral? lit_PARENT=null;
            InfPcLiteral? lit_PARENTTYPE=null;
            InfPcLiteral? lit_VERSIONNUMBER=null;
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var lit = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME": lit_NAME=lit; break;
                    case "REUSABLE": lit_REUSABLE=lit; break;
                    case "DESCRIPTION": lit_DESCRIPTION=lit; break;
                    case "ISVALID": lit_ISVALID=lit; break;
                    case "PARENT": lit_PARENT=lit; break;
                    case "PARENTTYPE": lit_PARENTTYPE=lit; break;
                    case "VERSIONNUMBER": lit_VERSIONNUMBER=lit; break;
                    default: throw new InvalidOperationException($"Unexpected attribute {reader.Name}");
                }
            }
            reader.MoveToElement();
            if(reader.IsEmptyElement) {
                reader.Read();
                return InfPcEmit.Instance.Worklet(lit_NAME ,lit_REUSABLE ,lit_DESCRIPTION ,lit_ISVALID ,lit_PARENT ,lit_PARENTTYPE ,lit_VERSIONNUMBER ,Sequence<InfPcTask>.Empty ,Sequence<InfPcSession>.Empty ,Sequence<InfPcWorklet>.Empty ,Sequence<InfPcTaskInstance>.Empty ,Sequence<InfPcWorkflowLink>.Empty ,Sequence<InfPcWorkflowVariable>.Empty ,Sequence<InfPcWorkflowEvent>.Empty ,Sequence<InfPcAttribute>.Empty ,Sequence<InfPcMetadataExtension>.Empty);
            }
            reader.Read();
            var sq_TASK=new List<InfPcTask>();
            var sq_SESSION=new List<InfPcSession>();
            var sq_WORKLET=new List<InfPcWorklet>();
            var sq_TASKINSTANCE=new List<InfPcTaskInstance>();
            var sq_WORKFLOWLINK=new List<InfPcWorkflowLink>();
            var sq_WORKFLOWVARIABLE=new List<InfPcWorkflowVariable>();
            var sq_WORKFLOWEVENT=new List<InfPcWorkflowEvent>();
            var sq_ATTRIBUTE=new List<InfPcAttribute>();
            var sq_METADATAEXTENSION=new List<InfPcMetadataExtension>();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "TASK":
                         {
                            sq_TASK.Add(InfPcTask.ReadFrom(reader));
                        }
                        break;
                        case "SESSION":
                         {
                            sq_SESSION.Add(InfPcSession.ReadFrom(reader));
                        }
                        break;
                        case "WORKLET":
                         {
                            sq_WORKLET.Add(ReadFrom(reader));
                        }
                        break;
                        case "TASKINSTANCE":
                         {
                            sq_TASKINSTANCE.Add(InfPcTaskInstance.ReadFrom(reader));
                        }
                        break;
                        case "WORKFLOWLINK":
                         {
                            sq_WORKFLOWLINK.Add(InfPcWorkflowLink.ReadFrom(reader));
                        }
                        break;
                        case "WORKFLOWVARIABLE":
                         {
                            sq_WORKFLOWVARIABLE.Add(InfPcWorkflowVariable.ReadFrom(reader));
                        }
                        break;
                        case "WORKFLOWEVENT":
                         {
                            sq_WORKFLOWEVENT.Add(InfPcWorkflowEvent.ReadFrom(reader));
                        }
                        break;
                        case "ATTRIBUTE":
                         {
                            sq_ATTRIBUTE.Add(InfPcAttribute.ReadFrom(reader));
                        }
                        break;
                        case "METADATAEXTENSION":
                         {
                            sq_METADATAEXTENSION.Add(InfPcMetadataExtension.ReadFrom(reader));
                        }
                        break;
                        default:
                        {
                            reader.Skip();
                        } break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            reader.ReadEndElement();
            return InfPcEmit.Instance.Worklet(lit_NAME ,lit_REUSABLE ,lit_DESCRIPTION ,lit_ISVALID ,lit_PARENT ,lit_PARENTTYPE ,lit_VERSIONNUMBER ,sq_TASK.ToArray(),sq_SESSION.ToArray(),sq_WORKLET.ToArray(),sq_TASKINSTANCE.ToArray(),sq_WORKFLOWLINK.ToArray(),sq_WORKFLOWVARIABLE.ToArray(),sq_WORKFLOWEVENT.ToArray(),sq_ATTRIBUTE.ToArray(),sq_METADATAEXTENSION.ToArray());
        }

        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("WORKLET");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("REUSABLE", Reusable.Value.AsString());
            Description.IfSome((d) => writer.WriteAttributeString("DESCRIPTION", d.Value.AsString()));
            IsValid.IfSome((v) => writer.WriteAttributeString("ISVALID", v.Value.AsString()));
            Parent.IfSome((p) => writer.WriteAttributeString("PARENT", p.Value.AsString()));
            ParentType.IfSome((pt) => writer.WriteAttributeString("PARENTTYPE", pt.Value.AsString()));
            VersionNumber.IfSome((vn) => writer.WriteAttributeString("VERSIONNUMBER", vn.Value.AsString()));
            foreach(var it in Tasks) {
                it.WriteTo(writer);
            }
            foreach(var it in Sessions) {
                it.WriteTo(writer);
            }
            foreach(var it in Worklets) {
                it.WriteTo(writer);
            }
            foreach(var it in TaskInstances) {
                it.WriteTo(writer);
            }
            foreach(var it in WorkflowLinks) {
                it.WriteTo(writer);
            }
            foreach(var it in WorkflowVariables) {
                it.WriteTo(writer);
            }
            foreach(var it in WorkflowEvents) {
                it.WriteTo(writer);
            }
            foreach(var it in Attributes) {
                it.WriteTo(writer);
            }
            foreach(var it in MetadataExtensions) {
                it.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        #region Constructor
        internal InfPcWorklet(
            InfPcLiteral name,  Option<InfPcLiteral> description,  InfPcLiteral reusable,  Option<InfPcLiteral> isValid,  Option<InfPcLiteral> parent,  Option<InfPcLiteral> parentType,  Option<InfPcLiteral> versionNumber,  Sequence<InfPcTask> tasks,  Sequence<InfPcSession> sessions,  Sequence<InfPcWorklet> worklets,  Sequence<InfPcTaskInstance> taskInstances,  Sequence<InfPcWorkflowLink> workflowLinks,  Sequence<InfPcWorkflowVariable> workflowVariables,  Sequence<InfPcWorkflowEvent> workflowEvents,  Sequence<InfPcAttribute> attributes,  Sequence<InfPcMetadataExtension> metadataExtensions
        ) : this(MemberValidation(name, reusable, tasks, sessions, worklets, taskInstances, workflowLinks, workflowVariables, workflowEvents, attributes, metadataExtensions) ? name : null,description ,reusable ,isValid ,parent ,parentType ,versionNumber ,tasks ,sessions ,worklets ,taskInstances ,workflowLinks ,workflowVariables ,workflowEvents ,attributes ,metadataExtensions
            , 0)
        { }

        [ExcludeFromCodeCoverage]

        private static bool MemberValidation(InfPcLiteral name,InfPcLiteral reusable,Sequence<InfPcTask> tasks,Sequence<InfPcSession> sessions,Sequence<InfPcWorklet> worklets,Sequence<InfPcTaskInstance> taskInstances,Sequence<InfPcWorkflowLink> workflowLinks,Sequence<InfPcWorkflowVariable> workflowVariables,Sequence<InfPcWorkflowEvent> workflowEvents,Sequence<InfPcAttribute> attributes,Sequence<InfPcMetadataExtension> metadataExtensions)
        {
            var name_ = name == null ? "Name" :
            reusable == null ? "Reusable" :
            tasks == null ? "Tasks" :
            sessions == null ? "Sessions" :
            worklets == null ? "Worklets" :
            taskInstances == null ? "TaskInstances" :
            workflowLinks == null ? "WorkflowLinks" :
            workflowVariables == null ? "WorkflowVariables" :
            workflowEvents == null ? "WorkflowEvents" :
            attributes == null ? "Attributes" :
            metadataExtensions == null ? "MetadataExtensions" :
            null;
            if(name_ != null)
            {
                throw new ArgumentNullException(name_, "InfPcWorklet must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]

        protected InfPcWorklet(
            InfPcLiteral name,  Option<InfPcLiteral> description,  InfPcLiteral reusable,  Option<InfPcLiteral> isValid,  Option<InfPcLiteral> parent,  Option<InfPcLiteral> parentType,  Option<InfPcLiteral> versionNumber,  Sequence<InfPcTask> tasks,  Sequence<InfPcSession> sessions,  Sequence<InfPcWorklet> worklets,  Sequence<InfPcTaskInstance> taskInstances,  Sequence<InfPcWorkflowLink> workflowLinks,  Sequence<InfPcWorkflowVariable> workflowVariables,  Sequence<InfPcWorkflowEvent> workflowEvents,  Sequence<InfPcAttribute> attributes,  Sequence<InfPcMetadataExtension> metadataExtensions
            , int __filler)
            : base(0)
        {
            Name = name;
            Description = description;
            Reusable = reusable;
            IsValid = isValid;
            Parent = parent;
            ParentType = parentType;
            VersionNumber = versionNumber;
            Tasks = tasks;
            Sessions = sessions;
            Worklets = worklets;
            TaskInstances = taskInstances;
            WorkflowLinks = workflowLinks;
            WorkflowVariables = workflowVariables;
            WorkflowEvents = workflowEvents;
            Attributes = attributes;
            MetadataExtensions = metadataExtensions;
        }

        [ExcludeFromCodeCoverage]
        internal InfPcWorklet(
            InfPcLiteral name,  Option<InfPcLiteral> description,  InfPcLiteral reusable,  Option<InfPcLiteral> isValid,  Option<InfPcLiteral> parent,  Option<InfPcLiteral> parentType,  Option<InfPcLiteral> versionNumber,  Sequence<InfPcTask> tasks,  Sequence<InfPcSession> sessions,  Sequence<InfPcWorklet> worklets,  Sequence<InfPcTaskInstance> taskInstances,  Sequence<InfPcWorkflowLink> workflowLinks,  Sequence<InfPcWorkflowVariable> workflowVariables,  Sequence<InfPcWorkflowEvent> workflowEvents,  Sequence<InfPcAttribute> attributes,  Sequence<InfPcMetadataExtension> metadataExtensions,
            ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(name, reusable, tasks, sessions, worklets, taskInstances, workflowLinks, workflowVariables, workflowEvents, attributes, metadataExtensions) ? name : null, description ,reusable ,isValid ,parent ,parentType ,versionNumber ,tasks ,sessions ,worklets ,taskInstances ,workflowLinks ,workflowVariables ,workflowEvents ,attributes ,metadataExtensions
             )
        { }

        [ExcludeFromCodeCoverage]
        protected InfPcWorklet(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> isValid, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcTask> tasks, Sequence<InfPcSession> sessions, Sequence<InfPcWorklet> worklets, Sequence<InfPcTaskInstance> taskInstances, Sequence<InfPcWorkflowLink> workflowLinks, Sequence<InfPcWorkflowVariable> workflowVariables, Sequence<InfPcWorkflowEvent> workflowEvents, Sequence<InfPcAttribute> attributes, Sequence<InfPcMetadataExtension> metadataExtensions) : base(ref locationInfo, false)
        {
            Name = name;
            Description = description;
            Reusable = reusable;
            IsValid = isValid;
            Parent = parent;
            ParentType = parentType;
            VersionNumber = versionNumber;
            Tasks = tasks;
            Sessions = sessions;
            Worklets = worklets;
            TaskInstances = taskInstances;
            WorkflowLinks = workflowLinks;
            WorkflowVariables = workflowVariables;
            WorkflowEvents = workflowEvents;
            Attributes = attributes;
            MetadataExtensions = metadataExtensions;
        }

        [ExcludeFromCodeCoverage]
        protected InfPcWorklet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal InfPcWorklet(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal InfPcWorklet(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfPcWorklet(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Worklet;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return Description.Fill(ref slot);
                case 2: return slot.Fill(Reusable);
                case 3: return IsValid.Fill(ref slot);
                case 4: return Parent.Fill(ref slot);
                case 5: return ParentType.Fill(ref slot);
                case 6: return VersionNumber.Fill(ref slot);
                case 7: return Tasks.Fill(ref slot);
                case 8: return Sessions.Fill(ref slot);
                case 9: return Worklets.Fill(ref slot);
                case 10: return TaskInstances.Fill(ref slot);
                case 11: return WorkflowLinks.Fill(ref slot);
                case 12: return WorkflowVariables.Fill(ref slot);
                case 13: return WorkflowEvents.Fill(ref slot);
                case 14: return Attributes.Fill(ref slot);
                case 15: return MetadataExtensions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 16;

        #endregion Constructor

        #region factory

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcWorklet, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Creates a new node based on this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcWorklet Copy(
            InfPcLiteral name = null, Option<InfPcLiteral>? description = null, InfPcLiteral reusable = null, Option<InfPcLiteral>? isValid = null, Option<InfPcLiteral>? parent = null, Option<InfPcLiteral>? parentType = null, Option<InfPcLiteral>? versionNumber = null, Sequence<InfPcTask> tasks = null, Sequence<InfPcSession> sessions = null, Sequence<InfPcWorklet> worklets = null, Sequence<InfPcTaskInstance> taskInstances = null, Sequence<InfPcWorkflowLink> workflowLinks = null, Sequence<InfPcWorkflowVariable> workflowVariables = null, Sequence<InfPcWorkflowEvent> workflowEvents = null, Sequence<InfPcAttribute> attributes = null, Sequence<InfPcMetadataExtension> metadataExtensions = null,
            ICopyTrackerTokenSource? trackerTokenSource = null
        )
        {
            var node = InfPcEmit.Instance.CreateWorklet(name ?? Name,description != null ? description.Value : Description,reusable ?? Reusable,isValid != null ? isValid.Value : IsValid,parent != null ? parent.Value : Parent,parentType != null ? parentType.Value : ParentType,versionNumber != null ? versionNumber.Value : VersionNumber,tasks ?? Tasks,sessions ?? Sessions,worklets ?? Worklets,taskInstances ?? TaskInstances,workflowLinks ?? WorkflowLinks,workflowVariables ?? WorkflowVariables,workflowEvents ?? WorkflowEvents,attributes ?? Attributes,metadataExtensions ?? MetadataExtensions);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateWorklet(ctx.Apply(Name), ctx.Apply(Description), ctx.Apply(Reusable), ctx.Apply(IsValid), ctx.Apply(Parent), ctx.Apply(ParentType), ctx.Apply(VersionNumber), ctx.Apply(Tasks), ctx.Apply(Sessions), ctx.Apply(Worklets), ctx.Apply(TaskInstances), ctx.Apply(WorkflowLinks), ctx.Apply(WorkflowVariables), ctx.Apply(WorkflowEvents), ctx.Apply(Attributes), ctx.Apply(MetadataExtensions));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcWorklet, Builder>
        {
            protected override InfPcWorklet CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcWorklet(ref location);
            }

            protected override InfPcWorklet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcWorklet(text);
            }

            public override Builder CreateBuilder(InfPcWorklet node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcWorklet>
        {
            /* This uniqueKey should not be explicitly revised. */
            public override Int64 Key => uniqueKey;

            protected override void WriteChildren(InfPcWorklet node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                ctx.Write(node.Reusable);
                node.IsValid.Serialize(ctx);
                node.Parent.Serialize(ctx);
                node.ParentType.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.Tasks.Serialize(ctx);
                node.Sessions.Serialize(ctx);
                node.Worklets.Serialize(ctx);
                node.TaskInstances.Serialize(ctx);
                node.WorkflowLinks.Serialize(ctx);
                node.WorkflowVariables.Serialize(ctx);
                node.WorkflowEvents.Serialize(ctx);
                node.Attributes.Serialize(ctx);
                node.MetadataExtensions.Serialize(ctx);
            }

            protected override InfPcWorklet CreateObject(SerializerContext ctx)
            {
                return new InfPcWorklet((InfPcLiteral)ctx.Read(),Option<InfPcLiteral>.Read(ctx),(InfPcLiteral)ctx.Read(),Option<InfPcLiteral>.Read(ctx),Option<InfPcLiteral>.Read(ctx),Option<InfPcLiteral>.Read(ctx),Option<InfPcLiteral>.Read(ctx),Sequence<InfPcTask>.Read(ctx),Sequence<InfPcSession>.Read(ctx),Sequence<InfPcWorklet>.Read(ctx),Sequence<InfPcTaskInstance>.Read(ctx),Sequence<InfPcWorkflowLink>.Read(ctx),Sequence<InfPcWorkflowVariable>.Read(ctx),Sequence<InfPcWorkflowEvent>.Read(ctx),Sequence<InfPcAttribute>.Read(ctx),Sequence<InfPcMetadataExtension>.Read(ctx),0);
            }
        }
        #endregion factory

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcWorklet>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> name;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> description;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> reusable;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> isValid;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> parent;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> parentType;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> versionNumber;
            private Sequence<InfPcTask> tasks;
            private SequenceBuilder<InfPcTask>? tasksBuilder;
            private Sequence<InfPcSession> sessions;
            private SequenceBuilder<InfPcSession>? sessionsBuilder;
            private Sequence<InfPcWorklet> worklets;
            private SequenceBuilder<InfPcWorklet>? workletsBuilder;
            private Sequence<InfPcTaskInstance> taskInstances;
            private SequenceBuilder<InfPcTaskInstance>? taskInstancesBuilder;
            private Sequence<InfPcWorkflowLink> workflowLinks;
            private SequenceBuilder<InfPcWorkflowLink>? workflowLinksBuilder;
            private Sequence<InfPcWorkflowVariable> workflowVariables;
            private SequenceBuilder<InfPcWorkflowVariable>? workflowVariablesBuilder;
            private Sequence<InfPcWorkflowEvent> workflowEvents;
            private SequenceBuilder<InfPcWorkflowEvent>? workflowEventsBuilder;
            private Sequence<InfPcAttribute> attributes;
            private SequenceBuilder<InfPcAttribute>? attributesBuilder;
            private Sequence<InfPcMetadataExtension> metadataExtensions;
            private SequenceBuilder<InfPcMetadataExtension>? metadataExtensionsBuilder;
            public Builder(InfPcWorklet? origin = null) : base(origin)
            {
                if(origin != null) {
                    name.Value = origin.Name;
                    if(origin.Description.HasValue) {
                        description.Value = origin.Description.Value;
                    }
                    reusable.Value = origin.Reusable;
                    if(origin.IsValid.HasValue) {
                        isValid.Value = origin.IsValid.Value;
                    }
                    if(origin.Parent.HasValue) {
                        parent.Value = origin.Parent.Value;
                    }
                    if(origin.ParentType.HasValue) {
                        parentType.Value = origin.ParentType.Value;
                    }
                    if(origin.VersionNumber.HasValue) {
                        versionNumber.Value = origin.VersionNumber.Value;
                    }
                    this.tasks = origin.Tasks;
                    this.sessions = origin.Sessions;
                    this.worklets = origin.Worklets;
                    this.taskInstances = origin.TaskInstances;
                    this.workflowLinks = origin.WorkflowLinks;
                    this.workflowVariables = origin.WorkflowVariables;
                    this.workflowEvents = origin.WorkflowEvents;
                    this.attributes = origin.Attributes;
                    this.metadataExtensions = origin.MetadataExtensions;
                }
            }

            public override int TypeId => InfPcConstants.Worklet;
        public InfPcLiteral Name
        {
            get => name.Value;
            set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
        }
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : InfPcLiteral
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return base.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.name);
        }
        public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : InfPcLiteral
        {
            this.name.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetNameSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, m => ref m.name);
        }
        public InfPcLiteral Description
        {
            get => description.Value;
            set => description.SetValue(value, this);
        }
        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : InfPcLiteral
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return base.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.description);
        }
        public void SetDescriptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : InfPcLiteral
        {
            this.description.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetDescriptionSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, m => ref m.description);
        }
        public InfPcLiteral Reusable
        {
            get => reusable.Value;
            set => reusable.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Reusable)} value can't be null."), this);
        }
        public TBuilder GetReusableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : InfPcLiteral
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return base.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.reusable);
        }
        public void SetReusableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : InfPcLiteral
        {
            this.reusable.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetReusableSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, m => ref m.reusable);
        }
        public InfPcLiteral IsValid
        {
            get => isValid.Value;
            set => isValid.SetValue(value, this);
        }
        public TBuilder GetIsValidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : InfPcLiteral
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return base.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.isValid);
        }
        public void SetIsValidBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : InfPcLiteral
        {
            this.isValid.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetIsValidSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, m => ref m.isValid);
        }
        public InfPcLiteral Parent
        {
            get => parent.Value;
            set => parent.SetValue(value, this);
        }
        public TBuilder GetParentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : InfPcLiteral
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return base.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.parent);
        }
        public void SetParentBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : InfPcLiteral
        {
            this.parent.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetParentSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, m => ref m.parent);
        }
        public InfPcLiteral ParentType
        {
            get => parentType.Value;
            set => parentType.SetValue(value, this);
        }
        public TBuilder GetParentTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : InfPcLiteral
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return base.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.parentType);
        }
        public void SetParentTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : InfPcLiteral
        {
            this.parentType.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetParentTypeSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, m => ref m.parentType);
        }
        public InfPcLiteral VersionNumber
        {
            get => versionNumber.Value;
            set => versionNumber.SetValue(value, this);
        }
        public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : InfPcLiteral
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return base.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.versionNumber);
        }
        public void SetVersionNumberBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : InfPcLiteral
        {
            this.versionNumber.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetVersionNumberSlot()
        {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, m => ref m.versionNumber);
        }
            public SequenceBuilder<InfPcTask> TasksBuilder => tasksBuilder ?? (tasksBuilder = base.CreateSequenceBuilder(tasks));

            public Sequence<InfPcTask> Tasks
            {
                get => tasks;
                set
                {
                    tasks = value;
                    SetModified();
                    tasksBuilder = null;
                }
            }
            public SequenceBuilder<InfPcSession> SessionsBuilder => sessionsBuilder ?? (sessionsBuilder = base.CreateSequenceBuilder(sessions));

            public Sequence<InfPcSession> Sessions
            {
                get => sessions;
                set
                {
                    sessions = value;
                    SetModified();
                    sessionsBuilder = null;
                }
            }
            public SequenceBuilder<InfPcWorklet> WorkletsBuilder => workletsBuilder ?? (workletsBuilder = base.CreateSequenceBuilder(worklets));

            public Sequence<InfPcWorklet> Worklets
            {
                get => worklets;
                set
                {
                    worklets = value;
                    SetModified();
                    workletsBuilder = null;
                }
            }
            public SequenceBuilder<InfPcTaskInstance> TaskInstancesBuilder => taskInstancesBuilder ?? (taskInstancesBuilder = base.CreateSequenceBuilder(taskInstances));

            public Sequence<InfPcTaskInstance> TaskInstances
            {
                get => taskInstances;
                set
                {
                    taskInstances = value;
                    SetModified();
                    taskInstancesBuilder = null;
                }
            }
            public SequenceBuilder<InfPcWorkflowLink> WorkflowLinksBuilder => workflowLinksBuilder ?? (workflowLinksBuilder = base.CreateSequenceBuilder(workflowLinks));

            public Sequence<InfPcWorkflowLink> WorkflowLinks
            {
                get => workflowLinks;
                set
                {
                    workflowLinks = value;
                    SetModified();
                    workflowLinksBuilder = null;
                }
            }
            public SequenceBuilder<InfPcWorkflowVariable> WorkflowVariablesBuilder => workflowVariablesBuilder ?? (workflowVariablesBuilder = base.CreateSequenceBuilder(workflowVariables));

            public Sequence<InfPcWorkflowVariable> WorkflowVariables
            {
                get => workflowVariables;
                set
                {
                    workflowVariables = value;
                    SetModified();
                    workflowVariablesBuilder = null;
                }
            }
            public SequenceBuilder<InfPcWorkflowEvent> WorkflowEventsBuilder => workflowEventsBuilder ?? (workflowEventsBuilder = base.CreateSequenceBuilder(workflowEvents));

            public Sequence<InfPcWorkflowEvent> WorkflowEvents
            {
                get => workflowEvents;
                set
                {
                    workflowEvents = value;
                    SetModified();
                    workflowEventsBuilder = null;
                }
            }
            public SequenceBuilder<InfPcAttribute> AttributesBuilder => attributesBuilder ?? (attributesBuilder = base.CreateSequenceBuilder(attributes));

            public Sequence<InfPcAttribute> Attributes
            {
                get => attributes;
                set
                {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }
            public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder => metadataExtensionsBuilder ?? (metadataExtensionsBuilder = base.CreateSequenceBuilder(metadataExtensions));

            public Sequence<InfPcMetadataExtension> MetadataExtensions
            {
                get => metadataExtensions;
                set
                {
                    metadataExtensions = value;
                    SetModified();
                    metadataExtensionsBuilder = null;
                }
            }
            protected override InfPcWorklet BuildImpl()
            {
                if(Origin != null) {
                    return Origin.Copy(name.GetValue(), (Option<InfPcLiteral>?)Option.New(description.Builder?.Build() ?? description.Value), reusable.GetValue(), (Option<InfPcLiteral>?)Option.New(isValid.Builder?.Build() ?? isValid.Value), (Option<InfPcLiteral>?)Option.New(parent.Builder?.Build() ?? parent.Value), (Option<InfPcLiteral>?)Option.New(parentType.Builder?.Build() ?? parentType.Value), (Option<InfPcLiteral>?)Option.New(versionNumber.Builder?.Build() ?? versionNumber.Value), tasksBuilder?.Build() ?? tasks, sessionsBuilder?.Build() ?? sessions, workletsBuilder?.Build() ?? worklets, taskInstancesBuilder?.Build() ?? taskInstances, workflowLinksBuilder?.Build() ?? workflowLinks, workflowVariablesBuilder?.Build() ?? workflowVariables, workflowEventsBuilder?.Build() ?? workflowEvents, attributesBuilder?.Build() ?? attributes, metadataExtensionsBuilder?.Build() ?? metadataExtensions, CopyTrackerToken);
                }
                try
                {
                    return InfPcEmit.Instance.Worklet(name.GetValue(), reusable.GetValue(), description.Builder?.Build() ?? description.Value, isValid.Builder?.Build() ?? isValid.Value, parent.Builder?.Build() ?? parent.Value, parentType.Builder?.Build() ?? parentType.Value, versionNumber.Builder?.Build() ?? versionNumber.Value, tasksBuilder?.Build() ?? tasks, sessionsBuilder?.Build() ?? sessions, workletsBuilder?.Build() ?? worklets, taskInstancesBuilder?.Build() ?? taskInstances, workflowLinksBuilder?.Build() ?? workflowLinks, workflowVariablesBuilder?.Build() ?? workflowVariables, workflowEventsBuilder?.Build() ?? workflowEvents, attributesBuilder?.Build() ?? attributes, metadataExtensionsBuilder?.Build() ?? metadataExtensions);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Builder
    }
}
