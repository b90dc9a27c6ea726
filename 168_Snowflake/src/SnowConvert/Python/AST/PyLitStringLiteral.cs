/*
 * Represents a string literal node that holds one PyLiteralString child. The public constructors
 * validate the child before storing it. The filler and location constructors, used by the
 * serializer and the error factory, store it without validation. Because the field is readonly,
 * Copy, Replace and the Builder always create new nodes through PyEmit.Instance instead of
 * changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST;
public class PyLitStringLiteral : PyLitString
{
    public readonly PyLiteralString String;
    public const string NodeName = "LitStringLiteral";
    private static LitStringLiteralFactory factory;
    private const long uniqueKey = 638924937401971860L;
    /// <summary>
    /// Lets a plain C# string stand where this node is expected: the string is cast to
    /// PyLiteralString, then the node is created through PyEmit.Instance.LitStringLiteral.
    /// </summary>
    public static implicit operator PyLitStringLiteral(string value) => PyEmit.Instance.LitStringLiteral((PyLiteralString)value);
    public override string GetName()
    {
        // Error nodes made by the location or text constructors leave String unset, so this
        // returns null for them instead of throwing.
        return String?.GetName();
    }

    [ExcludeFromCodeCoverage]
    internal PyLitStringLiteral(PyLiteralString @string) : this(MemberValidation(@string) ? @string : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyLiteralString @string)
    {
        string missing = @string is null ? "String" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "PyLitStringLiteral must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected PyLitStringLiteral(PyLiteralString @string, int __filler) : base(0)
    {
        String = @string;
    }

    [ExcludeFromCodeCoverage]
    internal PyLitStringLiteral(PyLiteralString @string, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@string) ? @string : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLitStringLiteral(ref LocationInfo locationInfo, PyLiteralString @string) : base(ref locationInfo, false)
    {
        String = @string;
    }

    [ExcludeFromCodeCoverage]
    protected PyLitStringLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLitStringLiteral(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLitStringLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLitStringLiteral(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.LitStringLiteral;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the only valid index, matching SlotCount of 1; any other index throws
        // ArgumentException.
        if (index == 0)
        {
            return slot.Fill((Atom)String);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<PyLitStringLiteral, Builder> Factory => factory ??= new LitStringLiteralFactory();

    [ExcludeFromCodeCoverage]
    public PyLitStringLiteral Copy(PyLiteralString @string = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current child, so Copy cannot clear String. The copy is then
        // handed to TrackCopy with the optional token source.
        PyLitStringLiteral copy = PyEmit.Instance.CreateLitStringLiteral(@string ?? String);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The child is mapped through ctx.Apply and a new node is emitted, since this node's field
        // cannot be reassigned.
        return PyEmit.Instance.CreateLitStringLiteral(ctx.Apply<PyLiteralString>(String));
    }

    [ExcludeFromCodeCoverage]
    private class LitStringLiteralFactory : Factory<PyLitStringLiteral, Builder>
    {
        protected override PyLitStringLiteral CreateErrorNode(ref LocationInfo location)
        {
            return new PyLitStringLiteral(ref location);
        }

        protected override PyLitStringLiteral CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyLitStringLiteral(text);
        }

        public override Builder CreateBuilder(PyLitStringLiteral node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyLitStringLiteral>
    {
        public override long Key => PyLitStringLiteral.uniqueKey;

        protected override void WriteChildren(PyLitStringLiteral node, SerializerContext ctx)
        {
            ctx.Write<PyLiteralString>(node.String);
        }

        protected override PyLitStringLiteral CreateObject(SerializerContext ctx)
        {
            // Reads the child from the position WriteChildren wrote it to, using the filler
            // constructor, which stores it without validation.
            return new PyLitStringLiteral((PyLiteralString)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyLitStringLiteral>
    {
        private PyLiteralString @string;

        public Builder(PyLitStringLiteral origin = null) : base(origin)
        {
            if (origin is not null)
            {
                @string = origin.String;
            }
        }

        public override int TypeId => PyConstants.LitStringLiteral;

        public PyLiteralString String
        {
            get
            {
                return @string;
            }
            set
            {
                // Null is rejected only when building from scratch. With an Origin, a null here
                // makes BuildImpl's Copy keep the origin's child.
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException("value", "String value can't be null.");
                }
                @string = value;
                SetModified();
            }
        }

        protected override PyLitStringLiteral BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(@string, CopyTrackerToken);
            }
            try
            {
                return PyEmit.Instance.LitStringLiteral(@string);
            }
            catch (ArgumentNullException ex)
            {
                // A missing child reaches here as the ArgumentNullException from validation and is
                // rethrown in the builder's missing-member form.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
