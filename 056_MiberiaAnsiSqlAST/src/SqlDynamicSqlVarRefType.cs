/*
 * Defines a data-type AST node whose only child is an ISqlName, with GetName and Names forwarded
 * to that child. The validating constructors reject a null name before any base constructor runs,
 * while the error-node constructors used by NodeFactory leave VarRef null. The child is exposed as
 * slot 0, written and read back by the exported serializer, and rebuilt by Builder, Copy and
 * Replace, which all create new nodes through SqlEmit.Instance instead of changing this one.
 */
#pragma warning disable 0419
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST {

	[ExcludeFromCodeCoverage]
	public class SqlDynamicSqlVarRefType : SqlDataType {
		public readonly ISqlName VarRef;
		public const string NodeName = "DynamicSqlVarRefType";

		public override string GetName(NameFormat format) {
			return VarRef.GetName(format);
		}

		public override IEnumerable<string> Names {
			get {
				return VarRef.Names;
			}
		}
	// Constructors

		internal SqlDynamicSqlVarRefType(ISqlName varRef) : this((MemberValidation(varRef) ? varRef : null), 0) { }
		/// <summary>
		/// Returns true or throws, which lets the this(...) initializers run the null check inside
		/// a conditional before the base constructor; their null branch is never taken.
		/// </summary>
		private static bool MemberValidation(ISqlName varRef) {
			var paramName = (varRef == null ? "VarRef" : null);
			if (paramName != null) throw new ArgumentNullException(paramName, "SqlDynamicSqlVarRefType must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int argument only separates this overload from the validating one; it skips
		/// MemberValidation, and the serializer uses it to rebuild a node from whatever ctx.Read()
		/// returns.
		/// </summary>
		protected SqlDynamicSqlVarRefType(ISqlName varRef, int __filler) : base(0) {
			VarRef = varRef;
		}
		internal SqlDynamicSqlVarRefType(ISqlName varRef, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(varRef) ? varRef : null)) { }
		/// <summary>
		/// Parameter order is swapped relative to the internal overload so the two signatures
		/// differ; passes false so the node is not marked as an error.
		/// </summary>
		protected SqlDynamicSqlVarRefType(ref LocationInfo locationInfo, ISqlName varRef) : base(ref locationInfo, false) {
			VarRef = varRef;
		}
		protected SqlDynamicSqlVarRefType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		protected internal SqlDynamicSqlVarRefType(Sequence<PlainAtom> text) : base(text) {}
		protected internal SqlDynamicSqlVarRefType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		protected SqlDynamicSqlVarRefType(PlainAtom node) : base(node) {}
		

		protected override int AstType { get { return SqlConstants.DynamicSqlVarRefType; } }
		/// <summary>
		/// Only index 0 exists, matching a SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(VarRef);
				default: throw new ArgumentException("Index out of bounds");
		} }
		protected override int SlotCount { get { return 1; } }
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlDynamicSqlVarRefType, Builder> {
			protected override SqlDynamicSqlVarRefType CreateErrorNode(ref LocationInfo location) {
				return new SqlDynamicSqlVarRefType(ref location);
			}
			protected override SqlDynamicSqlVarRefType CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlDynamicSqlVarRefType(text);
			}
			public override Builder CreateBuilder(SqlDynamicSqlVarRefType node) {
				return new Builder(node);
			}
		}
		static NodeFactory factory;
		/// <summary>
		/// Created on first access and cached in factory for later calls.
		/// </summary>
		public static Factory<SqlDynamicSqlVarRefType, Builder> Factory { get {
			return factory ?? (factory = new NodeFactory());
		} }

	// Serializer

		private const long uniqueKey = 639276723485676966L;
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlDynamicSqlVarRefType> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// CreateObject reads the child back with a single ctx.Read(), so writing and reading
			/// must stay at one child each, in the same order.
			/// </summary>
			protected override void WriteChildren(SqlDynamicSqlVarRefType node, SerializerContext ctx) {
				ctx.Write<ISqlName>(node.VarRef);
			}
			protected override SqlDynamicSqlVarRefType CreateObject(SerializerContext ctx) {
				return new SqlDynamicSqlVarRefType((ISqlName)ctx.Read(), 0);
			}
		}

	// Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlDynamicSqlVarRefType> {
			public Builder(SqlDynamicSqlVarRefType origin = null) : base(origin) {
				if (origin != null) {
					varRef.Value = origin.VarRef;
				}
			}

			public override int TypeId {
				get { return SqlConstants.DynamicSqlVarRefType; }
			}

			Member<ISqlName> varRef;
	public ISqlName VarRef {
				get { return varRef.Value; }
				// The setter never stores null.
				set { varRef.SetValue((value ?? throw new ArgumentNullException("value", "VarRef value can't be null.")), this); }
			}

	public TBuilder GetVarRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((IBaseBuilder)this).GetBuilder<ISqlName,TNode,TBuilder>(factory, ref varRef);
			}

	public void SetVarRefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlName {
				varRef.SetBuilder(builder, this);
			}

	/// Gets a MemberProxy to provide an indirection to part of the inner structure of this builder.
	public MemberProxy<ISqlName> GetVarRefSlot() {
				return CreateMemberProxy<Builder, ISqlName>(this, builder => ref builder.varRef);
			}

			protected override SqlDynamicSqlVarRefType BuildImpl() {
				// When editing an existing node, goes through Copy, where a null member value
				// falls back to the origin's VarRef; otherwise an ArgumentNullException from
				// SqlEmit is turned into the builder's missing-member exception.
				if (Origin != null) return Origin.Copy(varRef: varRef.GetValue(), trackerTokenSource: CopyTrackerToken);
				try {
					return SqlEmit.Instance.DynamicSqlVarRefType(varRef.GetValue());
				} catch (ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
		}

	// Copy

		[ExcludeFromCodeCoverage]
		public SqlDynamicSqlVarRefType Copy(ISqlName varRef = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument keeps the current VarRef, e.g. Copy() yields a node with the same
			// child, so Copy cannot clear the name.
			var copy = SqlEmit.Instance.CreateDynamicSqlVarRefType(varRef: varRef ?? VarRef);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
	// Replace

	[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Runs the replacer on the child and builds a new node from the result.
			return SqlEmit.Instance.CreateDynamicSqlVarRefType(varRef: ctx.Apply(VarRef));
		}
	}
}
#pragma warning restore 0419
