using CD = Zenletia.Common.AST.Compound;
using CA = Zenletia.Common.AST.Compound.AfterAttribute;
using F = Zenletia.Common.AST.Compound.FirstAttribute;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
using D = TSqlRestoreOptionStats;

public class TSqlRestoreOptionStats : TSqlRestoreOption {
	[F]
	public readonly TSqlKeyword Stats;
	[CA("Stats")]
	public readonly Option<SqlOperator> Equal;
	[CA("Equal")]
	public readonly Option<SqlExpr> Percentage;

	[ExcludeFromCodeCoverage]
	internal TSqlRestoreOptionStats([ValidatedNotNull, MNotNull] TSqlKeyword stats, Option<SqlOperator> equal, Option<SqlExpr> percentage, Option<TSqlRestoreRecoveryOption> recoveryOption) 
		: this(MemberValidation(stats) ? stats : null, equal, percentage, recoveryOption, 0) {
	}
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation([ValidatedNotNull][MNotNull] TSqlKeyword stats) {
		if (stats == null) throw new ArgumentNullException("Stats", "TSqlRestoreOptionStats must not contain null members.");
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreOptionStats(TSqlKeyword stats, Option<SqlOperator> equal, Option<SqlExpr> percentage, Option<TSqlRestoreRecoveryOption> recoveryOption, int __filler)
		: base(recoveryOption, 0) {
		this.Stats = stats;
		this.Equal = equal;
		this.Percentage = percentage;
	}
	[ExcludeFromCodeCoverage]
	internal TSqlRestoreOptionStats([ValidatedNotNull, MNotNull] TSqlKeyword stats, Option<SqlOperator> equal, Option<SqlExpr> percentage, Option<TSqlRestoreRecoveryOption> recoveryOption, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(stats) ? stats : null, equal, percentage, recoveryOption) {
	}
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreOptionStats(ref LocationInfo locationInfo, [ValidatedNotNull, MNotNull] TSqlKeyword stats, Option<SqlOperator> equal, Option<SqlExpr> percentage, Option<TSqlRestoreRecoveryOption> recoveryOption)
		: base(ref locationInfo, recoveryOption) {
		this.Stats = stats;
		this.Equal = equal;
		this.Percentage = percentage;
	}
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreOptionStats(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
	[ExcludeFromCodeCoverage]
	protected internal TSqlRestoreOptionStats(Sequence<PlainAtom> text) : base(text) { }
	[ExcludeFromCodeCoverage]
	protected internal TSqlRestoreOptionStats(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreOptionStats(PlainAtom node) : base(node) { }
	public const string NodeName = "RestoreOptionStats";
	[ExcludeFromCodeCoverage]
	protected override int AstType {
		get { return TSqlConstants.RestoreOptionStats; }
	}
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(Stats);
			case 1: return Equal.Fill(ref slot);
			case 2: return Percentage.Fill(ref slot);
			case 3: return RecoveryOption.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get { return 4; }
	}
	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<D, Builder> Factory {
		get { return factory ?? (factory = new NodeFactory()); }
	}
	[ExcludeFromCodeCoverage]
	protected override TSqlRestoreOption CopyRestoreOption(Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource) {
		var re__Recovery = recoveryOption;
		var re__tT = trackerTokenSource;
		return this.Copy(null, null, re__Recovery, re__tT);
	}
	[ExcludeFromCodeCoverage]
	public TSqlRestoreOptionStats Copy(bool? equal = null, Option<SqlExpr>? percentage = null, Option<TSqlRestoreRecoveryOption>? recoveryOption = null, ICopyTrackerTokenSource trackerTokenSource = default) {
		var result = TSqlEmit.Instance.CreateRestoreOptionStats(this.Stats, equal.HasValue ? equal.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal : (Option<SqlOperator>)Option.Empty : this.Equal, percentage.HasValue ? percentage.Value : this.Percentage, recoveryOption.HasValue ? recoveryOption.Value : this.RecoveryOption);
		((Compound)(this)).TrackCopy(result, trackerTokenSource);
		return result;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		return TSqlEmit.Instance.CreateRestoreOptionStats(ctx.Apply(this.Stats), ctx.Apply(this.Equal), ctx.Apply(this.Percentage), ctx.Apply(this.RecoveryOption));
	}
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<D, Builder> {
		protected override D CreateErrorNode(ref LocationInfo location) {
			return new D(ref location);
		}
		protected override D CreateErrorNode(Sequence<PlainAtom> text) {
			return new D(text);
		}
		public override Builder CreateBuilder(D node) {
			return new Builder(node);
		}
	}
	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<D> {
		public override long Key {
			get { return uniqueKey; }
		}
		protected override void WriteChildren(D node, SerializerContext ctx) {
			ctx.Write(node.Stats);
			node.Equal.Serialize(ctx);
			node.Percentage.Serialize(ctx);
			node.RecoveryOption.Serialize(ctx);
		}
		protected override D CreateObject(SerializerContext ctx) {
			return new D((TSqlKeyword)ctx.Read(), Option<SqlOperator>.Read(ctx), Option<SqlExpr>.Read(ctx), Option<TSqlRestoreRecoveryOption>.Read(ctx), 0);
		}
	}
	private const long uniqueKey = 639276723842383921;
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<D> {
		public Builder(D origin = null)
			: base(origin) {
			if (origin != null) {
				if (origin.Equal.HasValue) {
					this.equal = origin.Equal.HasValue;
				}
				if (origin.Percentage.HasValue) this.percentage.Value = origin.Percentage.Value;
				if (origin.RecoveryOption.HasValue) this.recoveryOption.Value = origin.RecoveryOption.Value;
			}
		}
		public override int TypeId {
			get { return TSqlConstants.RestoreOptionStats; }
		}
		private bool? equal;
		public bool? Equal {
			get { return this.equal; }
			set {
				this.equal = value;
				this.SetModified();
			}
		}
		private BaseBuilder.Member<SqlExpr> percentage;
		public SqlExpr Percentage {
			get { return this.percentage.Value; }
			set { this.percentage.SetValue(value, this); }
		}
		public TBuilder GetPercentageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			where TNode : SqlExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return GetBuilder(factory, ref this.percentage);
		}
		public void SetPercentageBuilder<TNode>(IAstBuilder<TNode> builder) 
			where TNode : SqlExpr {
			this.percentage.SetBuilder(builder, this);
		}
		public MemberProxy<SqlExpr> GetPercentageSlot() {
			return CreateMemberProxy<Builder, SqlExpr>(this, (builder) => ref builder.percentage);
		}
		private BaseBuilder.Member<TSqlRestoreRecoveryOption> recoveryOption;
		public TSqlRestoreRecoveryOption RecoveryOption {
			get { return this.recoveryOption.Value; }
			set { this.recoveryOption.SetValue(value, this); }
		}
		public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			where TNode : TSqlRestoreRecoveryOption
			where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return GetBuilder(factory, ref this.recoveryOption);
		}
		public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder) 
			where TNode : TSqlRestoreRecoveryOption {
			this.recoveryOption.SetBuilder(builder, this);
		}
		public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot() {
			return CreateMemberProxy<Builder, TSqlRestoreRecoveryOption>(this, (builder) => ref builder.recoveryOption);
		}
		protected override TSqlRestoreOptionStats BuildImpl() {
			if (this.Origin != null) return this.Origin.Copy(this.equal, Option.New(this.percentage.Builder?.Build() ?? this.percentage.Value), Option.New(this.recoveryOption.Builder?.Build() ?? this.recoveryOption.Value), this.CopyTrackerToken);
			try {
				return TSqlEmit.Instance.RestoreOptionStats(this.equal, this.percentage.Builder?.Build() ?? this.percentage.Value, this.recoveryOption.Builder?.Build() ?? this.recoveryOption.Value, this.Comments);
			} catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
}
}
