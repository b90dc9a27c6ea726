/*
 * Models a clause made of an optional keyword flag (Output) and a required SqlInto child as an
 * immutable AST node. Its two children are exposed through numbered slots, written and read by a
 * serializer in the same order, and rebuilt through Copy, Replace or the nested Builder. The
 * Builder holds the keyword as a nullable bool and the Into child as a value or nested builder,
 * and BuildImpl turns them into a node. With an origin, BuildImpl goes through Copy; without one,
 * it goes through Db2Emit.
 */
#pragma warning disable CS0108 // Missing new keyword in hiding member.  Reason:  CS0108 is useful but false positive (https://github.com/dotnet/roslyn/issues/10751)
#pragma warning disable CS0114 // Missing new keyword in hiding member.  Reason:  CS0114 is useful but false positive (https://github.com/dotnet/roslyn/issues/10751)
#pragma warning disable CS0642 // Empty statement

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using RawSequence =  Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.DB2.Sql.Ast
{
  using SqlKeyword = global::Miberia.AnsiSql.AST.SqlKeyword;
  using SqlInto = global::Miberia.AnsiSql.AST.SqlInto;


  /// <summary>
  /// Represents a Db2PrepareOutputClause.
  /// </summary>
  public class Db2PrepareOutputClause : Db2Compound
  {
    public const string NodeName = "PrepareOutputClause";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key, so serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723740694448L;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlInto into)
    {
      var memberName = into == null ? "Into" : null;
      if (memberName != null) throw new ArgumentNullException(memberName, "Db2PrepareOutputClause must not contain null members.");
      return true;
    }

    /// <summary>
    /// Gets the <see cref="SqlKeyword" /> associated with this <see cref="Db2PrepareOutputClause" /> if it is not empty.
    /// </summary>
    public readonly Option<SqlKeyword> Output;
    /// <summary>
    /// Gets the <see cref="SqlInto" /> associated with this <see cref="Db2PrepareOutputClause" />.
    /// </summary>
    public readonly SqlInto Into;


    [ExcludeFromCodeCoverage]
    internal Db2PrepareOutputClause(Option<SqlKeyword> output, SqlInto into) : this(MemberValidation(into) ? output : default, into, 0) { }

    [ExcludeFromCodeCoverage]
    internal Db2PrepareOutputClause(Option<SqlKeyword> output, SqlInto into, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(into) ? output : default, into) { }

    [ExcludeFromCodeCoverage]
    protected Db2PrepareOutputClause(Option<SqlKeyword> output, SqlInto into, int __filler) : base(0)
    {
      Output = output;
      Into = into;
    }

    [ExcludeFromCodeCoverage]
    protected Db2PrepareOutputClause(ref LocationInfo locationInfo, Option<SqlKeyword> output, SqlInto into) : base(ref locationInfo, false) //for copy recovery
    {
      Output = output;
      Into = into;
    }

    [ExcludeFromCodeCoverage]
    protected Db2PrepareOutputClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) //empty, for error nodes
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2PrepareOutputClause (RawSequence text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2PrepareOutputClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) // for missing nodes
    {
    }

    [SuppressMessage ("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "node")]
    [ExcludeFromCodeCoverage]
    protected Db2PrepareOutputClause (PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.PrepareOutputClause; } }

    /// <summary>
    /// Slot 0 is Output and slot 1 is Into, matching SlotCount of 2 and the order the Serializer
    /// writes them in; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return Output.Fill(ref slot);
        case 1: return slot.Fill(Into);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    
    /// <summary>
    /// Gets a <see cref="Db2PrepareOutputClause.NodeFactory" /> that can be used to create or read a <see cref="Db2PrepareOutputClause" />
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2PrepareOutputClause, Builder> Factory
    {
      // The factory is created on first access and reused afterwards.
      get { return factory ?? (factory = new NodeFactory()); }
    }
  
    /// <summary>
    /// Null arguments keep the current values. For output, true sets the Output keyword and false
    /// empties it; for example, Copy(output: false) on a node with the keyword gives a node with
    /// the same Into and no keyword. TrackCopy then links the result to this node through the
    /// optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2PrepareOutputClause Copy(bool? output = null, SqlInto into = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = Db2Emit.Instance.CreatePrepareOutputClause(output.HasValue ? (output.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Output : Option.Empty) : this.Output, into == null ? this.Into : into);
      base.TrackCopy(result, trackerTokenSource);
      return result;
    }

    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both children are passed through the replacer context, and a new node is built from
      // whatever it returns.
      return Db2Emit.Instance.CreatePrepareOutputClause(ctx.Apply<SqlKeyword>(this.Output), ctx.Apply<SqlInto>(this.Into));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2PrepareOutputClause, Builder>
    {
      protected override Db2PrepareOutputClause CreateErrorNode (ref LocationInfo location)
      {
        return new Db2PrepareOutputClause (ref location);
      }
      
      protected override Db2PrepareOutputClause CreateErrorNode(RawSequence text)
      {
        return new Db2PrepareOutputClause(text);
      }

      public override Builder CreateBuilder (Db2PrepareOutputClause node)
      {
        return new Builder (node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2PrepareOutputClause>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(Db2PrepareOutputClause node, SerializerContext ctx)
      {
        // Output is written before Into, and CreateObject must read them back in that same order.
        node.Output.Serialize(ctx);
        ctx.Write<SqlInto>(node.Into);
      }

      protected override Db2PrepareOutputClause CreateObject(SerializerContext ctx)
      {
        // Uses the non-validating constructor, so a null Into read from the stream is not rejected
        // here.
        return new Db2PrepareOutputClause(
          Option<SqlKeyword>.Read(ctx),
          (SqlInto)ctx.Read(),
          0);
      }
    }
    
    /// <summary>
    /// This builder is used to create or modify <see cref="Db2PrepareOutputClause" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2PrepareOutputClause>
    {
      /// <summary>
      /// Creates a new <see cref="Db2PrepareOutputClause.Builder" /> based on a instance of a <see cref="Db2PrepareOutputClause" />.
      /// </summary>
      /// <param name="origin">Instance of a <see cref="Db2PrepareOutputClause" /> used for initialization, or null to create a new object.</param>
      public Builder(Db2PrepareOutputClause origin = null) : base(origin)
      {
        if (origin != null)
        {
          // Only a present keyword is mapped, to true; an absent one leaves output null rather
          // than false. Copy treats null as keeping the origin's empty Output, so the result is
          // the same either way.
          if (origin.Output.HasValue) output = origin.Output.HasValue;
          into.Value = origin.Into;
        }
      }

      public override int TypeId { get { return Db2Constants.PrepareOutputClause; } }
      
      /// <summary>
      /// Null means unchanged, true means the keyword is present and false means it is absent.
      /// </summary>
      private bool? output;
      /// <summary>
      /// Gets or sets <see cref="SqlKeyword"/> for this <see cref="Db2PrepareOutputClause" />.
      /// <seealso cref="Db2PrepareOutputClause.Output"/>
      /// </summary>
      /// <value>
      /// The <see cref="SqlKeyword"/> for this <see cref="Db2PrepareOutputClause" />.
      /// </value>
      public bool? Output
      {
        get { return output; }
        set 
        { 
          output = value; 
          SetModified(); 
        }
      }
      
      /// <summary>
      /// Holds either a plain SqlInto value or a nested builder for it; BuildImpl prefers the
      /// builder when one is set.
      /// </summary>
      private Builder.Member<SqlInto> into;
      /// <summary>
      /// Gets or sets <see cref="SqlInto"/> for this <see cref="Db2PrepareOutputClause" />.
      /// <seealso cref="Db2PrepareOutputClause.Into"/>
      /// </summary>
      /// <value>
      /// The <see cref="SqlInto"/> for this <see cref="Db2PrepareOutputClause" />.
      /// </value>
      public SqlInto Into
      {
        get { return into.Value; }
        // Null is rejected when it is assigned, not later at build time.
        set { into.SetValue(value ?? throw new ArgumentNullException("value", "Into value can't be null."), this); }
      }
      
      public TBuilder GetIntoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlInto
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Gets the builder for the Into member from the given factory by passing the member by
        // reference.
        return GetBuilder<SqlInto, TNode, TBuilder>(factory, ref into);
      }

      public SqlInto.Builder GetIntoBuilder()
      {
        return GetIntoBuilder(SqlInto.Factory);
      }

      public void SetIntoBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlInto
      {
        into.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlInto> GetIntoSlot()
      {
        // The static lambda returns a reference to this builder's into field, so the proxy can
        // read and write that member directly.
        return CreateMemberProxy<Builder, SqlInto>(this, static builder => ref builder.into);
      }
      

      protected override Db2PrepareOutputClause BuildImpl()
      {
        // When the builder started from an existing node, Copy keeps any member left unchanged and
        // records the copy through CopyTrackerToken. A nested Into builder is built first and
        // takes precedence over the stored value.
        if (Origin != null)
          return Origin.Copy(
            output: output,
            into: into.Builder?.Build() ?? into.Value,
            trackerTokenSource: CopyTrackerToken);

        try
        {
          // Without an origin, a new node is built through the emitter, and the builder's Comments
          // are attached to it.
          return Db2Emit.Instance.PrepareOutputClause(
            output: output,
            into: into.Builder?.Build() ?? into.Value,
            comments: Comments);
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException from node creation is replaced by the exception that
          // GetMissingMemberException returns.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
