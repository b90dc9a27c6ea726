/*
 * Represents the DB2 BUSINESS_TIME WITHOUT OVERLAPS specification as an AST node. It holds an
 * optional leading comma and the BUSINESS_TIME keyword, on top of the Without and Overlaps
 * keywords kept by the base class. Validating constructors require the three keywords to be
 * non-null, while the comma may be empty, and every constructor reads InitToken first. GetSlot,
 * Replace and Serializer all handle the four children in one order: comma, BUSINESS_TIME, Without,
 * Overlaps. The Builder tracks only whether a comma is present and rebuilds through Copy or
 * Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
namespace Miberia.DB2.Sql.Ast
{
	public partial class Db2BusinessTimeWithoutOverlaps : SqlWithoutOverlapSpecification, IDb2Ast
	{
		[Compound.First]
		public readonly Option<SqlPunctuator> Comma;
		[Compound.After("Comma")]
		public readonly Db2Keyword BUSINESS_TIME;
		public const string NodeName = "BusinessTimeWithoutOverlaps";
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		const long uniqueKey = 639276723740215323L;
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword bUSINESS_TIME, SqlKeyword without, SqlKeyword overlaps)
		{
			// The comma is not checked because an empty Option is a valid value. Keywords are
			// checked in the order BUSINESS_TIME, Without, Overlaps, and only the first null one
			// is named.
			var __whichCheck = (bUSINESS_TIME == null) ? "BUSINESS_TIME" : (without == null) ? "Without" : (overlaps == null) ? "Overlaps" : default(string);
			if (__whichCheck != null) throw new System.ArgumentNullException(__whichCheck, "Db2BusinessTimeWithoutOverlaps must not contain null members.");
			return true;
		}

		/// <summary>
		/// Validation runs in the initializer, so a null keyword throws before the base
		/// constructor. When validation succeeds the comma is passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2BusinessTimeWithoutOverlaps(Option<SqlPunctuator> comma, Db2Keyword bUSINESS_TIME, SqlKeyword without, SqlKeyword overlaps) : this(MemberValidation(bUSINESS_TIME, without, overlaps) ? comma : default, bUSINESS_TIME, without, overlaps, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2BusinessTimeWithoutOverlaps(Option<SqlPunctuator> comma, Db2Keyword bUSINESS_TIME, SqlKeyword without, SqlKeyword overlaps, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(bUSINESS_TIME, without, overlaps) ? comma : default, bUSINESS_TIME, without, overlaps) { }

		[ExcludeFromCodeCoverage]
		protected Db2BusinessTimeWithoutOverlaps(Option<SqlPunctuator> comma, Db2Keyword bUSINESS_TIME, SqlKeyword without, SqlKeyword overlaps, int __filler)
		: base(without, overlaps, 0)
		{
			// Reading the static InitToken makes sure its initializer, which reads
			// Db2LanguageServices.InitToken, has run before any node exists.
			_ = InitToken;
			Comma = comma;
			BUSINESS_TIME = bUSINESS_TIME;
		}

		[ExcludeFromCodeCoverage]
		protected Db2BusinessTimeWithoutOverlaps(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, Db2Keyword bUSINESS_TIME, SqlKeyword without, SqlKeyword overlaps)
		: base(ref locationInfo, without, overlaps)
		{
			_ = InitToken;
			Comma = comma;
			BUSINESS_TIME = bUSINESS_TIME;
		}

		[ExcludeFromCodeCoverage]
		protected Db2BusinessTimeWithoutOverlaps(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2BusinessTimeWithoutOverlaps(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2BusinessTimeWithoutOverlaps(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2BusinessTimeWithoutOverlaps(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.BusinessTimeWithoutOverlaps;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Index 0 is always the comma slot, even when the comma is absent, since SlotCount
				// stays 4 and the keywords keep indexes 1 to 3.
				case 0: return Comma.Fill(ref slot);
				case 1: return slot.Fill(BUSINESS_TIME);
				case 2: return slot.Fill(Without);
				case 3: return slot.Fill(Overlaps);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2BusinessTimeWithoutOverlaps, Builder>
		{
			protected override Db2BusinessTimeWithoutOverlaps CreateErrorNode(ref LocationInfo location)
			{
				return new Db2BusinessTimeWithoutOverlaps(ref location);
			}

			protected override Db2BusinessTimeWithoutOverlaps CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2BusinessTimeWithoutOverlaps(text);
			}

			public override Builder CreateBuilder(Db2BusinessTimeWithoutOverlaps node)
			{
				return new Builder(node);
			}
		}

		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2BusinessTimeWithoutOverlaps, Builder> Factory
		{
			get
			{
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2BusinessTimeWithoutOverlaps Copy(bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null keeps the existing comma, true puts in a new comma punctuator, and false gives
			// an empty Option. For example, Copy(false) on a node with a comma yields one without
			// it. The three keywords are reused as they are.
			var result = Db2Emit.Instance.CreateBusinessTimeWithoutOverlaps(comma != null ? comma ?? false ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty : Comma, BUSINESS_TIME, Without, Overlaps);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the optional comma, goes through the replacer context before
			// a new node is emitted.
			return Db2Emit.Instance.CreateBusinessTimeWithoutOverlaps(ctx.Apply(Comma), ctx.Apply(BUSINESS_TIME), ctx.Apply(Without), ctx.Apply(Overlaps));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2BusinessTimeWithoutOverlaps>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2BusinessTimeWithoutOverlaps node, SerializerContext ctx)
			{
				// Written in slot order. CreateObject reads them back in the same order, so the
				// two must change together.
				node.Comma.Serialize(ctx);
				ctx.Write(node.BUSINESS_TIME);
				ctx.Write(node.Without);
				ctx.Write(node.Overlaps);
			}

			protected override Db2BusinessTimeWithoutOverlaps CreateObject(SerializerContext ctx)
			{
				return new Db2BusinessTimeWithoutOverlaps(Option<SqlPunctuator>.Read(ctx), (Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2BusinessTimeWithoutOverlaps>
		{
			/// <summary>
			/// Only the comma is editable; this builder holds no keywords.
			/// </summary>
			bool? comma;

			public Builder(Db2BusinessTimeWithoutOverlaps origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// Sets true only when the origin has a comma. Otherwise it stays null, which
					// Copy treats as keeping the origin's empty comma.
					if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.BusinessTimeWithoutOverlaps;
				}
			}

			public bool? Comma
			{
				get
				{
					return comma;
				}
				set
				{
					comma = value;
					SetModified();
				}
			}

			protected override Db2BusinessTimeWithoutOverlaps BuildImpl()
			{
				// With an origin, Copy keeps the origin's keywords and applies only the comma
				// choice.
				if(Origin != null) 
					return Origin.Copy(comma, CopyTrackerToken);
				try
				{
					// Without an origin, only the comma choice and the inherited Comments are
					// passed to Db2Emit. A null-argument error from that call becomes the
					// missing-member exception.
					return Db2Emit.Instance.BusinessTimeWithoutOverlaps(comma, Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
