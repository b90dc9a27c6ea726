using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using Sequence = Zenletia.Common.AST.Sequence;

namespace Miberia.T12Data.Sql.Ast
{
	
	/// <summary>
	/// A name followed by an argument list, kept as a function expression because the parser cannot
	/// yet tell a cast from a call.
	/// </summary>
	public class TdAmbiguousCastOrFunction : SqlFunctionExpr
	{
		public const string NodeName = "AmbiguousCastOrFunction";
		
		/// <summary>
		/// Every constructor reads this field so the static initializer, and with it
		/// TdLanguageServices, runs before any node exists.
		/// </summary>
		static readonly Nil InitToken = TdLanguageServices.InitToken;
		
		static NodeFactory factory;
		const long uniqueKey = 639276723623416861L;

		/// <summary>
		/// Public-facing path: both members are checked before the base constructor is reached, so
		/// a null fails here and not later.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdAmbiguousCastOrFunction(
			SqlExpr name,
			SqlArgumentList argumentList) : this(MemberValidation(name, argumentList) ? name : null, argumentList, 0)
		{ }

		/// <summary>
		/// Throws ArgumentNullException naming the first null member, Name before ArgumentList; the
		/// true result only lets it sit inside a constructor chain.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlExpr name,
			SqlArgumentList argumentList) {
			string param = name == null ? "Name" :
				argumentList == null ? "ArgumentList" : null;
			if (param != null)
				throw new ArgumentNullException(param, string.Format("{0} must not contain null members.", "TdAmbiguousCastOrFunction"));
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart; it skips validation and is what the
		/// serializer calls with values already read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAmbiguousCastOrFunction(
			SqlExpr name,
			SqlArgumentList argumentList, int __filler) : base(name, argumentList, 0)
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal TdAmbiguousCastOrFunction(
			SqlExpr name,
			SqlArgumentList argumentList, ref LocationInfo locationInfo) : 
            this(ref locationInfo,
            MemberValidation(name, argumentList) ? name : null, argumentList) { }
			
		[ExcludeFromCodeCoverage]
		protected TdAmbiguousCastOrFunction(
			ref LocationInfo locationInfo,
			SqlExpr name,
			SqlArgumentList argumentList) : base(ref locationInfo,name, argumentList)
		{
		    _ = InitToken;
		}
		
		/// <summary>
		/// Error-node constructors follow; they carry a location or raw text instead of members,
		/// and Name and ArgumentList are not set by them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAmbiguousCastOrFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		    _ = InitToken;
		}
			
			
		[ExcludeFromCodeCoverage]
		protected internal TdAmbiguousCastOrFunction(Sequence<PlainAtom> text) 
			: base(text) 
		{
		    
		    
		    
		    _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdAmbiguousCastOrFunction(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true) 
		{
		    
		    
		    
		    _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdAmbiguousCastOrFunction(PlainAtom node) : base(node) 
		{
		    
		    
		    
		    
		    _ = InitToken;
		}


		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get { return TdConstants.AmbiguousCastOrFunction; }
		}

		/// <summary>
		/// Slot 0 is Name and slot 1 is ArgumentList; this order must match SlotCount,
		/// WriteChildren and the serializer's read order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Name);
			if(index == 1)
				return slot.Fill(ArgumentList);

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ get { return 2; } }

		/// <summary>
		/// Built lazily on first use without locking, so two threads at once may each create a
		/// factory; the last one assigned stays.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<TdAmbiguousCastOrFunction, Builder> Factory
		{
			get
			{
				return factory ??
				    (factory = new NodeFactory());
			}
		}

        /// <summary>
        /// Routes the base class's copy through this type so a copy keeps the ambiguous node type
        /// and is not turned into a plain function expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlFunctionExpr CopyFunctionExpr(SqlExpr name, SqlArgumentList argumentList, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name, argumentList, trackerTokenSource);
        }

		/// <summary>
		/// A null argument means "keep the current member", so Copy cannot be used to clear a
		/// member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAmbiguousCastOrFunction Copy(
			SqlExpr name = null,
			SqlArgumentList argumentList = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreateAmbiguousCastOrFunction(
		    	name ?? Name,
			    argumentList ?? ArgumentList);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Rebuilds through TdEmit with each child passed through the replacer, so replaced
		/// children get a new parent node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAmbiguousCastOrFunction(
			    ctx.Apply(Name),
			    ctx.Apply(ArgumentList));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{ get { return TdLanguageServices.Instance; } }


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAmbiguousCastOrFunction, Builder>
		{
			protected override TdAmbiguousCastOrFunction CreateErrorNode(
				ref LocationInfo location)
			{
				return new TdAmbiguousCastOrFunction(ref location);
			}


			protected override TdAmbiguousCastOrFunction CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TdAmbiguousCastOrFunction(text); }

			public override Builder CreateBuilder(TdAmbiguousCastOrFunction node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdAmbiguousCastOrFunction>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes Name then ArgumentList; CreateObject reads them back in that same order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(TdAmbiguousCastOrFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.ArgumentList);
			}

			protected override TdAmbiguousCastOrFunction 
			CreateObject(SerializerContext ctx)
			{
				return new TdAmbiguousCastOrFunction((SqlExpr)ctx.Read(),
				((SqlArgumentList)ctx.Read()), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAmbiguousCastOrFunction>
		{
			/// <summary>
			/// With an origin, both members start from the origin's values so that only the ones
			/// set later change.
			/// </summary>
			public Builder(TdAmbiguousCastOrFunction origin = null) : base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
					argumentList.Value = origin.ArgumentList;
				}
			}

			public override int TypeId
			{ get { return TdConstants.AmbiguousCastOrFunction; } }


			Member<SqlExpr> name;
			public SqlExpr Name
			{
				get
				{
					return name.Value;
				}
				// Rejects null at once, so a member cannot be cleared through the property.
				set
				{
					name.SetValue(value ?? 
					    throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}
			
			public TBuilder GetNameBuilder 
			<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			
			/// <summary>
			/// Sets an open builder which will be evaluated to get the 
			/// appropriate AST node.
			/// </summary>
			/// <param name="builder"> A open builder which evaluates to 
			/// an AST node that satisfies the conditions of the member</param>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.name.SetBuilder(builder, this);
			}



			/// <summary>
			/// Returns a memeber proxy to the slot's builder. Where you can
			/// use it as a regular node builder with all the functionallity
			/// inherited from <see cref="BaseBuilder"/> but it also manages
			/// the parenting process. 
			/// 
			/// If no builder is created will automatically create an open builder
			/// aswell as find and replace the slot.
			/// </summary>
			public MemberProxy<SqlExpr> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.name);
			}

			Member<SqlArgumentList> argumentList;
			public SqlArgumentList ArgumentList
			{
				get
				{
					return argumentList.Value;
				}
				set
				{
					argumentList.SetValue(value ?? 
					    throw new ArgumentNullException("value", "ArgumentList value can't be null."), this);
				}
			}
			
			public TBuilder GetArgumentListBuilder 
			<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlArgumentList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref argumentList);
			}
			

			/// <summary>
			/// Gets an open builder factory for <see cref="SqlArgumentList"/>
			/// nodes. For more information about how open builders work read
			/// the section <see cref="Builders"/> on the Class.
			/// </summary>
			public SqlArgumentList.Builder GetArgumentListBuilder()
			{
				return GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
			}
			
			/// <summary>
			/// Sets an open builder which will be evaluated to get the 
			/// appropriate AST node.
			/// </summary>
			/// <param name="builder"> A open builder which evaluates to 
			/// an AST node that satisfies the conditions of the member</param>
			public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlArgumentList
			{
				this.argumentList.SetBuilder(builder, this);
			}

			
			
			/// <summary>
			/// Returns a memeber proxy to the slot's builder. Where you can
			/// use it as a regular node builder with all the functionallity
			/// inherited from <see cref="BaseBuilder"/> but it also manages
			/// the parenting process. 
			/// 
			/// If no builder is created will automatically create an open builder
			/// aswell as find and replace the slot.
			/// </summary>
			public MemberProxy<SqlArgumentList> GetArgumentListSlot()
			{
				return CreateMemberProxy<Builder, SqlArgumentList>(this, (Builder builder) => ref builder.argumentList);
			}
			

			/// <summary>
			/// With an origin, the build becomes a tracked Copy; a pending argument-list builder is
			/// evaluated first and takes precedence over the stored value.
			/// </summary>
			protected override TdAmbiguousCastOrFunction BuildImpl()
			{
				if (Origin != null)
				{
				    return Origin.Copy(
				    name.GetValue(),
					((IBuilder<SqlArgumentList>) argumentList.Builder)?.Build() ?? argumentList.Value,
				        CopyTrackerToken);
				}
				// Without an origin, a member never set shows up as ArgumentNullException from
				// TdEmit and is reported as a missing-member error.
				try
				{
				    return TdEmit.Instance.AmbiguousCastOrFunction(
				    name.GetValue(),
					((IBuilder<SqlArgumentList>) argumentList.Builder)?.Build() ?? argumentList.Value);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		
	}

}
