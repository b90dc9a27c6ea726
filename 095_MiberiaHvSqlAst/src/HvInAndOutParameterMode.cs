/*
 * Models a parameter-mode node whose two keyword children, In and Out, always report the InOut
 * mode. The internal visitor constructors check that both keywords are non-null, then hand off to
 * protected constructors that only assign the fields, while the error and leaf constructors leave
 * both fields null. Tree walkers reach the children through a two-slot interface. Copy and Replace
 * rebuild the node through HvEmit, the Serializer writes and reads the children in In-then-Out
 * order, and the Builder copies an origin node when it has one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Nil = Zenletia.Common.Nil;
using Trivia = Zenletia.Common.AST.PlainAtom;

using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	///<summary>
	// HV extension
	// 	IN_KW? IN OUT_KW? OUT?=BaseParameterMode
	///</summary>
	public class HvInAndOutParameterMode: SqlBaseParameterMode
	{
		public readonly SqlKeyword In;
		public readonly SqlKeyword Out;

		public const string NodeName = "InAndOutParameterMode";

		private static readonly Nil InitToken;

		#region Constructors
		/// <summary>
		/// Fixed at InOut whatever keyword nodes are stored in In and Out.
		/// </summary>
		public override ParameterModeKind Mode { get { return ParameterModeKind.InOut; } }

		static HvInAndOutParameterMode()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		// from visitor
		[ExcludeFromCodeCoverage]
		internal HvInAndOutParameterMode(
			SqlKeyword @in,
			SqlKeyword @out)
			: this(MemberValidation(@in, @out) ? @in : null, @out, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword @in,
			SqlKeyword @out)
		{
			// The parameter name given to the exception is the field name "In", not the argument
			// name "@in".
			if (@in == null) throw new ArgumentNullException("In", "HvInAndOutParameterMode must not contain null members.");
			if (@out == null) throw new ArgumentNullException("Out", "HvInAndOutParameterMode must not contain null members.");
			return true;
		}

		// clone constructor
		[ExcludeFromCodeCoverage]
		protected HvInAndOutParameterMode(
			SqlKeyword @in,
			SqlKeyword @out,
			int __filler)
			: base(0)
		{
			// This constructor does no null check, and the serializer's CreateObject builds nodes
			// through it, so children read from a stream are stored as they are.
			_ = InitToken;
			this.In = @in;
			this.Out = @out;
		}

		// from visitor - with location
		[ExcludeFromCodeCoverage]
		internal HvInAndOutParameterMode(
			SqlKeyword @in,
			SqlKeyword @out,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(@in, @out)? @in : null,
				@out)
		{
		}

		// clone constructor
		[ExcludeFromCodeCoverage]
		protected HvInAndOutParameterMode(
			ref LocationInfo locationInfo,
			SqlKeyword  @in,
			SqlKeyword  @out)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			this.In = @in;
			this.Out = @out;
		}

		// error constructor
		[ExcludeFromCodeCoverage]
		protected HvInAndOutParameterMode(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		// error constructor
		[ExcludeFromCodeCoverage]
		protected internal HvInAndOutParameterMode(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		// error with location constructor
		[ExcludeFromCodeCoverage]
		protected internal HvInAndOutParameterMode(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		// leaf node constructor
		[ExcludeFromCodeCoverage]
		protected HvInAndOutParameterMode(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region Methods
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.InAndOutParameterMode; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order is In at 0 and Out at 1, which matches SlotCount of 2 and the
			// serializer's write order. Any other index, such as 2, throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(this.In);
				case 1: return slot.Fill(this.Out);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return HvLanguageServices.Instance; } }

		#endregion

		#region NodeFactory

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<HvInAndOutParameterMode, Builder>
		{
			protected override HvInAndOutParameterMode CreateErrorNode(ref LocationInfo location)
			{
				return new HvInAndOutParameterMode(ref location);
			}

			protected override HvInAndOutParameterMode CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvInAndOutParameterMode(text);
			}

			public override Builder CreateBuilder(HvInAndOutParameterMode node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<HvInAndOutParameterMode, Builder> Factory
		{
			// Created on first access and then reused from the factory field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public HvInAndOutParameterMode Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The clone is emitted with the same In and Out references, and TrackCopy then links
			// it to this node, using the optional token source.
			var clone = HvEmit.Instance.CreateInAndOutParameterMode
				(this.In,
				 this.Out);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through ctx.Apply before the new node is emitted, so whatever
			// Apply returns for a child takes its place.
			return HvEmit.Instance.CreateInAndOutParameterMode
				(ctx.Apply(this.In),
				 ctx.Apply(this.Out));
		}

		#endregion

		#region Serialization

		private const long uniqueKey = 639276723729530236L;

		[ExcludeFromCodeCoverage]
#pragma warning disable format
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<HvInAndOutParameterMode>
		{
			/// <summary>
			/// The unique key is returned here, so the serializer can be matched to a stored node.
			/// </summary>
			override public long Key { get { return uniqueKey; } }
			protected override void WriteChildren(HvInAndOutParameterMode node, SerializerContext ctx)
			{
				ctx.Write(node.In);
				// The write order has to match CreateObject, which reads In first and Out second.
				// C# evaluates the two ctx.Read() arguments left to right.
				ctx.Write(node.Out);
			}

			protected override HvInAndOutParameterMode CreateObject(SerializerContext ctx)
			{
				return new HvInAndOutParameterMode(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0);
			}
		}
#pragma warning restore format

		#endregion

		#region Builder
		/// <summary>
		/// Provides a means to construct instances of the HvInAndOutParameterMode node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvInAndOutParameterMode>
		{
			public Builder(HvInAndOutParameterMode origin = null) : base(origin)
			{
			}

			public override int TypeId { get { return HvConstants.InAndOutParameterMode; } }

			protected override HvInAndOutParameterMode BuildImpl()
			{
				// When an origin node is set, the builder returns a copy of it and never calls the
				// emitter.
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					// Without an origin, only Comments is passed, and an ArgumentNullException
					// from the emitter is turned into the builder's missing-member exception.
					return HvEmit.Instance.InAndOutParameterMode(Comments
							);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}
		#endregion
	}
}
