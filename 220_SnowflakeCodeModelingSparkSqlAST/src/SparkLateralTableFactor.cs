/*
 * Models a LATERAL table factor made of the LATERAL keyword, a derived-table expression and the
 * table-factor options kept by SqlTableFactor. The internal constructors validate that no member
 * is null and then chain to protected constructors that store the fields. The serializer and the
 * factory's error-node paths use the protected constructors, which skip that check. Child slots
 * expose Lateral, DerivedTable and Options in that order, and the serializer writes and reads them
 * in the same order. The nested Builder gathers a derived table and options, then either copies an
 * origin node or asks SparkEmit to create a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public class SparkLateralTableFactor : SqlTableFactor
	{
		public new const string NodeName = "LateralTableFactor";

        [FirstAttribute]
        public readonly SqlKeyword Lateral;

        public readonly SqlExpr DerivedTable;

        private static readonly Nil InitToken;

        private static Factory1130 factory;

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 638445600706656710L;

        static SparkLateralTableFactor()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Looks for an SqlAsCorrelationName among the options and returns its correlation name;
        /// returns null when no such option exists.
        /// </summary>
        public ISqlName GetTableName()
        {
            SqlAsCorrelationName option = GetOption<SqlAsCorrelationName>();
            if (option == null)
                return null;
            return option.CorrelationName.Value;
        }

        /// <summary>
        /// Always null; a name from the AS option is reported only through GetTableName.
        /// </summary>
        public IName GetTableAlias() => null;

        /// <summary>
        /// MemberValidation runs in the chained call before the protected constructor body. It
        /// either throws or returns true, so the conditional always passes lateral through. The !
        /// operators only silence nullable warnings and do nothing at run time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options) : this(MemberValidation(lateral!,derivedTable!,options!) ? lateral : null, derivedTable, options, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options)
        {
            // Members are checked in the order Lateral, DerivedTable, Options, and only the first
            // null one is named in the exception.
            var __param = lateral == null ? "Lateral" : derivedTable == null ? "DerivedTable" : (options == null) ? "Options" : null;
            if (__param != null)
                throw new ArgumentNullException(__param, "SparkLateralTableFactor must not contain null members.");
            return true;
        }

		[ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options, int __filler) : base(options, 0)
        {
            var __token = InitToken; // Ensure initialization has happened

            this.Lateral = lateral;
            this.DerivedTable = derivedTable;
        }

        [ExcludeFromCodeCoverage]
        internal SparkLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lateral, derivedTable, options) ? lateral : null, derivedTable, options)
        {}

        [ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(ref LocationInfo locationInfo, SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options) : base(ref locationInfo, options)
        {
            var __token = InitToken; // Ensure initialization has happened

            this.Lateral = lateral;
            this.DerivedTable = derivedTable;
        }
        [ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var __token = InitToken; // Ensure initialization has happened
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkLateralTableFactor(Sequence<PlainAtom> text) : base(text)
        {
            var __token = InitToken; // Ensure initialization has happened
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkLateralTableFactor(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            var __token = InitToken; // Ensure initialization has happened
        }
        [ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(PlainAtom node) : base(node)
        {
            var __token = InitToken; // Ensure initialization has happened
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.LateralTableFactor;

        /// <summary>
        /// Index 2 hands the whole options sequence to Options.Fill, so all options share one slot
        /// and SlotCount stays 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(Lateral);
			case 1:
				return slot.Fill(DerivedTable);
			case 2:
				return Options.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SparkLanguageServices.Instance; }
		}

		/// <summary>
		/// Created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkLateralTableFactor, SparkLateralTableFactor.Builder> Factory => factory ?? (factory = new Factory1130());

        [ExcludeFromCodeCoverage]
        private class Factory1130 : Factory<SparkLateralTableFactor, Builder>
        {
            protected override SparkLateralTableFactor CreateErrorNode(ref LocationInfo location)
            {
                return new SparkLateralTableFactor(ref location);
            }

            protected override SparkLateralTableFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkLateralTableFactor(text);
            }

            public override Builder CreateBuilder(SparkLateralTableFactor node)
            {
                return new Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkLateralTableFactor>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// This write order must match the read order in CreateObject, or deserialized children
			/// land in the wrong members.
			/// </summary>
			protected override void WriteChildren(SparkLateralTableFactor node, SerializerContext ctx)
			{
				ctx.Write(node.Lateral);
                ctx.Write(node.DerivedTable);
				SequenceExt.Serialize(node.Options, ctx);
			}

			protected override SparkLateralTableFactor CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads follow the write order
				// in WriteChildren.
				return new SparkLateralTableFactor((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Passing null as the derived table makes Copy keep the current one, so only the options
		/// change.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, options, trackerTokenSource);
		}
		
		/// <summary>
		/// A null argument means "keep the current value", so Copy cannot clear DerivedTable or
		/// Options. Lateral is always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkLateralTableFactor Copy(SqlExpr derivedTable = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SparkEmit.Instance.CreateLateralTableFactor(Lateral, derivedTable ?? DerivedTable, options ?? Options);
			this.TrackCopy(node, trackerTokenSource);
            return node;
		}

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and a new node is built from the
            // results.
            return SparkEmit.Instance.CreateLateralTableFactor(ctx.Apply(Lateral), ctx.Apply(DerivedTable), ctx.Apply(Options));
        }
        
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkLateralTableFactor>
		{
			/// <summary>
			/// Static and created lazily, so every Builder instance shares one accessor for the
			/// derivedTable member.
			/// </summary>
			private static BaseBuilder.MemberAccessor<SqlExpr, Builder> derivedTableAccessor;

			private BaseBuilder.Member<SqlExpr> derivedTable;
			private Sequence<ISqlTableFactorOption> options;
			private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

			/// <summary>
			/// Lateral is not held by the builder. On build, the origin path reuses the origin's
			/// keyword through Copy, and the new-node path leaves it to SparkEmit.
			/// </summary>
			public Builder(SparkLateralTableFactor origin = null) : base(origin)
			{
				if (origin != null)
				{
					derivedTable.Value = origin.DerivedTable;
                    options = origin.Options;
				}
			}

			public override int TypeId => SparkConstants.LateralTableFactor;

			public SqlExpr DerivedTable
			{
				get { return derivedTable.Value; }
                // Null is rejected here, so a missing derived table can only come from never
                // setting it.
                set { derivedTable.SetValue(value ?? throw new ArgumentNullException("value", "DerivedTable value can't be null."), this); }
			}

			public TBuilder GetDerivedTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> =>
				((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref derivedTable);

			public void SetDerivedTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr =>
				derivedTable.SetBuilder(builder, this);

			public MemberProxy<SqlExpr> GetDerivedTableSlot() =>
				CreateMemberProxy<Builder, SqlExpr>(this, derivedTableAccessor ?? (derivedTableAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(b => ref b.derivedTable)));
            
            #region Options
            /// <summary>
            /// Created lazily from the current options, so later edits through it override the
            /// Options property at build time.
            /// </summary>
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ISqlTableFactorOption> Options
            {
                get => options;
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the pending sequence builder makes BuildImpl fall back to the newly
                    // assigned options.
                    optionsBuilder = null;
                }
            }
            #endregion
            
            /// <summary>
            /// With an origin, building copies it, and Copy keeps the origin's values for any
            /// member that is still null. Without an origin, a new node is created. In both paths a
            /// built optionsBuilder takes precedence over the options field.
            /// </summary>
            protected override SparkLateralTableFactor BuildImpl()
			{
				var origin = Origin;
				if (origin != null)
                    return origin.Copy(
                        derivedTable.GetValue(),
                        optionsBuilder?.Build() ?? options,
                        CopyTrackerToken);
				else
                    try
                    {
                        return SparkEmit.Instance.LateralTableFactor(
                            derivedTable.GetValue(),
                            optionsBuilder?.Build() ?? options,
                            Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException from SparkEmit, for example when DerivedTable
                        // was never set, is turned into the builder's missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
            }
		}
	}
}
