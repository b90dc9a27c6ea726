/*
 * Represents a DB2 refreshable-table option that wraps a single Db2EnableDisableQueryOptimization
 * child. Internal constructors validate the child before storing it, while the filler and location
 * overloads store it directly. The error, text and atom constructors leave the child null. The
 * child is exposed as slot 0 and serialized as the only entry. Copy, Replace and the Builder all
 * emit fresh nodes through Db2Emit, and the Builder holds the child in a Member slot that accepts
 * either a finished node or a nested builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2RefreshableTableOptimization : Db2RefreshableTableOption
    {
        #region NODE MEMBERS
        /// <summary>
        /// The only child, slot 0. The validating constructors refuse null, while the serializer
        /// path does not check it.
        /// </summary>
        public readonly Db2EnableDisableQueryOptimization Optimization;
        #endregion // NODE MEMBERS
        #region NAME CONSTANT
        public new const string NodeName = "RefreshableTableOptimization";
        #endregion // NAME CONSTANT
        #region FACTORY
        /// <summary>
        /// Cached by the Factory property the first time it is read.
        /// </summary>
        private static NodeFactory factory; // initialized to null
        #endregion FACTORY
        #region CONSTRUCTORS
        /// <summary>
        /// MemberValidation runs before the base constructor and either throws or returns true, so
        /// optimization reaches the storing overload unchanged. The 0 picks that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2RefreshableTableOptimization( 
            Db2EnableDisableQueryOptimization optimization
            )
            : this(
            (MemberValidation(optimization) ? optimization : null),0
            )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Db2EnableDisableQueryOptimization optimization
            )
        {
            // The single member is named in the exception when it is null; otherwise the method
            // returns true.
            string memberName = 
            optimization == null ? "Optimization" :
					null;
					
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "Db2RefreshableTableOptimization must not contain null members.");;
            }
            return true;
        }

        /// <summary>
        /// __filler exists only to make this signature differ from the internal validating
        /// constructor. It skips validation and is what CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOptimization(
            Db2EnableDisableQueryOptimization optimization, int __filler
            ) : base(0)
        {
            this.Optimization = optimization;

		}

					
        /// <summary>
        /// Same validation as the filler path, and also records the location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2RefreshableTableOptimization(
            Db2EnableDisableQueryOptimization optimization, ref LocationInfo locationInfo
            )
            : this(
            ref locationInfo,(MemberValidation(optimization) ? optimization : null)
            )
        {
        }

        /// <summary>
        /// Builds a non-error node (isError false) that has a location. The child is stored without
        /// a check here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOptimization(
            ref LocationInfo locationInfo, 
            Db2EnableDisableQueryOptimization optimization
            ) : base(ref locationInfo, false)
        {           
            this.Optimization = optimization;
        }

        /// <summary>
        /// Lets a derived constructor decide the error flag and leave Optimization unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOptimization(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }



        #region TEXT CONSTRUCTOR
        /// <summary>
        /// Error node made from raw atom text; Optimization stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2RefreshableTableOptimization(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        #endregion // TEXT CONSTRUCTOR
        #region MISSING CONSTRUCTOR
        /// <summary>
        /// Placeholder for a missing option: it has a location, the error flag is true, and there
        /// is no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2RefreshableTableOptimization(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        #endregion // MISSING CONSTRUCTOR
        #region ATOM CONSTRUCTOR
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOptimization(PlainAtom node) : base(node) { }

		#endregion // ATOM CONSTRUCTOR
        #endregion CONSTRUCTORS
        #region GENERAL
        #region COMPOUND
        #region TYPE
        /// <summary>
        /// Returns the same Db2Constants value as Builder.TypeId, and the two must remain equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.RefreshableTableOptimization; }
        }

        #endregion // TYPE
        #region SLOTS
        /// <summary>
        /// Index 0 returns Optimization; every other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
			   case 0:
                    return slot.Fill(Optimization);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must agree with the one case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion SLOTS
        #endregion COMPOUND
        #endregion GENERAL
        #region FACTORY
        /// <summary>
        /// Lazily creates the NodeFactory once and then reuses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2RefreshableTableOptimization, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2RefreshableTableOptimization, Builder>
        {
            protected override Db2RefreshableTableOptimization CreateErrorNode(ref LocationInfo location)
            {
                return new Db2RefreshableTableOptimization(ref location);
            }
            protected override Db2RefreshableTableOptimization CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2RefreshableTableOptimization(text);
            }

            public override Builder CreateBuilder(Db2RefreshableTableOptimization node)
            {
                return new Builder(node);
            }
        }
        #endregion // FACTORY

        #region UNPARSING


        
        /// <summary>
        /// Copies the Optimization child first, passing it the optional SqlEnableDisableKeyword and
        /// the tracker source. It then wraps that copy in a new node and calls TrackCopy to link
        /// the result to this node. Whether null keeps the existing keyword is up to
        /// Db2EnableDisableQueryOptimization.Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2RefreshableTableOptimization Copy(
				   
				SqlEnableDisableKeyword
				   keyword = null,

			   ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2RefreshableTableOptimization result=Db2Emit.Instance.CreateRefreshableTableOptimization(Optimization.Copy(keyword, trackerTokenSource));

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }      
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx
        )
        {
            // Emits a new node from the context-applied child; this node itself is not altered.
            return
                Db2Emit.Instance.CreateRefreshableTableOptimization(
                    ctx.Apply(this.Optimization)
                );
        }        



        #endregion
        #region SERIALIZATION

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate,
        /// and Key tags this node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2RefreshableTableOptimization>
        {
            const long uniqueKey = 639276723740239170;
            public override long    Key{get{ return uniqueKey; }}
            /// <summary>
            /// Writes the only child. Its position must match the single read in CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2RefreshableTableOptimization node, SerializerContext ctx)
            {
                ctx.Write(node.Optimization);
            }

            /// <summary>
            /// The read value is cast and stored through the filler constructor without null
            /// validation.
            /// </summary>
            protected override Db2RefreshableTableOptimization CreateObject(SerializerContext ctx)
            {
                return new Db2RefreshableTableOptimization(
					(Db2EnableDisableQueryOptimization)ctx.Read()
					,0);
            }


        }


        #endregion // SERIALIZATION
        #region BUILDER
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2RefreshableTableOptimization>
        {

            #region MEMBERS


            /// <summary>
            /// Holds the child as a value or, after SetOptimizationBuilder, as a nested builder
            /// that BuildImpl resolves through GetValue.
            /// </summary>
            private Member<Db2EnableDisableQueryOptimization> optimization;

            #endregion // MEMBERS

            #region CONSTRUCTORS
            public Builder(Db2RefreshableTableOptimization origin=null)
                : base(origin)
            {
				if(origin!=null)
				{
					// Seeds Value straight from the origin rather than through SetValue, so the
					// Optimization property's null check is not applied here.
					optimization.Value=origin.Optimization;
				}
            }


            #endregion CONSTRUCTORS

            #region PROPERTIES

			public override int TypeId{get{ return Db2Constants.RefreshableTableOptimization;}}
            #region

            public Db2EnableDisableQueryOptimization Optimization
            {
                get { return optimization.Value; }
                // Rejects null whether or not an Origin exists, and registers this builder as the
                // owner in SetValue.
                set { optimization.SetValue(value ?? throw new ArgumentNullException("value", "Optimization value can't be null."), this); }
            }

            /// <summary>
            /// Returns a typed child builder from the factory. The field is passed by reference, so
            /// the builder is tied to this slot.
            /// </summary>
            public TBuilder GetOptimizationBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2EnableDisableQueryOptimization where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref optimization);
            }

            public void SetOptimizationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2EnableDisableQueryOptimization
            {
                // Replaces the stored child with a nested builder owned by this builder.
                optimization.SetBuilder(builder, this);
            }

			public MemberProxy<Db2EnableDisableQueryOptimization> GetOptimizationSlot()
			{
				// The ref-returning lambda gives the proxy direct access to this builder's
				// optimization field instead of a copy.
				return CreateMemberProxy<Builder,Db2EnableDisableQueryOptimization>(this, (builder)=>ref builder.optimization);
			}

            #endregion
			#endregion PROPERTIES

            #region BUILD
            /// <summary>
            /// Always emits a new node from the member's current value, even when the builder was
            /// created from an Origin. An ArgumentNullException for a missing child is rethrown as
            /// a missing-member exception.
            /// </summary>
            protected override Db2RefreshableTableOptimization BuildImpl()
            {
                try
                {
                    return Db2Emit.Instance.RefreshableTableOptimization(
                        optimization.GetValue()
                        );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
            #endregion
        }
        #endregion BUILDER
    }
    

}
