using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST;

public class InfPcTask : InfPcCompound
{
    public readonly InfPcLiteral Name;
    public readonly Option<InfPcLiteral> Description;
    public readonly InfPcLiteral Type;
    
    public readonly InfPcLiteral Reusable;

    /// <summary>
    /// The name of the task which this task inherits from, if any.
    /// </summary>
    public readonly Option<InfPcLiteral> Parent;
    public readonly Option<InfPcLiteral> ParentType;
    public readonly Option<InfPcLiteral> VersionNumber;

    public readonly Sequence<InfPcAttribute> Attributes;
    public readonly Sequence<InfPcNamedElement> ExprMacroDependencies;

    public readonly Option<InfPcTimer> Timer;
    
    public readonly Sequence<InfPcValuePair> ValuePairs;
    public readonly Sequence<InfPcResourceReference> ResourceReferences;

    public const string NodeName = "Task";

    private const long uniqueKey = 639276723730895977L;


    public static InfPcTask ReadFrom(XmlReader reader)
    {
        InfPcLiteral? name = null;
        InfPcLiteral? description = null;
        InfPcLiteral? type = null;
        InfPcLiteral? reusable = null;
        InfPcLiteral? parent = null;
        InfPcLiteral? parentType = null;
        InfPcLiteral? versionNumber = null;
        for (var i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            var literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
                case "NAME": name = literal;
                    break;
                case "DESCRIPTION": description = literal;
                    break;
                case "TYPE": type = literal;
                    break;
                case "REUSABLE": reusable = literal;
                    break;
                case "PARENT": parent = literal;
                    break;
                case "PARENTTYPE": parentType = literal;
                    break;
                case "VERSIONNUMBER": versionNumber = literal;
                    break;
                default:
                    throw new InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }
        reader.MoveToElement();
        if (reader.IsEmptyElement)
        {
            reader.Read();
            return InfPcEmit.Instance.Task(
                name!,
                type!,
                reusable!,
                description!,
                parent!,
                parentType!,
                versionNumber!,
                Sequence<InfPcAttribute>.Empty,
                Sequence<InfPcNamedElement>.Empty,
                null!, // Timer
                Sequence<InfPcValuePair>.Empty,
                Sequence<InfPcResourceReference>.Empty
			);
        }

        reader.ReadStartElement();
        var attributes = new List<InfPcAttribute>();
        var exprMacroDependencies = new List<InfPcNamedElement>();
        InfPcTimer? timer = null;
        var valuePairs = new List<InfPcValuePair>();
        var resourceReferences = new List<InfPcResourceReference>();
		while (reader.NodeType != XmlNodeType.EndElement)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                switch (reader.Name)
                {
                    case "ATTRIBUTE": attributes.Add(InfPcAttribute.ReadFrom(reader)); break;
                    case "EXPRMACRODEPENDENCY": exprMacroDependencies.Add(InfPcNamedElement.ReadFrom(reader)); break;
                    case "TIMER": timer = InfPcTimer.ReadFrom(reader); break;

                    case "VALUEPAIR": valuePairs.Add(InfPcValuePair.ReadFrom(reader)); break;
                    case "RESOURCEREFERENCE": resourceReferences.Add(InfPcResourceReference.ReadFrom(reader)); break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            else
            {
                reader.Read();
            }
        }

        reader.ReadEndElement();
        return InfPcEmit.Instance.Task(
            name!,
            type!,
            reusable!,
            description!,
            parent!,
            parentType!,
            versionNumber!,
            attributes.ToArray<InfPcAttribute>(),
            exprMacroDependencies.ToArray<InfPcNamedElement>(),
            timer!,
            valuePairs.ToArray<InfPcValuePair>(),
            resourceReferences.ToArray<InfPcResourceReference>()
		);
    }

    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("TASK");
        writer.WriteAttributeString("NAME", Name.Value.AsString());
        writer.WriteAttributeString("TYPE", Type.Value.AsString());
        writer.WriteAttributeString("REUSABLE", Reusable.Value.AsString());
        
        Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
        Parent.IfSome(p => writer.WriteAttributeString("PARENT", p.Value.AsString()));
        ParentType.IfSome(pt => writer.WriteAttributeString("PARENTTYPE", pt.Value.AsString()));
        VersionNumber.IfSome(vn => writer.WriteAttributeString("VERSIONNUMBER", vn.Value.AsString()));

        foreach (var attr in Attributes) { attr.WriteTo(writer); }
        
        foreach (var expr in ExprMacroDependencies) { expr.WriteAs(writer, "EXPRMACRODEPENDENCY"); }

        Timer.IfSome(t => t.WriteTo(writer));
        
        foreach (var vp in ValuePairs ) { vp.WriteTo(writer); }

        foreach (var res in ResourceReferences) { res.WriteTo(writer); }
        writer.WriteEndElement();
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        InfPcLiteral name,
        InfPcLiteral type,
        InfPcLiteral reusable,
        Sequence<InfPcAttribute> attributes,
        Sequence<InfPcNamedElement> exprMacroDependencies,
        Sequence<InfPcValuePair> valuePairs,
        Sequence<InfPcResourceReference> resourceReferences
    )
    {
        string? missingMemberName = null;
        if(name is null)
        {
            missingMemberName = nameof(Name);
        }
        else if(type is null)
        {
            missingMemberName = nameof(Type);
        }
        else if(reusable is null)
        {
            missingMemberName = nameof(Reusable);
        }
        else if(attributes is null)
        {
            missingMemberName = nameof(Attributes);
        }
        else if(exprMacroDependencies is null)
        {
            missingMemberName = nameof(ExprMacroDependencies);
        }
        else if(valuePairs is null)
        {
            missingMemberName = nameof(ValuePairs);
        }
        else if(resourceReferences is null)
        {
            missingMemberName = nameof(ResourceReferences);
        }
        if(missingMemberName is not null)
            throw new ArgumentNullException(missingMemberName, $"{nameof(InfPcTask)} must not contain null members.");
        return true;
	}
    
    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected override int AstType => InfPcConstants.Task;
    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
        => index switch {
            0 => slot.Fill(Name),
            1 => Description.Fill(ref slot),
            2 => slot.Fill(Type),
            3 => slot.Fill(Reusable),
            4 => Parent.Fill(ref slot),
            5 => ParentType.Fill(ref slot),
            6 => VersionNumber.Fill(ref slot),
            7 => Attributes.Fill(ref slot),
            8 => ExprMacroDependencies.Fill(ref slot),
            9 => Timer.Fill(ref slot),
            10 => ValuePairs.Fill(ref slot),
            11 => ResourceReferences.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds")
        };

    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 12;
        
    /// <summary>Constructs a new <see cref='InfPcTask'/>.</summary>
    [ExcludeFromCodeCoverage]
    internal InfPcTask(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral type, InfPcLiteral reusable, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes, Sequence<InfPcNamedElement> exprMacroDependencies, Option<InfPcTimer> timer, Sequence<InfPcValuePair> valuePairs, Sequence<InfPcResourceReference> resourceReferences) 
        : this(MemberValidation(name, type, reusable, attributes, exprMacroDependencies, valuePairs, resourceReferences) ? name : null!, description, type, reusable, parent, parentType, versionNumber, attributes, exprMacroDependencies, timer, valuePairs, resourceReferences, 0)
    {
    }
    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected InfPcTask(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral type, InfPcLiteral reusable, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType,
    	Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes, Sequence<InfPcNamedElement> exprMacroDependencies, Option<InfPcTimer> timer, Sequence<InfPcValuePair> valuePairs, Sequence<InfPcResourceReference> resourceReferences, int __filler) 
        : base(0)
    {
        Name = name;
        Description = description;
        Type = type;
        Reusable = reusable;
        Parent = parent;
        ParentType = parentType;
        VersionNumber = versionNumber;
        Attributes = attributes;
        ExprMacroDependencies = exprMacroDependencies;
        Timer = timer;
        ValuePairs = valuePairs;
        ResourceReferences = resourceReferences;
    }

    /// <summary>Constructs a new <see cref='InfPcTask'/> with a source location.</summary>
    [ExcludeFromCodeCoverage]
    internal InfPcTask(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral type, InfPcLiteral reusable, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes, Sequence<InfPcNamedElement> exprMacroDependencies, Option<InfPcTimer> timer, Sequence<InfPcValuePair> valuePairs, Sequence<InfPcResourceReference> resourceReferences, ref LocationInfo locationInfo) 
        : this(ref locationInfo, MemberValidation(name, type, reusable, attributes, exprMacroDependencies, valuePairs, resourceReferences) ? name : null!, description, type, reusable, parent, parentType, versionNumber, attributes, exprMacroDependencies, timer, valuePairs, resourceReferences)
    {
    }
    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected InfPcTask(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral type, InfPcLiteral reusable, Option<InfPcLiteral> parent,
    	Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes, Sequence<InfPcNamedElement> exprMacroDependencies, Option<InfPcTimer> timer, Sequence<InfPcValuePair> valuePairs, Sequence<InfPcResourceReference> resourceReferences) 
        : base(ref locationInfo, false)
    {
        Name = name;
        Description = description;
        Type = type;
        Reusable = reusable;
        Parent = parent;
        ParentType = parentType;
        VersionNumber = versionNumber;
        Attributes = attributes;
        ExprMacroDependencies = exprMacroDependencies;
        Timer = timer;
        ValuePairs = valuePairs;
        ResourceReferences = resourceReferences;
    }
    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected InfPcTask(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError)
    {
    }

    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected internal InfPcTask(Sequence<PlainAtom> text)
        : base(text)
    {
    }
    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected internal InfPcTask(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <exclude />
    [ExcludeFromCodeCoverage]
    protected InfPcTask(PlainAtom node)
        : base(node)
    {
    }

    private static NodeFactory? factory;

    /// <exclude/>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcTask, Builder>
    {
        protected override InfPcTask CreateErrorNode(ref LocationInfo location) => new InfPcTask(ref location);
        protected override InfPcTask CreateErrorNode(Sequence<PlainAtom> text) => new InfPcTask(text);
        public override Builder CreateBuilder(InfPcTask node) => new Builder(node);
    }
    /// <summary>Gets the factory of this node type.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcTask, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Creates a copy of this <see cref="InfPcTask"/>.
    /// The copy operation is the same as creating a builder with this <see cref="InfPcTask"/> and then building
    /// the created builder, except that it won't create any builders for the members and it won't mark any member as modified.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcTask Copy(
        InfPcLiteral? name = null,
        Option<InfPcLiteral>? description = null,
        InfPcLiteral? type = null,
        InfPcLiteral? reusable = null,
        Option<InfPcLiteral>? parent = null,
        Option<InfPcLiteral>? parentType = null,
        Option<InfPcLiteral>? versionNumber = null,
        Sequence<InfPcAttribute>? attributes = null,
        Sequence<InfPcNamedElement>? exprMacroDependencies = null,
        Option<InfPcTimer>? timer = null,
        Sequence<InfPcValuePair>? valuePairs = null,
        Sequence<InfPcResourceReference>? resourceReferences = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var newNode = InfPcEmit.Instance.CreateTask(
            name ?? this.Name,
            description.HasValue ? description.Value : this.Description,
            type ?? this.Type,
            reusable ?? this.Reusable,
            parent.HasValue ? parent.Value : this.Parent,
            parentType.HasValue ? parentType.Value : this.ParentType,
            versionNumber.HasValue ? versionNumber.Value : this.VersionNumber,
            attributes ?? this.Attributes,
            exprMacroDependencies ?? this.ExprMacroDependencies,
            timer.HasValue ? timer.Value : this.Timer,
            valuePairs ?? this.ValuePairs,
            resourceReferences ?? this.ResourceReferences
        );
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
	}

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => InfPcEmit.Instance.CreateTask(
            ctx.Apply(this.Name),
            ctx.Apply(this.Description),
            ctx.Apply(this.Type),
            ctx.Apply(this.Reusable),
            ctx.Apply(this.Parent),
            ctx.Apply(this.ParentType),
            ctx.Apply(this.VersionNumber),
            ctx.Apply(this.Attributes),
            ctx.Apply(this.ExprMacroDependencies),
            ctx.Apply(this.Timer),
            ctx.Apply(this.ValuePairs),
            ctx.Apply(this.ResourceReferences)
            );

    /// <exclude />
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcTask>
    {
        /// <exclude />
        public override long Key => uniqueKey;

        /// <exclude />
        protected override void WriteChildren(InfPcTask node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            node.Description.Serialize(ctx);
            ctx.Write(node.Type);
            ctx.Write(node.Reusable);
            node.Parent.Serialize(ctx);
            node.ParentType.Serialize(ctx);
            node.VersionNumber.Serialize(ctx);
            node.Attributes.Serialize(ctx);
            node.ExprMacroDependencies.Serialize(ctx);
            node.Timer.Serialize(ctx);
            node.ValuePairs.Serialize(ctx);
            node.ResourceReferences.Serialize(ctx);
        }
		
        protected override InfPcTask CreateObject(SerializerContext ctx)
            => new InfPcTask(
                (InfPcLiteral)ctx.Read(),
                Option<InfPcLiteral>.Read(ctx),
                (InfPcLiteral)ctx.Read(),
                (InfPcLiteral)ctx.Read(),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Sequence<InfPcAttribute>.Read(ctx),
                Sequence<InfPcNamedElement>.Read(ctx),
                Option<InfPcTimer>.Read(ctx),
                Sequence<InfPcValuePair>.Read(ctx),
                Sequence<InfPcResourceReference>.Read(ctx),
                0
			);
	}
    /// <summary>Provides a mechanism for constructing <see cref='InfPcTask'/> objects.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcTask>
    {
        /// <summary>
        /// Creates a new builder and, optionally, initializes an origin node and some or all of its members.
        /// </summary>
        /// <remarks>
        /// If a node is provided as argument the builder will be initialized with the same node members of the node and the created builder
        /// will be used to build the same node in case no new values are assigned to its members.
        /// </remarks>
        public Builder(InfPcTask? origin = null) 
            : base(origin)
        {
            if (origin is not null)
            {
                name.Value = origin.Name;
                if (origin.Description.HasValue)
					description.Value = origin.Description.Value;
                type.Value = origin.Type;
                reusable.Value = origin.Reusable;
                if (origin.Parent.HasValue)
					parent.Value = origin.Parent.Value;
                if (origin.ParentType.HasValue)
					parentType.Value = origin.ParentType.Value;
                if (origin.VersionNumber.HasValue)
					versionNumber.Value = origin.VersionNumber.Value;
                attributes = origin.Attributes;
                exprMacroDependencies = origin.ExprMacroDependencies;
                if (origin.Timer.HasValue)
					timer.Value = origin.Timer.Value;
                valuePairs = origin.ValuePairs;
                resourceReferences = origin.ResourceReferences;
            }
		}

        /// <exclude />
        public override int TypeId => InfPcConstants.Task;

		#region Name
        private Member<InfPcLiteral> name;
        /// <summary>Gets or sets the value of <see cref='Name'/>.</summary>
        public InfPcLiteral Name 
        { 
            get => this.name.Value; 
            set
#if POST_CS13
                => this.name
#else
                =>
                    this.name
#endif
                        .SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.Name'/></summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref name);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.Name'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            => name.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.Name'/></summary>
        /// <remarks>Use this method instead of <see cref='Name'/> and <see cref='GetNameBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcLiteral> GetNameSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.name; });
		#endregion

		#region Description
        private Member<InfPcLiteral> description;
        /// <summary>Gets or sets the value of <see cref='Description'/>.</summary>
        public InfPcLiteral? Description 
        { 
            get => this.description.Value; 
            set
#if POST_CS13
                => this.description
#else
                =>
                    this.description
#endif
                        .SetValue(value, this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.Description'/></summary>
        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref description);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.Description'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            => description.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.Description'/></summary>
        /// <remarks>Use this method instead of <see cref='Description'/> and <see cref='GetDescriptionBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcLiteral> GetDescriptionSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.description; });
		#endregion

		#region Type
        private Member<InfPcLiteral> type;
        /// <summary>Gets or sets the value of <see cref='Type'/>.</summary>
        public InfPcLiteral Type 
        { 
            get => this.type.Value; 
            set
#if POST_CS13
                => this.type
#else
                =>
                    this.type
#endif
                        .SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.Type'/></summary>
        public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref type);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.Type'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            => type.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.Type'/></summary>
        /// <remarks>Use this method instead of <see cref='Type'/> and <see cref='GetTypeBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcLiteral> GetTypeSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.type; });
		#endregion

		#region Reusable
        private Member<InfPcLiteral> reusable;
        /// <summary>Gets or sets the value of <see cref='Reusable'/>.</summary>
        public InfPcLiteral Reusable 
        { 
            get => this.reusable.Value; 
            set
#if POST_CS13
                => this.reusable
#else
                =>
                    this.reusable
#endif
                        .SetValue(value ?? throw new ArgumentNullException(nameof(value), "Reusable value can't be null."), this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.Reusable'/></summary>
        public TBuilder GetReusableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref reusable);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.Reusable'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetReusableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            => reusable.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.Reusable'/></summary>
        /// <remarks>Use this method instead of <see cref='Reusable'/> and <see cref='GetReusableBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcLiteral> GetReusableSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.reusable; });
		#endregion

		#region Parent
        private Member<InfPcLiteral> parent;
        /// <summary>Gets or sets the value of <see cref='Parent'/>.</summary>
        public InfPcLiteral? Parent 
        { 
            get => this.parent.Value; 
            set
#if POST_CS13
                => this.parent
#else
                =>
                    this.parent
#endif
                        .SetValue(value, this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.Parent'/></summary>
        public TBuilder GetParentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref parent);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.Parent'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetParentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            => parent.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.Parent'/></summary>
        /// <remarks>Use this method instead of <see cref='Parent'/> and <see cref='GetParentBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcLiteral> GetParentSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.parent; });
		#endregion

		#region ParentType
        private Member<InfPcLiteral> parentType;
        /// <summary>Gets or sets the value of <see cref='ParentType'/>.</summary>
        public InfPcLiteral? ParentType 
        { 
            get => this.parentType.Value; 
            set
#if POST_CS13
                => this.parentType
#else
                =>
                    this.parentType
#endif
                        .SetValue(value, this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.ParentType'/></summary>
        public TBuilder GetParentTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref parentType);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.ParentType'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetParentTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            => parentType.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.ParentType'/></summary>
        /// <remarks>Use this method instead of <see cref='ParentType'/> and <see cref='GetParentTypeBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcLiteral> GetParentTypeSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.parentType; });
		#endregion

		#region VersionNumber
        private Member<InfPcLiteral> versionNumber;
        /// <summary>Gets or sets the value of <see cref='VersionNumber'/>.</summary>
        public InfPcLiteral? VersionNumber 
        { 
            get => this.versionNumber.Value; 
            set
#if POST_CS13
                => this.versionNumber
#else
                =>
                    this.versionNumber
#endif
                        .SetValue(value, this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.VersionNumber'/></summary>
        public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref versionNumber);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.VersionNumber'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            => versionNumber.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.VersionNumber'/></summary>
        /// <remarks>Use this method instead of <see cref='VersionNumber'/> and <see cref='GetVersionNumberBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcLiteral> GetVersionNumberSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.versionNumber; });
		#endregion

		#region Attributes
        private SequenceBuilder<InfPcAttribute>? attributesBuilder = null;
        /// <summary>Gets the <see cref='SequenceBuilder&lt;InfPcAttribute&gt;'/> that builds <see cref='Attributes'/>.</summary>
        public SequenceBuilder<InfPcAttribute> AttributesBuilder => attributesBuilder ??= CreateSequenceBuilder(attributes);

        private Sequence<InfPcAttribute> attributes;
        /// <summary>Gets or sets the value of <see cref='Sequence&lt;InfPcAttribute&gt;'/>.</summary>
        public Sequence<InfPcAttribute> Attributes 
        { 
            get => attributes; 
            set 
            {
                attributes = value;
                this.SetModified();
                attributesBuilder = null;
            }
        }
		#endregion

		#region ExprMacroDependencies
        private SequenceBuilder<InfPcNamedElement>? exprMacroDependenciesBuilder = null;
        /// <summary>Gets the <see cref='SequenceBuilder&lt;InfPcNamedElement&gt;'/> that builds <see cref='ExprMacroDependencies'/>.</summary>
        public SequenceBuilder<InfPcNamedElement> ExprMacroDependenciesBuilder => exprMacroDependenciesBuilder ??= CreateSequenceBuilder(exprMacroDependencies);

        private Sequence<InfPcNamedElement> exprMacroDependencies;
        /// <summary>Gets or sets the value of <see cref='Sequence&lt;InfPcNamedElement&gt;'/>.</summary>
        public Sequence<InfPcNamedElement> ExprMacroDependencies 
        { 
            get => exprMacroDependencies; 
            set 
            {
                exprMacroDependencies = value;
                this.SetModified();
                exprMacroDependenciesBuilder = null;
            }
        }
		#endregion

		#region Timer
        private Member<InfPcTimer> timer;
        /// <summary>Gets or sets the value of <see cref='Timer'/>.</summary>
        public InfPcTimer? Timer 
        { 
            get => this.timer.Value; 
            set
#if POST_CS13
                => this.timer
#else
                =>
                    this.timer
#endif
                        .SetValue(value, this);
        }
        /// <summary>Gets the value/builder of <see cref='InfPcTask.Timer'/></summary>
        public TBuilder GetTimerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcTimer where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref timer);
        /// <summary>Sets the value/builder of <see cref='InfPcTask.Timer'/></summary>
        /// <remarks>Use this method when you already have a builder initialized.</remarks>
        public void SetTimerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcTimer
            => timer.SetBuilder(builder, this);
        /// <summary>Gets a proxy of <see cref='InfPcTask.Timer'/></summary>
        /// <remarks>Use this method instead of <see cref='Timer'/> and <see cref='GetTimerBuilder"/> when you want to use the
        /// assignment operator or pass the member by ref.</remarks>
        public MemberProxy<InfPcTimer> GetTimerSlot() 
            => CreateMemberProxy(this, static builder => { return ref builder.timer; });
		#endregion

		#region ValuePairs
        private SequenceBuilder<InfPcValuePair>? valuePairsBuilder = null;
        /// <summary>Gets the <see cref='SequenceBuilder&lt;InfPcValuePair&gt;'/> that builds <see cref='ValuePairs'/>.</summary>
        public SequenceBuilder<InfPcValuePair> ValuePairsBuilder => valuePairsBuilder ??= CreateSequenceBuilder(valuePairs);

        private Sequence<InfPcValuePair> valuePairs;
        /// <summary>Gets or sets the value of <see cref='Sequence&lt;InfPcValuePair&gt;'/>.</summary>
        public Sequence<InfPcValuePair> ValuePairs 
        { 
            get => valuePairs; 
            set 
            {
                valuePairs = value;
                this.SetModified();
                valuePairsBuilder = null;
            }
        }
		#endregion

		#region ResourceReferences
        private SequenceBuilder<InfPcResourceReference>? resourceReferencesBuilder = null;
        /// <summary>Gets the <see cref='SequenceBuilder&lt;InfPcResourceReference&gt;'/> that builds <see cref='ResourceReferences'/>.</summary>
        public SequenceBuilder<InfPcResourceReference> ResourceReferencesBuilder => resourceReferencesBuilder ??= CreateSequenceBuilder(resourceReferences);

        private Sequence<InfPcResourceReference> resourceReferences;
        /// <summary>Gets or sets the value of <see cref='Sequence&lt;InfPcResourceReference&gt;'/>.</summary>
        public Sequence<InfPcResourceReference> ResourceReferences 
        { 
            get => resourceReferences; 
            set 
            {
                resourceReferences = value;
                this.SetModified();
                resourceReferencesBuilder = null;
            }
        }
		#endregion


        /// <exclude/>
        protected override InfPcTask BuildImpl() 
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(
                    name: name.GetValue(),
                    description: Option.New<InfPcLiteral>(description.Builder?.Build() ?? description.Value),
                    type: type.GetValue(),
                    reusable: reusable.GetValue(),
                    parent: Option.New<InfPcLiteral>(parent.Builder?.Build() ?? parent.Value),
                    parentType: Option.New<InfPcLiteral>(parentType.Builder?.Build() ?? parentType.Value),
                    versionNumber: Option.New<InfPcLiteral>(versionNumber.Builder?.Build() ?? versionNumber.Value),
                    attributes: attributesBuilder?.Build() ?? attributes,
                    exprMacroDependencies: exprMacroDependenciesBuilder?.Build() ?? exprMacroDependencies,
                    timer: Option.New<InfPcTimer>(timer.Builder?.Build() ?? timer.Value),
                    valuePairs: valuePairsBuilder?.Build() ?? valuePairs,
                    resourceReferences: resourceReferencesBuilder?.Build() ?? resourceReferences,
                    trackerTokenSource: CopyTrackerToken
				);
            }

            try 
            {
                return InfPcEmit.Instance.Task(name.GetValue(),
                    type.GetValue(),
                    reusable.GetValue(),
                    description.Builder?.Build() ?? description.Value,
                    parent.Builder?.Build() ?? parent.Value,
                    parentType.Builder?.Build() ?? parentType.Value,
                    versionNumber.Builder?.Build() ?? versionNumber.Value,
                    attributesBuilder?.Build() ?? attributes,
                    exprMacroDependenciesBuilder?.Build() ?? exprMacroDependencies,
                    timer.Builder?.Build() ?? timer.Value,
                    valuePairsBuilder?.Build() ?? valuePairs,
                    resourceReferencesBuilder?.Build() ?? resourceReferences
                );
			} 
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

}
