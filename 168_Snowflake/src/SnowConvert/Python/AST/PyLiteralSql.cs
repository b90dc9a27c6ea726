/*
 * Represents a LiteralSql node made of an opening triple-double-quote punctuator, a
 * PyLiteralString body named SqlUnit, and a closing triple-double-quote punctuator. Besides these
 * readonly children, it carries SqlSource, a write-once AstSource set after construction. The
 * serializer writes the three children and then SqlSource as custom data, and reads them back in
 * that order. Copy and the Builder can change only the body, while Replace can map all three
 * children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST;
public class PyLiteralSql : PyLitString
{
    public readonly PyPunctuator TripleDoubleQuote;
    public readonly PyLiteralString SqlUnit;
    public readonly PyPunctuator TripleDoubleQuote2;
    public const string NodeName = "LiteralSql";
    private static LiteralSqlFactory factory;
    private const long uniqueKey = 638924937392551040L;
    public override string GetName()
    {
        // Uses ToString of the body, whereas the other literal nodes call GetName on their child.
        return SqlUnit.ToString();
    }

    private AstSource sqlSource;
    public AstSource SqlSource
    {
        get
        {
            return sqlSource;
        }
        set
        {
            // Write-once: after a non-null source is stored, any further assignment throws
            // InvalidOperationException. Assigning null while it is still unset is allowed and
            // leaves it open for a later value.
            if (sqlSource != null)
            {
                throw new InvalidOperationException();
            }
            sqlSource = value;
        }
    }

    [ExcludeFromCodeCoverage]
    internal PyLiteralSql(PyPunctuator tripleDoubleQuote, PyLiteralString sqlUnit, PyPunctuator tripleDoubleQuote2)
        : this(MemberValidation(tripleDoubleQuote, sqlUnit, tripleDoubleQuote2) ? tripleDoubleQuote : null, sqlUnit, tripleDoubleQuote2, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator tripleDoubleQuote, PyLiteralString sqlUnit, PyPunctuator tripleDoubleQuote2)
    {
        // Checks members in declaration order and reports only the first missing one; for example,
        // with both quotes null, the exception names TripleDoubleQuote.
        string missing = tripleDoubleQuote is null ? "TripleDoubleQuote"
            : sqlUnit is null ? "SqlUnit"
            : tripleDoubleQuote2 is null ? "TripleDoubleQuote2"
            : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "PyLiteralSql must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected PyLiteralSql(PyPunctuator tripleDoubleQuote, PyLiteralString sqlUnit, PyPunctuator tripleDoubleQuote2, int __filler) : base(0)
    {
        TripleDoubleQuote = tripleDoubleQuote;
        SqlUnit = sqlUnit;
        TripleDoubleQuote2 = tripleDoubleQuote2;
    }

    [ExcludeFromCodeCoverage]
    internal PyLiteralSql(PyPunctuator tripleDoubleQuote, PyLiteralString sqlUnit, PyPunctuator tripleDoubleQuote2, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(tripleDoubleQuote, sqlUnit, tripleDoubleQuote2) ? tripleDoubleQuote : null, sqlUnit, tripleDoubleQuote2)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLiteralSql(ref LocationInfo locationInfo, PyPunctuator tripleDoubleQuote, PyLiteralString sqlUnit, PyPunctuator tripleDoubleQuote2) : base(ref locationInfo, false)
    {
        TripleDoubleQuote = tripleDoubleQuote;
        SqlUnit = sqlUnit;
        TripleDoubleQuote2 = tripleDoubleQuote2;
    }

    [ExcludeFromCodeCoverage]
    protected PyLiteralSql(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLiteralSql(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLiteralSql(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLiteralSql(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.LiteralSql;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slots follow source order: opening quote, body, closing quote, matching SlotCount of 3.
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)TripleDoubleQuote);
            case 1:
                return slot.Fill((Atom)SqlUnit);
            case 2:
                return slot.Fill((Atom)TripleDoubleQuote2);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<PyLiteralSql, Builder> Factory => factory ??= new LiteralSqlFactory();

    [ExcludeFromCodeCoverage]
    public PyLiteralSql Copy(PyLiteralString sqlUnit = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Both quote punctuators are always reused from this node; SqlSource is not passed to
        // CreateLiteralSql in this call.
        PyLiteralSql copy = PyEmit.Instance.CreateLiteralSql(TripleDoubleQuote, sqlUnit ?? SqlUnit, TripleDoubleQuote2);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Replace maps all three children, so a replacement context can change the quotes, which
        // Copy cannot.
        return PyEmit.Instance.CreateLiteralSql(ctx.Apply<PyPunctuator>(TripleDoubleQuote), ctx.Apply<PyLiteralString>(SqlUnit), ctx.Apply<PyPunctuator>(TripleDoubleQuote2));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyLiteralSql>
    {
        public override long Key => PyLiteralSql.uniqueKey;

        protected override void WriteChildren(PyLiteralSql node, SerializerContext ctx)
        {
            ctx.Write<PyPunctuator>(node.TripleDoubleQuote);
            ctx.Write<PyLiteralString>(node.SqlUnit);
            ctx.Write<PyPunctuator>(node.TripleDoubleQuote2);
            // Custom data is written after the children so that CreateObject can first build the
            // node from the three child reads and only then assign SqlSource.
            WriteCustomData(node, ctx);
        }

        protected override PyLiteralSql CreateObject(SerializerContext ctx)
        {
            PyLiteralSql node = new PyLiteralSql((PyPunctuator)ctx.Read(), (PyLiteralString)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            // The new node's sqlSource is still null at this point, so the write-once setter
            // accepts the value read, even if it is null.
            ReadCustomData(node, ctx);
            return node;
        }

        private static void WriteCustomData(PyLiteralSql node, SerializerContext ctx)
        {
            ctx.Write<AstSource>(node.SqlSource);
        }

        private static void ReadCustomData(PyLiteralSql node, SerializerContext ctx)
        {
            node.SqlSource = (AstSource)ctx.Read();
        }
    }

    [ExcludeFromCodeCoverage]
    private class LiteralSqlFactory : Factory<PyLiteralSql, Builder>
    {
        protected override PyLiteralSql CreateErrorNode(ref LocationInfo location)
        {
            return new PyLiteralSql(ref location);
        }

        protected override PyLiteralSql CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyLiteralSql(text);
        }

        public override Builder CreateBuilder(PyLiteralSql node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyLiteralSql>
    {
        /// <summary>
        /// The builder tracks only the body; the quote punctuators cannot be set here.
        /// </summary>
        private PyLiteralString sqlUnit;

        public Builder(PyLiteralSql origin = null) : base(origin)
        {
            if (origin is not null)
            {
                sqlUnit = origin.SqlUnit;
            }
        }

        public override int TypeId => PyConstants.LiteralSql;

        public PyLiteralString SqlUnit
        {
            get
            {
                return sqlUnit;
            }
            set
            {
                // Null is refused only without an Origin; with one, null makes Copy keep the
                // origin's body.
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException("value", "SqlUnit value can't be null.");
                }
                sqlUnit = value;
                SetModified();
            }
        }

        protected override PyLiteralSql BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(sqlUnit, CopyTrackerToken);
            }
            try
            {
                // The fresh-build path passes only the body and Comments. A null body surfaces as
                // ArgumentNullException and is rewrapped below as a missing-member error.
                return PyEmit.Instance.LiteralSql(sqlUnit, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
