/*
 * Defines three parse-tree node types for SQL/JSON table behavior clauses: one holding an Empty
 * keyword, one holding Empty and Object keywords, and one holding an Error keyword. Each node
 * stores its keywords in readonly fields and exposes them to generic tree code through numbered
 * slots. Each node also provides copy, replace, builder and factory hooks. Normal constructors
 * reject null keywords up front, while the error-node constructors leave the keyword fields null.
 * A nested serializer writes the keywords in slot order and reads them back in the same order
 * through an unvalidated constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// Node with a single keyword child. It is filled on every validated path and stays null on
	/// nodes made by the error constructors.
	/// </summary>
	public class SqlEmptyBehavior : SqlJsonTableBehaviorStart {

		/// <summary>
		/// Can be null only on error nodes, so code walking arbitrary trees should not assume a
		/// value here.
		/// </summary>
		public readonly SqlKeyword Empty;
		public const string NodeName = "EmptyBehavior";
		static NodeFactory factory;
		/// <summary>
		/// Used only as the Key of the nested Serializer below.
		/// </summary>
		const long uniqueKey = 639276723485965784L;
		/// <summary>
		/// MemberValidation is called inside the argument list, so the null check runs before the
		/// base constructor. It either throws or returns true, so the conditional always forwards
		/// empty unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlEmptyBehavior(SqlKeyword empty)
			: this(MemberValidation(empty) ? empty : null,
			0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword empty) {
			string argName
				= empty == null ? "Empty" : null;
			if(argName != null) {
				throw new ArgumentNullException(argName, "SqlEmptyBehavior must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Unvalidated path. The int only makes this signature differ from the internal one-keyword
		/// constructor and is otherwise ignored; the Serializer uses it so read data is not checked
		/// again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlEmptyBehavior(
			SqlKeyword empty,
			int __filler)
			: base(0) {
			this.Empty = empty;
		}
		/// <summary>
		/// Validates first, then hands off to the protected overload that takes the location first
		/// and passes isError as false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlEmptyBehavior(SqlKeyword empty, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(empty) ? empty : null) {
		}
		[ExcludeFromCodeCoverage]
		protected SqlEmptyBehavior(
			ref LocationInfo locationInfo,
			SqlKeyword empty)
			: base(ref locationInfo, false) {
			this.Empty = empty;
		}
		/// <summary>
		/// Sets no keyword, so Empty stays null whatever isError is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlEmptyBehavior(
			ref LocationInfo locationInfo,
			bool isError)
			: base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Error node built from raw text; NodeFactory uses this when it is given text instead of a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyBehavior(Sequence<PlainAtom> text) :
			base(text) {
		}
		/// <summary>
		/// Error node at a location: isError is fixed to true and Empty stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyBehavior(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected SqlEmptyBehavior(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.EmptyBehavior; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if(index == 0) { return slot.Fill(this.Empty); } throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 1; }
		}
		[ExcludeFromCodeCoverage]
		public static new Factory<SqlEmptyBehavior, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		public SqlEmptyBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = SqlEmit.Instance.CreateEmptyBehavior(Empty);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SqlEmit.Instance.CreateEmptyBehavior(ctx.Apply(Empty));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlEmptyBehavior, Builder> {
			protected override SqlEmptyBehavior CreateErrorNode(ref LocationInfo location) {
				return new SqlEmptyBehavior(ref location);
			}
			protected override SqlEmptyBehavior CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlEmptyBehavior(text);
			}
			public override Builder CreateBuilder(SqlEmptyBehavior node) {
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlEmptyBehavior> {
			public override long Key {
				get { return SqlEmptyBehavior.uniqueKey; }
			}
			/// <summary>
			/// Write order defines the stream layout; CreateObject must read in this same order.
			/// </summary>
			protected override void WriteChildren(SqlEmptyBehavior node, SerializerContext ctx) {
				ctx.Write(node.Empty);
			}
			/// <summary>
			/// The read keyword goes to the unvalidated constructor, so a null read back is not
			/// rejected here.
			/// </summary>
			protected override SqlEmptyBehavior CreateObject(SerializerContext ctx) {
				return new SqlEmptyBehavior((SqlKeyword)ctx.Read(),
					0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlEmptyBehavior> {
			public Builder(SqlEmptyBehavior origin = null) : base(origin) { }
			public override int TypeId {
				get { return SqlConstants.EmptyBehavior; }
			}
			/// <summary>
			/// With an origin, building means copying it and passing the builder's tracker token.
			/// Without one, SqlEmit builds the node from the collected Comments.
			/// </summary>
			protected override SqlEmptyBehavior BuildImpl() {
				if(this.Origin != null) {
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try {
					return SqlEmit.Instance.EmptyBehavior(Comments);
				} catch(ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// Two-keyword variant; both keywords must be non-null on validated paths.
	/// </summary>
	public class SqlEmptyObjectBehavior : SqlJsonTableBehaviorStart {

		public readonly SqlKeyword Empty;
		public readonly SqlKeyword Object;
		public const string NodeName = "EmptyObjectBehavior";
		static NodeFactory factory;
		const long uniqueKey = 639276723485966868L;
		[ExcludeFromCodeCoverage]
		internal SqlEmptyObjectBehavior(SqlKeyword empty, SqlKeyword @object)
			: this(MemberValidation(empty, @object) ? empty : null,
			@object,
			0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword empty, SqlKeyword @object) {
			string argName
				= empty == null ? "Empty"
				: @object == null ? "Object"
				: null;
			if(argName != null) {
				throw new ArgumentNullException(argName, "SqlEmptyObjectBehavior must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Unvalidated two-keyword path, used by the Serializer; the int is ignored.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlEmptyObjectBehavior(
			SqlKeyword empty,
			SqlKeyword @object,
			int __filler)
			: base(0) {
			this.Empty = empty;
			this.Object = @object;
		}
		[ExcludeFromCodeCoverage]
		internal SqlEmptyObjectBehavior(SqlKeyword empty, SqlKeyword @object, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(empty, @object) ? empty : null, @object) {
		}
		[ExcludeFromCodeCoverage]
		protected SqlEmptyObjectBehavior(
			ref LocationInfo locationInfo,
			SqlKeyword empty,
			SqlKeyword @object)
			: base(ref locationInfo, false) {
			this.Empty = empty;
			this.Object = @object;
		}
		/// <summary>
		/// Sets neither keyword, so both Empty and Object stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlEmptyObjectBehavior(
			ref LocationInfo locationInfo,
			bool isError)
			: base(ref locationInfo, isError) {
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyObjectBehavior(Sequence<PlainAtom> text) :
			base(text) {
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyObjectBehavior(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected SqlEmptyObjectBehavior(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.EmptyObjectBehavior; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if(index == 0) { return slot.Fill(this.Empty); } else if(index == 1) { return slot.Fill(this.Object); } throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}
		[ExcludeFromCodeCoverage]
		public static new Factory<SqlEmptyObjectBehavior, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		public SqlEmptyObjectBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = SqlEmit.Instance.CreateEmptyObjectBehavior(Empty, Object);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SqlEmit.Instance.CreateEmptyObjectBehavior(ctx.Apply(Empty), ctx.Apply(Object));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlEmptyObjectBehavior, Builder> {
			protected override SqlEmptyObjectBehavior CreateErrorNode(ref LocationInfo location) {
				return new SqlEmptyObjectBehavior(ref location);
			}
			protected override SqlEmptyObjectBehavior CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlEmptyObjectBehavior(text);
			}
			public override Builder CreateBuilder(SqlEmptyObjectBehavior node) {
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlEmptyObjectBehavior> {
			public override long Key {
				get { return SqlEmptyObjectBehavior.uniqueKey; }
			}
			/// <summary>
			/// Empty is written before Object; swapping these lines would make CreateObject read
			/// the keywords into the wrong fields.
			/// </summary>
			protected override void WriteChildren(SqlEmptyObjectBehavior node, SerializerContext ctx) {
				ctx.Write(node.Empty);
				ctx.Write(node.Object);
			}
			/// <summary>
			/// The two Read calls are evaluated left to right, so the first value read becomes
			/// Empty and the second becomes Object.
			/// </summary>
			protected override SqlEmptyObjectBehavior CreateObject(SerializerContext ctx) {
				return new SqlEmptyObjectBehavior((SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlEmptyObjectBehavior> {
			public Builder(SqlEmptyObjectBehavior origin = null) : base(origin) { }
			public override int TypeId {
				get { return SqlConstants.EmptyObjectBehavior; }
			}
			/// <summary>
			/// Same flow as the other builders: copy the origin if present, otherwise emit from
			/// Comments and rewrap null-member errors.
			/// </summary>
			protected override SqlEmptyObjectBehavior BuildImpl() {
				if(this.Origin != null) {
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try {
					return SqlEmit.Instance.EmptyObjectBehavior(Comments);
				} catch(ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// Single-keyword node holding Error, with the same construction rules as the Empty variant.
	/// </summary>
	public class SqlErrorBehavior : SqlJsonTableBehaviorStart {

		public readonly SqlKeyword Error;
		public const string NodeName = "ErrorBehavior";
		static NodeFactory factory;
		const long uniqueKey = 639276723485967849L;
		[ExcludeFromCodeCoverage]
		internal SqlErrorBehavior(SqlKeyword error)
			: this(MemberValidation(error) ? error : null,
			0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword error) {
			string argName
				= error == null ? "Error" : null;
			if(argName != null) {
				throw new ArgumentNullException(argName, "SqlErrorBehavior must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Unvalidated path for the Serializer; the int only separates this signature from the
		/// internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlErrorBehavior(
			SqlKeyword error,
			int __filler)
			: base(0) {
			this.Error = error;
		}
		[ExcludeFromCodeCoverage]
		internal SqlErrorBehavior(SqlKeyword error, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(error) ? error : null) {
		}
		[ExcludeFromCodeCoverage]
		protected SqlErrorBehavior(
			ref LocationInfo locationInfo,
			SqlKeyword error)
			: base(ref locationInfo, false) {
			this.Error = error;
		}
		/// <summary>
		/// Leaves Error null whatever isError is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlErrorBehavior(
			ref LocationInfo locationInfo,
			bool isError)
			: base(ref locationInfo, isError) {
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlErrorBehavior(Sequence<PlainAtom> text) :
			base(text) {
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlErrorBehavior(ref LocationInfo locationInfo) :
			base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected SqlErrorBehavior(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.ErrorBehavior; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if(index == 0) { return slot.Fill(this.Error); } throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 1; }
		}
		[ExcludeFromCodeCoverage]
		public static new Factory<SqlErrorBehavior, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		public SqlErrorBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = SqlEmit.Instance.CreateErrorBehavior(Error);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SqlEmit.Instance.CreateErrorBehavior(ctx.Apply(Error));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlErrorBehavior, Builder> {
			protected override SqlErrorBehavior CreateErrorNode(ref LocationInfo location) {
				return new SqlErrorBehavior(ref location);
			}
			protected override SqlErrorBehavior CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlErrorBehavior(text);
			}
			public override Builder CreateBuilder(SqlErrorBehavior node) {
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlErrorBehavior> {
			public override long Key {
				get { return SqlErrorBehavior.uniqueKey; }
			}
			/// <summary>
			/// A single child is written, and CreateObject reads back exactly one value.
			/// </summary>
			protected override void WriteChildren(SqlErrorBehavior node, SerializerContext ctx) {
				ctx.Write(node.Error);
			}
			protected override SqlErrorBehavior CreateObject(SerializerContext ctx) {
				return new SqlErrorBehavior((SqlKeyword)ctx.Read(),
					0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlErrorBehavior> {
			public Builder(SqlErrorBehavior origin = null) : base(origin) { }
			public override int TypeId {
				get { return SqlConstants.ErrorBehavior; }
			}
			/// <summary>
			/// Copies the origin when there is one; otherwise emits from Comments and converts a
			/// null-member failure into the builder's missing-member exception.
			/// </summary>
			protected override SqlErrorBehavior BuildImpl() {
				if(this.Origin != null) {
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try {
					return SqlEmit.Instance.ErrorBehavior(Comments);
				} catch(ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
