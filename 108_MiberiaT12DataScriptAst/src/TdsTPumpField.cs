using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// A TPump FIELD statement.
	/// </summary>
	[Miberia.Assessment.AssessmentMode.Attributes.Category("TPUMP", true, false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("FIELD", true, false)]
	public class TdsTPumpField : TdsStatWithPoint, ITPump, ITdsScriptTopLevelStatement
	{
		/// <summary>
		/// The "FIELD" keyword that marks the stat.
		/// </summary>
		public readonly TdsKeyword Field;

		/// <summary>
		/// The name of the field being further specified.
		/// </summary>
		public readonly TdsLiteral FieldName;
		
		/// <summary>
		/// The actual body statement. 
		/// </summary>
		public readonly TdsTPumpFieldStatement FieldStatement;
	
		/// <summary>
		/// An optional server name.
		/// </summary>
		public readonly Option<TdsCommonMacrocharset> Servername;
		
		/// <summary>
		/// An optional NULLIF clause.
		/// </summary>
		public readonly Option<TdsTPumpNullIf> NullIfExpr;
	
		/// <summary>
		/// An optional DROP clause.
		/// </summary>
		public readonly Option<TdsFieldDrop> DropStatement;
		
		/// <summary>
		/// Optional keyword KEY. 
		/// </summary>
		public readonly Option<TdsKeyword> Key;

		public const string NodeName = "TPumpField";

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword field,  TdsLiteral fieldName, TdsTPumpFieldStatement fieldStatement)
		{
			// Reports only the first null member, checked in the order Field, FieldName,
			// FieldStatement.
			string argument = field == null ? "Field" : fieldName == null ? "FieldName" : fieldStatement == null ? "FieldStatement" : null;
			if (argument != null)
				throw new System.ArgumentNullException(argument, "TdsTPumpField must not contain null members.");
			return true;
		}

		#region Constructor and Factory methods
		[ExcludeFromCodeCoverage]
		internal TdsTPumpField(Option<TdsOperator> point, TdsKeyword field, TdsLiteral fieldName, TdsTPumpFieldStatement fieldStatement, Option<TdsCommonMacrocharset> servername, Option<TdsTPumpNullIf> nullIfExpr, Option<TdsFieldDrop> dropStatement, Option<TdsKeyword> key) : this(MemberValidation(field, fieldName, fieldStatement) ? point : default, field, fieldName, fieldStatement, servername, nullIfExpr, dropStatement, key, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTPumpField(Option<TdsOperator> point, TdsKeyword field, TdsLiteral fieldName, TdsTPumpFieldStatement fieldStatement, Option<TdsCommonMacrocharset> servername, Option<TdsTPumpNullIf> nullIfExpr, Option<TdsFieldDrop> dropStatement, Option<TdsKeyword> key, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(field, fieldName, fieldStatement) ? point : default, field, fieldName, fieldStatement, servername, nullIfExpr, dropStatement, key) { }

		[ExcludeFromCodeCoverage]
		protected TdsTPumpField(Option<TdsOperator> point, TdsKeyword field,  TdsLiteral fieldName, TdsTPumpFieldStatement fieldStatement, Option<TdsCommonMacrocharset> servername, Option<TdsTPumpNullIf> nullIfExpr, Option<TdsFieldDrop> dropStatement, Option<TdsKeyword> key, int __filler)
			: base(point, 0)
		{
			this.Field = field;
			this.FieldName = fieldName;
			this.FieldStatement = fieldStatement;
			this.Servername = servername;
			this.NullIfExpr = nullIfExpr;
			this.DropStatement = dropStatement;
			this.Key = key;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpField(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword field,  TdsLiteral fieldName, TdsTPumpFieldStatement fieldStatement, Option<TdsCommonMacrocharset> servername, Option<TdsTPumpNullIf> nullIfExpr, Option<TdsFieldDrop> dropStatement, Option<TdsKeyword> key)
			: base(ref locationInfo, point)
		{
			this.Field = field;
			this.FieldName = fieldName;
			this.FieldStatement = fieldStatement;
			this.Servername = servername;
			this.NullIfExpr = nullIfExpr;
			this.DropStatement = dropStatement;
			this.Key = key;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpField(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpField(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpField(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpField(PlainAtom node)
			: base(node)
		{
		}
		#endregion
		#region IAst members
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match the builder's TypeId so that built and parsed nodes report the same type.
			get { return TdsConstants.TPumpField; }
		}

		/// <summary>
		/// Slot indexes 0 to 7 follow the declared member order and must agree with SlotCount.
		/// Optional members fill their slot through Option.Fill, so an absent clause still takes up
		/// its index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return Point.Fill(ref slot);
			case 1:
				return slot.Fill(Field);
			case 2:
				return slot.Fill(FieldName);
			case 3:
				return slot.Fill(FieldStatement);
			case 4:
				return Servername.Fill(ref slot); 
			case 5:
				return NullIfExpr.Fill(ref slot);
			case 6:
				return DropStatement.Fill(ref slot);
			case 7:
				return Key.Fill(ref slot);
			default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases handled in GetSlot.
			get { return 8; }
		}
	
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsTPumpField, Builder> Factory
		{
			get
			{
				// The factory is created on first use and reused afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsTPumpField, Builder>
		{
			protected override TdsTPumpField CreateErrorNode(ref LocationInfo location)
			{
				// The factory uses the error constructors to stand in for a field that could not
				// be parsed.
				return new TdsTPumpField(ref location);
			}

			protected override TdsTPumpField CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTPumpField(text);
			}
			
			public override Builder CreateBuilder(TdsTPumpField node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serialization
		/// <summary>
		/// Identifies this node type in the serialized stream. It must stay stable and differ from
		/// every other exported serializer's key, or data written earlier can no longer be read
		/// back.
		/// </summary>
		const long uniqueKey = 639276723739467923L;
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTPumpField> 
		{
			public override long Key { get { return TdsTPumpField.uniqueKey; } }
			/// <summary>
			/// Children are written in slot order: Point, Field, FieldName, FieldStatement, then
			/// the four optional clauses. CreateObject reads them back in the same order, so any
			/// change here must be mirrored there.
			/// </summary>
			protected override void WriteChildren(TdsTPumpField node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				ctx.Write(node.Field);
				ctx.Write(node.FieldName);
				ctx.Write(node.FieldStatement);
				node.Servername.Serialize(ctx);
				node.NullIfExpr.Serialize(ctx);
				node.DropStatement.Serialize(ctx);
				node.Key.Serialize(ctx);
			}
			protected override TdsTPumpField CreateObject( SerializerContext ctx)
			{
				// Reads the children in the exact order WriteChildren wrote them. The trailing 0
				// selects the constructor that takes no location info, because serialized nodes
				// are rebuilt without one.
				return new TdsTPumpField(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), (TdsTPumpFieldStatement)ctx.Read(), Option<TdsCommonMacrocharset>.Read(ctx), Option<TdsTPumpNullIf>.Read(ctx), Option<TdsFieldDrop>.Read(ctx), Option<TdsKeyword>.Read(ctx), 0);
			}
		}
		#endregion
		#region Object Model
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// The base class asks for a copy that changes only the point. All other members are
			// kept.
			return Copy(point, trackerTokenSource: trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		public TdsTPumpField Copy(bool? point = null, TdsLiteral fieldName = null, TdsTPumpFieldStatement fieldStatement = null, Option<TdsCommonMacrocharset>? servername = null, Option<TdsTPumpNullIf>? nullIfExpr = null, Option<TdsFieldDrop>? dropStatement = null, bool? key = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{ 
			// Point and Key are tri-state. Null keeps this node's value, true sets the operator or
			// keyword, and false clears it. Other arguments fall back to this node's values when
			// null, so a required member cannot be removed this way. The FIELD keyword is always
			// carried over unchanged.
			var result = TdsEmit.Instance.CreateTPumpField(point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : this.Point, this.Field, fieldName ?? this.FieldName, fieldStatement ?? this.FieldStatement, servername ?? this.Servername, nullIfExpr ?? this.NullIfExpr, dropStatement ?? this.DropStatement, key.HasValue ? key.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Key : Option.Empty : this.Key);
 			// Registers the new node as a copy of this one, so trackers can follow the origin.
 			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, optional ones included, passes through the replacer before the node is
			// rebuilt.
			return TdsEmit.Instance.CreateTPumpField(ctx.Apply(this.Point), ctx.Apply(this.Field), ctx.Apply(this.FieldName), ctx.Apply(this.FieldStatement), ctx.Apply(this.Servername), ctx.Apply(this.NullIfExpr), ctx.Apply(this.DropStatement), ctx.Apply(this.Key));
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsTPumpField>
		{
			static MemberAccessor<TdsTPumpFieldStatement, Builder> fieldStatement_Accessor;
			static MemberAccessor<TdsCommonMacrocharset, Builder> servername_Accessor;
			static MemberAccessor<TdsTPumpNullIf, Builder> nullIfExpr_Accessor;
			static MemberAccessor<TdsFieldDrop, Builder> dropStatement_Accessor;

			bool? point;
			TdsLiteral fieldName;
			Member<TdsTPumpFieldStatement> fieldStatement;
			Member<TdsCommonMacrocharset> servername;
			Member<TdsTPumpNullIf> nullIfExpr;
			Member<TdsFieldDrop> dropStatement;
			bool? key;

			/// <summary>
			/// A null origin starts an empty builder for a new node. Otherwise the builder takes
			/// the origin's values, and BuildImpl then produces a copy of the origin.
			/// </summary>
			public Builder(TdsTPumpField origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only the presence of Point is stored, as true. When the origin has none, the
					// value stays null, which Copy reads as "keep the origin's".
					if (origin.Point.HasValue) { point = origin.Point.HasValue; }
					fieldName = origin.FieldName;
					fieldStatement.Value = origin.FieldStatement;
					if (origin.Servername.HasValue) { servername.Value = origin.Servername.Value; }
					if (origin.NullIfExpr.HasValue) { nullIfExpr.Value = origin.NullIfExpr.Value; }
					if (origin.DropStatement.HasValue) { dropStatement.Value = origin.DropStatement.Value; }
					// Same presence-only rule as Point. An absent Key stays null, meaning "keep
					// the origin's".
					if (origin.Key.HasValue) { key = origin.Key.HasValue; }
				}
			}
			/// <summary>
			/// Same constant as AstType.
			/// </summary>
			public override int TypeId { get { return TdsConstants.TPumpField; } }


			/// <summary>
			/// Builder property for <see cref="TdsTPumpField.Point"/>.
			/// </summary>
			public bool? Point
			{
				get { return point; }
				set
				{
					point = value;
					// Marks the builder as changed so a new node is produced.
					SetModified();
				}
			}

			/// <summary>
			/// Builder property for <see cref="TdsTPumpField.FieldName"/>.
			/// </summary>
			public TdsLiteral FieldName
			{
				get { return fieldName; }
				set
				{
					// Null is accepted while an origin exists, because Copy then falls back to the
					// origin's FieldName. Without an origin there is nothing to fall back on.
					if (Origin == null && value == null) throw new System.ArgumentNullException("value", "FieldName value can't be null.");
					fieldName = value;
					SetModified();
				}
			}

			/// <summary>
			/// Builder property for <see cref="TdsTPumpField.FieldStatement"/>.
			/// </summary>
			public TdsTPumpFieldStatement FieldStatement
			{
				get { return fieldStatement.Value; }
				// FieldStatement is required whether or not there is an origin, so null is always
				// rejected.
				set { fieldStatement.SetValue(value ?? throw new System.ArgumentNullException("value", "FieldStatement value can't be null."), this); }
			}
			/// <summary>
			/// Gets the builder associated with the FieldStatement property.
			/// </summary>
			/// <typeparam name="TNode">The type of node of the builder returned.</typeparam>
			/// <typeparam name="TBuilder">The type of builder returned.</typeparam>
			/// <param name="factory">A builder factory delegate that can used if it is necessary to create a builder.</param>
			/// <returns>If the associated node is not null, a builder initialized with the FieldStatement child node; if is null, a builder create by <paramref name="factory"/>.</returns>
			public TBuilder GetFieldStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTPumpFieldStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref fieldStatement);
			}
			public  void SetFieldStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTPumpFieldStatement { fieldStatement.SetBuilder(builder, this); }
			/// <summary>
			/// Gets a proxy object that represent the child slot associated to FieldStatement property.
			/// </summary>
			/// <returns>A proxy object that acts as interface for the FieldStatement's child slot.</returns>
			public MemberProxy<TdsTPumpFieldStatement> GetFieldStatementSlot()
			{
				// The accessor is created once and shared by all builders. Its ref return lets the
				// proxy read and write this builder's member directly.
				return CreateMemberProxy<TdsTPumpField.Builder, TdsTPumpFieldStatement>(this, fieldStatement_Accessor ?? (fieldStatement_Accessor = builder => ref builder.fieldStatement));
			}
			public TdsCommonMacrocharset Servername
			{
				get { return servername.Value; }
				set { servername.SetValue(value, this); }
			}
			/// <summary>
			/// Gets the builder associated with the Servername property.
			/// </summary>
			/// <typeparam name="TNode">The type of node of the builder returned.</typeparam>
			/// <typeparam name="TBuilder">The type of builder returned.</typeparam>
			/// <param name="factory">A builder factory delegate that can used if it is necessary to create a builder.</param>
			/// <returns>If the associated node is not null, a builder initialized with the Servername child node; if is null, a builder create by <paramref name="factory"/>.</returns>
			public TBuilder GetServernameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonMacrocharset where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref servername);
			}
			public  void SetServernameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonMacrocharset { servername.SetBuilder(builder, this); }
			/// <summary>
			/// Gets a proxy object that represent the child slot associated to Servername property.
			/// </summary>
			/// <returns>A proxy object that acts as interface for the Servername's child slot.</returns>
			public MemberProxy<TdsCommonMacrocharset> GetServernameSlot()
			{
				return CreateMemberProxy<TdsTPumpField.Builder, TdsCommonMacrocharset>(this, servername_Accessor ?? (servername_Accessor = builder => ref builder.servername));
			}
			public TdsTPumpNullIf NullIfExpr
			{
				get { return nullIfExpr.Value; }
				set { nullIfExpr.SetValue(value, this); }
			}
			/// <summary>
			/// Gets the builder associated with the NullIfExpr property.
			/// </summary>
			/// <typeparam name="TNode">The type of node of the builder returned.</typeparam>
			/// <typeparam name="TBuilder">The type of builder returned.</typeparam>
			/// <param name="factory">A builder factory delegate that can used if it is necessary to create a builder.</param>
			/// <returns>If the associated node is not null, a builder initialized with the NullIfExpr child node; if is null, a builder create by <paramref name="factory"/>.</returns>
			public TBuilder GetNullIfExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTPumpNullIf where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref nullIfExpr);
			}
			public  void SetNullIfExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTPumpNullIf { nullIfExpr.SetBuilder(builder, this); }
			/// <summary>
			/// Gets a proxy object that represent the child slot associated to NullIfExpr property.
			/// </summary>
			/// <returns>A proxy object that acts as interface for the NullIfExpr's child slot.</returns>
			public MemberProxy<TdsTPumpNullIf> GetNullIfExprSlot()
			{
				return CreateMemberProxy<TdsTPumpField.Builder, TdsTPumpNullIf>(this, nullIfExpr_Accessor ?? (nullIfExpr_Accessor = builder => ref builder.nullIfExpr));
			}
			public TdsFieldDrop DropStatement
			{
				get { return dropStatement.Value; }
				set { dropStatement.SetValue(value, this); }
			}
			/// <summary>
			/// Gets the builder associated with the DropStatement property.
			/// </summary>
			/// <typeparam name="TNode">The type of node of the builder returned.</typeparam>
			/// <typeparam name="TBuilder">The type of builder returned.</typeparam>
			/// <param name="factory">A builder factory delegate that can used if it is necessary to create a builder.</param>
			/// <returns>If the associated node is not null, a builder initialized with the DropStatement child node; if is null, a builder create by <paramref name="factory"/>.</returns>
			public TBuilder GetDropStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsFieldDrop where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dropStatement);
			}
			public  void SetDropStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsFieldDrop { dropStatement.SetBuilder(builder, this); }
			/// <summary>
			/// Gets a proxy object that represent the child slot associated to DropStatement property.
			/// </summary>
			/// <returns>A proxy object that acts as interface for the DropStatement's child slot.</returns>
			public MemberProxy<TdsFieldDrop> GetDropStatementSlot()
			{
				return CreateMemberProxy<TdsTPumpField.Builder, TdsFieldDrop>(this, dropStatement_Accessor ?? (dropStatement_Accessor = builder => ref builder.dropStatement));
			}

			/// <summary>
			/// Builder property for <see cref="TdsTPumpField.Key"/>.
			/// </summary>
			public bool? Key
			{
				get { return key; }
				set
				{
					key = value;
					// Marks the builder as changed, as the Point setter does.
					SetModified();
				}
			}

			protected override TdsTPumpField BuildImpl()
			{
				// With an origin, each optional clause comes from its child builder when one is
				// set, otherwise from the stored value. It is passed as an Option, so it replaces
				// the origin's clause instead of keeping it.
				if (Origin != null)
					return Origin.Copy(point, fieldName, fieldStatement.GetValue(), servername: Option.New(((IBuilder<TdsCommonMacrocharset>)servername.Builder)?.Build() ?? servername.Value), nullIfExpr: Option.New(((IBuilder<TdsTPumpNullIf>)nullIfExpr.Builder)?.Build() ?? nullIfExpr.Value), dropStatement: Option.New(((IBuilder<TdsFieldDrop>)dropStatement.Builder)?.Build() ?? dropStatement.Value), key: key, trackerTokenSource: CopyTrackerToken);
				
				// Without an origin every required member must have been set. The emitter's
				// ArgumentNullException is turned into a missing-member error that reports the
				// builder's state.
				try { return TdsEmit.Instance.TPumpField(fieldName, fieldStatement.GetValue(), point, servername: ((IBuilder<TdsCommonMacrocharset>)servername.Builder)?.Build() ?? servername.Value, nullIfExpr: ((IBuilder<TdsTPumpNullIf>)nullIfExpr.Builder)?.Build() ?? nullIfExpr.Value, dropStatement: ((IBuilder<TdsFieldDrop>)dropStatement.Builder)?.Build() ?? dropStatement.Value, key: key, comments: Comments); }
				catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
		#endregion
	}
}
