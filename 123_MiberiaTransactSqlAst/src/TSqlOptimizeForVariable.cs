/*
 * An AST node with three children: an Lpar punctuator, a comma-separated sequence of
 * TSqlOptimizeForVariableItem, and an Rpar punctuator. It is a concrete kind of
 * TSqlOptimizeForValue. The internal constructors reject a null child before the protected
 * constructors store all three. GetSlot exposes them as three slots in that order, and Copy and
 * Replace rebuild the node through TSqlEmit. The Serializer writes the children in slot order and
 * reads them back the same way. The Builder keeps an editable item sequence, either as a value or
 * as a lazily made sequence builder, and hands it to Copy or TSqlEmit when built.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Definition for <see cref="TSqlOptimizeForVariable"/>.
    /// </summary>
    public class TSqlOptimizeForVariable : TSqlOptimizeForValue
    {
        /// <summary>
        /// Reserved node type name for objects of type <see cref="TSqlOptimizeForVariable"/>.
        /// </summary>
        public const string NodeName = "OptimizeForVariable";
        #region Syntactic Element Fields

        /// <summary>
        /// The punctuator held in slot 0. It is set only by the member constructors and stays null
        /// in error nodes.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Child of type Sequence&lt;TSqlOptimizeForVariableItem, SqlComma&gt; in AST node type
        /// <see cref="TSqlOptimizeForVariable"/>.
        /// </summary>
        public readonly Sequence<TSqlOptimizeForVariableItem, SqlComma> VariableItem;
        /// <summary>
        /// The punctuator held in slot 2, with the same null rule as Lpar.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        #endregion
        #region AST Node Creation

        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; it is kept apart from the key of
        /// TSqlOptimizeForUnknown.
        /// </summary>
        private const long uniqueKey = 639276723842336328L;
        #region Constructors

        /// <summary>
        /// Internal constructor for external extensions, derived classes, and factories. 
        /// Users should use the <see cref="Factory"/> or builders for concrete. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        internal TSqlOptimizeForVariable(SqlPunctuator lpar, Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem, SqlPunctuator rpar)
            : this(MemberValidation(lpar, variableItem, rpar) ? lpar : null, variableItem, rpar, 0)
        {
        }
        /// <summary>
        /// Runs inside the constructor initializer, before the base constructor. It either throws
        /// or returns true, so the caller's ternary passes lpar through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem, SqlPunctuator rpar)
        {
            string missingMemberName = null;
            // The else-if chain reports only the first null in the order Lpar, VariableItem, Rpar.
            // For example, if lpar and rpar are both null, the exception names Lpar. An empty but
            // non-null sequence passes the check.
            if (lpar == null) { missingMemberName = "Lpar"; }
            else if (variableItem == null) { missingMemberName = "VariableItem"; }
            else if (rpar == null) { missingMemberName = "Rpar"; }
            if (missingMemberName != null) 
            {
                throw new System.ArgumentNullException(missingMemberName,
                    "TSqlOptimizeForVariable must not contain null members.");
             }return true;
        }

        /// <summary>
        ///	Specialized protected constructor for concrete 
        ///	direct descendants of <see cref="TSqlOptimizeForVariable"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariable(SqlPunctuator lpar, Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            
            // No null check happens here; the serializer reaches this constructor directly with
            // the int filler 0.
            Lpar = lpar;
            VariableItem = variableItem;
            Rpar = rpar;
        }

        /// <summary>
        /// Internal constructor for external extensions, derived classes, and factories. 
        /// Users should use the <see cref="Factory"/> or builders for concrete. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        internal TSqlOptimizeForVariable(SqlPunctuator lpar, Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, variableItem, rpar) ? lpar : null, variableItem, rpar)
        {
        }

        /// <summary>
        ///	Specialized protected constructor for concrete 
        ///	direct descendants of <see cref="TSqlOptimizeForVariable"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariable(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            
            Lpar = lpar;
            VariableItem = variableItem;
            Rpar = rpar;
        }

        

        /// <summary>
        /// This and the constructors below assign none of the three children, so all of them are
        /// null in such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariable(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlOptimizeForVariable(Sequence<PlainAtom> text)
            : base(text)
        { }

        
            /// <summary>
            /// Always passes isError true; the factory's location-based CreateErrorNode uses it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal TSqlOptimizeForVariable(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
            { }
        
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForVariable(PlainAtom node)
            : base(node)
        { }

        #endregion

        /// <summary>
        /// Gets the node type, <see cref="TSqlConstants.OptimizeForVariable"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.OptimizeForVariable; } }
        #endregion
        #region Parse Node Traits
        #region GetSlot, SlotCount
        /// <summary>
        /// Slots follow source order: index 0 is Lpar, 1 is the item sequence, and 2 is Rpar. Any
        /// other index throws, in line with SlotCount being 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    // The sequence fills the slot itself, unlike the single children, which go
                    // through slot.Fill.
                    return VariableItem.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion
        #region ParseNodeFactory
        /// <summary>
        /// Type-safe AST node creation class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOptimizeForVariable, Builder>
        {
            /// <summary>
            /// Both error-node factories produce nodes whose three children are null.
            /// </summary>
            protected override TSqlOptimizeForVariable CreateErrorNode(ref LocationInfo location) => new TSqlOptimizeForVariable(ref location);
            protected override TSqlOptimizeForVariable CreateErrorNode(Sequence<PlainAtom> text) => new TSqlOptimizeForVariable(text);
            public override Builder CreateBuilder(TSqlOptimizeForVariable node) => new Builder(node);
        }
        /// <summary>
        /// A factory for <see cref="TSqlOptimizeForVariable"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static public Factory<TSqlOptimizeForVariable, TSqlOptimizeForVariable.Builder> Factory
        {
            // Created lazily on first access and then cached in the static factory field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Copies <see cref="TSqlOptimizeForVariable"/> objects.
        /// </summary>
        /// <returns>A copy of this tree.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlOptimizeForVariable Copy(
            Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the item sequence can be swapped. A null argument keeps this node's
            // VariableItem, and Lpar and Rpar always come from this node.
            TSqlOptimizeForVariable copy = TSqlEmit.Instance.CreateOptimizeForVariable(Lpar, variableItem ?? VariableItem, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
    
        protected override Compound Replace( ReplacerContext ctx )
        {
            // Each of the three children goes through ctx.Apply on its own before the node is
            // rebuilt from the results.
            return TSqlEmit.Instance.CreateOptimizeForVariable(ctx.Apply(Lpar), ctx.Apply(VariableItem), ctx.Apply(Rpar));
        }
        #endregion
        #region ParseNodeSerializeDelegate

        /// <summary>
        /// Resposible for serialization and deserialization of objects of type
        /// <see cref="TSqlOptimizeForVariable"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlOptimizeForVariable>
        {
            public override long Key
            {
                 get { return uniqueKey; }
            }
            /// <summary>
            /// Writes Lpar, then the sequence through its own Serialize, then Rpar. CreateObject
            /// must read them in that same order, or the casts and fields would not line up.
            /// </summary>
            protected override void WriteChildren(TSqlOptimizeForVariable node, SerializerContext ctx)
            {
                
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.VariableItem.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }
            protected override TSqlOptimizeForVariable CreateObject(SerializerContext ctx)
            {
                // Reads the three values in argument order, matching WriteChildren. It uses the
                // protected constructor, so MemberValidation is skipped.
                return new TSqlOptimizeForVariable((SqlPunctuator)ctx.Read(), Sequence<TSqlOptimizeForVariableItem, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        #region Node Builder
        /// <summary>
        /// Supports building <see cref="TSqlOptimizeForVariable"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlOptimizeForVariable>
        {
            /// <summary>
            /// Holds the plain sequence value. It is seeded from the origin node and replaced by
            /// the VariableItem setter.
            /// </summary>
            private Sequence<TSqlOptimizeForVariableItem, SqlComma> variableItem;

            /// <summary>
            /// Stays null until VariableItemBuilder is first read. Once it exists, its result wins
            /// over the plain field in BuildImpl.
            /// </summary>
            private SequenceBuilder<TSqlOptimizeForVariableItem, SqlComma> variableItemBuilder;
            public Builder(TSqlOptimizeForVariable origin = null) : base(origin) 
            {
                if (origin != null) {
                    // Seeding from the origin lets VariableItem and a later VariableItemBuilder
                    // start from the existing items instead of null.
                    variableItem = origin.VariableItem;
                 }
            } 
            
            
            public override int TypeId => TSqlConstants.OptimizeForVariable;
            
            
            /// <summary>
            /// A sequence builder for the related
            /// child element in type <see cref="TSqlOptimizeForVariable"/>.
            /// </summary>
            public SequenceBuilder<TSqlOptimizeForVariableItem, SqlComma> VariableItemBuilder
            { 
                get 
                { 
                    // The builder is made once, from whatever variableItem holds at that moment.
                    // Later reads return the same builder until the setter clears it.
                    return variableItemBuilder ?? (variableItemBuilder = CreateSequenceBuilder<TSqlOptimizeForVariableItem, SqlComma>(variableItem));
                }
            }
            /// <summary>
            /// Gets or sets the related child
            /// element in type <see cref="TSqlOptimizeForVariable"/>.
            /// </summary>
            public Sequence<TSqlOptimizeForVariableItem, SqlComma> VariableItem 
            { 
                get
                {
                    return variableItem;
                }
                set 
                {
                    // Setting a new sequence marks the builder modified and drops any cached
                    // sequence builder. Without that, BuildImpl would keep using the older
                    // builder's output.
                    variableItem = value;
                    SetModified();
                variableItemBuilder = null;
                }
            }
            /// <summary>
            /// The item sequence is chosen as follows: the sequence builder's Build result if one
            /// exists and is non-null, otherwise the plain field. For example, after only setting
            /// VariableItem, the set value is used. After reading VariableItemBuilder and adding
            /// items, the built sequence is used.
            /// </summary>
            protected override TSqlOptimizeForVariable BuildImpl()
            {
                if (Origin != null) 
                    return Origin.Copy(variableItemBuilder?.Build() ?? variableItem, CopyTrackerToken);
                try 
                { 
                    // Without an Origin, only the item sequence and Comments are passed; the
                    // builder supplies no punctuators.
                    return TSqlEmit.Instance.OptimizeForVariable( 
                       variableItemBuilder?.Build() ?? variableItem, Comments
                        ); 
                }
                catch (System.ArgumentNullException ex) 
                { 
                    // Turns an ArgumentNullException from construction into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex); 
                }
            }
        }
        #endregion
        #endregion
        #region Interfaces
        #endregion
        #region AST Node Data
        
        #endregion
    }

}
