/*
 * Models a dot followed by an identifier and a sequence of trailing expressions as an immutable
 * syntax-tree node, with a cached factory, serializer, mutable Builder and Copy/Replace support.
 * Validating constructors reject any null member, while the serializer uses an unvalidated
 * overload and reads Dot, Id and Tails in the order it writes them. The Builder can change only Id
 * and Tails, so Copy always carries the existing dot over.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	public class SclDotIdTail : SclCompound
	{
		/// <summary>
		/// Slots 0, 1 and 2 and the serializer's order follow this field order.
		/// </summary>
		public readonly SclPunctuator Dot;
		public readonly SclIdent Id;
		public readonly Sequence<SclDotIdTailExpr> Tails;

		[ExcludeFromCodeCoverage]
		internal SclDotIdTail(
			SclPunctuator dot,
			SclIdent id,
			Sequence<SclDotIdTailExpr> tails
		)
			: this(
				  MemberValidation(dot ,id ,tails) ? dot : null,
				  id,
				  tails,
				  0
			)
		{ }

		/// <summary>
		/// Reports only the first null member, in the order Dot, Id, Tails. It returns true so it
		/// can be used in the constructor chain, and the caller's conditional then always forwards
		/// dot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(
			SclPunctuator dot,
			SclIdent id,
			Sequence<SclDotIdTailExpr> tails
		)
		{
			string argName = null;
			if (dot is null) argName = nameof(Dot);
			else if (id is null) argName = nameof(Id);
			else if (tails is null) argName = nameof(Tails);
			if (argName is not null)
			{
				throw new ArgumentNullException(argName, $"SclDotIdTail must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int only distinguishes this unvalidated overload from the internal three-argument
		/// one; Serializer.CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDotIdTail(
			SclPunctuator dot,
			SclIdent id,
			Sequence<SclDotIdTailExpr> tails,
			int __filler
		) : base(0)
		{
			this.Dot = dot;
			this.Id = id;
			this.Tails = tails;
		}

		[ExcludeFromCodeCoverage]
		internal SclDotIdTail(
			SclPunctuator dot,
			SclIdent id,
			Sequence<SclDotIdTailExpr> tails,
			ref LocationInfo locationInfo
		)
			: this(
				  ref locationInfo,
				  MemberValidation(dot ,id ,tails) ? dot : null, 
				  id,
				  tails
			)
		{ }

		[ExcludeFromCodeCoverage]
		protected SclDotIdTail(
			ref LocationInfo locationInfo,
			SclPunctuator dot,
			SclIdent id,
			Sequence<SclDotIdTailExpr> tails
		) : base(ref locationInfo, false)
		{
			this.Dot = dot;
			this.Id = id;
			this.Tails = tails;
		}

		[ExcludeFromCodeCoverage]
		protected SclDotIdTail(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Initializes a new deserialized instance of the type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SclDotIdTail(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Initializes a new error node of the specified type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SclDotIdTail(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Initializes a new instance of the type from an existing compound node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDotIdTail(PlainAtom node) : base(node) { }

		/// <summary>
		/// Uses the identifier's text as the node's name.
		/// </summary>
		public override String GetName() {
		        return Id.Text;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SclConstants.DotIdTail;

		/// <summary>
		/// Dot and Id fill the slot directly, while Tails fills it itself; indices outside 0..2
		/// throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Dot);
				case 1: return slot.Fill(Id);
				case 2: return Tails.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		static private Factory101 factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<SclDotIdTail, Builder> Factory => factory ??= new Factory101();
		[ExcludeFromCodeCoverage]
		private class Factory101 : Factory<SclDotIdTail, Builder>
		{
			protected override SclDotIdTail CreateErrorNode(ref LocationInfo location)
			{
				return new SclDotIdTail(ref location);
			}
			protected override SclDotIdTail CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclDotIdTail(text);
			}

			public override Builder CreateBuilder(SclDotIdTail node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclDotIdTail>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SclDotIdTail node, SerializerContext ctx)
			{
				ctx.Write(node.Dot);
				ctx.Write(node.Id);
				node.Tails.Serialize(ctx);
			}

			protected override SclDotIdTail CreateObject(SerializerContext ctx)
			{
				// Arguments evaluate left to right, so the reads match the Dot, Id, Tails write
				// order.
				return new SclDotIdTail((SclPunctuator)ctx.Read(), (SclIdent)ctx.Read(), Sequence<SclDotIdTailExpr>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Has no Dot member: with an origin the dot is reused through Copy, and without one the
		/// emit call receives only id, tails and Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<SclDotIdTail>
		{
			SclIdent id;
			Sequence<SclDotIdTailExpr> tails;
			SequenceBuilder<SclDotIdTailExpr> tailsBuilder;
			public Builder(SclDotIdTail origin = null) : base(origin)
			{
				if (origin is not null)
				{
					this.id = origin.Id;
					this.tails = origin.Tails;
				}
			}
			public override int TypeId => SclConstants.DotIdTail;

			public SclIdent Id
			{
				get => id;
				set
				{
					// Null is accepted only when editing an existing node, because Copy treats a
					// null id as keeping the original. For example, starting from a node and
					// setting Id to null still builds with that node's identifier.
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException(nameof(value), "Id value can't be null.");
					}

					id = value;
					SetModified();
				}
			}

			/// <summary>
			/// Once created, its built sequence takes precedence over tails in BuildImpl, and
			/// assigning Tails discards it.
			/// </summary>
			public SequenceBuilder<SclDotIdTailExpr> TailsBuilder => tailsBuilder ??= CreateSequenceBuilder(tails);
			public Sequence<SclDotIdTailExpr> Tails
			{
				get => tails;
				set { tails = value; SetModified(); tailsBuilder = null; }
			}
			/// <summary>
			/// A missing member surfaces as an ArgumentNullException from the emit call and is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override SclDotIdTail BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(id, tailsBuilder?.Build() ?? tails, CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.DotIdTail(
						id
						, tailsBuilder?.Build() ?? tails
						, comments: Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		public const string NodeName = "DotIdTail";

		[ExcludeFromCodeCoverage]
		public SclDotIdTail Copy(
			SclIdent id = null,
			Sequence<SclDotIdTailExpr> tails = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// The dot always comes from this node, and a null id or tails keeps the current value,
			// so neither can be cleared here.
			var copied = SclEmit.Instance.CreateDotIdTail(this.Dot, id is null ? this.Id : id, tails ?? this.Tails);
			TrackCopy(copied, trackerTokenSource);
			return copied;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with the context applied to every child in slot order.
			return SclEmit.Instance.CreateDotIdTail(
				ctx.Apply<SclPunctuator>(this.Dot),
				ctx.Apply<SclIdent>(this.Id),
				ctx.Apply<SclDotIdTailExpr>(this.Tails)
			);
		}

		private const long uniqueKey = 637835330827831994;
	  }
}
