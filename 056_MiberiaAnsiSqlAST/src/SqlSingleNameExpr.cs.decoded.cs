using System.Collections.Immutable;
#pragma warning restore 109


namespace Miberia.AnsiSql.AST
{
	/// <summary>Represents a single element of a qualified name expression</summary>
	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Functions & Expressions", true, false)]
	public class SqlSingleNameExpr : SqlExprName, Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement, ISqlExpressionWithValue, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISql, ISqlSelectAllColumns, ISqlSingleNameExpr, ISqlName
	{
		/// <summary>
		///  The Single Name
		/// </summary>
		public readonly SqlIdent Name;

		/// <summary>This node class name</summary>
		public const string NodeName = "SingleNameExpr";

		/// <summary>The singleton factory</summary>
		private static SqlSingleNameExpr.NodeFactory factory;

		/// <summary>Node-specific serialization key</summary>
		private const long uniqueKey = 639276723485791274L;

		public override System.Collections.Generic.IEnumerable<string> Names
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get
			{
				yield return this.Name.Text;
			}
			}

		/// <summary>
		/// Compares with ordinal equality to the single character "*", so only a bare asterisk name
		/// counts.
		/// </summary>
		public bool HasAsterisk
		{
			get { return this.Name.Text.Equals("*"); }
		}

		/// <summary>
		/// Hard to deduce,
		/// </summary>
		public string ReferencedTable
		{
			// Always empty; no table is derived from a single name.
			get { return string.Empty; }
		}

		public System.Collections.Generic.ISet<string> IgnoredColumns
		{
			// Always an empty immutable set, so no columns are ever excluded here.
			get { return System.Collections.Immutable.ImmutableHashSet<string>.Empty; }
		}

		/// <summary>Checks if the node is a grammar element to be counted among building nodes.</summary>
		public string GetGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
		{
			// In general, if a expression (or function) name is unqualified, it will match just by the simple name. If it is qualified (e.g. 'schema.emp.func'), the whole name will be compared.
			string nodeName = GetName(NameFormat.Fullname).ToUpperInvariant();
			// The set uses OrdinalIgnoreCase, so the ToUpper call only fixes the returned
			// spelling, e.g. "current_date" returns "CURRENT_DATE".
			if (this.grammarElementsToBeCounted.Contains(nodeName))
			{
				return nodeName;
			}
			else
			{
				// Sentinel returned for every name outside the set so the element is not counted.
				return "IGNORE_GRAMMAR_ELEMENT";
			}
			}

		/// <summary>
		/// Without the Simple flag the result is an empty string, even for Fullname, so
		/// GetGrammarElement only matches when Fullname includes Simple.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0)
			{
				return "";
			}
			return Name.Text;
		}

		public string GetValue()
		{
		 	 return (string)this.Name;
		}

		/// <summary>
		/// Allocated per instance, not shared; only these session, date and status names are
		/// counted.
		/// </summary>
		private System.Collections.Generic.HashSet<string> grammarElementsToBeCounted = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase) {
		 	"ACTIVITYCOUNT",
		 	"ACTIVITY_COUNT",
		 	"CURRENT_DATE",
		 	"CURRENT_ROLE",
		 	"CURRENT_TIME",
		 	"CURRENT_TIMESTAMP",
		 	"CURRENT_USER",
		 	"CURTIME",
		 	"DBTIMEZONE",
		 	"ITERATION_NUMBER",
		 	"LOCALTIMESTAMP",
		 	"SESSION",
		 	"SESSIONTIMEZONE",
		 	"SESSION_NUMBER",
		 	"SESSION_TRANSACTION_ID",
		 	"SESSION_USER",
		 	"SQLCODE",
		 	"SQLSTATE",
		 	"SYSTIMESTAMP",
		 	"USER",
		};

		/// <summary>
		/// Validates first so a null name throws naming "Name" instead of producing a node without
		/// a child.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>internal SqlSingleNameExpr constructor comment.</summary>
		///<param name="name">a SqlIdent instance contained by the SqlSingleNameExpr</param>
		///<exception cref="System.ArgumentNullException">name is null</exception>
		internal SqlSingleNameExpr(SqlIdent name)
		 : this(MemberValidation(name) ? name : null, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private static bool MemberValidation(SqlIdent name)
		{
			string message = ((object)name == null ? "Name" : null);
			if (message != null)
			{
				throw new System.ArgumentNullException(message, "SqlSingleNameExpr must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated path used by the serializer and subclasses; callers must supply a non-null
		/// name.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>For internal use only.</summary>
		protected SqlSingleNameExpr(SqlIdent name, int __filler)
		 : base (0)
		{
			this.Name = name;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>Initializes internal field only.</summary>
		internal SqlSingleNameExpr(SqlIdent name, ref Zenletia.Common.AST.LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(name) ? name : null)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>Initializes internal field and children fields.</summary>
		protected SqlSingleNameExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlIdent name)
		 : base (ref locationInfo, false)
		{
			this.Name = name;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected SqlSingleNameExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		 : base (ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal SqlSingleNameExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		 : base (text)
		{
		}

		/// <summary>
		/// Error-node constructor; Name stays null, so Names, HasAsterisk and GetName would throw
		/// on such nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		///<summary>Internal use only.</summary>
		protected internal SqlSingleNameExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
		 : base (ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected SqlSingleNameExpr(Zenletia.Common.AST.PlainAtom node)
		 : base (node)
		{
		}

		protected override int AstType
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return SqlConstants.SingleNameExpr; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if ((index == 0))
				return slot.Fill(this.Name);
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return 1; }
		}

		/// <summary>Node factory</summary>
		public static Zenletia.Common.AST.Factory<SqlSingleNameExpr, SqlSingleNameExpr.Builder> Factory
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			get { return factory ?? (factory = new SqlSingleNameExpr.NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		/// <summary>
		/// Creates a new instance of SqlSingleNameExpr with the given field values plus the values of all non-specified fields taken from this instance.
		/// </summary>
		/// <remarks>
		/// If any of the field values is null the field's value in this instance is used instead.
		/// </remarks>
		public SqlSingleNameExpr Copy(SqlIdent name = default(SqlIdent), Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource?))
		{
			// A null argument keeps the current name, so Copy cannot clear it.
			SqlSingleNameExpr __result = SqlEmit.Instance.CreateSingleNameExpr((object)name == null ? this.Name : name);
			TrackCopy(__result, trackerTokenSource);
			return __result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		/// <summary>
		/// Creates a new instance of SqlSingleNameExpr with the given member replacements plus all the specified child replacements.
		/// </summary>
		/// <remarks>
		/// If any of the child replacements has the same key as one of this node's children, the replacement is applied and the replacement instance is used instead
		/// </remarks>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateSingleNameExpr(ctx.Apply<SqlIdent>(this.Name));
		}

		private class NodeFactory : Zenletia.Common.AST.Factory<SqlSingleNameExpr, SqlSingleNameExpr.Builder>
		{
			protected override SqlSingleNameExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlSingleNameExpr(ref location);
			}

			protected override SqlSingleNameExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlSingleNameExpr(text);
			}

			/// <summary>
			/// Creates the builder user by this node factory to create new tree instances.
			/// </summary>
			/// <param name="node">the builder origin</param>
			public override SqlSingleNameExpr.Builder CreateBuilder(SqlSingleNameExpr node)
			{
				return new SqlSingleNameExpr.Builder(node);
			}
		}

		/// <summary> Serialization delegate </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlSingleNameExpr>
		{
			/// <summary>
			/// Stable serialization key for this node type; changing it breaks reading stored
			/// trees.
			/// </summary>
			public override long Key
			{
				get { return SqlSingleNameExpr.uniqueKey; }
			}

			protected override void WriteChildren(SqlSingleNameExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlIdent>(node.Name);
			}

			protected override SqlSingleNameExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads back the single child written by WriteChildren, without null validation.
				return new SqlSingleNameExpr((SqlIdent)ctx.Read(), 0);
			}
		}

		/// <summary>A building class for SqlSingleNameExpr nodes.</summary>
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlSingleNameExpr>
		{
			private SqlIdent name;

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
			///<summary>Initializes a builder instance with the given origin.</summary>
			///<param name="origin">the node to copy during building.</param>
			public Builder(SqlSingleNameExpr origin = default(SqlSingleNameExpr))
			 : base(origin)
			{
				if ((origin != null))
				{
					this.name = origin.Name;
				}
			}

			public override int TypeId
			{
				[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
				get { return SqlConstants.SingleNameExpr; }
			}

			/// <summary>Single Name contained by the new expression</summary>
			/// <remarks>Can't be null.</remarks>
			/// <exception cref="System.ArgumentNullException">assigned value was null</exception>
			public SqlIdent Name
			{
				[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
				get { return this.name; }
				[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
				set
				{
					// Null is rejected only when there is no origin; with an origin, null means
					// "keep the origin's name" when Copy runs.
					if ((this.Origin == null))
					{
						if (((object)value == null))
						{
							throw new System.ArgumentNullException("value", "Name value can't be null.");
						}
					}
					this.name = value;
					// Marks the builder changed even if the same value is assigned again.
					this.SetModified();
				}
			}

			protected override SqlSingleNameExpr BuildImpl()
			{
				// Copying from the origin applies the null-keeps-original rule to an unset or
				// cleared name.
				if ((this.Origin != null))
				{
					return this.Origin.Copy(this.name, this.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.SingleNameExpr(
						name);
				}
				catch (System.ArgumentNullException e)
				{
					// Reports a missing Name as the builder's missing-member error instead of a
					// raw null-argument failure.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
