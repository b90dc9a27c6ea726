/*
 * Represents a column definition option that holds a single OraVisibleOrInvisibleKeyword, with
 * support for building, copying, rewriting and serializing it. The validating constructors refuse
 * a null keyword, while the filler and error constructors store values unchecked. GetSlot exposes
 * the keyword as slot 0. NodeFactory creates error nodes and builders. The Builder edits an
 * existing node through Copy or creates one through OraEmit. The Serializer round-trips the
 * keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraVisibleOrInvisibleColumnOption : OraCompound, ISqlColumnDefinitionOption
	{
		/// <summary>
		/// Set once, in a constructor; it is null on error nodes.
		/// </summary>
		public readonly OraVisibleOrInvisibleKeyword Keyword;
		public const string NodeName = "VisibleOrInvisibleColumnOption";

		#region Constructors for OraVisibleOrInvisibleColumnOption
		/// <summary>
		/// The keyword is validated in the initializer argument, before the base constructor runs.
		/// The conditional always yields keyword, since MemberValidation throws on null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraVisibleOrInvisibleKeyword keyword)
		{
			string nullMemberName = keyword == null ? "Keyword" : null;
			if (nullMemberName != null)
				throw new global::System.ArgumentNullException(nullMemberName, "OraVisibleOrInvisibleColumnOption must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int separates this overload from the validating one; it skips the null check,
		/// and the serializer relies on that.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleKeyword keyword, int __filler) : base(0)
		{
			Keyword = keyword;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{
		}

		/// <summary>
		/// Records the location and stores the keyword; the node is not marked as an error.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVisibleOrInvisibleColumnOption(ref LocationInfo locationInfo, OraVisibleOrInvisibleKeyword keyword) : base(ref locationInfo, false)
		{
			Keyword = keyword;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVisibleOrInvisibleColumnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVisibleOrInvisibleColumnOption (Sequence<PlainAtom> text)
			: base (text)
		{ }

		/// <summary>
		/// Builds an error node with no keyword; NodeFactory uses it for location-based error
		/// nodes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVisibleOrInvisibleColumnOption (ref LocationInfo locationInfo)
			: base (ref locationInfo, isError: true)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVisibleOrInvisibleColumnOption (PlainAtom node)
			: base (node)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.VisibleOrInvisibleColumnOption; }
		}

		/// <summary>
		/// Slot 0 returns Keyword and any other index throws, which matches SlotCount returning 1.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Keyword);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		#endregion

		/// <summary>
		/// The factory is created lazily on first access and reused afterwards.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraVisibleOrInvisibleColumnOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraVisibleOrInvisibleColumnOption, Builder>
		{
			protected override OraVisibleOrInvisibleColumnOption CreateErrorNode(ref LocationInfo location)
			{
				return new OraVisibleOrInvisibleColumnOption(ref location);
			}

			protected override OraVisibleOrInvisibleColumnOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraVisibleOrInvisibleColumnOption(text);
			}

			public override Builder CreateBuilder(OraVisibleOrInvisibleColumnOption node)
			{
				return new Builder(node);
			}

		}
		#region Copy
		/// <summary>
		/// A null keyword means keep the current one. For example, Copy() rebuilds the node with
		/// the same Keyword, and Copy(k2) replaces it with k2.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraVisibleOrInvisibleColumnOption Copy(
			OraVisibleOrInvisibleKeyword keyword = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateVisibleOrInvisibleColumnOption(
                keyword == null ? Keyword : keyword);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		#endregion

		#region IAst implementation
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from ctx.Apply applied to Keyword.
			return OraEmit.Instance.CreateVisibleOrInvisibleColumnOption(
				ctx.Apply(Keyword)
				);
		}
		#endregion
#region Serialization
		private const long uniqueKey = 639276723778709484L;

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraVisibleOrInvisibleColumnOption>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Writes the single child; CreateObject must read it back as the same type.
			/// </summary>
			protected override void WriteChildren(OraVisibleOrInvisibleColumnOption node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			/// <summary>
			/// Uses the filler constructor, so a null keyword read here is not rejected.
			/// </summary>
			protected override OraVisibleOrInvisibleColumnOption CreateObject(SerializerContext ctx)
			{
				return new OraVisibleOrInvisibleColumnOption(
				(OraVisibleOrInvisibleKeyword)ctx.Read(),
				0);
			}
		}
		#endregion

		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraVisibleOrInvisibleColumnOption>
		{
			/// <summary>
			/// Loading the origin's keyword lets the getter report the current value before any
			/// change.
			/// </summary>
			public Builder(OraVisibleOrInvisibleColumnOption origin = null)
				: base(origin)
			{
				if (Origin != null)
				{
					keyword = Origin.Keyword;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.VisibleOrInvisibleColumnOption; }
			}
			private OraVisibleOrInvisibleKeyword keyword;
			public OraVisibleOrInvisibleKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// Null is refused only without an origin. With an origin, null falls through
					// to Copy, which keeps the origin's keyword.
					if (Origin == null && value == null) throw new System.ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}
			/// <summary>
			/// With an origin whose Keyword is K and an unchanged builder, this returns
			/// Origin.Copy(K, token). Without an origin it asks OraEmit for a new node, and an
			/// ArgumentNullException, for example from a keyword that was never set, becomes
			/// GetMissingMemberException's exception.
			/// </summary>
			protected override OraVisibleOrInvisibleColumnOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(keyword, CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.VisibleOrInvisibleColumnOption(keyword);
					}
					catch (System.ArgumentNullException ae)
					{
						throw GetMissingMemberException(ae);
					}
				}
			}
		}
		#endregion
	}

}
