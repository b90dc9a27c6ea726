/*
 * Models a DB2 ACCORDING TO XMLSCHEMA clause as a syntax-tree node with readonly fields: three
 * required keywords, an optional IN keyword, optional parentheses and a comma-separated sequence
 * of schema elements. Nodes come either from the internal constructors, which check the required
 * members for null first, or from the nested Builder. The Builder's BuildImpl either copies an
 * origin node or emits a new one through Db2Emit. GetSlot exposes the seven members in source
 * order for traversal, and the Serializer writes and reads them in that same order under this
 * type's key.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// A clause referencing XML schemas.
	/// EBNF: "ACCORDING" "TO" "XMLSCHEMA" ["IN"] ["("] xml-schema-element {"," xml-schema-element} [")"]
	/// </summary>
	public class Db2AccordingToClause : Db2Compound
	{
		/// <summary>
		/// ACCORDING, To, XMLSCHEMA and Elements are the members MemberValidation checks for null;
		/// In, Lpar and Rpar are Option values and may be empty.
		/// </summary>
		public readonly Db2Keyword ACCORDING;
		public readonly SqlKeyword To;
		public readonly Db2Keyword XMLSCHEMA;
		public readonly Option<SqlKeyword> In;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<Db2XmlSchemaElement, SqlComma> Elements;
		public readonly Option<SqlPunctuator> Rpar;
		public const string NodeName = "AccordingToClause";
		/// <summary>
		/// Created on the first access to Factory and then kept for later calls.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723740523561L;

		#region Constructors

		/// <summary>
		/// MemberValidation either returns true or throws, so the ternary always passes aCCORDING
		/// on and its null branch is never taken; the trailing 0 selects the protected overload
		/// that assigns without checking again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AccordingToClause(
			Db2Keyword aCCORDING,
			SqlKeyword to,
			Db2Keyword xMLSCHEMA,
			Option<SqlKeyword> @in,
			Option<SqlPunctuator> lpar,
			Sequence<Db2XmlSchemaElement, SqlComma> elements,
			Option<SqlPunctuator> rpar)
			: this(
				MemberValidation(
					aCCORDING: aCCORDING,
					to: to,
					xMLSCHEMA: xMLSCHEMA,
					elements: elements) ? aCCORDING : null,
				to,
				xMLSCHEMA,
				@in,
				lpar,
				elements,
				rpar,
				0)
		{
		}

		/// <summary>
		/// Checks the required members in declaration order and names only the first null one. For
		/// example, with To and Elements both null, the exception's parameter name is "To". The
		/// Option members are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			Db2Keyword aCCORDING,
			SqlKeyword to,
			Db2Keyword xMLSCHEMA,
			Sequence<Db2XmlSchemaElement, SqlComma> elements)
		{
			string nullMember =
				aCCORDING == null ? "ACCORDING" :
				to == null ? "To" :
				xMLSCHEMA == null ? "XMLSCHEMA" :
				elements == null ? "Elements" :
				 null;

			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "Db2AccordingToClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused __filler argument only gives this overload a signature distinct from the
		/// internal one with the same members. It assigns whatever it is given, and
		/// Serializer.CreateObject reaches it by passing 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AccordingToClause(
			Db2Keyword aCCORDING,
			SqlKeyword to,
			Db2Keyword xMLSCHEMA,
			Option<SqlKeyword> @in,
			Option<SqlPunctuator> lpar,
			Sequence<Db2XmlSchemaElement, SqlComma> elements,
			Option<SqlPunctuator> rpar,
			int __filler)
			: base(0)
		{
			// If some member is null let the exception be raised at some
			// point during parse, so we can attach location info to it.

			this.ACCORDING = aCCORDING;
			this.To = to;
			this.XMLSCHEMA = xMLSCHEMA;
			this.In = @in;
			this.Lpar = lpar;
			this.Elements = elements;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Runs the same null checks as the location-free constructor, then chains to the protected
		/// overload that hands locationInfo to the base class with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AccordingToClause(
			Db2Keyword aCCORDING,
			SqlKeyword to,
			Db2Keyword xMLSCHEMA,
			Option<SqlKeyword> @in,
			Option<SqlPunctuator> lpar,
			Sequence<Db2XmlSchemaElement, SqlComma> elements,
			Option<SqlPunctuator> rpar,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,

				MemberValidation(
					aCCORDING: aCCORDING,
					to: to,
					xMLSCHEMA: xMLSCHEMA,
					elements: elements) ? aCCORDING : null,

				to,
				xMLSCHEMA,
				@in,
				lpar,
				elements,
				rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AccordingToClause(
			ref LocationInfo locationInfo,
			Db2Keyword aCCORDING,
			SqlKeyword to,
			Db2Keyword xMLSCHEMA,
			Option<SqlKeyword> @in,
			Option<SqlPunctuator> lpar,
			Sequence<Db2XmlSchemaElement, SqlComma> elements,
			Option<SqlPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			// If some member is null let the exception be raised at some
			// point during parse, so we can attach location info to it.

			this.ACCORDING = aCCORDING;
			this.To = to;
			this.XMLSCHEMA = xMLSCHEMA;
			this.In = @in;
			this.Lpar = lpar;
			this.Elements = elements;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AccordingToClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		#endregion
		#region Implementation of Node interface.

		/// <summary>
		/// Error-node constructors reached through NodeFactory.CreateErrorNode leave all member
		/// fields at their defaults, so code reading an error node's members must expect that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AccordingToClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AccordingToClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AccordingToClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType => Db2Constants.AccordingToClause;

		/// <summary>
		/// Maps indexes 0 to 6 to the members in source order. Required members fill the slot
		/// directly, while Option and Sequence members fill it themselves, and any other index
		/// throws. SlotCount must match the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.ACCORDING);
				case 1: return slot.Fill(this.To);
				case 2: return slot.Fill(this.XMLSCHEMA);
				case 3: return this.In.Fill(ref slot);
				case 4: return this.Lpar.Fill(ref slot);
				case 5: return this.Elements.Fill(ref slot);
				case 6: return this.Rpar.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 7;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2AccordingToClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// For each nullable flag, null keeps this node's value, true inserts the shared keyword or
		/// punctuator, and false empties it. For example, Copy(lpar: false, rpar: false) drops both
		/// parentheses but keeps In and Elements. A null elements keeps the current sequence, and
		/// the three required keywords are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AccordingToClause Copy(
			Nullable<Boolean> @in = null,
			Nullable<Boolean> lpar = null,
			Sequence<Db2XmlSchemaElement, SqlComma> elements = null,
			Nullable<Boolean> rpar = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateAccordingToClause(
				ACCORDING,
				To,
				XMLSCHEMA,
				@in.HasValue ? (@in.Value ? (Option<SqlKeyword>)Miberia.AnsiSql.AST.Keyword.In : Option.Empty) : this.In,
				lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : this.Lpar,
				elements ?? this.Elements,
				rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : this.Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from all seven members, each passed through ctx.Apply, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAccordingToClause(
				ctx.Apply(this.ACCORDING),
				ctx.Apply(this.To),
				ctx.Apply(this.XMLSCHEMA),
				ctx.Apply(this.In),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.Elements),
				ctx.Apply(this.Rpar)
			);
		}


		#endregion

		#region NodeFactory class

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2AccordingToClause, Builder>
		{
			protected override Db2AccordingToClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AccordingToClause(ref location);
			}

			protected override Db2AccordingToClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AccordingToClause(text);
			}

			public override Builder CreateBuilder(Db2AccordingToClause node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serializer class

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute( typeof( Zenletia.Common.Serialization.ISerializerDelegate) )]
		internal class Serializer : CompoundSerializer<Db2AccordingToClause>
		{
			public override long Key
			{
				get	{	return Db2AccordingToClause.uniqueKey;	}
			}

			/// <summary>
			/// Writes the members in slot order; CreateObject reads them back positionally, so the
			/// two methods must keep the same order.
			/// </summary>
			protected override void WriteChildren(Db2AccordingToClause node, SerializerContext ctx)
			{
				ctx.Write<Db2Keyword>(node.ACCORDING);
				ctx.Write<SqlKeyword>(node.To);
				ctx.Write<Db2Keyword>(node.XMLSCHEMA);
				node.In.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.Elements.Serialize<Db2XmlSchemaElement, SqlComma>(ctx);
				node.Rpar.Serialize(ctx);
			}

			/// <summary>
			/// The trailing 0 selects the unchecked constructor, so the members are assigned
			/// exactly as read.
			/// </summary>
			protected override Db2AccordingToClause CreateObject(SerializerContext ctx)
			{
				return new Db2AccordingToClause(
					(Db2Keyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					Sequence<Db2XmlSchemaElement, SqlComma>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					0);
			}
		}

		#endregion

		#region Builder class

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AccordingToClause>
		{
			#region Member variables
			/// <summary>
			/// Null means no change is requested, and Copy then keeps the origin's member; true or
			/// false adds or removes the optional token.
			/// </summary>
			Nullable< Boolean> @in = null;
			Nullable< Boolean> lpar = null;
			Sequence<Db2XmlSchemaElement, SqlComma> elements = null;
			SequenceBuilder<Db2XmlSchemaElement, SqlComma> elementsBuilder = null;
			Nullable< Boolean> rpar = null;
			#endregion

			#region Constructors
			public Builder(Db2AccordingToClause origin = null): base(origin)
			{
				if (origin != null)
				{
					// A present option sets the flag to true, but an absent one leaves it null
					// rather than false, which Copy treats as keeping the origin's empty value.
					if (origin.In.HasValue) @in = origin.In.HasValue;
					if (origin.Lpar.HasValue) lpar = origin.Lpar.HasValue;
					elements = origin.Elements;
					if (origin.Rpar.HasValue) rpar = origin.Rpar.HasValue;
				}
			}
			#endregion

			#region IBuilder pattern members
			public override Int32 TypeId
			{
				get { return Db2Constants.AccordingToClause; }
			}
			/// <summary>
			/// The optional IN keyword
			/// </summary>
			public Nullable<Boolean> In
			{
				get { return @in;}

				set { @in = value; SetModified(); }
			}
			/// <summary>
			/// The optional left paren
			/// </summary>
			public Nullable<Boolean> Lpar
			{
				get { return lpar;}

				set { lpar = value; SetModified(); }
			}
			/// <summary>
			/// The list of XML schema elements
			/// </summary>
			public SequenceBuilder<Db2XmlSchemaElement, SqlComma> ElementsBuilder
			{
				// Created from the current elements sequence on first use and then cached;
				// BuildImpl prefers its built result over elements.
				get	{ return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(elements)); }
			}

			/// <summary>
			/// The list of XML schema elements
			/// </summary>
			public Sequence<Db2XmlSchemaElement, SqlComma> Elements
			{
				get	{ return elements;}
				// Setting a whole sequence drops any cached ElementsBuilder, so the builder's
				// older edits cannot override the new value at build time.
				set { elements = value; SetModified(); elementsBuilder = null; }
			}

			/// <summary>
			/// The optional right paren
			/// </summary>
			public Nullable<Boolean> Rpar
			{
				get { return rpar;}

				set { rpar = value; SetModified(); }
			}

			#endregion

			#region Methods for building

			/// <summary>
			/// With an origin, edits go through Origin.Copy so unchanged members are reused;
			/// otherwise Db2Emit builds a new node from the flags, the elements and Comments.
			/// </summary>
			protected override Db2AccordingToClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						@in,
						lpar,
						elementsBuilder?.Build() ?? elements,
						rpar,
						CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AccordingToClause(
						@in,
						lpar,
						elementsBuilder?.Build() ?? elements,
						rpar,
						this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException raised while emitting is converted by
					// GetMissingMemberException before it is rethrown.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}

		#endregion
	}
}
