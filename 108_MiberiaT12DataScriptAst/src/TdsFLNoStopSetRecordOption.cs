/*
 * Represents a set-record option node whose only member is the required keyword Nostop, exposed to
 * the tree machinery as a single slot. The validating constructors reject a null keyword before
 * storing it. The error constructors, which the nested NodeFactory uses, leave it unset and mark
 * the node as an error. Copy and Replace produce new nodes through TdsEmit, and the nested
 * Serializer writes and reads the one keyword. The nested Builder has no editable members, so it
 * either copies its origin or asks TdsEmit for a fresh node that carries only comments.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
	[ExcludeFromCodeCoverage]
	public class TdsFLNoStopSetRecordOption : TdsFLSetRecordOption, IFLoadAst
	{
		public readonly TdsKeyword Nostop;

		public const string NodeName = "FLNoStopSetRecordOption";
		static NodeFactory factory;
		private const long uniqueKey = 639276723738905704;
		/// <summary>
		/// Validation runs in the initializer, so a null Nostop throws ArgumentNullException before
		/// base construction. Because it either returns true or throws, nostop is always passed
		/// through.
		/// </summary>
		internal TdsFLNoStopSetRecordOption(TdsKeyword nostop)
			: this(
			MemberValidation(
				nostop)
			? nostop : default(TdsKeyword),

			0)
		{ }
		static bool MemberValidation(TdsKeyword nostop)
		{
			string parameter =
				nostop is null
					? nameof(Nostop)
					: null;
			if (parameter != null)
				throw new ArgumentNullException(parameter, "TdsFLNoStopSetRecordOption must not contain null members.");

			return true;
		}
		/// <summary>
		/// The int argument only separates this overload from the validating one. It is also the
		/// deserializer's path, so no null check runs here.
		/// </summary>
		protected TdsFLNoStopSetRecordOption(TdsKeyword nostop, int __filler)
		: base(0)
		{
			Nostop = nostop;
		}

		/// <summary>
		/// Validates like the plain constructor, then records the location with isError false.
		/// </summary>
		internal TdsFLNoStopSetRecordOption(TdsKeyword nostop, ref LocationInfo locationInfo)
			: this(ref locationInfo,
			MemberValidation(
				nostop)
			? nostop : default(TdsKeyword))
		{ }

		protected TdsFLNoStopSetRecordOption(ref LocationInfo locationInfo, TdsKeyword nostop)
			: base(ref locationInfo, false)
		{
			Nostop = nostop;
		}
		protected TdsFLNoStopSetRecordOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		protected internal TdsFLNoStopSetRecordOption(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node from a location only, so Nostop stays null.
		/// </summary>
		protected internal TdsFLNoStopSetRecordOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		protected TdsFLNoStopSetRecordOption(Zenletia.Common.AST.PlainAtom node) : base(node) { }
		protected override int AstType
		{
			get { return TdsConstants.FLNoStopSetRecordOption; }
		}

		/// <summary>
		/// Only index 0 is valid, matching a SlotCount of 1.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Nostop);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		protected override int SlotCount
		{
			get { return 1; }
		}

		public static global::Zenletia.Common.AST.Factory<TdsFLNoStopSetRecordOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Nothing can be changed, so the copy always carries this node's Nostop. The new node and
		/// the token source go to TrackCopy.
		/// </summary>
		public TdsFLNoStopSetRecordOption Copy(
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = TdsEmit.Instance.CreateFLNoStopSetRecordOption(Nostop);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLNoStopSetRecordOption
				( ctx.Apply(Nostop)
				);
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdsFLNoStopSetRecordOption, Builder>
		{
			protected override TdsFLNoStopSetRecordOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TdsFLNoStopSetRecordOption(ref location);
			}
			protected override TdsFLNoStopSetRecordOption CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsFLNoStopSetRecordOption(text);
			}
			public override Builder CreateBuilder(TdsFLNoStopSetRecordOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLNoStopSetRecordOption>
		{
			public override long Key
			{
				get { return TdsFLNoStopSetRecordOption.uniqueKey; }

			}
			protected override void WriteChildren(TdsFLNoStopSetRecordOption node, SerializerContext ctx)
			{
				ctx.Write(node.Nostop);
			}
			/// <summary>
			/// Reads back the single keyword written by WriteChildren and skips validation.
			/// </summary>
			protected override TdsFLNoStopSetRecordOption CreateObject(SerializerContext ctx)
			{
				return new TdsFLNoStopSetRecordOption
					((TdsKeyword)ctx.Read()
					, 0
					);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLNoStopSetRecordOption>
		{

			public Builder(TdsFLNoStopSetRecordOption origin = null) : base(origin)
			{
			}
			public override int TypeId { get { return TdsConstants.FLNoStopSetRecordOption; } }

			/// <summary>
			/// With an origin, this builds a tracked copy of it. Otherwise TdsEmit builds the node
			/// from the comments alone, and an ArgumentNullException it throws becomes a
			/// missing-member exception.
			/// </summary>
			protected override TdsFLNoStopSetRecordOption BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.FLNoStopSetRecordOption(this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
