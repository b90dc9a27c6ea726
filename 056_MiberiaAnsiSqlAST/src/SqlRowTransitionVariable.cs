/*
 * Represents a trigger transition-variable node made of a NEW/OLD keyword, an optional ROW keyword
 * and an AS clause held by the base class, and exposes these children through three ordered slots.
 * The internal constructors check NewOrOld and AsClause for null before delegating to protected
 * constructors that only assign fields. Error nodes built from plain tokens or a location skip
 * that check and leave the members unassigned. Copy, Replace and the Builder each produce a new
 * node through SqlEmit instead of changing this one. The nested Serializer writes the children in
 * slot order and CreateObject reads them back in that same order, so the two must change together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
  [ExcludeFromCodeCoverage]
  public class SqlRowTransitionVariable : SqlTransitionTableOrVariable
  {
    [Compound.First]
    public readonly SqlNewOldKeyword NewOrOld;

    /// <summary>
    /// Optional ROW keyword where an empty Option means it was absent. The Builder keeps only
    /// whether it is present, as a bool?, not the keyword node itself.
    /// </summary>
    [Compound.After("NewOrOld")]
    public readonly Option<SqlKeyword> Row;

    public const string NodeName = "RowTransitionVariable";

    static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723486521119L;

    #region Constructors Build based

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, so it executes before any base
    /// constructor. It either throws or returns true, so the conditional always passes newOrOld
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlRowTransitionVariable (SqlNewOldKeyword newOrOld, Option<SqlKeyword > row, SqlAsClause asClause)
      : this(MemberValidation(newOrOld, asClause) ? newOrOld : null, row, asClause, 0)
    {
    }

    /// <summary>
    /// NewOrOld is checked before AsClause, so when both are null the exception names NewOrOld. Row
    /// is not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlNewOldKeyword newOrOld, SqlAsClause asClause)
    {
      string argumentName =
        newOrOld == null ? "NewOrOld" :
        asClause == null ? "AsClause" :
        null;
      
      if (argumentName != null)
        throw new ArgumentNullException(argumentName, "SqlRowTransitionVariable must not contain null members.");
      
      return true;
    }

    /// <summary>
    /// The int parameter only separates this overload from the validating one with the same first
    /// three parameters. Nothing is checked here, and the serializer uses this overload to rebuild
    /// nodes as they were read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlRowTransitionVariable (SqlNewOldKeyword newOrOld, Option<SqlKeyword> row, SqlAsClause asClause, int __filler)
      : base(asClause, 0)
    {
      NewOrOld = newOrOld;
      Row = row;
    }

    #endregion

    #region Constructors LocationInfo based

    /// <summary>
    /// Applies the same validation as the build-based entry, then also hands the source location to
    /// the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlRowTransitionVariable (SqlNewOldKeyword newOrOld, Option<SqlKeyword> row, SqlAsClause asClause, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(newOrOld, asClause) ? newOrOld : null, row, asClause)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlRowTransitionVariable (ref LocationInfo locationInfo, SqlNewOldKeyword newOrOld, Option<SqlKeyword> row, SqlAsClause asClause)
      : base(ref locationInfo, asClause)
    {
      NewOrOld = newOrOld;
      Row = row;
    }

    /// <summary>
    /// Assigns no members, so NewOrOld and Row keep their default values and only the location and
    /// error flag are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlRowTransitionVariable (ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    #endregion

    #region Constructors from plain tokens

    [ExcludeFromCodeCoverage]
    protected internal SqlRowTransitionVariable(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: the base receives isError as true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlRowTransitionVariable(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlRowTransitionVariable(PlainAtom node)
      : base(node)
    {
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SqlConstants.RowTransitionVariable; }
    }

    /// <summary>
    /// Slot order is 0 NewOrOld, 1 Row, 2 AsClause from the base class, and Row delegates filling
    /// to its Option. Any other index throws, which matches SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(NewOrOld);
        case 1: return Row.Fill(ref slot);
        case 2: return slot.Fill(AsClause);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }

    /// <summary>
    /// Creates the shared NodeFactory on first access and returns the same instance afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlRowTransitionVariable, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// The base copy hook ignores aas and name and copies with only the tracker source, so those
    /// two arguments have no effect for this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlTransitionTableOrVariable CopyTransitionTableOrVariable(bool? aas, SqlName name, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// A null argument keeps the current value. A given newOrOld becomes a keyword node via
    /// SqlEmit. For row, true adds a ROW keyword, false drops it and null keeps Row; for example,
    /// Copy(row: false) on NEW ROW AS n gives NEW AS n. The result is then registered through
    /// TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlRowTransitionVariable Copy(NewOldKeyword? newOrOld = null, bool? row = null, SqlAsClause asClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = SqlEmit.Instance.CreateRowTransitionVariable(newOrOld.HasValue ? SqlEmit.Instance.NewOldKeyword(newOrOld.Value) : NewOrOld, row.HasValue ? (row.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Row : (Option<SqlKeyword>)Option.Empty) : Row, asClause ?? AsClause);

      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Each child is first passed through ctx.Apply in slot order, then the node is rebuilt from
    /// the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateRowTransitionVariable(ctx.Apply(NewOrOld), (ctx.Apply(Row)), ctx.Apply(AsClause));
    }

    #region NodeFactory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlRowTransitionVariable, Builder>
    {
      protected override SqlRowTransitionVariable CreateErrorNode(ref LocationInfo location)
      {
        return new SqlRowTransitionVariable(ref location);
      }

      protected override SqlRowTransitionVariable CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlRowTransitionVariable(text);
      }

      public override Builder CreateBuilder(SqlRowTransitionVariable node)
      {
        return new Builder(node);
      }
    }

    #endregion

    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlRowTransitionVariable>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order of NewOrOld, Row and AsClause must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(SqlRowTransitionVariable node, SerializerContext ctx)
      {
        ctx.Write(node.NewOrOld);
        
        node.Row.Serialize(ctx);
        
        ctx.Write(node.AsClause);
      }

      protected override SqlRowTransitionVariable CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the reads follow the write order. The 0
        // overload rebuilds the node without validation.
        return new SqlRowTransitionVariable((SqlNewOldKeyword)(object)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlAsClause)(object)ctx.Read(), 0);
      }
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlRowTransitionVariable>
    {
      #region Constructors

      /// <summary>
      /// Seeds the builder from origin. The keyword's Kind is cast to the enum, row is set to true
      /// only when ROW is present and otherwise stays null, and the AS clause is stored as a member
      /// value.
      /// </summary>
      public Builder(SqlRowTransitionVariable origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          newOrOld = (NewOldKeyword)origin.NewOrOld.Kind;
          
          if (origin.Row.HasValue)
          {
            row = origin.Row.HasValue;
          }
          
          asClause.Value = origin.AsClause;
        }
      }

      #endregion

      public override int TypeId
      {
        get { return SqlConstants.RowTransitionVariable; }
      }
      
      private NewOldKeyword newOrOld;
      /// <summary>
      /// Null means unspecified. When rebuilding from an origin, null keeps the origin's Row; for a
      /// fresh node it is passed to SqlEmit as it is.
      /// </summary>
      private bool? row;
      private BaseBuilder.Member<SqlAsClause> asClause;

      public NewOldKeyword NewOrOld
      {
        get { return newOrOld; }
        set
        {
          newOrOld = value;
          SetModified();
        }
      }

      public bool? Row
      {
        get { return row; }
        set { row = value; SetModified(); }
      }
      
      public SqlAsClause AsClause
      {
        get { return asClause.Value; }
        // A null AS clause is rejected at assignment instead of surfacing later at build time.
        set { asClause.SetValue(value ?? throw new ArgumentNullException("value", "AsClause value can't be null."), this); }
      }
      
      /// <summary>
      /// The child builder is obtained through the factory and stored by reference in the asClause
      /// member.
      /// </summary>
      public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlAsClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref asClause);
      }

      public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause
      {
        asClause.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlAsClause> GetAsClauseSlot()
      {
        return CreateMemberProxy(this, builder => ref builder.asClause);
      }

      /// <summary>
      /// With an origin, the node is copied using the builder's values. Because the non-nullable
      /// enum is always passed, NewOrOld is always re-created through SqlEmit. Without an origin,
      /// SqlEmit builds a new node, and any ArgumentNullException it throws is converted by
      /// GetMissingMemberException.
      /// </summary>
      protected override SqlRowTransitionVariable BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(newOrOld, row, asClause.GetValue(), CopyTrackerToken);
        }
        
        try
        {
          return SqlEmit.Instance.RowTransitionVariable(newOrOld, asClause.GetValue(), row, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
