/*
 * Represents an INTO option of an execute body as an AST node with a single required SqlInto
 * child. The internal constructors check that the child is not null. The protected overloads,
 * which take a filler int or a location, skip that check, and the serializer uses the filler one
 * when it reads a node back. The slot methods expose the child as slot 0. Copy and Replace rebuild
 * the node through SqlEmit.Instance, and the nested Builder collects the child, either directly or
 * through a child builder, before it builds a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
#nullable enable
namespace Miberia.AnsiSql.AST
{
  public class SqlExecuteBodyInto : SqlExecuteBodyOption
  {
    public readonly SqlInto Into;
    /// <summary> The node's name. </summary>
    public new const string NodeName = @"ExecuteBodyInto";
    private static NodeFactory factory;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExecuteBodyInto(SqlInto into) : this(MemberValidation(into) ? into : default, 0) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    static bool MemberValidation(SqlInto into)
    {
      string emptyMember =       into == null ? "Into" :
      null;
      if (emptyMember != null)
      {
        throw new ArgumentNullException(emptyMember, "SqlExecuteBodyInto must not contain null members.");
      }
      return true;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyInto(SqlInto into, int __filler) : base(0)
    {
      Into = into;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExecuteBodyInto(SqlInto into, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(into) ? into : default) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyInto(ref LocationInfo locationInfo, SqlInto into) : base(ref locationInfo, false)
    {
      Into = into;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyInto(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    /// <summary>
    /// Builds an error node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExecuteBodyInto(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Builds an error node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExecuteBodyInto(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyInto(PlainAtom node) : base(node) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int AstType
    {
      get
      {
        return SqlConstants.ExecuteBodyInto;
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only slot, matching a SlotCount of 1; any other index throws
      // ArgumentException.
      if (index == 0)
      {
        return slot.Fill(Into);
      }
      throw new ArgumentException("Index out of bounds");
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }
    /// <summary>
    /// Gets a <see cref="Factory"/> instance that makes SqlExecuteBodyInto nodes.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public static Factory<SqlExecuteBodyInto, Builder> Factory
    {
      get
      {
        // The factory is created on the first read and reused afterwards.
        return factory ?? (factory = new NodeFactory());
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public SqlExecuteBodyInto Copy(Sequence<SqlArgumentBase, SqlComma> arguments = default(Sequence<SqlArgumentBase, SqlComma>), ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      // The new node wraps a copy of Into made with the same arguments and tracker source, not the
      // existing child, and the copy is then registered through TrackCopy.
      SqlExecuteBodyInto copy = SqlEmit.Instance.CreateExecuteBodyInto(Into.Copy(arguments, trackerTokenSource));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    /// <summary>
    /// Replace internal nodes according to the specified context.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // ctx.Apply decides the replacement for Into, and a new node is always built around its
      // result.
      return SqlEmit.Instance.CreateExecuteBodyInto(ctx.Apply(Into));
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private class NodeFactory : Factory<SqlExecuteBodyInto, Builder>
    {
      /// <summary>
      /// Both error forms map to the error constructors, and CreateBuilder seeds a Builder from an
      /// existing node.
      /// </summary>
      protected override SqlExecuteBodyInto CreateErrorNode(ref LocationInfo location)
      {
        return new SqlExecuteBodyInto(ref location);
      }
      protected override SqlExecuteBodyInto CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlExecuteBodyInto(text);
      }
      public override Builder CreateBuilder(SqlExecuteBodyInto node)
      {
        return new Builder(node);
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlExecuteBodyInto>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(SqlExecuteBodyInto node, SerializerContext ctx)
      {
        // Only Into is written, and CreateObject reads exactly one value back, so the two must
        // stay in step.
        ctx.Write(node.Into);
      }
      protected override SqlExecuteBodyInto CreateObject(SerializerContext ctx)
      {
        // This uses the filler constructor, so a null value read back is not rejected here; the
        // cast throws if the value is not a SqlInto.
        return new SqlExecuteBodyInto((SqlInto)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723485687145L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<SqlExecuteBodyInto>
    {
      private Member<SqlInto> into;
      /// <summary>
      /// A builder made from an existing node starts with that node's Into; with no origin, nothing
      /// is copied.
      /// </summary>
      public Builder(SqlExecuteBodyInto? origin = null) : base(origin)
      {
        if (Origin != null)
        {
          into.Value = Origin.Into;
        }
      }
      public override int TypeId
      {
        get { return SqlConstants.ExecuteBodyInto; }
      }
      public SqlInto Into
      {
        set
        {
          // Null is rejected here, so a missing Into can only come from never setting it.
          this.into.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Into value can't be null."), this);
        }
        get
        {
          return into.Value;
        }
      }
      public TBuilder GetIntoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInto where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Gets or creates a child builder of the requested kind for Into through the base builder;
        // the parameterless overload below uses SqlInto.Factory.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlInto, TNode, TBuilder>(factory, ref into);
      }
      public SqlInto.Builder GetIntoBuilder()
      {
        return this.GetIntoBuilder(SqlInto.Factory);
      }
      public void SetIntoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInto
      {
        into.SetBuilder(builder, this);
      }
      public MemberProxy<SqlInto> GetIntoSlot()
      {
        // The static lambda returns a reference to the field, so the proxy reads and writes this
        // builder's own into member.
        return CreateMemberProxy<Builder, SqlInto>(this, static builder => ref builder.into);
      }
      protected override SqlExecuteBodyInto BuildImpl()
      {
        try
        {
          // A child builder, when present, wins over a stored value. There is no shortcut for an
          // origin, so a new node is always made. A missing Into surfaces as ArgumentNullException
          // and is rethrown as the exception from GetMissingMemberException.
          return SqlEmit.Instance.ExecuteBodyInto(into.Builder?.Build() ?? into.Value);
        }
        catch (ArgumentNullException nullException)
        {
          throw GetMissingMemberException(nullException);
        }
      }
    }
  }
}
