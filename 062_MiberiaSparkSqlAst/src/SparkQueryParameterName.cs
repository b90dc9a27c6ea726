/*
 * Wraps a query parameter node so it can stand where a SQL name is expected, taking its text from
 * that parameter's literal. It holds one child, Name, exposed as slot 0, and answers GetName and
 * Names from Name.Literal.Text. Internal constructors reject a null child and protected ones do
 * not. A static token from SparkLanguageServices is read in the type initializer and touched in
 * every instance constructor, and Services reports the Spark language services. The Builder keeps
 * the child in a Member slot that can be set directly or through a nested builder.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;




namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// SparkQueryParameterName
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SparkQueryParameterName: SqlName, ISparkAst
	{
		public readonly SparkQueryParameter Name;

		public const string NodeName = "QueryParameterName";
		
		/// <summary>
		/// Only the Simple flag matters. A format without it yields an empty string, and any format
		/// that includes it, alone or combined with other flags, yields the literal's text.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0)
			{
				return string.Empty;
			}

			return Name.Literal.Text;
		}
		
		/// <summary>
		/// Yields exactly one entry, the same text that GetName returns for a format with the
		/// Simple flag.
		/// </summary>
		public override IEnumerable<string> Names
		{
			get
			{
                yield return Name.Literal.Text;
			}
		}
		
		internal SparkQueryParameterName (SparkQueryParameter name)
		  : this(MemberValidation(name)? name: null, 0)
		{
		}
		
		/// <summary>
		/// Returns true or throws ArgumentNullException naming Name, so it can sit inside the
		/// constructor initializers.
		/// </summary>
		private static bool MemberValidation (SparkQueryParameter name)
		{
		    string nullMemberName =
		        name == null? nameof(Name):
		        null;
		
		    if (nullMemberName != null)
		    {
		        throw new ArgumentNullException(nullMemberName, "SparkQueryParameterName must not contain null members.");
		    }
		
		    return true;
		}
		
		/// <summary>
		/// Set once by the static constructor from SparkLanguageServices.InitToken. Reading that
		/// static field makes SparkLanguageServices run its type initialization before any instance
		/// of this node exists.
		/// </summary>
		private static readonly Nil InitToken;
		protected SparkQueryParameterName (SparkQueryParameter name, int __filler): base(0)
		{
		    // Discarded read; the value is not used, and the line only touches the static field.
		    _ = InitToken;
		    Name = name;
		}
		internal SparkQueryParameterName (SparkQueryParameter name, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(name)? name: null)
	    {
	    }
	    
		protected SparkQueryParameterName (ref LocationInfo locationInfo, SparkQueryParameter name)
		  : base(ref locationInfo, false)
		{
		    _ = InitToken;
		    Name = name;
		}
		protected SparkQueryParameterName (ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		    _ = InitToken;
		}
		protected internal SparkQueryParameterName (Sequence<PlainAtom> text)
		  : base(text)
	    {
		    _ = InitToken;
		}
		protected internal SparkQueryParameterName (ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
	    {
		    _ = InitToken;
		}
		protected SparkQueryParameterName (PlainAtom node)
			: base(node)
		{
		    _ = InitToken;
		}
		protected override int AstType
		{
			get
			{
				return SparkConstants.QueryParameterName;
			}
		}
		
		/// <summary>
		/// Slot 0 is Name, and any other index throws, matching a SlotCount of 1.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Name);
			else
				throw new System.ArgumentException("Index out of bounds");
		}
		
		protected override int SlotCount
		{
			get {return 1;}
		}
		
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		public	static Factory<SparkQueryParameterName, Builder> Factory
		{
		    get { return factory ?? (factory = new NodeFactory()); }
		}
                    private class NodeFactory : Factory<SparkQueryParameterName, Builder>
                    {
                        protected override SparkQueryParameterName CreateErrorNode(ref LocationInfo location)
                        {
                            return new SparkQueryParameterName(ref location);
                        }

                        protected override SparkQueryParameterName CreateErrorNode(Sequence<PlainAtom> text)
                        {
                            return new SparkQueryParameterName(text);
                        }

                        public override Builder CreateBuilder(SparkQueryParameterName node)
                        {
                            return new Builder(node);
                        }
                    }
					
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<SparkQueryParameterName>
		{
			private const long uniqueKey = 639276723765308265L;
			public override long Key { get {return uniqueKey;} }
			
			protected override void WriteChildren(SparkQueryParameterName node, SerializerContext ctx)
			{
                        ctx.Write(node.Name);

			}
			
			/// <summary>
			/// Reads the single child back through the unchecked constructor, so it is not
			/// null-checked.
			/// </summary>
			protected override SparkQueryParameterName CreateObject (SerializerContext ctx)
			{
		        return new SparkQueryParameterName(
	                (SparkQueryParameter) ctx.Read()
									, 0);
			}
		}
		
		/// <summary>
		/// The replacement literal goes down to the nested parameter's Copy, which keeps the
		/// current literal when it is null. The same trackerTokenSource is used to record both the
		/// inner and the outer copy.
		/// </summary>
		public SparkQueryParameterName Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance.CreateQueryParameterName
                (
	                Name.Copy(literal, trackerTokenSource));

            TrackCopy(result, trackerTokenSource);

            return result;
		}
		
		/// <summary>
		/// Only the wrapped parameter passes through ctx.Apply, and the emitter builds the new name
		/// node from the result.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			var result = SparkEmit.Instance.CreateQueryParameterName
                (
	                ctx.Apply(Name));

            return result;
		}
		
		public override LanguageServices Services
		{
			get
			{
				return SparkLanguageServices.Instance;
			}
		}
		
		static SparkQueryParameterName()
		{
			InitToken = SparkLanguageServices.InitToken;
		}
		
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkQueryParameterName>
        {
            /// <summary>
            /// The child slot. It is filled from the origin, by the Name setter or by
            /// SetNameBuilder, and BuildImpl reads it through GetValue.
            /// </summary>
            private Member<SparkQueryParameter> name;
            public Builder(SparkQueryParameterName origin = null)
                : base(origin)
			{
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                }
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.QueryParameterName;
				}
			}
			
			public SparkQueryParameter Name
            {
                get
                {
                    return name.Value;
                }

                // Null is always refused here, with or without an origin, unlike the Literal
                // setter of the parameter builder. SetValue receives this builder as the owner.
                set
                {
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null.") , this);
                }
			}
		
			/// <summary>
			/// Passes the field by reference so that the nested builder obtained through factory is
			/// stored in this same slot.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
	            where TNode : SparkQueryParameter
	            where TBuilder : BaseBuilder, IAstBuilder<TNode>
	        {
                return GetBuilder<SparkQueryParameter,TNode,TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkQueryParameter
            {
                name.SetBuilder(builder, this);
            }
		
			/// <summary>
			/// The proxy reaches the slot through a ref-returning lambda, so its reads and writes
			/// go to this builder's field.
			/// </summary>
			public MemberProxy<SparkQueryParameter> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SparkQueryParameter>(this,  sender => ref sender.name);
			}
			
			/// <summary>
			/// Unlike the parameter builder, there is no origin shortcut. The node is always
			/// re-emitted from the slot's current value, and an ArgumentNullException is rethrown
			/// through GetMissingMemberException.
			/// </summary>
			protected override SparkQueryParameterName BuildImpl()
			{
			    try
			    {
			        return SparkEmit.Instance.QueryParameterName
				        (name.GetValue());
			    }
			    catch (ArgumentNullException e)
			    {
			        throw GetMissingMemberException(e);
			    }
			}
        }
	}
}
