/*
 * Defines a syntax-tree node with two keyword children: Sortkey, held by the RSSortkeyOption base
 * class, and Auto, held here. Internal constructors reject a null keyword before storing it, while
 * the protected ones pass both keywords on as given. GetSlot, Replace, Copy and the Serializer all
 * use the order Sortkey then Auto. The Builder holds no editable members and only copies its
 * origin or asks RSEmit.Instance.SortkeyAuto for a new node.
 */
namespace Miberia.RS.Sql.Ast
{
	using Miberia.AnsiSql.AST;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using System;
	using Zenletia.Common.Tools;
	
	public class RSSortkeyAuto : RSSortkeyOption
	{
		/// <summary>
		/// Stored here, while Sortkey is passed to the base constructor; the attribute places Auto
		/// after Sortkey.
		/// </summary>
		[After("Sortkey")]public readonly RSKeyword Auto;
		public const string NodeName = "SortkeyAuto";
		
		/// <summary>
		/// The validation runs inside the chained call, so a null keyword throws before the base
		/// class receives sortkey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSSortkeyAuto(RSKeyword sortkey, RSKeyword auto) :this( MemberValidation(sortkey, auto)? sortkey:null, auto, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(RSKeyword sortkey, RSKeyword auto)
		{
			// With sortkey set and auto null, ParamName is "Auto"; if both are null, only
			// "Sortkey" is reported.
			var emptyMember = sortkey == null?"Sortkey": auto == null?"Auto": null;
			if (emptyMember != null)
			{
				throw new System.ArgumentNullException(emptyMember, "RSSortkeyAuto must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The int parameter only separates this unchecked overload from the checked one;
		/// Serializer.CreateObject uses it, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSSortkeyAuto(RSKeyword sortkey, RSKeyword auto, int __filler)
		:base(sortkey, 0)
		{
			{
				Auto = auto;
			}
		}
		
		[ExcludeFromCodeCoverage]
		internal RSSortkeyAuto(RSKeyword sortkey, RSKeyword auto, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(sortkey, auto)? sortkey:null, auto)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected RSSortkeyAuto(ref LocationInfo locationInfo, RSKeyword sortkey, RSKeyword auto) : 
				base(ref locationInfo, sortkey)
		{
			{
				Auto = auto;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected RSSortkeyAuto(ref LocationInfo locationInfo, bool isError) : 
				base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal RSSortkeyAuto(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal RSSortkeyAuto(ref LocationInfo locationInfo) : 
				base(ref locationInfo, isError: true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected RSSortkeyAuto(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => Miberia.RS.Sql.Ast.RSConstants.SortkeyAuto;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			{
				// Index 0 is the base-class Sortkey and index 1 is Auto, matching SlotCount; any
				// other index throws.
				if (index == 0)
				{
					return slot.Fill(Sortkey);
				}
				else
				if (index == 1)
				{
					return slot.Fill(Auto);
				}
				throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		private static RSSortkeyAuto.NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key and differs from the key used by RSShowProcedure.
		/// </summary>
		private const long uniqueKey = 639276723833009985;
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<RSSortkeyAuto, RSSortkeyAuto.Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// Lets code that only knows the RSSortkeyOption base get a correctly typed copy by
		/// forwarding to Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override RSSortkeyOption CopySortkeyOption(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		public RSSortkeyAuto Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = RSEmit.Instance.CreateSortkeyAuto(Sortkey, Auto);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return RSEmit.Instance.CreateSortkeyAuto(ctx.Apply(Sortkey), ctx.Apply(Auto));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<RSSortkeyAuto, RSSortkeyAuto.Builder>
		{
			protected override RSSortkeyAuto CreateErrorNode(ref LocationInfo location)
			{
				return new RSSortkeyAuto(ref location);
			}
			protected override RSSortkeyAuto CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSSortkeyAuto(text);
			}
			public override RSSortkeyAuto.Builder CreateBuilder(RSSortkeyAuto node)
			{
				return new RSSortkeyAuto.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		internal class Serializer : Compound.CompoundSerializer<RSSortkeyAuto>
		{
			public override long Key => RSSortkeyAuto.uniqueKey;
			
			protected override void WriteChildren(RSSortkeyAuto node, SerializerContext ctx)
			{
				ctx.Write(node.Sortkey);
				ctx.Write(node.Auto);
			}
			
			protected override RSSortkeyAuto CreateObject(SerializerContext ctx)
			{
				// Reads Sortkey, then Auto, in the same order WriteChildren wrote them.
				return new RSSortkeyAuto((RSKeyword)ctx.Read(), (RSKeyword)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Builder class for constructing a new <see cref="Miberia.RS.Sql.Ast.RSSortkeyAuto"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSSortkeyAuto>
		{
			/// <summary>
			/// Has no member fields, so a builder without an origin can only produce the node
			/// RSEmit creates from comments alone.
			/// </summary>
			public Builder(RSSortkeyAuto origin = null):base(origin)
			{
			}
			
			public override int TypeId => Miberia.RS.Sql.Ast.RSConstants.SortkeyAuto;
			
			protected override RSSortkeyAuto BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, building returns a tracked copy of that node, keeping its
					// keywords.
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					var result = RSEmit.Instance.SortkeyAuto(comments: Comments);
					return result;
				}
				catch (ArgumentNullException ex)
				{
					// Any ArgumentNullException from RSEmit is turned into the base builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
