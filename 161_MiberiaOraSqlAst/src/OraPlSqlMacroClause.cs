/*
 * Defines a syntax-tree node with a required keyword child (Sql_macro) and an optional macro type
 * child. Nodes come from validating internal constructors, are rebuilt through Copy and Replace,
 * expose their children as two ordered slots through GetSlot, and are round-tripped by the nested
 * Serializer, which writes and reads the children in the same order. The nested Builder tracks
 * only the macro type. It either copies its origin node or asks OraEmit for a fresh node. The
 * static Factory hands out builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
  // ----- OraPlSqlMacroClause -----
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1517")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034")]
  public class OraPlSqlMacroClause : OraPlPropertyClause
  {
    public const string NodeName = "PlSqlMacroClause";
    
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraPlSqlMacroClause, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// Required child; the internal constructors reject null through MemberValidation.
    /// </summary>
    public readonly OraKeyword Sql_macro;
    /// <summary>
    /// Optional child; an empty Option means there is no macro type, so no null check applies to
    /// it.
    /// </summary>
    public readonly Option<OraSqlMacroType> MacroType;
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(OraKeyword sql_macro)
    {
      { var nullArg = (sql_macro == null) ? "Sql_macro" : null;
        if (nullArg != null) throw new ArgumentNullException(nullArg, "OraPlSqlMacroClause must not contain null members."); }
      // Never returns false: it either throws or returns true, which lets it run inside a
      // constructor initializer.
      return true;
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlSqlMacroClause(OraKeyword sql_macro, Option<OraSqlMacroType> macroType) : this(MemberValidation(sql_macro) ? sql_macro : null, macroType, 0) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlMacroClause(OraKeyword sql_macro, Option<OraSqlMacroType> macroType, int __filler) : base(0) {
      
      this.Sql_macro = sql_macro;
      this.MacroType = macroType;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlSqlMacroClause(OraKeyword sql_macro, Option<OraSqlMacroType> macroType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sql_macro) ? sql_macro : null, macroType) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlMacroClause(ref LocationInfo locationInfo, OraKeyword sql_macro, Option<OraSqlMacroType> macroType) : base(ref locationInfo, false) {
      this.Sql_macro = sql_macro;
      this.MacroType = macroType;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlMacroClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlSqlMacroClause(Sequence<PlainAtom> text): base(text) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlSqlMacroClause(ref LocationInfo locationInfo): base(ref locationInfo, true) {}
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlMacroClause(PlainAtom node)
      : base(node) { }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.PlSqlMacroClause; }
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order is fixed: 0 is the keyword and 1 is the macro type, and SlotCount must stay 2
      // to match.
      switch (index)
      {
        case 0:
          return slot.Fill(this.Sql_macro);
        case 1:
          // The Option fills the slot itself, so an empty macro type is handled inside Fill.
          return this.MacroType.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraPlSqlMacroClause Copy(Option<OraSqlMacroType>? macroType = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // macroType is a nullable Option so that "not passed" (null) keeps this.MacroType, while any
      // passed Option, even an empty one, replaces it; for example, Copy() keeps the current macro
      // type. Sql_macro is always carried over.
      var result = OraEmit.Instance.CreatePlSqlMacroClause(this.Sql_macro, macroType.HasValue ? macroType.Value : this.MacroType);
      // Links the new node to this one, using the given token source, which may be null.
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through ctx.Apply so the replacer can swap it, in the same order as the
      // slots.
      return OraEmit.Instance.CreatePlSqlMacroClause(ctx.Apply<OraKeyword>(this.Sql_macro), ctx.Apply<OraSqlMacroType>(this.MacroType));
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlSqlMacroClause, Builder>
    {
      protected override OraPlSqlMacroClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraPlSqlMacroClause(ref location);
      }
      
      protected override OraPlSqlMacroClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraPlSqlMacroClause(text);
      }
      
      public override Builder CreateBuilder(OraPlSqlMacroClause node)
      {
        return new Builder(node);
      }
    }
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812")]
    [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraPlSqlMacroClause>
    {
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override long Key
      {
        // Ties serialized data to this node type.
        get { return OraPlSqlMacroClause.uniqueKey; }
      }
    
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override void WriteChildren(OraPlSqlMacroClause node, SerializerContext ctx)
      {
        // Write order must mirror the read order in CreateObject: keyword first, then the option.
        ctx.Write(node.Sql_macro);
        node.MacroType.Serialize(ctx);
      }
    
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override OraPlSqlMacroClause CreateObject(SerializerContext ctx)
      {
        // Calls the filler constructor, so deserialization bypasses MemberValidation.
        return new OraPlSqlMacroClause((OraKeyword)ctx.Read(), Option<OraSqlMacroType>.Read(ctx), 0);
      }
    }
    
    private const long uniqueKey = 639276723780490733L;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlSqlMacroClause>
    {
      /// <summary>
      /// The only member the builder holds; the keyword is not part of the builder's state.
      /// </summary>
      private BaseBuilder.Member<OraSqlMacroType> macroType;
    
      public Builder (OraPlSqlMacroClause origin = null): base(origin) {
        if (origin != null)
        {
          // Copies the origin's macro type only when present, so an empty origin leaves the member
          // unset.
          if (origin.MacroType.HasValue)
            macroType.Value = origin.MacroType.Value;
        }
      }
    
      public override int TypeId { get { return OraConstants.PlSqlMacroClause; } }
      
      public OraSqlMacroType MacroType
      {
        get { return macroType.Value; }
        set { macroType.SetValue(value, this); }
      }
      
      public TBuilder GetMacroTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : OraSqlMacroType
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Gets or creates a nested builder stored in the macroType member, so later edits go
        // through that builder.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraSqlMacroType, TNode, TBuilder>(factory, ref macroType);
      }
      
      public void SetMacroTypeBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : OraSqlMacroType
      {
        macroType.SetBuilder((IAstBuilder<OraSqlMacroType>)builder, this);
      }
      
      public MemberProxy<OraSqlMacroType> GetMacroTypeSlot()
      {
        // The ref-returning lambda lets the proxy read and write this builder's field in place.
        return CreateMemberProxy<Builder, OraSqlMacroType>(this, (Builder b) => ref b.macroType);
      }
      
      protected override OraPlSqlMacroClause BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy(Option.New<OraSqlMacroType>(((IBuilder<OraSqlMacroType>)macroType.Builder)?.Build() ?? macroType.Value), base.CopyTrackerToken);
        try {
          // With no origin, only the macro type and the collected comments are passed to OraEmit.
          return OraEmit.Instance.PlSqlMacroClause(((IBuilder<OraSqlMacroType>)macroType.Builder)?.Build() ?? macroType.Value, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Turns a null-member failure into the builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
