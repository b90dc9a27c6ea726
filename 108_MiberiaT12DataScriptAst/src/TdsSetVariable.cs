/*
 * Represents one SET assignment in the script tree as an immutable node with five ordered
 * children: an optional point operator, an optional SET keyword, the variable identifier, an
 * optional TO keyword and the value expression. GetSlot, the nested Serializer (both when writing
 * and when reading) and Replace all use this same order, so they must change together. The nested
 * Builder either edits an existing node or assembles a new one. For an existing node it produces
 * its result through Copy; otherwise it goes through TdsEmit. The nested NodeFactory creates
 * builders and error nodes and is reached through the lazily created Factory property.
 */
namespace Miberia.T12Data.Script.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

[GrammarElement("SET", true)]
public class TdsSetVariable :
    TdsStatWithSet,
    IBteqAst,
    IDynamicCategory
{
    /// <summary>
    /// Gets the name of the set variable.
    /// </summary>
    public readonly TdsIdent Name;

    /// <summary>
    /// Gets the 'TO'-keyword (optional).
    /// </summary>
    public readonly Option<TdsKeyword> To;
    
    /// <summary>
    /// Gets the value of the set variable.
    /// </summary>
    public readonly TdsExpr Value;

    /// <summary>
    /// Node name.
    /// </summary>
    public const string NodeName = "SetVariable";

    /// <summary>
    /// Gets the language category for the current element using the provided elements context.
    /// </summary>
    /// <param name="elementsContext">The context that contains the elements used to determine the language category. This parameter cannot
    /// be null.</param>
    /// <returns>A string that represents the language category associated with the specified elements context. The value may
    /// vary depending on the content and configuration of the provided context.</returns>
    public string GetCategory(IElementsContext elementsContext)
    {
        // The category comes only from the passed context; this node's Name, To and Value play no
        // part in it.
        return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
    }

    /// <summary>
    /// Runs inside the constructor chain, where no statement can come before the base call. It
    /// throws ArgumentNullException for a missing name or value, and otherwise returns true so the
    /// conditional passes point through unchanged. Name is checked first, so when both are null the
    /// exception names Name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsIdent name, TdsExpr value)
    {
        string member = name == null ? nameof(Name) : value == null ? nameof(Value) : null;

        if (member is not null)
        {
            throw new ArgumentNullException(member, $"{nameof(TdsSetVariable)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The trailing 0 selects the protected overload that takes the int filler, which has the same
    /// first five parameters; this entry validates first, while that overload does not validate at
    /// all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSetVariable(Option<TdsOperator> point, Option<TdsKeyword> set, TdsIdent name, Option<TdsKeyword> to, TdsExpr value) : this(MemberValidation(name, value) ? point : default, set, name, to, value, 0) { }

    /// <summary>
    /// Same validation as the overload above, but the node also records the given source location
    /// through the location-aware base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSetVariable(Option<TdsOperator> point, Option<TdsKeyword> set, TdsIdent name, Option<TdsKeyword> to, TdsExpr value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, value) ? point : default, set, name, to, value) { }

    /// <summary>
    /// Stores the children without any null check; the Serializer calls this overload directly when
    /// rebuilding a node from stored data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSetVariable(
        Option<TdsOperator> point,
        Option<TdsKeyword> set,
        TdsIdent name,
        Option<TdsKeyword> to,
        TdsExpr value,
        int __filler)
        : base(point, set, 0)
    {
        this.Name = name;
        this.To = to;
        this.Value = value;
    }

    [ExcludeFromCodeCoverage]
    protected TdsSetVariable(
        ref LocationInfo locationInfo,
        Option<TdsOperator> point,
        Option<TdsKeyword> set,
        TdsIdent name,
        Option<TdsKeyword> to,
        TdsExpr value)
        : base(ref locationInfo, point, set)
    {
        this.Name = name;
        this.To = to;
        this.Value = value;
    }

    /// <summary>
    /// This and the following error-style constructors leave Name, To and Value unset; the base
    /// records whether the node is an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSetVariable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by NodeFactory for the text form of CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsSetVariable(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always flags the node as an error; NodeFactory uses it for the location form of
    /// CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsSetVariable(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsSetVariable(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return TdsConstants.SetVariable;
        }
    }

    /// <summary>
    /// Exposes children by position 0 to 4 in source order. Optional children fill the slot through
    /// their Option, required ones directly. Any other index throws, so SlotCount must stay at 5 to
    /// match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return this.Point.Fill(ref slot);
            case 1:
                return this.Set.Fill(ref slot);
            case 2:
                return slot.Fill(this.Name);
            case 3:
                return this.To.Fill(ref slot);
            case 4:
                return slot.Fill(this.Value);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 5;
        }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsSetVariable, Builder>
    {
        protected override TdsSetVariable CreateErrorNode(ref LocationInfo location)
        {
            return new TdsSetVariable(ref location);
        }

        protected override TdsSetVariable CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
        {
            return new TdsSetVariable(text);
        }

        public override Builder CreateBuilder(TdsSetVariable node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Registered for composition as an ISerializerDelegate; its Key ties stored data to this node
    /// type through uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsSetVariable>
    {
        public override long Key
        {
            get
            {
                return TdsSetVariable.uniqueKey; 
            }
        }
        
        /// <summary>
        /// Writes the children in slot order; CreateObject reads them back in exactly this order,
        /// so the two must stay in step.
        /// </summary>
        protected override void WriteChildren(TdsSetVariable node, SerializerContext ctx)
        {
            node.Point.Serialize(ctx);
            node.Set.Serialize(ctx);
            ctx.Write(node.Name);
            node.To.Serialize(ctx);
            ctx.Write(node.Value);
        }

        /// <summary>
        /// Passes the filler 0 to reach the unvalidated protected constructor, so a null Name or
        /// Value in stored data is not rejected here.
        /// </summary>
        protected override TdsSetVariable CreateObject(SerializerContext ctx)
        {
            return new TdsSetVariable(
                Option<TdsOperator>.Read(ctx),
                Option<TdsKeyword>.Read(ctx),
                (TdsIdent)ctx.Read(),
                Option<TdsKeyword>.Read(ctx),
                (TdsExpr)ctx.Read(),
                0);
        }
    }

    private static NodeFactory factory;

    private const long uniqueKey = 639276723738769067L;

    /// <summary>
    /// Keeps point, set and to as three-state flags rather than tokens: null keeps what the origin
    /// node has, true emits the token, and false drops it. This matches the meaning of the same
    /// arguments in Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSetVariable>
    {
        private System.Nullable<bool> point;
        private System.Nullable<bool> @set;
        private TdsIdent name;
        private System.Nullable<bool> to;
        private Member<TdsExpr> value;

        public Builder(TdsSetVariable origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // Only a present token is recorded as true. An absent one leaves the flag null,
                // which Copy treats as keeping the origin's empty value, so the outcome is the
                // same.
                if (origin.Point.HasValue)
                {
                    this.point = new System.Nullable<bool>(origin.Point.HasValue);
                }
                
                if (origin.Set.HasValue)
                {
                    this.@set = new System.Nullable<bool>(origin.Set.HasValue);
                }
                
                this.name = origin.Name;
                
                if (origin.To.HasValue)
                {
                    this.to = new System.Nullable<bool>(origin.To.HasValue);
                }
                
                // The value is taken from origin directly, with no nested builder attached.
                this.value.Value = origin.Value;
            }
        }

        public override int TypeId
        {
            get
            {
                return TdsConstants.SetVariable;
            }
        }

        public System.Nullable<bool> Point
        {
            get { return this.point; }
            set
            {
                this.point = value;
                SetModified();
            }
        }

        public System.Nullable<bool> Set
        {
            get { return this.@set; }
            set
            {
                this.@set = value;
                SetModified();
            }
        }

        public TdsIdent Name
        {
            get { return this.name; }
            set
            {
                // Null is accepted when editing an existing node, because Copy then falls back to
                // the origin's Name; only a builder without an origin rejects it.
                if (this.Origin == null && value == null)
                    throw new System.ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null.");
                this.name = value;
                SetModified();
            }
        }

        public System.Nullable<bool> To
        {
            get { return this.to; }
            set
            {
                this.to = value;
                SetModified();
            }
        }

        public TdsExpr Value
        {
            get
            {
                return this.value.Value;
            }
            set
            {
                // Unlike Name, Value rejects null even when an origin exists.
                this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Value)} value can't be null."), this);
            }
        }

        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<TdsExpr, TNode, TBuilder>(factory, ref this.value);
        }

        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdsExpr
        {
            this.value.SetBuilder(builder, this);
        }

        public MemberProxy<TdsExpr> GetValueSlot()
        {
            return CreateMemberProxy(this, static (builder) => ref builder.value);
        }

        protected override TdsSetVariable BuildImpl()
        {
            // With an origin, flags left null and a null name or value fall back to the origin's
            // children inside Copy.
            if (this.Origin != null)
            {
                return this.Origin
                    .Copy(point, @set, name, to, value.GetValue(), CopyTrackerToken);
            }

            try
            {
                // Without an origin the node is built from scratch. An ArgumentNullException
                // raised by TdsEmit is rethrown as a missing-member error for this builder.
                return TdsEmit.Instance.SetVariable(name, value.GetValue(), point, @set, to, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }

    /// <summary>
    /// Created on first access and then cached in the static factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Factory<TdsSetVariable, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Lets base-class copy paths change point and set, while Name, To and Value are carried over
    /// through Copy's null defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithSet CopyStatWithSet(System.Nullable<bool> point, System.Nullable<bool> set, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(point, set, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// Only point can change here; every other child is kept as it is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(System.Nullable<bool> point, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(point, trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TdsSetVariable Copy(System.Nullable<bool> point = default, System.Nullable<bool> set = default, TdsIdent name = default, System.Nullable<bool> to = default, TdsExpr value = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Each nullable flag works three ways: null keeps this node's token, true inserts the
        // standard token, and false leaves the slot empty. For example, Copy(to: false) on a node
        // that has a TO keyword yields a node without it. A null name or value keeps this node's
        // child.
        var copy = TdsEmit.Instance.CreateSetVariable(point.HasValue ? (point.Value ? Operator.Point : Zenletia.Common.AST.Option.Empty) : this.Point, set.HasValue ? (set.Value ? Keyword.Set : Zenletia.Common.AST.Option.Empty) : this.Set, name ?? this.Name, to.HasValue ? (to.Value ? Keyword.To : Zenletia.Common.AST.Option.Empty) : this.To, value ?? this.Value);
        // Records the copy against the given tracker token source, which defaults to null.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node from each child after ctx has been applied, in slot order, without
    /// recording a copy through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateSetVariable(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.Name), ctx.Apply(this.To), ctx.Apply(this.Value));
    }
}
