/*
 * Represents a string literal optionally preceded by a backslash punctuator: the backslash is held
 * as an Option, and the literal can be any PyLitString subtype. Only LitString is required; an
 * empty BackSlash is valid. Copy and the Builder describe the backslash as a nullable bool, where
 * null keeps the existing value, true inserts Punctuator.BackSlash and false removes it. The
 * Builder's literal member can hold either a finished node or a nested builder for it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST;
public class PyLitStringOptBackSlash : PyCompound
{
    public readonly Option<PyPunctuator> BackSlash;
    public readonly PyLitString LitString;
    public const string NodeName = "LitStringOptBackSlash";
    private static LitStringOptBackSlashFactory factory;
    private const long uniqueKey = 638924937403967740L;
    public override string GetName()
    {
        // The name comes from the literal alone; whether a backslash is present does not change
        // it.
        return LitString.GetName();
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyLitString litString)
    {
        string missing = litString is null ? "LitString" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "PyLitStringOptBackSlash must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal PyLitStringOptBackSlash(Option<PyPunctuator> backSlash, PyLitString litString) : this(MemberValidation(litString) ? backSlash : default, litString, 0) { }

    [ExcludeFromCodeCoverage]
    internal PyLitStringOptBackSlash(Option<PyPunctuator> backSlash, PyLitString litString, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(litString) ? backSlash : default, litString) { }

    [ExcludeFromCodeCoverage]
    protected PyLitStringOptBackSlash(Option<PyPunctuator> backSlash, PyLitString litString, int __filler) : base(0)
    {
        BackSlash = backSlash;
        LitString = litString;
    }

    [ExcludeFromCodeCoverage]
    protected PyLitStringOptBackSlash(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash, PyLitString litString) : base(ref locationInfo, false)
    {
        BackSlash = backSlash;
        LitString = litString;
    }

    [ExcludeFromCodeCoverage]
    protected PyLitStringOptBackSlash(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLitStringOptBackSlash(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLitStringOptBackSlash(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLitStringOptBackSlash(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.LitStringOptBackSlash;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            // Slot 0 is the optional backslash, and Option.Fill deals with the empty case; slot 1
            // is the literal.
            return BackSlash.Fill(ref slot);
        }
        if (index == 1)
        {
            return slot.Fill((ICompound)LitString);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<PyLitStringOptBackSlash, Builder> Factory => factory ??= new LitStringOptBackSlashFactory();

    [ExcludeFromCodeCoverage]
    public PyLitStringOptBackSlash Copy(bool? backSlash = default, PyLitString litString = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Example: Copy(false) on a node with a backslash yields an empty Option. Copy(true) on a
        // node without one adds Punctuator.BackSlash. Copy() keeps BackSlash unchanged.
        Option<PyPunctuator> newBackSlash = backSlash.HasValue
            ? (backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty)
            : BackSlash;
        PyLitStringOptBackSlash copy = PyEmit.Instance.CreateLitStringOptBackSlash(newBackSlash, litString ?? LitString);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both children pass through ctx.Apply, the optional one through its Option form, so a
        // replacement can add or drop the backslash.
        return PyEmit.Instance.CreateLitStringOptBackSlash(ctx.Apply<PyPunctuator>(BackSlash), ctx.Apply<PyLitString>(LitString));
    }

    [ExcludeFromCodeCoverage]
    private class LitStringOptBackSlashFactory : Factory<PyLitStringOptBackSlash, Builder>
    {
        protected override PyLitStringOptBackSlash CreateErrorNode(ref LocationInfo location)
        {
            return new PyLitStringOptBackSlash(ref location);
        }

        protected override PyLitStringOptBackSlash CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyLitStringOptBackSlash(text);
        }

        public override Builder CreateBuilder(PyLitStringOptBackSlash node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyLitStringOptBackSlash>
    {
        public override long Key => PyLitStringOptBackSlash.uniqueKey;

        protected override void WriteChildren(PyLitStringOptBackSlash node, SerializerContext ctx)
        {
            // The order matters: CreateObject reads the Option first and the literal second,
            // mirroring this write order.
            node.BackSlash.Serialize(ctx);
            ctx.Write<PyLitString>(node.LitString);
        }

        protected override PyLitStringOptBackSlash CreateObject(SerializerContext ctx)
        {
            return new PyLitStringOptBackSlash(Option<PyPunctuator>.Read(ctx), (PyLitString)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyLitStringOptBackSlash>
    {
        private bool? backSlash;
        private BaseBuilder.Member<PyLitString> litString;

        public Builder(PyLitStringOptBackSlash origin = null) : base(origin)
        {
            if (origin is not null)
            {
                // Inside this branch HasValue is always true, so backSlash becomes true. When the
                // origin has no backslash, the field stays null, which BuildImpl's Copy treats as
                // keep-as-is, giving the same empty result.
                if (origin.BackSlash.HasValue)
                {
                    backSlash = origin.BackSlash.HasValue;
                }
                litString.Value = origin.LitString;
            }
        }

        public override int TypeId => PyConstants.LitStringOptBackSlash;

        public bool? BackSlash
        {
            get
            {
                return backSlash;
            }
            set
            {
                // Any value is accepted, null included. With an Origin, null means keep the
                // origin's backslash; without one, null is passed as is to
                // PyEmit.Instance.LitStringOptBackSlash.
                backSlash = value;
                SetModified();
            }
        }

        public PyLitString LitString
        {
            get
            {
                return litString.Value;
            }
            set
            {
                // Unlike the backslash, the literal can never be set to null, with or without an
                // Origin.
                litString.SetValue(value ?? throw new ArgumentNullException("value", "LitString value can't be null."), this);
            }
        }

        public TBuilder GetLitStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyLitString
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Works on the litString member by reference, so the returned builder is bound to this
            // node's literal slot and not to a detached copy.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyLitString, TNode, TBuilder>(factory, ref litString);
        }

        public void SetLitStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLitString
        {
            litString.SetBuilder((IAstBuilder<PyLitString>)builder, this);
        }

        public MemberProxy<PyLitString> GetLitStringSlot()
        {
            // The ref-returning lambda makes the proxy read and write this builder's own litString
            // field rather than a copy of the struct.
            return BaseBuilder.CreateMemberProxy<Builder, PyLitString>(this, builder => ref builder.litString);
        }

        protected override PyLitStringOptBackSlash BuildImpl()
        {
            if (Origin is not null)
            {
                // On the Origin path the nullable backslash goes straight to Copy, and Comments
                // are not passed; only the fresh-build path below passes Comments.
                return Origin.Copy(backSlash, litString.GetValue(), CopyTrackerToken);
            }
            try
            {
                return PyEmit.Instance.LitStringOptBackSlash(litString.GetValue(), backSlash, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // A missing literal reaches here as the ArgumentNullException from validation and
                // is rethrown in the builder's missing-member form.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
