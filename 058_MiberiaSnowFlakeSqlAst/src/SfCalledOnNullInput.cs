// WARNING: Please, do not modify this file since it was generated automatically by SourceCodeGenerator.

namespace Miberia.SnowFlake.Sql.Ast {
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// A SfCalledOnNullInput represents an compound node in a syntax tree or graph.
  /// </summary><remarks>This class should not be instantiated directly by client code, instead
  /// use SfEmit to create instances.</remarks>
  [ExcludeFromCodeCoverage]
  public class SfCalledOnNullInput : SfCompound, global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic
   {
    /// <summary>
    /// The node factory is created on the first read of this property and the same instance is
    /// returned on later reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfCalledOnNullInput, SfCalledOnNullInput.Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    private static NodeFactory factory;

    /// <summary>
    /// The validation call sits inside the constructor-chaining argument, so a null member throws
    /// before any field is assigned. It returns true or throws, so the conditional always passes on
    /// called. The trailing 0 picks the protected four-keyword overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCalledOnNullInput(SqlKeyword called, SqlKeyword on, SqlKeyword @null, SqlKeyword input)
      : this(MemberValidation(called, on, @null, input) ? called : null, on, @null, input, 0)
    {
    }

    /// <summary>
    /// Members are checked in declaration order, and only the first null one is reported. For
    /// example, if both on and input are null, the ArgumentNullException names "On".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword called, SqlKeyword on, SqlKeyword @null, SqlKeyword input)
    {
      string p = null;
      if (called == null) p = "Called";
      else if (on == null) p = "On";
      else if (@null == null) p = "Null";
      else if (input == null) p = "Input";
      if (p != null) throw new ArgumentNullException(p, "SfCalledOnNullInput must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected SfCalledOnNullInput(SqlKeyword called, SqlKeyword on, SqlKeyword @null, SqlKeyword input, int __filler) : base(0)
    {
      this.Called = called;
      this.On = on;
      this.Null = @null;
      this.Input = input;
    }

    /// <summary>
    /// Like the first constructor, validation runs in the chaining argument, before the
    /// location-aware overload stores the members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCalledOnNullInput(SqlKeyword called, SqlKeyword on, SqlKeyword @null, SqlKeyword input, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(called, on, @null, input) ? called : null, on, @null, input)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfCalledOnNullInput(ref LocationInfo locationInfo, SqlKeyword called, SqlKeyword on, SqlKeyword @null, SqlKeyword input) : base(ref locationInfo, false)
    {
      this.Called = called;
      this.On = on;
      this.Null = @null;
      this.Input = input;
    }

    /// <summary>
    /// Leaves all four members unset and lets a derived class decide whether the node is flagged as
    /// an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCalledOnNullInput(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by NodeFactory to build an error node from raw text. The four members stay unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfCalledOnNullInput(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes true as the error flag to the base. NodeFactory uses this overload for error nodes
    /// that have only a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfCalledOnNullInput(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfCalledOnNullInput(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Supplies the error nodes and builders behind the static Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfCalledOnNullInput, SfCalledOnNullInput.Builder>
    {
      protected override SfCalledOnNullInput CreateErrorNode(ref LocationInfo location)
      {
        return new SfCalledOnNullInput(ref location);
      }

      protected override SfCalledOnNullInput CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfCalledOnNullInput(text);
      }

      public override Builder CreateBuilder(SfCalledOnNullInput node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfCalledOnNullInput>
    {
      public override long Key { get { return uniqueKey; } }
      private const long uniqueKey = 639276724022705883;

      /// <summary>
      /// The write order Called, On, Null, Input must match the read order in CreateObject. C#
      /// evaluates arguments left to right, so the four Read calls there fill the parameters in
      /// that same order.
      /// </summary>
      protected override void WriteChildren(SfCalledOnNullInput node, SerializerContext ctx)
      {
        ctx.Write(node.Called);
        ctx.Write(node.On);
        ctx.Write(node.Null);
        ctx.Write(node.Input);
      }

      protected override SfCalledOnNullInput CreateObject(SerializerContext ctx)
      {
        return new SfCalledOnNullInput((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SfConstants.CalledOnNullInput; }
    }

    /// <summary>
    /// Slot indexes 0 to 3 follow the same member order as serialization. Any other index throws,
    /// so SlotCount must stay at 4 if members change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill(Called);
        case 1: return slot.Fill(On);
        case 2: return slot.Fill(Null);
        case 3: return slot.Fill(Input);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 4; }
    }

    public readonly SqlKeyword Called;
    public readonly SqlKeyword On;
    public readonly SqlKeyword Null;
    public readonly SqlKeyword Input;
    public const string NodeName = "CalledOnNullInput";

    /// <summary>
    /// Builds the new node through SfEmit from this node's four keywords, then registers it with
    /// TrackCopy using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfCalledOnNullInput Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = SfEmit.Instance.CreateCalledOnNullInput(this.Called, this.On, this.Null, this.Input);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Each child is passed through ctx.Apply, and a new node is built from the results through
    /// SfEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SfEmit.Instance.CreateCalledOnNullInput(ctx.Apply(this.Called), ctx.Apply(this.On), ctx.Apply(this.Null), ctx.Apply(this.Input));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfCalledOnNullInput>
    {

      public Builder(SfCalledOnNullInput origin = null) : base(origin)
      {
      }

      public override int TypeId
      {
        get { return SfConstants.CalledOnNullInput; }
      }

      /// <summary>
      /// With an origin, the builder returns a tracked copy of it. Otherwise it calls SfEmit with
      /// only the comments. If that call throws ArgumentNullException, the exception from
      /// GetMissingMemberException is thrown in its place.
      /// </summary>
      protected override SfCalledOnNullInput BuildImpl()
      {
        if (Origin != null) return Origin.Copy(CopyTrackerToken);
        try {
          return SfEmit.Instance.CalledOnNullInput(comments: this.Comments);
        } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }

}
