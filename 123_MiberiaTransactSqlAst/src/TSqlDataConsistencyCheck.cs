namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.CodeDom;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A history-table option made of a keyword, an equals operator and an ON/OFF keyword. All
    /// three children are required to be non-null.
    /// </summary>
    public class TSqlDataConsistencyCheck : TSqlHistoryTableOption
    {
        public readonly TSqlKeyword Data_Consistency_Check;
        /// <summary>
        /// Because this field is named Equals, it hides object.Equals inside the class. The
        /// serializer refers to it as node.Equals.
        /// </summary>
        public readonly SqlOperator Equals;
        public readonly SqlOnOffKeyword OnOff;
                    
        public const string NodeName = "DataConsistencyCheck";

        /// <summary>
        /// Validates the members passed are not null, throwing an exception if they are. Should be called by the "subtype" constructor
        /// before calling the common constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDataConsistencyCheck(TSqlKeyword data_Consistency_Check, SqlOperator equals, SqlOnOffKeyword onOff
            ) : this(MemberValidation(data_Consistency_Check, equals, onOff)? data_Consistency_Check : default, equals, onOff, 0)
        { }

        /// <summary>
        /// Reports only the first null member, checked in field order. It returns true only so it
        /// can be used inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword data_Consistency_Check, SqlOperator equals, SqlOnOffKeyword onOff)
        {
            var paramName = default(string);
            if(data_Consistency_Check is null) paramName = "Data_Consistency_Check";
            else if(equals is null) paramName = "Equals";
            else if(onOff is null) paramName = "OnOff";
            if (paramName != null)
                throw new ArgumentNullException(paramName, "TSqlDataConsistencyCheck must not contain null members.");
            return true;
        }

        /// <summary>
        /// Common constructor for TSqlDataConsistencyCheck
        /// </summary>
        /// <param name="data_Consistency_Check">Child member of type TSqlKeyword</param>
        /// <param name="equals">Child member of type SqlOperator</param>
        /// <param name="onOff">Child member of type SqlOnOffKeyword</param>
        [ExcludeFromCodeCoverage]
        protected TSqlDataConsistencyCheck(TSqlKeyword data_Consistency_Check, SqlOperator equals, SqlOnOffKeyword onOff
            , int __filler // marker to differentiate from recovery constructor must be unused
            ) : base(0)
        {
            Data_Consistency_Check = data_Consistency_Check;
            Equals = equals;
            OnOff = onOff;
        }
        /// <summary>
        /// Validates the members passed are not null, throwing an exception if they are. Should be called by the "subtype" constructor
        /// before calling the common constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDataConsistencyCheck(TSqlKeyword data_Consistency_Check, SqlOperator equals, SqlOnOffKeyword onOff, ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(data_Consistency_Check, equals, onOff)? data_Consistency_Check : default, equals, onOff)
        { }
        /// <summary>
        /// Common constructor for TSqlDataConsistencyCheck
        /// </summary>
        /// <param name="data_Consistency_Check">Child member of type TSqlKeyword</param>
        /// <param name="equals">Child member of type SqlOperator</param>
        /// <param name="onOff">Child member of type SqlOnOffKeyword</param>
        [ExcludeFromCodeCoverage]
        protected TSqlDataConsistencyCheck(ref LocationInfo locationInfo, TSqlKeyword data_Consistency_Check, SqlOperator equals, SqlOnOffKeyword onOff
            ) : base(ref locationInfo, false)
        {
            Data_Consistency_Check = data_Consistency_Check;
            Equals = equals;
            OnOff = onOff;
        }
        #pragma warning disable
        /// <summary>
        /// Special recovery constructor used to emit an instance of this node in an error state. Cannot be manually called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDataConsistencyCheck(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        #pragma warning restore
        /// <summary>
        /// Special recovery constructor used to emit an instance of this node in an error state. Cannot be manually called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDataConsistencyCheck(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Special recovery constructor used to emit an instance of this node in an error state. Cannot be manually called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDataConsistencyCheck(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlDataConsistencyCheck(PlainAtom node) : base(node) {}
                /// <summary>
        /// Property for matching TSqlAstNode
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.DataConsistencyCheck;
            }
        }

        /// <summary>
        ///GetSlot is a method to iterate over all children in order
        ///in order to insert a proper value.
        /// </summary>
        /// <param name="index">Child index to be filled</param>
        /// <param name="slot">Slot to insert the member to</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order, keyword then operator then ON/OFF, must match WriteChildren,
            // CreateObject and the argument order used by Replace.
            switch(index)
            {
                case 0:
                    return slot.Fill(Data_Consistency_Check);
                case 1:
                    return slot.Fill(Equals);
                case 2:
                    return slot.Fill(OnOff);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///SlotCount iterates over the number of nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 3; }
        }

#region IAst

        /// <summary>
        /// The factory is created lazily without locking; a race only means an extra instance may
        /// be built.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Factory property
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDataConsistencyCheck, TSqlDataConsistencyCheck.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

#endregion

        /// <summary>
        /// Copying method. Internally called by the TSqlEmit's Copy.
        /// </summary>
        /// <param name="trackerTokenSource">Token for copy tracking purposes, empty by default.</param>
        [ExcludeFromCodeCoverage]
        public TSqlDataConsistencyCheck Copy(
            Nullable<OnOffKeyword> onOff = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the ON/OFF value can be changed by copying. The keyword and operator nodes are
            // reused from this node, and a new ON/OFF keyword node is emitted from the kind when
            // one is given.
            var copy = TSqlEmit.Instance.CreateDataConsistencyCheck(this.Data_Consistency_Check, this.Equals, onOff == null ? this.OnOff : SqlEmit.Instance.OnOffKeyword(onOff.Value));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Replace implementation to perform a copy and substitute nodes that match the IReplacerContext
        /// </summary>
        /// <param name="ctx">Context for the substitutions. Provides the necessary methods to realize it.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children go through the replacer context, unlike Copy, which can vary only
            // ON/OFF.
            return TSqlEmit.Instance.CreateDataConsistencyCheck(ctx.Apply(this.Data_Consistency_Check), ctx.Apply(this.Equals), ctx.Apply(this.OnOff));
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlDataConsistencyCheck, TSqlDataConsistencyCheck.Builder>
        {
            protected override TSqlDataConsistencyCheck CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDataConsistencyCheck(ref location);
            }

            protected override TSqlDataConsistencyCheck CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDataConsistencyCheck(text);
            }

            public override TSqlDataConsistencyCheck.Builder CreateBuilder(TSqlDataConsistencyCheck node)
            {
                return new TSqlDataConsistencyCheck.Builder(node);
            }

        }

        #endregion

        #region Serializer

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TSqlDataConsistencyCheck>
        {
            [ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlDataConsistencyCheck node, SerializerContext ctx)
            {
                ctx.Write(node.Data_Consistency_Check);
                ctx.Write(node.Equals);
                // The write order must stay in step with the three reads in CreateObject.
                ctx.Write(node.OnOff);
            }

            [ExcludeFromCodeCoverage]
            protected override TSqlDataConsistencyCheck CreateObject(SerializerContext ctx)
            {
                // The reads come in child order. This uses the non-validating constructor, so null
                // members are stored as read.
                return new TSqlDataConsistencyCheck((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Builder class for TSqlDataConsistencyCheck
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDataConsistencyCheck>
        {
            /// <summary>
            /// Only the kind of the ON/OFF keyword is kept. A builder without an origin keeps the
            /// default OnOffKeyword value.
            /// </summary>
            OnOffKeyword onOff;
            /// <summary>
            /// Construct a builder instance initialized with a given node or from scratch.
            /// </summary>
            /// <param name="origin">The node that is the basis for this builder or null to construct a
            /// builder that is not initialized to a particular node.</param>
            public Builder(TSqlDataConsistencyCheck origin = default) : base(origin) 
            {
                if (origin is not null)
                {
                    // Stores the kind rather than the node, so a rebuilt node gets a freshly
                    // emitted ON/OFF keyword.
                    this.onOff = (OnOffKeyword)origin.OnOff.Kind;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.DataConsistencyCheck;
                }
            }

            public OnOffKeyword OnOff
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return this.onOff;
                }
                [ExcludeFromCodeCoverage]
                set
                {
                    this.onOff = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Implementation of BuildImpl creating the new node
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlDataConsistencyCheck BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // Always passes a value, so the copy replaces the ON/OFF keyword even when it
                    // is unchanged.
                    return this.Origin.Copy(this.onOff, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the keyword and operator come from the emitter. Only the
                        // ON/OFF kind and the comments are supplied here.
                        return TSqlEmit.Instance.DataConsistencyCheck(this.onOff, this.Comments);
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw this.GetMissingMemberException(ane);
                    }
                }
            }
        }
        #endregion // builder

        /// <summary>
        /// Identifies this type in serialized data; it must stay distinct from the keys of other
        /// node types and must not change.
        /// </summary>
        private const long uniqueKey = 639276723842209227L;


    }
}
