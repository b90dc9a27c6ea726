/*
 * Represents a column-definition option node (it implements ISqlColumnDefinitionOption) that holds
 * one required keyword child, and supplies the code to build, copy, rewrite and serialize it.
 * Normal construction runs a null check on the keyword before a protected constructor stores it.
 * The serializer and the error-node constructors skip that check. Tree walkers reach the child
 * through GetSlot and SlotCount, and Replace rebuilds the node from rewritten children. The nested
 * Builder either copies an existing node or emits a fresh one through RSEmit.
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
  public class RSDistkeyColumnAttribute
      : RSCompound,
          ISqlColumnDefinitionOption
  {
    /// <summary>
    /// Required child: the validating constructors reject null, while the error-node constructors
    /// never assign it and so leave it null.
    /// </summary>
    public readonly RSKeyword Distkey;

    public const string NodeName = "DistkeyColumnAttribute";

    private static NodeFactory factory;

    /// <summary>
    /// Serialization key that the nested Serializer reports through its Key property.
    /// </summary>
    private const long uniqueKey = 639276723832809123L;

    [ExcludeFromCodeCoverage]
    internal RSDistkeyColumnAttribute(RSKeyword distkey)
        : this(MemberValidation(distkey) ? distkey : null, 0)
    {
    }

    /// <summary>
    /// Returns true or throws, so the check can sit inside a ternary in a constructor initializer,
    /// where no statements can run before chaining to another constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(RSKeyword distkey)
    {
      string missingMember = distkey is null ? "Distkey" : null;
      if (missingMember != null)
      {
        // The member name is passed as the exception's parameter name; Builder.BuildImpl catches
        // this exception type.
        throw new ArgumentNullException(missingMember, "RSDistkeyColumnAttribute must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int only gives this unchecked constructor a signature distinct from the internal
    /// validating one; unlike the overloads below, it passes no LocationInfo to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSDistkeyColumnAttribute(RSKeyword distkey, int __filler)
        : base(0)
    {
      Distkey = distkey;
    }

    [ExcludeFromCodeCoverage]
    internal RSDistkeyColumnAttribute(RSKeyword distkey, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(distkey) ? distkey : null)
    {
    }

    /// <summary>
    /// Parameters are in the opposite order from the internal overload so the two signatures
    /// differ; false marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSDistkeyColumnAttribute(ref LocationInfo locationInfo, RSKeyword distkey)
        : base(ref locationInfo, false)
    {
      Distkey = distkey;
    }

    [ExcludeFromCodeCoverage]
    protected RSDistkeyColumnAttribute(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms; NodeFactory uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSDistkeyColumnAttribute(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node at a location: passes isError true and leaves Distkey null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSDistkeyColumnAttribute(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected RSDistkeyColumnAttribute(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return RSConstants.DistkeyColumnAttribute; } }

    /// <summary>
    /// Distkey is the only child, so any other index, for example 1, throws because SlotCount is 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
        return slot.Fill((Atom)Distkey);

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    public static Factory<RSDistkeyColumnAttribute, Builder> Factory
    {
      get
      {
        // Created on first access and then reused from the static field.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Passes the same Distkey to RSEmit, then records the new node against this one through
    /// TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDistkeyColumnAttribute Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      RSDistkeyColumnAttribute copy = RSEmit.Instance.CreateDistkeyColumnAttribute(Distkey);
            this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node from whatever the context returns for the Distkey child.
      return RSEmit.Instance.CreateDistkeyColumnAttribute(ctx.Apply<RSKeyword>(Distkey));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSDistkeyColumnAttribute>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(RSDistkeyColumnAttribute node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Distkey);
      }

      protected override RSDistkeyColumnAttribute CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads the child in the same order WriteChildren wrote it and goes through the unchecked
        // constructor, so a null read back is not rejected here.
        return new RSDistkeyColumnAttribute(
          (RSKeyword)ctx.Read()
,0
          );
      }
    }

    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<RSDistkeyColumnAttribute, Builder>
    {
      protected override RSDistkeyColumnAttribute CreateErrorNode(ref LocationInfo location)
      {
        return new RSDistkeyColumnAttribute(ref location);
      }

      protected override RSDistkeyColumnAttribute CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new RSDistkeyColumnAttribute(text);
      }

      public override Builder CreateBuilder(RSDistkeyColumnAttribute node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSDistkeyColumnAttribute>
    {
      public Builder(RSDistkeyColumnAttribute origin = null)
          : base(origin)
      {
      }

      public override int TypeId { get { return RSConstants.DistkeyColumnAttribute; } }

      protected override RSDistkeyColumnAttribute BuildImpl()
      {
        // An existing origin is copied; otherwise a new node is emitted with only the builder's
        // Comments passed in.
        if (Origin != null)
          return Origin.Copy(
            CopyTrackerToken
            );

        try
        {
          return RSEmit.Instance.DistkeyColumnAttribute(
            Comments
            );
        }
        catch (ArgumentNullException ex)
        {
          // Null-argument failures from emission are rethrown as the exception
          // GetMissingMemberException returns.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
