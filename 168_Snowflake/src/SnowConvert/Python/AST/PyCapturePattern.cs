/*
 * Defines an immutable syntax-tree node for a Python capture pattern, which holds a single name
 * child. The internal constructors check that the name is non-null before storing it. The
 * protected constructors and the serializer's CreateObject skip that check. The node exposes its
 * child through a one-slot GetSlot table and rebuilds itself through PyEmit in Copy and Replace.
 * Its Builder either copies an existing node with changed members or creates a fresh one through
 * PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST;

public partial class PyCapturePattern : PyClosedPattern
{
    public readonly PyName Name;
    public const string NodeName = "CapturePattern";

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyCapturePattern, Builder>
    {
        protected override PyCapturePattern CreateErrorNode(ref LocationInfo location) => new(ref location);
        protected override PyCapturePattern CreateErrorNode(Sequence<PlainAtom> text) => new(text);
        public override Builder CreateBuilder(PyCapturePattern node) => new(node);
    }
}

[ExcludeFromCodeCoverage]
public partial class PyCapturePattern
{
    /// <summary>
    /// The node's name is taken from the captured PyName child.
    /// </summary>
    public override string GetName() => Name.GetName();
    /// <summary>
    /// Returned as the Serializer's Key, so this constant identifies the node type in serialized
    /// data.
    /// </summary>
    const long uniqueKey = 638309936253254140;
    /// <summary>
    /// Validation runs inside the constructor-chaining expression, so a null name throws
    /// ArgumentNullException before the base constructor runs. The ternary always yields name,
    /// because MemberValidation either returns true or throws.
    /// </summary>
    internal PyCapturePattern(PyName name)
        : this(MemberValidation(name) ? name : null!, 0) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyName name)
    {
        string? missingParameterName =
name is null ? nameof(Name) :
null;

        if (missingParameterName is not null)
            throw new ArgumentNullException(
                missingParameterName,
                "PyCapturePattern must not contain null members.");
        return true;
    }

    /// <summary>
    /// The int parameter only separates this non-validating overload from the internal one with the
    /// same name parameter. The serializer's CreateObject calls it with 0.
    /// </summary>
    protected PyCapturePattern(PyName name, int __filler) : base(0)
    {
        Name = name;
    }

    /// <summary>
    /// Same null check as above, but it chains to the location-based constructor, which passes
    /// isError false to the base.
    /// </summary>
    internal PyCapturePattern(PyName name,
        ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(name) ? name : null!) { }

    protected PyCapturePattern(
        ref LocationInfo locationInfo,
        PyName name)
        : base(ref locationInfo, false)
    {
        Name = name;
    }

    /// <summary>
    /// Lets derived types choose whether a located node is an error node; Name stays unset here.
    /// </summary>
    protected PyCapturePattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    protected internal PyCapturePattern(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Builds an error node at a location with isError true; Name is left unset.
    /// </summary>
    protected internal PyCapturePattern(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    protected PyCapturePattern(PlainAtom node) : base(node) { }
}

public partial class PyCapturePattern
{
    protected override int AstType => PyConstants.CapturePattern;
    /// <summary>
    /// Slot 0 is the only child, matching SlotCount 1; any other index throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Name),
            _ => throw new ArgumentException("Index out of bounds")
        };
    }

    protected override int SlotCount => 1;
}

public partial class PyCapturePattern
{
    static Factory<PyCapturePattern, Builder>? factory;
    /// <summary>
    /// The NodeFactory is created on first access and then reused.
    /// </summary>
    public static Factory<PyCapturePattern, Builder> Factory => factory ??= new NodeFactory();
}

public partial class PyCapturePattern// builder methods
{
    /// <summary>
    /// A null name argument keeps the current Name, so this method cannot clear it. The copy is
    /// created through PyEmit and then registered with TrackCopy using the optional token source.
    /// </summary>
    public PyCapturePattern Copy(
        PyName? name = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var copy = PyEmit
            .Instance
            .CreateCapturePattern(
                name ?? Name);
        TrackCopy(copy, trackerTokenSource);

        return copy;
    }
}

public partial class PyCapturePattern// factory methods
{
    /// <summary>
    /// The node is rebuilt from ctx.Apply(Name), so the replacer decides whether the name child is
    /// substituted.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PyEmit
            .Instance
            .CreateCapturePattern(
                ctx.Apply(Name));
    }
}

public partial class PyCapturePattern// serialization
{
    [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyCapturePattern>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(PyCapturePattern node, global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Writes exactly one child; CreateObject reads it back in the same position.
            ctx.Write(node.Name);
        }

        protected override PyCapturePattern CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new(             name: (PyName)ctx.Read(),0);
        }
    }

}


public partial class PyCapturePattern// builder class
{
    public class Builder : CompoundBuilder<PyCapturePattern>
    {
        public Builder(PyCapturePattern? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                name = origin.Name;
            }
        }

        public override int TypeId => PyConstants.CapturePattern;
        PyName? name;
        public PyName Name
        {
            get => name!;
            set
            {
                // Null is rejected only when there is no origin. With an origin, a null name
                // reaches BuildImpl, and Copy's name ?? Name then falls back to the origin's name.
                if (Origin is null && value is null)
                {
                    throw new global::System.ArgumentNullException(nameof(value), "Name value can't be null.");
                }

                name = value; SetModified();
            }
        }

        protected override PyCapturePattern BuildImpl()
        {
            // With an origin, Copy keeps any member that was not set. Otherwise PyEmit creates the
            // node, and an ArgumentNullException for a missing name is turned into the builder's
            // missing-member exception.
            if (Origin is not null)
            {
                return Origin.Copy(
                    name: name,
                    trackerTokenSource: CopyTrackerToken);
            }
            try
            {
                return PyEmit.Instance.CapturePattern(name: name!);
            }
            catch (global::System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
