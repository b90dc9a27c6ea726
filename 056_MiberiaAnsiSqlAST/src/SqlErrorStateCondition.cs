/*
 * Models an error-state condition: an optional SqlState keyword, an optional options keyword, and
 * a required state-code expression. It provides text rendering, traversal slots, copying,
 * replacement and serialization. Nodes stay immutable, and changes go through Copy, Replace or the
 * nested Builder. The Builder keeps the state code in a Member slot that can hold either a
 * finished expression or a child builder, and resolves it when built. The serializer writes the
 * three children in the same order that GetSlot numbers them, and CreateObject reads them back in
 * that order.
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
  public class SqlErrorStateCondition : SqlCompound, ISqlExceptionValue, ISqlRaiseOption
  {
    /// <summary>
    /// Optional keyword. GetConditionValue puts its text first when it is present.
    /// </summary>
    public readonly Option<SqlKeyword> SqlState;
    public readonly Option<SqlErrorStateOptionsKeyword> Value;
    /// <summary>
    /// Required expression, validated as non-null by the internal constructors.
    /// </summary>
    public readonly SqlExpr StateCode;
    public new const string NodeName = "ErrorStateCondition";
    /// <summary>
    /// Either optional part that is absent is omitted. Output is the present texts joined by
    /// single spaces.
    /// </summary>
    public virtual string GetConditionValue()
    {
      // The prefix grows by each present part's text plus a trailing space. For example, if only
      // SqlState is present with text S and StateCode.GetValue() returns C, the result is "S C".
      // If neither optional part is present, the result is just C.
      string prefix = "";
      if (this.SqlState.HasValue) prefix += this.SqlState.Value.Text + " ";
      if (this.Value.HasValue) prefix += this.Value.Value.Text + " ";
      return prefix + this.StateCode.GetValue();
    }

    #region NodeFactory class

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlErrorStateCondition, Builder>
    {
      protected override SqlErrorStateCondition CreateErrorNode(ref LocationInfo location)
      {
        return new SqlErrorStateCondition(ref location);
      }
      protected override SqlErrorStateCondition CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlErrorStateCondition(text);
      }
      public override Builder CreateBuilder(SqlErrorStateCondition node)
      {
        return new Builder(node);
      }
    }
    #endregion

    #region Factory members
    /// <summary>
    /// Cached factory instance, created on first access of Factory.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Only StateCode is checked. Both Options may be empty without error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr stateCode)
    {
      string __nullname = stateCode == null ? "StateCode" : null;
      if (__nullname != null) throw new ArgumentNullException(__nullname, "SqlErrorStateCondition must not contain null members.");
      return true;
    }
    /// <summary>
    /// Validation runs inside the argument list, so a null state code throws before the filler
    /// constructor assigns anything.
    /// </summary>
    internal SqlErrorStateCondition(Option<SqlKeyword> sqlState, Option<SqlErrorStateOptionsKeyword> value, SqlExpr stateCode) : this(MemberValidation(stateCode) ? sqlState : default, value, stateCode, 0) { }

    internal SqlErrorStateCondition(Option<SqlKeyword> sqlState, Option<SqlErrorStateOptionsKeyword> value, SqlExpr stateCode, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stateCode) ? sqlState : default, value, stateCode) { }

    /// <summary>
    /// The int parameter only separates this overload from the internal one. It skips validation,
    /// which the serializer relies on when it rebuilds a node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlErrorStateCondition(Option<SqlKeyword> sqlState, Option<SqlErrorStateOptionsKeyword> value, SqlExpr stateCode, int __filler)
      : base(0)
    {
      this.SqlState = sqlState;
      this.Value = value;
      this.StateCode = stateCode;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlErrorStateCondition(ref LocationInfo locationInfo, Option<SqlKeyword> sqlState, Option<SqlErrorStateOptionsKeyword> value, SqlExpr stateCode)
      : base(ref locationInfo, false)
    {
      this.SqlState = sqlState;
      this.Value = value;
      this.StateCode = stateCode;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlErrorStateCondition(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlErrorStateCondition(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    /// <summary>
    /// Builds an error node, with all three members left at their defaults.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlErrorStateCondition(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlErrorStateCondition(PlainAtom node)
      : base(node)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        { return SqlConstants.ErrorStateCondition; }
      }
    }
    /// <summary>
    /// Slots are numbered 0 SqlState, 1 Value, 2 StateCode. Any other index throws, which matches
    /// SlotCount returning 3.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          {
            // Empty Options still fill their slot, so indexes 0 and 1 are valid whether or not the
            // keyword is present.
            return this.SqlState.Fill(ref slot);
          }
        case 1:
          {
            return this.Value.Fill(ref slot);
          }
        case 2:
          {
            return slot.Fill((ICompound)this.StateCode);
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
        { return 3; }
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new static Factory<SqlErrorStateCondition, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }
    /// <summary>
    /// Null arguments keep the current members. sqlState true inserts the SqlState keyword and
    /// false drops it. value takes a nullable Option, so passing an empty Option clears it while
    /// passing null keeps it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlErrorStateCondition Copy(bool? sqlState = null, Option<SqlErrorStateOptionsKeyword>? value = null, SqlExpr stateCode = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlErrorStateCondition result = SqlEmit.Instance.CreateErrorStateCondition(sqlState.HasValue ? (sqlState.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.SqlState : Option.Empty) : this.SqlState, value ?? this.Value, stateCode ?? this.StateCode);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs the replacer over every child and returns a new node, leaving this one unchanged.
      return SqlEmit.Instance.CreateErrorStateCondition(ctx.Apply<SqlKeyword>(this.SqlState), ctx.Apply<SqlErrorStateOptionsKeyword>(this.Value), ctx.Apply<SqlExpr>(this.StateCode));
    }
    #endregion
    #region Serializer class
    /// <summary>
    /// The Export attribute lets this serializer be discovered as an ISerializerDelegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlErrorStateCondition>
    {
      protected override void WriteChildren(SqlErrorStateCondition node, SerializerContext ctx)
      {
        node.SqlState.Serialize(ctx);
        node.Value.Serialize(ctx);
        // The state code is written last, matching the read order in CreateObject.
        ctx.Write<SqlExpr>(node.StateCode);
      }
      protected override SqlErrorStateCondition CreateObject(SerializerContext ctx)
      {
        return new SqlErrorStateCondition(Option<SqlKeyword>.Read(ctx), Option<SqlErrorStateOptionsKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
      }
      public override long Key
      {
        get { return uniqueKey; }
      }
    }
    private const long uniqueKey = 639276723486156435L;
    #endregion

    #region SqlErrorStateCondition Builder class

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlErrorStateCondition>
    {
      /// <summary>
      /// Tri-state: null keeps the origin's keyword, true adds SqlState, false removes it. The
      /// constructor sets true only when the origin has one.
      /// </summary>
      private bool? sqlState;
      private SqlErrorStateOptionsKeyword value;
      /// <summary>
      /// Holds either a finished expression or a nested builder, which are resolved through
      /// GetValue at build time.
      /// </summary>
      private Member<SqlExpr> stateCode;
      public Builder(SqlErrorStateCondition origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          if (origin.SqlState.HasValue)
          {
            this.sqlState = origin.SqlState.HasValue;
          }
          if (origin.Value.HasValue)
          {
            this.value = origin.Value.Value;
          }
          {
            this.stateCode.Value = origin.StateCode;
          }
        }
      }
      public override int TypeId
      {
        get
        {
          { return SqlConstants.ErrorStateCondition; }
        }
      }
      public bool? SqlState
      {
        get
        {
          { return this.sqlState; }
        }
        set
        {
          this.sqlState = value;
          this.SetModified();
        }
      }
      public SqlErrorStateOptionsKeyword Value
      {
        get
        {
          { return this.value; }
        }
        set
        {
          this.value = value;
          this.SetModified();
        }
      }
      public SqlExpr StateCode
      {
        get
        {
          { return this.stateCode.Value; }
        }
        set
        {
          // Null is rejected even when an origin exists. Setting through SetValue also ties the
          // change to this builder.
          this.stateCode.SetValue(value ?? throw new ArgumentNullException("value", "StateCode value can't be null."), this);
        }
      }
      /// <summary>
      /// Returns a builder for the state code created from the given factory, stored in the Member
      /// slot so that BuildImpl builds it later.
      /// </summary>
      public TBuilder GetStateCodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.stateCode);
      }
      public void SetStateCodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        this.stateCode.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
      }
      public MemberProxy<SqlExpr> GetStateCodeSlot()
      {
        // Exposes the state-code Member by reference, so the proxy reads and writes the builder's
        // own field.
        return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.stateCode);
      }
      protected override SqlErrorStateCondition BuildImpl()
      {
        if (this.Origin != null)
        {
          // With an origin, the pending values go through Copy, where a null sqlState keeps the
          // origin's keyword.
          return this.Origin.Copy(this.sqlState, (Option<SqlErrorStateOptionsKeyword>)this.value, this.stateCode.GetValue(), this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return SqlEmit.Instance.ErrorStateCondition(this.stateCode.GetValue(), this.sqlState, this.value, this.Comments);
          }
          catch (ArgumentNullException __argexception)
          {
            // Reports a missing required member, such as an unset state code, through the
            // builder's own exception instead of the raw null-argument error.
            throw this.GetMissingMemberException(__argexception);
          }
        }
      }
    }
    #endregion
  }
}
