/*
 * Models the closing part of a REPEAT loop body as an immutable AST node. The statement list, the
 * optional END keyword and the optional end label come from SqlBaseLoopBody, and this class adds
 * the UNTIL keyword, the tested condition and the closing REPEAT keyword. The internal
 * constructors reject null required members and then hand off to protected constructors that only
 * store fields. The serializer and NodeFactory call the protected and error constructors directly.
 * GetSlot, WriteChildren and CreateObject all use one child order. Edits create new nodes: Copy
 * and Replace go through SqlEmit.Instance.CreateRepeatBody, and the nested Builder gathers changes
 * and then calls Copy or SqlEmit.Instance.RepeatBody.
 */
using Zenletia.Common.AST;
using System;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Represents a SQL</summary>
  /// <remarks>
  /// <code>RepeatBody</code></remarks>
  /// <definition><code>
  /// 
  /// Structural node representing the body of a loop: its statements, followed by
  /// UNTIL, the condition and the closing REPEAT keyword.
  /// </code></definition>
  public class SqlRepeatBody : SqlBaseLoopBody, ISqlTestedCondition
  {
    /// <summary>
    /// Each After attribute names the member that comes just before this field, giving the order
    /// Statements, Until, Condition, End_, Repeat, which matches slots 1 to 4 in GetSlot.
    /// </summary>
    [AfterAttribute("Statements")]
    public readonly SqlKeyword Until;
    [AfterAttribute("Until")]
    public readonly SqlExpr Condition;
    [AfterAttribute("End_")]
    public readonly SqlKeyword Repeat;


    /// <summary>
    /// Name of the <c>SqlRepeatBody</c> AST node.
    /// </summary>
    public new const string NodeName = "RepeatBody";
    /// <summary>
    /// Created on the first read of the Factory property and reused by every later read.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// The unique key used for serialization.
    /// </summary>
    private new const long uniqueKey = 639276723486469296;

    /// <summary>
    /// Implements ISqlTestedCondition by returning the UNTIL expression, so code that inspects loop
    /// conditions can treat this node and SqlWhile the same way.
    /// </summary>
    public SqlExpr GetTestedCondition()
    {
      return Condition;
    }

    #region AST Structure

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, before any field is set. It either
    /// throws or returns true, so the null branch of the conditional is never passed on. The
    /// trailing 0 picks the overload that takes no location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlRepeatBody(Sequence<ISqlStatement> statements, SqlKeyword until, SqlExpr condition, Option<SqlKeyword> end_, SqlKeyword repeat, Option<SqlName> endLabelName)
      : this((MemberValidation(statements, until, condition, repeat) ? statements : null), until, condition, end_, repeat, endLabelName, 0)
    {
    }

    /// <summary>
    /// Checks Statements, Until, Condition and Repeat in that order and reports only the first null
    /// member as ParamName. For example, if both until and condition are null, ParamName is
    /// "Until". End_ and EndLabelName are Option values and are not checked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<ISqlStatement> statements, SqlKeyword until, SqlExpr condition, SqlKeyword repeat)
    {
      string arg = ((global::System.Object)statements == null) ? "Statements" : ((global::System.Object)until == null) ? "Until" : ((global::System.Object)condition == null) ? "Condition" : ((global::System.Object)repeat == null) ? "Repeat" : ((string)null);
      if ((object)arg != null)
        throw new ArgumentNullException(arg, "SqlRepeatBody must not contain null members.");
      else
        return true;
    }

    /// <summary>
    /// Stores the members without null checks. The serializer's CreateObject calls this overload
    /// directly, so it skips MemberValidation. The __filler argument only tells this overload apart
    /// from the validating one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlRepeatBody(Sequence<ISqlStatement> statements, SqlKeyword until, SqlExpr condition, Option<SqlKeyword> end_, SqlKeyword repeat, Option<SqlName> endLabelName, int __filler)
    : base(statements, end_, endLabelName, 0)
    {
      Until = until;
      Condition = condition;
      Repeat = repeat;

    }

    /// <summary>
    /// Same validation as the overload without a location, then forwards the location by reference
    /// to the storing constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlRepeatBody(Sequence<ISqlStatement> statements, SqlKeyword until, SqlExpr condition, Option<SqlKeyword> end_, SqlKeyword repeat, Option<SqlName> endLabelName, ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(statements, until, condition, repeat) ? statements : null), until, condition, end_, repeat, endLabelName)
    {
    }


    /// <summary>
    /// Stores the members together with source location information and does no checks of its own.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlRepeatBody(ref LocationInfo locationInfo, Sequence<ISqlStatement> statements, SqlKeyword until, SqlExpr condition, Option<SqlKeyword> end_, SqlKeyword repeat, Option<SqlName> endLabelName)
    : base(ref locationInfo, statements, end_, endLabelName)
    {
      Until = until;
      Condition = condition;
      Repeat = repeat;

    }

    /// <summary>
    /// Error-node constructor: Until, Condition and Repeat stay null, so code reading an error node
    /// must not assume these members are present.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlRepeatBody(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds an error node from raw text atoms, used by NodeFactory when no structured parse
    /// exists. The members of this class stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlRepeatBody(Sequence<Zenletia.Common.AST.PlainAtom> text)
    : base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error. NodeFactory.CreateErrorNode uses it when only a location
    /// is known.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlRepeatBody(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlRepeatBody(Zenletia.Common.AST.PlainAtom node)
    : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.RepeatBody; } }

    /// <summary>
    /// Exposes children by position in source order. The sequence and Option members fill the slot
    /// through their own Fill, and reference members go through slot.Fill. Any index outside 0 to 5
    /// throws ArgumentException, so SlotCount must stay at 6 while this switch has six cases.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return Statements.Fill(ref slot);
        case 1: return slot.Fill(Until);
        case 2: return slot.Fill(Condition);
        case 3: return End_.Fill(ref slot);
        case 4: return slot.Fill(Repeat);
        case 5: return EndLabelName.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlRepeatBody, Builder> Factory
    {
      // Creates the NodeFactory on first use and then returns the cached instance.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Helper method to copy the SqlBaseLoopBody base class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlBaseLoopBody CopyBaseLoopBody(Sequence<ISqlStatement> statements, bool? end_, Option<SqlName>? endLabelName, ICopyTrackerTokenSource trackerTokenSource)
    {
      // Lets base-class code copy a loop body without knowing the UNTIL part. The null condition
      // makes Copy keep the current Condition, and Until and Repeat are always reused.
      return Copy(statements, null, end_, endLabelName, trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlRepeatBody Copy(Sequence<ISqlStatement> statements = null, SqlExpr condition = null, bool? end_ = default(bool?), Option<SqlName>? endLabelName = default(Option<SqlName>?), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Null or absent arguments keep the current value. When end_ is true, a new END keyword is
      // created, when it is false End_ becomes Option.Empty, and when it is null the existing End_
      // is kept. For example, Copy(end_: false) returns the same body with no END. Until and
      // Repeat are always taken from this node.
      SqlRepeatBody result = SqlEmit.Instance.CreateRepeatBody(statements ?? Statements, Until, condition ?? Condition, end_.HasValue ? (end_.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.End_ : (Option<SqlKeyword>)Option.Empty) : End_, Repeat, endLabelName.HasValue ? endLabelName.Value : EndLabelName);
      // Records the new node against the given token source so the copy can be related back to
      // this node.
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to all six members in slot order and builds a new node from the
      // results.
      return SqlEmit.Instance.CreateRepeatBody(ctx.Apply(Statements), ctx.Apply(Until), ctx.Apply(Condition), ctx.Apply(End_), ctx.Apply(Repeat), ctx.Apply(EndLabelName));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlRepeatBody, Builder>
    {
      protected override SqlRepeatBody CreateErrorNode(ref LocationInfo location)
      {
        return new SqlRepeatBody(ref location);
      }
      protected override SqlRepeatBody CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlRepeatBody(text);
      }

      public override Builder CreateBuilder(SqlRepeatBody node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlRepeatBody>
    {
      /// <summary>
      /// Links this serializer to the node type's fixed key, so it must not change once serialized
      /// data exists.
      /// </summary>
      public override long Key { get { return SqlRepeatBody.uniqueKey; } }

      /// <summary>
      /// The write order here must match the read order in CreateObject, or members would be read
      /// into the wrong fields.
      /// </summary>
      protected override void WriteChildren(SqlRepeatBody node, SerializerContext ctx)
      {
        SequenceExt.Serialize(node.Statements, ctx);
        ctx.Write(node.Until);
        ctx.Write(node.Condition);
        node.End_.Serialize(ctx);
        ctx.Write(node.Repeat);
        node.EndLabelName.Serialize(ctx);
      }

      protected override SqlRepeatBody CreateObject(SerializerContext ctx)
      {
        // Reads the children in the same order they were written and uses the filler constructor,
        // so deserialized nodes are not null-checked.
        return new SqlRepeatBody(Sequence<ISqlStatement>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
      }
    }

    /// <summary>Implements a builder for the <see cref="SqlRepeatBody"/> AST nodes.</summary>
    /// <remarks>
    /// 
    /// Structural node representing the body of a loop: its statements, followed by
    /// UNTIL, the condition and the closing REPEAT keyword.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlRepeatBody>
    {
      /// <summary>
      /// When statementsBuilder exists, BuildImpl uses the sequence it builds and ignores this
      /// field.
      /// </summary>
      private Sequence<ISqlStatement> statements;
      private SequenceBuilder<ISqlStatement> statementsBuilder;
      private Member<SqlExpr> condition;
      /// <summary>
      /// Null means END was not set. Copy then keeps the origin's End_, and a new node is built
      /// with the null value.
      /// </summary>
      private bool? end_ = new System.Nullable<bool>();
      private Member<SqlName> endLabelName;

      /// <summary>
      /// Copies the editable members from origin. Until and Repeat are not stored because Copy
      /// reuses the origin's keywords.
      /// </summary>
      public Builder(SqlRepeatBody origin = null)
          : base(origin)
      {
        if (origin != null)
        {
          this.statements = origin.Statements;

          this.condition.Value = origin.Condition;

          // Inside this branch the stored value is true. If the origin has no END, end_ stays
          // null, and Copy treats null as keeping the origin's End_.
          if (origin.End_.HasValue)
            this.end_ = new System.Nullable<bool>(origin.End_.HasValue);

          if (origin.EndLabelName.HasValue)
            this.endLabelName.Value = origin.EndLabelName.Value;
        }
      }

      public override int TypeId { get { return SqlConstants.RepeatBody; } }

      /// <summary>
      /// Creates a sequence builder on first access, seeded from the current statements. After
      /// that, BuildImpl builds the statements from it.
      /// </summary>
      public SequenceBuilder<ISqlStatement> StatementsBuilder => this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder(statements));

      public Sequence<ISqlStatement> Statements
      {
        get
        {
          return this.statements;
        }
        set
        {
          this.statements = value;
          SetModified();
          // Drops any existing sequence builder so that BuildImpl uses the sequence just assigned
          // and not a builder made earlier.
          this.statementsBuilder = null;
        }

      }

      public SqlExpr Condition
      {
        get
        {
          return this.condition.Value;
        }
        set
        {
          // Condition is required, so null is rejected here before it reaches the member.
          this.condition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Condition value can't be null."), (BaseBuilder)this);
        }
      }

      /// <summary>
      /// Gets, through the base builder, a child builder of the requested type that is bound to the
      /// condition member.
      /// </summary>
      public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.condition);
      }

      public void SetConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        this.condition.SetBuilder(builder, (BaseBuilder)this);
      }

      /// <summary>
      /// The ref-returning lambda lets the proxy read and write the condition member in place
      /// inside this builder.
      /// </summary>
      public MemberProxy<SqlExpr> GetConditionSlot()
      {
        return CreateMemberProxy(this, b => ref b.condition);
      }

      public bool? End_
      {
        get
        {
          return this.end_;
        }
        set
        {
          this.end_ = value;
          SetModified();
        }
      }

      public SqlName EndLabelName
      {
        get
        {
          return this.endLabelName.Value;
        }
        set
        {
          // Unlike Condition, null is accepted here because the end label is optional.
          this.endLabelName.SetValue(value, (BaseBuilder)this);
        }
      }

      public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.endLabelName);
      }

      public void SetEndLabelNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.endLabelName.SetBuilder(builder, (BaseBuilder)this);
      }

      public MemberProxy<SqlName> GetEndLabelNameSlot()
      {
        return CreateMemberProxy(this, b => ref b.endLabelName);
      }

      /// <summary>
      /// With an origin, this calls Copy, and any child builders take priority over the stored
      /// values. The end label is wrapped with Option.New. Without an origin, it creates a new node
      /// through SqlEmit with the gathered comments, and an ArgumentNullException for a missing
      /// required member becomes the builder's missing-member exception.
      /// </summary>
      protected override SqlRepeatBody BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(this.statementsBuilder?.Build() ?? this.statements, this.condition.GetValue(), this.end_, Zenletia.Common.AST.Option.New(this.endLabelName.Builder?.Build() ?? this.endLabelName.Value), this.CopyTrackerToken);

        try
        {
          return SqlEmit.Instance.RepeatBody(this.condition.GetValue(), this.statementsBuilder?.Build() ?? this.statements, this.end_, this.endLabelName.Builder?.Build() ?? this.endLabelName.Value, this.Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }

    #endregion
  }
}
