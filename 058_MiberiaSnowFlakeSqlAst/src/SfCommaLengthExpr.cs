/*
 * Represents a comma followed by a length expression as an immutable syntax-tree node, with its
 * two children, Comma and LengthExpr, set once at construction. The nested Builder holds only the
 * length expression. It either copies an origin node or asks SfEmit to create a new one. The
 * Serializer writes and reads the children, and NodeFactory produces error nodes and builders.
 * Slot access, serialization, Copy and Replace all use the same child order: Comma, then
 * LengthExpr.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	// Compound class for: (CommaLengthExpr)
	public class SfCommaLengthExpr : SqlCompound
	{
		/// <summary>
		/// Builder class (a.k.a builderclass): can be used to create new instances of SfCommaLengthExpr
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCommaLengthExpr>
		{
			/// <summary>
			/// Holds the length expression until BuildImpl runs; when the builder starts from an
			/// origin node it is preloaded with that node's LengthExpr.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> lengthExpr;

			/// <summary>
			/// Creates a new Builder instance, based on an existing SfCommaLengthExpr node instance. 
			/// </summary>
			public Builder(SfCommaLengthExpr origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.lengthExpr.Value = origin.LengthExpr;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return SfConstants.CommaLengthExpr;
				}
			}
			
			#region LengthExpr

			public SqlExpr LengthExpr
			{
				get
				{
					return this.lengthExpr.Value;
				}
				set
				{
					// A null value raises ArgumentNullException before SetValue is reached, so the
					// stored member stays as it was.
					this.lengthExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "LengthExpr value can't be null."), this);
				}
			}

			public TBuilder GetLengthExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// The member is passed by reference so the base GetBuilder can read and update
				// this builder's slot directly.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.lengthExpr);
			}
			
			public void SetLengthExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				lengthExpr.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetLengthExprSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, m => ref m.lengthExpr);
			}
			
			#endregion
			
			/// <inheritdoc/>
			protected override SfCommaLengthExpr BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, so the origin's Comma token is
				// kept and only LengthExpr can differ; CopyTrackerToken is handed on for tracking
				// the copy.
				if (Origin != null)
					return Origin.Copy(this.lengthExpr.GetValue(), this.CopyTrackerToken);

				try
				{
					// Without an origin, SfEmit creates the node from the length expression and
					// the builder's Comments.
					return SfEmit.Instance.CommaLengthExpr(
						this.lengthExpr.GetValue(),
						this.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// A null member reported by the emitter is rethrown as the base class's
					// missing-member exception rather than as a bare ArgumentNullException.
					throw GetMissingMemberException(ex);
				}
			}
		}
		
		public readonly SqlPunctuator Comma;
		public readonly SqlExpr LengthExpr;

		public const string NodeName = "CommaLengthExpr";
		
		/// <summary>
		/// Initialization synchronizer token. Accessing this token will guarantee
		/// that all of the static members will be initialized before completion.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Fixed key returned by the Serializer to identify this node type in serialized data;
		/// keeping it unchanged keeps existing data readable by this Serializer.
		/// </summary>
		private const long uniqueKey = 639276724022942591L;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfCommaLengthExpr>
		{
			public override long Key
			{
				get
				{
					return SfCommaLengthExpr.uniqueKey;
				}
			}

			/// <summary>
			/// Children are written in slot order, and CreateObject reads them back in the same
			/// order, so the two methods have to change together.
			/// </summary>
			protected override void WriteChildren(SfCommaLengthExpr node, SerializerContext ctx)
			{
			ctx.Write<SqlPunctuator>(node.Comma);
			ctx.Write<SqlExpr>(node.LengthExpr);			}

			protected override SfCommaLengthExpr CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the filler constructor, so deserialized children are
				// assigned without the null check.
				return new SfCommaLengthExpr(
					(SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), 0					);
			}
		}
		
		// Node factory which creates empty and error nodes.
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfCommaLengthExpr, Builder>
		{
			/// <summary>
			/// Error nodes built here carry a location but leave Comma and LengthExpr null; the
			/// text-based overload below also leaves them null.
			/// </summary>
			protected override SfCommaLengthExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SfCommaLengthExpr(ref location);
			}
			// Creates an error node with a text content.
			protected override SfCommaLengthExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfCommaLengthExpr(text);
			}

			// Creates a builder instance based on an existing node instance.
			public override Builder CreateBuilder(SfCommaLengthExpr node)
			{
				return new Builder(node);
			}
		}

		#region Constructors
		/// <summary>
		/// Initializes the node's core members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfCommaLengthExpr(SqlPunctuator comma, SqlExpr lengthExpr)
			:this(MemberValidation(comma, lengthExpr) ? comma : null, lengthExpr, 0)
		{
		}

		/// <summary>
		/// Checks members in declaration order and throws ArgumentNullException naming the first
		/// null one; with both null, the reported name is Comma. It returns true or throws, so the
		/// calling constructors' conditional always passes comma through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator comma, SqlExpr lengthExpr)
		{
			string memberName = 
				comma == null ? "Comma" : 
				lengthExpr == null ? "LengthExpr" : 
				null;
			
			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "SfCommaLengthExpr must not contain null members.");
			
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		// Protected constructor with unused parameter is used to disable member checks by
		// the compile time CNodeGenerator, where needed.
		protected SfCommaLengthExpr(SqlPunctuator comma, SqlExpr lengthExpr, int __filler)
			:base(0)
		{
			// Reading the static token makes sure static initialization, including
			// SfLanguageServices through the static constructor, has run before members are set.
			_ = InitToken;
			this.Comma = comma;
			this.LengthExpr = lengthExpr;
		}

		/// <summary>
		/// Creates an instance from its tag, location info, and members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfCommaLengthExpr(SqlPunctuator comma, SqlExpr lengthExpr, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(comma, lengthExpr) ? comma : null, lengthExpr)
		{
		}

		/// <summary>
		/// Assigns members as given; validation happens only in the internal location-based
		/// constructor that chains here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCommaLengthExpr(ref LocationInfo locationInfo, SqlPunctuator comma, SqlExpr lengthExpr)
			:base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Comma = comma;
			this.LengthExpr = lengthExpr;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCommaLengthExpr(ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		#endregion

		#region Factory-related constructors
		/// <summary>
		/// Text-only error node created by NodeFactory; no children are assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCommaLengthExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCommaLengthExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCommaLengthExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.CommaLengthExpr; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Comma and 1 is LengthExpr, matching SlotCount of 2; any other index,
			// negatives included, throws ArgumentException.
			switch (index)
			{
			case 0: return slot.Fill(this.Comma);
			case 1: return slot.Fill(this.LengthExpr);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			} 
		}

		/// <summary>
		/// Gets the node factory that is capable of creating any kind of node instances of
		/// this type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfCommaLengthExpr, Builder> Factory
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
		public SfCommaLengthExpr Copy(SqlExpr lengthExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null lengthExpr keeps the current one, so Copy() with no arguments yields a node
			// with the same children, while Comma is always carried over.
			var copy = SfEmit.Instance.CreateCommaLengthExpr(this.Comma, lengthExpr ?? this.LengthExpr);
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}
		#endregion

		#region Replace method overloads
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context in slot order and a new node is built
			// from the results; this node itself is not modified.
			return SfEmit.Instance.CreateCommaLengthExpr(
				ctx.Apply(this.Comma),
				ctx.Apply(this.LengthExpr));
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

		static SfCommaLengthExpr()
		{
			// Copying SfLanguageServices.InitToken forces that class's static initialization when
			// this type is first used.
			InitToken = SfLanguageServices.InitToken;
		}
	}
}
