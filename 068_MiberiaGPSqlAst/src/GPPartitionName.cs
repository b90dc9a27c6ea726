/*
 * Represents a partition name as an immutable syntax-tree node: a partition-or-subpartition
 * keyword followed by an SQL name, both required. Nodes come from the validating constructors,
 * from GPEmit through Copy and Replace, from the Serializer, or as error nodes from NodeFactory.
 * The Serializer and GetSlot handle the two children in the same keyword-then-name order. The
 * nested Builder keeps the keyword as a plain field and the name as a builder member, and
 * BuildImpl either copies its origin or creates a new node through GPEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
  /// <summary>
  /// Models a non-terminal <see cref="PartitionName"/>.
  /// </summary>
  public class GPPartitionName : GPCompound
  {
    /// <summary>
    /// Required; the validating constructors reject null.
    /// </summary>
    public readonly GPPartitionOrSubpartitionKeyword PartitionOrSubpartition;
    public readonly SqlName Name;

    /// <summary>
    /// This constant saves the name of the non-terminal.
    /// </summary>
    public const string NodeName = "PartitionName";

    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723828033844L;

    /// <summary>
    /// MemberValidation throws or returns true, so the keyword always passes through unchanged
    /// after both members are checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPPartitionName(GPPartitionOrSubpartitionKeyword partitionOrSubpartition, SqlName name)
      : this(MemberValidation(partitionOrSubpartition, name) ? partitionOrSubpartition : null, name, 0)
    {
    }

    /// <summary>
    /// The int argument only selects this overload; it assigns without validation and is what the
    /// Serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPPartitionName(GPPartitionOrSubpartitionKeyword partitionOrSubpartition, SqlName name, int __filler)
      : base(0)
    {
      this.PartitionOrSubpartition = partitionOrSubpartition;
      this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    internal GPPartitionName(GPPartitionOrSubpartitionKeyword partitionOrSubpartition, SqlName name, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(partitionOrSubpartition, name) ? partitionOrSubpartition : null, name)
    {
    }

    [ExcludeFromCodeCoverage]
    protected GPPartitionName(ref LocationInfo locationInfo, GPPartitionOrSubpartitionKeyword partitionOrSubpartition, SqlName name)
      : base(ref locationInfo, false)
    {
      this.PartitionOrSubpartition = partitionOrSubpartition;
      this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected GPPartitionName(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPPartitionName(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPPartitionName(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected GPPartitionName(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return GPConstants.PartitionName;
      }
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(GPPartitionOrSubpartitionKeyword partitionOrSubpartition, SqlName name)
    {
      // The keyword is checked first, so when both are null the exception names
      // PartitionOrSubpartition.
      var paramName = partitionOrSubpartition == null ? "PartitionOrSubpartition" :
                      name == null ? "Name" :
                      null;
      if (paramName != null)
        throw new System.ArgumentNullException(paramName, "GPPartitionName must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          // Slot 0 is the keyword and slot 1 the name, matching SlotCount of 2.
          return slot.Fill(this.PartitionOrSubpartition);
        case 1:
          return slot.Fill(this.Name);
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
    public static Factory<GPPartitionName, GPPartitionName.Builder> Factory
    {
      // Created on first access and cached in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public GPPartitionName Copy(GPPartitionOrSubpartitionKeyword partitionOrSubpartition = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current child, so Copy can replace either member but never clear
      // it.
      var newNode = GPEmit.Instance.CreatePartitionName(partitionOrSubpartition ?? this.PartitionOrSubpartition, name ?? this.Name);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return GPEmit.Instance.CreatePartitionName(ctx.Apply(this.PartitionOrSubpartition), ctx.Apply(this.Name));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPPartitionName, GPPartitionName.Builder>
    {
      protected override GPPartitionName CreateErrorNode(ref LocationInfo location)
      {
        return new GPPartitionName(ref location);
      }

      protected override GPPartitionName CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new GPPartitionName(text);
      }

      public override GPPartitionName.Builder CreateBuilder(GPPartitionName node)
      {
        return new GPPartitionName.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<GPPartitionName>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(GPPartitionName node, SerializerContext ctx)
      {
        // Write order is keyword then name, and CreateObject reads in that order; changing one
        // requires changing the other.
        ctx.Write(node.PartitionOrSubpartition);
        ctx.Write(node.Name);
      }

      protected override GPPartitionName CreateObject(SerializerContext ctx)
      {

        // Uses the filler constructor, so the deserialized members are not checked for null.
        return new GPPartitionName((GPPartitionOrSubpartitionKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<GPPartitionName>
    {
      public Builder(GPPartitionName origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // The keyword is copied straight into the field, while the name goes through its builder
          // member.
          this.partitionOrSubpartition = origin.PartitionOrSubpartition;
          this.name.Value = origin.Name;
        }
      }

      /// <summary>
      /// Unlike the name, the keyword is a plain field, so it has no sub-builder or slot proxy, and
      /// its setter marks the builder modified by hand.
      /// </summary>
      private GPPartitionOrSubpartitionKeyword partitionOrSubpartition;
      private BaseBuilder.Member<SqlName> name;


      public override int TypeId
      {
        get { return GPConstants.PartitionName; }
      }
      public GPPartitionOrSubpartitionKeyword PartitionOrSubpartition {
        get { return this.partitionOrSubpartition; }
        set
        {
          // Null is rejected only without an Origin. With an origin, setting null is allowed, and
          // BuildImpl's Copy then falls back to the origin's keyword through ??, so the keyword
          // stays as it was.
          if (this.Origin==null && value==null)
            throw new System.ArgumentNullException($"{nameof(value)}", $"{nameof(PartitionOrSubpartition)} value can't be null.");
          this.partitionOrSubpartition = value;
          this.SetModified();
        }
      }
      public SqlName Name {
        get { return this.name.Value; }
        set
        {
          // The throw expression keeps null out of the name member, whether or not there is an
          // origin.
          this.name.SetValue(value ?? throw new System.ArgumentNullException($"{nameof(value)}", $"{nameof(Name)} value can't be null."), this);
        }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.name.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot()
      {
        // The ref-returning lambda lets the proxy work on the name member in place.
        return CreateMemberProxy(this, b => ref b.name);
      }



      protected override GPPartitionName BuildImpl()
      {
        if (this.Origin != null)
        {
          // A null keyword here resolves to the origin's keyword inside Copy.
          return this.Origin.Copy(this.partitionOrSubpartition, this.name.GetValue(), this.CopyTrackerToken);
        }

        try
        {
          // Without an origin, a keyword that was never set is still null when passed on. Any
          // ArgumentNullException raised by GPEmit is converted into the builder's missing-member
          // exception.
          return GPEmit.Instance.PartitionName(this.partitionOrSubpartition, this.name.GetValue());
        }
        catch(System.ArgumentNullException e)
        {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
