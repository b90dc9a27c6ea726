/*
 * Models a T-SQL name made of one identifier as an AST node with a single Name child. It follows
 * the same layout of validating internal constructors, unchecked protected ones, an error-node
 * factory, copy, replace, serializer and builder. It also answers name queries: GetName, Names and
 * GetParameterName read Name.Text, and HasAsterisk tests for '*'. GetGrammarElement maps a few
 * built-in names to an upper-case grammar element, using a case-insensitive set that the static
 * constructor fills.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using SysArgument = System.ArgumentException;
using SysArgumentNull = System.ArgumentNullException;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast {
	using Miberia.Assessment.AssessmentMode;
	using Miberia.Assessment.AssessmentMode.Attributes;
	using Miberia.Assessment.AssessmentMode.Model;
	using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
	
[Category("Functions & Expressions", true, false)]

	public class TSqlSingleNameExpr : SqlExprName, ITSqlAst, IAst, IVisitable<IAst>, ILocatable, IDynamicGrammarElement, ISqlSelectAllColumns, ISqlCompound, ICompound, ISql, ISqlSingleNameExpr, ISqlName
			
	{
			public readonly SqlIdent Name;
		/// <summary>
		/// Filled once in the static constructor with OrdinalIgnoreCase comparison, so
		/// 'current_user' and 'CURRENT_USER' both match.
		/// </summary>
		static System.Collections.Generic.HashSet<string> Elementsnames;

		public const string NodeName = "SingleNameExpr";

		public override IEnumerable<string> Names {
			get { 
				yield return Name.Text;
			}
		}

		/// <summary>
		/// MemberValidation throws for a null name before chaining, so the chained constructor
		/// always receives the original argument.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
		internal TSqlSingleNameExpr(SqlIdent name)
			: this(MemberValidation(name)? name : null, 0)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlIdent name)
		{
			if (name == null) throw new System.ArgumentNullException("Name",
				"TSqlSingleNameExpr must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Unchecked constructor; the int only selects this overload, and the serializer uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlSingleNameExpr(SqlIdent name, int __filler)
			: base(0)
		{
			_ = InitToken;
			Name = name;
		} 
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlSingleNameExpr(SqlIdent name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name)? name : null)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlSingleNameExpr(ref LocationInfo locationInfo, SqlIdent name)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Name = name;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlSingleNameExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlSingleNameExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node at a location: the base receives true and Name stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlSingleNameExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlSingleNameExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.SingleNameExpr; }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Name; any other index throws ArgumentException, matching SlotCount 1.
			switch (index) {
			case 0: return slot.Fill(Name);
			default: throw new SysArgument("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 1; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlSingleNameExpr,Builder> Factory { 
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlSingleNameExpr, Builder> {
			protected override TSqlSingleNameExpr CreateErrorNode(ref LocationInfo location) {
				return new TSqlSingleNameExpr(ref location);
			}
			
			protected override TSqlSingleNameExpr CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlSingleNameExpr(text);
			}
			
			public override Builder CreateBuilder(TSqlSingleNameExpr node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// A null name keeps the current Name; the emitted copy is registered through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlSingleNameExpr Copy(SqlIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateSingleNameExpr ((name == null)? Name : name);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateSingleNameExpr (
				ctx.Apply<SqlIdent> (Name));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public override LanguageServices Services {
			get { return TSqlLanguageServices.Instance; }
		}

		private readonly static Nil InitToken; 

		private static NodeFactory factory;

		private const long uniqueKey = 639276723842312836L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlSingleNameExpr>
		{
			public override long Key {
				get { return TSqlSingleNameExpr.uniqueKey; }
			} 

			protected override void WriteChildren(TSqlSingleNameExpr node, SerializerContext ctx)
			{
				ctx.Write (node.Name);
			}

			/// <summary>
			/// Reads back the single child that WriteChildren wrote, through the unchecked
			/// constructor.
			/// </summary>
			protected override TSqlSingleNameExpr CreateObject(SerializerContext ctx)
			{
				return new TSqlSingleNameExpr (
					(SqlIdent)ctx.Read(),
					0);
			}

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlSingleNameExpr>
		{
			private SqlIdent name;

			public Builder (TSqlSingleNameExpr origin = null)
				: base(origin)
			{
				if (origin != null) {
					name = origin.Name;
				}
			}

			public override int TypeId {
				get { return TSqlConstants.SingleNameExpr; }
			}

			public SqlIdent Name {
				get { return name; }
				// Null is refused only without an origin. On an origin-based builder, a null name
				// lets BuildImpl's Copy keep the origin's Name.
				set {
					if (Origin == null && (value == null))
						throw new System.ArgumentNullException ("value", "Name value can't be null.");
					name = value; SetModified ();
				}
			}

			/// <summary>
			/// Origin-based builds go through Copy with the copy tracker token. Fresh builds go
			/// through TSqlEmit, and a missing name's ArgumentNullException becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override TSqlSingleNameExpr BuildImpl ()
			{
				if (Origin != null) {
					return Origin.Copy (name, CopyTrackerToken);
				}
				try {
					return TSqlEmit.Instance.SingleNameExpr (name);
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException (e);
				}
			}
		}

		/// <summary>
		/// Compares the whole identifier text with '*' using ordinal equality, so it needs a
		/// non-null Name.
		/// </summary>
		public bool HasAsterisk => Name.Text.Equals("*");

		/// <summary>
		/// A lone identifier carries no table qualifier, so the table is empty and no columns are
		/// excluded.
		/// </summary>
		public string ReferencedTable => string.Empty;

		public ISet<string> IgnoredColumns => ImmutableHashSet<string>.Empty;

		/// <summary>
		/// Only the Simple bit matters: with it the identifier text is returned, without it an
		/// empty string. A qualified parent relies on this when it forwards a call that sets
		/// neither Simple nor Qualified.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0) {
				return string.Empty;
			}
			return Name.Text;
		}

		/// <summary>
		/// Looks up the NameFormat.Fullname rendering case-insensitively. A match is returned
		/// upper-cased, for example 'current_timestamp' gives 'CURRENT_TIMESTAMP'; anything else
		/// returns 'IGNORE_GRAMMAR_ELEMENT'. If Fullname lacks the Simple bit, GetName returns an
		/// empty string, which is not in the set.
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
		{
		if(!Elementsnames.Contains(this.GetName(NameFormat.Fullname)))	{	return "IGNORE_GRAMMAR_ELEMENT";	}
			return this.GetName(NameFormat.Fullname).ToUpperInvariant();
		}

		/// <summary>
		/// Returns the raw identifier text, whereas GetName can return an empty string.
		/// </summary>
		public override string GetParameterName()
		{
			return this.Name.Text;
		}

		/// <summary>
		/// Fills the set used by GetGrammarElement and copies TSqlLanguageServices.InitToken before
		/// any instance exists.
		/// </summary>
		static TSqlSingleNameExpr()
		{
			Elementsnames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
	{
				"SYSTEM_USER","$PARTITION", "CURRENT_USER", "CURRENT_TIMESTAMP","USER", "UNKNOWN"
			};
			InitToken = TSqlLanguageServices.InitToken;
	}
	}
	
}
