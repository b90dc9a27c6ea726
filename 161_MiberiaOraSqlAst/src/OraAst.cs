/*
 * Defines Oracle PL/SQL syntax tree nodes: a placeholder expression with a single OraPlPlaceHolder
 * child, an abstract cursor attribute that holds a Sql keyword and a Percent punctuator, and a
 * concrete boolean cursor attribute that adds a Keyword. Each concrete node lists its children by
 * slot index through GetSlot and SlotCount. Each has a lazily created factory for error nodes and
 * builders, and a serializer exported through MEF and tagged with a long key. Each also has a
 * mutable Builder. Nodes keep their children in readonly fields, so Copy, Replace and the builders
 * all produce new nodes through OraEmit rather than changing existing ones.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{ 
  #region Nodes

  /// <summary>
  /// A primary-precedence expression node whose only child, PlaceHolder, sits in slot 0.
  /// </summary>
  public class OraPlPlaceHolderExpr : SqlExpr, IOraAst
  {
    public readonly OraPlPlaceHolder PlaceHolder;
    public const string NodeName = "PlPlaceHolderExpr";
    private static readonly Nil InitToken;
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the serializer's Key, which tags data written for this node type.
    /// </summary>
    private const long uniqueKey = 639276723780383085L;

    protected override Precedence Precedence
    {
      get { return Precedence.Primary; }
    }

    [ExcludeFromCodeCoverage]
    internal OraPlPlaceHolderExpr(OraPlPlaceHolder placeHolder)
      : this(MemberValidation(placeHolder) ? placeHolder : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraPlPlaceHolder placeHolder)
    {
      // Holds the name of the missing member, or null when every member is present; that name
      // becomes the exception's parameter name.
      string missing = placeHolder is null ? "PlaceHolder" : null;
      if (missing != null)
      {
        throw new ArgumentNullException(missing, "OraPlPlaceHolderExpr must not contain null members.");
      }
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlPlaceHolderExpr(OraPlPlaceHolder placeHolder, int __filler) : base(0)
    {
      // Reading the static field is harmless here: because the class has an explicit static
      // constructor, InitToken is already set before any instance exists.
      _ = InitToken;
      PlaceHolder = placeHolder;
    }

    [ExcludeFromCodeCoverage]
    internal OraPlPlaceHolderExpr(OraPlPlaceHolder placeHolder, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(placeHolder) ? placeHolder : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlPlaceHolderExpr(ref LocationInfo locationInfo, OraPlPlaceHolder placeHolder)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      PlaceHolder = placeHolder;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlPlaceHolderExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlPlaceHolderExpr(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlPlaceHolderExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlPlaceHolderExpr(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.PlPlaceHolderExpr; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only valid slot, which matches SlotCount 1; any other index throws.
      if (index == 0)
      {
        return slot.Fill(PlaceHolder);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraPlPlaceHolderExpr, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public OraPlPlaceHolderExpr Copy(SqlHostParameterName hostVariable = null, bool? indicator = null, Option<SqlHostParameterName>? indicatorVariable = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraPlPlaceHolderExpr copy = OraEmit.Instance.CreatePlPlaceHolderExpr(PlaceHolder.Copy(hostVariable, indicator, indicatorVariable, trackerTokenSource));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer context to the child and wraps the result in a new node, which leaves
      // this node unchanged.
      return OraEmit.Instance.CreatePlPlaceHolderExpr(ctx.Apply<OraPlPlaceHolder>(PlaceHolder));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return OraLanguageServices.Instance; }
    }

    static OraPlPlaceHolderExpr()
    {
      // Runs once before the first instance or static member access, so every constructor sees the
      // token.
      InitToken = OraLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlPlaceHolderExpr, Builder>
    {
      protected override OraPlPlaceHolderExpr CreateErrorNode(ref LocationInfo location)
      {
        return new OraPlPlaceHolderExpr(ref location);
      }

      protected override OraPlPlaceHolderExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraPlPlaceHolderExpr(text);
      }

      public override Builder CreateBuilder(OraPlPlaceHolderExpr node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraPlPlaceHolderExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(OraPlPlaceHolderExpr node, SerializerContext ctx)
      {
        // Children must be written in the order CreateObject reads them back.
        ctx.Write<OraPlPlaceHolder>(node.PlaceHolder);
      }

      protected override OraPlPlaceHolderExpr CreateObject(SerializerContext ctx)
      {
        // Uses the unvalidated overload, so the deserialized placeholder is not null-checked here.
        return new OraPlPlaceHolderExpr((OraPlPlaceHolder)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlPlaceHolderExpr>
    {
      /// <summary>
      /// Holds either a ready placeholder value or a nested builder for it; GetValue resolves it
      /// when the node is built.
      /// </summary>
      private BaseBuilder.Member<OraPlPlaceHolder> placeHolder;

      public Builder(OraPlPlaceHolderExpr origin = null) : base(origin)
      {
        if (origin != null)
        {
          placeHolder.Value = origin.PlaceHolder;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.PlPlaceHolderExpr; }
      }

      public OraPlPlaceHolder PlaceHolder
      {
        get { return placeHolder.Value; }
        set
        {
          // Null is rejected even when the builder started from an existing node. The throw
          // expression fires before SetValue runs, so the member keeps its previous state.
          placeHolder.SetValue(value ?? throw new ArgumentNullException("value", "PlaceHolder value can't be null."), this);
        }
      }

      public TBuilder GetPlaceHolderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : OraPlPlaceHolder
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Gets a typed nested builder through the factory and stores it in the placeholder member
        // by reference, so later edits to that builder reach this node's build.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPlPlaceHolder, TNode, TBuilder>(factory, ref placeHolder);
      }

      public void SetPlaceHolderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlPlaceHolder
      {
        placeHolder.SetBuilder((IAstBuilder<OraPlPlaceHolder>)builder, this);
      }

      public MemberProxy<OraPlPlaceHolder> GetPlaceHolderSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's own field rather
        // than a copy of the struct.
        return BaseBuilder.CreateMemberProxy<Builder, OraPlPlaceHolder>(this, builder => ref builder.placeHolder);
      }

      protected override OraPlPlaceHolderExpr BuildImpl()
      {
        // Unlike the cursor attribute builder, this one always emits a fresh node, even when it
        // started from an origin.
        try
        {
          return OraEmit.Instance.PlPlaceHolderExpr(placeHolder.GetValue());
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException from a missing placeholder is turned into the builder's
          // missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }

  /// <summary>
  /// Holds the Sql keyword and Percent punctuator shared by cursor attribute forms. Subclasses
  /// supply the slots, serialization and the actual copy through CopyPlSqlCursorAttribute.
  /// </summary>
  public abstract class OraPlSqlCursorAttribute : SqlExpr, IOraAst
  {
    public readonly SqlKeyword Sql;
    public readonly SqlPunctuator Percent;
    public const string NodeName = "PlSqlCursorAttribute";
    private static readonly Nil InitToken;

    [ExcludeFromCodeCoverage]
    protected abstract OraPlSqlCursorAttribute CopyPlSqlCursorAttribute(ICopyTrackerTokenSource trackerTokenSource);

    protected override Precedence Precedence
    {
      get { return Precedence.Primary; }
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlCursorAttribute(SqlKeyword sql, SqlPunctuator percent, int __filler) : base(0)
    {
      _ = InitToken;
      this.Sql = sql;
      Percent = percent;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlCursorAttribute(ref LocationInfo locationInfo, SqlKeyword sql, SqlPunctuator percent)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Sql = sql;
      Percent = percent;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlCursorAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlCursorAttribute(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlCursorAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlCursorAttribute(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public OraPlSqlCursorAttribute Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Dispatches to the subclass, so a caller holding only the base type still gets a copy of
      // the concrete type.
      return CopyPlSqlCursorAttribute(trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return OraLanguageServices.Instance; }
    }

    static OraPlSqlCursorAttribute()
    {
      InitToken = OraLanguageServices.InitToken;
    }
  }

  [Category("Statement", true, false)]
  [GrammarElement("IMPLICIT CURSOR ATTRIBUTE", true, false)]
  public class OraPlSqlPercentBoolean : OraPlSqlCursorAttribute
  {
    public readonly OraSqlPercentKeyword Keyword;
    public const string NodeName = "PlSqlPercentBoolean";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723780386326L;

    [ExcludeFromCodeCoverage]
    internal OraPlSqlPercentBoolean(SqlKeyword sql, SqlPunctuator percent, OraSqlPercentKeyword keyword)
      : this(MemberValidation(sql, percent, keyword) ? sql : null, percent, keyword, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword sql, SqlPunctuator percent, OraSqlPercentKeyword keyword)
    {
      // Members are checked in slot order and only the first null is reported. For example, with
      // Percent and Keyword both null the exception names "Percent".
      string missing = sql is null ? "Sql" : percent is null ? "Percent" : keyword is null ? "Keyword" : null;
      if (missing != null)
      {
        throw new ArgumentNullException(missing, "OraPlSqlPercentBoolean must not contain null members.");
      }
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentBoolean(SqlKeyword sql, SqlPunctuator percent, OraSqlPercentKeyword keyword, int __filler)
      : base(sql, percent, 0)
    {
      this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    internal OraPlSqlPercentBoolean(SqlKeyword sql, SqlPunctuator percent, OraSqlPercentKeyword keyword, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(sql, percent, keyword) ? sql : null, percent, keyword)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentBoolean(ref LocationInfo locationInfo, SqlKeyword sql, SqlPunctuator percent, OraSqlPercentKeyword keyword)
      : base(ref locationInfo, sql, percent)
    {
      this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentBoolean(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlSqlPercentBoolean(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlSqlPercentBoolean(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentBoolean(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.PlSqlPercentBoolean; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes follow the declaration order; any index outside 0 to 2 throws, which matches
      // SlotCount 3.
      switch (index)
      {
        case 0:
          return slot.Fill(this.Sql);
        case 1:
          return slot.Fill(Percent);
        case 2:
          return slot.Fill(this.Keyword);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraPlSqlPercentBoolean, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    protected override OraPlSqlCursorAttribute CopyPlSqlCursorAttribute(ICopyTrackerTokenSource trackerTokenSource)
    {
      // A null keyword tells Copy to keep this node's own Keyword.
      return Copy(null, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public OraPlSqlPercentBoolean Copy(OraSqlPercentKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Only Keyword can be overridden; Sql and Percent are passed as the same instances this node
      // holds.
      OraPlSqlPercentBoolean copy = OraEmit.Instance.CreatePlSqlPercentBoolean(this.Sql, Percent, keyword is null ? this.Keyword : keyword);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer context separately before a new node is created.
      return OraEmit.Instance.CreatePlSqlPercentBoolean(ctx.Apply<SqlKeyword>(this.Sql), ctx.Apply<SqlPunctuator>(Percent), ctx.Apply<OraSqlPercentKeyword>(this.Keyword));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlSqlPercentBoolean, Builder>
    {
      protected override OraPlSqlPercentBoolean CreateErrorNode(ref LocationInfo location)
      {
        return new OraPlSqlPercentBoolean(ref location);
      }

      protected override OraPlSqlPercentBoolean CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraPlSqlPercentBoolean(text);
      }

      public override Builder CreateBuilder(OraPlSqlPercentBoolean node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraPlSqlPercentBoolean>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(OraPlSqlPercentBoolean node, SerializerContext ctx)
      {
        // Writes Sql, Percent and Keyword in slot order.
        ctx.Write<SqlKeyword>(node.Sql);
        ctx.Write<SqlPunctuator>(node.Percent);
        ctx.Write<OraSqlPercentKeyword>(node.Keyword);
      }

      protected override OraPlSqlPercentBoolean CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the three Read calls return Sql, Percent and
        // Keyword in the order WriteChildren wrote them.
        return new OraPlSqlPercentBoolean((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraSqlPercentKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlSqlPercentBoolean>
    {
      /// <summary>
      /// Only Keyword is editable; Sql and Percent come from the origin when one exists.
      /// </summary>
      private OraSqlPercentKeyword keyword;

      public Builder(OraPlSqlPercentBoolean origin = null) : base(origin)
      {
        if (origin != null)
        {
          keyword = origin.Keyword;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.PlSqlPercentBoolean; }
      }

      public OraSqlPercentKeyword Keyword
      {
        get { return keyword; }
        set
        {
          // Null is accepted only when the builder has an origin. In that case BuildImpl passes
          // null to Copy, which keeps the origin's Keyword. For example, new Builder(node) with
          // Keyword = null builds a copy equal in content to node.
          if (Origin is null && value is null)
          {
            throw new ArgumentNullException("value", "Keyword value can't be null.");
          }
          keyword = value;
          // Marks the builder as changed after the field is updated.
          SetModified();
        }
      }

      protected override OraPlSqlPercentBoolean BuildImpl()
      {
        // With an origin, the node is built by copying it, so the origin's Sql and Percent are
        // reused and the builder's CopyTrackerToken links the copy.
        if (Origin != null)
        {
          return Origin.Copy(keyword, CopyTrackerToken);
        }
        try
        {
          // Without an origin, only the keyword and the builder's Comments go to OraEmit; an
          // ArgumentNullException thrown there is reported as a missing member.
          return OraEmit.Instance.PlSqlPercentBoolean(keyword, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
  #endregion
}
