/*
 * Models a three-child syntax node made of a leading keyword, a SET keyword and a server character
 * set, built on the character data type base that stores those children. Callers reach it through
 * Factory, whose builder carries only the server character set. Copy and Replace build a new node
 * through TdEmit instead of changing this one. Slots expose the children in a fixed order, and the
 * nested Serializer writes and reads them in that same order, so these orderings must stay
 * aligned. The factory makes error nodes from a location or from raw text.
 */
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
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
  [CategoryAttribute("DDL Content", true, false)]
  [GrammarElementAttribute("[Create Table] CHARACTER SET", true, false)]
  public class TdCharacterSetPhrase
      : TdAbstractCharacterDataType
  {
    public const string NodeName = "CharacterSetPhrase";


    /// <summary>
    /// Alias for the inherited Keyword, the child in slot 0.
    /// </summary>
    public SqlKeyword Character
    {
      get { return Keyword; }
    }

    /// <summary>
    /// Validating entry point: CheckMembers runs inside the constructor initializer, so a null
    /// child throws before the base constructor stores anything. The check always returns true,
    /// which leaves keyword unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCharacterSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
      : this(CheckMembers(keyword, set, serverCharacterSet) ? keyword : null, set, serverCharacterSet, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool CheckMembers(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
    {
      // Reports only the first null in the order Keyword, Set, ServerCharacterSet. For example,
      // with both set and serverCharacterSet null, the exception names "Set".
      string name = keyword == null ? "Keyword" :
      set == null ? "Set" :
      serverCharacterSet == null ? "ServerCharacterSet" : null;
      if (name != null)
        throw new ArgumentNullException(name, String.Format("{0} must not contain null members.", "TdCharacterSetPhrase"));

      return true;
    }

    /// <summary>
    /// The unused int only separates this signature from the internal three-argument one. It skips
    /// CheckMembers, and the Serializer calls it with deserialized children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCharacterSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet, int __filler)
      : base(keyword, set, serverCharacterSet, 0)
    {
    }

    /// <summary>
    /// Runs the same null check as the three-argument constructor, and also carries the source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCharacterSetPhrase(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet, ref LocationInfo locationInfo)
      : this(ref locationInfo, CheckMembers(keyword, set, serverCharacterSet) ? keyword : null, set,  serverCharacterSet)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdCharacterSetPhrase(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
      : base(ref locationInfo, keyword, set, serverCharacterSet)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdCharacterSetPhrase(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdCharacterSetPhrase(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: it forwards isError as true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCharacterSetPhrase(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdCharacterSetPhrase(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdConstants.CharacterSetPhrase; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indexes here must agree with SlotCount and with the Serializer's write order. For example,
      // index 2 yields the server character set and index 3 throws.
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
    /// Created on first access and reused after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCharacterSetPhrase, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Lets copy calls made through the base type return this concrete type with a new server
    /// character set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdAbstractCharacterDataType CopyAbstractCharacterDataType(TdServerCharacterSet serverCharacterSet, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(serverCharacterSet, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TdCharacterSetPhrase Copy(TdServerCharacterSet serverCharacterSet = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current server character set, so Copy cannot clear it. Keyword
      // and Set always come from this node.
      TdCharacterSetPhrase instance = TdEmit.Instance.CreateCharacterSetPhrase(Keyword, Set, serverCharacterSet != null ? serverCharacterSet : ServerCharacterSet);
      // Registers the new instance against this one, using the optional token source.
      TrackCopy(instance, trackerTokenSource);
      return instance;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child passes through the replacer context, and a new node is built from the three
      // results.
      return TdEmit.Instance.CreateCharacterSetPhrase(ctx.Apply(Keyword), ctx.Apply(Set), ctx.Apply(ServerCharacterSet));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdCharacterSetPhrase, Builder>
    {
      protected override TdCharacterSetPhrase CreateErrorNode(ref LocationInfo location)
      {
        return new TdCharacterSetPhrase(ref location);
      }

      protected override TdCharacterSetPhrase CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdCharacterSetPhrase(text);
      }

      public override Builder CreateBuilder(TdCharacterSetPhrase node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCharacterSetPhrase>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Write order must match the Read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(TdCharacterSetPhrase node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
        ctx.Write(node.Set);
        ctx.Write(node.ServerCharacterSet);
      }

      protected override TdCharacterSetPhrase CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the three reads return keyword, set and server
        // character set in turn.
        return new TdCharacterSetPhrase((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdServerCharacterSet)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCharacterSetPhrase>
    {
      /// <summary>
      /// The only child the builder tracks. Keyword and Set come either from Origin or from TdEmit.
      /// </summary>
      private Member<TdServerCharacterSet> serverCharacterSet;

      public Builder(TdCharacterSetPhrase origin = null) : base(origin)
      {
        if (origin != null)
        {
          serverCharacterSet.Value = origin.ServerCharacterSet;
        }
      }

      public override int TypeId
      {
        get { return TdConstants.CharacterSetPhrase; }
      }

      public TdServerCharacterSet ServerCharacterSet
      {
        get { return serverCharacterSet.Value; }
        // Rejects null at assignment instead of at build time.
        set { serverCharacterSet.SetValue(value ?? throw new ArgumentNullException("value", string.Format("{0} value can't be null.", "ServerCharacterSet")), this); }
      }

      public TBuilder GetServerCharacterSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdServerCharacterSet
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Returns a nested builder bound to the serverCharacterSet member.
        return ((IBaseBuilder)this).GetBuilder(factory, ref serverCharacterSet);
      }

      public void SetServerCharacterSetBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdServerCharacterSet
      {
        serverCharacterSet.SetBuilder(builder, this);
      }

      public MemberProxy<TdServerCharacterSet> GetServerCharacterSetSlot()
      {
        // The proxy reaches the field by reference through the lambda.
        return CreateMemberProxy(this, (Builder builder) => ref builder.serverCharacterSet);
      }

      protected override TdCharacterSetPhrase BuildImpl()
      {
        // When editing an existing node, the builder copies it, keeping its keywords and replacing
        // the server character set.
        if (Origin != null)
        {
          return Origin.Copy(serverCharacterSet.GetValue(), CopyTrackerToken);
        }
        try
        {
          return TdEmit.Instance.CharacterSetPhrase(serverCharacterSet.GetValue(), Comments);
        }
        catch (ArgumentNullException e)
        {
          // An ArgumentNullException from TdEmit is rethrown as the builder's missing-member
          // error.
          throw GetMissingMemberException(e);
        }
      }
    }

    private static NodeFactory factory;
    private const long uniqueKey = 639276723623842380L;
  }
}
