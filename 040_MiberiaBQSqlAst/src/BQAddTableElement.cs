// Added: the first commit uses this node class (BQEmit.CreateAddTableElement, BQConstants.AddTableElement, the delegate
// provider, the matchers, the parser and the converter take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// ALTER TABLE ... ADD [COLUMN] [IF NOT EXISTS] column definitions: the ANSI ADD element with the
	/// IF NOT EXISTS clause.
	/// </summary>
	public class BQAddTableElement : SqlAddTableElement, IBQAst
	{
		/// <summary>
		/// The one member this dialect node adds over SqlAddTableElement. It is stored here because
		/// the base constructors never receive it. It may be empty, and it sits second after Add
		/// and Column (slot 2) in GetSlot, WriteChildren, CreateObject and Copy.
		/// </summary>
		public readonly Option<SqlIfNotExists> IfNotExists;

		/// <summary>
		/// Declared with new, so it hides the ANSI base constant; code that sees the node only as
		/// its base type gets the base value.
		/// </summary>
		public new const string NodeName = "AddTableElement";

		/// <summary>
		/// The constructors read this field and discard the value. The read makes the class's
		/// static fields, BQLanguageServices.InitToken among them, initialize before any node of
		/// this type exists.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = BQLanguageServices.InitToken;
		/// <summary>
		/// Filled on the first read of Factory, then returned by every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key; nothing else in this class reads it.
		/// </summary>
		private const long uniqueKey = 639276723798040001L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, before any base constructor,
		/// and either throws or returns true, so the conditional always passes add on unchanged.
		/// Example: add present and elements null throws ArgumentNullException for Elements; with
		/// both null it names Add.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQAddTableElement(SqlKeyword add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifNotExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
			: this(MemberValidation(add, elements) ? add : null, column, ifNotExists, lpar, elements, rpar, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword add, Sequence<SqlAddColumnElement, SqlComma> elements)
		{
			// Column, IfNotExists, Lpar and Rpar are Option values and are not checked, so only
			// the two required members can be reported as missing.
			string missing =
				add == null ? "Add" :
				elements == null ? "Elements" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "BQAddTableElement must not contain null members.");
			}
			// The true result exists only so the call can sit inside the ?: of a constructor
			// initializer.
			return true;
		}

		/// <summary>
		/// The unused int only separates this signature from the validating one; CreateObject
		/// builds nodes through it. ifNotExists is stored after the base has taken the other five
		/// members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQAddTableElement(SqlKeyword add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifNotExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, int __filler)
			: base(add, column, lpar, elements, rpar, 0)
		{
			_ = InitToken;
			IfNotExists = ifNotExists;
		}

		/// <summary>
		/// Same validation as the first constructor, for nodes that carry a source location. It
		/// chains to the location-first overload below, whose parameter order keeps the two
		/// signatures apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQAddTableElement(SqlKeyword add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifNotExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(add, elements) ? add : null, column, ifNotExists, lpar, elements, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQAddTableElement(ref LocationInfo locationInfo, SqlKeyword add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifNotExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, add, column, lpar, elements, rpar)
		{
			_ = InitToken;
			IfNotExists = ifNotExists;
		}

		/// <summary>
		/// Error-node constructor: IfNotExists is never assigned, so it keeps the default value of
		/// its type, and being readonly it cannot be set later.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQAddTableElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode builds error nodes from raw atoms through this constructor;
		/// IfNotExists keeps its default value here too.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQAddTableElement(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always passes isError as true to the base; NodeFactory.CreateErrorNode(ref LocationInfo)
		/// builds its error nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQAddTableElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Wraps a single PlainAtom through the base; no member of this class is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQAddTableElement(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Same constant as Builder.TypeId, so a node and its builder report one type id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.AddTableElement;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		/// <summary>
		/// Add is a node and goes into the slot directly, while the Option and Sequence members
		/// fill the slot themselves. Any index outside 0 to 5 throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 6.
			switch (index)
			{
				case 0:
					return slot.Fill(Add);
				case 1:
					return Column.Fill(ref slot);
				case 2:
					return IfNotExists.Fill(ref slot);
				case 3:
					return Lpar.Fill(ref slot);
				case 4:
					return Elements.Fill(ref slot);
				case 5:
					return Rpar.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		/// <summary>
		/// The NodeFactory behind this property makes error nodes and builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<BQAddTableElement, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new BQAddTableElement Copy(bool? column = null, Option<SqlIfNotExists>? ifNotExists = null, bool? lpar = null, Sequence<SqlAddColumnElement, SqlComma> elements = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each bool? acts as a three-way switch: null keeps the current token, true makes a
			// fresh token through SqlEmit, false gives an empty Option. Example: Copy(column:
			// false) on ADD COLUMN IF NOT EXISTS (...) keeps Add, IfNotExists, Lpar, Elements and
			// Rpar and drops only the COLUMN keyword. A null elements falls back to Elements.
			var copy = BQEmit.Instance.CreateAddTableElement(Add, column.HasValue ? column.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column) : Option<SqlKeyword>.Empty : Column, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar) : Option<SqlPunctuator>.Empty : Lpar, elements ?? Elements, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar) : Option<SqlPunctuator>.Empty : Rpar);
			// trackerTokenSource defaults to null; TrackCopy gets it with the new node before the
			// copy is returned.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, fixed tokens included, goes through ctx.Apply, and the node is rebuilt
			// through BQEmit.CreateAddTableElement, the same emitter Copy uses.
			return BQEmit.Instance.CreateAddTableElement(ctx.Apply(Add), ctx.Apply(Column), ctx.Apply(IfNotExists), ctx.Apply(Lpar), ctx.Apply(Elements), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQAddTableElement, Builder>
		{
			/// <summary>
			/// Both error-node overloads go to the protected internal constructors, which call the
			/// base error constructors.
			/// </summary>
			protected override BQAddTableElement CreateErrorNode(ref LocationInfo location)
			{
				return new BQAddTableElement(ref location);
			}

			protected override BQAddTableElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQAddTableElement(text);
			}

			/// <summary>
			/// The builder takes the node as its origin, so its BuildImpl goes through Copy.
			/// </summary>
			public override Builder CreateBuilder(BQAddTableElement node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<BQAddTableElement>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(BQAddTableElement node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Add);
				// The Option and Sequence members serialize themselves, while Add, a node, goes
				// through ctx.Write.
				node.Column.Serialize(ctx);
				node.IfNotExists.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.Elements.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			/// <summary>
			/// The first value read is cast to SqlKeyword, matching the ctx.Write(node.Add) that
			/// comes first in WriteChildren.
			/// </summary>
			protected override BQAddTableElement CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new BQAddTableElement((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlIfNotExists>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlAddColumnElement, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<BQAddTableElement>
		{
			/// <summary>
			/// The fixed tokens are kept only as presence flags; null means not set.
			/// </summary>
			private bool? column;
			/// <summary>
			/// Holds either a finished SqlIfNotExists or a builder for one, set through the
			/// IfNotExists property or the builder methods below.
			/// </summary>
			private Member<SqlIfNotExists> ifNotExists;
			private bool? lpar;
			private Sequence<SqlAddColumnElement, SqlComma> elements;
			private bool? rpar;

			/// <summary>
			/// With an origin, the flags record which optional tokens it has, and elements refers
			/// to the origin's sequence.
			/// </summary>
			public Builder(BQAddTableElement origin = null) : base(origin)
			{
				if (origin != null)
				{
					column = origin.Column.HasValue;
					// When the origin has no IF NOT EXISTS clause, ifNotExists stays at its
					// default.
					if (origin.IfNotExists.HasValue)
					{
						ifNotExists.Value = origin.IfNotExists.Value;
					}
					lpar = origin.Lpar.HasValue;
					elements = origin.Elements;
					rpar = origin.Rpar.HasValue;
				}
			}

			public override int TypeId => BQConstants.AddTableElement;

			public bool? Column
			{
				get => column;
				set
				{
					column = value;
					SetModified();
				}
			}

			public SqlIfNotExists IfNotExists
			{
				get => ifNotExists.Value;
				set => ifNotExists.SetValue(value, this);
			}

			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref ifNotExists);
			}

			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
			{
				ifNotExists.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
			{
				// The lambda returns the ifNotExists field by reference, so changes made through
				// the proxy land in this builder.
				return CreateMemberProxy(this, builder => ref builder.ifNotExists);
			}

			public bool? Lpar
			{
				get => lpar;
				set
				{
					lpar = value;
					SetModified();
				}
			}

			public Sequence<SqlAddColumnElement, SqlComma> Elements
			{
				get => elements;
				set
				{
					elements = value;
					SetModified();
				}
			}

			public bool? Rpar
			{
				get => rpar;
				set
				{
					rpar = value;
					SetModified();
				}
			}

			protected override BQAddTableElement BuildImpl()
			{
				if (Origin != null)
				{
					// The constructor turned the origin's optional tokens into true or false, so
					// Copy gets non-null flags here. It makes fresh COLUMN and parenthesis tokens
					// for every flag that is true, while Add is still reused.
					return Origin.Copy(column, Option.New(ifNotExists.GetValue()), lpar, elements, rpar, CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter gets the flags, the members and Comments
					// directly.
					return BQEmit.Instance.AddTableElement(column, ifNotExists.GetValue(), lpar, elements, rpar, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from the emitter is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
