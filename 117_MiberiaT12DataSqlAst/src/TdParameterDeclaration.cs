/*
 * Defines an immutable syntax-tree node for a procedure parameter declaration. It adds a sequence
 * of procedure parameter attributes to the inherited mode, name and column type. Nodes come from
 * the validating constructors, from the serializer (which reads the four children in slot order),
 * or from TdEmit when copying, replacing or building. The nested Builder keeps editable copies of
 * each member. When built, it either copies its origin node with the edited members or emits a
 * fresh node.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdParameterDeclaration : SqlParameterDeclarationValue, IT12DataAst
	{
		/// <summary>
		/// The internal constructors reject a null sequence here; the protected ones store whatever
		/// they receive.
		/// </summary>
		[After("ColumnType")]
		public readonly Sequence<TdProcedureParameterAttribute> ParameterAttribute;
		public const string NodeName = "ParameterDeclaration";
		/// <summary>
		/// Set once by the static constructor from TdLanguageServices.InitToken; every instance
		/// constructor reads it so that initialization has run before any node exists.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Always false for this node type, whatever its members hold.
		/// </summary>
		public override bool IsDefaultValue()
		{
			return false;
		}
		#region Validation/Copy/Replace
		/// <summary>
		/// Throws for a null column type or attribute sequence and otherwise returns true, so it
		/// can run inside a constructor-chaining expression where statements are not allowed. Mode
		/// and name are Option values and are not checked.
		/// </summary>
		static bool MemberValidation(SqlDataType columnType, Sequence<TdProcedureParameterAttribute> parameterAttribute)
		{
			if (columnType == null)
				throw new ArgumentNullException("ColumnType",
					"TdParameterDeclaration must not contain null members.");
			if (parameterAttribute == null)
				throw new ArgumentNullException("ParameterAttribute", 
					"TdParameterDeclaration must not contain null members.");

			return true;
		}

		/// <summary>
		/// The conditional always yields parameterMode, because validation either returns true or
		/// throws; the trailing 0 selects the protected overload without location info.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdParameterDeclaration(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Sequence<TdProcedureParameterAttribute> parameterAttribute) : this(MemberValidation(columnType, parameterAttribute) ? parameterMode : default, name, columnType, parameterAttribute, 0) { }

		/// <summary>
		/// Same validation as above, then chains to the overload that also records the source
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdParameterDeclaration(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Sequence<TdProcedureParameterAttribute> parameterAttribute, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnType, parameterAttribute) ? parameterMode : default, name, columnType, parameterAttribute) { }

		/// <summary>
		/// __filler only separates this signature from the internal one and is not used; this path
		/// does no null checks, which the serializer relies on.
		/// </summary>
		protected TdParameterDeclaration(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Sequence<TdProcedureParameterAttribute> parameterAttribute, int __filler)
			: base(parameterMode, name, columnType, 0)
		{
			_ = InitToken;
			#region Node Initialization
			ParameterAttribute = parameterAttribute;
			#endregion
		}
		protected TdParameterDeclaration(ref LocationInfo locationInfo, Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Sequence<TdProcedureParameterAttribute> parameterAttribute)
			: base(ref locationInfo, parameterMode, name, columnType)
		{
			_ = InitToken;
			#region Node Initialization
			ParameterAttribute = parameterAttribute;
			#endregion
		}
		/// <summary>
		/// Error-node constructor: only the location and error flag are set, so ParameterAttribute
		/// stays null.
		/// </summary>
		protected TdParameterDeclaration(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Builds an error node from raw text; NodeFactory.CreateErrorNode calls it.
		/// </summary>
		protected internal TdParameterDeclaration(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Passes isError as true, so a node made this way is an error node carrying only its
		/// location.
		/// </summary>
		protected internal TdParameterDeclaration(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		protected TdParameterDeclaration(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		#endregion

		protected override int AstType { get { return TdConstants.ParameterDeclaration; } }
		
		/// <summary>
		/// Maps index 0 to mode, 1 to name, 2 to column type and 3 to attributes, the same order
		/// WriteChildren and CreateObject use; SlotCount must stay 4 to match. An absent mode or
		/// name is filled by the Option itself, and any other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return ParameterMode.Fill(ref slot);
				case 1: return Name.Fill(ref slot);
				case 2: return slot.Fill(this.ColumnType);
				case 3: return this.ParameterAttribute.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		protected override int SlotCount { get { return 4; } }

		#region Node Factory
		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node type's serialized form; Serializer.Key returns it.
		/// </summary>
		private const long uniqueKey = 639276723624223954L;

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		public static Factory<TdParameterDeclaration, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Factory<TdParameterDeclaration, Builder>
		{
			protected override TdParameterDeclaration CreateErrorNode(ref LocationInfo location)
			{
				return new TdParameterDeclaration(ref location);
			}

			protected override TdParameterDeclaration CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdParameterDeclaration(text);
			}

			public override Builder CreateBuilder(TdParameterDeclaration node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so the serialization layer can find it by Key.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdParameterDeclaration>
		{
			public override long Key { get { return uniqueKey; } }

			// Added: the first commit's serializer lacks WriteChildren; it writes in the order CreateObject reads.
			protected override void WriteChildren(TdParameterDeclaration node, SerializerContext ctx)
			{
				node.ParameterMode.Serialize(ctx);
				node.Name.Serialize(ctx);
				ctx.Write(node.ColumnType);
				node.ParameterAttribute.Serialize(ctx);
			}

			/// <summary>
			/// Reads mode, name, column type and attributes in exactly the order WriteChildren
			/// writes them; changing one order without the other would misread the stream.
			/// </summary>
			protected override TdParameterDeclaration CreateObject(SerializerContext ctx) {
				return new TdParameterDeclaration(Option<SqlBaseParameterMode>.Read(ctx), Option<SqlName>.Read(ctx), (SqlDataType)ctx.Read(), Sequence<TdProcedureParameterAttribute>.Read(ctx), 0);
			}
		}
		#endregion

		/// <summary>
		/// Base-class copy hook: only the name may change, and every other member is kept.
		/// </summary>
		protected override SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(name: name, trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// Each null argument keeps the current member through ??, so null cannot clear a member;
		/// only a non-null Option, which may itself be empty, replaces mode or name. The result is
		/// then registered with the tracker source by TrackCopy.
		/// </summary>
		public TdParameterDeclaration Copy(Option<SqlBaseParameterMode>? parameterMode = null, Option<SqlName>? name = null, SqlDataType columnType = null, Sequence<TdProcedureParameterAttribute> parameterAttribute = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateParameterDeclaration(parameterMode ?? ParameterMode, name ?? Name, columnType ?? ColumnType, parameterAttribute ?? ParameterAttribute);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Runs the replacer over each of the four members and emits a new node from the results.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateParameterDeclaration(ctx.Apply(ParameterMode), ctx.Apply(Name), ctx.Apply(ColumnType), ctx.Apply(ParameterAttribute));
		}

		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
		
		static TdParameterDeclaration()
		{
			InitToken = TdLanguageServices.InitToken;
		}
		#region Builder
		public class Builder : CompoundBuilder<TdParameterDeclaration>
		{
			/// <summary>
			/// Each Member holds either a plain value or a child builder; attributes are kept as a
			/// sequence plus a lazily created sequence builder.
			/// </summary>
			Member<SqlBaseParameterMode> parameterMode;
			Member<SqlName> name;
			Member<SqlDataType> columnType;
			Sequence<TdProcedureParameterAttribute> parameterAttribute;
			SequenceBuilder<TdProcedureParameterAttribute> parameterAttributeBuilder;

			// Added: the first commit's builder lacks its constructor; it loads the origin's members like the
			// other builders of this part.
			public Builder(TdParameterDeclaration origin = null) : base(origin)
			{
				// Mode and name are copied only when the origin has them, so absent Options leave
				// the Member empty; column type and attributes are always copied.
				if (origin != null)
				{
					if (origin.ParameterMode.HasValue)
						parameterMode.Value = origin.ParameterMode.Value;
					if (origin.Name.HasValue)
						name.Value = origin.Name.Value;
					columnType.Value = origin.ColumnType;
					parameterAttribute = origin.ParameterAttribute;
				}
			}

			public override int TypeId { get { return TdConstants.ParameterDeclaration; } }

			public SqlBaseParameterMode ParameterMode 
			{
				get { return parameterMode.Value; }
				set { parameterMode.SetValue(value, this); }
			}
			public TBuilder GetParameterModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlBaseParameterMode where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref parameterMode);
			}
			public void SetParameterModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlBaseParameterMode
			{
				parameterMode.SetBuilder(builder, this);
			}
			public MemberProxy<SqlBaseParameterMode> GetParameterModeSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlBaseParameterMode, Builder>(builder => ref builder.parameterMode));
			}
			public SqlName Name 
			{
				get { return name.Value; }
				set { name.SetValue(value, this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(builder => ref builder.name));
			}
			public SqlDataType ColumnType 
			{
				get { return columnType.Value; }
				// Rejects null because the node requires a column type.
				set { columnType.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnType value can't be null."), this); }
			}
			public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref columnType);
			}
			public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				columnType.SetBuilder(builder, this);
			}
			public MemberProxy<SqlDataType> GetColumnTypeSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlDataType, Builder>(builder => ref builder.columnType));
			}
			public SequenceBuilder<TdProcedureParameterAttribute> ParameterAttributeBuilder
			{
				// Created on first use from the current sequence; once it exists, BuildImpl builds
				// from it instead of parameterAttribute.
				get { return parameterAttributeBuilder ?? (parameterAttributeBuilder = CreateSequenceBuilder(parameterAttribute)); }
			}
			public Sequence<TdProcedureParameterAttribute> ParameterAttribute
			{
				get { return parameterAttribute; }
				// Dropping the sequence builder keeps the assigned sequence from being overridden
				// by edits made through an older builder.
				set { parameterAttribute = value; SetModified(); parameterAttributeBuilder = null; }
			}

			/// <summary>
			/// In every case a child builder, when present, takes precedence over the stored value.
			/// With an origin, it copies the origin so the copy is tracked with CopyTrackerToken.
			/// Without one, it emits a new node; note that the emit call takes column type first.
			/// </summary>
			protected override TdParameterDeclaration BuildImpl()
			{
				var origin = Origin;
				if (origin != null)
				{
					return origin.Copy(Option.New(parameterMode.Builder?.Build() ?? parameterMode.Value), Option.New(name.Builder?.Build() ?? name.Value), columnType.GetValue(), parameterAttributeBuilder?.Build() ?? parameterAttribute, CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.ParameterDeclaration(columnType.GetValue(), (parameterMode.Builder?.Build() ?? parameterMode.Value), (name.Builder?.Build() ?? name.Value), parameterAttributeBuilder?.Build() ?? parameterAttribute);
				}
				catch (ArgumentNullException e)
				{
					// A null required member surfaces from emit as ArgumentNullException and is
					// rethrown as the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
}
