/*
 * Defines the syntax-tree node for a statement followed by an optional terminating semicolon,
 * where Stat is required and Semicolon may be empty. It follows the same shape as the other nodes
 * in this namespace: validating internal constructors, numbered slots, Copy and Replace through
 * TSqlEmit, a serializer exported for MEF, and a nested Builder. Copy and the builder both treat
 * the semicolon as a three-state bool?, where null keeps the existing punctuator, true adds one
 * and false removes it. A static constructor captures an init token from TSqlLanguageServices, and
 * every instance constructor reads that token.
 */
using System;
using System.CodeDom;
using System.Collections.Immutable;
using Grammar =Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast {
  /// <summary>
  /// Represents the <c>stat</c> rule
  /// </summary>
  public class TSqlStat : Miberia.AnsiSql.AST.SqlStat, ISqlStatementWithTermination, ITSqlAst, SnowFlake.Common.Script.Ast.IScriptLineageRelation {
    public readonly ISqlStatement Stat;
    public readonly Option<SqlPunctuator> Semicolon;
    public const string NodeName = "Stat";
    /// <summary>
    /// Reports the same fixed relation kind for every instance, whatever statement it wraps.
    /// </summary>
    public SnowFlake.Common.Script.Ast.RelationKind RelationKind {
            get {
                return (SnowFlake.Common.Script.Ast.RelationKind)27;
            }
        }
        
    /// <summary>
    /// Returns the wrapped statement as stored, exactly as the Stat field holds it.
    /// </summary>
    public ISqlStatement GetStatement() {
            return Stat;
        }
        

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlStat(ISqlStatement stat, Option<SqlPunctuator> semicolon):
      this(MemberValidation(stat) ? stat: null, semicolon, 0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(ISqlStatement stat) {
      // Only Stat is checked, and the parameter name reported is NodeName. Semicolon is an Option
      // and is never validated.
      var msg = (stat == null ? NodeName:
                 null);
      if (msg != null)
        throw new ArgumentNullException(msg, "TSqlStat must not contain null members.");
      return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler): base(0) {
      // Reading InitToken, which the static constructor copies from TSqlLanguageServices, ties the
      // initialization of that type to the creation of any node. Every constructor repeats this
      // read.
      _ = InitToken;
      Stat = stat;
      Semicolon = semicolon;
    }



    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlStat(ISqlStatement stat, Option<SqlPunctuator> semicolon,
                          ref LocationInfo locationInfo):
      this(ref locationInfo, MemberValidation(stat) ? stat: null, semicolon){
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon): 
            base(ref locationInfo, /*isError*/false) {
      _ = InitToken;
      Stat = stat;
      Semicolon = semicolon;
    }

    /// <summary>
    /// Error-node constructor. It sets no members, so Stat stays null and Semicolon keeps its
    /// default.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlStat(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlStat(Sequence<PlainAtom> text): base(text) {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlStat(
                          ref LocationInfo locationInfo): base(ref locationInfo, true) {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlStat(PlainAtom node): base(node) {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get {
        return TSqlConstants.Stat; } }

    /// <summary>
    /// Slot 1 is filled by the Option itself rather than by slot.Fill. There are two cases,
    /// matching SlotCount.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(Stat);
        case 1: return Semicolon.Fill(ref slot);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }



    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification="meets a specific intend")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1057:TypeConverterMustNotHaveANullInstance", Justification="In this case its ok")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2209:TypesMustSpecifyReadAccessToPublicProperties", Justification="Provides Write access only")]
    static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<TSqlStat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// A null semicolon keeps the current Option, true sets the shared Punctuator.Semicolon, and
    /// false yields an empty Option. For example, Copy(semicolon: false) on a node ending in a
    /// semicolon gives the same statement without it. A null stat keeps the current statement.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new TSqlStat /*Copy*/ Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var node = TSqlEmit.Instance.CreateStat(stat ?? Stat,
                 semicolon == null ? Semicolon: semicolon.Value ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Semicolon: Option.Empty);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Applies the replacer context to the statement and to the optional semicolon, then emits a
      // new node from the results.
      return TSqlEmit.Instance.CreateStat(
        ctx.Apply(Stat), ctx.Apply(Semicolon));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlStat, Builder> {

      protected override TSqlStat CreateErrorNode(ref LocationInfo location) {
        return new TSqlStat(ref location);
      }
      protected override TSqlStat CreateErrorNode(Sequence<PlainAtom> text) {
        return new TSqlStat(text);
      }
      public override Builder CreateBuilder(TSqlStat node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// The Export attribute is necessary for MEF to find the serializer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))] internal class Serializer :
        CompoundSerializer<TSqlStat> {

      public override long Key {  get { return uniqueKey; } }

      protected override void WriteChildren(TSqlStat node, SerializerContext ctx) {

        ctx.Write(node.Stat);
        // The Option writes itself, and Option.Read in CreateObject must mirror this immediately
        // after Stat is read back.
        node.Semicolon.Serialize(ctx);
      }

      protected override TSqlStat CreateObject(SerializerContext ctx) {
        // Uses the non-validating constructor, so a deserialized node skips the null check on
        // Stat.
        return new TSqlStat(ctx.Read<ISqlStatement>(), Option<SqlPunctuator>.Read(ctx), 0);
      }

    }

    /// <summary>
    /// Every instance reports the shared T-SQL language services.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

    /// <summary>
    /// Runs once, before the first instance is created or any static member is used, and copies the
    /// language services' token.
    /// </summary>
    static TSqlStat() {
      InitToken = TSqlLanguageServices.InitToken;
    }

    private const long uniqueKey = 639276723842596864;

    private static readonly Nil InitToken;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TSqlStat> {

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId="System.String.Format(System.String,System.Object)", Justification="Oh C'mon! This is a String!!")]
      public Builder(TSqlStat origin = null): base(origin ) {
        // Only a present semicolon is recorded, as true. An absent one leaves null, which Copy
        // treats as keep, so an unchanged builder reproduces the origin's empty Option either way.
        if (origin != null) {
          stat.Value = origin.Stat;
          if (origin.Semicolon.HasValue) {
            semicolon = origin.Semicolon.HasValue;
          }
        }
      }



      public override int TypeId { get { return TSqlConstants.Stat; } }



      Member<ISqlStatement> stat;

      public ISqlStatement Stat {

        get { return stat.Value; }
        set { stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this); }
      }

      public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, ISqlStatement where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref stat); }
      public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, ISqlStatement { stat.SetBuilder(builder, this); }
      public MemberProxy<ISqlStatement> GetStatSlot() { return CreateMemberProxy<Builder, ISqlStatement>(this, builder => ref builder.stat); }



      bool? semicolon;

      /// <summary>
      /// Unlike Stat, null is accepted here and means leave the origin's semicolon as it is. Every
      /// assignment calls SetModified, even when the value is unchanged.
      /// </summary>
      public bool? Semicolon {
        get { return semicolon; }
        set {
          semicolon = value;
          SetModified();
        }
      }


      /// <summary>
      /// With an origin, Copy receives the current Stat and the three-state semicolon along with
      /// CopyTrackerToken, so a false semicolon removes the origin's punctuator.
      /// </summary>
      protected override TSqlStat BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(stat.GetValue(),
                 semicolon, CopyTrackerToken);
        }

        // Without an origin, TSqlEmit.Stat builds the node with the builder's comments. An
        // ArgumentNullException for a missing Stat is turned into the builder's missing-member
        // exception.
        try {
          return TSqlEmit.Instance.Stat(stat.GetValue(),
                 semicolon, this.Comments);
        } catch(ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
