/*
 * Defines an immutable syntax-tree node for an ALTER TABLE action made of an
 * include/exclude/materialize keyword, an optional schema keyword and a required privileges
 * keyword. The checking constructors require Keyword and Privileges but allow an empty Schema.
 * Tree walkers see the three children as slots 0 to 2, and the Serializer writes them in that
 * order. The Builder does not hold child nodes: it keeps the keyword as an enum value and the
 * schema as a nullable flag. It turns them back into nodes through Copy or VtEmit when built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Vt.Sql.Ast
{
  public class VtSchemaPrivileges : Miberia.AnsiSql.AST.SqlAlterTableAction, IVtAst
  {
    /// <summary>
    /// Every constructor reads this field so that its initializer, which reads
    /// VtLanguageServices.InitToken, has run before the node exists.
    /// </summary>
    static readonly Nil InitToken = VtLanguageServices.InitToken;
    public readonly VtIncludeExcludeMaterializeKeyword Keyword;
    public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Schema;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Privileges;

    public const String NodeName = "SchemaPrivileges";

    [ExcludeFromCodeCoverage]
    internal VtSchemaPrivileges(VtIncludeExcludeMaterializeKeyword keyword,Option<Miberia.AnsiSql.AST.SqlKeyword> schema,Miberia.AnsiSql.AST.SqlKeyword privileges)
      : this(MemberValidation(keyword,privileges) ? keyword : null, schema, privileges, 0)
    { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(VtIncludeExcludeMaterializeKeyword keyword, Miberia.AnsiSql.AST.SqlKeyword privileges)
    {
      // Keyword is checked before Privileges, so when both are null the exception names Keyword.
      // Schema is not checked, because an empty Option is a valid value.
      string missing = keyword == null ? "Keyword" : privileges == null ? "Privileges" : null;
      if (missing != null)
        throw new ArgumentNullException(missing, "VtSchemaPrivileges must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only sets this overload apart from the checking one. It stores all three
    /// members without checks and is the path the Serializer uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSchemaPrivileges(VtIncludeExcludeMaterializeKeyword keyword, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> schema, Miberia.AnsiSql.AST.SqlKeyword privileges, int __filler)
      : base(0)
    {
      _ = InitToken;
      this.Keyword = keyword;
      this.Schema = schema;
      this.Privileges = privileges;
    }

    [ExcludeFromCodeCoverage]
    internal VtSchemaPrivileges(VtIncludeExcludeMaterializeKeyword keyword, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> schema, Miberia.AnsiSql.AST.SqlKeyword privileges, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(keyword,privileges) ? keyword : null, schema, privileges)
    { }

    [ExcludeFromCodeCoverage]
    protected VtSchemaPrivileges(ref LocationInfo locationInfo, VtIncludeExcludeMaterializeKeyword keyword, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> schema, Miberia.AnsiSql.AST.SqlKeyword privileges)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Keyword = keyword;
      this.Schema = schema;
      this.Privileges = privileges;
    }

    /// <summary>
    /// The error forms leave all three members at their defaults. The text overload keeps the raw
    /// atoms, and the location overload with no flag marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSchemaPrivileges(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtSchemaPrivileges(Zenletia.Common.AST.Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtSchemaPrivileges(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtSchemaPrivileges(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => VtConstants.SchemaPrivileges;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot)
    {
      // Keyword and Privileges fill slots 0 and 2 directly. Slot 1 goes through the Option's own
      // Fill, which handles an empty Schema.
      switch (index)
      {
        case 0:
          return (slot.Fill(this.Keyword));
        case 1:
          return (this.Schema.Fill(ref slot));
        case 2:
          return (slot.Fill(this.Privileges));
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Generated code.")]
    public static new Factory<VtSchemaPrivileges, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<VtSchemaPrivileges, Builder>
    {
      protected override VtSchemaPrivileges CreateErrorNode( ref LocationInfo location)
      {
        return new VtSchemaPrivileges( ref location);
      }
      protected override VtSchemaPrivileges CreateErrorNode( Zenletia.Common.AST.Sequence<PlainAtom> text)
      {
        return new VtSchemaPrivileges( text);
      }

      public override Builder CreateBuilder( VtSchemaPrivileges node)
      {
        return new Builder( node);
      }
    }

    const long uniqueKey = 639276723730538480L;
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtSchemaPrivileges>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// Schema is written with its own Serialize and read back with Option.Read, so the empty case
      /// survives a round trip. The order Keyword, Schema, Privileges must match the reads in
      /// CreateObject.
      /// </summary>
      protected override void WriteChildren( VtSchemaPrivileges node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
        node.Schema.Serialize(ctx);
        ctx.Write(node.Privileges);
      }

      protected override VtSchemaPrivileges CreateObject( SerializerContext ctx)
      {
        return new VtSchemaPrivileges( (VtIncludeExcludeMaterializeKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read( ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Each null argument keeps the current member. A keyword value creates a new keyword node with
    /// default comments. For schema, true sets the standard Schema keyword and false clears it, so
    /// Copy(schema: false) on a node that has a schema returns one without it. Privileges is always
    /// reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new VtSchemaPrivileges Copy(System.Nullable<IncludeExcludeMaterializeKeyword> keyword = default(System.Nullable<IncludeExcludeMaterializeKeyword>), System.Nullable<bool> schema = default(System.Nullable<bool>), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      VtSchemaPrivileges copy = VtEmit.Instance.CreateSchemaPrivileges(keyword.HasValue ? VtEmit.Instance.IncludeExcludeMaterializeKeyword(keyword.Value, default(Comments)) : this.Keyword, schema.HasValue ? schema.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Schema
                  : Option.Empty
              : this.Schema, this.Privileges);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
      // Each child, including the optional Schema, passes through the replacer context before the
      // node is rebuilt.
      return VtEmit.Instance.CreateSchemaPrivileges(ctx.Apply<VtIncludeExcludeMaterializeKeyword>(this.Keyword), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Schema), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Privileges));
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Generated code.")]
    public override LanguageServices Services
    {
      get
      {
        return VtLanguageServices.Instance;
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<VtSchemaPrivileges>
    {
      /// <summary>
      /// The builder holds plain values instead of child nodes; Copy or VtEmit turns them back into
      /// nodes.
      /// </summary>
      IncludeExcludeMaterializeKeyword keyword;
      System.Nullable<bool> schema;

      public Builder(VtSchemaPrivileges origin = null)
        : base(origin)
      {
        if (this.Origin != null)
        {
          // The keyword node's Kind is cast to the enum, so the builder carries it as a value.
          this.keyword = (IncludeExcludeMaterializeKeyword)this.Origin.Keyword.Kind;
          // The flag stays null when the origin has no schema and becomes true when it has one. In
          // that case Copy replaces the origin's schema node with the standard Schema keyword.
          if (origin.Schema.HasValue)
            this.schema = origin.Schema.HasValue;
        }
      }

      public override int TypeId => VtConstants.SchemaPrivileges;
      public IncludeExcludeMaterializeKeyword Keyword
      {
        get
        {
          return this.keyword;
        }
        // Setting either property calls SetModified on the builder.
        set
        {
          this.keyword = value;
          this.SetModified();
        }
      }

      public System.Nullable<bool> Schema
      {
        get
        {
          return this.schema;
        }
        set
        {
          this.schema = value;
          this.SetModified();
        }
      }

      protected override VtSchemaPrivileges BuildImpl()
      {
        // The non-nullable keyword always has a value when passed to Copy, so even an untouched
        // builder gets a new keyword node built from the enum. Without an origin, VtEmit builds
        // the node from the enum, the schema flag and Comments. Any ArgumentNullException from
        // that call is rethrown through GetMissingMemberException.
        if (this.Origin != null)
          return this.Origin.Copy(this.keyword, this.schema, this.CopyTrackerToken);
        try
        {
          return VtEmit.Instance.SchemaPrivileges(keyword, schema, Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }

    }

  }

}
