namespace Miberia.Ora.Sql.Ast {
	using System;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using Miberia.Assessment.AssessmentMode;
	

	public class OraListSubpartitionDesc : OraCompound {


		public readonly OraKeyword Subpartition;
		public readonly Option<SqlName> SubpartitionName;
		public readonly OraListValuesClause ListValuesClause;
		public readonly Option<OraReadOnlyClause> ReadOnlyClause;
		public readonly Option<OraIndexingClause> IndexingClause;
		public readonly Option<OraPartitioningStorageClause> PartitoningStorageClause;
		public readonly Option<OraExternalDataProps> ExternalPartSubpartDataProps;

		public const string NodeName = @"ListSubpartitionDesc";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778889569L;

		[ExcludeFromCodeCoverage]
		internal OraListSubpartitionDesc(OraKeyword subpartition, Option<SqlName> subpartitionName, OraListValuesClause listValuesClause, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps)
			: this(
					MemberValidation(subpartition, listValuesClause) ?  subpartition : default, subpartitionName, listValuesClause, readOnlyClause, indexingClause, partitoningStorageClause, externalPartSubpartDataProps, 0 ) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword subpartition, OraListValuesClause listValuesClause) {
			var arg =
				subpartition == null ?  "Subpartition" :
				listValuesClause == null ?  "ListValuesClause" :
				 null;
		    if(arg != null) { throw new ArgumentNullException(arg, $"{nameof(OraListSubpartitionDesc)} must not contain null members."); }
		    return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraListSubpartitionDesc(OraKeyword subpartition, Option<SqlName> subpartitionName, OraListValuesClause listValuesClause, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps, int __filler) : base(0) {
			Subpartition = subpartition;
			SubpartitionName = subpartitionName;
			ListValuesClause = listValuesClause;
			ReadOnlyClause = readOnlyClause;
			IndexingClause = indexingClause;
			PartitoningStorageClause = partitoningStorageClause;
			ExternalPartSubpartDataProps = externalPartSubpartDataProps;
		}

		[ExcludeFromCodeCoverage]
		internal OraListSubpartitionDesc(OraKeyword subpartition, Option<SqlName> subpartitionName, OraListValuesClause listValuesClause, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(subpartition, listValuesClause) ?  subpartition : default, subpartitionName, listValuesClause, readOnlyClause, indexingClause, partitoningStorageClause, externalPartSubpartDataProps) {}

		[ExcludeFromCodeCoverage]
		protected OraListSubpartitionDesc(ref LocationInfo locationInfo, OraKeyword subpartition, Option<SqlName> subpartitionName, OraListValuesClause listValuesClause, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps)
			: base(ref locationInfo, false) {
			Subpartition = subpartition;
			SubpartitionName = subpartitionName;
			ListValuesClause = listValuesClause;
			ReadOnlyClause = readOnlyClause;
			IndexingClause = indexingClause;
			PartitoningStorageClause = partitoningStorageClause;
			ExternalPartSubpartDataProps = externalPartSubpartDataProps;
		}

		[ExcludeFromCodeCoverage]
		protected OraListSubpartitionDesc(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraListSubpartitionDesc(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraListSubpartitionDesc(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraListSubpartitionDesc(PlainAtom node) : base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ListSubpartitionDesc;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(Subpartition);
				case 1: return SubpartitionName.Fill(ref slot);
				case 2: return slot.Fill(ListValuesClause);
				case 3: return ReadOnlyClause.Fill(ref slot);
				case 4: return IndexingClause.Fill(ref slot);
				case 5: return PartitoningStorageClause.Fill(ref slot);
				case 6: return ExternalPartSubpartDataProps.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		[ExcludeFromCodeCoverage]
		public static Factory<OraListSubpartitionDesc, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraListSubpartitionDesc Copy(Option<SqlName>? subpartitionName = default, OraListValuesClause listValuesClause = default, Option<OraReadOnlyClause>? readOnlyClause = default, Option<OraIndexingClause>? indexingClause = default, Option<OraPartitioningStorageClause>? partitoningStorageClause = default, Option<OraExternalDataProps>? externalPartSubpartDataProps = default, ICopyTrackerTokenSource? trackerTokenSource = default) {
			var copy = OraEmit.Instance.CreateListSubpartitionDesc(
				Subpartition,
				(subpartitionName.HasValue) ? subpartitionName.Value : SubpartitionName,
				listValuesClause ?? ListValuesClause,
				(readOnlyClause.HasValue) ? readOnlyClause.Value : ReadOnlyClause,
				(indexingClause.HasValue) ? indexingClause.Value : IndexingClause,
				(partitoningStorageClause.HasValue) ? partitoningStorageClause.Value : PartitoningStorageClause,
				(externalPartSubpartDataProps.HasValue) ? externalPartSubpartDataProps.Value : ExternalPartSubpartDataProps);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateListSubpartitionDesc(
				ctx.Apply(Subpartition),
				ctx.Apply(SubpartitionName),
				ctx.Apply(ListValuesClause),
				ctx.Apply(ReadOnlyClause),
				ctx.Apply(IndexingClause),
				ctx.Apply(PartitoningStorageClause),
				ctx.Apply(ExternalPartSubpartDataProps));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraListSubpartitionDesc, Builder> {
			protected override OraListSubpartitionDesc CreateErrorNode(ref LocationInfo location) {
				return new OraListSubpartitionDesc(ref location);
			}

			protected override OraListSubpartitionDesc CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraListSubpartitionDesc(text);
			}

			public override OraListSubpartitionDesc.Builder CreateBuilder(OraListSubpartitionDesc node) {
				return new OraListSubpartitionDesc.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraListSubpartitionDesc> {

			public override long Key => uniqueKey;

			protected override void WriteChildren(OraListSubpartitionDesc node, SerializerContext ctx) {
				ctx.Write(node.Subpartition);
				node.SubpartitionName.Serialize(ctx);
				ctx.Write(node.ListValuesClause);
				node.ReadOnlyClause.Serialize(ctx);
				node.IndexingClause.Serialize(ctx);
				node.PartitoningStorageClause.Serialize(ctx);
				node.ExternalPartSubpartDataProps.Serialize(ctx);
				
			}

			protected override OraListSubpartitionDesc CreateObject(SerializerContext ctx) {
				return new OraListSubpartitionDesc(
					(OraKeyword)ctx.Read(),
					Option<SqlName>.Read(ctx),
					(OraListValuesClause)ctx.Read(),
					Option<OraReadOnlyClause>.Read(ctx),
					Option<OraIndexingClause>.Read(ctx),
					Option<OraPartitioningStorageClause>.Read(ctx),
					Option<OraExternalDataProps>.Read(ctx),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraListSubpartitionDesc> {
			private BaseBuilder.Member<SqlName> subpartitionName;
			private BaseBuilder.Member<OraListValuesClause> listValuesClause;
			private BaseBuilder.Member<OraReadOnlyClause> readOnlyClause;
			private BaseBuilder.Member<OraIndexingClause> indexingClause;
			private BaseBuilder.Member<OraPartitioningStorageClause> partitoningStorageClause;
			private BaseBuilder.Member<OraExternalDataProps> externalPartSubpartDataProps;

			public Builder(OraListSubpartitionDesc origin = default) : base(origin) {
				if (origin != null) {
					if(origin.SubpartitionName.HasValue) { subpartitionName.Value= origin.SubpartitionName.Value; }
					listValuesClause.Value= origin.ListValuesClause;
					if(origin.ReadOnlyClause.HasValue) { readOnlyClause.Value= origin.ReadOnlyClause.Value; }
					if(origin.IndexingClause.HasValue) { indexingClause.Value= origin.IndexingClause.Value; }
					if(origin.PartitoningStorageClause.HasValue) { partitoningStorageClause.Value= origin.PartitoningStorageClause.Value; }
					if(origin.ExternalPartSubpartDataProps.HasValue) { externalPartSubpartDataProps.Value= origin.ExternalPartSubpartDataProps.Value; }
					
				}
			}

			public override int TypeId => OraConstants.ListSubpartitionDesc;

			public SqlName SubpartitionName {
				get => subpartitionName.Value;
				set => subpartitionName.SetValue(value, this);
			}
			public TBuilder GetSubpartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref subpartitionName);
			public void SetSubpartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => subpartitionName.SetBuilder(builder, this);
			public MemberProxy<SqlName> GetSubpartitionNameSlot() {
				return CreateMemberProxy(this, member => ref member.subpartitionName);
			}
			public OraListValuesClause ListValuesClause {
				get => listValuesClause.Value;
				set => listValuesClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ListValuesClause value can't be null."), this);
			}
			public TBuilder GetListValuesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraListValuesClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref listValuesClause);
			public OraListValuesClause.Builder GetListValuesClauseBuilder() => this.GetListValuesClauseBuilder<OraListValuesClause, OraListValuesClause.Builder>(OraListValuesClause.Factory);
			public void SetListValuesClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraListValuesClause => listValuesClause.SetBuilder(builder, this);
			public MemberProxy<OraListValuesClause> GetListValuesClauseSlot() {
				return CreateMemberProxy(this, member => ref member.listValuesClause);
			}
			public OraReadOnlyClause ReadOnlyClause {
				get => readOnlyClause.Value;
				set => readOnlyClause.SetValue(value, this);
			}
			public TBuilder GetReadOnlyClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReadOnlyClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref readOnlyClause);
			public void SetReadOnlyClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReadOnlyClause => readOnlyClause.SetBuilder(builder, this);
			public MemberProxy<OraReadOnlyClause> GetReadOnlyClauseSlot() {
				return CreateMemberProxy(this, member => ref member.readOnlyClause);
			}
			public OraIndexingClause IndexingClause {
				get => indexingClause.Value;
				set => indexingClause.SetValue(value, this);
			}
			public TBuilder GetIndexingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraIndexingClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref indexingClause);
			public void SetIndexingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIndexingClause => indexingClause.SetBuilder(builder, this);
			public MemberProxy<OraIndexingClause> GetIndexingClauseSlot() {
				return CreateMemberProxy(this, member => ref member.indexingClause);
			}
			public OraPartitioningStorageClause PartitoningStorageClause {
				get => partitoningStorageClause.Value;
				set => partitoningStorageClause.SetValue(value, this);
			}
			public TBuilder GetPartitoningStorageClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPartitioningStorageClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref partitoningStorageClause);
			public OraPartitioningStorageClause.Builder GetPartitoningStorageClauseBuilder() => this.GetPartitoningStorageClauseBuilder<OraPartitioningStorageClause, OraPartitioningStorageClause.Builder>(OraPartitioningStorageClause.Factory);
			public void SetPartitoningStorageClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPartitioningStorageClause => partitoningStorageClause.SetBuilder(builder, this);
			public MemberProxy<OraPartitioningStorageClause> GetPartitoningStorageClauseSlot() {
				return CreateMemberProxy(this, member => ref member.partitoningStorageClause);
			}
			public OraExternalDataProps ExternalPartSubpartDataProps {
				get => externalPartSubpartDataProps.Value;
				set => externalPartSubpartDataProps.SetValue(value, this);
			}
			public TBuilder GetExternalPartSubpartDataPropsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraExternalDataProps where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref externalPartSubpartDataProps);
			public void SetExternalPartSubpartDataPropsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraExternalDataProps => externalPartSubpartDataProps.SetBuilder(builder, this);
			public MemberProxy<OraExternalDataProps> GetExternalPartSubpartDataPropsSlot() {
				return CreateMemberProxy(this, member => ref member.externalPartSubpartDataProps);
			}
			protected override OraListSubpartitionDesc BuildImpl() {
				if (Origin != null) { return Origin.Copy(
					Option.New(subpartitionName.Builder?.Build() ?? subpartitionName.Value),
					listValuesClause.GetValue(),
					Option.New(readOnlyClause.Builder?.Build() ?? readOnlyClause.Value),
					Option.New(indexingClause.Builder?.Build() ?? indexingClause.Value),
					Option.New(partitoningStorageClause.Builder?.Build() ?? partitoningStorageClause.Value),
					Option.New(externalPartSubpartDataProps.Builder?.Build() ?? externalPartSubpartDataProps.Value), CopyTrackerToken);
				}
				try {
					return OraEmit.Instance.ListSubpartitionDesc(
						listValuesClause.GetValue(),
						subpartitionName.Builder?.Build() ?? subpartitionName.Value,
						readOnlyClause.Builder?.Build() ?? readOnlyClause.Value,
						indexingClause.Builder?.Build() ?? indexingClause.Value,
						partitoningStorageClause.Builder?.Build() ?? partitoningStorageClause.Value,
						externalPartSubpartDataProps.Builder?.Build() ?? externalPartSubpartDataProps.Value, Comments
					);
				}
				catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
