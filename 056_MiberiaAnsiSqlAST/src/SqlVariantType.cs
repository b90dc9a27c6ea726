/*
 * Models the variant data type as a compound node whose only child is the variant keyword. Its
 * name is the text of that keyword's kind, and Names yields a single entry. Because the keyword is
 * the only child, Copy and the Builder carry nothing that can change. A copy reuses the same
 * keyword, and a fresh build passes only Comments to SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// Variant data type
	/// </summary>
	public class SqlVariantType : SqlDataType {
		#region Members

		public new const string NodeName = "VariantType";

		public readonly SqlKeyword Variant;
		#endregion

		#region Constructors

		/// <summary>
		/// Throws ArgumentNullException naming Variant when the keyword is null. Otherwise
		/// MemberValidation returns true and the keyword reaches the assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlVariantType(SqlKeyword variant)
			: this(MemberValidation(variant) ? variant : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword variant)
		{
			string missingMember =
				variant == null ? "Variant" :
				null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "SqlVariantType must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without validation; the Serializer uses it after reading the child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlVariantType(SqlKeyword variant, int __filler)
			: base(0)
		{
			Variant=variant;
		}

		[ExcludeFromCodeCoverage]
		internal SqlVariantType(SqlKeyword variant, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(variant) ? variant : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlVariantType(ref LocationInfo locationInfo, SqlKeyword variant)
			: base(ref locationInfo, false)
		{
			Variant=variant;
		}

		/// <summary>
		/// Error-node constructors forward isError to the base and leave Variant null. The
		/// single-argument LocationInfo overload always passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlVariantType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlVariantType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlVariantType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlVariantType(PlainAtom node)
			:base(node)
		{
		}
		#endregion Constructors

		#region Overridden properties

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.VariantType; }
		}

		#endregion Overridden properties

		public override System.Collections.Generic.IEnumerable<string> Names
		{
			get
			{
				yield return string.Empty;
			}
		}

		/// <summary>
		/// Converts Variant.Kind to its text through EnumValues and does not use format.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			return EnumValues.ToText(Variant.Kind);
		}
		#region Internal structure manipulation API

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Variant fills slot 0, the only slot counted by SlotCount; any other index throws.
			switch(index) {
				case 0:
					return slot.Fill(Variant);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		#endregion Internal structure manipulation API

		#region Factory

		static NodeFactory factory;
		#endregion

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlVariantType, Builder> {
			protected override SqlVariantType CreateErrorNode(ref LocationInfo location)
			{
				return new SqlVariantType(ref location);
			}

			protected override SqlVariantType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlVariantType(text);
			}

			public override Builder CreateBuilder(SqlVariantType node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Factory of factories
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlVariantType, Builder> Factory {
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#region Copy

		/// <summary>
		/// Takes no child arguments, so the copy always wraps this node's Variant keyword before
		/// being registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlVariantType Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateVariantType(
				Variant
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Variant is passed through the replacer context, and a new node is emitted from the
			// result.
			return SqlEmit.Instance.CreateVariantType(
				ctx.Apply(Variant)
			);
		}
		#endregion

		#region Serializer

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlVariantType> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SqlVariantType node, SerializerContext ctx)
			{
				ctx.Write(node.Variant);
			}

			protected override SqlVariantType CreateObject(SerializerContext ctx)
			{
				// Reads back the one child written by WriteChildren, cast to SqlKeyword, and
				// assigns it without validation.
				return new SqlVariantType((SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Unique key
		private const long uniqueKey = 639276723486569088L;
		#endregion Unique key

		#region Builder

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlVariantType> {
			/// <exclude/>
			public Builder(SqlVariantType origin = null)
				: base((SqlVariantType)origin)
			{
			}

			public override int TypeId {
				get { return SqlConstants.VariantType; }
			}


			/// <summary>
			/// With an Origin, the node is copied with the copy tracker token. Otherwise SqlEmit
			/// builds a new node from Comments alone, and an ArgumentNullException becomes the
			/// builder's missing-member exception.
			/// </summary>
			protected override SqlVariantType BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
						CopyTrackerToken
					);
				} else {
					try {
						return SqlEmit.Instance.VariantType(
							Comments
						);
					} catch (ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
