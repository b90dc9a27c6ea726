/*
 * Represents a CREATE INDEX statement as an immutable tree node holding the CREATE keyword, a
 * comma-separated sequence of index definitions, the ON keyword and a temporary clause. The
 * internal constructors check all four members for null before assigning them. The protected ones
 * assign without checks or build error nodes. Children are exposed through four fixed slots, and
 * the serializer writes and reads them in that same order. Changes go through Copy, Replace or the
 * nested Builder, each of which produces a new node. The statement's names come from the index
 * definitions that carry an index name.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Serialization;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using System.Linq;
namespace Miberia.T12Data.Sql.Ast
{

  [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL",true,false)]
  [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("CREATE INDEX",true,false)]
  public class TdCreateIndex : Miberia.AnsiSql.AST.SqlDataDefinitionLanguage, IT12DataAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISqlCreateIndex, Miberia.AnsiSql.AST.ISqlDdl, Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.ISqlStatement, Zenletia.Common.AST.IStatement, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Miberia.AnsiSql.AST.ISql, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, Miberia.AnsiSql.AST.ISqlCodeUnit, Miberia.AnsiSql.AST.ISqlReferencingElement, Miberia.AnsiSql.AST.ISqlNamedElement
  {
    public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
    /// <summary>
    /// Slot 1 and the only source for GetNames; the Builder and Copy can replace it, while Create
    /// and On are always carried over from the existing node.
    /// </summary>
    public readonly Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> IndexDefinitions;
    public readonly Miberia.AnsiSql.AST.SqlKeyword On;
    public readonly TdTemporary OnTemporary;
    public const string NodeName = "CreateIndex";
    public string CodeUnitCategory { get => "INDEX"; }
    /// <summary>
    /// Takes the first named definition, or null when no definition has a name; for example,
    /// definitions [unnamed, a, b] give a.
    /// </summary>
    public Miberia.AnsiSql.AST.ISqlName GetName()
    =>GetNames().FirstOrDefault();

    /// <summary>
    /// Definitions without an IndexName value are skipped; the result is lazy and keeps the
    /// sequence order.
    /// </summary>
    public IEnumerable<Miberia.AnsiSql.AST.ISqlName> GetNames()
        => IndexDefinitions.Where(definition => definition.IndexName.HasValue).Select(definition => definition.IndexName.Value);

    public Miberia.AnsiSql.AST.ElementKind GetElementKind()
    => Miberia.AnsiSql.AST.ElementKind.CreateIndex;
    /// <summary>
    /// MemberValidation either throws or returns true, so create passes through unchanged. The
    /// conditional only lets the check run inside the constructor initializer, and the trailing 0
    /// selects the unchecked protected overload.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCreateIndex(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitions, Miberia.AnsiSql.AST.SqlKeyword on, TdTemporary onTemporary) : this(MemberValidation(create, indexDefinitions, on, onTemporary) ? create : default, indexDefinitions, on, onTemporary, 0)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitions, Miberia.AnsiSql.AST.SqlKeyword on, TdTemporary onTemporary)
    {
      // Names only the first null member, checked in the order Create, IndexDefinitions, On,
      // OnTemporary; for example, a non-null create with null indexDefinitions throws with
      // parameter name "IndexDefinitions".
      switch (create is null ? "Create" : indexDefinitions is null ? "IndexDefinitions" : on is null ? "On" : onTemporary is null ? "OnTemporary" : null)
      {
        case string s: throw new ArgumentNullException(s, "TdCreateIndex must not contain null members.");
        default: return true;
      }
    }
    /// <summary>
    /// Assigns members without null checks; the serializer's CreateObject uses this overload.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateIndex(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitions, Miberia.AnsiSql.AST.SqlKeyword on, TdTemporary onTemporary, int __filler) : base(0)
    {
      // The value is discarded and only the read matters, so each construction path touches the
      // static field that the static constructor copies from TdLanguageServices.InitToken.
      _ = InitToken;
      Create = create;
      IndexDefinitions = indexDefinitions;
      On = on;
      OnTemporary = onTemporary;
    }

    /// <summary>
    /// Assigned once, in the static constructor.
    /// </summary>
    static readonly Zenletia.Common.Nil InitToken;

    /// <summary>
    /// Same null check as the other internal constructor, and also carries the source location
    /// through by reference.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCreateIndex(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitions, Miberia.AnsiSql.AST.SqlKeyword on, TdTemporary onTemporary, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, indexDefinitions, on, onTemporary) ? create : default, indexDefinitions, on, onTemporary)
    {
    }
    /// <summary>
    /// Passes false as the error flag, so the node is built as a regular, non-error node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateIndex(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitions, Miberia.AnsiSql.AST.SqlKeyword on, TdTemporary onTemporary) : base(ref locationInfo, false)
    {
      _ = InitToken;
      Create = create;
      IndexDefinitions = indexDefinitions;
      On = on;
      OnTemporary = onTemporary;
    }

    /// <summary>
    /// Leaves all four members unset, as do the text, location-only and PlainAtom constructors
    /// below.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// NodeFactory uses this overload for an error node built from raw text.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCreateIndex(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }
    /// <summary>
    /// Passes true as the error flag; NodeFactory uses this overload for an error node built from a
    /// location only.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCreateIndex (ref LocationInfo locationInfo):base(ref locationInfo, true)
{ _ = InitToken; }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateIndex(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
      _ = InitToken;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.CreateIndex; } }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {switch(index)
      {
        case 0: return slot.Fill(Create);
        case 1: return IndexDefinitions.Fill(ref slot);
        case 2: return slot.Fill(On);
        case 3: return slot.Fill(OnTemporary);
        default: throw new System.ArgumentException("Index out of bounds");
      }
}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get => 4; }

    /// <summary>
    /// Creates the NodeFactory on first access and caches it in the factory field.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdCreateIndex, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdCreateIndex, Builder>
    {
      protected override TdCreateIndex CreateErrorNode(ref LocationInfo location) => new TdCreateIndex(ref location);

      protected override TdCreateIndex CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new TdCreateIndex(text);

      public override Builder CreateBuilder(TdCreateIndex node) => new Builder(node);
    }

    /// <summary>
    /// A null or default argument keeps the current definitions or temporary clause. TrackCopy then
    /// records the new node as a copy of this one, using the optional token source.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdCreateIndex Copy(Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitions = default, TdTemporary onTemporary = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = TdEmit.Instance.CreateCreateIndex(Create, indexDefinitions ?? this.IndexDefinitions, On, onTemporary ?? this.OnTemporary);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Rebuilds the node from all four children after the replacer context has been applied to
    /// each, including the two keywords.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {return TdEmit.Instance.CreateCreateIndex(ctx.Apply(Create), ctx.Apply(IndexDefinitions), ctx.Apply(On), ctx.Apply(OnTemporary));
}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services { get => TdLanguageServices.Instance; }

    static TdCreateIndex()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCreateIndex>
    {
      /// <summary>
      /// Returns the fixed uniqueKey constant that identifies this serializer.
      /// </summary>
      public override long Key { get => uniqueKey; }
      /// <summary>
      /// Must write the children in the order CreateObject reads them: Create, definitions, On,
      /// OnTemporary.
      /// </summary>
      protected override void WriteChildren(TdCreateIndex node, SerializerContext ctx)
      {ctx.Write(node.Create);
      node.IndexDefinitions.Serialize(ctx);
      ctx.Write(node.On);
      ctx.Write(node.OnTemporary);
}

      /// <summary>
      /// Casts each read value to its member type and uses the unchecked constructor, so null
      /// members are not rejected here.
      /// </summary>
      protected override TdCreateIndex CreateObject(SerializerContext ctx)
      {return new TdCreateIndex((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (TdTemporary) ctx.Read(), 0);
}

    }

    private const long uniqueKey = 639276723623991622L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCreateIndex>
    {
      /// <summary>
      /// Plain sequence, used by BuildImpl only when no sequence builder has been created.
      /// </summary>
      private Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitions;
      private Zenletia.Common.AST.SequenceBuilder<TdIndex, Miberia.AnsiSql.AST.SqlComma> indexDefinitionsBuilder;
      private Zenletia.Common.AST.BaseBuilder.Member<TdTemporary> onTemporary;

      /// <summary>
      /// Copies only the two editable members from the origin; Create and On stay with the origin
      /// and come back through Copy.
      /// </summary>
      public Builder(TdCreateIndex origin = default) : base(origin)
      {
        if (origin is not null)
        {
          indexDefinitions = origin.IndexDefinitions;
          onTemporary.Value = origin.OnTemporary;
        }
      }

      public override int TypeId { get => TdConstants.CreateIndex; }
      public Zenletia.Common.AST.SequenceBuilder<TdIndex, Miberia.AnsiSql.AST.SqlComma> IndexDefinitionsBuilder
      {
        // Created on first access, seeded from the current indexDefinitions, and from then on
        // preferred over that field in BuildImpl.
        get => indexDefinitionsBuilder ?? (indexDefinitionsBuilder = CreateSequenceBuilder<TdIndex, Miberia.AnsiSql.AST.SqlComma>(indexDefinitions));
      }

      public Zenletia.Common.AST.Sequence<TdIndex, Miberia.AnsiSql.AST.SqlComma> IndexDefinitions
      {
        get{ return indexDefinitions; }
        set
        {
          indexDefinitions = value;
          // Dropping the sequence builder after marking the builder modified makes BuildImpl use
          // the assigned sequence instead of stale builder contents.
          SetModified();
          indexDefinitionsBuilder = null;
        }
      }

      public TdTemporary OnTemporary
      {
        get => onTemporary.Value;
        // A null value is rejected at once, before it reaches the member.
        set => onTemporary.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OnTemporary)} value can't be null."), this);
      }

      /// <summary>
      /// Returns a builder for the temporary clause through the given factory, stored in the
      /// onTemporary member.
      /// </summary>
      public TBuilder GetOnTemporaryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode: TdTemporary
        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder<TdTemporary,TNode, TBuilder>(factory, ref onTemporary);
      public void SetOnTemporaryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : TdTemporary => onTemporary.SetBuilder(builder, this);

      /// <summary>
      /// The proxy reads and writes the onTemporary member through a ref accessor on the builder.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<TdTemporary> GetOnTemporarySlot() => CreateMemberProxy<TdCreateIndex.Builder, TdTemporary>(this, builder => ref builder.onTemporary);
      protected override TdCreateIndex BuildImpl()
      {
        // With an origin, the build goes through Copy, so the origin's CREATE and ON keywords are
        // reused and the copy is tracked.
        if (Origin is not null)
          return Origin.Copy(
            indexDefinitionsBuilder?.Build() ?? indexDefinitions,
            onTemporary.GetValue(),
            CopyTrackerToken);
        try
        {
          // Without an origin, only the temporary clause, the definitions and the builder's
          // comments are passed to the emitter.
          return TdEmit.Instance.
            CreateIndex(
            onTemporary.GetValue(),
            indexDefinitionsBuilder?.Build() ?? indexDefinitions,
            Comments);
        }
        catch (global::System.ArgumentNullException e)
        {
          // Converts a null-argument failure from the emitter into the builder's missing-member
          // exception.
          throw GetMissingMemberException(e);
        }
      }
    }

    /// <summary>
    /// Backing field for the lazily created Factory.
    /// </summary>
    private static NodeFactory factory;
  }
}
