/*
 * Defines the syntax tree node for a physical attribute written as a type keyword followed by a
 * numeric literal, with two child slots, Type and Number. The internal constructors validate both
 * members before chaining to a protected constructor that stores them. Error nodes come from the
 * location-only or text constructors and carry no members. Copy and Replace build new nodes
 * through OraEmit instead of changing this one. The nested Builder collects edits and produces a
 * fresh node, and Serializer writes and reads the two children in a fixed order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region --- [OraPhysicalAttributeWithType AST node class] ---

	/// <summary>
	///  Represents a physical attribute given by a type keyword and a number.
	/// </summary>
	public class OraPhysicalAttributeWithType : OraPhysicalAttributesItem

	{
		 /// <summary>
		 /// Gets type node.
		 /// </summary>
		 public readonly OraPhysicalAttributeTypeKeyword Type;
		 /// <summary>
		 /// Gets number node.
		 /// </summary>
		 public readonly SqlLiteral Number;

		 public const string NodeName = "PhysicalAttributeWithType";

		 private static NodeFactory factory;

		 /// <summary>
		 /// Value returned by Serializer.Key, identifying this node type to the serializer.
		 /// </summary>
		 private const long uniqueKey = 639276723778389298L;

		 /// <summary>
		 /// Creates new instance of OraPhysicalAttributeWithType.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 internal OraPhysicalAttributeWithType(OraPhysicalAttributeTypeKeyword type, SqlLiteral number) : 
			 this(MemberValidation(type, number) ? type : default, number, __filler: 0)
		 {}

		 /// <summary>
		 /// Either returns true or throws, naming the first null member (Type is checked before
		 /// Number). The internal constructors call it inside their this(...) chaining, so the
		 /// check runs before any field is set. Because it never returns false, the default branch
		 /// of their conditional is never taken.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 private static bool MemberValidation(OraPhysicalAttributeTypeKeyword type, SqlLiteral number)
		 {
			var paramName = type == null ? "Type" : number == null ? "Number" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "OraPhysicalAttributeWithType must not contain null members.");
			return true;
		 }

		 /// <summary>
		 /// The int parameter only gives this constructor a different signature from the internal
		 /// (type, number) one. It stores the members without checking them.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected OraPhysicalAttributeWithType(OraPhysicalAttributeTypeKeyword type, SqlLiteral number, int __filler) : base(0)
		 {
			Type = type;
			Number = number;
		 }


		 /// <summary>
		 /// Creates new instance of OraPhysicalAttributeWithType.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 internal OraPhysicalAttributeWithType(OraPhysicalAttributeTypeKeyword type, SqlLiteral number, ref LocationInfo locationInfo) : 
			 this(ref locationInfo, MemberValidation(type, number) ? type : default, number)
		 {}


		 /// <summary>
		 /// Builds a non-error node at the given location. The false passed to the base marks it as
		 /// valid, unlike the location-only constructor below, which passes true.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected OraPhysicalAttributeWithType(ref LocationInfo locationInfo, OraPhysicalAttributeTypeKeyword type, SqlLiteral number) : base(ref locationInfo, false)
		 {
			Type = type;
			Number = number;
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraPhysicalAttributeWithType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected internal OraPhysicalAttributeWithType(Sequence<PlainAtom> text) : base(text)
		 {
		 }

		 /// <summary>
		 /// Error node used by NodeFactory. It is flagged as an error and leaves Type and Number
		 /// unset.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected internal OraPhysicalAttributeWithType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraPhysicalAttributeWithType(PlainAtom node) : base(node)
		 {
		 }

		#region [Compound interface implementation]

		[ExcludeFromCodeCoverage]
		 protected override int AstType
		 {
			 get
			 {
				return OraConstants.PhysicalAttributeWithType;
			 }
		 }

		/// <summary>
		/// Maps child index 0 to Type and index 1 to Number. Any other index throws, so callers
		/// must stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected override int GetSlot(int index, ref Slot slot)
		 {
			 if (index == 0)
				 return slot.Fill(Type);
			 if (index == 1)
				 return slot.Fill(Number);

			 throw new ArgumentException("Index out of bounds");
		 }

		/// <summary>
		/// Must equal the number of indexes that GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected override int SlotCount
		 {
			 get
			 {
				 return 2;
			 }
		 }
		 #endregion


		 /// <summary>
		 /// Gets factory object for current node
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 public static Factory<OraPhysicalAttributeWithType, OraPhysicalAttributeWithType.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps this node's current member, so Copy() with no arguments yields an
		/// equivalent new node. For example, Copy(number: n) keeps Type and replaces only Number.
		/// The new node is registered through TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		 public OraPhysicalAttributeWithType Copy(OraPhysicalAttributeTypeKeyword type = null, SqlLiteral number = null, ICopyTrackerTokenSource trackerTokenSource = null)
		 {
			 var copy = OraEmit.Instance.CreatePhysicalAttributeWithType(type == null ? Type : type, number == null ? Number : number);
			 base.TrackCopy(copy, trackerTokenSource);
			 return copy;

		 }

		 /// <summary>
		 /// Passes each child through the context in slot order and assembles a new node from the
		 /// results.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected override Compound Replace(ReplacerContext ctx)
		 {
			 return OraEmit.Instance.CreatePhysicalAttributeWithType
			 ( 
				 ctx.Apply(Type), 
				 ctx.Apply(Number)
			 );
		 }

		 /// <summary>
		 /// Produces error nodes, which have no members, and builders seeded from an existing node.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 private class NodeFactory : Factory<OraPhysicalAttributeWithType, OraPhysicalAttributeWithType.Builder>
		 {
			 protected override OraPhysicalAttributeWithType CreateErrorNode(ref LocationInfo location)
			 {
				 return new OraPhysicalAttributeWithType(ref location);
			 }

			 protected override OraPhysicalAttributeWithType CreateErrorNode(Sequence<PlainAtom> text)
			 {
				 return new OraPhysicalAttributeWithType(text);
			 }

			 public override OraPhysicalAttributeWithType.Builder CreateBuilder(OraPhysicalAttributeWithType node)
			 {
				 return new OraPhysicalAttributeWithType.Builder(node);
			 }
		 }

		 /// <summary>
		 /// Exported through MEF as an ISerializerDelegate, so it is found by composition rather
		 /// than by explicit registration.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		 internal class Serializer : Compound.CompoundSerializer<OraPhysicalAttributeWithType>
		 {
			 public override long Key => uniqueKey;

			 protected override void WriteChildren(OraPhysicalAttributeWithType node, SerializerContext ctx)
			 {
				 ctx.Write(node.Type);
				 ctx.Write(node.Number);
			 }

			 /// <summary>
			 /// Reads the children in the same order WriteChildren wrote them, Type then Number,
			 /// and passes them to the filler constructor. Changing one order without the other
			 /// would cast the wrong value.
			 /// </summary>
			 protected override OraPhysicalAttributeWithType CreateObject(SerializerContext ctx)
			 {
				 return new OraPhysicalAttributeWithType(
					 (OraPhysicalAttributeTypeKeyword) ctx.Read(),
					 (SqlLiteral) ctx.Read(),
					 0
				 );
			 }
		 }

		 /// <summary>
		 /// Builder for node class OraPhysicalAttributeWithType
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 public class Builder : CompoundBuilder<OraPhysicalAttributeWithType>
		 {
			 /// <summary>
			 /// With an origin, the builder starts from the origin's members, so fields the caller
			 /// does not touch carry over into the built node.
			 /// </summary>
			 public Builder(OraPhysicalAttributeWithType origin = default) : base(origin)
			 {
				if (origin != null)
				{
					this.type = origin.Type;
					this.number = origin.Number;
				}
			 }

			 public override int TypeId
			 {
				 get
				 {
					 return OraConstants.PhysicalAttributeWithType;
				 }
			 }

			 private OraPhysicalAttributeTypeKeyword type;
			 public OraPhysicalAttributeTypeKeyword Type 
			 {
				 get
				 {
					 return this.type;
				 }
				 set
				 {
					// Null is rejected only when there is no origin. With an origin, a null field
					// makes Copy keep the origin's member.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Type value can't be null.");
					this.type = value;
					SetModified();
				 }
			 }

			 private SqlLiteral number;
			 public SqlLiteral Number 
			 {
				 get
				 {
					 return this.number;
				 }
				 set
				 {
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Number value can't be null.");
					this.number = value;
					SetModified();
				 }
			 }

			 /// <summary>
			 /// With an origin, the node comes from Copy, so fields left null keep the origin's
			 /// values. Without one, OraEmit creates the node, and any ArgumentNullException it
			 /// throws is rethrown as the builder's missing-member exception.
			 /// </summary>
			 protected override OraPhysicalAttributeWithType BuildImpl()
			 {
				 if (this.Origin != null)
					return this.Origin.Copy(type, number, CopyTrackerToken);

				 try
				 {
					 return OraEmit.Instance.PhysicalAttributeWithType(type, number);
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
