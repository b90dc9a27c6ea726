/*
 * Defines the syntax-tree node for session transaction characteristics: a transaction keyword
 * followed by a comma-separated sequence of transaction modes. The internal constructors validate
 * both children, and the node exposes them as two slots. The serializer writes the keyword before
 * the sequence and reads them back in that order. The Builder keeps the modes either as a plain
 * sequence or as a lazily made SequenceBuilder, and BuildImpl prefers the builder's output. It
 * then calls Copy when deriving from an existing node, or SqlEmit when creating a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlSessionTransactionCharacteristics
		: SqlSessionCharacteristic
	{
		
		public readonly SqlKeyword Transaction;
		
		/// <summary>
		/// Transaction modes together with their separating commas; the validating constructors
		/// reject null here.
		/// </summary>
		public readonly Sequence<SqlTransactionMode, SqlComma> TransactionModes;
		
		public const string NodeName = "SessionTransactionCharacteristics";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723486032665L;
		
		/// <exception cref="System.ArgumentNullException" />
		[ExcludeFromCodeCoverage]
		internal SqlSessionTransactionCharacteristics(
			SqlKeyword transaction, 
			Sequence<SqlTransactionMode, SqlComma> transactionModes)
			: this(
				MemberValidation(transaction, transactionModes) ? transaction : null, 
				transactionModes, 
				0)
		{
		}
		/// <summary>
		/// Checks Transaction before TransactionModes, so when both are null the exception names
		/// Transaction; it either returns true or throws, so the caller's conditional always
		/// forwards the original keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword transaction, 
			Sequence<SqlTransactionMode, SqlComma> transactionModes)
		{
			string missingMemberName =
				(transaction == null) ? "Transaction"
				: (transactionModes == null) ? "TransactionModes"
				: null;

			if (missingMemberName != null)
				throw new ArgumentNullException(
					missingMemberName, 
					"SqlSessionTransactionCharacteristics must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Non-validating constructor selected by the int parameter; the serializer's CreateObject
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSessionTransactionCharacteristics(
			SqlKeyword transaction, 
			Sequence<SqlTransactionMode, SqlComma> transactionModes,
			int __filler)
			: base(0)
		{
			this.Transaction = transaction;
			this.TransactionModes = transactionModes;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlSessionTransactionCharacteristics(
			SqlKeyword transaction, 
			Sequence<SqlTransactionMode, SqlComma> transactionModes, 
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(transaction, transactionModes) ? transaction : null, 
				transactionModes)
		{
		}
		
		/// <summary>
		/// Stores both children along with the location and passes false, so the node is not marked
		/// as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSessionTransactionCharacteristics(
			ref LocationInfo locationInfo,
			SqlKeyword transaction, 
			Sequence<SqlTransactionMode, SqlComma> transactionModes)
			: base(ref locationInfo, false)
		{
			this.Transaction = transaction;
			this.TransactionModes = transactionModes;
		}

		[ExcludeFromCodeCoverage]
		protected SqlSessionTransactionCharacteristics(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlSessionTransactionCharacteristics(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlSessionTransactionCharacteristics(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected SqlSessionTransactionCharacteristics(PlainAtom node)
			: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.SessionTransactionCharacteristics; }
		}

		/// <summary>
		/// Slot 0 is the keyword, and slot 1 lets the sequence fill the slot itself and returns its
		/// result; any other index throws, matching SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Transaction);
			if(index == 1)
				return TransactionModes.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlSessionTransactionCharacteristics, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		

		/// <summary>
		/// A null transactionModes argument keeps this node's own sequence, so Copy() clones the
		/// node and Copy(x) replaces only the modes; the keyword is always reused, and TrackCopy
		/// links the new node to this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlSessionTransactionCharacteristics Copy(
			Sequence<SqlTransactionMode, SqlComma> transactionModes = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateSessionTransactionCharacteristics(
				Transaction, 
				transactionModes ?? TransactionModes);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each child through the replacer context, with the sequence going through its
		/// two-type overload, and rebuilds the node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateSessionTransactionCharacteristics(
				ctx.Apply<SqlKeyword>(Transaction), 
				ctx.Apply<SqlTransactionMode, SqlComma>(TransactionModes));
		}
		
		
		[ExcludeFromCodeCoverage]
		class NodeFactory
			: Factory<SqlSessionTransactionCharacteristics, Builder>
		{

			protected override SqlSessionTransactionCharacteristics CreateErrorNode(ref LocationInfo location)
			{
				return new SqlSessionTransactionCharacteristics(ref location);
			}

			protected override SqlSessionTransactionCharacteristics CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new SqlSessionTransactionCharacteristics(text);
			}
			
			public override Builder CreateBuilder(SqlSessionTransactionCharacteristics node)
			{
				return new Builder(node);
			}
		}
		
		
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer
			: Compound.CompoundSerializer<SqlSessionTransactionCharacteristics>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the keyword through the context, then lets the sequence serialize itself;
			/// CreateObject reads them back in this same order, since the constructor arguments are
			/// evaluated left to right.
			/// </summary>
			protected override void WriteChildren(
				SqlSessionTransactionCharacteristics node, 
				SerializerContext ctx)
			{
				ctx.Write(node.Transaction);
				node.TransactionModes.Serialize(ctx);
			}
			
			protected override SqlSessionTransactionCharacteristics CreateObject(SerializerContext ctx)
			{
				return new SqlSessionTransactionCharacteristics(
					(SqlKeyword)ctx.Read(), 
					Sequence<SqlTransactionMode, SqlComma>.Read(ctx), 
					0);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<SqlSessionTransactionCharacteristics>
		{
			/// <summary>
			/// Plain modes value, seeded from the origin's sequence; BuildImpl uses it only while
			/// no sequence builder has been created.
			/// </summary>
			Sequence<SqlTransactionMode, SqlComma> transactionModes;
			SequenceBuilder<SqlTransactionMode, SqlComma> transactionModesBuilder;
			
			public Builder(SqlSessionTransactionCharacteristics origin = null)
				: base(origin)
			{
			
				if(origin != null)
				{
					this.transactionModes = origin.TransactionModes;
				}
			}
			
			
			public override int TypeId { get { return SqlConstants.SessionTransactionCharacteristics; } }
			/// <summary>
			/// Created on first access and seeded from the current transactionModes; once it
			/// exists, its built output takes precedence over the field in BuildImpl.
			/// </summary>
			public SequenceBuilder<SqlTransactionMode, SqlComma> TransactionModesBuilder
			{
				get
				{
					return transactionModesBuilder ?? (
						transactionModesBuilder = CreateSequenceBuilder<SqlTransactionMode, SqlComma>(this.transactionModes));
				}
			}
			public Sequence<SqlTransactionMode, SqlComma> TransactionModes
			{
				get { return this.transactionModes; }
				// Marks the builder as modified and discards any sequence builder, so the assigned
				// value is what BuildImpl uses; for example, edits made through
				// TransactionModesBuilder before this assignment are dropped.
				set
				{
	 				this.transactionModes = value;
					SetModified();	
					transactionModesBuilder = null;
				}
			}
			
			
			
			
			/// <exception cref="MissingMemberException" />
			protected override SqlSessionTransactionCharacteristics BuildImpl()
			{
				// With an origin, the result is a copy of it carrying the current modes, taken
				// from the sequence builder if one was created and otherwise from the field.
				if(Origin != null)
				{
					return Origin.Copy(
						transactionModesBuilder?.Build() ?? transactionModes,
						CopyTrackerToken);
				}
				
				// A fresh node receives only the modes and the collected Comments; any
				// ArgumentNullException from SqlEmit is rethrown as a MissingMemberException.
				try
				{
					return SqlEmit.Instance.SessionTransactionCharacteristics(
						transactionModesBuilder?.Build() ?? transactionModes,
						Comments);
				}
				catch(ArgumentNullException argumentNull)
				{
					throw GetMissingMemberException(argumentNull);
				}
			}
		}
		
	}
}
