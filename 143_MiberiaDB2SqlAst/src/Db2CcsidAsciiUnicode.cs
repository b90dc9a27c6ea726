/*
 * Defines an immutable syntax-tree node made of a CCSID keyword followed by a keyword value. It
 * implements the create-table option, create-table property and DDL option interfaces, so it can
 * sit in those positions of a statement. The builder stores only the keyword kind as an enum, so
 * the CCSID keyword cannot be changed through the builder or Copy. Every constructor reads
 * InitToken, which makes the class's static initializer, and with it
 * Db2LanguageServices.InitToken, run before any instance exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class Db2CcsidAsciiUnicode : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, IDb2Ast
	{
		public readonly Db2Keyword CCSID;
		public readonly Db2CcsiClauseKeywordValue Keyword;
		
		public const string NodeName = "CcsidAsciiUnicode";
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static Db2CcsidAsciiUnicode.NodeFactory factory;
		private const long uniqueKey = 639276723740133209L;
		
		/// <summary>
		/// The conditional always passes cCSID on, because MemberValidation returns true or throws;
		/// the null branch is never taken.
		/// </summary>
		internal Db2CcsidAsciiUnicode(Db2Keyword cCSID, Db2CcsiClauseKeywordValue keyword) : this(Db2CcsidAsciiUnicode.MemberValidation(cCSID, keyword) ? cCSID : null, keyword, 0)
		{
		}
		
		/// <summary>
		/// Checks CCSID first, so if both are null the exception names CCSID.
		/// </summary>
		private static bool MemberValidation(Db2Keyword cCSID, Db2CcsiClauseKeywordValue keyword)
		{
			string arg = (cCSID == null) ? "CCSID" : ((keyword == null) ? "Keyword" : null);
			if (arg != null) {
				throw new ArgumentNullException(arg, "Db2CcsidAsciiUnicode must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Used by the serializer, so nodes it reads are not null-checked; the int only sets this
		/// overload apart.
		/// </summary>
		protected Db2CcsidAsciiUnicode(Db2Keyword cCSID, Db2CcsiClauseKeywordValue keyword, int __filler) : base(0)
		{
			_ = Db2CcsidAsciiUnicode.InitToken;
			this.CCSID = cCSID;
			this.Keyword = keyword;
		}
		
		internal Db2CcsidAsciiUnicode(Db2Keyword cCSID, Db2CcsiClauseKeywordValue keyword, ref LocationInfo locationInfo) : this(ref locationInfo, Db2CcsidAsciiUnicode.MemberValidation(cCSID, keyword) ? cCSID : null, keyword)
		{
		}
		
		protected Db2CcsidAsciiUnicode(ref LocationInfo locationInfo, Db2Keyword cCSID, Db2CcsiClauseKeywordValue keyword) : base(ref locationInfo, false)
		{
			_ = Db2CcsidAsciiUnicode.InitToken;
			this.CCSID = cCSID;
			this.Keyword = keyword;
		}
		
		protected Db2CcsidAsciiUnicode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = Db2CcsidAsciiUnicode.InitToken;
		}
		
		protected internal Db2CcsidAsciiUnicode(Sequence<PlainAtom> text) : base(text)
		{
			_ = Db2CcsidAsciiUnicode.InitToken;
		}

		protected internal Db2CcsidAsciiUnicode(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = Db2CcsidAsciiUnicode.InitToken;
		}
		
		protected Db2CcsidAsciiUnicode(PlainAtom node) : base(node)
		{
			_ = Db2CcsidAsciiUnicode.InitToken;
		}
		
		protected override int AstType
		{
			get
			{
				return Db2Constants.CcsidAsciiUnicode;
			}
		}
		
		/// <summary>
		/// Slot 0 is the CCSID keyword and slot 1 the keyword value, the same order the serializer
		/// writes.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) {
				return slot.Fill(this.CCSID);
			}
			if (index == 1) {
				return slot.Fill(this.Keyword);
			}
			throw new ArgumentException("Index out of bounds");
		}
		
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		
		public static Factory<Db2CcsidAsciiUnicode, Db2CcsidAsciiUnicode.Builder> Factory
		{
			get
			{
				if (Db2CcsidAsciiUnicode.factory == null) {
					Db2CcsidAsciiUnicode.factory = new Db2CcsidAsciiUnicode.NodeFactory();
				}
				return Db2CcsidAsciiUnicode.factory;
			}
		}
		
		/// <summary>
		/// The CCSID keyword is always reused. When a keyword kind is given, a new keyword node is
		/// created with empty comments, so comments on the old Keyword are not carried over; when
		/// null, the existing Keyword node is kept as it is.
		/// </summary>
		public Db2CcsidAsciiUnicode Copy(CcsiClauseKeywordValue? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2CcsidAsciiUnicode db2CcsidAsciiUnicode = Db2Emit.Instance.CreateCcsidAsciiUnicode(this.CCSID, (keyword != null) ? Db2Emit.Instance.CcsiClauseKeywordValue(keyword.Value, default(Comments)) : this.Keyword);
			base.TrackCopy(db2CcsidAsciiUnicode, trackerTokenSource);
			return db2CcsidAsciiUnicode;
		}
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateCcsidAsciiUnicode(ctx.Apply<Db2Keyword>(this.CCSID), ctx.Apply<Db2CcsiClauseKeywordValue>(this.Keyword));
		}
		
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
		
		private class NodeFactory : Factory<Db2CcsidAsciiUnicode, Db2CcsidAsciiUnicode.Builder>
		{
			protected override Db2CcsidAsciiUnicode CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CcsidAsciiUnicode(ref location);
			}

			protected override Db2CcsidAsciiUnicode CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CcsidAsciiUnicode(text);
			}

			public override Db2CcsidAsciiUnicode.Builder CreateBuilder(Db2CcsidAsciiUnicode node)
			{
				return new Db2CcsidAsciiUnicode.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CcsidAsciiUnicode>
		{
			public override long Key
			{
				get
				{
					return 639276723740133209L;
				}
			}
			
			/// <summary>
			/// CreateObject reads CCSID before Keyword, so this write order must stay the same.
			/// </summary>
			protected override void WriteChildren(Db2CcsidAsciiUnicode node, SerializerContext ctx)
			{
				ctx.Write<Db2Keyword>(node.CCSID);
				ctx.Write<Db2CcsiClauseKeywordValue>(node.Keyword);
			}
			
			protected override Db2CcsidAsciiUnicode CreateObject(SerializerContext ctx)
			{
				return new Db2CcsidAsciiUnicode((Db2Keyword)ctx.Read(), (Db2CcsiClauseKeywordValue)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CcsidAsciiUnicode>
		{
			/// <summary>
			/// Keeps only the origin keyword's Kind, cast to the enum. Without an origin, the
			/// keyword stays at the enum's default value until it is set.
			/// </summary>
			public Builder(Db2CcsidAsciiUnicode origin = null) : base(origin)
			{
				if (origin != null) {
					this.keyword = (CcsiClauseKeywordValue)origin.Keyword.Kind;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return Db2Constants.CcsidAsciiUnicode;
				}
			}
			
			public CcsiClauseKeywordValue Keyword
			{
				get
				{
					return this.keyword;
				}
				set
				{
					_ = base.Origin;
					this.keyword = value;
					base.SetModified();
				}
			}
			
			/// <summary>
			/// With an origin, the keyword is always passed to Copy, so a fresh keyword node with
			/// empty comments replaces the old one even when the kind did not change. Without an
			/// origin, the node is emitted from the keyword and the builder's own comments, and an
			/// ArgumentNullException becomes the base class's missing-member exception.
			/// </summary>
			protected override Db2CcsidAsciiUnicode BuildImpl()
			{
				if (base.Origin != null) {
					return base.Origin.Copy(new CcsiClauseKeywordValue?(this.keyword), base.CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.CcsidAsciiUnicode(this.keyword, base.Comments);
				}
				catch (ArgumentNullException inner)
				{
					throw base.GetMissingMemberException(inner);
				}
			}
			
			private CcsiClauseKeywordValue keyword;
		}
	}
}
