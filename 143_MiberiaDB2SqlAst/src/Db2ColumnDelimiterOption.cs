/*
 * Defines an immutable syntax-tree node for a DB2 importing option made of a COLUMN_DELIMITER
 * keyword followed by a name expression, both required. The internal constructors reject nulls,
 * and a protected constructor with a filler argument skips that check for the Serializer. Slots 0
 * and 1 expose the keyword and then the name. Copy and Replace rebuild the node through Db2Emit.
 * The nested Builder edits only the name; Copy reuses the origin's keyword, and a build from
 * scratch passes no keyword at all.
 */
#pragma warning disable 1591, 659

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2ColumnDelimiterOption : Db2ImportingOption
  {

    public const string NodeName = "ColumnDelimiterOption";

    /// <summary>
    /// Required by the validating constructors. Copy always reuses this instance, so only Replace
    /// can substitute it.
    /// </summary>
    public readonly Db2Keyword COLUMN_DELIMITER;

    public readonly SqlExpr Name;

    [ExcludeFromCodeCoverage]
    internal Db2ColumnDelimiterOption(Db2Keyword cOLUMN_DELIMITER, SqlExpr name)
      : this(MemberValidation(cOLUMN_DELIMITER, name) ? cOLUMN_DELIMITER : null, name, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2Keyword cOLUMN_DELIMITER, SqlExpr name)
    {
      // The checks run in member order, so when both arguments are null the error names
      // COLUMN_DELIMITER.
      if (cOLUMN_DELIMITER == null) { throw new System.ArgumentNullException("COLUMN_DELIMITER", "Db2ColumnDelimiterOption must not contain null members."); }
      if (name == null) { throw new System.ArgumentNullException("Name", "Db2ColumnDelimiterOption must not contain null members."); }
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected Db2ColumnDelimiterOption(Db2Keyword cOLUMN_DELIMITER, SqlExpr name, int __filler)
      : base(0)
    {
      COLUMN_DELIMITER = cOLUMN_DELIMITER;
      Name = name;
    }

    [ExcludeFromCodeCoverage]
    internal Db2ColumnDelimiterOption(Db2Keyword cOLUMN_DELIMITER, SqlExpr name, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(cOLUMN_DELIMITER, name) ? cOLUMN_DELIMITER : null, name)
    {}

    [ExcludeFromCodeCoverage]
    protected Db2ColumnDelimiterOption(ref LocationInfo locationInfo, Db2Keyword cOLUMN_DELIMITER, SqlExpr name)
      : base(ref locationInfo, false)
    {
      COLUMN_DELIMITER = cOLUMN_DELIMITER;
      Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected Db2ColumnDelimiterOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal Db2ColumnDelimiterOption(Sequence<PlainAtom> text) : base(text) {}

    [ExcludeFromCodeCoverage]
    protected internal Db2ColumnDelimiterOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected Db2ColumnDelimiterOption(PlainAtom node) : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.ColumnDelimiterOption;


    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the keyword and 1 is the name, matching a SlotCount of 2. Any other index
      // throws.
      switch (index)
      {
        case 0: return slot.Fill(COLUMN_DELIMITER);
        case 1: return slot.Fill(Name);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2ColumnDelimiterOption, Builder>
    {
      protected override Db2ColumnDelimiterOption CreateErrorNode(ref LocationInfo location)
      {
        return new Db2ColumnDelimiterOption(ref location);
      }

      protected override Db2ColumnDelimiterOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2ColumnDelimiterOption(text);
      }
      public override Builder CreateBuilder(Db2ColumnDelimiterOption node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<Db2ColumnDelimiterOption, Builder> Factory
    {
      // Created on the first access and reused on later calls.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2ColumnDelimiterOption>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(Db2ColumnDelimiterOption node, SerializerContext ctx)
      {
        // The keyword is written before the name, and CreateObject must read them back in that
        // same order.
        ctx.Write(node.COLUMN_DELIMITER);
        ctx.Write(node.Name);
      }
      protected override Db2ColumnDelimiterOption CreateObject(SerializerContext ctx)
      {
        return new Db2ColumnDelimiterOption((Db2Keyword) ctx.Read(), (SqlExpr) ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 639276723740319439L;

    [ExcludeFromCodeCoverage]
    public Db2ColumnDelimiterOption Copy(SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null name keeps the current one. The keyword cannot be changed through Copy.
      var copy = Db2Emit.Instance.CreateColumnDelimiterOption(COLUMN_DELIMITER, name ?? Name);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, the replacer is applied to the keyword too, so a rewrite can swap it out.
      return Db2Emit.Instance.CreateColumnDelimiterOption(ctx.Apply(COLUMN_DELIMITER), ctx.Apply(Name));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2ColumnDelimiterOption>
    {
      private Member<SqlExpr> name;

      /// <summary>
      /// Only the name is taken from the origin, because the Builder has no member for the keyword.
      /// </summary>
      public Builder(Db2ColumnDelimiterOption origin = null) : base(origin)
      {
        if (origin != null)
        {
          name.Value = origin.Name;
        }
      }

      public override int TypeId => Db2Constants.ColumnDelimiterOption;

      // Properties
      public SqlExpr Name
      {
        get { return name.Value; }

        // Null is rejected because the name is a required member.
        set { name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        name.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetNameSlot()
      {
        return CreateMemberProxy(this, m => ref m.name);
      }

      protected override Db2ColumnDelimiterOption BuildImpl()
      {
        // With an origin, the node is built through Copy, which keeps the origin's keyword and
        // applies copy tracking. A null name keeps the origin's name.
        if (Origin != null) return Origin.Copy(name.GetValue(), CopyTrackerToken);

        try
        {
          // Without an origin, only the name and the builder's Comments are passed to the emitter.
          return Db2Emit.Instance.ColumnDelimiterOption(name.GetValue(), Comments);
        }
        catch (System.ArgumentNullException e)
        {
          // An ArgumentNullException from the emitter, raised for an unset name, is reported as
          // the builder's missing-member error instead.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
