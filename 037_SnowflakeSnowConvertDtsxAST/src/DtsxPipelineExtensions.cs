/*
 * Defines two AST node types for a DTSX data-flow pipeline: one holds the pipeline's component
 * list and the other holds the path list that links components. Each type reads its children from
 * an XElement by calling the child type's ReadFrom and passing the resulting array to DtsxEmit. It
 * writes them back as a wrapping XML element around each child's own WriteTo output. Both types
 * expose their one sequence as slot 0 to the AST framework, and support copying and replacement
 * through DtsxEmit, a mutable Builder, an error-node factory and a MEF-exported serializer.
 */
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.ComponentModel.Composition;
using System.Xml.Serialization;
using SnowFlake.Common.Script.Ast;

/// <summary>
/// Represents a PipelineComponents element in a DTSX pipeline,
/// containing a collection of component definitions.
/// </summary>
public class DtsxPipelineComponents : DtsxCompound
{
    /// <summary>
    /// Holds the child components in XML document order when built by ReadFrom; it stays null on
    /// error nodes built through the location-only, isError, text or PlainAtom constructors, since
    /// none of them assigns it.
    /// </summary>
    public readonly Sequence<DtsxComponent> Components;

    public const string NodeName = "PipelineComponents";

    private static NodeFactory factory;

    /// <summary>
    /// Returned as Serializer.Key to identify this node type; the paths node below uses a different
    /// constant.
    /// </summary>
    private const long uniqueKey = 639276723910320359L;

    public static DtsxPipelineComponents ReadFrom(XElement element, IScriptParser embeddedSqlParser)
    {
        if (element is null) throw new ArgumentNullException(nameof(element));

        // Only direct children named exactly "component" with no namespace are read, and any other
        // children are ignored; the name of the element itself is not checked. An element with no
        // such children yields an empty array. The embedded SQL parser is passed unchanged to
        // every component.
        var components = element.Elements("component")
            .Select(componentElement => DtsxComponent.ReadFrom(componentElement, embeddedSqlParser))
            .ToArray();

        return DtsxEmit.Instance.PipelineComponents(components);
    }

    public override void WriteTo(XmlWriter writer)
    {
        if (writer is null) throw new ArgumentNullException(nameof(writer));

        // The wrapper is written as "components", not as NodeName, and each component writes its
        // own element inside it.
        writer.WriteStartElement("components");

        // Write each component
        foreach (var component in Components)
        {
            component.WriteTo(writer);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// MemberValidation runs inside the this(...) initializer because no statement can run before
    /// constructor chaining, so a null sequence throws before any field is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DtsxPipelineComponents(Sequence<DtsxComponent> components)
        : this(MemberValidation(components) ? components : null, 0)
    {
    }

    /// <summary>
    /// Returns true only so it can sit in a conditional expression; for a null sequence it throws
    /// ArgumentNullException naming "Components", so the null branch in the callers is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<DtsxComponent> components)
    {
        var missingMember = components is null ? "Components" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "DtsxPipelineComponents must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The filler parameter only gives this overload a different signature from the internal one;
    /// it skips validation, and the serializer uses it to build a node directly from data it has
    /// read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxPipelineComponents(Sequence<DtsxComponent> components, int filler)
        : base(0)
    {
        Components = components;
    }

    [ExcludeFromCodeCoverage]
    internal DtsxPipelineComponents(Sequence<DtsxComponent> components, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(components) ? components : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DtsxPipelineComponents(ref LocationInfo locationInfo, Sequence<DtsxComponent> components)
        : base(ref locationInfo, false)
    {
        Components = components;
    }

    /// <summary>
    /// The error-node constructors below leave Components null, so code that walks slots or writes
    /// XML gets no component list from them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxPipelineComponents(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal DtsxPipelineComponents(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal DtsxPipelineComponents(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DtsxPipelineComponents(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => DtsxConstants.PipelineComponents;

    /// <summary>
    /// Index 0 is the only slot and is filled from the component sequence; any other index throws,
    /// which matches SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return Components.Fill(ref slot);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on first access and cached in the static field for later calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<DtsxPipelineComponents, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null argument keeps the current Components, so Copy cannot clear the list. The new node
    /// comes from DtsxEmit and is then tied to this one through TrackCopy with the optional token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DtsxPipelineComponents Copy(Sequence<DtsxComponent> components = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = DtsxEmit.Instance.CreatePipelineComponents(components ?? Components);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Builds a new node from the components after the replacer context has processed them, instead
    /// of changing this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return DtsxEmit.Instance.CreatePipelineComponents(ctx.Apply(Components));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DtsxPipelineComponents, Builder>
    {
        protected override DtsxPipelineComponents CreateErrorNode(ref LocationInfo location)
        {
            return new DtsxPipelineComponents(ref location);
        }

        protected override DtsxPipelineComponents CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DtsxPipelineComponents(text);
        }

        public override Builder CreateBuilder(DtsxPipelineComponents node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Export registers this class with MEF as an ISerializerDelegate. CreateObject reads back the
    /// single sequence that WriteChildren wrote and builds the node through the filler constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DtsxPipelineComponents>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(DtsxPipelineComponents node, SerializerContext ctx)
        {
            node.Components.Serialize(ctx);
        }

        protected override DtsxPipelineComponents CreateObject(SerializerContext ctx)
        {
            return new DtsxPipelineComponents(Sequence<DtsxComponent>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DtsxPipelineComponents>
    {
        /// <summary>
        /// Holds either the origin's sequence or the last value assigned through Components; once
        /// componentsBuilder exists, its result is used at build time instead.
        /// </summary>
        private Sequence<DtsxComponent> components;
        private SequenceBuilder<DtsxComponent> componentsBuilder;

        public Builder(DtsxPipelineComponents origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                components = origin.Components;
            }
        }

        public override int TypeId => DtsxConstants.PipelineComponents;

        /// <summary>
        /// Created lazily from the current sequence, so edits made through it start from the
        /// origin's components.
        /// </summary>
        public SequenceBuilder<DtsxComponent> ComponentsBuilder =>
            componentsBuilder ??= CreateSequenceBuilder(components);

        public Sequence<DtsxComponent> Components
        {
            get => components;
            // Assigning a whole sequence marks the builder as modified and drops any sequence
            // builder, so edits made earlier through ComponentsBuilder are discarded, not merged.
            set
            {
                components = value;
                SetModified();
                componentsBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, the result is a tracked copy of that origin, and if neither a builder
        /// nor a sequence was set, Copy falls back to the origin's own components. Without an
        /// origin, any ArgumentNullException raised while creating the node is rethrown through
        /// GetMissingMemberException.
        /// </summary>
        protected override DtsxPipelineComponents BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(componentsBuilder?.Build() ?? components, CopyTrackerToken);
            }

            try
            {
                return DtsxEmit.Instance.PipelineComponents(componentsBuilder?.Build() ?? components);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Represents a PipelinePaths element in a DTSX pipeline,
/// containing a collection of path definitions connecting components.
/// </summary>
public class DtsxPipelinePaths : DtsxCompound
{
    /// <summary>
    /// Holds the paths in XML document order when built by ReadFrom; error-node constructors leave
    /// it null.
    /// </summary>
    public readonly Sequence<DtsxPipelinePath> Paths;

    public const string NodeName = "PipelinePaths";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723910321724L;

    public static DtsxPipelinePaths ReadFrom(XElement element)
    {
        if (element is null) throw new ArgumentNullException(nameof(element));

        // Reads only direct children named exactly "path" with no namespace, and an element with
        // none yields an empty array; unlike components, paths take no SQL parser.
        var paths = element.Elements("path")
            .Select(pathElement => DtsxPipelinePath.ReadFrom(pathElement))
            .ToArray();

        return DtsxEmit.Instance.PipelinePaths(paths);
    }

    public override void WriteTo(XmlWriter writer)
    {
        if (writer is null) throw new ArgumentNullException(nameof(writer));

        // Wraps the paths in a "paths" element rather than NodeName, and each path writes its own
        // element inside it.
        writer.WriteStartElement("paths");

        // Write each path
        foreach (var path in Paths)
        {
            path.WriteTo(writer);
        }

        writer.WriteEndElement();
    }

    [ExcludeFromCodeCoverage]
    internal DtsxPipelinePaths(Sequence<DtsxPipelinePath> paths)
        : this(MemberValidation(paths) ? paths : null, 0)
    {
    }

    /// <summary>
    /// Same pattern as the components check: it throws for a null sequence naming "Paths", and
    /// otherwise returns true so it can sit in the constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<DtsxPipelinePath> paths)
    {
        var missingMember = paths is null ? "Paths" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "DtsxPipelinePaths must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The filler parameter separates this signature from the validating internal constructor; the
    /// serializer uses this overload, which skips the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxPipelinePaths(Sequence<DtsxPipelinePath> paths, int filler)
        : base(0)
    {
        Paths = paths;
    }

    [ExcludeFromCodeCoverage]
    internal DtsxPipelinePaths(Sequence<DtsxPipelinePath> paths, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(paths) ? paths : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DtsxPipelinePaths(ref LocationInfo locationInfo, Sequence<DtsxPipelinePath> paths)
        : base(ref locationInfo, false)
    {
        Paths = paths;
    }

    [ExcludeFromCodeCoverage]
    protected DtsxPipelinePaths(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal DtsxPipelinePaths(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal DtsxPipelinePaths(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DtsxPipelinePaths(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => DtsxConstants.PipelinePaths;

    /// <summary>
    /// Paths form the single slot at index 0, and every other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return Paths.Fill(ref slot);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<DtsxPipelinePaths, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null argument keeps the existing Paths; the copy is created through DtsxEmit and then
    /// linked to this node by TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DtsxPipelinePaths Copy(Sequence<DtsxPipelinePath> paths = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = DtsxEmit.Instance.CreatePipelinePaths(paths ?? Paths);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return DtsxEmit.Instance.CreatePipelinePaths(ctx.Apply(Paths));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DtsxPipelinePaths, Builder>
    {
        protected override DtsxPipelinePaths CreateErrorNode(ref LocationInfo location)
        {
            return new DtsxPipelinePaths(ref location);
        }

        protected override DtsxPipelinePaths CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DtsxPipelinePaths(text);
        }

        public override Builder CreateBuilder(DtsxPipelinePaths node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Registered with MEF like the components serializer, but under its own key; it writes and
    /// reads back a single path sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DtsxPipelinePaths>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(DtsxPipelinePaths node, SerializerContext ctx)
        {
            node.Paths.Serialize(ctx);
        }

        protected override DtsxPipelinePaths CreateObject(SerializerContext ctx)
        {
            return new DtsxPipelinePaths(Sequence<DtsxPipelinePath>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DtsxPipelinePaths>
    {
        private Sequence<DtsxPipelinePath> paths;
        private SequenceBuilder<DtsxPipelinePath> pathsBuilder;

        public Builder(DtsxPipelinePaths origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                paths = origin.Paths;
            }
        }

        public override int TypeId => DtsxConstants.PipelinePaths;

        /// <summary>
        /// Lazily seeded from the current paths, so edits made through it start from the origin's
        /// list.
        /// </summary>
        public SequenceBuilder<DtsxPipelinePath> PathsBuilder =>
            pathsBuilder ??= CreateSequenceBuilder(paths);

        public Sequence<DtsxPipelinePath> Paths
        {
            get => paths;
            // Replacing the whole sequence discards any pending PathsBuilder edits and marks the
            // builder as modified.
            set
            {
                paths = value;
                SetModified();
                pathsBuilder = null;
            }
        }

        /// <summary>
        /// Origin-based builds return a tracked copy, and Copy falls back to the origin's paths
        /// when both are null. Fresh builds convert any ArgumentNullException into the framework's
        /// missing-member exception.
        /// </summary>
        protected override DtsxPipelinePaths BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(pathsBuilder?.Build() ?? paths, CopyTrackerToken);
            }

            try
            {
                return DtsxEmit.Instance.PipelinePaths(pathsBuilder?.Build() ?? paths);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
