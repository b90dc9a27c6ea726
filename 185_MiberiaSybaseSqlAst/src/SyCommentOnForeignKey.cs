/*
 * Represents a Sybase SQL comment target as an immutable syntax-tree node with three children: two
 * keywords and an object name. Nodes come from three kinds of constructor: validating internal
 * ones that reject null members, unvalidated protected ones used when deserializing, and error
 * ones that leave every member null. GetSlot, Replace and the Serializer all visit the children in
 * the same order, Foreign, Key, ObjectName, and that order has to stay the same in all three. The
 * nested Builder lets only ObjectName be changed; the two keywords come from the origin node or
 * from SyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
	public class SyCommentOnForeignKey : SyCompound, ISqlCommentType
	{
		public readonly SqlKeyword Foreign;
		public readonly SqlKeyword Key;
		public readonly SqlName ObjectName;
		public new const string NodeName = "CommentOnForeignKey";

		/// <summary>
		/// Joins the text of the two keywords with one space; for keyword texts FOREIGN and KEY the
		/// result is "FOREIGN KEY". Both keywords must be set, so this suits nodes built from real
		/// members.
		/// </summary>
		public string GetCommentType()
		{
			return Foreign.Text + " " + Key.Text;
		}
		#region Constructors
		/// <summary>
		/// MemberValidation runs inside the initializer argument, so a null member throws before
		/// any field is assigned. Because it either returns true or throws, the conditional always
		/// passes foreign through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCommentOnForeignKey(SqlKeyword foreign, SqlKeyword key, SqlName objectName)
			: this((MemberValidation(foreign, key, objectName)? foreign : null), key, objectName, 0)
		{ }
		/// <summary>
		/// Names only the first null member, checked in declaration order, so with Key and
		/// ObjectName both null the exception names "Key".
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword foreign, SqlKeyword key, SqlName objectName)
		{
			string name =
			 (foreign == null) ? "Foreign" :
			 (key == null) ? "Key" :
			 (objectName == null) ? "ObjectName" :
             null;
			if (name != null)
				throw new ArgumentNullException(name, "SyCommentOnForeignKey must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this unvalidated overload from the internal one
		/// with the same member types; the Serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyCommentOnForeignKey(SqlKeyword foreign, SqlKeyword key, SqlName objectName, int _)
			: base(0)
		{
			Foreign = foreign;
			Key = key;
			ObjectName = objectName;
		}
		/// <summary>
		/// Runs the same validation as the first constructor, but also records the source location
		/// and marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCommentOnForeignKey(SqlKeyword foreign, SqlKeyword key, SqlName objectName, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(foreign, key, objectName)? foreign : null), key, objectName)
		{ }
		[ExcludeFromCodeCoverage]
		protected SyCommentOnForeignKey(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key, SqlName objectName)
			: base(ref locationInfo, false)
		{
			Foreign = foreign;
			Key = key;
			ObjectName = objectName;
		}


		/// <summary>
		/// Error-node constructor; all three members keep their default null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyCommentOnForeignKey(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SyCommentOnForeignKey(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal SyCommentOnForeignKey(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{}


		[ExcludeFromCodeCoverage]
		protected SyCommentOnForeignKey(PlainAtom node) : base(node)
		{}

		#endregion

		#region IAst Members

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SyConstants.CommentOnForeignKey; } }

		/// <summary>
		/// Maps slot index to child: 0 Foreign, 1 Key, 2 ObjectName. Any other index throws, so
		/// SlotCount has to stay 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		 switch (index)
		 {
			case 0: return slot.Fill(Foreign);
			case 1: return slot.Fill(Key);
			case 2: return slot.Fill(ObjectName);
			default: throw new ArgumentException("Index out of bounds");
		 }
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
		 get { return 3; }
		}
		#endregion
		#region Factory
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SyCommentOnForeignKey, SyCommentOnForeignKey.Builder>
		{
			protected override SyCommentOnForeignKey CreateErrorNode(ref LocationInfo location)
			{
				return new SyCommentOnForeignKey(ref location);
			}
			protected override SyCommentOnForeignKey CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyCommentOnForeignKey(text);
			}
			public override SyCommentOnForeignKey.Builder CreateBuilder(SyCommentOnForeignKey node)
			{
				return new SyCommentOnForeignKey.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		public new static Factory<SyCommentOnForeignKey, Builder> Factory
		{
			// Created on first access and cached in the static field declared below.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Only ObjectName can be replaced; a null argument keeps the current name, and both
		/// keywords are reused. The new node is handed to TrackCopy along with the optional token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCommentOnForeignKey Copy(SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SyCommentOnForeignKey ret = SyEmit.Instance.CreateCommentOnForeignKey(Foreign, Key, objectName ?? ObjectName);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		static NodeFactory factory;
		#endregion
		#region Write Members
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from the replacer's result for each child, in slot order.
			return SyEmit.Instance.CreateCommentOnForeignKey(
					ctx.Apply(Foreign), 
					ctx.Apply(Key), 
					ctx.Apply(ObjectName));
		}
		#endregion
		#region Serializer
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal new class Serializer : Compound.CompoundSerializer<SyCommentOnForeignKey>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(SyCommentOnForeignKey node, SerializerContext ctx)
			{
				ctx.Write(node.Foreign);
				ctx.Write(node.Key);
				ctx.Write(node.ObjectName);
			}
			protected override SyCommentOnForeignKey CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads arrive as Foreign, Key,
				// ObjectName; the int overload skips null validation.
				return new SyCommentOnForeignKey((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Identifies this node type to the serializer through Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723919725683L;
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<SyCommentOnForeignKey>
		{
			/// <summary>
			/// Seeds only the name from the origin; the builder never holds the keywords.
			/// </summary>
			public Builder(SyCommentOnForeignKey origin = null) : base(origin) {
				if (origin != null) {
					objectName.Value = origin.ObjectName;
				}
			}
		
			public override int TypeId { get { return SyConstants.CommentOnForeignKey; } }
		
			#region Properties
			public SqlName ObjectName
			{
				get { return objectName.Value; }
				// Rejects null when the value is assigned, not when the node is built.
				set { objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ObjectName value can't be null."), this); }
			}
			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
						where TNode : SqlName
						where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref objectName);
			}

			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
			 where TNode : SqlName
			{
				objectName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				return CreateMemberProxy(this,
						obj => ref obj.objectName
						);
			}
			#endregion

			/// <summary>
			/// With an origin, copies it using the current name and the copy-tracker token.
			/// Otherwise it builds a fresh node from the name and Comments, and an
			/// ArgumentNullException, such as one from an unset name, is rethrown as the exception
			/// from GetMissingMemberException.
			/// </summary>
			protected override SyCommentOnForeignKey BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(objectName.GetValue(), CopyTrackerToken);
				else
				{
					try
					{
						return SyEmit.Instance.CommentOnForeignKey(objectName.GetValue(), Comments);
					}
					catch(ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}

			private BaseBuilder.Member<SqlName> objectName;
		}
		#endregion
	}
}
