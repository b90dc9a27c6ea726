/*
 * Models a syntax tree node built from a Collate keyword, optional opening and closing
 * parentheses, and a comma-separated list of literal expressions. The internal constructors
 * validate the required children and then delegate to protected constructors that only assign
 * fields. Other protected constructors build error nodes for the nested factory. GetSlot exposes
 * the four children by index in source order, and the serializer writes and reads them in that
 * same order. Copy and Replace produce new nodes through BQEmit instead of changing this one, and
 * the nested Builder collects edits and then either copies an origin node or emits a fresh one.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// All four children are readonly fields, so any change goes through Copy, Replace or the
	/// Builder and yields a new node.
	/// </summary>
	public class BQCollate : BQCompound
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Collate;
		/// <summary>
		/// Lpar and Rpar are Option values that MemberValidation never checks, so either may be
		/// empty; only Collate and Literal are required.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
		public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> Literal;
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
		public new const string NodeName = "Collate";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723729969065L;
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes collate
		/// through. Evaluating it inside the this(...) argument list makes a null child throw
		/// before any field is assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQCollate(Miberia.AnsiSql.AST.SqlKeyword collate, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literal, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar) : this(MemberValidation(collate, literal)?collate:null, lpar, literal, rpar, 0) 
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword collate, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literal)
		{
			// Reports only the first null it finds, checking collate before literal; for example,
			// with both null the name is NodeName, which holds "Collate".
			string argName;
			argName=(collate==null?NodeName:(literal==null?"Literal":null));
			if (argName!=null) throw new ArgumentNullException(argName, "BQCollate must not contain null members.");
			return true;
		}
		/// <summary>
		/// Assigns fields without validation. The unused int parameter only separates this overload
		/// from the internal one with the same child types, and the Serializer calls it directly
		/// with 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCollate(Miberia.AnsiSql.AST.SqlKeyword collate, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literal, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, int __filler) : base(0)
		{
			this.Collate = collate;
			this.Lpar = lpar;
			this.Literal = literal;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Runs the same validation as the four-argument constructor, but also records the source
		/// location and passes false as isError.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQCollate(Miberia.AnsiSql.AST.SqlKeyword collate, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literal, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(collate, literal)?collate:null, lpar, literal, rpar)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCollate(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword collate, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literal, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar) : base(ref locationInfo, false)
		{
			this.Collate = collate;
			this.Lpar = lpar;
			this.Literal = literal;
			this.Rpar = rpar;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCollate(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Builds a node from raw atom text for NodeFactory's error path; every child field is left
		/// unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQCollate(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Error node with only a location: it passes true as isError and leaves every child field
		/// unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQCollate(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCollate(PlainAtom node) : base(node)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return BQConstants.Collate; } }
		/// <summary>
		/// Index must be 0 to 3 to agree with SlotCount, and slots follow source order Collate,
		/// Lpar, Literal, Rpar. Any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index) {
			case 0:
				return slot.Fill(Collate);
			case 1:
				return Lpar.Fill(ref slot);
			case 2:
				return Literal.Fill(ref slot);
			case 3:
				return Rpar.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		/// <summary>
		/// Created on first access and cached in the static field for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<BQCollate, BQCollate.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// A null argument keeps the current child. For a parenthesis, true inserts a new
		/// punctuator token and false removes it. For example, Copy(lpar: false) returns a node
		/// without an opening parenthesis while Collate, Literal and Rpar are reused. The keyword
		/// is always reused, and TrackCopy links the result to this node through the optional token
		/// source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public BQCollate Copy(bool? lpar = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literal = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = BQEmit.Instance.CreateCollate(Collate, lpar.HasValue?(lpar.Value?(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar:(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty):Lpar, literal ?? Literal, rpar.HasValue?(rpar.Value?(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar:(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty):Rpar);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Runs the context over every child in slot order and emits a new node from the results,
		/// leaving this one unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return BQEmit.Instance.CreateCollate(ctx.Apply(Collate), ctx.Apply(Lpar), ctx.Apply(Literal), ctx.Apply(Rpar));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQCollate, BQCollate.Builder>
		{
			protected override BQCollate CreateErrorNode (ref LocationInfo location)
			{
				return new BQCollate(ref location);
			}
			protected override BQCollate CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new BQCollate(text);
			}
			public override Builder CreateBuilder (BQCollate node)
			{
				return new Builder (node);
			}
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
		/// the same order (Collate, Lpar, Literal, Rpar), or children read back land in the wrong
		/// fields.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQCollate>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(BQCollate node, SerializerContext ctx)
			{
				ctx.Write(node.Collate);
				node.Lpar.Serialize(ctx);
				node.Literal.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}
			/// <summary>
			/// Uses the unvalidated constructor, so nothing here checks the values read from the
			/// stream for null.
			/// </summary>
			protected override BQCollate CreateObject(SerializerContext ctx)
		{
				return new BQCollate((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 0);
			}
		}
		
			
		/// <summary>
		/// Holds pending edits as one nullable flag per parenthesis plus the literal sequence; a
		/// null flag means keep what the origin has.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<BQCollate>
		{
			/// <summary>
			/// A parenthesis flag is set to true only when the origin has that parenthesis.
			/// Otherwise it stays null, which Copy treats as keeping the origin's empty option.
			/// </summary>
			public Builder(BQCollate origin = null) : base(origin)
			{
				if (!(origin is null))
				{
					if (origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					literal = origin.Literal;
					if (origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
				}
			}
			public override int TypeId { get { return BQConstants.Collate; } }
			public bool? Lpar { get { return lpar; } set { lpar = value; SetModified(); } }
			/// <summary>
			/// Created on first use from the current literal sequence. Assigning Literal discards
			/// it, so later edits start from the new sequence.
			/// </summary>
			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> LiteralBuilder 
			{
				get { return literalBuilder??(literalBuilder = CreateSequenceBuilder(literal)); }
			}
			public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> Literal { get { return literal; } set { literal = value; SetModified(); literalBuilder = null; } }
			public bool? Rpar { get { return rpar; } set { rpar = value; SetModified(); } }
			
		
			
			private bool? lpar;
			private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literal;
			private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlComma> literalBuilder;
			private bool? rpar;
			/// <summary>
			/// The sequence builder's output takes precedence over the plain field. With an origin,
			/// the node comes from Origin.Copy. Without one, BQEmit creates it, and an
			/// ArgumentNullException for a missing required child is turned into the builder's
			/// missing-member exception.
			/// </summary>
			protected override BQCollate BuildImpl()
			{
				if (!(Origin is null))
				{
					return Origin.Copy(lpar, literalBuilder?.Build() ?? literal, rpar, CopyTrackerToken);
				}
				try 
				{
					return BQEmit.Instance.Collate(lpar, literalBuilder?.Build() ?? literal, rpar, Comments);
				}
				catch(ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
