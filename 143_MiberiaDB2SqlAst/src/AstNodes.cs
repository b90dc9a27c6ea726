/*
 * Defines three immutable DB2 expression nodes, each holding a fixed, ordered set of keyword
 * children. Each node lists those children by index through GetSlot and SlotCount. It rebuilds
 * itself through Db2Emit when copied or rewritten, writes the children in slot order and reads
 * them back in the same order, and is built through a nested Builder that comes from a factory
 * created on first use. Constructors that take keywords reject nulls before storing them. The
 * other constructors make error or text-backed nodes whose children stay null. Each class's static
 * constructor copies a shared InitToken from Db2LanguageServices, and every instance constructor
 * path reads it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Atomic expression node with three children in the order Current, Query, OPTIMIZATION;
	/// GetSlot, the serializer, Copy and Replace all depend on that same order.
	/// </summary>
	public class Db2CurrentQueryOptimization : SqlExpr, IDb2Ast
	{
		/// <summary>
		/// Slot 0. The three child fields are set only by the keyword-taking constructors; error,
		/// text and PlainAtom constructors leave them null.
		/// </summary>
		public readonly SqlKeyword Current;

		public readonly SqlKeyword Query;

		public readonly Db2Keyword OPTIMIZATION;

		public const string NodeName = "CurrentQueryOptimization";

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so the null check happens
		/// before the base constructor runs. It either returns true or throws, so the conditional
		/// always passes current through unchanged. The trailing 0 selects the protected storing
		/// overload rather than this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentQueryOptimization(SqlKeyword current, SqlKeyword query, Db2Keyword oPTIMIZATION)
			: this(MemberValidation(current, query, oPTIMIZATION) ? current : default(SqlKeyword), query, oPTIMIZATION, 0)
		{
		}

		/// <summary>
		/// Checks the members in field order and names only the first null one as the exception's
		/// parameter name; for example, a non-null current with both query and OPTIMIZATION null
		/// reports "Query".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword current, SqlKeyword query, Db2Keyword oPTIMIZATION)
		{
			string message;
			if (current == null) message = "Current";
			else if (query == null) message = "Query";
			else if (oPTIMIZATION == null) message = "OPTIMIZATION";
			else message = null;

			if (message != null) throw new ArgumentNullException(message, "Db2CurrentQueryOptimization must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without validation; Serializer.CreateObject calls this overload, so
		/// deserialized values are kept exactly as read. The int parameter only gives this overload
		/// a distinct signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentQueryOptimization(SqlKeyword current, SqlKeyword query, Db2Keyword oPTIMIZATION, int __filler)
			: base(0)
		{
			// The value is discarded; the read only touches InitToken, which the static
			// constructor has already copied from Db2LanguageServices.
			_ = InitToken;
			Current = current;
			Query = query;
			OPTIMIZATION = oPTIMIZATION;
		}

		/// <summary>
		/// Reports Atomic precedence, so precedence comparisons treat the whole keyword sequence as
		/// one indivisible operand.
		/// </summary>
		protected override global::Miberia.AnsiSql.AST.Precedence Precedence
		{
			get
			{
				return global::Miberia.AnsiSql.AST.Precedence.Atomic;
			}
		}

		/// <summary>
		/// Same null check as the plain overload, but chains to the constructor that records source
		/// location and passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentQueryOptimization(SqlKeyword current, SqlKeyword query, Db2Keyword oPTIMIZATION, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, query, oPTIMIZATION) ? current : default(SqlKeyword), query, oPTIMIZATION)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentQueryOptimization(ref LocationInfo locationInfo, SqlKeyword current, SqlKeyword query, Db2Keyword oPTIMIZATION)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Current = current;
			Query = query;
			OPTIMIZATION = oPTIMIZATION;
		}

		/// <summary>
		/// Location-bearing node with an explicit error flag and no children assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentQueryOptimization(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Text-backed node with no children; NodeFactory uses it for error nodes built from a
		/// token sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentQueryOptimization(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes isError true to the base; NodeFactory uses it for error nodes built from a
		/// location alone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentQueryOptimization(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentQueryOptimization(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.CurrentQueryOptimization; }
		}

		/// <summary>
		/// Maps indices 0, 1 and 2 to the children in declaration order and throws
		/// ArgumentException for any other index, so it must stay in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Current);
				case 1:
					return slot.Fill(Query);
				case 2:
					return slot.Fill(OPTIMIZATION);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		/// <summary>
		/// Supplies error nodes through the two error-only constructors; CreateBuilder seeds a
		/// Builder with an existing node, which BuildImpl then copies.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2CurrentQueryOptimization, Builder>
		{
			protected override Db2CurrentQueryOptimization CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentQueryOptimization(ref location);
			}

			protected override Db2CurrentQueryOptimization CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentQueryOptimization(text);
			}

			public override Builder CreateBuilder(Db2CurrentQueryOptimization node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentQueryOptimization, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Creates a new node from the same child references through Db2Emit, then TrackCopy links
		/// it to this node using the optional token source, which defaults to null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentQueryOptimization Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateCurrentQueryOptimization(this.Current, this.Query, this.OPTIMIZATION);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes each child through the replacer context, typed as its declared kind, and builds a
		/// new node from the three results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateCurrentQueryOptimization(ctx.Apply<SqlKeyword>(this.Current), ctx.Apply<SqlKeyword>(this.Query), ctx.Apply<Db2Keyword>(this.OPTIMIZATION));
		}

		/// <summary>
		/// Exported as an ISerializerDelegate; Key tells the serialization layer which node class
		/// the data belongs to.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CurrentQueryOptimization>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2CurrentQueryOptimization node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Current);
				ctx.Write<SqlKeyword>(node.Query);
				ctx.Write<Db2Keyword>(node.OPTIMIZATION);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the first Read fills Current, the second
			/// Query and the third OPTIMIZATION, matching WriteChildren. Reordering either side
			/// would swap children or fail the casts.
			/// </summary>
			protected override Db2CurrentQueryOptimization CreateObject(SerializerContext ctx)
			{
				return new Db2CurrentQueryOptimization(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					0);
			}
		}

		/// <summary>
		/// Returned by Serializer.Key; each node class has its own value.
		/// </summary>
		private const long uniqueKey = 639276723740628222L;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return global::Miberia.DB2.Sql.Ast.Db2LanguageServices.Instance;
			}
		}

		/// <summary>
		/// Sets InitToken here rather than inline; the attribute suppresses the analysis warning
		/// about that.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline")]
		static Db2CurrentQueryOptimization()
		{
			InitToken = global::Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
		}

		private static readonly Nil InitToken;

		/// <summary>
		/// With an origin node, BuildImpl returns a tracked copy of it. Without one, Db2Emit builds
		/// the node from the collected Comments, and an ArgumentNullException for a missing member
		/// is turned into the exception that GetMissingMemberException builds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CurrentQueryOptimization>
		{
			public Builder(Db2CurrentQueryOptimization origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return Db2Constants.CurrentQueryOptimization; }
			}

			protected override Db2CurrentQueryOptimization BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					return Db2Emit.Instance.CurrentQueryOptimization(Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}

	/// <summary>
	/// Same structure as Db2CurrentQueryOptimization, with the three children in the order Current,
	/// Refresh, AGE.
	/// </summary>
	public class Db2CurrentRefreshAge : SqlExpr, IDb2Ast
	{
		public readonly SqlKeyword Current;

		public readonly SqlKeyword Refresh;

		public readonly Db2Keyword AGE;

		public const string NodeName = "CurrentRefreshAge";

		/// <summary>
		/// Validates all three keywords before chaining to the storing constructor selected by the
		/// trailing 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentRefreshAge(SqlKeyword current, SqlKeyword refresh, Db2Keyword aGE)
			: this(MemberValidation(current, refresh, aGE) ? current : default(SqlKeyword), refresh, aGE, 0)
		{
		}

		/// <summary>
		/// Reports the first null member in the order Current, Refresh, AGE; for example, all three
		/// null reports "Current".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword current, SqlKeyword refresh, Db2Keyword aGE)
		{
			string message;
			if (current == null) message = "Current";
			else if (refresh == null) message = "Refresh";
			else if (aGE == null) message = "AGE";
			else message = null;

			if (message != null) throw new ArgumentNullException(message, "Db2CurrentRefreshAge must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated storing path; the serializer's CreateObject calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentRefreshAge(SqlKeyword current, SqlKeyword refresh, Db2Keyword aGE, int __filler)
			: base(0)
		{
			_ = InitToken;
			Current = current;
			Refresh = refresh;
			AGE = aGE;
		}

		protected override global::Miberia.AnsiSql.AST.Precedence Precedence
		{
			get
			{
				return global::Miberia.AnsiSql.AST.Precedence.Atomic;
			}
		}

		/// <summary>
		/// Validating overload that also records source location; the chained constructor passes
		/// isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentRefreshAge(SqlKeyword current, SqlKeyword refresh, Db2Keyword aGE, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, refresh, aGE) ? current : default(SqlKeyword), refresh, aGE)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentRefreshAge(ref LocationInfo locationInfo, SqlKeyword current, SqlKeyword refresh, Db2Keyword aGE)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Current = current;
			Refresh = refresh;
			AGE = aGE;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentRefreshAge(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentRefreshAge(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node with isError true and null children; used by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentRefreshAge(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentRefreshAge(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.CurrentRefreshAge; }
		}

		/// <summary>
		/// Index 2 returns AGE; any index outside 0 to 2 throws, matching SlotCount 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Current);
				case 1:
					return slot.Fill(Refresh);
				case 2:
					return slot.Fill(AGE);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2CurrentRefreshAge, Builder>
		{
			protected override Db2CurrentRefreshAge CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentRefreshAge(ref location);
			}

			protected override Db2CurrentRefreshAge CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentRefreshAge(text);
			}

			public override Builder CreateBuilder(Db2CurrentRefreshAge node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentRefreshAge, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Copies through Db2Emit with the current child references and records the copy link with
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentRefreshAge Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateCurrentRefreshAge(this.Current, this.Refresh, this.AGE);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from whatever the context returns for each child, keeping the slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateCurrentRefreshAge(ctx.Apply<SqlKeyword>(this.Current), ctx.Apply<SqlKeyword>(this.Refresh), ctx.Apply<Db2Keyword>(this.AGE));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CurrentRefreshAge>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2CurrentRefreshAge node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Current);
				ctx.Write<SqlKeyword>(node.Refresh);
				ctx.Write<Db2Keyword>(node.AGE);
			}

			/// <summary>
			/// Arguments are read left to right: Current, Refresh, then AGE, the same order
			/// WriteChildren writes them.
			/// </summary>
			protected override Db2CurrentRefreshAge CreateObject(SerializerContext ctx)
			{
				return new Db2CurrentRefreshAge(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					0);
			}
		}

		/// <summary>
		/// Serializer key for this class, distinct from the other two classes'.
		/// </summary>
		private const long uniqueKey = 639276723740630493L;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return global::Miberia.DB2.Sql.Ast.Db2LanguageServices.Instance;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline")]
		static Db2CurrentRefreshAge()
		{
			InitToken = global::Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
		}

		private static readonly Nil InitToken;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CurrentRefreshAge>
		{
			public Builder(Db2CurrentRefreshAge origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return Db2Constants.CurrentRefreshAge; }
			}

			/// <summary>
			/// Copies Origin when one is set; otherwise builds from Comments through Db2Emit and
			/// converts a missing-member ArgumentNullException.
			/// </summary>
			protected override Db2CurrentRefreshAge BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					return Db2Emit.Instance.CurrentRefreshAge(Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}

	/// <summary>
	/// Atomic expression node with only two children, Current then SQL_CCFLAGS, so its slot,
	/// serializer and replace code all handle two values.
	/// </summary>
	public class Db2CurrentSqlCcflags : SqlExpr, IDb2Ast
	{
		public readonly SqlKeyword Current;

		public readonly Db2Keyword SQL_CCFLAGS;

		public const string NodeName = "CurrentSqlCcflags";

		/// <summary>
		/// Both keywords are null-checked before the storing constructor runs; the trailing 0
		/// selects that constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentSqlCcflags(SqlKeyword current, Db2Keyword sQL_CCFLAGS)
			: this(MemberValidation(current, sQL_CCFLAGS) ? current : default(SqlKeyword), sQL_CCFLAGS, 0)
		{
		}

		/// <summary>
		/// Checks Current first, so a call with both arguments null reports "Current".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword current, Db2Keyword sQL_CCFLAGS)
		{
			string message;
			if (current == null) message = "Current";
			else if (sQL_CCFLAGS == null) message = "SQL_CCFLAGS";
			else message = null;

			if (message != null) throw new ArgumentNullException(message, "Db2CurrentSqlCcflags must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores both children without checks; used when deserializing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentSqlCcflags(SqlKeyword current, Db2Keyword sQL_CCFLAGS, int __filler)
			: base(0)
		{
			_ = InitToken;
			Current = current;
			SQL_CCFLAGS = sQL_CCFLAGS;
		}

		protected override global::Miberia.AnsiSql.AST.Precedence Precedence
		{
			get
			{
				return global::Miberia.AnsiSql.AST.Precedence.Atomic;
			}
		}

		/// <summary>
		/// Validating overload that keeps source location, passing isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentSqlCcflags(SqlKeyword current, Db2Keyword sQL_CCFLAGS, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, sQL_CCFLAGS) ? current : default(SqlKeyword), sQL_CCFLAGS)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentSqlCcflags(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword sQL_CCFLAGS)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Current = current;
			SQL_CCFLAGS = sQL_CCFLAGS;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentSqlCcflags(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentSqlCcflags(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node with isError true and both children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentSqlCcflags(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentSqlCcflags(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.CurrentSqlCcflags; }
		}

		/// <summary>
		/// Only indices 0 and 1 are valid; index 2, which is valid in the other two classes, throws
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Current);
				case 1:
					return slot.Fill(SQL_CCFLAGS);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2CurrentSqlCcflags, Builder>
		{
			protected override Db2CurrentSqlCcflags CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentSqlCcflags(ref location);
			}

			protected override Db2CurrentSqlCcflags CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentSqlCcflags(text);
			}

			public override Builder CreateBuilder(Db2CurrentSqlCcflags node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentSqlCcflags, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Rebuilds through Db2Emit from the two current children and links the copy through
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CurrentSqlCcflags Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateCurrentSqlCcflags(this.Current, this.SQL_CCFLAGS);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the context to Current and SQL_CCFLAGS in slot order and creates a new node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateCurrentSqlCcflags(ctx.Apply<SqlKeyword>(this.Current), ctx.Apply<Db2Keyword>(this.SQL_CCFLAGS));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CurrentSqlCcflags>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2CurrentSqlCcflags node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Current);
				ctx.Write<Db2Keyword>(node.SQL_CCFLAGS);
			}

			/// <summary>
			/// Reads two values in the order WriteChildren wrote them: Current first, then
			/// SQL_CCFLAGS.
			/// </summary>
			protected override Db2CurrentSqlCcflags CreateObject(SerializerContext ctx)
			{
				return new Db2CurrentSqlCcflags(
					(SqlKeyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					0);
			}
		}

		private const long uniqueKey = 639276723740632533L;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return global::Miberia.DB2.Sql.Ast.Db2LanguageServices.Instance;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline")]
		static Db2CurrentSqlCcflags()
		{
			InitToken = global::Miberia.DB2.Sql.Ast.Db2LanguageServices.InitToken;
		}

		private static readonly Nil InitToken;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CurrentSqlCcflags>
		{
			public Builder(Db2CurrentSqlCcflags origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return Db2Constants.CurrentSqlCcflags; }
			}

			/// <summary>
			/// Copies Origin if present; otherwise builds from Comments and converts an
			/// ArgumentNullException through GetMissingMemberException.
			/// </summary>
			protected override Db2CurrentSqlCcflags BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					return Db2Emit.Instance.CurrentSqlCcflags(Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
