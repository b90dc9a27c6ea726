/*
 * Represents a recovery option as a syntax-tree node with exactly two child nodes, FirstKeyword
 * and SecondKeyword, which generic traversal reaches through a two-slot GetSlot/SlotCount pair.
 * Public construction goes through validating internal constructors. Error constructors leave both
 * children null, and the serializer rebuilds nodes through an unchecked constructor. Copy and
 * Replace emit new nodes through TSqlEmit rather than changing this one, since both fields are
 * readonly. The nested Builder holds editable values, taken from an existing node when one is
 * given, and on build either copies that origin or emits a fresh node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlRecoveryOption : TSqlCompound, ITSqlOptionSpec
  {
    public readonly SqlName FirstKeyword;
    public readonly TSqlSetRecoveryOptionKeyword SecondKeyword;

    public const string NodeName = "RecoveryOption";

    #region Constructors
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null argument throws before
    /// any base constructor runs. It returns true, so the conditional simply passes firstKeyword
    /// through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlRecoveryOption(SqlName firstKeyword, TSqlSetRecoveryOptionKeyword secondKeyword)
      : this(MemberValidation(firstKeyword, secondKeyword) ? firstKeyword : null, secondKeyword, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName firstKeyword, TSqlSetRecoveryOptionKeyword secondKeyword)
    {
      // Checks in member order and reports only the first null, so with both arguments null the
      // exception names FirstKeyword.
      string e = firstKeyword is null ? "FirstKeyword" : secondKeyword is null ? "SecondKeyword" : null;
      if (e != null)
      {
        throw new System.ArgumentNullException(e, "TSqlRecoveryOption must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int only separates this signature from the validating overload. This constructor
    /// skips the null checks, and it is the one the serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlRecoveryOption(SqlName firstKeyword, TSqlSetRecoveryOptionKeyword secondKeyword, int __filler)
      : base(0)
    {
      FirstKeyword = firstKeyword;
      SecondKeyword = secondKeyword;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlRecoveryOption(SqlName firstKeyword, TSqlSetRecoveryOptionKeyword secondKeyword, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(firstKeyword, secondKeyword) ? firstKeyword : null, secondKeyword)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlRecoveryOption(ref LocationInfo locationInfo, SqlName firstKeyword, TSqlSetRecoveryOptionKeyword secondKeyword)
      : base(ref locationInfo, false)
    {
      FirstKeyword = firstKeyword;
      SecondKeyword = secondKeyword;
    }

    /// <summary>
    /// This and the following error constructors set neither child, so FirstKeyword and
    /// SecondKeyword stay null on error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlRecoveryOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlRecoveryOption(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlRecoveryOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlRecoveryOption(PlainAtom node)
      : base(node)
    {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TSqlConstants.RecoveryOption; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indices follow declaration order and must stay in step with SlotCount; any index
      // other than 0 or 1 throws.
      if (index == 0)
      {
        return slot.Fill(FirstKeyword);
      }
      if (index == 1)
      {
        return slot.Fill(SecondKeyword);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    #region Factory
    private static NodeFactory factory;

    /// <summary>
    /// The factory is created on first access, and that instance is returned on every later access.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlRecoveryOption, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlRecoveryOption, Builder>
    {
      protected override TSqlRecoveryOption CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlRecoveryOption(ref location);
      }
      protected override TSqlRecoveryOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlRecoveryOption(text);
      }
      public override Builder CreateBuilder(TSqlRecoveryOption node)
      {
        return new Builder(node);
      }
    }
    #endregion

    [ExcludeFromCodeCoverage]
    public TSqlRecoveryOption Copy(SqlName firstKeyword = null, TSqlSetRecoveryOptionKeyword secondKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument means keep the current child, so Copy cannot clear a member. For example,
      // Copy(secondKeyword: k) reuses FirstKeyword and swaps only the second keyword.
      TSqlRecoveryOption e = TSqlEmit.Instance.CreateRecoveryOption(firstKeyword ?? FirstKeyword, secondKeyword ?? SecondKeyword);
      TrackCopy(e, trackerTokenSource);
      return e;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child is passed through the replacer context, and a new node is emitted from the
      // results; this node is left unchanged.
      return TSqlEmit.Instance.CreateRecoveryOption(ctx.Apply<SqlName>(FirstKeyword), ctx.Apply<TSqlSetRecoveryOptionKeyword>(SecondKeyword));
    }

    #region Serializer
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlRecoveryOption>
    {
      
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(TSqlRecoveryOption node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject, or children would be cast to
        // the wrong types on load.
        ctx.Write(node.FirstKeyword);
        ctx.Write(node.SecondKeyword);
      }

      protected override TSqlRecoveryOption CreateObject(SerializerContext ctx)
      {
        return new TSqlRecoveryOption(
          (SqlName)ctx.Read(), (TSqlSetRecoveryOptionKeyword)ctx.Read(), 0);
      }
    }
    #endregion


    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlRecoveryOption>
    {
      #region Members
      /// <summary>
      /// firstKeyword can hold either a node or a nested builder, while secondKeyword is held only
      /// as a plain value.
      /// </summary>
      BaseBuilder.Member<SqlName> firstKeyword;
      TSqlSetRecoveryOptionKeyword secondKeyword;
      #endregion

      #region Constructors
      public Builder(TSqlRecoveryOption origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          firstKeyword.Value = origin.FirstKeyword;
          secondKeyword = origin.SecondKeyword;
        }
      }
      #endregion

      public override int TypeId { get { return TSqlConstants.RecoveryOption; } }
      public SqlName FirstKeyword
      {
        get { return firstKeyword.Value; }
        set { firstKeyword.SetValue(value ?? throw new System.ArgumentNullException("value", "FirstKeyword value can't be null."), this); }
      }

      public TBuilder GetFirstKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref firstKeyword);
      }

      public void SetFirstKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        firstKeyword.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetFirstKeywordSlot()
      {
        return CreateMemberProxy(this, builder => ref builder.firstKeyword);
      }

      public TSqlSetRecoveryOptionKeyword SecondKeyword
      {
        get { return secondKeyword; }
        set
        {
          // Null is rejected only for a builder with no origin. With an origin, a null here
          // reaches Copy, whose null-coalescing keeps the origin's SecondKeyword.
          if (Origin is null && value is null) throw new System.ArgumentNullException("value", "SecondKeyword value can't be null.");
          secondKeyword = value;
          SetModified();
        }
      }

      protected override TSqlRecoveryOption BuildImpl()
      {
        if (Origin != null)
        {
          // A builder that has an origin goes through Copy, so the new node is tracked with
          // CopyTrackerToken.
          return Origin.Copy(firstKeyword.GetValue(), secondKeyword, CopyTrackerToken);
        }
        try
        {
          return TSqlEmit.Instance.RecoveryOption(firstKeyword.GetValue(), secondKeyword);
        }
        catch (System.ArgumentNullException e)
        {
          // A missing required member from the emit call is rethrown through
          // GetMissingMemberException instead of surfacing as a raw ArgumentNullException.
          throw GetMissingMemberException(e);
        }
      }
    }
    #endregion
    /// <summary>
    /// Returned by Serializer.Key to identify this node type's serializer.
    /// </summary>
    private const long uniqueKey = 639276723841972928L;
  }
}
