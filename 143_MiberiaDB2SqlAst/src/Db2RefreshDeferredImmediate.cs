/*
 * Represents a DB2 refreshable-table option node made of a Refresh keyword and a
 * Db2DeferredImmediateKeyword, held as two readonly children. The internal constructors run
 * MemberValidation before storing the children, while the filler and location overloads store them
 * without checks. The error, text and atom constructors leave both children null. GetSlot exposes
 * the children in the order 0 Refresh, 1 Keyword, and the Serializer writes and reads them in that
 * same order. Copy, Replace and the Builder all emit new nodes through Db2Emit, so the readonly
 * children of an existing node are never reassigned.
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
    public class Db2RefreshDeferredImmediate : Db2RefreshableTableOption
    {
        #region NODE MEMBERS
        /// <summary>
        /// First child, slot 0. The validating constructors require it to be non-null, but the
        /// filler constructor used by the Serializer stores whatever value it receives.
        /// </summary>
        public readonly SqlKeyword Refresh;
        /// <summary>
        /// Second child, slot 1. Copy and the Builder can swap it out while Refresh is carried over
        /// unchanged.
        /// </summary>
        public readonly Db2DeferredImmediateKeyword Keyword;
        #endregion // NODE MEMBERS
        #region NAME CONSTANT
        public new const string NodeName = "RefreshDeferredImmediate";
        #endregion // NAME CONSTANT
        #region FACTORY
        /// <summary>
        /// Filled by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory; // initialized to null
        #endregion FACTORY
        #region CONSTRUCTORS
        /// <summary>
        /// The conditional runs MemberValidation inside the constructor initializer, before the
        /// base constructor executes. Because MemberValidation either throws or returns true,
        /// refresh is always passed through unchanged. The 0 argument selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2RefreshDeferredImmediate( 
            SqlKeyword refresh, Db2DeferredImmediateKeyword keyword
            )
            : this(
            (MemberValidation( refresh,  keyword) ? refresh : null), keyword,0
            )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword refresh, Db2DeferredImmediateKeyword keyword
            )
        {
            // Members are checked in declaration order. If both are null, the exception names
            // "Refresh"; if refresh is set and keyword is null, it names "Keyword".
            string memberName = 
            refresh == null ? "Refresh" :
				keyword == null ? "Keyword" :
					null;
					
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "Db2RefreshDeferredImmediate must not contain null members.");;
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this overload a signature distinct from the
        /// internal validating one. It stores both children with no null check, and the
        /// Serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshDeferredImmediate(
            SqlKeyword refresh, Db2DeferredImmediateKeyword keyword, int __filler
            ) : base(0)
        {
            this.Refresh = refresh;
            this.Keyword = keyword;

		}

					
        /// <summary>
        /// Validates like the filler path, and also records a location, which is passed by
        /// reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2RefreshDeferredImmediate(
            SqlKeyword refresh, Db2DeferredImmediateKeyword keyword, ref LocationInfo locationInfo
            )
            : this(
            ref locationInfo,(MemberValidation( refresh,  keyword) ? refresh : null), keyword
            )
        {
        }

        /// <summary>
        /// Stores both children on a non-error node (isError false) that has a location. It
        /// performs no null check of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshDeferredImmediate(
            ref LocationInfo locationInfo, 
            SqlKeyword refresh, Db2DeferredImmediateKeyword keyword
            ) : base(ref locationInfo, false)
        {           
            this.Refresh = refresh;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Lets a derived constructor choose the error flag while leaving both children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshDeferredImmediate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }



        #region TEXT CONSTRUCTOR
        /// <summary>
        /// Builds an error node from raw atom text; Refresh and Keyword both stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2RefreshDeferredImmediate(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        #endregion // TEXT CONSTRUCTOR
        #region MISSING CONSTRUCTOR
        /// <summary>
        /// Placeholder for an absent option: it has only a location, the error flag is true, and
        /// both children are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2RefreshDeferredImmediate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        #endregion // MISSING CONSTRUCTOR
        #region ATOM CONSTRUCTOR
        [ExcludeFromCodeCoverage]
        protected Db2RefreshDeferredImmediate(PlainAtom node) : base(node) { }

		#endregion // ATOM CONSTRUCTOR
        #endregion CONSTRUCTORS
        #region GENERAL
        #region COMPOUND
        #region TYPE
        /// <summary>
        /// Must stay equal to Builder.TypeId; both return the same Db2Constants value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.RefreshDeferredImmediate; }
        }

        #endregion // TYPE
        #region SLOTS
        /// <summary>
        /// Maps an index to a child: 0 fills Refresh, 1 fills Keyword, and any other index,
        /// including a negative one, throws. Callers must therefore stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
			   case 0:
                    return slot.Fill(Refresh);
			   case 1:
                    return slot.Fill(Keyword);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion SLOTS
        #endregion COMPOUND
        #endregion GENERAL
        #region FACTORY
        /// <summary>
        /// Creates the NodeFactory on first access, then returns the cached instance from the
        /// static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2RefreshDeferredImmediate, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2RefreshDeferredImmediate, Builder>
        {
            /// <summary>
            /// Produces the missing-option placeholder for a location through the missing
            /// constructor.
            /// </summary>
            protected override Db2RefreshDeferredImmediate CreateErrorNode(ref LocationInfo location)
            {
                return new Db2RefreshDeferredImmediate(ref location);
            }
            protected override Db2RefreshDeferredImmediate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2RefreshDeferredImmediate(text);
            }

            public override Builder CreateBuilder(Db2RefreshDeferredImmediate node)
            {
                return new Builder(node);
            }
        }
        #endregion // FACTORY

        #region UNPARSING


        
        /// <summary>
        /// Emits a new node with the same Refresh and either the given keyword or, when null is
        /// passed, this node's Keyword. For example, Copy() reproduces both children, while Copy(k)
        /// replaces only slot 1. TrackCopy then links the result to this node through the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2RefreshDeferredImmediate Copy(
				   
				Db2DeferredImmediateKeyword
				   keyword = null,

			   ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2RefreshDeferredImmediate result=Db2Emit.Instance.CreateRefreshDeferredImmediate(Refresh, (keyword==null?this.Keyword : keyword));

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }      
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx
        )
        {
            // Applies the context to each child in slot order and emits a fresh node from the
            // results, leaving this node as it is.
            return
                Db2Emit.Instance.CreateRefreshDeferredImmediate(
                    ctx.Apply(this.Refresh),ctx.Apply(this.Keyword)
                );
        }        



        #endregion
        #region SERIALIZATION

        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate by a
        /// composition container, and Key tags this node kind in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2RefreshDeferredImmediate>
        {
            const long uniqueKey = 639276723740241033;
            public override long    Key{get{ return uniqueKey; }}
            /// <summary>
            /// This write order must match the read order in CreateObject; swapping either side
            /// would cast each child to the wrong type.
            /// </summary>
            protected override void WriteChildren(Db2RefreshDeferredImmediate node, SerializerContext ctx)
            {
                ctx.Write(node.Refresh);
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Calls the filler constructor, so children read back are stored without null
            /// validation.
            /// </summary>
            protected override Db2RefreshDeferredImmediate CreateObject(SerializerContext ctx)
            {
                return new Db2RefreshDeferredImmediate(
					(SqlKeyword)ctx.Read()
					,(Db2DeferredImmediateKeyword)ctx.Read()
					,0);
            }


        }


        #endregion // SERIALIZATION
        #region BUILDER
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2RefreshDeferredImmediate>
        {

            #region MEMBERS


            /// <summary>
            /// Starts null for a fresh builder. When the builder edits an existing node, it is
            /// seeded from that node's Keyword.
            /// </summary>
            private Db2DeferredImmediateKeyword keyword = null;
            #endregion // MEMBERS

            #region CONSTRUCTORS
            public Builder(Db2RefreshDeferredImmediate origin=null)
                : base(origin)
            {
				if(origin!=null)
				{
					keyword=origin.Keyword;
				}
            }


            #endregion CONSTRUCTORS

            #region PROPERTIES

			public override int  TypeId{get{ return Db2Constants.RefreshDeferredImmediate;}}
            #region

            public Db2DeferredImmediateKeyword Keyword
            {
                get { return keyword; }
                // Null is rejected only when there is no Origin. With an Origin, null is accepted,
                // and BuildImpl's Copy call then falls back to the Origin's own Keyword.
                set
                {
                    if (Origin==null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }


            #endregion
			#endregion PROPERTIES

            #region BUILD
            /// <summary>
            /// With an Origin, the node is built by copying it with the current keyword and
            /// CopyTrackerToken, which keeps the Origin's Refresh. Without one, a new node is
            /// emitted from keyword and Comments. An ArgumentNullException from that emit call is
            /// rethrown as a missing-member exception.
            /// </summary>
            protected override Db2RefreshDeferredImmediate BuildImpl()
            {

                if (Origin != null)
                    return Origin.Copy( keyword, CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.RefreshDeferredImmediate(
							keyword,
                            Comments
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
