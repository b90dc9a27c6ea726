/*
 * Represents an Oracle "IS [NOT] EMPTY" predicate as an immutable syntax node holding the tested
 * expression, the IS keyword, an optional NOT and the EMPTY keyword. The internal constructors
 * check the three required members and then chain to protected ones that only assign fields, while
 * the error-node constructors leave every member unset. Slot access, the serializer and Replace
 * all walk the children in the same source order. A nested builder holds the two replaceable
 * members and builds either by copying an origin node or through OraEmit, and the nested factory
 * hands out builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraIsEmptyPredicate : SqlPredicate
    {
		public readonly SqlExpr Predicative;

		public readonly SqlKeyword Is;

		/// <summary>
		/// Optional NOT. Its absence gives plain IS EMPTY, and unlike the other three members it is
		/// never checked for null.
		/// </summary>
		public readonly Option<SqlNotKeywordBase> Not;

		public readonly SqlKeyword Empty;



		/// <summary>
		/// Type of OraIsEmptyPredicate.
		/// </summary>
		public new const string NodeName = "IsEmptyPredicate";
		
		private static readonly Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Key the serializer uses to recognise this node type, so it must stay fixed for stored
		/// trees to read back.
		/// </summary>
		private const long uniqueKey = 639276723780186265L;

		static OraIsEmptyPredicate()
		{
			// Copies the shared token from OraLanguageServices, so that type's static state is
			// touched before any instance of this node exists.
			InitToken = OraLanguageServices.InitToken;
		}

		protected override Precedence Precedence
		{
			get { return Precedence.RelationalAndTypeTesting; }
		}

		/// <summary>
		/// Validation has to run inside the chained call because the base constructor runs first.
		/// The ternary always yields predicative or throws, and the trailing 0 only selects the
		/// assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage] // Nothing to test
		internal OraIsEmptyPredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword empty) : this(MemberValidation(predicative, @is, empty) ? predicative : null, @is, @not, empty, 0)
		{

		}
		
		[ExcludeFromCodeCoverage] // Nothing to test
		private static bool MemberValidation(SqlExpr predicative, SqlKeyword @is, SqlKeyword empty)
		{
			// Checks run in member order, so the first null is the one reported; for example, a
			// null predicative together with a null empty reports Predicative.
			string argName;
			if (predicative == null) argName = nameof(Predicative);
			else if (@is == null) argName = nameof(Is);
			else if (empty == null) argName = nameof(Empty);
			else return true;
			throw new ArgumentNullException(argName, "OraIsEmptyPredicate must not contain null members.");
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		protected OraIsEmptyPredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword empty, int __filler) : base(0)
		{
		    _ = InitToken;
			Predicative = predicative;
			Is = @is;
			Not = @not;
			Empty = empty;
		}		

		/// <summary>
		/// Same validation as the other internal constructor, but it also records the source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage] // Nothing to test
		internal OraIsEmptyPredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword empty, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(predicative, @is, empty) ? predicative : null, @is, @not, empty)
		{

		}

		[ExcludeFromCodeCoverage] // Nothing to test
		protected OraIsEmptyPredicate(ref LocationInfo locationInfo, SqlExpr predicative, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword empty) : base(ref locationInfo, false)
		{            
  		 	
			_ = InitToken; 	
			Predicative = predicative;
			Is = @is;
			Not = @not;
			Empty = empty;
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		protected OraIsEmptyPredicate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		    _ = InitToken;
		}
		
 		/// <summary>
 		/// Error node built from raw text, used by NodeFactory.
 		/// </summary>
 		[ExcludeFromCodeCoverage] // Nothing to test
		protected internal OraIsEmptyPredicate(Sequence<PlainAtom> text) : base(text)
		{
		    _ = InitToken;
		}

		/// <summary>
		/// Passes true as the error flag and sets no members; NodeFactory uses this for error nodes
		/// made from a location.
		/// </summary>
		[ExcludeFromCodeCoverage] // Nothing to test
		protected internal OraIsEmptyPredicate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		    _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage] // Nothing to test
		protected OraIsEmptyPredicate(PlainAtom node) : base(node)
		{
		    _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage] // Nothing to test
		protected override int AstType
		{
			get { return OraConstants.IsEmptyPredicate; }
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 3 follow source order, with NOT delegated to the Option so the slot can
			// stay empty. Any other index throws ArgumentException.
			switch (index)
			{
				case 0:
					return slot.Fill(Predicative);
				case 1:
					return slot.Fill(Is);
				case 2:
					return Not.Fill(ref slot);
				case 3:
					return slot.Fill(Empty);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		protected override int SlotCount
		{
			// Must equal the number of cases handled in GetSlot.
			get { return 4; }
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		public static Factory<OraIsEmptyPredicate, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage] // Nothing to test
		public OraIsEmptyPredicate Copy(SqlExpr predicative = null, Option<SqlNotKeywordBase>? @not = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current member. Because @not is a nullable Option, passing
			// an empty Option clears NOT rather than keeping it, and Is and Empty are always
			// reused.
			var copy = OraEmit.Instance.CreateIsEmptyPredicate(
				predicative ?? Predicative, 
				Is, 
				@not == null ? Not : @not.Value, 
				Empty
			);
			// Registers the new node as a copy of this one through the given token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		protected override Compound Replace (ReplacerContext ctx)
		{
		    // Unlike Copy, the context is applied to every child, keywords included.
		    return OraEmit.Instance.CreateIsEmptyPredicate(
				ctx.Apply(Predicative), 
				ctx.Apply(Is), ctx.Apply(Not), 
				ctx.Apply(Empty)
			);
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage] // Nothing to test
		#region Nested Node Factory Class

		private class NodeFactory : Factory<OraIsEmptyPredicate, Builder>
		{
		    protected override OraIsEmptyPredicate CreateErrorNode(ref LocationInfo location)
		    {
		        return new OraIsEmptyPredicate(ref location);
		    }
		    
		    protected override OraIsEmptyPredicate CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new OraIsEmptyPredicate(text);
		    }

			public override Builder CreateBuilder(OraIsEmptyPredicate node)
			{
				return new Builder(node);
			}
		}
		
		#endregion

		#region Nested Serializer Class

		[ExcludeFromCodeCoverage] // Nothing to test
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraIsEmptyPredicate>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraIsEmptyPredicate node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Predicative);
				ctx.Write(node.Is);
				node.Not.Serialize(ctx);
				ctx.Write(node.Empty);
			}

			protected override OraIsEmptyPredicate CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so deserialized members skip
				// MemberValidation.
				return new OraIsEmptyPredicate((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlNotKeywordBase>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}

		}
		#endregion

		#region Nested Node Builder Class

		[ExcludeFromCodeCoverage] // Nothing to test
		public class Builder : CompoundBuilder<OraIsEmptyPredicate>
		{
			private Member<SqlExpr> predicative;
			private Member<SqlNotKeywordBase> not;



			public Builder(OraIsEmptyPredicate origin = null) : base(origin)
			{
				// Only the expression and NOT are taken from the origin; the keywords come back at
				// build time through Copy.
				if (origin != null)
				{
					predicative.Value = origin.Predicative;
					if (origin.Not.HasValue) not.Value = origin.Not.Value;
				}
			}

			public override int TypeId 
			{ 
			    get { return OraConstants.IsEmptyPredicate; } 
			}

			#region Properties bound to origin members slots
			public SqlExpr Predicative
			{
				get { return predicative.Value; }

				// Null is rejected here, whereas the Not setter passes its value through
				// unchecked.
				set { predicative.SetValue(value ?? throw new ArgumentNullException("value", "Predicative value can't be null."), this); }
			}

			public TBuilder GetPredicativeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return GetBuilder(factory, ref predicative);
			}

			public void SetPredicativeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				predicative.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetPredicativeSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, static self => ref self.predicative);
			}

			public SqlNotKeywordBase Not
			{
				get { return not.Value; }

				set { not.SetValue(value, this); }
			}

			public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return GetBuilder(factory, ref not);
			}

			public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
			{
				not.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNotKeywordBase> GetNotSlot()
			{
				return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, static self => ref self.not);
			}

			#endregion

			#region Build methods

			protected override OraIsEmptyPredicate BuildImpl()
			{
				if (Origin != null)
				{					
					// With an origin, a pending NOT builder wins over the stored NOT value, and IS
					// and EMPTY are kept from the origin via Copy.
					return Origin.Copy(predicative.GetValue(), not: not.Builder?.Build() ?? not.Value, trackerTokenSource: CopyTrackerToken);									
				}
				
				try
				{
					// Without an origin, OraEmit supplies the keywords and attaches the builder's
					// comments.
					return OraEmit.Instance.IsEmptyPredicate(predicative.GetValue(), not.Builder?.Build() ?? not.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A null required member surfaces as ArgumentNullException and is turned into
					// the builder's missing-member error.
					throw GetMissingMemberException(ex);
				}
			}

			#endregion
		}

		#endregion // Nested Node Builder Class
	}
}
