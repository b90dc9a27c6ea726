/*
 * Represents a sequence-generator option node (it implements ISqlCommonSequenceGeneratorOption)
 * whose single child is a comma-separated list of SQL expressions, with the code to build, copy,
 * rewrite and serialize it. The validating constructors reject a null list and the error
 * constructors leave it null. Tree walkers see the list as one slot that the sequence fills
 * itself, and it is serialized and read back as a whole. The nested Builder holds the list either
 * as a finished sequence or as a sequence builder created on demand, and building prefers the
 * builder's output.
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
  public class RSGeneratedAsIdentityBody
      : RSCompound,
          ISqlCommonSequenceGeneratorOption
  {
    /// <summary>
    /// Required list of SqlExpr items separated by SqlComma tokens; it is checked only for null, so
    /// an empty sequence passes validation.
    /// </summary>
    public readonly Sequence<SqlExpr, SqlComma> Literal;

    public const string NodeName = "GeneratedAsIdentityBody";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723832812917L;

    [ExcludeFromCodeCoverage]
    internal RSGeneratedAsIdentityBody(Sequence<SqlExpr, SqlComma> literal)
        : this(MemberValidation(literal) ? literal : null, 0)
    {
    }

    /// <summary>
    /// Returns true or throws, so the check can run inside the constructor initializer before
    /// chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<SqlExpr, SqlComma> literal)
    {
      string missingMember = literal is null ? "Literal" : null;
      if (missingMember != null)
      {
        throw new ArgumentNullException(missingMember, "RSGeneratedAsIdentityBody must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int distinguishes this unchecked overload; the serializer constructs through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSGeneratedAsIdentityBody(Sequence<SqlExpr, SqlComma> literal, int __filler)
        : base(0)
    {
      Literal = literal;
    }

    [ExcludeFromCodeCoverage]
    internal RSGeneratedAsIdentityBody(Sequence<SqlExpr, SqlComma> literal, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(literal) ? literal : null)
    {
    }

    /// <summary>
    /// Parameters are in the reverse order from the internal overload to keep the signatures
    /// distinct; false marks a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSGeneratedAsIdentityBody(ref LocationInfo locationInfo, Sequence<SqlExpr, SqlComma> literal)
        : base(ref locationInfo, false)
    {
      Literal = literal;
    }

    [ExcludeFromCodeCoverage]
    protected RSGeneratedAsIdentityBody(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal RSGeneratedAsIdentityBody(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node with isError true and no list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSGeneratedAsIdentityBody(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected RSGeneratedAsIdentityBody(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return RSConstants.GeneratedAsIdentityBody; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The whole sequence occupies slot 0 and fills it itself; index 1 or higher throws because
      // SlotCount is 1.
      if (index == 0)
        return Literal.Fill(ref slot);

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    public static Factory<RSGeneratedAsIdentityBody, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// A null argument keeps the current list through ??, so Copy cannot set the list to null; any
    /// other sequence replaces it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSGeneratedAsIdentityBody Copy(Sequence<SqlExpr, SqlComma> literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      RSGeneratedAsIdentityBody copy = RSEmit.Instance.CreateGeneratedAsIdentityBody(literal ?? Literal);
            this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node from the context's replacement for the whole list.
      return RSEmit.Instance.CreateGeneratedAsIdentityBody(ctx.Apply<SqlExpr, SqlComma>(Literal));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSGeneratedAsIdentityBody>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(RSGeneratedAsIdentityBody node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The sequence serializes itself; CreateObject reads it back with Sequence.Read and passes
        // it through the unchecked constructor.
        node.Literal.Serialize(ctx);
      }

      protected override RSGeneratedAsIdentityBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new RSGeneratedAsIdentityBody(
          Sequence<SqlExpr, SqlComma>.Read(ctx)
,0
          );
      }
    }

    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<RSGeneratedAsIdentityBody, Builder>
    {
      protected override RSGeneratedAsIdentityBody CreateErrorNode(ref LocationInfo location)
      {
        return new RSGeneratedAsIdentityBody(ref location);
      }

      protected override RSGeneratedAsIdentityBody CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new RSGeneratedAsIdentityBody(text);
      }

      public override Builder CreateBuilder(RSGeneratedAsIdentityBody node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSGeneratedAsIdentityBody>
    {
      public Builder(RSGeneratedAsIdentityBody origin = null)
          : base(origin)
      {
        // Starts from the origin's list; the sequence builder is not created until LiteralBuilder
        // is first read.
        if (origin != null)
        {
          literal = origin.Literal;
        }
      }

      public override int TypeId { get { return RSConstants.GeneratedAsIdentityBody; } }

      private Sequence<SqlExpr, SqlComma> literal;
      /// <summary>
      /// Created on demand from literal; when it exists, its output is used instead of literal at
      /// build time.
      /// </summary>
      private SequenceBuilder<SqlExpr, SqlComma> literalBuilder;

      public SequenceBuilder<SqlExpr, SqlComma> LiteralBuilder
      {
        get
        {
          // The first read seeds the builder from the current literal; later reads return the same
          // builder, so edits accumulate in it.
          return literalBuilder ?? (literalBuilder = CreateSequenceBuilder(literal));
        }
      }

      public Sequence<SqlExpr, SqlComma> Literal
      {
        get
        {
          return literal;
        }
        set
        {
          literal = value;
          SetModified();
          // Dropping the builder makes the assigned sequence win at build time. For example, if
          // LiteralBuilder is read, an item is added, and Literal is then set to X, Build uses X
          // without the added item.
          literalBuilder = null;
        }
      }

      protected override RSGeneratedAsIdentityBody BuildImpl()
      {
        // Builder output takes priority; the code falls back to literal only when no builder
        // exists or its Build returns null. With an origin, the result replaces the origin's list
        // through Copy.
        if (Origin != null)
          return Origin.Copy(literalBuilder?.Build() ?? literal
          , CopyTrackerToken
          );

        try
        {
          // Without an origin, the node is emitted from the list alone.
          return RSEmit.Instance.GeneratedAsIdentityBody(literalBuilder?.Build() ?? literal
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
