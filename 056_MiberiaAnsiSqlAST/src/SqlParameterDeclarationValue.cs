/*
 * Models one parameter declaration made of an optional parameter mode, an optional name held by
 * the base class, and a required column data type. Nodes come from internal constructors that
 * check the column type, from SqlEmit in Copy, Replace and the Builder, or from the Serializer.
 * Tree traversal, serialization and replacement all visit the children in the same order: mode,
 * name, type. The nested Builder holds each child either as a value or as a nested builder, and
 * BuildImpl then resolves them. It does this by copying Origin with overrides, or by calling
 * SqlEmit when there is no origin.
 */
#region Usings

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#endregion

namespace Miberia.AnsiSql.AST
{
	#region Node

	[ExcludeFromCodeCoverage]
	public class SqlParameterDeclarationValue : SqlParameterDeclaration
	{
		#region Constructor

		static NodeFactory factory;

		/// <summary>
		/// Optional child; when it is absent, GetParameterMode falls back to DefaultMode.
		/// </summary>
		[FirstAttribute]
		public readonly Option<SqlBaseParameterMode> ParameterMode;

		/// <summary>
		/// Required child; the internal constructors and the Builder setter both refuse null here.
		/// </summary>
		[AfterAttribute("Name")]
		public readonly SqlDataType ColumnType;

		public const string NodeName = "ParameterDeclarationValue";

		/// <summary>
		/// Factory for nodes of type SqlParameterDeclarationValue.
		/// </summary>
		public static new Factory<SqlParameterDeclarationValue, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only the column type is checked, because the mode and the name are Option values that
		/// may legitimately be empty.
		/// </summary>
		static bool MemberValidation(SqlDataType columnType)
		{
			if ((Object) columnType == null)
				throw new ArgumentNullException("ColumnType", "SqlParameterDeclarationValue must not contain null members.");

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal SqlParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType) : this(MemberValidation(columnType) ? parameterMode : default, name, columnType, 0) { }

		[ExcludeFromCodeCoverage]
		internal SqlParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnType) ? parameterMode : default, name, columnType) { }

		/// <summary>
		/// Unvalidated path used by the Serializer; the name goes to the base constructor and the
		/// other two children are stored here.
		/// </summary>
		protected SqlParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, int __filler)
			: base(name, 0)
		{
			ParameterMode = parameterMode;
			ColumnType = columnType;
		}

		protected SqlParameterDeclarationValue(ref LocationInfo locationInfo, Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType)
			: base(ref locationInfo, name)
		{
			ParameterMode = parameterMode;
			ColumnType = columnType;
		}

		/// <summary>
		/// Error nodes leave ParameterMode at its default and ColumnType null.
		/// </summary>
		protected SqlParameterDeclarationValue(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal SqlParameterDeclarationValue(Sequence<PlainAtom> text) : base(text)
		{
		}

		protected internal SqlParameterDeclarationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected SqlParameterDeclarationValue(PlainAtom node) : base(node)
		{
		}
		#endregion

		protected override int AstType => SqlConstants.ParameterDeclarationValue;

		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order 0 mode, 1 name, 2 type must agree with SlotCount and with the serializer
			// order.
			switch (index) {
				case 0: return ParameterMode.Fill(ref slot);
				case 1: return Name.Fill(ref slot);
				case 2: return slot.Fill(ColumnType);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 3; } }

		#region Public members

		/// <summary>
		/// This declaration form always reports that it carries no default value.
		/// </summary>
		public override bool IsDefaultValue()
		{
			return false;
		}

		public override ISqlDataType GetParameterType()
		{
			return ColumnType;
		}

		/// <summary>
		/// Example: with no mode present, Value is null, the ?. yields null, and DefaultMode is
		/// returned; an IN mode node returns In.
		/// </summary>
		public override ParameterModeKind GetParameterMode()
		{
			return ParameterMode.Value?.Mode ?? ParameterModeKind.DefaultMode;
		}

		public override ISqlParameterMode GetMode()
		{
			// May return null when no mode was declared.
			return ParameterMode.Value;
		}

		/// <summary>
		/// Base-class copy hook; only the name can be overridden, and the mode and type are kept.
		/// </summary>
		protected override SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(name: name, trackerTokenSource: trackerTokenSource);
		}
		/// <summary>
		/// Copies this instance of SqlParameterDeclarationValue.
		/// </summary>
		/// <returns>A new instance of SqlParameterDeclarationValue identical to this.</returns>
		public new SqlParameterDeclarationValue Copy(Option<SqlBaseParameterMode>? parameterMode = null, Option<SqlName>? name = null, SqlDataType columnType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = SqlEmit.Instance.CreateParameterDeclarationValue((parameterMode.HasValue ? parameterMode.Value : ParameterMode), (name.HasValue ? name.Value : Name), (columnType ?? ColumnType));

			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		#endregion
		#region Internal members

		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, and SqlEmit assembles the result.
			return SqlEmit.Instance.CreateParameterDeclarationValue(ctx.Apply(ParameterMode), ctx.Apply(Name), ctx.Apply(ColumnType));
		}

		#endregion
		#region Inner classes

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlParameterDeclarationValue, Builder>
		{
			protected override SqlParameterDeclarationValue CreateErrorNode(ref LocationInfo location)
			{
				return new SqlParameterDeclarationValue(ref location);
			}

			protected override SqlParameterDeclarationValue CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlParameterDeclarationValue(text);
			}

			public override SqlParameterDeclarationValue.Builder CreateBuilder(SqlParameterDeclarationValue node)
			{
				return new SqlParameterDeclarationValue.Builder(node);
			}
		}

		#endregion
		#region Serialization

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlParameterDeclarationValue>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlParameterDeclarationValue node, SerializerContext ctx)
			{
				node.ParameterMode.Serialize(ctx);
				node.Name.Serialize(ctx);
				ctx.Write(node.ColumnType);
			}

			protected override SqlParameterDeclarationValue CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the three reads consume mode, name and
				// type in the order they were written.
				return new SqlParameterDeclarationValue(Option<SqlBaseParameterMode>.Read(ctx), Option<SqlName>.Read(ctx), (SqlDataType) ctx.Read(), 0);
			}
		}

		#endregion
		#region Unique Key

		const long uniqueKey = 639276723486327155L;

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlParameterDeclarationValue>
		{
			private Member<SqlBaseParameterMode> parameterMode;
			private Member<SqlName> name;
			private Member<SqlDataType> columnType;

			/// <summary>
			/// Optional children are copied only when present, so an absent mode or name stays
			/// unset in the builder; the column type is always copied.
			/// </summary>
			public Builder(SqlParameterDeclarationValue origin = null)
				: base(origin)
			{
				if ((Object) origin != null) {
					if (origin.ParameterMode.HasValue)
						parameterMode.Value = origin.ParameterMode.Value;
					if (origin.Name.HasValue)
						name.Value = origin.Name.Value;
					columnType.Value = origin.ColumnType;
				}
			}

			///<inheritdoc/>
			override public int TypeId => SqlConstants.ParameterDeclarationValue;

			///<summary>
			/// ParameterMode (SqlBaseParameterMode ParameterMode)
			///</summary>
			///<value>
			/// SqlBaseParameterMode
			///</value>
			public SqlBaseParameterMode ParameterMode
			{
				get { return parameterMode.Value; }
				set { parameterMode.SetValue(value, this); }
			}
			public TBuilder GetParameterModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlBaseParameterMode
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for this member through the shared base-builder logic,
				// which works on the member storage by reference.
				return ((IBaseBuilder) this).GetBuilder(factory, ref parameterMode);
			}

			public void SetParameterModeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlBaseParameterMode
			{
				parameterMode.SetBuilder(builder, this);
			}

			public MemberProxy<SqlBaseParameterMode> GetParameterModeSlot()
			{
				// The static lambda returns the field by reference, so the proxy reads and writes
				// this builder's own storage.
				return CreateMemberProxy(this, static builder => ref builder.parameterMode);
			}

			///<summary>
			/// Name (SqlName Name)
			///</summary>
			///<value>
			/// SqlName
			///</value>
			public SqlName Name
			{
				get { return name.Value; }
				set { name.SetValue(value, this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder) this).GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.name);
			}

			///<summary>
			/// ColumnType (SqlDataType ColumnType)
			///</summary>
			///<value>
			/// SqlDataType
			///</value>
			public SqlDataType ColumnType
			{
				get { return columnType.Value; }
				// Null is rejected here, which keeps the required member from being cleared
				// through the property.
				set { columnType.SetValue(value ?? throw new ArgumentNullException("value", "ColumnType value can't be null."), this); }
			}
			public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder) this).GetBuilder(factory, ref columnType);
			}

			public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				columnType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetColumnTypeSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.columnType);
			}

			protected override SqlParameterDeclarationValue BuildImpl()
			{
				// When a nested builder is set for a member, its Build result wins over the stored
				// value; Option.New then wraps the optional members for Copy.
				if ((Object) Origin != null)
					return Origin.Copy(parameterMode: Option.New(parameterMode.Builder?.Build() ?? parameterMode.Value), name: Option.New(name.Builder?.Build() ?? name.Value), columnType: columnType.GetValue(), trackerTokenSource: CopyTrackerToken);

				try {
					// SqlEmit takes the column type first, unlike the constructor order.
					return SqlEmit.Instance.ParameterDeclarationValue(columnType.GetValue(), parameterMode.Builder?.Build() ?? parameterMode.Value, name.Builder?.Build() ?? name.Value);
				} catch (ArgumentNullException ex) {
					// Turns a null required member into the builder's missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}

	#endregion
}
