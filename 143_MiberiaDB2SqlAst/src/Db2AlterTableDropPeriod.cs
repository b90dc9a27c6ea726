/*
 * Represents the DB2 ALTER TABLE clause that drops a period, with a keyword and the period's name
 * as its two child slots. Nodes are made through Db2Emit, rebuilt by Replace and Copy, and
 * restored by the nested Serializer, which must read the children in the same order it writes
 * them. The nested Builder edits only the name. When it wraps an existing node, BuildImpl copies
 * that node with the builder's current name; otherwise it asks Db2Emit for a new node. The static
 * constructor touches Db2LanguageServices before the first node of this type can be made.
 */
namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using System;
	using System.Collections.Immutable;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;

	public class Db2AlterTableDropPeriod : SqlDropTableElement, IDb2Ast
	{
		public readonly SqlKeyword Period;
		public readonly SqlName PeriodName;


		public const string NodeName = "AlterTableDropPeriod";
		static readonly Nil InitToken;
		/// <summary>
		/// Only the nested Serializer uses this, as its Key; each node type in this document
		/// carries its own value here.
		/// </summary>
		private const long uniqueKey = 639276723740006374L;

		/// <summary>
		/// Reading Db2LanguageServices.InitToken makes that type's static setup run before the
		/// first node of this type exists; each constructor then reads InitToken, which ties
		/// construction to this step.
		/// </summary>
		static Db2AlterTableDropPeriod()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		#region Factory

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableDropPeriod, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Supplies error nodes built from a location or from raw text, and builders that start
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableDropPeriod, Builder>
		{
			protected override Db2AlterTableDropPeriod CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableDropPeriod(ref location);
			}

			protected override Db2AlterTableDropPeriod CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableDropPeriod(text);
			}

			public override Builder CreateBuilder(Db2AlterTableDropPeriod node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serializer

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2AlterTableDropPeriod>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Period is written before PeriodName, and CreateObject reads them back in that order,
			/// so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(Db2AlterTableDropPeriod node, SerializerContext ctx)
			{
				ctx.Write(node.Period);
				ctx.Write(node.PeriodName);
			}

			protected override Db2AlterTableDropPeriod CreateObject(SerializerContext ctx)
			{
				// The trailing int selects the protected constructor, which stores both children
				// without running MemberValidation.
				return new Db2AlterTableDropPeriod((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2AlterTableDropPeriod Copy(SqlName periodName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null periodName keeps the current name, so Copy() with no arguments rebuilds an
			// equal node; Period always comes from this node. TrackCopy then links the copy to the
			// token source.
			var t = Db2Emit.Instance.CreateAlterTableDropPeriod(this.Period, periodName != null ? periodName : this.PeriodName);
			TrackCopy(t, trackerTokenSource);
			return t;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// MemberValidation runs inside the argument list, so a null child throws before any base
		/// constructor runs. It either returns true or throws, so the ternary always passes period
		/// on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropPeriod(SqlKeyword period, SqlName periodName) : this(MemberValidation(period, periodName) ? period : null, periodName, 0){}

		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword period, SqlName periodName)
		{
			// Period is checked first. With both children null, the exception names Period, and
			// PeriodName is named only when Period is present.
			string pm = null;
			if (period == null) pm = "Period";
			else if (periodName == null) pm = "PeriodName";

			if (pm != null)
				throw new ArgumentNullException(pm, "Db2AlterTableDropPeriod must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPeriod(SqlKeyword period, SqlName periodName, int __filler) : base(0)
		{
			var _ = InitToken;
			this.Period = period;
			this.PeriodName = periodName;
		}

		#endregion

		#region Additional Constructors

		/// <summary>
		/// Applies the same validation, but the node also keeps its source location and is built as
		/// a non-error node because false is passed to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropPeriod(SqlKeyword period, SqlName periodName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(period, periodName) ? period : null, periodName) { }

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPeriod(ref LocationInfo locationInfo, SqlKeyword period, SqlName periodName) : base(ref locationInfo, false)
		{
			var _ = InitToken;
			this.Period = period;
			this.PeriodName = periodName;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPeriod(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropPeriod(Sequence<PlainAtom> text) : base(text)
		{
			var _ = InitToken;
		}

		/// <summary>
		/// Error node: the location is kept, true marks the node as an error, and both children
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropPeriod(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var _ = InitToken;
		}
		#endregion

		#region Errors

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropPeriod(PlainAtom node) : base(node)
		{
			var _ = InitToken;
		}
		#endregion

		#region Node Overrides

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.AlterTableDropPeriod; } }

		/// <summary>
		/// Slot 0 is Period and slot 1 is PeriodName, which matches SlotCount; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.Period);
			if (index == 1) return slot.Fill(this.PeriodName);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through the replacer, and a new node is emitted; the readonly
			// fields of this node are left as they are.
			return Db2Emit.Instance.CreateAlterTableDropPeriod(ctx.Apply(this.Period),ctx.Apply(this.PeriodName));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
		#endregion
		#region Builder


		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableDropPeriod>
		{
			/// <summary>
			/// Holds either a value or a nested builder for the name. Period has no member here and
			/// comes from Origin when there is one.
			/// </summary>
			private BaseBuilder.Member<SqlName> periodName;
			public Builder(Db2AlterTableDropPeriod origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.periodName.Value = origin.PeriodName;
				}
			}

			public override int TypeId { get { return Db2Constants.AlterTableDropPeriod; } }

			
			public SqlName PeriodName
			{
				get
				{
					return periodName.Value;
				}
				set
				{
					// A null name is rejected as soon as it is assigned, not later at build time.
					this.periodName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PeriodName value can't be null."), this);
				}
			}
			public TBuilder GetPeriodNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.periodName);
			}

			public void SetPeriodNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.periodName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetPeriodNameSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes this builder's own slot.
				return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.periodName);
			}

			/// <summary>
			/// With an origin, the origin is copied using the current name. Without one, Db2Emit
			/// builds the node from the name and the collected comments, and an
			/// ArgumentNullException from that call is turned into a missing-member exception.
			/// </summary>
			protected override Db2AlterTableDropPeriod BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(periodName.GetValue(), CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AlterTableDropPeriod(periodName.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion

	}
}
