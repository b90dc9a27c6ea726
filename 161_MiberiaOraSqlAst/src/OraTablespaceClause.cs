/*
 * Defines the node for a TABLESPACE clause: the TABLESPACE keyword, an optional SET keyword and
 * the tablespace name, held in three ordered slots. The internal constructors require the keyword
 * and the name but allow Set to be empty. Copy and the Builder express Set as a nullable bool
 * instead of a keyword, mapping true to the SET keyword and false to none, while Copy takes the
 * TABLESPACE keyword from the existing node. The Builder keeps the name in a member that can be
 * filled either with a value or with a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region --- [OraTablespaceClause AST node class] ---

	/// <summary>
	///  Represents 'TABLESPACE [SET] tablespace_name'.  
	/// </summary>
	public class OraTablespaceClause : OraSegmentAttributeItem

	{
		 /// <summary>
		 /// Gets tablespace node.
		 /// </summary>
		 public readonly SqlKeyword Tablespace;
		 /// <summary>
		 /// Gets set node.
		 /// </summary>
		 public readonly Option<SqlKeyword> Set;
		 /// <summary>
		 /// Gets tablespace_name node.
		 /// </summary>
		 public readonly SqlName TablespaceName;

		 public const string NodeName = "TablespaceClause";

		 private static NodeFactory factory;

		 /// <summary>
		 /// Value returned by Serializer.Key, identifying this node type to the serializer.
		 /// </summary>
		 private const long uniqueKey = 639276723778392048L;

		 /// <summary>
		 /// Creates new instance of OraTablespaceClause.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 internal OraTablespaceClause(SqlKeyword tablespace, Option<SqlKeyword> set, SqlName tablespaceName) : 
			 this(MemberValidation(tablespace, tablespaceName) ? tablespace : default, set, tablespaceName, __filler: 0)
		 {}

		 /// <summary>
		 /// Checks Tablespace before TablespaceName and throws naming the first null one. Set is an
		 /// Option and is not checked, so an absent SET is valid.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 private static bool MemberValidation(SqlKeyword tablespace, SqlName tablespaceName)
		 {
			var paramName = tablespace == null ? "Tablespace" : tablespaceName == null ? "TablespaceName" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "OraTablespaceClause must not contain null members.");
			return true;
		 }

		 /// <summary>
		 /// The int parameter only separates this overload from the validating internal one. It
		 /// stores all three members without checks.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected OraTablespaceClause(SqlKeyword tablespace, Option<SqlKeyword> set, SqlName tablespaceName, int __filler) : base(0)
		 {
			Tablespace = tablespace;
			Set = set;
			TablespaceName = tablespaceName;
		 }


		 /// <summary>
		 /// Creates new instance of OraTablespaceClause.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 internal OraTablespaceClause(SqlKeyword tablespace, Option<SqlKeyword> set, SqlName tablespaceName, ref LocationInfo locationInfo) : 
			 this(ref locationInfo, MemberValidation(tablespace, tablespaceName) ? tablespace : default, set, tablespaceName)
		 {}


		 /// <summary>
		 /// Builds a non-error node at the given location. The false flag distinguishes it from the
		 /// error constructors, which pass true.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected OraTablespaceClause(ref LocationInfo locationInfo, SqlKeyword tablespace, Option<SqlKeyword> set, SqlName tablespaceName) : base(ref locationInfo, false)
		 {
			Tablespace = tablespace;
			Set = set;
			TablespaceName = tablespaceName;
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraTablespaceClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected internal OraTablespaceClause(Sequence<PlainAtom> text) : base(text)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected internal OraTablespaceClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraTablespaceClause(PlainAtom node) : base(node)
		 {
		 }

		#region [Compound interface implementation]

		[ExcludeFromCodeCoverage]
		 protected override int AstType
		 {
			 get
			 {
				return OraConstants.TablespaceClause;
			 }
		 }

		/// <summary>
		/// Slot 0 is the keyword and slot 2 the name. Slot 1 is always present, and Set.Fill
		/// decides what an absent SET writes into it, so the count of three never changes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		 protected override int GetSlot(int index, ref Slot slot)
		 {
			 if (index == 0)
				 return slot.Fill(Tablespace);
			 if (index == 1)
				 return Set.Fill(ref slot);
			 if (index == 2)
				 return slot.Fill(TablespaceName);

			 throw new ArgumentException("Index out of bounds");
		 }

		[ExcludeFromCodeCoverage]
		 protected override int SlotCount
		 {
			 get
			 {
				 return 3;
			 }
		 }
		 #endregion


		 /// <summary>
		 /// Gets factory object for current node
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 public static Factory<OraTablespaceClause, OraTablespaceClause.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null set keeps the current Set, true yields the SET keyword and false an empty Option.
		/// For example, Copy(set: false) on a node written with SET produces one without it. A null
		/// name keeps TablespaceName, and the TABLESPACE keyword is never replaced here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		 public OraTablespaceClause Copy(bool? set = default, SqlName tablespaceName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		 {
			 var copy = OraEmit.Instance.CreateTablespaceClause(Tablespace,
				set.HasValue
					? (set.Value
						? (Option<SqlKeyword>) (SqlKeyword) AnsiSql.AST.Keyword.Set
						: (Option<SqlKeyword>) Option.Empty)
					: Set,
				tablespaceName ?? TablespaceName);
			 base.TrackCopy(copy, trackerTokenSource);
			 return copy;

		 }

		 /// <summary>
		 /// Applies the context to all three children in slot order, including the optional Set.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected override Compound Replace(ReplacerContext ctx)
		 {
			 return OraEmit.Instance.CreateTablespaceClause
			 ( 
				 ctx.Apply(Tablespace), 
				 ctx.Apply(Set), 
				 ctx.Apply(TablespaceName)
			 );
		 }

		 [ExcludeFromCodeCoverage]
		 private class NodeFactory : Factory<OraTablespaceClause, OraTablespaceClause.Builder>
		 {
			 /// <summary>
			 /// Produces error nodes, which have no members, and builders seeded from an existing
			 /// node.
			 /// </summary>
			 protected override OraTablespaceClause CreateErrorNode(ref LocationInfo location)
			 {
				 return new OraTablespaceClause(ref location);
			 }

			 protected override OraTablespaceClause CreateErrorNode(Sequence<PlainAtom> text)
			 {
				 return new OraTablespaceClause(text);
			 }

			 public override OraTablespaceClause.Builder CreateBuilder(OraTablespaceClause node)
			 {
				 return new OraTablespaceClause.Builder(node);
			 }
		 }

		 [ExcludeFromCodeCoverage]
		 [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		 internal class Serializer : Compound.CompoundSerializer<OraTablespaceClause>
		 {
			 public override long Key => uniqueKey;

			 /// <summary>
			 /// Writes the keyword, Set and name in slot order. CreateObject must read them back in
			 /// that same order.
			 /// </summary>
			 protected override void WriteChildren(OraTablespaceClause node, SerializerContext ctx)
			 {
				 ctx.Write(node.Tablespace);
				 node.Set.Serialize(ctx);
				 ctx.Write(node.TablespaceName);
			 }

			 protected override OraTablespaceClause CreateObject(SerializerContext ctx)
			 {
				 return new OraTablespaceClause(
					 (SqlKeyword) ctx.Read(),
					 Option<SqlKeyword>.Read(ctx),
					 (SqlName) ctx.Read(),
					 0
				 );
			 }
		 }

		 /// <summary>
		 /// Builder for node class OraTablespaceClause
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 public class Builder : CompoundBuilder<OraTablespaceClause>
		 {
			 public Builder(OraTablespaceClause origin = default) : base(origin)
			 {
				if (origin != null)
				{
					// Set becomes true when the origin has SET and null otherwise. On build, null
					// makes Copy keep the origin's (empty) Set.
					this.set = origin.Set.HasValue ? origin.Set.HasValue : null;
					this.tablespaceName.Value = origin.TablespaceName;
				}
			 }

			 public override int TypeId
			 {
				 get
				 {
					 return OraConstants.TablespaceClause;
				 }
			 }

			 /// <summary>
			 /// Null means unspecified: on Copy it keeps the origin's Set, true adds SET and false
			 /// removes it.
			 /// </summary>
			 private bool? set;
			 public bool? Set 
			 {
				 get
				 {
					 return this.set;
				 }
				 set
				 {
					this.set = value;
					SetModified();
				 }
			 }

			 /// <summary>
			 /// Holds the name either as a plain value or as a nested builder, set through the
			 /// methods below.
			 /// </summary>
			 private Member<SqlName> tablespaceName;
			 public SqlName TablespaceName 
			 {
				 get
				 {
					return tablespaceName.Value;
				 }
				 set
				 {
				// Rejects null even when there is an origin, so the name can be changed but not
				// cleared.
				if (value == null)
					throw new ArgumentNullException(nameof(value), "TablespaceName value can't be null.");
					tablespaceName.SetValue(value, this);
				 }
			 }

			/// <summary>
			/// Obtains a builder for the name through the given factory, using GetBuilder with the
			/// member passed by reference.
			/// </summary>
			public TBuilder GetTablespaceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref tablespaceName);
			}

			/// <summary>
			/// Places a nested builder in the name member in place of a plain value.
			/// </summary>
			public void SetTablespaceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				tablespaceName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Exposes the name member as a proxy bound to this builder, reaching the field by
			/// reference.
			/// </summary>
			public MemberProxy<SqlName> GetTablespaceNameSlot() =>
				CreateMemberProxy(this, b => ref b.tablespaceName);

			 /// <summary>
			 /// With an origin, Copy receives set and the name read through GetValue, so an
			 /// unspecified set keeps the origin's SET. Without an origin, OraEmit receives the
			 /// name, set and the builder's Comments. Any ArgumentNullException it throws is
			 /// rethrown as the builder's missing-member exception.
			 /// </summary>
			 protected override OraTablespaceClause BuildImpl()
			 {
				 if (this.Origin != null)
					return this.Origin.Copy(set, tablespaceName.GetValue(), CopyTrackerToken);

				 try
				 {
					 return OraEmit.Instance.TablespaceClause(tablespaceName.GetValue(), set, Comments);
				 }
				 catch (ArgumentNullException ex)
				 {
					 throw this.GetMissingMemberException(ex);
				 }
			 }
		 }



	}

	#endregion

}
