/*
 * Defines an AST node that wraps exactly one PySlice child and gives it the shared node machinery:
 * construction, slot access, copying, replacement, serialization and a mutable builder. The
 * internal constructors pass the child through MemberValidation before chaining to protected
 * constructors that assign the readonly Slice field. The serializer and the factory skip that
 * check by calling the protected and error constructors directly. Copy and Replace create new
 * nodes through PyEmit.Instance.CreateSliceSingle. Builder holds a Slice value or a child builder
 * until BuildImpl either copies its Origin or emits a fresh node.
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
  /// The only child is Slice, so the slot count, the slot lookup, serialization and the builder all
  /// handle a single member.
  /// </summary>
  public class PySliceSingle: PySlices
  {
    /// <summary/>
    public readonly PySlice Slice;
    /// <summary/>
    public const string NodeName = "SliceSingle";
    
    public override string GetName()
    {
      // The node has no name of its own and reports the name of its wrapped slice.
      return Slice.GetName();
    }

    /// <summary>
    /// Compound constructor for <see cref="PySliceSingle"/> node.
    /// </summary>
    /// <param name="slice">Value of <see cref="Slice"/> child.</param>
    /// <exception cref="ArgumentNullException">Thrown if any of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal PySliceSingle(PySlice slice)
        : this(MemberValidation(slice) ? slice : null, 0)
    {
    }

    /// <summary>
    /// Returns true only so it can sit inside the constructor-chaining conditional. A null slice
    /// throws before the protected constructor runs, so the null branch of that conditional is
    /// never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PySlice slice)
    {
      if (slice == null)
      {
        // The parameter name matches the member name "Slice". The ArgumentNullException type is
        // what Builder.BuildImpl catches and turns into its missing-member exception.
        throw new ArgumentNullException("Slice", "PySliceSingle must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Auxiliary constructor to set constant members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceSingle(PySlice slice, int __filler)
        : base(0)
    {
      // Slice is readonly, so the constructors are the only place it is set. The error
      // constructors below never set it and leave it null.
      Slice = slice;
    }

    /// <summary>
    /// Compound constructor for <see cref="PySliceSingle"/> node.
    /// </summary>
    /// <param name="locationInfo">Location info of the node.</param>
    /// <param name="slice">Value of <see cref="Slice"/> child.</param>
    /// <exception cref="ArgumentNullException">Thrown if any of the parameters is null.</exception>
    [ExcludeFromCodeCoverage]
    internal PySliceSingle(PySlice slice, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(slice) ? slice : null)
    {
    }

    /// <summary>
    /// Auxiliary constructor to set constant members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceSingle(ref LocationInfo locationInfo, PySlice slice)
        : base(ref locationInfo, false)
    {
      // Same assignment as the other protected constructor, but it keeps the given location and
      // tells the base that this is not an error node.
      Slice = slice;
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceSingle(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySliceSingle(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySliceSingle(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceSingle(PlainAtom node)
        : base(node)
    {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // Identifies this node kind. Builder.TypeId returns the same constant.
        return PyConstants.SliceSingle;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      // Index 0 is the only valid slot and any other index throws ArgumentException. This must
      // stay in step with SlotCount, which returns 1.
      switch (@index)
      {
        case 0: return slot.Fill(Slice);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    private static Factory425 factory;

    [ExcludeFromCodeCoverage]
    public static Factory<PySliceSingle, PySliceSingle.Builder> Factory
    {
      // The factory is created on first access and cached in the static field.
      get { return factory ?? (factory = new Factory425()); }
    }

    /// <summary>
    /// Builds error nodes through the error constructors, which leave Slice unset, and builders
    /// that are seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory425: Factory<PySliceSingle, PySliceSingle.Builder>
    {
      protected override PySliceSingle CreateErrorNode(ref LocationInfo location)
      {
        return new PySliceSingle(ref location);
      }

      protected override PySliceSingle CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PySliceSingle(text);
      }

      public override PySliceSingle.Builder CreateBuilder(PySliceSingle node)
      {
        return new PySliceSingle.Builder(node);
      }
    }
    
    ///<summary>Returns a copy of the node with the speficifed values.</summary>
    [ExcludeFromCodeCoverage]
    public PySliceSingle Copy(PySlice slice = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument means "keep the current child", so Copy cannot clear Slice. For example,
      // Copy() yields a new node with the same Slice, while Copy(s) swaps in s.
      var newNode = PyEmit.Instance.CreateSliceSingle(slice ?? this.Slice);
      // Records the link from this node to its copy, using the caller's token source when one is
      // given.
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Lets the replacer context transform the child, then wraps the result in a new node. The
      // original node is left unchanged.
      return PyEmit.Instance.CreateSliceSingle(ctx.Apply(this.Slice));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PySliceSingle>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      protected override void WriteChildren(PySliceSingle node, SerializerContext ctx)
      {
        // Writes Slice as the only child. CreateObject must read exactly one item to match.
        ctx.Write(node.Slice);
      }
      
      protected override PySliceSingle CreateObject(SerializerContext ctx)
      {
        // Uses the protected constructor, so a deserialized node skips the non-null check.
        return new PySliceSingle((PySlice)ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 638309936253293380L;
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<PySliceSingle>
    {
      /// <summary>
      /// Holds either a direct PySlice value or a child builder that produces one.
      /// </summary>
      private BaseBuilder.Member<PySlice> slice;

      public Builder(PySliceSingle origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Seeds the builder from the origin, so building without changes reproduces the same
          // child.
          this.slice.Value = origin.Slice;
        }
      }
      public override int TypeId
      {
        get
        {
          return PyConstants.SliceSingle;
        }
      }

      public PySlice Slice
      {
        get
        {
          return this.slice.Value;
        }
        set
        {
          // Null is rejected here, so the only way to leave the member empty is never to set it.
          this.slice.SetValue(value ?? throw new ArgumentNullException("value", "Slice value can't be null."), this);
        }
      }
      public TBuilder GetSliceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode: PySlice
          where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        // Creates or fetches a typed child builder for the slice member through the given factory,
        // storing it in the member by reference.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PySlice, TNode, TBuilder>(factory, ref this.slice);
      }

      public void SetSliceBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode: PySlice
      {
        this.slice.SetBuilder(builder, this);
      }

      public MemberProxy<PySlice> GetSliceSlot()
      {
        // The static lambda returns the field by reference, so the proxy reads and writes the
        // builder's member in place rather than a copy of it.
        return BaseBuilder.CreateMemberProxy<PySliceSingle.Builder, PySlice>(this, static builder => ref builder.slice);
      }
      protected override PySliceSingle BuildImpl()
      {
        if (this.Origin != null)
        {
          // With an origin, the result is a tracked copy that carries this builder's
          // CopyTrackerToken.
          return this.Origin.Copy(slice.GetValue(), CopyTrackerToken);
        }
        
        try
        {
          return PyEmit.Instance.SliceSingle(slice.GetValue());
        }
        catch(ArgumentNullException ex)
        {
          // A missing slice surfaces as an ArgumentNullException from emitting. It is rethrown as
          // the builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
