/*
 * Defines the syntax-tree node for a GET DIAGNOSTICS statement: a GET keyword, an optional CURRENT
 * keyword, a DIAGNOSTICS keyword and a comma-separated sequence of diagnostics information items.
 * The node exposes four slots, a cached factory for error nodes and builders, a serializer and a
 * builder. The builder tracks CURRENT only as a nullable bool and the item list as a sequence or a
 * sequence builder. On build it either copies its origin or asks `SqlEmit` to create a new
 * statement, so the GET and DIAGNOSTICS keywords are never edited through it.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// The attributes register this node as a top-level statement for the "GET DIAGNOSTICS" grammar
  /// element.
  /// </summary>
  [Category ("Statement", true, false)]
  [GrammarElement ("GET DIAGNOSTICS", true, false)]
  public class SqlGetDiagnosticsStatement: SqlStat, ISqlTopLevelStatement
  {
    public readonly SqlKeyword Get;
    /// <summary>
    /// Empty when the statement has no CURRENT keyword; it is the only member not checked for null.
    /// </summary>
    public readonly Option<SqlKeyword> Current;
    public readonly SqlKeyword Diagnostics;
    /// <summary>
    /// Items are separated by comma tokens; the sequence itself must be non-null, but the
    /// validation shown here does not check its contents or length.
    /// </summary>
    public readonly Sequence<SqlDiagnosticsInformation, SqlComma> DiagnosticsInformation;

    ///<summary>Name of this node type. Equals to <c>"GetDiagnosticsStatement"</c>.</summary>
    public const string NodeName = "GetDiagnosticsStatement";

    [ExcludeFromCodeCoverage]
    internal SqlGetDiagnosticsStatement (SqlKeyword get, Option<SqlKeyword> current, SqlKeyword diagnostics, Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation): this (MemberValidation (get, diagnostics, diagnosticsInformation) ? get: null, current, diagnostics, diagnosticsInformation, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation (SqlKeyword get, SqlKeyword diagnostics, Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation)
    {
      // Checks members in slot order and reports the first null one; for example, a null get and a
      // null diagnostics give "Get".
      string message =
      get == null ? "Get" :
      diagnostics == null ? "Diagnostics" :
      diagnosticsInformation == null ? "DiagnosticsInformation" :
      null;
      if (message != null) throw new ArgumentNullException (message, "SqlGetDiagnosticsStatement must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected SqlGetDiagnosticsStatement (SqlKeyword get, Option<SqlKeyword> current, SqlKeyword diagnostics, Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation, int __filler): base (0)
    {
      Get = get;
      Current = current;
      Diagnostics = diagnostics;
      DiagnosticsInformation = diagnosticsInformation;
    }
    [ExcludeFromCodeCoverage]
    internal SqlGetDiagnosticsStatement (SqlKeyword get, Option<SqlKeyword> current, SqlKeyword diagnostics, Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation, ref LocationInfo locationInfo): this (ref locationInfo, MemberValidation (get, diagnostics, diagnosticsInformation) ? get: null, current, diagnostics, diagnosticsInformation)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlGetDiagnosticsStatement (ref LocationInfo locationInfo, SqlKeyword get, Option<SqlKeyword> current, SqlKeyword diagnostics, Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation): base (ref locationInfo, false)
    {
      Get = get;
      Current = current;
      Diagnostics = diagnostics;
      DiagnosticsInformation = diagnosticsInformation;
    }
    [ExcludeFromCodeCoverage]
    protected SqlGetDiagnosticsStatement (ref LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlGetDiagnosticsStatement (Sequence<PlainAtom> text): base (text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlGetDiagnosticsStatement (ref LocationInfo locationInfo): base (ref locationInfo, true)
    {

    }
    [ExcludeFromCodeCoverage]
    protected SqlGetDiagnosticsStatement (PlainAtom node): base (node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SqlConstants.GetDiagnosticsStatement;
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill (Get);
        case 1: return Current.Fill (ref slot);
        case 2: return slot.Fill (Diagnostics);
        case 3: return DiagnosticsInformation.Fill (ref slot);
        default: throw new ArgumentException ("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must equal the number of cases in `GetSlot`.
        return 4;
      }
    }
    static NodeFactory factory;
	
    /// <summary>
    /// Get a <see cref="Factory{TNode, TBuilder}"/> instance for <see cref="SqlGetDiagnosticsStatement"/> node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlGetDiagnosticsStatement, Builder> Factory
    {
      get
      {
        // Created once, on first read, and cached in the static field.
        return factory ?? (factory = new NodeFactory ());
      }
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<SqlGetDiagnosticsStatement, Builder>
    {
      protected override SqlGetDiagnosticsStatement CreateErrorNode (ref LocationInfo location)
      {
        return new SqlGetDiagnosticsStatement (ref location);
      }
      protected override SqlGetDiagnosticsStatement CreateErrorNode (Sequence<PlainAtom> text)
      {
        return new SqlGetDiagnosticsStatement (text);
      }
      public override Builder CreateBuilder (SqlGetDiagnosticsStatement node)
      {
        return new Builder (node);
      }
    }
    /// <summary>
    /// Returned as this serializer's `Key`; nothing else in the shown code reads it.
    /// </summary>
    const long uniqueKey = 639276723485647306;
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<SqlGetDiagnosticsStatement>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      /// <summary>
      /// The `Option` and the `Sequence` write their own encodings between the two keyword writes;
      /// `CreateObject` must read in exactly this order.
      /// </summary>
      protected override void WriteChildren (SqlGetDiagnosticsStatement node, SerializerContext ctx)
      {
        ctx.Write (node.Get);
        node.Current.Serialize (ctx);
        ctx.Write (node.Diagnostics);
        node.DiagnosticsInformation.Serialize (ctx);
      }
      protected override SqlGetDiagnosticsStatement CreateObject (SerializerContext ctx)
      {
        // Mirrors `WriteChildren`: keyword, `Option`, keyword, then `Sequence`, handed to the
        // unvalidated constructor.
        return new SqlGetDiagnosticsStatement ((SqlKeyword) ctx.Read (), Option<SqlKeyword>.Read (ctx), (SqlKeyword) ctx.Read (), Sequence<SqlDiagnosticsInformation, SqlComma>.Read (ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SqlGetDiagnosticsStatement>
    {
      public Builder (SqlGetDiagnosticsStatement origin = null) : base (origin)
      {
        // Copies the CURRENT presence as true only when the keyword exists; otherwise `current`
        // stays null, which later means "keep the origin's value".
        if (origin != null)
        {
          if (origin.Current.HasValue) this.current = origin.Current.HasValue;
          diagnosticsInformation = origin.DiagnosticsInformation;
        }
      }
      public override int TypeId
      {
        get
        {
          return SqlConstants.GetDiagnosticsStatement;
        }
      }
      /// <summary>
      /// Three states: true adds CURRENT, false removes it, and null leaves it as the origin had it
      /// (see `Copy`).
      /// </summary>
      bool? current;
      public bool? Current
      {
        get
        {
         return current;
        }
        set
        {
         current = value;
         // Marks the builder as modified even when the value has not changed.
         this.SetModified ();
        }
      }
      Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation;
      SequenceBuilder<SqlDiagnosticsInformation, SqlComma> diagnosticsInformationBuilder;
      public SequenceBuilder<SqlDiagnosticsInformation, SqlComma> DiagnosticsInformationBuilder
      {
        get
        {
          // Built lazily from the stored sequence on first access; once it exists, `BuildImpl`
          // prefers its output over `diagnosticsInformation`.
          return diagnosticsInformationBuilder ?? (diagnosticsInformationBuilder = CreateSequenceBuilder (diagnosticsInformation));
        }
      }
      public Sequence<SqlDiagnosticsInformation, SqlComma> DiagnosticsInformation
      {
        get
        {
         return diagnosticsInformation;
        }
        set
        {
          diagnosticsInformation = value;
          SetModified ();
          // Drops any sequence builder so that the assigned sequence, not stale builder edits, is
          // used on the next build.
          diagnosticsInformationBuilder = null;
        }
      }
      protected override SqlGetDiagnosticsStatement BuildImpl ()
      {
        // With an origin, GET and DIAGNOSTICS come from the origin through `Copy`; a null
        // `current` or a null sequence keeps the origin's values.
        if (Origin != null) return Origin.Copy(current, diagnosticsInformationBuilder?.Build () ?? diagnosticsInformation, CopyTrackerToken);
        try
        {
          // Without an origin, the emitter receives the CURRENT flag, the items and the builder's
          // comments; a null-member failure is rethrown as the builder's missing-member exception.
          return SqlEmit.Instance.GetDiagnosticsStatement (current, diagnosticsInformationBuilder?.Build () ?? diagnosticsInformation, Comments);
        }
        catch (ArgumentNullException missing)
        {
          throw GetMissingMemberException (missing);
        }
      }
    }

    ///<summary>
    ///Makes a copy of this <see cref="SqlGetDiagnosticsStatement"/> node, replacing the specified members if provided.
    ///</summary>
    [ExcludeFromCodeCoverage]
    public SqlGetDiagnosticsStatement Copy (bool? current = default, Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // For the `current` argument, true gives an `Option` holding `Keyword.Current`, false gives
      // `Option.Empty`, and null keeps this node's `Current`; for example, Copy(false) removes
      // CURRENT but keeps the same items.
      var result = SqlEmit.Instance.CreateGetDiagnosticsStatement (Get, current.HasValue ? current.Value ? (Option<SqlKeyword>) (SqlKeyword) Keyword.Current : Option.Empty : Current, Diagnostics, diagnosticsInformation ?? DiagnosticsInformation);
      // Links the new node to the tracker token source, so the copy can be related to this node.
      TrackCopy (result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
      // Rebuilds the statement from the replacer's results for each of the four slots, including
      // the `Option` and the `Sequence`.
      return SqlEmit.Instance.CreateGetDiagnosticsStatement (ctx.Apply(Get), ctx.Apply(Current), ctx.Apply(Diagnostics), ctx.Apply(DiagnosticsInformation));
    }
  }
}
