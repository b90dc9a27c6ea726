/*
 * Defines immutable syntax-tree nodes for two options of a copy-into statement, plus an abstract
 * base for source elements. The on-error option holds a keyword, an operator and an expression.
 * The partition-by option holds two keywords and an expression. Each node exposes its three
 * children through ordered slots, copies itself through SfEmit.Instance and serializes its
 * children in that same order. Each node also has a Builder that edits only the Value expression.
 * The internal constructors reject null members before any field is set, but the filler-parameter
 * constructors used by deserialization assign members without checks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.SnowFlake.Sql.Ast {
    #region node SfCopyIntoOnError

    /// <summary>
    /// The children are kept in the fixed order OnError, Assign, Value. GetSlot,
    /// Serializer.WriteChildren, Serializer.CreateObject and Replace all rely on that order, so
    /// changing it in one place means changing it in all four.
    /// </summary>
    public class SfCopyIntoOnError : SfCompound, ISfCopyIntoOption {
#pragma warning disable 169
		/// <summary>
		/// Stays null until the Factory property is first read, which creates it and caches it
		/// here.
		/// </summary>
		private static NodeFactory factory;
#pragma warning restore 169

		/// <summary>
		/// Returned as the Serializer's Key; the two concrete node types in this file use different
		/// values.
		/// </summary>
		private const long uniqueKey = 639276724022869511L;
        
        public readonly SfKeyword OnError;
        
        public readonly SqlOperator Assign;
        
        public readonly SqlExpr Value;
        
        
        public const string NodeName = "CopyIntoOnError";

		#region constructors
		/// <summary>
		/// MemberValidation runs while the arguments of the chained constructor are being
		/// evaluated, so a null member throws before any field is assigned. It returns true, so the
		/// ternary always forwards onError and its null branch is never taken.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCopyIntoOnError(SfKeyword onError, SqlOperator assign, SqlExpr value) 
			: this(MemberValidation(onError, assign, value)? onError:null, assign, value, 0){}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword onError, SqlOperator assign, SqlExpr value){
			string errorMessage = 
@"SfCopyIntoOnError must not contain null members.";
			if (onError == null) throw new ArgumentNullException(nameof(OnError), errorMessage);
			if (assign == null) throw new ArgumentNullException(nameof(Assign), errorMessage);
			if (value == null) throw new ArgumentNullException(nameof(Value), errorMessage);
			
			return true;
		}
		
		/// <summary>
		/// The unused int parameter exists only to give this constructor a different signature from
		/// the validating three-argument one. It assigns members without checks, and the Serializer
		/// creates nodes through it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoOnError(SfKeyword onError, SqlOperator assign, SqlExpr value, int __filler) 
			: base(0) {
			OnError = onError;
			Assign = assign;
			Value = value;
		}
        
        /// <summary>
        /// Applies the same null validation as the first constructor, but also records the source
        /// location, with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfCopyIntoOnError(SfKeyword onError, SqlOperator assign, SqlExpr value, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(onError, assign, value)? onError:null, assign, value){}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoOnError(ref LocationInfo locationInfo, SfKeyword onError, SqlOperator assign, SqlExpr value)
			: base(ref locationInfo, false) {
			OnError = onError;
			Assign = assign;
			Value = value;
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoOnError(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}
			
		/// <summary>
		/// Builds an error node from raw text atoms; the three readonly members are never assigned
		/// and stay null. NodeFactory.CreateErrorNode uses it for text input.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCopyIntoOnError(Sequence<PlainAtom> text)
			: base(text) {}
			
		/// <summary>
		/// Always marks the node as an error at the given location, with all three members left
		/// null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCopyIntoOnError(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoOnError(PlainAtom node) : base(node) {}
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return SfConstants.CopyIntoOnError;
			}
		}

        /// <summary>
        /// Maps slot indexes 0, 1 and 2 to OnError, Assign and Value, which matches SlotCount 3.
        /// Any other index, including a negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill(OnError);
				case 1:
					return slot.Fill(Assign);
				case 2:
					return slot.Fill(Value);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 3;
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfCopyIntoOnError, Builder> Factory {
			get {
				return factory??(factory = new NodeFactory());
			}
		}
        
        /// <summary>
        /// A null value keeps this node's Value, so Copy() duplicates all three members, while
        /// Copy(expr) keeps OnError and Assign and uses expr instead. The new node is then passed
        /// to TrackCopy together with the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfCopyIntoOnError Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SfCopyIntoOnError copy = SfEmit.Instance.CreateCopyIntoOnError(this.OnError, this.Assign, value??this.Value);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        /// <summary>
        /// Creates a new node from ctx.Apply on each child, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateCopyIntoOnError(ctx.Apply(this.OnError), ctx.Apply(this.Assign), ctx.Apply(this.Value));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCopyIntoOnError, Builder>
        {
            protected override SfCopyIntoOnError CreateErrorNode(ref LocationInfo location) {
                return new SfCopyIntoOnError(ref location);
            }

            protected override SfCopyIntoOnError CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfCopyIntoOnError(text);
            }

            public override SfCopyIntoOnError.Builder CreateBuilder(SfCopyIntoOnError node) {
                return new SfCopyIntoOnError.Builder(node);
            }
        }

        #region visitor
        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate for
        /// composition-based discovery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfCopyIntoOnError> {
			public override long Key { 
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SfCopyIntoOnError node, SerializerContext ctx) {
				ctx.Write<SfKeyword>(node.OnError);
				ctx.Write<SqlOperator>(node.Assign);
				ctx.Write<SqlExpr>(node.Value);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the three Read calls take the children in
			/// the order WriteChildren wrote them. Because this goes through the filler
			/// constructor, deserialized nodes skip null validation.
			/// </summary>
			protected override SfCopyIntoOnError CreateObject(SerializerContext ctx) {
				return new SfCopyIntoOnError((SfKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}
        #endregion

        #region builder
        /// <summary>
        /// Tracks only Value as an editable member. OnError and Assign come from Origin when one
        /// exists, and otherwise from the SfEmit call in BuildImpl.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCopyIntoOnError> {
			private BaseBuilder.Member<SqlExpr> value;
			
			/// <summary>
			/// With an origin, the Value member starts as the origin's Value; without one, it is
			/// left unset.
			/// </summary>
			public Builder(SfCopyIntoOnError origin = null) 
				: base(origin) {
				if (origin != null) {
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId {
				get {
					return SfConstants.CopyIntoOnError;
				}
			}

			public SqlExpr Value {
				get {
					return value.Value;
				}

				set {
					 // A null value is rejected here, at assignment time, rather than during the
					 // build; the builder itself is passed to SetValue as owner.
					 this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a nested builder for the Value member, created through the given factory by
			/// the base class GetBuilder, which works on the value field by reference.
			/// </summary>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
					return GetBuilder(factory, ref this.value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr {
					value.SetBuilder(builder, this);
			}

			/// <summary>
			/// The lambda's parameter is the Builder, not the property value, so it returns a
			/// reference to that builder's private value field. That lets the proxy read and write
			/// the member in place.
			/// </summary>
			public MemberProxy<SqlExpr> GetValueSlot() {
				return CreateMemberProxy<Builder, SqlExpr>(this, value => ref value.value);
			}
    
			/// <summary>
			/// With an Origin, the result is Origin.Copy using the current Value and
			/// CopyTrackerToken, which keeps the origin's OnError and Assign. Without one, SfEmit
			/// builds the node from Value and the builder's Comments.
			/// </summary>
			protected override SfCopyIntoOnError BuildImpl() {
				if ((object) this.Origin != null) {
					return this.Origin.Copy(value.GetValue(), this.CopyTrackerToken);
				}
					
				try {
					return SfEmit.Instance.CopyIntoOnError(value.GetValue(), this.Comments);
				} catch (ArgumentNullException ex) {
					// An ArgumentNullException raised while creating the node is replaced by the
					// exception that GetMissingMemberException derives from it.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
        #endregion
    }

    #endregion
    
    #region node SfCopyIntoPartitionBy

    /// <summary>
    /// Laid out like SfCopyIntoOnError, except that the first two children, Partition and By, are
    /// both SqlKeyword. The shared slot, serializer and Replace order here is Partition, By, Value.
    /// </summary>
    public class SfCopyIntoPartitionBy : SfCompound, ISfCopyIntoOption {
#pragma warning disable 169
		private static NodeFactory factory;
#pragma warning restore 169

		private const long uniqueKey = 639276724022871062L;
        
        public readonly SqlKeyword Partition;
        
        public readonly SqlKeyword By;
        
        public readonly SqlExpr Value;
        
        
        public const string NodeName = "CopyIntoPartitionBy";

		#region constructors
		/// <summary>
		/// The null checks run before the chained constructor assigns anything; the ternary always
		/// forwards partition, because MemberValidation either throws or returns true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCopyIntoPartitionBy(SqlKeyword partition, SqlKeyword by, SqlExpr value) 
			: this(MemberValidation(partition, by, value)? partition:null, by, value, 0){}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword partition, SqlKeyword by, SqlExpr value){
			string errorMessage = 
@"SfCopyIntoPartitionBy must not contain null members.";
			if (partition == null) throw new ArgumentNullException(nameof(Partition), errorMessage);
			if (by == null) throw new ArgumentNullException(nameof(By), errorMessage);
			if (value == null) throw new ArgumentNullException(nameof(Value), errorMessage);
			
			return true;
		}
		
		/// <summary>
		/// The int parameter only separates this unchecked constructor from the validating one; the
		/// Serializer's CreateObject calls it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoPartitionBy(SqlKeyword partition, SqlKeyword by, SqlExpr value, int __filler) 
			: base(0) {
			Partition = partition;
			By = by;
			Value = value;
		}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfCopyIntoPartitionBy(SqlKeyword partition, SqlKeyword by, SqlExpr value, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(partition, by, value)? partition:null, by, value){}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoPartitionBy(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, SqlExpr value)
			: base(ref locationInfo, false) {
			Partition = partition;
			By = by;
			Value = value;
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoPartitionBy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}
			
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCopyIntoPartitionBy(Sequence<PlainAtom> text)
			: base(text) {}
			
		/// <summary>
		/// Creates an error node at the location, with Partition, By and Value all null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCopyIntoPartitionBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoPartitionBy(PlainAtom node) : base(node) {}
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return SfConstants.CopyIntoPartitionBy;
			}
		}

        /// <summary>
        /// Index 0 is Partition, 1 is By and 2 is Value, which matches SlotCount 3; any other index
        /// throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill(Partition);
				case 1:
					return slot.Fill(By);
				case 2:
					return slot.Fill(Value);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 3;
			}
		}

        /// <summary>
        /// The NodeFactory is built on first read and reused after that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfCopyIntoPartitionBy, Builder> Factory {
			get {
				return factory??(factory = new NodeFactory());
			}
		}
        
        /// <summary>
        /// Leaving value null copies the current Value, while Partition and By are always taken
        /// from this node; the copy is then recorded through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfCopyIntoPartitionBy Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SfCopyIntoPartitionBy copy = SfEmit.Instance.CreateCopyIntoPartitionBy(this.Partition, this.By, value??this.Value);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child passes through ctx.Apply before the replacement node is created.
            return SfEmit.Instance.CreateCopyIntoPartitionBy(ctx.Apply(this.Partition), ctx.Apply(this.By), ctx.Apply(this.Value));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCopyIntoPartitionBy, Builder>
        {
            protected override SfCopyIntoPartitionBy CreateErrorNode(ref LocationInfo location) {
                return new SfCopyIntoPartitionBy(ref location);
            }

            protected override SfCopyIntoPartitionBy CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfCopyIntoPartitionBy(text);
            }

            public override SfCopyIntoPartitionBy.Builder CreateBuilder(SfCopyIntoPartitionBy node) {
                return new SfCopyIntoPartitionBy.Builder(node);
            }
        }

        #region visitor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfCopyIntoPartitionBy> {
			public override long Key { 
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SfCopyIntoPartitionBy node, SerializerContext ctx) {
				ctx.Write<SqlKeyword>(node.Partition);
				ctx.Write<SqlKeyword>(node.By);
				ctx.Write<SqlExpr>(node.Value);
			}

			/// <summary>
			/// The arguments are read left to right, in the order Partition, By, Value, matching
			/// WriteChildren; these nodes are created without null validation.
			/// </summary>
			protected override SfCopyIntoPartitionBy CreateObject(SerializerContext ctx) {
				return new SfCopyIntoPartitionBy((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}
        #endregion

        #region builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCopyIntoPartitionBy> {
			private BaseBuilder.Member<SqlExpr> value;
			
			/// <summary>
			/// Only Value is copied from the origin; Partition and By are never held by the
			/// builder.
			/// </summary>
			public Builder(SfCopyIntoPartitionBy origin = null) 
				: base(origin) {
				if (origin != null) {
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId {
				get {
					return SfConstants.CopyIntoPartitionBy;
				}
			}

			public SqlExpr Value {
				get {
					return value.Value;
				}

				set {
					 // Assigning null throws immediately, so a missing Value can only come from
					 // never setting it.
					 this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
				}
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
					return GetBuilder(factory, ref this.value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr {
					value.SetBuilder(builder, this);
			}

			/// <summary>
			/// Hands the proxy a reference to this builder's own value field, so edits go to the
			/// member in place.
			/// </summary>
			public MemberProxy<SqlExpr> GetValueSlot() {
				return CreateMemberProxy<Builder, SqlExpr>(this, value => ref value.value);
			}
    
			/// <summary>
			/// Copying an Origin keeps its Partition and By and replaces only Value. Without an
			/// origin, the node comes from SfEmit using Value and Comments.
			/// </summary>
			protected override SfCopyIntoPartitionBy BuildImpl() {
				if ((object) this.Origin != null) {
					return this.Origin.Copy(value.GetValue(), this.CopyTrackerToken);
				}
					
				try {
					return SfEmit.Instance.CopyIntoPartitionBy(value.GetValue(), this.Comments);
				} catch (ArgumentNullException ex) {
					// An ArgumentNullException from SfEmit is turned into the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
        #endregion
    }

    #endregion

    #region node SfCopyIntoSourceElement (abstract)

    /// <summary>
    /// Has no members or slots of its own; each constructor only passes through to SfCompound. The
    /// location-only form always sets isError to true.
    /// </summary>
    public abstract class SfCopyIntoSourceElement : SfCompound {
        
        
        public const string NodeName = "CopyIntoSourceElement";
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoSourceElement(int __filler) 
			: base(0) {
		}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoSourceElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}
			
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoSourceElement(Sequence<PlainAtom> text)
			: base(text) {}
			
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoSourceElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCopyIntoSourceElement(PlainAtom node) : base(node) {}
    }

    #endregion
}
