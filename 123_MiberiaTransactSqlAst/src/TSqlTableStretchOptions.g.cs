namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents the TSqlTableStretchOptions language construct.
    /// </summary>
    public class TSqlTableStretchOptions : TSqlCompound
    {
      public readonly Option<TSqlKeywordEqualsExpr> FilterPredicate;
      public readonly Option<SqlPunctuator> Comma;
      public readonly TSqlKeywordEqualsExpr MigrationState;

      public const string NodeName = "TableStretchOptions";

      #region Node Factory

      private static NodeFactory? factory;

      private const long uniqueKey = 639276723842229852L;

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(TSqlKeywordEqualsExpr migrationState)
      {
          var memberName =
              migrationState is null
                  ? nameof(MigrationState) : null;

      if (memberName is not null)
      {
          throw new ArgumentNullException(memberName, "TSqlTableStretchOptions must not contain null members.");
      }
      
          return true;
      }

      [ExcludeFromCodeCoverage]
      internal TSqlTableStretchOptions(Option<TSqlKeywordEqualsExpr> filterPredicate, Option<SqlPunctuator> comma, TSqlKeywordEqualsExpr migrationState) : this(MemberValidation(migrationState) ? filterPredicate : default, comma, migrationState, 0) { }

      [ExcludeFromCodeCoverage]
      internal TSqlTableStretchOptions(Option<TSqlKeywordEqualsExpr> filterPredicate, Option<SqlPunctuator> comma, TSqlKeywordEqualsExpr migrationState, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(migrationState) ? filterPredicate : default, comma, migrationState) { }

      [ExcludeFromCodeCoverage]
		  protected TSqlTableStretchOptions(Option<TSqlKeywordEqualsExpr> filterPredicate, Option<SqlPunctuator> comma, TSqlKeywordEqualsExpr migrationState, int __filler)
          : base(
            
            0
          )
      {
          this.FilterPredicate = filterPredicate;
          this.Comma = comma;
          this.MigrationState = migrationState;
      }

			[ExcludeFromCodeCoverage]
			protected TSqlTableStretchOptions(ref LocationInfo locationInfo, Option<TSqlKeywordEqualsExpr> filterPredicate, Option<SqlPunctuator> comma, TSqlKeywordEqualsExpr migrationState)
          : base(
            ref locationInfo,
            false
          )
      {
          this.FilterPredicate = filterPredicate;
          this.Comma = comma;
          this.MigrationState = migrationState;
      }

			[ExcludeFromCodeCoverage]
			protected TSqlTableStretchOptions(ref LocationInfo locationInfo, bool isError)
          : base(
            ref locationInfo,
            isError
          )
      {
      }

			[ExcludeFromCodeCoverage]
			protected internal TSqlTableStretchOptions(Sequence<PlainAtom> text)
          : base(
            text
          )
      {
      }

			[ExcludeFromCodeCoverage]
			protected internal TSqlTableStretchOptions(ref LocationInfo locationInfo)
          : base(
            ref locationInfo,
            isError: true
          )
      {
      }

			[ExcludeFromCodeCoverage]
			protected TSqlTableStretchOptions(PlainAtom node)
          : base(node)
      {
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType =>
        (int)TSqlConstants.TableStretchOptions;

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch (index)
        {
          case 0: return this.FilterPredicate.Fill(ref slot);
          case 1: return this.Comma.Fill(ref slot);
          case 2: return slot.Fill(this.MigrationState);
          default: throw new System.ArgumentException("Index out of bounds");
        }
      }
      
      [ExcludeFromCodeCoverage]
      protected override int SlotCount =>
        3;

      [ExcludeFromCodeCoverage]
      public static Factory<TSqlTableStretchOptions, Builder> Factory =>
          factory ?? (factory = new NodeFactory());

      [ExcludeFromCodeCoverage]
      public TSqlTableStretchOptions Copy(Option<TSqlKeywordEqualsExpr>? filterPredicate = default, bool? comma = default, TSqlKeywordEqualsExpr? migrationState = default, ICopyTrackerTokenSource? trackerTokenSource = default)
      {
          var copy = TSqlEmit.Instance.CreateTableStretchOptions(filterPredicate ?? this.FilterPredicate, comma.HasValue ? (comma.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty) : this.Comma, migrationState ?? this.MigrationState);
          this.TrackCopy(copy, trackerTokenSource);
          return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) =>
          TSqlEmit.Instance.CreateTableStretchOptions(ctx.Apply(this.FilterPredicate), ctx.Apply(this.Comma), ctx.Apply(this.MigrationState));

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TSqlTableStretchOptions, Builder>
      {
          protected override TSqlTableStretchOptions? CreateErrorNode(ref LocationInfo location) =>
            new TSqlTableStretchOptions(ref location);

          protected override TSqlTableStretchOptions? CreateErrorNode(Sequence<PlainAtom> text) =>
            new TSqlTableStretchOptions(text);

          public override Builder CreateBuilder(TSqlTableStretchOptions node) =>
            new Builder(node);
      }

      [ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TSqlTableStretchOptions>
      {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TSqlTableStretchOptions node, SerializerContext ctx)
        {
			node.FilterPredicate.Serialize(ctx);
			node.Comma.Serialize(ctx);
			ctx.Write(node.MigrationState);
        }

        protected override TSqlTableStretchOptions CreateObject(SerializerContext ctx) =>
          new TSqlTableStretchOptions(Option<TSqlKeywordEqualsExpr>.Read(ctx), Option<SqlPunctuator>.Read(ctx), (TSqlKeywordEqualsExpr)ctx.Read()!,0);
      }

      #endregion

      #region Producer Builder

      [ExcludeFromCodeCoverage]
      public new class Builder : CompoundBuilder<TSqlTableStretchOptions>
      {
			private Member<TSqlKeywordEqualsExpr> filterPredicate;
			private bool? comma;
			private Member<TSqlKeywordEqualsExpr> migrationState;

      public Builder(TSqlTableStretchOptions? origin = null) : base(origin)
      {
          if (origin != null)
          {
				      if (origin.FilterPredicate.HasValue)
				      {
      				    this.filterPredicate.Value = origin.FilterPredicate.Value;
				      }
				      if (origin.Comma.HasValue)
				      {
      				    this.comma = origin.Comma.HasValue;
				      }
              this.migrationState.Value = origin.MigrationState;
          }
      }

      public override int TypeId =>
        (int)TSqlConstants.TableStretchOptions;

			public TSqlKeywordEqualsExpr? FilterPredicate
			{
			    get => this.filterPredicate.Value;
    			set => this.filterPredicate.SetValue(value, this);
			}
        
			public TBuilder? GetFilterPredicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    			where TNode : TSqlKeywordEqualsExpr
    			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return this.GetBuilder(factory, ref this.filterPredicate);
			}

			public void SetFilterPredicateBuilder<TNode>(IAstBuilder<TNode> builder)
    			where TNode : TSqlKeywordEqualsExpr
			{
			    this.filterPredicate.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlKeywordEqualsExpr?> GetFilterPredicateSlot()
			{
				  return CreateMemberProxy(this, (builder) => ref builder.filterPredicate);
			}
			public bool? Comma
			{
			    get => this.comma;
    			set { this.comma = value; this.SetModified(); }
			}
			public TSqlKeywordEqualsExpr? MigrationState
			{
			    get => this.migrationState.Value;
    			set => this.migrationState.SetValue(
            value ?? throw new ArgumentNullException(nameof(value), "MigrationState value can't be null."),
            this
          );
			}
        
			public TBuilder? GetMigrationStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    			where TNode : TSqlKeywordEqualsExpr
    			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return this.GetBuilder(factory, ref this.migrationState);
			}

			public void SetMigrationStateBuilder<TNode>(IAstBuilder<TNode> builder)
    			where TNode : TSqlKeywordEqualsExpr
			{
			    this.migrationState.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlKeywordEqualsExpr?> GetMigrationStateSlot()
			{
				  return CreateMemberProxy(this, (builder) => ref builder.migrationState);
			}

          protected override TSqlTableStretchOptions BuildImpl()
          {
            if (this.Origin != null) {
              return this.Origin.Copy(
                filterPredicate: Option.New(this.filterPredicate.Builder?.Build() ?? this.filterPredicate.Value),
                comma: this.comma,
                migrationState: this.migrationState.GetValue(),
                trackerTokenSource: this.CopyTrackerToken
              );
            }
            try {
              return TSqlEmit.Instance.TableStretchOptions(
                  this.migrationState.GetValue(),
                  this.filterPredicate.Builder?.Build() ?? this.filterPredicate.Value,
                  this.comma,
                  this.Comments
              );
            }
            catch (ArgumentNullException ex) {
              throw this.GetMissingMemberException(ex);
            }
          }
      }

      #endregion
    }
}
