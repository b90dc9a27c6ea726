/*
 * Represents a parenthesized, comma-separated list of on-mismatch values as an immutable syntax
 * tree node with an opening punctuator, a sequence and a closing punctuator. The internal
 * constructors reject null members and then delegate to protected constructors that only assign
 * fields, while the error constructors leave every member unset. Traversal reaches the three
 * members through the slot API in source order, Copy and Replace rebuild the node through OraEmit,
 * and the nested Serializer writes and reads the members in that same order. The nested Builder
 * gathers a new sequence and yields a node, either by copying an origin or by emitting a fresh
 * one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraJsonValueOnMismatchValues : OraCompound
	{
		/// <summary>
		/// Non-null when built through the validating constructors, but the error constructors
		/// never assign it, so on error nodes it and both other members stay null.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<OraOnMismatchValue, SqlComma> Values;
		public readonly SqlPunctuator Rpar;

		public new const string NodeName = "JsonValueOnMismatchValues";

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized output.
		/// </summary>
		private const long uniqueKey = 639276723779769954L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards lpar
		/// and its default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonValueOnMismatchValues(SqlPunctuator lpar, Sequence<OraOnMismatchValue, SqlComma> values, SqlPunctuator rpar)
			: this(MemberValidation(lpar, values, rpar) ? lpar : default(SqlPunctuator), values, rpar, 0)
		{
		}

		/// <summary>
		/// Reports only the first null member, checked in the order Lpar, Values, Rpar; with Values
		/// and Rpar both null, the exception names Values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraOnMismatchValue, SqlComma> values, SqlPunctuator rpar)
		{
			string argumentName = lpar == null ? "Lpar" : values == null ? "Values" : rpar == null ? "Rpar" : null;
			if (argumentName != null)
				throw new ArgumentNullException(argumentName, "OraJsonValueOnMismatchValues must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only sets this signature apart from the validating internal one; it
		/// assigns without checks and is the constructor the serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonValueOnMismatchValues(SqlPunctuator lpar, Sequence<OraOnMismatchValue, SqlComma> values, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			Values = values;
			Rpar = rpar;
		}

		/// <summary>
		/// Same validation as the first constructor, then keeps the supplied source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonValueOnMismatchValues(SqlPunctuator lpar, Sequence<OraOnMismatchValue, SqlComma> values, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, values, rpar) ? lpar : null, values, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueOnMismatchValues(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<OraOnMismatchValue, SqlComma> values, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			Values = values;
			Rpar = rpar;
		}

		/// <summary>
		/// Leaves all members unset; isError decides whether the base marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonValueOnMismatchValues(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text tokens; no member is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueOnMismatchValues(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location, always passing isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueOnMismatchValues(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueOnMismatchValues(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get {
				return OraConstants.JsonValueOnMismatchValues;
			}
		}

		/// <summary>
		/// Maps indexes to members in source order: 0 is Lpar, 1 fills from the whole sequence, 2
		/// is Rpar; any other index throws, so this must agree with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Lpar);
				case 1:
					return Values.Fill(ref slot);
				case 2:
					return slot.Fill(Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonValueOnMismatchValues, Builder>
		{
			protected override OraJsonValueOnMismatchValues CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonValueOnMismatchValues(ref location);
			}

			protected override OraJsonValueOnMismatchValues CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonValueOnMismatchValues(text);
			}

			public override Builder CreateBuilder(OraJsonValueOnMismatchValues node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonValueOnMismatchValues, Builder> Factory
		{
			get {
				// Created on first access and cached in the static field below.
				return factory ?? (factory = new NodeFactory());
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Copies a <see cref="OraJsonValueOnMismatchValues"/> node, optionally changing one or more members in the process.
		/// </summary>
		/// <remarks>This method always returns a new node instance; if no members were supplied the new node is an exact copy of the current node. Comments are untracked members, and as such, they are not part of the node state and are never copied. Location information though is copied.</remarks>
		/// <seealso cref="Replace(ReplacerContext)"/>
		/// <include file="AST.xml" path='doc/members/member[@name="JsonValueOnMismatchValues"]/Copy/*'/>
		[ExcludeFromCodeCoverage]
		public OraJsonValueOnMismatchValues Copy(Sequence<OraOnMismatchValue, SqlComma> values = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Both parentheses always come from this node; only the sequence can change, and a
			// null argument keeps the current one.
			OraJsonValueOnMismatchValues copy = OraEmit.Instance.CreateJsonValueOnMismatchValues(Lpar, values ?? Values, Rpar);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member passes through the replacer context, so a replacement may substitute
			// either punctuator as well as the sequence.
			return OraEmit.Instance.CreateJsonValueOnMismatchValues(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraOnMismatchValue, SqlComma>(Values), ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraJsonValueOnMismatchValues>
		{
			public override long Key
			{
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraJsonValueOnMismatchValues node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: Lpar, then Values, then
				// Rpar.
				ctx.Write<SqlPunctuator>(node.Lpar);
				SequenceExt.Serialize<OraOnMismatchValue, SqlComma>(node.Values, ctx);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override OraJsonValueOnMismatchValues CreateObject(SerializerContext ctx)
			{
				// Reads members in write order and uses the non-validating constructor, so null
				// members are not rejected here.
				return new OraJsonValueOnMismatchValues((SqlPunctuator)ctx.Read(), Sequence<OraOnMismatchValue, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonValueOnMismatchValues>
		{
			public Builder(OraJsonValueOnMismatchValues origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					values = origin.Values;
				}
			}

			public override int TypeId {
				get {
					return OraConstants.JsonValueOnMismatchValues;
				}
			}

			/// <exclude/>
			private Sequence<OraOnMismatchValue, SqlComma> values;

			private SequenceBuilder<OraOnMismatchValue, SqlComma> valuesBuilder;

			/// <include file="AST.xml" path='doc/members/member[@name="JsonValueOnMismatchValues"]/Values/*'/>
			public SequenceBuilder<OraOnMismatchValue, SqlComma> ValuesBuilder
			{
				get {
					// Created lazily from whatever Values holds at first access, so later edits
					// through it start from that sequence.
					return this.valuesBuilder ?? (this.valuesBuilder = CreateSequenceBuilder<OraOnMismatchValue, SqlComma>(values));
				}
			}

			/// <include file="AST.xml" path='doc/members/member[@name="JsonValueOnMismatchValues"]/Values/*'/>
			public Sequence<OraOnMismatchValue, SqlComma> Values
			{
				get { return values; }
				set { 
					values = value;
					SetModified();
					// Dropping the cached sequence builder lets the assigned sequence take effect
					// in BuildImpl; otherwise the builder's contents would override it.
					this.valuesBuilder = null;
				}
			}

			protected override OraJsonValueOnMismatchValues BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, Copy keeps its parentheses; a pending sequence builder wins
					// over the stored values, and a null result keeps the origin's sequence.
					return Origin.Copy(((BaseBuilder<Sequence<OraOnMismatchValue, SqlComma>>)valuesBuilder)?.Build() ?? values, CopyTrackerToken);
				}
				try
				{
					// Without an origin the node is emitted from the sequence and the builder's
					// comments; an ArgumentNullException for a missing member is rethrown as a
					// missing-member exception.
					return OraEmit.Instance.JsonValueOnMismatchValues(((BaseBuilder<Sequence<OraOnMismatchValue, SqlComma>>)valuesBuilder)?.Build() ?? values, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
