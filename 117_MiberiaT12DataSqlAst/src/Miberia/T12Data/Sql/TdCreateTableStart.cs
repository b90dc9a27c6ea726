/*
 * Defines the syntax-tree node for the opening of a CREATE TABLE statement in this SQL dialect,
 * extending the ANSI node with optional table attributes and an optional Trace keyword. The node
 * holds seven members in a fixed order (Create, Attributes, Trace, OrReplace, TableScope, Table,
 * IfNotExists), and that order is shared by GetSlot, Replace, the Serializer and the constructors.
 * Changes go through Copy or the Builder, which both produce new nodes through TdEmit. NodeFactory
 * makes error nodes and builders, and the Serializer writes and reads the members in the same
 * order.
 */
using System;
using System.Diagnostics;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using T12Data = Miberia.T12Data.Sql;

namespace Miberia.T12Data.Sql
{
  namespace Ast
  {
    public partial class TdCreateTableStart : Miberia.AnsiSql.AST.SqlCreateTableStart, IT12DataAst
    {
      /// <summary>
      /// Compound ordering places Attributes right after the Create keyword and Trace right after
      /// Attributes, so the two dialect members sit between Create and the inherited OrReplace, as
      /// in GetSlot.
      /// </summary>
      [Zenletia.Common.AST.Compound.AfterAttribute("Create")]
      public readonly Zenletia.Common.AST.Option<TdCreateTableAttributes> Attributes;
      [Zenletia.Common.AST.Compound.AfterAttribute("Attributes")]
      public readonly Zenletia.Common.AST.Option<TdKeyword> Trace;
      /// <summary>
      /// Value of the public NodeName constant for this node kind.
      /// </summary>
      public const string NodeName = "CreateTableStart";
      /// <summary>
      /// Set once by the static constructor from TdLanguageServices.InitToken. Every instance
      /// constructor reads it and discards the value.
      /// </summary>
      private static readonly Zenletia.Common.Nil InitToken;
      /// <summary>
      /// Backing field for the Factory property. It stays null until Factory is first read.
      /// </summary>
      private static TdCreateTableStart.NodeFactory factory;
      /// <summary>
      /// Serializer.Key returns this value to tag this node type in serialized output.
      /// </summary>
      private const long uniqueKey = 639276723623501385L;
/// <summary>
/// MemberValidation runs inside the this(...) call, so it checks the arguments before the base
/// constructor runs. Because it returns true, the ternary always passes create through unchanged.
/// The trailing 0 selects the protected overload.
/// </summary>
[ExcludeFromCodeCoverage]
      internal TdCreateTableStart(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<TdCreateTableAttributes> attributes, Zenletia.Common.AST.Option<TdKeyword> trace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrReplace> orReplace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableScope> tableScope, Miberia.AnsiSql.AST.SqlKeyword table, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists) : this(MemberValidation(create, table) ? create : null, attributes, trace, orReplace, tableScope, table, ifNotExists, 0)
      {
      }
/// <summary>
/// Checks Create before Table, so if both are null the exception names "Create". When it returns at
/// all, it returns true; a null member throws instead.
/// </summary>
[ExcludeFromCodeCoverage]
      private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword table)
      {
        string failCondition = (object) create == null ? "Create" : ((object) table == null ? "Table" : null);
        if (failCondition != null)
          throw new ArgumentNullException(failCondition, "TdCreateTableStart must not contain null members.");
        return true;
      }
/// <summary>
/// Performs no null check itself. Callers such as Serializer.CreateObject reach it directly with
/// the 0 filler, so keywords read back from a stream are not validated here.
/// </summary>
[ExcludeFromCodeCoverage]
      protected TdCreateTableStart(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<TdCreateTableAttributes> attributes, Zenletia.Common.AST.Option<TdKeyword> trace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrReplace> orReplace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableScope> tableScope, Miberia.AnsiSql.AST.SqlKeyword table, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists, int __filler) : base(create, orReplace, tableScope, table, ifNotExists, 0)
      {
        _ = InitToken;
        Attributes = attributes;
        Trace = trace;
      }
/// <summary>
/// Same validation as the first constructor, but forwards the source location to the location-aware
/// protected overload.
/// </summary>
[ExcludeFromCodeCoverage]
      internal TdCreateTableStart(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<TdCreateTableAttributes> attributes, Zenletia.Common.AST.Option<TdKeyword> trace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrReplace> orReplace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableScope> tableScope, Miberia.AnsiSql.AST.SqlKeyword table, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, table) ? create : null, attributes, trace, orReplace, tableScope, table, ifNotExists)
      {
      }
[ExcludeFromCodeCoverage]
      protected TdCreateTableStart(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<TdCreateTableAttributes> attributes, Zenletia.Common.AST.Option<TdKeyword> trace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrReplace> orReplace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableScope> tableScope, Miberia.AnsiSql.AST.SqlKeyword table, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists) : base(ref locationInfo, create, orReplace, tableScope, table, ifNotExists)
      {
        _ = InitToken;
        Attributes = attributes;
        Trace = trace;
      }
/// <summary>
/// Error-node constructor that passes the caller's isError flag through to the base, together with
/// the location.
/// </summary>
[ExcludeFromCodeCoverage]
      protected TdCreateTableStart(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
        _ = InitToken;
      }
/// <summary>
/// Error node built from raw text atoms. NodeFactory uses it for unparseable input.
/// </summary>
[ExcludeFromCodeCoverage]
      protected internal TdCreateTableStart(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
      {
        _ = InitToken;
      }
/// <summary>
/// Error node for a location only. It always passes isError as true to the base.
/// </summary>
[ExcludeFromCodeCoverage]
      protected internal TdCreateTableStart(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
      {
        _ = InitToken;
      }
/// <summary>
/// Builds the node from a single plain atom, as the base class does.
/// </summary>
[ExcludeFromCodeCoverage]
      protected TdCreateTableStart(Zenletia.Common.AST.PlainAtom node) : base(node)
      {
        _ = InitToken;
      }
/// <summary>
/// Type id for this node, the same TdConstants value that Builder.TypeId reports.
/// </summary>
[ExcludeFromCodeCoverage]
      protected override int AstType
      {
        get
        {
          return TdConstants.CreateTableStart;
        }
      }
/// <summary>
/// Exposes the members by index in declaration order, 0 through 6. The two required keywords are
/// cast to Atom and filled directly, while each optional member fills the slot through its own
/// Option. Any index outside 0–6 throws ArgumentException, and SlotCount must stay in step with
/// these cases.
/// </summary>
[ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
      {
        switch (index)
        {
          case 0:
            return slot.Fill((Zenletia.Common.AST.Atom) this.Create);
          case 1:
            return this.Attributes.Fill(ref slot);
          case 2:
            return this.Trace.Fill(ref slot);
          case 3:
            Option<Miberia.AnsiSql.AST.SqlOrReplace> orReplace = this.OrReplace;
            return orReplace.Fill(ref slot);
          case 4:
            Option<Miberia.AnsiSql.AST.SqlTableScope> tableScope = this.TableScope;
            return tableScope.Fill(ref slot);
          case 5:
            return slot.Fill((Zenletia.Common.AST.Atom) this.Table);
          case 6:
            Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists = this.IfNotExists;
            return ifNotExists.Fill(ref slot);
          default:
            throw new ArgumentException("Index out of bounds");
        }
      }
/// <summary>
/// Must equal the number of cases in GetSlot. Adding a member means updating both.
/// </summary>
[ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
        get
        {
          return 7;
        }
      }
/// <summary>
/// Creates the NodeFactory the first time it is read and caches it in the static field, so later
/// reads return that same instance.
/// </summary>
[ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<TdCreateTableStart, Builder> Factory
      {
        get
        {
          return TdCreateTableStart.factory ?? (TdCreateTableStart.factory = new NodeFactory());
        }
      }
/// <summary>
/// When base-class code copies this node as an ANSI node, the copy is routed to the dialect Copy.
/// Attributes and trace are passed as null, so the copy keeps this node's Attributes and Trace
/// instead of dropping them.
/// </summary>
[ExcludeFromCodeCoverage]
      protected override Miberia.AnsiSql.AST.SqlCreateTableStart CopyCreateTableStart(Option<Miberia.AnsiSql.AST.SqlOrReplace>? orReplace, Option<Miberia.AnsiSql.AST.SqlTableScope>? tableScope, Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource)
      {
        Option<Miberia.AnsiSql.AST.SqlOrReplace>? orReplace1 = orReplace;
        Option<Miberia.AnsiSql.AST.SqlTableScope>? tableScope1 = tableScope;
        Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifNotExists1 = ifNotExists;
        ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
        return (Miberia.AnsiSql.AST.SqlCreateTableStart) this.Copy(new Option<TdCreateTableAttributes>?(), new bool?(), orReplace1, tableScope1, ifNotExists1, trackerTokenSource1);
      }
/// <summary>
/// Same routing as CopyCreateTableStart, for copies requested through the base-of-base type.
/// </summary>
[ExcludeFromCodeCoverage]
      protected override Miberia.AnsiSql.AST.SqlCreateTableStartBase CopyCreateTableStartBase(Option<Miberia.AnsiSql.AST.SqlOrReplace>? orReplace, Option<Miberia.AnsiSql.AST.SqlTableScope>? tableScope, Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource)
      {
        Option<Miberia.AnsiSql.AST.SqlOrReplace>? orReplace1 = orReplace;
        Option<Miberia.AnsiSql.AST.SqlTableScope>? tableScope1 = tableScope;
        Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifNotExists1 = ifNotExists;
        ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
        return (Miberia.AnsiSql.AST.SqlCreateTableStartBase) this.Copy(new Option<TdCreateTableAttributes>?(), new bool?(), orReplace1, tableScope1, ifNotExists1, trackerTokenSource1);
      }
/// <summary>
/// A null argument means "keep this node's member", while a supplied Option, even an empty one,
/// replaces it. Trace is a bool?: true sets the Trace keyword, false clears it, and null keeps
/// this.Trace. For example, Copy(trace: false) on a node with Trace gives an equal node without it.
/// Create and Table are always taken from this node. TrackCopy records the new node against this
/// one using the given token source.
/// </summary>
[ExcludeFromCodeCoverage]
      public TdCreateTableStart Copy(Option<TdCreateTableAttributes>? attributes = null, bool? trace = null, Option<Miberia.AnsiSql.AST.SqlOrReplace>? orReplace = null, Option<Miberia.AnsiSql.AST.SqlTableScope>? tableScope = null, Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifNotExists = null, ICopyTrackerTokenSource trackerTokenSource = null)
      {
        TdCreateTableStart node = TdEmit.Instance.CreateCreateTableStart(this.Create, attributes.HasValue ? attributes.Value : this.Attributes, trace.HasValue ? (trace.Value ? (Option<TdKeyword>) (TdKeyword) Keyword.Trace : (Option<TdKeyword>) Option.Empty) : this.Trace, orReplace.HasValue ? orReplace.Value : this.OrReplace, tableScope.HasValue ? tableScope.Value : this.TableScope, this.Table, ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists);
        this.TrackCopy(node, trackerTokenSource);
        return node;
      }
/// <summary>
/// Applies the replacer context to all seven members in slot order and rebuilds the node through
/// TdEmit. The node is rebuilt even when no member changes.
/// </summary>
[ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
      {
        return TdEmit.Instance.CreateCreateTableStart(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Create), ctx.Apply<TdCreateTableAttributes>(this.Attributes), ctx.Apply<TdKeyword>(this.Trace), ctx.Apply<Miberia.AnsiSql.AST.SqlOrReplace>(this.OrReplace), ctx.Apply<Miberia.AnsiSql.AST.SqlTableScope>(this.TableScope), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Table), ctx.Apply<Miberia.AnsiSql.AST.SqlIfNotExists>(this.IfNotExists));
      }
/// <summary>
/// Links this node to the dialect's language services rather than the ANSI ones.
/// </summary>
[ExcludeFromCodeCoverage]
      public override Zenletia.Common.AST.LanguageServices Services
      {
        get
        {
          return TdLanguageServices.Instance;
        }
      }
      /// <summary>
      /// Copies the dialect's init token into the static field before any instance is created.
      /// </summary>
      static TdCreateTableStart()
      {
        TdCreateTableStart.InitToken = TdLanguageServices.InitToken;
      }
    /// <summary>
    /// Supplies error nodes and builders for the generic factory API. The two CreateErrorNode
    /// overloads map to the location-only and text constructors.
    /// </summary>
    [ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<TdCreateTableStart, TdCreateTableStart.Builder>
      {
        protected override TdCreateTableStart CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
          return new TdCreateTableStart(ref location);
        }
        protected override TdCreateTableStart CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
          return new TdCreateTableStart(text);
        }
        public override TdCreateTableStart.Builder CreateBuilder(TdCreateTableStart node)
        {
          return new TdCreateTableStart.Builder(node);
        }
      }
    /// <summary>
    /// Exported through MEF as a serializer delegate so the serialization system can find it
    /// without a direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCreateTableStart>
      {
        /// <summary>
        /// Identifies this node type in serialized data. It must stay the same for data already
        /// written to remain readable.
        /// </summary>
        public override long Key
        {
          get
          {
            return TdCreateTableStart.uniqueKey;
          }
        }
        // Added: the first commit's serializer lacks WriteChildren; it writes in the order CreateObject reads.
        protected override void WriteChildren(TdCreateTableStart node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
          // Required keywords are written with ctx.Write and optional ones through
          // Option.Serialize. CreateObject reads them back in the same seven-step order, so
          // reordering either method corrupts reading.
          ctx.Write(node.Create);
          node.Attributes.Serialize(ctx);
          node.Trace.Serialize(ctx);
          node.OrReplace.Serialize(ctx);
          node.TableScope.Serialize(ctx);
          ctx.Write(node.Table);
          node.IfNotExists.Serialize(ctx);
        }
        /// <summary>
        /// Reads the members in write order and calls the unvalidated protected constructor, so a
        /// null keyword in the stream does not throw here.
        /// </summary>
        protected override TdCreateTableStart CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
          return new TdCreateTableStart((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), Zenletia.Common.AST.Option<TdCreateTableAttributes>.Read(ctx), Zenletia.Common.AST.Option<TdKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrReplace>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableScope>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), 0);
        }
      }
    [ExcludeFromCodeCoverage]
      public partial class Builder : Zenletia.Common.AST.CompoundBuilder<TdCreateTableStart>
      {
        /// <summary>
        /// Each Member holds either a value or a nested builder for that child. BuildImpl prefers
        /// the nested builder's result when one is set.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<TdCreateTableAttributes> attributes;
        /// <summary>
        /// Three states: null leaves the Trace keyword as it is (or absent for a new node), true
        /// adds it, and false removes it.
        /// </summary>
        private bool? trace;
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlOrReplace> orReplace;
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlTableScope> tableScope;
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists;
        // Added: the first commit's builder lacks its constructor; it loads the origin's members like the
        // other builders of this part (Trace stays null, which keeps the origin's keyword).
        public Builder(TdCreateTableStart origin = null) : base(origin)
        {
          // Only optional members that are present on the origin are loaded. Absent ones stay
          // unset in the builder.
          if (origin != null)
          {
            if (origin.Attributes.HasValue)
              this.attributes.Value = origin.Attributes.Value;
            if (origin.OrReplace.HasValue)
              this.orReplace.Value = origin.OrReplace.Value;
            if (origin.TableScope.HasValue)
              this.tableScope.Value = origin.TableScope.Value;
            if (origin.IfNotExists.HasValue)
              this.ifNotExists.Value = origin.IfNotExists.Value;
          }
        }
        /// <summary>
        /// Same type id as the node's AstType.
        /// </summary>
        public override int TypeId
        {
          get
          {
            return TdConstants.CreateTableStart;
          }
        }
        public TdCreateTableAttributes Attributes
        {
          get
          {
            return this.attributes.Value;
          }
          // SetValue receives this builder along with the value. SetAttributesBuilder passes the
          // builder the same way.
          set
          {
            this.attributes.SetValue(value, this);
          }
        }
        /// <summary>
        /// Returns a builder for the Attributes child made through the given factory. GetBuilder
        /// receives the field by ref and so works on the builder's own member.
        /// </summary>
        public TBuilder GetAttributesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : TdCreateTableAttributes
        {
          return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<TdCreateTableAttributes, TNode, TBuilder>(factory, ref this.attributes);
        }
        /// <summary>
        /// Puts a nested builder in place of a plain value. BuildImpl will call its Build when this
        /// builder is built.
        /// </summary>
        public void SetAttributesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdCreateTableAttributes
        {
          this.attributes.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdCreateTableAttributes>) builder, this);
        }
        /// <summary>
        /// The proxy reaches the field through a ref-returning accessor, so writes through it
        /// change this builder's own member.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<TdCreateTableAttributes> GetAttributesSlot()
        {
          return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdCreateTableStart.Builder, TdCreateTableAttributes>(this, (TdCreateTableStart.Builder builder) => ref builder.attributes);
        }
        public bool? Trace
        {
          get
          {
            return this.trace;
          }
          // Trace is a plain bool? rather than a Member, so the setter marks the builder as
          // modified itself.
          set
          {
            this.trace = value;
            this.SetModified();
          }
        }
        /// <summary>
        /// The remaining optional members follow the same value, nested-builder and slot pattern as
        /// Attributes.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlOrReplace OrReplace
        {
          get
          {
            return this.orReplace.Value;
          }
          set
          {
            this.orReplace.SetValue(value, this);
          }
        }
        public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : Miberia.AnsiSql.AST.SqlOrReplace
        {
          return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlOrReplace, TNode, TBuilder>(factory, ref this.orReplace);
        }
        public void SetOrReplaceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlOrReplace
        {
          this.orReplace.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlOrReplace>) builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlOrReplace> GetOrReplaceSlot()
        {
          return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdCreateTableStart.Builder, Miberia.AnsiSql.AST.SqlOrReplace>(this, (TdCreateTableStart.Builder builder) => ref builder.orReplace);
        }
        public Miberia.AnsiSql.AST.SqlTableScope TableScope
        {
          get
          {
            return this.tableScope.Value;
          }
          set
          {
            this.tableScope.SetValue(value, this);
          }
        }
        public TBuilder GetTableScopeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : Miberia.AnsiSql.AST.SqlTableScope
        {
          return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlTableScope, TNode, TBuilder>(factory, ref this.tableScope);
        }
        public void SetTableScopeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlTableScope
        {
          this.tableScope.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlTableScope>) builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlTableScope> GetTableScopeSlot()
        {
          return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdCreateTableStart.Builder, Miberia.AnsiSql.AST.SqlTableScope>(this, (TdCreateTableStart.Builder builder) => ref builder.tableScope);
        }
        public Miberia.AnsiSql.AST.SqlIfNotExists IfNotExists
        {
          get
          {
            return this.ifNotExists.Value;
          }
          set
          {
            this.ifNotExists.SetValue(value, (BaseBuilder) this);
          }
        }
        public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
        {
          return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifNotExists);
        }
        public void SetIfNotExistsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
        {
          this.ifNotExists.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>) builder, (BaseBuilder) this);
        }
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfNotExistsSlot()
        {
          return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdCreateTableStart.Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, (Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlIfNotExists, TdCreateTableStart.Builder>) ((TdCreateTableStart.Builder builder) => ref builder.ifNotExists));
        }
        /// <summary>
        /// Each member uses its nested builder's Build result if one is set, otherwise the stored
        /// value. With an origin, the node is copied with every Option supplied explicitly; trace
        /// is passed as-is, so null keeps the origin's Trace, and Create and Table come from the
        /// origin.
        /// </summary>
        protected override TdCreateTableStart BuildImpl()
        {
          if ((object) this.Origin != null)
            return this.Origin.Copy(new Option<TdCreateTableAttributes>?(Option.New<TdCreateTableAttributes>(((Zenletia.Common.AST.IBuilder<TdCreateTableAttributes>) this.attributes.Builder)?.Build() ?? this.attributes.Value)), this.trace, new Option<Miberia.AnsiSql.AST.SqlOrReplace>?(Option.New<Miberia.AnsiSql.AST.SqlOrReplace>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlOrReplace>) this.orReplace.Builder)?.Build() ?? this.orReplace.Value)), new Option<Miberia.AnsiSql.AST.SqlTableScope>?(Option.New<Miberia.AnsiSql.AST.SqlTableScope>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlTableScope>) this.tableScope.Builder)?.Build() ?? this.tableScope.Value)), new Option<Miberia.AnsiSql.AST.SqlIfNotExists>?(Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>) this.ifNotExists.Builder)?.Build() ?? this.ifNotExists.Value)), this.CopyTrackerToken);
          // Without an origin, the node is made from the builder's members plus its comments. An
          // ArgumentNullException from that call is turned into the builder's missing-member
          // exception.
          try
          {
            return TdEmit.Instance.CreateTableStart(((Zenletia.Common.AST.IBuilder<TdCreateTableAttributes>) this.attributes.Builder)?.Build() ?? this.attributes.Value, this.trace, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlOrReplace>) this.orReplace.Builder)?.Build() ?? this.orReplace.Value, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlTableScope>) this.tableScope.Builder)?.Build() ?? this.tableScope.Value, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>) this.ifNotExists.Builder)?.Build() ?? this.ifNotExists.Value, this.Comments);
          }
          catch (ArgumentNullException ex)
          {
            throw this.GetMissingMemberException(ex);
          }
        }
      }
    }
  }
}
