/*
 * Defines a syntax-tree node that holds one identifier, plus the supporting code it needs:
 * validating constructors, error-node constructors, a positional slot view, copy and replace,
 * serialization and a mutable builder. The Name field is readonly, so every change produces a new
 * node. Copy, Replace and a fresh Builder build all create that node through SqlEmit.Instance. The
 * serializer writes the identifier and reads it back through the unchecked filler constructor. The
 * Builder either copies its origin or emits a new node.
 */
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
  using global::System;
  using global::System.Linq;
  using global::Zenletia.Common.AST;
  using global::Zenletia.Common.Tools;

  public class SqlNameReplacementExpr : SqlExprName
  {
    public readonly SqlIdent Name;
    new public const string NodeName = "NameReplacementExpr";

    [return: NotNull]
    public override string GetName(NameFormat format) => ((format & NameFormat.Simple) ==0) ? "" : Name.Text;

    [return: NotNull]
    public override System.Collections.Generic.IEnumerable<string> Names
    {
      get
      {
        yield return Name.Text;
      }
    }

    [ExcludeFromCodeCoverage]
    internal SqlNameReplacementExpr(SqlIdent name) : this(MemberValidation(name) ? name : null, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlIdent name) => (name == null ? "Name" : (string)null) is { } missingMember ?
        throw new ArgumentNullException(missingMember, $"{nameof(SqlNameReplacementExpr)} must not contain null members.")
        : true;


    [ExcludeFromCodeCoverage]
    protected SqlNameReplacementExpr(SqlIdent name, int __filler) : base(0)
    {
      Name = name;
    }

    #region Constructors
    [ExcludeFromCodeCoverage]
    internal SqlNameReplacementExpr(SqlIdent name, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null) { }

    [ExcludeFromCodeCoverage]
    protected SqlNameReplacementExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlIdent name) : base(ref locationInfo, false)
    {
      Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected SqlNameReplacementExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// The error-node constructors here and around this line never assign Name, so it stays null on
    /// nodes built from raw text or a bare location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlNameReplacementExpr(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlNameReplacementExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlNameReplacementExpr(PlainAtom node) : base(node) { }

    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.NameReplacementExpr;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
      0 => slot.Fill(Name),
      _ => throw new ArgumentException("Index out of bounds"),
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    static private NodeFactory factory;
    /// <summary>
    /// Serves as this node type's serializer Key, read by Serializer.Key below.
    /// </summary>
    const long uniqueKey = 639276723485760178L;

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlNameReplacementExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    [return: NotNull]
    public SqlNameReplacementExpr Copy(
      SqlIdent name = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlNameReplacementExpr result;
      // A null argument keeps the current Name, so Copy() with no arguments gives an equal but
      // separate node. The copy is then registered through TrackCopy with the token source.
      result = SqlEmit.Instance.CreateNameReplacementExpr(name ?? Name);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Builds a new node from the replacer's result for Name and leaves this node unchanged.
      return SqlEmit.Instance.CreateNameReplacementExpr(
            ctx.Apply(Name));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<SqlNameReplacementExpr, Builder>
    {
      protected override SqlNameReplacementExpr CreateErrorNode(
        ref LocationInfo location) => new SqlNameReplacementExpr(ref location);

      protected override SqlNameReplacementExpr CreateErrorNode(
        Sequence<PlainAtom> text) => new SqlNameReplacementExpr(text);

      public override Builder CreateBuilder(SqlNameReplacementExpr node) => new Builder(node);
    }
    
    [ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))] //ExportAttribute
    internal class Serializer : Compound.CompoundSerializer<SqlNameReplacementExpr>
    {

      public override long Key => uniqueKey;

      protected override void WriteChildren(SqlNameReplacementExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
          
        // Write order must match CreateObject, which reads exactly one child and passes it to the
        // unchecked constructor.
        ctx.Write(node.Name);
      }

      protected override SqlNameReplacementExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
            new SqlNameReplacementExpr((SqlIdent)ctx.Read(),0);
    }

    /// <summary>
    /// Represents a Database Element that can be created from scratch or be copied from an existing one (partially or totally)
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<SqlNameReplacementExpr>
    {
      SqlIdent name;
      override public int TypeId => SqlConstants.NameReplacementExpr;

      public Builder(SqlNameReplacementExpr origin = null) : base(origin)
      {
        if(origin != null)
        {
          name = origin.Name;
        }
      }

      public SqlIdent Name
      {
        get => name;
        set
        {
          // Null throws only for a builder without an origin. With an origin, null is stored, and
          // BuildImpl then passes it to Copy, which falls back to the origin's Name. Either way
          // the builder is marked modified.
          name = value ?? (Origin == null ?  throw new ArgumentNullException("value", $"Name value can't be null.") : (SqlIdent)null);
          SetModified();
        }
      }

      protected override SqlNameReplacementExpr BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, the result is a copy that carries this builder's name and copy-tracker
          // token.
          return (SqlNameReplacementExpr)Origin.Copy(name, CopyTrackerToken);
        }

        try
        {
          return SqlEmit.Instance.NameReplacementExpr(name);
        }
        catch (ArgumentNullException e)
        {
          // An ArgumentNullException from the emitter is converted by GetMissingMemberException.
          // Any other exception propagates unchanged.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
} // namespace Miberia.AnsiSql.AST
