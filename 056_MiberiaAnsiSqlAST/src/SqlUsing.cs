/*
 * Models a USING clause as an immutable syntax node. The node holds the USING keyword, optional
 * parentheses and a comma-separated sequence of using items. The internal constructors check the
 * mandatory children and chain to protected ones that assign the fields, and the error
 * constructors build placeholder nodes for syntax errors. GetSlot exposes the four children by
 * index, and the nested Serializer writes and reads them in that same order. Copy and Replace
 * rebuild nodes through SqlEmit, and the nested Builder collects edits, then either copies an
 * origin node or creates a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Represents a USING clause.
	/// </summary>
	[Category("Query")]
	[GrammarElement("USING")]
	public class SqlUsing: SqlSelectBodyClause, ISqlRaiseOption, ISqlCompound
	{
		/// <summary>The USING keyword.</summary>
		public readonly SqlKeyword Using;

		/// <summary>The optional left parenthesis.</summary>
		public readonly Option<SqlPunctuator> Lpar;

		/// <summary>The comma separated arguments.</summary>
		public readonly Sequence<ISqlUsingItem, SqlComma> Arguments;

		/// <summary>The optional right parenthesis.</summary>
		public readonly Option<SqlPunctuator> Rpar;

		/// <summary>The node type name.</summary>
		public const string NodeName = "Using";

		/// <summary>
		/// Created on the first access of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key; the other serializers in these files return different
		/// constants.
		/// </summary>
		private const long uniqueKey = 639276723486433982L;

		/// <summary>
		/// Gets a <see cref="Factory{TNode, TBuilder}"/> object
		/// which allows to create <see cref="SqlUsing"/> nodes
		/// and to obtain their corresponding builder objects of type
		/// <see cref="Builder"/> for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlUsing, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// Validation runs inside the constructor initializer, so a missing member throws before
		/// any field is assigned. MemberValidation either returns true or throws, so the null
		/// branch of the ternary is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUsing(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<ISqlUsingItem, SqlComma> arguments, Option<SqlPunctuator> rpar)
			: this(MemberValidation(@using, arguments)? @using : null, lpar, arguments, rpar, 0)
			{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @using, Sequence<ISqlUsingItem, SqlComma> arguments)
		{
			// The keyword is checked first, so when both members are null the exception names the
			// keyword part; Lpar and Rpar are optional and are not checked.
			string __missingPart = @using == null ? NodeName : arguments == null ? "Arguments" : null;
			if (__missingPart != null)
			{
				// The name of the missing part becomes the exception's parameter name.
				throw new ArgumentNullException(__missingPart, "SqlUsing must not contain null members.");
			}
			return true;
		}

		/// <summary>Constructs a new <see cref="SqlUsing"> node instance.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlUsing(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<ISqlUsingItem, SqlComma> arguments, Option<SqlPunctuator> rpar, int __filler)
			: base(0)
		{
			// The filler argument only separates this overload from the internal constructor with
			// the same leading parameters, and its value is ignored.
			Using = @using;
			Lpar = lpar;
			Arguments = arguments;
			Rpar = rpar;
		}

		/// <summary>
		/// Performs the same validation as the other internal constructor, but passes the source
		/// location on to the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUsing(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<ISqlUsingItem, SqlComma> arguments, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@using, arguments)? @using : null, lpar, arguments, rpar)
			{}
			
		/// <summary>Constructs a new <see cref="SqlUsing"> node instance.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlUsing(ref LocationInfo locationInfo, SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<ISqlUsingItem, SqlComma> arguments, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			Using = @using;
			Lpar = lpar;
			Arguments = arguments;
			Rpar = rpar;
		}

		/// <summary>Constructs a new <see cref="SqlUsing"> node instance to represent a nodified syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlUsing(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlUsing"> node instance to represent a non-parseable syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUsing(Sequence<PlainAtom> text)
			: base(text)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlUsing"> node instance to represent the old version syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUsing(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected SqlUsing(PlainAtom node)
			: base(node)
			{}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.Using;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes follow source order: keyword, left parenthesis, arguments, right
			// parenthesis; SlotCount must stay equal to the number of valid cases here.
			switch (index)
			{
			case 0 : return slot.Fill(Using);
			// The optional and sequence children fill the slot themselves, so this switch does not
			// handle an empty option.
			case 1 : return Lpar.Fill(ref slot);
			case 2 : return Arguments.Fill(ref slot);
			case 3 : return Rpar.Fill(ref slot);
			default : throw new ArgumentException("Index out of bounds");
			}
		}
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		
		/// <summary>Creates a new node instance exactly equal to this one, but containing the specified node as children.</summary>
		[ExcludeFromCodeCoverage]
		public SqlUsing Copy(bool? lpar = null, Sequence<ISqlUsingItem, SqlComma> arguments = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each nullable flag has three meanings: null keeps this node's parenthesis, true
			// inserts a new punctuator, and false removes it. For example, Copy(lpar: false) gives
			// a node with an empty Lpar and an unchanged Rpar, and a null arguments value keeps
			// the current sequence.
			SqlUsing copy_ = SqlEmit.Instance.CreateUsing(Using, lpar == null? Lpar : lpar.Value? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : Option.Empty, arguments ?? Arguments, rpar == null? Rpar : rpar.Value? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : Option.Empty);
			// Links the copy to this node through the optional tracker source before returning it.
			TrackCopy(copy_, trackerTokenSource);
			return copy_;
		}
		
		/// <summary>
		/// Applies the replacer context to every child and builds a new node from the results,
		/// leaving this node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> SqlEmit.Instance.CreateUsing(ctx.Apply(Using), ctx.Apply(Lpar), ctx.Apply(Arguments), ctx.Apply(Rpar));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlUsing, Builder>
		{
			/// <summary>
			/// Error nodes come from the error constructors, which skip member validation.
			/// </summary>
			protected override SqlUsing CreateErrorNode(ref LocationInfo location)
				=> new SqlUsing(ref location);

			protected override SqlUsing CreateErrorNode(Sequence<PlainAtom> text)
				=> new SqlUsing(text);

			public override Builder CreateBuilder(SqlUsing node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlUsing>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlUsing node, SerializerContext ctx)
			{
				ctx.Write(node.Using);
				node.Lpar.Serialize(ctx);
				node.Arguments.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}
			
			/// <summary>
			/// Uses the protected filler constructor, so deserialized members never pass through
			/// MemberValidation.
			/// </summary>
			protected override SqlUsing CreateObject(SerializerContext ctx)
				=> new SqlUsing((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<ISqlUsingItem, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUsing>
		{
			/// <summary>
			/// Null means no change is requested; the constructor sets it to true only when the
			/// origin has a left parenthesis.
			/// </summary>
			bool? lpar;
			Sequence<ISqlUsingItem, SqlComma> arguments;
			SequenceBuilder<ISqlUsingItem, SqlComma> argumentsBuilder;
			bool? rpar;
			
			public Builder(SqlUsing origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// An origin without a left parenthesis leaves lpar null rather than false, so
					// Copy keeps the origin's empty option.
					if (origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					arguments = origin.Arguments;
					if (origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
				}
			}
			
			public override int TypeId => SqlConstants.Using;

			public bool? Lpar
			{
				get => lpar;
				// Marks the builder as modified so the change shows up in the next build.
				set { lpar = value; SetModified(); }
			}

			/// <summary>
			/// Gets the builder for the mandatory <see cref="Arguments"/> child node element for this builder.
			/// </summary>
			public SequenceBuilder<ISqlUsingItem, SqlComma> ArgumentsBuilder => argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments));

			public Sequence<ISqlUsingItem, SqlComma> Arguments
			{
				get => arguments;
				// Setting a new sequence discards any sequence builder; otherwise BuildImpl would
				// prefer that builder's output over the new value.
				set { arguments = value; SetModified(); argumentsBuilder = null; }
			}

			public bool? Rpar
			{
				get => rpar;
				set { rpar = value; SetModified(); }
			}
			
			
			/// <summary>
			/// A pending sequence builder takes precedence over the stored sequence. With an
			/// origin, Copy keeps any member left null. Without an origin, SqlEmit builds the node
			/// with the collected comments, and a missing mandatory member surfaces as an
			/// ArgumentNullException.
			/// </summary>
			protected override SqlUsing BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(lpar, argumentsBuilder?.Build() ?? arguments, rpar, CopyTrackerToken);
				}
				else try
				{
					return SqlEmit.Instance.Using(lpar, argumentsBuilder?.Build() ?? arguments, rpar, Comments);
				}
				catch (ArgumentNullException exc)
				{
					// Converts the null-argument failure into the builder's missing-member
					// exception.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
