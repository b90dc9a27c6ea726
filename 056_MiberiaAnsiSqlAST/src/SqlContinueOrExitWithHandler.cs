/*
 * Holds one required condition-handler keyword and one optional keyword as an immutable
 * syntax-tree node, along with its error-node factory, serializer and mutable builder. New nodes
 * come from SqlEmit, or from the nested Builder, which either copies an origin node through Copy
 * or asks SqlEmit for a fresh one. Generic traversal reaches the two children by slot index
 * through GetSlot and SlotCount. The serializer writes the same two children in the same order and
 * reads them back in that order.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using p = Zenletia.Common.AST.PlainAtom;

namespace Miberia.AnsiSql.AST
{
  public class SqlContinueOrExitWithHandler : SqlCompound, ISqlExceptionActionHandler
  {
    /// <summary>
    /// Required member: the public constructors reject null here, and GetOptionName reads its Text
    /// without a null check.
    /// </summary>
    public readonly SqlConditionHandlerKeyword ContinueOrExit;
    /// <summary>
    /// Optional keyword: an empty Option means it is absent from the node.
    /// </summary>
    public readonly Option<SqlKeyword> Handler;
    public new const string NodeName = "ContinueOrExitWithHandler";
    public virtual string GetOptionName()
    {
      // Returns only the required keyword's text and ignores whether Handler is present.
      return this.ContinueOrExit.Text;
    }

    #region NodeFactory class

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlContinueOrExitWithHandler, Builder>
    {
      protected override SqlContinueOrExitWithHandler CreateErrorNode(ref LocationInfo location)
      {
        return new SqlContinueOrExitWithHandler(ref location);
      }
      protected override SqlContinueOrExitWithHandler CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlContinueOrExitWithHandler(text);
      }
      public override Builder CreateBuilder(SqlContinueOrExitWithHandler node)
      {
        return new Builder(node);
      }
    }
    #endregion

    #region Factory members
    /// <summary>
    /// Cached factory instance, created lazily by the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// The validation call runs inside the chained constructor's argument list, so a null member
    /// throws before any field is assigned; the null branch of the ternary is never taken because
    /// MemberValidation returns true or throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlContinueOrExitWithHandler(SqlConditionHandlerKeyword continueOrExit, Option<SqlKeyword> handler)
      : this(MemberValidation(continueOrExit) ? continueOrExit : null, handler, 0)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlConditionHandlerKeyword continueOrExit)
    {
      string __nullname = continueOrExit == null ? "ContinueOrExit" : null;
      if (__nullname != null) throw new ArgumentNullException(__nullname, "SqlContinueOrExitWithHandler must not contain null members.");
      return true;
    }
    /// <summary>
    /// The unused int parameter keeps this overload apart from the internal one with the same
    /// member types; it skips validation, so callers such as the serializer must supply a non-null
    /// keyword themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlContinueOrExitWithHandler(SqlConditionHandlerKeyword continueOrExit, Option<SqlKeyword> handler, int __filler)
      : base(0)
    {
      this.ContinueOrExit = continueOrExit;
      this.Handler = handler;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlContinueOrExitWithHandler(SqlConditionHandlerKeyword continueOrExit, Option<SqlKeyword> handler, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(continueOrExit) ? continueOrExit : null, handler)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlContinueOrExitWithHandler(ref LocationInfo locationInfo, SqlConditionHandlerKeyword continueOrExit, Option<SqlKeyword> handler)
      : base(ref locationInfo, false)
    {
      this.ContinueOrExit = continueOrExit;
      this.Handler = handler;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlContinueOrExitWithHandler(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// This constructor and the two below build error or placeholder nodes from raw text, a
    /// location or a plain atom, and leave both members at their defaults.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlContinueOrExitWithHandler(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    /// <summary>
    /// Passing true marks the node as an error node, which is what NodeFactory.CreateErrorNode
    /// relies on.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlContinueOrExitWithHandler(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlContinueOrExitWithHandler(PlainAtom node)
      : base(node)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        { return SqlConstants.ContinueOrExitWithHandler; }
      }
    }
    /// <summary>
    /// Slot order is fixed: 0 is the required keyword and 1 the optional one. Any index other than
    /// 0 or 1 throws, which matches SlotCount returning 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          {
            return slot.Fill((Atom)this.ContinueOrExit);
          }
        case 1:
          {
            // An absent Handler still fills the slot through Option.Fill, so index 1 stays valid
            // either way.
            return this.Handler.Fill(ref slot);
          }
        default:
          {
            throw new ArgumentException("Index out of bounds");
          }
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        { return 2; }
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new static Factory<SqlContinueOrExitWithHandler, Builder> Factory
    {
      get
      {
        // The factory is created on first access and reused afterwards.
        return factory ?? (factory = new NodeFactory());
      }
    }
    /// <summary>
    /// A null argument keeps the current value. For handler, true installs the Handler keyword,
    /// false removes it, and null keeps this node's Option. For example, Copy(handler: false) gives
    /// a node with the same keyword and no Handler.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlContinueOrExitWithHandler Copy(SqlConditionHandlerKeyword continueOrExit = null, bool? handler = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlContinueOrExitWithHandler result = SqlEmit.Instance.CreateContinueOrExitWithHandler(continueOrExit == null ? this.ContinueOrExit : continueOrExit, handler.HasValue ? (handler.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Handler : Option.Empty) : this.Handler);
      // Records the new node against this one, using the supplied token source when there is one.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs the replacer over each child and builds a new node from the results, so the original
      // node is never mutated.
      return SqlEmit.Instance.CreateContinueOrExitWithHandler(ctx.Apply<SqlConditionHandlerKeyword>(this.ContinueOrExit), ctx.Apply<SqlKeyword>(this.Handler));
    }
    #endregion
    #region Serializer class
    /// <summary>
    /// The Export attribute registers this class as an ISerializerDelegate for discovery through
    /// System.ComponentModel.Composition.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlContinueOrExitWithHandler>
    {
      protected override void WriteChildren(SqlContinueOrExitWithHandler node, SerializerContext ctx)
      {
        ctx.Write<SqlConditionHandlerKeyword>(node.ContinueOrExit);
        // The write order must match CreateObject: the keyword first, then the Option.
        node.Handler.Serialize(ctx);
      }
      protected override SqlContinueOrExitWithHandler CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so the deserialized keyword does not go through the null
        // check.
        return new SqlContinueOrExitWithHandler((SqlConditionHandlerKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
      }
      public override long Key
      {
        get { return uniqueKey; }
      }
    }
    private const long uniqueKey = 639276723486155193L;
    #endregion

    #region SqlContinueOrExitWithHandler Builder class

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlContinueOrExitWithHandler>
    {
      /// <summary>
      /// Holds the pending keyword. With an origin, null means keep the origin's value.
      /// </summary>
      private SqlConditionHandlerKeyword continueOrExit;
      /// <summary>
      /// Tri-state: null keeps the origin's Handler, true adds it, false removes it. The
      /// constructor sets true only when the origin has a Handler and otherwise leaves null.
      /// </summary>
      private bool? handler;
      public Builder(SqlContinueOrExitWithHandler origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.continueOrExit = origin.ContinueOrExit;
          if (origin.Handler.HasValue)
          {
            this.handler = origin.Handler.HasValue;
          }
        }
      }
      public override int TypeId
      {
        get
        {
          { return SqlConstants.ContinueOrExitWithHandler; }
        }
      }
      public SqlConditionHandlerKeyword ContinueOrExit
      {
        get
        {
          { return this.continueOrExit; }
        }
        set
        {
          // Null is rejected only without an origin, because with an origin a null value just
          // tells Copy to keep the existing keyword.
          if (this.Origin == null && value == null) throw new ArgumentNullException("value", "ContinueOrExit value can't be null.");
          this.continueOrExit = value;
          this.SetModified();
        }
      }
      public bool? Handler
      {
        get
        {
          { return this.handler; }
        }
        set
        {
          this.handler = value;
          this.SetModified();
        }
      }
      protected override SqlContinueOrExitWithHandler BuildImpl()
      {
        if (this.Origin != null)
        {
          // With an origin, the build delegates to Copy, so any field left null keeps the origin's
          // value.
          return this.Origin.Copy(this.continueOrExit, this.handler, this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return SqlEmit.Instance.ContinueOrExitWithHandler(this.continueOrExit, this.handler, this.Comments);
          }
          catch (ArgumentNullException __argexception)
          {
            // Turns the null-argument failure from SqlEmit into the builder's missing-member
            // exception, so callers see which member was never set.
            throw this.GetMissingMemberException(__argexception);
          }
        }
      }
    }
    #endregion
  }
}
