#nullable enable
namespace Miberia.GP.Sql.Ast
{
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;

	/// <summary>
	/// Represents an AST node of
	/// the COMMENT ON RESOURCE GROUP queue statement in the Greenplum grammar.
	/// </summary>
	public class GPCommentOnResource : GPCompound, ISqlCommentType
	{
		public readonly SqlKeyword Resource;

		public readonly GPGroupQueueKeyword Keyword;

		public readonly SqlName ObjectName;

		/// <summary>
		/// The name that is given to graph nodes of type <see cref="GPCommentOnResource"/>.
		/// </summary>
		/// <remarks>
		/// See also <seealso cref="INode.NodeName"/>.
		/// </remarks>
		public const string NodeName = "CommentOnResource";

		private static GPCommentOnResource.NodeFactory factory;

		/// <summary>
		/// Returns the kind of object being commented, made of the resource
		/// keyword followed by the group or queue keyword.
		/// </summary>
		public string GetCommentType()
		    => Resource.Text + " " + this.Keyword.Text;

		#region Construction

		/// <summary>
		/// The validation call runs inside the constructor chain so that null members throw before
		/// any base constructor runs; it always returns true, so resource is passed through
		/// unchanged.
		/// </summary>
		internal GPCommentOnResource(SqlKeyword resource,
					     GPGroupQueueKeyword keyword,
					     SqlName objectName)
		    : this(MemberValidation(resource, keyword, objectName) ? resource : null,
			   keyword, objectName, 0)
		{ }

		private static bool MemberValidation(SqlKeyword resource,
					  GPGroupQueueKeyword keyword,
					  SqlName objectName)
		{
			// Only the first null member is reported, checked in declaration order: Resource, then
			// Keyword, then ObjectName.
			var message = (resource == null ?    "Resource"
				    : keyword == null ?      "Keyword"
				    : objectName == null ?   "ObjectName" : null);
			if (message != null)
				throw new System.ArgumentNullException(message,
					"GPCommentOnResource must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the validating internal one,
		/// so callers that already hold checked members, like the serializer, skip validation.
		/// </summary>
		protected GPCommentOnResource(SqlKeyword resource,
					      GPGroupQueueKeyword keyword,
					      SqlName objectName, int __filler)
		    : base(0)
		{
			Resource = resource;
			Keyword = keyword;
			ObjectName = objectName;
		}

		internal GPCommentOnResource(SqlKeyword resource,
					     GPGroupQueueKeyword keyword,
					     SqlName objectName,
					     ref LocationInfo locationInfo)
		    : this(ref locationInfo,
			   MemberValidation(resource, keyword, objectName) ? resource : null,
			   keyword, objectName)
		{ }

		protected GPCommentOnResource(ref LocationInfo locationInfo,
					      SqlKeyword resource,
					      GPGroupQueueKeyword keyword, SqlName objectName)
		    : base(ref locationInfo, false)
		{
			Resource = resource;
			Keyword = keyword;
			ObjectName = objectName;
		}

		protected GPCommentOnResource(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{ }

		protected internal GPCommentOnResource(Sequence<PlainAtom> text)
		    : base(text)
		{ }

		protected internal GPCommentOnResource(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{ }

		protected GPCommentOnResource(PlainAtom node)
		    : base(node)
		{ }
		
		#endregion

		/// <summary>
		/// This constant must match the builder's TypeId so nodes and builders report the same
		/// type.
		/// </summary>
		protected override int AstType => GPConstants.CommentOnResource;

		/// <summary>
		/// Slot indexes follow the order of the Resource, Keyword and ObjectName fields; SlotCount
		/// must stay at 3 to match, and any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Resource);
				case 1: return slot.Fill(Keyword);
				case 2: return slot.Fill(ObjectName);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 3;

		/// <summary>
		/// Returns a factory of type <see cref="Factory&lt;TNode,
		/// TBuilder&gt;"/>, that can create <see cref="GPCommentOnResource"/>
		/// nodes with type parameters
		/// <see cref="GPCommentOnResource"/> and
		/// <see cref="GPCommentOnResource.Builder"/>.
		/// </summary>
		/// <remarks>
		/// The returned factory is unique, in the sense that it always
		/// returns the same object reference when accessed.
		/// </remarks>
		public new static Factory<GPCommentOnResource, GPCommentOnResource.Builder>
		Factory => factory
			?? (factory = new GPCommentOnResource.NodeFactory());


		/// <summary>
		/// Returns a copy of this node, except for the child nodes
		/// specified in the parameters (which should not be given in general).
		/// </summary>
		public GPCommentOnResource Copy(GPGroupQueueKeyword keyword = null, SqlName objectName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Resource cannot be overridden here and is always taken from this node; a null
			// argument means "keep the current child", so a child cannot be cleared through Copy.
			var node = GPEmit.Instance.CreateCommentOnResource(Resource, keyword ?? this.Keyword, objectName ?? ObjectName);
			// The new node is registered with the copy tracker so the copy can be related back to
			// this node.
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		

		/// <summary>
		/// Every child, Resource included, goes through the replacer context, and the result is
		/// always a new node built from the replaced children.
		/// </summary>
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateCommentOnResource(
				ctx.Apply(Resource),
				ctx.Apply(this.Keyword),
				ctx.Apply(ObjectName)
			);
		}

		#region Factory

		private class NodeFactory : Zenletia.Common.AST.Factory<GPCommentOnResource, GPCommentOnResource.Builder>
		{
			protected override GPCommentOnResource CreateErrorNode(ref LocationInfo location) 
			    => new GPCommentOnResource(ref location);

			protected override GPCommentOnResource CreateErrorNode(Sequence<PlainAtom> text) 
			    => new GPCommentOnResource(text);

			public override GPCommentOnResource.Builder CreateBuilder(GPCommentOnResource node) 
			    => new GPCommentOnResource.Builder(node);

		}

		#endregion

		#region Serialization

		#pragma warning disable 1591 // Ignore missing XML comment warnings

		/// <summary>
		/// The serializer is exported through MEF as a serializer delegate, so it is found by
		/// composition and not by a direct reference.
		/// </summary>
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPCommentOnResource>
		{
			public override long Key
			    => uniqueKey;

			/// <summary>
			/// Children are written in the same order CreateObject reads them back; changing one
			/// side without the other corrupts deserialization.
			/// </summary>
			protected override void WriteChildren(GPCommentOnResource node, 
					 Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Resource);
				ctx.Write(node.Keyword);
				ctx.Write(node.ObjectName);
			}

			protected override GPCommentOnResource CreateObject(
					    Zenletia.Common.Serialization.SerializerContext ctx)
			    => new GPCommentOnResource((SqlKeyword)ctx.Read(),(GPGroupQueueKeyword)ctx.Read(),(SqlName)ctx.Read(), 0);
		}

		/// <summary>
		/// This key identifies the node type in serialized data, so changing it makes previously
		/// serialized nodes unreadable.
		/// </summary>
		private const long uniqueKey = 639276723827869331L;

		#endregion

		#region Builder

		/// <summary>
		/// Provides a mutable builder for the <see cref="GPCommentOnResource"/> node type.
		/// </summary>
		public class Builder : CompoundBuilder<GPCommentOnResource>
		{
			private GPGroupQueueKeyword keyword;

			private Member<SqlName> objectName;

			public Builder(GPCommentOnResource origin = null)
				: base(origin) 
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
					objectName.Value = origin.ObjectName;
				}
			}

			/// <see cref="INode.TypeId"/>
			public override int TypeId => GPConstants.CommentOnResource;

			public GPGroupQueueKeyword Keyword 
			{
				get => keyword;
				set
				{
					// A null Keyword is rejected only when there is no origin; with an origin,
					// null falls back to the origin's keyword in Copy.
					if (Origin == null && value == null)
						throw new System.ArgumentNullException(
							nameof(value), "Keyword value can't be null.");
					
					keyword = value;
					SetModified();
				}
			}

			public SqlName ObjectName 
			{
				get => objectName.Value;
				set => objectName.SetValue(value ?? throw new System.ArgumentNullException(
							nameof(value), "ObjectName value can't be null."), this);
			}

			/// <summary>
			/// A <see cref="BaseBuilder"/> for the property <see cref="ObjectName"/>
			/// using a provided factory.
			/// </summary><remarks>
			/// If the property <see cref="ObjectName"/> was set to a node,
			/// then that node is used as the origin of the returned builder. This means
			/// that this method will reuse the existing node in the builder instead of
			/// creating a new one.
			/// </remarks>
			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref objectName);
			}
			
			/// <summary>
			/// Sets an <see cref="AstBuilder"/> for the property <see cref="ObjectName"/>.
			/// </summary>
			/// <remarks><para>
			/// The <see cref="Build()"/> method of the given builder will be called when
			/// building the current object.
			/// </para><para>
			/// While setting the builder, the corresponding node property will be set to
			/// null, so <see cref="ObjectName"/> becomes inaccesible.
			/// </para><para>
			/// If the provided builder comes from a node (its <see cref="Origin"/> is not
			/// null), then any call <see cref="AstBuilder.SetModified"/> will make this node
			/// builder to be <see cref="BaseBuilder.Modified"/>. In such, upon building,
			/// a new instance of the node <see cref="Origin"/> will be created and built
			/// instead of returning it directly.
			/// </para></remarks>
			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				objectName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy to the member <see cref="ObjectName"/>
			/// of this <see cref="BaseBuilder"/>.
			/// </summary>
			/// <remarks><para>
			/// The proxy represents an abstract slot in which the value can be
			/// be set as either a node or as a builder.
			/// </para><para>
			/// When using an builder, the <see cref="Build()"/> method will be called
			/// when building the current object.
			/// </para></remarks>
			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				return CreateMemberProxy<GPCommentOnResource.Builder, SqlName>(this,
					new MemberAccessor<SqlName, GPCommentOnResource.Builder>(
						static builder => ref builder.objectName));
			}

			protected override GPCommentOnResource BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin the builder copies it, passing the edited keyword and object
					// name; Resource always comes from the origin and cannot be set through this
					// builder.
					return Origin.Copy(keyword, objectName.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, Resource is not supplied here and Keyword may never have
					// been set; a resulting ArgumentNullException is turned into a missing-member
					// error.
					return GPEmit.Instance.CommentOnResource(
						keyword, objectName.GetValue(), Comments
					);
				}
				catch (System.ArgumentNullException mne)
				{
					throw GetMissingMemberException(mne);
				}
			}
		}

		#endregion

		#pragma warning restore
	}
}
#nullable restore
