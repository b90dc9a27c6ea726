/*
 * Represents a t_primary_suffix followed by a dot as an immutable two-child syntax-tree node. The
 * public constructors throw if either child is null, and the error-node and deserialization
 * constructors bypass that check. GetSlot exposes the suffix and then the dot to tree walkers.
 * Copy and Replace create new nodes through PyEmit rather than mutating this one, and the
 * serializer stores the children in slot order. The nested Builder edits only the suffix and
 * relies on the origin node, when present, to supply the dot.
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
///     t_primary: t_primary_suffix '.' ... { PyTestTPrimarySuffixDot }
/// </summary>
public class PyTestTPrimarySuffixDot : PyCompound {
    /// <summary>
    /// Node name to be used as identifier when tracking nodes
    /// at the CollectorObserver{T}
    /// </summary>
    public const string NodeName = "TestTPrimarySuffixDot";

    /// <summary>
    /// Representation of token: t_primary_suffix
    /// </summary>
    public readonly PyTPrimarySuffix TPrimarySuffix;

    /// <summary>
    /// Representation of token: .
    /// </summary>
    public readonly PyPunctuator Dot;

    /// <summary>
    /// Filled lazily by the Factory property and shared by later reads.
    /// </summary>
    private static Factory531 factory;

    private const long uniqueKey = 638309936253405290L;

    /// <summary>
    /// Component name letter related to this node.
    /// </summary>
    public override string GetName() => TPrimarySuffix.GetName();

    /// <summary>
    /// The validation call sits in the initializer so a null argument throws before construction
    /// proceeds. Because MemberValidation returns true or throws, tPrimarySuffix is always passed
    /// through as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot)
        : this(MemberValidation(tPrimarySuffix, dot) ? tPrimarySuffix : null, dot, 0) {
    }

    /// <summary>
    /// TPrimarySuffix is tested first, so when both arguments are null the exception names it
    /// rather than Dot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot) {
        string missingMember = tPrimarySuffix is null ? "TPrimarySuffix" : dot is null ? "Dot" : null;
        if (missingMember != null) {
            throw new ArgumentNullException(missingMember, "PyTestTPrimarySuffixDot must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// This constructor assigns fields without checks and is shared by the validating overload and
    /// the serializer. The int parameter exists only to separate this signature from the
    /// two-argument one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot, int __filler) : base(0) {
        TPrimarySuffix = tPrimarySuffix;
        Dot = dot;
    }

    /// <summary>
    /// Validates the children, then stores them along with the source location, with the error flag
    /// cleared.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(tPrimarySuffix, dot) ? tPrimarySuffix : null, dot) {
    }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(ref LocationInfo locationInfo, PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot)
        : base(ref locationInfo, false) {
        TPrimarySuffix = tPrimarySuffix;
        Dot = dot;
    }

    /// <summary>
    /// This constructor and the three after it produce nodes whose children are left null, for
    /// error recovery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimarySuffixDot(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimarySuffixDot(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.TestTPrimarySuffixDot;

    /// <summary>
    /// Index 0 yields the suffix compound and index 1 yields the dot atom. Anything else throws,
    /// matching SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill((ICompound)TPrimarySuffix);
        }
        if (index == 1) {
            return slot.Fill((Atom)Dot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<PyTestTPrimarySuffixDot, Builder> Factory => factory ??= new Factory531();

    /// <summary>
    /// A null argument keeps this node's suffix, and the dot is always carried over from this node.
    /// TrackCopy records the copy against the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestTPrimarySuffixDot Copy(PyTPrimarySuffix tPrimarySuffix = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        PyTestTPrimarySuffixDot copy = PyEmit.Instance.CreateTestTPrimarySuffixDot(tPrimarySuffix ?? TPrimarySuffix, Dot);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Each child passes through the replacer context in slot order before the replacement node is
    /// created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return PyEmit.Instance.CreateTestTPrimarySuffixDot(ctx.Apply<PyTPrimarySuffix>(TPrimarySuffix), ctx.Apply<PyPunctuator>(Dot));
    }

    [ExcludeFromCodeCoverage]
    private class Factory531 : Factory<PyTestTPrimarySuffixDot, Builder> {
        protected override PyTestTPrimarySuffixDot CreateErrorNode(ref LocationInfo location) {
            return new PyTestTPrimarySuffixDot(ref location);
        }

        protected override PyTestTPrimarySuffixDot CreateErrorNode(Sequence<PlainAtom> text) {
            return new PyTestTPrimarySuffixDot(text);
        }

        public override Builder CreateBuilder(PyTestTPrimarySuffixDot node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyTestTPrimarySuffixDot> {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order, suffix then dot, is what CreateObject relies on when reading.
        /// </summary>
        protected override void WriteChildren(PyTestTPrimarySuffixDot node, SerializerContext ctx) {
            ctx.Write<PyTPrimarySuffix>(node.TPrimarySuffix);
            ctx.Write<PyPunctuator>(node.Dot);
        }

        /// <summary>
        /// Arguments evaluate left to right, so the reads return the suffix and then the dot, and
        /// the filler constructor skips validation.
        /// </summary>
        protected override PyTestTPrimarySuffixDot CreateObject(SerializerContext ctx) {
            return new PyTestTPrimarySuffixDot((PyTPrimarySuffix)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyTestTPrimarySuffixDot> {
        /// <summary>
        /// Tracks the suffix as either a value or a nested builder. The dot is not editable through
        /// this builder.
        /// </summary>
        private BaseBuilder.Member<PyTPrimarySuffix> tPrimarySuffix;

        /// <summary>
        /// Copying the origin's suffix in means an untouched builder rebuilds an equivalent node.
        /// </summary>
        public Builder(PyTestTPrimarySuffixDot origin = null) : base(origin) {
            if (origin != null) {
                tPrimarySuffix.Value = origin.TPrimarySuffix;
            }
        }

        public override int TypeId => PyConstants.TestTPrimarySuffixDot;

        public PyTPrimarySuffix TPrimarySuffix {
            get => tPrimarySuffix.Value;
            set => tPrimarySuffix.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TPrimarySuffix value can't be null."), this);
        }

        public TBuilder GetTPrimarySuffixBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyTPrimarySuffix
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTPrimarySuffix, TNode, TBuilder>(factory, ref tPrimarySuffix);
        }

        public void SetTPrimarySuffixBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimarySuffix {
            tPrimarySuffix.SetBuilder((IAstBuilder<PyTPrimarySuffix>)builder, this);
        }

        /// <summary>
        /// The returned proxy refers to the field by reference, so changes made through it land in
        /// this builder.
        /// </summary>
        public MemberProxy<PyTPrimarySuffix> GetTPrimarySuffixSlot() {
            return BaseBuilder.CreateMemberProxy<Builder, PyTPrimarySuffix>(this, builder => ref builder.tPrimarySuffix);
        }

        /// <summary>
        /// With an origin, BuildImpl copies it, keeping its dot and substituting the current
        /// suffix. Otherwise it creates a new node with the collected comments and converts an
        /// ArgumentNullException from an unset suffix into the builder's missing-member exception.
        /// </summary>
        protected override PyTestTPrimarySuffixDot BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(tPrimarySuffix.GetValue(), CopyTrackerToken);
            }
            try {
                return PyEmit.Instance.TestTPrimarySuffixDot(tPrimarySuffix.GetValue(), Comments);
            } catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
