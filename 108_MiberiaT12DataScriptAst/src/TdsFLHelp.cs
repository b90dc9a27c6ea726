/*
 * Represents a help statement that can stand at the top level of a script, as a syntax tree node
 * whose single child is a keyword. Internal constructors reject a null keyword, while the
 * serializer rebuilds nodes through an unchecked constructor. Copies, replacements and builder
 * output are all created through TdsEmit. The nested Builder has no editable members, so it either
 * copies its origin or asks the emitter for a fresh node that carries only comments.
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
	public class TdsFLHelp : TdsStat, IFLoadAst, ITdsScriptTopLevelStatement
	{
		public readonly TdsKeyword Help;

		public new const string NodeName = "FLHelp";

		private const long uniqueKey = 639276723738934373L;

		/// <summary>
		/// MemberValidation throws on a null keyword and otherwise returns true, so the conditional
		/// passes help through unchanged; the 0 only selects the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLHelp(TdsKeyword help)
			: this(
				MemberValidation(help) ? help : null,
				0
			)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword help)
		{
			if (help == null) throw new ArgumentNullException("Help", "TdsFLHelp must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores help without checking it; the int parameter only distinguishes this overload,
		/// which the serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLHelp(TdsKeyword help, int __filler)
			: base(0)
		{
			Help = help;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLHelp(TdsKeyword help, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(help) ? help : null) { }

		[ExcludeFromCodeCoverage]
		protected TdsFLHelp(ref LocationInfo locationInfo, TdsKeyword help)
			: base(ref locationInfo, false)
		{
			Help = help;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLHelp(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <summary>
		/// Creates an error node with the given text.
		/// </summary>
		/// <param name="text"></param>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLHelp(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Creates an error node with the given location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLHelp(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsFLHelp(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLHelp; } }

		/// <summary>
		/// The only valid slot is 0, the keyword; SlotCount must stay 1 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Help);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLHelp, Builder>
		{
            protected override TdsFLHelp CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLHelp(ref location);
            }

            protected override TdsFLHelp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLHelp(text);
            }

            public override Builder CreateBuilder(TdsFLHelp node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLHelp, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		/// <summary>
		/// Takes no member overrides, so the copy always reuses this node's keyword and differs
		/// only as a new, tracked instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsFLHelp Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsFLHelp result = TdsEmit.Instance.CreateFLHelp(
				this.Help
			);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLHelp(
				ctx.Apply(this.Help));
		}

		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLHelp>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the single child that CreateObject reads back.
			/// </summary>
			protected override void WriteChildren(TdsFLHelp node, SerializerContext ctx)
			{
				ctx.Write(node.Help);
			}

			protected override TdsFLHelp CreateObject(SerializerContext ctx)
			{
				return new TdsFLHelp(
					(TdsKeyword)ctx.Read(),
					0
				);
			}
		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLHelp>
		{
			/// <summary>
			/// Keeps no member state, so whether an origin is given decides everything BuildImpl
			/// does.
			/// </summary>
			public Builder(TdsFLHelp origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return TdsConstants.FLHelp; } }

			/// <summary>
			/// With an origin, copies it and passes the tracking token. Otherwise it calls
			/// TdsEmit.FLHelp with only the builder's comments, and reports an
			/// ArgumentNullException as a missing member.
			/// </summary>
			protected override TdsFLHelp BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
						CopyTrackerToken
					);
				try
				{
					return TdsEmit.Instance.FLHelp(
						Comments
					);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
		#endregion
	}
}
