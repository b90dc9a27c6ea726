/*
 * Defines two immutable DB2 SQL syntax-tree nodes: a SET statement holding a keyword and a
 * comma-separated list of assignment bodies, and a VALUES row holding comma-separated expressions
 * with optional surrounding parentheses. Each node exposes its children through numbered slots. It
 * rebuilds itself through Db2Emit when copied or when a replacer rewrites its children. It
 * serializes its children in a fixed order that the matching reader consumes in the same order. A
 * nested Builder collects changes and then produces a node, either by copying the node it started
 * from or by asking Db2Emit for a fresh one, while malformed input yields error nodes built from a
 * location or from raw text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Db2Constants = Miberia.DB2.Sql.Ast.Db2Constants;

namespace Miberia.DB2.Sql.Ast
{
  /// <summary>
  /// SET statement node; as an ISqlSetStatement it hands out its assignment bodies through
  /// GetParts.
  /// </summary>
  public class Db2SetVariable: SqlStat, IDb2Ast, Miberia.AnsiSql.AST.ISqlSetStatement
  {
    /// <summary>
    /// Returns the Elements sequence itself as the list of parts, so callers see the same bodies
    /// the slots expose.
    /// </summary>
    public System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlSetBody> GetParts()
    {
      return Elements;
    }
    public readonly SqlKeyword Set;
    public readonly Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> Elements;

    public const string NodeName = "SetVariable";
    /// <summary>
    /// Validation runs inside the constructor-initializer argument list, so a null member throws
    /// before the base constructor runs; MemberValidation either throws or returns true, so the
    /// conditional always passes set through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2SetVariable
      (SqlKeyword set, Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elements)
      : this(MemberValidation(set, elements) ? set : null,
             elements, 0) {}

    /// <summary>
    /// Throws ArgumentNullException naming the offending member; Builder.BuildImpl catches that
    /// exception type and rethrows it through GetMissingMemberException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation
      (SqlKeyword set, Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elements)
    {
      
            if (set == null) {
              throw new ArgumentNullException ("Set", "Db2SetVariable must not contain null members.");
            }
             if (elements == null) {
              throw new ArgumentNullException ("Elements", "Db2SetVariable must not contain null members.");
            }
      return true;
    }
    /// <summary>
    /// The unused int parameter only separates this overload from the validating internal one with
    /// the same member types; the deserializer calls this form, so it skips the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2SetVariable
           (SqlKeyword set, Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elements, int __filler)
            : base(0) {
      // Reading the static InitToken makes sure this type's static initializer, and with it the
      // read of Db2LanguageServices.InitToken, has run before the instance is used; every
      // constructor repeats this.
      _ = InitToken;
      this.Set = set;
      this.Elements = elements;
    }

    /// <summary>
    /// Same validation as above, but the node also records its source location and passes false for
    /// the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2SetVariable(SqlKeyword set, Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elements,
                   ref LocationInfo locationInfo)
      : this(ref locationInfo, 
             MemberValidation(set, elements) ? set : null,
             elements) {}
    [ExcludeFromCodeCoverage]
    protected Db2SetVariable(ref LocationInfo locationInfo, SqlKeyword set, Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elements)
      : base(ref locationInfo, false) {
      _ = InitToken;
      this.Set = set;
      this.Elements = elements;
    }

    /// <summary>
    /// Builds a node from a location only, flagged as an error or not by the caller; no members are
    /// assigned, so Set and Elements stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2SetVariable(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      _ = InitToken;}
    /// <summary>
    /// Error-recovery form that keeps the unparsed text instead of children; NodeFactory uses it
    /// and the location-only form below, which always passes true for the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2SetVariable(Sequence<PlainAtom> text) : base(text) {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal Db2SetVariable(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2SetVariable(PlainAtom node) : base(node) {
      _ = InitToken;
    }
    static private readonly Nil InitToken = Db2LanguageServices.InitToken;
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {return Db2Constants.SetVariable;}
    }
    /// <summary>
    /// Maps child positions to slots: 0 is the keyword and 1 is the element sequence, which fills
    /// the slot itself; any other index throws, matching SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill(Set);
        case 1: return Elements.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {get {return 2;}}
    /// <summary>
    /// Created lazily on the first read of Factory and reused afterwards.
    /// </summary>
    static private NodeFactory factory;
    [ExcludeFromCodeCoverage]
    static public Factory<Db2SetVariable, Builder> Factory
    {
      get {
        return factory ?? (factory= new NodeFactory());
      }
    }
    /// <summary>
    /// Passing null for elements keeps the current ones, and the keyword is always carried over, so
    /// a copy can change the list but not the SET token; the copy is registered with the tracker
    /// source when one is given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2SetVariable Copy(Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elements = default,
                       ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = Db2Emit.Instance.CreateSetVariable(Set, elements ?? Elements);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer context to each child and rebuilds through Db2Emit, so rewriting yields
    /// a new node rather than changing this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.CreateSetVariable(ctx.Apply(Set), ctx.Apply(Elements));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services 
    {
      get { return Db2LanguageServices.Instance; }
    }
    /// <summary>
    /// Returned as the serializer Key, tagging serialized data as belonging to this node type.
    /// </summary>
    private const long uniqueKey = 639276723740753409L;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2SetVariable, Db2SetVariable.Builder>
    {
      protected override Db2SetVariable CreateErrorNode(ref LocationInfo location)
      { return new Db2SetVariable(ref location); }
      protected override Db2SetVariable CreateErrorNode(Sequence<PlainAtom> text)
      { return new Db2SetVariable(text); }
      public override Db2SetVariable.Builder CreateBuilder(Db2SetVariable node)
      {
        return new Db2SetVariable.Builder(node);
      }
    }
/// <summary>
/// Exported under the ISerializerDelegate contract; WriteChildren and CreateObject must agree on
/// order, keyword first and elements second.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : 
      Zenletia.Common.AST.Compound.CompoundSerializer<Db2SetVariable>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(Db2SetVariable node, SerializerContext ctx)
      {
        
        ctx.Write<SqlKeyword>(node.Set);
        node.Elements.Serialize(ctx);
      }

      /// <summary>
      /// Uses the filler constructor, so a deserialized node is not null-checked and gets no
      /// location.
      /// </summary>
      protected override Db2SetVariable CreateObject
        (SerializerContext ctx)
      {
        return new Db2SetVariable(
          (SqlKeyword)ctx.Read(),
          Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma>.Read(ctx),
           0);
      }
    }
    /// <summary>
    /// Mutable staging area for a new or changed SET node; it tracks only the element list, never
    /// the keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2SetVariable>
    {
#pragma warning disable 649
      Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elements;
#pragma warning restore 649

      /// <summary>
      /// Built on demand from the current elements; once it exists its contents take precedence
      /// over the elements field at build time.
      /// </summary>
      SequenceBuilder<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> elementsBuilder;
      public Builder(Db2SetVariable origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          elements = origin.Elements;
        }
      }

      public override int TypeId { get { return Db2Constants.SetVariable; } }
      public SequenceBuilder<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> ElementsBuilder
      {
        get
        {
          return elementsBuilder ??
            (elementsBuilder = CreateSequenceBuilder(elements));
        }
      }
      public Sequence<Miberia.AnsiSql.AST.ISqlSetBody, SqlComma> Elements
      {
        get { return elements; }
        // Assigning a whole sequence drops any pending element builder, so edits made through
        // ElementsBuilder before this assignment are discarded.
        set
        {
          elements = value;
          SetModified();
          elementsBuilder = null;
        }
      }

      /// <summary>
      /// With an origin, copies it so its keyword and copy tracking are kept; without one, asks
      /// Db2Emit for a new statement and passes the collected comments.
      /// </summary>
      protected override Db2SetVariable BuildImpl ()
      {
        if (Origin != null)
        {
          return Origin.
                       Copy(
                            elementsBuilder != null? elementsBuilder.Build() : elements,CopyTrackerToken);
        }
        else
        {
          // A null element list makes the emitter throw ArgumentNullException, which is rethrown
          // through GetMissingMemberException.
          try {
            return Db2Emit.Instance.
                       SetVariable(
                            elementsBuilder != null? elementsBuilder.Build() : elements, Comments);
          } catch(ArgumentNullException argumentException) {
            throw GetMissingMemberException(argumentException);
          }
        }
      }
    }
  }
}
namespace Miberia.DB2.Sql.Ast
{
  /// <summary>
  /// One row of a VALUES clause: expressions separated by commas, with the opening and closing
  /// parentheses each stored as an optional punctuator.
  /// </summary>
  public class Db2ValuesRow: SqlCompound
  {
    public readonly Option<SqlPunctuator> Lpar;
    public readonly Sequence<SqlExpr, SqlComma> Exprs;
    public readonly Option<SqlPunctuator> Rpar;

    public const string NodeName = "ValuesRow";
    /// <summary>
    /// Only the expression list is checked; either parenthesis may be an empty option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<SqlExpr, SqlComma> exprs)
    {
      
             if (exprs == null) {
              throw new ArgumentNullException ("Exprs", "Db2ValuesRow must not contain null members.");
            }
      return true;
    }
    /// <summary>
    /// The conditional always yields lpar, since validation either throws or returns true; it
    /// exists only to run the check before base construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ValuesRow(Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> exprs, Option<SqlPunctuator> rpar) : this(MemberValidation(exprs) ? lpar : default, exprs, rpar, 0) { }

    [ExcludeFromCodeCoverage]
    internal Db2ValuesRow(Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> exprs, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exprs) ? lpar : default, exprs, rpar) { }

    [ExcludeFromCodeCoverage]
    protected Db2ValuesRow
           (Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> exprs, Option<SqlPunctuator> rpar, int __filler)
            : base(0) {
      _ = InitToken;
      this.Lpar = lpar;
      this.Exprs = exprs;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected Db2ValuesRow
      (ref LocationInfo locationInfo, 
       Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> exprs, Option<SqlPunctuator> rpar)
      : base(ref locationInfo, false) {
      _ = InitToken;
      this.Lpar = lpar;
      this.Exprs = exprs;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected Db2ValuesRow(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      _ = InitToken;}
    [ExcludeFromCodeCoverage]
    protected internal Db2ValuesRow(Sequence<PlainAtom> text) : base(text) {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal Db2ValuesRow(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2ValuesRow(PlainAtom node) : base(node) {
      _ = InitToken;
    }
    static private readonly Nil InitToken = Db2LanguageServices.InitToken;
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {return Db2Constants.ValuesRow;}
    }
    /// <summary>
    /// Three slots: 0 is the left parenthesis, 1 the expressions and 2 the right parenthesis, each
    /// filling its slot itself; any other index throws, matching SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0: return Lpar.Fill(ref slot);
        case 1: return Exprs.Fill(ref slot);
        case 2: return Rpar.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {get {return 3;}}
    static private NodeFactory factory;
    [ExcludeFromCodeCoverage]
    static public Factory<Db2ValuesRow, Builder> Factory
    {
      get {
        return factory ?? (factory= new NodeFactory());
      }
    }
    /// <summary>
    /// Each parenthesis flag has three states: null keeps the current punctuator, true puts in the
    /// standard parenthesis token, and false removes it. For a row written as (a, b), Copy(rpar:
    /// false) keeps the left parenthesis and both expressions but gives an empty right option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ValuesRow Copy(bool? lpar = default,
                       Sequence<SqlExpr, SqlComma> exprs = default,
                       bool? rpar = default,
                       ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = Db2Emit.Instance.CreateValuesRow(lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty : Lpar, exprs ?? Exprs, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty : Rpar);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both optional parentheses go through the replacer along with the expressions, so all three
      // children can be rewritten.
      return Db2Emit.Instance.CreateValuesRow(ctx.Apply(Lpar), ctx.Apply(Exprs), ctx.Apply(Rpar));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services 
    {
      get { return Db2LanguageServices.Instance; }
    }
    private const long uniqueKey = 639276723740751274L;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2ValuesRow, Db2ValuesRow.Builder>
    {
      protected override Db2ValuesRow CreateErrorNode(ref LocationInfo location)
      { return new Db2ValuesRow(ref location); }
      protected override Db2ValuesRow CreateErrorNode(Sequence<PlainAtom> text)
      { return new Db2ValuesRow(text); }
      public override Db2ValuesRow.Builder CreateBuilder(Db2ValuesRow node)
      {
        return new Db2ValuesRow.Builder(node);
      }
    }
/// <summary>
/// Writes and reads the left option, the expressions and the right option in that order;
/// CreateObject depends on that order and on the filler constructor, which skips validation.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : 
      Zenletia.Common.AST.Compound.CompoundSerializer<Db2ValuesRow>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(Db2ValuesRow node, SerializerContext ctx)
      {
        
        node.Lpar.Serialize(ctx);
        node.Exprs.Serialize(ctx);
        node.Rpar.Serialize(ctx);
      }

      protected override Db2ValuesRow CreateObject
        (SerializerContext ctx)
      {
        return new Db2ValuesRow(
          Option<SqlPunctuator>.Read(ctx),
          Sequence<SqlExpr, SqlComma>.Read(ctx),
          Option<SqlPunctuator>.Read(ctx),
           0);
      }
    }
    /// <summary>
    /// Staging area for a VALUES row; the parentheses are tracked as flags rather than as tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2ValuesRow>
    {
#pragma warning disable 649
      /// <summary>
      /// Null means not set, which Copy treats as keeping the origin's punctuator.
      /// </summary>
      bool? lpar = default;
      Sequence<SqlExpr, SqlComma> exprs;
      bool? rpar = default;
#pragma warning restore 649

      SequenceBuilder<SqlExpr, SqlComma> exprsBuilder;
      public Builder(Db2ValuesRow origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // A present parenthesis sets the flag to true; an absent one leaves it null rather than
          // false, and when copying the origin that gives the same result, because keeping an
          // empty option still yields no parenthesis.
          if (origin.Lpar.HasValue)
          {
            lpar = origin.Lpar.HasValue;
          }
          exprs = origin.Exprs;
          if (origin.Rpar.HasValue)
          {
            rpar = origin.Rpar.HasValue;
          }
        }
      }

      public override int TypeId { get { return Db2Constants.ValuesRow; } }
      /// <summary>
      /// On build with an origin, false removes the parenthesis, true adds the standard token, and
      /// null keeps the origin's choice.
      /// </summary>
      public bool? Lpar
      {
        get { return lpar; }
        set
        {
          lpar = value;
          SetModified();
        }
      }
      public SequenceBuilder<SqlExpr, SqlComma> ExprsBuilder
      {
        get
        {
          return exprsBuilder ??
            (exprsBuilder = CreateSequenceBuilder(exprs));
        }
      }
      public Sequence<SqlExpr, SqlComma> Exprs
      {
        get { return exprs; }
        set
        {
          exprs = value;
          SetModified();
          exprsBuilder = null;
        }
      }
      public bool? Rpar
      {
        get { return rpar; }
        set
        {
          rpar = value;
          SetModified();
        }
      }

      /// <summary>
      /// Passes the flags straight through. With an origin, Copy reads them as described above;
      /// without one, Db2Emit.ValuesRow receives them along with the comments, and a null
      /// expression list comes back as a missing-member exception.
      /// </summary>
      protected override Db2ValuesRow BuildImpl ()
      {
        if (Origin != null)
        {
          return Origin.
                       Copy(
                            lpar,exprsBuilder != null? exprsBuilder.Build() : exprs,
                            rpar,CopyTrackerToken);
        }
        else
        {
          try {
            return Db2Emit.Instance.
                       ValuesRow(lpar,exprsBuilder != null? exprsBuilder.Build() : exprs,rpar, Comments);
          } catch(ArgumentNullException argumentException) {
            throw GetMissingMemberException(argumentException);
          }
        }
      }
    }
  }
}
