/*
 * Defines an immutable syntax-tree node made of four child nodes held in Show, Procedure, Name and
 * Arguments, with constructors for normal, location-tagged and error nodes. Internal constructors
 * null-check all four children before storing them, while the protected ones store them as given.
 * GetSlot, Replace, Copy and the nested Serializer all visit the children in the same fixed order.
 * The nested Builder holds only Name and Arguments, and BuildImpl either copies an origin node
 * with those two overridden or asks RSEmit.Instance.ShowProcedure for a fresh node.
 */
namespace Miberia.RS.Sql.Ast
{
	using Miberia.AnsiSql.AST;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using System;
	using Zenletia.Common.Tools;
	
	public class RSShowProcedure : SqlStat, IRSAst
	{
		/// <summary>
		/// Copy and the Builder take Show and Procedure from the existing node and never replace
		/// them; only Name and Arguments can be changed through those paths.
		/// </summary>
		public readonly SqlKeyword Show;
		public readonly SqlKeyword Procedure;
		public readonly SqlName Name;
		public readonly SqlParameterList Arguments;
		public const string NodeName = "ShowProcedure";
		
		private static readonly Zenletia.Common.Nil InitToken;
		
		/// <summary>
		/// Evaluating MemberValidation inside the this(...) argument list runs the null check
		/// before the chained constructor assigns any field, and because it either throws or
		/// returns true, show is always passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		internal RSShowProcedure(SqlKeyword show, SqlKeyword procedure, SqlName name, SqlParameterList arguments) :this( MemberValidation(show, procedure, name, arguments)? show:null, procedure, name, arguments, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword show, SqlKeyword procedure, SqlName name, SqlParameterList arguments)
		{
			// Checks the members in order and reports only the first null, so with show set and
			// both procedure and name null, the exception's ParamName is "Procedure".
			var emptyMember = show == null?"Show": procedure == null?"Procedure": name == null?"Name": arguments == null?"Arguments": null;
			if (emptyMember != null)
			{
				throw new System.ArgumentNullException(emptyMember, "RSShowProcedure must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unused int parameter only separates this unchecked overload from the checked
		/// internal one, which has the same four node parameters; Serializer.CreateObject calls it
		/// with 0, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSShowProcedure(SqlKeyword show, SqlKeyword procedure, SqlName name, SqlParameterList arguments, int __filler)
		:base(0)
		{
			var _ = InitToken;
			{
				Show = show;
				Procedure = procedure;
				Name = name;
				Arguments = arguments;
			}
		}
		
		/// <summary>
		/// Same checked path as the first constructor, but the location info goes to the base class
		/// instead of the fixed base(0) argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSShowProcedure(SqlKeyword show, SqlKeyword procedure, SqlName name, SqlParameterList arguments, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(show, procedure, name, arguments)? show:null, procedure, name, arguments)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected RSShowProcedure(ref LocationInfo locationInfo, SqlKeyword show, SqlKeyword procedure, SqlName name, SqlParameterList arguments) : 
				base(ref locationInfo, false)
		{
			var _ = InitToken;
			{
				Show = show;
				Procedure = procedure;
				Name = name;
				Arguments = arguments;
			}
		}
		
		/// <summary>
		/// Leaves all four children null, so callers using this overload must not expect GetSlot to
		/// return filled slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSShowProcedure(ref LocationInfo locationInfo, bool isError) : 
				base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal RSShowProcedure(Sequence<PlainAtom> text) : base(text)
		{
			var _ = InitToken;
		}
		
		/// <summary>
		/// Always marks the node as an error; NodeFactory.CreateErrorNode uses this and the text
		/// overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSShowProcedure(ref LocationInfo locationInfo) : 
				base(ref locationInfo, isError: true)
		{
			var _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected RSShowProcedure(PlainAtom node) : base(node)
		{
			var _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => Miberia.RS.Sql.Ast.RSConstants.ShowProcedure;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			{
				// Slot indexes 0 to 3 match SlotCount, and the child order here must stay the same
				// as in Replace, WriteChildren and CreateObject.
				switch(index)
				{
					case 0:
						return slot.Fill(Show);
					case 1:
						return slot.Fill(Procedure);
					case 2:
						return slot.Fill(Name);
					case 3:
						return slot.Fill(Arguments);
					default:
						throw new System.ArgumentException("Index out of bounds");
				}
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static RSShowProcedure.NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key; RSSortkeyAuto uses a different value.
		/// </summary>
		private const long uniqueKey = 639276723833007942;
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<RSShowProcedure, RSShowProcedure.Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// A null name or arguments means "keep the current value", so Copy cannot set a member to
		/// null; for example, Copy(arguments: a) keeps Show, Procedure and Name and swaps in a.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSShowProcedure Copy(SqlName name = null, SqlParameterList arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = RSEmit.Instance.CreateShowProcedure(Show, Procedure, name ?? Name, arguments ?? Arguments);
			// Links the clone to this node through the optional token source before returning it.
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from whatever ctx returns for each of the four children.
			return RSEmit.Instance.CreateShowProcedure(ctx.Apply(Show), ctx.Apply(Procedure), ctx.Apply(Name), ctx.Apply(Arguments));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => RSLanguageServices.Instance;

		/// <summary>
		/// Copies RSLanguageServices.InitToken once, so the first use of this class also reads that
		/// member; every instance constructor then reads the copied field.
		/// </summary>
		static RSShowProcedure()
		{
			InitToken = RSLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<RSShowProcedure, RSShowProcedure.Builder>
		{
			protected override RSShowProcedure CreateErrorNode(ref LocationInfo location)
			{
				return new RSShowProcedure(ref location);
			}
			protected override RSShowProcedure CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSShowProcedure(text);
			}
			public override RSShowProcedure.Builder CreateBuilder(RSShowProcedure node)
			{
				return new RSShowProcedure.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		internal class Serializer : Compound.CompoundSerializer<RSShowProcedure>
		{
			public override long Key => RSShowProcedure.uniqueKey;
			
			/// <summary>
			/// Writes children in slot order; CreateObject depends on reading them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(RSShowProcedure node, SerializerContext ctx)
			{
				ctx.Write(node.Show);
				ctx.Write(node.Procedure);
				ctx.Write(node.Name);
				ctx.Write(node.Arguments);
			}
			
			protected override RSShowProcedure CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four Read calls receive the
				// children in the order WriteChildren wrote them.
				return new RSShowProcedure((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlParameterList)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Builder class for constructing a new <see cref="Miberia.RS.Sql.Ast.RSShowProcedure"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSShowProcedure>
		{
			/// <summary>
			/// Only these two members can be edited; the keywords come from Origin or from RSEmit
			/// when BuildImpl runs.
			/// </summary>
			private Member<SqlName> name;
			private Member<SqlParameterList> arguments;
			public Builder(RSShowProcedure origin = null):base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
					arguments.Value = origin.Arguments;
				}
			}
			
			public override int TypeId => Miberia.RS.Sql.Ast.RSConstants.ShowProcedure;
			
			public SqlName Name
			{
				get => name.Value;
				// Rejects null, so a member can be left unset but cannot be cleared back to null
				// through this property.
				set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
			}
			
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				name.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The static lambda returns a ref to this builder's own field, so the proxy reads and
			/// writes the builder's stored member directly.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy(this, static builder => ref builder.name);
			
			public SqlParameterList Arguments
			{
				get => arguments.Value;
				set => arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Arguments value can't be null."), this);
			}
			
			public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref arguments);
			}
			public SqlParameterList.Builder GetArgumentsBuilder()
			{
				return GetArgumentsBuilder<SqlParameterList, SqlParameterList.Builder>(SqlParameterList.Factory);
			}
			public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
			{
				arguments.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlParameterList> GetArgumentsSlot() => CreateMemberProxy(this, static builder => ref builder.arguments);
			
			protected override RSShowProcedure BuildImpl()
			{
				if (Origin != null)
				{
					// A nested arguments builder takes priority over a directly set Arguments
					// value, so a value set earlier is ignored once a builder is attached.
					return Origin.Copy(name.GetValue(), arguments.Builder?.Build() ?? arguments.Value, CopyTrackerToken);
				}
				try
				{
					var result = RSEmit.Instance.ShowProcedure(name.GetValue(), arguments.Builder?.Build() ?? arguments.Value, comments: Comments);
					return result;
				}
				catch (ArgumentNullException ex)
				{
					// Turns an ArgumentNullException from RSEmit for an unset member into the base
					// builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
