/*
 * Builds a syntax node for the Tds tree made of four keywords: As, Deferred, By and Name. The
 * internal constructors null-check all four members, then delegate to protected constructors that
 * store them. The other constructors create member-less error nodes from a location or from raw
 * text. GetSlot and SlotCount expose the four keywords by index, and Copy and Replace rebuild the
 * node through TdsEmit. The nested Serializer writes the keywords and reads them back in the same
 * fixed order, so a round trip restores each member to its own field.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptAsDeferred : TdsCompound, ITptAst
	{
		public readonly TdsKeyword As;
		public readonly TdsKeyword Deferred;
		public readonly TdsKeyword By;
		public readonly TdsKeyword Name;
		
		public const string NodeName = "TptAsDeferred";
		
		private static TdsTptAsDeferred.NodeFactory factory;
		
		private const long uniqueKey = 639276723739125237;

		[ExcludeFromCodeCoverage]
		internal TdsTptAsDeferred(TdsKeyword @as, TdsKeyword deferred, TdsKeyword by, TdsKeyword name)
			: this(MemberValidation(@as, deferred, by, name) ? @as : null, deferred, by, name, 0)
		{
		}

		/// <summary>
		/// Checks members in declaration order and reports only the first null one: if deferred and
		/// name are both null, the exception names "Deferred".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword @as, TdsKeyword deferred, TdsKeyword by, TdsKeyword name)
		{
			string parameterName =
				@as == null ? "As" :
				deferred == null ? "Deferred" :
				by == null ? "By" :
				name == null ? "Name" : null;
			
			if (parameterName != null)
				throw new ArgumentNullException(parameterName, "TdsTptAsDeferred must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused __filler argument only gives this storing constructor a signature distinct
		/// from the validating one. It performs no null check, and the Serializer's CreateObject
		/// calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptAsDeferred(TdsKeyword @as, TdsKeyword deferred, TdsKeyword by, TdsKeyword name, int __filler)
			: base(0)
		{
			this.As = @as;
			this.Deferred = deferred;
			this.By = by;
			this.Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TdsTptAsDeferred(TdsKeyword @as, TdsKeyword deferred, TdsKeyword by, TdsKeyword name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@as, deferred, by, name) ? @as : null, deferred, by, name)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptAsDeferred(ref LocationInfo locationInfo, TdsKeyword @as, TdsKeyword deferred, TdsKeyword by, TdsKeyword name)
			: base(ref locationInfo, false)
		{
			this.As = @as;
			this.Deferred = deferred;
			this.By = by;
			this.Name = name;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptAsDeferred(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{			
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptAsDeferred(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Passes isError as true; NodeFactory returns this overload's node when asked for an error
		/// node at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptAsDeferred(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsTptAsDeferred(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.TptAsDeferred; }
		}

		/// <summary>
		/// Indexes 0 to 3 follow the field order and must stay in step with SlotCount of 4; any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(As);
				case 1:
				return slot.Fill(Deferred);
				case 2:
				return slot.Fill(By);
				case 3:
				return slot.Fill(Name);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		/// <summary>
		/// Created on the first read and cached in the static field for later reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptAsDeferred, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[ExcludeFromCodeCoverage]
		public TdsTptAsDeferred Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptAsDeferred copy = TdsEmit.Instance.CreateTptAsDeferred(this.As, this.Deferred, this.By, this.Name);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptAsDeferred(ctx.Apply(this.As), ctx.Apply(this.Deferred), ctx.Apply(this.By), ctx.Apply(this.Name));
		}

		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptAsDeferred, Builder>
		{
			protected override TdsTptAsDeferred CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptAsDeferred(ref location);
			}
			
			protected override TdsTptAsDeferred CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptAsDeferred(text);
			}
			
			public override Builder CreateBuilder(TdsTptAsDeferred node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptAsDeferred>
		{
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// The write order must match the argument order in CreateObject. C# evaluates the four
		/// ctx.Read() calls left to right, so reordering either side would swap keywords between
		/// fields.
		/// </summary>
		protected override void WriteChildren(TdsTptAsDeferred node, SerializerContext ctx)
		{
			ctx.Write(node.As);
			ctx.Write(node.Deferred);
			ctx.Write(node.By);
			ctx.Write(node.Name);
		}

		protected override TdsTptAsDeferred CreateObject(SerializerContext ctx)
		{
			return new TdsTptAsDeferred((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
		}

		}
		/* End of node serializer */


		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptAsDeferred>
		{
			public Builder(TdsTptAsDeferred origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return TdsConstants.TptAsDeferred; }
			}
			
			/// <summary>
			/// With an origin node the build is a copy carrying the builder's tracker token.
			/// Otherwise an ArgumentNullException from emission is converted into the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdsTptAsDeferred BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				
				try
				{
					return TdsEmit.Instance.TptAsDeferred(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
