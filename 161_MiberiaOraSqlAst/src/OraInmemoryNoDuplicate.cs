/*
 * Represents the Oracle SQL syntax-tree node made of a No keyword followed by a Duplicate keyword.
 * The internal constructors check both members for null before storing them, while the Serializer
 * rebuilds nodes through the unchecked filler constructor. GetSlot exposes No at position 0 and
 * Duplicate at position 1, and the Serializer uses that same order. Copy, Replace and the Builder
 * all create new nodes through OraEmit instead of changing an existing one.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraInmemoryNoDuplicate: OraCompound
	{
        /// <summary>
        /// Slot 0. It is a SqlKeyword, while Duplicate is an OraKeyword, and the Serializer casts
        /// each to its own type.
        /// </summary>
        public readonly SqlKeyword No;
		public readonly OraKeyword Duplicate;
		
		public const string NodeName = "InmemoryNoDuplicate";
		
		/// <summary>
		/// Shared by all instances and created on the first read of Factory.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723778748942;

		/// <summary>
		/// Validation happens in the constructor-chaining arguments, so a null member throws before
		/// any field is written.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInmemoryNoDuplicate(
			SqlKeyword no,
			OraKeyword duplicate
		)
			: this (
				MemberValidation(
					no,
					duplicate
				) ? no : null,
				duplicate, 
				0
			)
		{ }
		
		/// <summary>
		/// Reports only the first null member, with No checked before Duplicate. With both null,
		/// the exception names "No".
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			SqlKeyword no,
			OraKeyword duplicate
			)
		{
			string aName = 
				no == null ? "No"
				: duplicate == null ? "Duplicate"
				: null;
				
			if (aName != null)
			{
				throw new ArgumentNullException(
					aName,
					"OraInmemoryNoDuplicate must not contain null members."
				);
			}
			return true;
		}
		
		/// <summary>
		/// Stores the members without checks. The int parameter only makes this overload distinct
		/// from the validating two-argument constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryNoDuplicate(
			SqlKeyword no,
			OraKeyword duplicate,
			int __filler
			)
			: base(0)
		{
			this.No = no;
			this.Duplicate = duplicate;
		}
		
		/// <summary>
		/// Validates like the two-argument constructor and keeps the source location, with isError
		/// false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInmemoryNoDuplicate(
			SqlKeyword no,
			OraKeyword duplicate,
			ref LocationInfo locationInfo
			)
			: this(
				ref locationInfo, 
				MemberValidation(
					no,
					duplicate
				) ? no : null,
				duplicate
			)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryNoDuplicate(
			ref LocationInfo locationInfo,
			SqlKeyword no,
			OraKeyword duplicate
			) : base(ref locationInfo, false)
		{
			this.No = no;
			this.Duplicate = duplicate;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryNoDuplicate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInmemoryNoDuplicate(Sequence<PlainAtom> text) : base(text) { }
		
		/// <summary>
		/// Error node for a location. It passes isError true, and NodeFactory.CreateErrorNode uses
		/// it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInmemoryNoDuplicate(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		
		protected OraInmemoryNoDuplicate(PlainAtom node) : base(node) { }			
			
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed int AstType { get { return OraConstants.InmemoryNoDuplicate; } }
		
		/// <summary>
		/// Index 0 is No and 1 is Duplicate, and anything else throws. SlotCount must stay 2.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
            case 0: return slot.Fill(this.No);
			case 1: return slot.Fill(this.Duplicate);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed int SlotCount { get { return 2; } }
				
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<OraInmemoryNoDuplicate, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Builds a new node from the same two keyword objects through OraEmit, then records the
		/// copy with the optional tracker token source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraInmemoryNoDuplicate Copy(
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var node = OraEmit.Instance.CreateInmemoryNoDuplicate(
                this.No,
				this.Duplicate
    		);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>
		/// Passes each child through ctx.Apply in slot order and builds a new node from the
		/// results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed Compound Replace(
			global::Zenletia.Common.Tools.ReplacerContext ctx
			)
		{
	        return OraEmit.Instance.CreateInmemoryNoDuplicate(
                ctx.Apply(this.No),
				ctx.Apply(this.Duplicate)
    		);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraInmemoryNoDuplicate, Builder>
		{
			protected override OraInmemoryNoDuplicate CreateErrorNode(ref LocationInfo location) { return new OraInmemoryNoDuplicate(ref location); }
			protected override OraInmemoryNoDuplicate CreateErrorNode(Sequence<PlainAtom> text) { return new OraInmemoryNoDuplicate(text); }
			public override Builder CreateBuilder(OraInmemoryNoDuplicate node) { return new Builder(node); }
		}
		
		/// <summary>
		/// Writes No then Duplicate and reads them back in the same order with matching casts.
		/// Reversing one side alone would fail the casts, because the two members have different
		/// keyword types.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraInmemoryNoDuplicate>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraInmemoryNoDuplicate node, SerializerContext ctx)
			{
				ctx.Write(node.No);
				ctx.Write(node.Duplicate);
			}

			protected override OraInmemoryNoDuplicate
				CreateObject(SerializerContext ctx)
			{
				return new OraInmemoryNoDuplicate(
					(SqlKeyword)ctx.Read(),
				    (OraKeyword)ctx.Read(),
					0
					);
			}
		}
			
		/// <summary>
		/// With an Origin, Build returns a copy of it. Without one, it calls
		/// OraEmit.InmemoryNoDuplicate with just the Comments, and an ArgumentNullException becomes
		/// the builder's missing-member exception.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraInmemoryNoDuplicate>
		{
			public Builder(OraInmemoryNoDuplicate origin = null) : base(origin) { }
			
			public override int TypeId { get { return OraConstants.InmemoryNoDuplicate; } }
			
			protected override OraInmemoryNoDuplicate BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.InmemoryNoDuplicate(
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
