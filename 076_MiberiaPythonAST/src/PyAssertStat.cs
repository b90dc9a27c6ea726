/*
 * Represents a Python assert statement as an immutable syntax node holding the assert keyword, the
 * tested expression and an optional comma expression. Validating internal constructors reject a
 * null keyword or expression. Protected constructors either assign fields directly or build error
 * nodes from a location or raw text. Tree walkers read the children through GetSlot in the order
 * keyword, expression, comma expression, and Replace and the serializer use the same order. New or
 * changed nodes come from the nested Builder, which either copies an origin node or asks PyEmit
 * for a fresh one.
 */
namespace Miberia.Python.AST
{
	using AST = Zenletia.Common.AST;
	using System;
	using System.ComponentModel.Composition;
	using Serialization = Zenletia.Common.Serialization;
	using Tools = Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	
	public class PyAssertStat : PySmallStat
	{
		public readonly PyKeyword Assert;
		public readonly PyExpr Expr;
		/// <summary>
		/// Holds the part after the comma in an assert statement, which Python allows to be absent.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<PyCommaExpr> CommaExpr;
		
		public const string NodeName = "AssertStat";
		
		private static PyAssertStat.NodeFactory factory;
		
		/// <summary>
		/// Identifies this node type in serialized data through Serializer.Key, so data written
		/// under another value would no longer map to this class.
		/// </summary>
		private const long uniqueKey = 637781333233537511;
		
		/// <summary>
		/// MemberValidation either throws or returns true, so this conditional always passes assert
		/// through and its null branch is never taken; it only forces the check to run before
		/// chaining.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyAssertStat(PyKeyword assert, PyExpr expr, Zenletia.Common.AST.Option<PyCommaExpr> commaExpr)
			: this(MemberValidation(assert, expr) ? @assert : null, @expr, @commaExpr, 0)
		{
		}
		
		/// <summary>
		/// Throws ArgumentNullException naming the first null required member, checking Assert
		/// before Expr; for example a null keyword with a valid expression reports "Assert".
		/// CommaExpr is never checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword assert, PyExpr expr)
		{
			string memberName = assert == null ? "Assert" : expr == null ? "Expr" : null;
			
			if (memberName != null)
				throw new ArgumentNullException(memberName, "PyAssertStat must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// Assigns members without validation. The int argument only separates this overload from
		/// the validating one with the same leading parameters, and Serializer.CreateObject uses
		/// it, so deserialized nodes skip the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyAssertStat(PyKeyword assert, PyExpr expr, Zenletia.Common.AST.Option<PyCommaExpr> commaExpr, int __filler)
			: base(0)
		{
			this.Assert = assert;
			this.Expr = expr;
			this.CommaExpr = commaExpr;
		}
		
		/// <summary>
		/// Runs the same check as the location-free constructor, then records the source location
		/// with the node not marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyAssertStat(PyKeyword assert, PyExpr expr, Zenletia.Common.AST.Option<PyCommaExpr> commaExpr, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(assert, expr) ? @assert : null, @expr, @commaExpr)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssertStat(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyword assert, PyExpr expr, Zenletia.Common.AST.Option<PyCommaExpr> commaExpr)
			: base(ref locationInfo, false)
		{
			this.Assert = assert;
			this.Expr = expr;
			this.CommaExpr = commaExpr;
		}
		
		/// <summary>
		/// Shared by the error variants: stores a location and an error flag and leaves all three
		/// members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyAssertStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Error node built from raw text atoms; the members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyAssertStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyAssertStat(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssertStat(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.AssertStat; }
		}
		
		/// <summary>
		/// Maps a child index to a member: 0 keyword, 1 expression, 2 the optional comma
		/// expression, whose Option fills the slot itself. Any other index throws, so callers must
		/// stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Assert);
				case 1: return slot.Fill(this.Expr);
				case 2: return this.CommaExpr.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}
		
		/// <summary>
		/// Created on first access and cached in a static field shared by all instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyAssertStat,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Keeps this node's keyword and swaps in the given parts, with a null argument keeping the
		/// current member. TrackCopy then links the clone through the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyAssertStat Copy(PyExpr expr = null, Zenletia.Common.AST.Option<PyCommaExpr>? commaExpr = null, Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = PyEmit.Instance.CreateAssertStat(this.Assert, expr ?? this.Expr, commaExpr ?? this.CommaExpr);
			TrackCopy(clone, trackerTokenSource);
			
			return clone;
		}
		
		/// <summary>
		/// Passes each child through the replacer context in slot order and builds a new node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateAssertStat(
				ctx.Apply<PyKeyword>(this.Assert),
				ctx.Apply<PyExpr>(this.Expr),
				ctx.Apply<PyCommaExpr>(this.CommaExpr));
		}
		
		/// Factory class for PyAssertStat nodes
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PyAssertStat,Builder>
		{
			protected override PyAssertStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyAssertStat(ref location);
			}
			
			protected override PyAssertStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyAssertStat(text);
			}
			
			public override Builder CreateBuilder(PyAssertStat node)
			{
				return new Builder(node);
			}
		}
		
		[Export(typeof(Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAssertStat>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// Writes the children in the order CreateObject reads them back: keyword, expression,
			/// then the Option, which writes itself. Changing the order on one side only breaks
			/// reading.
			/// </summary>
			protected override void WriteChildren(PyAssertStat node, Serialization.SerializerContext ctx)
			{
				ctx.Write<PyKeyword>(node.Assert);
				ctx.Write<PyExpr>(node.Expr);
				node.CommaExpr.Serialize(ctx);
			}
			
			protected override PyAssertStat CreateObject(Serialization.SerializerContext ctx)
			{
				PyAssertStat result = new PyAssertStat(
					(PyKeyword)ctx.Read(),
					(PyExpr)ctx.Read(),
					Zenletia.Common.AST.Option<PyCommaExpr>.Read(ctx),
					0);
				
				return result;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAssertStat>
		{
			/// <summary>
			/// The builder keeps no keyword field: a copy takes the origin's keyword, and otherwise
			/// PyEmit supplies it.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<PyExpr> expr;
			private Zenletia.Common.AST.BaseBuilder.Member<PyCommaExpr> commaExpr;
			
			public Builder(PyAssertStat origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.expr.Value = origin.Expr;
					// Copies the comma expression only when present, leaving the member unset
					// otherwise.
					if (origin.CommaExpr.HasValue) this.commaExpr.Value = origin.CommaExpr.Value;
				}
			}
			
			public override int TypeId
			{
				get { return PyConstants.AssertStat; }
			}
			
			public PyExpr Expr
			{
				get { return expr.Value; }
				// Rejects null because the expression is required; the CommaExpr setter below
				// accepts null.
				set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}
			
			public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
					where TNode : PyExpr
					where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
			}
			
			public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyExpr => expr.SetBuilder(builder, this);
			
			public AST.MemberProxy<PyExpr> GetExprSlot()
			{
				// The static lambda returns the expr field by reference, so the proxy reads and
				// writes this builder's member in place.
				return CreateMemberProxy<Builder, PyExpr>(this, static (builder) => ref builder.expr);
			}
			
			public PyCommaExpr CommaExpr
			{
				get { return commaExpr.Value; }
				set { commaExpr.SetValue(value, this); }
			}
			
			public TBuilder GetCommaExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
					where TNode : PyCommaExpr
					where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder<PyCommaExpr, TNode, TBuilder>(factory, ref commaExpr);
			}
			
			public void SetCommaExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyCommaExpr => commaExpr.SetBuilder(builder, this);
			
			public AST.MemberProxy<PyCommaExpr> GetCommaExprSlot()
			{
				return CreateMemberProxy<Builder, PyCommaExpr>(this, static (builder) => ref builder.commaExpr);
			}
			
			/// <summary>
			/// A nested comma-expression builder, when one exists, wins over the stored value. With
			/// an origin the result is a Copy keeping the origin's keyword; otherwise PyEmit
			/// creates the node with the builder's comments, and an ArgumentNullException from that
			/// call is rethrown through GetMissingMemberException.
			/// </summary>
			protected override PyAssertStat BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.expr.GetValue(), Zenletia.Common.AST.Option.New(this.commaExpr.Builder?.Build() ?? this.commaExpr.Value), this.CopyTrackerToken);
				
				try
				{
					return PyEmit.Instance.AssertStat(this.expr.GetValue(), this.commaExpr.Builder?.Build() ?? this.commaExpr.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
