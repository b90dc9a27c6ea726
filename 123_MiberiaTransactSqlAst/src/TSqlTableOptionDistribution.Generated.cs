/*
 * Represents a parsed DISTRIBUTION table option as an immutable syntax node made of a keyword, an
 * equals operator, a value name, and an optional parenthesized, comma-separated list of column
 * names. The validating constructors reject null required members. The protected constructors only
 * assign fields, and the serializer and the error-node paths use them. The slot methods expose the
 * six members in a fixed order, and the serializer repeats that order when writing and reading.
 * Copy, Replace and the nested Builder all create new nodes through TSqlEmit.Instance rather than
 * changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
	public class TSqlTableOptionDistribution
		: TSqlTableOption
		, ITSqlViewAttribute
		, ITSqlCompound
		, ISqlCompound
		, ICompound
		, IAst
		, IVisitable<IAst>
		, ILocatable
		, ISql
	{
		/// <summary>
		/// Required members, never null on nodes made by the validating constructors; Lpar and Rpar
		/// are options, so a missing parenthesis is an empty option rather than null.
		/// </summary>
		public readonly TSqlKeyword Distribution;
		public readonly SqlOperator Equals;
		public readonly SqlName Value;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<SqlName, SqlComma> DistributionColumnName;
		public readonly Option<SqlPunctuator> Rpar;

		/// <summary>
		/// Validates first, then chains to the assigning constructor; MemberValidation either
		/// throws or returns true, so distribution is always passed through unchanged and the
		/// trailing 0 only selects the other overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionDistribution(
			TSqlKeyword distribution,
			SqlOperator equals,
			SqlName value,
			Option<SqlPunctuator> lpar,
			Sequence<SqlName, SqlComma> distributionColumnName,
			Option<SqlPunctuator> rpar
		) : this(MemberValidation(distribution, equals, value, distributionColumnName) ? distribution : null, equals, value, lpar, distributionColumnName, rpar, 0)
		{
		}

		/// <summary>
		/// Checks the four required members in declaration order and reports only the first null
		/// one, e.g. null equals together with null value yields an exception naming Equals; Lpar
		/// and Rpar are options and are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TSqlKeyword distribution,
			SqlOperator equals,
			SqlName value,
			Sequence<SqlName, SqlComma> distributionColumnName
		) {
			string __resultName = null;
			__resultName =
				distribution == null ? "Distribution" :
				equals == null ? "Equals" :
				value == null ? "Value" :
				distributionColumnName == null ? "DistributionColumnName" :
				 null;

			if (__resultName != null) {
				throw new ArgumentNullException(__resultName, "TSqlTableOptionDistribution must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns members without any null check, so callers that skip validation, such as the
		/// serializer, must supply complete data themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionDistribution(
			TSqlKeyword distribution,
			SqlOperator equals,
			SqlName value,
			Option<SqlPunctuator> lpar,
			Sequence<SqlName, SqlComma> distributionColumnName,
			Option<SqlPunctuator> rpar,
			int __filler
		) : base(0)
		{
			this.Distribution = distribution;
			this.Equals = equals;
			this.Value = value;
			this.Lpar = lpar;
			this.DistributionColumnName = distributionColumnName;
			this.Rpar = rpar;
		}

		public const string NodeName = "TableOptionDistribution";

		/// <summary>
		/// Same validation as the unlocated constructor, but the node also records the given source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionDistribution(
			TSqlKeyword distribution,
			SqlOperator equals,
			SqlName value,
			Option<SqlPunctuator> lpar,
			Sequence<SqlName, SqlComma> distributionColumnName,
			Option<SqlPunctuator> rpar,
			ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(distribution, equals, value, distributionColumnName) ? distribution : null, equals, value, lpar, distributionColumnName, rpar)
		{
		}

		/// <summary>
		/// Passes false as the error flag to the base, marking this as a well-formed located node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionDistribution(ref LocationInfo locationInfo, TSqlKeyword distribution, SqlOperator equals, SqlName value, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> distributionColumnName, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
		{
			this.Distribution = distribution;
			this.Equals = equals;
			this.Value = value;
			this.Lpar = lpar;
			this.DistributionColumnName = distributionColumnName;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Creates a node with no members assigned; the flag tells the base whether it is an error
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionDistribution(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error-node constructors used by NodeFactory: one wraps unparsed text atoms, the next
		/// marks a located node as an error, and both leave all six members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionDistribution(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionDistribution(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionDistribution(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.TableOptionDistribution;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow member order, 0 for Distribution through 5 for Rpar, and must
			// agree with SlotCount; option and sequence members fill the slot through their own
			// Fill method instead of slot.Fill.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Distribution);
				case 1:
					return slot.Fill(this.Equals);
				case 2:
					return slot.Fill(this.Value);
				case 3:
					return this.Lpar.Fill(ref slot);
				case 4:
					return this.DistributionColumnName.Fill(ref slot);
				case 5:
					return this.Rpar.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		/// <summary>
		/// Supplies error nodes and builders to generic code that works through the Factory
		/// property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlTableOptionDistribution, Builder>
		{
			protected override TSqlTableOptionDistribution CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlTableOptionDistribution(ref location);
			}

			protected override TSqlTableOptionDistribution CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlTableOptionDistribution(text);
			}

			public override Builder CreateBuilder(TSqlTableOptionDistribution node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlTableOptionDistribution, Builder> Factory
		{
			get
			{
				// Creates the factory on first access and returns that same instance afterwards.
				if (factory == null)
				{
					factory = new NodeFactory();
				}

				return factory;
			}
		}

		/// <summary>
		/// A null argument keeps the current member; lpar or rpar set to true inserts a new
		/// parenthesis punctuator and false removes it, so Copy(lpar: false) returns a node without
		/// the opening parenthesis. Distribution and Equals are always reused, and Value cannot be
		/// cleared because null means keep.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlTableOptionDistribution Copy(
			SqlName value = null,
			bool? lpar = null,
			Sequence<SqlName, SqlComma> distributionColumnName = null,
			bool? rpar = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var copy = TSqlEmit.Instance.CreateTableOptionDistribution(
				this.Distribution,
				this.Equals,
				value ?? this.Value,
				lpar != null ? (lpar == true ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : this.Lpar,
				distributionColumnName ?? this.DistributionColumnName,
				rpar != null ? (rpar == true ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : this.Rpar
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from each member after the replacer context has been applied to
			// it, in slot order.
			return TSqlEmit.Instance.CreateTableOptionDistribution(
				ctx.Apply(this.Distribution),
				ctx.Apply(this.Equals),
				ctx.Apply(this.Value),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.DistributionColumnName),
				ctx.Apply(this.Rpar)
			);
		}

		/// <summary>
		/// Mutable staging area for a new or changed node; Distribution and Equals have no builder
		/// members, because Copy reuses them from the origin and the TSqlEmit call in BuildImpl
		/// does not take them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlTableOptionDistribution>
		{
			private BaseBuilder.Member<SqlName> value;
			private bool? lpar;
			private Sequence<SqlName, SqlComma> distributionColumnName;
			private SequenceBuilder<SqlName, SqlComma> distributionColumnNameBuilder;
			private bool? rpar;

			public Builder(TSqlTableOptionDistribution origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.value.Value = origin.Value;
					// A flag is stored only when the origin has the parenthesis, so it is always
					// true here; an absent parenthesis leaves the flag null, which Copy treats as
					// keeping the origin's empty option.
					if (origin.Lpar.HasValue)
					{
						this.lpar = origin.Lpar.HasValue;
					}
					this.distributionColumnName = origin.DistributionColumnName;
					if (origin.Rpar.HasValue)
					{
						this.rpar = origin.Rpar.HasValue;
					}
				}
			}

			public override int TypeId
			{
			    get { return TSqlConstants.TableOptionDistribution; }
			}

			public SqlName Value
			{
				get
				{
					return this.value.Value;
				}
				set
				{
					// Null is rejected, so Value cannot be cleared through this setter.
					this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : SqlName
			    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			    return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : SqlName {
			    this.value.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetValueSlot()
			{
				// Returns a proxy bound to the value member by reference, so changes made through
				// it reach this builder's field.
				return CreateMemberProxy<Builder, SqlName>(this, b => ref b.value);
			}


			public bool? Lpar
			{
				get
				{
					return this.lpar;
				}
				set
				{
					this.lpar = value;
					 SetModified();
				}
			}

			public SequenceBuilder<SqlName, SqlComma> DistributionColumnNameBuilder
			{
				// Creates the sequence builder on first access from the current list; once it
				// exists, BuildImpl prefers its result over the plain list.
				get { return this.distributionColumnNameBuilder ?? (this.distributionColumnNameBuilder = CreateSequenceBuilder(this.distributionColumnName)); }
			}

			public Sequence<SqlName, SqlComma> DistributionColumnName
			{
				get
				{
					return this.distributionColumnName;
				}
				set
				{
					this.distributionColumnName = value;
					 // Dropping the cached sequence builder lets the assigned list win in
					 // BuildImpl; otherwise an older sequence builder would override it.
					 SetModified(); this.distributionColumnNameBuilder = null;
				}
			}

			public bool? Rpar
			{
				get
				{
					return this.rpar;
				}
				set
				{
					this.rpar = value;
					 SetModified();
				}
			}

			protected override TSqlTableOptionDistribution BuildImpl()
			{
				// With an origin the result comes from Copy, so null members and flags fall back
				// to the origin's values.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.value.GetValue(),
						this.lpar,
						this.distributionColumnNameBuilder?.Build() ?? this.distributionColumnName,
						this.rpar,
						CopyTrackerToken
					);
				}

				// Without an origin every member comes from this builder and Comments are passed
				// along; a missing required member surfaces as ArgumentNullException and is
				// rethrown as the exception GetMissingMemberException returns for it.
				try
				{
					return TSqlEmit.Instance.TableOptionDistribution(
						this.value.GetValue(),
						this.lpar,
						this.distributionColumnNameBuilder?.Build() ?? this.distributionColumnName,
						this.rpar,
						Comments
					);
				}
				catch (ArgumentNullException __e)
				{
					throw GetMissingMemberException(__e);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlTableOptionDistribution>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes members in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(TSqlTableOptionDistribution node, SerializerContext ctx)
			{
				ctx.Write(node.Distribution);
				ctx.Write(node.Equals);
				ctx.Write(node.Value);
				node.Lpar.Serialize(ctx);
				node.DistributionColumnName.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override TSqlTableOptionDistribution CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so values read from the stream are assigned
				// without null checks.
				return new TSqlTableOptionDistribution(
					(TSqlKeyword)ctx.Read(),
					(SqlOperator)ctx.Read(),
					(SqlName)ctx.Read(),
					Option<SqlPunctuator>.Read(ctx),
					Sequence<SqlName, SqlComma>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					0);
			}
		}
		/// <summary>
		/// Returned by the serializer's Key property to identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723842220894L;
	}

}
