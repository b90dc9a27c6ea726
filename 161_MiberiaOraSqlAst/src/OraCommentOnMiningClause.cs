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
    /// Class OraCommentOnMiningClause
    /// ORACLE SPECIFIC
    /// </summary>
	[ExcludeFromCodeCoverage]
   public class OraCommentOnMiningClause : OraCommentOnBaseClause, ISqlPrivilegedObjectType
    {
		public const string NodeName = "CommentOnMiningClause";
			
	    public readonly OraKeyword Mining;
	    public readonly OraKeyword Model;
	    public readonly SqlName ModelName;

		/// <summary>
		/// Public entry point: mining, model and modelName are checked before any field is set, and
		/// a null throws ArgumentNullException naming it.
		/// </summary>
		internal OraCommentOnMiningClause(
			OraKeyword mining, 
			OraKeyword model, 
			SqlName modelName)
			: this(
				MemberValidation
					(mining, model, modelName)
					    ? mining
					    : null, model, modelName,
				0)
		{
		}

		/// <summary>
		/// Always returns true or throws. It runs inside the constructor initializer so it can fail
		/// before the chained constructor does.
		/// </summary>
		private static bool MemberValidation(
			OraKeyword mining, 
			OraKeyword model, 
			SqlName modelName)
		{
			string error = null;

			// Only the first null in declaration order gets reported. If mining and model are both
			// null, the error names "Mining".
			if(mining == null)
			    error = "Mining";
			else
			if(model == null)
			    error = "Model";
			else
			if(modelName == null)
			    error = "ModelName";


			if (error != null)
			{
			    throw new ArgumentNullException(error,
				"OraCommentOnMiningClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validated one. It does no
		/// validation and is the one the serializer uses.
		/// </summary>
		protected OraCommentOnMiningClause(
				OraKeyword mining, 
				OraKeyword model, 
				SqlName modelName, int __filler)
			: base(0)
		{
			this.Mining = mining;
			this.Model = model;
			this.ModelName = modelName;
		}

		
		/// <summary>
		/// This validates the same way as the public constructor and also keeps the location,
		/// creating a node that is not an error.
		/// </summary>
		internal OraCommentOnMiningClause(
			OraKeyword mining, 
			OraKeyword model, 
			SqlName modelName,
			ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation
					(mining, model, modelName)
					    ? mining
					    : null, model, modelName)
		{
		}

		protected OraCommentOnMiningClause(ref LocationInfo locationInfo,
			OraKeyword mining, 
			OraKeyword model, 
			SqlName modelName)
			: base(ref locationInfo, false)
		{
			this.Mining = mining;
			this.Model = model;
			this.ModelName = modelName;
		}

		/// <summary>
		/// The remaining constructors leave Mining, Model and ModelName null, so error nodes have
		/// empty members.
		/// </summary>
		protected OraCommentOnMiningClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal OraCommentOnMiningClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		protected internal OraCommentOnMiningClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		protected OraCommentOnMiningClause(PlainAtom node)
			: base(node)
		{
		}

		protected override Int32 AstType
		{
			get
			{
				return OraConstants.CommentOnMiningClause;
			}
		}

		
		/// <summary>
		/// The order 0 Mining, 1 Model, 2 ModelName has to match SlotCount and WriteChildren.
		/// </summary>
		protected override Int32 GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			    case 0:
				return slot.Fill(this.Mining);
			    case 1:
				return slot.Fill(this.Model);
			    case 2:
				return slot.Fill(this.ModelName);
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
		class Factory1398 : Factory<OraCommentOnMiningClause, OraCommentOnMiningClause.Builder>
		{
			protected override OraCommentOnMiningClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraCommentOnMiningClause(ref location);
			}

			protected override OraCommentOnMiningClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCommentOnMiningClause(text);
			}

			public override OraCommentOnMiningClause.Builder CreateBuilder(OraCommentOnMiningClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Lazy creation without a lock. A race can build a second factory, and factories hold no
		/// per-instance state.
		/// </summary>
		private static OraCommentOnMiningClause.Factory1398 factory;
		public static Factory<OraCommentOnMiningClause, OraCommentOnMiningClause.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraCommentOnMiningClause.Factory1398());
			}
		}
		/// <summary>
		/// A null modelName keeps the existing name. Mining and Model are always carried over
		/// unchanged.
		/// </summary>
		public OraCommentOnMiningClause Copy(SqlName modelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateCommentOnMiningClause(this.Mining, this.Model, modelName ?? this.ModelName);
 			this.TrackCopy(node, trackerTokenSource);
 			return node;
		}
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCommentOnMiningClause(
				ctx.Apply(Mining),
				ctx.Apply(Model),
				ctx.Apply(ModelName)
			);
		}
		/// <summary>
		/// Serialized data identifies this node type by this key. Changing it breaks reading of
		/// data written before.
		/// </summary>
		const Int64 uniqueKey = 637472734048701056;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCommentOnMiningClause>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraCommentOnMiningClause node, SerializerContext ctx)
			{
				ctx.Write(node.Mining);
				ctx.Write(node.Model);
				ctx.Write(node.ModelName);
			}

			/// <summary>
			/// The read order must mirror WriteChildren. The trailing 0 picks the constructor that
			/// does not validate.
			/// </summary>
			protected override OraCommentOnMiningClause CreateObject(SerializerContext ctx)
			{
				return new OraCommentOnMiningClause(
					(OraKeyword)ctx.Read(),
					(OraKeyword)ctx.Read(),
					(SqlName)ctx.Read(), 0);
			}
		}
			#region Builder
		/// <summary>
		/// This class is a Builder for <see cref="OraCommentOnMiningClause" />.
		/// Use this class to obtain a OraCommentOnMiningClause.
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
		public class Builder : CompoundBuilder<OraCommentOnMiningClause>
		{
			public Builder(OraCommentOnMiningClause origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Only ModelName is seeded. The keywords survive through Origin.Copy when the
					// node is built.
					this.modelName.Value = origin.ModelName;
				}
			}

			public override Int32 TypeId
			{
				get
				{
					return OraConstants.CommentOnMiningClause;
				}
			}

			#region SqlName

			private Member<SqlName> modelName;
			public SqlName ModelName
			{
				get { return this.modelName.Value; }
				set
				{
					
					// The setter never takes null. For a deferred value, use SetModelNameBuilder
					// or the slot proxy.
					this.modelName.SetValue(
					     value ?? throw new ArgumentNullException(nameof(value), "ModelName value can't be null."), this
					);
				}
			}

			/// <summary>
			/// Returns the builder witch generate the ModelName of OraCommentOnMiningClause node.
			/// <br/>
			/// This code
			/// <br/>
			/// <c>OraXyFactory.Builder(..).SetModelName(otherXyNode).ToXy()</c>
			/// <br/>
			/// Is the same to
			/// <br/>
			/// <code>
			/// OraXyFactory.Builder(..).GetModelNameBuilder().ContinueWith(otherXyNode.ToBuilder()).ToXy()
			/// </code>
			/// <br/>
			/// The only difference is that <c>SetModelName</c> builds the <c>otherXyNode</c> while the builder variant not build it immediately but when the current builder is build.
			/// </summary>
			/// <typeparam name="TNode">The type of the node</typeparam>
			/// <typeparam name="TBuilder">The type of the builder</typeparam>
			/// <param name="factory">The factory of the <see cref="SqlName"/></param>
			/// <returns>The builder of a <see cref="SqlName"/>.</returns>
			public TBuilder GetModelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.modelName);
			}
			/// <summary>
			/// Set the builder for the ModelName of OraCommentOnMiningClause node.
			/// </summary>
			/// <param name="builder"></param>
			public void SetModelNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.modelName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a member proxy for ModelName member of the builder.
			/// The member proxy is a class that exposes read and write all member content.
			/// </summary>
			/// <returns>The member proxy</returns>
			public MemberProxy<SqlName> GetModelNameSlot()
			{
				return CreateMemberProxy<OraCommentOnMiningClause.Builder, SqlName>(this, it => ref it.modelName);
			}
			#endregion SqlName

			protected override OraCommentOnMiningClause BuildImpl()
			{
				// With an origin the result is a copy that keeps the keywords and tracking token.
				// Without one, the emitter builds a node from the name and comments.
				if(this.Origin != null)
				{
					return this.Origin.Copy(this.modelName.GetValue(), this.CopyTrackerToken);
				}
				try{
					return OraEmit.Instance.CommentOnMiningClause(
						this.modelName.GetValue(),
						this.Comments
					);
				}catch(ArgumentNullException ex){
					// A missing ModelName is reported as the builder's missing-member error and
					// not as the raw ArgumentNullException.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder
    }
}
