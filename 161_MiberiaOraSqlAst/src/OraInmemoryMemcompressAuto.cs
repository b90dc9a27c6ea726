/*
 * Represents one fixed node of the Oracle SQL syntax tree made of a Memcompress keyword followed
 * by an Auto keyword. Nodes come from the validating internal constructors, from OraEmit through
 * Copy, Replace and the Builder, or from the Serializer, which uses the filler constructor and
 * skips validation. GetSlot and SlotCount expose the two children by position. That position
 * order, Memcompress then Auto, is also the order the Serializer writes and reads.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public class OraInmemoryMemcompressAuto: OraCompound
	{
        /// <summary>
        /// Slot 0. It is null on nodes made by the error constructors, which set no members.
        /// </summary>
        public readonly OraKeyword Memcompress;
		public readonly OraKeyword Auto;
		
		public const string NodeName = "InmemoryMemcompressAuto";
		
		/// <summary>
		/// Shared by all instances and created on the first read of Factory.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723778745378;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so it throws before any field
		/// is assigned. It returns true on success, so memcompress is passed on unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInmemoryMemcompressAuto(
			OraKeyword memcompress,
			OraKeyword auto
		)
			: this (
				MemberValidation(
					memcompress,
					auto
				) ? memcompress : null,
				auto, 
				0
			)
		{ }
		
		/// <summary>
		/// Checks Memcompress before Auto and throws ArgumentNullException naming the first null
		/// member. If both are null, the reported name is "Memcompress".
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			OraKeyword memcompress,
			OraKeyword auto
			)
		{
			string aName = 
				memcompress == null ? "Memcompress"
				: auto == null ? "Auto"
				: null;
				
			if (aName != null)
			{
				throw new ArgumentNullException(
					aName,
					"OraInmemoryMemcompressAuto must not contain null members."
				);
			}
			return true;
		}
		
		/// <summary>
		/// Stores both members with no null check. The int parameter exists only to tell this
		/// overload apart from the validating one with the same keyword parameters, and the
		/// Serializer calls it with 0.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryMemcompressAuto(
			OraKeyword memcompress,
			OraKeyword auto,
			int __filler
			)
			: base(0)
		{
			this.Memcompress = memcompress;
			this.Auto = auto;
		}
		
		/// <summary>
		/// Applies the same validation as the two-argument constructor but also records the source
		/// location, passing isError false to the base.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInmemoryMemcompressAuto(
			OraKeyword memcompress,
			OraKeyword auto,
			ref LocationInfo locationInfo
			)
			: this(
				ref locationInfo, 
				MemberValidation(
					memcompress,
					auto
				) ? memcompress : null,
				auto
			)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryMemcompressAuto(
			ref LocationInfo locationInfo,
			OraKeyword memcompress,
			OraKeyword auto
			) : base(ref locationInfo, false)
		{
			this.Memcompress = memcompress;
			this.Auto = auto;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryMemcompressAuto(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		/// <summary>
		/// Error node built from raw text. Both keyword fields stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInmemoryMemcompressAuto(Sequence<PlainAtom> text) : base(text) { }
		
		/// <summary>
		/// Error node for a location. It passes isError true, and NodeFactory.CreateErrorNode calls
		/// it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInmemoryMemcompressAuto(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		
		protected OraInmemoryMemcompressAuto(PlainAtom node) : base(node) { }			
			
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed int AstType { get { return OraConstants.InmemoryMemcompressAuto; } }
		
		/// <summary>
		/// Index 0 is Memcompress and 1 is Auto, and any other index throws. SlotCount must stay at
		/// 2 to match these cases.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
            case 0: return slot.Fill(this.Memcompress);
			case 1: return slot.Fill(this.Auto);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed int SlotCount { get { return 2; } }
				
		
		/// <summary>
		/// Creates the NodeFactory on first access and caches it in the static field.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<OraInmemoryMemcompressAuto, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Creates a new node through OraEmit from the same two keyword objects, then records the
		/// copy against the optional tracker token source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraInmemoryMemcompressAuto Copy(
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var node = OraEmit.Instance.CreateInmemoryMemcompressAuto(
                this.Memcompress,
				this.Auto
    		);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>
		/// Builds a replacement node whose children are each passed through ctx.Apply, in slot
		/// order.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed Compound Replace(
			global::Zenletia.Common.Tools.ReplacerContext ctx
			)
		{
	        return OraEmit.Instance.CreateInmemoryMemcompressAuto(
                ctx.Apply(this.Memcompress),
				ctx.Apply(this.Auto)
    		);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraInmemoryMemcompressAuto, Builder>
		{
			protected override OraInmemoryMemcompressAuto CreateErrorNode(ref LocationInfo location) { return new OraInmemoryMemcompressAuto(ref location); }
			protected override OraInmemoryMemcompressAuto CreateErrorNode(Sequence<PlainAtom> text) { return new OraInmemoryMemcompressAuto(text); }
			public override Builder CreateBuilder(OraInmemoryMemcompressAuto node) { return new Builder(node); }
		}
		
		/// <summary>
		/// Exported for composition as an ISerializerDelegate. WriteChildren and CreateObject must
		/// use the same order, Memcompress then Auto; otherwise a read-back node would get its two
		/// keywords swapped.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraInmemoryMemcompressAuto>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraInmemoryMemcompressAuto node, SerializerContext ctx)
			{
				ctx.Write(node.Memcompress);
				ctx.Write(node.Auto);
			}

			protected override OraInmemoryMemcompressAuto
				CreateObject(SerializerContext ctx)
			{
				return new OraInmemoryMemcompressAuto(
					(OraKeyword)ctx.Read(),
				    (OraKeyword)ctx.Read(),
					0
					);
			}
		}
			
		/// <summary>
		/// With an Origin, Build copies it. Without one, it calls OraEmit.InmemoryMemcompressAuto
		/// with only the collected Comments and turns any ArgumentNullException into the builder's
		/// missing-member exception.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraInmemoryMemcompressAuto>
		{
			public Builder(OraInmemoryMemcompressAuto origin = null) : base(origin) { }
			
			public override int TypeId { get { return OraConstants.InmemoryMemcompressAuto; } }
			
			protected override OraInmemoryMemcompressAuto BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.InmemoryMemcompressAuto(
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
