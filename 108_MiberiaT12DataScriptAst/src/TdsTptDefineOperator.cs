/*
 * Models one statement in the syntax tree made of a define keyword, an operator keyword, an
 * operator name, an optional description, either a standard or a generic operator specification,
 * an attribute assignment list and a closing semicolon. Public constructors check the required
 * members before storing them, and protected overloads store them unchecked or build error nodes.
 * GetSlot, Copy, Replace and the nested Serializer all visit the seven members in one fixed order.
 * The nested Builder holds editable copies of four members and either copies its origin node or
 * asks TdsEmit for a fresh one.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

public class TdsTptDefineOperator : TdsStat, ITptAst
{
    public readonly TdsKeyword Define;
    public readonly TdsKeyword Operator;
    public readonly TdsTptProducerOperatorName OperatorName;
    /// <summary>
    /// The only optional member; it is an Option, so an absent description is an empty Option
    /// rather than null, and MemberValidation does not check it.
    /// </summary>
    public readonly Option<TdsTptDescription> Description;
    /// <summary>
    /// Holds one of two specification kinds; validation rejects a Choice whose Value is null, not
    /// the Choice itself.
    /// </summary>
    public readonly Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> OperatorType;
    public readonly TdsTptAttributeAssignmentList AttributeList;
    public readonly TdsPunctuator Semicolon;
    public const string NodeName = "TptDefineOperator";

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so the check happens before any
    /// base constructor runs; it either throws or returns true, so the conditional always passes
    /// define on, and the trailing 0 selects the unchecked overload that stores the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDefineOperator(TdsKeyword define, TdsKeyword @operator, TdsTptProducerOperatorName operatorName, Option<TdsTptDescription> description, Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attributeList, TdsPunctuator semicolon)
        : this(MemberValidation(define, @operator, operatorName, operatorType, attributeList, semicolon) ? define : null, @operator, operatorName, description, operatorType, attributeList, semicolon, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword define, TdsKeyword @operator, TdsTptProducerOperatorName operatorName, Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attributeList, TdsPunctuator semicolon)
    {
        if (define is null
            || @operator is null
            || operatorName is null
            || operatorType.Value is null
            || attributeList is null
            || semicolon is null)
        {
            // The nested conditional names only the first null member in declaration order; for
            // example, with operatorName and semicolon both null, ParamName is "OperatorName".
            throw new ArgumentNullException(
                define is null ? "Define" :
                @operator is null ? "Operator" :
                operatorName is null ? "OperatorName" :
                operatorType.Value is null ? "OperatorType" :
                attributeList is null ? "AttributeList" :
                semicolon is null ? "Semicolon" :
                null,
                $"{nameof(TdsTptDefineOperator)} must not contain null members.");
        }

        return true;
    }
    /// <summary>
    /// The unused __filler argument only gives this overload a distinct signature; it stores the
    /// members without checks and is the path Serializer.CreateObject uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptDefineOperator(TdsKeyword define, TdsKeyword @operator, TdsTptProducerOperatorName operatorName, Option<TdsTptDescription> description, Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attributeList, TdsPunctuator semicolon, int __filler) : base(0)
    {
        this.Define = define;
        this.Operator = @operator;
        this.OperatorName = operatorName;
        this.Description = description;
        this.OperatorType = operatorType;
        this.AttributeList = attributeList;
        this.Semicolon = semicolon;
    }

    /// <summary>
    /// Same validate-then-chain pattern as the first constructor, but it keeps the source location
    /// passed by reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDefineOperator(TdsKeyword define, TdsKeyword @operator, TdsTptProducerOperatorName operatorName, Option<TdsTptDescription> description, Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attributeList, TdsPunctuator semicolon, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(define, @operator, operatorName, operatorType, attributeList, semicolon) ? define : null, @operator, operatorName, description, operatorType, attributeList, semicolon)
    {
    }

    /// <summary>
    /// Passes false as the base isError flag, marking a well-formed node, unlike the location-only
    /// overload further down, which passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptDefineOperator(ref LocationInfo locationInfo, TdsKeyword define, TdsKeyword @operator, TdsTptProducerOperatorName operatorName, Option<TdsTptDescription> description, Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attributeList, TdsPunctuator semicolon) : base(ref locationInfo, false)
    {
        this.Define = define;
        this.Operator = @operator;
        this.OperatorName = operatorName;
        this.Description = description;
        this.OperatorType = operatorType;
        this.AttributeList = attributeList;
        this.Semicolon = semicolon;
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptDefineOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    /// <summary>
    /// Builds an error node from raw text; every member field keeps its default of null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsTptDefineOperator(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Error node with a location only; NodeFactory uses it, and all member fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsTptDefineOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdsTptDefineOperator(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.TptDefineOperator;

    /// <summary>
    /// Slot indices follow field order; Description and OperatorType fill the slot through their
    /// own wrappers, because one may be empty and the other carries one of two types. Any index
    /// other than 0 to 6 throws, which agrees with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch {
            0 => slot.Fill(this.Define),
            1 => slot.Fill(this.Operator),
            2 => slot.Fill(this.OperatorName),
            3 => Description.Fill(ref slot),
            4 => OperatorType.Fill(ref slot),
            5 => slot.Fill(this.AttributeList),
            6 => slot.Fill(this.Semicolon),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    /// <summary>
    /// Created on first read of Factory and reused after that.
    /// </summary>
    private static Factory<TdsTptDefineOperator, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptDefineOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptDefineOperator, Builder>
    {
        /// <summary>
        /// Both overloads produce error nodes, one from a location and one from raw text, by
        /// calling the matching protected constructors.
        /// </summary>
        protected override TdsTptDefineOperator CreateErrorNode(ref LocationInfo location)
        {
            return new TdsTptDefineOperator(ref location);
        }

        protected override TdsTptDefineOperator CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsTptDefineOperator(text);
        }

        public override Builder CreateBuilder(TdsTptDefineOperator node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Define, Operator and Semicolon are always taken from this node. Each other argument falls
    /// back to the current value when left at its default: a null reference, a nullable Option with
    /// no value, or a Choice whose Kind is None. To remove the description, pass an empty Option,
    /// because leaving the argument out keeps the old one; for example, Copy(attributeList: x)
    /// keeps the name, description and operator type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDefineOperator Copy(
        TdsTptProducerOperatorName operatorName = null,
        Option<TdsTptDescription>? description = default,
        Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType = default,
        TdsTptAttributeAssignmentList attributeList = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = TdsEmit.Instance.CreateTptDefineOperator(
            this.Define,
            this.Operator,
            operatorName ?? this.OperatorName,
            description.HasValue ? description.Value : this.Description,
            operatorType.Kind == ChoiceKind.None ? this.OperatorType : operatorType,
            attributeList ?? this.AttributeList,
            this.Semicolon);
        // Registers the new node with the given tracker source before it is returned.
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, every child goes through ctx.Apply, including the keywords and the
        // semicolon, so the replacer may change any member.
        return TdsEmit.Instance.CreateTptDefineOperator(
            ctx.Apply<TdsKeyword>(this.Define),
            ctx.Apply<TdsKeyword>(this.Operator),
            ctx.Apply<TdsTptProducerOperatorName>(this.OperatorName),
            ctx.Apply<TdsTptDescription>(this.Description),
            ctx.Apply<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification>(this.OperatorType),
            ctx.Apply<TdsTptAttributeAssignmentList>(this.AttributeList),
            ctx.Apply<TdsPunctuator>(this.Semicolon));
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so the serialization framework can find it through
    /// composition; Key identifies this node type by uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTptDefineOperator>
    {
        [ExcludeFromCodeCoverage]
        override public long Key => uniqueKey;
        [ExcludeFromCodeCoverage]
        override protected void WriteChildren(TdsTptDefineOperator node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject exactly, because each
            // child is read back by position.
            ctx.Write(node.Define);
            ctx.Write(node.Operator);
            ctx.Write(node.OperatorName);
            node.Description.Serialize(ctx);
            node.OperatorType.Serialize(ctx);
            ctx.Write(node.AttributeList);
            ctx.Write(node.Semicolon);
        }
  	    [ExcludeFromCodeCoverage]
        override protected TdsTptDefineOperator CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the unchecked constructor, so deserialized members are stored
            // without the null validation.
            return new TdsTptDefineOperator(
                (TdsKeyword)ctx.Read(),
                (TdsKeyword)ctx.Read(),
                (TdsTptProducerOperatorName)ctx.Read(),
                Option<TdsTptDescription>.Read(ctx),
                Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification>.Read(ctx),
                (TdsTptAttributeAssignmentList)ctx.Read(),
                (TdsPunctuator)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Holds only the four editable members; Define, Operator and Semicolon come from the origin
    /// when copying, and from TdsEmit otherwise.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptDefineOperator>
    {
        private Member<TdsTptProducerOperatorName> operatorName;
        private Member<TdsTptDescription> description;
        private Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorType;
        private ChoiceBuilder<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> operatorTypeBuilder;
        private Member<TdsTptAttributeAssignmentList> attributeList;

        public Builder(TdsTptDefineOperator origin = null) : base(origin)
        {
            // Description is copied only when the origin has one, so an absent description leaves
            // the member unset.
            if (origin is object)
            {
                this.operatorName.Value = origin.OperatorName;
                if (origin.Description.HasValue) this.description.Value = origin.Description.Value;
                this.operatorType = origin.OperatorType;
                this.attributeList.Value = origin.AttributeList;
            }
        }
        public override int TypeId => TdsConstants.TptDefineOperator;

        public TdsTptProducerOperatorName OperatorName
        {
            get => this.operatorName.Value;
            set
            {
                // Null is rejected at once rather than at build time.
                this.operatorName.SetValue(value ?? throw new ArgumentNullException("value", "OperatorName value can't be null."), this);
            }
        }
        /// <summary>
        /// Gets or creates a nested builder for the operator name through the given factory, tied
        /// to this member.
        /// </summary>
        public TBuilder GetOperatorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptProducerOperatorName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<TdsTptProducerOperatorName, TNode, TBuilder>(factory, ref this.operatorName);
        }
        public void SetOperatorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptProducerOperatorName
        {
            this.operatorName.SetBuilder((IAstBuilder<TdsTptProducerOperatorName>)builder, this);
        }


        public MemberProxy<TdsTptProducerOperatorName> GetOperatorNameSlot()
        {
            return CreateMemberProxy<Builder, TdsTptProducerOperatorName>(this, (Builder builder) => ref builder.operatorName);
        }

        public TdsTptDescription Description
        {
            get => this.description.Value;
            set
            {
                // Accepts null, unlike the required members, because the description is optional.
                this.description.SetValue(value, this);
            }
        }
        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptDescription where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<TdsTptDescription, TNode, TBuilder>(factory, ref this.description);
        }
        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptDescription
        {
            this.description.SetBuilder((IAstBuilder<TdsTptDescription>)builder, this);
        }


        public MemberProxy<TdsTptDescription> GetDescriptionSlot()
        {
            return CreateMemberProxy<Builder, TdsTptDescription>(this, (Builder builder) => ref builder.description);
        }

        public ChoiceBuilder<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> OperatorTypeBuilder
        {
            // Made on first access from the current operatorType; the OperatorType setter clears
            // it so a stale builder cannot override a newly set value.
            get => operatorTypeBuilder ?? (operatorTypeBuilder = CreateChoiceBuilder(this.operatorType));
        }

        public Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> OperatorType
         {
            get => this.operatorType;
            set
            {
                // When there is an origin, a Choice with a null Value is accepted; Copy then keeps
                // the origin's specification if that Choice's Kind is None.
                if (base.Origin is null && value.Value is null) {
                    throw new ArgumentNullException("value", "OperatorType value can't be null.");
                }
                this.operatorType = value;
                SetModified();
                this.operatorTypeBuilder = null;
            }
        }

        public TdsTptAttributeAssignmentList AttributeList
        {
            get => this.attributeList.Value;
            set
            {
                this.attributeList.SetValue(value ?? throw new ArgumentNullException("value", "AttributeList value can't be null."), this);
            }
        }
        public TBuilder GetAttributeListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptAttributeAssignmentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<TdsTptAttributeAssignmentList, TNode, TBuilder>(factory, ref this.attributeList);
        }

        /// <summary>
        /// Shortcut that uses the list type's own default Factory.
        /// </summary>
        public TdsTptAttributeAssignmentList.Builder GetAttributeListBuilder()
        {
            return GetAttributeListBuilder(TdsTptAttributeAssignmentList.Factory);
        }
        public void SetAttributeListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptAttributeAssignmentList
        {
            this.attributeList.SetBuilder((IAstBuilder<TdsTptAttributeAssignmentList>)builder, this);
        }


        public MemberProxy<TdsTptAttributeAssignmentList> GetAttributeListSlot()
        {
            return CreateMemberProxy<Builder, TdsTptAttributeAssignmentList>(this, (Builder builder) => ref builder.attributeList);
        }

        [ExcludeFromCodeCoverage]
        override protected TdsTptDefineOperator BuildImpl()
        {
            // With an origin, the result is a Copy of it. A nested builder's output takes
            // precedence over a plain value, and the operator type builder's result is also
            // written back into operatorType.
            if (base.Origin is object)
                return base.Origin.Copy(
                    operatorName.GetValue(),
                    Option.New(this.description.Builder?.Build() ?? this.description.Value),
                    this.operatorTypeBuilder is not null ? this.operatorType = this.operatorTypeBuilder.Build() : this.operatorType,
                    this.attributeList.GetValue(),
                    CopyTrackerToken);
            // Without an origin, TdsEmit.TptDefineOperator gets the members in a different order,
            // with description after attributeList, and also gets the builder's Comments.
            try
            {
                return TdsEmit.Instance.TptDefineOperator(
                    operatorName.GetValue(),
                    this.operatorTypeBuilder is not null ? this.operatorType = this.operatorTypeBuilder.Build() : this.operatorType,
                    this.attributeList.GetValue(),
                    this.description.Builder?.Build() ?? this.description.Value,
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                // Turns a null-argument failure from the emitter into the builder's missing-member
                // exception.
                throw GetMissingMemberException(e);
            }
        }
    }
    #region Constant
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723739163973L;
    #endregion
}
#pragma warning restore
