/*
 * Represents an Oracle NOPARALLEL clause as an immutable syntax-tree node with one keyword child,
 * as a kind of OraParallelClause. OraEmit factory calls reach it through the internal
 * constructors, which check the keyword for null. The serializer and the nested builder also
 * create it, and error nodes built from a location or raw text leave the keyword null. Tree walks
 * see the child through GetSlot and SlotCount. Copy and Replace both build a new node through
 * OraEmit rather than changing this one.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

public class OraNoParallel : OraParallelClause
{
    /// <summary>
    /// The only child; it is non-null on every path that runs MemberValidation, but it stays null
    /// on error nodes.
    /// </summary>
    public readonly OraKeyword Noparallel;

    public const string NodeName = "NoParallel";

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key; each node type in these files uses its own value.
    /// </summary>
    private const long uniqueKey = 639276723778379314L;

    // Factory method: OraEmit.CreateNoParallel
    [ExcludeFromCodeCoverage]
    internal OraNoParallel(OraKeyword noparallel)
        : this(MemberValidation(noparallel) ? noparallel : null, 0)
    {
    }

    /// <summary>
    /// Called inside the constructor initializer, so the null check runs before the base
    /// constructor. It either throws or returns true, so the conditional that calls it always
    /// passes the argument through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword noparallel)
    {
        var memberName = noparallel is null ? "Noparallel" : null;

        if (memberName is not null)
        {
            throw new ArgumentNullException(memberName, "OraNoParallel must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Constructor without checks. The int parameter only tells this overload apart from the
    /// internal one. The serializer calls it directly, so deserialized input skips
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraNoParallel(OraKeyword noparallel, int __filler)
        : base(0)
    {
        Noparallel = noparallel;
    }

    // Factory method: OraEmit.CreateNoParallel
    [ExcludeFromCodeCoverage]
    internal OraNoParallel(OraKeyword noparallel, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(noparallel) ? noparallel : null)
    {
    }

    /// <summary>
    /// Counterpart that takes a location; passing false to the base marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraNoParallel(ref LocationInfo locationInfo, OraKeyword noparallel)
        : base(ref locationInfo, false)
    {
        Noparallel = noparallel;
    }

    [ExcludeFromCodeCoverage]
    protected OraNoParallel(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraNoParallel(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node at a location: passing true flags it as an error, and Noparallel stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraNoParallel(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraNoParallel(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.NoParallel;

    /// <summary>
    /// Slot 0 is the keyword and any other index throws, which matches SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill(Noparallel);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<OraNoParallel, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Builds a new node through OraEmit with the same keyword, then records it with TrackCopy; a
    /// null token source is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraNoParallel Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateNoParallel(Noparallel);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Runs the child through ctx.Apply and emits a new node; this node is left unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateNoParallel(ctx.Apply<OraKeyword>(Noparallel));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraNoParallel, Builder>
    {
        protected override OraNoParallel CreateErrorNode(ref LocationInfo location)
        {
            return new OraNoParallel(ref location);
        }

        protected override OraNoParallel CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraNoParallel(text);
        }

        public override Builder CreateBuilder(OraNoParallel node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraNoParallel>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the single child; CreateObject reads it back at the same position, so the two
        /// must change together.
        /// </summary>
        protected override void WriteChildren(OraNoParallel node, SerializerContext ctx)
        {
            ctx.Write(node.Noparallel);
        }

        protected override OraNoParallel CreateObject(SerializerContext ctx)
        {
            return new OraNoParallel((OraKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraNoParallel>
    {
        public Builder(OraNoParallel origin = null)
            : base(origin)
        {
        }

        public override int TypeId => OraConstants.NoParallel;

        /// <summary>
        /// With an origin, the builder only copies it. Otherwise it emits a new node from the
        /// builder's comments, and an ArgumentNullException is turned into the builder's
        /// missing-member exception.
        /// </summary>
        protected override OraNoParallel BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(CopyTrackerToken);
            }

            try
            {
                return OraEmit.Instance.NoParallel(Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
