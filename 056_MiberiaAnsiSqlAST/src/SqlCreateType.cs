/*
 * Represents a CREATE TYPE statement as an immutable syntax-tree node with three children: a
 * required start part, a required name and an optional body. Nodes come from the validating
 * internal constructors, from the lazily created factory as error nodes, from the serializer, or
 * from the nested Builder. The builder either copies an origin node through Copy or emits a new
 * node. GetSlot, Replace, the serializer and the builder all walk the children in the order
 * TypeStart, TypeName, CreateTypeBody, so adding or reordering a child means changing each of
 * them.
 */
namespace Miberia.AnsiSql.AST
{
	using System;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.Assessment.AssessmentMode.Attributes;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	[Category("DDL", true, false)]
	[GrammarElement("CREATE TYPE", true, false)]
	[ExcludeFromCodeCoverage]
	public class SqlCreateType : SqlDataDefinitionLanguage, ISqlTopLevelObject, ISqlTopLevelStatement
	{
		public string CodeUnitCategory => "TYPE";

		public ISqlName GetName() => this.TypeName;

		public ElementKind GetElementKind() => ElementKind.CreateType;

		/// <summary>
		/// Non-null on nodes built through the validating constructors; error-node constructors
		/// assign no children, so these stay null there.
		/// </summary>
		public readonly SqlCreateTypeStart TypeStart;
		public readonly SqlName TypeName;
		/// <summary>
		/// May be empty, and no constructor checks it.
		/// </summary>
		public readonly Option<SqlCreateTypeBaseBody> CreateTypeBody;
		public const string NodeName = "CreateType";

		/// <summary>
		/// MemberValidation runs inside the initializer, so it throws before any field is set. The
		/// trailing 0 selects the overload that assigns fields without checking.
		/// </summary>
		internal SqlCreateType(
			SqlCreateTypeStart typeStart,
			SqlName typeName,
			Option<SqlCreateTypeBaseBody> createTypeBody)

			: this(MemberValidation(typeStart, typeName) ? typeStart : null,
			   typeName,
			   createTypeBody,
			   0)
		{
		}

		/// <summary>
		/// Returns true only so it can sit in a conditional expression inside a constructor
		/// initializer. It checks TypeStart first, so when both are null the exception names
		/// TypeStart.
		/// </summary>
		private static bool MemberValidation(
			SqlCreateTypeStart typeStart,
			SqlName typeName)
		{
			string paramName = typeStart == null ? "TypeStart" : typeName == null ? "TypeName" : null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "SqlCreateType must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int only tells this overload apart from the validating one. The serializer
		/// calls it directly, so deserialized nodes skip the null checks.
		/// </summary>
		protected SqlCreateType(
			SqlCreateTypeStart typeStart,
			SqlName typeName,
			Option<SqlCreateTypeBaseBody> createTypeBody,
			int __filler)
			: base(0)
		{
			this.TypeStart = typeStart;
			this.TypeName = typeName;
			this.CreateTypeBody = createTypeBody;
		}

		/// <summary>
		/// Same check as the first constructor, but it keeps source location and passes isError
		/// false.
		/// </summary>
		internal SqlCreateType(
			SqlCreateTypeStart typeStart,
			SqlName typeName,
			Option<SqlCreateTypeBaseBody> createTypeBody,
			ref LocationInfo locationInfo)

			: this(ref locationInfo,
			   MemberValidation(typeStart, typeName) ? typeStart : null,
			   typeName,
			   createTypeBody)
		{
		}

		protected SqlCreateType(
			ref LocationInfo locationInfo,
			SqlCreateTypeStart typeStart,
			SqlName typeName,
			Option<SqlCreateTypeBaseBody> createTypeBody)

			: base(ref locationInfo, false)
		{
			this.TypeStart = typeStart;
			this.TypeName = typeName;
			this.CreateTypeBody = createTypeBody;
		}

		protected SqlCreateType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal SqlCreateType(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// The single-argument location overload marks the node as an error; NodeFactory uses it to
		/// build error nodes.
		/// </summary>
		protected internal SqlCreateType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SqlCreateType(PlainAtom node) : base(node) { }
		protected override int AstType { get { return SqlConstants.CreateType; } }

		/// <summary>
		/// Index 0 is TypeStart, 1 is TypeName and 2 is the body, which fills the slot through its
		/// Option. This must agree with SlotCount; index 3 or above throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{

				case 0:
					return slot.Fill(this.TypeStart);
				case 1:
					return slot.Fill(this.TypeName);
				case 2:
					return this.CreateTypeBody.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 3; } }

		private static Factory<SqlCreateType, Builder> factory;

		public static Factory<SqlCreateType, Builder> Factory
		{
			// Created on first read and then reused for the life of the process.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null node argument keeps the current child. createTypeBody is a nullable Option, so
		/// null keeps the body while a supplied Option replaces it. For example, Copy(typeName: n)
		/// keeps this TypeStart and CreateTypeBody and uses n as the name.
		/// </summary>
		public SqlCreateType Copy(
			SqlCreateTypeStart typeStart = null,
			SqlName typeName = null,
			Option<SqlCreateTypeBaseBody >? createTypeBody = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var ret = SqlEmit.Instance.CreateCreateType(
				typeStart ?? this.TypeStart,
				typeName ?? this.TypeName,
				createTypeBody.HasValue ? createTypeBody.Value : this.CreateTypeBody);

			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		/// <summary>
		/// Runs the replacer over each child in slot order and emits a new node from the results.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateCreateType(
				ctx.Apply(this.TypeStart),
				ctx.Apply(this.TypeName),
				ctx.Apply(this.CreateTypeBody));
		}

		private class NodeFactory : Factory<SqlCreateType, Builder>
		{
			protected override SqlCreateType CreateErrorNode(ref LocationInfo location)
			{
				return new SqlCreateType(ref location);
			}

			protected override SqlCreateType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlCreateType(text);
			}

			public override Builder CreateBuilder(SqlCreateType node)
			{
				return new Builder(node);
			}
		}

		[ Export( typeof (ISerializerDelegate) ) ]
		internal class Serializer : CompoundSerializer< SqlCreateType >
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(
				SqlCreateType node,
				SerializerContext ctx)
			{
				// Writes must follow the same order as the Reads in CreateObject.
				ctx.Write( node.TypeStart );
				ctx.Write( node.TypeName );
				node.CreateTypeBody.Serialize( ctx );
			}

			protected override SqlCreateType CreateObject(
				SerializerContext ctx)
			{
				return new SqlCreateType( (SqlCreateTypeStart)ctx.Read(),
				(SqlName)ctx.Read(),
				Option<SqlCreateTypeBaseBody>.Read( ctx ),
			 	  0);
			}
		}

		/// <summary>
		/// Identifies this serializer through Key.
		/// </summary>
		private const long uniqueKey = 639276723485426537L;

		public class Builder : CompoundBuilder<SqlCreateType>
		{
			/// <summary>
			/// Copies the origin's children into the members. The body is copied only when present,
			/// so an empty body leaves its member unset.
			/// </summary>
			public Builder(SqlCreateType origin = null) : base(origin)
			{
			if (origin != null)
			{
				this.typeStart.Value = origin.TypeStart;
				this.typeName.Value = origin.TypeName;
				if (origin.CreateTypeBody.HasValue)
				{
				this.createTypeBody.Value = origin.CreateTypeBody.Value;
				}
			}
			}

			public override int TypeId { get {return SqlConstants.CreateType;} }
			private Member<SqlCreateTypeStart> typeStart;
			public SqlCreateTypeStart TypeStart
			{
				get { return typeStart.Value; }
				// Null is rejected here as in the constructors. The CreateTypeBody setter below
				// accepts null.
				set { typeStart.SetValue(value ?? throw new ArgumentNullException("value", "TypeStart value can't be null."), this); }
			}

			/// <summary>
			/// Builds or reuses a sub-builder for the child through the given factory. Only
			/// TypeStart also has a parameterless overload, which uses SqlCreateTypeStart.Factory.
			/// </summary>
			public TBuilder GetTypeStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlCreateTypeStart
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref typeStart);
			}

			public SqlCreateTypeStart.Builder GetTypeStartBuilder()
			{
				return this.GetTypeStartBuilder(SqlCreateTypeStart.Factory);
			}

			public void SetTypeStartBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlCreateTypeStart
			{
				typeStart.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCreateTypeStart> GetTypeStartSlot()
			{
				// The lambda is static and returns the field by ref, so the proxy reaches the
				// builder's member without capturing it.
				return CreateMemberProxy(this, static builder => ref builder.typeStart);
			}

			private Member<SqlName> typeName;
			public SqlName TypeName
			{
				get { return typeName.Value; }
				set { typeName.SetValue(value ?? throw new ArgumentNullException("value", "TypeName value can't be null."), this); }
			}

			public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref typeName);
			}

			public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				typeName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetTypeNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.typeName);
			}

			private Member<SqlCreateTypeBaseBody> createTypeBody;
			public SqlCreateTypeBaseBody CreateTypeBody
			{
				get { return createTypeBody.Value; }
				set { createTypeBody.SetValue(value, this); }
			}

			public TBuilder GetCreateTypeBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlCreateTypeBaseBody
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref createTypeBody);
			}

			public void SetCreateTypeBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlCreateTypeBaseBody
			{
				createTypeBody.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCreateTypeBaseBody> GetCreateTypeBodySlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.createTypeBody);
			}

			protected override SqlCreateType BuildImpl()
			{
				// With an origin, members whose GetValue is null fall back to the origin's
				// children through Copy's null rules. The body prefers the sub-builder's output
				// over the stored value and is wrapped in Option.New, so Copy receives it as a
				// supplied value.
				if(Origin != null)
					return Origin.Copy(
						typeStart.GetValue(),
						typeName.GetValue(),
						Option.New(this.createTypeBody.Builder?.Build() ?? this.createTypeBody.Value),
						CopyTrackerToken);

				// Without an origin, an ArgumentNullException raised while emitting is rethrown
				// through GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.CreateType(
						typeStart.GetValue(),
						typeName.GetValue(),
						this.createTypeBody.Builder?.Build() ?? this.createTypeBody.Value);
				}

				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Abstract base for CREATE TYPE bodies that adds only constructors. The single-argument
	/// location overload marks the node as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public abstract class SqlCreateTypeBaseBody : SqlCompound
	{
		public const string NodeName = "CreateTypeBaseBody";

		protected SqlCreateTypeBaseBody(int __filler) : base(0) { }
		protected SqlCreateTypeBaseBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		protected SqlCreateTypeBaseBody(Sequence<PlainAtom> text) : base(text) { }
		protected SqlCreateTypeBaseBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SqlCreateTypeBaseBody(PlainAtom node) : base(node) { }
	}

	/// <summary>
	/// Abstract base for CREATE TYPE options with the same constructor set as the body base.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public abstract class SqlCreateTypeBaseOption : SqlCompound
	{
		public const string NodeName = "CreateTypeBaseOption";

		protected SqlCreateTypeBaseOption(int __filler) : base(0) { }
		protected SqlCreateTypeBaseOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		protected SqlCreateTypeBaseOption(Sequence<PlainAtom> text) : base(text) { }
		protected SqlCreateTypeBaseOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SqlCreateTypeBaseOption(PlainAtom node) : base(node) { }
	}
}
