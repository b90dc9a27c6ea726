/*
 * Represents a statement node that pairs a keyword with a value that is either an SQL expression
 * or a select body, and plugs it into the shared AST machinery. The validating constructors check
 * both members before delegating to protected constructors that store them, while the error and
 * raw-text constructors leave the members unset. GetSlot exposes the two children by index. The
 * nested Serializer writes and reads them in the same order. The Builder either copies an existing
 * node with a new value or emits a fresh node through PgEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
  public class PgPerformQuery : SqlStat, IPgAst, IAst
  {
    /// <summary>
    /// Every constructor reads this field; it is initialized from PgLanguageServices.InitToken.
    /// </summary>
    private static readonly Nil InitToken = Miberia.Pg.Sql.Ast.PgLanguageServices.InitToken;
    public readonly PgKeyword Perform;
    public readonly Choice<SqlExpr, SqlSelectBody> PerformValue;
    public const string NodeName = "PerformQuery";
    #region constructor
    /// <summary>
    /// MemberValidation runs inside the argument list, so a null member throws before the base
    /// constructor runs. It never returns false, so perform is always passed through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgPerformQuery(PgKeyword perform, Choice<SqlExpr, SqlSelectBody> performValue)
      : this(MemberValidation(perform, performValue) ? perform : null, performValue, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PgKeyword perform, Choice<SqlExpr, SqlSelectBody> performValue)
    {
      // The check order decides the reported name: if both members are null, the exception names
      // "Perform".
      var nullMember =
         perform == null?"Perform"
        :performValue.Value == null?"PerformValue"
        :null;
      if(nullMember!=null)
        throw new ArgumentNullException(nullMember, "PgPerformQuery must not contain null members.");
      return true;
    }
    /// <summary>
    /// The unused int parameter only tells this overload apart from the validating one. It stores
    /// the members without any null check, and Serializer.CreateObject relies on that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgPerformQuery(PgKeyword perform, Choice<SqlExpr, SqlSelectBody> performValue, int __filler)
      : base(0)
    {
        var _ = InitToken;
        Perform = perform;
        PerformValue = performValue;
    }
    [ExcludeFromCodeCoverage]
    internal PgPerformQuery(PgKeyword perform, Choice<SqlExpr, SqlSelectBody> performValue, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(perform, performValue) ? perform : null, performValue)
    {
    }
    [ExcludeFromCodeCoverage]
    protected PgPerformQuery(ref LocationInfo locationInfo, PgKeyword perform, Choice<SqlExpr, SqlSelectBody> performValue)
      : base(ref locationInfo, false)
    {
        var _ = InitToken;
        Perform = perform;
        PerformValue = performValue;
    }
    /// <summary>
    /// This constructor and the ones below leave Perform and PerformValue at their defaults, so
    /// code reading those fields must allow for error or raw-text nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgPerformQuery(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      var _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal PgPerformQuery(Sequence<PlainAtom> text)
      : base(text)
    {
      var _ = InitToken;
    }
    /// <summary>
    /// Always builds an error node; NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgPerformQuery(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
      var _ = InitToken;
    }
    #endregion
    [ExcludeFromCodeCoverage]
    protected PgPerformQuery(PlainAtom node)
      : base(node)
    {
      var _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.PerformQuery;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is Perform and index 1 is PerformValue, matching SlotCount of 2; any other index
      // throws.
      switch(index)
      {
      case 0:  return slot.Fill(Perform); 
      case 1:  return PerformValue.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    public static Factory<PgPerformQuery, PgPerformQuery.Builder> Factory
    {
      [ExcludeFromCodeCoverage]
      get { return factory ?? (factory = new NodeFactory()); }
    }
    static NodeFactory factory = null;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgPerformQuery, PgPerformQuery.Builder>
    {
      protected override PgPerformQuery CreateErrorNode(ref LocationInfo location)
      {
        return new PgPerformQuery(ref location);
      }
      protected override PgPerformQuery CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgPerformQuery(text);
      }
      public override Builder CreateBuilder(PgPerformQuery node)
      {
        return new Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    public PgPerformQuery Copy(Choice<SqlExpr, SqlSelectBody> performValue = default(Choice<SqlExpr, SqlSelectBody>), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A default Choice has Kind None, so calling Copy() with no value keeps the current
      // PerformValue. Passing a new value replaces only that member; Perform is always carried
      // over.
      var result = PgEmit.Instance.CreatePerformQuery(Perform, performValue.Kind != ChoiceKind.None?performValue:PerformValue);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node with both children passed through the replacer context.
      return PgEmit.Instance.CreatePerformQuery(ctx.Apply(Perform), ctx.Apply(PerformValue));
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;
    /// <summary>
    /// Identifies this node's serialized form to the serializer.
    /// </summary>
    const long uniqueKey = 639276723732111314L;
    [ExportAttribute(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<PgPerformQuery>
    {
      public override long Key => uniqueKey;
      protected override void WriteChildren(PgPerformQuery node, SerializerContext ctx)
      {
          // The write order here must match the read order in CreateObject: Perform first, then
          // PerformValue.
          ctx.Write(node.Perform);
          node.PerformValue.Serialize(ctx);
      }
      protected override PgPerformQuery CreateObject(SerializerContext ctx)
      {
        // Goes through the filler constructor, so deserialized members skip null validation.
        return new PgPerformQuery((PgKeyword)ctx.Read(), Choice<SqlExpr, SqlSelectBody>.Read(ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgPerformQuery>
    {
      Choice<SqlExpr, SqlSelectBody> performValue;
      ChoiceBuilder<SqlExpr, SqlSelectBody> performValueBuilder;
      /// <summary>
      /// Only PerformValue is seeded from the origin. Perform comes from the origin in Copy, or
      /// from Emit.PerformQuery when there is no origin.
      /// </summary>
      public Builder(PgPerformQuery origin = null)
        : base(origin)
      {
        if (origin != null)
        { 
          this.performValue = origin.PerformValue;
        }
      }
      public override int TypeId => PgConstants.PerformQuery;
      public ChoiceBuilder<SqlExpr, SqlSelectBody> PerformValueBuilder
      {
        // The choice builder is made lazily from the current value; assigning PerformValue
        // discards it.
        get => this.performValueBuilder ?? (this.performValueBuilder = this.CreateChoiceBuilder(this.performValue));
      }
      public Choice<SqlExpr, SqlSelectBody> PerformValue
      {
        get { return performValue; }
        set
        {
          // Null is rejected only when there is no origin.
          if(Origin==null && value.Value==null)
            throw new ArgumentNullException("value", "PerformValue value can't be null.");
          this.performValue = value;
          SetModified();
          this.performValueBuilder = null;
        }
      }
      protected override PgPerformQuery BuildImpl()
      {
        if(Origin != null)
        {
          var origin = Origin;
          // A pending sub-builder wins: its result is built and written back into performValue
          // before use.
          var performKw =
          this.performValueBuilder != null?this.performValue = this.performValueBuilder.Build()
          :this.performValue;
          return origin.Copy(performKw, CopyTrackerToken);
        } else
        try
        {
          var Emit = PgEmit.Instance;
          var performKw =
          this.performValueBuilder != null?this.performValue = this.performValueBuilder.Build()
          :this.performValue;
          // With no origin, a new node is emitted carrying the builder's comments. A null member
          // surfaces as ArgumentNullException, which is converted into a missing-member exception.
          return Emit.PerformQuery(performKw, base.Comments);
        } catch(ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
