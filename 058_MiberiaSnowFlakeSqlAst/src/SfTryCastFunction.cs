/*
 * Models a Try_Cast call as an immutable expression node with six children: the keyword, the
 * opening parenthesis, the input expression, the Aas keyword, the target data type and the closing
 * parenthesis. The nested Builder lets callers set only Instring and Type. Its BuildImpl either
 * copies an origin node, keeping that node's keyword and punctuation tokens, or has SfEmit create
 * a new node. The Serializer, GetSlot, Copy and Replace all visit the children in the same order,
 * and the node reports Primary precedence.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	// Compound class for: (TryCastFunction)
	public class SfTryCastFunction : SqlExpr
	{
		/// <summary>
		/// Builder class (a.k.a builderclass): can be used to create new instances of SfTryCastFunction
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfTryCastFunction>
		{
			/// <summary>
			/// Only the two variable parts of the call are builder members; the Try_Cast, Lpar, Aas
			/// and Rpar tokens come from the origin node through Copy, or from SfEmit otherwise.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> instring;
			private BaseBuilder.Member<SqlDataType> type;

			/// <summary>
			/// Creates a new Builder instance, based on an existing SfTryCastFunction node instance. 
			/// </summary>
			public Builder(SfTryCastFunction origin = null)
				: base(origin)
			{
				// Both members are preloaded from the origin, so building without changes
				// reproduces its input expression and type.
				if (origin != null)
				{
					this.instring.Value = origin.Instring;
					this.type.Value = origin.Type;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return SfConstants.TryCastFunction;
				}
			}
			
			#region Instring

			public SqlExpr Instring
			{
				get
				{
					return this.instring.Value;
				}
				set
				{
					// Null is rejected with ArgumentNullException before SetValue runs; the Type
					// setter below follows the same rule.
					this.instring.SetValue(value ?? throw new System.ArgumentNullException("value", "Instring value can't be null."), this);
				}
			}

			public TBuilder GetInstringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// The member is passed by reference so the base GetBuilder can read and update
				// this slot directly; GetTypeBuilder does the same for type.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.instring);
			}
			
			public void SetInstringBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				instring.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetInstringSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, m => ref m.instring);
			}
			
			#endregion
			#region Type

			public SqlDataType Type
			{
				get
				{
					return this.type.Value;
				}
				set
				{
					this.type.SetValue(value ?? throw new System.ArgumentNullException("value", "Type value can't be null."), this);
				}
			}

			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.type);
			}
			
			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				type.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlDataType> GetTypeSlot()
			{
				return CreateMemberProxy<Builder, SqlDataType>(this, m => ref m.type);
			}
			
			#endregion
			
			/// <inheritdoc/>
			protected override SfTryCastFunction BuildImpl()
			{
				// With an origin, Copy keeps its Try_Cast, Lpar, Aas and Rpar tokens and takes
				// Instring and Type from the builder, with CopyTrackerToken handed on for
				// tracking.
				if (Origin != null)
					return Origin.Copy(this.instring.GetValue(), this.type.GetValue(), this.CopyTrackerToken);

				try
				{
					// Without an origin, SfEmit creates the node from both members and the
					// builder's Comments.
					return SfEmit.Instance.TryCastFunction(
						this.instring.GetValue(), this.type.GetValue(),
						this.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// A missing member reported by the emitter as ArgumentNullException is
					// rethrown as the base class's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		
		/// <summary>
		/// Children in source order; GetSlot, the Serializer, Copy and Replace all rely on this
		/// same order.
		/// </summary>
		public readonly SfKeyword Try_Cast;
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr Instring;
		public readonly SqlKeyword Aas;
		public readonly SqlDataType Type;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "TryCastFunction";
		
		/// <summary>
		/// Initialization synchronizer token. Accessing this token will guarantee
		/// that all of the static members will be initialized before completion.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Fixed key returned by the Serializer to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276724022944493L;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfTryCastFunction>
		{
			public override long Key
			{
				get
				{
					return SfTryCastFunction.uniqueKey;
				}
			}

			/// <summary>
			/// Writes all six children in slot order; CreateObject reads them back in exactly this
			/// order, so the two must change together.
			/// </summary>
			protected override void WriteChildren(SfTryCastFunction node, SerializerContext ctx)
			{
			ctx.Write<SfKeyword>(node.Try_Cast);
			ctx.Write<SqlPunctuator>(node.Lpar);
			ctx.Write<SqlExpr>(node.Instring);
			ctx.Write<SqlKeyword>(node.Aas);
			ctx.Write<SqlDataType>(node.Type);
			ctx.Write<SqlPunctuator>(node.Rpar);			}

			protected override SfTryCastFunction CreateObject(SerializerContext ctx)
			{
				// The six reads follow the write order and feed the filler constructor, so
				// deserialized children are not null-checked.
				return new SfTryCastFunction(
					(SfKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), (SqlPunctuator)ctx.Read(), 0					);
			}
		}
		
		// Node factory which creates empty and error nodes.
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfTryCastFunction, Builder>
		{
			protected override SfTryCastFunction CreateErrorNode(ref LocationInfo location)
			{
				return new SfTryCastFunction(ref location);
			}
			// Creates an error node with a text content.
			protected override SfTryCastFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfTryCastFunction(text);
			}

			// Creates a builder instance based on an existing node instance.
			public override Builder CreateBuilder(SfTryCastFunction node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// As an SqlExpr, this node also reports a precedence level, here Primary.
		/// </summary>
		protected override Precedence Precedence { get { return Precedence.Primary; } } 

		#region Constructors
		/// <summary>
		/// Initializes the node's core members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfTryCastFunction(SfKeyword try_Cast, SqlPunctuator lpar, SqlExpr instring, SqlKeyword aas, SqlDataType type, SqlPunctuator rpar)
			:this(MemberValidation(try_Cast, lpar, instring, aas, type, rpar) ? try_Cast : null, lpar, instring, aas, type, rpar, 0)
		{
		}

		/// <summary>
		/// Checks the six members in source order and names the first null one in the
		/// ArgumentNullException; with Lpar and Type both null, the reported name is Lpar. It
		/// returns true or throws, so the chaining constructor always receives try_Cast unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword try_Cast, SqlPunctuator lpar, SqlExpr instring, SqlKeyword aas, SqlDataType type, SqlPunctuator rpar)
		{
			string memberName = 
				try_Cast == null ? "Try_Cast" : 
				lpar == null ? "Lpar" : 
				instring == null ? "Instring" : 
				aas == null ? "Aas" : 
				type == null ? "Type" : 
				rpar == null ? "Rpar" : 
				null;
			
			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "SfTryCastFunction must not contain null members.");
			
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		// Protected constructor with unused parameter is used to disable member checks by
		// the compile time CNodeGenerator, where needed.
		protected SfTryCastFunction(SfKeyword try_Cast, SqlPunctuator lpar, SqlExpr instring, SqlKeyword aas, SqlDataType type, SqlPunctuator rpar, int __filler)
			:base(0)
		{
			// Reading the static token makes sure static initialization, including
			// SfLanguageServices, has run before members are assigned.
			_ = InitToken;
			this.Try_Cast = try_Cast;
			this.Lpar = lpar;
			this.Instring = instring;
			this.Aas = aas;
			this.Type = type;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Creates an instance from its tag, location info, and members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfTryCastFunction(SfKeyword try_Cast, SqlPunctuator lpar, SqlExpr instring, SqlKeyword aas, SqlDataType type, SqlPunctuator rpar, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(try_Cast, lpar, instring, aas, type, rpar) ? try_Cast : null, lpar, instring, aas, type, rpar)
		{
		}

		/// <summary>
		/// Assigns members as given; validation happens only in the internal location-based
		/// constructor that chains here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfTryCastFunction(ref LocationInfo locationInfo, SfKeyword try_Cast, SqlPunctuator lpar, SqlExpr instring, SqlKeyword aas, SqlDataType type, SqlPunctuator rpar)
			:base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Try_Cast = try_Cast;
			this.Lpar = lpar;
			this.Instring = instring;
			this.Aas = aas;
			this.Type = type;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Location constructor that leaves all six members null and passes the caller's error flag
		/// to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfTryCastFunction(ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		#endregion

		#region Factory-related constructors
		/// <summary>
		/// Text-only error node created by NodeFactory; none of the six children is assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfTryCastFunction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Location-only error node: isError is true and every child stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfTryCastFunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfTryCastFunction(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.TryCastFunction; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 5 map to the children in source order, matching SlotCount of 6; any
			// other index throws ArgumentException.
			switch (index)
			{
			case 0: return slot.Fill(this.Try_Cast);
			case 1: return slot.Fill(this.Lpar);
			case 2: return slot.Fill(this.Instring);
			case 3: return slot.Fill(this.Aas);
			case 4: return slot.Fill(this.Type);
			case 5: return slot.Fill(this.Rpar);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 6;
			} 
		}

		/// <summary>
		/// Gets the node factory that is capable of creating any kind of node instances of
		/// this type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfTryCastFunction, Builder> Factory
		{
			get
			{
				// Created on first access and reused from the static field afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}		

		#region Copy
		/// <summary>
		/// Creates a copy from this object.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfTryCastFunction Copy(SqlExpr instring = null, SqlDataType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments keep the current values, so for example Copy(type: t) returns a node
			// with the same tokens and Instring but Type t, and neither child can be cleared
			// through Copy.
			var copy = SfEmit.Instance.CreateTryCastFunction(this.Try_Cast, this.Lpar, instring ?? this.Instring, this.Aas, type ?? this.Type, this.Rpar);
			// Passes the new node and the optional token source to the base TrackCopy before
			// returning it.
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}
		#endregion

		#region Replace method overloads
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, tokens included, goes through the replacer context in slot order and a
			// new node is built from the results; this node is left unchanged.
			return SfEmit.Instance.CreateTryCastFunction(
				ctx.Apply(this.Try_Cast),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.Instring),
				ctx.Apply(this.Aas),
				ctx.Apply(this.Type),
				ctx.Apply(this.Rpar));
		}		
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SfLanguageServices.Instance;
			}
		}

		static SfTryCastFunction()
		{
			// Copying SfLanguageServices.InitToken forces that class's static initialization when
			// this type is first used.
			InitToken = SfLanguageServices.InitToken;
		}
	}
}
