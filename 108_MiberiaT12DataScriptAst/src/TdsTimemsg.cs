/*
 * Defines the syntax-tree node for a statement with an optional point operator, an optional set
 * keyword, a required keyword in Timemsg and an optional second keyword in TimemsgParameter. Each
 * of the three optional parts is a single token, so Copy and Builder handle each one as a bool?
 * flag: true inserts the standard token, false drops it, and null keeps what is there. GetSlot,
 * Serializer.WriteChildren and Serializer.CreateObject share one child order (point, set, keyword,
 * parameter) and must keep it. Copy, Replace and the Builder never change an existing node; they
 * create a new one through TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast {
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class TdsTimemsg : TdsStatWithSet, ITdsScriptTopLevelStatement {
		public readonly TdsKeyword Timemsg;
		public readonly global::Zenletia.Common.AST.Option<TdsKeyword> TimemsgParameter;
		public const string NodeName = "Timemsg";
		/// <summary>
		/// Returned only as Serializer.Key; TdsTdp above carries a different value.
		/// </summary>
		private const long uniqueKey = 639276723738809567L;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword timemsg) {
			string ctorParameterName = (null == timemsg) ? NodeName : null;
			if (null != ctorParameterName)
				throw new global::System.ArgumentNullException(ctorParameterName, "TdsTimemsg must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTimemsg(global::Zenletia.Common.AST.Option<TdsOperator> point, global::Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword timemsg, global::Zenletia.Common.AST.Option<TdsKeyword> timemsgParameter) : this(MemberValidation(timemsg) ? point : default, set, timemsg, timemsgParameter, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTimemsg(global::Zenletia.Common.AST.Option<TdsOperator> point, global::Zenletia.Common.AST.Option<TdsKeyword> set, TdsKeyword timemsg, global::Zenletia.Common.AST.Option<TdsKeyword> timemsgParameter, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(timemsg) ? point : default, set, timemsg, timemsgParameter) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTimemsg( global::Zenletia.Common.AST.Option<TdsOperator> point, 
			global::Zenletia.Common.AST.Option<TdsKeyword> set, 
			TdsKeyword timemsg, 
			global::Zenletia.Common.AST.Option<TdsKeyword> timemsgParameter, 
			int __filler ) 
			: base(point, set, 0) {
			this.Timemsg = timemsg;
			this.TimemsgParameter = timemsgParameter;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTimemsg( ref global::Zenletia.Common.AST.LocationInfo locationInfo, 
			global::Zenletia.Common.AST.Option<TdsOperator> point, 
			global::Zenletia.Common.AST.Option<TdsKeyword> set, 
			TdsKeyword timemsg, 
			global::Zenletia.Common.AST.Option<TdsKeyword> timemsgParameter ) 
			: base(ref locationInfo, point, set) {
			this.Timemsg = timemsg;
			this.TimemsgParameter = timemsgParameter;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTimemsg( ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError )
			: base(ref locationInfo, isError) {
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTimemsg( global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text )
			: base(text) {
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTimemsg( ref global::Zenletia.Common.AST.LocationInfo locationInfo )
			: this(ref locationInfo, true) {
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTimemsg( global::Zenletia.Common.AST.PlainAtom node) : base(node) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.Timemsg; } }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot) {
			switch ( index ) {
				case 0: return this.Point.Fill(ref slot);
				case 1: return this.Set.Fill(ref slot);
				case 2: return slot.Fill(this.Timemsg);
				case 3: return this.TimemsgParameter.Fill(ref slot);
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		private static NodeFactory factory;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<TdsTimemsg, Builder> Factory {
			// Created on first access and then reused.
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
		public TdsTimemsg Copy(bool? point = default(bool?), 
			bool? set = default(bool?), 
			bool? timemsgParameter = default(bool?),
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(global::Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
			var copy = global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTimemsg(
				point == true ? (global::Zenletia.Common.AST.Option<TdsOperator>)Operator.Point 
					: point == false ? global::Zenletia.Common.AST.Option.Empty 
					: this.Point, 
				set == true ? (global::Zenletia.Common.AST.Option<TdsKeyword>)Keyword.Set 
					: set == false ? global::Zenletia.Common.AST.Option.Empty 
					: this.Set, 
				this.Timemsg, 
				timemsgParameter == true ? (global::Zenletia.Common.AST.Option<TdsKeyword>)Keyword.TimemsgParameter 
					: timemsgParameter == false ? global::Zenletia.Common.AST.Option.Empty 
					: this.TimemsgParameter);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) { 
			return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTimemsg( 
				ctx.Apply(this.Point), 
				ctx.Apply(this.Set), 
				ctx.Apply(this.Timemsg), 
				ctx.Apply(this.TimemsgParameter) );
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TdsTimemsg, Builder> {
			protected override TdsTimemsg CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
				return new TdsTimemsg(ref location);
			}
			protected override TdsTimemsg CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) {
				return new TdsTimemsg(text);
			}
			public override Builder CreateBuilder(TdsTimemsg node) {
				return new Builder(node);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdsTimemsg> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes children in slot order; CreateObject must read them back in the same order.
			/// </summary>
			protected override void WriteChildren(TdsTimemsg node, global::Zenletia.Common.Serialization.SerializerContext ctx) {
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write( node.Timemsg ); 
				node.TimemsgParameter.Serialize(ctx);
			}
			protected override TdsTimemsg CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) {
				// Goes through the __filler constructor, so no MemberValidation check runs and no
				// location info is set.
				return new TdsTimemsg(
					global::Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), 
					global::Zenletia.Common.AST.Option<TdsKeyword>.Read(ctx), 
					(TdsKeyword)ctx.Read(), 
					global::Zenletia.Common.AST.Option<TdsKeyword>.Read(ctx), 
					0);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdsTimemsg> {
			/// <summary>
			/// Records only members present on the origin, each as true; absent ones stay null,
			/// which Copy reads as keep. Present members are therefore rebuilt with the standard
			/// token that Copy inserts.
			/// </summary>
			public Builder(TdsTimemsg origin = null) : base(origin) {
				if (origin != null) {
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					if (origin.Set.HasValue)
						this.set = origin.Set.HasValue;
					if (origin.TimemsgParameter.HasValue)
						this.timemsgParameter = origin.TimemsgParameter.HasValue;
				}
			}
			public override int TypeId { get { return TdsConstants.Timemsg; } }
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
			/// <summary>
			/// A flag, not a nested builder, matching the bool? parameter of Copy.
			/// </summary>
			bool? timemsgParameter;
			public bool? TimemsgParameter {
				get { return this.timemsgParameter; }
				set {
					this.timemsgParameter = value;
					SetModified();
				}
			}
			protected override TdsTimemsg BuildImpl() {
				// With an origin, the three flags go to Copy. Without one, TdsEmit.Timemsg builds
				// from the flags and Comments, and an ArgumentNullException is turned into the
				// exception from GetMissingMemberException.
				if (Origin != null) return Origin.Copy(this.point, this.set, this.timemsgParameter, CopyTrackerToken);
				else try {
						return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.Timemsg( this.point, this.set, this.timemsgParameter, 
							Comments );
					} catch (global::System.ArgumentNullException arg) {
						throw GetMissingMemberException(arg);
					}
			}
		}
	}
}
