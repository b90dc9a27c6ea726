/*
 * Represents a DB2 OPTIONS clause of CREATE TABLE as an immutable node with four children: the
 * OPTIONS keyword, a left parenthesis, a comma-separated sequence of option elements and a right
 * parenthesis. Internal constructors reject null members. Protected constructors skip that check
 * and serve deserialization and error nodes. The nested Builder, Copy and Replace make new nodes
 * through Db2Emit. The Builder edits only the element list, either as a whole sequence or through
 * a sequence builder it creates when first asked.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;


namespace Miberia.DB2.Sql.Ast
{
	public class Db2CreateTableOptionsClause : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IDb2Ast
	{
			public readonly Db2Keyword OPTIONS;
			public readonly SqlPunctuator Lpar;
			public readonly Sequence<Db2CreateTableOptionsElement, SqlComma> Elements;
			public readonly SqlPunctuator Rpar;
		        public const string NodeName = "CreateTableOptionsClause";
		static readonly Nil InitToken;

		static Db2CreateTableOptionsClause()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// The null check runs in the constructor-chain argument, before the base constructor. An
		/// empty Elements sequence passes; only a null one is rejected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CreateTableOptionsClause(Db2Keyword oPTIONS, SqlPunctuator lpar, Sequence<Db2CreateTableOptionsElement, SqlComma> elements, SqlPunctuator rpar)
			: this(MemberValidation(oPTIONS, lpar, elements, rpar) ? oPTIONS : null, lpar, elements, rpar, 0)
		{
		}

		/// <summary>
		/// Only the first null member, in the order OPTIONS, Lpar, Elements, Rpar, is reported:
		/// with lpar and rpar both null, the exception names "Lpar".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword oPTIONS, SqlPunctuator lpar, Sequence<Db2CreateTableOptionsElement, SqlComma> elements, SqlPunctuator rpar)
		{
			var __arg = oPTIONS == null ? "OPTIONS" :
							lpar == null ? "Lpar" :
							elements == null ? "Elements" :
							rpar == null ? "Rpar" :
							null;
			if (__arg != null)
				throw new ArgumentNullException(__arg, "Db2CreateTableOptionsClause must not contain null members.");
			return true;
		}



		/// <summary>
		/// The int parameter only tells this unvalidated overload apart from the validating one;
		/// the serializer passes 0 to reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CreateTableOptionsClause(Db2Keyword oPTIONS, SqlPunctuator lpar, Sequence<Db2CreateTableOptionsElement, SqlComma> elements, SqlPunctuator rpar, int __filler) 
			: base(0)
		{ 
		    _ = InitToken; 
			this.OPTIONS = oPTIONS;
			this.Lpar = lpar;
			this.Elements = elements;
			this.Rpar = rpar;
		} 

		[ExcludeFromCodeCoverage]

		internal Db2CreateTableOptionsClause(Db2Keyword oPTIONS, SqlPunctuator lpar, Sequence<Db2CreateTableOptionsElement, SqlComma> elements, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(oPTIONS, lpar, elements, rpar) ? oPTIONS : null, lpar, elements, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CreateTableOptionsClause(ref LocationInfo locationInfo, Db2Keyword oPTIONS, SqlPunctuator lpar, Sequence<Db2CreateTableOptionsElement, SqlComma> elements, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{ 
		    _ = InitToken; 
			this.OPTIONS = oPTIONS;
			this.Lpar = lpar;
			this.Elements = elements;
			this.Rpar = rpar;
		} 

		[ExcludeFromCodeCoverage]

		protected Db2CreateTableOptionsClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ 
		    _ = InitToken; 
		}

		[ExcludeFromCodeCoverage]

		protected internal Db2CreateTableOptionsClause(Sequence<PlainAtom> text) : base(text) 
		{
		    _ = InitToken;
		}

		/// <summary>
		/// Builds an error node at a location, with all four members left null; NodeFactory uses
		/// this overload and the text-based one for clauses that could not be built normally.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CreateTableOptionsClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CreateTableOptionsClause(PlainAtom node) 
			: base(node) 
		{ 
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
		    get 
		    { 
		        return Db2Constants.CreateTableOptionsClause; 
		    } 
		}

		/// <summary>
		/// Elements fills the slot itself, since it holds both the elements and their separating
		/// commas; any index from SlotCount (4) up throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        case 0: return slot.Fill(OPTIONS);
		        case 1: return slot.Fill(Lpar);
		        case 2: return Elements.Fill(ref slot);
		        case 3: return slot.Fill(Rpar);
		        default: throw new ArgumentException("Index out of bounds");
		    }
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
		class NodeFactory : Factory<Db2CreateTableOptionsClause, Builder>
		{
		    protected override Db2CreateTableOptionsClause CreateErrorNode(ref LocationInfo location)
		    {
		        return new Db2CreateTableOptionsClause(ref location);
		    }

		    protected override Db2CreateTableOptionsClause CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new Db2CreateTableOptionsClause(text);
		    }

		    public override Builder CreateBuilder(Db2CreateTableOptionsClause node)
		    {
		        return new Builder(node);
		    }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CreateTableOptionsClause>
		{
		    public override long Key
		    {
		        get { return uniqueKey; }
		    }

		    /// <summary>
		    /// The write order must match the read order in CreateObject, because the reader takes
		    /// values back by position.
		    /// </summary>
		    protected override void WriteChildren(Db2CreateTableOptionsClause node, SerializerContext ctx)
		    {
		         ctx.Write(node.OPTIONS);
		         ctx.Write(node.Lpar);
		         node.Elements.Serialize(ctx);
		         ctx.Write(node.Rpar);
		    }

		    /// <summary>
		    /// Passing 0 selects the unvalidated protected constructor, skipping the null checks.
		    /// </summary>
		    protected override Db2CreateTableOptionsClause CreateObject(SerializerContext ctx)
		    {
		         return new Db2CreateTableOptionsClause(
		             (Db2Keyword)ctx.Read(),
		             (SqlPunctuator)ctx.Read(),
		             Sequence<Db2CreateTableOptionsElement, SqlComma>.Read(ctx),
		             (SqlPunctuator)ctx.Read(),
		         0);
		    }
		}

		private static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2CreateTableOptionsClause, Builder> Factory
		{
		    get { return factory ?? (factory = new NodeFactory()); }
		}

		private const long uniqueKey = 639276723740136719L;

		/// <summary>
		/// Only the element list can be changed. OPTIONS and the parentheses come from Origin
		/// through Copy, and a fresh builder passes only elements to Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CreateTableOptionsClause>
		{
			private Sequence<Db2CreateTableOptionsElement, SqlComma> elements;
			private SequenceBuilder<Db2CreateTableOptionsElement, SqlComma> elementsBuilder;

			public Builder(Db2CreateTableOptionsClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					elements = origin.Elements;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.CreateTableOptionsClause; }
			}

			/// <summary>
			/// The sequence builder is created from the current elements on first access and then
			/// reused until Elements is assigned again.
			/// </summary>
			public SequenceBuilder<Db2CreateTableOptionsElement, SqlComma> ElementsBuilder
			{
				get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(elements)); }
			}

			public Sequence<Db2CreateTableOptionsElement, SqlComma> Elements
			{
				get { return elements; }
				set {
				    elements = value; 
				    SetModified();
				    // Dropping the sequence builder matters: BuildImpl prefers elementsBuilder
				    // over elements, so a stale builder would otherwise override the newly
				    // assigned sequence.
				    elementsBuilder = null;
				}
			}

			protected override Db2CreateTableOptionsClause BuildImpl(
			)
			{
				// With an origin, Copy keeps the original keyword and parentheses and replaces
				// only the elements. Built builder contents win over the plain field.
				if (Origin != null)
					return Origin.Copy(
						elements: elementsBuilder?.Build() ?? elements,
						trackerTokenSource: CopyTrackerToken);

				try {
					return Db2Emit.Instance.CreateTableOptionsClause(
						elements: elementsBuilder?.Build() ?? elements,
						comments: Comments);
				} catch (ArgumentNullException __missing) {
					throw GetMissingMemberException(__missing);
				}
			}
		}




		/// <summary>
		/// A null elements argument keeps this node's sequence, so only the element list can differ
		/// from the source node. TrackCopy links the result to trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CreateTableOptionsClause Copy(
			Sequence<Db2CreateTableOptionsElement, SqlComma> elements = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var __result = Db2Emit.Instance.CreateCreateTableOptionsClause(
				oPTIONS: OPTIONS,
				lpar: Lpar,
				elements: elements ?? this.Elements,
				rpar: Rpar
			);
			TrackCopy(__result, trackerTokenSource);
			return __result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to each of the four children in slot order and builds a new node
			// from the results.
			return Db2Emit.Instance.CreateCreateTableOptionsClause(
			    ctx.Apply(OPTIONS),
			    ctx.Apply(Lpar),
			    ctx.Apply(Elements),
			    ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return Db2LanguageServices.Instance; }
		}

	}

}
