/*
 * Defines the syntax-tree node for the ELSEIF keyword that can open an else-if branch, with that
 * keyword as its only child. The internal constructors run a null check before storing the
 * keyword. The serializer instead rebuilds through the protected storing constructor, which skips
 * that check. GetSlot, Copy and Replace each deal with the single keyword, and Copy, Replace and
 * the Builder produce new nodes through SqlEmit. NodeFactory makes error nodes without a keyword
 * and makes builders.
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
  /// ElseIfStartDefinition
  /// [cs]
  /// : ELSEIF
  /// ~
  /// </remarks>
  public class SqlElseIfStartDefinition : SqlCompound, ISqlElseIfStart
  {
    /// <summary>
    /// Assigned only by the storing constructors; on error nodes made from text or a location it
    /// remains null.
    /// </summary>
    public readonly SqlKeyword ElseIf;

    #region Textual identifiers
    public const string NodeName = "ElseIfStartDefinition";
    private static NodeFactory factory = null;
    private const long uniqueKey = 639276723485937013;
    #endregion

    /// <summary>
    /// MemberValidation returns true or throws, so this conditional exists only to run the check
    /// within the initializer, ahead of the storing constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlElseIfStartDefinition(
      SqlKeyword elseIf
  )
  : this(MemberValidation(elseIf) ? elseIf : default, 0)
    {
    }
		/// <summary>
		/// Reports the name of the first null member, here only ElseIf, through
		/// ArgumentNullException; there is no false result.
		/// </summary>
		[ExcludeFromCodeCoverage] private static bool MemberValidation(SqlKeyword elseIf) {
  var parameterName = 
elseIf == null ? "ElseIf" : 
    (string)null;
  if (parameterName != null)
    throw new ArgumentNullException(parameterName, "SqlElseIfStartDefinition must not contain null members.");
  return true;
}
    /// <summary>
    /// The int argument is unused and only keeps this signature apart from the validating
    /// constructor. No check runs here, and deserialization calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected SqlElseIfStartDefinition(
      SqlKeyword elseIf, int __filler)
  : base(0)
{
      ElseIf = elseIf;
}

    /// <summary>
    /// Checks the keyword as above, then keeps the location; the storing overload tells the base,
    /// with false, that this is not an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlElseIfStartDefinition(
      SqlKeyword elseIf
  ,
ref LocationInfo locationInfo)
  : this(
      ref locationInfo, MemberValidation(elseIf) ? elseIf : default)
    {
    }
    [ExcludeFromCodeCoverage]
protected SqlElseIfStartDefinition(ref LocationInfo locationInfo,
      SqlKeyword elseIf)
  : base(ref locationInfo, false)
{
      ElseIf = elseIf;
}
    [ExcludeFromCodeCoverage]
    protected
SqlElseIfStartDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// NodeFactory's error constructors: one keeps the raw text atoms, the next sets the error flag
    /// to true for a location. ElseIf is left unset by both.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected internal SqlElseIfStartDefinition(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage]
protected internal SqlElseIfStartDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
protected SqlElseIfStartDefinition(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.ElseIfStartDefinition; } }
    [ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
  switch(index)
  {
          // With SlotCount 1, index 0 is the only slot; any other index raises ArgumentException.
          case 0: return slot.Fill(ElseIf);

    default: throw new ArgumentException("Index out of bounds");
  }
}
    [ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 1; } }
    /// <summary>
    /// Created lazily on the first read, then the cached instance is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
public static Factory<SqlElseIfStartDefinition, SqlElseIfStartDefinition.Builder> Factory { get { return factory == null ? factory = new NodeFactory() : factory; } }
    [ExcludeFromCodeCoverage]
public SqlElseIfStartDefinition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
{
    // Produces a fresh node with the same keyword through SqlEmit, and TrackCopy receives it
    // together with the optional token source.
    var res = SqlEmit.Instance.CreateElseIfStartDefinition(
      this.ElseIf);
      TrackCopy(res, trackerTokenSource);
      return res;
    }
    [ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
  // Rebuilds the node from whatever the context's replacement returns for the keyword.
  return SqlEmit.Instance.CreateElseIfStartDefinition(
      ctx.Apply<SqlKeyword>(this.ElseIf));
}


    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlElseIfStartDefinition, SqlElseIfStartDefinition.Builder>
    {
      protected override SqlElseIfStartDefinition CreateErrorNode(ref LocationInfo location)
      {
        return new SqlElseIfStartDefinition(ref location);
      }

      protected override SqlElseIfStartDefinition CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlElseIfStartDefinition(text);
      }

      public override SqlElseIfStartDefinition.Builder CreateBuilder(SqlElseIfStartDefinition node)
      {
        return new SqlElseIfStartDefinition.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlElseIfStartDefinition>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SqlElseIfStartDefinition node, SerializerContext ctx)
      {
        // The only child written; CreateObject reads it back from the same place.
        ctx.Write(node.ElseIf);
      }

      protected override SqlElseIfStartDefinition CreateObject(SerializerContext ctx)
      {
        return new SqlElseIfStartDefinition(
          (SqlKeyword)ctx.Read()
          , 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlElseIfStartDefinition>
    {
      public Builder(SqlElseIfStartDefinition origin = null) : base(origin)
      {
      }

      public override int TypeId { get { return SqlConstants.ElseIfStartDefinition; } }
      protected override SqlElseIfStartDefinition BuildImpl()
      {
        // If the builder began from a node, it returns a copy of that node. Otherwise SqlEmit
        // builds one from the builder's comments, and an ArgumentNullException raised there is
        // turned into the builder's missing-member error.
        if (Origin != null)
          return Origin.Copy(
            this.CopyTrackerToken);
        try
        {
          return SqlEmit.Instance.ElseIfStartDefinition(
  this.Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
