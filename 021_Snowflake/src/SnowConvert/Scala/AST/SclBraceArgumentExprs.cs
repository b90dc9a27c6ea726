/*
 * Models a Scala argument list in braces as an immutable tree node. The node holds an opening
 * brace, an optional newline, an optional expression list, a second optional newline and a closing
 * brace. The public constructors check both braces for null before any field is set, while the
 * protected overloads used by the serializer and by error paths skip that check. The nested
 * Builder tracks only the three optional members and builds either by copying its origin or
 * through SclEmit. GetSlot, the serializer's write order and its read order all list the five
 * members in the same sequence, so a change to one must be made to all.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

/// <summary>
/// Scala Tree node that represents BraceArgumentExprs expression.
/// </summary>
public class SclBraceArgumentExprs : SclArgumentExprs
{
    public const string NodeName = "BraceArgumentExprs";
    public readonly SclPunctuator Lbrace;
    /// <summary>
    /// Optional punctuators on either side of Exprs; Copy and the Builder only ever set them to
    /// Punctuator.NewLine or to empty.
    /// </summary>
    public readonly Option<SclPunctuator> NewLine;
    public readonly Option<SclExprs> Exprs;
    public readonly Option<SclPunctuator> NewLine2;
    public readonly SclPunctuator Rbrace;
    /// <summary>
    /// Cached by the Factory property on first access.
    /// </summary>
    static Factory<SclBraceArgumentExprs, Builder> factory;



    /// <summary>
    /// Returns null when the braces hold no Exprs, otherwise only the first element of Exprs.Exprs,
    /// with any further expressions ignored; FirstOrDefault yields the default value if that list
    /// is empty.
    /// </summary>
    public SclExpr GetArgument()
    {
        if (!Exprs.HasValue)
        {
            return null;
        }

        return Exprs.Value.Exprs.FirstOrDefault();
    }
    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, so it throws before any field is
    /// assigned; the trailing 0 selects the unvalidated protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclBraceArgumentExprs(SclPunctuator lbrace, Option<SclPunctuator> newLine, Option<SclExprs> exprs, Option<SclPunctuator> newLine2, SclPunctuator rbrace)
        : this(MemberValidation(lbrace, rbrace) ? lbrace : default, newLine, exprs, newLine2, rbrace, 0) { }

    /// <summary>
    /// Checks lbrace first and then rbrace, throwing ArgumentNullException named after the first
    /// null one; the three Option members are not checked. It returns true only so it can sit in a
    /// conditional expression during constructor chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclPunctuator lbrace, SclPunctuator rbrace)
    {
        var parameterNotNull =
        lbrace == null ? nameof(Lbrace) :
        rbrace == null ? nameof(Rbrace) :
        default;
        if (parameterNotNull != default)
        {
            throw new System.ArgumentNullException(parameterNotNull, "SclBraceArgumentExprs must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns members with no null checks; the int parameter only gives this overload a signature
    /// distinct from the internal one, and the serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclBraceArgumentExprs(SclPunctuator lbrace, Option<SclPunctuator> newLine, Option<SclExprs> exprs, Option<SclPunctuator> newLine2, SclPunctuator rbrace, int __filler)
        : base(0)
    {
        Lbrace = lbrace;
        NewLine = newLine;
        Exprs = exprs;
        NewLine2 = newLine2;
        Rbrace = rbrace;
    }

    /// <summary>
    /// Applies the same brace validation but also carries the source location into the
    /// location-aware base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclBraceArgumentExprs(SclPunctuator lbrace, Option<SclPunctuator> newLine, Option<SclExprs> exprs, Option<SclPunctuator> newLine2, SclPunctuator rbrace, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lbrace, rbrace) ? lbrace : default, newLine, exprs, newLine2, rbrace) { }

    /// <summary>
    /// Passes false where the isError overload forwards its flag, so nodes built here are not error
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclBraceArgumentExprs(ref LocationInfo locationInfo, SclPunctuator lbrace, Option<SclPunctuator> newLine, Option<SclExprs> exprs, Option<SclPunctuator> newLine2, SclPunctuator rbrace)
        : base(ref locationInfo, false)
    {
        Lbrace = lbrace;
        NewLine = newLine;
        Exprs = exprs;
        NewLine2 = newLine2;
        Rbrace = rbrace;
    }

    [ExcludeFromCodeCoverage]
    protected SclBraceArgumentExprs(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SclBraceArgumentExprs(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Leaves every member unset and passes true as the error flag; NodeFactory uses this overload
    /// and the text overload to make error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclBraceArgumentExprs(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SclBraceArgumentExprs(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    override protected int AstType
    {
        get
        {
            {
                return SclConstants.BraceArgumentExprs;
            }
        }
    }

    /// <summary>
    /// Maps indices 0 to 4 to the members in source order, with the optional members filled through
    /// their Option. Any other index throws, so SlotCount must stay 5.
    /// </summary>
    [ExcludeFromCodeCoverage]
    override protected int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Lbrace);
            case 1:
                return NewLine.Fill(ref slot);
            case 2:
                return Exprs.Fill(ref slot);
            case 3:
                return NewLine2.Fill(ref slot);
            case 4:
                return slot.Fill(Rbrace);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    override protected int SlotCount
    {
        get
        {
            {
                return 5;
            }
        }
    }

    /// <summary>
    /// Creates a NodeFactory on first access and reuses it afterwards; it hides the base Factory
    /// with one typed for this node and its Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public static Factory<SclBraceArgumentExprs, Builder> Factory
    {

        get
        {
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
    }

    /// <summary>
    /// Each bool? argument has three cases: null keeps the current member, true inserts
    /// Punctuator.NewLine, and false clears it. A null exprs likewise keeps Exprs. For example,
    /// Copy(newLine: false) gives the same braces and Exprs with no NewLine. The braces are always
    /// reused, and the result is then passed to TrackCopy with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public SclBraceArgumentExprs Copy(bool? newLine = default, Option<SclExprs>? exprs = default, bool? newLine2 = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        var result = SclEmit.Instance.CreateBraceArgumentExprs(Lbrace,
                newLine.HasValue ? newLine.Value ? (Option<SclPunctuator>)(SclPunctuator)Punctuator.NewLine : (Option<SclPunctuator>)Option.Empty : NewLine,
                exprs.HasValue ? exprs.Value : Exprs,
                newLine2.HasValue ? newLine2.Value ? (Option<SclPunctuator>)(SclPunctuator)Punctuator.NewLine : (Option<SclPunctuator>)Option.Empty : NewLine2,
                Rbrace);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Rebuilds the node with ctx.Apply run on every member, braces included, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    override protected Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateBraceArgumentExprs(ctx.Apply(Lbrace),
                ctx.Apply(NewLine),
                ctx.Apply(Exprs),
                ctx.Apply(NewLine2),
                ctx.Apply(Rbrace));
    }

    /// <summary>
    /// Stores only the optional members; the braces are never held here, and BuildImpl passes none
    /// to SclEmit.BraceArgumentExprs when there is no origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<SclBraceArgumentExprs>
    {
        /// <summary>
        /// A null value means not set, which Copy treats as keeping the origin's member.
        /// </summary>
        bool? newLine;
        Member<SclExprs> exprs;
        bool? newLine2;
        public Builder(SclBraceArgumentExprs origin = default)
            : base(origin)
        {
            if (origin != null)
            {
                // Records true only when the origin had a newline; otherwise the field stays null,
                // so building keeps the origin's empty value.
                if (origin.NewLine.HasValue)
                {
                    newLine = origin.NewLine.HasValue;
                }
                if (origin.Exprs.HasValue)
                {
                    exprs.Value = origin.Exprs.Value;
                }
                if (origin.NewLine2.HasValue)
                {
                    newLine2 = origin.NewLine2.HasValue;
                }
            }
        }

        override public int TypeId
        {
            get
            {
                return SclConstants.BraceArgumentExprs;
            }
        }

        public bool? NewLine
        {

            get
            {
                {
                    return newLine;
                }
            }

            set
            {
                {
                    // Setting null restores the keep-as-is behaviour when building from an origin.
                    newLine = value;
                    SetModified();
                }
            }
        }

        public SclExprs Exprs
        {

            get
            {
                {
                    return exprs.Value;
                }
            }

            set
            {
                {
                    exprs.SetValue(value, this);
                }
            }
        }

        /// <summary>
        /// Stores a child builder in the exprs member; BuildImpl builds it and prefers its result
        /// over a directly set value.
        /// </summary>
        public TBuilder GetExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclExprs
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { return GetBuilder(factory, ref exprs); }

        public SclExprs.Builder GetExprsBuilder()
        { return GetExprsBuilder(SclExprs.Factory); }

        public void SetExprsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclExprs
        { exprs.SetBuilder(builder, this); }

        /// <summary>
        /// Exposes the exprs member by reference through a MemberProxy.
        /// </summary>
        public MemberProxy<SclExprs> GetExprsSlot()
        {
            {
                return CreateMemberProxy<SclBraceArgumentExprs.Builder, SclExprs>(this, _=> ref _.exprs);
            }
        }
        public bool? NewLine2
        {

            get
            {
                {
                    return newLine2;
                }
            }

            set
            {
                {
                    newLine2 = value;
                    SetModified();
                }
            }
        }
        /// <summary>
        /// With an origin, the tracked members go through Copy, so unset ones keep the origin's
        /// values and braces. Without one, a node is emitted from scratch with the builder's
        /// Comments. An ArgumentNullException from that path is rethrown through
        /// GetMissingMemberException.
        /// </summary>
        protected override SclBraceArgumentExprs BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(newLine, exprs.Builder?.Build() ?? exprs.Value, newLine2, CopyTrackerToken);
            }

            try
            {
                return SclEmit.Instance.BraceArgumentExprs(newLine, exprs.Builder?.Build() ?? exprs.Value, newLine2, Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    /// <summary>
    /// Supplies error nodes and builders behind the static Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclBraceArgumentExprs, Builder>
    {
        protected override SclBraceArgumentExprs CreateErrorNode(ref LocationInfo location)
        {
            return new SclBraceArgumentExprs(ref location);
        }

        protected override SclBraceArgumentExprs CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclBraceArgumentExprs(text);
        }

        public override Builder CreateBuilder(SclBraceArgumentExprs node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    new internal class Serializer : CompoundSerializer<SclBraceArgumentExprs>
    {
        /// <summary>
        /// Returns uniqueKey, which identifies this node type to the serialization framework.
        /// </summary>
        override public long Key
        {
            get
            {
                return uniqueKey;
            }
        }

        /// <summary>
        /// Writes the braces directly, while the optional members serialize themselves;
        /// CreateObject must read back in exactly this order.
        /// </summary>
        override protected void WriteChildren(SclBraceArgumentExprs node, SerializerContext ctx)
        {
            ctx.Write(node.Lbrace);
            node.NewLine.Serialize(ctx);
            node.Exprs.Serialize(ctx);
            node.NewLine2.Serialize(ctx);
            ctx.Write(node.Rbrace);
        }

        /// <summary>
        /// Uses the unvalidated filler constructor, so deserialized braces are not null-checked.
        /// </summary>
        override protected SclBraceArgumentExprs CreateObject(SerializerContext ctx)
        {
            return new SclBraceArgumentExprs((SclPunctuator)ctx.Read(), Option<SclPunctuator>.Read(ctx), Option<SclExprs>.Read(ctx), Option<SclPunctuator>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
        }
    }

    private const long uniqueKey = 637667152449337209L;
}
