/*
 * Defines the syntax-tree node for a JavaScript getter in an object literal. It holds the accessor
 * keyword, the property name, both parentheses and the body block as read-only fields. The
 * internal constructors check every member for null before storing it, while the filler-marked
 * constructor used by deserialization stores members unchecked. Slot access, serialization and
 * Replace all walk the five children in the order Get, PropertyName, Lpar, Rpar, Body. The nested
 * Builder edits only the name and body, and builds either by copying its origin node or by
 * emitting a new one through JSEmit.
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

  public class JSGetterPropertyAssignment : JSPropertyAssignment
  {
    public readonly JSAccessorKind Get;

    public readonly JSPropertyName PropertyName;

    public readonly JSPunctuator Lpar;

    public readonly JSPunctuator Rpar;

    public readonly JSBlock Body;

    public const string NodeName = "GetterPropertyAssignment";

    internal JSGetterPropertyAssignment(JSAccessorKind @get, JSPropertyName propertyName, JSPunctuator lpar, JSPunctuator rpar, JSBlock body) : this(MemberValidation(@get, propertyName, lpar, rpar, body) ? @get : null, propertyName, lpar, rpar, body, 0)
    {
    }

    static bool MemberValidation(JSAccessorKind @get, JSPropertyName propertyName, JSPunctuator lpar, JSPunctuator rpar, JSBlock body)
    {
      // Members are checked in declaration order and only the first null one is named. For
      // example, if both propertyName and body are null, the exception names "PropertyName".
      var param = @get == null ? "Get" : propertyName == null ? "PropertyName" : lpar == null ? "Lpar" : rpar == null ? "Rpar" : body == null ? "Body" : null;
      if (param != null)
        throw new ArgumentNullException(param, "JSGetterPropertyAssignment must not contain null members.");
      return true;
    }
#pragma warning disable 414
    /// <summary>
    /// The trailing int only separates this overload from the internal validating one, which takes
    /// the same five node parameters. Callers pass 0, the value is ignored, and no null checks run
    /// on this path.
    /// </summary>
    protected JSGetterPropertyAssignment(JSAccessorKind @get, JSPropertyName propertyName, JSPunctuator lpar, JSPunctuator rpar, JSBlock body, int __filler) : base(0)
    {
      this.Get = @get;
      this.PropertyName = propertyName;
      this.Lpar = lpar;
      this.Rpar = rpar;
      this.Body = body;
    }
#pragma warning restore

    internal JSGetterPropertyAssignment(JSAccessorKind @get, JSPropertyName propertyName, JSPunctuator lpar, JSPunctuator rpar, JSBlock body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@get, propertyName, lpar, rpar, body) ? @get : null, propertyName, lpar, rpar, body)
    {
    }

    protected JSGetterPropertyAssignment(ref LocationInfo locationInfo, JSAccessorKind @get, JSPropertyName propertyName, JSPunctuator lpar, JSPunctuator rpar, JSBlock body) : base(ref locationInfo, false)
    {
      this.Get = @get;
      this.PropertyName = propertyName;
      this.Lpar = lpar;
      this.Rpar = rpar;
      this.Body = body;
    }

    protected JSGetterPropertyAssignment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    protected internal JSGetterPropertyAssignment(Sequence<PlainAtom> text) : base(text)
    {
    }

    protected internal JSGetterPropertyAssignment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    protected JSGetterPropertyAssignment(PlainAtom node) : base(node)
    {
    }

    protected override int AstType
    {
      get
      {
        return JSConstants.GetterPropertyAssignment;
      }
    }

    /// <summary>
    /// Indices 0 to 4 map onto the children in declaration order, matching SlotCount of 5. Any
    /// other index, including a negative one, throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill(this.Get);
        case 1: return slot.Fill(this.PropertyName);
        case 2: return slot.Fill(this.Lpar);
        case 3: return slot.Fill(this.Rpar);
        case 4: return slot.Fill(this.Body);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount
    {
      get
      {
        return 5;
      }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSGetterPropertyAssignment>
    {
      public override long Key
      {
        get
        {
          return JSGetterPropertyAssignment.uniqueKey;
        }
      }

      /// <summary>
      /// The five children are written in slot order, and CreateObject reads them back in this same
      /// order. Reordering either side would assign members to the wrong fields.
      /// </summary>
      protected override void WriteChildren(JSGetterPropertyAssignment node, SerializerContext ctx)
      {
        ctx.Write<JSAccessorKind>(node.Get);
        ctx.Write<JSPropertyName>(node.PropertyName);
        ctx.Write<JSPunctuator>(node.Lpar);
        ctx.Write<JSPunctuator>(node.Rpar);
        ctx.Write<JSBlock>(node.Body);
      }

      protected override JSGetterPropertyAssignment CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so each ctx.Read call takes the next child in the
        // order WriteChildren wrote them. The filler constructor then stores them without
        // validation.
        var node = new JSGetterPropertyAssignment((JSAccessorKind) ctx.Read(), (JSPropertyName) ctx.Read(), (JSPunctuator) ctx.Read(), (JSPunctuator) ctx.Read(), (JSBlock) ctx.Read(), 0);
        return node;
      }
    }

    private const long uniqueKey = 635931956086509004L;

    private class NodeFactory : Factory<JSGetterPropertyAssignment, JSGetterPropertyAssignment.Builder>
    {
      protected override JSGetterPropertyAssignment CreateErrorNode(ref LocationInfo location)
      {
        return new JSGetterPropertyAssignment(ref location);
      }

      protected override JSGetterPropertyAssignment CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new JSGetterPropertyAssignment(text);
      }

      public override JSGetterPropertyAssignment.Builder CreateBuilder(JSGetterPropertyAssignment node)
      {
        return  new JSGetterPropertyAssignment.Builder(node);
      }
      #pragma warning disable 414
    }

    private static JSGetterPropertyAssignment.NodeFactory factory = null;
    #pragma warning restore

    /// <summary>
    /// The factory is created on first access and cached in the static field. The `new` modifier
    /// hides the inherited Factory with one typed for this node and its Builder.
    /// </summary>
    public static new Factory<JSGetterPropertyAssignment, JSGetterPropertyAssignment.Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    public class Builder : CompoundBuilder<JSGetterPropertyAssignment>
    {
      public override int TypeId { get { return JSConstants.GetterPropertyAssignment; } }

      private JSPropertyName propertyName;

      public JSPropertyName PropertyName
      {
        get
        {
          return this.propertyName;
        }

        // Null is rejected only when the builder has no Origin. With an origin, a null name
        // reaches Copy through BuildImpl, and Copy then keeps the origin's PropertyName.
        set
        {
          if (this.Origin == null && value == null)
            throw new ArgumentNullException("value", "PropertyName value can't be null.");

          this.propertyName = value;
          SetModified();
        }
      }

      private Member<JSBlock> body;

      public JSBlock Body
      {
        get
        {
          return  this.body.Value;
        }
        set
        {
          // Unlike PropertyName, Body rejects null even when an origin exists. The value is held
          // in a Member, which can also take a child builder through SetBodyBuilder or
          // GetBodyBuilder.
          this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
        }
      }

      public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder) this).GetBuilder<JSBlock, TNode, TBuilder>((IBuilderFactory<JSBlock, TBuilder>) factory, ref body);
      }

      public JSBlock.Builder GetBodyBuilder()
      {
        return GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
      }

      public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSBlock
      {
        this.body.SetBuilder(builder, this);
      }

      public  MemberProxy<JSBlock> GetBodySlot()
      {
        // The lambda returns a ref to the builder's own body field, so the proxy reads and writes
        // that Member directly rather than a copy of it.
        return CreateMemberProxy<Builder, JSBlock>(this, builder => ref builder.body);
      }

      #pragma warning disable 414
      /// <summary>
      /// Only the name and body are copied from the origin. The builder does not hold Get, Lpar or
      /// Rpar; Copy reuses them from the origin.
      /// </summary>
      public Builder(JSGetterPropertyAssignment origin = null) : base(origin)
      {
        if (origin != null) {
          this.propertyName = origin.PropertyName;
          this.body.Value = origin.Body;
        }
      }
      #pragma warning restore

      protected override JSGetterPropertyAssignment BuildImpl()
      {
        // With an origin, the result is a copy in which any null builder value falls back to the
        // origin's member.
        if (this.Origin != null) return this.Origin.Copy(propertyName, body.GetValue(), this.CopyTrackerToken);

        try
        {
          // Without an origin, only the name, the body and the collected comments are passed. If a
          // member is missing, the resulting ArgumentNullException is turned into the builder's
          // missing-member exception.
          return JSEmit.Instance.GetterPropertyAssignment(this.propertyName, this.body.GetValue(), this.Comments);
        }
        catch(ArgumentNullException ane)
        {
          throw GetMissingMemberException(ane);
        }
      }
    }

    /// <summary>
    /// A null argument keeps this node's value, so Copy can replace the name or body but never
    /// clear them. The accessor keyword and the parentheses are always reused, and TrackCopy links
    /// the copy to this node using trackerTokenSource.
    /// </summary>
    public JSGetterPropertyAssignment Copy(JSPropertyName propertyName = null
      , JSBlock body = null
      , ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = JSEmit.Instance.CreateGetterPropertyAssignment(this.Get
        ,  propertyName ?? this.PropertyName
        , this.Lpar
        , this.Rpar
        ,  body ?? this.Body
      );
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through ctx.Apply in slot order, and a new node is built from the results.
      return JSEmit.Instance.CreateGetterPropertyAssignment(
                ctx.Apply<JSAccessorKind>(Get),
                ctx.Apply<JSPropertyName>(PropertyName),
                ctx.Apply<JSPunctuator>(Lpar),
                ctx.Apply<JSPunctuator>(Rpar),
                ctx.Apply<JSBlock>(Body)
            );
    }
  }
}
