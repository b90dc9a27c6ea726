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
	/// How ALTER TYPE ... CASCADE treats the data of dependent tables: INCLUDING TABLE DATA or CONVERT TO SUBSTITUTABLE.
	/// </summary>
	public class OraAlterTypeTableDataHandling : OraCompound
	{
		/// <summary>
		/// Holds one of the two alternatives. Choice is used with default and as a nullable
		/// parameter, so it is a value type and can never be null.
		/// </summary>
		public readonly Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> Handling;

		public new const string NodeName = "AlterTypeTableDataHandling";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639367377710997664L;

		/// <summary>
		/// Validating constructor: MemberValidation runs in the chained argument list before any
		/// field is set, then the __filler overload stores handling.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeTableDataHandling(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling) : this(MemberValidation(handling) ? handling : default(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable>), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling)
		{
			// The only member is a Choice value, which has no null to report. missingMember
			// therefore stays null, and the method returns true for every input.
			string missingMember =

				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraAlterTypeTableDataHandling must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Non-validating overload, selected by the unused __filler argument. The serializer calls
		/// it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeTableDataHandling(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling, int __filler) : base(0)
		{
			Handling = handling;
		}

		/// <summary>
		/// Validating variant that also records the source location passed by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeTableDataHandling(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(handling) ? handling : default(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable>))
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeTableDataHandling(ref LocationInfo locationInfo, Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling) : base(ref locationInfo, false)
		{
			Handling = handling;
		}

		/// <summary>
		/// This constructor and the next three set no member, leaving Handling at its default.
		/// NodeFactory creates error nodes from the text-only and location-only ones.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeTableDataHandling(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeTableDataHandling(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeTableDataHandling(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeTableDataHandling(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AlterTypeTableDataHandling;

		/// <summary>
		/// Slot 0 is the only child, and the Choice fills the slot itself. SlotCount must stay at 1
		/// to match this switch; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Handling.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterTypeTableDataHandling, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passing null keeps the current Handling; any other Choice value replaces it. The result
		/// is made through OraEmit and tied to this node by TrackCopy with the optional token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterTypeTableDataHandling Copy(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable>? handling = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAlterTypeTableDataHandling copy = OraEmit.Instance.CreateAlterTypeTableDataHandling(handling ?? Handling);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from ctx.Apply on its single child.
			return OraEmit.Instance.CreateAlterTypeTableDataHandling(ctx.Apply(Handling));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterTypeTableDataHandling, Builder>
		{
			protected override OraAlterTypeTableDataHandling CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterTypeTableDataHandling(ref location);
			}

			protected override OraAlterTypeTableDataHandling CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterTypeTableDataHandling(text);
			}

			public override Builder CreateBuilder(OraAlterTypeTableDataHandling node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterTypeTableDataHandling>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraAlterTypeTableDataHandling node, SerializerContext ctx)
			{
				// The Choice writes itself. CreateObject reads it back with Choice.Read and passes
				// it to the non-validating constructor.
				node.Handling.Serialize(ctx);
			}

			protected override OraAlterTypeTableDataHandling CreateObject(SerializerContext ctx)
			{
				return new OraAlterTypeTableDataHandling(Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterTypeTableDataHandling>
		{
			private Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling;

			/// <summary>
			/// Copies Handling from the origin when there is one; otherwise it starts at the Choice
			/// default.
			/// </summary>
			public Builder(OraAlterTypeTableDataHandling origin = null) : base(origin)
			{
				if (origin != null)
				{
					handling = origin.Handling;
				}
			}

			public override int TypeId => OraConstants.AlterTypeTableDataHandling;

			/// <summary>
			/// The setter calls CheckReadOnly before storing and records the change with
			/// SetModified.
			/// </summary>
			public Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> Handling
			{
				get => handling;
				set
				{
					CheckReadOnly();
					handling = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy under this builder's
			/// CopyTrackerToken. Otherwise it is made through OraEmit, and an ArgumentNullException
			/// raised during creation is replaced by the exception GetMissingMemberException
			/// returns.
			/// </summary>
			protected override OraAlterTypeTableDataHandling BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(handling, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CreateAlterTypeTableDataHandling(handling);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
