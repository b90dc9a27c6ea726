/*
 * Defines an immutable AST node for an ALTER TABLE action with two required keyword children: a
 * set-or-reset keyword and a second keyword held in Down. The internal constructors reject null
 * children before delegating to protected constructors, which only assign. The protected
 * constructors are also used by the serializer and by the error-node factory. GetSlot, Copy,
 * Replace and the serializer all handle the children in the same order, Keyword then Down. The
 * nested Builder tracks only the keyword's enum kind, so a node built without an origin gets its
 * Down from TdEmit rather than from the builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdAlterTableSetResetDown : SqlAlterTableAction, IT12DataAst
	{
		#region Fields 

		/// <summary>
		/// Gets the Keyword.
		/// </summary>
		public readonly TdSetOrResetKeyword Keyword;

		/// <summary>
		/// Gets the Down.
		/// </summary>
		public readonly TdKeyword Down;

		#endregion

		#region Constructors and initializers

		/// <summary>
		/// Creates an instance of <see cref="TdAlterTableSetResetDown"/>.
		/// </summary>
		/// <param name="keyword">An instance of <see cref="TdSetOrResetKeyword"/></param>
		/// <param name="down">An instance of <see cref="TdKeyword"/></param>
		[ExcludeFromCodeCoverage]
		internal TdAlterTableSetResetDown(TdSetOrResetKeyword keyword, TdKeyword down) :
			this(MemberValidation(keyword, down)? keyword : null, down, 0)
		{

		}

		/// <summary>
		/// The unused int parameter only sets this overload apart from the validating internal
		/// constructor; it assigns the children without null checks, which is why the serializer's
		/// CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableSetResetDown(TdSetOrResetKeyword keyword, TdKeyword down, int __filler) : base(0)
		{
			_ = InitToken;

			Keyword = keyword;
            Down = down;
		}

		/// <summary>
		/// Creates an instance of <see cref="TdAlterTableSetResetDown"/>.
		/// </summary>
		/// <param name="keyword">An instance of <see cref="TdSetOrResetKeyword"/></param>
		/// <param name="down">An instance of <see cref="TdKeyword"/></param>
		/// <param name="locationInfo">the location information to be held by AST object.</param>
		[ExcludeFromCodeCoverage]
		internal TdAlterTableSetResetDown(TdSetOrResetKeyword keyword, TdKeyword down, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(keyword, down)? keyword : null, down)
		{

		}

		/// <summary>
		/// Builds a non-error node at the given location; null checks have already happened in the
		/// internal overload that calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableSetResetDown(ref LocationInfo locationInfo, TdSetOrResetKeyword keyword, TdKeyword down) : base(ref locationInfo, isError: false)
		{
			_ = InitToken;

			Keyword = keyword;
            Down = down;
		}
		
		/// <summary>
		/// Only sets location and error state, so Keyword and Down stay null on nodes made through
		/// this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableSetResetDown(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text, called by NodeFactory; both children are left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAlterTableSetResetDown(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node for a location, called by NodeFactory; isError is fixed to true and the
		/// children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAlterTableSetResetDown(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterTableSetResetDown(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		#endregion

		public const string NodeName = "AlterTableSetResetDown";

		private static readonly Nil InitToken;

		/// <summary>
		/// Returned as Serializer.Key, which tags serialized data as belonging to this node type.
		/// </summary>
		private const long uniqueKey = 639276723623414379L;

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AlterTableSetResetDown;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Keyword and 1 is Down, matching SlotCount of 2; any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Keyword);
				case 1: return slot.Fill(Down);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Reading TdLanguageServices.InitToken forces TdLanguageServices to be initialized before
		/// any instance of this node is constructed.
		/// </summary>
		static TdAlterTableSetResetDown() => InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// Gets the factory object for <see cref="TdAlterTableSetResetDown"/>.
		/// </summary>                
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdAlterTableSetResetDown, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAlterTableSetResetDown, Builder>
		{
			protected override TdAlterTableSetResetDown CreateErrorNode(ref LocationInfo location)
			=> new TdAlterTableSetResetDown(ref location);

			protected override TdAlterTableSetResetDown CreateErrorNode(Sequence<PlainAtom> text)
			=> new TdAlterTableSetResetDown(text);

			public override Builder CreateBuilder(TdAlterTableSetResetDown node) => new Builder(node);
		}
		/// <summary>
		/// A null keyword reuses the existing Keyword node unchanged. A value makes a fresh keyword
		/// node from that enum with default comments. Down is always carried over as it is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAlterTableSetResetDown Copy(
			SetOrResetKeyword? keyword = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = TdEmit.Instance.CreateAlterTableSetResetDown(
				!keyword.HasValue ? Keyword : TdEmit.Instance.SetOrResetKeyword(keyword.Value, default(Comments)),	Down);
			// Links the new node to this one through the tracker token source, so the copy can be
			// traced back to its source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each child through the replacer context and rebuilds the node through TdEmit,
			// so replaced children go through the same creation path as new nodes.
			return TdEmit.Instance.CreateAlterTableSetResetDown(
				ctx.Apply(Keyword), ctx.Apply(Down)
				);
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAlterTableSetResetDown>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdAlterTableSetResetDown node, SerializerContext ctx)
			{
				// Writes Keyword before Down; CreateObject reads them back in that same order, and
				// changing one side alone would swap the children on read.
				ctx.Write(node.Keyword);
				ctx.Write(node.Down);
			}

			protected override TdAlterTableSetResetDown CreateObject(SerializerContext ctx)
			{
				return new TdAlterTableSetResetDown((TdSetOrResetKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		#region Nested Builder class

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAlterTableSetResetDown>
		{
			/// <summary>
			/// Holds only the enum kind, not the keyword node, so comments attached to an origin's
			/// keyword survive only when the kind is left unchanged.
			/// </summary>
			private SetOrResetKeyword keyword;

			public Builder(TdAlterTableSetResetDown origin = null) : base(origin)
			{
				if (origin?.Keyword != null)
				{
					// The origin's keyword Kind is cast back to SetOrResetKeyword so BuildImpl can
					// compare it with the value set later.
					keyword = (SetOrResetKeyword)origin.Keyword.Kind;
				}
			}

			public override int TypeId => TdConstants.AlterTableSetResetDown;

			public SetOrResetKeyword Keyword
			{
				get => keyword;
				set
				{
					_ = Origin;

					keyword = value;
					// Marks the builder as changed after the new kind is stored.
					SetModified();
				}
			}

			protected override TdAlterTableSetResetDown BuildImpl()
			{
				if (Origin != null)
				{
					// Example: if the origin's kind is A and the builder still holds A, Copy
					// receives null and keeps the original Keyword node. If the builder was set to
					// B, Copy builds a new keyword node for B.
					var kept = Origin.Keyword != null && (SetOrResetKeyword)Origin.Keyword.Kind == keyword;
					return Origin.Copy(kept ? null : keyword, CopyTrackerToken);
				}

				// Without an origin, the node is emitted from the kind and the builder's Comments;
				// an ArgumentNullException is rethrown as the missing-member exception from
				// GetMissingMemberException.
				try
				{
					return TdEmit.Instance.AlterTableSetResetDown(keyword, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion

		#region Members validation
		
		/// <summary>
		/// Keyword is checked first, so when both are null the exception names Keyword. The method
		/// either throws or returns true, which lets it sit inside the constructor initializer's
		/// conditional expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdSetOrResetKeyword keyword, TdKeyword down)
		{
			string message = null;
			if (keyword == null) {
				message = "Keyword";
			} else if (down == null){
				message = "Down";
			}
			if(message != null) {
				throw new ArgumentNullException(message, "TdAlterTableSetResetDown must not contain null members.");
			}
			return true;	
		}
		#endregion	
    }
}
