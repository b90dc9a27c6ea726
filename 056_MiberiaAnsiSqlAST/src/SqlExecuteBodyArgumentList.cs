/*
 * Wraps one SqlArgumentList as an option of an EXECUTE body and exposes it as the node's only
 * child, in slot 0. The internal constructors reject a null list, while the protected and
 * error-node constructors skip that check. A lazily created NodeFactory makes error nodes and
 * builders. The Serializer writes and reads the single child under its own key. The Builder keeps
 * either a finished list or a nested list builder, and BuildImpl prefers the nested builder's
 * result.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
  #region SqlExecuteBodyArgumentList
  public class SqlExecuteBodyArgumentList : SqlExecuteBodyOption
  {
    #region Members
    /// <summary>
    /// Only child, in slot 0. It is null on error nodes.
    /// </summary>
    public readonly SqlArgumentList ArgumentList;
    public const string NodeName = "ExecuteBodyArgumentList";
    static NodeFactory factory;
    private const long uniqueKey = 639276723485681441L;

    #endregion
    #region NodeFactory
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlExecuteBodyArgumentList, SqlExecuteBodyArgumentList.Builder>
    {
      protected override SqlExecuteBodyArgumentList CreateErrorNode(ref LocationInfo location)
      {
        return new SqlExecuteBodyArgumentList(ref location);
      }
      protected override SqlExecuteBodyArgumentList CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlExecuteBodyArgumentList(text);
      }
      public override SqlExecuteBodyArgumentList.Builder CreateBuilder(SqlExecuteBodyArgumentList node)
      {
        return new SqlExecuteBodyArgumentList.Builder(node);
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation runs before chaining, so a null list throws ArgumentNullException and
    /// nothing is assigned. The 0 selects the unvalidated overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExecuteBodyArgumentList(SqlArgumentList argumentList) : this(MemberValidation(argumentList) ? argumentList : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlArgumentList argumentList)
    {
      string missingMemberName = argumentList == null ? "ArgumentList" : null;
      if(missingMemberName != null)
      {
        throw new ArgumentNullException(missingMemberName, "SqlExecuteBodyArgumentList must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The filler int only separates this overload's signature. The Serializer uses it to construct
    /// without validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlExecuteBodyArgumentList(SqlArgumentList argumentList, int __filler) : base (0)
    {
      this.ArgumentList = argumentList;
    }
    /// <summary>
    /// Validating variant that also records the source location and marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExecuteBodyArgumentList(SqlArgumentList argumentList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(argumentList) ? argumentList : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlExecuteBodyArgumentList(ref LocationInfo locationInfo, SqlArgumentList argumentList) : base(ref locationInfo, false)
    {
        this.ArgumentList = argumentList;
    }
    [ExcludeFromCodeCoverage]
    protected SqlExecuteBodyArgumentList(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlExecuteBodyArgumentList (Sequence<PlainAtom> text) : base (text)
    {
    }

    /// <summary>
    /// Error-node form: isError is true and ArgumentList stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlExecuteBodyArgumentList(ref LocationInfo locationInfo) : base (ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlExecuteBodyArgumentList(PlainAtom node) : base (node)
    {
    }
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.ExecuteBodyArgumentList; }}
    /// <summary>
    /// Only index 0 is valid, matching SlotCount 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if(index == 0)
      {
        return slot.Fill(this.ArgumentList);
      }
      throw new ArgumentException ("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlExecuteBodyArgumentList, SqlExecuteBodyArgumentList.Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// Unlike SqlExecute.Copy, this takes the argument sequence rather than a replacement list. It
    /// copies the inner list with those arguments and the same token source, wraps the result in a
    /// new node, and tracks that node too.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlExecuteBodyArgumentList Copy(Sequence<SqlArgumentBase, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlExecuteBodyArgumentList copy = SqlEmit.Instance.CreateExecuteBodyArgumentList(this.ArgumentList.Copy(arguments, trackerTokenSource));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds through SqlEmit with the replacer applied to the single child.
      return SqlEmit.Instance.CreateExecuteBodyArgumentList(ctx.Apply(this.ArgumentList));
    }

    #endregion
    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlExecuteBodyArgumentList>
    {
      #region Methods
      public override long Key { get { return SqlExecuteBodyArgumentList.uniqueKey; } }

      /// <summary>
      /// Write children nodes.
      /// </summary>
      /// <param name="node">Node to be written.</param>
      /// <param name="ctx">Serialization context.</param>
      protected override void WriteChildren(SqlExecuteBodyArgumentList node, SerializerContext ctx)
      {
        // Single child, so CreateObject performs exactly one matching Read.
        ctx.Write(node.ArgumentList);
      }


      /// <summary>
      /// Creates node instance.
      /// </summary>
      /// <param name="ctx">Serialization context.</param>
      /// <returns>Node instance.</returns>
      protected override SqlExecuteBodyArgumentList CreateObject(SerializerContext ctx)
      {
        // Casts the one read child and uses the filler constructor, which skips the null check.
        return new SqlExecuteBodyArgumentList((SqlArgumentList)ctx.Read(), 0);
      }
      #endregion
    }

    #endregion

    #region Builder
    /// <summary>
    /// Builder for this node. It has no origin branch in BuildImpl, so an origin only seeds the
    /// initial member value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlExecuteBodyArgumentList>
    {
      #region Members
      BaseBuilder.Member<SqlArgumentList> argumentList;
      #endregion

      #region Constructors
      /// <summary>
      /// Copies the origin's list into the member so an unmodified builder rebuilds with the same
      /// child.
      /// </summary>
      public Builder(SqlExecuteBodyArgumentList origin = null) : base (origin)
      {
        if(origin != null)
        {
          this.argumentList.Value = origin.ArgumentList;
        }
      }
      #endregion

      #region Members
      public override int TypeId { get { return SqlConstants.ExecuteBodyArgumentList; } }
      public SqlArgumentList ArgumentList
      {
        get {return this.argumentList.Value; }
        // Null is rejected up front; an unset member instead surfaces as a missing-member error at
        // build time.
        set { this.argumentList.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ArgumentList value can't be null."), this); }
      }
      public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: SqlArgumentList
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.argumentList);
      }
            /// <summary>
            /// Convenience overload that supplies SqlArgumentList.Factory, so callers get a
            /// SqlArgumentList.Builder without naming the generic types.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentListBuilder() => GetArgumentListBuilder(SqlArgumentList.Factory);
      public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlArgumentList
      {
        this.argumentList.SetBuilder(builder, this);
      }
      public MemberProxy<SqlArgumentList> GetArgumentListSlot()
      {
          return BaseBuilder.CreateMemberProxy(this, builder => ref builder.argumentList);
      }
      #endregion

      #region Methods
      /// <summary>
      /// A nested builder, when present, is built first and its result used; otherwise the stored
      /// value is passed. If both are absent, SqlEmit's ArgumentNullException is converted into the
      /// base missing-member exception.
      /// </summary>
      protected override SqlExecuteBodyArgumentList BuildImpl()
      {
          try
          {
            return SqlEmit.Instance.ExecuteBodyArgumentList(this.argumentList.Builder?.Build() ?? this.argumentList.Value);
          }
          catch(ArgumentNullException ex)
          {
            throw base.GetMissingMemberException(ex);
          }
      }
      #endregion
    }
    #endregion
  }
  #endregion
}
