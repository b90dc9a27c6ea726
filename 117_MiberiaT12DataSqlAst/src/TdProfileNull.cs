/*
 * Represents a profile value made of a single SQL keyword, stored in the readonly Null field and
 * exposed as the node's only slot. The structure mirrors TdProfileIdent: validating constructors
 * reject a null keyword, the __filler constructor skips that check for deserialization, and new
 * nodes are created through TdEmit.Instance. Unlike the identifier node, neither Copy nor Builder
 * offers a way to replace the keyword, so a copy carries the same keyword as its source.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

[ExcludeFromCodeCoverage]
public class TdProfileNull : TdProfileValue
{
    public const string NodeName = "ProfileNull";

    public readonly SqlKeyword Null;

    internal TdProfileNull(SqlKeyword @null) : this(MemberValidation(@null) ? @null : null, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @null)
    {
        if (@null == null) throw new ArgumentNullException("Null", "TdProfileNull must not contain null members.");
        return true;
    }

    protected TdProfileNull(SqlKeyword @null, int __filler) : base(0)
    {
        Null = @null;
    }

    internal TdProfileNull(SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null) ? @null : null) { }

    protected TdProfileNull(ref LocationInfo locationInfo, SqlKeyword @null) : base(ref locationInfo, false)
    {
        Null = @null;
    }

    protected TdProfileNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal TdProfileNull(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdProfileNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdProfileNull(PlainAtom node) : base(node) { }

    /* Class Node - Begin */

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ProfileNull;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the keyword, and with SlotCount of 1 any other index throws.
        if (index == 0) return slot.Fill(Null);
        throw new System.ArgumentException("Index out of bounds");
    }
    /* Class Node - End */

    /* AbstractAstNode - Begin */

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /* AbstractAstNode - End */

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TdProfileNull, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdProfileNull, Builder>
    {
        protected override TdProfileNull CreateErrorNode(ref LocationInfo location) => new TdProfileNull(ref location);
        protected override TdProfileNull CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new TdProfileNull(text);
        public override Builder CreateBuilder(TdProfileNull node) => new Builder(node);
    }

    private const long uniqueKey = 639276723624434670L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdProfileNull>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(TdProfileNull node, SerializerContext ctx)
        {
            ctx.Write(node.Null);
        }

        /// <summary>
        /// Reads back the one child written by WriteChildren and casts it to SqlKeyword without
        /// running MemberValidation.
        /// </summary>
        protected override TdProfileNull CreateObject(SerializerContext ctx) => new TdProfileNull((SqlKeyword)ctx.Read(), 0);

    }

    [ExcludeFromCodeCoverage]
    public TdProfileNull Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The keyword is always reused. The only copy option is the tracker token source.
        var node = TdEmit.Instance.CreateProfileNull(Null);
        TrackCopy(node, trackerTokenSource);
        return node;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateProfileNull(
        ctx.Apply(Null)
    );

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdProfileNull>
    {
        /// <summary>
        /// No members are seeded from the origin because this builder exposes no member to edit.
        /// </summary>
        public Builder(TdProfileNull origin = null) : base(origin)
        {
        }

        public override int TypeId => TdConstants.ProfileNull;


        protected override TdProfileNull BuildImpl()
        {
            // With an origin, the result is Origin.Copy, which receives only the tracker token.
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try
            {
                // Without an origin, the builder passes only its Comments to ProfileNull, with no
                // keyword argument.
                return TdEmit.Instance.ProfileNull(
                    comments: this.Comments
                );
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
