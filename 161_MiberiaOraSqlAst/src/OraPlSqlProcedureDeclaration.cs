/*
 * Defines a procedure-declaration node whose only child is a required SqlKeyword held in Select.
 * The layout follows the same node pattern: validating internal constructors, non-validating
 * filler and location constructors, and error-node constructors. Copy and Replace rebuild the node
 * through OraEmit, and GetSlot exposes the single child. The nested Serializer writes and reads
 * that one child. The Builder holds no members, so it either copies its origin or creates a node
 * from comments alone.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
  // ----- OraPlSqlProcedureDeclaration -----
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1517")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034")]
  public partial class OraPlSqlProcedureDeclaration : OraPlSqlDeclaration
  {
    /// <summary>
    /// new hides the NodeName inherited from OraPlSqlDeclaration, so the value seen depends on the
    /// static type used.
    /// </summary>
    public new const string NodeName = "PlSqlProcedureDeclaration";
    
    private static NodeFactory factory;
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<OraPlSqlProcedureDeclaration, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// Required child; the internal constructors reject null.
    /// </summary>
    public readonly SqlKeyword Select;
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword select)
    {
      { var nullArg = (select == null) ? "Select" : null;
        if (nullArg != null) throw new ArgumentNullException(nullArg, "OraPlSqlProcedureDeclaration must not contain null members."); }
      // Returns true only so the call fits the ternary in a constructor initializer; failure is
      // signalled by throwing.
      return true;
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlSqlProcedureDeclaration(SqlKeyword select) : this(MemberValidation(select) ? select : null, 0) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlProcedureDeclaration(SqlKeyword select, int __filler) : base(0) {
      
      this.Select = select;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraPlSqlProcedureDeclaration(SqlKeyword select, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(select) ? select : null) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlProcedureDeclaration(ref LocationInfo locationInfo, SqlKeyword select) : base(ref locationInfo, false) {
      this.Select = select;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlProcedureDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlSqlProcedureDeclaration(Sequence<PlainAtom> text): base(text) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraPlSqlProcedureDeclaration(ref LocationInfo locationInfo): base(ref locationInfo, true) {}
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraPlSqlProcedureDeclaration(PlainAtom node)
      : base(node) { }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.PlSqlProcedureDeclaration; }
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only valid slot, which matches SlotCount 1; any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill(this.Select);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraPlSqlProcedureDeclaration Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Takes no member overrides because Select is the only child, and it is reused as is.
      var result = OraEmit.Instance.CreatePlSqlProcedureDeclaration(this.Select);
      // Associates the copy with this node using the optional token source.
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Lets the replacer substitute the keyword before the node is recreated.
      return OraEmit.Instance.CreatePlSqlProcedureDeclaration(ctx.Apply<SqlKeyword>(this.Select));
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlSqlProcedureDeclaration, Builder>
    {
      /// <summary>
      /// Error nodes come from either a location or raw text, matching the two error constructors.
      /// </summary>
      protected override OraPlSqlProcedureDeclaration CreateErrorNode(ref LocationInfo location)
      {
        return new OraPlSqlProcedureDeclaration(ref location);
      }
      
      protected override OraPlSqlProcedureDeclaration CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraPlSqlProcedureDeclaration(text);
      }
      
      public override Builder CreateBuilder(OraPlSqlProcedureDeclaration node)
      {
        return new Builder(node);
      }
    }
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812")]
    [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraPlSqlProcedureDeclaration>
    {
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override long Key
      {
        // Identifies this node type in serialized data.
        get { return OraPlSqlProcedureDeclaration.uniqueKey; }
      }
    
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override void WriteChildren(OraPlSqlProcedureDeclaration node, SerializerContext ctx)
      {
        // The single write here must match the single read in CreateObject.
        ctx.Write(node.Select);
      }
    
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override OraPlSqlProcedureDeclaration CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so the read keyword is not passed through MemberValidation.
        return new OraPlSqlProcedureDeclaration((SqlKeyword)ctx.Read(), 0);
      }
    }
    
    private const long uniqueKey = 639276723780493111L;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlSqlProcedureDeclaration>
    {
      /// <summary>
      /// Has nothing to copy from origin because the builder tracks no members.
      /// </summary>
      public Builder (OraPlSqlProcedureDeclaration origin = null): base(origin) {
      }
    
      public override int TypeId { get { return OraConstants.PlSqlProcedureDeclaration; } }
      
      protected override OraPlSqlProcedureDeclaration BuildImpl()
      {
        // With an origin, the result is a copy carrying the origin's Select.
        if (this.Origin != null)
          return this.Origin.Copy(base.CopyTrackerToken);
        try {
          // Without an origin, OraEmit receives only the comments.
          return OraEmit.Instance.PlSqlProcedureDeclaration(this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Converts a null-member failure into the builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
