/*
 * Defines the syntax-tree node for the ELSIF keyword that opens an else-if branch, and holds that
 * keyword as its only child. The internal constructors check the keyword for null before storing
 * it, while the serializer rebuilds nodes through the protected storing constructor. Slot access,
 * Copy and Replace all work on that one child, and Copy, Replace and the nested Builder create new
 * nodes through SqlEmit. The nested factory supplies error nodes, which carry no keyword, and
 * builders.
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
  /// ElsIfStartDefinition
  /// [cs]
  /// : ELSIF
  /// ~
  /// </remarks>
  public class SqlElsIfStartDefinition : SqlCompound, ISqlElseIfStart
  {
    /// <summary>
    /// Set by the storing constructors; error nodes built from a location or from text never assign
    /// it, so it stays null on those nodes.
    /// </summary>
    public readonly SqlKeyword ElsIf;

    #region Textual identifiers
    public const string NodeName = "ElsIfStartDefinition";
    private static NodeFactory factory = null;
    private const long uniqueKey = 639276723485938023;
    #endregion

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional only serves to run the
    /// null check inside the constructor initializer before delegating to the storing constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlElsIfStartDefinition(
      SqlKeyword elsIf
  )
  : this(MemberValidation(elsIf) ? elsIf : default, 0)
    {
    }
		/// <summary>
		/// Picks the name of the first null member, here only ElsIf, and throws
		/// ArgumentNullException with that name; it never returns false.
		/// </summary>
		[ExcludeFromCodeCoverage] private static bool MemberValidation(SqlKeyword elsIf) {
  var parameterName = 
elsIf == null ? "ElsIf" : 
    (string)null;
  if (parameterName != null)
    throw new ArgumentNullException(parameterName, "SqlElsIfStartDefinition must not contain null members.");
  return true;
}
    /// <summary>
    /// The unused int gives this storing constructor a signature distinct from the validating one.
    /// It checks nothing, and the serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected SqlElsIfStartDefinition(
      SqlKeyword elsIf, int __filler)
  : base(0)
{
      ElsIf = elsIf;
}

    /// <summary>
    /// Same null check as the constructor above, but it keeps the source location; the storing
    /// overload passes false to the base, so the node is not marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlElsIfStartDefinition(
      SqlKeyword elsIf
  ,
ref LocationInfo locationInfo)
  : this(
      ref locationInfo, MemberValidation(elsIf) ? elsIf : default)
    {
    }
    [ExcludeFromCodeCoverage]
protected SqlElsIfStartDefinition(ref LocationInfo locationInfo,
      SqlKeyword elsIf)
  : base(ref locationInfo, false)
{
      ElsIf = elsIf;
}
    [ExcludeFromCodeCoverage]
    protected
SqlElsIfStartDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error-node constructors used by NodeFactory: one wraps raw text atoms, the next passes true
    /// as the error flag with a location; neither sets ElsIf.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected internal SqlElsIfStartDefinition(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage]
protected internal SqlElsIfStartDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
protected SqlElsIfStartDefinition(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.ElsIfStartDefinition; } }
    [ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
  switch(index)
  {
          // Index 0 is the only valid slot, which matches SlotCount 1; any other index throws
          // ArgumentException.
          case 0: return slot.Fill(ElsIf);

    default: throw new ArgumentException("Index out of bounds");
  }
}
    [ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 1; } }
    [ExcludeFromCodeCoverage]
public static Factory<SqlElsIfStartDefinition, SqlElsIfStartDefinition.Builder> Factory { get { return factory == null ? factory = new NodeFactory() : factory; } }
    [ExcludeFromCodeCoverage]
public SqlElsIfStartDefinition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
{
    // Builds a new node from the same keyword through SqlEmit, then hands the result and the
    // optional token source to TrackCopy.
    var res = SqlEmit.Instance.CreateElsIfStartDefinition(
      this.ElsIf);
      TrackCopy(res, trackerTokenSource);
      return res;
    }
    [ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
  // The keyword goes through the context's replacement, and a fresh node is built from whatever
  // comes back.
  return SqlEmit.Instance.CreateElsIfStartDefinition(
      ctx.Apply<SqlKeyword>(this.ElsIf));
}


    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlElsIfStartDefinition, SqlElsIfStartDefinition.Builder>
    {
      protected override SqlElsIfStartDefinition CreateErrorNode(ref LocationInfo location)
      {
        return new SqlElsIfStartDefinition(ref location);
      }

      protected override SqlElsIfStartDefinition CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlElsIfStartDefinition(text);
      }

      public override SqlElsIfStartDefinition.Builder CreateBuilder(SqlElsIfStartDefinition node)
      {
        return new SqlElsIfStartDefinition.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlElsIfStartDefinition>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SqlElsIfStartDefinition node, SerializerContext ctx)
      {
        // Writes the single child; CreateObject reads it back from the same position.
        ctx.Write(node.ElsIf);
      }

      protected override SqlElsIfStartDefinition CreateObject(SerializerContext ctx)
      {
        return new SqlElsIfStartDefinition(
          (SqlKeyword)ctx.Read()
          , 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlElsIfStartDefinition>
    {
      public Builder(SqlElsIfStartDefinition origin = null) : base(origin)
      {
      }

      public override int TypeId { get { return SqlConstants.ElsIfStartDefinition; } }
      protected override SqlElsIfStartDefinition BuildImpl()
      {
        // A builder started from a node simply copies it. Otherwise SqlEmit builds from the
        // collected comments, and an ArgumentNullException from it is rethrown through
        // GetMissingMemberException.
        if (Origin != null)
          return Origin.Copy(
            this.CopyTrackerToken);
        try
        {
          return SqlEmit.Instance.ElsIfStartDefinition(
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
