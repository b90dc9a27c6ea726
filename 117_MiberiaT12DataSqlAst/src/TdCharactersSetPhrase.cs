/*
 * Defines the CHARACTERS SET variant of the TdCharacterSetPhrase node: a node with three children,
 * a leading keyword, a SET keyword and a server character set, stored by the character data type
 * base. Construction checks for null children unless it goes through the filler overload or the
 * error-node constructors. The nested Builder edits only the server character set, and Copy and
 * Replace create new nodes through TdEmit. The slot order, the serializer's write order and its
 * read order all follow keyword, set, server character set.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Sql.Ast
{
  public class TdCharactersSetPhrase
      : TdAbstractCharacterDataType
  {
    public const string NodeName = "CharactersSetPhrase";


    /// <summary>
    /// Alias for the inherited Keyword, which sits in slot 0.
    /// </summary>
    public SqlKeyword Characters
    {
      get { return Keyword; }
    }

    /// <summary>
    /// CheckMembers runs in the constructor initializer, so null children throw before the base
    /// stores them. Its result is always true, so keyword passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCharactersSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
      : this(CheckMembers(keyword, set, serverCharacterSet) ? keyword : null, set, serverCharacterSet, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool CheckMembers(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
    {
      // Names only the first null found, checked in the order Keyword, then Set, then
      // ServerCharacterSet.
      string name = keyword == null ? "Keyword" :
      set == null ? "Set" :
      serverCharacterSet == null ? "ServerCharacterSet" : null;
      if (name != null)
        throw new ArgumentNullException(name, String.Format("{0} must not contain null members.", "TdCharactersSetPhrase"));

      return true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the checking one. Deserialization
    /// comes here, so it skips CheckMembers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCharactersSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet, int __filler)
      : base(keyword, set, serverCharacterSet, 0)
    {
    }

    /// <summary>
    /// Same check as above, plus a source location for the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCharactersSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet, ref LocationInfo locationInfo)
      : this(ref locationInfo, CheckMembers(keyword, set, serverCharacterSet) ? keyword : null, set,  serverCharacterSet)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdCharactersSetPhrase(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
      : base(ref locationInfo, keyword, set, serverCharacterSet)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdCharactersSetPhrase(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdCharactersSetPhrase(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Creates an error node by passing isError as true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCharactersSetPhrase(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdCharactersSetPhrase(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdConstants.CharactersSetPhrase; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Must stay in step with SlotCount and with WriteChildren. For example, index 1 is Set, and
      // any index above 2 throws.
      switch (index)
      {
        case 0: return slot.Fill(Keyword);
        case 1: return slot.Fill(Set);
        case 2: return slot.Fill(ServerCharacterSet);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }

    /// <summary>
    /// The factory is built on first use and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCharactersSetPhrase, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Base-typed copying lands here, so the result keeps its CHARACTERS SET type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdAbstractCharacterDataType CopyAbstractCharacterDataType(TdServerCharacterSet serverCharacterSet, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(serverCharacterSet, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TdCharactersSetPhrase Copy(TdServerCharacterSet serverCharacterSet = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Passing null reuses ServerCharacterSet, so a copy always has one. Keyword and Set are
      // carried over unchanged.
      TdCharactersSetPhrase instance = TdEmit.Instance.CreateCharactersSetPhrase(Keyword, Set, serverCharacterSet != null ? serverCharacterSet : ServerCharacterSet);
      // Links the copy to this node through the optional tracker token source.
      TrackCopy(instance, trackerTokenSource);
      return instance;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to all three children and builds a new node from the results.
      return TdEmit.Instance.CreateCharactersSetPhrase(ctx.Apply(Keyword), ctx.Apply(Set), ctx.Apply(ServerCharacterSet));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdCharactersSetPhrase, Builder>
    {
      protected override TdCharactersSetPhrase CreateErrorNode(ref LocationInfo location)
      {
        return new TdCharactersSetPhrase(ref location);
      }

      protected override TdCharactersSetPhrase CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdCharactersSetPhrase(text);
      }

      public override Builder CreateBuilder(TdCharactersSetPhrase node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCharactersSetPhrase>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The order written here is the order CreateObject reads back.
      /// </summary>
      protected override void WriteChildren(TdCharactersSetPhrase node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
        ctx.Write(node.Set);
        ctx.Write(node.ServerCharacterSet);
      }

      protected override TdCharactersSetPhrase CreateObject(SerializerContext ctx)
      {
        // Arguments evaluate left to right, so the reads line up with Keyword, Set and
        // ServerCharacterSet.
        return new TdCharactersSetPhrase((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdServerCharacterSet)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCharactersSetPhrase>
    {
      /// <summary>
      /// The builder holds only this child. The keywords come from Origin or from TdEmit.
      /// </summary>
      private Member<TdServerCharacterSet> serverCharacterSet;

      public Builder(TdCharactersSetPhrase origin = null) : base(origin)
      {
        if (origin != null)
        {
          serverCharacterSet.Value = origin.ServerCharacterSet;
        }
      }

      public override int TypeId
      {
        get { return TdConstants.CharactersSetPhrase; }
      }

      public TdServerCharacterSet ServerCharacterSet
      {
        get { return serverCharacterSet.Value; }
        // A null value throws here, naming ServerCharacterSet in the message.
        set { serverCharacterSet.SetValue(value ?? throw new ArgumentNullException("value", string.Format("{0} value can't be null.", "ServerCharacterSet")), this); }
      }

      public TBuilder GetServerCharacterSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdServerCharacterSet
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Hands out a child builder bound to the serverCharacterSet member.
        return ((IBaseBuilder)this).GetBuilder(factory, ref serverCharacterSet);
      }

      public void SetServerCharacterSetBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdServerCharacterSet
      {
        serverCharacterSet.SetBuilder(builder, this);
      }

      public MemberProxy<TdServerCharacterSet> GetServerCharacterSetSlot()
      {
        // Exposes the member by reference through the lambda, so the proxy writes the builder's
        // own field.
        return CreateMemberProxy(this, (Builder builder) => ref builder.serverCharacterSet);
      }

      protected override TdCharactersSetPhrase BuildImpl()
      {
        if (Origin != null)
        {
          // With an Origin, the build copies it, keeping its keywords and swapping in the current
          // server character set.
          return Origin.Copy(serverCharacterSet.GetValue(), CopyTrackerToken);
        }
        try
        {
          return TdEmit.Instance.CharactersSetPhrase(serverCharacterSet.GetValue(), Comments);
        }
        catch (ArgumentNullException e)
        {
          // Turns the null-argument failure into the builder's missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
    }

    private static NodeFactory factory;
    private const long uniqueKey = 639276723623843611L;
  }
}
