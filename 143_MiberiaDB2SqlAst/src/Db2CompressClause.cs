/*
 * Represents a DB2 COMPRESS clause as an immutable syntax node with three children: the COMPRESS
 * keyword, a required yes/no keyword and an optional static/adaptive keyword. Internal
 * constructors reject null members. Protected constructors skip that check and serve
 * deserialization and error nodes. The nested Builder, Copy and Replace make new nodes through
 * Db2Emit. GetSlot, the serializer's write and read, and Replace all walk the children in the same
 * order: keyword, yes/no, static/adaptive.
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
	/// <summary>
	/// Implementing several option interfaces lets the same node appear among CREATE TABLE options,
	/// table properties, generic DDL options and CREATE INDEX options.
	/// </summary>
	public class Db2CompressClause : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IDb2Ast, ISqlCreateIndexOption
	{
			public readonly Db2Keyword COMPRESS;
			public readonly Db2YesNoKeyword YesNo;
			/// <summary>
			/// Empty when the clause ends after the yes/no keyword; GetSlot, the serializer and
			/// Copy all handle it as an Option rather than as a null reference.
			/// </summary>
			public readonly Option<Db2StaticAdaptiveKeyword> StaticAdaptive;
		        public const string NodeName = "CompressClause";
		static readonly Nil InitToken;

		/// <summary>
		/// Reading Db2LanguageServices.InitToken makes the runtime initialise Db2LanguageServices
		/// before this type is ready; each instance constructor then reads InitToken with a discard
		/// so that static setup has run before any field is set.
		/// </summary>
		static Db2CompressClause()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so a null member is
		/// rejected before the base constructor runs. It returns true, so cOMPRESS passes through
		/// unchanged. staticAdaptive is not checked because an empty Option stands for absence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CompressClause(Db2Keyword cOMPRESS, Db2YesNoKeyword yesNo, Option<Db2StaticAdaptiveKeyword> staticAdaptive)
			: this(MemberValidation(cOMPRESS, yesNo) ? cOMPRESS : null, yesNo, staticAdaptive, 0)
		{
		}

		/// <summary>
		/// Only the first null member in declaration order is reported: with both cOMPRESS and
		/// yesNo null, the exception names "COMPRESS". Returning true lets the check sit inside a
		/// conditional expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword cOMPRESS, Db2YesNoKeyword yesNo)
		{
			var __arg = cOMPRESS == null ? "COMPRESS" :
							yesNo == null ? "YesNo" :
							null;
			if (__arg != null)
				throw new ArgumentNullException(__arg, "Db2CompressClause must not contain null members.");
			return true;
		}



		/// <summary>
		/// The int parameter only tells this unvalidated overload apart from the validating one
		/// with the same members; the serializer passes 0 to reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CompressClause(Db2Keyword cOMPRESS, Db2YesNoKeyword yesNo, Option<Db2StaticAdaptiveKeyword> staticAdaptive, int __filler) 
			: base(0)
		{ 
		    _ = InitToken; 
			this.COMPRESS = cOMPRESS;
			this.YesNo = yesNo;
			this.StaticAdaptive = staticAdaptive;
		} 

		/// <summary>
		/// Same validation as the first constructor, but the node also records its source location
		/// and is marked as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]

		internal Db2CompressClause(Db2Keyword cOMPRESS, Db2YesNoKeyword yesNo, Option<Db2StaticAdaptiveKeyword> staticAdaptive, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(cOMPRESS, yesNo) ? cOMPRESS : null, yesNo, staticAdaptive)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CompressClause(ref LocationInfo locationInfo, Db2Keyword cOMPRESS, Db2YesNoKeyword yesNo, Option<Db2StaticAdaptiveKeyword> staticAdaptive)
			: base(ref locationInfo, false)
		{ 
		    _ = InitToken; 
			this.COMPRESS = cOMPRESS;
			this.YesNo = yesNo;
			this.StaticAdaptive = staticAdaptive;
		} 

		[ExcludeFromCodeCoverage]

		protected Db2CompressClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ 
		    _ = InitToken; 
		}

		[ExcludeFromCodeCoverage]

		protected internal Db2CompressClause(Sequence<PlainAtom> text) : base(text) 
		{
		    _ = InitToken;
		}

		/// <summary>
		/// Builds an error node at a location, with all members left null;
		/// NodeFactory.CreateErrorNode uses this overload and the text-based one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CompressClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CompressClause(PlainAtom node) 
			: base(node) 
		{ 
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
		    get 
		    { 
		        return Db2Constants.CompressClause; 
		    } 
		}

		/// <summary>
		/// Slot 0 is COMPRESS, 1 is YesNo and 2 is StaticAdaptive, which fills the slot through the
		/// Option itself so an absent value is handled there; any index from SlotCount (3) up
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        case 0: return slot.Fill(COMPRESS);
		        case 1: return slot.Fill(YesNo);
		        case 2: return StaticAdaptive.Fill(ref slot);
		        default: throw new ArgumentException("Index out of bounds");
		    }
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
		    get 
		    { 
		        return 3; 
		    }
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2CompressClause, Builder>
		{
		    protected override Db2CompressClause CreateErrorNode(ref LocationInfo location)
		    {
		        return new Db2CompressClause(ref location);
		    }

		    protected override Db2CompressClause CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new Db2CompressClause(text);
		    }

		    public override Builder CreateBuilder(Db2CompressClause node)
		    {
		        return new Builder(node);
		    }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CompressClause>
		{
		    public override long Key
		    {
		        get { return uniqueKey; }
		    }

		    /// <summary>
		    /// The write order must match the read order in CreateObject; the Option serializes its
		    /// own presence or absence.
		    /// </summary>
		    protected override void WriteChildren(Db2CompressClause node, SerializerContext ctx)
		    {
		         ctx.Write(node.COMPRESS);
		         ctx.Write(node.YesNo);
		         node.StaticAdaptive.Serialize(ctx);
		    }

		    /// <summary>
		    /// Passing 0 selects the unvalidated protected constructor, so a stream is rebuilt
		    /// without the null checks of the internal constructors.
		    /// </summary>
		    protected override Db2CompressClause CreateObject(SerializerContext ctx)
		    {
		         return new Db2CompressClause(
		             (Db2Keyword)ctx.Read(),
		             (Db2YesNoKeyword)ctx.Read(),
		             Option<Db2StaticAdaptiveKeyword>.Read(ctx),
		         0);
		    }
		}

		private static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2CompressClause, Builder> Factory
		{
		    // The factory is created on first access and reused afterwards.
		    get { return factory ?? (factory = new NodeFactory()); }
		}

		private const long uniqueKey = 639276723740134908L;

		/// <summary>
		/// Only YesNo and StaticAdaptive are editable; when an origin exists, Copy keeps its
		/// COMPRESS token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CompressClause>
		{
			private Db2YesNoKeyword yesNo;
			private Db2StaticAdaptiveKeyword staticAdaptive;

			public Builder(Db2CompressClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					yesNo = origin.YesNo;

					// An absent Option becomes a null field.
					if (origin.StaticAdaptive.HasValue) {staticAdaptive = origin.StaticAdaptive.Value;}
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.CompressClause; }
			}


			public Db2YesNoKeyword YesNo
			{
				get { return yesNo; }
				set {
				    // Null is rejected only for a fresh builder. With an Origin, a null yesNo
				    // makes Copy fall back to the origin's YesNo through ??.
				    if (Origin == null && value == null)
				        throw new ArgumentNullException("value", "YesNo value can't be null.");
				    yesNo = value; SetModified(); }
			}

			public Db2StaticAdaptiveKeyword StaticAdaptive
			{
				get { return staticAdaptive; }
				set { staticAdaptive = value; SetModified(); }
			}

			protected override Db2CompressClause BuildImpl(
			)
			{
				// With an origin, the node is rebuilt by Copy, which keeps the original COMPRESS
				// token and records the copy through CopyTrackerToken.
				if (Origin != null)
					return Origin.Copy(
						yesNo: yesNo,
						staticAdaptive: (Option<Db2StaticAdaptiveKeyword>)staticAdaptive,
						trackerTokenSource: CopyTrackerToken);

				try {
					return Db2Emit.Instance.CompressClause(
						yesNo: yesNo,
						staticAdaptive: staticAdaptive,
						comments: Comments);
				} catch (ArgumentNullException __missing) {
					throw GetMissingMemberException(__missing);
				}
			}
		}




		/// <summary>
		/// Arguments left null keep this node's values, so Copy() with no arguments gives a node
		/// with the same children. COMPRESS is always reused, and TrackCopy links the result to
		/// trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2CompressClause Copy(
			Db2YesNoKeyword yesNo = null,
			Option<Db2StaticAdaptiveKeyword>? staticAdaptive = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var __result = Db2Emit.Instance.CreateCompressClause(
				cOMPRESS: COMPRESS,
				yesNo: yesNo ?? this.YesNo,
				staticAdaptive: staticAdaptive ?? this.StaticAdaptive
			);
			TrackCopy(__result, trackerTokenSource);
			return __result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to each child in slot order and builds a new node from the
			// results.
			return Db2Emit.Instance.CreateCompressClause(
			    ctx.Apply(COMPRESS),
			    ctx.Apply(YesNo),
			    ctx.Apply(StaticAdaptive));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return Db2LanguageServices.Instance; }
		}

	}

}
