/*
 * Models a view's WITH ... CHECK OPTION clause as an immutable syntax node. It holds three
 * mandatory keywords and an optional check level between WITH and CHECK. The internal constructors
 * check the keywords and chain to protected ones that assign the fields, and the error
 * constructors build placeholder nodes for syntax errors. GetSlot lists the children in source
 * order, and the nested Serializer writes and reads them in that same order. Copy and Replace
 * rebuild nodes through SqlEmit, and the nested Builder tracks only the level, while copying
 * reuses the origin's keywords.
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
	/// The three keywords are required, and only Level may be an empty option.
	/// </summary>
	public class SqlViewWith: SqlViewOption
	{
		/// <summary>The WITH keyword.</summary>
		public readonly SqlKeyword With;

		/// <summary>The optional check level.</summary>
		public Option<SqlViewWithLevel> Level;

		/// <summary>The CHECK keyword.</summary>
		public readonly SqlKeyword Check;

		/// <summary>The OPTION keyword.</summary>
		public readonly SqlKeyword Option_;

		/// <summary>The node type name.</summary>
		public const string NodeName = "ViewWith";

		/// <summary>
		/// Created on the first access of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key; it differs from the constants used by the other
		/// serializers here.
		/// </summary>
		private const long uniqueKey = 639276723486436551L;

		/// <summary>
		/// Gets a <see cref="Factory{TNode, TBuilder}"/> object
		/// which allows to create <see cref="SqlViewWith"/> nodes
		/// and to obtain their corresponding builder objects of type
		/// <see cref="Builder"/> for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlViewWith, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// MemberValidation either returns true or throws, so the null branch of the ternary is
		/// never taken and the fields are only assigned after the check passes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlViewWith(SqlKeyword @with, Option<SqlViewWithLevel> level, SqlKeyword check, SqlKeyword option_)
			: this(MemberValidation(@with, check, option_)? @with : null, level, check, option_, 0)
			{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @with, SqlKeyword check, SqlKeyword option_)
		{
			// The checks run in the order With, Check, Option_, and the first null one names the
			// exception's parameter. For example, a null Check with a present With reports
			// "Check"; Level is never checked.
			string __missingPart = @with == null ? "With" : check == null ? "Check" : option_ == null ? "Option_" : null;
			if (__missingPart != null)
			{
				throw new ArgumentNullException(__missingPart, "SqlViewWith must not contain null members.");
			}
			return true;
		}

		/// <summary>Constructs a new <see cref="SqlViewWith"> node instance.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewWith(SqlKeyword @with, Option<SqlViewWithLevel> level, SqlKeyword check, SqlKeyword option_, int __filler)
			: base(0)
		{
			// The filler argument only separates this overload from the internal constructor with
			// the same leading parameters.
			With = @with;
			Level = level;
			Check = check;
			Option_ = option_;
		}

		/// <summary>
		/// Performs the same validation as the other internal constructor, but passes the source
		/// location on to the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlViewWith(SqlKeyword @with, Option<SqlViewWithLevel> level, SqlKeyword check, SqlKeyword option_, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@with, check, option_)? @with : null, level, check, option_)
			{}
			
		/// <summary>Constructs a new <see cref="SqlViewWith"> node instance.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewWith(ref LocationInfo locationInfo, SqlKeyword @with, Option<SqlViewWithLevel> level, SqlKeyword check, SqlKeyword option_)
			: base(ref locationInfo, false)
		{
			With = @with;
			Level = level;
			Check = check;
			Option_ = option_;
		}

		/// <summary>Constructs a new <see cref="SqlViewWith"> node instance to represent a nodified syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewWith(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlViewWith"> node instance to represent a non-parseable syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlViewWith(Sequence<PlainAtom> text)
			: base(text)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlViewWith"> node instance to represent the old version syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlViewWith(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected SqlViewWith(PlainAtom node)
			: base(node)
			{}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ViewWith;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 1 is the optional level, which fills the slot through Option so that an absent
			// level is handled there; SlotCount must match the four valid cases.
			switch (index)
			{
			case 0 : return slot.Fill(With);
			case 1 : return Level.Fill(ref slot);
			case 2 : return slot.Fill(Check);
			case 3 : return slot.Fill(Option_);
			default : throw new ArgumentException("Index out of bounds");
			}
		}
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		
		/// <summary>Creates a new node instance exactly equal to this one, but containing the specified node as children.</summary>
		[ExcludeFromCodeCoverage]
		public SqlViewWith Copy(Option<SqlViewWithLevel>? level = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the level can change: a null argument keeps this node's Level, and any supplied
			// option, including an empty one, replaces it. The three keywords always come from
			// this node.
			SqlViewWith copy_ = SqlEmit.Instance.CreateViewWith(With, level == null? Level : level.Value, Check, Option_);
			TrackCopy(copy_, trackerTokenSource);
			return copy_;
		}
		
		/// <summary>
		/// Applies the replacer context to every child, including the optional level, and returns a
		/// new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> SqlEmit.Instance.CreateViewWith(ctx.Apply(With), ctx.Apply(Level), ctx.Apply(Check), ctx.Apply(Option_));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlViewWith, Builder>
		{
			/// <summary>
			/// Error nodes come from the error constructors, which skip member validation.
			/// </summary>
			protected override SqlViewWith CreateErrorNode(ref LocationInfo location)
				=> new SqlViewWith(ref location);

			protected override SqlViewWith CreateErrorNode(Sequence<PlainAtom> text)
				=> new SqlViewWith(text);

			public override Builder CreateBuilder(SqlViewWith node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlViewWith>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlViewWith node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				node.Level.Serialize(ctx);
				ctx.Write(node.Check);
				ctx.Write(node.Option_);
			}
			
			/// <summary>
			/// Reads the children back in write order and uses the filler constructor, so no
			/// validation runs.
			/// </summary>
			protected override SqlViewWith CreateObject(SerializerContext ctx)
				=> new SqlViewWith((SqlKeyword)ctx.Read(), Option<SqlViewWithLevel>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlViewWith>
		{
			/// <summary>
			/// Holds a bare level rather than an option, and keeps its default when the origin has
			/// no level.
			/// </summary>
			SqlViewWithLevel level;
			
			public Builder(SqlViewWith origin = null)
				: base(origin)
			{
				if (origin != null && origin.Level.HasValue)
				{
					level = origin.Level.Value;
				}
			}
			
			public override int TypeId => SqlConstants.ViewWith;

			public SqlViewWithLevel Level
			{
				get => level;
				// Marks the builder as modified so the change shows up in the next build.
				set { level = value; SetModified(); }
			}
			
			/// <summary>
			/// With an origin, the level reaches Copy as a nullable that has a value, so Copy uses
			/// the builder's level instead of the origin's Level. Without an origin, SqlEmit builds
			/// the node from the level and the collected comments.
			/// </summary>
			protected override SqlViewWith BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(level, CopyTrackerToken);
				}
				else try
				{
					return SqlEmit.Instance.ViewWith(level, Comments);
				}
				catch (ArgumentNullException exc)
				{
					// Converts a null-argument failure into the builder's missing-member
					// exception.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
