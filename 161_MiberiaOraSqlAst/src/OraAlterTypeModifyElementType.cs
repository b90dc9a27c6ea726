// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// MODIFY ELEMENT TYPE datatype [dependent handling] of ALTER TYPE (collection types).
	/// </summary>
	public class OraAlterTypeModifyElementType : OraCompound, Miberia.AnsiSql.AST.ISqlAlterStatementAction
	{
		/// <summary>
		/// Modify, Element and Type hold the three keywords of the clause in source order, and
		/// ElementType holds the new element data type. MemberValidation requires all four to be
		/// non-null.
		/// </summary>
		public readonly SqlKeyword Modify;
		public readonly SqlKeyword Element;
		public readonly SqlKeyword Type;
		public readonly SqlDataType ElementType;
		/// <summary>
		/// The optional trailing clause. Option is used with a nullable parameter in Copy, so it is
		/// a value type, and MemberValidation does not check it.
		/// </summary>
		public readonly Option<OraAlterTypeDependentHandling> DependentHandling;

		public new const string NodeName = "AlterTypeModifyElementType";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639359536700939793L;

		/// <summary>
		/// Validating constructor: MemberValidation runs inside the chained argument list, so a
		/// null member throws before any field is assigned. On success the ternary just passes
		/// modify through to the __filler overload, which stores all five values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeModifyElementType(SqlKeyword modify, SqlKeyword element, SqlKeyword type, SqlDataType elementType, Option<OraAlterTypeDependentHandling> dependentHandling) : this(MemberValidation(modify, element, type, elementType, dependentHandling) ? modify : default(SqlKeyword), element, type, elementType, dependentHandling, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword modify, SqlKeyword element, SqlKeyword type, SqlDataType elementType, Option<OraAlterTypeDependentHandling> dependentHandling)
		{
			// Members are tested in declaration order and only the first null one is reported. For
			// example, with modify set but element and type both null, the exception names
			// Element.
			string missingMember =
				modify == null ? "Modify" :
				element == null ? "Element" :
				type == null ? "Type" :
				elementType == null ? "ElementType" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraAlterTypeModifyElementType must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler argument only separates this non-validating overload from the
		/// validating one. The serializer calls it directly, so deserialized nodes skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeModifyElementType(SqlKeyword modify, SqlKeyword element, SqlKeyword type, SqlDataType elementType, Option<OraAlterTypeDependentHandling> dependentHandling, int __filler) : base(0)
		{
			Modify = modify;
			Element = element;
			Type = type;
			ElementType = elementType;
			DependentHandling = dependentHandling;
		}

		/// <summary>
		/// Same validation as the first constructor, but the node also keeps the source location
		/// passed by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeModifyElementType(SqlKeyword modify, SqlKeyword element, SqlKeyword type, SqlDataType elementType, Option<OraAlterTypeDependentHandling> dependentHandling, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(modify, element, type, elementType, dependentHandling) ? modify : default(SqlKeyword), element, type, elementType, dependentHandling)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeModifyElementType(ref LocationInfo locationInfo, SqlKeyword modify, SqlKeyword element, SqlKeyword type, SqlDataType elementType, Option<OraAlterTypeDependentHandling> dependentHandling) : base(ref locationInfo, false)
		{
			Modify = modify;
			Element = element;
			Type = type;
			ElementType = elementType;
			DependentHandling = dependentHandling;
		}

		/// <summary>
		/// This constructor and the next three take no member values and leave every member field
		/// at its default. NodeFactory builds its error nodes from the text-only and location-only
		/// ones.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeModifyElementType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeModifyElementType(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeModifyElementType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeModifyElementType(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AlterTypeModifyElementType;

		/// <summary>
		/// Exposes the children by index in source order. Index 4 lets the Option fill the slot
		/// itself, since the clause may be absent. The cases must stay in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Modify);
				case 1: return slot.Fill(Element);
				case 2: return slot.Fill(Type);
				case 3: return slot.Fill(ElementType);
				case 4: return DependentHandling.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterTypeModifyElementType, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps this node's value, and the three keywords are always taken from
		/// this node. The new node is made through OraEmit rather than a constructor, and TrackCopy
		/// then ties it to this node using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterTypeModifyElementType Copy(SqlDataType elementType = null, Option<OraAlterTypeDependentHandling>? dependentHandling = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAlterTypeModifyElementType copy = OraEmit.Instance.CreateAlterTypeModifyElementType(Modify, Element, Type, elementType ?? ElementType, dependentHandling ?? DependentHandling);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with ctx.Apply run on each child, including the optional clause, and
		/// passes the results to OraEmit in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateAlterTypeModifyElementType(ctx.Apply(Modify), ctx.Apply(Element), ctx.Apply(Type), ctx.Apply(ElementType), ctx.Apply(DependentHandling));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterTypeModifyElementType, Builder>
		{
			protected override OraAlterTypeModifyElementType CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterTypeModifyElementType(ref location);
			}

			protected override OraAlterTypeModifyElementType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterTypeModifyElementType(text);
			}

			public override Builder CreateBuilder(OraAlterTypeModifyElementType node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterTypeModifyElementType>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(OraAlterTypeModifyElementType node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Modify);
				ctx.Write<SqlKeyword>(node.Element);
				ctx.Write<SqlKeyword>(node.Type);
				ctx.Write<SqlDataType>(node.ElementType);
				node.DependentHandling.Serialize(ctx);
			}

			protected override OraAlterTypeModifyElementType CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four ctx.Read calls consume the
				// values in the order WriteChildren wrote them, and Option.Read comes last.
				return new OraAlterTypeModifyElementType((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), Option<OraAlterTypeDependentHandling>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterTypeModifyElementType>
		{
			private SqlKeyword modify;
			private SqlKeyword element;
			private SqlKeyword type;
			private SqlDataType elementType;
			private Option<OraAlterTypeDependentHandling> dependentHandling;

			/// <summary>
			/// Starting from an existing node copies its members, so the properties report them
			/// before any change. With no origin, every field starts null or default.
			/// </summary>
			public Builder(OraAlterTypeModifyElementType origin = null) : base(origin)
			{
				if (origin != null)
				{
					modify = origin.Modify;
					element = origin.Element;
					type = origin.Type;
					elementType = origin.ElementType;
					dependentHandling = origin.DependentHandling;
				}
			}

			public override int TypeId => OraConstants.AlterTypeModifyElementType;

			/// <summary>
			/// Each setter here and below first calls CheckReadOnly, then stores the value and
			/// marks the builder changed with SetModified.
			/// </summary>
			public SqlKeyword Modify
			{
				get => modify;
				set
				{
					CheckReadOnly();
					modify = value;
					SetModified();
				}
			}

			public SqlKeyword Element
			{
				get => element;
				set
				{
					CheckReadOnly();
					element = value;
					SetModified();
				}
			}

			public SqlKeyword Type
			{
				get => type;
				set
				{
					CheckReadOnly();
					type = value;
					SetModified();
				}
			}

			public SqlDataType ElementType
			{
				get => elementType;
				set
				{
					CheckReadOnly();
					elementType = value;
					SetModified();
				}
			}

			public Option<OraAlterTypeDependentHandling> DependentHandling
			{
				get => dependentHandling;
				set
				{
					CheckReadOnly();
					dependentHandling = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Origin.Copy under this builder's
			/// CopyTrackerToken. Otherwise it is created fresh through OraEmit, and an
			/// ArgumentNullException raised during creation is replaced by the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override OraAlterTypeModifyElementType BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(elementType, dependentHandling, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CreateAlterTypeModifyElementType(modify, element, type, elementType, dependentHandling);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
