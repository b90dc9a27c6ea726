/*
 * Defines the syntax-tree node for a statement with an optional point operator, an optional set
 * keyword, a required keyword in Tdp and an optional path in Tdpid. Nodes are immutable: Copy,
 * Replace and Builder.BuildImpl all produce new nodes through TdsEmit rather than changing fields.
 * Children have one fixed order (point, set, keyword, path), and GetSlot, Serializer.WriteChildren
 * and Serializer.CreateObject must all keep it. Builder either starts empty or wraps an existing
 * node, in which case building becomes a Copy of that origin with the builder's changes applied.
 */
namespace Miberia.T12Data.Script.Ast {
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class TdsTdp : TdsStatWithSet, ITdsScriptTopLevelStatement {
		public readonly TdsKeyword Tdp;
		public readonly global::Zenletia.Common.AST.Option<TdsPath> Tdpid;
		public const string NodeName = "Tdp";
		/// <summary>
		/// Returned only as Serializer.Key; TdsTimemsg below carries a different value.
		/// </summary>
		private const long uniqueKey = 639276723738806396L;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword tdp) {
			string ctorParameterName = (null == tdp) ? NodeName : null;
			if (null != ctorParameterName)
				throw new global::System.ArgumentNullException(ctorParameterName, "TdsTdp must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTdp(global::Zenletia.Common.AST.Option<TdsOperator> point, global::Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword tdp, global::Zenletia.Common.AST.Option<TdsPath> tdpid) : this(MemberValidation(tdp) ? point : default, set, tdp, tdpid, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTdp(global::Zenletia.Common.AST.Option<TdsOperator> point, global::Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword tdp, global::Zenletia.Common.AST.Option<TdsPath> tdpid, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tdp) ? point : default, set, tdp, tdpid) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTdp( global::Zenletia.Common.AST.Option<TdsOperator> point, 
			global::Zenletia.Common.AST.Option<TdsKeyword> set, 
			TdsKeyword tdp, 
			global::Zenletia.Common.AST.Option<TdsPath> tdpid, 
			int __filler ) 
			: base(point, set, 0) {
			this.Tdp = tdp;
			this.Tdpid = tdpid;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTdp( ref global::Zenletia.Common.AST.LocationInfo locationInfo, 
			global::Zenletia.Common.AST.Option<TdsOperator> point, 
			global::Zenletia.Common.AST.Option<TdsKeyword> set, 
			TdsKeyword tdp, 
			global::Zenletia.Common.AST.Option<TdsPath> tdpid ) 
			: base(ref locationInfo, point, set) {
			this.Tdp = tdp;
			this.Tdpid = tdpid;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTdp( ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError )
			: base(ref locationInfo, isError) {
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTdp( global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text )
			: base(text) {
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTdp( ref global::Zenletia.Common.AST.LocationInfo locationInfo )
			: this(ref locationInfo, true) {
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTdp( global::Zenletia.Common.AST.PlainAtom node) : base(node) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.Tdp; } }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot) {
			switch ( index ) {
				case 0: return this.Point.Fill(ref slot);
				case 1: return this.Set.Fill(ref slot);
				case 2: return slot.Fill(this.Tdp);
				case 3: return this.Tdpid.Fill(ref slot);
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		private static NodeFactory factory;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<TdsTdp, Builder> Factory {
			// Created on first access and then reused for later calls.
			get => factory ?? (factory = new NodeFactory());
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
			return this.Copy(point: point, set: set, trackerTokenSource: trackerTokenSource);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
			return this.Copy(point: point, trackerTokenSource: trackerTokenSource);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTdp Copy(bool? point = default(bool?), 
			bool? set = default(bool?), 
			global::Zenletia.Common.AST.Option<TdsPath>? tdpid = default(global::Zenletia.Common.AST.Option<TdsPath>?),
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(global::Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
			var copy = global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTdp(
				point == true ? (global::Zenletia.Common.AST.Option<TdsOperator>)Operator.Point 
					: point == false ? global::Zenletia.Common.AST.Option.Empty 
					: this.Point, 
				set == true ? (global::Zenletia.Common.AST.Option<TdsKeyword>)Keyword.Set 
					: set == false ? global::Zenletia.Common.AST.Option.Empty 
					: this.Set, 
				this.Tdp, 
				tdpid != null ? tdpid.Value : this.Tdpid);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) { 
			return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTdp( 
				ctx.Apply(this.Point), 
				ctx.Apply(this.Set), 
				ctx.Apply(this.Tdp), 
				ctx.Apply(this.Tdpid) );
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TdsTdp, Builder> {
			protected override TdsTdp CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
				return new TdsTdp(ref location);
			}
			protected override TdsTdp CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) {
				return new TdsTdp(text);
			}
			public override Builder CreateBuilder(TdsTdp node) {
				return new Builder(node);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdsTdp> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes children in slot order; CreateObject reads them back in that same order, so
			/// changing one means changing the other.
			/// </summary>
			protected override void WriteChildren(TdsTdp node, global::Zenletia.Common.Serialization.SerializerContext ctx) {
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write( node.Tdp ); 
				node.Tdpid.Serialize(ctx);
			}
			protected override TdsTdp CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) {
				// Uses the __filler constructor, so a deserialized node goes through no
				// MemberValidation check and gets no location info here.
				return new TdsTdp(
					global::Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), 
					global::Zenletia.Common.AST.Option<TdsKeyword>.Read(ctx), 
					(TdsKeyword)ctx.Read(), 
					global::Zenletia.Common.AST.Option<TdsPath>.Read(ctx), 
					0);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdsTdp> {
			/// <summary>
			/// With an origin, point and set become true only when present, and a present path
			/// value is copied. Absent point or set stay null, which Copy reads as keep. Present
			/// ones are rebuilt with the standard Operator.Point or Keyword.Set token.
			/// </summary>
			public Builder(TdsTdp origin = null) : base(origin) {
				if (origin != null) {
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					if (origin.Set.HasValue)
						this.set = origin.Set.HasValue;
					if (origin.Tdpid.HasValue)
						this.tdpid.Value = origin.Tdpid.Value;
				}
			}
			public override int TypeId { get { return TdsConstants.Tdp; } }
			bool? point;
			public bool? Point {
				get { return this.point; }
				set {
					this.point = value;
					SetModified();
				}
			}
			bool? set;
			public bool? Set {
				get { return this.set; }
				set {
					this.set = value;
					SetModified();
				}
			}
			Member<TdsPath> tdpid;
			public TdsPath Tdpid {
				get { return this.tdpid.Value; }
				set { this.tdpid.SetValue(value, this); }
			}
			/// <summary>
			/// Gets a nested path builder through the given factory and keeps it in tdpid;
			/// BuildImpl uses that builder's result when it is not null, in place of tdpid.Value.
			/// </summary>
			public TBuilder GetTdpidBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsPath where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdsPath, TNode, TBuilder>(factory, ref this.tdpid);
			}
			public TdsPath.Builder GetTdpidBuilder() {
				return GetTdpidBuilder(TdsPath.Factory);
			}
			public void SetTdpidBuilder<TNode>( global::Zenletia.Common.AST.IAstBuilder<TNode> builder ) where TNode : TdsPath {
				this.tdpid.SetBuilder(builder, this);
			}
			public global::Zenletia.Common.AST.MemberProxy<TdsPath> GetTdpidSlot() {
				// The static lambda returns a reference to this builder's tdpid field, so the
				// proxy reads and writes the field itself.
				return CreateMemberProxy<Builder, TdsPath>( this, static builder => ref builder.tdpid );
			}
			/// <summary>
			/// With an origin, building is a Copy whose path is wrapped by Option.New, so the
			/// nullable argument is never null and Copy always takes the builder's path. Without an
			/// origin, TdsEmit.Tdp builds from the flags, path and Comments. A missing required
			/// member then surfaces through GetMissingMemberException rather than as a bare
			/// ArgumentNullException.
			/// </summary>
			protected override TdsTdp BuildImpl() {
				if (Origin != null) return Origin.Copy(this.point, this.set, Zenletia.Common.AST.Option.New(tdpid.Builder?.Build() ?? tdpid.Value), CopyTrackerToken);
				else try {
						return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.Tdp( this.point, this.set, this.tdpid.Builder?.Build() ?? this.tdpid.Value, 
							Comments );
					} catch (global::System.ArgumentNullException arg) {
						throw GetMissingMemberException(arg);
					}
			}
		}
	}
}
