/*
 * Defines a syntax tree node for a clause that fills a table from another table or view reference,
 * and two abstract base node types. The node holds four children in a fixed order: the keyword,
 * the reference, the data-filling option and an optional statistics part. GetSlot exposes them in
 * that order, and the serializer writes and reads them in that same order. Copy, Replace and the
 * Builder never change a node; they produce a new one through TdEmit. The public constructors
 * null-check the required members before the protected constructors store them, and separate
 * constructors build error nodes from a location or raw text.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;
/// <summary>
/// Fields are readonly, so any change yields a new node; every constructor reads InitToken before
/// doing anything else.
/// </summary>
public class TdAsTableOrViewReference : SqlTableContentsSource, IT12DataAst
{
	public const string NodeName = "AsTableOrViewReference";

	/// <summary>
	/// Copy passes this keyword through unchanged and the Builder has no member for it, so only
	/// Replace or a new node can give it another value.
	/// </summary>
	public readonly SqlKeyword Aas;
	public readonly SqlName Reference;
	public readonly SqlDataFillingOption WithOrWithoutData;
	/// <summary>
	/// May be empty; no constructor null-checks it, and GetSlot and the serializer go through
	/// Option's own Fill and Serialize instead of handling the value directly.
	/// </summary>
	public readonly Option<TdAndStatistics> AndStatistics;

	/// <summary>
	/// Returned as Serializer.Key to tag this node type in serialized output.
	/// </summary>
	private const long uniqueKey = 639276723623491769L;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdAsTableOrViewReference(SqlKeyword aas, SqlName reference, SqlDataFillingOption withOrWithoutData, Option<TdAndStatistics> andStatistics) : this(MemberValidation(aas, reference, withOrWithoutData) ? aas : null  , reference, withOrWithoutData, andStatistics , 0) {}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword aas, SqlName reference, SqlDataFillingOption withOrWithoutData)
    {
		// Members are checked in declaration order and only the first null is reported; with aas
		// and reference both null, the exception names "Aas".
		var param = (aas == null) ? "Aas"
        : (reference == null) ? "Reference"
        : (withOrWithoutData == null) ? "WithOrWithoutData"
        : null;
		if (param != null) throw new System.ArgumentNullException(param, "TdAsTableOrViewReference must not contain null members.");
		return true;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdAsTableOrViewReference(SqlKeyword aas, SqlName reference, SqlDataFillingOption withOrWithoutData, Option<TdAndStatistics> andStatistics, int __filler) : base(0)
	{
		// Reading the static InitToken makes sure this type's static initializer, which reads
		// TdLanguageServices.InitToken, has run before the node is used.
		_ = InitToken;
		Aas = aas;
		Reference = reference;
		WithOrWithoutData = withOrWithoutData;
		AndStatistics = andStatistics;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdAsTableOrViewReference(SqlKeyword aas, SqlName reference, SqlDataFillingOption withOrWithoutData, Option<TdAndStatistics> andStatistics, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aas, reference, withOrWithoutData) ? aas : null  , reference, withOrWithoutData, andStatistics)
    {
	}

		
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdAsTableOrViewReference(ref LocationInfo locationInfo, SqlKeyword aas, SqlName reference, SqlDataFillingOption withOrWithoutData, Option<TdAndStatistics> andStatistics)
		: base(ref locationInfo, false)
    {
		_ = InitToken;

		Aas = aas;
		Reference = reference;
		WithOrWithoutData = withOrWithoutData;
		AndStatistics = andStatistics;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdAsTableOrViewReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{ _ = InitToken; }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdAsTableOrViewReference(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdAsTableOrViewReference(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdAsTableOrViewReference(PlainAtom node) : base(node) { _ = InitToken; }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.AsTableOrViewReference;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) => index switch {
		0 => slot.Fill(Aas),
		1 => slot.Fill(Reference),
		2 => slot.Fill(WithOrWithoutData),
		3 => AndStatistics.Fill(ref slot),
		_ => throw new System.ArgumentException("Index out of bounds")
	};

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount => 4;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdAsTableOrViewReference, Builder>
	{
		protected override TdAsTableOrViewReference CreateErrorNode(ref LocationInfo location) => new TdAsTableOrViewReference(ref location);
		protected override TdAsTableOrViewReference CreateErrorNode(Sequence<PlainAtom> text) => new TdAsTableOrViewReference(text);
		public override Builder CreateBuilder(TdAsTableOrViewReference node)
		{
			return new Builder(node);
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<TdAsTableOrViewReference, Builder> Factory => factory ?? (factory = new NodeFactory());

	private static readonly Nil InitToken = TdLanguageServices.InitToken;
	private static NodeFactory factory = null;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public TdAsTableOrViewReference Copy(SqlName reference = null, SqlDataFillingOption withOrWithoutData = null, Option<TdAndStatistics>? andStatistics = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var node = TdEmit.Instance.CreateAsTableOrViewReference(Aas, reference ?? Reference, withOrWithoutData ?? WithOrWithoutData, andStatistics == null ? AndStatistics : (Option<TdAndStatistics>) andStatistics);
		base.TrackCopy(node, trackerTokenSource);
		return node;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		// Applies the context to every child, keyword included, in slot order, and emits a fresh
		// node from the results.
		return TdEmit.Instance.CreateAsTableOrViewReference(ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SqlName>(Reference), ctx.Apply<SqlDataFillingOption>(WithOrWithoutData), ctx.Apply<TdAndStatistics>(AndStatistics));
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services  => TdLanguageServices.Instance;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdAsTableOrViewReference>
	{
		public override long Key => uniqueKey;
		/// <summary>
		/// Writes the children in slot order, with the optional part written by Option itself;
		/// CreateObject must read them back in this exact order.
		/// </summary>
		protected override void WriteChildren(TdAsTableOrViewReference node, SerializerContext ctx) {
			ctx.Write(node.Aas);
			ctx.Write(node.Reference);
			ctx.Write(node.WithOrWithoutData);
			node.AndStatistics.Serialize(ctx);
		}
		protected override TdAsTableOrViewReference CreateObject(SerializerContext ctx) {
			// Uses the __filler constructor, so members read from the stream are not null-checked.
			return new TdAsTableOrViewReference((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlDataFillingOption)ctx.Read(), Option<TdAndStatistics>.Read(ctx), 0);
		}
    }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdAsTableOrViewReference>
	{
		/// <summary>
		/// Seeds the members from origin. AndStatistics is copied only when present, so an empty
		/// option leaves that member unset.
		/// </summary>
		public Builder(TdAsTableOrViewReference origin = null) : base(origin) {
			if (origin != null) {
				reference.Value = origin.Reference;
				withOrWithoutData.Value = origin.WithOrWithoutData;
				if (origin.AndStatistics.HasValue) {
					andStatistics.Value = origin.AndStatistics.Value;
				}
			}
		}
        public override int TypeId => TdConstants.AsTableOrViewReference;

		private Zenletia.Common.AST.BaseBuilder.Member<SqlName> reference;
		public SqlName Reference
		{
			get { return reference.Value; }
			// Rejects null because Reference is required.
			set { reference.SetValue(value ?? throw new System.ArgumentNullException("value", "Reference value can't be null."), this); }
		}
		public TBuilder GetReferenceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			=> ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.reference);
		public void SetReferenceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
			=> reference.SetBuilder(builder, this);
		public Zenletia.Common.AST.MemberProxy<SqlName> GetReferenceSlot()
			=> CreateMemberProxy(this, (Builder builder) => ref builder.reference);
		private Zenletia.Common.AST.BaseBuilder.Member<SqlDataFillingOption> withOrWithoutData;
		public SqlDataFillingOption WithOrWithoutData
		{
			get { return withOrWithoutData.Value; }
			set { withOrWithoutData.SetValue(value ?? throw new System.ArgumentNullException("value", "WithOrWithoutData value can't be null."), this); }
		}
		public TBuilder GetWithOrWithoutDataBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataFillingOption where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			=> ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataFillingOption, TNode, TBuilder>(factory, ref this.withOrWithoutData);
		public void SetWithOrWithoutDataBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlDataFillingOption
			=> withOrWithoutData.SetBuilder(builder, this);
		public Zenletia.Common.AST.MemberProxy<SqlDataFillingOption> GetWithOrWithoutDataSlot()
			=> CreateMemberProxy(this, (Builder builder) => ref builder.withOrWithoutData);
		private Zenletia.Common.AST.BaseBuilder.Member<TdAndStatistics> andStatistics;
		public TdAndStatistics AndStatistics
		{
			get { return andStatistics.Value; }
			// Accepts null, since the statistics part is optional.
			set { andStatistics.SetValue(value, this); }
		}
		public TBuilder GetAndStatisticsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAndStatistics where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			=> ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdAndStatistics, TNode, TBuilder>(factory, ref this.andStatistics);
		public void SetAndStatisticsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdAndStatistics
			=> andStatistics.SetBuilder(builder, this);
		public Zenletia.Common.AST.MemberProxy<TdAndStatistics> GetAndStatisticsSlot()
			=> CreateMemberProxy(this, (Builder builder) => ref builder.andStatistics);
		protected override TdAsTableOrViewReference BuildImpl()
		{
			// With an Origin, the node is rebuilt through Copy. The statistics part prefers a
			// nested builder's result over a directly set value, and the result is wrapped with
			// Option.New so that null becomes an explicit value passed to Copy rather than "keep
			// current".
			if (Origin != null) return Origin.Copy(reference.GetValue(), withOrWithoutData.GetValue(), Zenletia.Common.AST.Option.New<TdAndStatistics>(((Zenletia.Common.AST.IBuilder<TdAndStatistics>)this.andStatistics.Builder)?.Build() ?? this.andStatistics.Value), this.CopyTrackerToken);
			// Without an Origin, TdEmit validates the members. An ArgumentNullException, for
			// example when Reference was never set, is turned into a missing-member exception that
			// names the builder's unset member.
			try {
				return TdEmit.Instance.AsTableOrViewReference(reference.GetValue(), withOrWithoutData.GetValue(), ((Zenletia.Common.AST.IBuilder<TdAndStatistics>)this.andStatistics.Builder)?.Build() ?? this.andStatistics.Value, Comments);
			} catch(System.ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
}

/// <summary>
/// Abstract base for set-option nodes; each constructor only forwards to TdCompound, so subclasses
/// pick the creation path.
/// </summary>
public abstract class TdCreateSetOption : TdCompound
{
    public const string NodeName = "CreateSetOption";
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdCreateSetOption(int __filler) : base(0)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateSetOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateSetOption(Sequence<PlainAtom> text) : base(text)
    {
    }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateSetOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdCreateSetOption(PlainAtom node) : base(node) 
	{
	}
}

/// <summary>
/// Abstract base for create-table attribute statements; like the node above, it reads InitToken in
/// every constructor and reports TdLanguageServices as its services.
/// </summary>
public abstract class TdCreateTableAttributes : SqlStat, IT12DataAst
{
    public const string NodeName = "CreateTableAttributes";
    private static readonly Nil InitToken = TdLanguageServices.InitToken;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdCreateTableAttributes(int __filler) : base(0)
    {
		_ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdCreateTableAttributes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{ _ = InitToken; }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdCreateTableAttributes(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdCreateTableAttributes(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdCreateTableAttributes(PlainAtom node) : base(node) 
	{
		_ = InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services  => TdLanguageServices.Instance;
}
