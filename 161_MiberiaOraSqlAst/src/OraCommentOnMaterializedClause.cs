using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Class OraCommentOnMaterializedClause
    /// ORACLE SPECIFIC
    /// </summary>
	[ExcludeFromCodeCoverage]
   public class OraCommentOnMaterializedClause : OraCommentOnBaseClause
    {
		public const string NodeName = "CommentOnMaterializedClause";
			
	    public readonly SqlKeyword Materialized;
	    public readonly SqlKeyword View;
	    public readonly SqlName ViewName;

		/// <summary>
		/// Public entry point: the three members are checked before any field is set, so a null
		/// member throws ArgumentNullException naming it and no half-filled node exists.
		/// </summary>
		internal OraCommentOnMaterializedClause(
			SqlKeyword materialized, 
			SqlKeyword view, 
			SqlName viewName)
			: this(
				MemberValidation
					(materialized, view, viewName)
					    ? materialized
					    : null, view, viewName,
				0)
		{
		}

		/// <summary>
		/// Always returns true or throws, and it is only called inside the constructor initializer.
		/// It works as a check that can run before the chained constructor.
		/// </summary>
		private static bool MemberValidation(
			SqlKeyword materialized, 
			SqlKeyword view, 
			SqlName viewName)
		{
			string error = null;

			// Only the first null member in declaration order gets reported. If materialized and
			// view are both null, the error names "Materialized".
			if(materialized == null)
			    error = "Materialized";
			else
			if(view == null)
			    error = "View";
			else
			if(viewName == null)
			    error = "ViewName";


			if (error != null)
			{
			    throw new ArgumentNullException(error,
				"OraCommentOnMaterializedClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the public three-argument
		/// one. This path skips validation, which is why the serializer's CreateObject uses it.
		/// </summary>
		protected OraCommentOnMaterializedClause(
				SqlKeyword materialized, 
				SqlKeyword view, 
				SqlName viewName, int __filler)
			: base(0)
		{
			this.Materialized = materialized;
			this.View = view;
			this.ViewName = viewName;
		}

		
		/// <summary>
		/// This is the same check as the public constructor, but it also records the source
		/// location and marks the node as not an error.
		/// </summary>
		internal OraCommentOnMaterializedClause(
			SqlKeyword materialized, 
			SqlKeyword view, 
			SqlName viewName,
			ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation
					(materialized, view, viewName)
					    ? materialized
					    : null, view, viewName)
		{
		}

		protected OraCommentOnMaterializedClause(ref LocationInfo locationInfo,
			SqlKeyword materialized, 
			SqlKeyword view, 
			SqlName viewName)
			: base(ref locationInfo, false)
		{
			this.Materialized = materialized;
			this.View = view;
			this.ViewName = viewName;
		}

		/// <summary>
		/// The constructors below set no members, so Materialized, View and ViewName stay null on
		/// error nodes.
		/// </summary>
		protected OraCommentOnMaterializedClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal OraCommentOnMaterializedClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node built from a location. It passes isError true, unlike the validated location
		/// constructor.
		/// </summary>
		protected internal OraCommentOnMaterializedClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		protected OraCommentOnMaterializedClause(PlainAtom node)
			: base(node)
		{
		}

		protected override Int32 AstType
		{
			get
			{
				return OraConstants.CommentOnMaterializedClause;
			}
		}

		
		/// <summary>
		/// The slot order 0 Materialized, 1 View, 2 ViewName must stay in line with SlotCount and
		/// with the order the serializer writes.
		/// </summary>
		protected override Int32 GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			    case 0:
				return slot.Fill(this.Materialized);
			    case 1:
				return slot.Fill(this.View);
			    case 2:
				return slot.Fill(this.ViewName);
			}

			// Any index outside 0..2 ends up here.
			throw new ArgumentException("Index out of bounds");
		}

		protected override Int32 SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		class Factory1397 : Factory<OraCommentOnMaterializedClause, OraCommentOnMaterializedClause.Builder>
		{
			protected override OraCommentOnMaterializedClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraCommentOnMaterializedClause(ref location);
			}

			protected override OraCommentOnMaterializedClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCommentOnMaterializedClause(text);
			}

			public override OraCommentOnMaterializedClause.Builder CreateBuilder(OraCommentOnMaterializedClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created lazily without a lock, so concurrent first reads can create more than one
		/// factory. Every instance carries no state of its own.
		/// </summary>
		private static OraCommentOnMaterializedClause.Factory1397 factory;
		public static Factory<OraCommentOnMaterializedClause, OraCommentOnMaterializedClause.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraCommentOnMaterializedClause.Factory1397());
			}
		}
		/// <summary>
		/// A null viewName keeps the current name, so Copy() alone duplicates the node. Both
		/// keywords are always reused as they are.
		/// </summary>
		public OraCommentOnMaterializedClause Copy(SqlName viewName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateCommentOnMaterializedClause(this.Materialized, this.View, viewName ?? this.ViewName);
 			this.TrackCopy(node, trackerTokenSource);
 			return node;
		}
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCommentOnMaterializedClause(
				ctx.Apply(Materialized),
				ctx.Apply(View),
				ctx.Apply(ViewName)
			);
		}
		/// <summary>
		/// Serialized data identifies this node type by this key. Changing the key stops nodes
		/// written earlier from being read back.
		/// </summary>
		const Int64 uniqueKey = 637472734048691049;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCommentOnMaterializedClause>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraCommentOnMaterializedClause node, SerializerContext ctx)
			{
				ctx.Write(node.Materialized);
				ctx.Write(node.View);
				ctx.Write(node.ViewName);
			}

			/// <summary>
			/// The reads must come in the same order as WriteChildren. Passing 0 picks the
			/// unvalidated constructor.
			/// </summary>
			protected override OraCommentOnMaterializedClause CreateObject(SerializerContext ctx)
			{
				return new OraCommentOnMaterializedClause(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(), 0);
			}
		}
			#region Builder
		/// <summary>
		/// This class is a Builder for <see cref="OraCommentOnMaterializedClause" />.
		/// Use this class to obtain a OraCommentOnMaterializedClause.
		/// For more information see <see cref="Builders"/>.
		/// For any compound node, his builder is accessible through his factory.
		/// For example:
		/// <code>
		/// OraEmit.Instance.OraXyFactory.Builder().SetX(node.GetX().Replace(...)).ToXy()
		/// </code>
		/// </summary>
		/// <seealso cref="Builder" />
		/// <see cref="OraCommentOnBaseClause"/>.
		/// <see cref="SqlName"/>.
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCommentOnMaterializedClause>
		{
			public Builder(OraCommentOnMaterializedClause origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Only ViewName gets seeded from the origin. The keywords come back through
					// Origin.Copy in BuildImpl.
					this.viewName.Value = origin.ViewName;
				}
			}

			public override Int32 TypeId
			{
				get
				{
					return OraConstants.CommentOnMaterializedClause;
				}
			}

			#region SqlName

			private Member<SqlName> viewName;
			public SqlName ViewName
			{
				get { return this.viewName.Value; }
				set
				{
					
					// The setter rejects null. To clear the name or defer it, use the builder or
					// slot members.
					this.viewName.SetValue(
					     value ?? throw new ArgumentNullException(nameof(value), "ViewName value can't be null."), this
					);
				}
			}

			/// <summary>
			/// Returns the builder witch generate the ViewName of OraCommentOnMaterializedClause node.
			/// <br/>
			/// This code
			/// <br/>
			/// <c>OraXyFactory.Builder(..).SetViewName(otherXyNode).ToXy()</c>
			/// <br/>
			/// Is the same to
			/// <br/>
			/// <code>
			/// OraXyFactory.Builder(..).GetViewNameBuilder().ContinueWith(otherXyNode.ToBuilder()).ToXy()
			/// </code>
			/// <br/>
			/// The only difference is that <c>SetViewName</c> builds the <c>otherXyNode</c> while the builder variant not build it immediately but when the current builder is build.
			/// </summary>
			/// <typeparam name="TNode">The type of the node</typeparam>
			/// <typeparam name="TBuilder">The type of the builder</typeparam>
			/// <param name="factory">The factory of the <see cref="SqlName"/></param>
			/// <returns>The builder of a <see cref="SqlName"/>.</returns>
			public TBuilder GetViewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.viewName);
			}
			/// <summary>
			/// Set the builder for the ViewName of OraCommentOnMaterializedClause node.
			/// </summary>
			/// <param name="builder"></param>
			public void SetViewNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.viewName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a member proxy for ViewName member of the builder.
			/// The member proxy is a class that exposes read and write all member content.
			/// </summary>
			/// <returns>The member proxy</returns>
			public MemberProxy<SqlName> GetViewNameSlot()
			{
				return CreateMemberProxy<OraCommentOnMaterializedClause.Builder, SqlName>(this, it => ref it.viewName);
			}
			#endregion SqlName

			protected override OraCommentOnMaterializedClause BuildImpl()
			{
				// A builder made from an existing node copies it, which keeps its keywords and
				// copy tracking. Only a fresh builder calls the emitter with the name and
				// comments.
				if(this.Origin != null)
				{
					return this.Origin.Copy(this.viewName.GetValue(), this.CopyTrackerToken);
				}
				try{
					return OraEmit.Instance.CommentOnMaterializedClause(
						this.viewName.GetValue(),
						this.Comments
					);
				}catch(ArgumentNullException ex){
					// A missing name during the fresh build turns into the builder's
					// missing-member error and does not escape as a raw ArgumentNullException.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder
    }
}
