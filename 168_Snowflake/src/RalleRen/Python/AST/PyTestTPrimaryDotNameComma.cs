/*
 * Represents a parsed t_primary followed by a comma as an immutable syntax-tree node with two
 * children, the t_primary node and the comma punctuator. The public constructors reject null
 * children before any field is set, while the error-node and deserialization paths skip that
 * check. Tree walkers read the children through GetSlot in source order. Copy and Replace rebuild
 * the node through PyEmit, and the nested serializer writes and reads the children in that same
 * order. The nested Builder tracks only the t_primary child, and the comma comes from the origin
 * node when one is given.
 */
#nullable disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST;

/// <summary>
/// Compound node for the Python grammar rule:
///     t_primary: t_primary '.' NAME ',' ... { PyTestTPrimaryDotNameComma }
/// </summary>
public class PyTestTPrimaryDotNameComma : PyCompound {
    /// <summary>
    /// Node name to be used as identifier when tracking nodes
    /// at the CollectorObserver{T}
    /// </summary>
    public const string NodeName = "TestTPrimaryDotNameComma";

    /// <summary>
    /// Representation of token: t_primary
    /// </summary>
    public readonly PyTPrimaryDotName TPrimaryDotName;

    /// <summary>
    /// Representation of token: ,
    /// </summary>
    public readonly PyPunctuator Comma;

    /// <summary>
    /// Created on the first read of the Factory property and reused afterwards.
    /// </summary>
    private static Factory530 factory;

    private const long uniqueKey = 638309936253404340L;

    /// <summary>
    /// Component name letter related to this node.
    /// </summary>
    public override string GetName() => TPrimaryDotName.GetName();

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null child throws before any
    /// field is assigned. It either throws or returns true, so the conditional always forwards
    /// tPrimaryDotName unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma)
        : this(MemberValidation(tPrimaryDotName, comma) ? tPrimaryDotName : null, comma, 0) {
    }

    /// <summary>
    /// TPrimaryDotName is checked before Comma, so when both are null the exception names
    /// TPrimaryDotName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma) {
        string missingMember = tPrimaryDotName is null ? "TPrimaryDotName" : comma is null ? "Comma" : null;
        if (missingMember != null) {
            throw new ArgumentNullException(missingMember, "PyTestTPrimaryDotNameComma must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// This constructor does no validation and is used after validation and by deserialization. The
    /// unused int only makes its signature differ from the internal two-argument overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma, int __filler) : base(0) {
        TPrimaryDotName = tPrimaryDotName;
        Comma = comma;
    }

    /// <summary>
    /// Validates like the two-argument constructor, but also records the source location and marks
    /// the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(tPrimaryDotName, comma) ? tPrimaryDotName : null, comma) {
    }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(ref LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma)
        : base(ref locationInfo, false) {
        TPrimaryDotName = tPrimaryDotName;
        Comma = comma;
    }

    /// <summary>
    /// The constructors from here to the end of the list leave both children null, which is how
    /// error nodes are built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimaryDotNameComma(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimaryDotNameComma(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.TestTPrimaryDotNameComma;

    /// <summary>
    /// Slot 0 is the t_primary compound and slot 1 is the comma atom. Any other index throws, so
    /// callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill((ICompound)TPrimaryDotName);
        }
        if (index == 1) {
            return slot.Fill((Atom)Comma);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<PyTestTPrimaryDotNameComma, Builder> Factory => factory ??= new Factory530();

    /// <summary>
    /// Passing null keeps this node's current t_primary. The comma is always reused from this node,
    /// and TrackCopy links the copy to the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestTPrimaryDotNameComma Copy(PyTPrimaryDotName tPrimaryDotName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        PyTestTPrimaryDotNameComma copy = PyEmit.Instance.CreateTestTPrimaryDotNameComma(tPrimaryDotName ?? TPrimaryDotName, Comma);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer context to each child in slot order before rebuilding.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return PyEmit.Instance.CreateTestTPrimaryDotNameComma(ctx.Apply<PyTPrimaryDotName>(TPrimaryDotName), ctx.Apply<PyPunctuator>(Comma));
    }

    [ExcludeFromCodeCoverage]
    private class Factory530 : Factory<PyTestTPrimaryDotNameComma, Builder> {
        protected override PyTestTPrimaryDotNameComma CreateErrorNode(ref LocationInfo location) {
            return new PyTestTPrimaryDotNameComma(ref location);
        }

        protected override PyTestTPrimaryDotNameComma CreateErrorNode(Sequence<PlainAtom> text) {
            return new PyTestTPrimaryDotNameComma(text);
        }

        public override Builder CreateBuilder(PyTestTPrimaryDotNameComma node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyTestTPrimaryDotNameComma> {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the t_primary first, then the comma. CreateObject must read them back in that
        /// order.
        /// </summary>
        protected override void WriteChildren(PyTestTPrimaryDotNameComma node, SerializerContext ctx) {
            ctx.Write<PyTPrimaryDotName>(node.TPrimaryDotName);
            ctx.Write<PyPunctuator>(node.Comma);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the first Read yields the t_primary and the
        /// second yields the comma.
        /// </summary>
        protected override PyTestTPrimaryDotNameComma CreateObject(SerializerContext ctx) {
            return new PyTestTPrimaryDotNameComma((PyTPrimaryDotName)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyTestTPrimaryDotNameComma> {
        /// <summary>
        /// Holds the t_primary either as a value or as a nested builder. There is no builder member
        /// for the comma.
        /// </summary>
        private BaseBuilder.Member<PyTPrimaryDotName> tPrimaryDotName;

        /// <summary>
        /// Preloads the origin's child so that a build with no edits reproduces the origin.
        /// </summary>
        public Builder(PyTestTPrimaryDotNameComma origin = null) : base(origin) {
            if (origin != null) {
                tPrimaryDotName.Value = origin.TPrimaryDotName;
            }
        }

        public override int TypeId => PyConstants.TestTPrimaryDotNameComma;

        public PyTPrimaryDotName TPrimaryDotName {
            get => tPrimaryDotName.Value;
            set => tPrimaryDotName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TPrimaryDotName value can't be null."), this);
        }

        public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyTPrimaryDotName
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTPrimaryDotName, TNode, TBuilder>(factory, ref tPrimaryDotName);
        }

        public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder() {
            return GetTPrimaryDotNameBuilder<PyTPrimaryDotName, PyTPrimaryDotName.Builder>(PyTPrimaryDotName.Factory);
        }

        public void SetTPrimaryDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimaryDotName {
            tPrimaryDotName.SetBuilder((IAstBuilder<PyTPrimaryDotName>)builder, this);
        }

        /// <summary>
        /// The proxy is bound to the field by reference, so edits through it change this builder's
        /// member.
        /// </summary>
        public MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot() {
            return BaseBuilder.CreateMemberProxy<Builder, PyTPrimaryDotName>(this, builder => ref builder.tPrimaryDotName);
        }

        /// <summary>
        /// With an origin, the result is a copy that keeps the origin's comma and swaps in only the
        /// current child. Without one, the node is created fresh with the builder's comments, and
        /// an ArgumentNullException from an unset child becomes the builder's missing-member
        /// exception.
        /// </summary>
        protected override PyTestTPrimaryDotNameComma BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(tPrimaryDotName.GetValue(), CopyTrackerToken);
            }
            try {
                return PyEmit.Instance.TestTPrimaryDotNameComma(tPrimaryDotName.GetValue(), Comments);
            } catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
