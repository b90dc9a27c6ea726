/*
 * Represents a limit spec that holds a required sequence of order-by columns and an optional limit
 * expression. The public constructors reject a null Columns sequence, while the protected and
 * error constructors only assign fields. GetSlot exposes Columns at 0 and Limit at 1, and the
 * Serializer writes and reads them in that same order. The nested Builder keeps Columns either as
 * a plain sequence or as a lazily created sequence builder, and BuildImpl prefers the sequence
 * builder when one exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Ast = Miberia.Druid.Sql.Ast;
using Tools = Zenletia.Common.Tools;
namespace Miberia.Druid.Sql.Ast
{
	public class DrLimitSpec : DrCompound
	{
		public const String NodeName = "LimitSpec";
		private static NodeFactory factory;
		#region Unique Key
		private const long uniqueKey = 639276723716762190L;
		#endregion
		#region Slots
		/// <summary>
		/// May be an empty sequence but not null on the validated constructor paths.
		/// </summary>
		public readonly global::Zenletia.Common.AST.Sequence<DrOrderByColumn> Columns;		// Sequence (pos. 0)
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> Limit;		// Compound (pos. 1)
		#endregion
		#region Constructors
		[ExcludeFromCodeCoverage]
		internal DrLimitSpec(global::Zenletia.Common.AST.Sequence<DrOrderByColumn> columns, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> limit)
		    : this(MemberValidation(columns) ? columns : null, limit, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(global::Zenletia.Common.AST.Sequence<DrOrderByColumn> columns)
		{
		    // Only Columns is checked, because Limit is a value-type Option.
		    string name = columns == null ? "Columns" : null;
		    if (name != null)
		    {
		         throw new ArgumentNullException(name, "DrLimitSpec must not contain null members.");
		    }
		    return true;
		}
		/// <summary>
		/// Assigns the fields with no check; CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrLimitSpec(global::Zenletia.Common.AST.Sequence<DrOrderByColumn> columns, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> limit, int __filler)
		    : base(0)
		{
			Columns = columns;
			Limit = limit;
		}
		[ExcludeFromCodeCoverage]
		internal DrLimitSpec(
		    global::Zenletia.Common.AST.Sequence<DrOrderByColumn> columns, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> limit, 
		    ref global::Zenletia.Common.AST.LocationInfo locationInfo
		)
		    : this(ref locationInfo, MemberValidation(columns) ? columns : null, limit)
		{
		}
		[ExcludeFromCodeCoverage]
		protected DrLimitSpec(
		    ref global::Zenletia.Common.AST.LocationInfo locationInfo, 
		    global::Zenletia.Common.AST.Sequence<DrOrderByColumn> columns, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> limit
		)
			: base(ref locationInfo, false)
		{
			Columns = columns;
			Limit = limit;
		}
		/// <summary>
		/// The error constructors leave Columns null and Limit as default(Option).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrLimitSpec(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal DrLimitSpec(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal DrLimitSpec(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected DrLimitSpec(global::Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		#endregion
		#region Properties
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return DrConstants.LimitSpec; }
		}
		/// <summary>
		/// Both members fill the slot themselves; any index other than 0 or 1 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
		    if (index == 0) return Columns.Fill(ref slot);
		    if (index == 1) return Limit.Fill(ref slot);
		    throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<DrLimitSpec, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion
		#region Methods
		/// <summary>
		/// A null columns or a null limit keeps the current value, so a null argument cannot clear
		/// anything; passing an empty Option replaces the limit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrLimitSpec Copy(global::Zenletia.Common.AST.Sequence<DrOrderByColumn> columns = null, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>? limit = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			DrLimitSpec newObject;
		    newObject = DrEmit.Instance.CreateLimitSpec(columns ?? Columns, limit.HasValue ? limit.Value : Limit);
		    TrackCopy(newObject, trackerTokenSource);
		    return newObject;
		}
		/// <summary>
		/// Applies the replacer to Columns and then to Limit, and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
		    return DrEmit.Instance.CreateLimitSpec(ctx.Apply(Columns), ctx.Apply(Limit));
		}
		#endregion
		#region NodeFactory
		[ExcludeFromCodeCoverage]
		class NodeFactory : global::Zenletia.Common.AST.Factory<DrLimitSpec, Builder>
		{
			protected override DrLimitSpec CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
			    return new DrLimitSpec(ref location);
			}
			protected override DrLimitSpec CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
			    return new DrLimitSpec(text);
			}
			public override Builder CreateBuilder(DrLimitSpec node)
			{
			    return new Builder(node);
			}
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<DrLimitSpec>
		{
			public override long Key
			{
			    get { return uniqueKey; }
			}
			protected override void WriteChildren(DrLimitSpec node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    // Columns is written before Limit, and CreateObject must read them in that order.
			    global::Zenletia.Common.AST.SequenceExt.Serialize(node.Columns, ctx);
			    node.Limit.Serialize(ctx);
			}
			protected override DrLimitSpec CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    // Arguments are evaluated left to right, which matches the write order in
			    // WriteChildren.
			    return new DrLimitSpec(global::Zenletia.Common.AST.Sequence<DrOrderByColumn>.Read(ctx), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
			}
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<DrLimitSpec>
		{
			/// <summary>
			/// The plain Columns value; it is ignored once columnsBuilder has been created.
			/// </summary>
			private global::Zenletia.Common.AST.Sequence<DrOrderByColumn> columns;
			private global::Zenletia.Common.AST.SequenceBuilder<DrOrderByColumn> columnsBuilder;
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> limit;
			#region Constructor
			/// <summary>
			/// The sequence is shared with the origin rather than rebuilt; a sequence builder is
			/// made only when ColumnsBuilder is first read.
			/// </summary>
			public Builder(DrLimitSpec origin = null) : base(origin)
			{
			    if (origin != null)
			    {
			        columns = origin.Columns;
			        if (origin.Limit.HasValue) limit.Value = origin.Limit.Value;
			    }
			}
			#endregion
			#region Properties
			public override int TypeId { get { return DrConstants.LimitSpec; } }
			#region Columns
			/// <summary>
			/// Seeded from the columns value current at first access, then cached for later calls.
			/// </summary>
			public global::Zenletia.Common.AST.SequenceBuilder<DrOrderByColumn> ColumnsBuilder
			{
			    get
			    {
			        return this.columnsBuilder ?? (this.columnsBuilder = CreateSequenceBuilder(columns));
			    }
			}
			public global::Zenletia.Common.AST.Sequence<DrOrderByColumn> Columns
			{
			    get
			    {
			        return this.columns;
			    }
			    set
			    {
			        // Dropping the cached sequence builder makes the next build use this value.
			        // For example, set Columns to s1, read ColumnsBuilder, then set Columns to s2:
			        // the build yields s2.
			        this.columns = value;
			        SetModified();
			        this.columnsBuilder = null;
			    }
			}
			#endregion
			#region Limit
			public global::Miberia.AnsiSql.AST.SqlExpr Limit
			{
			    get
			    {
			        return this.limit.Value;
			    }
			    set
			    {
			        // Null is accepted, because Limit is optional.
			        this.limit.SetValue(value, this);
			    }
			}
			public TBuilder GetLimitBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
			    return GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref limit);
			}
			public void SetLimitBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
			{
			    this.limit.SetBuilder(builder, this);
			}
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr>
			       GetLimitSlot()
			{
			    return CreateMemberProxy(this, (b) => ref b.limit);
			}
			#endregion
			#endregion
			#region Methods
			/// <summary>
			/// Uses Copy when the builder started from an existing node, and otherwise emits a new
			/// node through DrEmit.
			/// </summary>
			protected override DrLimitSpec BuildImpl()
			{
			    if (Origin != null)
			    {
			        // A built sequence builder takes priority over the plain columns. The limit
			        // argument is always supplied, so the origin's Limit is replaced by the
			        // builder's current limit.
			        return this.Origin.Copy(columnsBuilder?.Build() ?? columns, (global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>?)global::Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlExpr>(limit.Builder?.Build() ?? limit.Value), CopyTrackerToken);
			    }
			    try
			    {
			        // With no origin and Columns never set, null is passed here.
			        return DrEmit.Instance.LimitSpec(columnsBuilder?.Build() ?? columns, limit.Builder?.Build() ?? limit.Value);
			    }
			    catch (ArgumentNullException arg)
			    {
			        // An ArgumentNullException raised while building is turned into the builder's
			        // missing-member exception.
			        throw GetMissingMemberException(arg);
			    }
			}
			#endregion
		}
		#endregion
	}
}
