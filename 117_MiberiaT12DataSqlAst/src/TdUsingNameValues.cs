/*
 * Models a node made of a USING keyword followed by a sequence of TdUsingSpec children, with
 * read-only fields set only by constructors. The internal constructors reject null members before
 * chaining to protected constructors that only assign, while Copy, Replace and the Builder all
 * create new nodes through TdEmit.Instance. Tree walkers read children through GetSlot in slot
 * order, and the nested Serializer writes and reads them in that same order, so the three must
 * stay aligned. NodeFactory makes error nodes from a location or raw text, and it makes builders.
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

/// <summary>
/// Represents the TdUsingNameValues node in the AST.
/// </summary>
public partial class TdUsingNameValues: SqlExpr, IT12DataAst
{
   public readonly SqlKeyword Using;
   public readonly Sequence<TdUsingSpec> UsingSpecs;
   public const string NodeName = "UsingNameValues";
   /// <summary>
   /// Assigned once by the static constructor from TdLanguageServices.InitToken, and read by every
   /// instance constructor.
   /// </summary>
   private static readonly Nil InitToken;
   private static TdUsingNameValues.NodeFactory? factory;
   /// <summary>
   /// Returned by Serializer.Key to identify this node type in serialized data.
   /// </summary>
   private const long uniqueKey = 639276723624326762L;

   protected override Precedence Precedence => Precedence.Primary;

   [ExcludeFromCodeCoverage]
   internal TdUsingNameValues(SqlKeyword @using, Sequence<TdUsingSpec> usingSpecs): this(MemberValidation(@using, usingSpecs)? @using: null!, usingSpecs, 0) { }

   /// <summary>
   /// Checks members in declaration order and names only the first null one.
   /// </summary>
   [ExcludeFromCodeCoverage]
   static private bool MemberValidation(SqlKeyword @using, Sequence<TdUsingSpec> usingSpecs)
   {
      // Example: if both Using and UsingSpecs are null, memberName becomes "Using" and the
      // exception names only that member.
      string memberName = null! == @using? "Using": null! == usingSpecs? "UsingSpecs": null!;
      if( null! != memberName )
      	throw new ArgumentNullException(memberName, "TdUsingNameValues must not contain null members.");

      return true;
   }

   /// <summary>
   /// Assigns members without validation. The unused int parameter only separates this overload
   /// from the validating one, and the serializer passes 0 to reach it.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected TdUsingNameValues(SqlKeyword @using, Sequence<TdUsingSpec> usingSpecs, int __filler): base(0)
   {
		_ = InitToken;
      Using = @using;
      UsingSpecs = usingSpecs;
   }

   /// <summary>
   /// Applies the same null checks as the two-argument constructor, but keeps the source location
   /// by chaining to the protected location overload with isError false.
   /// </summary>
   [ExcludeFromCodeCoverage]
   internal TdUsingNameValues(SqlKeyword @using, Sequence<TdUsingSpec> usingSpecs, ref LocationInfo locationInfo):
      this(
      	ref locationInfo,
      	MemberValidation(@using, usingSpecs)? @using: null!,
      	usingSpecs
   ) { }
   [ExcludeFromCodeCoverage]
   protected TdUsingNameValues(ref LocationInfo locationInfo, SqlKeyword @using, Sequence<TdUsingSpec> usingSpecs):
      base(ref locationInfo, false)
   {
		_ = InitToken;
      Using = @using;
      UsingSpecs = usingSpecs;
   }

   [ExcludeFromCodeCoverage]
   protected TdUsingNameValues(ref LocationInfo locationInfo, bool isError):
      base(ref locationInfo, isError)
   { _ = InitToken;}

   /// <summary>
   /// Builds an error node from unparsed text. NodeFactory uses this overload and the location
   /// overload when it creates error nodes.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal TdUsingNameValues(Sequence<PlainAtom> text): base(text)
   { _ = InitToken;}

   /// <summary>
   /// Error-node constructors leave Using and UsingSpecs unassigned. This overload passes isError
   /// true to the base.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal TdUsingNameValues(ref LocationInfo locationInfo): base(ref locationInfo, true)
   { _ = InitToken;}

   [ExcludeFromCodeCoverage]
   protected TdUsingNameValues(PlainAtom node): base(node)
   { _ = InitToken;}

   [ExcludeFromCodeCoverage]
   protected override int AstType => TdConstants.UsingNameValues;

   /// <summary>
   /// Index 0 returns Using and index 1 returns UsingSpecs. Any other index throws, which matches a
   /// SlotCount of 2.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      switch(index)
      {
         case 0:
            return slot.Fill(Using);
         case 1:
            return UsingSpecs.Fill(ref slot);
         default:
            throw new ArgumentException("Index out of bounds");
      }
   }

   [ExcludeFromCodeCoverage]
   protected override int SlotCount => 2;

   /// <summary>
   /// Created on first access and cached in the static factory field.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public static new Zenletia.Common.AST.Factory<TdUsingNameValues, Builder> Factory => factory ?? (factory = new NodeFactory());

   /// <summary>
   /// Only UsingSpecs can be swapped. A null argument keeps the current sequence, and Using is
   /// always reused. TrackCopy links the result to the tracker token source.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public TdUsingNameValues Copy(Sequence<TdUsingSpec>? usingSpecs = null, ICopyTrackerTokenSource? trackerTokenSource = null)
   {
      var result = TdEmit.Instance.CreateUsingNameValues(Using, usingSpecs ?? UsingSpecs);
      TrackCopy(result, trackerTokenSource);
      return result;
   }
   /// <summary>
   /// Rebuilds the node from each child after the replacer context has been applied to it.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected override Compound Replace( ReplacerContext ctx)
   {
      return TdEmit.Instance.CreateUsingNameValues(ctx.Apply(Using), ctx.Apply(UsingSpecs));
   }
   [ExcludeFromCodeCoverage]
   public override LanguageServices Services => TdLanguageServices.Instance;

   static TdUsingNameValues()
   {
      InitToken = TdLanguageServices.InitToken;
   }

   [ExcludeFromCodeCoverage]
   new partial class NodeFactory: Zenletia.Common.AST.Factory<TdUsingNameValues, Builder>
   {
      protected override TdUsingNameValues CreateErrorNode(ref LocationInfo location)
      {
         return new TdUsingNameValues(ref location);
      }

      protected override TdUsingNameValues CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new TdUsingNameValues(text);
      }

      public override Builder CreateBuilder(TdUsingNameValues node)
      {
         return new Builder(node);
      }
   }

   [ExcludeFromCodeCoverage]
   [Export(typeof (ISerializerDelegate))]
   internal new partial class Serializer: CompoundSerializer<TdUsingNameValues>
   {
      public override long Key => TdUsingNameValues.uniqueKey;

      /// <summary>
      /// Write order must match the read order in CreateObject: Using first, then UsingSpecs.
      /// </summary>
      protected override void WriteChildren(TdUsingNameValues node, SerializerContext ctx)
      {
         ctx.Write(node.Using);
         node.UsingSpecs.Serialize(ctx);
      }

      protected override TdUsingNameValues CreateObject(SerializerContext ctx)
      {
         // Uses the unvalidated constructor, so deserialized members are not null-checked here.
         return new TdUsingNameValues((SqlKeyword) ctx.Read(), Sequence<TdUsingSpec>.Read(ctx), 0);
      }
   }

   [ExcludeFromCodeCoverage]
   public new partial class Builder: CompoundBuilder<TdUsingNameValues>
   {
      Sequence<TdUsingSpec>? usingSpecs;
      SequenceBuilder<TdUsingSpec>? usingSpecsBuilder;

      /// <summary>
      /// Seeding from an origin makes BuildImpl copy that node instead of creating a new one.
      /// </summary>
      public Builder(TdUsingNameValues? origin = null): base(origin)
      {
         if( null != origin )
         {
            usingSpecs = origin.UsingSpecs;
         }
      }

      public override int TypeId => TdConstants.UsingNameValues;

      /// <summary>
      /// Created lazily from the current usingSpecs. Once it exists, BuildImpl prefers its output
      /// over the raw sequence.
      /// </summary>
      public SequenceBuilder<TdUsingSpec> UsingSpecsBuilder => usingSpecsBuilder ?? (usingSpecsBuilder = CreateSequenceBuilder(usingSpecs));

      public Sequence<TdUsingSpec>? UsingSpecs
      {
         get => usingSpecs;
         set
         {
            usingSpecs = value;
            SetModified();
            // Dropping the builder makes the newly set sequence take precedence over earlier
            // builder edits.
            usingSpecsBuilder = null;
         }
      }

      /// <summary>
      /// With an origin, copies it using the edited specs. Without one, creates a fresh node and
      /// turns a null-member ArgumentNullException into the base's missing-member exception.
      /// </summary>
      protected override TdUsingNameValues BuildImpl()
      {
         if( null != Origin )
         	return Origin.Copy(usingSpecsBuilder?.Build() ?? usingSpecs, CopyTrackerToken);

         try
         {
            return TdEmit.Instance.UsingNameValues(usingSpecsBuilder?.Build() ?? usingSpecs!, Comments);
         }
         catch(ArgumentNullException e)
         { throw GetMissingMemberException(e); }
      }
   }
}
