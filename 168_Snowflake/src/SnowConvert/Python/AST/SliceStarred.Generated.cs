/*
 * Defines an AST node that wraps one PyStarredExpr child, as the concrete form of
 * PySliceStarredExpr. It is built, walked, copied and serialized through the same pattern used by
 * the other generated nodes. The internal constructors validate the child before chaining to
 * protected constructors that set the readonly StarredExpr field, while the serializer and the
 * error factory go straight to the unvalidated constructors. Copy does not take a replacement
 * child; instead it forwards its arguments to StarredExpr.Copy and wraps the result. Builder
 * collects the child and always emits a fresh node.
 */
#pragma warning disable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using os = System;
using ot = System.Text;
using oct = System.Collections.Generic;
using oio = System.IO;
using oc = System.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert;

namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>
  /// The only child is StarredExpr, and the single slot, the serializer and the builder all work on
  /// it alone.
  /// </summary>
  public class PySliceStarred: PySliceStarredExpr
  {
    /// <summary/>
    public readonly PyStarredExpr StarredExpr;
    /// <summary/>
    public const string NodeName = "SliceStarred";
    
    public override string GetName()
    {
      // The null-conditional returns null instead of throwing on error nodes, whose StarredExpr is
      // never assigned.
      return StarredExpr?.GetName();
    }

    /// <summary>
    /// Compound constructor for <see cref="PySliceStarred"/> node.
    /// </summary>
    /// <param name="starredExpr">Value of <see cref="StarredExpr"/> child.</param>
    /// <exception cref="ArgumentNullException">Thrown if any of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal PySliceStarred(PyStarredExpr starredExpr)
        : this(MemberValidation(starredExpr) ? starredExpr : null, 0)
    {
    }

    /// <summary>
    /// Returns true only to fit the conditional in the constructor chain. A null child throws here,
    /// so the null branch is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyStarredExpr starredExpr)
    {
      if (starredExpr == null)
      {
        // The parameter name is the member name "StarredExpr". This exception type is what the
        // builder catches in BuildImpl.
        throw new ArgumentNullException("StarredExpr", "PySliceStarred must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Auxiliary constructor to set constant members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarred(PyStarredExpr starredExpr, int __filler)
        : base(0)
    {
      // Readonly field, set only by constructors. The error constructors leave it null.
      StarredExpr = starredExpr;
    }

    /// <summary>
    /// Compound constructor for <see cref="PySliceStarred"/> node.
    /// </summary>
    /// <param name="locationInfo">Location info of the node.</param>
    /// <param name="starredExpr">Value of <see cref="StarredExpr"/> child.</param>
    /// <exception cref="ArgumentNullException">Thrown if any of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal PySliceStarred(PyStarredExpr starredExpr, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(starredExpr) ? starredExpr : null)
    {
    }

    /// <summary>
    /// Auxiliary constructor to set constant members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarred(ref LocationInfo locationInfo, PyStarredExpr starredExpr)
        : base(ref locationInfo, false)
    {
      // Keeps the supplied location and passes false, marking the node as not an error.
      StarredExpr = starredExpr;
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarred(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySliceStarred(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySliceStarred(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarred(PlainAtom node)
        : base(node)
    {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // Identifies this node kind. It is the same constant the builder returns as TypeId.
        return PyConstants.SliceStarred;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      // Only index 0, mapped to StarredExpr, is valid. Any other index throws, matching SlotCount
      // of 1.
      switch (@index)
      {
        case 0: return slot.Fill(StarredExpr);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    private static Factory426 factory;

    [ExcludeFromCodeCoverage]
    public static Factory<PySliceStarred, PySliceStarred.Builder> Factory
    {
      // The factory is created on first access and then reused from the static field.
      get { return factory ?? (factory = new Factory426()); }
    }

    /// <summary>
    /// Error nodes come from the error constructors, which leave StarredExpr unset. Builders are
    /// seeded from the given node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory426: Factory<PySliceStarred, PySliceStarred.Builder>
    {
      protected override PySliceStarred CreateErrorNode(ref LocationInfo location)
      {
        return new PySliceStarred(ref location);
      }

      protected override PySliceStarred CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PySliceStarred(text);
      }

      public override PySliceStarred.Builder CreateBuilder(PySliceStarred node)
      {
        return new PySliceStarred.Builder(node);
      }
    }
    
    ///<summary>Returns a copy of the node with the speficifed values.</summary>
    [ExcludeFromCodeCoverage]
    public PySliceStarred Copy(bool? backSlash = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The backSlash and expr arguments are forwarded to the child's own Copy with the same token
      // source. With all defaults, both the child and this node are duplicated. The child must be
      // non-null, so calling this on an error node throws.
      var newNode = PyEmit.Instance.CreateSliceStarred(StarredExpr.Copy(backSlash, expr, trackerTokenSource));
      // Tracks the outer copy as well, so both the rebuilt child and this wrapper are linked to
      // their originals.
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to the child and wraps whatever it returns in a new node.
      return PyEmit.Instance.CreateSliceStarred(ctx.Apply(this.StarredExpr));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PySliceStarred>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      protected override void WriteChildren(PySliceStarred node, SerializerContext ctx)
      {
        // One child is written. CreateObject reads exactly one back in the same position.
        ctx.Write(node.StarredExpr);
      }
      
      protected override PySliceStarred CreateObject(SerializerContext ctx)
      {
        // Goes through the unvalidated protected constructor, so no non-null check runs on
        // deserialized input.
        return new PySliceStarred((PyStarredExpr)ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 638366683879308350L;
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<PySliceStarred>
    {
      /// <summary>
      /// Stores either a concrete starred expression or a child builder for it.
      /// </summary>
      private BaseBuilder.Member<PyStarredExpr> starredExpr;

      public Builder(PySliceStarred origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Seeding from the origin means an untouched builder rebuilds the same child.
          this.starredExpr.Value = origin.StarredExpr;
        }
      }
      public override int TypeId
      {
        get
        {
          return PyConstants.SliceStarred;
        }
      }

      public PyStarredExpr StarredExpr
      {
        get
        {
          return this.starredExpr.Value;
        }
        set
        {
          // Nulls are refused. An unset member is only detected later, in BuildImpl.
          this.starredExpr.SetValue(value ?? throw new ArgumentNullException("value", "StarredExpr value can't be null."), this);
        }
      }
      public TBuilder GetStarredExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode: PyStarredExpr
          where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        // Gets or creates a typed child builder through the factory and keeps it in the member by
        // reference.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarredExpr, TNode, TBuilder>(factory, ref this.starredExpr);
      }

      public void SetStarredExprBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode: PyStarredExpr
      {
        this.starredExpr.SetBuilder(builder, this);
      }

      public MemberProxy<PyStarredExpr> GetStarredExprSlot()
      {
        // The ref-returning static lambda lets the proxy act on the builder's field itself.
        return BaseBuilder.CreateMemberProxy<PySliceStarred.Builder, PyStarredExpr>(this, static builder => ref builder.starredExpr);
      }
      /// <summary>
      /// This builder has no Origin branch: it always emits a fresh node and passes no copy
      /// tracking token, even when it was seeded from an existing node.
      /// </summary>
      protected override PySliceStarred BuildImpl()
      {
        
        try
        {
          return PyEmit.Instance.SliceStarred(starredExpr.GetValue());
        }
        catch(ArgumentNullException ex)
        {
          // An ArgumentNullException raised for an unset StarredExpr is converted into the
          // builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
