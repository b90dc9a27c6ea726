/*
 * Defines two syntax-tree node variants of SclFunctionArgTypes for Scala function argument types:
 * one wraps a single SclInfixType, and the other holds a parenthesized, comma-separated list of
 * SclParamType items with its two punctuator tokens. Each node checks its required children in its
 * validating constructors and exposes them to generic traversal through GetSlot and SlotCount.
 * Copy and Replace build new nodes through SclEmit.Instance. A nested Serializer writes the
 * children in a fixed order and reads them back in that same order through the unvalidated filler
 * constructor, while a nested Builder gathers child values and produces a node in BuildImpl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable
namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// Node whose only child is an infix type; its name and its type-parameter names both come straight
/// from that child.
/// </summary>
public class SclFunctionArgTypesInfixType : SclFunctionArgTypes
{
    public new const string NodeName = "FunctionArgTypesInfixType";
    public readonly SclInfixType InfixType;
    private static NodeFactory? factory;
    /// <summary>
    /// Returned as the Serializer's Key so the serialization framework can recognize this node
    /// type.
    /// </summary>
    private const long uniqueKey = 637666054850623842L;
    public override string GetName()
    {
        return InfixType.GetName();
    }
    public override IEnumerable<string> GetTypeParamNames()
    {
        // Yields exactly one name, the infix type's own name, as a one-element collection.
        return [GetName()];
    }

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always passes infixType
    /// through unchanged. The call sits inside the constructor initializer because C# allows no
    /// statements before chaining to this(...). The int argument only selects the unvalidated
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunctionArgTypesInfixType(SclInfixType infixType) : this(MemberValidation(infixType) ? infixType : null!, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclInfixType infixType)
    {
        // Only one member can be missing here, so the reported parameter name is either InfixType
        // or nothing.
        string? missing = infixType is null ? "InfixType" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "SclFunctionArgTypesInfixType must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesInfixType(SclInfixType infixType, int __filler) : base(0)
    {
        InfixType = infixType;
    }

    [ExcludeFromCodeCoverage]
    internal SclFunctionArgTypesInfixType(SclInfixType infixType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(infixType) ? infixType : null!)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesInfixType(ref LocationInfo locationInfo, SclInfixType infixType) : base(ref locationInfo, false)
    {
        InfixType = infixType;
    }

    /// <summary>
    /// The error and raw-text constructors leave InfixType null despite its non-nullable type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesInfixType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        InfixType = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclFunctionArgTypesInfixType(Sequence<PlainAtom> text) : base(text)
    {
        InfixType = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclFunctionArgTypesInfixType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        InfixType = null!;
    }

    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesInfixType(PlainAtom node) : base(node)
    {
        InfixType = null!;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.FunctionArgTypesInfixType;

    /// <summary>
    /// Exposes the single child at index 0 for generic tree walking; SlotCount of 1 tells callers
    /// that no other index is valid, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill((ICompound)InfixType);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on first access and cached in the static field afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclFunctionArgTypesInfixType, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// The optional arguments are forwarded to InfixType.Copy rather than replacing this node's
    /// child, so the result wraps a copy of the infix type; TrackCopy then records the copy against
    /// trackerTokenSource.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunctionArgTypesInfixType Copy(SclCompoundType? compoundType = null, Sequence<SclIdCompoundType>? idCompoundType = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        SclFunctionArgTypesInfixType copy = SclEmit.Instance.CreateFunctionArgTypesInfixType(InfixType.Copy(compoundType, idCompoundType, trackerTokenSource));
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer context to the one child and wraps the result in a new node.
        return SclEmit.Instance.CreateFunctionArgTypesInfixType(ctx.Apply<SclInfixType>(InfixType));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclFunctionArgTypesInfixType, Builder>
    {
        protected override SclFunctionArgTypesInfixType CreateErrorNode(ref LocationInfo location)
        {
            return new SclFunctionArgTypesInfixType(ref location);
        }

        protected override SclFunctionArgTypesInfixType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclFunctionArgTypesInfixType(text);
        }

        public override Builder CreateBuilder(SclFunctionArgTypesInfixType node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclFunctionArgTypesInfixType>
    {
        /// <summary>
        /// CreateObject must read the children in the same order that WriteChildren writes them.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(SclFunctionArgTypesInfixType node, SerializerContext ctx)
        {
            ctx.Write<SclInfixType>(node.InfixType);
        }

        protected override SclFunctionArgTypesInfixType CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, which skips MemberValidation.
            return new SclFunctionArgTypesInfixType((SclInfixType)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclFunctionArgTypesInfixType>
    {
        /// <summary>
        /// Backs the InfixType property; it can receive a value directly, or a child builder
        /// through SetInfixTypeBuilder.
        /// </summary>
        private BaseBuilder.Member<SclInfixType> infixType;

        public Builder(SclFunctionArgTypesInfixType? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                infixType.Value = origin.InfixType;
            }
        }

        public override int TypeId => SclConstants.FunctionArgTypesInfixType;

        public SclInfixType InfixType
        {
            get => infixType.Value;
            // Null is rejected at assignment instead of at build time.
            set => infixType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InfixType value can't be null."), this);
        }

        /// <summary>
        /// Lets callers edit the child through a builder made by the given factory, stored in the
        /// same member that holds a direct value.
        /// </summary>
        public TBuilder GetInfixTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclInfixType where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclInfixType, TNode, TBuilder>(factory, ref infixType);
        }

        public SclInfixType.Builder GetInfixTypeBuilder()
        {
            return GetInfixTypeBuilder<SclInfixType, SclInfixType.Builder>(SclInfixType.Factory);
        }

        public void SetInfixTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclInfixType
        {
            infixType.SetBuilder((IAstBuilder<SclInfixType>)builder, this);
        }

        /// <summary>
        /// The static ref accessor lets the proxy read and write this builder's own infixType field
        /// rather than a copy of it.
        /// </summary>
        public MemberProxy<SclInfixType> GetInfixTypeSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SclInfixType>(this, static builder => ref builder.infixType);
        }

        /// <summary>
        /// Always builds through SclEmit.Instance from the current member value, even when the
        /// builder started from an origin node. An ArgumentNullException for a missing child
        /// becomes the framework's missing-member exception.
        /// </summary>
        protected override SclFunctionArgTypesInfixType BuildImpl()
        {
            try
            {
                return SclEmit.Instance.FunctionArgTypesInfixType(infixType.GetValue());
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}

/// <summary>
/// Node for a parenthesized argument type list: Lpar, then the ParamTypes sequence of SclParamType
/// items separated by SclComma, then Rpar.
/// </summary>
public class SclFunctionArgTypesParamTypes : SclFunctionArgTypes
{
    public new const string NodeName = "FunctionArgTypesParamTypes";
    public readonly SclPunctuator Lpar;
    public readonly Sequence<SclParamType, SclComma> ParamTypes;
    public readonly SclPunctuator Rpar;
    private static NodeFactory? factory;
    private const long uniqueKey = 637666054850633969L;
    public override string GetName()
    {
        // Joins each parameter type's name with commas and no spaces. For example, names Int and
        // String give "Int,String", and an empty list gives an empty string.
        return string.Join(",", ParamTypes.Select(x => x.GetName()));
    }
     public override IEnumerable<string> GetTypeParamNames()
    {
        // One name per parameter type, in sequence order.
        return ParamTypes.Select(x => x.GetName());
    }

    [ExcludeFromCodeCoverage]
    internal SclFunctionArgTypesParamTypes(SclPunctuator lpar, Sequence<SclParamType, SclComma> paramTypes, SclPunctuator rpar) : this(MemberValidation(lpar, paramTypes, rpar) ? lpar : null!, paramTypes, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclPunctuator lpar, Sequence<SclParamType, SclComma> paramTypes, SclPunctuator rpar)
    {
        // Reports the first null member in the order Lpar, ParamTypes, Rpar, so if several members
        // are null only the earliest is named.
        string? missing = lpar is null ? "Lpar" : paramTypes is null ? "ParamTypes" : rpar is null ? "Rpar" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "SclFunctionArgTypesParamTypes must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesParamTypes(SclPunctuator lpar, Sequence<SclParamType, SclComma> paramTypes, SclPunctuator rpar, int __filler) : base(0)
    {
        Lpar = lpar;
        ParamTypes = paramTypes;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal SclFunctionArgTypesParamTypes(SclPunctuator lpar, Sequence<SclParamType, SclComma> paramTypes, SclPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, paramTypes, rpar) ? lpar : null!, paramTypes, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesParamTypes(ref LocationInfo locationInfo, SclPunctuator lpar, Sequence<SclParamType, SclComma> paramTypes, SclPunctuator rpar) : base(ref locationInfo, false)
    {
        Lpar = lpar;
        ParamTypes = paramTypes;
        Rpar = rpar;
    }

    /// <summary>
    /// The error and raw-text constructors leave all three children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesParamTypes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        Lpar = null!;
        ParamTypes = null!;
        Rpar = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclFunctionArgTypesParamTypes(Sequence<PlainAtom> text) : base(text)
    {
        Lpar = null!;
        ParamTypes = null!;
        Rpar = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclFunctionArgTypesParamTypes(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        Lpar = null!;
        ParamTypes = null!;
        Rpar = null!;
    }

    [ExcludeFromCodeCoverage]
    protected SclFunctionArgTypesParamTypes(PlainAtom node) : base(node)
    {
        Lpar = null!;
        ParamTypes = null!;
        Rpar = null!;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.FunctionArgTypesParamTypes;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Three slots in source order. The sequence fills slot 1 through its own Fill method
        // instead of slot.Fill.
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)Lpar);
            case 1:
                return ParamTypes.Fill(ref slot);
            case 2:
                return slot.Fill((Atom)Rpar);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SclFunctionArgTypesParamTypes, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SclFunctionArgTypesParamTypes Copy(Sequence<SclParamType, SclComma>? paramTypes = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Lpar and Rpar are reused from this node, and a null paramTypes keeps the current
        // sequence.
        SclFunctionArgTypesParamTypes copy = SclEmit.Instance.CreateFunctionArgTypesParamTypes(Lpar, paramTypes ?? ParamTypes, Rpar);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both punctuators and the sequence pass through the replacer context before the node is
        // recreated.
        return SclEmit.Instance.CreateFunctionArgTypesParamTypes(ctx.Apply<SclPunctuator>(Lpar), ctx.Apply<SclParamType, SclComma>(ParamTypes), ctx.Apply<SclPunctuator>(Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclFunctionArgTypesParamTypes, Builder>
    {
        protected override SclFunctionArgTypesParamTypes CreateErrorNode(ref LocationInfo location)
        {
            return new SclFunctionArgTypesParamTypes(ref location);
        }

        protected override SclFunctionArgTypesParamTypes CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclFunctionArgTypesParamTypes(text);
        }

        public override Builder CreateBuilder(SclFunctionArgTypesParamTypes node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclFunctionArgTypesParamTypes>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SclFunctionArgTypesParamTypes node, SerializerContext ctx)
        {
            // The write order Lpar, ParamTypes, Rpar must match the read order in CreateObject.
            ctx.Write<SclPunctuator>(node.Lpar);
            SequenceExt.Serialize<SclParamType, SclComma>(node.ParamTypes, ctx);
            ctx.Write<SclPunctuator>(node.Rpar);
        }

        protected override SclFunctionArgTypesParamTypes CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the three reads consume the stream in the
            // order it was written.
            return new SclFunctionArgTypesParamTypes((SclPunctuator)ctx.Read(), Sequence<SclParamType, SclComma>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclFunctionArgTypesParamTypes>
    {
        /// <summary>
        /// Raw sequence value; when paramTypesBuilder exists, its built result takes precedence in
        /// BuildImpl.
        /// </summary>
        private Sequence<SclParamType, SclComma>? paramTypes;
        private SequenceBuilder<SclParamType, SclComma>? paramTypesBuilder;

        public Builder(SclFunctionArgTypesParamTypes? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                paramTypes = origin.ParamTypes;
            }
        }

        public override int TypeId => SclConstants.FunctionArgTypesParamTypes;

        /// <summary>
        /// Created lazily from the current paramTypes and reused until ParamTypes is set again.
        /// </summary>
        public SequenceBuilder<SclParamType, SclComma> ParamTypesBuilder => paramTypesBuilder ??= CreateSequenceBuilder<SclParamType, SclComma>(paramTypes);

        public Sequence<SclParamType, SclComma>? ParamTypes
        {
            get => paramTypes;
            set
            {
                paramTypes = value;
                SetModified();
                // Dropping the builder makes the next ParamTypesBuilder access start from the new
                // value, and keeps BuildImpl from preferring edits made to the old one.
                paramTypesBuilder = null;
            }
        }

        protected override SclFunctionArgTypesParamTypes BuildImpl()
        {
            // With an origin, the node is copied, so its Lpar and Rpar carry over and only the
            // parameter sequence can change.
            if (Origin is not null)
            {
                return Origin.Copy(((BaseBuilder<Sequence<SclParamType, SclComma>>?)paramTypesBuilder)?.Build() ?? paramTypes, CopyTrackerToken);
            }
            try
            {
                // Without an origin, the factory receives only the sequence and the builder's
                // Comments. An ArgumentNullException from it, such as for a sequence that was
                // never set, becomes the missing-member exception.
                return SclEmit.Instance.FunctionArgTypesParamTypes(((BaseBuilder<Sequence<SclParamType, SclComma>>?)paramTypesBuilder)?.Build() ?? paramTypes, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
