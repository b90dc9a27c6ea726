/*
 * Models a TOP set quantifier as an immutable AST node with three children in a fixed order: the
 * TOP keyword, a TdTopSetValue and an optional PERCENT keyword. The internal constructors reject a
 * null keyword or value. The serializer and error-node paths use protected constructors that skip
 * that check. GetSlot, Replace, Copy and the serializer all visit the children in the same Top,
 * Value, Percent order. Edits go through a Builder, which keeps only the value and a three-state
 * percent flag and turns them back into a node through Copy or TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Represents a top set quantifier.
/// </summary>
/// <parameter name="Value">
/// Value
/// </parameter>
/// <parameter name="Percent">
/// Percent OPTIONAL
/// </parameter>
[Category("Query")]
[GrammarElement("TOP")]
public class TdTopSetQuantifier : SqlSetQuantifier, IT12DataAst
{
    /// <summary>
    /// Copy and the builder's origin path carry this keyword over unchanged, since neither lets it
    /// be set.
    /// </summary>
    public readonly TdKeyword Top;
    public readonly TdTopSetValue Value;
    /// <summary>
    /// Empty when the quantifier has no PERCENT keyword.
    /// </summary>
    public readonly Option<SqlKeyword> Percent;
    public const string NodeName = "TopSetQuantifier";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to identify this node type when serializing.
    /// </summary>
    private const long uniqueKey = 639276723624317983L;

    /// <summary>
    /// Returns an empty string whatever the children hold; the keyword and value are exposed only
    /// as child slots.
    /// </summary>
    public override string GetSetQuantifierText() 
    {
        return String.Empty;
    }

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, so a null top or value throws
    /// before any base constructor runs. When validation returns true, the conditional passes top
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdTopSetQuantifier(TdKeyword top, TdTopSetValue value, Option<SqlKeyword> percent)
        : this(MemberValidation(top, value) ? top : null, value, percent, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword top, TdTopSetValue value)
    {
        // Top is checked before Value, so only the first missing member is reported: with both
        // null the exception names "Top".
        string missing = top is null ? "Top" : value is null ? "Value" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "TdTopSetQuantifier must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Performs no null check and ignores __filler; the serializer rebuilds nodes through this
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTopSetQuantifier(TdKeyword top, TdTopSetValue value, Option<SqlKeyword> percent, int __filler) : base(0)
    {
        _ = InitToken;
        Top = top;
        Value = value;
        Percent = percent;
    }

    /// <summary>
    /// Validates the same way as the first internal constructor, then also keeps the source
    /// location and passes false as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdTopSetQuantifier(TdKeyword top, TdTopSetValue value, Option<SqlKeyword> percent, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(top, value) ? top : null, value, percent)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetQuantifier(ref LocationInfo locationInfo, TdKeyword top, TdTopSetValue value, Option<SqlKeyword> percent)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Top = top;
        Value = value;
        Percent = percent;
    }

    /// <summary>
    /// This and the next three constructors set none of the children, so Top and Value stay null;
    /// NodeFactory uses the location and text forms to make error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTopSetQuantifier(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdTopSetQuantifier(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdTopSetQuantifier(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetQuantifier(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.TopSetQuantifier;

    /// <summary>
    /// Slot 0 is Top, 1 is Value and 2 is Percent, matching SlotCount of 3; any other index throws
    /// ArgumentException. Percent fills its slot through Option.Fill, which covers the empty case.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)Top);
            case 1:
                return slot.Fill((ICompound)Value);
            case 2:
                return Percent.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdTopSetQuantifier, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null value keeps the current Value, and Top is always reused. Percent is three-state: null
    /// keeps Percent as it is, true sets the Percent keyword, and false removes it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdTopSetQuantifier Copy(TdTopSetValue value = null, bool? percent = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // For example, Copy(percent: false) on TOP 10 PERCENT gives TOP 10 with Percent empty,
        // while Copy() keeps PERCENT.
        Option<SqlKeyword> newPercent = percent.HasValue
            ? (percent.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Percent : Option.Empty)
            : Percent;
        TdTopSetQuantifier copy = TdEmit.Instance.CreateTopSetQuantifier(Top, value ?? Value, newPercent);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer to every child in slot order, including Top, which Copy cannot change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateTopSetQuantifier(ctx.Apply<TdKeyword>(Top), ctx.Apply<TdTopSetValue>(Value), ctx.Apply<SqlKeyword>(Percent));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    /// <summary>
    /// Reading TdLanguageServices.InitToken makes that type initialize before this node type is
    /// first used.
    /// </summary>
    static TdTopSetQuantifier()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Supplies error nodes built from a location or from raw text, and builders seeded from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdTopSetQuantifier, Builder>
    {
        protected override TdTopSetQuantifier CreateErrorNode(ref LocationInfo location)
        {
            return new TdTopSetQuantifier(ref location);
        }

        protected override TdTopSetQuantifier CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdTopSetQuantifier(text);
        }

        public override Builder CreateBuilder(TdTopSetQuantifier node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate for MEF composition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdTopSetQuantifier>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// CreateObject must read the children in exactly this order, because it casts each item it
        /// reads to the type expected at that position.
        /// </summary>
        protected override void WriteChildren(TdTopSetQuantifier node, SerializerContext ctx)
        {
            ctx.Write<TdKeyword>(node.Top);
            ctx.Write<TdTopSetValue>(node.Value);
            node.Percent.Serialize(ctx);
        }

        protected override TdTopSetQuantifier CreateObject(SerializerContext ctx)
        {
            // Goes through the __filler constructor, which skips the null checks of the internal
            // constructors.
            return new TdTopSetQuantifier((TdKeyword)ctx.Read(), (TdTopSetValue)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Mutable counterpart that holds the value, either as a node or as a nested builder, plus the
    /// percent flag; Top cannot be edited here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdTopSetQuantifier>
    {
        private BaseBuilder.Member<TdTopSetValue> value;
        /// <summary>
        /// Null means keep the origin's Percent; true or false ask for PERCENT to be added or
        /// removed at build time.
        /// </summary>
        private bool? percent;

        public Builder(TdTopSetQuantifier origin = null) : base(origin)
        {
            if (origin is not null)
            {
                value.Value = origin.Value;
                // Only an origin that has PERCENT sets the flag, always to true. Otherwise the
                // flag stays null, and Copy then keeps the empty Percent, which is the same result
                // as false.
                if (origin.Percent.HasValue)
                {
                    percent = origin.Percent.HasValue;
                }
            }
        }

        public override int TypeId => TdConstants.TopSetQuantifier;

        public TdTopSetValue Value
        {
            get => value.Value;
            // Null is refused here; a value that was never set shows up later, when BuildImpl
            // runs.
            set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
        }

        /// <summary>
        /// Passes the value member by reference, together with factory, to the base GetBuilder, so
        /// the returned nested builder is tied to this builder's value.
        /// </summary>
        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdTopSetValue
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdTopSetValue, TNode, TBuilder>(factory, ref value);
        }

        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTopSetValue
        {
            value.SetBuilder((IAstBuilder<TdTopSetValue>)builder, this);
        }

        /// <summary>
        /// The lambda returns the value member by reference, so the proxy reads and writes this
        /// builder's own field.
        /// </summary>
        public MemberProxy<TdTopSetValue> GetValueSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TdTopSetValue>(this, (Builder builder) => ref builder.value);
        }

        /// <summary>
        /// Unlike Value, the setter accepts null, which means keep the origin's Percent; every set
        /// marks the builder as modified.
        /// </summary>
        public bool? Percent
        {
            get => percent;
            set
            {
                percent = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an origin, the node comes from Copy, which keeps Top and takes the current value
        /// and flag. Without one, TdEmit builds a new node from the value, flag and Comments. An
        /// ArgumentNullException from a missing member is rethrown as the builder's missing-member
        /// exception.
        /// </summary>
        protected override TdTopSetQuantifier BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(value.GetValue(), percent, CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.TopSetQuantifier(value.GetValue(), percent, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
