/*
 * Models an ACCESSIBLE BY ( accessor, ... ) clause as an immutable syntax node with five children:
 * two keywords, two parentheses and a comma-separated accessor sequence. Public construction paths
 * run MemberValidation before any field is set. Protected constructors assign fields directly, and
 * the serializer uses one of them to rebuild nodes. GetSlot, WriteChildren and CreateObject all
 * walk the children in the same source order. The nested Builder edits only the accessor sequence
 * and produces a new node through Copy when it has an origin, or through OraEmit otherwise.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// PlAccessibleByClause: 
/// Syntactic category: accessibleByClause
/// Syntax:
///       ACCESSIBLE BY LEFT_PAREN accessor (COMMA accessor)* RIGHT_PAREN 
/// Returns a Compound
/// </summary>
public class OraPlAccessibleByClause : OraPlPropertyClause{
   public const string NodeName = "PlAccessibleByClause";

    #region Node Implementation for OraPlAccessibleByClause
    /// <summary>
    /// Validates first, then hands off to the __filler overload. MemberValidation either throws or
    /// returns true, so the ternary always forwards accessible.
    /// </summary>
    [ExcludeFromCodeCoverage]
   internal OraPlAccessibleByClause(OraKeyword accessible, SqlKeyword by, SqlPunctuator lpar, Sequence<OraPlAccessor, SqlComma> accessor, SqlPunctuator rpar)
      : this(MemberValidation(accessible, by, lpar, accessor, rpar)? accessible : null, by, lpar, accessor, rpar, 0)
   { }

    [ExcludeFromCodeCoverage]
   static bool MemberValidation(OraKeyword accessible, SqlKeyword by, SqlPunctuator lpar, Sequence<OraPlAccessor, SqlComma> accessor, SqlPunctuator rpar)
   {
        // Reports only the first null member, checked in source order. For example, if both by and
        // rpar are null, the exception names "By".
        string missingName = accessible == null? "Accessible":
            by == null? "By":
            lpar == null? "Lpar":
            accessor == null? "Accessor":
            rpar == null? "Rpar": null;
        if(missingName != null)
            throw new ArgumentNullException(missingName, $"{nameof(OraPlAccessibleByClause)} must not contain null members.");
      return true;
   }

    /// <summary>
    /// The unused __filler argument keeps this signature apart from the validating constructor. It
    /// assigns the fields without any null checks and is what Serializer.CreateObject calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
   protected OraPlAccessibleByClause(OraKeyword accessible, SqlKeyword by, SqlPunctuator lpar, Sequence<OraPlAccessor, SqlComma> accessor, SqlPunctuator rpar, int __filler)
      : base(0)
   {
      Accessible = accessible;
      By = by;
      Lpar = lpar;
      Accessor = accessor;
      Rpar = rpar;
   }

    /// <summary>
    /// Same validation as the plain constructor, but the node also carries source location info.
    /// </summary>
    [ExcludeFromCodeCoverage]
   internal OraPlAccessibleByClause(OraKeyword accessible, SqlKeyword by, SqlPunctuator lpar, Sequence<OraPlAccessor, SqlComma> accessor, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(accessible, by, lpar, accessor, rpar)? accessible : null, by, lpar, accessor, rpar)
   { }

    [ExcludeFromCodeCoverage]
   protected OraPlAccessibleByClause(ref LocationInfo locationInfo, OraKeyword accessible, SqlKeyword by, SqlPunctuator lpar, Sequence<OraPlAccessor, SqlComma> accessor, SqlPunctuator rpar)
      : base(ref locationInfo, false)
   {
      Accessible = accessible;
      By = by;
      Lpar = lpar;
      Accessor = accessor;
      Rpar = rpar;
   }

    [ExcludeFromCodeCoverage]
   protected OraPlAccessibleByClause(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
   { }

    /// <summary>
    /// Error-node constructor that keeps the raw text. NodeFactory.CreateErrorNode(text) uses it,
    /// and no members are assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlAccessibleByClause(Sequence<PlainAtom> text)
      : base(text: text)
   { }

    /// <summary>
    /// Error-node constructor that keeps only a location. isError is fixed to true, and all member
    /// fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlAccessibleByClause(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
   { }

    [ExcludeFromCodeCoverage]
    protected OraPlAccessibleByClause(PlainAtom node)
      : base(node: node)
   { }

    [ExcludeFromCodeCoverage]
   protected override int AstType => OraConstants.PlAccessibleByClause;
   public readonly OraKeyword Accessible;
   public readonly SqlKeyword By;
   public readonly SqlPunctuator Lpar;
   public readonly Sequence<OraPlAccessor, SqlComma> Accessor;
   public readonly SqlPunctuator Rpar;

    [ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      // Slot indexes follow source order, and the count must stay equal to SlotCount (5). The
      // accessor sequence fills its slot through its own Fill rather than slot.Fill.
      switch(index)
      {
         case 0: return slot.Fill(Accessible);
         case 1: return slot.Fill(By);
         case 2: return slot.Fill(Lpar);
         case 3: return Accessor.Fill(ref slot);
         case 4: return slot.Fill(Rpar);
         default: throw new ArgumentException("Index out of bounds");
      }
   }

    [ExcludeFromCodeCoverage]
   protected override int SlotCount => 5;

    /// <summary>
    /// The NodeFactory is created on first access and then cached in the static factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
   public new static Factory<OraPlAccessibleByClause, OraPlAccessibleByClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Only the accessor sequence can be replaced, and passing null keeps the current one. The
    /// keywords and parentheses are always reused from this node. TrackCopy then records the new
    /// node against the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
   public new OraPlAccessibleByClause Copy(Sequence<OraPlAccessor, SqlComma> accessor = null, ICopyTrackerTokenSource trackerTokenSource = null)
   {
      var retNode = OraEmit.Instance.CreatePlAccessibleByClause(Accessible, By, Lpar, accessor ?? Accessor, Rpar);
      TrackCopy(retNode, trackerTokenSource);
      return retNode;
   }

    [ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx) 
   {
      // Each child is passed through the replacer context before the node is rebuilt, so a
      // replacement anywhere below is reflected in the new node.
      return OraEmit.Instance.CreatePlAccessibleByClause(ctx.Apply<OraKeyword>(Accessible), ctx.Apply<SqlKeyword>(By), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraPlAccessor, SqlComma>(Accessor), ctx.Apply<SqlPunctuator>(Rpar));
   }

    [ExcludeFromCodeCoverage]
   class NodeFactory : Factory<OraPlAccessibleByClause, OraPlAccessibleByClause.Builder>
   {
      protected override OraPlAccessibleByClause CreateErrorNode(ref LocationInfo location)
      {
         return new OraPlAccessibleByClause(ref location);
      }
      
      protected override OraPlAccessibleByClause CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new OraPlAccessibleByClause(text);
      }
      
      public override Builder CreateBuilder(OraPlAccessibleByClause node)
      {
         return new Builder(node);
      }
   }

    [ExcludeFromCodeCoverage]
   [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
   internal class Serializer : Compound.CompoundSerializer<OraPlAccessibleByClause>
   {
      /// <summary>
      /// The serializer is matched to this node type by the uniqueKey constant.
      /// </summary>
      public override long Key { get { return OraPlAccessibleByClause.uniqueKey; } }
      protected override void WriteChildren(OraPlAccessibleByClause node, SerializerContext ctx)
      {
         // The write order must mirror the read order in CreateObject, or deserialization will
         // cast the wrong child.
         ctx.Write(node.Accessible);
         ctx.Write(node.By);
         ctx.Write(node.Lpar);
         SequenceExt.Serialize(node.Accessor, ctx);
         ctx.Write(node.Rpar);
      }
      protected override OraPlAccessibleByClause CreateObject(SerializerContext ctx)
      {
         return new OraPlAccessibleByClause((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<OraPlAccessor, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
      }
   }

    [ExcludeFromCodeCoverage]
   public new class Builder : CompoundBuilder<OraPlAccessibleByClause>
   {
   /// <summary>
   /// The builder holds either a plain accessor sequence or a lazily created SequenceBuilder seeded
   /// from it. A pending builder takes precedence when building.
   /// </summary>
   Sequence<OraPlAccessor, SqlComma> accessor;
   SequenceBuilder<OraPlAccessor, SqlComma> accessorBuilder;

      public Builder(OraPlAccessibleByClause origin = null) 
         : base(origin)
      {
         if (origin != null)
         {
            accessor = origin.Accessor;
         }
      }
      
      public override int TypeId { get { return OraConstants.PlAccessibleByClause; } }
      public SequenceBuilder<OraPlAccessor, SqlComma> AccessorBuilder { get { return accessorBuilder ?? ( accessorBuilder = CreateSequenceBuilder(accessor) ); } }
      /// <summary>
      /// Assigning a sequence drops any pending accessorBuilder, so edits made through the old
      /// builder no longer win over the new value in BuildImpl.
      /// </summary>
      public Sequence<OraPlAccessor, SqlComma> Accessor { get { return accessor; } set { accessor = value;this.SetModified(); accessorBuilder = null;} }
      protected override OraPlAccessibleByClause BuildImpl()
      {
         // With an origin, the keywords and parentheses come from that node and only the accessor
         // can differ.
         if (Origin != null)
            return Origin.Copy(accessor: accessorBuilder?.Build() ?? accessor, trackerTokenSource: CopyTrackerToken);

         try
         {
            // Without an origin, only the accessor and the builder's comments are supplied. An
            // ArgumentNullException raised here, such as for a missing accessor, is converted by
            // GetMissingMemberException.
            return OraEmit.Instance.PlAccessibleByClause(accessor: accessorBuilder?.Build() ?? accessor, comments: Comments);
         }
         catch(ArgumentNullException ex)
         {
            throw GetMissingMemberException(ex);
         }
      }
   }
   
   static NodeFactory factory;
   const long uniqueKey = 639276723780441638;
    #endregion
}
