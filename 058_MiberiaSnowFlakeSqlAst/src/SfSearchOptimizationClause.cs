/*
 * Models a clause made of three keyword tokens, held in Add, Search and Optimization, as an
 * immutable syntax-tree node that can be used as a create-table option or property and as a DDL
 * option. The internal constructors reject any null member. The protected constructors used by
 * deserialization and error recovery skip that check. Tree walkers see the children in a fixed
 * slot order, and the nested Serializer writes them in that same order. Copies, replacements and
 * builds never change this node; each produces a new node through SfEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{

  public class SfSearchOptimizationClause : SfCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound
  {
    public const string NodeName = "SearchOptimizationClause";

    public readonly SqlKeyword Add;
    public readonly SqlKeyword Search;
    public readonly SfKeyword Optimization;




    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null member throws before the
    /// base constructor runs. It either throws or returns true, so the ternary always passes add on
    /// unchanged.
    /// </summary>
    internal SfSearchOptimizationClause(SqlKeyword add, SqlKeyword search, SfKeyword optimization)
        : this(MemberValidation(add, search, optimization) ? add : null, search, optimization, 0)
    {
    }
    /// <summary>
    /// Checks members in declaration order and reports only the first null one. For example, with
    /// add present but search and optimization both null, the exception names Search.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword add, SqlKeyword search, SfKeyword optimization)
    {
        string argument = null;
        if (add == null)
        {
            argument = nameof(Add);
        } else
        if (search == null)
        {
            argument = nameof(Search);
        } else
        if (optimization == null)
        {
            argument = nameof(Optimization);
        }

        if (argument != null)
        {
          throw new ArgumentNullException(argument, "SfSearchOptimizationClause must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// The trailing int only gives this overload a distinct signature. It assigns the members
    /// without validation, and the serializer uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSearchOptimizationClause(SqlKeyword add, SqlKeyword search, SfKeyword optimization, int __filler)
        : base(0)
    {
        Add = add;
        Search = search;
        Optimization = optimization;
    }

    /// <summary>
    /// Applies the same validation as the location-free constructor, then records the source
    /// location through the protected overload, which passes isError false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SfSearchOptimizationClause(SqlKeyword add, SqlKeyword search, SfKeyword optimization, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, MemberValidation(add, search, optimization) ? add : null, search, optimization)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSearchOptimizationClause(ref LocationInfo locationInfo, SqlKeyword add, SqlKeyword search, SfKeyword optimization)
        :
        base(ref locationInfo, false)
    {
        Add = add;
        Search = search;
        Optimization = optimization;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSearchOptimizationClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms; no keyword members are assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SfSearchOptimizationClause(Sequence<PlainAtom> text)
        : base(text)
    {
    }
    /// <summary>
    /// Error node that keeps only a location: isError is true and all three members stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SfSearchOptimizationClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSearchOptimizationClause(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.SearchOptimizationClause;

    /// <summary>
    /// Maps each slot index to a child in the order the serializer writes them. Any index other
    /// than 0–2 throws, matching SlotCount 3.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
            return slot.Fill(Add);
        case 1:
            return slot.Fill(Search);
        case 2:
            return slot.Fill(Optimization);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// The factory is created on first access and cached in the static field. It supplies error
    /// nodes and builders for this type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SfSearchOptimizationClause, SfSearchOptimizationClause.Builder> Factory => factory ??= new NodeFactory();

    static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfSearchOptimizationClause, SfSearchOptimizationClause.Builder>
    {
      protected override SfSearchOptimizationClause CreateErrorNode(ref LocationInfo location)
      {
        return new SfSearchOptimizationClause(ref location);
      }
      protected override SfSearchOptimizationClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfSearchOptimizationClause(text);
      }
      public override SfSearchOptimizationClause.Builder CreateBuilder(SfSearchOptimizationClause node)
      {
        return new SfSearchOptimizationClause.Builder(node);
      }
    }

    /// <summary>
    /// Emits a new node from the same keyword instances, then records the copy relation through
    /// TrackCopy using the optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SfSearchOptimizationClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var new_node = SfEmit.Instance.CreateSearchOptimizationClause(Add, Search, Optimization);
        this.TrackCopy(new_node, trackerTokenSource);
        return new_node;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child passes through the replacer context before a fresh node is emitted, so this
        // node is left unchanged.
        return SfEmit.Instance.CreateSearchOptimizationClause(ctx.Apply(Add), ctx.Apply(Search), ctx.Apply(Optimization));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfSearchOptimizationClause>
    {
      public override long Key => uniqueKey;
      /// <summary>
      /// The write order must match the read order in CreateObject below.
      /// </summary>
      protected override void WriteChildren(SfSearchOptimizationClause node, SerializerContext ctx)
      {
            ctx.Write(node.Add);
            ctx.Write(node.Search);
            ctx.Write(node.Optimization);
        }
      protected override SfSearchOptimizationClause CreateObject(SerializerContext ctx)
      {
        SqlKeyword add = (SqlKeyword)ctx.Read();
        SqlKeyword search = (SqlKeyword)ctx.Read();
        SfKeyword optimization = (SfKeyword)ctx.Read();
        // Assigns the read children through the filler constructor, which bypasses
        // MemberValidation.
        return new SfSearchOptimizationClause(add, search, optimization, 0);
      }
    }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfSearchOptimizationClause>
    {

      public Builder(SfSearchOptimizationClause origin = null)
          : base(origin)
      {
      }

      public override int TypeId => SfConstants.SearchOptimizationClause;

      protected override SfSearchOptimizationClause BuildImpl()
      {
        // With an origin, the build is a copy of that origin. Otherwise SfEmit builds the clause
        // from Comments alone, because this builder stores no member values. An
        // ArgumentNullException raised there is rethrown as the builder's missing-member
        // exception.
        if (Origin != null) return Origin.Copy(CopyTrackerToken);
        try
        {
            return SfEmit.Instance.SearchOptimizationClause(Comments);
        } catch (ArgumentNullException anx)
        {
          throw this.GetMissingMemberException(anx);
        }
      }
    }

    /// <summary>
    /// Key returned by Serializer to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724022830435L;
  }
}
