/*
 * Represents a comment-on-audit clause node that holds an Oracle keyword, an ANSI SQL keyword and
 * an object name, and reports its comment type as the two keyword texts joined by a space. The
 * internal constructors run MemberValidation before chaining, so they reject null members, while
 * the protected constructors used by the serializer and the error paths skip that check. GetSlot
 * exposes the three members in a fixed order. Copy and Replace rebuild the node through
 * OraEmit.Instance, and the Builder edits only ObjectName, either copying an origin node or asking
 * OraEmit for a new clause.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	
	public class OraCommentOnAuditClause : OraCompound, Miberia.AnsiSql.AST.ISqlCommentType
	{
		public readonly OraKeyword Audit;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Policy;
		public readonly Miberia.AnsiSql.AST.SqlName ObjectName;
		public const string NodeName = "CommentOnAuditClause";
		/// <summary>
		/// Created lazily by the Factory property on first access and reused afterwards.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Serialization key returned by the nested Serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723778326780L;
		
		/// <summary>
		/// Joins the two keyword texts with one space, e.g. Audit text "AUDIT" and Policy text
		/// "POLICY" give "AUDIT POLICY"; it needs both members set, which the validating
		/// constructors ensure but the error constructors do not.
		/// </summary>
		public string GetCommentType()
		{
			return Audit.Text + " " + Policy.Text;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraCommentOnAuditClause(OraKeyword audit, Miberia.AnsiSql.AST.SqlKeyword policy, Miberia.AnsiSql.AST.SqlName objectName)
			: this(MemberValidation(audit, policy, objectName) ? audit : null, policy, objectName, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword audit, Miberia.AnsiSql.AST.SqlKeyword policy, Miberia.AnsiSql.AST.SqlName objectName)
		{
			// Checks in the order Audit, Policy, ObjectName and reports only the first null, e.g.
			// a non-null audit with a null policy yields ParamName "Policy".
			string varName = audit == null ? "Audit" :
			                 policy == null ? "Policy" :
			                 objectName == null ? "ObjectName" :
			                 null;
			if (null != varName)
			{
				throw new System.ArgumentNullException(varName, "OraCommentOnAuditClause must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Sets the fields without validation; the int argument only selects this overload, and the
		/// serializer's CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCommentOnAuditClause(OraKeyword audit, Miberia.AnsiSql.AST.SqlKeyword policy, Miberia.AnsiSql.AST.SqlName objectName, int __filler)
			: base(0)
		{
			this.Audit = audit;
			this.Policy = policy;
			this.ObjectName = objectName;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraCommentOnAuditClause(OraKeyword audit, Miberia.AnsiSql.AST.SqlKeyword policy, Miberia.AnsiSql.AST.SqlName objectName, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(audit, policy, objectName) ? audit : null, policy, objectName)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCommentOnAuditClause(ref Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword audit, Miberia.AnsiSql.AST.SqlKeyword policy, Miberia.AnsiSql.AST.SqlName objectName)
			: base(ref locationInfo, false)
		{
			this.Audit = audit;
			this.Policy = policy;
			this.ObjectName = objectName;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCommentOnAuditClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraCommentOnAuditClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraCommentOnAuditClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCommentOnAuditClause(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.CommentOnAuditClause; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Slot order is Audit, Policy, ObjectName; the two keywords fill as atoms and the name
			// as a compound, and any index outside 0 to 2 throws.
			switch (index)
			{
				case 0: return slot.Fill((Zenletia.Common.AST.Atom)this.Audit);
				case 1: return slot.Fill((Zenletia.Common.AST.Atom)this.Policy);
				case 2: return slot.Fill((Zenletia.Common.AST.ICompound)this.ObjectName);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraCommentOnAuditClause, Builder> Factory
		{
			get { return OraCommentOnAuditClause.factory ?? (OraCommentOnAuditClause.factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public OraCommentOnAuditClause Copy(Miberia.AnsiSql.AST.SqlName objectName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = OraEmit.Instance.CreateCommentOnAuditClause(this.Audit, this.Policy, objectName ?? this.ObjectName);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each of the three members goes through the replacer before the node is rebuilt, so a
			// replacement in any child yields a new clause.
			return OraEmit.Instance.CreateCommentOnAuditClause(ctx.Apply<OraKeyword>(this.Audit), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Policy), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.ObjectName));
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Zenletia.Common.AST.Factory<OraCommentOnAuditClause, Builder>
		{
			protected override OraCommentOnAuditClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraCommentOnAuditClause(ref location);
			}
			
			protected override OraCommentOnAuditClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraCommentOnAuditClause(text);
			}
			
			public override Builder CreateBuilder(OraCommentOnAuditClause node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraCommentOnAuditClause>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order Audit, Policy, ObjectName must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraCommentOnAuditClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Audit);
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Policy);
				ctx.Write<Miberia.AnsiSql.AST.SqlName>(node.ObjectName);
			}
			
			protected override OraCommentOnAuditClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates the arguments left to right, so the three Read calls consume the
				// members in the order they were written; no validation runs on this path.
				return new OraCommentOnAuditClause((OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCommentOnAuditClause>
		{
			/// <summary>
			/// The only member the builder tracks; Audit and Policy cannot be set through it.
			/// </summary>
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> objectName;
			
			public Builder(OraCommentOnAuditClause origin = null)
				: base(origin)
			{
				if (null != origin)
				{
					this.objectName.Value = origin.ObjectName;
				}
			}
			
			public override int TypeId { get { return OraConstants.CommentOnAuditClause; } }
			
			public Miberia.AnsiSql.AST.SqlName ObjectName
			{
				get { return this.objectName.Value; }
				set
				{
					// The throw expression rejects null before SetValue is reached.
					this.objectName.SetValue(value ?? throw new System.ArgumentNullException("value", "ObjectName value can't be null."), this);
				}
			}
			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref objectName);
			}
			
			public void SetObjectNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.objectName.SetBuilder(builder, this);
			}
			
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetObjectNameSlot()
			{
				// The lambda returns a reference to the field itself, so the proxy reads and
				// writes this builder's member in place.
				return CreateMemberProxy(this, (_this => ref _this.objectName));
			}
			
			protected override OraCommentOnAuditClause BuildImpl()
			{
				// When editing an existing node, the result is a copy that keeps its keywords and
				// takes the current ObjectName.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.objectName.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the name and the builder's comments are passed, so
					// the keyword members come from OraEmit.
					return OraEmit.Instance.CommentOnAuditClause(this.objectName.GetValue(), this.Comments);
				}
				catch (ArgumentNullException e)
				{
					// A null member reported by OraEmit is turned into the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
