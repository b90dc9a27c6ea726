/*
 * Holds the grammar production With Fillfactor as a syntax-tree node with two children: a keyword
 * that the base class stores as With, and a fill-factor node. Internal constructors reject null
 * children, then chain to protected constructors that only store them; the error and raw-text
 * constructors build placeholder nodes instead. GetSlot and SlotCount expose the children by
 * index, and the nested Serializer writes and reads them in one fixed order. The fields are
 * readonly, so Copy, Replace and the Builder never change a node; each makes a new one through
 * TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	///<summary>
    ///Node class for WithFillFactor production
	///<code>WithFillFactor: With Fillfactor;</code>
	///</summary>
	public class TSqlWithFillFactor : TSqlUniqueColumnConstraintWith, Miberia.AnsiSql.AST.ISqlCreateIndexOption
	{
        /// <summary>
        ///Children field for Fillfactor
        ///</summary>
        public readonly Miberia.Transact.Sql.Ast.TSqlFillFactor Fillfactor;
		/// <summary>
        ///Class node for WithFillFactor production
		///<code>WithFillFactor: With Fillfactor;</code>
        /// </summary>
        /// <param name="with">Refers to child in original grammar as With</param>
        /// <param name="fillfactor">Refers to child in original grammar as Fillfactor</param>
		[ExcludeFromCodeCoverage]
		internal TSqlWithFillFactor(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.Transact.Sql.Ast.TSqlFillFactor fillfactor)
		    : this(TSqlWithFillFactor.MemberValidation(with, fillfactor) ? with : default(Miberia.AnsiSql.AST.SqlKeyword), fillfactor, 0) {
		}
        /// <summary>
        /// Runs inside the constructor-chaining expression, because C# allows no statements before
        /// ": this(...)". It either returns true or throws, so the default keyword in the callers'
        /// ternary is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.Transact.Sql.Ast.TSqlFillFactor fillfactor)
        {
            // Only the first null child is reported, checking With before Fillfactor; for example,
            // if both are null the exception names "With".
            string argName = with == null ? "With" : fillfactor == null ? "Fillfactor" : null;
            if (argName != null) {
                throw new System.ArgumentNullException(argName, "TSqlWithFillFactor must not contain null members.");
            }
            return true;
        }
		/// <summary>
		/// The unused int parameter only gives this unchecked overload a signature distinct from
		/// the validating internal one. The Serializer calls it directly, so deserialized children
		/// are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithFillFactor(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.Transact.Sql.Ast.TSqlFillFactor fillfactor, int __filler)
		    : base (with, 0) {
            this.Fillfactor = fillfactor;
		}
		
		/// <summary>
		/// Same check as the plain internal constructor, but it also forwards the caller's source
		/// location to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlWithFillFactor(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.Transact.Sql.Ast.TSqlFillFactor fillfactor, ref LocationInfo locationInfo)
		    : this(ref locationInfo, TSqlWithFillFactor.MemberValidation(with, fillfactor) ? with : default(Miberia.AnsiSql.AST.SqlKeyword), fillfactor) {
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlWithFillFactor(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.Transact.Sql.Ast.TSqlFillFactor fillfactor)
		    : base (ref locationInfo, with) {
            this.Fillfactor = fillfactor;
		}
		
		/// <summary>
		/// Error-node path: Fillfactor is left null and the base class records the error flag, so
		/// callers reading Fillfactor must expect null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithFillFactor(ref LocationInfo locationInfo, bool isError)
		    : base (ref locationInfo, isError) {
            this.Fillfactor = default(Miberia.Transact.Sql.Ast.TSqlFillFactor);
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlWithFillFactor(Sequence<PlainAtom> text)
		    : base (text) {
		}
    
        /// <summary>
        /// Used by the factory to create an error node that has only a location; it passes true as
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithFillFactor(ref LocationInfo locationInfo)
             : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithFillFactor(PlainAtom node) : base(node) { }
        
		[ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.WithFillFactor; }
        }
		
		/// <summary>
		/// Slot order follows the production, With at 0 and Fillfactor at 1, and must stay in step
		/// with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.With);
				case 1: return slot.Fill(this.Fillfactor);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			// Must equal the number of cases GetSlot accepts; any index of 2 or more throws there.
			get { return 2; }
	    }
        static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlWithFillFactor, TSqlWithFillFactor.Builder> Factory
		{
			// The factory is created on first access and then reused; nothing locks this, so
			// concurrent first calls may each build one.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlWithFillFactor, TSqlWithFillFactor.Builder>
		{
			/// <summary>
			/// Both overloads return nodes built by the error constructors, so their Fillfactor is
			/// null.
			/// </summary>
			protected override TSqlWithFillFactor CreateErrorNode(ref LocationInfo location) {
				return new TSqlWithFillFactor(ref location);
			}
			protected override TSqlWithFillFactor CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlWithFillFactor(text);
			}
			
			public override TSqlWithFillFactor.Builder CreateBuilder(TSqlWithFillFactor node)
			{
				return new TSqlWithFillFactor.Builder(node);
			}
		}

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlWithFillFactor>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlWithFillFactor node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, because children
                // are read back by position with no names.
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.With);
                ctx.Write<Miberia.Transact.Sql.Ast.TSqlFillFactor>(node.Fillfactor);
            }

            protected override TSqlWithFillFactor CreateObject(SerializerContext ctx)
            {
                // Casts each value read back to the expected child type, in the order
                // WriteChildren used, and bypasses MemberValidation by using the filler overload.
                return new TSqlWithFillFactor(
                            (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                            (Miberia.Transact.Sql.Ast.TSqlFillFactor)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723842197089;

		[ExcludeFromCodeCoverage]
        protected override TSqlUniqueColumnConstraintWith CopyUniqueColumnConstraintWith(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets code that works with the base type copy this node without knowing its concrete
            // type; it forwards only the tracker source, so Fillfactor is kept.
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlWithFillFactor Copy(
                    Miberia.Transact.Sql.Ast.TSqlFillFactor fillfactor = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so Copy can replace Fillfactor but
            // cannot clear it; With is always carried over unchanged.
            var result = TSqlEmit.Instance.CreateWithFillFactor(
                                                    this.With,
                                                    fillfactor != null ? fillfactor : this.Fillfactor);
            // Associates the new node with the tracker source, so code outside this class can
            // relate the copy to its source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        public const string NodeName = "WithFillFactor";
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child separately and rebuilds the node from the
            // results, leaving this instance unchanged.
            return
                TSqlEmit.Instance.CreateWithFillFactor(
                    ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.With),
                    ctx.Apply<Miberia.Transact.Sql.Ast.TSqlFillFactor>(this.Fillfactor));
        }

        ///<summary>
        ///Builder class for WithFillFactor
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWithFillFactor>
        {
            /// <summary>
            /// When started from an existing node, seeds the fill-factor member directly, so
            /// BuildImpl can copy the origin instead of building from scratch.
            /// </summary>
            public Builder(TSqlWithFillFactor origin = null) : base(origin) {
			    if (origin != null) {
				    this.fillfactor.Value = origin.Fillfactor;
				}
			}

            public override int TypeId
            {
                get { return TSqlConstants.WithFillFactor; }
            }



            Zenletia.Common.AST.BaseBuilder.Member<Miberia.Transact.Sql.Ast.TSqlFillFactor> fillfactor;
            public TSqlFillFactor Fillfactor
            {
                get { return this.fillfactor.Value; }
                set
                {
                    // Null is rejected here with an ArgumentNullException, so an unset member and
                    // an explicit null are kept apart.
                    this.fillfactor.SetValue(value ?? throw new ArgumentNullException("value", "Fillfactor value can't be null."), this);
                }
            }



			/// <summary>
			/// Returns a builder for the fill-factor child made with the given factory, keeping it
			/// in the same member slot that Fillfactor uses.
			/// </summary>
			public TBuilder GetFillfactorBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Transact.Sql.Ast.TSqlFillFactor where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<Miberia.Transact.Sql.Ast.TSqlFillFactor, TNode, TBuilder>(factory, ref this.fillfactor);
			}

			public void SetFillfactorBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.Transact.Sql.Ast.TSqlFillFactor {
				this.fillfactor.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.Transact.Sql.Ast.TSqlFillFactor> GetFillfactorSlot() {
				// The accessor returns the field by reference, so the proxy reads and writes this
				// builder's own member rather than a copy of it.
				return CreateMemberProxy(this, accessor: static builder => ref builder.fillfactor);
			}
            
            protected override TSqlWithFillFactor BuildImpl()
            {
                // With an origin, builds by copying it, so the origin's With keyword is kept and
                // only the fill-factor child can differ.
                if (Origin != null)
                    return Origin.Copy(
                                fillfactor.GetValue(), 
                                CopyTrackerToken);

                try {
                    // Without an origin, builds a fresh node from the member value and the
                    // builder's comments.
                    return TSqlEmit.Instance.WithFillFactor(fillfactor.GetValue(), Comments);
                } catch (System.ArgumentNullException e) {
                    // An ArgumentNullException raised while building, for example from a
                    // fill-factor member that was never set, is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
