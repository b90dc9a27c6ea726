/*
 * Represents an Oracle prefix compression clause as an immutable AST node with a required compress
 * keyword and an optional integer literal. It follows the same pattern as the other concrete
 * nodes: validating internal constructors, Copy and Replace through OraEmit, and a positional
 * Serializer. Its Builder either copies its Origin or emits a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraPrefixCompressionCompress : OraPrefixCompression
{
    /// <summary>
    /// Required keyword. Copy never replaces it, and the Builder has no member for it.
    /// </summary>
    public readonly OraKeyword Compress;

    /// <summary>
    /// Optional literal; an empty Option means no integer follows the keyword.
    /// </summary>
    public readonly Option<SqlLiteral> Integer;

    public const string NodeName = "PrefixCompressionCompress";

    #region Factory

    private static NodeFactory factory;

    private const long uniqueKey = 639276723778778552L;

    [ExcludeFromCodeCoverage]
    internal OraPrefixCompressionCompress(OraKeyword compress, Option<SqlLiteral> integer)
        : this(MemberValidation(compress) ? compress : null, integer, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword compress)
    {
        // Compress is the only checked member; the Integer option is never validated.
        var paramName = compress == null ? "Compress" : null;
        if (paramName != null)
        {
            throw new ArgumentNullException(paramName, "OraPrefixCompressionCompress must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The __filler parameter only separates this unvalidated constructor from the validating one.
    /// The Serializer calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPrefixCompressionCompress(OraKeyword compress, Option<SqlLiteral> integer, int __filler)
        : base(0)
    {
        this.Compress = compress;
        this.Integer = integer;
    }

    [ExcludeFromCodeCoverage]
    internal OraPrefixCompressionCompress(OraKeyword compress, Option<SqlLiteral> integer, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(compress) ? compress : null, integer)
    {
    }

    /// <summary>
    /// Location-carrying unvalidated form. It passes isError false because the members are present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPrefixCompressionCompress(ref LocationInfo locationInfo, OraKeyword compress, Option<SqlLiteral> integer)
        : base(ref locationInfo, false)
    {
        this.Compress = compress;
        this.Integer = integer;
    }

    [ExcludeFromCodeCoverage]
    protected OraPrefixCompressionCompress(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPrefixCompressionCompress(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node with a location only. Its members stay unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPrefixCompressionCompress(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPrefixCompressionCompress(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OraConstants.PrefixCompressionCompress;
        }
    }

    /// <summary>
    /// Slot 0 is the keyword and slot 1 the optional integer. Any other index throws, which matches
    /// SlotCount 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case  0: return slot.Fill(this.Compress);
            case  1: return this.Integer.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraPrefixCompressionCompress, Builder> Factory
    {
        get { return factory ??= new NodeFactory(); }
    }

    /// <summary>
    /// A null argument keeps the current Integer, while a supplied Option without a value clears
    /// it. Compress is always carried over, and the copy is registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPrefixCompressionCompress Copy(Option<SqlLiteral>? integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var newNode = OraEmit.Instance.CreatePrefixCompressionCompress(this.Compress, integer.HasValue ? integer.Value : this.Integer);

        base.TrackCopy(newNode, trackerTokenSource);

        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both members pass through the replacer context before a new node is emitted.
        return OraEmit.Instance.CreatePrefixCompressionCompress(ctx.Apply(this.Compress), ctx.Apply(this.Integer));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPrefixCompressionCompress, Builder>
    {
        protected override OraPrefixCompressionCompress CreateErrorNode(ref LocationInfo location)
        {
            return new OraPrefixCompressionCompress(ref location);
        }

        protected override OraPrefixCompressionCompress CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPrefixCompressionCompress(text);
        }

        public override Builder CreateBuilder(OraPrefixCompressionCompress node)
        {
            return new Builder(node);
        }
    }
    #endregion
    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPrefixCompressionCompress>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Writes the keyword, then the option. CreateObject reads them back positionally in the
        /// same order, so the two must stay aligned.
        /// </summary>
        protected override void WriteChildren(OraPrefixCompressionCompress node, SerializerContext ctx)
        {
            ctx.Write(node.Compress);
            node.Integer.Serialize(ctx);
        }

        protected override OraPrefixCompressionCompress CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so no null validation runs on deserialized data.
            return new OraPrefixCompressionCompress((OraKeyword) ctx.Read(), Option<SqlLiteral>.Read(ctx), 0);
        }
    }
    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPrefixCompressionCompress>
    {
        /// <summary>
        /// Stays null unless the origin has an integer.
        /// </summary>
        private SqlLiteral integer;

        public Builder(OraPrefixCompressionCompress origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.Integer.HasValue)
                {
                    this.integer = origin.Integer.Value;
                }
            }
        }

        public override int TypeId
        {
            get { return OraConstants.PrefixCompressionCompress; }
        }

        public SqlLiteral Integer
        {
            get { return this.integer; }
            // Accepts null, since the member is optional.
            set { this.integer = value; this.SetModified(); }
        }

        /// <summary>
        /// With an Origin, Copy receives the builder's stored literal, so Integer comes from the
        /// builder while Compress and copy tracking come from the origin. Without an Origin,
        /// OraEmit builds the node, and an ArgumentNullException is turned into the builder's
        /// missing-member exception.
        /// </summary>
        protected override OraPrefixCompressionCompress BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(this.integer, this.CopyTrackerToken);
            }
            try
            {
                return OraEmit.Instance.PrefixCompressionCompress(this.integer, this.Comments);
            }
            catch (ArgumentNullException ane)
            {
                throw this.GetMissingMemberException(ane);
            }
        }
    }
    #endregion
}
