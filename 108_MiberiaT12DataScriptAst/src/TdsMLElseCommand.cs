/*
 * Defines the immutable MLElseCommand syntax node: an optional point operator followed by an else
 * keyword and a semicolon. New nodes come from TdsEmit, and Copy can override the point flag.
 * Replace rebuilds the node child by child, and an exported serializer writes and reads the
 * children in the slot order Point, Else, Semicolon. Error constructors build placeholder nodes
 * from a location or raw text, and the lazily created NodeFactory hands these out along with
 * builders.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Class that represents a MLElseCommand node in the Abstract Syntax Tree (AST).
	/// </summary>
#pragma warning disable CA1008 // This requires/* Empty */ be change to /* 0 */, if we do it, then it should be applied to other cases where the width is not used.
	public partial class TdsMLElseCommand : TdsStatWithPoint, IMLoadAst
	{
		/// <summary>
		/// The Else child token. Not <see langword="null"/>.
		/// </summary>
		public readonly TdsKeyword Else;

		/// <summary>
		/// The Semicolon child token. Not <see langword="null"/>.
		/// </summary>
		public readonly TdsPunctuator Semicolon;

		/// <summary>
		/// The name of this Ast class. Every Ast class should have one constant Node Name.
		/// </summary>
		public const string NodeName = "MLElseCommand";

		/// <summary>
		/// Static validation procedure of the arguments in the constructor.
		/// <exception cref="System.ArgumentNullException">Thrown when some check fails.</exception>
		/// </summary>
		/// <param name="else">The Else argument.</param>
		/// <param name="semicolon">The Semicolon argument.</param>
		/// <returns>Always returns true.</returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword @else, TdsPunctuator semicolon)
		{
			string argumentNull = null;
			if (@else == null) argumentNull = "Else";
			else if (semicolon == null) argumentNull = "Semicolon";

			if (argumentNull != null) throw new ArgumentNullException(argumentNull, "TdsMLElseCommand must not contain null members.");

			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLElseCommand(Option<TdsOperator> point, TdsKeyword @else, TdsPunctuator semicolon) : this(point, @else, semicolon, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLElseCommand(Option<TdsOperator> point, TdsKeyword @else, TdsPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, point, @else, semicolon) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLElseCommand(Option<TdsOperator> point, TdsKeyword @else, TdsPunctuator semicolon, int __filler) : base(point, 0 /* Empty */)
		{
			Else = @else;
			Semicolon = semicolon;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLElseCommand(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword @else, TdsPunctuator semicolon) : base(ref locationInfo, point)
		{
			Else = @else;
			Semicolon = semicolon;
		}
#pragma warning restore CA1008

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLElseCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLElseCommand(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLElseCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLElseCommand(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MLElseCommand;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots run 0 Point, 1 Else, 2 Semicolon, which matches SlotCount of 3 and the
			// serializer's write order. Any other index throws ArgumentException.
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(Else);
				case 2: return slot.Fill(Semicolon);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TdsMLElseCommand, TdsMLElseCommand.Builder> Factory => factory ?? (factory = new NodeFactory());
	    
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) {
			// Routes the base class's generic copy through the typed Copy below, so the result is
			// this concrete node type.
			return Copy(point, trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsMLElseCommand Copy(bool? point = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null point keeps the current Point, true sets the point operator, and false clears
			// it. For example, Copy(false) on a node that has a point yields an equal node without
			// one. Else and Semicolon are reused as they are.
			var ret = TdsEmit.Instance.CreateMLElseCommand(
				point == null ? Point : point.Value ? (Option<TdsOperator>)Operator.Point : Option.Empty,
				Else,
				Semicolon
			);
			// The copy is recorded through TrackCopy with the given token source before the caller
			// receives it.
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context in slot order, and the results are
			// assembled into a new node.
			return TdsEmit.Instance.CreateMLElseCommand(
				ctx.Apply(Point),
				ctx.Apply(Else),
				ctx.Apply(Semicolon)
			);
		}

		/// <summary>
		/// Class that can create MLElseCommand instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private new class NodeFactory : Factory<TdsMLElseCommand, TdsMLElseCommand.Builder>
		{
			protected override TdsMLElseCommand CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLElseCommand(ref location);
			}

			protected override TdsMLElseCommand CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLElseCommand(text);
			}

			public override TdsMLElseCommand.Builder CreateBuilder(TdsMLElseCommand node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Class that knows how to serialize and deserialize MLElseCommand nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TdsMLElseCommand>
		{
			/// <summary>
			/// Returns the fixed uniqueKey constant; the two node types in this document each use
			/// their own value.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsMLElseCommand node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, or values would land
				// in the wrong members.
				node.Point.Serialize(ctx);
				ctx.Write<TdsKeyword>(node.Else);
				ctx.Write<TdsPunctuator>(node.Semicolon);
			}

			protected override TdsMLElseCommand CreateObject(SerializerContext ctx)
			{
				// Reads Point, Else and Semicolon in write order and uses the filler constructor,
				// so the restored node is built without location info.
				return new TdsMLElseCommand(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsPunctuator)ctx.Read(), 0);
			}
		}

		private static NodeFactory factory;
		private const long uniqueKey = 639276723738967452L;
	}
}
