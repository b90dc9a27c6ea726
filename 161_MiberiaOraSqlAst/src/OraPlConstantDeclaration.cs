/*
 * Holds a constant declaration as a syntax-tree node with four children: the constant's name, the
 * CONSTANT keyword, its data type and its default-value assignment. The internal constructors
 * reject any null child before storing. The protected constructors, used by the serializer and the
 * error paths, store whatever they receive. GetSlot and SlotCount expose the children by index in
 * field order, and the serializer writes and reads them in that same order. Copy, Replace and the
 * nested Builder never change a node; each produces a new one through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Miberia.AnsiSql.AST;
	using Miberia.Assessment.AssessmentMode.Attributes;
	using SnowFlake.Common.Script.Ast;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	/// <summary>
	/// Besides being a statement, the node is a declaration item, a top-level statement and a named
	/// code unit. GetName, GetElementKind and CodeUnitCategory report the constant's name, its kind
	/// and the category string.
	/// </summary>
	[Category("Statement", true, false)]
	[GrammarElement("CONSTANT DECLARATION", true, false)]
	public class OraPlConstantDeclaration : SqlCompound, ISqlDeclarationItem, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, IOraAst, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
	{
		#region Fields

		/// <summary>
		/// The children in slot order 0 to 3 are readonly and set only in constructors, so changing
		/// a child means building a new node.
		/// </summary>
		public readonly SqlName ConstantName;
		public readonly OraKeyword Constant;
		public readonly SqlTypeAttribute DataType;
		public readonly OraPlDefaultExprAssign ExpressionDefault;

		public const string NodeName = "PlConstantDeclaration";

		/// <summary>
		/// Copied from the language services in the static constructor and read by every instance
		/// constructor.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type to the serialization layer.
		/// </summary>
		private const long uniqueKey = 639276723780338253L;

		#endregion

		static OraPlConstantDeclaration()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		public string CodeUnitCategory
		{
			get { return "CONSTANT"; }
		}

		public ElementKind GetElementKind()
		{
			return ElementKind.ConstantDeclare;
		}

		public ISqlName GetName()
		{
			return ConstantName;
		}

		#region Constructors

		/// <summary>
		/// MemberValidation either throws ArgumentNullException or returns true, so the conditional
		/// forwards constantName. The trailing 0 selects the constructor that only stores values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlConstantDeclaration(SqlName constantName, OraKeyword constant, SqlTypeAttribute dataType, OraPlDefaultExprAssign expressionDefault)
			: this(MemberValidation(constantName, constant, dataType, expressionDefault) ? constantName : null, constant, dataType, expressionDefault, 0)
		{
		}

		/// <summary>
		/// Stores the children without checking them. The serializer's CreateObject uses this
		/// overload, so deserialized nodes skip the null checks. The int argument only separates
		/// this signature from the validating internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlConstantDeclaration(SqlName constantName, OraKeyword constant, SqlTypeAttribute dataType, OraPlDefaultExprAssign expressionDefault, int __filler)
			: base(0)
		{
			_ = InitToken;
			ConstantName = constantName;
			Constant = constant;
			DataType = dataType;
			ExpressionDefault = expressionDefault;
		}

		/// <summary>
		/// Validates like the first constructor but also records the source location; the base
		/// receives false, so the node is not flagged as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlConstantDeclaration(SqlName constantName, OraKeyword constant, SqlTypeAttribute dataType, OraPlDefaultExprAssign expressionDefault, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(constantName, constant, dataType, expressionDefault) ? constantName : null, constant, dataType, expressionDefault)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlConstantDeclaration(ref LocationInfo locationInfo, SqlName constantName, OraKeyword constant, SqlTypeAttribute dataType, OraPlDefaultExprAssign expressionDefault)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			ConstantName = constantName;
			Constant = constant;
			DataType = dataType;
			ExpressionDefault = expressionDefault;
		}

		/// <summary>
		/// Creates a node at a location with no children, passing the caller's isError flag through
		/// to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlConstantDeclaration(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Creates an error node from raw text atoms for NodeFactory; all four child fields stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlConstantDeclaration(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// This location-only overload always flags the node as an error. NodeFactory uses it for
		/// location-based error nodes, and the children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlConstantDeclaration(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraPlConstantDeclaration(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#endregion

		/// <summary>
		/// Checks the children in the order ConstantName, Constant, DataType, ExpressionDefault and
		/// names only the first null one. For example, a null Constant together with a null
		/// DataType gives ParamName "Constant".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName constantName, OraKeyword constant, SqlTypeAttribute dataType, OraPlDefaultExprAssign expressionDefault)
		{
			string missingMember = constantName is null ? "ConstantName"
				: constant is null ? "Constant"
				: dataType is null ? "DataType"
				: expressionDefault is null ? "ExpressionDefault"
				: null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "OraPlConstantDeclaration must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.PlConstantDeclaration; }
		}

		/// <summary>
		/// Maps an index to a child in the same order as the fields and the serializer. Indices 0
		/// to 3 match SlotCount, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(ConstantName);
				case 1:
					return slot.Fill(Constant);
				case 2:
					return slot.Fill(DataType);
				case 3:
					return slot.Fill(ExpressionDefault);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		/// <summary>
		/// Created on first access and reused afterwards; it makes error nodes and builders for
		/// this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlConstantDeclaration, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps this node's current child, so Copy cannot clear a child, and the
		/// Constant keyword always comes from this node. For example, Copy(dataType: t) keeps this
		/// name, keyword and default and uses t as the type. TrackCopy then links the copy to this
		/// node through the tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlConstantDeclaration Copy(SqlName constantName = null, SqlTypeAttribute dataType = null, OraPlDefaultExprAssign expressionDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlConstantDeclaration copy = OraEmit.Instance.CreatePlConstantDeclaration(constantName ?? ConstantName, Constant, dataType ?? DataType, expressionDefault ?? ExpressionDefault);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Runs every child, the keyword included, through the replacer context and rebuilds the
		/// node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlConstantDeclaration(ctx.Apply<SqlName>(ConstantName), ctx.Apply<OraKeyword>(Constant), ctx.Apply<SqlTypeAttribute>(DataType), ctx.Apply<OraPlDefaultExprAssign>(ExpressionDefault));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		#region Nested types

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlConstantDeclaration, Builder>
		{
			protected override OraPlConstantDeclaration CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlConstantDeclaration(ref location);
			}

			protected override OraPlConstantDeclaration CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlConstantDeclaration(text);
			}

			public override Builder CreateBuilder(OraPlConstantDeclaration node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as a serializer delegate and selected by Key. WriteChildren and
		/// CreateObject must keep the same child order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPlConstantDeclaration>
		{
			#region CompoundSerializer overridden methods

			public override long Key
			{
				get { return uniqueKey; }
			}

			#endregion

			protected override void WriteChildren(OraPlConstantDeclaration node, SerializerContext ctx)
			{
				ctx.Write(node.ConstantName);
				ctx.Write(node.Constant);
				ctx.Write(node.DataType);
				ctx.Write(node.ExpressionDefault);
			}

			/// <summary>
			/// Reads the four children in the order WriteChildren wrote them. It uses the
			/// unvalidated constructor, so null children in the stream are not rejected here.
			/// </summary>
			protected override OraPlConstantDeclaration CreateObject(SerializerContext ctx)
			{
				return new OraPlConstantDeclaration(
					(global::Miberia.AnsiSql.AST.SqlName)ctx.Read(),
					(global::Miberia.Ora.Sql.Ast.OraKeyword)ctx.Read(),
					(global::Miberia.AnsiSql.AST.SqlTypeAttribute)ctx.Read(),
					(global::Miberia.Ora.Sql.Ast.OraPlDefaultExprAssign)ctx.Read(),
					0);
			}
		}

		/// <summary>
		/// Holds editable name, type and default members but none for the keyword. BuildImpl takes
		/// the keyword from the origin when copying and does not pass it when building from
		/// scratch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlConstantDeclaration>
		{
			private BaseBuilder.Member<SqlName> constantName;
			private BaseBuilder.Member<SqlTypeAttribute> dataType;
			private BaseBuilder.Member<OraPlDefaultExprAssign> expressionDefault;

			/// <summary>
			/// Starting from an existing node, it seeds each member with that node's child, so
			/// members left unchanged carry over.
			/// </summary>
			public Builder(OraPlConstantDeclaration origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					constantName.Value = origin.ConstantName;
					dataType.Value = origin.DataType;
					expressionDefault.Value = origin.ExpressionDefault;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.PlConstantDeclaration; }
			}

			/// <summary>
			/// Each editable member offers a direct value, a nested builder through
			/// Get/Set...Builder, and a slot proxy. The setter rejects null, and DataType and
			/// ExpressionDefault repeat this pattern.
			/// </summary>
			public SqlName ConstantName
			{
				get { return constantName.Value; }
				set { constantName.SetValue(value ?? throw new System.ArgumentNullException("value", "ConstantName value can't be null."), this); }
			}

			public TBuilder GetConstantNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref constantName);
			}

			public void SetConstantNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				constantName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetConstantNameSlot()
			{
				// The lambda returns the field by reference, so edits made through the proxy act
				// on this builder's own member.
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.constantName);
			}

			public SqlTypeAttribute DataType
			{
				get { return dataType.Value; }
				set { dataType.SetValue(value ?? throw new System.ArgumentNullException("value", "DataType value can't be null."), this); }
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTypeAttribute
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTypeAttribute, TNode, TBuilder>(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlTypeAttribute
			{
				dataType.SetBuilder((IAstBuilder<SqlTypeAttribute>)builder, this);
			}

			public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlTypeAttribute>(this, builder => ref builder.dataType);
			}

			public OraPlDefaultExprAssign ExpressionDefault
			{
				get { return expressionDefault.Value; }
				set { expressionDefault.SetValue(value ?? throw new System.ArgumentNullException("value", "ExpressionDefault value can't be null."), this); }
			}

			public TBuilder GetExpressionDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPlDefaultExprAssign
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPlDefaultExprAssign, TNode, TBuilder>(factory, ref expressionDefault);
			}

			public void SetExpressionDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPlDefaultExprAssign
			{
				expressionDefault.SetBuilder((IAstBuilder<OraPlDefaultExprAssign>)builder, this);
			}

			public MemberProxy<OraPlDefaultExprAssign> GetExpressionDefaultSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, OraPlDefaultExprAssign>(this, builder => ref builder.expressionDefault);
			}

			/// <summary>
			/// With an origin, the member values go to Copy, where a null value keeps the origin's
			/// child. Without one, OraEmit builds the node, and any ArgumentNullException from a
			/// missing member becomes the builder's missing-member exception.
			/// </summary>
			protected override OraPlConstantDeclaration BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(constantName.GetValue(), dataType.GetValue(), expressionDefault.GetValue(), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.PlConstantDeclaration(constantName.GetValue(), dataType.GetValue(), expressionDefault.GetValue(), Comments);
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}

		#endregion
	}
}
