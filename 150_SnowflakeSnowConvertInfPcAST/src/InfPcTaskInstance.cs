/*
 * Models one task instance from a workflow XML document as an immutable syntax node, and moves it
 * between XML, the node tree and a binary serialized stream. ReadFrom walks the element's
 * attributes and child elements with an XmlReader and passes the collected pieces to the InfPcEmit
 * factory. WriteTo writes them back in a fixed order. The eighteen members share one order, which
 * GetSlot, Replace, the Serializer and the constructors all follow, so adding or moving a member
 * means changing each of them together. The nested Builder holds an editable copy of the members
 * and turns it back into a node through Copy or the factory.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Task node exposed to generic ETL code through GetPlatformTaskType and GetName. The required
    /// literals are checked for null by the validating constructors, and the Option members hold
    /// attributes that may be missing from the XML.
    /// </summary>
    public class InfPcTaskInstance : InfPcCompound, IEtlOrchestratorTask, IEtlNamedComponent
    {
        /// <summary>
        /// Each literal mirrors the XML attribute with the matching upper-case name in ReadFrom and
        /// WriteTo.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// ReadFrom fills this with a literal built from an empty string when DESCRIPTION is
        /// missing, so nodes read from XML always carry one.
        /// </summary>
        public readonly InfPcLiteral Description;
        public readonly InfPcLiteral TaskType;
        public readonly InfPcLiteral TaskName;
        /// <summary>
        /// Empty when ISENABLED was absent from the input; WriteTo then omits the attribute instead
        /// of writing any default.
        /// </summary>
        public readonly Option<InfPcLiteral> IsEnabled;
        public readonly InfPcLiteral Reusable;
        public readonly Option<InfPcLiteral> TreatInputLinkAsAnd;
        public readonly Option<InfPcLiteral> FailParentIfInstanceFails;
        public readonly Option<InfPcLiteral> FailParentIfInstanceDidNotRun;
        public readonly Option<InfPcLiteral> ServerOverride;
        /// <summary>
        /// Each sequence keeps its child elements in the order they appeared. Elements of different
        /// kinds lose their interleaving, because WriteTo writes them kind by kind.
        /// </summary>
        public readonly Sequence<InfPcAttribute> Attributes;
        public readonly Sequence<InfPcWorkflowVariable> WorkflowVariables;
        public readonly Sequence<InfPcValuePair> ValuePairs;
        /// <summary>
        /// Holds the last CONFIGREFERENCE child read; a second one in the XML overwrites the first
        /// in ReadFrom.
        /// </summary>
        public readonly Option<InfPcConfigReference> ConfigReference;
        public readonly Sequence<InfPcSessionComponent> SessionComponents;
        public readonly Sequence<InfPcSessionExtension> SessionExtensions;
        public readonly Sequence<InfPcResourceReference> ResourceReferences;
        public readonly Sequence<InfPcTransformResourceRef> TransformResourceRefs;

        /// <summary>
        /// A null string from the TaskType literal is turned into an empty string, so this method
        /// never returns null.
        /// </summary>
        public string GetPlatformTaskType() => TaskType.Value.AsString() ?? string.Empty;

        /// <summary>
        /// Same null-to-empty rule as GetPlatformTaskType, applied to the Name literal.
        /// </summary>
        public string GetName() => Name.Value.AsString() ?? string.Empty;

        public const string NodeName = "TaskInstance";
        /// <summary>
        /// Expects the reader on the task instance start element. It leaves the reader on the node
        /// after the element's end tag, or after the element itself when it is self-closing. Each
        /// child ReadFrom called below must follow the same contract.
        /// </summary>
        public static InfPcTaskInstance ReadFrom(XmlReader reader)
        {
            // Every attribute starts as null so absence can be detected later. Optional ones
            // become Option.Empty, Description gets an empty literal, and the other required ones
            // are passed on as null.
            InfPcLiteral name = null;
            InfPcLiteral description = null;
            InfPcLiteral taskType = null;
            InfPcLiteral taskName = null;
            InfPcLiteral isEnabled = null;
            InfPcLiteral reusable = null;
            InfPcLiteral treatInputLinkAsAnd = null;
            InfPcLiteral failParentIfInstanceFails = null;
            InfPcLiteral failParentIfInstanceDidNotRun = null;
            InfPcLiteral serverOverride = null;
            // Repeated child elements of the same kind accumulate here in document order.
            var attributes = new List<InfPcAttribute>();
            var workflowVariables = new List<InfPcWorkflowVariable>();
            var valuePairs = new List<InfPcValuePair>();
            InfPcConfigReference configReference = null;
            var sessionComponents = new List<InfPcSessionComponent>();
            var sessionExtensions = new List<InfPcSessionExtension>();
            var resourceReferences = new List<InfPcResourceReference>();
            var transformResourceRefs = new List<InfPcTransformResourceRef>();

            // Attributes are visited by index. An attribute name not in the switch aborts the
            // whole read with InvalidOperationException, so a new attribute needs both a case here
            // and a matching write in WriteTo.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // The raw attribute text becomes a literal once, before its name decides which
                // local receives it.
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = value;
                        break;
                    case "DESCRIPTION":
                        description = value;
                        break;
                    case "TASKTYPE":
                        taskType = value;
                        break;
                    case "TASKNAME":
                        taskName = value;
                        break;
                    case "ISENABLED":
                        isEnabled = value;
                        break;
                    case "REUSABLE":
                        reusable = value;
                        break;
                    case "TREAT_INPUTLINK_AS_AND":
                        treatInputLinkAsAnd = value;
                        break;
                    case "FAIL_PARENT_IF_INSTANCE_FAILS":
                        failParentIfInstanceFails = value;
                        break;
                    case "FAIL_PARENT_IF_INSTANCE_DID_NOT_RUN":
                        failParentIfInstanceDidNotRun = value;
                        break;
                    case "SERVER_OVERRIDE":
                        serverOverride = value;
                        break;
                    default:
                        // Unknown attributes fail the read rather than being dropped, so nothing
                        // from the input is silently lost.
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // DESCRIPTION is the only required attribute given a fallback; NAME, TASKTYPE,
            // TASKNAME and REUSABLE stay null when missing.
            if (description == null)
            {
                description = InfPcEmit.Instance.LiteralFromString("");
            }

            // After the attribute loop the reader sits on the last attribute. MoveToElement
            // returns it to the element so that IsEmptyElement and Read act on the element itself.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
            {
                // Steps from the start tag onto its first child node.
                reader.Read();
                // The loop ends at the first end tag it meets, which must be this element's own.
                // Only non-element nodes are advanced here, so each child ReadFrom has to consume
                // its whole element. A child reader left on its own end tag would end this loop
                // early.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Exactly eight child element names are accepted; any other name throws,
                        // so unknown content fails the read instead of being skipped.
                        switch (reader.Name)
                        {
                            case "ATTRIBUTE":
                                attributes.Add(InfPcAttribute.ReadFrom(reader));
                                break;
                            case "WORKFLOWVARIABLE":
                                workflowVariables.Add(InfPcWorkflowVariable.ReadFrom(reader));
                                break;
                            case "VALUEPAIR":
                                valuePairs.Add(InfPcValuePair.ReadFrom(reader));
                                break;
                            case "CONFIGREFERENCE":
                                configReference = InfPcConfigReference.ReadFrom(reader);
                                break;
                            case "SESSIONCOMPONENT":
                                sessionComponents.Add(InfPcSessionComponent.ReadFrom(reader));
                                break;
                            case "SESSIONEXTENSION":
                                sessionExtensions.Add(InfPcSessionExtension.ReadFrom(reader));
                                break;
                            case "RESOURCEREFERENCE":
                                resourceReferences.Add(InfPcResourceReference.ReadFrom(reader));
                                break;
                            case "TRANSFORMRESOURCEREF":
                                transformResourceRefs.Add(InfPcTransformResourceRef.ReadFrom(reader));
                                break;
                            default:
                                // Because this throws, a new child kind needs a case here, a list
                                // above, a member and a write in WriteTo.
                                throw new InvalidOperationException("Unexpected element " + reader.Name);
                        }
                    }
                    else
                    {
                        // Whitespace, comments and text between child elements are passed over.
                        reader.Read();
                    }
                }
            }
            // Consumes the end tag, or the self-closing element when there were no children, so
            // the caller continues at the next sibling.
            reader.Read();
            // Null optional values become Option.Empty, and the lists are passed as arrays.
            // Required values still null at this point reach the factory unchanged.
            return InfPcEmit.Instance.CreateTaskInstance(
                name,
                description,
                taskType,
                taskName,
                isEnabled != null ? isEnabled : Option<InfPcLiteral>.Empty,
                reusable,
                treatInputLinkAsAnd != null ? treatInputLinkAsAnd : Option<InfPcLiteral>.Empty,
                failParentIfInstanceFails != null ? failParentIfInstanceFails : Option<InfPcLiteral>.Empty,
                failParentIfInstanceDidNotRun != null ? failParentIfInstanceDidNotRun : Option<InfPcLiteral>.Empty,
                serverOverride != null ? serverOverride : Option<InfPcLiteral>.Empty,
                attributes.ToArray(),
                workflowVariables.ToArray(),
                valuePairs.ToArray(),
                configReference != null ? configReference : Option<InfPcConfigReference>.Empty,
                sessionComponents.ToArray(),
                sessionExtensions.ToArray(),
                resourceReferences.ToArray(),
                transformResourceRefs.ToArray()
            );
        }

        /// <summary>
        /// Writes all attributes before any children, because XmlWriter rejects attributes after
        /// child content. Optional attributes appear only when present. Children are grouped by
        /// kind in a fixed order, so input that interleaved ATTRIBUTE and VALUEPAIR elements comes
        /// back with every ATTRIBUTE first.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("TASKINSTANCE");
            // Name, TaskType, TaskName and Reusable are dereferenced without a null check, so they
            // must be set on any node written here.
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            if (Description != null)
            {
                writer.WriteAttributeString("DESCRIPTION", Description.Value.AsString());
            }
            writer.WriteAttributeString("TASKTYPE", TaskType.Value.AsString());
            writer.WriteAttributeString("TASKNAME", TaskName.Value.AsString());
            // IfSome runs the lambda only for a present option, so an absent ISENABLED produces no
            // attribute at all.
            IsEnabled.IfSome(val => writer.WriteAttributeString("ISENABLED", val.Value.AsString()));
            writer.WriteAttributeString("REUSABLE", Reusable.Value.AsString());
            TreatInputLinkAsAnd.IfSome(val => writer.WriteAttributeString("TREAT_INPUTLINK_AS_AND", val.Value.AsString()));
            FailParentIfInstanceFails.IfSome(val => writer.WriteAttributeString("FAIL_PARENT_IF_INSTANCE_FAILS", val.Value.AsString()));
            FailParentIfInstanceDidNotRun.IfSome(val => writer.WriteAttributeString("FAIL_PARENT_IF_INSTANCE_DID_NOT_RUN", val.Value.AsString()));
            ServerOverride.IfSome(val => writer.WriteAttributeString("SERVER_OVERRIDE", val.Value.AsString()));
            // Each child writes its own complete element in the sequence's order.
            foreach (var attribute in Attributes)
            {
                attribute.WriteTo(writer);
            }
            foreach (var workflowVariable in WorkflowVariables)
            {
                workflowVariable.WriteTo(writer);
            }
            foreach (var valuePair in ValuePairs)
            {
                valuePair.WriteTo(writer);
            }
            // At most one CONFIGREFERENCE is written, placed after the value pairs; ReadFrom
            // accepts it in any position among the children.
            ConfigReference.IfSome(config => config.WriteTo(writer));
            foreach (var sessionComponent in SessionComponents)
            {
                sessionComponent.WriteTo(writer);
            }
            foreach (var sessionExtension in SessionExtensions)
            {
                sessionExtension.WriteTo(writer);
            }
            foreach (var resourceReference in ResourceReferences)
            {
                resourceReference.WriteTo(writer);
            }
            foreach (var transformResourceRef in TransformResourceRefs)
            {
                transformResourceRef.WriteTo(writer);
            }

            // Closes TASKINSTANCE after every child has written and closed its own element.
            writer.WriteEndElement();
        }
        #region builder section

        /// <summary>
        /// Factory for the generic builder machinery. It makes error nodes from a location or from
        /// raw text, and wraps an existing node in a Builder that starts from that node's members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcTaskInstance, Builder>
        {
            protected override InfPcTaskInstance CreateErrorNode(ref LocationInfo location) => new InfPcTaskInstance(ref location);

            protected override InfPcTaskInstance CreateErrorNode(Sequence<PlainAtom> text) => new InfPcTaskInstance(text);

            public override Builder CreateBuilder(InfPcTaskInstance node) => new Builder(node);
        }

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the chained call and throws before
        /// any field is assigned. Because it only returns after passing, the conditional always
        /// forwards name itself. The trailing 0 selects the assigning overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcTaskInstance(InfPcLiteral name, InfPcLiteral description, InfPcLiteral taskType, InfPcLiteral taskName, Option<InfPcLiteral> isEnabled, InfPcLiteral reusable, Option<InfPcLiteral> treatInputLinkAsAnd, Option<InfPcLiteral> failParentIfInstanceFails, Option<InfPcLiteral> failParentIfInstanceDidNotRun, Option<InfPcLiteral> serverOverride, Sequence<InfPcAttribute> attributes, Sequence<InfPcWorkflowVariable> workflowVariables, Sequence<InfPcValuePair> valuePairs, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcResourceReference> resourceReferences, Sequence<InfPcTransformResourceRef> transformResourceRefs)
            : this(MemberValidation(name, description, taskType, taskName, reusable, attributes, workflowVariables, valuePairs, sessionComponents, sessionExtensions, resourceReferences, transformResourceRefs) ? name : null, description, taskType, taskName, isEnabled, reusable, treatInputLinkAsAnd, failParentIfInstanceFails, failParentIfInstanceDidNotRun, serverOverride, attributes, workflowVariables, valuePairs, configReference, sessionComponents, sessionExtensions, resourceReferences, transformResourceRefs, 0)
        { }

        /// <summary>
        /// Checks the required literals and all six sequences in declaration order, and reports
        /// only the first null. For example, with name and taskType both null the exception's
        /// parameter name is "Name". Option members, including ConfigReference, are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(InfPcLiteral name, InfPcLiteral description, InfPcLiteral taskType, InfPcLiteral taskName, InfPcLiteral reusable, Sequence<InfPcAttribute> attributes, Sequence<InfPcWorkflowVariable> workflowVariables, Sequence<InfPcValuePair> valuePairs, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcResourceReference> resourceReferences, Sequence<InfPcTransformResourceRef> transformResourceRefs)
        {
            var __s = name == null ? "Name" : description == null ? "Description" : taskType == null ? "TaskType" : taskName == null ? "TaskName" : reusable == null ? "Reusable" : attributes == null ? "Attributes" : workflowVariables == null ? "WorkflowVariables" : valuePairs == null ? "ValuePairs" : sessionComponents == null ? "SessionComponents" : sessionExtensions == null ? "SessionExtensions" : resourceReferences == null ? "ResourceReferences" : transformResourceRefs == null ? "TransformResourceRefs" : null;
            if (__s != null) throw new ArgumentNullException(__s, "InfPcTaskInstance must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields with no null checks. The int parameter only separates this overload's
        /// signature from the validating one. The Serializer calls this overload directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTaskInstance(InfPcLiteral name, InfPcLiteral description, InfPcLiteral taskType, InfPcLiteral taskName, Option<InfPcLiteral> isEnabled, InfPcLiteral reusable, Option<InfPcLiteral> treatInputLinkAsAnd, Option<InfPcLiteral> failParentIfInstanceFails, Option<InfPcLiteral> failParentIfInstanceDidNotRun, Option<InfPcLiteral> serverOverride, Sequence<InfPcAttribute> attributes, Sequence<InfPcWorkflowVariable> workflowVariables, Sequence<InfPcValuePair> valuePairs, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcResourceReference> resourceReferences, Sequence<InfPcTransformResourceRef> transformResourceRefs, int __filler)
            : base(0)
        {
            Name = name;
            Description = description;
            TaskType = taskType;
            TaskName = taskName;
            IsEnabled = isEnabled;
            Reusable = reusable;
            TreatInputLinkAsAnd = treatInputLinkAsAnd;
            FailParentIfInstanceFails = failParentIfInstanceFails;
            FailParentIfInstanceDidNotRun = failParentIfInstanceDidNotRun;
            ServerOverride = serverOverride;
            Attributes = attributes;
            WorkflowVariables = workflowVariables;
            ValuePairs = valuePairs;
            ConfigReference = configReference;
            SessionComponents = sessionComponents;
            SessionExtensions = sessionExtensions;
            ResourceReferences = resourceReferences;
            TransformResourceRefs = transformResourceRefs;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the node also keeps the given
        /// source location. The base call passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcTaskInstance(InfPcLiteral name, InfPcLiteral description, InfPcLiteral taskType, InfPcLiteral taskName, Option<InfPcLiteral> isEnabled, InfPcLiteral reusable, Option<InfPcLiteral> treatInputLinkAsAnd, Option<InfPcLiteral> failParentIfInstanceFails, Option<InfPcLiteral> failParentIfInstanceDidNotRun, Option<InfPcLiteral> serverOverride, Sequence<InfPcAttribute> attributes, Sequence<InfPcWorkflowVariable> workflowVariables, Sequence<InfPcValuePair> valuePairs, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcResourceReference> resourceReferences, Sequence<InfPcTransformResourceRef> transformResourceRefs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, description, taskType, taskName, reusable, attributes, workflowVariables, valuePairs, sessionComponents, sessionExtensions, resourceReferences, transformResourceRefs) ? name : null, description, taskType, taskName, isEnabled, reusable, treatInputLinkAsAnd, failParentIfInstanceFails, failParentIfInstanceDidNotRun, serverOverride, attributes, workflowVariables, valuePairs, configReference, sessionComponents, sessionExtensions, resourceReferences, transformResourceRefs)
        { }

        /// <summary>
        /// Field assignment for located nodes; like the int overload, it performs no checks of its
        /// own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTaskInstance(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral description, InfPcLiteral taskType, InfPcLiteral taskName, Option<InfPcLiteral> isEnabled, InfPcLiteral reusable, Option<InfPcLiteral> treatInputLinkAsAnd, Option<InfPcLiteral> failParentIfInstanceFails, Option<InfPcLiteral> failParentIfInstanceDidNotRun, Option<InfPcLiteral> serverOverride, Sequence<InfPcAttribute> attributes, Sequence<InfPcWorkflowVariable> workflowVariables, Sequence<InfPcValuePair> valuePairs, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcResourceReference> resourceReferences, Sequence<InfPcTransformResourceRef> transformResourceRefs)
            : base(ref locationInfo, false)
        {
            Name = name;
            Description = description;
            TaskType = taskType;
            TaskName = taskName;
            IsEnabled = isEnabled;
            Reusable = reusable;
            TreatInputLinkAsAnd = treatInputLinkAsAnd;
            FailParentIfInstanceFails = failParentIfInstanceFails;
            FailParentIfInstanceDidNotRun = failParentIfInstanceDidNotRun;
            ServerOverride = serverOverride;
            Attributes = attributes;
            WorkflowVariables = workflowVariables;
            ValuePairs = valuePairs;
            ConfigReference = configReference;
            SessionComponents = sessionComponents;
            SessionExtensions = sessionExtensions;
            ResourceReferences = resourceReferences;
            TransformResourceRefs = transformResourceRefs;
        }

        /// <summary>
        /// Lets a caller choose the error flag for a located node. All members stay at their
        /// defaults, so required literals are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTaskInstance(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text, as NodeFactory does. Its members are unset, so code
        /// handling error nodes must not read Name or the other required literals.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcTaskInstance(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location: this overload passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcTaskInstance(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node built from a single PlainAtom through the base; the members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTaskInstance(PlainAtom node) : base(node) { }

        /// <summary>
        /// Type id reported for this node; Builder.TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.TaskInstance;

        /// <summary>
        /// Maps slot indices 0 to 17 onto the members in declaration order, the same order the
        /// serializer and constructors use. Plain literals go through slot.Fill, while Option and
        /// Sequence members fill the slot themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Description);
                case 2: return slot.Fill(TaskType);
                case 3: return slot.Fill(TaskName);
                // An absent Option still occupies index 4, so slot indices do not shift when
                // optional attributes are missing.
                case 4: return IsEnabled.Fill(ref slot);
                case 5: return slot.Fill(Reusable);
                case 6: return TreatInputLinkAsAnd.Fill(ref slot);
                case 7: return FailParentIfInstanceFails.Fill(ref slot);
                case 8: return FailParentIfInstanceDidNotRun.Fill(ref slot);
                case 9: return ServerOverride.Fill(ref slot);
                case 10: return Attributes.Fill(ref slot);
                case 11: return WorkflowVariables.Fill(ref slot);
                case 12: return ValuePairs.Fill(ref slot);
                case 13: return ConfigReference.Fill(ref slot);
                case 14: return SessionComponents.Fill(ref slot);
                case 15: return SessionExtensions.Fill(ref slot);
                case 16: return ResourceReferences.Fill(ref slot);
                case 17: return TransformResourceRefs.Fill(ref slot);
                default: break;
            }

            // Indices outside 0 to 17 end here; SlotCount below must stay equal to the number of
            // cases.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 18;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static InfPcTaskInstance.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcTaskInstance, Builder> Factory => factory ??= new InfPcTaskInstance.NodeFactory();
        /// <summary>
        /// Any parameter left at its default keeps the current member. Optional members take a
        /// nullable Option so an explicit Option.Empty can clear an attribute: Copy(isEnabled:
        /// Option&lt;InfPcLiteral&gt;.Empty) drops ISENABLED, while Copy() keeps it. Required
        /// literals and sequences cannot be cleared this way, because a null argument falls back to
        /// the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcTaskInstance Copy(InfPcLiteral name = default, InfPcLiteral description = default, InfPcLiteral taskType = default, InfPcLiteral taskName = default, Option<InfPcLiteral>? isEnabled = default, InfPcLiteral reusable = default, Option<InfPcLiteral>? treatInputLinkAsAnd = default, Option<InfPcLiteral>? failParentIfInstanceFails = default, Option<InfPcLiteral>? failParentIfInstanceDidNotRun = default, Option<InfPcLiteral>? serverOverride = default, Sequence<InfPcAttribute> attributes = default, Sequence<InfPcWorkflowVariable> workflowVariables = default, Sequence<InfPcValuePair> valuePairs = default, Option<InfPcConfigReference>? configReference = default, Sequence<InfPcSessionComponent> sessionComponents = default, Sequence<InfPcSessionExtension> sessionExtensions = default, Sequence<InfPcResourceReference> resourceReferences = default, Sequence<InfPcTransformResourceRef> transformResourceRefs = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // HasValue tells an omitted optional argument apart from one passed as Empty; ?? does
            // the same for reference members, where null means omitted.
            var newNode = InfPcEmit.Instance.CreateTaskInstance(name ?? this.Name, description ?? this.Description, taskType ?? this.TaskType, taskName ?? this.TaskName, isEnabled.HasValue ? isEnabled.Value : this.IsEnabled, reusable ?? this.Reusable, treatInputLinkAsAnd.HasValue ? treatInputLinkAsAnd.Value : this.TreatInputLinkAsAnd, failParentIfInstanceFails.HasValue ? failParentIfInstanceFails.Value : this.FailParentIfInstanceFails, failParentIfInstanceDidNotRun.HasValue ? failParentIfInstanceDidNotRun.Value : this.FailParentIfInstanceDidNotRun, serverOverride.HasValue ? serverOverride.Value : this.ServerOverride, attributes ?? this.Attributes, workflowVariables ?? this.WorkflowVariables, valuePairs ?? this.ValuePairs, configReference.HasValue ? configReference.Value : this.ConfigReference, sessionComponents ?? this.SessionComponents, sessionExtensions ?? this.SessionExtensions, resourceReferences ?? this.ResourceReferences, transformResourceRefs ?? this.TransformResourceRefs);
            // Links the new node to this one as its copy through the given token source.
            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to each member, passing them to the factory
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateTaskInstance(ctx.Apply(this.Name), ctx.Apply(this.Description), ctx.Apply(this.TaskType), ctx.Apply(this.TaskName), ctx.Apply(this.IsEnabled), ctx.Apply(this.Reusable), ctx.Apply(this.TreatInputLinkAsAnd), ctx.Apply(this.FailParentIfInstanceFails), ctx.Apply(this.FailParentIfInstanceDidNotRun), ctx.Apply(this.ServerOverride), ctx.Apply(this.Attributes), ctx.Apply(this.WorkflowVariables), ctx.Apply(this.ValuePairs), ctx.Apply(this.ConfigReference), ctx.Apply(this.SessionComponents), ctx.Apply(this.SessionExtensions), ctx.Apply(this.ResourceReferences), ctx.Apply(this.TransformResourceRefs));
        }

        /// <summary>
        /// Exported so MEF composition can discover it as an ISerializerDelegate. WriteChildren and
        /// CreateObject must list the members in the same order, because CreateObject reads them by
        /// position. C# evaluates constructor arguments left to right, so each Read matches the
        /// Write at the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfPcTaskInstance>
        {
            /// <summary>
            /// Identifies this node type's serializer through the constant at the end of the class.
            /// </summary>
            public override long Key => InfPcTaskInstance.uniqueKey;

            protected override void WriteChildren(InfPcTaskInstance node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Description);
                ctx.Write(node.TaskType);
                ctx.Write(node.TaskName);
                // Optional and sequence members serialize themselves, so their presence or length
                // travels with the value and the matching Read can restore it.
                node.IsEnabled.Serialize(ctx);
                ctx.Write(node.Reusable);
                node.TreatInputLinkAsAnd.Serialize(ctx);
                node.FailParentIfInstanceFails.Serialize(ctx);
                node.FailParentIfInstanceDidNotRun.Serialize(ctx);
                node.ServerOverride.Serialize(ctx);
                node.Attributes.Serialize(ctx);
                node.WorkflowVariables.Serialize(ctx);
                node.ValuePairs.Serialize(ctx);
                node.ConfigReference.Serialize(ctx);
                node.SessionComponents.Serialize(ctx);
                node.SessionExtensions.Serialize(ctx);
                node.ResourceReferences.Serialize(ctx);
                node.TransformResourceRefs.Serialize(ctx);
            }

            /// <summary>
            /// Uses the int overload, so a node rebuilt from a stream does not go through
            /// MemberValidation's null checks.
            /// </summary>
            protected override InfPcTaskInstance CreateObject(SerializerContext ctx) => new InfPcTaskInstance((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Sequence<InfPcAttribute>.Read(ctx), Sequence<InfPcWorkflowVariable>.Read(ctx), Sequence<InfPcValuePair>.Read(ctx), Option<InfPcConfigReference>.Read(ctx), Sequence<InfPcSessionComponent>.Read(ctx), Sequence<InfPcSessionExtension>.Read(ctx), Sequence<InfPcResourceReference>.Read(ctx), Sequence<InfPcTransformResourceRef>.Read(ctx), 0);
        }

        /// <summary>
        /// Editable view of a task instance. Each single member lives in a Member field that can
        /// hold a value or a nested builder. Each sequence has a stored value plus a
        /// SequenceBuilder created on demand, and whichever builder exists takes precedence at
        /// build time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcTaskInstance>
        {
            /// <summary>
            /// Member slots each hold either a finished node or a nested builder attached through
            /// SetBuilder or GetBuilder.
            /// </summary>
            Member<InfPcLiteral> name;
            Member<InfPcLiteral> description;
            Member<InfPcLiteral> taskType;
            Member<InfPcLiteral> taskName;
            Member<InfPcLiteral> isEnabled;
            Member<InfPcLiteral> reusable;
            Member<InfPcLiteral> treatInputLinkAsAnd;
            Member<InfPcLiteral> failParentIfInstanceFails;
            Member<InfPcLiteral> failParentIfInstanceDidNotRun;
            Member<InfPcLiteral> serverOverride;
            /// <summary>
            /// Each sequence pairs a stored value with its editing builder. Once created, the
            /// builder is seeded from the stored value and replaces it in BuildImpl.
            /// </summary>
            Sequence<InfPcAttribute> attributes;
            SequenceBuilder<InfPcAttribute> attributesBuilder;
            Sequence<InfPcWorkflowVariable> workflowVariables;
            SequenceBuilder<InfPcWorkflowVariable> workflowVariablesBuilder;
            Sequence<InfPcValuePair> valuePairs;
            SequenceBuilder<InfPcValuePair> valuePairsBuilder;
            Member<InfPcConfigReference> configReference;
            Sequence<InfPcSessionComponent> sessionComponents;
            SequenceBuilder<InfPcSessionComponent> sessionComponentsBuilder;
            Sequence<InfPcSessionExtension> sessionExtensions;
            SequenceBuilder<InfPcSessionExtension> sessionExtensionsBuilder;
            Sequence<InfPcResourceReference> resourceReferences;
            SequenceBuilder<InfPcResourceReference> resourceReferencesBuilder;
            Sequence<InfPcTransformResourceRef> transformResourceRefs;
            SequenceBuilder<InfPcTransformResourceRef> transformResourceRefsBuilder;

            /// <summary>
            /// With an origin, every member is copied into the builder. Optional members are copied
            /// only when present, so an absent one leaves its slot unset. Without an origin, every
            /// slot starts unset.
            /// </summary>
            public Builder(InfPcTaskInstance origin = default(InfPcTaskInstance))
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.description.Value = origin.Description;
                    this.taskType.Value = origin.TaskType;
                    this.taskName.Value = origin.TaskName;
                    if (origin.IsEnabled.HasValue)
                        this.isEnabled.Value = origin.IsEnabled.Value;
                    this.reusable.Value = origin.Reusable;
                    if (origin.TreatInputLinkAsAnd.HasValue)
                        this.treatInputLinkAsAnd.Value = origin.TreatInputLinkAsAnd.Value;
                    if (origin.FailParentIfInstanceFails.HasValue)
                        this.failParentIfInstanceFails.Value = origin.FailParentIfInstanceFails.Value;
                    if (origin.FailParentIfInstanceDidNotRun.HasValue)
                        this.failParentIfInstanceDidNotRun.Value = origin.FailParentIfInstanceDidNotRun.Value;
                    if (origin.ServerOverride.HasValue)
                        this.serverOverride.Value = origin.ServerOverride.Value;
                    // Sequences are taken from the origin as they are; edits go through the
                    // sequence builders created on demand.
                    this.attributes = origin.Attributes;
                    this.workflowVariables = origin.WorkflowVariables;
                    this.valuePairs = origin.ValuePairs;
                    if (origin.ConfigReference.HasValue)
                        this.configReference.Value = origin.ConfigReference.Value;
                    this.sessionComponents = origin.SessionComponents;
                    this.sessionExtensions = origin.SessionExtensions;
                    this.resourceReferences = origin.ResourceReferences;
                    this.transformResourceRefs = origin.TransformResourceRefs;
                }
            }

            /// <summary>
            /// Same id as the node's AstType.
            /// </summary>
            public override int TypeId => InfPcConstants.TaskInstance;
            /// <summary>
            /// Required members reject null in their setters with ArgumentNullException; the
            /// optional ones further down accept null.
            /// </summary>
            public InfPcLiteral Name { get => this.name.Value; set => this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            /// <summary>
            /// The same accessor pattern repeats for every single member. GetBuilder works on the
            /// Member field by reference and creates its nested builder through the given factory.
            /// SetBuilder attaches a builder made elsewhere.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.name.SetBuilder(builder, this);
            }
            /// <summary>
            /// The slot proxy reaches the field through a static lambda that returns it by
            /// reference, so the lambda captures nothing and writes go straight to this builder's
            /// field.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }
            public InfPcLiteral Description { get => this.description.Value; set => this.description.SetValue(value ?? throw new ArgumentNullException("value", "Description value can't be null."), this); }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.description);
            }
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.description.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.description);
            }
            public InfPcLiteral TaskType { get => this.taskType.Value; set => this.taskType.SetValue(value ?? throw new ArgumentNullException("value", "TaskType value can't be null."), this); }
            public TBuilder GetTaskTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.taskType);
            }
            public void SetTaskTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.taskType.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetTaskTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.taskType);
            }
            public InfPcLiteral TaskName { get => this.taskName.Value; set => this.taskName.SetValue(value ?? throw new ArgumentNullException("value", "TaskName value can't be null."), this); }
            public TBuilder GetTaskNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.taskName);
            }
            public void SetTaskNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.taskName.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetTaskNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.taskName);
            }
            /// <summary>
            /// Optional member: unlike the required ones above, the setter passes null through to
            /// SetValue.
            /// </summary>
            public InfPcLiteral IsEnabled { get => this.isEnabled.Value; set => this.isEnabled.SetValue(value, this); }
            public TBuilder GetIsEnabledBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.isEnabled);
            }
            public void SetIsEnabledBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.isEnabled.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetIsEnabledSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.isEnabled);
            }
            public InfPcLiteral Reusable { get => this.reusable.Value; set => this.reusable.SetValue(value ?? throw new ArgumentNullException("value", "Reusable value can't be null."), this); }
            public TBuilder GetReusableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.reusable);
            }
            public void SetReusableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.reusable.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetReusableSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.reusable);
            }
            public InfPcLiteral TreatInputLinkAsAnd { get => this.treatInputLinkAsAnd.Value; set => this.treatInputLinkAsAnd.SetValue(value, this); }
            public TBuilder GetTreatInputLinkAsAndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.treatInputLinkAsAnd);
            }
            public void SetTreatInputLinkAsAndBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.treatInputLinkAsAnd.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetTreatInputLinkAsAndSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.treatInputLinkAsAnd);
            }
            public InfPcLiteral FailParentIfInstanceFails { get => this.failParentIfInstanceFails.Value; set => this.failParentIfInstanceFails.SetValue(value, this); }
            public TBuilder GetFailParentIfInstanceFailsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.failParentIfInstanceFails);
            }
            public void SetFailParentIfInstanceFailsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.failParentIfInstanceFails.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetFailParentIfInstanceFailsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.failParentIfInstanceFails);
            }
            public InfPcLiteral FailParentIfInstanceDidNotRun { get => this.failParentIfInstanceDidNotRun.Value; set => this.failParentIfInstanceDidNotRun.SetValue(value, this); }
            public TBuilder GetFailParentIfInstanceDidNotRunBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.failParentIfInstanceDidNotRun);
            }
            public void SetFailParentIfInstanceDidNotRunBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.failParentIfInstanceDidNotRun.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetFailParentIfInstanceDidNotRunSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.failParentIfInstanceDidNotRun);
            }
            public InfPcLiteral ServerOverride { get => this.serverOverride.Value; set => this.serverOverride.SetValue(value, this); }
            public TBuilder GetServerOverrideBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.serverOverride);
            }
            public void SetServerOverrideBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.serverOverride.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetServerOverrideSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.serverOverride);
            }
            /// <summary>
            /// Created on first access from the current stored sequence; from then on, edits made
            /// through it are what BuildImpl uses.
            /// </summary>
            public SequenceBuilder<InfPcAttribute> AttributesBuilder => attributesBuilder ??= CreateSequenceBuilder(attributes);
            public Sequence<InfPcAttribute> Attributes
            {
                get { return attributes; }
                // Assigning a new sequence discards any sequence builder, so edits made earlier
                // through AttributesBuilder are dropped. The next access starts a fresh builder
                // from this value, and SetModified records the change.
                set
                {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }
            /// <summary>
            /// Same pattern as Attributes: the builder is created on demand, and assigning the
            /// sequence drops it.
            /// </summary>
            public SequenceBuilder<InfPcWorkflowVariable> WorkflowVariablesBuilder => workflowVariablesBuilder ??= CreateSequenceBuilder(workflowVariables);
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
            public SequenceBuilder<InfPcValuePair> ValuePairsBuilder => valuePairsBuilder ??= CreateSequenceBuilder(valuePairs);
            public Sequence<InfPcValuePair> ValuePairs
            {
                get { return valuePairs; }
                set
                {
                    valuePairs = value;
                    SetModified();
                    valuePairsBuilder = null;
                }
            }
            /// <summary>
            /// Optional single child; null is accepted, like the other optional members.
            /// </summary>
            public InfPcConfigReference ConfigReference { get => this.configReference.Value; set => this.configReference.SetValue(value, this); }
            public TBuilder GetConfigReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcConfigReference
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.configReference);
            }
            /// <summary>
            /// Shortcut that supplies InfPcConfigReference's own factory, so callers need not name
            /// the builder types.
            /// </summary>
            public InfPcConfigReference.Builder GetConfigReferenceBuilder()
            {
                return GetConfigReferenceBuilder<InfPcConfigReference, InfPcConfigReference.Builder>(InfPcConfigReference.Factory);
            }
            public void SetConfigReferenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcConfigReference
            {
                this.configReference.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcConfigReference> GetConfigReferenceSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.configReference);
            }
            public SequenceBuilder<InfPcSessionComponent> SessionComponentsBuilder => sessionComponentsBuilder ??= CreateSequenceBuilder(sessionComponents);
            public Sequence<InfPcSessionComponent> SessionComponents
            {
                get { return sessionComponents; }
                set
                {
                    sessionComponents = value;
                    SetModified();
                    sessionComponentsBuilder = null;
                }
            }
            public SequenceBuilder<InfPcSessionExtension> SessionExtensionsBuilder => sessionExtensionsBuilder ??= CreateSequenceBuilder(sessionExtensions);
            public Sequence<InfPcSessionExtension> SessionExtensions
            {
                get { return sessionExtensions; }
                set
                {
                    sessionExtensions = value;
                    SetModified();
                    sessionExtensionsBuilder = null;
                }
            }
            public SequenceBuilder<InfPcResourceReference> ResourceReferencesBuilder => resourceReferencesBuilder ??= CreateSequenceBuilder(resourceReferences);
            public Sequence<InfPcResourceReference> ResourceReferences
            {
                get { return resourceReferences; }
                set
                {
                    resourceReferences = value;
                    SetModified();
                    resourceReferencesBuilder = null;
                }
            }
            public SequenceBuilder<InfPcTransformResourceRef> TransformResourceRefsBuilder => transformResourceRefsBuilder ??= CreateSequenceBuilder(transformResourceRefs);
            public Sequence<InfPcTransformResourceRef> TransformResourceRefs
            {
                get { return transformResourceRefs; }
                set
                {
                    transformResourceRefs = value;
                    SetModified();
                    transformResourceRefsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result comes from Origin.Copy, so a required member left null
            /// falls back to the origin's value. Each optional member is wrapped with Option.New,
            /// so the nullable Option argument always has a value. Copy therefore takes the
            /// builder's state for it instead of falling back to the origin.
            /// </summary>
            protected override InfPcTaskInstance BuildImpl()
            {
                if (Origin != null)
                {
                    // Nested builders are built at this point and take precedence over stored
                    // values; the copy is tracked with this builder's CopyTrackerToken.
                    return Origin.Copy(this.name.GetValue(), this.description.GetValue(), this.taskType.GetValue(), this.taskName.GetValue(), Option.New(this.isEnabled.Builder?.Build() ?? this.isEnabled.Value), this.reusable.GetValue(), Option.New(this.treatInputLinkAsAnd.Builder?.Build() ?? this.treatInputLinkAsAnd.Value), Option.New(this.failParentIfInstanceFails.Builder?.Build() ?? this.failParentIfInstanceFails.Value), Option.New(this.failParentIfInstanceDidNotRun.Builder?.Build() ?? this.failParentIfInstanceDidNotRun.Value), Option.New(this.serverOverride.Builder?.Build() ?? this.serverOverride.Value), this.attributesBuilder?.Build() ?? this.attributes, this.workflowVariablesBuilder?.Build() ?? this.workflowVariables, this.valuePairsBuilder?.Build() ?? this.valuePairs, Option.New(this.configReference.Builder?.Build() ?? this.configReference.Value), this.sessionComponentsBuilder?.Build() ?? this.sessionComponents, this.sessionExtensionsBuilder?.Build() ?? this.sessionExtensions, this.resourceReferencesBuilder?.Build() ?? this.resourceReferences, this.transformResourceRefsBuilder?.Build() ?? this.transformResourceRefs, CopyTrackerToken);
                }

                // Without an origin, the node comes from the InfPcEmit TaskInstance method, whose
                // argument order differs: Reusable comes fifth, before the optional members.
                try
                {
                    return InfPcEmit.Instance.TaskInstance(this.name.GetValue(), this.description.GetValue(), this.taskType.GetValue(), this.taskName.GetValue(), this.reusable.GetValue(), this.isEnabled.Builder?.Build() ?? this.isEnabled.Value, this.treatInputLinkAsAnd.Builder?.Build() ?? this.treatInputLinkAsAnd.Value, this.failParentIfInstanceFails.Builder?.Build() ?? this.failParentIfInstanceFails.Value, this.failParentIfInstanceDidNotRun.Builder?.Build() ?? this.failParentIfInstanceDidNotRun.Value, this.serverOverride.Builder?.Build() ?? this.serverOverride.Value, this.attributesBuilder?.Build() ?? this.attributes, this.workflowVariablesBuilder?.Build() ?? this.workflowVariables, this.valuePairsBuilder?.Build() ?? this.valuePairs, this.configReference.Builder?.Build() ?? this.configReference.Value, this.sessionComponentsBuilder?.Build() ?? this.sessionComponents, this.sessionExtensionsBuilder?.Build() ?? this.sessionExtensions, this.resourceReferencesBuilder?.Build() ?? this.resourceReferences, this.transformResourceRefsBuilder?.Build() ?? this.transformResourceRefs);
                }
                catch (ArgumentNullException e)
                {
                    // A required member still missing shows up as ArgumentNullException and is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #region nodeid
        /// <summary>
        /// Key for this node type's serializer, returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723730900873L;
        #endregion
    }
}
