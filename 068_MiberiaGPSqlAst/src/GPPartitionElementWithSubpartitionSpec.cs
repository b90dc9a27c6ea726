/*
 * Represents one partition element that may carry a chained subpartition spec, as an immutable
 * syntax-tree node with a required element and an optional spec. Nodes come from the validating
 * constructors, from GPEmit through Copy and Replace, from the Serializer, or as error nodes from
 * NodeFactory. GetSlot and SlotCount expose both children in a fixed order, and the Serializer
 * writes and reads them in that same order. The nested Builder collects the children, or
 * sub-builders for them, and BuildImpl either copies its origin node or creates a fresh node
 * through GPEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
  /// <summary>
  /// Models a non-terminal <see cref="PartitionElementWithSubpartitionSpec"/>.
  /// </summary>
  public class GPPartitionElementWithSubpartitionSpec : GPCompound
  {
    /// <summary>
    /// Required child: the validating constructors throw when it is null, but the filler and error
    /// constructors store whatever they get.
    /// </summary>
    public readonly GPPartitionElement PartitionElement;
    /// <summary>
    /// Optional child, where an empty Option means no subpartition spec; GetSlot and the Serializer
    /// hand the Option itself the work of filling a slot or writing data.
    /// </summary>
    public readonly Option<GPChainedPartitionSpec> ChainedSubpartitionSpec;

    /// <summary>
    /// This constant saves the name of the non-terminal.
    /// </summary>
    public const string NodeName = "PartitionElementWithSubpartitionSpec";

    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723828032174L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes the element
    /// through; the check is what matters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPPartitionElementWithSubpartitionSpec(GPPartitionElement partitionElement, Option<GPChainedPartitionSpec> chainedSubpartitionSpec)
      : this(MemberValidation(partitionElement) ? partitionElement : null, chainedSubpartitionSpec, 0)
    {
    }

    /// <summary>
    /// The int argument only separates this overload from the validating one. It assigns without
    /// checks, and the Serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPPartitionElementWithSubpartitionSpec(GPPartitionElement partitionElement, Option<GPChainedPartitionSpec> chainedSubpartitionSpec, int __filler)
      : base(0)
    {
      this.PartitionElement = partitionElement;
      this.ChainedSubpartitionSpec = chainedSubpartitionSpec;
    }

    /// <summary>
    /// Same null check as the first constructor, but the node also keeps the given source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPPartitionElementWithSubpartitionSpec(GPPartitionElement partitionElement, Option<GPChainedPartitionSpec> chainedSubpartitionSpec, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(partitionElement) ? partitionElement : null, chainedSubpartitionSpec)
    {
    }

    [ExcludeFromCodeCoverage]
    protected GPPartitionElementWithSubpartitionSpec(ref LocationInfo locationInfo, GPPartitionElement partitionElement, Option<GPChainedPartitionSpec> chainedSubpartitionSpec)
      : base(ref locationInfo, false)
    {
      this.PartitionElement = partitionElement;
      this.ChainedSubpartitionSpec = chainedSubpartitionSpec;
    }

    [ExcludeFromCodeCoverage]
    protected GPPartitionElementWithSubpartitionSpec(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error-node constructors (raw text, or a location with isError true) leave both fields unset;
    /// NodeFactory.CreateErrorNode uses them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal GPPartitionElementWithSubpartitionSpec(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPPartitionElementWithSubpartitionSpec(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected GPPartitionElementWithSubpartitionSpec(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return GPConstants.PartitionElementWithSubpartitionSpec;
      }
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(GPPartitionElement partitionElement)
    {
      // Turns the null check into the member name that ArgumentNullException reports.
      var paramName = partitionElement == null ? "PartitionElement" :
                      null;
      if (paramName != null)
        throw new System.ArgumentNullException(paramName, "GPPartitionElementWithSubpartitionSpec must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is the partition element and slot 1 the option; this order must agree with
      // SlotCount of 2.
      switch(index)
      {
        case 0:
          return slot.Fill(this.PartitionElement);
        case 1:
          return this.ChainedSubpartitionSpec.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<GPPartitionElementWithSubpartitionSpec, GPPartitionElementWithSubpartitionSpec.Builder> Factory
    {
      // Created on first access and cached in the static field for later calls.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public GPPartitionElementWithSubpartitionSpec Copy(GPPartitionElement partitionElement = null, Option<GPChainedPartitionSpec>? chainedSubpartitionSpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The nullable Option tells an omitted argument from a given one. For example, Copy() keeps
      // both children, and Copy(chainedSubpartitionSpec: anEmptyOption) drops the spec. A null
      // partitionElement keeps the current one, so Copy cannot clear it.
      var newNode = GPEmit.Instance.CreatePartitionElementWithSubpartitionSpec(partitionElement ?? this.PartitionElement, chainedSubpartitionSpec.HasValue ? chainedSubpartitionSpec.Value : this.ChainedSubpartitionSpec);
      // Records the new node as a copy of this one, using the optional token source.
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node from whatever the replacer returns for each child, keeping the same
      // child order.
      return GPEmit.Instance.CreatePartitionElementWithSubpartitionSpec(ctx.Apply(this.PartitionElement), ctx.Apply(this.ChainedSubpartitionSpec));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPPartitionElementWithSubpartitionSpec, GPPartitionElementWithSubpartitionSpec.Builder>
    {
      protected override GPPartitionElementWithSubpartitionSpec CreateErrorNode(ref LocationInfo location)
      {
        return new GPPartitionElementWithSubpartitionSpec(ref location);
      }

      protected override GPPartitionElementWithSubpartitionSpec CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new GPPartitionElementWithSubpartitionSpec(text);
      }

      public override GPPartitionElementWithSubpartitionSpec.Builder CreateBuilder(GPPartitionElementWithSubpartitionSpec node)
      {
        return new GPPartitionElementWithSubpartitionSpec.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<GPPartitionElementWithSubpartitionSpec>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(GPPartitionElementWithSubpartitionSpec node, SerializerContext ctx)
      {
        // Writes the element first and the option second; CreateObject reads them in this order,
        // so the two methods must change together.
        ctx.Write(node.PartitionElement);
        node.ChainedSubpartitionSpec.Serialize(ctx);
      }

      protected override GPPartitionElementWithSubpartitionSpec CreateObject(SerializerContext ctx)
      {

        // Uses the filler constructor, so a deserialized node bypasses MemberValidation.
        return new GPPartitionElementWithSubpartitionSpec((GPPartitionElement)ctx.Read(), Option<GPChainedPartitionSpec>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<GPPartitionElementWithSubpartitionSpec>
    {
      public Builder(GPPartitionElementWithSubpartitionSpec origin = null)
        : base(origin)
      {
        // Loads the builder from the origin; the spec member is only set when the origin has one,
        // so an empty option leaves it untouched.
        if (origin != null)
        {
          this.partitionElement.Value = origin.PartitionElement;
          if (origin.ChainedSubpartitionSpec.HasValue)
          {
            this.chainedSubpartitionSpec.Value = origin.ChainedSubpartitionSpec.Value;
          }
        }
      }

      private BaseBuilder.Member<GPPartitionElement> partitionElement;
      private BaseBuilder.Member<GPChainedPartitionSpec> chainedSubpartitionSpec;


      public override int TypeId
      {
        get { return GPConstants.PartitionElementWithSubpartitionSpec; }
      }
      public GPPartitionElement PartitionElement {
        get { return this.partitionElement.Value; }
        set
        {
          // The throw expression rejects null before SetValue runs, so the member never receives
          // null through this setter.
          this.partitionElement.SetValue(value ?? throw new System.ArgumentNullException($"{nameof(value)}", $"{nameof(PartitionElement)} value can't be null."), this);
        }
      }

      /// <summary>
      /// Returns a sub-builder, made by the given factory, that is bound by ref to the
      /// partitionElement member, so building later uses that sub-builder's result.
      /// </summary>
      public TBuilder GetPartitionElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<GPPartitionElement, TNode, TBuilder>(factory, ref this.partitionElement);
      }

      public GPPartitionElement.Builder GetPartitionElementBuilder()
      {
        return GetPartitionElementBuilder(Miberia.GP.Sql.Ast.GPPartitionElement.Factory);
      }

      public void SetPartitionElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionElement
      {
        this.partitionElement.SetBuilder(builder, this);
      }

      public MemberProxy<GPPartitionElement> GetPartitionElementSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's member field in
        // place, not a copy of it.
        return CreateMemberProxy(this, b => ref b.partitionElement);
      }

      public GPChainedPartitionSpec ChainedSubpartitionSpec {
        get { return this.chainedSubpartitionSpec.Value; }
        set
        {
          // Null is accepted here because the spec is optional.
          this.chainedSubpartitionSpec.SetValue(value, this);
        }
      }

      public TBuilder GetChainedSubpartitionSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPChainedPartitionSpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<GPChainedPartitionSpec, TNode, TBuilder>(factory, ref this.chainedSubpartitionSpec);
      }

      public GPChainedPartitionSpec.Builder GetChainedSubpartitionSpecBuilder()
      {
        return GetChainedSubpartitionSpecBuilder(Miberia.GP.Sql.Ast.GPChainedPartitionSpec.Factory);
      }

      public void SetChainedSubpartitionSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPChainedPartitionSpec
      {
        this.chainedSubpartitionSpec.SetBuilder(builder, this);
      }

      public MemberProxy<GPChainedPartitionSpec> GetChainedSubpartitionSpecSlot()
      {
        return CreateMemberProxy(this, b => ref b.chainedSubpartitionSpec);
      }



      protected override GPPartitionElementWithSubpartitionSpec BuildImpl()
      {
        if (this.Origin != null)
        {
          // With an origin, the sub-builder's result wins over the stored Value. Wrapping it in
          // Option.New means Copy always sees a given option and takes the builder's spec instead
          // of the origin's.
          return this.Origin.Copy(this.partitionElement.GetValue(), Option.New(this.chainedSubpartitionSpec.Builder?.Build() ?? this.chainedSubpartitionSpec.Value), this.CopyTrackerToken);
        }

        try
        {
          // Without an origin the node comes from GPEmit; an ArgumentNullException for a missing
          // member becomes the builder's missing-member exception.
          return GPEmit.Instance.PartitionElementWithSubpartitionSpec(this.partitionElement.GetValue(), this.chainedSubpartitionSpec.Builder?.Build() ?? this.chainedSubpartitionSpec.Value);
        }
        catch(System.ArgumentNullException e)
        {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
