/*
 * Defines the T-SQL syntax node for the ADD part of ALTER TABLE: it adds an optional WITH CHECK /
 * WITH NOCHECK clause in front of the ANSI node's ADD keyword, optional COLUMN keyword, optional
 * parentheses and comma-separated column elements. Children are exposed through six ordered slots,
 * and the serializer, Replace and Copy all use the same order. Copy and Replace rebuild nodes
 * through TSqlEmit. The nested Builder collects changes and then either copies its origin node or
 * emits a new one. NodeFactory makes error nodes and builders for the shared Factory property.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlAddTableElement : Miberia.AnsiSql.AST.SqlAddTableElement, ITSqlAst
	{
		/// <summary>
		/// The optional WITH CHECK / WITH NOCHECK clause.
		/// </summary>
		[Compound.First]
		public readonly Option<TSqlWithCheckNoCheck> WithCheckNoCheck;

		/// <summary>
		/// The literal node name for T-SQL AddTableElement AST.
		/// </summary>
		public const string NodeName = "AddTableElement";

		/// <summary>
		/// Set in the static constructor and read by every instance constructor; reading
		/// TSqlLanguageServices.InitToken there makes that type initialize before the first node of
		/// this class exists.
		/// </summary>
		static private readonly Nil InitToken;

		/// <summary>
		/// The AST node factory.
		/// </summary>
		static private NodeFactory? factory;

		private const long uniqueKey = 639276723842059482L;

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword @add, Sequence<SqlAddColumnElement, SqlComma> elements)
		{
			// Add is checked before Elements, so when both are null the exception names "Add".
			string missing = @add == null ? "Add" : elements == null ? "Elements" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TSqlAddTableElement must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlAddTableElement(Option<TSqlWithCheckNoCheck> withCheckNoCheck, SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar) : this(withCheckNoCheck, @add, column, lpar, elements, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlAddTableElement(Option<TSqlWithCheckNoCheck> withCheckNoCheck, SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, withCheckNoCheck, @add, column, lpar, elements, rpar) { }

		/// <summary>
		/// The trailing int only selects this overload over the ref LocationInfo ones; its value is
		/// never read, and the serializer and the first constructor both pass 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlAddTableElement(Option<TSqlWithCheckNoCheck> withCheckNoCheck, SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, int __filler)
			: base(@add, column, lpar, elements, rpar, 0)
		{
			_ = InitToken;
			WithCheckNoCheck = withCheckNoCheck;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddTableElement(ref LocationInfo locationInfo, Option<TSqlWithCheckNoCheck> withCheckNoCheck, SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, @add, column, lpar, elements, rpar)
		{
			_ = InitToken;
			WithCheckNoCheck = withCheckNoCheck;
		}

		/// <summary>
		/// Error-node constructor: only location and the error flag go to the base, so
		/// WithCheckNoCheck keeps its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlAddTableElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddTableElement(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddTableElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddTableElement(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		static TSqlAddTableElement()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.AddTableElement; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is WITH clause, ADD, COLUMN, '(', elements, ')'; it must stay in step
			// with SlotCount and with the serializer's write and read order.
			switch (index)
			{
				case 0:
					// Optional members fill the slot through their Option, which covers the absent
					// case; Add is required, so slot 1 fills it directly.
					return WithCheckNoCheck.Fill(ref slot);
				case 1:
					return slot.Fill(Add);
				case 2:
					return Column.Fill(ref slot);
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
		protected override int SlotCount
		{
			get { return 6; }
		}

		/// <summary>
		/// Gets a factory for the AST node factory.
		/// </summary>
		static public Zenletia.Common.AST.Factory<TSqlAddTableElement, Builder> Factory
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// For column, lpar and rpar, null keeps the current token, true puts in a fresh default
		/// token, and false removes it. For example, Copy(column: false) drops COLUMN but keeps the
		/// existing parentheses. A null elements argument keeps Elements. Add is always carried
		/// over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlAddTableElement Copy(Option<TSqlWithCheckNoCheck>? withCheckNoCheck = default, bool? column = default, bool? lpar = default, Sequence<SqlAddColumnElement, SqlComma> elements = null, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Option<SqlKeyword> newColumn = Column;
			if (column.HasValue)
			{
				newColumn = column.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : Option.Empty;
			}

			Option<SqlPunctuator> newLpar = Lpar;
			if (lpar.HasValue)
			{
				newLpar = lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty;
			}

			Option<SqlPunctuator> newRpar = Rpar;
			if (rpar.HasValue)
			{
				newRpar = rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty;
			}

			TSqlAddTableElement copy = TSqlEmit.Instance.CreateAddTableElement(
				withCheckNoCheck.HasValue ? withCheckNoCheck.Value : WithCheckNoCheck,
				Add,
				newColumn,
				newLpar,
				elements ?? Elements,
				newRpar);
			// Records the copy against this node through the optional tracker token source before
			// it is returned.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, Add included, goes through ctx.Apply so that replacements anywhere in
			// the subtree show up in the new node. Unlike Copy, this path does not call TrackCopy.
			return TSqlEmit.Instance.CreateAddTableElement(
				ctx.Apply<TSqlWithCheckNoCheck>(WithCheckNoCheck),
				ctx.Apply<SqlKeyword>(Add),
				ctx.Apply<SqlKeyword>(Column),
				ctx.Apply<SqlPunctuator>(Lpar),
				ctx.Apply<SqlAddColumnElement, SqlComma>(Elements),
				ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TSqlAddTableElement, Builder>
		{
			/// <summary>
			/// Makes an error node from a source location; the constructor it calls passes isError
			/// true to the base.
			/// </summary>
			protected override TSqlAddTableElement CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlAddTableElement(ref location);
			}

			protected override TSqlAddTableElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlAddTableElement(text);
			}

			public override Builder CreateBuilder(TSqlAddTableElement node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlAddTableElement>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlAddTableElement node, SerializerContext ctx)
			{
				// Children are written in slot order, and CreateObject reads them back in that
				// same order, so the two methods must change together.
				node.WithCheckNoCheck.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Add);
				node.Column.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.Elements.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override TSqlAddTableElement CreateObject(SerializerContext ctx)
			{
				// Uses the filler-int constructor, which needs no location, so a deserialized node
				// carries only its children.
				return new TSqlAddTableElement(
					Option<TSqlWithCheckNoCheck>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					Sequence<SqlAddColumnElement, SqlComma>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlAddTableElement>
		{
			/// <summary>
			/// Keeps either a finished node or a child builder for the WITH clause; BuildImpl
			/// prefers the builder's result.
			/// </summary>
			private BaseBuilder.Member<TSqlWithCheckNoCheck> withCheckNoCheck;
			/// <summary>
			/// These flags are only true or null when copied from an origin: true when the token
			/// exists, null when it does not. False is set only by a caller, and it asks for the
			/// token to be removed.
			/// </summary>
			private bool? column;
			private bool? lpar;
			private Sequence<SqlAddColumnElement, SqlComma> elements;
			private SequenceBuilder<SqlAddColumnElement, SqlComma> elementsBuilder;
			private bool? rpar;
			/// <summary>
			/// Static and created once; GetWithCheckNoCheckSlot uses it to reach the
			/// withCheckNoCheck field by reference on any Builder instance.
			/// </summary>
			private static BaseBuilder.MemberAccessor<TSqlWithCheckNoCheck, Builder> withCheckNoCheckAccessor;

			public Builder(TSqlAddTableElement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.WithCheckNoCheck.HasValue)
					{
						withCheckNoCheck.Value = origin.WithCheckNoCheck.Value;
					}
					if (origin.Column.HasValue)
					{
						column = origin.Column.HasValue;
					}
					if (origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					elements = origin.Elements;
					if (origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.AddTableElement; }
			}

			public TSqlWithCheckNoCheck WithCheckNoCheck
			{
				get { return withCheckNoCheck.Value; }
				set { withCheckNoCheck.SetValue(value, this); }
			}

			public TBuilder GetWithCheckNoCheckBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlWithCheckNoCheck
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands out a child builder bound to the withCheckNoCheck member, so edits made
				// through it are picked up when this builder builds.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWithCheckNoCheck, TNode, TBuilder>(factory, ref withCheckNoCheck);
			}

			public void SetWithCheckNoCheckBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlWithCheckNoCheck
			{
				withCheckNoCheck.SetBuilder((IAstBuilder<TSqlWithCheckNoCheck>)builder, this);
			}

			public MemberProxy<TSqlWithCheckNoCheck> GetWithCheckNoCheckSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TSqlWithCheckNoCheck>(
					this,
					withCheckNoCheckAccessor ?? (withCheckNoCheckAccessor = builder => ref builder.withCheckNoCheck));
			}

			public bool? Column
			{
				get { return column; }
				set
				{
					column = value;
					SetModified();
				}
			}

			public bool? Lpar
			{
				get { return lpar; }
				set
				{
					lpar = value;
					SetModified();
				}
			}

			public SequenceBuilder<SqlAddColumnElement, SqlComma> ElementsBuilder
			{
				// Created lazily from the current elements; once it exists, BuildImpl builds from
				// it rather than from the elements field.
				get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder<SqlAddColumnElement, SqlComma>(elements)); }
			}

			public Sequence<SqlAddColumnElement, SqlComma> Elements
			{
				get { return elements; }
				set
				{
					elements = value;
					SetModified();
					// Drops any sequence builder so the newly assigned sequence is not overridden
					// by stale builder contents in BuildImpl.
					elementsBuilder = null;
				}
			}

			public bool? Rpar
			{
				get { return rpar; }
				set
				{
					rpar = value;
					SetModified();
				}
			}

			protected override TSqlAddTableElement BuildImpl()
			{
				// A child builder, if one was set, wins over a stored value; otherwise the stored
				// value is used.
				TSqlWithCheckNoCheck builtWithCheckNoCheck = ((IBuilder<TSqlWithCheckNoCheck>)withCheckNoCheck.Builder)?.Build() ?? withCheckNoCheck.Value;
				Sequence<SqlAddColumnElement, SqlComma> builtElements = ((BaseBuilder<Sequence<SqlAddColumnElement, SqlComma>>)elementsBuilder)?.Build() ?? elements;

				if (Origin != null)
				{
					// When a flag equals the origin's token presence, null is passed so Copy
					// reuses the origin's own token rather than making a new one. For example, an
					// origin with '(' and lpar true passes null and keeps that token, while lpar
					// false removes it.
					return Origin.Copy(
						Option.New<TSqlWithCheckNoCheck>(builtWithCheckNoCheck),
						column == Origin.Column.HasValue ? null : column,
						lpar == Origin.Lpar.HasValue ? null : lpar,
						builtElements,
						rpar == Origin.Rpar.HasValue ? null : rpar,
						CopyTrackerToken);
				}

				try
				{
					// Without an origin, the node is emitted fresh with the builder's comments
					// attached.
					return TSqlEmit.Instance.AddTableElement(builtWithCheckNoCheck, column, lpar, builtElements, rpar, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// A null required member shows up as ArgumentNullException from the emitter
					// and is turned into the builder's missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
