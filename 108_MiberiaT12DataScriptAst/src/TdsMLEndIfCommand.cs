/*
 * Defines the immutable MLEndIfCommand syntax node, which holds an optional point operator, an
 * endif keyword and a semicolon. TdsEmit creates the nodes, and Copy can change only the point
 * flag. Replace runs every child through a replacer context to build a new node. The exported
 * serializer writes Point, EndIf and Semicolon and reads them back in that same order. Error
 * constructors make placeholder nodes from a location or raw text, and the cached NodeFactory
 * returns these together with builders.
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
	/// Class that represents a MLEndIfCommand node in the Abstract Syntax Tree (AST).
	/// </summary>
#pragma warning disable CA1008 // This requires/* Empty */ be change to /* 0 */, if we do it, then it should be applied to other cases where the width is not used.
	public partial class TdsMLEndIfCommand : TdsStatWithPoint, IMLoadAst
	{
		/// <summary>
		/// The EndIf child token. Not <see langword="null"/>.
		/// </summary>
		public readonly TdsKeyword EndIf;

		/// <summary>
		/// The Semicolon child token. Not <see langword="null"/>.
		/// </summary>
		public readonly TdsPunctuator Semicolon;

		/// <summary>
		/// The name of this Ast class. Every Ast class should have one constant Node Name.
		/// </summary>
		public const string NodeName = "MLEndIfCommand";

		/// <summary>
		/// Static validation procedure of the arguments in the constructor.
		/// <exception cref="System.ArgumentNullException">Thrown when some check fails.</exception>
		/// </summary>
		/// <param name="endIf">The EndIf argument.</param>
		/// <param name="semicolon">The Semicolon argument.</param>
		/// <returns>Always returns true.</returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword endIf, TdsPunctuator semicolon)
		{
			string argumentNull = null;
			if (endIf == null) argumentNull = "EndIf";
			else if (semicolon == null) argumentNull = "Semicolon";

			if (argumentNull != null) throw new ArgumentNullException(argumentNull, "TdsMLEndIfCommand must not contain null members.");

			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLEndIfCommand(Option<TdsOperator> point, TdsKeyword endIf, TdsPunctuator semicolon) : this(point, endIf, semicolon, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLEndIfCommand(Option<TdsOperator> point, TdsKeyword endIf, TdsPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, point, endIf, semicolon) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLEndIfCommand(Option<TdsOperator> point, TdsKeyword endIf, TdsPunctuator semicolon, int __filler) : base(point, 0 /* Empty */)
		{
			EndIf = endIf;
			Semicolon = semicolon;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLEndIfCommand(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword endIf, TdsPunctuator semicolon) : base(ref locationInfo, point)
		{
			EndIf = endIf;
			Semicolon = semicolon;
		}
#pragma warning restore CA1008

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLEndIfCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLEndIfCommand(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLEndIfCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLEndIfCommand(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MLEndIfCommand;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Point, slot 1 is EndIf and slot 2 is Semicolon, matching SlotCount of 3
			// and the serializer's order. Indexes outside 0 to 2 throw ArgumentException.
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(EndIf);
				case 2: return slot.Fill(Semicolon);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TdsMLEndIfCommand, TdsMLEndIfCommand.Builder> Factory => factory ?? (factory = new NodeFactory());
	    
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) {
			// Lets the base class's shared copy path return this concrete type by calling the
			// typed Copy.
			return Copy(point, trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsMLEndIfCommand Copy(bool? point = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The point argument works as a tri-state: null keeps Point, true gives Operator.Point
			// and false gives an empty option. For example, Copy(true) on a node without a point
			// returns one with it. The EndIf and Semicolon tokens are shared with this node.
			var ret = TdsEmit.Instance.CreateMLEndIfCommand(
				point == null ? Point : point.Value ? (Option<TdsOperator>)Operator.Point : Option.Empty,
				EndIf,
				Semicolon
			);
			// The copy is passed to TrackCopy with the token source before it is returned.
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Children are passed through the replacer context in slot order to build the
			// replacement node.
			return TdsEmit.Instance.CreateMLEndIfCommand(
				ctx.Apply(Point),
				ctx.Apply(EndIf),
				ctx.Apply(Semicolon)
			);
		}

		/// <summary>
		/// Class that can create MLEndIfCommand instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private new class NodeFactory : Factory<TdsMLEndIfCommand, TdsMLEndIfCommand.Builder>
		{
			protected override TdsMLEndIfCommand CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLEndIfCommand(ref location);
			}

			protected override TdsMLEndIfCommand CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLEndIfCommand(text);
			}

			public override TdsMLEndIfCommand.Builder CreateBuilder(TdsMLEndIfCommand node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Class that knows how to serialize and deserialize MLEndIfCommand nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TdsMLEndIfCommand>
		{
			/// <summary>
			/// Returns this node type's own fixed uniqueKey constant.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsMLEndIfCommand node, SerializerContext ctx)
			{
				// CreateObject depends on this exact write order when it reads the children back.
				node.Point.Serialize(ctx);
				ctx.Write<TdsKeyword>(node.EndIf);
				ctx.Write<TdsPunctuator>(node.Semicolon);
			}

			protected override TdsMLEndIfCommand CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order they were written and uses the filler
				// constructor, so no location info is restored.
				return new TdsMLEndIfCommand(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsPunctuator)ctx.Read(), 0);
			}
		}

		private static NodeFactory factory;
		private const long uniqueKey = 639276723738968742L;
	}
}
