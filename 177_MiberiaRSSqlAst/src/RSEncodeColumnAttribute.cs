/*
 * Represents a column-definition option node with a required keyword child and an optional
 * encoding-keyword child, along with the code to build, copy, rewrite and serialize it. The
 * validating constructors reject only a null Encode, then store both children through protected
 * constructors. Tree walkers see two slots. Serialization writes and reads the children in a fixed
 * order. The nested Builder tracks only the encoding keyword, so a fresh build passes RSEmit just
 * that keyword and the comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
  public class RSEncodeColumnAttribute
      : RSCompound,
          ISqlColumnDefinitionOption
  {
    /// <summary>
    /// Required; the validating constructors throw ArgumentNullException when it is null.
    /// </summary>
    public readonly RSKeyword Encode;

    /// <summary>
    /// Optional child held in an Option, which may be empty; this is why only Encode goes through
    /// MemberValidation.
    /// </summary>
    public readonly Option<RSEncodingKeyword> EncodingKeyword;

    public const string NodeName = "EncodeColumnAttribute";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723832811104L;

    [ExcludeFromCodeCoverage]
    internal RSEncodeColumnAttribute(RSKeyword encode, Option<RSEncodingKeyword> encodingKeyword)
        : this(MemberValidation(encode) ? encode : null, encodingKeyword, 0)
    {
    }

    /// <summary>
    /// Returns true or throws, letting the constructor initializers run the check inline before
    /// chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(RSKeyword encode)
    {
      string missingMember = encode is null ? "Encode" : null;
      if (missingMember != null)
      {
        throw new ArgumentNullException(missingMember, "RSEncodeColumnAttribute must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The trailing int only separates this unchecked overload's signature from the internal one;
    /// the serializer constructs through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSEncodeColumnAttribute(RSKeyword encode, Option<RSEncodingKeyword> encodingKeyword, int __filler)
        : base(0)
    {
      Encode = encode;
      EncodingKeyword = encodingKeyword;
    }

    [ExcludeFromCodeCoverage]
    internal RSEncodeColumnAttribute(RSKeyword encode, Option<RSEncodingKeyword> encodingKeyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(encode) ? encode : null, encodingKeyword)
    {
    }

    /// <summary>
    /// Argument order is the reverse of the internal overload so the signatures differ; false marks
    /// a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSEncodeColumnAttribute(ref LocationInfo locationInfo, RSKeyword encode, Option<RSEncodingKeyword> encodingKeyword)
        : base(ref locationInfo, false)
    {
      Encode = encode;
      EncodingKeyword = encodingKeyword;
    }

    [ExcludeFromCodeCoverage]
    protected RSEncodeColumnAttribute(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal RSEncodeColumnAttribute(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node: isError is true and both children stay at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSEncodeColumnAttribute(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected RSEncodeColumnAttribute(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return RSConstants.EncodeColumnAttribute; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is Encode, and slot 1 is delegated to the Option's own Fill; index 2 or higher
      // throws because SlotCount is 2.
      if (index == 0)
        return slot.Fill((Atom)Encode);

      if (index == 1)
        return EncodingKeyword.Fill(ref slot);

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static Factory<RSEncodeColumnAttribute, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// A null argument keeps the current EncodingKeyword through the ?? fallback, while any
    /// non-null Option replaces it; Encode is always carried over unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSEncodeColumnAttribute Copy(Option<RSEncodingKeyword>? encodingKeyword = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      RSEncodeColumnAttribute copy = RSEmit.Instance.CreateEncodeColumnAttribute(Encode, encodingKeyword ?? EncodingKeyword);
            this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node from the context's results for both children.
      return RSEmit.Instance.CreateEncodeColumnAttribute(ctx.Apply<RSKeyword>(Encode), ctx.Apply<RSEncodingKeyword>(EncodingKeyword));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSEncodeColumnAttribute>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Encode is written first and the Option second; CreateObject must read them in this same
      /// order.
      /// </summary>
      protected override void WriteChildren(RSEncodeColumnAttribute node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Encode);
        node.EncodingKeyword.Serialize(ctx);
      }

      protected override RSEncodeColumnAttribute CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new RSEncodeColumnAttribute(
          (RSKeyword)ctx.Read()
,          Option<RSEncodingKeyword>.Read(ctx)
,0
          );
      }
    }

    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<RSEncodeColumnAttribute, Builder>
    {
      protected override RSEncodeColumnAttribute CreateErrorNode(ref LocationInfo location)
      {
        return new RSEncodeColumnAttribute(ref location);
      }

      protected override RSEncodeColumnAttribute CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new RSEncodeColumnAttribute(text);
      }

      public override Builder CreateBuilder(RSEncodeColumnAttribute node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSEncodeColumnAttribute>
    {
      public Builder(RSEncodeColumnAttribute origin = null)
          : base(origin)
      {
        // The keyword is copied out of the origin only when its Option has a value; otherwise the
        // field stays at its default.
        if (origin != null)
        {
          if (origin.EncodingKeyword.HasValue)
          {
            encodingKeyword = origin.EncodingKeyword.Value;
          }
        }
      }

      public override int TypeId { get { return RSConstants.EncodeColumnAttribute; } }

      /// <summary>
      /// Keyword to build with; this builder does not track the Encode keyword at all.
      /// </summary>
      private RSEncodingKeyword encodingKeyword;

      public RSEncodingKeyword EncodingKeyword
      {
        get
        {
          return encodingKeyword;
        }
        set
        {
          encodingKeyword = value;
          // Marks the builder as changed after any assignment, even one that stores the same
          // value.
          SetModified();
        }
      }

      protected override RSEncodeColumnAttribute BuildImpl()
      {
        // With an origin, the field is wrapped in an Option and passed to Copy, so it replaces the
        // origin's EncodingKeyword while Encode comes from the origin.
        if (Origin != null)
          return Origin.Copy((Option<RSEncodingKeyword>)encodingKeyword
          , CopyTrackerToken
          );

        try
        {
          // Without an origin, the node is emitted from the encoding keyword and the comments
          // alone.
          return RSEmit.Instance.EncodeColumnAttribute(encodingKeyword
            ,
            Comments
            );
        }
        catch (ArgumentNullException ex)
        {
          // Null-argument failures are rethrown as the exception GetMissingMemberException
          // returns.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
