/*
 * Defines a syntax node with five fixed children: two punctuators (Lpar, Rpar) around two keywords
 * and an operator. It gives the tree infrastructure its constructors, slots, factory, serializer,
 * Copy, Replace and Builder. GetSlot, WriteChildren and CreateObject all use the order Lpar, Mode,
 * Equal, Copy_only, Rpar, and it must stay the same in all three. The Builder holds no child
 * members. Without an origin it asks TSqlEmit.Instance.ModeCopyOnly for a node, passing only
 * Comments. With an origin it returns a Copy, which takes every child from that origin.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using ComponentModel = System.ComponentModel.Composition;
using Factory = Zenletia.Common.AST.Factory<Miberia.Transact.Sql.Ast.TSqlModeCopyOnly, Miberia.Transact.Sql.Ast.TSqlModeCopyOnly.Builder>;

#pragma warning disable 1591 // missing XML documentation
namespace Miberia.Transact.Sql.Ast
{
  public class TSqlModeCopyOnly : TSqlCompound
  {
    public readonly SqlPunctuator Lpar;
    public readonly TSqlKeyword Mode;
    public readonly SqlOperator Equal;
    public readonly TSqlKeyword Copy_only;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "ModeCopyOnly";

    /// <summary>
    /// Validating constructor. MemberValidation throws before any field is assigned if a child is
    /// null; otherwise it returns true, so lpar passes through unchanged. The trailing 0 picks the
    /// non-validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlModeCopyOnly(SqlPunctuator lpar, TSqlKeyword mode, SqlOperator equal, TSqlKeyword copy_only, SqlPunctuator rpar)
      : this (MemberValidation(lpar, mode, equal, copy_only, rpar) ? lpar : null, mode, equal, copy_only, rpar, 0)
    {
    }

    /// <summary>
    /// Reports only the first null child in field order. For example, null mode and null rpar give
    /// the parameter name "Mode".
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlPunctuator lpar, TSqlKeyword mode, SqlOperator equal, TSqlKeyword copy_only, SqlPunctuator rpar)
    {
      string memberName =
        lpar == null ? "Lpar" :
        mode == null ? "Mode" :
        equal == null ? "Equal" :
        copy_only == null ? "Copy_only" :
        rpar == null ? "Rpar" :
        null;

      if (memberName != null)
        throw new ArgumentNullException(memberName, "TSqlModeCopyOnly must not contain null members.");

      return true;
    }

    /// <summary>
    /// __filler only separates this signature from the internal constructor. The serializer calls
    /// it with 0, which bypasses validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlModeCopyOnly(SqlPunctuator lpar, TSqlKeyword mode, SqlOperator equal, TSqlKeyword copy_only, SqlPunctuator rpar, int __filler)
      : base(0)
    {
      Lpar = lpar;
      Mode = mode;
      Equal = equal;
      Copy_only = copy_only;
      Rpar = rpar;
    }

    /// <summary>
    /// Validates like the constructor above, then delegates to the location-first overload, which
    /// records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlModeCopyOnly(SqlPunctuator lpar, TSqlKeyword mode, SqlOperator equal, TSqlKeyword copy_only, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo,
             MemberValidation(lpar, mode, equal, copy_only, rpar) ? lpar : null, mode, equal, copy_only, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlModeCopyOnly(ref LocationInfo locationInfo, SqlPunctuator lpar, TSqlKeyword mode, SqlOperator equal, TSqlKeyword copy_only, SqlPunctuator rpar)
      : base(ref locationInfo, false)
    {
      Lpar = lpar;
      Mode = mode;
      Equal = equal;
      Copy_only = copy_only;
      Rpar = rpar;
    }

    /// <summary>
    /// The error-node constructors assign none of the five children, so all stay null. NodeFactory
    /// builds its error nodes through the text overload and the location-only overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlModeCopyOnly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlModeCopyOnly(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlModeCopyOnly(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TSqlModeCopyOnly(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]

    protected override int AstType { get { return TSqlConstants.ModeCopyOnly; } }

    /// <summary>
    /// Indexes 0 to 4 follow field order and any other index throws. The count must match
    /// SlotCount's 5.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Lpar);
        case 1: return slot.Fill(Mode);
        case 2: return slot.Fill(Equal);
        case 3: return slot.Fill(Copy_only);
        case 4: return slot.Fill(Rpar);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory
    {
      protected override TSqlModeCopyOnly CreateErrorNode(ref LocationInfo location) { return new TSqlModeCopyOnly(ref location); }
      protected override TSqlModeCopyOnly CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlModeCopyOnly(text); }

      public override TSqlModeCopyOnly.Builder CreateBuilder(TSqlModeCopyOnly node) { return new TSqlModeCopyOnly.Builder(node); }
    }

    #region Visitor

    [ExcludeFromCodeCoverage]
    [ComponentModel.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlModeCopyOnly>
    {
      const long uniqueKey = 639276723841951401L;
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(TSqlModeCopyOnly node, SerializerContext ctx)
      {
        ctx.Write<SqlPunctuator>(node.Lpar);
        ctx.Write<TSqlKeyword>(node.Mode);
        ctx.Write<SqlOperator>(node.Equal);
        ctx.Write<TSqlKeyword>(node.Copy_only);
        ctx.Write<SqlPunctuator>(node.Rpar);
      }

      /// <summary>
      /// Reads the five children in the order WriteChildren wrote them and uses the non-validating
      /// constructor.
      /// </summary>
      protected override TSqlModeCopyOnly CreateObject(SerializerContext ctx)
      {
        return new TSqlModeCopyOnly(
            (SqlPunctuator)ctx.Read(),
            (TSqlKeyword)ctx.Read(),
            (SqlOperator)ctx.Read(),
            (TSqlKeyword)ctx.Read(),
            (SqlPunctuator)ctx.Read(), 0);
      }
    }

    /// <include file='TSqlModeCopyOnlyDoc.xml' path='docs/Copy/*'/>
    [ExcludeFromCodeCoverage]
    public TSqlModeCopyOnly Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Copy takes no replacement children, so the result always holds the same five children as
      // this node.
      TSqlModeCopyOnly copy = TSqlEmit.Instance.CreateModeCopyOnly(Lpar, Mode, Equal, Copy_only, Rpar);

      TrackCopy(copy, trackerTokenSource);
      return copy;
    }  

    /// <include file='TSqlModeCopyOnlyDoc.xml' path='docs/ReplaceSlots/*'/>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
      // Passes each child through ctx.Apply and combines the results, in field order, into a new
      // node.
      return TSqlEmit.Instance.CreateModeCopyOnly(ctx.Apply(Lpar), ctx.Apply(Mode), ctx.Apply(Equal), ctx.Apply(Copy_only), ctx.Apply(Rpar));
    }
    #endregion
    ///<summary> Represents a builder for the TSqlModeCopyOnly element inmutable object.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlModeCopyOnly>
    {

      public Builder(TSqlModeCopyOnly origin = null) : base(origin)
      {
      }

      public override int TypeId { get { return TSqlConstants.ModeCopyOnly; } }

      /// <summary>
      /// With no child members to apply, an origin is simply copied. Without one, the emitter
      /// builds the node from Comments alone. An ArgumentNullException it throws is rethrown as the
      /// builder's missing-member exception.
      /// </summary>
      protected override TSqlModeCopyOnly BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(CopyTrackerToken);

        try
        {
          return TSqlEmit.Instance.ModeCopyOnly(Comments);
        }
        catch(ArgumentNullException emitionNullMember)
        { 
          throw GetMissingMemberException(emitionNullMember);
        }
      }
    }
  }
}
#pragma warning restore 1591
