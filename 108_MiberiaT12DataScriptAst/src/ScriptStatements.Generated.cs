/*
 * Defines syntax-tree node types for a script dialect: keyword and punctuator leaf atoms, a
 * semicolon punctuator, an AUTOKEYRETRIEVE statement and a unit that holds a sequence of
 * statements. Atoms are made from enum values through implicit conversions that call the shared
 * TdsEmit.Instance emitter. Compound nodes expose their children as numbered slots and are rebuilt
 * through Copy, Replace and their Builder classes, all of which create the new node through the
 * same emitter. Each type carries a nested serializer exported through MEF as ISerializerDelegate
 * and identified by its own long key. Compound serializers must read children back in exactly the
 * order they wrote them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Keyword atom whose kind is an OptionalYes value stored as a Keyword.
	/// </summary>
	public class TdsOptionalYesKeyword : TdsKeyword, IUnfixedAtom
	{

		
		
		/// <summary>
		/// Parameterless constructor used only by the nested Serializer's CreateObject.
		/// </summary>
		private TdsOptionalYesKeyword() { }

		/// <summary>
		/// The (Keyword) cast converts the OptionalYes value by its underlying number, so both
		/// enums must agree on the numbers used here.
		/// </summary>
		internal TdsOptionalYesKeyword(OptionalYes kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}

		/// <summary>
		/// Variant that also receives the text of the atom, passed through to TdsKeyword unchanged.
		/// </summary>
		internal TdsOptionalYesKeyword(string text, OptionalYes kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}


		/// <summary>
		/// Lets an OptionalYes value be used wherever this keyword type is expected; creation goes
		/// through the shared emitter rather than a constructor here.
		/// </summary>
		public static implicit operator TdsOptionalYesKeyword(OptionalYes kind)
		{
			return TdsEmit.Instance.OptionalYesKeyword(kind);
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			get
			{
				return TdsConstants.OptionalYesKeyword;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int NodeIndex
		{
			get
			{
				return nodeIndex;
			}
		}

		/// <summary>
		/// Assigned once when the type is initialised; each class in this document declares its own
		/// static field, so the index belongs to the type and not to an instance.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();


		/// <summary>
		/// The Export attribute lets MEF composition find this serializer under
		/// ISerializerDelegate; its Key ties serialized data back to this type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsOptionalYesKeyword>
		{
			protected override TdsOptionalYesKeyword CreateObject(SerializerContext ctx)
			{
				return new TdsOptionalYesKeyword();
			}
			
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
		}
 /// <summary>
 /// Returned as the serializer Key; every class in this document uses a distinct value.
 /// </summary>
 private const long uniqueKey = 639276723739523346L;
}
}
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Punctuation atom; the concrete Punctuator kind is kept in the ushort field at the bottom of
	/// the class.
	/// </summary>
	public class TdsPunctuator : TdsAtom
	{

		protected TdsPunctuator() { }

		internal TdsPunctuator(Punctuator kind, ref AtomMetadata md) : base((int)kind, ref md) {}

		internal TdsPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) {}

		public static implicit operator TdsPunctuator(Punctuator punctuator)
		{
			return TdsEmit.Instance.Punctuator(punctuator);
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			get
			{
				return TdsConstants.Punctuator;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int NodeIndex
		{
			get
			{
				return nodeIndex;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		public Punctuator Kind
		{
			get
			{
				// Reinterprets the stored ushort as a Punctuator; IntKind below exposes the same
				// number untyped.
				return (Punctuator)kind;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int IntKind
		{
			get
			{
				return kind;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override string SetKind(int value, bool getText)
		{
			// The cast to ushort keeps the low 16 bits, so a value such as 65536 would be stored
			// as 0.
			kind = (ushort)value;
			if (!getText)
			{
				// Callers that pass getText false get null and skip the ToText lookup.
				return null;
			}
			return ((Punctuator)kind).ToText();
		}
		
		[ExcludeFromCodeCoverageAttribute()]
		public override bool SEquals(IAst other)
		{
			// The as-cast also accepts subclasses, so a TdsSemiColon and a plain TdsPunctuator of
			// kind Semicolon compare equal in either direction.
			TdsPunctuator n = other as TdsPunctuator;
			return n != null && n.kind == kind;
		}
		
		private static readonly int nodeIndex = Atom.GetNodeIndex();


		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsPunctuator>
		{
			protected override TdsPunctuator CreateObject(SerializerContext ctx)
			{
				return new TdsPunctuator();
			}
			
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
		}
		/// <summary>
		/// Backing store for Kind, IntKind and SetKind.
		/// </summary>
		private ushort kind;
 private const long uniqueKey = 639276723739523485L;
}
}
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Punctuator fixed to Punctuator.Semicolon with its own AST type constant and serializer key.
	/// </summary>
	public class TdsSemiColon : TdsPunctuator
	{

		
		
		private TdsSemiColon() { }

		internal TdsSemiColon(ref EmitMetadata md) : base(Punctuator.Semicolon, ref md) {}

		internal TdsSemiColon(ref AtomMetadata md) : base(Punctuator.Semicolon, ref md) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			get
			{
				return TdsConstants.SemiColon;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int NodeIndex
		{
			get
			{
				return nodeIndex;
			}
		}

		private static readonly int nodeIndex = Atom.GetNodeIndex();


		/// <summary>
		/// Declared over TdsPunctuator so it matches the base serializer shape, but CreateObject
		/// returns a TdsSemiColon so the subtype survives a round trip.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Atom.Serializer<TdsPunctuator>
		{
			protected override TdsPunctuator CreateObject(SerializerContext ctx)
			{
				return new TdsSemiColon();
			}
			
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
		}
 private const long uniqueKey = 639276723739523624L;
}
}
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Keyword atom whose kind is an UpdateDelete value stored as a Keyword; same pattern as
	/// TdsOptionalYesKeyword, including the numeric enum cast.
	/// </summary>
	public class TdsUpdateDeleteKeyword : TdsKeyword, IUnfixedAtom
	{

		
		
		private TdsUpdateDeleteKeyword() { }

		internal TdsUpdateDeleteKeyword(UpdateDelete kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}

		internal TdsUpdateDeleteKeyword(string text, UpdateDelete kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}


		/// <summary>
		/// Builds the keyword through the shared emitter, as the OptionalYes conversion does.
		/// </summary>
		public static implicit operator TdsUpdateDeleteKeyword(UpdateDelete kind)
		{
			return TdsEmit.Instance.UpdateDeleteKeyword(kind);
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			get
			{
				return TdsConstants.UpdateDeleteKeyword;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int NodeIndex
		{
			get
			{
				return nodeIndex;
			}
		}

		private static readonly int nodeIndex = Atom.GetNodeIndex();


		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsUpdateDeleteKeyword>
		{
			protected override TdsUpdateDeleteKeyword CreateObject(SerializerContext ctx)
			{
				return new TdsUpdateDeleteKeyword();
			}
			
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
		}
 private const long uniqueKey = 639276723739523777L;
}
}
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Statement node with an optional point operator, an optional SET keyword, a required keyword
	/// and an optional parameter keyword.
	/// </summary>
	[GrammarElement("AUTOKEYRETRIEVE")]
	[Category("BTEQ")]
	public class TdsAutoKeyRetrieve : TdsStatWithSet, IBteqAst
	{
		public const string NodeName = "AutoKeyRetrieve";

		[ExcludeFromCodeCoverageAttribute()]
		private static bool MemberValidation(
			TdsKeyword autoKeyRetrieve)
		{
			var missingMember = autoKeyRetrieve is null ? NodeName : null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember,
					"TdsAutoKeyRetrieve must not contain null members.");
			}
			return true;
		}

		
		/// <summary>
		/// The ternary forces validation to run before the chained constructor; its false branch is
		/// never reached because validation either throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsAutoKeyRetrieve(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword autoKeyRetrieve, Option<TdsKeyword> autoKeyRetrieveParameter) : this(MemberValidation(autoKeyRetrieve) ? point : default, set, autoKeyRetrieve, autoKeyRetrieveParameter, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsAutoKeyRetrieve(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword autoKeyRetrieve, Option<TdsKeyword> autoKeyRetrieveParameter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(autoKeyRetrieve) ? point : default, set, autoKeyRetrieve, autoKeyRetrieveParameter) { }

		[ExcludeFromCodeCoverageAttribute()]
		protected TdsAutoKeyRetrieve(
			Option<TdsOperator> point,
			Option<TdsKeyword> set,
			TdsKeyword autoKeyRetrieve,
			Option<TdsKeyword> autoKeyRetrieveParameter,
			int __filler) : base(point, set, (int)(0))
		{
			
			AutoKeyRetrieve = autoKeyRetrieve;
			
			AutoKeyRetrieveParameter = autoKeyRetrieveParameter;
			
			
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected TdsAutoKeyRetrieve(ref LocationInfo locationInfo,
			Option<TdsOperator> point,
			Option<TdsKeyword> set,
			TdsKeyword autoKeyRetrieve,
			Option<TdsKeyword> autoKeyRetrieveParameter) : base(ref locationInfo, point, set)
		{
			
			AutoKeyRetrieve = autoKeyRetrieve;
			
			AutoKeyRetrieveParameter = autoKeyRetrieveParameter;
			
			
		}

		/// <summary>
		/// Error-node constructors: the LocationInfo forms mark the node as an error, and the text
		/// form keeps the raw atoms.
		/// </summary>
		[ExcludeFromCodeCoverageAttribute()]
		protected TdsAutoKeyRetrieve(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected internal TdsAutoKeyRetrieve(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected internal TdsAutoKeyRetrieve(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected TdsAutoKeyRetrieve(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			get
			{
				return TdsConstants.AutoKeyRetrieve;
			}
		}
		
		[ExcludeFromCodeCoverageAttribute()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case (int)(0):
				return Point.Fill(ref slot);
				
				case (int)(1):
				return Set.Fill(ref slot);
				
				case (int)(2):
				// The required child is filled directly; optional children fill through their
				// Option wrappers.
				return slot.Fill((Atom)AutoKeyRetrieve);
				
				case (int)(3):
				return AutoKeyRetrieveParameter.Fill(ref slot);
				
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		
		[ExcludeFromCodeCoverageAttribute()]
		public TdsKeyword AutoKeyRetrieve { get; }

		
		[ExcludeFromCodeCoverageAttribute()]
		public Option<TdsKeyword> AutoKeyRetrieveParameter { get; }

		[ExcludeFromCodeCoverageAttribute()]
		public static new Factory<TdsAutoKeyRetrieve, Builder> Factory
		{
			get
			{
				return factory != null ? factory :
					(factory = new NodeFactory());
			}
		}

		private static NodeFactory factory;

		private const long uniqueKey = 639276723738472975L;

		[ExcludeFromCodeCoverageAttribute()]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			var p0 = point; var p1 = set; var p3 = trackerTokenSource;
			return Copy(
				point: p0, 
				set: p1, 
				trackerTokenSource: p3);
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			var p0 = point; var p1 = trackerTokenSource;
			return Copy(
				point: p0, 
				trackerTokenSource: p1);
		}

		[ExcludeFromCodeCoverageAttribute()]
		public TdsAutoKeyRetrieve Copy(
		bool? point = default, bool? set = default, bool? autoKeyRetrieveParameter = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsAutoKeyRetrieve n = TdsEmit.Instance.CreateAutoKeyRetrieve(
					point: point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point,
					set: set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty) : Set,
					autoKeyRetrieve: AutoKeyRetrieve,
					autoKeyRetrieveParameter: autoKeyRetrieveParameter.HasValue ? (autoKeyRetrieveParameter.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.AutoKeyRetrieveParameter : Option.Empty) : AutoKeyRetrieveParameter);
			// Records the new node as a copy of this one for the given tracker source.
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateAutoKeyRetrieve(
				point: ctx.Apply<TdsOperator>(Point),
				set: ctx.Apply<TdsKeyword>(Set),
				autoKeyRetrieve: ctx.Apply<TdsKeyword>(AutoKeyRetrieve),
				autoKeyRetrieveParameter: ctx.Apply<TdsKeyword>(AutoKeyRetrieveParameter));
		}
		
		[ExcludeFromCodeCoverageAttribute()]
		private class NodeFactory : Factory<TdsAutoKeyRetrieve, Builder>
		{
			protected override TdsAutoKeyRetrieve CreateErrorNode(
				ref LocationInfo location)
			{
				return new TdsAutoKeyRetrieve(ref location);
			}

			protected override TdsAutoKeyRetrieve CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new TdsAutoKeyRetrieve(text);
			}
			
			public override Builder CreateBuilder(TdsAutoKeyRetrieve node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsAutoKeyRetrieve>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			/// <summary>
			/// Writes Point, Set, the required keyword and the parameter in slot order.
			/// </summary>
			protected override void WriteChildren(TdsAutoKeyRetrieve node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.AutoKeyRetrieve);
				node.AutoKeyRetrieveParameter.Serialize(ctx);
			}

			protected override TdsAutoKeyRetrieve CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so these reads consume children in the
				// same order WriteChildren wrote them.
				return new TdsAutoKeyRetrieve(Option<TdsOperator>.Read(ctx),
					Option<TdsKeyword>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
					0);
			}
		}

		/// <summary>
		/// Edits the optional children as tri-state flags that are later handed to Copy or to the
		/// emitter.
		/// </summary>
		[ExcludeFromCodeCoverageAttribute()]
		public class Builder : CompoundBuilder<TdsAutoKeyRetrieve>
		{
			private bool? point = default;
			private bool? set = default;
			private bool? autoKeyRetrieveParameter = default;

			public Builder(TdsAutoKeyRetrieve origin = null) : base(origin)
			{
				// A flag is set to true only for children the origin actually has; absent children
				// stay null, which Copy treats as "keep", and keeping an absent child still leaves
				// it empty.
				if (origin is not null)
				{
					if (origin.Point.HasValue)
					{
						point = origin.Point.HasValue ? true : default;
					}
					
					if (origin.Set.HasValue)
					{
						set = origin.Set.HasValue ? true : default;
					}
					
					if (origin.AutoKeyRetrieveParameter.HasValue)
					{
						autoKeyRetrieveParameter = origin.AutoKeyRetrieveParameter.HasValue ? true : default;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.AutoKeyRetrieve;
				}
			}

			public bool? Point
			{
				get { return point; }
				set
				{
					point = value;
					// Each setter marks the builder modified after storing the flag.
					SetModified();
				}
			}
			
			public bool? Set
			{
				get { return set; }
				set
				{
					set = value;
					SetModified();
				}
			}
			
			public bool? AutoKeyRetrieveParameter
			{
				get { return autoKeyRetrieveParameter; }
				set
				{
					autoKeyRetrieveParameter = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, copies it using the flags and the builder's tracker token; without
			/// one, asks the emitter for a new node with the flags and comments.
			/// </summary>
			protected override TdsAutoKeyRetrieve BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(
						point: point, 
						set: set, 
						autoKeyRetrieveParameter: autoKeyRetrieveParameter,
						trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.AutoKeyRetrieve(
						point: point, 
						set: set, 
						
						autoKeyRetrieveParameter: autoKeyRetrieveParameter,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from the emitter is rethrown as the exception
					// produced by GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Script code unit holding the top-level statement sequence; it reports the category "SCRIPT"
	/// and element kind Bteq.
	/// </summary>
	public class TdsBteqUnit : TdsUnit, ISqlCodeUnit
	{
		public const string NodeName = "BteqUnit";
		public string CodeUnitCategory { get => "SCRIPT"; }
		public ElementKind GetElementKind() { return ElementKind.Bteq; }



		[ExcludeFromCodeCoverageAttribute()]
		private static bool MemberValidation(
			Sequence<IScriptStat> stats)
		{
			var missingMember = stats is null ? "Stats" : null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember,
					"TdsBteqUnit must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Validates first, then delegates to the __filler constructor, which the serializer also
		/// calls without validation.
		/// </summary>
		[ExcludeFromCodeCoverageAttribute()]
		internal TdsBteqUnit(
			Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null, 0)
		{  }

		[ExcludeFromCodeCoverageAttribute()]
		protected TdsBteqUnit(
			Sequence<IScriptStat> stats,
			int __filler) : base(stats, (int)(0))
		{
		}

		[ExcludeFromCodeCoverageAttribute()]
		internal TdsBteqUnit(
			Sequence<IScriptStat> stats,
			ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null)
		{  }

		[ExcludeFromCodeCoverageAttribute()]
		protected TdsBteqUnit(ref LocationInfo locationInfo,
			Sequence<IScriptStat> stats) : base(ref locationInfo, stats)
		{
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected TdsBteqUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected internal TdsBteqUnit(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected internal TdsBteqUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected TdsBteqUnit(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			get
			{
				return TdsConstants.BteqUnit;
			}
		}
		
		[ExcludeFromCodeCoverageAttribute()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case (int)(0):
				return Stats.Fill(ref slot);
				
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		public static new Factory<TdsBteqUnit, Builder> Factory
		{
			get
			{
				return factory != null ? factory :
					(factory = new NodeFactory());
			}
		}

		private static NodeFactory factory;

		private const long uniqueKey = 639276723738476740L;

		[ExcludeFromCodeCoverageAttribute()]
		protected override TdsUnit CopyUnit(Sequence<IScriptStat> stats,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(stats, trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverageAttribute()]
		public TdsBteqUnit Copy(
			Sequence<IScriptStat> stats = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsBteqUnit n = TdsEmit.Instance.CreateBteqUnit(
				stats: stats ?? Stats);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverageAttribute()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the unit with every statement passed through the replacer context.
			return TdsEmit.Instance.CreateBteqUnit(
				stats: ctx.Apply<IScriptStat>(Stats));
		}
		
		[ExcludeFromCodeCoverageAttribute()]
		private class NodeFactory : Factory<TdsBteqUnit, Builder>
		{
			protected override TdsBteqUnit CreateErrorNode(
				ref LocationInfo location)
			{
				return new TdsBteqUnit(ref location);
			}

			protected override TdsBteqUnit CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new TdsBteqUnit(text);
			}
			
			public override Builder CreateBuilder(TdsBteqUnit node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsBteqUnit>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(TdsBteqUnit node, SerializerContext ctx)
			{
				node.Stats.Serialize(ctx);
			}

			protected override TdsBteqUnit CreateObject(SerializerContext ctx)
			{
				return new TdsBteqUnit(Sequence<IScriptStat>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverageAttribute()]
		public class Builder : CompoundBuilder<TdsBteqUnit>
		{
			private Sequence<IScriptStat> stats;
			/// <summary>
			/// Created only on demand; when present, its output takes precedence over the stats
			/// field at build time.
			/// </summary>
			private SequenceBuilder<IScriptStat> statsBuilder;

			public Builder(TdsBteqUnit origin = null) : base(origin)
			{
				if (origin is not null)
				{
					stats = origin.Stats;
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.BteqUnit;
				}
			}

			public SequenceBuilder<IScriptStat> StatsBuilder
			{
				get
				{
					// Lazily seeded from whatever sequence is current, either the origin's or the
					// last one assigned.
					return statsBuilder ?? (statsBuilder = CreateSequenceBuilder<IScriptStat>(stats));
				}
			}

			public Sequence<IScriptStat> Stats
			{
				get { return stats; }
				set
				{
					stats = value;
					SetModified();
					// Dropping the sequence builder makes a directly assigned sequence win. For
					// example, after adding through StatsBuilder and then setting Stats, the build
					// uses the assigned value.
					statsBuilder = null;
				}
			}

			protected override TdsBteqUnit BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(

						stats: ((BaseBuilder<Sequence<IScriptStat>>)statsBuilder)?.Build() ?? stats,
						trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					// Without an origin and with neither stats nor a builder, the emitter receives
					// null; an ArgumentNullException from it is converted below.
					return TdsEmit.Instance.BteqUnit(

						stats: ((BaseBuilder<Sequence<IScriptStat>>)statsBuilder)?.Build() ?? stats);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
