/*
 * Represents a FROM clause: an optional FROM keyword followed by a comma-separated sequence of
 * FROM elements. The Tables sequence must be non-null, and the internal constructors check this
 * before chaining to field-assigning constructors. The clause reports itself for script lineage as
 * a SelectFrom relation. Copy and the nested Builder rebuild it through SqlEmit, where the Builder
 * tracks the keyword as a nullable bool and the tables as a sequence or sequence builder. GetSlot,
 * the serializer and Replace all use the order From, then Tables.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// The SqlFromClause class.
  /// </summary>
  [Category("Query", true, false)][GrammarElement("FROM", true, false)]
  public class SqlFromClause : SqlSelectBodyClause, SnowFlake.Common.Script.Ast.IScriptLineageRelation
  {

    /// <summary>
    /// Field From.
    /// </summary>
    public readonly Option<SqlKeyword> From;
    /// <summary>
    /// Field Tables.
    /// </summary>
    public readonly Sequence<SqlFromElement, SqlComma> Tables;

    /// <summary>
    /// Name of this node type.
    /// </summary>
    public const string NodeName = "FromClause";

    private const long uniqueKey = 639276723485823008L;

    /// <summary>
    /// Gets the table if there is one if not it returns null
    /// </summary>
    public SqlFromElement SingleTableSource
    {
      get
      {
        // A null or multi-element Tables yields null, as does a lone element that does not
        // implement ISqlSingleTableReference.
        if (Tables != null && Tables.Count == 1)
        {
          if (Tables[0] is ISqlSingleTableReference sqlTable)
          {
            return Tables[0];
          }
        }
        return null;
      }
    }

    public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.SelectFrom; /// <inheritdoc />

    /// <summary>
    /// A new immutable set holding Alter and Merge is built on every access.
    /// </summary>
    public System.Collections.Immutable.ImmutableHashSet<SnowFlake.Common.Script.Ast.RelationKind> PrecededBy => System.Collections.Immutable.ImmutableHashSet.Create<SnowFlake.Common.Script.Ast.RelationKind>().Add(SnowFlake.Common.Script.Ast.RelationKind.Alter).Add(SnowFlake.Common.Script.Ast.RelationKind.Merge);

    /// <summary>
    /// Check member nullability.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<SqlFromElement, SqlComma> tables)
    {
      // Only Tables is checked. From is an Option and may be empty.
      if (((tables == null) ? "Tables" : null) is var fld && fld != null)
      {
        throw new ArgumentNullException(fld, "SqlFromClause must not contain null members.");
      }
      return true;
    }

    [ExcludeFromCodeCoverage]
    internal SqlFromClause(Option<SqlKeyword> from, Sequence<SqlFromElement, SqlComma> tables) : this(MemberValidation(tables) ? from : default, tables, 0) { }

    [ExcludeFromCodeCoverage]
    internal SqlFromClause(Option<SqlKeyword> from, Sequence<SqlFromElement, SqlComma> tables, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tables) ? from : default, tables) { }

    /// <summary>
    /// The unused int parameter separates this overload from the validating one.
    /// Serializer.CreateObject uses it and so skips MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlFromClause(Option<SqlKeyword> from, Sequence<SqlFromElement, SqlComma> tables, int __filler) : base(0)
    {
      From = from;
      Tables = tables;
    }

    [ExcludeFromCodeCoverage] protected SqlFromClause(ref LocationInfo locationInfo, Option<SqlKeyword> from, Sequence<SqlFromElement, SqlComma> tables) : base(ref locationInfo, false)
    {
      From = from;
      Tables = tables;
    }

    [ExcludeFromCodeCoverage] protected SqlFromClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage] protected internal SqlFromClause(Sequence<PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// Error-node constructor used by NodeFactory: the base receives isError true, and both fields
    /// keep their default values.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal SqlFromClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage] protected SqlFromClause(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// AstType identifier. May be used during type comparison.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.FromClause;

    /// <summary>
    /// Gets a list of the child nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the optional keyword and index 1 the table sequence, matching SlotCount and the
      // serializer order.
      if (index == 0) { return From.Fill(ref slot); }
      if (index == 1) { return Tables.Fill(ref slot); }
      throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Gets the child node count.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static NodeFactory factory;
    /// <summary>
    /// Gets the node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlFromClause, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Makes a copy of this node overriding children as well as the supplied properties.
    /// This will create an entire new tree of nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlFromClause Copy(System.Nullable<bool> from = default(System.Nullable<bool>), Sequence<SqlFromElement, SqlComma> tables = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The nullable bool picks the keyword: null keeps this.From, true writes the FROM keyword
      // and false writes an empty Option. A null tables argument keeps the current sequence. For
      // example, Copy(false) drops the keyword but keeps every table.
      var node = SqlEmit.Instance.CreateFromClause((from != null) ? (from.Value ? (Option<SqlKeyword>)Keyword.From : (Option<SqlKeyword>)Option.Empty) : this.From, tables ?? this.Tables);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the clause from the replacer-applied keyword and table sequence.
      return SqlEmit.Instance.CreateFromClause(ctx.Apply<SqlKeyword>(From), ctx.Apply<SqlFromElement, SqlComma>(Tables));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlFromClause, Builder>
    {
      protected override SqlFromClause CreateErrorNode(ref LocationInfo location)
      {
        return new SqlFromClause(ref location);
      }
      protected override SqlFromClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlFromClause(text);
      }

      public override Builder CreateBuilder(SqlFromClause node)
      {
        return new Builder(node);
      }
    }


    [ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlFromClause>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(SqlFromClause node, SerializerContext ctx)
      {
        // The Option and the Sequence serialize themselves. CreateObject must read them back in
        // this same order.
        node.From.Serialize(ctx);
        node.Tables.Serialize(ctx);
      }

      protected override SqlFromClause CreateObject(SerializerContext ctx)
      {
        // Reads in write order and uses the non-validating constructor.
        return new SqlFromClause(Option<SqlKeyword>.Read(ctx), Sequence<SqlFromElement, SqlComma>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Mutable builder base for building instances of SqlFromClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlFromClause>
    {

      public Builder(SqlFromClause origin = null) : base(origin)
      {
        if (origin != null)
        {
          // From stays null unless the origin has the keyword. BuildImpl passes null to Copy,
          // which then keeps the origin's keyword as it was.
          if (origin.From.HasValue)
          {
            from = origin.From.HasValue;
          }
          tables = origin.Tables;
        }
      }


      public override int TypeId => SqlConstants.FromClause;
      private System.Nullable<bool>from;

      public System.Nullable<bool> From
      {
        get => from; 
        set
        {
          from = value;
          SetModified();
        }
      }

      private SequenceBuilder<SqlFromElement, SqlComma>tablesBuilder;

      public SequenceBuilder<SqlFromElement, SqlComma>TablesBuilder
      {
        // Created lazily from the current tables. From then on it takes precedence over tables in
        // BuildImpl.
        get => tablesBuilder ?? (tablesBuilder = CreateSequenceBuilder(tables));
      }

      private Sequence<SqlFromElement, SqlComma>tables;
      public Sequence<SqlFromElement, SqlComma> Tables
      {
        get => tables;
        set
        {
          tables = value;
          SetModified();
          // Dropping the sequence builder makes BuildImpl use the newly assigned sequence instead
          // of stale builder contents.
          tablesBuilder = null;
        }
      }

      protected override SqlFromClause BuildImpl()
      {
        if (Origin != null)
        {
          // The sequence builder, if one was created, is built first. Otherwise the plain tables
          // value is used, and a null value there makes Copy keep the origin's tables.
          return Origin.Copy(
              from : from,
              tables : ((BaseBuilder<Sequence<SqlFromElement, SqlComma>>)tablesBuilder)?.Build() ?? tables,
              trackerTokenSource : CopyTrackerToken
          );
        }
        else
        {
          // Without an origin, a null tables value makes the factory throw ArgumentNullException.
          try
          {
            return SqlEmit.Instance.FromClause(
              from : from,
              tables : ((BaseBuilder<Sequence<SqlFromElement, SqlComma>>)tablesBuilder)?.Build() ?? tables,
              comments : Comments
            );
          }
          catch (ArgumentNullException e)
          {
            // Turns the null-argument error into the builder's missing-member exception.
            throw GetMissingMemberException(e);
          }
        }
      }

    }
  }
}
