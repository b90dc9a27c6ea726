/*
 * Defines the syntax-tree node for a JavaScript if statement: the keyword, both parentheses, the
 * condition, the then-branch and an optional else part. The validating constructors require every
 * member except Else to be non-null, while the filler-marked constructor used by deserialization
 * stores members unchecked. Slot access, serialization and Replace walk the six children in field
 * order, and Else is filled, written and read through Option's own methods. The nested Builder
 * edits the condition, then-branch and else part, and either copies its origin node or emits a new
 * one through JSEmit.
 */
namespace Zenletia.JavaScript.AST
{
  using System;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Location = Zenletia.Common.AST.LocationInfo;

  public class JSIf : JSStat
  {
    public readonly JSKeyword If;

    public readonly JSPunctuator Lpar;

    public readonly JSExpr Condition;

    public readonly JSPunctuator Rpar;

    public readonly JSStat Then;

    public readonly Option<JSElse> Else;

    public const string NodeName = "If";

    internal JSIf(JSKeyword @if, JSPunctuator lpar, JSExpr condition, JSPunctuator rpar, JSStat then, Option<JSElse> @else) : this(MemberValidation(@if, lpar, condition, rpar, then) ? @if : null, lpar, condition, rpar, then, @else, 0)
    {
    }

    static bool MemberValidation(JSKeyword @if, JSPunctuator lpar, JSExpr condition, JSPunctuator rpar, JSStat then)
    {
      // Only the first null member is named, and a null keyword is reported as NodeName, which is
      // "If". For example, if condition and then are both null, the exception names "Condition".
      var param = @if == null ? NodeName : lpar == null ? "Lpar" : condition == null ? "Condition" : rpar == null ? "Rpar" : then == null ? "Then" : null;
      if (param != null)
        throw new ArgumentNullException(param, "JSIf must not contain null members.");
      return true;
    }
#pragma warning disable 414
    /// <summary>
    /// The trailing int only separates this overload from the internal validating one with the same
    /// node parameters. It is ignored, and no null checks run here.
    /// </summary>
    protected JSIf(JSKeyword @if, JSPunctuator lpar, JSExpr condition, JSPunctuator rpar, JSStat then, Option<JSElse> @else, int __filler) : base(0)
    {
      this.If = @if;
      this.Lpar = lpar;
      this.Condition = condition;
      this.Rpar = rpar;
      this.Then = then;
      this.Else = @else;
    }
#pragma warning restore

    internal JSIf(JSKeyword @if, JSPunctuator lpar, JSExpr condition, JSPunctuator rpar, JSStat then, Option<JSElse> @else, ref Location locationInfo) : this(ref locationInfo, MemberValidation(@if, lpar, condition, rpar, then) ? @if : null, lpar, condition, rpar, then, @else)
    {
    }

    protected JSIf(ref Location locationInfo, JSKeyword @if, JSPunctuator lpar, JSExpr condition, JSPunctuator rpar, JSStat then, Option<JSElse> @else) : base(ref locationInfo, false)
    {
      this.If = @if;
      this.Lpar = lpar;
      this.Condition = condition;
      this.Rpar = rpar;
      this.Then = then;
      this.Else = @else;
    }

    protected JSIf(ref Location locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    protected internal JSIf(Sequence<PlainAtom> text) : base(text)
    {
    }

    protected internal JSIf(ref Location locationInfo) : base(ref locationInfo, true)
    {
    }

    protected JSIf(PlainAtom node) : base(node)
    {
    }

    protected override int AstType
    {
      get
      {
        return JSConstants.If;
      }
    }

    /// <summary>
    /// Indices 0 to 5 follow field order and match SlotCount of 6. Slot 5 is filled by the Option
    /// itself, and any other index throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill(this.If);
        case 1: return slot.Fill(this.Lpar);
        case 2: return slot.Fill(this.Condition);
        case 3: return slot.Fill(this.Rpar);
        case 4: return slot.Fill(this.Then);
        case 5: return this.Else.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount
    {
      get
      {
        return 6;
      }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSIf>
    {
      public override long Key
      {
        get
        {
          return JSIf.uniqueKey;
        }
      }

      protected override void WriteChildren(JSIf node, SerializerContext ctx)
      {
        ctx.Write<JSKeyword>(node.If);
        ctx.Write<JSPunctuator>(node.Lpar);
        ctx.Write<JSExpr>(node.Condition);
        ctx.Write<JSPunctuator>(node.Rpar);
        ctx.Write<JSStat>(node.Then);
        // The Else option serializes itself after the five required children. CreateObject reads
        // it with Option<JSElse>.Read at the same position, so the two orders must stay in step.
        node.Else.Serialize(ctx);
      }

      protected override JSIf CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the ctx.Read calls take the children in the
        // order WriteChildren wrote them.
        var node = new JSIf((JSKeyword) ctx.Read(), (JSPunctuator) ctx.Read(), (JSExpr) ctx.Read(), (JSPunctuator) ctx.Read(), (JSStat) ctx.Read(), Option<JSElse>.Read(ctx), 0);
        return node;
      }
    }

    private const long uniqueKey = 635931956086665270L;

    private class NodeFactory : Factory<JSIf, JSIf.Builder>
    {
      protected override JSIf CreateErrorNode(ref Location location)
      {
        return new JSIf(ref location);
      }

      protected override JSIf CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new JSIf(text);
      }

      public override JSIf.Builder CreateBuilder(JSIf node)
      {
        return  new JSIf.Builder(node);
      }
      #pragma warning disable 414
    }

    private static JSIf.NodeFactory factory = null;
    #pragma warning restore

    public static new Factory<JSIf, JSIf.Builder> Factory
    {
      get
      {
        // The factory is created on first access and cached in the static field.
        return factory ?? (factory = new NodeFactory());
      }
    }

    public class Builder : CompoundBuilder<JSIf>
    {
      public override int TypeId { get { return JSConstants.If; } }

      private Member<JSExpr> condition;

      public JSExpr Condition
      {
        get
        {
          return  this.condition.Value;
        }
        set
        {
          // Condition and Then reject null even when an origin exists, so these setters can never
          // clear either member.
          this.condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);
        }
      }

      public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder) this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref condition);
      }

      public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
      {
        this.condition.SetBuilder(builder, this);
      }

      public  MemberProxy<JSExpr> GetConditionSlot()
      {
        return CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.condition);
      }

      private Member<JSStat> then;

      public JSStat Then
      {
        get
        {
          return  this.then.Value;
        }
        set
        {
          this.then.SetValue(value ?? throw new ArgumentNullException("value", "Then value can't be null."), this);
        }
      }

      public TBuilder GetThenBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder) this).GetBuilder<JSStat, TNode, TBuilder>(factory, ref then);
      }

      public void SetThenBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSStat
      {
        this.then.SetBuilder(builder, this);
      }

      public  MemberProxy<JSStat> GetThenSlot()
      {
        return CreateMemberProxy<Builder, JSStat>(this, builder => ref builder.then);
      }

      private Member<JSElse> @else;

      public JSElse Else
      {
        get
        {
          return  this.@else.Value;
        }
        set
        {
          // Else accepts null because the else part is optional.
          this.@else.SetValue(value, this);
        }
      }

      public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder) this).GetBuilder<JSElse, TNode, TBuilder>(factory, ref @else);
      }

      public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSElse
      {
        this.@else.SetBuilder(builder, this);
      }

      public  MemberProxy<JSElse> GetElseSlot()
      {
        return CreateMemberProxy<Builder, JSElse>(this, builder => ref builder.@else);
      }

      #pragma warning disable 414
      /// <summary>
      /// Else is copied only when the origin has one; otherwise the member is left empty. The
      /// builder does not hold the keyword or the parentheses; Copy takes them from the origin.
      /// </summary>
      public Builder(JSIf origin = null) : base(origin)
      {
        if (origin != null) {
          this.condition.Value = origin.Condition;
          this.then.Value = origin.Then;
          if (origin.Else.HasValue) this.@else.Value = origin.Else.Value;
        }
      }
      #pragma warning restore

      protected override JSIf BuildImpl()
      {
        // The else value is always wrapped in a non-null Option, so Copy uses the builder's else
        // state rather than the origin's Else. A null condition or then-branch still falls back to
        // the origin's value.
        if (this.Origin != null) return this.Origin.Copy(condition.GetValue(), then.GetValue(), Option.New(@else.GetValue()), this.CopyTrackerToken);

        try
        {
          // Without an origin, only the condition, then-branch, else part and comments are passed.
          // A missing required member raises ArgumentNullException, which becomes the builder's
          // missing-member exception.
          return JSEmit.Instance.If(this.condition.GetValue(), this.then.GetValue(), this.@else.GetValue(), this.Comments);
        }
        catch(ArgumentNullException ane)
        {
          throw GetMissingMemberException(ane);
        }
      }
    }

    public JSIf Copy(JSExpr condition = null
      , JSStat then = null
      , Option<JSElse>? @else = null
      , ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = JSEmit.Instance.CreateIf(this.If
        , this.Lpar
        ,  condition ?? this.Condition
        , this.Rpar
        ,  then ?? this.Then
        ,  @else == null ? this.Else : @else.Value
      );
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child, including the optional Else, goes through ctx.Apply in slot order, and the
      // replacement node is built from the results.
      return JSEmit.Instance.CreateIf(
                ctx.Apply<JSKeyword>(If),
                ctx.Apply<JSPunctuator>(Lpar),
                ctx.Apply<JSExpr>(Condition),
                ctx.Apply<JSPunctuator>(Rpar),
                ctx.Apply<JSStat>(Then),
                ctx.Apply<JSElse>(Else)
            );
    }
  }
}
