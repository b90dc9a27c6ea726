/*
 * Models an Oracle USING INDEX clause as an immutable syntax-tree node with two required keywords
 * and an optional index element. The internal constructors, reached through OraEmit, reject null
 * keywords before any field is set, while the error constructors leave every member unset. Tree
 * walks visit three slots in the order Using, Index, IndexElement, and the serializer writes and
 * reads the children in that same order. The nested builder tracks only the optional element; when
 * it copies an origin node, the keywords come from that origin.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

public class OraUsingIndexClause : OraCompound
{
    public readonly SqlKeyword Using;

    public readonly SqlKeyword Index;

    /// <summary>
    /// Optional child; it may be empty, and it is the only member the builder can change.
    /// </summary>
    public readonly Option<OraUsingIndexElement> IndexElement;

    public const string NodeName = "UsingIndexClause";

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key; it differs from the keys of the other node types here.
    /// </summary>
    private const long uniqueKey = 639276723778371756L;

    // Factory method: OraEmit.CreateUsingIndexClause
    [ExcludeFromCodeCoverage]
    internal OraUsingIndexClause(SqlKeyword @using, SqlKeyword index, Option<OraUsingIndexElement> indexElement)
        : this(MemberValidation(@using, index) ? @using : null, index, indexElement, 0)
    {
    }

    /// <summary>
    /// Reports the first null member it finds and checks Using before Index, so with both null the
    /// exception names "Using". It returns true or throws, so the caller's conditional never puts
    /// null in place of the argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @using, SqlKeyword index)
    {
        var memberName = @using is null ? "Using" : index is null ? "Index" : null;

        if (memberName is not null)
        {
            throw new ArgumentNullException(memberName, "OraUsingIndexClause must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Constructor without checks, used by the serializer; the int parameter only selects this
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUsingIndexClause(SqlKeyword @using, SqlKeyword index, Option<OraUsingIndexElement> indexElement, int __filler)
        : base(0)
    {
        Using = @using;
        Index = index;
        IndexElement = indexElement;
    }

    // Factory method: OraEmit.CreateUsingIndexClause
    [ExcludeFromCodeCoverage]
    internal OraUsingIndexClause(SqlKeyword @using, SqlKeyword index, Option<OraUsingIndexElement> indexElement, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@using, index) ? @using : null, index, indexElement)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexClause(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword index, Option<OraUsingIndexElement> indexElement)
        : base(ref locationInfo, false)
    {
        Using = @using;
        Index = index;
        IndexElement = indexElement;
    }

    /// <summary>
    /// Passes isError on to the base and leaves all three members unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUsingIndexClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraUsingIndexClause(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraUsingIndexClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingIndexClause(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.UsingIndexClause;

    /// <summary>
    /// Slots 0 and 1 hold the keywords, and slot 2 holds the optional element, which fills the slot
    /// through its own Fill. Any index outside 0 to 2 throws, which matches SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Using);
            case 1: return slot.Fill(Index);
            case 2: return IndexElement.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<OraUsingIndexClause, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null indexElement keeps this node's element, while any supplied option, even an empty one,
    /// replaces it, because the nullable's HasValue is true. Example: Copy() keeps IndexElement and
    /// Copy(opt) uses opt. The keywords are always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraUsingIndexClause Copy(Option<OraUsingIndexElement>? indexElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateUsingIndexClause(Using, Index, indexElement.HasValue ? indexElement.Value : IndexElement);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, the optional one included, goes through ctx.Apply before a new node is
        // emitted.
        return OraEmit.Instance.CreateUsingIndexClause(ctx.Apply<SqlKeyword>(Using), ctx.Apply<SqlKeyword>(Index), ctx.Apply<OraUsingIndexElement>(IndexElement));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraUsingIndexClause, Builder>
    {
        protected override OraUsingIndexClause CreateErrorNode(ref LocationInfo location)
        {
            return new OraUsingIndexClause(ref location);
        }

        protected override OraUsingIndexClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraUsingIndexClause(text);
        }

        public override Builder CreateBuilder(OraUsingIndexClause node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraUsingIndexClause>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match CreateObject: Using, then Index, then the option.
        /// </summary>
        protected override void WriteChildren(OraUsingIndexClause node, SerializerContext ctx)
        {
            ctx.Write(node.Using);
            ctx.Write(node.Index);
            node.IndexElement.Serialize(ctx);
        }

        protected override OraUsingIndexClause CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the two Read calls return Using and then
            // Index, in the order they were written.
            return new OraUsingIndexClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraUsingIndexElement>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraUsingIndexClause>
    {
        /// <summary>
        /// Holds the element either as a direct value or as a child builder; it stays empty when
        /// the origin has no element.
        /// </summary>
        private Member<OraUsingIndexElement> indexElement;

        public Builder(OraUsingIndexClause origin = null)
            : base(origin)
        {
            // Copies the origin's element into the member only when the origin's option has a
            // value; otherwise the member stays empty.
            if (origin is not null)
            {

                if (origin.IndexElement.HasValue)
                {
                    indexElement.Value = origin.IndexElement.Value;
                }

            }
        }

        public override int TypeId => OraConstants.UsingIndexClause;

        public OraUsingIndexElement IndexElement
        {
            get => indexElement.Value;

            set => indexElement.SetValue(value, this);
        }

        public TBuilder GetIndexElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraUsingIndexElement
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref indexElement);
        }

        public void SetIndexElementBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraUsingIndexElement
        {
            indexElement.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the field by reference through the static accessor, so edits made
        /// through it land in this builder's member.
        /// </summary>
        public MemberProxy<OraUsingIndexElement> GetIndexElementSlot() =>
            CreateMemberProxy(this, static builder => ref builder.indexElement);

        /// <summary>
        /// A child builder's result wins over a direct value. With an origin, the result is wrapped
        /// in an explicit option, so Copy replaces the origin's element instead of keeping it.
        /// Without an origin, a new clause is emitted with the builder's comments, and a missing
        /// argument comes out as the builder's missing-member exception.
        /// </summary>
        protected override OraUsingIndexClause BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(Zenletia.Common.AST.Option.New(indexElement.Builder?.Build() ?? indexElement.Value), CopyTrackerToken);
            }

            try
            {
                return OraEmit.Instance.UsingIndexClause(indexElement.Builder?.Build() ?? indexElement.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
