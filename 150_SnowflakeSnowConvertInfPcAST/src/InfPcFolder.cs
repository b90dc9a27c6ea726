/*
 * Represents a folder node of an InfPc syntax tree as an object with readonly fields: a required
 * name literal, six optional attribute literals and nineteen child sequences. It moves that node
 * between XML, the tree framework and a binary serializer. ReadFrom parses a folder element's
 * attributes and children into lists and hands them to InfPcEmit.Instance.CreateFolder. WriteTo
 * writes the same shape back, attributes first and then children grouped by kind. The internal
 * constructors run MemberValidation before chaining to protected constructors that only assign
 * fields, and GetSlot, Copy, Replace, the Serializer and the Builder each handle all 26 members in
 * one fixed order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfPc.AST;

/// <summary>
/// Also exposes its transformations as mining definitions through IEtlMiningDefinitionScope. The
/// nested NodeFactory, Serializer and Builder create, persist and edit instances. Each of the 26
/// public fields is readonly, so a changed folder is always a new node, produced by Copy, Replace
/// or the Builder.
/// </summary>
public class InfPcFolder: InfPcCompound, IEtlMiningDefinitionScope {
    /// <summary>
    /// Required folder name. It is the only non-sequence member that MemberValidation rejects when
    /// null, and WriteTo emits it as the NAME attribute with no presence check.
    /// </summary>
    public readonly InfPcLiteral Name; 
    /// <summary>
    /// The six Option members hold attributes that may be missing. ReadFrom stores an empty Option
    /// when the attribute is absent, and WriteTo skips empty ones, so an absent attribute stays
    /// absent after a read and a write.
    /// </summary>
    public readonly Option<InfPcLiteral> Description; 
    public readonly Option<InfPcLiteral> Shared; 
    public readonly Option<InfPcLiteral> Owner; 
    public readonly Option<InfPcLiteral> Group; 
    public readonly Option<InfPcLiteral> Permissions; 
    public readonly Option<InfPcLiteral> Uuid; 
    /// <summary>
    /// The nineteen sequences hold child elements by kind, each in the order the elements were
    /// read. ReadFrom gives an empty sequence for a kind with no children, and the validating
    /// constructors reject null for any of them.
    /// </summary>
    public readonly Sequence<InfPcSourceElement> Sources; 
    public readonly Sequence<InfPcTarget> Targets; 
    public readonly Sequence<InfPcTransformation> Transformations; 
    public readonly Sequence<InfPcMapping> Mappings; 
    public readonly Sequence<InfPcMapplet> Mapplets; 
    public readonly Sequence<InfPcShortcut> Shortcuts; 
    public readonly Sequence<InfPcSession> Sessions; 
    public readonly Sequence<InfPcWorklet> Worklets; 
    public readonly Sequence<InfPcWorkflow> Workflows; 
    public readonly Sequence<InfPcConfig> Configs; 
    public readonly Sequence<InfPcScheduler> Schedulers; 
    public readonly Sequence<InfPcTask> Tasks; 
    public readonly Sequence<InfPcExprMacro> ExprMacros; 
    public readonly Sequence<InfPcSessionExtension> SessionExtensions; 
    public readonly Sequence<InfPcSessionComponent> SessionComponents; 
    public readonly Sequence<InfPcInstanceElement> Instances; 
    public readonly Sequence<InfPcConnectionReference> ConnectionReferences; 
    public readonly Sequence<InfPcAttribute> Attributes; 
    public readonly Sequence<InfPcMetadataExtension> MetadataExtensions; 
    public const string NodeName = "Folder";
    /// <summary>
    /// Cache behind the Factory property, filled on first access.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Fixed value that the nested Serializer returns as its Key; nothing else in this class reads
    /// it.
    /// </summary>
    private const long uniqueKey = 639276723730763462L;

    /// <summary>
    /// Only the Transformations sequence is reported. Sources, mappings, mapplets and the other
    /// kinds are left out, and the result is empty when the folder had no TRANSFORMATION children.
    /// </summary>
    public IEnumerable<IEtlMiningDefinition> GetMiningDefinitions()
    {
        return Transformations;
    }

    /// <summary>
    /// Expects the reader to be positioned on the folder element, and leaves it on the node after
    /// that element whether the element is empty or has content. Throws InvalidOperationException
    /// for any attribute or child element name that the switches do not list. The element's own
    /// name is not checked.
    /// </summary>
    public static InfPcFolder ReadFrom(XmlReader reader)
    {
        // A null local means the attribute was not present. A repeated name would keep the last
        // value, because each case simply overwrites its local.
        InfPcLiteral name = null;
        InfPcLiteral description = null;
        InfPcLiteral shared = null;
        InfPcLiteral owner = null;
        InfPcLiteral group = null;
        InfPcLiteral permissions = null;
        InfPcLiteral uuid = null;
        // Attributes are visited by index. Their order in the element does not matter, because
        // each one is routed by its name.
        for (int i = 0; i < reader.AttributeCount; i++)
        {
            // After this call, reader.Name and reader.Value describe the i-th attribute instead of
            // the element.
            reader.MoveToAttribute(i);
            // The value is turned into a literal before the name is checked, so an unexpected
            // attribute is still converted before the throw below.
            var literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
                case "NAME":
                    name = literal;
                    break;
                case "DESCRIPTION":
                    description = literal;
                    break;
                case "SHARED":
                    shared = literal;
                    break;
                case "OWNER":
                    owner = literal;
                    break;
                case "GROUP":
                    group = literal;
                    break;
                case "PERMISSIONS":
                    permissions = literal;
                    break;
                case "UUID":
                    uuid = literal;
                    break;
                // Names are matched exactly and case-sensitively by the string switch. For
                // example, an attribute written as name, or any name not listed, stops the whole
                // read with this exception.
                default:
                    throw new InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }
        // Moves the reader back from the last attribute to the element node. IsEmptyElement
        // reports false on an attribute node, so without this step an empty folder would be
        // treated as one with content.
        reader.MoveToElement();
        // A self-closing element such as <FOLDER NAME="A"/> has no content and no end tag, so the
        // child loop and ReadEndElement below must not run for it. The single Read moves past it.
        if (reader.IsEmptyElement)
        {
            // skip the empty element and return
            reader.Read();
            // Present attribute literals become Options through the conditional. Every child
            // sequence is empty because a self-closing element has no children.
            return InfPcEmit.Instance.CreateFolder(name,
                                         description is not null ? description : Option<InfPcLiteral>.Empty,
                                         shared is not null ? shared : Option<InfPcLiteral>.Empty,
                                         owner is not null ? owner : Option<InfPcLiteral>.Empty,
                                         group is not null ? group : Option<InfPcLiteral>.Empty,
                                         permissions is not null ? permissions : Option<InfPcLiteral>.Empty,
                                         uuid is not null ? uuid : Option<InfPcLiteral>.Empty,
                                         Sequence<InfPcSourceElement>.Empty,
                                         Sequence<InfPcTarget>.Empty,
                                         Sequence<InfPcTransformation>.Empty,
                                         Sequence<InfPcMapping>.Empty,
                                         Sequence<InfPcMapplet>.Empty,
                                         Sequence<InfPcShortcut>.Empty,
                                         Sequence<InfPcSession>.Empty,
                                         Sequence<InfPcWorklet>.Empty,
                                         Sequence<InfPcWorkflow>.Empty,
                                         Sequence<InfPcConfig>.Empty,
                                         Sequence<InfPcScheduler>.Empty,
                                         Sequence<InfPcTask>.Empty,
                                         Sequence<InfPcExprMacro>.Empty,
                                         Sequence<InfPcSessionExtension>.Empty,
                                         Sequence<InfPcSessionComponent>.Empty,
                                         Sequence<InfPcInstanceElement>.Empty,
                                         Sequence<InfPcConnectionReference>.Empty,
                                         Sequence<InfPcAttribute>.Empty,
                                         Sequence<InfPcMetadataExtension>.Empty);
        }
        // Moves from the start tag to its first content node, which may be whitespace, a child
        // element or the end tag itself.
        reader.Read();
        // One list per child kind collects elements in document order. Kinds may be interleaved in
        // the XML, because each element goes to its own list.
        var sourcesList = new List<InfPcSourceElement>();
        var targetsList = new List<InfPcTarget>();
        var transformationsList = new List<InfPcTransformation>();
        var mappingsList = new List<InfPcMapping>();
        var mappletsList = new List<InfPcMapplet>();
        var shortcutsList = new List<InfPcShortcut>();
        var sessionsList = new List<InfPcSession>();
        var workletsList = new List<InfPcWorklet>();
        var workflowsList = new List<InfPcWorkflow>();
        var configsList = new List<InfPcConfig>();
        var schedulersList = new List<InfPcScheduler>();
        var tasksList = new List<InfPcTask>();
        var exprMacrosList = new List<InfPcExprMacro>();
        var sessionExtensionsList = new List<InfPcSessionExtension>();
        var sessionComponentsList = new List<InfPcSessionComponent>();
        var instancesList = new List<InfPcInstanceElement>();
        var connectionReferencesList = new List<InfPcConnectionReference>();
        var attributesList = new List<InfPcAttribute>();
        var metadataExtensionsList = new List<InfPcMetadataExtension>();
        // Stops at the folder's own end tag. The loop relies on each child's ReadFrom consuming
        // that child's end tag, so the first EndElement seen here belongs to the folder.
        while (reader.NodeType != XmlNodeType.EndElement)
        {
            // Only element nodes are dispatched. Whitespace, comments and text fall through to the
            // Read at the bottom of the loop.
            if (reader.NodeType == XmlNodeType.Element)
            {
                switch (reader.Name)
                {
                    // Example: children SOURCE s1, TARGET t1, SOURCE s2 give Sources [s1, s2] and
                    // Targets [t1]. The interleaving between different kinds is not kept.
                    case "SOURCE":
                        sourcesList.Add(InfPcSourceElement.ReadFrom(reader));
                        // continue skips the Read at the bottom of the loop, because the child's
                        // ReadFrom has already moved the reader past the child. An extra Read here
                        // would skip the node that follows the child.
                        continue;
                    case "TARGET":
                        targetsList.Add(InfPcTarget.ReadFrom(reader));
                        continue;
                    case "TRANSFORMATION":
                        transformationsList.Add(InfPcTransformation.ReadFrom(reader));
                        continue;
                    case "MAPPING":
                        mappingsList.Add(InfPcMapping.ReadFrom(reader));
                        continue;
                    case "MAPPLET":
                        mappletsList.Add(InfPcMapplet.ReadFrom(reader));
                        continue;
                    case "SHORTCUT":
                        shortcutsList.Add(InfPcShortcut.ReadFrom(reader));
                        continue;
                    case "SESSION":
                        sessionsList.Add(InfPcSession.ReadFrom(reader));
                        continue;
                    case "WORKLET":
                        workletsList.Add(InfPcWorklet.ReadFrom(reader));
                        continue;
                    case "WORKFLOW":
                        workflowsList.Add(InfPcWorkflow.ReadFrom(reader));
                        continue;
                    case "CONFIG":
                        configsList.Add(InfPcConfig.ReadFrom(reader));
                        continue;
                    case "SCHEDULER":
                        schedulersList.Add(InfPcScheduler.ReadFrom(reader));
                        continue;
                    case "TASK":
                        tasksList.Add(InfPcTask.ReadFrom(reader));
                        continue;
                    case "EXPRMACRO":
                        exprMacrosList.Add(InfPcExprMacro.ReadFrom(reader));
                        continue;
                    case "SESSIONEXTENSION":
                        sessionExtensionsList.Add(InfPcSessionExtension.ReadFrom(reader));
                        continue;
                    case "SESSIONCOMPONENT":
                        sessionComponentsList.Add(InfPcSessionComponent.ReadFrom(reader));
                        continue;
                    case "INSTANCE":
                        instancesList.Add(InfPcInstanceElement.ReadFrom(reader));
                        continue;
                    case "CONNECTIONREFERENCE":
                        connectionReferencesList.Add(InfPcConnectionReference.ReadFrom(reader));
                        continue;
                    case "ATTRIBUTE":
                        attributesList.Add(InfPcAttribute.ReadFrom(reader));
                        continue;
                    case "METADATAEXTENSION":
                        metadataExtensionsList.Add(InfPcMetadataExtension.ReadFrom(reader));
                        continue;
                    default:
                        // An unknown child name aborts the whole folder read. Nothing collected so
                        // far is returned, and the reader is left inside the folder.
                        throw new InvalidOperationException("Unexpected element " + reader.Name);
                }
            }
            // Runs only for non-element nodes, because every element case above either continues
            // or throws. It advances one node.
            reader.Read();
        }
        // Consumes the folder's end tag so that the caller's reader sits on the next node,
        // matching what the single Read does in the empty-element branch.
        reader.ReadEndElement();
        // Lists are frozen with ToArray and converted to Sequence by explicit cast. The first
        // seven arguments are positional and must match CreateFolder's parameter order; the
        // sequences are passed by name.
        return InfPcEmit.Instance.CreateFolder(name,
                                     description is not null ? description : Option<InfPcLiteral>.Empty,
                                     shared is not null ? shared : Option<InfPcLiteral>.Empty,
                                     owner is not null ? owner : Option<InfPcLiteral>.Empty,
                                     group is not null ? group : Option<InfPcLiteral>.Empty,
                                     permissions is not null ? permissions : Option<InfPcLiteral>.Empty,
                                     uuid is not null ? uuid : Option<InfPcLiteral>.Empty,
                                     sources: (Sequence<InfPcSourceElement>)sourcesList.ToArray(),
                                     targets: (Sequence<InfPcTarget>)targetsList.ToArray(),
                                     transformations: (Sequence<InfPcTransformation>)transformationsList.ToArray(),
                                     mappings: (Sequence<InfPcMapping>)mappingsList.ToArray(),
                                     mapplets: (Sequence<InfPcMapplet>)mappletsList.ToArray(),
                                     shortcuts: (Sequence<InfPcShortcut>)shortcutsList.ToArray(),
                                     sessions: (Sequence<InfPcSession>)sessionsList.ToArray(),
                                     worklets: (Sequence<InfPcWorklet>)workletsList.ToArray(),
                                     workflows: (Sequence<InfPcWorkflow>)workflowsList.ToArray(),
                                     configs: (Sequence<InfPcConfig>)configsList.ToArray(),
                                     schedulers: (Sequence<InfPcScheduler>)schedulersList.ToArray(),
                                     tasks: (Sequence<InfPcTask>)tasksList.ToArray(),
                                     exprMacros: (Sequence<InfPcExprMacro>)exprMacrosList.ToArray(),
                                     sessionExtensions: (Sequence<InfPcSessionExtension>)sessionExtensionsList.ToArray(),
                                     sessionComponents: (Sequence<InfPcSessionComponent>)sessionComponentsList.ToArray(),
                                     instances: (Sequence<InfPcInstanceElement>)instancesList.ToArray(),
                                     connectionReferences: (Sequence<InfPcConnectionReference>)connectionReferencesList.ToArray(),
                                     attributes: (Sequence<InfPcAttribute>)attributesList.ToArray(),
                                     metadataExtensions: (Sequence<InfPcMetadataExtension>)metadataExtensionsList.ToArray());
    }

    /// <summary>
    /// Writes the folder element and its attributes, then all children grouped by kind in field
    /// order, not in the order they were read. Example: read order SOURCE s1, TARGET t1, SOURCE s2
    /// is written as s1, s2, t1.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        // The start tag stays open until WriteEndElement at the end, so everything written in
        // between becomes attributes or content of this element.
        writer.WriteStartElement("FOLDER");
        // Written without an Option check because Name is the required member. Its literal is
        // turned into text with AsString.
        writer.WriteAttributeString("NAME", Name.Value.AsString());
        // IfSome runs the lambda only when the Option holds a value, so an empty attribute is left
        // out of the output entirely.
        Description.IfSome(value => {
            writer.WriteAttributeString("DESCRIPTION", value.Value.AsString());
        });
        Shared.IfSome(value => {
            writer.WriteAttributeString("SHARED", value.Value.AsString());
        });
        Owner.IfSome(value => {
            writer.WriteAttributeString("OWNER", value.Value.AsString());
        });
        Group.IfSome(value => {
            writer.WriteAttributeString("GROUP", value.Value.AsString());
        });
        Permissions.IfSome(value => {
            writer.WriteAttributeString("PERMISSIONS", value.Value.AsString());
        });
        Uuid.IfSome(value => {
            writer.WriteAttributeString("UUID", value.Value.AsString());
        });
        // All attributes must come before the first child. Once child content has been written,
        // XmlWriter no longer accepts attributes for this element and throws
        // InvalidOperationException.
        foreach (var source in Sources)
        {
            source.WriteTo(writer);
        }
        foreach (var target in Targets)
        {
            target.WriteTo(writer);
        }
        foreach (var transformation in Transformations)
        {
            transformation.WriteTo(writer);
        }
        foreach (var mapping in Mappings)
        {
            mapping.WriteTo(writer);
        }
        foreach (var mapplet in Mapplets)
        {
            mapplet.WriteTo(writer);
        }
        foreach (var shortcut in Shortcuts)
        {
            shortcut.WriteTo(writer);
        }
        foreach (var session in Sessions)
        {
            session.WriteTo(writer);
        }
        foreach (var worklet in Worklets)
        {
            worklet.WriteTo(writer);
        }
        foreach (var workflow in Workflows)
        {
            workflow.WriteTo(writer);
        }
        foreach (var config in Configs)
        {
            config.WriteTo(writer);
        }
        foreach (var scheduler in Schedulers)
        {
            scheduler.WriteTo(writer);
        }
        foreach (var task in Tasks)
        {
            task.WriteTo(writer);
        }
        foreach (var exprMacro in ExprMacros)
        {
            exprMacro.WriteTo(writer);
        }
        foreach (var sessionExtension in SessionExtensions)
        {
            sessionExtension.WriteTo(writer);
        }
        foreach (var sessionComponent in SessionComponents)
        {
            sessionComponent.WriteTo(writer);
        }
        foreach (var instance in Instances)
        {
            instance.WriteTo(writer);
        }
        foreach (var connectionReference in ConnectionReferences)
        {
            connectionReference.WriteTo(writer);
        }
        foreach (var attribute in Attributes)
        {
            attribute.WriteTo(writer);
        }
        foreach (var metadataExtension in MetadataExtensions)
        {
            metadataExtension.WriteTo(writer);
        }
        // Closes the folder. If nothing was written inside it, XmlWriter emits a self-closing tag,
        // which ReadFrom handles through its empty-element branch.
        writer.WriteEndElement();
    }

    /// <summary>
    /// Checks the name and the nineteen sequences in parameter order, and throws
    /// ArgumentNullException for the first one that is null. It never returns false. The six Option
    /// members are neither passed in nor checked.
    /// </summary>
    private static bool MemberValidation(
        InfPcLiteral name,
        Sequence<InfPcSourceElement> sources,
        Sequence<InfPcTarget> targets,
        Sequence<InfPcTransformation> transformations,
        Sequence<InfPcMapping> mappings,
        Sequence<InfPcMapplet> mapplets,
        Sequence<InfPcShortcut> shortcuts,
        Sequence<InfPcSession> sessions,
        Sequence<InfPcWorklet> worklets,
        Sequence<InfPcWorkflow> workflows,
        Sequence<InfPcConfig> configs,
        Sequence<InfPcScheduler> schedulers,
        Sequence<InfPcTask> tasks,
        Sequence<InfPcExprMacro> exprMacros,
        Sequence<InfPcSessionExtension> sessionExtensions,
        Sequence<InfPcSessionComponent> sessionComponents,
        Sequence<InfPcInstanceElement> instances,
        Sequence<InfPcConnectionReference> connectionReferences,
        Sequence<InfPcAttribute> attributes,
        Sequence<InfPcMetadataExtension> metadataExtensions)
    {
        // null! only silences the nullable warning. The variable stays null unless one of the
        // checks below finds a null member.
        string offenderParam = null!;
        // The chain is ordered, so only the first offender is named. Example: with sources and
        // targets both null, the exception's ParamName is Sources.
        if (name is null) offenderParam ="Name";
        else if (sources is null) offenderParam ="Sources";
        else if (targets is null) offenderParam ="Targets";
        else if (transformations is null) offenderParam ="Transformations";
        else if (mappings is null) offenderParam ="Mappings";
        else if (mapplets is null) offenderParam ="Mapplets";
        else if (shortcuts is null) offenderParam ="Shortcuts";
        else if (sessions is null) offenderParam ="Sessions";
        else if (worklets is null) offenderParam ="Worklets";
        else if (workflows is null) offenderParam ="Workflows";
        else if (configs is null) offenderParam ="Configs";
        else if (schedulers is null) offenderParam ="Schedulers";
        else if (tasks is null) offenderParam ="Tasks";
        else if (exprMacros is null) offenderParam ="ExprMacros";
        else if (sessionExtensions is null) offenderParam ="SessionExtensions";
        else if (sessionComponents is null) offenderParam ="SessionComponents";
        else if (instances is null) offenderParam ="Instances";
        else if (connectionReferences is null) offenderParam ="ConnectionReferences";
        else if (attributes is null) offenderParam ="Attributes";
        else if (metadataExtensions is null) offenderParam ="MetadataExtensions";
        // The throw expression lets this method sit inside a constructor initializer. It yields
        // true or throws, so validation finishes before any field is assigned.
        return offenderParam is null
            ? true
            : throw new ArgumentNullException(offenderParam, "InfPcFolder must not contain null members.");
    }
    /// <summary>
    /// Assigns fields without validation. The trailing int is never read. It only gives this
    /// constructor a signature different from the internal one that takes the same 26 members, and
    /// that constructor chains here with 0.
    /// </summary>
    protected InfPcFolder(
        InfPcLiteral name,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> shared,
        Option<InfPcLiteral> owner,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> permissions,
        Option<InfPcLiteral> uuid,
        Sequence<InfPcSourceElement> sources,
        Sequence<InfPcTarget> targets,
        Sequence<InfPcTransformation> transformations,
        Sequence<InfPcMapping> mappings,
        Sequence<InfPcMapplet> mapplets,
        Sequence<InfPcShortcut> shortcuts,
        Sequence<InfPcSession> sessions,
        Sequence<InfPcWorklet> worklets,
        Sequence<InfPcWorkflow> workflows,
        Sequence<InfPcConfig> configs,
        Sequence<InfPcScheduler> schedulers,
        Sequence<InfPcTask> tasks,
        Sequence<InfPcExprMacro> exprMacros,
        Sequence<InfPcSessionExtension> sessionExtensions,
        Sequence<InfPcSessionComponent> sessionComponents,
        Sequence<InfPcInstanceElement> instances,
        Sequence<InfPcConnectionReference> connectionReferences,
        Sequence<InfPcAttribute> attributes,
        Sequence<InfPcMetadataExtension> metadataExtensions,
        int __filler) : base(0) {
        // Values are stored exactly as given, including nulls. Code that reaches this constructor
        // directly does not go through MemberValidation.
        this.Name = name;
        this.Description = description;
        this.Shared = shared;
        this.Owner = owner;
        this.Group = group;
        this.Permissions = permissions;
        this.Uuid = uuid;
        this.Sources = sources;
        this.Targets = targets;
        this.Transformations = transformations;
        this.Mappings = mappings;
        this.Mapplets = mapplets;
        this.Shortcuts = shortcuts;
        this.Sessions = sessions;
        this.Worklets = worklets;
        this.Workflows = workflows;
        this.Configs = configs;
        this.Schedulers = schedulers;
        this.Tasks = tasks;
        this.ExprMacros = exprMacros;
        this.SessionExtensions = sessionExtensions;
        this.SessionComponents = sessionComponents;
        this.Instances = instances;
        this.ConnectionReferences = connectionReferences;
        this.Attributes = attributes;
        this.MetadataExtensions = metadataExtensions;
    }
    /// <summary>
    /// Validating entry point. MemberValidation runs inside the name argument of the chained call,
    /// so a null member throws before the protected constructor starts. Because MemberValidation
    /// returns true or throws, the null! branch of the conditional is never taken, and name passes
    /// through unchanged.
    /// </summary>
    internal InfPcFolder(
        InfPcLiteral name,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> shared,
        Option<InfPcLiteral> owner,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> permissions,
        Option<InfPcLiteral> uuid,
        Sequence<InfPcSourceElement> sources,
        Sequence<InfPcTarget> targets,
        Sequence<InfPcTransformation> transformations,
        Sequence<InfPcMapping> mappings,
        Sequence<InfPcMapplet> mapplets,
        Sequence<InfPcShortcut> shortcuts,
        Sequence<InfPcSession> sessions,
        Sequence<InfPcWorklet> worklets,
        Sequence<InfPcWorkflow> workflows,
        Sequence<InfPcConfig> configs,
        Sequence<InfPcScheduler> schedulers,
        Sequence<InfPcTask> tasks,
        Sequence<InfPcExprMacro> exprMacros,
        Sequence<InfPcSessionExtension> sessionExtensions,
        Sequence<InfPcSessionComponent> sessionComponents,
        Sequence<InfPcInstanceElement> instances,
        Sequence<InfPcConnectionReference> connectionReferences,
        Sequence<InfPcAttribute> attributes,
        Sequence<InfPcMetadataExtension> metadataExtensions) : this(MemberValidation(
         name: name,
         sources: sources,
         targets: targets,
         transformations: transformations,
         mappings: mappings,
         mapplets: mapplets,
         shortcuts: shortcuts,
         sessions: sessions,
         worklets: worklets,
         workflows: workflows,
         configs: configs,
         schedulers: schedulers,
         tasks: tasks,
         exprMacros: exprMacros,
         sessionExtensions: sessionExtensions,
         sessionComponents: sessionComponents,
         instances: instances,
         connectionReferences: connectionReferences,
         attributes: attributes,
         metadataExtensions: metadataExtensions
        ) ? name : null!,
         description,
         shared,
         owner,
         group,
         permissions,
         uuid,
         sources,
         targets,
         transformations,
         mappings,
         mapplets,
         shortcuts,
         sessions,
         worklets,
         workflows,
         configs,
         schedulers,
         tasks,
         exprMacros,
         sessionExtensions,
         sessionComponents,
         instances,
         connectionReferences,
         attributes,
         metadataExtensions,
         0    ) { }
    /// <summary>
    /// Location-carrying form of the field-assigning constructor. It passes false where the error
    /// constructors pass true, and assigns the members unchecked. Putting the ref parameter first
    /// keeps its signature distinct from the internal location constructor, which takes it last.
    /// </summary>
    protected InfPcFolder(
        ref LocationInfo locationInfo,
        InfPcLiteral name,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> shared,
        Option<InfPcLiteral> owner,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> permissions,
        Option<InfPcLiteral> uuid,
        Sequence<InfPcSourceElement> sources,
        Sequence<InfPcTarget> targets,
        Sequence<InfPcTransformation> transformations,
        Sequence<InfPcMapping> mappings,
        Sequence<InfPcMapplet> mapplets,
        Sequence<InfPcShortcut> shortcuts,
        Sequence<InfPcSession> sessions,
        Sequence<InfPcWorklet> worklets,
        Sequence<InfPcWorkflow> workflows,
        Sequence<InfPcConfig> configs,
        Sequence<InfPcScheduler> schedulers,
        Sequence<InfPcTask> tasks,
        Sequence<InfPcExprMacro> exprMacros,
        Sequence<InfPcSessionExtension> sessionExtensions,
        Sequence<InfPcSessionComponent> sessionComponents,
        Sequence<InfPcInstanceElement> instances,
        Sequence<InfPcConnectionReference> connectionReferences,
        Sequence<InfPcAttribute> attributes,
        Sequence<InfPcMetadataExtension> metadataExtensions) : base(ref locationInfo, false) {
        // Same assignment list as the location-free constructor, so a change to the member set has
        // to be made in both.
        this.Name = name;
        this.Description = description;
        this.Shared = shared;
        this.Owner = owner;
        this.Group = group;
        this.Permissions = permissions;
        this.Uuid = uuid;
        this.Sources = sources;
        this.Targets = targets;
        this.Transformations = transformations;
        this.Mappings = mappings;
        this.Mapplets = mapplets;
        this.Shortcuts = shortcuts;
        this.Sessions = sessions;
        this.Worklets = worklets;
        this.Workflows = workflows;
        this.Configs = configs;
        this.Schedulers = schedulers;
        this.Tasks = tasks;
        this.ExprMacros = exprMacros;
        this.SessionExtensions = sessionExtensions;
        this.SessionComponents = sessionComponents;
        this.Instances = instances;
        this.ConnectionReferences = connectionReferences;
        this.Attributes = attributes;
        this.MetadataExtensions = metadataExtensions;
    }
    /// <summary>
    /// Validating form that also records a source location. It uses the same MemberValidation step
    /// as the other internal constructor and forwards the ref location to the protected
    /// constructor. Example: a null sessions argument throws with ParamName Sessions before any
    /// field is set.
    /// </summary>
    internal InfPcFolder(
        InfPcLiteral name,
        Option<InfPcLiteral> description,
        Option<InfPcLiteral> shared,
        Option<InfPcLiteral> owner,
        Option<InfPcLiteral> group,
        Option<InfPcLiteral> permissions,
        Option<InfPcLiteral> uuid,
        Sequence<InfPcSourceElement> sources,
        Sequence<InfPcTarget> targets,
        Sequence<InfPcTransformation> transformations,
        Sequence<InfPcMapping> mappings,
        Sequence<InfPcMapplet> mapplets,
        Sequence<InfPcShortcut> shortcuts,
        Sequence<InfPcSession> sessions,
        Sequence<InfPcWorklet> worklets,
        Sequence<InfPcWorkflow> workflows,
        Sequence<InfPcConfig> configs,
        Sequence<InfPcScheduler> schedulers,
        Sequence<InfPcTask> tasks,
        Sequence<InfPcExprMacro> exprMacros,
        Sequence<InfPcSessionExtension> sessionExtensions,
        Sequence<InfPcSessionComponent> sessionComponents,
        Sequence<InfPcInstanceElement> instances,
        Sequence<InfPcConnectionReference> connectionReferences,
        Sequence<InfPcAttribute> attributes,
        Sequence<InfPcMetadataExtension> metadataExtensions,
        ref LocationInfo locationInfo) : this(
     ref locationInfo,
     name: MemberValidation(
         name: name,
         sources: sources,
         targets: targets,
         transformations: transformations,
         mappings: mappings,
         mapplets: mapplets,
         shortcuts: shortcuts,
         sessions: sessions,
         worklets: worklets,
         workflows: workflows,
         configs: configs,
         schedulers: schedulers,
         tasks: tasks,
         exprMacros: exprMacros,
         sessionExtensions: sessionExtensions,
         sessionComponents: sessionComponents,
         instances: instances,
         connectionReferences: connectionReferences,
         attributes: attributes,
         metadataExtensions: metadataExtensions
        ) ? name : null!,
     description: description,
     shared: shared,
     owner: owner,
     group: group,
     permissions: permissions,
     uuid: uuid,
     sources: sources,
     targets: targets,
     transformations: transformations,
     mappings: mappings,
     mapplets: mapplets,
     shortcuts: shortcuts,
     sessions: sessions,
     worklets: worklets,
     workflows: workflows,
     configs: configs,
     schedulers: schedulers,
     tasks: tasks,
     exprMacros: exprMacros,
     sessionExtensions: sessionExtensions,
     sessionComponents: sessionComponents,
     instances: instances,
     connectionReferences: connectionReferences,
     attributes: attributes,
     metadataExtensions: metadataExtensions
    ) { }
    /// <summary>
    /// Passes the location and the error flag to the base. No member field is assigned, so each
    /// keeps its default value.
    /// </summary>
    protected InfPcFolder(
        ref LocationInfo locationInfo,
        bool isError) : base(ref locationInfo, isError) {
    }
    /// <summary>
    /// Error-node constructor that NodeFactory uses for raw text. The members are left at their
    /// defaults, so readers of such a node cannot rely on the non-null rule that the validating
    /// constructors enforce.
    /// </summary>
    protected internal InfPcFolder(
        Sequence<PlainAtom> text) : base(text) {
    }
    /// <summary>
    /// Error-node constructor from a location only. It passes true where the regular location
    /// constructor passes false, and it leaves all members unset.
    /// </summary>
    protected internal InfPcFolder(
        ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    /// <summary>
    /// Builds a node from a single PlainAtom through the base constructor. No member field is
    /// assigned.
    /// </summary>
    protected InfPcFolder(
        PlainAtom node) : base(node) {
    }
    /// <summary>
    /// Type code for folder nodes. Builder.TypeId returns the same constant.
    /// </summary>
    protected override int AstType {
        get { return InfPcConstants.Folder; }
    }
    /// <summary>
    /// Maps slot indexes 0 to 25 onto the members in declaration order: 0 is Name, 1 to 6 are the
    /// Options, and 7 to 25 are the sequences. Example: index 9 fills Transformations.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot) { 
        switch (index) {
            // Name is a single node and is handed to the slot as an ICompound. The Options and
            // sequences fill the slot through their own Fill methods.
            case 0: return slot.Fill((ICompound) Name);
            case 1: return Description.Fill(ref slot);
            case 2: return Shared.Fill(ref slot);
            case 3: return Owner.Fill(ref slot);
            case 4: return Group.Fill(ref slot);
            case 5: return Permissions.Fill(ref slot);
            case 6: return Uuid.Fill(ref slot);
            case 7: return Sources.Fill(ref slot);
            case 8: return Targets.Fill(ref slot);
            case 9: return Transformations.Fill(ref slot);
            case 10: return Mappings.Fill(ref slot);
            case 11: return Mapplets.Fill(ref slot);
            case 12: return Shortcuts.Fill(ref slot);
            case 13: return Sessions.Fill(ref slot);
            case 14: return Worklets.Fill(ref slot);
            case 15: return Workflows.Fill(ref slot);
            case 16: return Configs.Fill(ref slot);
            case 17: return Schedulers.Fill(ref slot);
            case 18: return Tasks.Fill(ref slot);
            case 19: return ExprMacros.Fill(ref slot);
            case 20: return SessionExtensions.Fill(ref slot);
            case 21: return SessionComponents.Fill(ref slot);
            case 22: return Instances.Fill(ref slot);
            case 23: return ConnectionReferences.Fill(ref slot);
            case 24: return Attributes.Fill(ref slot);
            case 25: return MetadataExtensions.Fill(ref slot);
            // Any index outside 0 to 25 throws here, so SlotCount has to equal one more than the
            // last case.
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    /// <summary>
    /// 1 name plus 6 options plus 19 sequences gives 26, matching the cases in GetSlot.
    /// </summary>
    protected override int SlotCount { get { return 26; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<InfPcFolder, InfPcFolder.Builder> Factory {
        // Creates the NodeFactory the first time this property is read and returns the cached
        // instance after that.
        get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// Returns a new folder with the selected members replaced. A null argument means "keep the
    /// current value", so a member cannot be cleared by passing null; pass an empty Option or an
    /// empty sequence instead. Example: Copy(sources: Sequence&lt;InfPcSourceElement&gt;.Empty)
    /// keeps every other member and drops all sources.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public InfPcFolder Copy(
        InfPcLiteral name = null,
        Option<InfPcLiteral>? description = null,
        Option<InfPcLiteral>? shared = null,
        Option<InfPcLiteral>? owner = null,
        Option<InfPcLiteral>? group = null,
        Option<InfPcLiteral>? permissions = null,
        Option<InfPcLiteral>? uuid = null,
        Sequence<InfPcSourceElement> sources = null,
        Sequence<InfPcTarget> targets = null,
        Sequence<InfPcTransformation> transformations = null,
        Sequence<InfPcMapping> mappings = null,
        Sequence<InfPcMapplet> mapplets = null,
        Sequence<InfPcShortcut> shortcuts = null,
        Sequence<InfPcSession> sessions = null,
        Sequence<InfPcWorklet> worklets = null,
        Sequence<InfPcWorkflow> workflows = null,
        Sequence<InfPcConfig> configs = null,
        Sequence<InfPcScheduler> schedulers = null,
        Sequence<InfPcTask> tasks = null,
        Sequence<InfPcExprMacro> exprMacros = null,
        Sequence<InfPcSessionExtension> sessionExtensions = null,
        Sequence<InfPcSessionComponent> sessionComponents = null,
        Sequence<InfPcInstanceElement> instances = null,
        Sequence<InfPcConnectionReference> connectionReferences = null,
        Sequence<InfPcAttribute> attributes = null,
        Sequence<InfPcMetadataExtension> metadataExtensions = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
        // Each ?? falls back to this folder's own member. The new node is built through
        // InfPcEmit.Instance.CreateFolder in the same member order as the constructors.
        var copy = InfPcEmit.Instance.CreateFolder(
            name ?? Name,
            description ?? Description,
            shared ?? Shared,
            owner ?? Owner,
            group ?? Group,
            permissions ?? Permissions,
            uuid ?? Uuid,
            sources ?? Sources,
            targets ?? Targets,
            transformations ?? Transformations,
            mappings ?? Mappings,
            mapplets ?? Mapplets,
            shortcuts ?? Shortcuts,
            sessions ?? Sessions,
            worklets ?? Worklets,
            workflows ?? Workflows,
            configs ?? Configs,
            schedulers ?? Schedulers,
            tasks ?? Tasks,
            exprMacros ?? ExprMacros,
            sessionExtensions ?? SessionExtensions,
            sessionComponents ?? SessionComponents,
            instances ?? Instances,
            connectionReferences ?? ConnectionReferences,
            attributes ?? Attributes,
            metadataExtensions ?? MetadataExtensions);
        // The copy and the optional tracker token source go to TrackCopy before the copy is
        // returned. Builder.BuildImpl passes its CopyTrackerToken into this parameter.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    /// <summary>
    /// Rebuilds the folder after running ctx.Apply on each member, in the 26-member order of
    /// CreateFolder's parameters. What Apply substitutes for a member is decided by the context.
    /// </summary>
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) { 
        return InfPcEmit.Instance.CreateFolder(
            ctx.Apply<InfPcLiteral>(Name),
            ctx.Apply<InfPcLiteral>(Description),
            ctx.Apply<InfPcLiteral>(Shared),
            ctx.Apply<InfPcLiteral>(Owner),
            ctx.Apply<InfPcLiteral>(Group),
            ctx.Apply<InfPcLiteral>(Permissions),
            ctx.Apply<InfPcLiteral>(Uuid),
            ctx.Apply<InfPcSourceElement>(Sources),
            ctx.Apply<InfPcTarget>(Targets),
            ctx.Apply<InfPcTransformation>(Transformations),
            ctx.Apply<InfPcMapping>(Mappings),
            ctx.Apply<InfPcMapplet>(Mapplets),
            ctx.Apply<InfPcShortcut>(Shortcuts),
            ctx.Apply<InfPcSession>(Sessions),
            ctx.Apply<InfPcWorklet>(Worklets),
            ctx.Apply<InfPcWorkflow>(Workflows),
            ctx.Apply<InfPcConfig>(Configs),
            ctx.Apply<InfPcScheduler>(Schedulers),
            ctx.Apply<InfPcTask>(Tasks),
            ctx.Apply<InfPcExprMacro>(ExprMacros),
            ctx.Apply<InfPcSessionExtension>(SessionExtensions),
            ctx.Apply<InfPcSessionComponent>(SessionComponents),
            ctx.Apply<InfPcInstanceElement>(Instances),
            ctx.Apply<InfPcConnectionReference>(ConnectionReferences),
            ctx.Apply<InfPcAttribute>(Attributes),
            ctx.Apply<InfPcMetadataExtension>(MetadataExtensions));
    }

    /// <summary>
    /// Backs the static Factory property. It creates error nodes from a location or from raw text,
    /// and wraps an existing folder in a Builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]    
    private class NodeFactory : Factory<InfPcFolder, InfPcFolder.Builder> {
        /// <summary>
        /// Uses the location-only constructor, which passes true to the base as the error flag.
        /// </summary>
        protected override InfPcFolder CreateErrorNode(ref LocationInfo location) {
            return new InfPcFolder(ref location);
        }
        /// <summary>
        /// Uses the text constructor, so the resulting node has no members assigned.
        /// </summary>
        protected override InfPcFolder CreateErrorNode(Sequence<PlainAtom> text) {
            return new InfPcFolder(text);
        }
        /// <summary>
        /// The builder starts from the node's current members, as the Builder constructor loads
        /// them from its origin.
        /// </summary>
        public override Builder CreateBuilder(InfPcFolder node) {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute publishes this class to MEF composition under the ISerializerDelegate
    /// contract, so it is found by import rather than referenced directly here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]    
    internal class Serializer : CompoundSerializer<InfPcFolder> {

        /// <summary>
        /// Returns the class-level uniqueKey constant.
        /// </summary>
        public override long Key { get { return uniqueKey; } }
        
        /// <summary>
        /// Writes the 26 members in a fixed order: Name, then the six Options, then the nineteen
        /// sequences. CreateObject reads them back by position, so the two lists must keep the same
        /// order and length.
        /// </summary>
        protected override void WriteChildren(InfPcFolder node, Zenletia.Common.Serialization.SerializerContext ctx) { 
            // Name is a single node and goes through ctx.Write. The Options and sequences use
            // their own Serialize helpers.
            ctx.Write<InfPcLiteral>(node.Name);
            node.Description.Serialize(ctx);
            node.Shared.Serialize(ctx);
            node.Owner.Serialize(ctx);
            node.Group.Serialize(ctx);
            node.Permissions.Serialize(ctx);
            node.Uuid.Serialize(ctx);
            node.Sources.Serialize<InfPcSourceElement>(ctx);
            node.Targets.Serialize<InfPcTarget>(ctx);
            node.Transformations.Serialize<InfPcTransformation>(ctx);
            node.Mappings.Serialize<InfPcMapping>(ctx);
            node.Mapplets.Serialize<InfPcMapplet>(ctx);
            node.Shortcuts.Serialize<InfPcShortcut>(ctx);
            node.Sessions.Serialize<InfPcSession>(ctx);
            node.Worklets.Serialize<InfPcWorklet>(ctx);
            node.Workflows.Serialize<InfPcWorkflow>(ctx);
            node.Configs.Serialize<InfPcConfig>(ctx);
            node.Schedulers.Serialize<InfPcScheduler>(ctx);
            node.Tasks.Serialize<InfPcTask>(ctx);
            node.ExprMacros.Serialize<InfPcExprMacro>(ctx);
            node.SessionExtensions.Serialize<InfPcSessionExtension>(ctx);
            node.SessionComponents.Serialize<InfPcSessionComponent>(ctx);
            node.Instances.Serialize<InfPcInstanceElement>(ctx);
            node.ConnectionReferences.Serialize<InfPcConnectionReference>(ctx);
            node.Attributes.Serialize<InfPcAttribute>(ctx);
            node.MetadataExtensions.Serialize<InfPcMetadataExtension>(ctx);
        }
        /// <summary>
        /// Reads one node, six Options and nineteen sequences in exactly the order WriteChildren
        /// wrote them. Example: reading Targets before Sources would put the serialized sources
        /// into Targets.
        /// </summary>
        protected override InfPcFolder CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
            // The final 0 selects the protected constructor with the filler parameter, so
            // deserialized folders are not passed through MemberValidation.
            return new InfPcFolder(
                (InfPcLiteral) ctx.Read(),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Sequence<InfPcSourceElement>.Read(ctx),
                Sequence<InfPcTarget>.Read(ctx),
                Sequence<InfPcTransformation>.Read(ctx),
                Sequence<InfPcMapping>.Read(ctx),
                Sequence<InfPcMapplet>.Read(ctx),
                Sequence<InfPcShortcut>.Read(ctx),
                Sequence<InfPcSession>.Read(ctx),
                Sequence<InfPcWorklet>.Read(ctx),
                Sequence<InfPcWorkflow>.Read(ctx),
                Sequence<InfPcConfig>.Read(ctx),
                Sequence<InfPcScheduler>.Read(ctx),
                Sequence<InfPcTask>.Read(ctx),
                Sequence<InfPcExprMacro>.Read(ctx),
                Sequence<InfPcSessionExtension>.Read(ctx),
                Sequence<InfPcSessionComponent>.Read(ctx),
                Sequence<InfPcInstanceElement>.Read(ctx),
                Sequence<InfPcConnectionReference>.Read(ctx),
                Sequence<InfPcAttribute>.Read(ctx),
                Sequence<InfPcMetadataExtension>.Read(ctx),
                0); 
        } 
    }

    /// <summary>
    /// Mutable counterpart used to edit a folder. It starts from an optional origin and tracks each
    /// member as a plain value or a nested builder. BuildImpl then either copies the origin with
    /// the changes applied or creates a new folder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<InfPcFolder> {
        /// <summary>
        /// Member holders for the name and the six optional attributes. BuildImpl reads each
        /// holder's Builder first and falls back to its Value.
        /// </summary>
        private Member<InfPcLiteral> name;
        private Member<InfPcLiteral> description;
        private Member<InfPcLiteral> shared;
        private Member<InfPcLiteral> owner;
        private Member<InfPcLiteral> group;
        private Member<InfPcLiteral> permissions;
        private Member<InfPcLiteral> uuid;
        /// <summary>
        /// Each sequence has a plain value and a SequenceBuilder that is created lazily. Once the
        /// builder exists, BuildImpl uses its Build result and ignores the plain field.
        /// </summary>
        private Sequence<InfPcSourceElement> sources;
        private SequenceBuilder<InfPcSourceElement>? sourcesBuilder;
        private Sequence<InfPcTarget> targets;
        private SequenceBuilder<InfPcTarget>? targetsBuilder;
        private Sequence<InfPcTransformation> transformations;
        private SequenceBuilder<InfPcTransformation>? transformationsBuilder;
        private Sequence<InfPcMapping> mappings;
        private SequenceBuilder<InfPcMapping>? mappingsBuilder;
        private Sequence<InfPcMapplet> mapplets;
        private SequenceBuilder<InfPcMapplet>? mappletsBuilder;
        private Sequence<InfPcShortcut> shortcuts;
        private SequenceBuilder<InfPcShortcut>? shortcutsBuilder;
        private Sequence<InfPcSession> sessions;
        private SequenceBuilder<InfPcSession>? sessionsBuilder;
        private Sequence<InfPcWorklet> worklets;
        private SequenceBuilder<InfPcWorklet>? workletsBuilder;
        private Sequence<InfPcWorkflow> workflows;
        private SequenceBuilder<InfPcWorkflow>? workflowsBuilder;
        private Sequence<InfPcConfig> configs;
        private SequenceBuilder<InfPcConfig>? configsBuilder;
        private Sequence<InfPcScheduler> schedulers;
        private SequenceBuilder<InfPcScheduler>? schedulersBuilder;
        private Sequence<InfPcTask> tasks;
        private SequenceBuilder<InfPcTask>? tasksBuilder;
        private Sequence<InfPcExprMacro> exprMacros;
        private SequenceBuilder<InfPcExprMacro>? exprMacrosBuilder;
        private Sequence<InfPcSessionExtension> sessionExtensions;
        private SequenceBuilder<InfPcSessionExtension>? sessionExtensionsBuilder;
        private Sequence<InfPcSessionComponent> sessionComponents;
        private SequenceBuilder<InfPcSessionComponent>? sessionComponentsBuilder;
        private Sequence<InfPcInstanceElement> instances;
        private SequenceBuilder<InfPcInstanceElement>? instancesBuilder;
        private Sequence<InfPcConnectionReference> connectionReferences;
        private SequenceBuilder<InfPcConnectionReference>? connectionReferencesBuilder;
        private Sequence<InfPcAttribute> attributes;
        private SequenceBuilder<InfPcAttribute>? attributesBuilder;
        private Sequence<InfPcMetadataExtension> metadataExtensions;
        private SequenceBuilder<InfPcMetadataExtension>? metadataExtensionsBuilder;

        /// <summary>
        /// With an origin, every member is preloaded from it, so a builder with no changes
        /// reproduces the origin's members. Without an origin, all members start at their defaults
        /// and Name starts unset.
        /// </summary>
        public Builder(InfPcFolder origin = null) : base(origin) {
            if (origin != null) {
                // Name is copied without a check because the origin's Name is the required member.
                name.Value = origin.Name;
                // Only present options are copied. An empty Option leaves the holder at its
                // default, so no value is stored for a missing attribute.
                if (origin.Description.HasValue) description.Value = origin.Description.Value;
                if (origin.Shared.HasValue) shared.Value = origin.Shared.Value;
                if (origin.Owner.HasValue) owner.Value = origin.Owner.Value;
                if (origin.Group.HasValue) group.Value = origin.Group.Value;
                if (origin.Permissions.HasValue) permissions.Value = origin.Permissions.Value;
                if (origin.Uuid.HasValue) uuid.Value = origin.Uuid.Value;
                // Sequences are taken from the origin as their starting values. No SequenceBuilder
                // exists until one of the ...Builder properties is read.
                sources = origin.Sources;
                targets = origin.Targets;
                transformations = origin.Transformations;
                mappings = origin.Mappings;
                mapplets = origin.Mapplets;
                shortcuts = origin.Shortcuts;
                sessions = origin.Sessions;
                worklets = origin.Worklets;
                workflows = origin.Workflows;
                configs = origin.Configs;
                schedulers = origin.Schedulers;
                tasks = origin.Tasks;
                exprMacros = origin.ExprMacros;
                sessionExtensions = origin.SessionExtensions;
                sessionComponents = origin.SessionComponents;
                instances = origin.Instances;
                connectionReferences = origin.ConnectionReferences;
                attributes = origin.Attributes;
                metadataExtensions = origin.MetadataExtensions;
            }
        }
        /// <summary>
        /// Same constant as the node's AstType.
        /// </summary>
        public override int TypeId { get { return InfPcConstants.Folder; } }
        public InfPcLiteral Name { 
            get { return name.Value; }
            set { 
                // Null is refused with ArgumentNullException, unlike the optional members below,
                // whose setters pass null through.
                name.SetValue((value) ?? throw new ArgumentNullException(nameof(value), "Name value can\u0027t be null.") , this);
            }
        }
        /// <summary>
        /// Passes the name holder by reference so that the base GetBuilder can store a nested
        /// builder in the field itself rather than in a copy of it.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref name);
        }
        /// <summary>
        /// Hands the nested builder to the name holder together with this builder, the same pair of
        /// arguments that SetValue receives.
        /// </summary>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral {
            name.SetBuilder(builder, this);
        }
        /// <summary>
        /// The proxy gets a lambda that returns a reference to the field, so it reads and writes
        /// this builder's name holder directly.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetNameSlot() { 
            return CreateMemberProxy<InfPcFolder.Builder, InfPcLiteral>(this, builder => ref builder.name);
        }
        /// <summary>
        /// Optional member: the value, null included, goes to SetValue without a check.
        /// </summary>
        public InfPcLiteral Description { 
            get { return description.Value; }
            set { 
                description.SetValue((value) , this);
            }
        }
        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref description);
        }
        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral {
            description.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetDescriptionSlot() { 
            return CreateMemberProxy<InfPcFolder.Builder, InfPcLiteral>(this, builder => ref builder.description);
        }
        public InfPcLiteral Shared { 
            get { return shared.Value; }
            set { 
                shared.SetValue((value) , this);
            }
        }
        public TBuilder GetSharedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref shared);
        }
        public void SetSharedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral {
            shared.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetSharedSlot() { 
            return CreateMemberProxy<InfPcFolder.Builder, InfPcLiteral>(this, builder => ref builder.shared);
        }
        public InfPcLiteral Owner { 
            get { return owner.Value; }
            set { 
                owner.SetValue((value) , this);
            }
        }
        public TBuilder GetOwnerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref owner);
        }
        public void SetOwnerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral {
            owner.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetOwnerSlot() { 
            return CreateMemberProxy<InfPcFolder.Builder, InfPcLiteral>(this, builder => ref builder.owner);
        }
        public InfPcLiteral Group { 
            get { return group.Value; }
            set { 
                group.SetValue((value) , this);
            }
        }
        public TBuilder GetGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref group);
        }
        public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral {
            group.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetGroupSlot() { 
            return CreateMemberProxy<InfPcFolder.Builder, InfPcLiteral>(this, builder => ref builder.group);
        }
        public InfPcLiteral Permissions { 
            get { return permissions.Value; }
            set { 
                permissions.SetValue((value) , this);
            }
        }
        public TBuilder GetPermissionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref permissions);
        }
        public void SetPermissionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral {
            permissions.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetPermissionsSlot() { 
            return CreateMemberProxy<InfPcFolder.Builder, InfPcLiteral>(this, builder => ref builder.permissions);
        }
        public InfPcLiteral Uuid { 
            get { return uuid.Value; }
            set { 
                uuid.SetValue((value) , this);
            }
        }
        public TBuilder GetUuidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> { 
            return ((IBaseBuilder)this).GetBuilder(factory, ref uuid);
        }
        public void SetUuidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral {
            uuid.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetUuidSlot() { 
            return CreateMemberProxy<InfPcFolder.Builder, InfPcLiteral>(this, builder => ref builder.uuid);
        }
        /// <summary>
        /// Created on first access from the current sources value. After that, edits made through
        /// it take precedence over the plain field in BuildImpl.
        /// </summary>
        public SequenceBuilder<InfPcSourceElement> SourcesBuilder { get { return sourcesBuilder ?? (sourcesBuilder = CreateSequenceBuilder(sources)); } }
        public Sequence<InfPcSourceElement> Sources {
            get { return sources; }
            // Replacing the sequence marks the builder modified and drops any SequenceBuilder.
            // Without that reset, BuildImpl would prefer the old builder's result and ignore the
            // new value. Example: reading SourcesBuilder, adding s3, then setting Sources to [s1]
            // builds a folder with just [s1].
            set { 
                sources = value;
                SetModified();
                sourcesBuilder = null;
            }
        }
        /// <summary>
        /// Targets follow the same value-or-builder rule as Sources, and so do the remaining
        /// sequence pairs below.
        /// </summary>
        public SequenceBuilder<InfPcTarget> TargetsBuilder { get { return targetsBuilder ?? (targetsBuilder = CreateSequenceBuilder(targets)); } }
        public Sequence<InfPcTarget> Targets {
            get { return targets; }
            set { 
                targets = value;
                SetModified();
                targetsBuilder = null;
            }
        }
        /// <summary>
        /// These are the elements that GetMiningDefinitions returns from the built folder.
        /// </summary>
        public SequenceBuilder<InfPcTransformation> TransformationsBuilder { get { return transformationsBuilder ?? (transformationsBuilder = CreateSequenceBuilder(transformations)); } }
        public Sequence<InfPcTransformation> Transformations {
            get { return transformations; }
            set { 
                transformations = value;
                SetModified();
                transformationsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcMapping> MappingsBuilder { get { return mappingsBuilder ?? (mappingsBuilder = CreateSequenceBuilder(mappings)); } }
        public Sequence<InfPcMapping> Mappings {
            get { return mappings; }
            set { 
                mappings = value;
                SetModified();
                mappingsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcMapplet> MappletsBuilder { get { return mappletsBuilder ?? (mappletsBuilder = CreateSequenceBuilder(mapplets)); } }
        public Sequence<InfPcMapplet> Mapplets {
            get { return mapplets; }
            set { 
                mapplets = value;
                SetModified();
                mappletsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcShortcut> ShortcutsBuilder { get { return shortcutsBuilder ?? (shortcutsBuilder = CreateSequenceBuilder(shortcuts)); } }
        public Sequence<InfPcShortcut> Shortcuts {
            get { return shortcuts; }
            set { 
                shortcuts = value;
                SetModified();
                shortcutsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcSession> SessionsBuilder { get { return sessionsBuilder ?? (sessionsBuilder = CreateSequenceBuilder(sessions)); } }
        public Sequence<InfPcSession> Sessions {
            get { return sessions; }
            set { 
                sessions = value;
                SetModified();
                sessionsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcWorklet> WorkletsBuilder { get { return workletsBuilder ?? (workletsBuilder = CreateSequenceBuilder(worklets)); } }
        public Sequence<InfPcWorklet> Worklets {
            get { return worklets; }
            set { 
                worklets = value;
                SetModified();
                workletsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcWorkflow> WorkflowsBuilder { get { return workflowsBuilder ?? (workflowsBuilder = CreateSequenceBuilder(workflows)); } }
        public Sequence<InfPcWorkflow> Workflows {
            get { return workflows; }
            set { 
                workflows = value;
                SetModified();
                workflowsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcConfig> ConfigsBuilder { get { return configsBuilder ?? (configsBuilder = CreateSequenceBuilder(configs)); } }
        public Sequence<InfPcConfig> Configs {
            get { return configs; }
            set { 
                configs = value;
                SetModified();
                configsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcScheduler> SchedulersBuilder { get { return schedulersBuilder ?? (schedulersBuilder = CreateSequenceBuilder(schedulers)); } }
        public Sequence<InfPcScheduler> Schedulers {
            get { return schedulers; }
            set { 
                schedulers = value;
                SetModified();
                schedulersBuilder = null;
            }
        }
        public SequenceBuilder<InfPcTask> TasksBuilder { get { return tasksBuilder ?? (tasksBuilder = CreateSequenceBuilder(tasks)); } }
        public Sequence<InfPcTask> Tasks {
            get { return tasks; }
            set { 
                tasks = value;
                SetModified();
                tasksBuilder = null;
            }
        }
        public SequenceBuilder<InfPcExprMacro> ExprMacrosBuilder { get { return exprMacrosBuilder ?? (exprMacrosBuilder = CreateSequenceBuilder(exprMacros)); } }
        public Sequence<InfPcExprMacro> ExprMacros {
            get { return exprMacros; }
            set { 
                exprMacros = value;
                SetModified();
                exprMacrosBuilder = null;
            }
        }
        public SequenceBuilder<InfPcSessionExtension> SessionExtensionsBuilder { get { return sessionExtensionsBuilder ?? (sessionExtensionsBuilder = CreateSequenceBuilder(sessionExtensions)); } }
        public Sequence<InfPcSessionExtension> SessionExtensions {
            get { return sessionExtensions; }
            set { 
                sessionExtensions = value;
                SetModified();
                sessionExtensionsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcSessionComponent> SessionComponentsBuilder { get { return sessionComponentsBuilder ?? (sessionComponentsBuilder = CreateSequenceBuilder(sessionComponents)); } }
        public Sequence<InfPcSessionComponent> SessionComponents {
            get { return sessionComponents; }
            set { 
                sessionComponents = value;
                SetModified();
                sessionComponentsBuilder = null;
            }
        }
        public SequenceBuilder<InfPcInstanceElement> InstancesBuilder { get { return instancesBuilder ?? (instancesBuilder = CreateSequenceBuilder(instances)); } }
        public Sequence<InfPcInstanceElement> Instances {
            get { return instances; }
            set { 
                instances = value;
                SetModified();
                instancesBuilder = null;
            }
        }
        public SequenceBuilder<InfPcConnectionReference> ConnectionReferencesBuilder { get { return connectionReferencesBuilder ?? (connectionReferencesBuilder = CreateSequenceBuilder(connectionReferences)); } }
        public Sequence<InfPcConnectionReference> ConnectionReferences {
            get { return connectionReferences; }
            set { 
                connectionReferences = value;
                SetModified();
                connectionReferencesBuilder = null;
            }
        }
        public SequenceBuilder<InfPcAttribute> AttributesBuilder { get { return attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes)); } }
        public Sequence<InfPcAttribute> Attributes {
            get { return attributes; }
            set { 
                attributes = value;
                SetModified();
                attributesBuilder = null;
            }
        }
        /// <summary>
        /// Last of the nineteen sequence pairs. BuildImpl also passes it last, matching the
        /// parameter order of CreateFolder and Copy.
        /// </summary>
        public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder { get { return metadataExtensionsBuilder ?? (metadataExtensionsBuilder = CreateSequenceBuilder(metadataExtensions)); } }
        public Sequence<InfPcMetadataExtension> MetadataExtensions {
            get { return metadataExtensions; }
            set { 
                metadataExtensions = value;
                SetModified();
                metadataExtensionsBuilder = null;
            }
        }
        /// <summary>
        /// Resolves each member to its nested builder's result when one exists, and otherwise to
        /// the plain value. It then builds the folder by one of two routes, depending on whether an
        /// origin was given.
        /// </summary>
        protected override InfPcFolder BuildImpl() {
            if (Origin != null) {
                // With an origin, the result is a Copy of it carrying the copy tracker token.
                // Where the resolved name or a resolved sequence is null, Copy keeps the origin's
                // member. The optional members are wrapped with Option.New, so they are always
                // passed as non-null values.
                return Origin.Copy(
                    name: name.GetValue(),
                    description: Option.New(description.Builder?.Build() ?? description.Value),
                    shared: Option.New(shared.Builder?.Build() ?? shared.Value),
                    owner: Option.New(owner.Builder?.Build() ?? owner.Value),
                    group: Option.New(group.Builder?.Build() ?? group.Value),
                    permissions: Option.New(permissions.Builder?.Build() ?? permissions.Value),
                    uuid: Option.New(uuid.Builder?.Build() ?? uuid.Value),
                    sources: sourcesBuilder?.Build() ?? sources,
                    targets: targetsBuilder?.Build() ?? targets,
                    transformations: transformationsBuilder?.Build() ?? transformations,
                    mappings: mappingsBuilder?.Build() ?? mappings,
                    mapplets: mappletsBuilder?.Build() ?? mapplets,
                    shortcuts: shortcutsBuilder?.Build() ?? shortcuts,
                    sessions: sessionsBuilder?.Build() ?? sessions,
                    worklets: workletsBuilder?.Build() ?? worklets,
                    workflows: workflowsBuilder?.Build() ?? workflows,
                    configs: configsBuilder?.Build() ?? configs,
                    schedulers: schedulersBuilder?.Build() ?? schedulers,
                    tasks: tasksBuilder?.Build() ?? tasks,
                    exprMacros: exprMacrosBuilder?.Build() ?? exprMacros,
                    sessionExtensions: sessionExtensionsBuilder?.Build() ?? sessionExtensions,
                    sessionComponents: sessionComponentsBuilder?.Build() ?? sessionComponents,
                    instances: instancesBuilder?.Build() ?? instances,
                    connectionReferences: connectionReferencesBuilder?.Build() ?? connectionReferences,
                    attributes: attributesBuilder?.Build() ?? attributes,
                    metadataExtensions: metadataExtensionsBuilder?.Build() ?? metadataExtensions,
                    trackerTokenSource: CopyTrackerToken);
            } else { 
                // Without an origin, InfPcEmit.Instance.Folder receives the resolved values
                // directly, with the optional literals passed unwrapped.
                try {
                    return InfPcEmit.Instance.Folder(
                        name.GetValue(),
                        description.Builder?.Build() ?? description.Value,
                        shared.Builder?.Build() ?? shared.Value,
                        owner.Builder?.Build() ?? owner.Value,
                        group.Builder?.Build() ?? group.Value,
                        permissions.Builder?.Build() ?? permissions.Value,
                        uuid.Builder?.Build() ?? uuid.Value,
                        sourcesBuilder?.Build() ?? sources,
                        targetsBuilder?.Build() ?? targets,
                        transformationsBuilder?.Build() ?? transformations,
                        mappingsBuilder?.Build() ?? mappings,
                        mappletsBuilder?.Build() ?? mapplets,
                        shortcutsBuilder?.Build() ?? shortcuts,
                        sessionsBuilder?.Build() ?? sessions,
                        workletsBuilder?.Build() ?? worklets,
                        workflowsBuilder?.Build() ?? workflows,
                        configsBuilder?.Build() ?? configs,
                        schedulersBuilder?.Build() ?? schedulers,
                        tasksBuilder?.Build() ?? tasks,
                        exprMacrosBuilder?.Build() ?? exprMacros,
                        sessionExtensionsBuilder?.Build() ?? sessionExtensions,
                        sessionComponentsBuilder?.Build() ?? sessionComponents,
                        instancesBuilder?.Build() ?? instances,
                        connectionReferencesBuilder?.Build() ?? connectionReferences,
                        attributesBuilder?.Build() ?? attributes,
                        metadataExtensionsBuilder?.Build() ?? metadataExtensions);
                } catch (ArgumentNullException exception) {
                    // An ArgumentNullException raised while building, for example for a member
                    // left null, is replaced by the exception that GetMissingMemberException
                    // returns, and that exception is thrown instead.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
