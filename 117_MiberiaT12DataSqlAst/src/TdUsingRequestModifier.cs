/*
 * Models a request modifier statement: a USING keyword, an optional parenthesis pair around
 * comma-separated column elements, and a semicolon-separated sequence of statements. Fields are
 * read-only and set only by constructors. The validating internal constructors require Using,
 * ColumnElements and StatementRequest to be non-null, while the two parentheses may be empty
 * Options. Copy, Replace and the Builder create new nodes through TdEmit.Instance, and GetSlot
 * exposes the five children to tree walkers. The nested Serializer writes and reads those children
 * in the same fixed order, and NodeFactory makes error nodes and builders.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using ScriptAST = SnowFlake.Common.Script.Ast;
using SnowFlake.Common.Script.Ast;


/// <summary>
/// Represents the TdUsingRequestModifier node in the AST.
/// </summary>
public partial class TdUsingRequestModifier: SqlStat, ISqlTopLevelStatement
{
   public readonly SqlKeyword Using;
   /// <summary>
   /// Empty when there is no opening parenthesis. Copy and the Builder handle it only as present or
   /// absent, not as a specific token.
   /// </summary>
   public readonly Option<SqlPunctuator> Lpar;
   public readonly Sequence<TdUsingRequestModifierColumn,SqlComma> ColumnElements;
   public readonly Option<SqlPunctuator> Rpar;
   public readonly Sequence<ISqlStatement,SqlSemiColon> StatementRequest;
   public const string NodeName = "UsingRequestModifier";
   private static readonly Nil InitToken;
   private static TdUsingRequestModifier.NodeFactory? factory;
   /// <summary>
   /// Returned by Serializer.Key to identify this node type in serialized data.
   /// </summary>
   private const long uniqueKey = 639276723624328182L;

   /// <summary>
   /// MemberValidation runs in the argument list, so nulls are rejected before any field is
   /// assigned. It either throws or returns true.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal TdUsingRequestModifier(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<TdUsingRequestModifierColumn,SqlComma> columnElements, Option<SqlPunctuator> rpar, Sequence<ISqlStatement,SqlSemiColon> statementRequest): this(MemberValidation(@using, columnElements, statementRequest)? @using: null!, lpar, columnElements, rpar, statementRequest, 0) { }

   /// <summary>
   /// Only the three required members are checked; Lpar and Rpar are not.
   /// </summary>
   [ExcludeFromCodeCoverage]
   static private bool MemberValidation(SqlKeyword @using, Sequence<TdUsingRequestModifierColumn,SqlComma> columnElements, Sequence<ISqlStatement,SqlSemiColon> statementRequest)
   {
      // Reports the first null member in declaration order. For example, with ColumnElements and
      // StatementRequest both null, the exception names ColumnElements.
      string memberName = null! == @using? "Using": null! == columnElements? "ColumnElements": null! == statementRequest? "StatementRequest": null!;
      if( null! != memberName )
      	throw new ArgumentNullException(memberName, "TdUsingRequestModifier must not contain null members.");

      return true;
   }

   /// <summary>
   /// Assigns members without validation. The unused int parameter only separates this overload
   /// from the validating one, and the serializer passes 0 to reach it.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected TdUsingRequestModifier(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<TdUsingRequestModifierColumn,SqlComma> columnElements, Option<SqlPunctuator> rpar, Sequence<ISqlStatement,SqlSemiColon> statementRequest, int __filler): base(0)
   {
		_ = InitToken;
      Using = @using;
      Lpar = lpar;
      ColumnElements = columnElements;
      Rpar = rpar;
      StatementRequest = statementRequest;
   }

   /// <summary>
   /// Applies the same null checks as the five-argument constructor, but keeps the source location
   /// by chaining to the protected location overload with isError false.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal TdUsingRequestModifier(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<TdUsingRequestModifierColumn,SqlComma> columnElements, Option<SqlPunctuator> rpar, Sequence<ISqlStatement,SqlSemiColon> statementRequest, ref LocationInfo locationInfo):
      this(
      	ref locationInfo,
      	MemberValidation(@using, columnElements, statementRequest)? @using: null!,
      	lpar,
      	columnElements,
      	rpar,
      	statementRequest
   ) { }
   [ExcludeFromCodeCoverage]
   protected TdUsingRequestModifier(ref LocationInfo locationInfo, SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<TdUsingRequestModifierColumn,SqlComma> columnElements, Option<SqlPunctuator> rpar, Sequence<ISqlStatement,SqlSemiColon> statementRequest):
      base(ref locationInfo, false)
   {
		_ = InitToken;
      Using = @using;
      Lpar = lpar;
      ColumnElements = columnElements;
      Rpar = rpar;
      StatementRequest = statementRequest;
   }

   [ExcludeFromCodeCoverage]
   protected TdUsingRequestModifier(ref LocationInfo locationInfo, bool isError):
      base(ref locationInfo, isError)
   { _ = InitToken;}

   [ExcludeFromCodeCoverage]
   protected internal TdUsingRequestModifier(Sequence<PlainAtom> text): base(text)
   { _ = InitToken;}

   /// <summary>
   /// Error-node constructors leave every member unassigned. This overload passes isError true to
   /// the base and is used by NodeFactory.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal TdUsingRequestModifier(ref LocationInfo locationInfo): base(ref locationInfo, true)
   { _ = InitToken;}

   [ExcludeFromCodeCoverage]
   protected TdUsingRequestModifier(PlainAtom node): base(node)
   { _ = InitToken;}

   [ExcludeFromCodeCoverage]
   protected override int AstType => TdConstants.UsingRequestModifier;

   /// <summary>
   /// Indexes 0 to 4 return Using, Lpar, ColumnElements, Rpar and StatementRequest in source order.
   /// Any other index throws, which matches a SlotCount of 5.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      switch(index)
      {
         case 0:
            return slot.Fill(Using);
         case 1:
            return Lpar.Fill(ref slot);
         case 2:
            return ColumnElements.Fill(ref slot);
         case 3:
            return Rpar.Fill(ref slot);
         case 4:
            return StatementRequest.Fill(ref slot);
         default:
            throw new ArgumentException("Index out of bounds");
      }
   }

   [ExcludeFromCodeCoverage]
   protected override int SlotCount => 5;

   /// <summary>
   /// Created on first access and cached in the static factory field.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public static new Zenletia.Common.AST.Factory<TdUsingRequestModifier, Builder> Factory => factory ?? (factory = new NodeFactory());

   /// <summary>
   /// Parentheses are passed as bool? flags. Null keeps the current Lpar or Rpar, true inserts a
   /// new Punctuator.Lpar or Punctuator.Rpar, and false makes it empty. Null sequences keep the
   /// current ones, and Using is always reused.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public TdUsingRequestModifier Copy(bool? lpar = default, Sequence<TdUsingRequestModifierColumn,SqlComma>? columnElements = null, bool? rpar = default, Sequence<ISqlStatement,SqlSemiColon>? statementRequest = null, ICopyTrackerTokenSource? trackerTokenSource = null)
   {
      var result = TdEmit.Instance.CreateUsingRequestModifier(
      	Using
      	, lpar != null? lpar.Value? (Option<SqlPunctuator>)Punctuator.Lpar: (Option<SqlPunctuator>)Option.Empty: Lpar
      	, columnElements ?? ColumnElements
      	, rpar != null? rpar.Value? (Option<SqlPunctuator>)Punctuator.Rpar: (Option<SqlPunctuator>)Option.Empty: Rpar
      	, statementRequest ?? StatementRequest
      );
      TrackCopy(result, trackerTokenSource);
      return result;
   }
   [ExcludeFromCodeCoverage]
   protected override Compound Replace( ReplacerContext ctx)
   {
      // Rebuilds the node from all five children after the replacer context has been applied to
      // each one.
      return TdEmit.Instance.CreateUsingRequestModifier(ctx.Apply(Using), ctx.Apply(Lpar), ctx.Apply(ColumnElements), ctx.Apply(Rpar), ctx.Apply(StatementRequest));
   }
   [ExcludeFromCodeCoverage]
   public override LanguageServices Services => TdLanguageServices.Instance;

   static TdUsingRequestModifier()
   {
      InitToken = TdLanguageServices.InitToken;
   }

   [ExcludeFromCodeCoverage]
   new partial class NodeFactory: Zenletia.Common.AST.Factory<TdUsingRequestModifier, Builder>
   {
      protected override TdUsingRequestModifier CreateErrorNode(ref LocationInfo location)
      {
         return new TdUsingRequestModifier(ref location);
      }

      protected override TdUsingRequestModifier CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new TdUsingRequestModifier(text);
      }

      public override Builder CreateBuilder(TdUsingRequestModifier node)
      {
         return new Builder(node);
      }
   }

   [ExcludeFromCodeCoverage]
   [Export(typeof (ISerializerDelegate))]
   internal new partial class Serializer: CompoundSerializer<TdUsingRequestModifier>
   {
      public override long Key => TdUsingRequestModifier.uniqueKey;

      /// <summary>
      /// Write order must match CreateObject's read order: Using, Lpar, ColumnElements, Rpar,
      /// StatementRequest.
      /// </summary>
      protected override void WriteChildren(TdUsingRequestModifier node, SerializerContext ctx)
      {
         ctx.Write(node.Using);
         node.Lpar.Serialize(ctx);
         node.ColumnElements.Serialize(ctx);
         node.Rpar.Serialize(ctx);
         node.StatementRequest.Serialize(ctx);
      }

      protected override TdUsingRequestModifier CreateObject(SerializerContext ctx)
      {
         // Uses the unvalidated constructor, so deserialized members are not null-checked here.
         return new TdUsingRequestModifier((SqlKeyword) ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<TdUsingRequestModifierColumn,SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<ISqlStatement,SqlSemiColon>.Read(ctx), 0);
      }
   }

   [ExcludeFromCodeCoverage]
   public new partial class Builder: CompoundBuilder<TdUsingRequestModifier>
   {
      bool? lpar;
      Sequence<TdUsingRequestModifierColumn,SqlComma>? columnElements;
      SequenceBuilder<TdUsingRequestModifierColumn,SqlComma>? columnElementsBuilder;
      bool? rpar;
      Sequence<ISqlStatement,SqlSemiColon>? statementRequest;
      SequenceBuilder<ISqlStatement,SqlSemiColon>? statementRequestBuilder;

      public Builder(TdUsingRequestModifier? origin = null): base(origin)
      {
         if( null != origin )
         {
            // Only a present parenthesis is recorded, as true. An absent one leaves the flag null,
            // and Copy then keeps the origin's empty Option.
            if( origin.Lpar.HasValue )
            	this.lpar = origin.Lpar.HasValue;
            columnElements = origin.ColumnElements;
            if( origin.Rpar.HasValue )
            	this.rpar = origin.Rpar.HasValue;
            statementRequest = origin.StatementRequest;
         }
      }

      public override int TypeId => TdConstants.UsingRequestModifier;

      /// <summary>
      /// True or false forces the parenthesis on or off when building. Null keeps the origin's
      /// value, or is passed through unchanged to TdEmit when there is no origin.
      /// </summary>
      public bool? Lpar
      {
         get => lpar;
         set
         {
            lpar = value;
            SetModified();
         }
      }

      /// <summary>
      /// Created lazily from the current columnElements. Once it exists, BuildImpl prefers its
      /// output.
      /// </summary>
      public SequenceBuilder<TdUsingRequestModifierColumn,SqlComma> ColumnElementsBuilder => columnElementsBuilder ?? (columnElementsBuilder = CreateSequenceBuilder(columnElements));

      public Sequence<TdUsingRequestModifierColumn,SqlComma>? ColumnElements
      {
         get => columnElements;
         set
         {
            columnElements = value;
            SetModified();
            // Dropping the builder makes the newly set sequence take precedence over earlier
            // builder edits.
            columnElementsBuilder = null;
         }
      }

      public bool? Rpar
      {
         get => rpar;
         set
         {
            rpar = value;
            SetModified();
         }
      }

      /// <summary>
      /// Created lazily from the current statementRequest. Once it exists, BuildImpl prefers its
      /// output.
      /// </summary>
      public SequenceBuilder<ISqlStatement,SqlSemiColon> StatementRequestBuilder => statementRequestBuilder ?? (statementRequestBuilder = CreateSequenceBuilder(statementRequest));

      public Sequence<ISqlStatement,SqlSemiColon>? StatementRequest
      {
         get => statementRequest;
         set
         {
            statementRequest = value;
            SetModified();
            // Clearing the builder keeps a later build from ignoring the sequence just set.
            statementRequestBuilder = null;
         }
      }

      /// <summary>
      /// With an origin, copies it using the parenthesis flags and the edited sequences, taking
      /// builder output first. Without one, creates a fresh node.
      /// </summary>
      protected override TdUsingRequestModifier BuildImpl()
      {
         if( null != Origin )
         	return Origin.Copy(lpar, columnElementsBuilder?.Build() ?? columnElements, rpar, statementRequestBuilder?.Build() ?? statementRequest, CopyTrackerToken);

         try
         {
            // A missing required sequence surfaces as ArgumentNullException, which is rethrown as
            // the base's missing-member exception.
            return TdEmit.Instance.UsingRequestModifier(lpar, columnElementsBuilder?.Build() ?? columnElements!, rpar, statementRequestBuilder?.Build() ?? statementRequest!, Comments);
         }
         catch(ArgumentNullException e)
         { throw GetMissingMemberException(e); }
      }
   }
}
