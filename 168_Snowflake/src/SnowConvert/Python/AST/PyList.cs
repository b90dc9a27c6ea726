/*
 * Represents a bracketed Python list display as an immutable syntax node: an opening bracket,
 * optional starred-expression contents and a closing bracket. Nodes come from validating
 * constructors, the error-node factory, deserialization, or the nested Builder. The Builder either
 * copies an origin node through Copy or asks PyEmit for a new list. GetSlot, Replace and the
 * serializer all visit the three children in the same left-to-right order.
 */
namespace Snowflake.SnowConvert.Python.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

/// <summary>
/// PyList
/// </summary>
public class PyList : PyCompound
{
    /// <summary>
    /// Delegates to the contents, and the null-conditional makes the name null when the option's
    /// Value is null instead of throwing.
    /// </summary>
    public override string GetName() => StarNamedExprs.Value?.GetName();

    public readonly PyPunctuator Lbracket;
    public readonly Option<PyStarNamedExprs> StarNamedExprs;
    public readonly PyPunctuator Rbracket;

    public const string NodeName = "List";

    private const long uniqueKey = 638309936253245190L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always forwards lbracket
    /// unchanged and only forces the null check to run before the storing constructor.
    /// StarNamedExprs is not checked because it is optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyList(
        PyPunctuator lbracket,
        Option<PyStarNamedExprs> starNamedExprs,
        PyPunctuator rbracket
        ) : this(
        MemberValidation(lbracket, rbracket) ? lbracket : null,
        starNamedExprs,
        rbracket,
        0
        )
    {
    }

    /// <summary>
    /// Reports only the first null member, checking Lbracket before Rbracket. For example, with
    /// both brackets null the ArgumentNullException names Lbracket.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        PyPunctuator lbracket,
        PyPunctuator rbracket
        )
    {
        var faultyMemberName =
            lbracket == null ? nameof(Lbracket) :
            rbracket == null ? nameof(Rbracket) :
            null;
        if (faultyMemberName is not null)
        {
            throw new ArgumentNullException(faultyMemberName, $"{nameof(PyList)} must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the members without validation. The unused __filler parameter only gives this
    /// constructor a signature distinct from the internal three-argument one, and the serializer
    /// relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyList(
        PyPunctuator lbracket,
        Option<PyStarNamedExprs> starNamedExprs,
        PyPunctuator rbracket,
        int __filler
        ) : base(0)
    {
        Lbracket = lbracket;
        StarNamedExprs = starNamedExprs;
        Rbracket = rbracket;
    }

    [ExcludeFromCodeCoverage]
    internal PyList(
        PyPunctuator lbracket,
        Option<PyStarNamedExprs> starNamedExprs,
        PyPunctuator rbracket,
        ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(lbracket, rbracket) ? lbracket : null,
            starNamedExprs,
            rbracket
            )
    {
    }

    /// <summary>
    /// Passes false so the node is not marked as an error, unlike the LocationInfo-only constructor
    /// below, which passes true and which the factory uses for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyList(
        ref LocationInfo locationInfo,
        PyPunctuator lbracket,
        Option<PyStarNamedExprs> starNamedExprs,
        PyPunctuator rbracket
        ) : base(ref locationInfo, false)
    {
        Lbracket = lbracket;
        StarNamedExprs = starNamedExprs;
        Rbracket = rbracket;
    }

    [ExcludeFromCodeCoverage]
    protected PyList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyList(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyList(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.List;

    /// <summary>
    /// Indexes 0 to 2 follow source order, and SlotCount must stay equal to the number of cases.
    /// The optional contents fill the slot through the Option itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Lbracket);
            case 1: return StarNamedExprs.Fill(ref slot);
            case 2: return slot.Fill(Rbracket);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Created on the first access to Factory and reused from this static field after that.
    /// </summary>
    private static Factory377 factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyList, Builder> Factory => factory ?? (factory = new Factory377());
    [ExcludeFromCodeCoverage]
    private class Factory377 : Factory<PyList, Builder>
    {
        protected override PyList CreateErrorNode(ref LocationInfo location) => new PyList(ref location);
        protected override PyList CreateErrorNode(Sequence<PlainAtom> text) => new PyList(text);
        public override Builder CreateBuilder(PyList node) => new Builder(node);
    }
    
    /// <summary>
    /// A null argument keeps the current contents, while a supplied Option replaces them, even an
    /// empty one. The brackets are always reused, and TrackCopy links the new node to this one
    /// through the given tracker source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyList Copy(
        Option<PyStarNamedExprs>? starNamedExprs = null,
        ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        var copy = PyEmit.Instance.CreateList(
            Lbracket,
            (starNamedExprs != null ? starNamedExprs.Value : StarNamedExprs),
            Rbracket
        );
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node from each child after the replacer context has been applied to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateList(
            ctx.Apply(Lbracket),
            ctx.Apply(StarNamedExprs),
            ctx.Apply(Rbracket)
        );

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyList>
    {
        /// <summary>
        /// Identifies this node type in the serialized stream, and differs from PySetComp's key.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the positional read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(PyList node, SerializerContext ctx)
        {
            ctx.Write(node.Lbracket);
            node.StarNamedExprs.Serialize(ctx);
            ctx.Write(node.Rbracket);
        }

        /// <summary>
        /// Uses the __filler constructor, so MemberValidation is not applied to deserialized
        /// children.
        /// </summary>
        protected override PyList
            CreateObject(SerializerContext ctx)
            => new PyList(
                (PyPunctuator)ctx.Read(),
                Option<PyStarNamedExprs>.Read(ctx),
                (PyPunctuator)ctx.Read(),
                0
            );
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyList>
    {
        /// <summary>
        /// Seeds only the contents from the origin, and only when the option has a value. The
        /// brackets are not builder members.
        /// </summary>
        public Builder(PyList origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.StarNamedExprs.HasValue)
                {
                    this.starNamedExprs.Value = origin.StarNamedExprs.Value;
                }
            }
        }

        public override int TypeId => PyConstants.List;
private BaseBuilder.Member<PyStarNamedExprs> starNamedExprs;
    
        public PyStarNamedExprs StarNamedExprs
        {
            get { return this.starNamedExprs.Value; }
            set {
                
                this.starNamedExprs.SetValue(value, this);
            }
        }
    
        public TBuilder GetStarNamedExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyStarNamedExprs
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarNamedExprs, TNode, TBuilder>(factory, ref this.starNamedExprs);
        }
    
        public PyStarNamedExprs.Builder
            GetStarNamedExprsBuilder()
        {
            return this
                .GetStarNamedExprsBuilder<PyStarNamedExprs, PyStarNamedExprs.Builder>(PyStarNamedExprs.Factory);
        }
    
        public void SetStarNamedExprsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyStarNamedExprs
        {
            this.starNamedExprs.SetBuilder(builder, this);
        }
    
        /// <summary>
        /// Returns a proxy bound by reference to the starNamedExprs member, so writes through it
        /// land in this builder.
        /// </summary>
        public MemberProxy<PyStarNamedExprs> GetStarNamedExprsSlot()
        {
            return CreateMemberProxy<Builder, PyStarNamedExprs>(
                this,
                builder => ref builder.starNamedExprs
                );
        }
        /// <summary>
        /// A nested builder's result takes precedence over the stored value. With an origin, the
        /// result is copied into it so the brackets and copy tracking come from the origin. Without
        /// one, PyEmit.List receives only the contents and comments, and an ArgumentNullException
        /// is rethrown through GetMissingMemberException.
        /// </summary>
        protected override PyList BuildImpl()
        {
            if (Origin != null)
            {
                var copy = Origin.Copy(
                    starNamedExprs : new Option<PyStarNamedExprs>(this.starNamedExprs.Builder?.Build() ?? this.starNamedExprs.Value),
                    trackerTokenSource: CopyTrackerToken);
                return copy;
            }
            try
            {
                return PyEmit.Instance.List(
                    this.starNamedExprs.Builder?.Build() ?? this.starNamedExprs.Value,
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
