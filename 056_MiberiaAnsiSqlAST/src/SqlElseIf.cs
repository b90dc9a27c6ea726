/*
 * Represents one else-if branch: a start node (the ELSIF and ELSEIF definitions implement its
 * type), a condition expression, an optional THEN keyword and the branch's statements. The node
 * opens an IF_ELSEIF scope and exposes its condition through GetTestedCondition. Its four children
 * sit in a fixed slot order, the serializer writes and reads them in that same order, and Copy and
 * Replace rebuild the node through SqlEmit. The nested Builder keeps editable member values, taken
 * from an existing node or left empty. On build it either copies its origin with those values or
 * asks SqlEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
  /// <remarks>
  /// ElseIf
  /// [cs]
  /// : ISqlElseIfStart
  /// : SqlExpr
  /// : THEN?
  /// : ISqlStatement*
  /// ~
  /// </remarks>
  public class SqlElseIf : SqlCompound, ISqlBranchTransition, IScopeDefining, ISqlTestedCondition
  {
    /// <summary>
    /// Required; the validating constructors reject null.
    /// </summary>
    public readonly ISqlElseIfStart ElseIfStart;
    public readonly SqlExpr ConditionalExpression;
    /// <summary>
    /// THEN is the only member that MemberValidation leaves unchecked, and as an option it may be
    /// empty.
    /// </summary>
    public readonly Option<SqlKeyword> Then;
    /// <summary>
    /// May be an empty sequence, but the validating constructors reject null.
    /// </summary>
    public readonly Sequence<ISqlStatement> Statements;

    #region Textual identifiers
    public const string NodeName = "ElseIf";
    private static NodeFactory factory = null;
    private const long uniqueKey = 639276723485935964;
    #endregion

    /// <summary>
    /// Each branch reports itself as the owner of an IF_ELSEIF scope, whichever child asks;
    /// childBelow is not consulted.
    /// </summary>
    public (CoverageKind, ICompound)? GetScope(ICompound childBelow) =>
      (CoverageKind.IF_ELSEIF, this);

    /// <summary>
    /// Returns the condition that decides whether this branch runs.
    /// </summary>
    public SqlExpr GetTestedCondition() => this.ConditionalExpression;

    [ExcludeFromCodeCoverage]
    internal SqlElseIf(
      ISqlElseIfStart elseIfStart,
  SqlExpr            conditionalExpression,
  Option<SqlKeyword>            then,
  Sequence<ISqlStatement>            statements
  )
  : this(MemberValidation(elseIfStart, conditionalExpression, statements) ? elseIfStart : default, conditionalExpression, then, statements, 0)
    {
    }
		/// <summary>
		/// Tests ElseIfStart, ConditionalExpression and Statements in that order and throws for the
		/// first null one. For example, if both the condition and the statements are null, the
		/// exception names ConditionalExpression.
		/// </summary>
		[ExcludeFromCodeCoverage] private static bool MemberValidation(ISqlElseIfStart elseIfStart,
SqlExpr conditionalExpression,
Sequence<ISqlStatement> statements) {
  var parameterName = 
elseIfStart == null ? "ElseIfStart" : 
conditionalExpression == null ? "ConditionalExpression" : 
statements == null ? "Statements" : 
    (string)null;
  if (parameterName != null)
    throw new ArgumentNullException(parameterName, "SqlElseIf must not contain null members.");
  return true;
}
    /// <summary>
    /// The unused int separates this storing constructor from the validating one with the same
    /// members. It checks nothing, and the serializer passes 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected SqlElseIf(
      ISqlElseIfStart elseIfStart,
  SqlExpr            conditionalExpression,
  Option<SqlKeyword>            then,
  Sequence<ISqlStatement>            statements, int __filler)
  : base(0)
{
      ElseIfStart = elseIfStart;
      ConditionalExpression = conditionalExpression;
      Then = then;
      Statements = statements;
}

    [ExcludeFromCodeCoverage]
    internal SqlElseIf(
      ISqlElseIfStart elseIfStart,
  SqlExpr conditionalExpression,
  Option<SqlKeyword> then,
  Sequence<ISqlStatement> statements
  ,
ref LocationInfo locationInfo)
  : this(
      ref locationInfo, MemberValidation(elseIfStart, conditionalExpression, statements) ? elseIfStart : default, conditionalExpression, then, statements)
    {
    }
    /// <summary>
    /// Stores the members with their source location; passing false to the base marks the node as
    /// not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected SqlElseIf(ref LocationInfo locationInfo,
      ISqlElseIfStart elseIfStart,
  SqlExpr            conditionalExpression,
  Option<SqlKeyword>            then,
  Sequence<ISqlStatement>            statements)
  : base(ref locationInfo, false)
{
      ElseIfStart = elseIfStart;
      ConditionalExpression = conditionalExpression;
      Then = then;
      Statements = statements;
}
    [ExcludeFromCodeCoverage]
    protected
SqlElseIf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error-node constructors for NodeFactory: one keeps the raw text, the next passes true as the
    /// error flag; neither assigns any member.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected internal SqlElseIf(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage]
protected internal SqlElseIf(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
protected SqlElseIf(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.ElseIf; } }
    [ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
  // Slots follow declaration order. Then and Statements fill through their own Fill methods
  // because one is an option and the other a sequence, not a single node. Any index outside 0 to 3
  // throws.
  switch(index)
  {
          case 0: return slot.Fill(ElseIfStart);
          case 1: return slot.Fill(ConditionalExpression);
          case 2: return Then.Fill(ref slot);
          case 3: return Statements.Fill(ref slot);

    default: throw new ArgumentException("Index out of bounds");
  }
}
    [ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 4; } }
    [ExcludeFromCodeCoverage]
public static Factory<SqlElseIf, SqlElseIf.Builder> Factory { get { return factory == null ? factory = new NodeFactory() : factory; } }
    /// <summary>
    /// A null argument keeps the current value. For then, null keeps this.Then, true gives
    /// Keyword.Then and false gives an empty option, so a copy can add or drop THEN, but it cannot
    /// null out the other members.
    /// </summary>
    [ExcludeFromCodeCoverage]
public SqlElseIf Copy(ISqlElseIfStart elseIfStart = null,SqlExpr conditionalExpression = null,bool?then = null,Sequence<ISqlStatement> statements = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    var res = SqlEmit.Instance.CreateElseIf(
      elseIfStart ?? this.ElseIfStart,
      conditionalExpression ?? this.ConditionalExpression,
      then.HasValue ? then.Value ? Keyword.Then : Option.Empty : this.Then,
      statements ?? this.Statements);
      // The new node and the optional token source go to TrackCopy before the copy is returned.
      TrackCopy(res, trackerTokenSource);
      return res;
    }
    [ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
  // Every child goes through the context's replacement, including the option and each element of
  // the sequence, and a fresh node is built from the results.
  return SqlEmit.Instance.CreateElseIf(
      ctx.Apply<ISqlElseIfStart>(this.ElseIfStart),
      ctx.Apply<SqlExpr>(this.ConditionalExpression),
      ctx.Apply<SqlKeyword>(this.Then),
      ctx.Apply<ISqlStatement>(this.Statements));
}


    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlElseIf, SqlElseIf.Builder>
    {
      protected override SqlElseIf CreateErrorNode(ref LocationInfo location)
      {
        return new SqlElseIf(ref location);
      }

      protected override SqlElseIf CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlElseIf(text);
      }

      public override SqlElseIf.Builder CreateBuilder(SqlElseIf node)
      {
        return new SqlElseIf.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlElseIf>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// This order is the stored layout. CreateObject reads the start, the condition, the option
      /// and the sequence in exactly this order, so the two methods must change together.
      /// </summary>
      protected override void WriteChildren(SqlElseIf node, SerializerContext ctx)
      {
        ctx.Write(node.ElseIfStart);
        ctx.Write(node.ConditionalExpression);
        node.Then.Serialize(ctx);
        node.Statements.Serialize(ctx);
      }

      protected override SqlElseIf CreateObject(SerializerContext ctx)
      {
        // Rebuilds through the storing constructor, so MemberValidation is not run on data being
        // read.
        return new SqlElseIf(
          (ISqlElseIfStart)ctx.Read(),
          (SqlExpr)ctx.Read(),
          Option<SqlKeyword>.Read(ctx),
          Sequence<ISqlStatement>.Read(ctx)
          , 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlElseIf>
    {
      public Builder(SqlElseIf origin = null) : base(origin)
      {
        // Copies the origin's members into the builder. then is set to true only when the origin
        // has THEN; otherwise it stays null, which Copy treats as keeping the origin's empty
        // option.
        if (origin != null)
        {
          this.elseIfStart.Value = origin.ElseIfStart;
          this.conditionalExpression.Value = origin.ConditionalExpression;
          if (origin.Then.HasValue)
          {
            this.then = origin.Then.HasValue;
          }
          this.statements = origin.Statements;
        }
      }

      public override int TypeId { get { return SqlConstants.ElseIf; } }

      private BaseBuilder.Member<ISqlElseIfStart> elseIfStart;
      public ISqlElseIfStart ElseIfStart
      {
        get
        {
          return elseIfStart.Value;
        }
        set
        {
          // null is rejected with a throw expression before SetValue is called.
          elseIfStart.SetValue(value == null ? throw new ArgumentNullException("value", "ElseIfStart value can\'t be null.") : value, this);
        }
      }
      /// <summary>
      /// Gets a child builder for the start member from the given factory by handing the member
      /// field by ref to GetBuilder.
      /// </summary>
      public TBuilder GetElseIfStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : class, ISqlElseIfStart
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder<ISqlElseIfStart, TNode, TBuilder>(factory, ref this.elseIfStart);
      }

      public void SetElseIfStartBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : class, ISqlElseIfStart
      {
        this.elseIfStart.SetBuilder(builder, this);
      }

      /// <summary>
      /// The accessor comes from MemberAccessors on the first call and is cached in its static
      /// field, so later calls reuse it.
      /// </summary>
      public MemberProxy<ISqlElseIfStart> GetElseIfStartSlot()
      {
        return CreateMemberProxy(this, MemberAccessors.ElseIfStartAccessor ?? (MemberAccessors.ElseIfStartAccessor = (MemberAccessors.Instance.ElseIfStartMember)));
      }
      private BaseBuilder.Member<SqlExpr> conditionalExpression;
      public SqlExpr ConditionalExpression
      {
        get
        {
          return conditionalExpression.Value;
        }
        set
        {
          // Same null rejection as ElseIfStart.
          conditionalExpression.SetValue(value == null ? throw new ArgumentNullException("value", "ConditionalExpression value can\'t be null.") : value, this);
        }
      }
      public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.conditionalExpression);
      }

      public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
      {
        this.conditionalExpression.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetConditionalExpressionSlot()
      {
        return CreateMemberProxy(this, MemberAccessors.ConditionalExpressionAccessor ?? (MemberAccessors.ConditionalExpressionAccessor = (MemberAccessors.Instance.ConditionalExpressionMember)));
      }
      /// <summary>
      /// Three states: null leaves THEN unspecified, true requests it and false requests none. The
      /// setter also calls SetModified.
      /// </summary>
      private bool? then;
      public bool? Then
      {
        get
        {
          return this.then;
        }
        set
        {
          this.then = value;
          SetModified();
        }
      }
      private Sequence<ISqlStatement> statements;
      private SequenceBuilder<ISqlStatement> statementsBuilder;
      /// <summary>
      /// Created on first access from the current statements. Once it exists, BuildImpl builds from
      /// it instead of the raw sequence.
      /// </summary>
      public SequenceBuilder<ISqlStatement> StatementsBuilder
      {
        get
        {
          return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements));
        }
      }

      public Sequence<ISqlStatement> Statements
      {
        get
        {
          return this.statements;
        }
        set
        {
          // Assigning a new sequence discards any sequence builder, so later builds use this value
          // and not edits made through the old builder.
          this.statements = value;
          SetModified();
          this.statementsBuilder = null;
        }
      }
      protected override SqlElseIf BuildImpl()
      {
        // With an origin, Copy takes the origin's value for any argument that is null. Without
        // one, SqlEmit builds from scratch, and an ArgumentNullException for a missing required
        // member is rethrown through GetMissingMemberException.
        if (Origin != null)
          return Origin.Copy(
            this.elseIfStart.GetValue(),
            this.conditionalExpression.GetValue(),
            this.then,
            this.statementsBuilder?.Build() ?? this.statements,
            this.CopyTrackerToken);
        try
        {
          return SqlEmit.Instance.ElseIf(
            this.elseIfStart.GetValue(),
            this.conditionalExpression.GetValue(),
            this.then,
            this.statementsBuilder?.Build() ?? this.statements,
            this.Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
      /// <summary>
      /// Gives the slot machinery by-ref access to the builder's private member fields. Instance
      /// supplies the accessor methods, and the static fields cache the accessors built from them.
      /// </summary>
      [Serializable] internal sealed class MemberAccessors
      {
        public static BaseBuilder.MemberAccessor<ISqlElseIfStart, Miberia.AnsiSql.AST.SqlElseIf.Builder> ElseIfStartAccessor;
        public static BaseBuilder.MemberAccessor<SqlExpr, Miberia.AnsiSql.AST.SqlElseIf.Builder> ConditionalExpressionAccessor;
        public static readonly Miberia.AnsiSql.AST.SqlElseIf.Builder.MemberAccessors Instance = new Miberia.AnsiSql.AST.SqlElseIf.Builder.MemberAccessors();

        internal ref BaseBuilder.Member<ISqlElseIfStart> ElseIfStartMember(Miberia.AnsiSql.AST.SqlElseIf.Builder builder) => ref builder.elseIfStart;

        internal ref BaseBuilder.Member<SqlExpr> ConditionalExpressionMember(Miberia.AnsiSql.AST.SqlElseIf.Builder builder) => ref builder.conditionalExpression;
      }
    }
  }
}
