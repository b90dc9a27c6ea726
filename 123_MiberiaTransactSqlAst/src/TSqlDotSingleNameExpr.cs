/*
 * Represents a name expression made of a dot operator followed by one identifier, and reports only
 * the identifier's text as its name. The internal constructors reject null slots before protected
 * constructors store them, while the serializer rebuilds nodes through the unvalidated
 * constructor. Copy and Replace create new nodes through TSqlEmit, and the Builder can change only
 * the identifier. Every instance constructor reads InitToken, which the static constructor copies
 * from TSqlLanguageServices, so that type is initialized before nodes are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  ///点号(.)修饰名称 表达式
  /// </summary>
  public class TSqlDotSingleNameExpr : SqlExprName, ITSqlAst
  {
    /// <summary>
    /// Node name
    /// </summary>
    public const string NodeName = "DotSingleNameExpr";

    /// <summary>
    /// Assigned once in the static constructor and only read afterwards; each constructor discards
    /// the value it reads.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key, which identifies this node type's serializer to the
    /// serialization layer.
    /// </summary>
    private const long uniqueKey = 639276723842308743L;

    /// <summary>
    /// Node slots
    /// </summary>
    public readonly SqlOperator Dot;
    public readonly SqlIdent Name;

    /// <summary>
    /// <see cref="SqlName.GetName()"/>
    /// </summary>
    /// <returns>
    /// <see cref="SqlExprName.GetName()"/>
    /// </returns>
    public override string GetName(NameFormat format)
    {
      // Every bit of NameFormat.Name must be set in format; otherwise the result is an empty
      // string. When it is set, the result is only the identifier text, and the dot never
      // contributes.
      if ((format & NameFormat.Name) != NameFormat.Name)
        return String.Empty;
      else
        return this.Name.Text;
    }

    /// <summary>
    /// <see cref="SqlName.GetName()"/>
    /// </summary>
    /// <returns>
    /// <see cref="SqlName.Names"/>
    /// </returns>
    public override IEnumerable<string> Names
    {
      get
      {
        // Always yields exactly one element, the identifier's text.
        yield return this.Name.Text;
      }
    }

    /// <summary>
    /// Node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlDotSingleNameExpr(SqlOperator dot, SqlIdent name)
      : this(MemberValidation(dot, name) ? dot : default, name, 0)
    { }

    /// <summary>
    /// Returns true or throws, so it can run inside a constructor initializer; Dot is checked
    /// first, so if both are null the exception names "Dot".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlOperator dot, SqlIdent name)
    {
      var member =
        dot == null ? "Dot" :
        name == null ? "Name" :
        null;
      if (member != null)
        throw new ArgumentNullException(member, $"{nameof(TSqlDotSingleNameExpr)} must not contain null members.");
      return true;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlDotSingleNameExpr(SqlOperator dot, SqlIdent name, int __filler)
      : base(0)
    {
      // The read is discarded; it only touches the static field before the slots are stored.
      _ = TSqlDotSingleNameExpr.InitToken;
      this.Dot = dot;
      this.Name = name;
    }

    /// <summary>
    /// Node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlDotSingleNameExpr(SqlOperator dot, SqlIdent name, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(dot, name) ? dot : default, name)
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlDotSingleNameExpr(ref LocationInfo locationInfo, SqlOperator dot, SqlIdent name)
      : base(ref locationInfo, false)
    {
      _ = TSqlDotSingleNameExpr.InitToken;
      this.Dot = dot;
      this.Name = name;
    }

    /// <summary>
    /// Error node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlDotSingleNameExpr(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = TSqlDotSingleNameExpr.InitToken;
    }

    /// <summary>
    /// Text node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlDotSingleNameExpr(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = TSqlDotSingleNameExpr.InitToken;
    }

    /// <summary>
    /// Error node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlDotSingleNameExpr(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
      _ = TSqlDotSingleNameExpr.InitToken;
    }

    /// <summary>
    /// Leaf node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlDotSingleNameExpr(PlainAtom node)
      : base(node)
    {
      _ = TSqlDotSingleNameExpr.InitToken;
    }

    /// <summary>
    /// Runs once, before the first use of the type, and copies the language-services token into
    /// InitToken.
    /// </summary>
    static TSqlDotSingleNameExpr()
    {
      InitToken = TSqlLanguageServices.InitToken;
    }

    /// <summary>
    /// <see cref="IAstWriter{TParserContext}.AstType"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.DotSingleNameExpr;

    /// <summary>
    /// <see cref="Compound.GetSlot(int, ref Slot)"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the dot and index 1 is the identifier; any other index throws, matching
      // SlotCount of 2.
      switch (index)
      {
        case 0: return slot.Fill(this.Dot);
        case 1: return slot.Fill(this.Name);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// <see cref="Compound.SlotCount"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    #region Node factory

    /// <summary>
    /// AST node building entry point
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlDotSingleNameExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

    #endregion Node factory

    /// <summary>
    /// Recreates the code that produced this node
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlDotSingleNameExpr Copy(SqlIdent name = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The dot is always taken from this node. A null name keeps the current identifier, for
      // example Copy() reproduces the node, while Copy(n) swaps in n.
      var result = TSqlEmit.Instance.CreateDotSingleNameExpr(
        this.Dot,
        name ?? this.Name);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Node visitor replacement
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs both the dot and the identifier through ctx.Apply, in slot order, and builds the node
      // from the results.
      return
        TSqlEmit.Instance.CreateDotSingleNameExpr(
          ctx.Apply(this.Dot),
          ctx.Apply(this.Name));
    }

    /// <summary>
    /// The language services for TSql
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;

    /// <summary>
    /// Builds error nodes from a location or from raw text, and builds builders seeded from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlDotSingleNameExpr, Builder>
    {
      protected override TSqlDotSingleNameExpr CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlDotSingleNameExpr(ref location);
      }

      protected override TSqlDotSingleNameExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlDotSingleNameExpr(text);
      }

      /// <summary>
      /// Creates a <see cref="Builder"/> instance
      /// </summary>
      public override Builder CreateBuilder(TSqlDotSingleNameExpr node) => new Builder(node);
    }

    #region Serializer

    /// <summary>
    /// WriteChildren writes the dot and then the name; CreateObject must read them back in that
    /// order with the same casts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlDotSingleNameExpr>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TSqlDotSingleNameExpr node, SerializerContext ctx)
      {
        ctx.Write(node.Dot);
        ctx.Write(node.Name);
      }

      protected override TSqlDotSingleNameExpr CreateObject(SerializerContext ctx)
      {
        return new TSqlDotSingleNameExpr(
          (SqlOperator)ctx.Read(),
          (SqlIdent)ctx.Read(),
          0);
      }
    }

    #endregion Serializer

    #region Builder

    /// <summary>
    /// Builder for <see cref="TSqlDotSingleNameExpr"/> nodes
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlDotSingleNameExpr>
    {
      /// <summary>
      /// A plain field rather than a member wrapper, so this builder has no nested-builder or proxy
      /// access for Name.
      /// </summary>
      private SqlIdent name;

      /// <summary>
      /// Builder constructor
      /// </summary>
      /// <param name="origin">Original node used to initialize the builder</param>
      public Builder(TSqlDotSingleNameExpr origin = default)
        : base(origin)
      {
        if (origin != null)
        {
          this.name = origin.Name;
        }
      }

      /// <summary>
      /// <see cref="IBuilder.TypeId"/>
      /// </summary>
      /// <seealso cref="Factory{TNode,TBuilder}.HashValues"/>
      public override int TypeId => TSqlConstants.DotSingleNameExpr;

      /// <summary>
      /// <see cref="TSqlDotSingleNameExpr.Name"/>
      /// </summary>
      public SqlIdent Name
      {
        get
        {
          return this.name;
        }
        set
        {
          // Null is accepted only when an origin exists; BuildImpl then passes null to Copy, which
          // keeps the origin's identifier. SetModified is called after every assignment.
          if (this.Origin == null && value == null)
            throw new ArgumentNullException(nameof(value), "Name value can't be null.");
          this.name = value;
          SetModified();
        }
      }

      /// <summary>
      /// <see cref="IBuilder{TNode}.Build"/>
      /// </summary>
      protected override TSqlDotSingleNameExpr BuildImpl()
      {
        // With an origin, the origin is copied using the current name, so the dot is reused.
        // Without one, TSqlEmit.DotSingleNameExpr receives the name and Comments, and an
        // ArgumentNullException from that call is converted below.
        if (this.Origin != null)
          return this.Origin.Copy(this.name, this.CopyTrackerToken);
        try
        {
          return TSqlEmit.Instance.DotSingleNameExpr(this.name, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Throws a MissingMemberBuilderException or passes the exception to the handler
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion Builder
  }
}
