/*
 * Defines an immutable syntax-tree node that holds a WITH keyword followed by a comma-separated
 * sequence of SQL expressions, along with its factory, serializer and builder. Regular nodes come
 * from the internal constructors, which run MemberValidation before chaining to a protected
 * constructor that stores both members. Error nodes come from the location or text constructors
 * and leave both members null. Tree walkers reach the children through GetSlot and SlotCount, and
 * the Serializer writes and reads them in one fixed order. The Builder collects a new expression
 * sequence and makes a node either by copying its origin or through TSqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Creates an immutable WithExprSequence node to be added to a <see cref="IAST"/> tree.
	/// </summary>
	/// <remarks>
	/// This class requires a string constructor call to provide the following members that constitute the node:
	/// <list type="table">
	/// <item>
	/// <term><c><paramref name="with"/></c</term>
	/// <description><c><see cref="Miberia.AnsiSql.AST.SqlKeyword"/></c> — This member must not be <c>null</c>.</description>
	/// </item>
	/// <item>
	/// <term><c><paramref name="exprSequence"/></c</term>
	/// <description><c><see cref="Zenletia.Common.AST.Sequence{SqlExpr, SqlComma}"/></c></description>
	/// </item>
	/// </list>
	/// </remarks>
	public class TSqlWithExprSequence
		: TSqlCompound
	{
		public readonly SqlKeyword With;
		public readonly Sequence<SqlExpr, SqlComma> ExprSequence;
		public const string NodeName = "WithExprSequence";

		/// <remarks>
		/// This constructor should not be invoked directly. It is needed by the <see cref="Factory"/> interface.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal TSqlWithExprSequence(SqlKeyword with, Sequence<SqlExpr, SqlComma> exprSequence)
			: this(MemberValidation(with, exprSequence) ? with : null, exprSequence, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming the first null member, checking With before
		/// ExprSequence, so when both are null the parameter name is "With"; otherwise it returns
		/// true. The internal constructors call it inside their chaining expression, so the check
		/// runs before any field is set, and because it can only throw or return true, the ternary
		/// there always passes the original with.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword with, Sequence<SqlExpr, SqlComma> exprSequence)
		{
			string memberWithNullValue = null;
			if (with == null) memberWithNullValue = "With";
			else if (exprSequence == null) memberWithNullValue = "ExprSequence";
			if (memberWithNullValue != null)
			throw new ArgumentNullException(memberWithNullValue, "TSqlWithExprSequence must not contain null members.");

			return true;
		}

		/// <summary>
		/// Do not use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithExprSequence(SqlKeyword with, Sequence<SqlExpr, SqlComma> exprSequence, int __filler)
			: base(0)
		{
			// Stores the members unchecked; the Serializer's CreateObject uses this constructor
			// directly, so deserialized nodes do not pass through MemberValidation.
			this.With = with;
			this.ExprSequence = exprSequence;
		}

		/// <remarks>
		/// This constructor should not be invoked directly. It is needed by the <see cref="Factory"/> interface.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal TSqlWithExprSequence(SqlKeyword with, Sequence<SqlExpr, SqlComma> exprSequence, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, exprSequence) ? with : null, exprSequence) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithExprSequence(ref LocationInfo locationInfo, SqlKeyword with, Sequence<SqlExpr, SqlComma> exprSequence)
			: base(ref locationInfo, false)
		{
			this.With = with;
			this.ExprSequence = exprSequence;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithExprSequence(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text atoms; With and ExprSequence stay null, so code reading
		/// them must allow for null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlWithExprSequence(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlWithExprSequence(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithExprSequence(PlainAtom node)
			:base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.WithExprSequence; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword, filled directly; slot 1 is delegated to the sequence's own
			// Fill. Any other index throws, so SlotCount must stay at 2 to match.
			return
				index == 0? slot.Fill(this.With): 
				index == 1? this.ExprSequence.Fill(ref slot): 
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{
			get	{ return 2; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TSqlWithExprSequence, Builder>
		{
			protected override TSqlWithExprSequence CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlWithExprSequence(ref location);
			}

			protected override TSqlWithExprSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlWithExprSequence(text);
			}

			public override Builder CreateBuilder(TSqlWithExprSequence node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlWithExprSequence, Builder> Factory 
		{
			get	{ return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<TSqlWithExprSequence>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes With before ExprSequence; CreateObject reads them back in the same order, so
			/// both methods must change together.
			/// </summary>
			protected override void WriteChildren(TSqlWithExprSequence node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				node.ExprSequence.Serialize(ctx);
			}

			protected override TSqlWithExprSequence CreateObject(SerializerContext ctx)
			{
				return new TSqlWithExprSequence((SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<TSqlWithExprSequence>
		{
			/// <summary>
			/// Only ExprSequence is carried over from an origin; With stays on Origin and is reused
			/// when BuildImpl calls Copy.
			/// </summary>
			public Builder(TSqlWithExprSequence origin = null)
				:base(origin)
			{
				if (origin != null)
				{
					this.exprSequence = origin.ExprSequence;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.WithExprSequence; }
			}

			public SequenceBuilder<SqlExpr, SqlComma> ExprSequenceBuilder
			{
				// Created lazily from the current exprSequence; once it exists, BuildImpl builds
				// from it instead of from the stored sequence.
				get { return exprSequenceBuilder ?? (exprSequenceBuilder = CreateSequenceBuilder(exprSequence)); }
			}

			public Sequence<SqlExpr, SqlComma> ExprSequence
			{
				get { return exprSequence; }
				set 
				{ 
					exprSequence = value;
					SetModified();
					// Dropping the builder lets the newly assigned sequence win in BuildImpl;
					// otherwise later builds would still use the old builder's contents.
					this.exprSequenceBuilder = null;
				}
			}

			protected override TSqlWithExprSequence BuildImpl()
			{
				if (Origin != null)
				{
					// Keeps the origin's With and replaces only the sequence; if both the builder
					// and the field are null, Copy falls back to the origin's sequence.
					return Origin.Copy(exprSequenceBuilder?.Build() ?? this.exprSequence, CopyTrackerToken);
				}
				else
				{
					try
					{
						// An ArgumentNullException from TSqlEmit is rewrapped by
						// GetMissingMemberException.
						return TSqlEmit.Instance.WithExprSequence(exprSequenceBuilder?.Build() ?? this.exprSequence, Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
			Sequence<SqlExpr, SqlComma> exprSequence;
			SequenceBuilder<SqlExpr, SqlComma> exprSequenceBuilder;
		}

		#region Misc
		[ExcludeFromCodeCoverage]
		public TSqlWithExprSequence Copy(Sequence<SqlExpr, SqlComma> exprSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current sequence, so Copy cannot clear ExprSequence;
			// node.Copy() yields a new node with the same two members, recorded through TrackCopy.
			var copy = TSqlEmit.Instance.CreateWithExprSequence(this.With, (exprSequence ?? this.ExprSequence));
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs each child through the replacer context in slot order and builds a fresh node
			// from the results.
			return TSqlEmit.Instance.CreateWithExprSequence(
				ctx.Apply(this.With),
				ctx.Apply(this.ExprSequence));
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723842624263;
		#endregion
	}
}
