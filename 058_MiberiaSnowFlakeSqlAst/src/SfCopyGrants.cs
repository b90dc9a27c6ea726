/*
 * Defines a syntax tree node with exactly two keyword children, Copy_ and Grants. The internal
 * constructors reject a null child before any field is set, while the protected overloads store
 * fields without checks and the error-node overloads leave both children null. GetSlot, the
 * serializer and Replace all handle the children in the same order, Copy_ then Grants. Copying,
 * replacement and building all create new nodes through SfEmit.Instance. A lazily created
 * NodeFactory makes error nodes and builders, and the static constructor sets the InitToken that
 * every constructor reads.
 */
#pragma warning disable 0108 // member hides inherited member
#nullable disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfCopyGrants : SqlCompound, ISqlCreateTableOption, ISfDdlConfigurationElement, ISfAst
	{
		public readonly SqlKeyword Copy_;
	
		public readonly SfKeyword Grants;
	
		public const string NodeName = "CopyGrants";
	
		static readonly Zenletia.Common.Nil InitToken;
	
	
		/// <summary>
		/// MemberValidation runs inside the chained call, so a null child throws
		/// ArgumentNullException before the protected constructor stores anything; because it
		/// returns true, copy_ passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfCopyGrants(
			SqlKeyword copy_,
			SfKeyword grants)
			: this(
				MemberValidation(copy_, grants) ? copy_ : null,
				grants,
				0)
		{
					}
	
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword copy_,
			SfKeyword grants)
		{
				// The checks run in order, so when both children are null the exception names
				// "Copy_".
				string nameOfMemberNull =
					copy_ == null ? "Copy_" :
					grants == null ? "Grants" :
					null;
	
				if (nameOfMemberNull != null)
				{
					throw new ArgumentNullException(nameOfMemberNull,
						"SfCopyGrants must not contain null members.");
				}
	
			return true;
		}
	
		/// <summary>
		/// The unused __filler argument separates this overload from the validating internal one
		/// with the same children. The serializer's CreateObject calls it, so deserialized children
		/// are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfCopyGrants(
			SqlKeyword copy_,
			SfKeyword grants,
			int __filler)
			: base(0)
		{
							_ = InitToken;
					this.Copy_ = copy_;
					this.Grants = grants;
				}
	
	
		[ExcludeFromCodeCoverage]
		internal SfCopyGrants(
			SqlKeyword copy_,
			SfKeyword grants,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(copy_, grants) ? copy_ : null,
				grants)
		{
					}
	
		[ExcludeFromCodeCoverage]
		protected SfCopyGrants(
			ref LocationInfo locationInfo,
			SqlKeyword copy_,
			SfKeyword grants)
			: base(ref locationInfo, false)
		{
							_ = InitToken;
					this.Copy_ = copy_;
					this.Grants = grants;
				}
	
		/// <summary>
		/// The error-node constructors here and below set no children, so Copy_ and Grants stay
		/// null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfCopyGrants(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
						_ = InitToken;
				}
	
		[ExcludeFromCodeCoverage]
		protected internal SfCopyGrants(Sequence<PlainAtom> text) : base(text)
		{
						_ = InitToken;
				}
	
		[ExcludeFromCodeCoverage]
		protected internal SfCopyGrants(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
						_ = InitToken;
				}
	
		[ExcludeFromCodeCoverage]
		protected SfCopyGrants(PlainAtom node) : base(node)
		{
						_ = InitToken;
				}
	
	
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SfConstants.CopyGrants; }
		}
	
	
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Index 0 is Copy_ and index 1 is Grants, which matches SlotCount 2; any other index
			// throws ArgumentException.
			switch (index)
			{
					case 0: return slot.Fill(this.Copy_);
					case 1: return slot.Fill(this.Grants);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
	
	
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfCopyGrants, Builder>
		{
			protected override SfCopyGrants CreateErrorNode(ref LocationInfo location)
			{
				return new SfCopyGrants(ref location);
			}
	
			protected override SfCopyGrants CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfCopyGrants(text);
			}
	
			public override Builder CreateBuilder(SfCopyGrants node)
			{
				return new Builder(node);
			}
		}
	
		/// <summary>
		/// Created on the first read of Factory and reused by later reads.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfCopyGrants, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		const long uniqueKey = 639276724022661881L;
	
		[ExportAttribute(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfCopyGrants>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
	
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(SfCopyGrants node, SerializerContext ctx)
			{
						ctx.Write(node.Copy_);
						ctx.Write(node.Grants);
					}
	
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them; if the stream holds a
			/// different type at a position, the cast throws.
			/// </summary>
			protected override SfCopyGrants CreateObject(SerializerContext ctx)
			{
				return new SfCopyGrants(
						(SqlKeyword) ctx.Read(),
						(SfKeyword) ctx.Read(),
						0);
			}
	
		}
	
		/// <summary>
		/// Builds a new node from the current children and then calls TrackCopy with the given
		/// token source, which defaults to null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfCopyGrants Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var out1 = SfEmit.Instance.CreateCopyGrants(
				Copy_,
				Grants);
			TrackCopy(out1, trackerTokenSource);
			return out1;
		}
	
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply and a new node is emitted, so the original node is
			// left as it is.
			return SfEmit.Instance.CreateCopyGrants(
				ctx.Apply(this.Copy_),
				ctx.Apply(this.Grants));
		}
	
		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
		{
			get { return SfLanguageServices.Instance; }
		}
	
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCopyGrants>
		{
			public Builder(SfCopyGrants origin = null) : base(origin)
			{
							}
	
			public override int TypeId
			{
				get { return SfConstants.CopyGrants; }
			}
	
	
			/// <summary>
			/// With an origin, the result is a copy of it tagged with this builder's
			/// CopyTrackerToken. Otherwise a node is emitted from the builder's comments alone, and
			/// any ArgumentNullException is turned into a missing-member exception.
			/// </summary>
			protected override SfCopyGrants BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
								CopyTrackerToken);
				}
	
	
				try
				{
					return SfEmit.Instance.CopyGrants(
								base.Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
	
			}
		}
	
		static SfCopyGrants()
		{
			InitToken = SfLanguageServices.InitToken;
	
	
		}
	}
}
#pragma warning restore 0108 // member hides inherited member
