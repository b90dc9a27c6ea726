/*
 * Models a SHOW statement followed by an object-kind keyword as a syntax tree node with two
 * read-only children, Show and ObjectKind, read by tree code as slots 0 and 1. The internal
 * constructors reject null children through MemberValidation before chaining to protected
 * constructors that only assign fields. The Serializer rebuilds nodes through the unvalidated
 * overload instead. The Builder lets a caller change only ObjectKind: with an origin it copies
 * that node using the new kind, and otherwise it emits a fresh statement through SfEmit. Copy and
 * Replace also rebuild through SfEmit.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	///  SHOW &lt;object_kind&gt; ...
	/// </summary>
	public class SfShowStatement : SqlStat, ISfAst
	{
		/// <summary>
		/// The node name tag.
		/// </summary>
		public const string NodeName = "ShowStatement";

		/// <summary>
		/// Initializer token to trigger services initialization.
		/// </summary>
		 new static private readonly Nil InitToken = SfLanguageServices.InitToken;

		/// <summary>
		/// Returned as the Serializer's Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276724023070632L;

		#region Members
        /// <summary>
        /// SHOW
        /// </summary>
        public readonly SqlKeyword Show;
        /// <summary>
        /// &lt;object_kind&gt;
        /// </summary>
        public readonly SfShowObjectKindKeyword ObjectKind;
		#endregion

		#region Constructors

		/// <summary>
		/// Validation runs inside the this(...) initializer before any field is set; the trailing 0
		/// picks the protected overload that calls base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfShowStatement(SqlKeyword show, SfShowObjectKindKeyword objectKind) :
			this(MemberValidation(show, objectKind) ? show : null, objectKind, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword show, SfShowObjectKindKeyword objectKind)
		{
			// Show is checked first, so when both arguments are null the exception names Show.
			var nullMemberName =
				show == null ? "Show" :
				objectKind == null ? "ObjectKind" :
				null;

			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "SfShowStatement must not contain null members.");
			return true;
		}

		/// <summary>
		/// The __filler argument marks the overload that skips validation; the Serializer's
		/// CreateObject uses it, so children read back from a stream are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfShowStatement(SqlKeyword show, SfShowObjectKindKeyword objectKind,
			System.Int32 __filler) :
			base(0)
		{
			_ = InitToken;
			this.Show = show;
			this.ObjectKind = objectKind;
		}

		[ExcludeFromCodeCoverage]
		internal SfShowStatement(SqlKeyword show, SfShowObjectKindKeyword objectKind,
			ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(show, objectKind) ? show : null, objectKind)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfShowStatement(ref LocationInfo locationInfo,SqlKeyword show, SfShowObjectKindKeyword objectKind) :
			base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			this.Show = show;
			this.ObjectKind = objectKind;
		}

		#region Internal constructors
		[ExcludeFromCodeCoverage]
		protected SfShowStatement(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfShowStatement(Sequence<PlainAtom> text) :
			base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Creates an error node (isError: true) whose two fields stay null;
		/// NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected  internal SfShowStatement(ref LocationInfo locationInfo) :
			base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfShowStatement(PlainAtom node) :
			base(node)
		{
			_ = InitToken;
		}

		#endregion Internal constructors
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.ShowStatement;

		/// <summary>
		/// Index 0 is the SHOW keyword and index 1 the object kind, matching SlotCount (2) and the
		/// Serializer's write order; other indices throw ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Show);
				case 1: return slot.Fill(ObjectKind);
				default:  throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		static private NodeFactory factory;

		[ExcludeFromCodeCoverage]
		static public Factory<SfShowStatement,Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfShowStatement, Builder>
		{
			protected override SfShowStatement CreateErrorNode(ref LocationInfo location) => new SfShowStatement(ref location);
			protected override SfShowStatement CreateErrorNode(Sequence<PlainAtom> text) => new SfShowStatement(text);
			public override Builder CreateBuilder(SfShowStatement node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfShowStatement>
		{
			public override System.Int64 Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject: Show first, then
			/// ObjectKind.
			/// </summary>
			protected override void WriteChildren(SfShowStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Show);
				ctx.Write(node.ObjectKind);
			}

			protected override SfShowStatement CreateObject(SerializerContext ctx)
			{
				return new SfShowStatement(
					(SqlKeyword)ctx.Read(), 
					(SfShowObjectKindKeyword)ctx.Read(), 
					__filler: 0 
					);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfShowStatement>
		{
			/// <summary>
			/// Seeding objectKind from the origin lets the getter show the existing kind until it
			/// is replaced; without an origin the field stays null until set.
			/// </summary>
			public Builder(SfShowStatement origin = null) :
				base(origin)
			{
				if (origin != null)
				{
					objectKind = origin.ObjectKind;
				}
			}

			public override System.Int32 TypeId => SfConstants.ShowStatement;

			
			
			private SfShowObjectKindKeyword objectKind;
			
			
			#region ObjectKind property
			public SfShowObjectKindKeyword ObjectKind
			{
				get { return objectKind; }
				set
				{
					// Null is rejected only when there is no origin; with an origin a null is
					// allowed, because Copy then falls back to the origin's own ObjectKind through
					// ??.
					if (Origin == null)
					{
						if (value == null)
							throw new ArgumentNullException(nameof(value), "ObjectKind value can't be null.");
					}

					objectKind = value;
					// Every successful assignment marks the builder as modified, even if the value
					// is unchanged.
					SetModified();
				}
			}
			#endregion ObjectKind property

			/// <summary>
			/// With an origin, the builder's objectKind goes to Copy, which keeps the origin's
			/// Show; otherwise SfEmit.ShowStatement gets objectKind and the comments, and an
			/// ArgumentNullException it raises is rethrown as a missing-member exception.
			/// </summary>
			protected override SfShowStatement BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(				objectKind,
CopyTrackerToken);
				try
				{
					return SfEmit.Instance.ShowStatement(
objectKind,						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}


		/// <summary>
		/// A null objectKind keeps this node's kind, and Show is always taken from this node:
		/// node.Copy() repeats both children, while node.Copy(k) keeps Show and uses k.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfShowStatement Copy(
			SfShowObjectKindKeyword objectKind = null,			ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var result = SfEmit.Instance.CreateShowStatement(
				Show,
				objectKind ?? ObjectKind
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to both children in slot order and builds the new node
			// through SfEmit.
			return SfEmit.Instance.CreateShowStatement(
				ctx.Apply(Show),
				ctx.Apply(ObjectKind)
			);
		}
		
		[ExcludeFromCodeCoverage]
		#region ISfAst Members

		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion
	}
}
