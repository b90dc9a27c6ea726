/*
 * Represents a syntax-tree node that pairs an object-name keyword with a name. GetCommentType
 * returns the keyword's text for this node. The internal constructors reject null members and then
 * forward to protected constructors that assign fields without checks. The serializer and the
 * error-node factory use those unchecked constructors. The node exposes two ordered slots, and the
 * serializer writes and reads them in that same order. Builder holds the keyword as a kind and the
 * name as a member, and it builds by copying an origin or by emitting a new node.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
	public class SqlObjectName : SqlCompound, ISqlCommentType {
		public readonly SqlObjectNameKeyword Keyword;

		public readonly SqlName ObjectName;

		public const string NodeName = "ObjectName";

		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type among the exported serializer
		/// delegates.
		/// </summary>
		private const long uniqueKey = 639276723485522578L;

		public string GetCommentType() {
			// A missing keyword or a null keyword text yields an empty string rather than null.
			return this.Keyword?.Text ?? "";
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so keyword is always passed through.
		/// Running it in the initializer performs the check before the base constructor. The
		/// trailing 0 selects the unchecked overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlObjectName(SqlObjectNameKeyword keyword, SqlName objectName) : this(MemberValidation(keyword, objectName) ? keyword : null, objectName, 0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlObjectNameKeyword keyword, SqlName objectName) {
			// Keyword is checked first, so if both members are null the exception names "Keyword".
			string missing = keyword == null ? "Keyword" : objectName == null ? "ObjectName" : null;
			if (missing != null) {
				throw new ArgumentNullException(missing, "SqlObjectName must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlObjectName(SqlObjectNameKeyword keyword, SqlName objectName, int __filler) : base(0) {
			this.Keyword = keyword;
			ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		internal SqlObjectName(SqlObjectNameKeyword keyword, SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, objectName) ? keyword : null, objectName) {
		}

		[ExcludeFromCodeCoverage]
		protected SqlObjectName(ref LocationInfo locationInfo, SqlObjectNameKeyword keyword, SqlName objectName) : base(ref locationInfo, false) {
			this.Keyword = keyword;
			ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		protected SqlObjectName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlObjectName(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlObjectName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected SqlObjectName(PlainAtom node) : base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return SqlConstants.ObjectName;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill((Atom)this.Keyword);
			}
			if (index == 1) {
				return slot.Fill((ICompound)ObjectName);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlObjectName, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public SqlObjectName Copy(ObjectNameKeyword? keyword = null, SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			SqlObjectName copy = SqlEmit.Instance.CreateObjectName(!keyword.HasValue ? this.Keyword : SqlEmit.Instance.ObjectNameKeyword(keyword.Value, default(Comments)), objectName ?? ObjectName);
			TrackCopy((Compound)copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SqlEmit.Instance.CreateObjectName(ctx.Apply<SqlObjectNameKeyword>(this.Keyword), ctx.Apply<SqlName>(ObjectName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlObjectName, Builder> {
			protected override SqlObjectName CreateErrorNode(ref LocationInfo location) {
				return new SqlObjectName(ref location);
			}

			protected override SqlObjectName CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlObjectName(text);
			}

			public override Builder CreateBuilder(SqlObjectName node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlObjectName> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SqlObjectName node, SerializerContext ctx) {
				ctx.Write<SqlObjectNameKeyword>(node.Keyword);
				ctx.Write<SqlName>(node.ObjectName);
			}

			protected override SqlObjectName CreateObject(SerializerContext ctx) {
				return new SqlObjectName((SqlObjectNameKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlObjectName> {
			private ObjectNameKeyword keyword;
			private BaseBuilder.Member<SqlName> objectName;

			public Builder(SqlObjectName origin = null) : base(origin) {
				if (origin != null) {
					keyword = (ObjectNameKeyword)origin.Keyword.Kind;
					objectName.Value = origin.ObjectName;
				}
			}

			public override int TypeId {
				get {
					return SqlConstants.ObjectName;
				}
			}

			public ObjectNameKeyword Keyword {
				get {
					return keyword;
				}
				set {
					_ = Origin;
					keyword = value;
					SetModified();
				}
			}

			public SqlName ObjectName {
				get {
					return objectName.Value;
				}
				set {
					// Null is rejected as soon as it is assigned, not later at build time.
					objectName.SetValue(value ?? throw new ArgumentNullException("value", "ObjectName value can't be null."), this);
				}
			}

			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
			}

			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetObjectNameSlot() {
				// The accessor returns a reference to the objectName field, so the proxy reads and
				// writes this builder's own storage rather than a copy.
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.objectName));
			}

			/// <summary>
			/// With an origin, the node is built through Copy so that copy tracking links it to the
			/// origin. Otherwise it is emitted with the builder's comments, and an
			/// ArgumentNullException from the emitter is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlObjectName BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(keyword, objectName.GetValue(), CopyTrackerToken);
				}
				try {
					return SqlEmit.Instance.ObjectName(keyword, objectName.GetValue(), Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
