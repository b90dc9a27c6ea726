/*
 * Defines three T-SQL name and identifier nodes. TSqlDotSimpleName and TSqlSysName are two-slot
 * compound names: a leading operator token followed by an identifier. Each has a factory created
 * on first use for error nodes and builders, a MEF-exported serializer, and a builder that lets
 * only the identifier change and otherwise reuses the original node through Copy.
 * TSqlStringLiteralAliasIdent is an identifier atom whose text may be a quoted string literal, and
 * GetIdentifierText decodes that literal and respells it as a bracketed or double-quoted
 * identifier.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlDotSimpleName: SqlName, ITSqlAst
	{
		public readonly SqlOperator Dot;
		public readonly SqlIdent Name;
		public const string NodeName = "DotSimpleName";
		/// <summary>
		/// The static constructor copies this from TSqlLanguageServices.InitToken, which
		/// initializes that class first. Every constructor reads the value and discards it.
		/// </summary>
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723842352879L;
		
		/// <summary>
		/// Only the Simple flag is tested. A format without it yields an empty string, and any
		/// format with it yields the identifier text, never including the dot.
		/// </summary>
		public override string GetName (NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0)
				return "";
			return Name.Text;
		}
		
		public override IEnumerable<string> Names {
			get { yield return Name.Text;}
		}
		
		/// <summary>
		/// The name expression is built from the identifier alone; the stored Dot token is not
		/// passed to DotSingleNameExpr.
		/// </summary>
		public override SqlExprName ToNameExpr()
		{
			return TSqlEmit.Instance.DotSingleNameExpr (Name);
		}

		/// <summary>
		/// MemberValidation runs while the chained constructor's arguments are evaluated, so null
		/// members are rejected before any field is set. Because it either returns true or throws,
		/// dot is passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlDotSimpleName(SqlOperator dot, SqlIdent name)
			: this(MemberValidation(dot, name) ? dot : null, name, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlOperator dot, SqlIdent name)
		{
			// When both members are null, only Dot is reported, because it is checked first.
			string missing = dot is null ? "Dot" : name is null ? "Name" : null;
			if (missing != null)
				throw new ArgumentNullException(missing, "TSqlDotSimpleName must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without validation. Both the validating internal constructor and the
		/// serializer's CreateObject end here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlDotSimpleName(SqlOperator dot, SqlIdent name, int __filler)
			: base(0)
		{
			_ = InitToken;
			Dot = dot;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlDotSimpleName(SqlOperator dot, SqlIdent name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(dot, name) ? dot : null, name) { }

		[ExcludeFromCodeCoverage]
		protected TSqlDotSimpleName(ref LocationInfo locationInfo, SqlOperator dot, SqlIdent name)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Dot = dot;
			Name = name;
		}

		/// <summary>
		/// The isError, text, location-only and atom constructors assign no members, so Dot and
		/// Name stay null. The location-only overload passes isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlDotSimpleName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlDotSimpleName(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlDotSimpleName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDotSimpleName(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.DotSimpleName;

		/// <summary>
		/// Slot 0 is the dot and slot 1 the identifier, matching SlotCount of 2. Any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Dot);
			if (index == 1)
				return slot.Fill(Name);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on first access and cached in the static field. NodeFactory makes error nodes
		/// from a location or text, and builders from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlDotSimpleName, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Dot is always carried over. A null name keeps the current Name, so Copy() with no
		/// arguments duplicates the node. The copy is then passed to TrackCopy with the token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlDotSimpleName Copy(SqlIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlDotSimpleName copy = TSqlEmit.Instance.CreateDotSimpleName(Dot, name ?? Name);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from the replacer's result for each child, applying it to Dot first
		/// and then to Name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateDotSimpleName(ctx.Apply<SqlOperator>(Dot), ctx.Apply<SqlIdent>(Name));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TSqlLanguageServices.Instance;

		static TSqlDotSimpleName()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlDotSimpleName, Builder>
		{
			protected override TSqlDotSimpleName CreateErrorNode(ref LocationInfo location)
				=> new TSqlDotSimpleName(ref location);

			protected override TSqlDotSimpleName CreateErrorNode(Sequence<PlainAtom> text)
				=> new TSqlDotSimpleName(text);

			public override Builder CreateBuilder(TSqlDotSimpleName node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlDotSimpleName>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order, Dot then Name, must match CreateObject, which reads the children in
			/// that order because C# evaluates arguments left to right.
			/// </summary>
			protected override void WriteChildren(TSqlDotSimpleName node, SerializerContext ctx)
			{
				ctx.Write<SqlOperator>(node.Dot);
				ctx.Write<SqlIdent>(node.Name);
			}

			/// <summary>
			/// Uses the unvalidated filler constructor, so the node is built from exactly the
			/// children that were read.
			/// </summary>
			protected override TSqlDotSimpleName CreateObject(SerializerContext ctx)
				=> new TSqlDotSimpleName((SqlOperator)ctx.Read(), (SqlIdent)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlDotSimpleName>
		{
			/// <summary>
			/// Only the identifier is held. The dot is never set through the builder; it comes from
			/// Origin or from TSqlEmit.
			/// </summary>
			private SqlIdent name;

			public Builder(TSqlDotSimpleName origin = null)
				: base(origin)
			{
				if (origin is not null)
					name = origin.Name;
			}

			public override int TypeId => TSqlConstants.DotSimpleName;

			public SqlIdent Name {
				get { return name; }
				// Null is refused only for a builder without Origin. With an Origin, null is
				// accepted, and the Copy in BuildImpl then falls back to the original Name.
				set {
					if (Origin is null && value is null)
						throw new ArgumentNullException("value", "Name value can't be null.");
					name = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an Origin, the result is a tracked Copy that keeps the original Dot. Without
			/// one, TSqlEmit builds a new node from the name and the builder's Comments. If a
			/// member is missing, the resulting ArgumentNullException is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override TSqlDotSimpleName BuildImpl()
			{
				if (Origin is not null)
					return Origin.Copy(name, CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.DotSimpleName(name, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// An identifier atom that adds string-literal alias decoding to SqlIdent. The internal
	/// parameterless constructor is the one its serializer uses.
	/// </summary>
	public class TSqlStringLiteralAliasIdent : SqlIdent
	{
		private const long uniqueKey = 639288448780247080L;

		internal TSqlStringLiteralAliasIdent() { }

		internal TSqlStringLiteralAliasIdent(string value, ref AtomMetadata md)
			: base(value, ref md) { }

		/// <summary>
		/// Decodes a single-quoted T-SQL string literal, optionally N-prefixed (e.g. <c>N'my column'</c>),
		/// into the underlying identifier text. Returns <c>null</c> when the input is not a
		/// well-formed quoted literal. Doubled single quotes (<c>''</c>) are unescaped to one.
		/// </summary>
		public static string DecodeColumnName(string literal)
		{
			// For 'abc' the content starts at index 1. For N'abc' both the N and the quote are
			// skipped, and the content starts at 2.
			int start = 1; // skip leading quote
			if (literal.StartsWith("N'", StringComparison.Ordinal))
				start = 2;
			// Rejects text too short to hold its opening quote (such as ' or N'), text whose
			// character just before start is not a quote (such as abc), and text that does not end
			// in a quote.
			if (literal.Length < start + 1 || literal[start - 1] != '\'' || literal[literal.Length - 1] != '\'')
				return null;
			var sb = new System.Text.StringBuilder(literal.Length);
			// The closing quote is excluded, so for N'my column' (12 characters) the loop covers
			// indexes 2 through 10.
			int endExclusive = literal.Length - 1;
			for (int i = start; i < endExclusive; i++)
			{
				char c = literal[i];
				// For 'it''s', the quotes at indexes 3 and 4 become one quote by skipping index 4,
				// giving it's. Both 'a'b' and 'ab'' return null, because a quote just before the
				// closing one has no partner inside the content.
				if (c == '\'')
				{
					// Must be doubled inside of the content
					if (i + 1 >= endExclusive || literal[i + 1] != '\'')
						return null;
					i++;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Uses brackets unless the name contains a double quote or either bracket. In that case it
		/// wraps the name in double quotes and doubles any inner double quotes: my col gives [my
		/// col], a]b gives "a]b", and a"b gives "a""b".
		/// </summary>
		public static string SpellAsIdentifier(string name)
		{
			if (name.IndexOfAny(new[] { '"', '[', ']' }) < 0)
				return "[" + name + "]";
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// Text that is not a well-formed literal comes back unchanged. Otherwise the decoded name
		/// is respelled, so N'my col' becomes [my col].
		/// </summary>
		public string GetIdentifierText()
		{
			string decoded = DecodeColumnName(Text);
			return decoded == null ? Text : SpellAsIdentifier(decoded);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.StringLiteralAliasIdent;

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		/// <summary>
		/// Set once from Atom.GetNodeIndex when the type is initialized; NodeIndex returns it for
		/// every instance.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Atom.Serializer<TSqlStringLiteralAliasIdent>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlStringLiteralAliasIdent CreateObject(SerializerContext ctx)
				=> new TSqlStringLiteralAliasIdent();

			public override long Key => uniqueKey;
		}
	}

	/// <summary>
	/// Same shape and rules as TSqlDotSimpleName, with a double-colon operator in slot 0 instead of
	/// a dot.
	/// </summary>
	public class TSqlSysName: SqlName, ITSqlAst
	{
		public readonly SqlOperator DoubleColon;
		public readonly SqlIdent Name;
		public const string NodeName = "SysName";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723842353934L;
		
		public override string GetName (NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0)
				return "";
			return Name.Text;
		}
		
		public override IEnumerable<string> Names {
			get { yield return Name.Text;}
		}
		
		/// <summary>
		/// Unlike the dot form, this expands to a qualified name with sys as the qualifier. SqlEmit
		/// builds it from a SqlIdent converted from the string "sys" and the stored identifier, and
		/// DoubleColon is dropped.
		/// </summary>
		public override SqlExprName ToNameExpr ()
		{
			return SqlEmit.Instance.QualifiedNameExpr(
				SqlEmit.Instance.SingleNameExpr((SqlIdent)"sys"), 
					SqlEmit.Instance.SingleNameExpr(Name));
		}

		[ExcludeFromCodeCoverage]
		internal TSqlSysName(SqlOperator doubleColon, SqlIdent name)
			: this(MemberValidation(doubleColon, name) ? doubleColon : null, name, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlOperator doubleColon, SqlIdent name)
		{
			// When both members are null, DoubleColon is reported.
			string missing = doubleColon is null ? "DoubleColon" : name is null ? "Name" : null;
			if (missing != null)
				throw new ArgumentNullException(missing, "TSqlSysName must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSysName(SqlOperator doubleColon, SqlIdent name, int __filler)
			: base(0)
		{
			_ = InitToken;
			DoubleColon = doubleColon;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlSysName(SqlOperator doubleColon, SqlIdent name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(doubleColon, name) ? doubleColon : null, name) { }

		[ExcludeFromCodeCoverage]
		protected TSqlSysName(ref LocationInfo locationInfo, SqlOperator doubleColon, SqlIdent name)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			DoubleColon = doubleColon;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSysName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSysName(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSysName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSysName(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.SysName;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(DoubleColon);
			if (index == 1)
				return slot.Fill(Name);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlSysName, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Keeps DoubleColon, falls back to the current Name when name is null, and passes the copy
		/// to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlSysName Copy(SqlIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlSysName copy = TSqlEmit.Instance.CreateSysName(DoubleColon, name ?? Name);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateSysName(ctx.Apply<SqlOperator>(DoubleColon), ctx.Apply<SqlIdent>(Name));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TSqlLanguageServices.Instance;

		static TSqlSysName()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlSysName, Builder>
		{
			protected override TSqlSysName CreateErrorNode(ref LocationInfo location)
				=> new TSqlSysName(ref location);

			protected override TSqlSysName CreateErrorNode(Sequence<PlainAtom> text)
				=> new TSqlSysName(text);

			public override Builder CreateBuilder(TSqlSysName node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlSysName>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TSqlSysName node, SerializerContext ctx)
			{
				// This order, DoubleColon then Name, must match the reads in CreateObject.
				ctx.Write<SqlOperator>(node.DoubleColon);
				ctx.Write<SqlIdent>(node.Name);
			}

			protected override TSqlSysName CreateObject(SerializerContext ctx)
				=> new TSqlSysName((SqlOperator)ctx.Read(), (SqlIdent)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlSysName>
		{
			private SqlIdent name;

			public Builder(TSqlSysName origin = null)
				: base(origin)
			{
				if (origin is not null)
					name = origin.Name;
			}

			public override int TypeId => TSqlConstants.SysName;

			public SqlIdent Name {
				get { return name; }
				set {
					// As in the dot builder, null is refused only when there is no Origin to fall
					// back on.
					if (Origin is null && value is null)
						throw new ArgumentNullException("value", "Name value can't be null.");
					name = value;
					SetModified();
				}
			}

			/// <summary>
			/// Copies from Origin when present. Otherwise TSqlEmit.SysName builds the node from the
			/// name and Comments, and a missing-member ArgumentNullException is turned into the
			/// builder's own exception.
			/// </summary>
			protected override TSqlSysName BuildImpl()
			{
				if (Origin is not null)
					return Origin.Copy(name, CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.SysName(name, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
