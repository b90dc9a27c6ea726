/*
 * Defines the node for a segment attributes clause, whose single child slot holds a sequence of
 * clauses. The internal constructors reject a null sequence but accept an empty one. Copy and
 * Replace build new nodes through OraEmit. The Serializer writes the sequence and reads it back
 * into the filler constructor. The Builder lets callers either replace the whole sequence or edit
 * it through a sequence builder created on demand, and that builder's result takes precedence at
 * build time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region --- [OraSegmentAttributesClause AST node class] ---

	/// <summary>
	///  Oracle Segment Attributes Clause.  
	/// </summary>
	public class OraSegmentAttributesClause : OraClause

	{
		 /// <summary>
		 /// Gets items node.
		 /// </summary>
		 public readonly Sequence<SqlClause> Items;

		 public const string NodeName = "SegmentAttributesClause";

		 private static NodeFactory factory;

		 /// <summary>
		 /// Value returned by Serializer.Key, identifying this node type to the serializer.
		 /// </summary>
		 private const long uniqueKey = 639276723778390665L;

		 /// <summary>
		 /// Creates new instance of OraSegmentAttributesClause.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 internal OraSegmentAttributesClause(Sequence<SqlClause> items) : 
			 this(MemberValidation(items) ? items : default, __filler: 0)
		 {}

		 /// <summary>
		 /// Returns true or throws an ArgumentNullException naming Items. An empty sequence passes
		 /// the check.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 private static bool MemberValidation(Sequence<SqlClause> items)
		 {
			var paramName = items == null ? "Items" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "OraSegmentAttributesClause must not contain null members.");
			return true;
		 }

		 /// <summary>
		 /// The int parameter only separates this overload from the validating internal one; no
		 /// null check runs here.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributesClause(Sequence<SqlClause> items, int __filler) : base(0)
		 {
			Items = items;
		 }


		 /// <summary>
		 /// Creates new instance of OraSegmentAttributesClause.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 internal OraSegmentAttributesClause(Sequence<SqlClause> items, ref LocationInfo locationInfo) : 
			 this(ref locationInfo, MemberValidation(items) ? items : default)
		 {}


		 /// <summary>
		 /// Builds a non-error node at the given location. The false flag distinguishes it from the
		 /// error constructors, which pass true.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributesClause(ref LocationInfo locationInfo, Sequence<SqlClause> items) : base(ref locationInfo, false)
		 {
			Items = items;
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected internal OraSegmentAttributesClause(Sequence<PlainAtom> text) : base(text)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected internal OraSegmentAttributesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributesClause(PlainAtom node) : base(node)
		 {
		 }

		#region [Compound interface implementation]

		[ExcludeFromCodeCoverage]
		 protected override int AstType
		 {
			 get
			 {
				return OraConstants.SegmentAttributesClause;
			 }
		 }

		/// <summary>
		/// The whole sequence occupies slot 0, and Items.Fill writes it into the slot. Any other
		/// index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected override int GetSlot(int index, ref Slot slot)
		 {
			 if (index == 0)
				 return Items.Fill(ref slot);

			 throw new ArgumentException("Index out of bounds");
		 }

		[ExcludeFromCodeCoverage]
		 protected override int SlotCount
		 {
			 get
			 {
				 return 1;
			 }
		 }
		 #endregion


		 /// <summary>
		 /// Gets factory object for current node
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 public static Factory<OraSegmentAttributesClause, OraSegmentAttributesClause.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null items argument keeps the current Items, so Copy() with no arguments duplicates
		/// the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		 public OraSegmentAttributesClause Copy(Sequence<SqlClause> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		 {
			 var copy = OraEmit.Instance.CreateSegmentAttributesClause(items ?? Items);
			 base.TrackCopy(copy, trackerTokenSource);
			 return copy;

		 }

		 /// <summary>
		 /// Applies the context to the whole sequence and wraps the result in a new node.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected override Compound Replace(ReplacerContext ctx)
		 {
			 return OraEmit.Instance.CreateSegmentAttributesClause(ctx.Apply(Items));
		 }

		 /// <summary>
		 /// Produces error nodes, which have no Items, and builders seeded from an existing node.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 private class NodeFactory : Factory<OraSegmentAttributesClause, OraSegmentAttributesClause.Builder>
		 {
			 protected override OraSegmentAttributesClause CreateErrorNode(ref LocationInfo location)
			 {
				 return new OraSegmentAttributesClause(ref location);
			 }

			 protected override OraSegmentAttributesClause CreateErrorNode(Sequence<PlainAtom> text)
			 {
				 return new OraSegmentAttributesClause(text);
			 }

			 public override OraSegmentAttributesClause.Builder CreateBuilder(OraSegmentAttributesClause node)
			 {
				 return new OraSegmentAttributesClause.Builder(node);
			 }
		 }

		 [ExcludeFromCodeCoverage]
		 [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		 internal class Serializer : Compound.CompoundSerializer<OraSegmentAttributesClause>
		 {
			 public override long Key => uniqueKey;

			 protected override void WriteChildren(OraSegmentAttributesClause node, SerializerContext ctx)
			 {
				 node.Items.Serialize(ctx);
			 }

			 /// <summary>
			 /// Reads back the sequence written by WriteChildren and passes it to the filler
			 /// constructor.
			 /// </summary>
			 protected override OraSegmentAttributesClause CreateObject(SerializerContext ctx)
			 {
				 return new OraSegmentAttributesClause(Sequence<SqlClause>.Read(ctx),
					 0
				 );
			 }
		 }

		 /// <summary>
		 /// Builder for node class OraSegmentAttributesClause
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 public class Builder : CompoundBuilder<OraSegmentAttributesClause>
		 {
			 public Builder(OraSegmentAttributesClause origin = default) : base(origin)
			 {
				if (origin != null)
				{
					this.items = origin.Items;
				}
			 }

			 public override int TypeId
			 {
				 get
				 {
					 return OraConstants.SegmentAttributesClause;
				 }
			 }

			 /// <summary>
			 /// Holds the sequence set directly or taken from the origin. The field below stays
			 /// null until ItemsBuilder is first read.
			 /// </summary>
			 private Sequence<SqlClause> items;
			 private SequenceBuilder<SqlClause> itemsBuilder;
			 public SequenceBuilder<SqlClause> ItemsBuilder
			 {
				 get
				 {
					 // The first read seeds a sequence builder with the current items. Later reads
					 // return the same builder, so edits accumulate.
					 return this.itemsBuilder ?? (this.itemsBuilder = CreateSequenceBuilder(items));
				 }
			 }
			 public Sequence<SqlClause> Items 
			 {
				 get
				 {
					 return this.items;
				 }
				 set
				 {
					// Setting Items discards any sequence builder. Edits made through an earlier
					// ItemsBuilder are therefore dropped, and the new sequence is used.
					this.items = value;
					SetModified();
					this.itemsBuilder = null;
				 }
			 }

			 /// <summary>
			 /// If ItemsBuilder was ever read, its built sequence is used; otherwise the items
			 /// field is used. With an origin, the result goes through Copy, where a null sequence
			 /// keeps the origin's Items. Without an origin, an ArgumentNullException from OraEmit
			 /// is rethrown as the builder's missing-member exception.
			 /// </summary>
			 protected override OraSegmentAttributesClause BuildImpl()
			 {
				 if (this.Origin != null)
					return this.Origin.Copy(itemsBuilder?.Build() ?? items, CopyTrackerToken);

				 try
				 {
					 return OraEmit.Instance.SegmentAttributesClause(itemsBuilder?.Build() ?? items);
				 }
				 catch (ArgumentNullException ex)
				 {
					 throw this.GetMissingMemberException(ex);
				 }
			 }
		 }



	}

	#endregion

}
