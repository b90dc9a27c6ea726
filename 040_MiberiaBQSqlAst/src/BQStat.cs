/*
 * Represents a BigQuery statement together with its terminating semicolon as an immutable
 * syntax-tree node with two children: the statement and the semicolon. The internal constructors
 * check that neither child is null before storing them. Other constructors build error nodes from
 * a location, raw text or a single atom. Copy, Replace, the serializer and the nested Builder all
 * create new nodes through BQEmit.Instance or the unchecked constructor. The nested Builder edits
 * only the statement; the semicolon comes from the original node or from BQEmit.Instance.Stat.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using Miberia.BQ.Sql.Ast;

using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{
  public class BQStat :
     SqlStat,
     ISqlStatementWithTermination,
     IScriptLineageRelation

  {
    public const string NodeName = "Stat";
    /// <summary>
    /// The static constructor fills this from BQLanguageServices.InitToken, so BQLanguageServices
    /// is initialized before any BQStat is constructed.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Serializer returns this as its Key.
    /// </summary>
    private const long uniqueKey = 639276723729996501L;

    public RelationKind RelationKind => RelationKind.SqlStatement;

    /// <summary>
    /// The factory is created on first access and cached in the static field after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<BQStat, Builder> Factory => factory ?? (factory = new NodeFactory());

    public readonly ISqlStatement Stat;

    public ISqlStatement GetStatement() {
        return Stat;
    }

    public readonly SqlPunctuator Semicolon;

    static BQStat() {
      InitToken = BQLanguageServices.InitToken;
    }

    /// <summary>
    /// The call to MemberValidation sits inside the argument so the null check runs before the
    /// chained constructor. It either returns true or throws, so stat always passes through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
  internal BQStat(ISqlStatement stat, SqlPunctuator semicolon) 
         : this(MemberValidation(stat, semicolon) ? stat : null, semicolon, 0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(ISqlStatement stat, SqlPunctuator semicolon)
    {
      // Stat is tested first, so if both members are null the exception names "Stat".
      string memberName = stat == null ? "Stat" : semicolon == null ? "Semicolon" : null;
      if (memberName != null) { throw new ArgumentNullException(memberName, "BQStat must not contain null members."); }
      return true;
    }

    /// <summary>
    /// The unused int parameter only gives this constructor a different signature from the checked
    /// internal one. It stores members without validation, and the serializer relies on that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQStat(ISqlStatement stat, SqlPunctuator semicolon, int __filler)
      : base(0) {
      _ = InitToken;
      Stat = stat;
      Semicolon = semicolon;
    }

    [ExcludeFromCodeCoverage]
    internal BQStat(ISqlStatement stat, SqlPunctuator semicolon, ref LocationInfo locationInfo) 
         : this(ref locationInfo, MemberValidation(stat, semicolon) ? stat : null, semicolon)
    { }

    [ExcludeFromCodeCoverage]
    protected BQStat(ref LocationInfo locationInfo, ISqlStatement stat, SqlPunctuator semicolon)
      : base(ref locationInfo, false) {
      _ = InitToken;
      Stat = stat;
      Semicolon = semicolon;
    }

    /// <summary>
    /// This constructor and the ones after it create error nodes and leave Stat and Semicolon
    /// unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQStat(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal BQStat(Sequence<PlainAtom> text)
      : base(text) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal BQStat(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected BQStat(PlainAtom node)
      : base(node) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => BQConstants.Stat;

    /// <summary>
    /// The index order is 0 for the statement and 1 for the semicolon, and it must match SlotCount.
    /// Any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {

      switch (index) {
      // Stat is typed as ISqlStatement, so it is cast to ICompound for the slot.
      case 0: return slot.Fill((ICompound)Stat);
      case 1: return slot.Fill(Semicolon);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// A null stat keeps the current statement. The semicolon is always reused, so Copy cannot
    /// replace it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public BQStat Copy(ISqlStatement stat = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
      var clone = BQEmit.Instance.CreateStat(stat ?? Stat, Semicolon);

      // Links the clone to this node through the optional tracker token source.
      TrackCopy(clone, trackerTokenSource);
      return clone;
    }

    /// <summary>
    /// Both children go through the replacer context, so any replacement of either one is reflected
    /// in the new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return BQEmit.Instance.CreateStat(ctx.Apply(Stat), ctx.Apply(Semicolon));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => BQLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<BQStat, Builder>
    {
      protected override BQStat CreateErrorNode(ref LocationInfo location) {
        return new BQStat(ref location);
      }
      protected override BQStat CreateErrorNode(Sequence<PlainAtom> text) {
        return new BQStat(text);
      }

      public override Builder CreateBuilder(BQStat node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQStat>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order (statement, then semicolon) must match the two reads in CreateObject.
      /// </summary>
      protected override void WriteChildren(BQStat node, SerializerContext ctx) {
        ctx.Write(node.Stat);
        ctx.Write(node.Semicolon);
      }

      protected override BQStat CreateObject(SerializerContext ctx) {
        // The two reads run in argument order, first the statement and then the semicolon.
        return new BQStat((ISqlStatement)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQStat>
    {
      /// <summary>
      /// Only the statement is editable. There is no semicolon member.
      /// </summary>
      private Member<ISqlStatement> stat;

      public Builder(BQStat origin = null) : base(origin) {
        if (origin != null) {
          stat.Value = origin.Stat;
        }
      }

      public override int TypeId {
         get { return BQConstants.Stat; }
      }

      public ISqlStatement Stat {
        get { return stat.Value; }
        // Null is rejected here, so a missing statement can only come from a builder that was
        // never set.
        set { stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this); }
      }

      public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlStatement
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref stat);
            }
            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                stat.SetBuilder(builder, this);
            }
            public MemberProxy<ISqlStatement> GetStatSlot()
            {
                return CreateMemberProxy<Builder, ISqlStatement>(this, builder => ref builder.stat);
            }

      /// <summary>
      /// With an origin, the new statement is put into a copy that keeps the origin's semicolon.
      /// Without one, BQEmit.Instance.Stat builds the node along with any collected Comments.
      /// </summary>
      protected override BQStat BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(stat.GetValue(), CopyTrackerToken);

        }
        
        try
        {
          return BQEmit.Instance.Stat(stat.GetValue(), Comments);
        }
        catch (ArgumentNullException x)
        {
          // An ArgumentNullException from construction is turned into the builder's missing-member
          // exception.
          throw GetMissingMemberException(x);
        }
      }
    }
  }
}
