/*
 * Represents a layout-name import part, made of a Layout keyword followed by an identifier.
 * Validating internal constructors reject null members, and GetSlot exposes the two children in
 * order. The nested Serializer writes and reads the children in that same order. New nodes come
 * from TdsEmit, from Copy, or from the nested Builder, which calls Copy when it starts from an
 * existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
	using TdsAst = IAst;

	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	[SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer")]
	public class TdsCommonImportLayoutName : TdsCommonImportPart
	{
		/// <summary>
		/// Both children are required. Their order here is the order used by GetSlot, WriteChildren
		/// and CreateObject.
		/// </summary>
		public readonly TdsKeyword Layout;
		public readonly TdsIdent LayoutName;
		
		public const string NodeName = "CommonImportLayoutName";
		
		#region Factory
		private static NodeFactory factory = null;
		#endregion
		
		/// <summary>
		/// Returned by Serializer.Key as this node type's serialization key, distinct from the
		/// constant in TdsCommonImportInMod.
		/// </summary>
		private const long uniqueKey = 639276723738854459L;
		
		#region .ctors
		/// <summary>
		/// MemberValidation runs in the chained-constructor argument, so it throws before any field
		/// is set. Since it only ever returns true, layout is always passed through. The trailing 0
		/// picks the overload that does no checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsCommonImportLayoutName(TdsKeyword layout, TdsIdent layoutName)
			: this(MemberValidation(layout, layoutName) ? layout : null, layoutName, 0) {}

		/// <summary>
		/// When both are null, Layout is reported because it is checked first; otherwise the one
		/// that is null is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword layout, TdsIdent layoutName)
		{
			string argNullName = layout==null ? "Layout" : (layoutName==null ? "LayoutName" : null);
			if(argNullName!=null)
				throw new ArgumentNullException(argNullName, "TdsCommonImportLayoutName must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// Assigns the members without checks and is used by the Serializer. The __filler parameter
		/// only separates this signature from the internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportLayoutName(TdsKeyword layout, TdsIdent layoutName, int __filler)
			: base(0)
		{
			this.Layout = layout;
			this.LayoutName = layoutName;
		}

		[ExcludeFromCodeCoverage]
		internal TdsCommonImportLayoutName(TdsKeyword layout, TdsIdent layoutName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(layout, layoutName) ? layout : null, layoutName) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportLayoutName(ref LocationInfo locationInfo, TdsKeyword layout, TdsIdent layoutName)
			: base(ref locationInfo, false)
		{
			this.Layout = layout;
			this.LayoutName = layoutName;
		}

		/// <summary>
		/// These constructors set no members. The location-only overload passes true as the error
		/// flag, and NodeFactory builds error nodes from it and from the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportLayoutName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportLayoutName(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportLayoutName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportLayoutName(PlainAtom node)
			: base(node) {}
		#endregion
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.CommonImportLayoutName; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) {
				case 0: return slot.Fill(Layout);
				case 1: return slot.Fill(LayoutName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}		
		
		#region Factory
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsCommonImportLayoutName, TdsCommonImportLayoutName.Builder>
		{
			protected override TdsCommonImportLayoutName CreateErrorNode(ref LocationInfo location)
			{
				return new TdsCommonImportLayoutName(ref location);
			}

			protected override TdsCommonImportLayoutName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsCommonImportLayoutName(text);
			}

			public override TdsCommonImportLayoutName.Builder CreateBuilder(TdsCommonImportLayoutName node)
			{
				return new TdsCommonImportLayoutName.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsCommonImportLayoutName, TdsCommonImportLayoutName.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion
		#region Copy methods
	
		/// <summary>
		/// A null layoutName keeps the current one, and Layout is always reused. Calling Copy()
		/// with no arguments therefore hands the same two children to TdsEmit, then registers the
		/// result through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsCommonImportLayoutName Copy(TdsIdent layoutName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsCommonImportLayoutName result = TdsEmit.Instance.CreateCommonImportLayoutName(
				this.Layout,
				layoutName==null ? this.LayoutName : layoutName
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateCommonImportLayoutName(
				ctx.Apply(this.Layout),
				ctx.Apply(this.LayoutName)
			);
		}
		#endregion

		#region Serializer
		/// <summary>
		/// Exported through MEF. CreateObject reads the children in WriteChildren's order and uses
		/// the filler constructor, so the values it reads are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class Serializer : CompoundSerializer<TdsCommonImportLayoutName>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdsCommonImportLayoutName node, SerializerContext ctx)
			{
				ctx.Write(node.Layout);
				ctx.Write(node.LayoutName);
			}
			
			protected override TdsCommonImportLayoutName CreateObject(SerializerContext ctx)
			{
				return new TdsCommonImportLayoutName(
					(TdsKeyword) ctx.Read(),
					(TdsIdent) ctx.Read(),
					0
				);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsCommonImportLayoutName>
		{
			public Builder(TdsCommonImportLayoutName origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.layoutName = origin.LayoutName;
				}
			}

			public override int TypeId { get { return TdsConstants.CommonImportLayoutName; } }

			#region LayoutName
			private TdsIdent layoutName;
			
			public TdsIdent LayoutName
			{
				get { return layoutName; }
				set
				{
					// Null is accepted only when an origin exists, because Copy treats null as
					// keeping the origin's layout name.
					if(Origin==null && value==null)
						throw new ArgumentNullException("value", "LayoutName value can't be null.");
					layoutName = value;
					SetModified();
				}
			}
			#endregion

			/// <summary>
			/// With an origin, the result is a Copy that carries CopyTrackerToken. Otherwise
			/// TdsEmit builds a new node with the builder's Comments, and a null LayoutName is
			/// rethrown as the exception from GetMissingMemberException.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override TdsCommonImportLayoutName BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
						layoutName,
						CopyTrackerToken
					);
				}
				try {
					return TdsEmit.Instance.CommonImportLayoutName(
						layoutName,
						Comments
					);
				}
				catch(ArgumentNullException exc) { throw GetMissingMemberException(exc); }
			}
		}
		#endregion
	}
}
