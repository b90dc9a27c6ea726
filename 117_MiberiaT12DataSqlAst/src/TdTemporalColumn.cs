namespace Miberia.T12Data.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
#nullable enable annotations

/// <summary>
/// Represents a temporal column definition in a CREATE TABLE statement.
/// The column ends with a period type.
/// </summary>
///
/// <remarks>
/// This is a node of abstract syntax - for method support <see cref="Builder"/>
/// and <see cref="Factory"/>.
/// </remarks>
public class TdTemporalColumn
	: SqlTableElement, IT12DataAst
{
	/// <summary>The column name.</summary>
	public readonly SqlName ColumnIdent;

	/// <summary>The period type of the column.</summary>
	public readonly TdPeriodType PeriodType;

	/// <summary>The optional NOT NULL attribute.</summary>
	public readonly Option<TdNotNullAttribute> NotNull;

	/// <summary>The optional AS keyword.</summary>
	public readonly Option<SqlKeyword> Aas;

	/// <summary>The valid or transaction time specification.</summary>
	public readonly TdValidOrTransactionTime Time;

	/// <summary>The name of the node.</summary>
	public const string NodeName = "TemporalColumn";

	private static readonly Nil InitToken;

	private static NodeFactory? factory;

	private const long uniqueKey = 639276723624299788L;

	[ExcludeFromCodeCoverage]
	internal TdTemporalColumn(SqlName columnIdent, TdPeriodType periodType,
		Option<TdNotNullAttribute> notNull, Option<SqlKeyword> aas,
		TdValidOrTransactionTime time)
		: this(MemberValidation(columnIdent, periodType, time) ? columnIdent : null,
			periodType, notNull, aas, time, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlName columnIdent, TdPeriodType periodType,
		TdValidOrTransactionTime time)
	{
		// Members are checked in declaration order and only the first null one is named in the
		// exception.
		string? member = columnIdent is null ? "ColumnIdent"
			: periodType is null ? "PeriodType"
			: time is null ? "Time"
			: null;
		if (member != null)
		{
			throw new ArgumentNullException(member,
				"TdTemporalColumn must not contain null members.");
		}
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected TdTemporalColumn(SqlName columnIdent, TdPeriodType periodType,
		Option<TdNotNullAttribute> notNull, Option<SqlKeyword> aas,
		TdValidOrTransactionTime time, int __filler) : base(0)
	{
		// Reading the token makes sure the static constructor, and with it the shared language
		// services, have run before any instance exists.
		_ = InitToken;
		ColumnIdent = columnIdent;
		PeriodType = periodType;
		NotNull = notNull;
		Aas = aas;
		Time = time;
	}

	[ExcludeFromCodeCoverage]
	internal TdTemporalColumn(SqlName columnIdent, TdPeriodType periodType,
		Option<TdNotNullAttribute> notNull, Option<SqlKeyword> aas,
		TdValidOrTransactionTime time, ref LocationInfo locationInfo)
		: this(ref locationInfo,
			MemberValidation(columnIdent, periodType, time) ? columnIdent : null,
			periodType, notNull, aas, time)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdTemporalColumn(ref LocationInfo locationInfo, SqlName columnIdent,
		TdPeriodType periodType, Option<TdNotNullAttribute> notNull,
		Option<SqlKeyword> aas, TdValidOrTransactionTime time)
		: base(ref locationInfo, false)
	{
		_ = InitToken;
		ColumnIdent = columnIdent;
		PeriodType = periodType;
		NotNull = notNull;
		Aas = aas;
		Time = time;
	}

	[ExcludeFromCodeCoverage]
	protected TdTemporalColumn(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal TdTemporalColumn(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal TdTemporalColumn(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TdTemporalColumn(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}

	static TdTemporalColumn()
	{
		// The token is taken from the language services so that their initialization is triggered
		// when this type is first used.
		InitToken = TdLanguageServices.InitToken;
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.TemporalColumn;

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot order must match the order of the members in the node and in the serializer: name,
		// period type, NOT NULL, AS, time.
		switch (index)
		{
			case 0:
				return slot.Fill(ColumnIdent);
			case 1:
				return slot.Fill(PeriodType);
			case 2:
				// Optional members fill the slot through the option, so an empty option is handled
				// by the option itself rather than by Slot.Fill.
				return NotNull.Fill(ref slot);
			case 3:
				return Aas.Fill(ref slot);
			case 4:
				return slot.Fill(Time);
			default:
				// Valid indexes are 0 to 4, matching SlotCount.
				throw new ArgumentException("Index out of bounds");
		}
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 5;

	/// <summary>
	/// Factory for instances of class <see cref="TdTemporalColumn"/>.
	/// </summary>
	public static new Factory<TdTemporalColumn, Builder> Factory => 
		factory ??= new NodeFactory();

	/// <summary>
	/// Creates a copy of this node, replacing the members that are given.
	/// </summary>
	/// <returns>The new node.</returns>
	[ExcludeFromCodeCoverage]
	public TdTemporalColumn Copy(SqlName? columnIdent = null,
		TdPeriodType? periodType = null,
		Option<TdNotNullAttribute>? notNull = null,
		bool? aas = null,
		TdValidOrTransactionTime? time = null,
		ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		// A null argument keeps the current member; for NotNull only a null nullable keeps it,
		// while a given empty option clears it.
		TdTemporalColumn copy = TdEmit.Instance.CreateTemporalColumn(
			columnIdent ?? ColumnIdent,
			periodType ?? PeriodType,
			notNull.HasValue ? notNull.Value : NotNull,
			aas.HasValue
				? aas.Value
					? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Aas
					: (Option<SqlKeyword>)Option.Empty
				: Aas,
			time ?? Time);
		// The copy is registered with the tracker so it can be related to this node; the token
		// source may be null.
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each member, optional ones included, is passed through the replacer context and the node
		// is emitted again from the results.
		return TdEmit.Instance.CreateTemporalColumn(
			ctx.Apply<SqlName>(ColumnIdent),
			ctx.Apply<TdPeriodType>(PeriodType),
			ctx.Apply<TdNotNullAttribute>(NotNull),
			ctx.Apply<SqlKeyword>(Aas),
			ctx.Apply<TdValidOrTransactionTime>(Time));
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TdLanguageServices.Instance;
	
#region Node Factory

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdTemporalColumn, Builder>
	{
		/// <summary>
		/// Creates an error node (<see cref="IAst.IsError"/> is true)
		/// </summary>
		/// <param name="location">error node location information</param>
		/// <returns>the error node</returns>
		protected override TdTemporalColumn CreateErrorNode(ref LocationInfo location)
		{
			// The location-only constructor passes true for the error flag to the base.
			return new TdTemporalColumn(ref location);
		}
		
		/// <summary>
		/// Creates an error node (<see cref="IAst.IsError"/> is true)
		/// </summary>
		/// <param name="text">error node unparsed text</param>
		/// <returns>the error node</returns>
		protected override TdTemporalColumn CreateErrorNode(
			Sequence<PlainAtom> text)
		{
			return new TdTemporalColumn(text);
		}
		
		/// <summary>
		/// Creates a new builder from a node of the generated class.
		/// </summary>
		/// <param name="node">the origin of the new builder</param>
		/// <returns>the builder for the given node and its children</returns>
		public override Builder CreateBuilder(TdTemporalColumn node)
		{
			return new Builder(node);
		}
	}
	
#endregion

#region Node Serializer

[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdTemporalColumn>
	{
		/// <summary>
		/// The key identifies this node type in serialized data, so changing it makes earlier
		/// serialized data unreadable as this type.
		/// </summary>
		public override long Key => uniqueKey;
		
		protected override void WriteChildren(
			TdTemporalColumn node, SerializerContext ctx)
		{
			// The write order here must match the read order in CreateObject exactly.
			ctx.Write(node.ColumnIdent);
			ctx.Write(node.PeriodType);
			node.NotNull.Serialize(ctx);
			node.Aas.Serialize(ctx);
			ctx.Write(node.Time);
		}
		
		protected override TdTemporalColumn CreateObject(SerializerContext ctx)
		{
			// The filler constructor is used, so deserialized members skip the null validation.
			return new TdTemporalColumn((SqlName)ctx.Read(), 
(TdPeriodType)ctx.Read(), Option<TdNotNullAttribute>.Read(ctx), 
Option<SqlKeyword>.Read(ctx), (TdValidOrTransactionTime)ctx.Read(), 
0);
		}
	}
		
	/// <summary>
	/// Builder class for TdTemporalColumn nodes of generated abstract syntax trees.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdTemporalColumn>
	{
		private Member<SqlName> columnIdent;
		private Member<TdPeriodType> periodType;
		private Member<TdNotNullAttribute> notNull;
		private bool? aas;
		private Member<TdValidOrTransactionTime> time;

		/// <summary>
		/// The builder constructor.
		/// </summary>
		/// <param name="origin">The TdTemporalColumn node from which to get the information
		/// (optional)</param>
		public Builder(TdTemporalColumn? origin = null) : base(origin)
		{
			if (origin != null)
			{
				columnIdent.Value = origin.ColumnIdent;
				periodType.Value = origin.PeriodType;
				if (origin.NotNull.HasValue)
				{
					notNull.Value = origin.NotNull.Value;
				}
				if (origin.Aas.HasValue)
				{
					aas = origin.Aas.HasValue;
				}
				time.Value = origin.Time;
			}
		}
		
		/// <inheritdoc />
		public override int TypeId => TdConstants.TemporalColumn;
		
		/// <summary>Gets or sets the ColumnIdent value</summary>
		///
		/// <exception cref="System.ArgumentNullException">
		/// Thrown when the property is not set or is set to null
		/// (on a <see cref="BaseBuilder.Build">built</see> node).
		/// </exception>
		public SqlName? ColumnIdent
		{
			get => columnIdent.Value;
			// Required members reject null at assignment; a member never set is reported only when
			// the node is built.
			set => columnIdent.SetValue(value ??
				throw new ArgumentNullException(nameof(value), 
					$"ColumnIdent value can't be null."), this);
		}
		
		/// <summary>Gets a builder for <see cref="ColumnIdent"/></summary>
		///
		/// <remarks>
		/// If the property <see cref="ColumnIdent"/>
		/// was not yet initialized then a new builder is created by the factory object
		/// given as parameter.<br/>
		/// If the property already has a builder associated with it, the builder is
		/// returned disregarding the factory - but if the builder type doesn't match
		/// to the requested builder type param <c>Tr</c>, an exception is thrown.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node expected to be built</typeparam>
		/// <typeparam name="TBuilder">The type of the builder</typeparam>
		/// <param name="factory">The builders factory</param>
		/// <returns>A builder object.</returns>
		public new TBuilder GetColumnIdentBuilder<TNode, TBuilder>(
			IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// An existing builder is returned instead of a new one from the factory.
			return GetBuilder(factory, ref columnIdent);
		}
		
		/// <summary>Sets the builder associated with <see cref="ColumnIdent"/>.</summary>
		///
		/// <remarks>
		/// The builder parameter can be null, in this case the builder is cleared.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node as expected to be built
		/// by that builder</typeparam>
		/// <param name="builder">The builder</param>
		public void SetColumnIdentBuilder<TNode>(IAstBuilder<TNode>? builder)
			where TNode : SqlName
		{
			// Passing null clears the builder for this member.
			columnIdent.SetBuilder(builder, this);
		}
		
		/// <summary>
		/// Creates a <see cref="MemberProxy{T}"/> for <see cref="ColumnIdent"/>
		/// </summary>
		/// <returns>The member proxy</returns>
		public MemberProxy<SqlName> GetColumnIdentSlot()
		{
			return CreateMemberProxy(this, 
				static builder => ref builder.columnIdent);
		}
		
		/// <summary>Gets or sets the PeriodType value</summary>
		///
		/// <exception cref="System.ArgumentNullException">
		/// Thrown when the property is not set or is set to null
		/// (on a <see cref="BaseBuilder.Build">built</see> node).
		/// </exception>
		public TdPeriodType? PeriodType
		{
			get => periodType.Value;
			set => periodType.SetValue(value ??
				throw new ArgumentNullException(nameof(value), 
					$"PeriodType value can't be null."), this);
		}
		
		/// <summary>Gets a builder for <see cref="PeriodType"/></summary>
		///
		/// <remarks>
		/// If the property <see cref="PeriodType"/>
		/// was not yet initialized then a new builder is created by the factory object
		/// given as parameter.<br/>
		/// If the property already has a builder associated with it, the builder is
		/// returned disregarding the factory - but if the builder type doesn't match
		/// to the requested builder type param <c>Tr</c>, an exception is thrown.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node expected to be built</typeparam>
		/// <typeparam name="TBuilder">The type of the builder</typeparam>
		/// <param name="factory">The builders factory</param>
		/// <returns>A builder object.</returns>
		public new TBuilder GetPeriodTypeBuilder<TNode, TBuilder>(
			IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TdPeriodType
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref periodType);
		}
		
		/// <summary>Sets the builder associated with <see cref="PeriodType"/>.</summary>
		///
		/// <remarks>
		/// The builder parameter can be null, in this case the builder is cleared.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node as expected to be built
		/// by that builder</typeparam>
		/// <param name="builder">The builder</param>
		public void SetPeriodTypeBuilder<TNode>(IAstBuilder<TNode>? builder)
			where TNode : TdPeriodType
		{
			periodType.SetBuilder(builder, this);
		}
		
		/// <summary>
		/// Creates a <see cref="MemberProxy{T}"/> for <see cref="PeriodType"/>
		/// </summary>
		/// <returns>The member proxy</returns>
		public MemberProxy<TdPeriodType> GetPeriodTypeSlot()
		{
			return CreateMemberProxy(this, 
				static builder => ref builder.periodType);
		}
		
		/// <summary>Gets or sets the NotNull value</summary>
		///
		public TdNotNullAttribute? NotNull
		{
			get => notNull.Value;
			// NOT NULL is optional, so null is accepted and means the attribute is absent.
			set => notNull.SetValue(value, this);
		}
		
		/// <summary>Gets a builder for <see cref="NotNull"/></summary>
		///
		/// <remarks>
		/// If the property <see cref="NotNull"/>
		/// was not yet initialized then a new builder is created by the factory object
		/// given as parameter.<br/>
		/// If the property already has a builder associated with it, the builder is
		/// returned disregarding the factory - but if the builder type doesn't match
		/// to the requested builder type param <c>Tr</c>, an exception is thrown.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node expected to be built</typeparam>
		/// <typeparam name="TBuilder">The type of the builder</typeparam>
		/// <param name="factory">The builders factory</param>
		/// <returns>A builder object.</returns>
		public new TBuilder GetNotNullBuilder<TNode, TBuilder>(
			IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TdNotNullAttribute
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref notNull);
		}
		
		/// <summary>Sets the builder associated with <see cref="NotNull"/>.</summary>
		///
		/// <remarks>
		/// The builder parameter can be null, in this case the builder is cleared.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node as expected to be built
		/// by that builder</typeparam>
		/// <param name="builder">The builder</param>
		public void SetNotNullBuilder<TNode>(IAstBuilder<TNode>? builder)
			where TNode : TdNotNullAttribute
		{
			notNull.SetBuilder(builder, this);
		}
		
		/// <summary>
		/// Creates a <see cref="MemberProxy{T}"/> for <see cref="NotNull"/>
		/// </summary>
		/// <returns>The member proxy</returns>
		public MemberProxy<TdNotNullAttribute> GetNotNullSlot()
		{
			return CreateMemberProxy(this, 
				static builder => ref builder.notNull);
		}
		
		/// <summary>Gets or sets the Aas value</summary>
		///
		public bool? Aas
		{
			get => aas;
			set
			{
				aas = value;
				
				// AS is a plain flag with no member wrapper, so the builder must be marked
				// modified explicitly.
				SetModified();
			}
		}
		
		/// <summary>Gets or sets the Time value</summary>
		///
		/// <exception cref="System.ArgumentNullException">
		/// Thrown when the property is not set or is set to null
		/// (on a <see cref="BaseBuilder.Build">built</see> node).
		/// </exception>
		public TdValidOrTransactionTime? Time
		{
			get => time.Value;
			// Time is required like ColumnIdent and PeriodType and is rejected when null.
			set => time.SetValue(value ??
				throw new ArgumentNullException(nameof(value), 
					$"Time value can't be null."), this);
		}
		
		/// <summary>Gets a builder for <see cref="Time"/></summary>
		///
		/// <remarks>
		/// If the property <see cref="Time"/>
		/// was not yet initialized then a new builder is created by the factory object
		/// given as parameter.<br/>
		/// If the property already has a builder associated with it, the builder is
		/// returned disregarding the factory - but if the builder type doesn't match
		/// to the requested builder type param <c>Tr</c>, an exception is thrown.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node expected to be built</typeparam>
		/// <typeparam name="TBuilder">The type of the builder</typeparam>
		/// <param name="factory">The builders factory</param>
		/// <returns>A builder object.</returns>
		public new TBuilder GetTimeBuilder<TNode, TBuilder>(
			IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TdValidOrTransactionTime
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref time);
		}
		
		/// <summary>Sets the builder associated with <see cref="Time"/>.</summary>
		///
		/// <remarks>
		/// The builder parameter can be null, in this case the builder is cleared.
		/// </remarks>
		///
		/// <typeparam name="TNode">The type of the node as expected to be built
		/// by that builder</typeparam>
		/// <param name="builder">The builder</param>
		public void SetTimeBuilder<TNode>(IAstBuilder<TNode>? builder)
			where TNode : TdValidOrTransactionTime
		{
			time.SetBuilder(builder, this);
		}
		
		/// <summary>
		/// Creates a <see cref="MemberProxy{T}"/> for <see cref="Time"/>
		/// </summary>
		/// <returns>The member proxy</returns>
		public MemberProxy<TdValidOrTransactionTime> GetTimeSlot()
		{
			return CreateMemberProxy(this, 
				static builder => ref builder.time);
		}
			
		/// <summary>
		/// Constructs a new node using this builder.
		/// </summary>
		/// <returns>The node constructed.</returns>
		protected override TdTemporalColumn BuildImpl()
		{
			if (Origin != null)
			{
				// With an origin the node is rebuilt through Copy, so a null flag here keeps the
				// origin's AS marker, true forces the AS keyword and false drops it.
				return Origin.Copy(columnIdent.GetValue(), periodType.GetValue(),
				Option.New<TdNotNullAttribute>(((IBuilder<TdNotNullAttribute>?)notNull.Builder)?.Build() ?? notNull.Value), aas,
				time.GetValue(), CopyTrackerToken);
			}
				
			try
			{
				// Without an origin a missing required member reaches the emitter as null; the
				// ArgumentNullException it raises is turned into the builder's missing-member
				// error below.
				return TdEmit.Instance.TemporalColumn(columnIdent.GetValue(), periodType.GetValue(),
				time.GetValue(), ((IBuilder<TdNotNullAttribute>?)notNull.Builder)?.Build() ?? notNull.Value, aas,
				Comments);
			}
			catch (ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
	
#endregion
}
