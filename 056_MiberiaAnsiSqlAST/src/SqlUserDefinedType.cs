/*
 * Models a data type referenced by name as a compound node with a single SqlName child. It reports
 * SqlType.UserDefined as its value and the fixed text UserDefined from GetName(format).
 * GetTypeName and GetGrammarElement read the actual name, and GetName() hands out the name node
 * itself. Construction, copying, replacement, serialization and the Builder follow one pattern:
 * validate or carry the TypeName child, then emit the node through SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// User-defined data type
	/// </summary>
	/// <remarks>
	/// User-defined data type: Name
	/// </remarks>
	[Category("Data Type", true)]
	public class SqlUserDefinedType : SqlDataType, IDynamicGrammarElement, ISqlReferencedElement {
		#region Members

		public new const string NodeName = "UserDefinedType";

		public readonly SqlName TypeName;
		#endregion

		public override SqlType Value
		{
			get { return SqlType.UserDefined; }
		}

		/// <summary>
		/// Uses NameFormat.Name, whereas GetTypeName uses NameFormat.Fullname.
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
		{
			//The uppercase is used to simulate an insensitive comparison.
			return TypeName.GetName(NameFormat.Name).ToUpperInvariant();
		}


		/// <summary>
		/// Ignores format and returns the same text for every user-defined type; the actual name is
		/// available from GetTypeName.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			return "UserDefined";
		}

		public override string GetTypeName()
		{
			return TypeName.GetName(NameFormat.Fullname);
		}

		/// <summary>
		/// Returns the TypeName child itself, typed as ISqlName, unlike the overload that takes a
		/// format.
		/// </summary>
		public ISqlName GetName()
		{
			return TypeName;
		}

		#region Constructors

		/// <summary>
		/// MemberValidation throws ArgumentNullException naming TypeName when it is null. Otherwise
		/// it returns true, so the name passes through unchanged to the assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUserDefinedType(SqlName typeName)
			: this(MemberValidation(typeName) ? typeName : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName typeName)
		{
			string missingMember =
				typeName == null ? "TypeName" :
				null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "SqlUserDefinedType must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler overload assigns without validation; the Serializer uses it when rebuilding a
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUserDefinedType(SqlName typeName, int __filler)
			: base(0)
		{
			TypeName=typeName;
		}

		[ExcludeFromCodeCoverage]
		internal SqlUserDefinedType(SqlName typeName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(typeName) ? typeName : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlUserDefinedType(ref LocationInfo locationInfo, SqlName typeName)
			: base(ref locationInfo, false)
		{
			TypeName=typeName;
		}

		/// <summary>
		/// These error constructors leave TypeName null. isError is forwarded to the base, and the
		/// single-argument LocationInfo overload always passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUserDefinedType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlUserDefinedType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlUserDefinedType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlUserDefinedType(PlainAtom node)
			:base(node)
		{
		}
		#endregion Constructors

		#region Overridden properties

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.UserDefinedType; }
		}

		#endregion Overridden properties

		#region Internal structure manipulation API

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only slot, matching a SlotCount of 1; any other index throws.
			switch(index) {
				case 0:
					return slot.Fill(TypeName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		#endregion Internal structure manipulation API

		#region Factory

		static NodeFactory factory;
		#endregion

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlUserDefinedType, Builder> {
			protected override SqlUserDefinedType CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUserDefinedType(ref location);
			}

			protected override SqlUserDefinedType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUserDefinedType(text);
			}

			public override Builder CreateBuilder(SqlUserDefinedType node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Factory of factories
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlUserDefinedType, Builder> Factory {
			// The factory is created lazily on first read, then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#region Copy

		/// <summary>
		/// Passing null for typeName keeps the existing name. The copy is registered through
		/// TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUserDefinedType Copy(
			SqlName typeName = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateUserDefinedType(
				typeName ?? TypeName
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The name child is mapped through the replacer context before a new node is emitted.
			return SqlEmit.Instance.CreateUserDefinedType(
				ctx.Apply(TypeName)
			);
		}
		#endregion

		#region Serializer

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlUserDefinedType> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the single child, which CreateObject reads back from the same position.
			/// </summary>
			protected override void WriteChildren(SqlUserDefinedType node, SerializerContext ctx)
			{
				ctx.Write(node.TypeName);
			}

			protected override SqlUserDefinedType CreateObject(SerializerContext ctx)
			{
				return new SqlUserDefinedType((SqlName)ctx.Read(), 0);
			}
		}
		#endregion

		#region Unique key
		private const long uniqueKey = 639276723486568097L;
		#endregion Unique key

		#region Builder

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUserDefinedType> {
			/// <summary>
			/// Holds the pending TypeName, seeded from the origin node when one is given.
			/// </summary>
			Member<SqlName> typeName;

			/// <exclude/>
			public Builder(SqlUserDefinedType origin = null)
				: base((SqlUserDefinedType)origin)
			{
				if (origin != null) {
					typeName.Value = origin.TypeName;
				}
			}

			public override int TypeId {
				get { return SqlConstants.UserDefinedType; }
			}


			/// <summary>
			/// Gets or sets the TypeName value.
			/// </summary>
			/// <value>TypeName value.</value>
			/// <exception cref="ArgumentNullException">Value can't be null.</exception>
			public SqlName TypeName
			{
				get {
					return typeName.Value;
				}
				set {
					typeName.SetValue(value ?? throw new ArgumentNullException("value", "TypeName value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets the builder instance for the sub-tree rooted 
			/// at the TypeName child
			/// </summary>
			/// <param name="factory">Builder factory</param>
			/// <returns>
			/// same instance as builder
			/// </returns>
			public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref typeName);
			}

			/// <summary>
			/// Sets the builder for the sub-tree rooted 
			/// at the TypeName child.
			/// </summary>
			/// <param name="builder">Builder</param>
			public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				typeName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Retrieves a proxy object that provides dynamic access to the TypeName slot.
			/// </summary>
			/// <returns>Proxy object</returns>
			public MemberProxy<SqlName> GetTypeNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.typeName);
			}

			/// <summary>
			/// When there is an Origin, copies it with the builder's name. Otherwise emits a new
			/// node and converts a missing-name ArgumentNullException into the builder's
			/// missing-member exception.
			/// </summary>
			protected override SqlUserDefinedType BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
						typeName.GetValue(),
						CopyTrackerToken
					);
				} else {
					try {
						return SqlEmit.Instance.UserDefinedType(
							typeName.GetValue()
						);
					} catch (ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
