/*
 * Represents a DB2 refreshable-table option that wraps a single Db2MaintainedBy child. Internal
 * constructors run MemberValidation before storing the child, while the filler and location
 * overloads store it directly. The error, text and atom constructors leave the child null. GetSlot
 * exposes the child as slot 0, the Serializer writes and reads it, and Copy, Replace and the
 * Builder each emit a fresh node through Db2Emit. The Builder keeps the child in a Member slot,
 * which is set either with a finished node through SetValue or with a nested builder through
 * SetMaintainedByBuilder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2RefreshableTableMaintainedBy : Db2RefreshableTableOption
    {
        #region NODE MEMBERS
        /// <summary>
        /// The only child, slot 0. The validating constructors require it to be non-null.
        /// </summary>
        public readonly Db2MaintainedBy MaintainedBy;
        #endregion // NODE MEMBERS
        #region NAME CONSTANT
        public new const string NodeName = "RefreshableTableMaintainedBy";
        #endregion // NAME CONSTANT
        #region FACTORY
        /// <summary>
        /// Filled by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory; // initialized to null
        #endregion FACTORY
        #region CONSTRUCTORS
        /// <summary>
        /// MemberValidation runs in the constructor initializer and either throws or returns true,
        /// so maintainedBy passes unchanged to the storing overload that the 0 selects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2RefreshableTableMaintainedBy( 
            Db2MaintainedBy maintainedBy
            )
            : this(
            (MemberValidation(maintainedBy) ? maintainedBy : null),0
            )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Db2MaintainedBy maintainedBy
            )
        {
            // With a single member, the only outcomes are an exception naming "MaintainedBy" or a
            // return of true.
            string memberName = 
            maintainedBy == null ? "MaintainedBy" :
					null;
					
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "Db2RefreshableTableMaintainedBy must not contain null members.");;
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this overload's signature from the internal
        /// validating one. There is no null check here, and the Serializer's CreateObject relies on
        /// that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableMaintainedBy(
            Db2MaintainedBy maintainedBy, int __filler
            ) : base(0)
        {
            this.MaintainedBy = maintainedBy;

		}

					
        /// <summary>
        /// Validated like the filler path, with a location also passed by reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2RefreshableTableMaintainedBy(
            Db2MaintainedBy maintainedBy, ref LocationInfo locationInfo
            )
            : this(
            ref locationInfo,(MemberValidation(maintainedBy) ? maintainedBy : null)
            )
        {
        }

        /// <summary>
        /// Builds a non-error node that has a location, storing the child without a check of its
        /// own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableMaintainedBy(
            ref LocationInfo locationInfo, 
            Db2MaintainedBy maintainedBy
            ) : base(ref locationInfo, false)
        {           
            this.MaintainedBy = maintainedBy;
        }

        /// <summary>
        /// Lets a derived constructor pick the error flag while leaving MaintainedBy unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableMaintainedBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }



        #region TEXT CONSTRUCTOR
        /// <summary>
        /// Error node built from raw atoms; MaintainedBy stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2RefreshableTableMaintainedBy(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        #endregion // TEXT CONSTRUCTOR
        #region MISSING CONSTRUCTOR
        /// <summary>
        /// Placeholder for an absent option: it has only a location, and the error flag is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2RefreshableTableMaintainedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        #endregion // MISSING CONSTRUCTOR
        #region ATOM CONSTRUCTOR
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableMaintainedBy(PlainAtom node) : base(node) { }

		#endregion // ATOM CONSTRUCTOR
        #endregion CONSTRUCTORS
        #region GENERAL
        #region COMPOUND
        #region TYPE
        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.RefreshableTableMaintainedBy; }
        }

        #endregion // TYPE
        #region SLOTS
        /// <summary>
        /// Index 0 is the only valid slot; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
			   case 0:
                    return slot.Fill(MaintainedBy);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay in step with the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion SLOTS
        #endregion COMPOUND
        #endregion GENERAL
        #region FACTORY
        /// <summary>
        /// Creates the NodeFactory once, on first access, and then reuses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2RefreshableTableMaintainedBy, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2RefreshableTableMaintainedBy, Builder>
        {
            protected override Db2RefreshableTableMaintainedBy CreateErrorNode(ref LocationInfo location)
            {
                return new Db2RefreshableTableMaintainedBy(ref location);
            }
            protected override Db2RefreshableTableMaintainedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2RefreshableTableMaintainedBy(text);
            }

            public override Builder CreateBuilder(Db2RefreshableTableMaintainedBy node)
            {
                return new Builder(node);
            }
        }
        #endregion // FACTORY

        #region UNPARSING


        
        /// <summary>
        /// First copies the MaintainedBy child, handing it the optional keyword and the tracker
        /// source. It then wraps that copy in a new node and records the copy relation through
        /// TrackCopy. How a null keyword is treated is decided inside Db2MaintainedBy.Copy, not
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2RefreshableTableMaintainedBy Copy(
				   
				MaintainedByKeyword?
				   keyword = null,

			   ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2RefreshableTableMaintainedBy result=Db2Emit.Instance.CreateRefreshableTableMaintainedBy(MaintainedBy.Copy(keyword, trackerTokenSource));

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }      
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx
        )
        {
            // Emits a new node from the context-applied child rather than changing this one.
            return
                Db2Emit.Instance.CreateRefreshableTableMaintainedBy(
                    ctx.Apply(this.MaintainedBy)
                );
        }        



        #endregion
        #region SERIALIZATION

        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate, and
        /// Key tags this node kind in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2RefreshableTableMaintainedBy>
        {
            const long uniqueKey = 639276723740237689;
            public override long    Key{get{ return uniqueKey; }}
            /// <summary>
            /// Writes the one child. CreateObject must read it back from the same position.
            /// </summary>
            protected override void WriteChildren(Db2RefreshableTableMaintainedBy node, SerializerContext ctx)
            {
                ctx.Write(node.MaintainedBy);
            }

            /// <summary>
            /// Calls the filler constructor, so a child read back is stored without
            /// MemberValidation.
            /// </summary>
            protected override Db2RefreshableTableMaintainedBy CreateObject(SerializerContext ctx)
            {
                return new Db2RefreshableTableMaintainedBy(
					(Db2MaintainedBy)ctx.Read()
					,0);
            }


        }


        #endregion // SERIALIZATION
        #region BUILDER
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2RefreshableTableMaintainedBy>
        {

            #region MEMBERS


            /// <summary>
            /// Holds the child either as a plain value or, after SetMaintainedByBuilder, as a
            /// nested builder. BuildImpl reads it through GetValue.
            /// </summary>
            private Member<Db2MaintainedBy> maintainedBy;

            #endregion // MEMBERS

            #region CONSTRUCTORS
            public Builder(Db2RefreshableTableMaintainedBy origin=null)
                : base(origin)
            {
				if(origin!=null)
				{
					// Assigns Value directly instead of calling SetValue, so the MaintainedBy
					// property's null check is not applied to the origin's child.
					maintainedBy.Value=origin.MaintainedBy;
				}
            }


            #endregion CONSTRUCTORS

            #region PROPERTIES

			public override int TypeId{get{ return Db2Constants.RefreshableTableMaintainedBy;}}
            #region

            public Db2MaintainedBy MaintainedBy
            {
                get { return maintainedBy.Value; }
                // Throws on null even when an existing node is being edited, and passes this
                // builder to SetValue as the owner.
                set { maintainedBy.SetValue(value ?? throw new ArgumentNullException("value", "MaintainedBy value can't be null."), this); }
            }

            /// <summary>
            /// Gets a typed builder for the child from the given factory. It works on the field by
            /// reference, so the result is bound to this builder's own slot.
            /// </summary>
            public TBuilder GetMaintainedByBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2MaintainedBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref maintainedBy);
            }

            public void SetMaintainedByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2MaintainedBy
            {
                // Puts a nested builder in the slot, with this builder recorded as its owner.
                maintainedBy.SetBuilder(builder, this);
            }

			public MemberProxy<Db2MaintainedBy> GetMaintainedBySlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes this
				// builder's own maintainedBy storage rather than a copy of it.
				return CreateMemberProxy<Builder,Db2MaintainedBy>(this, (builder)=>ref builder.maintainedBy);
			}

            #endregion
			#endregion PROPERTIES

            #region BUILD
            /// <summary>
            /// No Origin branch here: the build always emits a new node from the member's current
            /// value. If the child is missing, the resulting ArgumentNullException is rethrown as a
            /// missing-member exception.
            /// </summary>
            protected override Db2RefreshableTableMaintainedBy BuildImpl()
            {
                try
                {
                    return Db2Emit.Instance.RefreshableTableMaintainedBy(
                        maintainedBy.GetValue()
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
