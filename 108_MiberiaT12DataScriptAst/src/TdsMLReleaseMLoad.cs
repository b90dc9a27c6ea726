/*
 * Represents a parsed RELEASE MLOAD statement as an immutable syntax node. The node holds the two
 * keywords, a comma-separated list of table names, the optional IN and APPLY keywords and the
 * inherited point operator. Internal constructors validate with MemberValidation, while the
 * serializer goes through the filler constructor. Copy, Replace and Builder.BuildImpl build new
 * nodes through TdsEmit and never change existing fields. GetSlot, Serializer.WriteChildren and
 * CreateObject all use the order point, release, mload, table names, in, apply, and these must
 * stay aligned.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
 using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.T12Data.Script.Ast
{
#region Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad (ANTLR verbmulti reference implementation).cs
	[Miberia.Assessment.AssessmentMode.Attributes.Category("Multi Load")]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("RELEASE MLOAD")]
public class TdsMLReleaseMLoad 
	: TdsStatWithPoint, 
	IMLoadAst
{
	/// <summary>
	/// Release, Mload and TableNames are checked for null by MemberValidation; In and Apply are
	/// optional and are not validated.
	/// </summary>
	public readonly TdsKeyword Release;
	public readonly TdsKeyword Mload;
	public readonly Sequence<TdsTableName, TdsComma> TableNames;
	public readonly Option<TdsKeyword> In;
	public readonly Option<TdsKeyword> Apply;
	public const string NodeName = "MLReleaseMLoad";
	/// <summary>
	/// Set on the first read of Factory and reused afterwards.
	/// </summary>
	private static NodeFactory factory;
#region validation methods
/// <summary>
/// Checks release, then mload, then tableNames, and throws ArgumentNullException named after the
/// first null one; returning true lets the call sit inside a constructor initializer, where
/// statements are not allowed.
/// </summary>
[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdsKeyword release,
		TdsKeyword mload,
		Sequence<TdsTableName, TdsComma> tableNames)
	{
		var invalidMember = release == null? "Release" :
			mload == null? "Mload" :
			tableNames == null? "TableNames" :
			null;
		if(invalidMember != null)
			throw new System.ArgumentNullException(invalidMember, "TdsMLReleaseMLoad must not contain null members.");
		return true;
	}
#endregion
#region constructors

/// <summary>
/// MemberValidation either throws or returns true, so point is always forwarded unchanged; the
/// trailing 0 selects the field-assigning overload that would otherwise share this signature.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdsMLReleaseMLoad(Option<TdsOperator> point, TdsKeyword release, TdsKeyword mload, Sequence<TdsTableName, TdsComma> tableNames, Option<TdsKeyword> @in, Option<TdsKeyword> apply) : this(MemberValidation(release, mload, tableNames) ? point : default, release, mload, tableNames, @in, apply, 0) { }

/// <summary>
/// Same validation, but chains to the overload that also records the source location.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdsMLReleaseMLoad(Option<TdsOperator> point, TdsKeyword release, TdsKeyword mload, Sequence<TdsTableName, TdsComma> tableNames, Option<TdsKeyword> @in, Option<TdsKeyword> apply, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(release, mload, tableNames) ? point : default, release, mload, tableNames, @in, apply) { }

/// <summary>
/// The unused __filler argument only makes this signature differ from the internal validating
/// constructor; CreateObject calls this one, so deserialized nodes skip MemberValidation.
/// </summary>
[ExcludeFromCodeCoverage]
	protected TdsMLReleaseMLoad(Option<TdsOperator> point,
		TdsKeyword release,
		TdsKeyword mload,
		Sequence<TdsTableName, TdsComma> tableNames,
		Option<TdsKeyword> @in,
		Option<TdsKeyword> apply, int __filler)
		: base(point, 0)
	{
		this.Release = release;
		this.Mload = mload;
		this.TableNames = tableNames;
		this.In = @in;
		this.Apply = apply;
	}

[ExcludeFromCodeCoverage]
	protected TdsMLReleaseMLoad(ref LocationInfo locationInfo,
		Option<TdsOperator> point,
		TdsKeyword release,
		TdsKeyword mload,
		Sequence<TdsTableName, TdsComma> tableNames,
		Option<TdsKeyword> @in,
		Option<TdsKeyword> apply)
		: base(ref locationInfo, point)
	{
		this.Release = release;
		this.Mload = mload;
		this.TableNames = tableNames;
		this.In = @in;
		this.Apply = apply;
	}

/// <summary>
/// The error constructors set no child fields, so Release, Mload and TableNames stay null on such
/// nodes.
/// </summary>
[ExcludeFromCodeCoverage]
	protected TdsMLReleaseMLoad(ref LocationInfo locationInfo,
		bool isError)
		: base(ref locationInfo, isError)
	{
	}

[ExcludeFromCodeCoverage]
	protected internal TdsMLReleaseMLoad(Sequence<PlainAtom> text)
		: base(text)
	{
	}

/// <summary>
/// Passes true as the base isError flag; NodeFactory uses this to build an error node from a
/// location.
/// </summary>
[ExcludeFromCodeCoverage]
	protected internal TdsMLReleaseMLoad(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

[ExcludeFromCodeCoverage]
	protected TdsMLReleaseMLoad(PlainAtom node) : base(node)
	{
	}


#endregion

[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdsConstants.MLReleaseMLoad; } }

	/// <summary>Gets the slot element at the provided index.</summary>
	/// <remarks>A elements value can either be an IAst reference or an ImmutableArray reference.    
	/// Slot 0 == SimpleProperty point,     
	/// 1 == Syntax release,     
	/// 2 == Syntax mload,     
	/// 3 == IAst tableNames,     
	/// 4 == SimpleProperty in,     
	/// 5 == SimpleProperty apply.</remarks>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Cases must match SlotCount and the serializer order; Release and Mload are plain
		// references filled by the slot, while the option and sequence members fill the slot
		// themselves.
		switch(index)
		{
		case 0: return Point.Fill(ref slot);
		case 1: return slot.Fill(Release);
		case 2: return slot.Fill(Mload);
		case 3: return TableNames.Fill(ref slot);
		case 4: return In.Fill(ref slot);
		case 5: return Apply.Fill(ref slot);
		// Any index outside 0 to 5, negatives included, throws.
		default: throw new System.ArgumentException("Index out of bounds");
		}
	}

[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 6; } }

	#region NodeBehaviour
	
[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<TdsMLReleaseMLoad, Builder>
	{
		protected override TdsMLReleaseMLoad CreateErrorNode(ref LocationInfo location)
		{ return new TdsMLReleaseMLoad(ref location); }
		protected override TdsMLReleaseMLoad CreateErrorNode(Sequence<PlainAtom> text)
		{ return new TdsMLReleaseMLoad(text); }
		public override Builder CreateBuilder(TdsMLReleaseMLoad node) { return new Builder(node); }
	}

[ExcludeFromCodeCoverage]
	public static Factory<TdsMLReleaseMLoad, Builder> Factory
	{
		// The first caller creates the NodeFactory and later calls return the same instance.
		get { return factory ?? (factory = new NodeFactory()); }
	}

[ExcludeFromCodeCoverage]
	protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
	{
		// Only the point operator is changed; every other member is kept.
		return Copy(point: point, trackerTokenSource: trackerTokenSource);
	}
	#endregion

#region copy
[ExcludeFromCodeCoverage]
public TdsMLReleaseMLoad Copy
	(bool? point = null,
	 Sequence<TdsTableName, TdsComma> tableNames = null,
	 bool? @in = null,
	 bool? apply = null,
	 ICopyTrackerTokenSource trackerTokenSource = null)
{
	// Each bool? works the same way: true adds the token, false removes it, and null keeps the
	// current one. For example, Copy(apply: false) on a node with APPLY present gives a node with
	// Apply empty and all else unchanged. Release and Mload are always reused, and a null
	// tableNames keeps the current list.
	var newNode = TdsEmit.Instance.CreateMLReleaseMLoad((point == true? Operator.Point :
		point == false? Option.Empty : Point), Release, Mload,
		tableNames ?? TableNames,
		(@in == true? Keyword.In : @in == false? Option.Empty : In),
		(apply == true? Keyword.Apply : apply == false? Option.Empty : Apply));
	// Registers the new node against this one, using the optional tracker source.
	TrackCopy(newNode, trackerTokenSource);
	return newNode;
}
#endregion copy

#region replace
[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Applies the context to every child in slot order and emits a fresh node from the
		// results.
		return TdsEmit.Instance.CreateMLReleaseMLoad(
			ctx.Apply(Point),
			ctx.Apply(Release),
			ctx.Apply(Mload),
			ctx.Apply<TdsTableName, TdsComma>(TableNames),
			ctx.Apply(In),
			ctx.Apply(Apply));
	}
#endregion

#region Serialization
	#region static read
/// <summary>
/// Exported as ISerializerDelegate so MEF composition can discover it; Key returns this class's
/// uniqueKey constant.
/// </summary>
[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdsMLReleaseMLoad>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(TdsMLReleaseMLoad node, SerializerContext ctx)
		{
			// Write order here must match the read order in CreateObject.
			node.Point.Serialize(ctx);
			ctx.Write(node.Release);
			ctx.Write(node.Mload);
			node.TableNames.Serialize(ctx);
			node.In.Serialize(ctx);
			node.Apply.Serialize(ctx);
		}

		protected override TdsMLReleaseMLoad CreateObject(SerializerContext ctx)
		{
			// Point, Release and Mload are read into locals first. The other three are read inside
			// the argument list, which C# evaluates left to right, so the stream order is kept.
			var point = Option<TdsOperator>.Read(ctx);
			var release = (TdsKeyword)ctx.Read();
			var mload = (TdsKeyword)ctx.Read();
			return new TdsMLReleaseMLoad(
				point,
				release,
				mload,
				Sequence<TdsTableName, TdsComma>.Read(ctx),
				Option<TdsKeyword>.Read(ctx),
				Option<TdsKeyword>.Read(ctx), 0);
		}
	}

	private const long uniqueKey = 639276723739046653;
	#endregion
#endregion Serialization
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdsMLReleaseMLoad>
	{
		/// <summary>
		/// Point, in and apply are set to true only when the origin has them; otherwise they stay
		/// null, which Copy treats as keep. With no origin, every field starts null.
		/// </summary>
		public Builder(TdsMLReleaseMLoad origin = null)
			: base(origin)
		{
			if(origin == null)
				return;
			if(origin.Point.HasValue)
				this.point = origin.Point.HasValue;
			this.tableNames = origin.TableNames;
			if(origin.In.HasValue)
				this.@in = origin.In.HasValue;
			if(origin.Apply.HasValue)
				this.apply = origin.Apply.HasValue;
		}

		public override int TypeId { get { return TdsConstants.MLReleaseMLoad; } }

		public bool? Point
		{
			get { return point; }
			set { point = value; SetModified(); }
		}
		bool? point;

		public SequenceBuilder<TdsTableName, TdsComma> TableNamesBuilder
		{
			// Created on first access from the current tableNames, so edits can start from the
			// existing list.
			get { return tableNamesBuilder ?? (tableNamesBuilder = CreateSequenceBuilder<TdsTableName, TdsComma>(tableNames)); }
		}


		public Sequence<TdsTableName, TdsComma> TableNames
		{
			get { return tableNames; }
			set
			{
				tableNames = value;
				// Dropping the builder makes the newly assigned sequence the one BuildImpl uses.
				SetModified(); tableNamesBuilder = null;
			}
		}
		Sequence<TdsTableName, TdsComma> tableNames;
		SequenceBuilder<TdsTableName, TdsComma> tableNamesBuilder;

		public bool? In
		{
			get { return @in; }
			set { @in = value; SetModified(); }
		}
		bool? @in;

		public bool? Apply
		{
			get { return apply; }
			set { apply = value; SetModified(); }
		}
		bool? apply;

		protected override TdsMLReleaseMLoad BuildImpl()
		{
			// With an origin, unset flags keep the origin's tokens, and the result of a
			// table-names builder, if one was created, takes precedence over the tableNames field.
			if(Origin != null)
				return Origin.Copy(
					point: point,
				tableNames: tableNamesBuilder?.Build() ?? tableNames,
				@in: @in,
				apply: apply,
				trackerTokenSource: CopyTrackerToken);
			// Without an origin a new node is emitted, and a null required member surfaces as the
			// builder's missing-member exception rather than the raw ArgumentNullException.
			try {
				return TdsEmit.Instance.MLReleaseMLoad(
					point: point,
					tableNames: tableNamesBuilder?.Build() ?? tableNames,
					@in: @in,
					apply: apply,
					comments: Comments);
			} catch(System.ArgumentNullException nullArg) {
				throw GetMissingMemberException(nullArg);
			}
		}
	}

}
#endregion Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad (ANTLR verbmulti reference implementation).cs
}
