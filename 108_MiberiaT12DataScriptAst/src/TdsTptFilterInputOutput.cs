/*
 * Models a filter option node with five read-only children: three keywords and two schema
 * specifications, in the order Filter, Input, SchemaReference, Output, SchemaReference2. The
 * internal constructors reject a null member through MemberValidation before delegating to
 * constructors that only assign fields. GetSlot, the Serializer and Replace all walk the members
 * in that declared order. Copy can swap either schema specification while keeping the keywords.
 * The Builder tracks only the two schema specifications, each held in a member slot that can carry
 * a plain value or a nested builder, and hands them to Copy or to TdsEmit.Instance when built.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary> Represents the grammar element FilterInputOutput.  </summary>
  public class TdsTptFilterInputOutput : TdsTptOperatorTypeOption
  {
    public readonly TdsKeyword Filter;
    public readonly TdsKeyword Input;
    public readonly TdsTptSchemaSpecification SchemaReference;
    public readonly TdsKeyword Output;
    /// <summary>
    /// Second schema child, placed after Output; it has its own builder member and Copy parameter.
    /// </summary>
    public readonly TdsTptSchemaSpecification SchemaReference2;
    public const string NodeName = "TptFilterInputOutput";
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type, distinct from the keys of the other node types shown.
    /// </summary>
    private const long uniqueKey = 639276723739199291;

    /// <summary>
    ///   Initializes a new instance of <see cref="TdsTptFilterInputOutput"/> with
    ///   the specified members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFilterInputOutput(TdsKeyword filter, TdsKeyword input, TdsTptSchemaSpecification schemaReference, TdsKeyword output, TdsTptSchemaSpecification schemaReference2)
      :
      this(MemberValidation(filter, input, schemaReference, output, schemaReference2) ? filter : null, input, schemaReference, output, schemaReference2, 0)
    {
    }

    /// <summary>
    /// Called from within the constructor initializer, so the check completes before the chained
    /// constructor runs. It throws or returns true, so filter is always forwarded unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword filter, TdsKeyword input, TdsTptSchemaSpecification schemaReference, TdsKeyword output, TdsTptSchemaSpecification schemaReference2)
    {
      // The first null in member order wins; for example, if Input and Output are both null, the
      // exception names "Input".
      string parameter =
        filter == null ? "Filter" :
        input == null ? "Input" :
        schemaReference == null ? "SchemaReference" :
        output == null ? "Output" :
        schemaReference2 == null ? "SchemaReference2" :
        null;
      if (parameter != null)
      {
        throw new ArgumentNullException(
          parameter,
          "TdsTptFilterInputOutput must not contain null members."
        );
      }
      return true;
    }

    /// <summary>
    /// The trailing int exists only to give this constructor a different signature from the
    /// validating five-member one. It assigns the fields with no null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptFilterInputOutput(TdsKeyword filter, TdsKeyword input, TdsTptSchemaSpecification schemaReference, TdsKeyword output, TdsTptSchemaSpecification schemaReference2, int __filler)
      : base(0)
    {
      this.Filter = filter;
      this.Input = input;
      this.SchemaReference = schemaReference;
      this.Output = output;
      this.SchemaReference2 = schemaReference2;
    }

    /// <summary>
    /// Class constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFilterInputOutput(TdsKeyword filter, TdsKeyword input, TdsTptSchemaSpecification schemaReference, TdsKeyword output, TdsTptSchemaSpecification schemaReference2, ref LocationInfo locationInfo)
      :
      this(ref locationInfo, MemberValidation(filter, input, schemaReference, output, schemaReference2) ? filter : null, input, schemaReference, output, schemaReference2)
    {
    }

    /// <summary>
    /// Location-aware field-assigning constructor; false tells the base that this is not an error
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptFilterInputOutput(ref LocationInfo locationInfo, TdsKeyword filter, TdsKeyword input, TdsTptSchemaSpecification schemaReference, TdsKeyword output, TdsTptSchemaSpecification schemaReference2)
      : base(ref locationInfo, false)
    {
      this.Filter = filter;
      this.Input = input;
      this.SchemaReference = schemaReference;
      this.Output = output;
      this.SchemaReference2 = schemaReference2;
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptFilterInputOutput(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsTptFilterInputOutput(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error node at a location: the base gets true, and all five member fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsTptFilterInputOutput(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptFilterInputOutput(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdsConstants.TptFilterInputOutput; }
    }


    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Each case maps to declaration order; the five cases match SlotCount, and any other index
      // throws ArgumentException.
      switch(index)
      {
      case 0:
        return slot.Fill(Filter);
      case 1:
        return slot.Fill(Input);
      case 2:
        return slot.Fill(SchemaReference);
      case 3:
        return slot.Fill(Output);
      case 4:
        return slot.Fill(SchemaReference2);
      default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 5;  }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptFilterInputOutput, Builder> Factory
    {
      // NodeFactory is built on first access and kept in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Either schema argument left null keeps the current member. For example, Copy(newSpec) yields
    /// a node with SchemaReference set to newSpec and SchemaReference2 unchanged. The three
    /// keywords are always carried over.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptFilterInputOutput Copy(
        TdsTptSchemaSpecification schemaReference = null,
        TdsTptSchemaSpecification schemaReference2 = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = TdsEmit.Instance.CreateTptFilterInputOutput(Filter, Input, schemaReference ?? SchemaReference, Output, schemaReference2 ?? SchemaReference2);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // All five children go through the replacer context before a new node is emitted; this
      // instance is not modified.
      return TdsEmit.Instance.CreateTptFilterInputOutput(
          ctx.Apply(Filter)
        , ctx.Apply(Input)
        , ctx.Apply(SchemaReference)
        , ctx.Apply(Output)
        , ctx.Apply(SchemaReference2)
      );
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptFilterInputOutput, Builder>
    {
      protected override TdsTptFilterInputOutput CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTptFilterInputOutput(ref location);
      }

      protected override TdsTptFilterInputOutput CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTptFilterInputOutput(text);
      }

      public override Builder CreateBuilder(TdsTptFilterInputOutput node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTptFilterInputOutput>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Writes members in the same sequence that CreateObject reads and casts them back.
      /// </summary>
      protected override void WriteChildren(TdsTptFilterInputOutput node, SerializerContext ctx)
      {
        ctx.Write(node.Filter);
        ctx.Write(node.Input);
        ctx.Write(node.SchemaReference);
        ctx.Write(node.Output);
        ctx.Write(node.SchemaReference2);
      }

      protected override TdsTptFilterInputOutput CreateObject(SerializerContext ctx)
      {
        var member0 = (TdsKeyword)ctx.Read();
        var member1 = (TdsKeyword)ctx.Read();
        var member2 = (TdsTptSchemaSpecification)ctx.Read();
        var member3 = (TdsKeyword)ctx.Read();
        var member4 = (TdsTptSchemaSpecification)ctx.Read();
        // Passes the filler argument, so deserialized members skip MemberValidation.
        return new TdsTptFilterInputOutput(
            member0
          , member1
          , member2
          , member3
          , member4
          , 0
        );
      }
    }

    /// <summary> Semantic builder.  </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptFilterInputOutput>
    {
      /// <summary>
      /// Builder-side holder for the first schema child; the keyword children have no builder
      /// state.
      /// </summary>
      private BaseBuilder.Member<TdsTptSchemaSpecification> schemaReference;
      private BaseBuilder.Member<TdsTptSchemaSpecification> schemaReference2;

      public Builder(TdsTptFilterInputOutput origin = null)
      :base(origin)
      {
        // When seeded from a node, the member slots start with that node's two schema
        // specifications.
        if (origin != null)
        {
          schemaReference.Value = origin.SchemaReference;
          schemaReference2.Value = origin.SchemaReference2;
        }
      }

      
      public override int TypeId
      {
        get { return TdsConstants.TptFilterInputOutput; }
      }

      public TdsTptSchemaSpecification SchemaReference
      {
        get { return schemaReference.Value; }
        set
        {
          // Null is rejected here with ArgumentNullException; any other value replaces the slot
          // through SetValue with this builder passed along.
          schemaReference.SetValue(value ?? throw new ArgumentNullException("value", "SchemaReference value can't be null."), this);
        }
      }

      public TBuilder GetSchemaReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdsTptSchemaSpecification
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // Returns a builder for this member obtained through the given factory; the slot is passed
        // by ref, so GetBuilder works on the field itself.
        return GetBuilder(factory, ref schemaReference);
      }

      public void SetSchemaReferenceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : TdsTptSchemaSpecification
      {
        // Attaches a nested builder to the member slot in place of a plain value.
        schemaReference.SetBuilder(builder, this);
      }

      public MemberProxy<TdsTptSchemaSpecification> GetSchemaReferenceSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's own field rather
        // than a copy of it.
        return CreateMemberProxy<Builder, TdsTptSchemaSpecification>(this, (
          Builder builder) => ref builder.schemaReference);
      }

      public TdsTptSchemaSpecification SchemaReference2
      {
        get { return schemaReference2.Value; }
        set
        {
          // Same null rule as SchemaReference: a null value throws before the slot is touched.
          schemaReference2.SetValue(value ?? throw new ArgumentNullException("value", "SchemaReference2 value can't be null."), this);
        }
      }

      public TBuilder GetSchemaReference2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdsTptSchemaSpecification
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref schemaReference2);
      }

      public void SetSchemaReference2Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : TdsTptSchemaSpecification
      {
        schemaReference2.SetBuilder(builder, this);
      }

      public MemberProxy<TdsTptSchemaSpecification> GetSchemaReference2Slot()
      {
        return CreateMemberProxy<Builder, TdsTptSchemaSpecification>(this, (
          Builder builder) => ref builder.schemaReference2);
      }

      protected override TdsTptFilterInputOutput BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, the current member values go to Copy, and a null from GetValue leaves
          // the origin's schema specification in place.
          return Origin.Copy(schemaReference.GetValue(), schemaReference2.GetValue(), CopyTrackerToken);
        }

        try
        {
          // Without an origin, only the two schema members and Comments are passed to TdsEmit. An
          // ArgumentNullException is rethrown as the builder's missing-member exception.
          return TdsEmit.Instance.TptFilterInputOutput(
                schemaReference.GetValue()
            , schemaReference2.GetValue()
            , Comments
          );
        }
        catch (ArgumentNullException errorNode)
        {
          throw GetMissingMemberException(errorNode);
        }
      }
    }
  }
} // end of namespace Miberia.T12Data.Script.Ast
