/*
 * Represents one parsed ALTER TABLE action of the form FROM TIME ZONE = [sign] quoted string [,
 * control] [, WITH/WITHOUT TIME ZONE] as an immutable syntax node with ten children. The required
 * tokens are checked for null, stored in readonly fields, and exposed by index through GetSlot.
 * The same fixed child order is used by the serializer, Copy and Replace, so a child added or
 * moved must change in all of them together. A nested Builder collects new values and builds
 * through Copy when it was seeded from an existing node, or through the TdEmit emitter when it was
 * not.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

public class TdAlterTableFromTimeZone : SqlAlterTableAction, IT12DataAst
{
   /// <summary>
   /// From, Time, Zone, Equal and QuoteString are required and are null-checked by the validating
   /// constructors; the Option fields stay empty when the optional part is absent from the source.
   /// </summary>
   public readonly SqlKeyword From;
   public readonly SqlKeyword Time;
   public readonly SqlKeyword Zone;
   public readonly SqlOperator Equal;
   public readonly Option<SqlSign> Sign;
   public readonly SqlLiteralExpr QuoteString;
   public readonly Option<SqlPunctuator> Comma;
   public readonly Option<TdTimeDateWZControl> TimeDateWZ;
   public readonly Option<SqlPunctuator> Comma2;
   public readonly Option<SqlWithWithoutTimeZone> WithTimeZone;

   public const string NodeName = "AlterTableFromTimeZone";

   /// <summary>
   /// Runs MemberValidation before delegating, so a null required member throws before any field is
   /// assigned; the ternary always yields from, because the validator only returns true.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal TdAlterTableFromTimeZone(SqlKeyword from, SqlKeyword time, SqlKeyword zone, SqlOperator equal, Option<SqlSign> sign, SqlLiteralExpr quoteString, Option<SqlPunctuator> comma, Option<TdTimeDateWZControl> timeDateWZ, Option<SqlPunctuator> comma2, Option<SqlWithWithoutTimeZone> withTimeZone)
      : this(MemberValidation(from, time, zone, equal, quoteString) ? from : default, time, zone, equal, sign, quoteString, comma, timeDateWZ, comma2, withTimeZone, 0)
   {
   }
   [ExcludeFromCodeCoverage]
   static bool MemberValidation(SqlKeyword from, SqlKeyword time, SqlKeyword zone, SqlOperator equal, SqlLiteralExpr quoteString)
   {
      // The chain reports only the first null in order From, Time, Zone, Equal, QuoteString; if
      // time and equal are both null, the exception names Time.
      var name = from == null ? nameof (From) : time == null ? nameof (Time) : zone == null ? nameof (Zone) : equal == null ? nameof (Equal) : quoteString == null ? nameof (QuoteString) : null;
      if (name != null)
         throw new ArgumentNullException(name, "TdAlterTableFromTimeZone must not contain null members.");
      return true;
   }
   /// <summary>
   /// The unused __filler parameter only gives this overload a different signature from the
   /// internal validating one; it skips validation, so the serializer's CreateObject, which calls
   /// it with 0, passes stored children through unchecked.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected TdAlterTableFromTimeZone(SqlKeyword from, SqlKeyword time, SqlKeyword zone, SqlOperator equal, Option<SqlSign> sign, SqlLiteralExpr quoteString, Option<SqlPunctuator> comma, Option<TdTimeDateWZControl> timeDateWZ, Option<SqlPunctuator> comma2, Option<SqlWithWithoutTimeZone> withTimeZone, int __filler)
      : base(0)
   {
      // Reading the static field makes sure its initializer, which reads
      // TdLanguageServices.InitToken, has run before any node of this type is populated.
      _ = InitToken;
      this.From = from;
      this.Time = time;
      this.Zone = zone;
      this.Equal = equal;
      this.Sign = sign;
      this.QuoteString = quoteString;
      this.Comma = comma;
      this.TimeDateWZ = timeDateWZ;
      this.Comma2 = comma2;
      this.WithTimeZone = withTimeZone;
   }
   /// <summary>
   /// Same null checks as the first constructor, but the node also carries the given source
   /// location.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal TdAlterTableFromTimeZone(SqlKeyword from, SqlKeyword time, SqlKeyword zone, SqlOperator equal, Option<SqlSign> sign, SqlLiteralExpr quoteString, Option<SqlPunctuator> comma, Option<TdTimeDateWZControl> timeDateWZ, Option<SqlPunctuator> comma2, Option<SqlWithWithoutTimeZone> withTimeZone, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(from, time, zone, equal, quoteString) ? from : default, time, zone, equal, sign, quoteString, comma, timeDateWZ, comma2, withTimeZone)
   {
   }
   [ExcludeFromCodeCoverage]
   protected TdAlterTableFromTimeZone(ref LocationInfo locationInfo, SqlKeyword from, SqlKeyword time, SqlKeyword zone, SqlOperator equal, Option<SqlSign> sign, SqlLiteralExpr quoteString, Option<SqlPunctuator> comma, Option<TdTimeDateWZControl> timeDateWZ, Option<SqlPunctuator> comma2, Option<SqlWithWithoutTimeZone> withTimeZone)
      : base(ref locationInfo, false)
   {
      _ = InitToken;
      this.From = from;
      this.Time = time;
      this.Zone = zone;
      this.Equal = equal;
      this.Sign = sign;
      this.QuoteString = quoteString;
      this.Comma = comma;
      this.TimeDateWZ = timeDateWZ;
      this.Comma2 = comma2;
      this.WithTimeZone = withTimeZone;
   }
   /// <summary>
   /// Passes isError through to the base, so the caller decides whether this location-only node
   /// counts as an error node.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected TdAlterTableFromTimeZone(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
   {
      _ = InitToken;
   }
   [ExcludeFromCodeCoverage]
   protected internal TdAlterTableFromTimeZone(Sequence<PlainAtom> text)
      : base(text)
   {
      _ = InitToken;
   }
   /// <summary>
   /// Always marks the node as an error (true); NodeFactory uses this overload and the text
   /// overload below to create error nodes for input that could not be parsed.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal TdAlterTableFromTimeZone(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
   {
      _ = InitToken;
   }
   [ExcludeFromCodeCoverage]
   protected TdAlterTableFromTimeZone(PlainAtom node)
      : base(node)
   {
      _ = InitToken;
   }

   [ExcludeFromCodeCoverage]
   protected override int AstType => TdConstants.AlterTableFromTimeZone;

   /// <summary>
   /// Maps child index 0..9 to the fields in source order; mandatory tokens fill the slot directly,
   /// while the Option fields fill through their own Fill, which handles the empty case.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      switch (index)
      {
         case 0: return slot.Fill(From);
         case 1: return slot.Fill(Time);
         case 2: return slot.Fill(Zone);
         case 3: return slot.Fill(Equal);
         case 4: return Sign.Fill(ref slot);
         case 5: return slot.Fill(QuoteString);
         case 6: return Comma.Fill(ref slot);
         case 7: return TimeDateWZ.Fill(ref slot);
         case 8: return Comma2.Fill(ref slot);
         case 9: return WithTimeZone.Fill(ref slot);
         // Any index outside 0..9, the range set by SlotCount, is rejected here.
         default: throw new ArgumentException("Index out of bounds");
      }
   }
   [ExcludeFromCodeCoverage]
   protected override int SlotCount => 10;

   /// <summary>
   /// The Export attribute lets MEF composition discover this serializer, and Key ties it to this
   /// node's uniqueKey.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   [ExcludeFromCodeCoverage]
   internal class Serializer : CompoundSerializer<TdAlterTableFromTimeZone>
   {
      public override long Key => TdAlterTableFromTimeZone.uniqueKey;
      /// <summary>
      /// Options go through their own Serialize so that empty ones are written too; CreateObject
      /// must read the ten children back in exactly this order, or values land in the wrong fields.
      /// </summary>
      protected override void WriteChildren(TdAlterTableFromTimeZone node, SerializerContext ctx)
      {
         ctx.Write(node.From);
         ctx.Write(node.Time);
         ctx.Write(node.Zone);
         ctx.Write(node.Equal);
         node.Sign.Serialize(ctx);
         ctx.Write(node.QuoteString);
         node.Comma.Serialize(ctx);
         node.TimeDateWZ.Serialize(ctx);
         node.Comma2.Serialize(ctx);
         node.WithTimeZone.Serialize(ctx);
      }
      protected override TdAlterTableFromTimeZone CreateObject(SerializerContext ctx)
         => new TdAlterTableFromTimeZone(
            (SqlKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlOperator)ctx.Read(),
            Option<SqlSign>.Read(ctx),
            (SqlLiteralExpr)ctx.Read(),
            Option<SqlPunctuator>.Read(ctx),
            Option<TdTimeDateWZControl>.Read(ctx),
            Option<SqlPunctuator>.Read(ctx),
            Option<SqlWithWithoutTimeZone>.Read(ctx),
            0
         );
   }

   static readonly Nil InitToken = TdLanguageServices.InitToken;

   /// <summary>
   /// Created on first access to Factory and then cached in this field.
   /// </summary>
   static NodeFactory factory;

   const long uniqueKey = 639276723623407863;

   [ExcludeFromCodeCoverage]
   public static Factory<TdAlterTableFromTimeZone, Builder> Factory => factory ?? (factory = new NodeFactory());

   [ExcludeFromCodeCoverage]
   class NodeFactory : Factory<TdAlterTableFromTimeZone, Builder>
   {
      protected override TdAlterTableFromTimeZone CreateErrorNode(ref LocationInfo location) => new TdAlterTableFromTimeZone(ref location);
      protected override TdAlterTableFromTimeZone CreateErrorNode(Sequence<PlainAtom> text) => new TdAlterTableFromTimeZone(text);
      public override Builder CreateBuilder(TdAlterTableFromTimeZone node) => new Builder(node);
   }

   /// <summary>
   /// From, Time, Zone and Equal are always carried over. For the other arguments, null keeps the
   /// current value, and the two comma flags are tri-state: for example, comma: true inserts a new
   /// comma punctuator, comma: false makes Comma empty, and comma omitted keeps it as it is.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public TdAlterTableFromTimeZone Copy(Option<SqlSign>? sign = null, SqlLiteralExpr quoteString = null, bool? comma = null, Option<TdTimeDateWZControl>? timeDateWZ = null, bool? comma2 = null, Option<SqlWithWithoutTimeZone>? withTimeZone = null, ICopyTrackerTokenSource trackerTokenSource = null)
   {
      var replacement = TdEmit.Instance.CreateAlterTableFromTimeZone(
         From,
         Time,
         Zone,
         Equal,
         sign.HasValue ? sign.Value : Sign,
         quoteString ?? QuoteString,
         comma.HasValue ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty) : Comma,
         timeDateWZ.HasValue ? timeDateWZ.Value : TimeDateWZ,
         comma2.HasValue ? (comma2.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty) : Comma2,
         withTimeZone.HasValue ? withTimeZone.Value : WithTimeZone
      );
      // Records the link between this node and its replacement, using the given token source or
      // none when null.
      TrackCopy(replacement, trackerTokenSource);
      return replacement;
   }
   /// <summary>
   /// Rebuilds the node through the emitter after passing each of the ten children, in slot order,
   /// through the replacer context.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx)
      => TdEmit.Instance.CreateAlterTableFromTimeZone(
            ctx.Apply(From),
            ctx.Apply(Time),
            ctx.Apply(Zone),
            ctx.Apply(Equal),
            ctx.Apply(Sign),
            ctx.Apply(QuoteString),
            ctx.Apply(Comma),
            ctx.Apply(TimeDateWZ),
            ctx.Apply(Comma2),
            ctx.Apply(WithTimeZone)
         );
   [ExcludeFromCodeCoverage]
   public override LanguageServices Services => TdLanguageServices.Instance;

   /// <summary>
   /// Holds only the members that can be changed after parsing; the four keyword and operator
   /// tokens are not stored and are never passed to the emitter from here.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public class Builder : CompoundBuilder<TdAlterTableFromTimeZone>
   {
      BaseBuilder.Member<SqlSign> sign;
      BaseBuilder.Member<SqlLiteralExpr> quoteString;
      bool? comma;
      BaseBuilder.Member<TdTimeDateWZControl> timeDateWZ;
      bool? comma2;
      BaseBuilder.Member<SqlWithWithoutTimeZone> withTimeZone;

      /// <summary>
      /// Copies the origin's optional members only when they are present. A present comma becomes
      /// true; an absent one leaves the flag null rather than false, so building from an origin
      /// keeps the comma state unless it is set explicitly.
      /// </summary>
      public Builder(TdAlterTableFromTimeZone origin = null)
         : base(origin)
      {
         if (origin != null)
         {
            if (origin.Sign.HasValue)
               this.sign.Value = origin.Sign.Value;
            this.quoteString.Value = origin.QuoteString;
            if (origin.Comma.HasValue)
               this.comma = origin.Comma.HasValue;
            if (origin.TimeDateWZ.HasValue)
               this.timeDateWZ.Value = origin.TimeDateWZ.Value;
            if (origin.Comma2.HasValue)
               this.comma2 = origin.Comma2.HasValue;
            if (origin.WithTimeZone.HasValue)
               this.withTimeZone.Value = origin.WithTimeZone.Value;
         }
      }
      public override int TypeId => TdConstants.AlterTableFromTimeZone;
      public SqlSign Sign { get => this.sign.Value; set => this.sign.SetValue(value, this); }
      public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSign where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlSign, TNode, TBuilder>(factory, ref this.sign);
      public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSign => this.sign.SetBuilder(builder, this);
      public MemberProxy<SqlSign> GetSignSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.sign);
      /// <summary>
      /// Rejects null at once, because QuoteString is a required member of the node.
      /// </summary>
      public SqlLiteralExpr QuoteString { get => this.quoteString.Value; set => this.quoteString.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(QuoteString)} value can't be null."), this); }
      public TBuilder GetQuoteStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.quoteString);
      public void SetQuoteStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr => this.quoteString.SetBuilder(builder, this);
      public MemberProxy<SqlLiteralExpr> GetQuoteStringSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.quoteString);
      /// <summary>
      /// The comma flags are plain tri-state bools, so the setter calls SetModified itself; null
      /// means keep the origin's comma, true adds one, false removes it.
      /// </summary>
      public bool? Comma { get => this.comma; set { this.comma = value; SetModified(); } }
      public TdTimeDateWZControl TimeDateWZ { get => this.timeDateWZ.Value; set => this.timeDateWZ.SetValue(value, this); }
      public TBuilder GetTimeDateWZBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeDateWZControl where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<TdTimeDateWZControl, TNode, TBuilder>(factory, ref this.timeDateWZ);
      public void SetTimeDateWZBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTimeDateWZControl => this.timeDateWZ.SetBuilder(builder, this);
      public MemberProxy<TdTimeDateWZControl> GetTimeDateWZSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.timeDateWZ);
      public bool? Comma2 { get => this.comma2; set { this.comma2 = value; SetModified(); } }
      public SqlWithWithoutTimeZone WithTimeZone { get => this.withTimeZone.Value; set => this.withTimeZone.SetValue(value, this); }
      public TBuilder GetWithTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithWithoutTimeZone where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlWithWithoutTimeZone, TNode, TBuilder>(factory, ref this.withTimeZone);
      public void SetWithTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithWithoutTimeZone => this.withTimeZone.SetBuilder(builder, this);
      public MemberProxy<SqlWithWithoutTimeZone> GetWithTimeZoneSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.withTimeZone);

      /// <summary>
      /// For each member, a nested builder's Build result takes precedence over the stored value.
      /// With an Origin, the result goes through Copy, which keeps the origin's keywords and tracks
      /// the copy with CopyTrackerToken.
      /// </summary>
      protected override TdAlterTableFromTimeZone BuildImpl()
      {
         if (Origin != null)
            return Origin.Copy(Option.New(((IBuilder<SqlSign>)sign.Builder)?.Build() ?? this.sign.Value), quoteString.GetValue(), comma, Option.New(((IBuilder<TdTimeDateWZControl>)timeDateWZ.Builder)?.Build() ?? this.timeDateWZ.Value), comma2, Option.New(((IBuilder<SqlWithWithoutTimeZone>)withTimeZone.Builder)?.Build() ?? this.withTimeZone.Value), CopyTrackerToken);
         try
         {
            // Without an origin, the emitter builds a fresh node from the stored members plus the
            // builder's Comments. A required member left unset, such as QuoteString, makes it
            // throw ArgumentNullException, which is turned into the builder's missing-member
            // exception.
            return TdEmit.Instance.AlterTableFromTimeZone(this.quoteString.GetValue(), ((IBuilder<SqlSign>)sign.Builder)?.Build() ?? this.sign.Value, comma, ((IBuilder<TdTimeDateWZControl>)timeDateWZ.Builder)?.Build() ?? this.timeDateWZ.Value, comma2, ((IBuilder<SqlWithWithoutTimeZone>)withTimeZone.Builder)?.Build() ?? this.withTimeZone.Value, Comments);
         }
         catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
   }
}
