/*
 * Models a WHILE loop statement as an immutable AST node with three required children: the WHILE
 * keyword, the condition and a SqlBaseLoopBody. It also answers analysis queries. It reports
 * ElementKind.While and the category "FLOW CONTROL", names itself as the LOOP_BODY scope whatever
 * child is asked about, and yields a single WHILE branch arm built from Condition. The internal
 * constructors validate and then hand off to protected constructors that only store fields. The
 * serializer writes and reads the three children in slot order. The nested Builder edits Condition
 * and Body and produces a node through Copy or SqlEmit.Instance.While.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Represents a SQL</summary>
  /// <remarks>
  /// <code>While</code></remarks>
  /// <definition><code>
  /// 
  /// &lt;SQL_PROCEDURAL_LANGUAGE_STATEMENT&gt;::=
  ///      WHILE &lt;QUERY_SEARCH_CONDITION&gt;
  ///      &lt;SQL_PROCEDURAL_LANGUAGE_STATEMENT&gt;
  ///      
  /// Control-of-flow statement that executes the enclosed block while the
  /// condition evaluates to true.
  /// </code></definition>
  [CategoryAttribute("Statement - Control of Flow", true, false), GrammarElementAttribute("WHILE", true, false)]
  public class SqlWhile : SqlStat, ISqlLoopStatement, ISqlControlOfFlowStatement, ISqlTopLevelStatement, ISqlStatement, Zenletia.Common.AST.IStatement, IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, ILocatable, ISqlCompound, ICompound, ISql, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement, IScopeDefining, ISqlBranchingStatement, ISqlTestedCondition
  {
    /// <summary>
    /// These three fields fill slots 0, 1 and 2 in GetSlot and are written by the serializer in the
    /// same order.
    /// </summary>
    public readonly SqlKeyword While;
    public readonly SqlExpr Condition;
    public readonly SqlBaseLoopBody Body;


    /// <summary>
    /// Name of the <c>SqlWhile</c> AST node.
    /// </summary>
    public new const string NodeName = "While";
    /// <summary>
    /// Created on the first read of the Factory property and reused by every later read.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// The unique key used for serialization.
    /// </summary>
    private new const long uniqueKey = 639276723486470490;

    /// <summary>
    /// A fixed category string. It is the same for every WHILE node, whatever its content.
    /// </summary>
    public string CodeUnitCategory { get => "FLOW CONTROL"; }

    public ElementKind GetElementKind()
    {
      return ElementKind.While;
    }

    /// <summary>
    /// Ignores childBelow, so whichever child is asked about, the enclosing scope is reported as
    /// this node with kind LOOP_BODY.
    /// </summary>
    public global::System.ValueTuple<CoverageKind, ICompound>? GetScope(ICompound childBelow)
    {
      return new global::System.ValueTuple<CoverageKind, ICompound>(CoverageKind.LOOP_BODY, this);
    }

    /// <summary>
    /// Yields exactly one arm of kind WHILE. Condition is passed both as the arm's condition and as
    /// the only element of the array, and the last argument is null.
    /// </summary>
    public IEnumerable<SqlBranchArm> GetBranchArms()
    {
      yield return new SqlBranchArm(
        SqlBranchKind.WHILE,
        Condition,
        new[] { Condition },
        null);
    }

    /// <summary>
    /// Implements ISqlTestedCondition so condition-inspecting code can handle WHILE and REPEAT
    /// loops alike.
    /// </summary>
    public SqlExpr GetTestedCondition()
    {
      return Condition;
    }

    #region AST Structure

    /// <summary>
    /// Validation runs in the constructor initializer and throws on the first null member, so a
    /// node created here always has all three children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlWhile(SqlKeyword @while, SqlExpr condition, SqlBaseLoopBody body)
      : this((MemberValidation(@while, condition, body) ? @while : null), condition, body, 0)
    {
    }

    /// <summary>
    /// Checks the keyword, Condition and Body in that order. A null keyword is reported with
    /// ParamName set to NodeName, which is "While", and the other two use their member names.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @while, SqlExpr condition, SqlBaseLoopBody body)
    {
      string arg = ((object)@while == null) ? NodeName : ((object)condition == null) ? "Condition" : ((object)body == null) ? "Body" : null;
      if ((object)arg != null)
        throw new ArgumentNullException(arg, "SqlWhile must not contain null members.");
      else
        return true;
    }

    /// <summary>
    /// Stores the children without checks. The serializer calls it directly, and the filler
    /// argument only tells this overload apart.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlWhile(SqlKeyword @while, SqlExpr condition, SqlBaseLoopBody body, int __filler)
    : base(0)
    {
      While = @while;
      Condition = condition;
      Body = body;

    }

    /// <summary>
    /// Validates like the overload without a location, then forwards the location by reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlWhile(SqlKeyword @while, SqlExpr condition, SqlBaseLoopBody body, ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(@while, condition, body) ? @while : null), condition, body)
    {
    }


    /// <summary>
    /// Stores the children with location information and marks the node as not being an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlWhile(ref LocationInfo locationInfo, SqlKeyword @while, SqlExpr condition, SqlBaseLoopBody body)
    : base(ref locationInfo, isError: false)
    {
      While = @while;
      Condition = condition;
      Body = body;

    }

    /// <summary>
    /// Error-node constructor: While, Condition and Body stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlWhile(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms for NodeFactory. All three children stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlWhile(Sequence<Zenletia.Common.AST.PlainAtom> text)
    : base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error. It is used by NodeFactory.CreateErrorNode when only a
    /// location is known.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlWhile(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlWhile(Zenletia.Common.AST.PlainAtom node)
    : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.While; } }

    /// <summary>
    /// Maps index 0 to 2 to While, Condition and Body. Any other index throws ArgumentException, so
    /// SlotCount must stay at 3.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(While);
        case 1: return slot.Fill(Condition);
        case 2: return slot.Fill(Body);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlWhile, Builder> Factory
    {
      // Creates the NodeFactory on first use and then returns the cached instance.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlWhile Copy(SqlExpr condition = null, SqlBaseLoopBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The WHILE keyword is always reused, and a null argument keeps the current child. For
      // example, Copy(body: newBody) returns a node with the same keyword and Condition but with
      // newBody.
      SqlWhile result = SqlEmit.Instance.CreateWhile(While, condition ?? Condition, body ?? Body);
      // Records the new node against the given token source so the copy can be related back to
      // this node.
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to each child in slot order and builds a new node from the results.
      return SqlEmit.Instance.CreateWhile(ctx.Apply(While), ctx.Apply(Condition), ctx.Apply(Body));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlWhile, Builder>
    {
      protected override SqlWhile CreateErrorNode(ref LocationInfo location)
      {
        return new SqlWhile(ref location);
      }
      protected override SqlWhile CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlWhile(text);
      }

      public override Builder CreateBuilder(SqlWhile node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlWhile>
    {
      /// <summary>
      /// Links this serializer to the node type's fixed key, so it must not change once serialized
      /// data exists.
      /// </summary>
      public override long Key { get { return SqlWhile.uniqueKey; } }

      /// <summary>
      /// The write order must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(SqlWhile node, SerializerContext ctx)
      {
        ctx.Write(node.While);
        ctx.Write(node.Condition);
        ctx.Write(node.Body);
      }

      protected override SqlWhile CreateObject(SerializerContext ctx)
      {
        // Reads the children in write order and uses the filler constructor, so no null check runs
        // on deserialized nodes.
        return new SqlWhile((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlBaseLoopBody)ctx.Read(), 0);
      }
    }

    /// <summary>Implements a builder for the <see cref="SqlWhile"/> AST nodes.</summary>
    /// <remarks>
    /// 
    /// &lt;SQL_PROCEDURAL_LANGUAGE_STATEMENT&gt;::=
    ///      WHILE &lt;QUERY_SEARCH_CONDITION&gt;
    ///      &lt;SQL_PROCEDURAL_LANGUAGE_STATEMENT&gt;
    ///      
    /// Control-of-flow statement that executes the enclosed block while the
    /// condition evaluates to true.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlWhile>
    {
      /// <summary>
      /// There is no member for the WHILE keyword: Copy reuses the origin's keyword, and
      /// SqlEmit.Instance.While is given only the condition and the body.
      /// </summary>
      private Member<SqlExpr> condition;
      private Member<SqlBaseLoopBody> body;

      /// <summary>
      /// Loads the two editable children from origin so the builder starts as an exact copy of it.
      /// </summary>
      public Builder(SqlWhile origin = null)
          : base(origin)
      {
        if (origin != null)
        {
          this.condition.Value = origin.Condition;

          this.body.Value = origin.Body;
        }
      }

      public override int TypeId { get { return SqlConstants.While; } }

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

      public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.condition);
      }

      public void SetConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        this.condition.SetBuilder(builder, (BaseBuilder)this);
      }

      public MemberProxy<SqlExpr> GetConditionSlot()
      {
        return CreateMemberProxy(this, b => ref b.condition);
      }

      public SqlBaseLoopBody Body
      {
        get
        {
          return this.body.Value;
        }
        set
        {
          // Body is required, so null is rejected in the same way as Condition.
          this.body.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Body value can't be null."), (BaseBuilder)this);
        }
      }

      public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlBaseLoopBody where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.body);
      }

      public void SetBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlBaseLoopBody
      {
        this.body.SetBuilder(builder, (BaseBuilder)this);
      }

      public MemberProxy<SqlBaseLoopBody> GetBodySlot()
      {
        // The ref-returning lambda lets the proxy read and write the body member in place inside
        // this builder.
        return CreateMemberProxy(this, b => ref b.body);
      }

      /// <summary>
      /// With an origin, this rebuilds through Copy and keeps the original keyword. Without an
      /// origin, it creates a new node with the gathered comments, and a missing child shows up as
      /// an ArgumentNullException that becomes the builder's missing-member exception.
      /// </summary>
      protected override SqlWhile BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(this.condition.GetValue(), this.body.GetValue(), this.CopyTrackerToken);

        try
        {
          return SqlEmit.Instance.While(this.condition.GetValue(), this.body.GetValue(), this.Comments);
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
